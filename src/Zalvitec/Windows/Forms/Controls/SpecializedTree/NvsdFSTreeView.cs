/*
 * Shows Nvsd nodes in an Infragistics tree. PopulateTree adds the first registered root, and
 * Expand fetches that node's child directories on the calling thread and adds them under the
 * expanded node. The base class's after-expand, mouse and drag-over handlers are overridden with
 * empty bodies, so those behaviors do not run for this tree.
 */
using System.Windows.Forms;
using DragEventArgs = System.Windows.Forms.DragEventArgs;
using Infragistics.Win.UltraWinTree;
using Zalvitec.Logging;
using Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport;
using Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport.NVSD;

namespace Zalvitec.Windows.Forms.Controls.SpecializedTree
{
    public class NvsdFSTreeView : FSTreeView
    {
        public NvsdFSTreeView() : base(RootNode.NvsdNode)
        {
        }

        protected override void PopulateTree()
        {
            // Only the first root is shown, so RootNodes must hold at least one entry; NvsdFSView
            // adds its root in its constructor.
            RootNodeItem rn = RootNodes[0];
            FSTreeNodeToUltraTreeNodeConverter.AddToUltraTree(rn.Node, TreeFolders);
        }

        protected override void Expand(UltraTreeNode nodeToExpand, out bool cancelled, bool multiThread)
        {
            Parent.Cursor = Cursors.WaitCursor;
            // The tag is expected to be an NvsdNode; a tag of another type gives null here.
            NvsdNode nNode = nodeToExpand.Tag as NvsdNode;

            FSTreeNodeToUltraTreeNodeConverter.AddToUltraTree(nNode.GetChildDirectories(), nodeToExpand);

            // Expansion is never reported as cancelled, and multiThread is not used.
            cancelled = false;
            Parent.Cursor = Cursors.Default;
        }

        #region Overridden Methods Ignored
        protected override void treeFolders_AfterExpand(object sender, NodeEventArgs e)
        {
            // ignored
        }

        protected override void treeFolders_MouseDown(object sender, MouseEventArgs e)
        {
            // ignored
        }

        protected override void treeFolders_MouseUp(object sender, MouseEventArgs e)
        {
            // ignored
        }

        protected override void treeFolders_MouseMove(object sender, MouseEventArgs e)
        {
            // ignored
        }

        protected override void treeFolders_DragOver(object sender, DragEventArgs e)
        {
            // ignored
        }
        #endregion
    }
}
