/*
 * Declares a view that binds a list of repository VM items and can remove one item.
 */
using System.ComponentModel;
using Zalvitec.ixleVan.Client.RepositoryModule.Items;



namespace Zalvitec.ixleVan.Client.RepositoryModule.Interfaces
{
    public interface IRepositoryVMListView
    {
        void SetVMListItem(BindingList<RepositoryVMItem> taskListingItems);
        void RemoveVM(RepositoryVMItem item);
    }
}
