/*
 * Declares a save point list view that is initialized with a save point binding list, can reload
 * it, and selects a grid row by save point id.
 */
using System;
using Zalvitec.ixleVan.Client.RepositoryModule.Items;

namespace Zalvitec.ixleVan.Client.RepositoryModule
{
    public interface IRepositorySavePointListView
    {
        void RefreshData(SavePointItemBindingList data);
        void Initialize(SavePointItemBindingList data);
        void SelectSavePointGridRow(Guid savepointid);
    }
}
