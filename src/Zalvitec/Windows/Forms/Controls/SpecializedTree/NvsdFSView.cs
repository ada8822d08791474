/*
 * Combines the Nvsd tree, the Nvsd list and a VFSAddressBar around one NvsdVmNode root. The
 * constructor stores the root, adds it to the tree's roots and then calls Initialize, which points
 * the list at the root and sets the tree's Jail to it.
 */
using Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport.NVSD;

namespace Zalvitec.Windows.Forms.Controls.SpecializedTree
{
    public class NvsdFSView : FSView
    {
        private readonly NvsdVmNode _rootNode;

        public NvsdFSView(NvsdVmNode rootNode) : base(FSTreeView.RootNode.NvsdNode)
        {
            // _rootNode must be set before Initialize runs, since both Initialize overrides and
            // the AddressBar getter read it.
            _rootNode = rootNode;
            TreeView.RootNodes.Add(rootNode);
            Initialize(this);
        }

        public override FSTreeView TreeView
        {
            // Each part is created on first access and cached in the base field, so later calls
            // return the same instance.
            get { return TreeViewFromBase ?? (TreeViewFromBase = new NvsdFSTreeView()); }
        }

        protected override FSListView ListView
        {
            get { return ListViewFromBase ?? (ListViewFromBase = new NvsdFSListView()); }
        }

        public override FSAddressBar AddressBar
        {
            get { return AddressBarFromBase ?? (AddressBarFromBase = new VFSAddressBar(_rootNode)); }
        }

        protected override FSListView Initialize(FSListView lView)
        {
            lView.ParentNode = _rootNode;
            return base.Initialize(lView);
        }

        protected override FSTreeView Initialize(FSTreeView tView)
        {
            tView.Jail = _rootNode; 
            return base.Initialize(tView);
        }
    }
}
