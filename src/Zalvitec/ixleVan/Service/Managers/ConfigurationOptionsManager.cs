/*
 * Exposes configuration-option, address-book, Linux file-level-restore credential,
 * database-version, cataloging and transport-failover operations through
 * IConfigurationOptionsManager. It does this by forwarding every call to the service given to the
 * constructor and held by the Manager base class. The manager declares no fields and adds no
 * checks, so arguments, return values and exceptions pass through unchanged, and any call order
 * the service needs applies here as well.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Service.Managers.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Service.Managers
{
    /// <summary>
    /// With no access modifier the class is internal, so code outside this assembly reaches it only
    /// through IConfigurationOptionsManager, even though its constructor is public.
    /// </summary>
    class ConfigurationOptionsManager : Manager<IConfigurationOptionsService, IConfigurationOptionsProvider>, IConfigurationOptionsManager
    {
        public ConfigurationOptionsManager(IConfigurationOptionsService service) : base(service)
        {
        }

        public ConfigOptionsBaseDTO GetConfigOptionsDTO(ConfigOptionsTypes type)
        {
            return this.Service.GetConfigOptionsDTO(type);
        }

        public void SaveConfigOptions(ConfigOptionsBaseDTO configOptionsDTO)
        {
            this.Service.SaveConfigOptions(configOptionsDTO);
        }

        /// <summary>
        /// SaveConfigOptions and SaveConfigOptionsToDB are two separate service calls, and neither
        /// method calls the other here. Whether an options DTO saved through SaveConfigOptions
        /// reaches the database therefore depends on the caller also calling this method, or on the
        /// service itself.
        /// </summary>
        public void SaveConfigOptionsToDB()
        {            
            this.Service.SaveConfigOptionsToDB();
        }

        public BindingList<ConfigOptionsAddressBookDTO> GetAddressBook()
        {
            return this.Service.GetAddressBook();
        }

        public void SaveAddressBook(BindingList<ConfigOptionsAddressBookDTO> addressBookDTOs)
        {
            this.Service.SaveAddressBook(addressBookDTOs);
        }

        public void RemoveAddressBook(BindingList<ConfigOptionsAddressBookDTO> addressBookDTOs)
        {
            this.Service.RemoveAddressBook(addressBookDTOs);
        }

        public void UpdateAddressBook(BindingList<ConfigOptionsAddressBookDTO> addressBookDTOs)
        {
            this.Service.UpdateAddressBook(addressBookDTOs);
        }

        public void UpdateLinuxFileLevelRestoreCredentials(ConfigOptionsLinuxFLRDTO fileLevelRestoreDTO)
        {
            Service.UpdateLinuxFileLevelRestoreCredentials(fileLevelRestoreDTO); 
        }

        public Version GetDBVersionNumber()
        {
            return Service.GetDBVersionNumber();
        }

        public bool IsCatalogingEnabled()
        {
            return this.Service.IsCatalogingEnabled();
        }

        public bool IsLinuxFlrConfigured()
        {
            return Service.IsLinuxFlrConfigured();
        }

        public List<TransportTypeDTO> GetTransportFailover()
        {
            return Service.GetTransportFailover();
        }

        public void UpdateTransportFailover(TransportTypeDTO[] transportTypeDTOS)
        {
            Service.UpdateTransportFailover(transportTypeDTOS);
        }
    }
}
