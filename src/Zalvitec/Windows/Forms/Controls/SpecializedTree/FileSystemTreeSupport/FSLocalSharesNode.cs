namespace Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport
{
    public class FSLocalSharesNode : FSNetworkNode
    {
        public FSLocalSharesNode(string path, string username, string password)
            : base(path, username, password, null)
        {

        }

        /// <summary>
        /// Sets the name for a local machine and whatever else needs to be done after you connect to the users local machine
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        protected override FSNetworkNode Initialize(FSNetworkNode node)
        {
            // The base setup runs first, then the caption is replaced with the localized
            // local-shares name so that name wins.
            FSNetworkNode netNode = base.Initialize(node);
            netNode.Caption = Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.LocalShares;            
            return netNode;
        }
    }
}
