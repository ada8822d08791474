/*
 * Exposes the configuration-options provider to API callers by forwarding every
 * IConfigurationOptionsProvider member unchanged to a .NET Remoting proxy obtained once in the
 * constructor. That proxy is the only state, and no member adds caching, validation or error
 * handling, so remote exceptions reach the caller as thrown. Activator.GetObject does not contact
 * the server, so a wrong or unreachable service location shows up on the first forwarded call, not
 * at construction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ixleVan.API.Services.Common;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.Common;
using Gurock.SmartInspect;

namespace ixleVan.API.Services.Common
{
    public class RemotedConfigOptionsServiceProxy : IConfigurationOptionsProvider
    {
        /// <summary>
        /// Transparent remoting proxy for the service-side provider, set once in the constructor
        /// and shared by every forwarding member.
        /// </summary>
        private readonly IConfigurationOptionsProvider remoteService;

        public RemotedConfigOptionsServiceProxy()
        {
            // The finally block logs LeaveMethod even when building the URL or casting the proxy
            // throws, keeping the SmartInspect method nesting balanced; "OK." is logged only on
            // success.
            try
            {
                SiAuto.Main.EnterMethod("RemotedConfigOptionsServiceProxy");

                SiAuto.Main.LogDebug("Getting Remote Config Options Service Instance.");
                var type = typeof(IConfigurationOptionsProvider);
                // The object is looked up at the configured service location followed by the URI
                // that URICreator derives from the interface type.
                remoteService = (IConfigurationOptionsProvider)Activator.GetObject(type, LocalSettings.ServiceLocation + URICreator.GetURI(type));
                SiAuto.Main.LogDebug("OK.");
            }
            finally
            {
                SiAuto.Main.LeaveMethod("RemotedConfigOptionsServiceProxy");
            }
        }

        #region IConfigurationOptionsService Members

        public ConfigOptionsBaseDTO GetConfigOptionsDTO(ConfigOptionsTypes type)
        {
            return remoteService.GetConfigOptionsDTO(type);
        }

        public void SaveConfigOptions(ConfigOptionsBaseDTO configOptionsDTO)
        {
            remoteService.SaveConfigOptions(configOptionsDTO);
        }

        public void SaveConfigOptionsToDB()
        {
            remoteService.SaveConfigOptionsToDB();
        }

        public BindingList<ConfigOptionsAddressBookDTO> GetAddressBook()
        {
            return remoteService.GetAddressBook();
        }

        /// <summary>
        /// Each of the three address-book calls passes the whole list through unchanged; which
        /// entries are added, removed or updated is decided by the remote provider.
        /// </summary>
        public void SaveAddressBook(BindingList<ConfigOptionsAddressBookDTO> addressBookDTOs)
        {
            remoteService.SaveAddressBook(addressBookDTOs);
        }

        public void RemoveAddressBook(BindingList<ConfigOptionsAddressBookDTO> addressBookDTOs)
        {
            remoteService.RemoveAddressBook(addressBookDTOs);
        }

        public void UpdateAddressBook(BindingList<ConfigOptionsAddressBookDTO> addressBookDTOs)
        {
            remoteService.UpdateAddressBook(addressBookDTOs);
        }

        public void UpdateLinuxFileLevelRestoreCredentials(ConfigOptionsLinuxFLRDTO fileLevelRestoreDTO)
        {
            remoteService.UpdateLinuxFileLevelRestoreCredentials(fileLevelRestoreDTO);
        }

        public bool IsLinuxFlrConfigured()
        {
            return remoteService.IsLinuxFlrConfigured();
        }

        public Version GetDBVersionNumber()
        {
            return remoteService.GetDBVersionNumber();
        }

        public bool IsCatalogingEnabled()
        {
            return remoteService.IsCatalogingEnabled();
        }

        public List<TransportTypeDTO> GetTransportFailover()
        {
            return remoteService.GetTransportFailover();
        }
        public void UpdateTransportFailover(TransportTypeDTO[] transportTypeDTOS)
        {
            remoteService.UpdateTransportFailover(transportTypeDTOS);
        }
        #endregion
    }
}
