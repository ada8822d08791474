/*
 * Keeps an address book of name and email entries in step between the configuration options
 * service and a list view. Each edit method changes the cached DTO list, writes it through the
 * service, then calls UpdateView. UpdateView reloads the book from the service and rebuilds the
 * EmailAddressItem list the view binds to. The service is injected through ConfigOptionsService
 * and the view through View. Both must be set before InitializeView or any edit, since the edit
 * paths call both.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Infragistics.Practices.CompositeUI.WinForms;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.ObjectBuilder.Strategies;
using Microsoft.Practices.EnterpriseLibrary.Validation;

using Zalvitec.ixleVan.Client.ConfigOptionsModule.Interfaces;
using Zalvitec.ixleVan.Client.ConfigOptionsModule.Items;
using Zalvitec.ixleVan.Client.ConfigOptionsModule.Properties;
using Zalvitec.ixleVan.Client.ConfigOptionsModule.WorkItems;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.Common.DTO;

namespace Zalvitec.ixleVan.Client.ConfigOptionsModule.Presenters
{
    public class EmailAddressManagerPresenter : PresenterBase
    {
        private IConfigurationOptionsProvider _configOptionsService = null;
        /// <summary>
        /// Cached copy of the address book. UpdateView replaces it with a fresh fetch, so it
        /// matches the service only as of the last refresh.
        /// </summary>
        private BindingList<ConfigOptionsAddressBookDTO> _mainDtoList = new BindingList<ConfigOptionsAddressBookDTO>();
       
        private IEmailAddressManagerView _view = null;

        /// <summary>
        /// Wrapped items handed to the view. The same BindingList instance is cleared and refilled
        /// on every refresh.
        /// </summary>
        private BindingList<EmailAddressItem> _mainList = new BindingList<EmailAddressItem>();

        [InjectionConstructor]
        public EmailAddressManagerPresenter([ServiceDependency] ControlledWorkItem<GeneralWorkItemController> workItem)
        {
        }

        public GeneralWorkItemController Controller
        {
            get;
            set;
        }

        public IEmailAddressManagerView View
        {
            set { _view = value; }
        }

        [ServiceDependency]
        public IConfigurationOptionsProvider ConfigOptionsService
        {
            set { _configOptionsService = value; }
        }

        #region IPresenterHandler Members

        public void InitializeView()
        {
    		_mainDtoList = _configOptionsService.GetAddressBook();
			UpdateView();
        }

        public ValidationResults ValidateInputData(ConfigOptionsAddressBookDTO idto)
        {
            return idto.Validate();
        }

        public void AddEmailAddress(string name, string email)
        {
            // The book is fetched again before any checks, so duplicates are tested against the
            // service's current data rather than the cache.
            _mainDtoList = _configOptionsService.GetAddressBook();
            if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(email))
                return;
            
            ConfigOptionsAddressBookDTO dto = new ConfigOptionsAddressBookDTO(name, email);
            dto.Email = email;
            dto.Name = name;
            foreach (ConfigOptionsAddressBookDTO item in _mainDtoList)
            {
                if (item.Email == dto.Email)
                    return;
            }
            _mainDtoList.Add(dto);
            _configOptionsService.SaveAddressBook(_mainDtoList);
            UpdateView();
            
        }

        public void UpdateEmailAddress(Guid id, string name, string email)
        {
            if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(email))
                return;

            int count = 0;

            ConfigOptionsAddressBookDTO dto = new ConfigOptionsAddressBookDTO(name, email);
            dto.Email = email;
            dto.Name = name;
            dto.ID = id;
            // Counts other entries, those with a different ID, that already use the new email, so
            // the entry being edited may keep its own address. This check reads the cached list,
            // not a fresh fetch.
            foreach (ConfigOptionsAddressBookDTO item in _mainDtoList)
            {
                if (item.Email == dto.Email && item.ID != dto.ID)
                    count++;
            }
            if (count == 0)
            {

                // Changes the matching cached entry in place. If no entry has this ID, nothing
                // changes, but the whole list is still sent to the service.
                foreach (ConfigOptionsAddressBookDTO item in _mainDtoList)
                {
                    if (item.ID == dto.ID)
                    {
                        item.Name = dto.Name;
                        item.Email = dto.Email;
                        break;
                    }
                }

                _configOptionsService.UpdateAddressBook(_mainDtoList);
                UpdateView();
            }
        }

        public void RemoveEmailAddress(List<Guid> idList)
        {
            if (idList == null || idList.Count == 0)
                return;

            BindingList<ConfigOptionsAddressBookDTO> dtoList = new BindingList<ConfigOptionsAddressBookDTO>();
            ConfigOptionsAddressBookDTO dtoToRemove = null;
            foreach (ConfigOptionsAddressBookDTO mDto in _mainDtoList)
            {
                // List.Find returns Guid.Empty when no id matches, so the result is compared with
                // it. An entry whose own ID is Guid.Empty is therefore never selected.
                Guid id = idList.Find(delegate(Guid x)
                {
                    return x == mDto.ID;
                });

                if (id != Guid.Empty)
                {
                    dtoToRemove = mDto.Clone() as ConfigOptionsAddressBookDTO;
                    if (dtoToRemove != null)
                        dtoList.Add(dtoToRemove);
                }
            }
            //This has to be done afterward otherwise the list enumeration fails
            foreach (ConfigOptionsAddressBookDTO removeDto in dtoList)
            {
                _mainDtoList.Remove(removeDto);
            }
            // Only the selected clones are sent, so the service receives the entries to delete,
            // not the remaining list.
            _configOptionsService.RemoveAddressBook(dtoList);
            UpdateView();
        }

        public void UpdateView()
        {
            _mainDtoList.Clear();

            _mainDtoList = _configOptionsService.GetAddressBook();

            _mainList.Clear();
            
                
                foreach (ConfigOptionsAddressBookDTO dto in _mainDtoList)
                {
                    _mainList.Add(new EmailAddressItem(dto));
                }
            
            _view.UpdateData(_mainList);
        }

        #endregion
    }
}
