using System.Collections.Generic;
using System.ComponentModel;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Client.ConfigOptionsModule.Interfaces
{
    public interface IAddressBookView
    {
        /// <summary>
        /// This sets the address book dto's and then sets the databinding
        /// </summary>
        /// <param name="dtos">BindingList of ConfigOptionsAddressBookDTO objects</param>
        void SetData(BindingList<ConfigOptionsAddressBookDTO> dtos);

        /// <summary>
        /// Returns the a BindingList of ConfigOptionsAddressBookDTO objects.
        /// </summary>
        /// <returns>BindingList of ConfigOptionsAddressBookDTO objects</returns>
        BindingList<ConfigOptionsAddressBookDTO> GetData();

        /// <summary>
        /// This sets the selected dto items.
        /// </summary>
        /// <param name="addressBookDTOS">BindingList of ConfigOptionsAddressBookDTO objects</param>
        void SetSelected(BindingList<ConfigOptionsAddressBookDTO> addressBookDTOS);
        void SetSelected(List<string> emailList );

        /// <summary>
        /// This returns the selected items within the address book manager
        /// </summary>
        /// <returns>BindingList of ConfigOptionsAddressBookDTO objects</returns>
        BindingList<ConfigOptionsAddressBookDTO> GetSelected();

        /// <summary>
        /// This refreshes the global checkbox
        /// </summary>
        void UpdateHeaderCheckbox();
    }
}
