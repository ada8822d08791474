/*
 * Contract for the address book screen: it takes its presenter, receives the editable entry list
 * and refreshes its header checkbox.
 */
using System.ComponentModel;
using Zalvitec.ixleVan.Client.ConfigOptionsModule.Presenters;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Client.ConfigOptionsModule.Interfaces
{
    public interface IAddressBookView
    {
        AddressBookPresenter Presenter { set; }
        void SetData(BindingList<ConfigOptionsAddressBookDTO> config);
        void UpdateHeaderCheckbox();
    }
}
