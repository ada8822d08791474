/*
 * Selects an inventory tree node by object reference ID and connection name.
 */
namespace Zalvitec.ixleVan.Client.InventoryModule.Interfaces
{
    public interface IInventoryDirectoryView
    {
        void SelectNode(string virtualizationObjectRefID, string connectionName);
    }
}
