/*
 * Declares a grid view of virtual center items bound through a BindingList. It has separate setup
 * for normal and wizard use, and can refresh rows, read back the selected items, and update an
 * item's status from an asynchronous result.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Zalvitec.ixleVan.Client.InventoryModule.Items;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.Windows.Forms.Interfaces;


namespace Zalvitec.ixleVan.Client.InventoryModule.Interfaces
{
    public interface IInventoryGridView : IBaseView
    {
        void Initialize(BindingList<InventoryVCItem> virtualcenters);
        void InitializeForWizard(BindingList<InventoryVCItem> mainlist);
        void RefreshRows();
        List<InventoryVCItem> GetSelectedItems();
        void ModifyVCItemStatus(InventoryNodeDTO dto, string status, AsyncResultArgs state);
        void SetData(BindingList<InventoryVCItem> mainlist);

        void SyncToolbarButtons();
    }
}
