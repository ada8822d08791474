/*
 * File-system view that uses RFSTreeView and RFSAddressBar, exposing the address bar's
 * autocomplete switch and passing credentials on to the tree.
 */
namespace Zalvitec.Windows.Forms.Controls.SpecializedTree
{
    public class RFSView : FSView
    {
        public bool EnableAutoComplete
        {
            // The casts rely on AddressBar creating an RFSAddressBar, as the override below does.
            set { ((RFSAddressBar) AddressBar).EnableAutoComplete = value; }
            get { return ((RFSAddressBar)AddressBar).EnableAutoComplete; }
        }

        public RFSView(FSTreeView.RootNode rootNodeType)
            : base(rootNodeType)
        {
            Initialize(this);
        }

        public void SetCredentials(string userName, string password)
        {
            // The tree uses these later when expanding credential-aware nodes.
            TreeView.SetCredentials(userName, password);
        }

        public override FSAddressBar AddressBar
        {
            get { return AddressBarFromBase ?? (AddressBarFromBase = new RFSAddressBar()); }
        }

        public override FSTreeView TreeView
        {
            get
            {
                // Created once on first access with the root node type given to the constructor.
                return TreeViewFromBase ?? 
                    (TreeViewFromBase = new RFSTreeView(RootNodeType));
            }
        }
    }
}
