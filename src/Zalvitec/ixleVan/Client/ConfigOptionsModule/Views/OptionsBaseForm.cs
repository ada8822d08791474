using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.Common.CustomUIExtentionSites;
using Zalvitec.ixleVan.Client.ConfigOptionsModule.Interfaces;
using Zalvitec.ixleVan.Client.ConfigOptionsModule.Presenters;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Windows.Forms.Controls;

namespace Zalvitec.ixleVan.Client.ConfigOptionsModule.Views
{
    /// <summary>
    /// The options dialog (Tools > Options): the modules' option pages in a tree (the CONFIG_OPTIONS_TREE extension
    /// site) on the left; the page of the node selected (its command shows it in "detailsWorkspace") on the right.
    /// OK saves the options.
    /// </summary>
    [SmartPart]
    public class OptionsBaseForm : Zalvitec.Windows.Forms.Form, IOptionsView
    {
        private readonly Tree _optionsTree = new Tree();
        private readonly DeckWorkspace _workspace = new DeckWorkspace();
        private OptionsPresenter _presenter;

        public OptionsBaseForm()
        {
            Text = ixleVanCommonStrings.Options;
            ClientSize = new Size(860, 560);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;

            _optionsTree.Dock = DockStyle.Left;
            _optionsTree.Width = 200;
            _optionsTree.HideSelection = false;
            _optionsTree.AfterSelect += OptionsTreeAfterSelect;
            _workspace.Dock = DockStyle.Fill;

            System.Windows.Forms.Button ok = new System.Windows.Forms.Button { Text = ixleVanCommonStrings.OK, Anchor = AnchorStyles.Right | AnchorStyles.Top, Location = new Point(690, 8) };
            System.Windows.Forms.Button cancel = new System.Windows.Forms.Button { Text = ixleVanCommonStrings.Cancel, DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Right | AnchorStyles.Top, Location = new Point(775, 8) };
            ok.Click += OkClick;
            System.Windows.Forms.Panel buttons = new System.Windows.Forms.Panel { Dock = DockStyle.Bottom, Height = 40, Width = ClientSize.Width };
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;

            Controls.Add(_workspace);
            Controls.Add(_optionsTree);
            Controls.Add(buttons);
        }

        [CreateNew]
        public OptionsPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        /// <summary>The page workspace, registered as "detailsWorkspace".</summary>
        public IWorkspace Workspace
        {
            get { return _workspace; }
        }

        /// <summary>The tree of option pages, the CONFIG_OPTIONS_TREE extension site.</summary>
        public Tree OptionsTree
        {
            get { return _optionsTree; }
        }

        public string NodeToSelect { get; set; }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            UltraTreeNode node = FindNode(_optionsTree.Nodes, NodeToSelect);
            if (node == null && _optionsTree.Nodes.Count > 0)
                node = _optionsTree.Nodes[0];
            NodeToSelect = null;
            if (node != null)
            {
                _optionsTree.ActiveNode = null;
                _optionsTree.ActiveNode = node;
            }
        }

        private static UltraTreeNode FindNode(TreeNodesCollection nodes, string title)
        {
            if (title == null)
                return null;
            foreach (UltraTreeNode node in nodes)
            {
                if (node.Text == title)
                    return node;
                UltraTreeNode child = FindNode(node.Nodes, title);
                if (child != null)
                    return child;
            }
            return null;
        }

        private void OptionsTreeAfterSelect(object sender, SelectEventArgs e)
        {
            if (e.NewSelections.Count > 0)
                _presenter.OnNodeSelected(e.NewSelections[0].Tag as OptionsTreeGroup);
        }

        private void OkClick(object sender, EventArgs e)
        {
            _presenter.OnSaveData();
            DialogResult = DialogResult.OK;
        }
    }
}
