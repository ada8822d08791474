using System.ComponentModel;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.CustomUIExtentionSites;
using Zalvitec.ixleVan.Client.Common.EventArguments;
using Zalvitec.ixleVan.Client.ConfigOptionsModule.Constants;
using Zalvitec.ixleVan.Client.ConfigOptionsModule.Views;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using System.Collections.Generic;
using Zalvitec.ixleVan.Client.ConfigOptionsModule.Interfaces;

namespace Zalvitec.ixleVan.Client.ConfigOptionsModule.WorkItems
{
    /// <summary>
    /// Work Item that deals with the Address Book
    /// </summary>
    public class AddressBookWorkItemController : WorkItemController
    {
        #region Properties

        /// <summary>
        /// Config Optoins Service that will be used for connecting to the service
        /// </summary>
        [ServiceDependency]
        public IConfigurationOptionsProvider ConfigOptionsService
        {
            get;
            set;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Default Run Method that gets exectued when the workspace is created
        /// </summary>
        public override void Run()
        {

        }

        /// <summary>
        /// Method that will get the Address Book Data
        /// </summary>
        /// <returns>Returns a bindinglist of ConfigOptionsAddressBookDTO objects</returns>
        public BindingList<ConfigOptionsAddressBookDTO> GetAddressBookData()
        {
            return ConfigOptionsService.GetAddressBook();
        }

        /// <summary>
        /// Method that will save the Address Book Data
        /// </summary>
        /// <param name="dtos">BindingList of ConfigOptionsAddressBookDTO objects to save</param>
        public void SaveAddressBookData(BindingList<ConfigOptionsAddressBookDTO> dtos)
        {
            ConfigOptionsService.SaveAddressBook(dtos);
        }

        /// <summary>
        /// Method that will remove the Address Book Data
        /// </summary>
        /// <param name="dtos">BindingList of ConfigOptionsAddressBookDTO objects to remove</param>
        public void RemoveAddressBookData(BindingList<ConfigOptionsAddressBookDTO> dtos)
        {
            ConfigOptionsService.RemoveAddressBook(dtos);
        }

        /// <summary>
        /// Method that will update the Address Book Data
        /// </summary>
        /// <param name="dtos">BindingList of ConfigOptionsAddressBookDTO objects to update</param>
        public void UpdateAddressBookData(BindingList<ConfigOptionsAddressBookDTO> dtos)
        {
            ConfigOptionsService.UpdateAddressBook(dtos);
        }

        /// <summary>
        /// Method that will sho the address book view in a specific workspace
        /// </summary>
        /// <param name="parentWorkspace">Workspace to display address book in</param>
        public void Show(IWorkspace parentWorkspace, string ID)
        {
            AddressBookView abView = this.getView(ID);

            parentWorkspace.Show(abView);
        }

        /// <summary>
        /// Method that will show the address book view in a specific workspace
        /// </summary>
        /// <param name="parentWorkspace">Workspace to display address book in</param>
        public void Show(IWorkspace parentWorkspace)
        {
            AddressBookView abView = this.GetAddressBookView();

            if( abView != null )
            {
                parentWorkspace.Show(abView);
            }
        }

        /// <summary>
        /// Method that will show the address book select view in a specific workspace
        /// </summary>
        /// <param name="parentWorkspace">Workspace to display address book in</param>
        public void ShowSelectView(IWorkspace parentWorkspace)
        {
            AddressBookSelectView abView = this.GetAddressBookSelectView();

            if( abView != null )
            {
                parentWorkspace.Show(abView);
            }
        }

        /// <summary>
        /// This returns the selected items within the address book manager
        /// </summary>
        /// <returns>Returns a bindinglist of ConfigOptionsAddressBookDTO objects</returns>
        public BindingList<ConfigOptionsAddressBookDTO> GetSelected(string viewID, bool isSelectView)
        {
            IAddressBookView view;
            if (isSelectView)
                view = GetAddressBookSelectView();
            else
                view = GetAddressBookView(viewID);

            if (view != null)
            {
                return view.GetSelected();
            }
            return null;
        }

        /// <summary>
        /// This sets the selected items within the address book manager
        /// </summary>
        /// <param name="addressBookDTOS">BindingList of ConfigOptionsAddressBookDTO objects to set</param>
        public void SetSelected(BindingList<ConfigOptionsAddressBookDTO> addressBookDTOS, string viewID, bool isSelectView)
        {
            if (addressBookDTOS != null)
            {
                IAddressBookView view;
                if (isSelectView)
                    view = GetAddressBookSelectView();
                else
                    view = GetAddressBookView(viewID);

                if (view != null)
                {
                    view.SetSelected(addressBookDTOS);
                }
            }
        }
	

        public void SetSelected(List<string> emailList, string viewID, bool isSelectView)
        {
            IAddressBookView view;
            if (isSelectView)
                view = GetAddressBookSelectView();
            else
                view = GetAddressBookView(viewID);

            if (view != null)
            {
                view.SetSelected(emailList);
            }
        }
        /// <summary>
        /// This tells the view to call save address
        /// </summary>
        public void SaveAddressBook(string viewID)
        {
            AddressBookView addressView = this.GetAddressBookView(viewID);
            if (addressView != null)
                addressView.Presenter.SaveAddressBook();
        }

        /// <summary>
        /// This will tell the view to hide it's address book header
        /// </summary>
        public void HideAddressBookHeader(string viewID)
        {
            AddressBookView addressView = this.GetAddressBookView(viewID);
            if (addressView != null)
                addressView.HideAddressBookHeader();
        }

        /// <summary>
        /// This will tell the view to disable it's row filter
        /// </summary>
        public void DisableRowFilter(string viewID)
        {
            AddressBookView addressView = this.GetAddressBookView(viewID);
            if (addressView != null)
                addressView.DisableRowFilter();
        }

        /// <summary>
        /// Method that allows you to specify if the view will be select only or not
        /// </summary>
        /// <param name="enable">True to enbale, false to disable.</param>
        public void SetViewSelectOnly(string viewID, bool enable)
        {
            AddressBookView addressView = this.GetAddressBookView(viewID);
            if (addressView != null)
                addressView.SelectOnly(enable);
        }

        /// <summary>
        /// Method that allows you to specify if the view will be select only or not
        /// </summary>
        /// <param name="enable">True to enbale, false to disable.</param>
        public void SetViewSelectOnly(bool enable)
        {
            AddressBookSelectView addressView = this.GetAddressBookSelectView();
            if (addressView != null)
                addressView.SelectOnly(enable);
        }

        private AddressBookView GetAddressBookView()
        {
            AddressBookView abView = this.WorkItem.SmartParts.Get<AddressBookView>("AddrssBookView");

            if (abView == null)
            {
                abView = this.WorkItem.SmartParts.AddNew<AddressBookView>("AddrssBookView");
            }

            return abView;
        }

        private AddressBookSelectView GetAddressBookSelectView()
        {
            AddressBookSelectView abView = this.WorkItem.SmartParts.Get<AddressBookSelectView>("AddrssBookSelectView");

            if (abView == null)
            {
                abView = this.WorkItem.SmartParts.AddNew<AddressBookSelectView>("AddrssBookSelectView");
            }

            return abView;
        }

        private AddressBookView GetAddressBookView(string viewID)
        {
            AddressBookView abView = this.WorkItem.SmartParts.Get<AddressBookView>(viewID);

            if (abView == null)
            {
                abView = this.WorkItem.SmartParts.AddNew<AddressBookView>(viewID);
            }

            return abView;
        }

        private AddressBookView getView(string ID)
        {
            AddressBookView abView = this.WorkItem.Items.Get<AddressBookView>(ID);

            if (abView == null)
            {
                abView = this.WorkItem.Items.AddNew<AddressBookView>(ID);
            }

            return abView;
        }
        #endregion
    }
}
