using Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport;

namespace Zalvitec.Windows.Forms.Controls.SpecializedTree
{
    /// <summary>
    /// A file-system view kept inside one folder (a mounted virtual machine disk): the tree, the list and the address
    /// bar start at <c>rootNode</c> and go no higher.
    /// </summary>
    public class VFSView : FSView
    {
        private readonly FSNode _rootNode;

        public VFSView(FSNode rootNode, FSTreeView.RootNode rootNodeType)
            : base(rootNodeType)
        {
            _rootNode = rootNode;
            TreeView.RootNodes.Add(rootNode);
            Initialize(this);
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
