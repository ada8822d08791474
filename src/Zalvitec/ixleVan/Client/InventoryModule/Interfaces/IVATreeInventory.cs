// The view interface of VAInventoryTree, the inventory tree the virtual appliance wizard shows (missing in the first commit):
// its presenter (VAInventoryPresenter) calls nothing beyond the inventory tree's own interface.
namespace Zalvitec.ixleVan.Client.InventoryModule.Interfaces
{
    public interface IVATreeInventory : IInventoryTreeView
    {
    }
}
