/*
 * Gives client code access to configuration options held by a remote service. The constructor
 * builds a .NET Remoting proxy for IConfigurationOptionsProvider. Every interface member hands its
 * arguments to that proxy and returns its result unchanged. Nothing is cached, checked or changed
 * here, so each call is a remote round trip and any remote exception reaches the caller as is.
 * Dispose only drops the proxy reference, and any member called afterwards throws
 * NullReferenceException.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Zalvitec.Common;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;

namespace Zalvitec.ixleVan.Client.Common.Services
{
    [Serializable]
    public class ConfigurationOptionsService : IConfigurationOptionsProvider
    {
        /// <summary>
        /// This is the only state the class holds, and every member dereferences it.
        /// </summary>
        private IConfigurationOptionsProvider _remoteConfigOptionsService;
        /// <summary>
        /// The endpoint URL is the configured service location with the interface's URI appended by
        /// plain string concatenation, so any separator between the two must already be in one of
        /// those values. Activator.GetObject makes a proxy without contacting the server. A wrong
        /// address or a stopped service therefore shows up on the first member call, not here.
        /// </summary>
        public ConfigurationOptionsService()
        {
            Type requestedType = typeof(IConfigurationOptionsProvider);
            _remoteConfigOptionsService = (IConfigurationOptionsProvider)(Activator.GetObject(requestedType, LocalSettings.ServiceLocation + URICreator.GetURI(requestedType)));

        }

        /// <summary>
        /// Sets the proxy to null without any remote call, so the server-side object is untouched
        /// and this instance can't be used again.
        /// </summary>
        public void Dispose()
        {
            _remoteConfigOptionsService = null;
        }

        #region IConfigurationOptionsProvider Members

        /// <summary>
        /// Gets all Config Options type DTO's
        /// </summary>
        /// <param name="type">The configuration options type</param>
        /// <returns>The <see cref="ConfigOptionsBaseDTO">base</see> configuration options type DTO</returns>
        public ConfigOptionsBaseDTO GetConfigOptionsDTO(ConfigOptionsTypes type)
        {
            // The options type is sent as given, and the caller receives the base DTO type. Code
            // that needs a specific options DTO has to cast the result itself.
            return _remoteConfigOptionsService.GetConfigOptionsDTO(type);
        }

        /// <summary>
        /// Saves all configuration options type DTO's
        /// </summary>
        /// <param name="configOptionsDTO"></param>
        public void SaveConfigOptions(ConfigOptionsBaseDTO configOptionsDTO)
        {
            _remoteConfigOptionsService.SaveConfigOptions(configOptionsDTO);
        }

        /// <summary>
        /// Saves all config options type DTO's to the database
        /// </summary>
        public void SaveConfigOptionsToDB()
        {
            _remoteConfigOptionsService.SaveConfigOptionsToDB();
        }


        #region AddressBook
        /// <summary>
        /// The address-book members pass the caller's BindingList whole to the remote side with no
        /// filtering here. Choosing which entries to add, remove or update is left to the caller
        /// and the service.
        /// </summary>
        public BindingList<ConfigOptionsAddressBookDTO> GetAddressBook()
        {
            return _remoteConfigOptionsService.GetAddressBook();
        }

        public void SaveAddressBook(BindingList<ConfigOptionsAddressBookDTO> addressBookDTOs)
        {
            _remoteConfigOptionsService.SaveAddressBook(addressBookDTOs);
        }

        public void RemoveAddressBook(BindingList<ConfigOptionsAddressBookDTO> addressBookDTOs)
        {
            _remoteConfigOptionsService.RemoveAddressBook(addressBookDTOs);
        }

        public void UpdateAddressBook(BindingList<ConfigOptionsAddressBookDTO> addressBookDTOs)
        {
            _remoteConfigOptionsService.UpdateAddressBook(addressBookDTOs);
        }
        #endregion

        #region Linux File Level Restore
        /// <summary>
        /// Updates the linux file level restore credentials
        /// </summary>
        /// <param name="fileLevelRestoreDTO"></param>
        public void UpdateLinuxFileLevelRestoreCredentials(ConfigOptionsLinuxFLRDTO fileLevelRestoreDTO)
        {
            _remoteConfigOptionsService.UpdateLinuxFileLevelRestoreCredentials(fileLevelRestoreDTO);
        }
        #endregion

        #region Database Helper Methods
        /// <summary>
        /// Gets the database version from the service 
        /// </summary>
        /// <returns></returns>
        public Version GetDBVersionNumber()
        {
            return _remoteConfigOptionsService.GetDBVersionNumber();
        }
        #endregion

        public bool IsLinuxFlrConfigured()
        {
            return _remoteConfigOptionsService.IsLinuxFlrConfigured();
        }

        public bool IsCatalogingEnabled()
        {
            return _remoteConfigOptionsService.IsCatalogingEnabled();
        }

        /// <summary>
        /// Reads return a List while UpdateTransportFailover takes an array. A read, edit and write
        /// round trip therefore needs a conversion such as ToArray in the caller.
        /// </summary>
        public List<TransportTypeDTO> GetTransportFailover()
        {
            return _remoteConfigOptionsService.GetTransportFailover();
        }

        public void UpdateTransportFailover(TransportTypeDTO[] transportTypeDTOS)
        {
            _remoteConfigOptionsService.UpdateTransportFailover(transportTypeDTOS);
        }

        #endregion
    }
}
