using System.Collections.Generic;
using System.ComponentModel;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.ixleVan.Client.InventoryModule.Items;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.Windows.Forms.Interfaces;

namespace Zalvitec.ixleVan.Client.InventoryModule.Interfaces
{
    public interface IHostCredentialView : IBaseView
    {
        /// <summary>
        /// Display host credentials for editing.
        /// </summary>
        /// <param name="hosts"></param>
        void Initialize(BindingList<HostCredentialItem> hosts);
        /// <summary>
        /// Sorts the hosts in the editable grid.
        /// </summary>
        void SortGrid();
        /// <summary>
        /// Initializes view for use in Wizard.Error rows are checked for re-verification.
        /// </summary>
        /// <param name="hosts"></param>
        void InitializeForWizard(BindingList<HostCredentialItem> hosts);

        List<HostCredentialItem> GetSelectedItems();

        /// <summary>
        /// Takes both the grid item and its HostConnectionDTO, plus status text and
        /// AsyncResultArgs, so one specific row is updated.
        /// </summary>
        void ModifyHostItemStatus(HostCredentialItem itemToModify, HostConnectionDTO dto, string status, AsyncResultArgs state);

        void SetErrorRowsChecked();

        void SetCredentialImage();

        /// <summary>
        /// The flag shows or hides the wait image; data is passed with it.
        /// </summary>
        void ShowHostsLoadingWaitImage(bool visible, string data);

        void UpdateHostImages(HostCredentialItem item);

        /// <summary>
        /// The flag sets whether the Next button is enabled.
        /// </summary>
        void ShowNextButtonEnabled(bool enabled);
    }
}
