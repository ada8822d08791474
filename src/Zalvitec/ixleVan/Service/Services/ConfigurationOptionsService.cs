/*
 * Keeps one configuration DTO per option type in a cached ConfigOptionsDTO that is loaded through
 * the configuration data manager, and fills in built-in defaults for types that have no stored
 * record. GetConfigOptionsDTO reloads that cache from the database on every call, unless
 * SaveConfigOptions has set the pending-changes flag. SaveConfigOptions only replaces the entry in
 * the cache and raises that type's changed event. SaveConfigOptionsToDB writes the whole cache and
 * clears the flag, so later reads hit the database again. Address book entries and transport types
 * skip the cache and go straight to their own data managers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Zalvitec.DataAccess;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Database.DataAccess;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Interfaces.Services;

namespace Zalvitec.ixleVan.Service.Services
{
    class ConfigurationOptionsService : IConfigurationOptionsService
    {
        private bool _isDisposed = false;
        private readonly IConfigurationOptionDataManager _configOptionsData;
        private readonly IEmailAddressDataManager _emailAddressData;
        private readonly ITransportTypeDataManager _transportTypeData;
        /// <summary>
        /// Starts as an empty object so that GetDTOsFromDB can call Reset on it before the first
        /// load; Initialize, or the first GetConfigOptionsDTO call, replaces it with the loaded
        /// data.
        /// </summary>
        private ConfigOptionsDTO _cachedConfigOptionsDTO = new ConfigOptionsDTO();
        /// <summary>
        /// Set by SaveConfigOptions and cleared only when SaveConfigOptionsToDB succeeds. While it
        /// is true, GetConfigOptionsDTO serves the cache without reloading, so unsaved edits are
        /// not overwritten. Initialize and UpdateLinuxFileLevelRestoreCredentials leave it
        /// unchanged.
        /// </summary>
        private bool _hasPendingChanges = false;


        #region Constructor, Dispose, Events

        /// <summary>
        /// Constructor
        /// </summary>
        public ConfigurationOptionsService(IConfigurationOptionDataManager configOptionsData,
                                           IEmailAddressDataManager emailAddressData,
                                           ITransportTypeDataManager transportTypeData)
        {
            _configOptionsData = configOptionsData;
            _emailAddressData = emailAddressData;
            _transportTypeData = transportTypeData;
        }

        /// <summary>
        /// Dispose Members
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!_isDisposed)
            {
            }
            _isDisposed = true;
        }

        /// <summary>
        /// Resources have changed
        /// </summary>
        public event EventHandler<ConfigOptionsArgs> ConfigOptionsResourcesChanged;

        /// <summary>
        /// Timeout duration has changed
        /// </summary>
        public event EventHandler<ConfigOptionsArgs> ConfigOptionsTimeoutChanged;

        /// <summary>
        /// General options have changed
        /// </summary>
        public event EventHandler<ConfigOptionsArgs> ConfigOptionsGeneralChanged;

        /// <summary>
        /// License options have changed
        /// </summary>
        public event EventHandler<ConfigOptionsArgs> ConfigOptionsLicenseChanged;

        /// <summary>
        /// Database options has changed
        /// </summary>
        public event EventHandler<ConfigOptionsArgs> ConfigOptionsDatabaseChanged;

        /// <summary>
        /// Email options have changed
        /// </summary>
        public event EventHandler<ConfigOptionsArgs> ConfigOptionsEmailChanged;

        /// <summary>
        /// Catalog option have changed
        /// </summary>
        public event EventHandler<ConfigOptionsArgs> ConfigOptionsCatalogChanged;

        /// <summary>
        /// Linux File Level Restore options have changed
        /// </summary>
        public event EventHandler<ConfigOptionsArgs> ConfigOptionsLinuxFileLevelRestoreChanged;

        /// <summary>
        /// AddressBook Entries have changed
        /// </summary>
        public event EventHandler<EventArgs> ConfigOptionsAddressBookChanged;

        #endregion

        #region Public Methods

        /// <summary>
        /// Creates a new configOption DTO with the specified type
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private static ConfigOptionsBaseDTO CreatedDefaultDTO(ConfigOptionsTypes type)
        {
            // Maps a type to its default DTO. The Database default is built from the live
            // connection string, and the others are built from fixed constructor arguments.
            switch (type)
            {
                case ConfigOptionsTypes.Database:
                    return CreateConfigOptionsDatabaseDTO();
                case ConfigOptionsTypes.Resources:
                    return new ConfigOptionsResourcesDTO(100, 5, 2, 10, 3, 2);
                case ConfigOptionsTypes.Timeout:
                    return new ConfigOptionsTimeoutDTO(8);
                case ConfigOptionsTypes.General:
                    return new ConfigOptionsGeneralDTO(6);
                case ConfigOptionsTypes.Email:
                    return new ConfigOptionsEmailDTO("", 25, "", false);
                case ConfigOptionsTypes.Catalog:
                    return new ConfigOptionsCatalogDTO(false);
                case ConfigOptionsTypes.LinuxFileLevelRestore:
                    return new ConfigOptionsLinuxFLRDTO();
                default:
                    // Any type without a case, such as License, gets null.
                    return null;
            }

        }

        /// <summary>
        /// Creates a new configOptionDatabaseDTO
        /// </summary>
        /// <returns></returns>
        private static ConfigOptionsDatabaseDTO CreateConfigOptionsDatabaseDTO()
        {
            // Only Server and User are copied from the main connection string, so the Database
            // default shows the connection the process is actually using.
            ConnectionString connConfig = IxlevanDatabase.MainConnectionString;
            return new ConfigOptionsDatabaseDTO
                       {
                           Server = connConfig.Server,
                           User = connConfig.UserID
                       };
        }

        /// <summary>
        /// Reloads the DTOs from the database and fills in a default DTO for each missing type.
        /// </summary>
        private void GetDTOsFromDB()
        {
            // The old cache is reset and then replaced by the object that Get returns, so any
            // edits held in the cache are lost after this point.
            _cachedConfigOptionsDTO.Reset();
            _cachedConfigOptionsDTO = _configOptionsData.Get();

            //Check the cache for the DTO by Type
            if (_cachedConfigOptionsDTO.GetDTO(ConfigOptionsTypes.Database) == null)
            {
                // Each of the seven types checked here gets a default when the loaded data lacks
                // it. License is not checked, so a missing License record stays null and
                // GetConfigOptionsDTO(License) returns null.
                _cachedConfigOptionsDTO.SetDTO(ConfigOptionsTypes.Database, CreatedDefaultDTO(ConfigOptionsTypes.Database));
            }
            if (_cachedConfigOptionsDTO.GetDTO(ConfigOptionsTypes.Resources) == null)
            {
                _cachedConfigOptionsDTO.SetDTO(ConfigOptionsTypes.Resources, CreatedDefaultDTO(ConfigOptionsTypes.Resources));
            }
            if (_cachedConfigOptionsDTO.GetDTO(ConfigOptionsTypes.Timeout) == null)
            {
                _cachedConfigOptionsDTO.SetDTO(ConfigOptionsTypes.Timeout, CreatedDefaultDTO(ConfigOptionsTypes.Timeout));
            }
            if (_cachedConfigOptionsDTO.GetDTO(ConfigOptionsTypes.General) == null)
            {
                _cachedConfigOptionsDTO.SetDTO(ConfigOptionsTypes.General, CreatedDefaultDTO(ConfigOptionsTypes.General));
            }
            if (_cachedConfigOptionsDTO.GetDTO(ConfigOptionsTypes.Email) == null)
            {
                _cachedConfigOptionsDTO.SetDTO(ConfigOptionsTypes.Email, CreatedDefaultDTO(ConfigOptionsTypes.Email));
            }
            if (_cachedConfigOptionsDTO.GetDTO(ConfigOptionsTypes.Catalog) == null)
            {
                _cachedConfigOptionsDTO.SetDTO(ConfigOptionsTypes.Catalog, CreatedDefaultDTO(ConfigOptionsTypes.Catalog));
            }
            if (_cachedConfigOptionsDTO.GetDTO(ConfigOptionsTypes.LinuxFileLevelRestore) == null)
            {
                _cachedConfigOptionsDTO.SetDTO(ConfigOptionsTypes.LinuxFileLevelRestore, CreatedDefaultDTO(ConfigOptionsTypes.LinuxFileLevelRestore));
            }
        }

        /// <summary>
        /// Saves a collection of AddressBookDTO
        /// </summary>
        /// <param name="addressBookDTOs"></param>
        private void Save(ICollection<ConfigOptionsAddressBookDTO> addressBookDTOs)
        {
            try
            {
                // An empty collection saves nothing and raises no event. A null collection throws
                // inside the try and is only logged.
                if (addressBookDTOs.Count >= 1)
                {
                    foreach (ConfigOptionsAddressBookDTO addressBookDTO in addressBookDTOs)
                    {
                        // Each DTO reaches the data manager carrying the mark that the public
                        // caller set on it (MarkChanged or MarkToBeDeleted). If one save throws,
                        // the loop stops, the later entries are not saved and the event is
                        // skipped.
                        _emailAddressData.Save(addressBookDTO);
                    }

                    //Fire Event
                    if (ConfigOptionsAddressBookChanged != null)
                    {
                        // Raised once per batch, and only after every entry has saved without an
                        // exception.
                        ConfigOptionsAddressBookChanged(this, new EventArgs());
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Get().WriteError("COS save exception: {0}", e.Message);
                // Errors are logged and swallowed, so the public address book methods return
                // normally even when saving failed.
                Logger.Get().WriteError(e);
            }
        }

        /// <summary>
        /// Initializes the service
        /// </summary>
        public void Initialize()
        {
            // Loads unconditionally, ignoring the pending-changes flag and leaving it as it is, so
            // any cached edits are discarded.
            GetDTOsFromDB();
        }

        public void Reset()
        {
        }

        /// <summary>
        /// Reloads the DTOs from the database, unless there are unsaved changes, and returns the DTO for the
        /// specified type. A type without a database record gets a default DTO.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public ConfigOptionsBaseDTO GetConfigOptionsDTO(ConfigOptionsTypes type)
        {
            if (!_hasPendingChanges)
            {
                // For example, after SaveConfigOptions(timeoutDTO), GetConfigOptionsDTO(Timeout)
                // returns that same object from the cache instead of the stored value until
                // SaveConfigOptionsToDB succeeds. Without pending changes, every call goes to the
                // database.
                GetDTOsFromDB();
            }
            // Can return null for a type that has no default, such as License.
            return _cachedConfigOptionsDTO.GetDTO(type);
        }

        /// <summary>
        /// Updates the DTO in memory to be changed
        /// </summary>
        /// <param name="configOptionsDTO"></param>
        public void SaveConfigOptions(ConfigOptionsBaseDTO configOptionsDTO)
        {
            // Set before the type checks, so a DTO that matches no branch still marks the cache as
            // pending and stops the reloads.
            _hasPendingChanges = true;
            //Update the DTO and trigger events
            if (configOptionsDTO is ConfigOptionsDatabaseDTO)
            {
                // The branches are tested in order and the first matching is test wins, so a DTO
                // whose class derived from a later branch's type would be stored under the earlier
                // type. Handlers run synchronously after the cache has been updated, so a handler
                // that calls GetConfigOptionsDTO sees the new value.
                _cachedConfigOptionsDTO.SetDTO(ConfigOptionsTypes.Database, configOptionsDTO);
                if (ConfigOptionsDatabaseChanged != null)
                {
                    ConfigOptionsDatabaseChanged(this, new ConfigOptionsArgs(configOptionsDTO));
                }
            }
            else if (configOptionsDTO is ConfigOptionsEmailDTO)
            {
                _cachedConfigOptionsDTO.SetDTO(ConfigOptionsTypes.Email, configOptionsDTO);
                if (ConfigOptionsEmailChanged != null)
                {
                    ConfigOptionsEmailChanged(this, new ConfigOptionsArgs(configOptionsDTO));
                }
            }
            else if (configOptionsDTO is ConfigOptionsGeneralDTO)
            {
                _cachedConfigOptionsDTO.SetDTO(ConfigOptionsTypes.General, configOptionsDTO);
                if (ConfigOptionsGeneralChanged != null)
                {
                    ConfigOptionsGeneralChanged(this, new ConfigOptionsArgs(configOptionsDTO));
                }
            }
            else if (configOptionsDTO is ConfigOptionsLicenseDTO)
            {
                // License can be cached here even though GetDTOsFromDB never creates a default for
                // it.
                _cachedConfigOptionsDTO.SetDTO(ConfigOptionsTypes.License, configOptionsDTO);
                if (ConfigOptionsLicenseChanged != null)
                {
                    ConfigOptionsLicenseChanged(this, new ConfigOptionsArgs(configOptionsDTO));
                }
            }
            else if (configOptionsDTO is ConfigOptionsResourcesDTO)
            {
                _cachedConfigOptionsDTO.SetDTO(ConfigOptionsTypes.Resources, configOptionsDTO);
                if (ConfigOptionsResourcesChanged != null)
                {
                    ConfigOptionsResourcesChanged(this, new ConfigOptionsArgs(configOptionsDTO));
                }
            }
            else if (configOptionsDTO is ConfigOptionsTimeoutDTO)
            {
                _cachedConfigOptionsDTO.SetDTO(ConfigOptionsTypes.Timeout, configOptionsDTO);
                if (ConfigOptionsTimeoutChanged != null)
                {
                    ConfigOptionsTimeoutChanged(this, new ConfigOptionsArgs(configOptionsDTO));
                }
            }
            else if (configOptionsDTO is ConfigOptionsCatalogDTO)
            {
                _cachedConfigOptionsDTO.SetDTO(ConfigOptionsTypes.Catalog, configOptionsDTO);
                if (ConfigOptionsCatalogChanged != null)
                {
                    ConfigOptionsCatalogChanged(this, new ConfigOptionsArgs(configOptionsDTO));
                }
            }
            else if (configOptionsDTO is ConfigOptionsLinuxFLRDTO)
            {
                _cachedConfigOptionsDTO.SetDTO(ConfigOptionsTypes.LinuxFileLevelRestore, configOptionsDTO);
                if (ConfigOptionsLinuxFileLevelRestoreChanged != null)
                {
                    ConfigOptionsLinuxFileLevelRestoreChanged(this, new ConfigOptionsArgs(configOptionsDTO));
                }
            }
        }

        /// <summary>
        /// Saves the configOption DTO to the database
        /// </summary>
        public void SaveConfigOptionsToDB()
        {
            try
            {
                // Writes the entire cached object, including every type, not only the types edited
                // since the last save.
                _configOptionsData.Save(_cachedConfigOptionsDTO);
                // Cleared only on success. On failure the error is logged and swallowed, and the
                // cache keeps the edits with reloads still suspended.
                _hasPendingChanges = false;
            }
            catch (Exception e)
            {
                Logger.Get().WriteError("COS save to db exception: {0}", e.Message);
                Logger.Get().WriteError(e);
            }
        }

        /// <summary>
        /// Stores the given Linux File Level Restore DTO in the cache and saves the cached configOption DTO to the database
        /// </summary>
        public void UpdateLinuxFileLevelRestoreCredentials(ConfigOptionsLinuxFLRDTO fileLevelRestoreDTO)
        {
            try
            {
                // Writes to the database at once, together with any other edits pending in the
                // cache. No changed event is raised and the pending-changes flag is not cleared.
                _cachedConfigOptionsDTO.SetDTO(ConfigOptionsTypes.LinuxFileLevelRestore, fileLevelRestoreDTO);
                _configOptionsData.Save(_cachedConfigOptionsDTO);
            }
            catch (Exception e)
            {
                Logger.Get().WriteError("COS update flr creds exception: {0}", e.Message);
                Logger.Get().WriteError(e);
            }
        }

        /// <summary>
        /// Returns the database version
        /// </summary>
        /// <returns></returns>
        public Version GetDBVersionNumber()
        {
            return _configOptionsData.GetDBVersionNumber();
        }

        /// <summary>
        /// Checks if cataloging is Enabled or not
        /// </summary>
        /// <returns></returns>
        public bool IsCatalogingEnabled()
        {
            // Goes through GetConfigOptionsDTO, so it may reload from the database. A missing or
            // differently typed DTO gives false.
            ConfigOptionsCatalogDTO DTO = GetConfigOptionsDTO(ConfigOptionsTypes.Catalog) as ConfigOptionsCatalogDTO;
            return DTO != null && DTO.CatalogEnabled;
        }

        /// <summary>
        /// Returns the email addresses of the AddressBook
        /// </summary>
        /// <returns></returns>
        public BindingList<ConfigOptionsAddressBookDTO> GetAddressBook()
        {
            List<ConfigOptionsAddressBookDTO> dtos = _emailAddressData.GetAll();
            // The BindingList wraps the list returned by the data manager rather than copying it.
            return new BindingList<ConfigOptionsAddressBookDTO>(dtos);
        }

        /// <summary>
        /// Saves the AddressBook
        /// </summary>
        /// <param name="addressBookDTOs"></param>
        public void SaveAddressBook(BindingList<ConfigOptionsAddressBookDTO> addressBookDTOs)
        {
            // Every entry is marked changed, whether or not it was edited, so all of them are
            // passed to the data manager. UpdateAddressBook does exactly the same.
            foreach (ConfigOptionsAddressBookDTO dto in addressBookDTOs)
            {
                dto.MarkChanged();
            }

            Save(addressBookDTOs);
        }

        /// <summary>
        /// Removes the AddressBook
        /// </summary>
        /// <param name="addressBookDTOs"></param>
        public void RemoveAddressBook(BindingList<ConfigOptionsAddressBookDTO> addressBookDTOs)
        {
            foreach (ConfigOptionsAddressBookDTO dto in addressBookDTOs)
            {
                // Marks every passed entry for deletion and then sends them through the same Save
                // path as additions and updates.
                dto.MarkToBeDeleted();
            }

            Save(addressBookDTOs);
        }

        /// <summary>
        /// Updates the AddressBook
        /// </summary>
        /// <param name="addressBookDTOs"></param>
        public void UpdateAddressBook(BindingList<ConfigOptionsAddressBookDTO> addressBookDTOs)
        {
            foreach (ConfigOptionsAddressBookDTO dto in addressBookDTOs)
            {
                dto.MarkChanged();
            }

            Save(addressBookDTOs);
        }

        /// <summary>
        /// Checks if the Linux File Level Restore settings contains a virtual appliance UUID
        /// </summary>
        /// <returns></returns>
        public bool IsLinuxFlrConfigured()
        {
            ConfigOptionsLinuxFLRDTO DTO = GetConfigOptionsDTO(ConfigOptionsTypes.LinuxFileLevelRestore) as ConfigOptionsLinuxFLRDTO;
            // Configured means only that the UUID is non-empty. A missing DTO counts as not
            // configured.
            return DTO != null && !string.IsNullOrEmpty(DTO.VirtualApplianceUUID);
        }

        /// <summary>
        /// Returns the transport failover
        /// </summary>
        /// <returns></returns>
        public List<TransportTypeDTO> GetTransportFailover()
        {
            List<TransportTypeDTO> transportTypeDTOs = _transportTypeData.SelectAll();
            // Returns a copy, so callers that add or remove items do not change the list returned
            // by SelectAll.
            return new List<TransportTypeDTO>(transportTypeDTOs);
        }

        /// <summary>
        /// Marks each transport type as changed and updates it
        /// </summary>
        /// <param name="transportTypeDTOs"></param>
        public void UpdateTransportFailover(TransportTypeDTO[] transportTypeDTOs)
        {
            // Entries are updated one by one with no exception handling, so a failure propagates
            // and leaves the earlier entries already updated.
            foreach (TransportTypeDTO transportTypeDTO in transportTypeDTOs)
            {
                transportTypeDTO.MarkChanged();
                _transportTypeData.Update(transportTypeDTO);
            }
        }

        #endregion
    }
}
