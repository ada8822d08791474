/*
 * Folder tree for the real file system that can create and rename folders and connect with
 * credentials. Creating a folder makes the directory on disk, adds a tree node, selects it and
 * starts a label edit. When any label edit ends, OnEditExit runs RenameFolderAction, which moves
 * the directory on disk and rebuilds the parent's children sorted by text. Characters Windows
 * forbids in file names are blocked with a tooltip, and F2 starts a rename. Expanding a
 * credential-aware node first tries to connect with the stored user name and password, and cancels
 * expansion when that fails.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinToolTip;
using Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport;
using DragEventArgs = System.Windows.Forms.DragEventArgs;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.Windows.Forms.Controls.SpecializedTree
{
    public class RFSTreeView : FSTreeView
    {
        /// <summary>
        /// CreateNewDirectory uses this to refuse desktop special folders, network nodes and files
        /// as the place for a new folder.
        /// </summary>
        public static Boolean LocationIsUnwritable(FSNode node)
        {
            return  node is FSDesktopSpecialDirectoryNode || 
                    node is FSNetworkNode || 
                    node is FSFileNode     ;
        }

        /// <summary>
        /// RenameFolder uses this to refuse renaming; nodes without a parent, such as roots, are
        /// included as well as links and network items.
        /// </summary>
        public static Boolean LocationIsUnmodifiable(FSNode node)
        {
            return  node is FSNetworkNode || 
                    node is FSDesktopSpecialDirectoryNode ||
					node is FSNetworkShareNode ||
					node is ISymbolicLink || 
                    node.GetParent() == null;
        }

        /// <summary>
        /// One tooltip is reused for every invalid-character warning; its text is set once in the
        /// constructor.
        /// </summary>
        private readonly UltraToolTipInfo _toolTipInfo = new UltraToolTipInfo();

        public RFSTreeView(RootNode rootNodeType)
            : base(rootNodeType)
        {

            // Every label edit, whether started by F2 or after creating a folder, is committed
            // through OnEditExit when it ends.
            TreeFolders.AfterLabelEdit += OnEditExit;
            TreeFolders.KeyUp += delegate (object sender, KeyEventArgs e)
                                     {
                                         if (e.KeyCode == Keys.F2)
                                         {
                                             // Passes the RenameFolder(FSNode, UltraTreeNode)
                                             // overload as the action, so F2 only opens the label
                                             // for editing.
                                             RenameFolder(RenameFolder);
                                         }
                                     };
            TreeFolders.KeyPress += TreeFolders_KeyPress;

            _toolTipInfo.ToolTipText = ixleVanCommonStrings.InvalidFolderNameErrorMessage;
        }

        public void CreateNewDirectory()
        {
            try
            {
                // With a non-null but empty selection nothing is created.
                if(TreeFolders.SelectedNodes != null && TreeFolders.SelectedNodes.Count < 1)
                {
                    return;
                }

                if (TreeFolders.SelectedNodes != null)
                {
                    UltraTreeNode sNode = TreeFolders.SelectedNodes[0];
                    if (LocationIsUnwritable((FSNode)sNode.Tag))
                    {
                        return;
                    }

                    string parentPath = ((FSNode)sNode.Tag).Path;
                    DirectoryInfo parentInfo = new DirectoryInfo(parentPath);
                    // Counts existing subfolders whose names contain the localized new-folder
                    // text, to pick a starting number. For example, with subfolders N and "N (1)"
                    // the count is 2, so the first candidate is "N (2)", and the loop raises the
                    // number until no directory has that path.
                    var childrenCount = parentInfo.GetDirectories().Count(childDir => childDir.Name.Contains(ixleVanCommonStrings.NewFolder));

                    string newFolderPath = childrenCount == 0 ? string.Format("{0}\\{1}", parentPath, ixleVanCommonStrings.NewFolder) : string.Format("{0}\\{1} ({2})", parentPath, ixleVanCommonStrings.NewFolder, childrenCount);
                    while (System.IO.Directory.Exists(newFolderPath))
                    {
                        childrenCount++;
                        newFolderPath = string.Format("{0}\\{1} ({2})", parentPath, ixleVanCommonStrings.NewFolder, childrenCount);
                    }
                    // The directory exists on disk before its tree node is added.
                    System.IO.Directory.CreateDirectory(newFolderPath);

                    FSDirectoryNode node = new FSDirectoryNode(newFolderPath);
                    UltraTreeNode newNode = FSTreeNodeToUltraTreeNodeConverter.ToUltraTreeNode(node);

                    FSTreeNodeToUltraTreeNodeConverter.AddToUltraTree(newNode, sNode);

                    TreeFolders.SelectedNodes.Clear();
                    // Selecting the new node makes it the target of the RenameFolder call below,
                    // which opens its label for editing.
                    newNode.Selected = true;
                    newNode.Text = ixleVanCommonStrings.NewFolder + (childrenCount > 0 ? string.Format("({0})", childrenCount) : string.Empty);
                } 

                RenameFolder(RenameFolder);
            }
            catch (UnauthorizedAccessException exception)
            {
                // Access errors are shown through FSView.HandleException with a localized
                // access-denied inner message.
                HandleUnauthorizedAccessException(exception);
            }
        }

        /// <summary>
        /// Action applied to the selected tree node and its FSNode tag; it is used both to start an
        /// edit and to commit one.
        /// </summary>
        public delegate void RenameAction(FSNode node, UltraTreeNode unode);

        public void RenameFolder(RenameAction todo)
        {
            UltraTreeNode node = null;
            // Only the first selected node is used.
            if (TreeFolders.SelectedNodes.Count > 0)
            {
                node = TreeFolders.SelectedNodes[0];
            }

            try
            {
                // Nodes whose tag is not an FSNode are ignored.
                if (node != null && node.Tag is FSNode)
                {
                    todo((FSNode)node.Tag, node);
                }
            }
            catch (UnauthorizedAccessException exception)
            {
                HandleUnauthorizedAccessException(exception);
            }
        }

        public void RenameFolder(FSNode node, UltraTreeNode unode)
        {
            if (LocationIsUnmodifiable(node))
            {
                return;
            }

            // BeginEdit only opens the label; the new name is applied later through AfterLabelEdit
            // and OnEditExit.
            unode.BeginEdit();
        }

        private void OnEditExit(object sender, EventArgs e)
        {
            // The tooltip is hidden whenever editing ends.
            DisableToolTip();
            RenameFolder(RenameFolderAction);
        }

        private void TreeFolders_KeyPress(object sender, KeyPressEventArgs e)
        {
            // These nine characters are not allowed in Windows file names, so the keystroke is
            // swallowed and the warning is shown next to the active node.
            if(e.KeyChar == '<' ||
               e.KeyChar == '>' ||
               e.KeyChar == ':' ||
               e.KeyChar == '"' ||
               e.KeyChar == '/' ||
               e.KeyChar == '\\' ||
               e.KeyChar == '|' ||
               e.KeyChar == '?' ||
               e.KeyChar == '*' )
            {
                e.Handled = true;
                _toolTipInfo.Enabled = DefaultableBoolean.True;
                ToolTipManager.Enabled = true;
                ToolTipManager.SetUltraToolTip(TreeFolders, _toolTipInfo);
                System.Drawing.Point screenLocation = TreeFolders.PointToScreen(new System.Drawing.Point());
                // The tooltip sits 25 pixels right of the active node's top-left corner, offset
                // from the tree's screen origin.
                screenLocation.X += ((Tree)sender).ActiveNode.Bounds.X + 25;
                screenLocation.Y += ((Tree)sender).ActiveNode.Bounds.Y;
                ToolTipManager.ShowToolTip(TreeFolders, screenLocation);
            }
            else
            {
                DisableToolTip();
            }
        }

        private void DisableToolTip()
        {
            ToolTipManager.Enabled = false;
            _toolTipInfo.Enabled = DefaultableBoolean.False;
            ToolTipManager.HideToolTip();
        }

        private void RenameFolderAction(FSNode node, UltraTreeNode unode)
        {
            // Drops a trailing backslash from the node's own Path, so "C:\a\b\" becomes "C:\a\b"
            // and the last split segment is the folder name.
            if (node.Path.EndsWith("\\"))
            {
                node.Path = node.Path.Substring(0, node.Path.Length - 1);
            }

            string newPath = string.Empty;
            // Rebuilds the parent path with a trailing backslash from every segment but the last:
            // "C:\a\b" gives "C:\a\", and edited text "c" yields "C:\a\c".
            string[] splitPath = node.Path.Split('\\');

            for (int i = 0; i < splitPath.Length - 1; i++)
            {
                newPath += string.Format("{0}\\", splitPath[i]);
            }

            string newDir = string.Format("{0}{1}", newPath, unode.Text.Trim());

            // Unchanged or empty text restores the caption and moves nothing.
            if (node.Path == newDir || unode.Text == string.Empty)
            {
                unode.Text = node.Caption;
                return;
            }

            try
            {
                // The move runs first; the tree is rebuilt only when it succeeds, otherwise the
                // catch below restores the label.
                System.IO.Directory.Move(node.Path, newDir);

                var parent = unode.ParentNodesCollection;

                // The old node is removed and disposed, then replaced by a fresh node built from
                // the new path.
                parent.Remove(unode);
                unode.Dispose();

                FSDirectoryNode fsNode = new FSDirectoryNode(newDir);
                var ultraTree = FSTreeNodeToUltraTreeNodeConverter.ToUltraTreeNode(fsNode);

                FSTreeNodeToUltraTreeNodeConverter.AddToUltraTree(ultraTree, parent);

                // Copies and sorts the siblings by text, then clears and re-adds them so the
                // renamed folder lands in order.
                var children = parent.Cast<UltraTreeNode>().ToList();
                children.Sort(CompareTreeNodes);
								parent.Clear(); 
                FSTreeNodeToUltraTreeNodeConverter.AddToUltraTree(children, parent);

								TreeFolders.SelectedNodes.Clear();
                ultraTree.Selected = true;
                
            }
            catch (Exception e)
            {
                if (e is UnauthorizedAccessException)
                {
                     HandleUnauthorizedAccessException((UnauthorizedAccessException)e);
                }
                else
                {
                    FSView.HandleException(new Exception(e.Message, new Exception(ixleVanCommonStrings.Error)));
                }
                // After any failure the label goes back to the node's caption.
                unode.Text = node.Caption;
            }
        }

        private int CompareTreeNodes(UltraTreeNode a, UltraTreeNode b)
        {
            // Uses the culture-sensitive string CompareTo on display text.
            return a.Text.CompareTo(b.Text);
        }

        private void HandleUnauthorizedAccessException(UnauthorizedAccessException e)
        {
            // The original message is kept and the localized access-denied text becomes the inner
            // exception.
            FSView.HandleException(new Exception(e.Message, new Exception(ixleVanCommonStrings.AccessDenied)));
        }

        protected override void Expand(UltraTreeNode nodeToExpand, out bool cancelled, bool multiThread)
        {
            IReCredentializable iRecNode = nodeToExpand.Tag as IReCredentializable;
            // Only nodes that are neither Connected nor Unprovided try to connect; others go
            // straight to base expansion.
            if (iRecNode != null && iRecNode.CredentialState != CredentialStates.Connected && iRecNode.CredentialState != CredentialStates.Unprovided)
            {
                if (iRecNode.CredentialState != CredentialStates.Connected)
                {
                    // UserName and Password are the values held by the base tree, as set through
                    // RFSView.SetCredentials.
                    iRecNode.AddConnection(UserName, Password);
                }
                if (iRecNode.CredentialState != CredentialStates.Connected && iRecNode.CredentialState != CredentialStates.Unprovided)
                {
                    // Only the Failed state shows an error; any other unconnected state cancels
                    // silently.
                    switch (iRecNode.CredentialState)
                    {
                        case CredentialStates.Failed:
                            FSView.HandleException(new Exception(string.Format(ixleVanCommonStrings.AccessDeniedToPathFromUser, ((FSNode)iRecNode).Path, UserName), new Exception(ixleVanCommonStrings.AccessDenied)));
                            break;
                    }
                    // Setting cancelled tells the caller to stop, and base.Expand is skipped.
                    cancelled = true;
                    return;
                }
            }

            base.Expand(nodeToExpand, out cancelled, multiThread);
        }
    }
}
