using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Zalvitec.Windows.Forms.Controls.SpecializedTree;
using Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.Windows.Forms.Dialogs
{
    /// <summary>
    /// Browses a Windows share with the given credentials for files whose names match a filter; OK gives the chosen
    /// files in <see cref="SelectedFiles"/> (one unless the dialog allows several).
    /// </summary>
    public class BrowseWindowsShareFilesDialog : DialogBox
    {
        private readonly FilesView _view;
        private readonly bool _multiSelect;

        public BrowseWindowsShareFilesDialog(string userName, string password, string location, Regex fileFilter,
                                             string fileDescription, bool multiSelect)
        {
            _multiSelect = multiSelect;
            SelectedFiles = new List<string>();
            Text = Header.Title = ixleVanCommonStrings.WindowsNetworkShares;
            Header.Description = fileDescription;
            Size = new System.Drawing.Size(500, 400);

            // the shares at the top (no 'Computer' node), files and folders split across
            _view = new FilesView { Dock = DockStyle.Fill, DisplayStyle = FSViewDisplayStyle.ExplorerBrowser, Orientation = FSViewOrientation.Horizontal };
            _view.FileFilter = fileFilter;
            _view.EnableAutoComplete = false;
            _view.SetCredentials(userName ?? string.Empty, password ?? string.Empty);
            GroupBox.Controls.Add(_view);
            _view.SetReferencedNode(location);

            buttonOK.Click += buttonOK_Click;
        }

        /// <summary>The paths of the files chosen.</summary>
        public List<string> SelectedFiles { get; private set; }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            SelectedFiles.Clear();
            foreach (FSNode node in _view.SelectedItems)
            {
                if (!(node is FSFileNode))
                    continue;
                SelectedFiles.Add(node.Path);
                if (!_multiSelect)
                    break;
            }
        }

        private sealed class FilesView : RFSView
        {
            public FilesView()
                : base(FSTreeView.RootNode.LocalSharesNode)
            {
            }

            public Regex FileFilter
            {
                set { ListView.FileFilter = value; }
            }
        }
    }
}
