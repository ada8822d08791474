/*
 * Internal string keys for the inventory module's main dock workspace, its directory view and the
 * backup group tree.
 */
namespace Zalvitec.ixleVan.Client.InventoryModule.Constants
{
    internal class Constants
    {
        #region Constants
        public const string INVENTORY_MAIN_DOCKWORKSPACE = "InventoryMainDockWorkSpace";
        public const string INVENTORY_DIRECTORY_VIEW = "inventoryDirectoryView";

        public const string BACKUP_GROUP_TREE = "BakcupGroupInventoryView";

        #endregion
    }
}
