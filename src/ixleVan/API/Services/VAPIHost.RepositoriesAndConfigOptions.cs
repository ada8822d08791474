using System;
using System.Collections.Generic;
using System.ComponentModel;
using Zalvitec.ixleVan.Exceptions.Domain;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Localization.Properties;
using ixleVan.API.Services.Mapping;
using ixleVan.API.Types.Storage;
using ixleVan.API.Types.Job;
using ixleVan.API.Types.Inventory;
using ixleVan.API.Services.Common;
using ixleVan.API.Services.Common.Enumerations;
using ixleVan.API.Services.CatalogService;
using ixleVan.API.Services.JobService.Backup;

namespace ixleVan.API.Services
{
    /// <summary>
    /// Service that acts as a proxy to ixleVan local services to perform all the operations needed
    /// for the test tool
    /// </summary>
    public partial class VAPIHost : IVAPIHost
    {
        #region SOAP Methods

        /// <summary>
        /// Adds a new repository of type FTP
        /// </summary>
        /// <param name="name">Repository name</param>
        /// <param name="description">Repository description</param>
        /// <param name="host">Repository host</param>
        /// <param name="port">Repository port. If null, it will use the default port</param>
        /// <param name="targetDirectory">Repository target directory for the backups</param>
        /// <param name="userName">Username to use with the repository</param>
        /// <param name="password">Password of the username to connect</param>
        /// <param name="timeout">Timeout for the repository operations</param>
        /// <param name="encryption">Wheter the repository is encrypted or not</param>
        /// <param name="encryptionPassword">The password used to encrypt the repository if "encryption" is set to 'true'</param>
        /// <param name="importoption">the kind of import to perform when an existing repository is found</param>
        public void AddFtpRepository(string name, string description, string host, int? port,
                                     string targetDirectory, string userName, string password,
                                     short timeout, bool overwrite,
                                     bool encryption, string encryptionPassword, ImportOptions importoption)
        {
            try
            {
                EnterMethod("AddFtpRepository");

                RepositoryVerificationResult result;
                FTPRepositoryDTO repositoryDTO = new FTPRepositoryDTO
                                                     {
                                                         Name = name,
                                                         Description = description,
                                                         HostName = host,
                                                         TargetDirectory = targetDirectory,
                                                         Port = port,
                                                         UserName = userName,
                                                         UserPassword = password,
                                                         Timeout = timeout,
                                                         Encryption = encryption,
                                                         EncryptionKey = encryptionPassword
                                                     };

                VerifyEncryptionKey(repositoryDTO);

                result = repositoryService.VerifyRepository(repositoryDTO);
                AddRepository(result, repositoryDTO, overwrite, importoption);
                WriteDebug("OK");
            }
            catch (Exception ex)
            {
                LogException(ex);
                SoapErrorHandler.ThrowSoap("Unable to Add Repository. " + ex.Message);
            }
            finally
            {
                LeaveMethod("AddFtpRepository");
            }
        }

        /// <summary>
        /// Adds a new repository of type NFS
        /// </summary>
        /// <param name="name">Repository name</param>
        /// <param name="description">Repository description</param>
        /// <param name="host">Repository host</param>
        /// <param name="targetDirectory">Repository target directory for the backups</param>
        /// <param name="exportDirectory">Repository export directory for the NFS host</param>
        /// <param name="encryption">Wheter the repository is encrypted or not</param>
        /// <param name="encryptionPassword">The password used to encrypt the repository if "encryption" is set to 'true'</param>
        /// <param name="importoption">the kind of import to perform when an existing repository is found</param>
        public void AddNfsRepository(string name, string description, string host,
                                     string targetDirectory, string exportDirectory,
                                     bool overwrite, bool encryption, string encryptionPassword,
                                     ImportOptions importoption)
        {
            try
            {
                EnterMethod("AddNfsRepository");
                RepositoryVerificationResult result;
                NFSRepositoryDTO repositoryDTO = new NFSRepositoryDTO
                											{
                                                        	Name = name,
                                                            Description = description,
                                                            HostName = host,
                                                            ExportDirectory = exportDirectory,
                                                            TargetDirectory = targetDirectory,
                                                            UserName = "DummyUsername",
                                                            UserPassword = "DummyPassword",
                                                            Encryption = encryption,
                                                            EncryptionKey = encryptionPassword
                                                        };

                VerifyEncryptionKey(repositoryDTO);

                result = repositoryService.VerifyRepository(repositoryDTO);
                AddRepository(result, repositoryDTO, overwrite, importoption);
                WriteDebug("OK");
            }
            catch (Exception ex)
            {
                LogException(ex);
                SoapErrorHandler.ThrowSoap("Unable to Add Repository. " + ex.Message);
            }
            finally
            {
                LeaveMethod("AddNfsRepository");
            }
        }

        /// <summary>
        /// Adds a new repository of type NVSD
        /// </summary>
        /// <param name="name">Repository name</param>
        /// <param name="description">Repository description</param>
        /// <param name="host">Repository host</param>
        /// <param name="targetDirectory">Repository target directory for the backups</param>
        /// <param name="userName">Username to use with the repository</param>
        /// <param name="password">Password of the username to connect</param>
        /// <param name="importoption">the kind of import to perform when an existing repository is found</param>
        public void AddNVSDRepository(string name, string description, string host,
                                     string targetDirectory, string userName, string password,
                                     bool overwrite, ImportOptions importoption)
        {
            try
            {
                EnterMethod("AddNVSDRepository");
                RepositoryVerificationResult result;
                NVSDRepositoryDTO repositoryDTO = new NVSDRepositoryDTO
                                                      {
                                                          Name = name,
                                                          Description = description,
                                                          HostName = host,
                                                          TargetDirectory = targetDirectory,
                                                          UserName = userName,
                                                          UserPassword = password
                                                      };
                result = repositoryService.VerifyRepository(repositoryDTO);
                AddRepository(result, repositoryDTO, overwrite, importoption);
                WriteDebug("OK");
            }
            catch (Exception ex)
            {
                LogException(ex);
                SoapErrorHandler.ThrowSoap("Unable to Add Repository. " + ex.Message);
            }
            finally
            {
                LeaveMethod("AddNVSDRepository");
            }

        }

        private void VerifyEncryptionKey(RepositoryDTO repositoryDto)
        {
            string encryptionKeyDescription = string.Format("{0}\n{1}\n{2}\n{3}\n{4}\n{5}\n{6}",
              ixleVanCommonStrings.EncryptionKeyDescription1,
              ixleVanCommonStrings.EncryptionKeyDescription2,
              ixleVanCommonStrings.EncryptionKeyDescription3,
              ixleVanCommonStrings.EncryptionKeyDescription4,
              ixleVanCommonStrings.EncryptionKeyDescription5,
              ixleVanCommonStrings.EncryptionKeyDescription6,
              ixleVanCommonStrings.EncryptionKeyDescription7);
            if (repositoryDto.Encryption)
            {
              
                var encKeyValidationResult = repositoryService.ValidateEncryptionKey(repositoryDto.EncryptionKey, repositoryDto.EncryptionKey);
           
                if (encKeyValidationResult == EncryptionKeyValidationResult.Unsecure)
                {
                    throw new WeakEncryptionPasswordException(encryptionKeyDescription);
                }
            }
        }

        /// <summary>
        /// Gets a repository by its Id
        /// </summary>
        /// <param name="repoId">The ID of the repository to get</param>
        /// <returns>The repository found or null if nothing can be retrieved</returns>
        public Repository GetRepositoryById(Guid repoId)
        {
            Repository value = null;
            try
            {
                EnterMethod("GetRepositoryById");
                WriteDebug("repoId = " + repoId);
                RepositoryDTO repoDTO = repositoryService.GetByID(repoId);
                WriteDebug("Repository returned: " + repoDTO);
                if (repoDTO != null)
                {
                    value = DescriptorMapper.FromDTO<Repository>(repoDTO);
                }
                WriteDebug("OK");
            }
            catch (Exception ex)
            {
                LogException(ex);
                SoapErrorHandler.ThrowSoap("Unable to find repository with ID: " + repoId + ". " + ex.Message);
            }
            finally
            {
                LeaveMethod("GetRepositoryById");
            }
            return value;
        }

        /// <summary>
        /// Removes a repository 
        /// </summary>
        /// <param name="repoID">Repository ID to remove</param>
        /// <param name="removeSavePoints">If the savepoints should be deleted also or not</param>
        public void RemoveRepository(Guid repoID, bool removeSavePoints)
        {
            try
            {
                EnterMethod("RemoveRepository");
                if (removeSavePoints)
                {
                    RepositoryDTO repoDto = repositoryService.GetByID(repoID);
                    repositoryService.DeleteAll(repoDto);
                    WriteDebug("Removed repository with savepoints");
                }
                else
                {
                    repositoryService.Remove(repoID);
                    WriteDebug("Removed repository");
                }
                WriteDebug("OK");
            }
            catch (Exception ex)
            {
                LogException(ex);
                SoapErrorHandler.ThrowSoap("Unable to remove repository. " + ex.Message);
            }
            finally
            {
                LeaveMethod("RemoveRepository");
            }
        }

        /// <summary>
        /// Get a list of all job templates on the specified repository
        /// </summary>
        /// <param name="repoId">Repository ID</param>
        /// <returns>A list of all job templates in the repository</returns>
        public List<JobTemplate> GetRepositoryJobs(Guid repoId)
        {
            List<JobTemplate> list = new List<JobTemplate>();
            try
            {
                EnterMethod("GetRepositoryJobs");
                List<JobTemplateDTO> listDto = repositoryService.GetAssociatedJobs(repoId);
                WriteDebug(string.Format("Returned {0} jobs", listDto.Count));
                if (listDto == null)
                {
                    return null;
                }

                foreach (JobTemplateDTO jobDto in listDto)
                {
                    if (jobDto is BackupJobTemplateDTO)
                    {
                        list.Add(DescriptorMapper.FromDTO<BackupJobTemplate>(jobDto));
                    }
                    if (jobDto is RestoreJobTemplateDTO)
                    {
                        list.Add(DescriptorMapper.FromDTO<RestoreJobTemplate>(jobDto));
                    }
                }
                WriteDebug("OK");
            }
            catch (Exception ex)
            {
                LogException(ex);
                SoapErrorHandler.ThrowSoap("Unable to find jobs in repository: " + repoId + ". " + ex.Message);
            }
            finally
            {
                LeaveMethod("GetRepositoryJobs");
            }
            return list;
        }

        /// <summary>
        /// Get a list of all savepoints on the specified repository
        /// </summary>
        /// <param name="repoId">Repository ID</param>
        /// <returns>A list of all savepoints in the repository</returns>
        public List<SavePoint> GetRepositorySavePoints(Guid repoId)
        {
            List<SavePoint> list = new List<SavePoint>();
            try
            {
                EnterMethod("GetRepositorySavePoints");
                List<SavePointDTO> listDto = repositoryService.GetAllSavePointsByRepositoryID(repoId);
                WriteDebug(string.Format("Returned {0} savepoints", listDto.Count));
                foreach (SavePointDTO savePointDTO in listDto)
                {
                    SavePointDTO fullSavePointDto = repositoryService.GetSavePoint(savePointDTO.ID);
                    SavePoint savePoint = DescriptorMapper.FromDTO<SavePoint>(fullSavePointDto);
                    list.Add(savePoint);
                }
                WriteDebug("OK");
            }
            catch (Exception ex)
            {
                LogException(ex);
                SoapErrorHandler.ThrowSoap("Unable to find savepoints in repository: " + repoId + ". " + ex.Message);
            }
            finally
            {
                LeaveMethod("GetRepositorySavePoints");
            }
            return list;
        }
        /// <summary>
        /// Gets the manifest of a savepoint
        /// </summary>
        /// <param name="savepointId">The savepointId</param>
        /// <returns>A descriptor representing the savepoint manifest</returns>
        public RepositoryService.ManifestFile GetSavePointManifest(Guid savepointId)
        {
            RepositoryService.ManifestFile value = new RepositoryService.ManifestFile();
            try
            {
                EnterMethod("GetSavePointManifest");

                SavePointDTO savepointDto = repositoryService.GetSavePoint(savepointId);

                WriteDebug("Savepoint is " + savepointDto);
                value = DescriptorMapper.FromDTO<RepositoryService.ManifestFile>(savepointDto.ManifestFileDTO);
                WriteDebug("OK");
            }
            catch (Exception ex)
            {
                LogException(ex);
                SoapErrorHandler.ThrowSoap("Unable to get savepoint manifest: " + savepointId + ". " + ex.Message);
            }
            finally
            {
                LeaveMethod("GetSavePointManifest");
            }
            return value;
        }

        /// <summary>
        /// Gets all the savepoints created on a given timespan
        /// </summary>
        /// <param name="repoId">The repository containing the savepoints</param>
        /// <param name="startTime">The startTime</param>
        /// <param name="endTime">The endTime</param>
        /// <returns>List of found savepoints</returns>
        public List<SavePoint> GetRepositorySavePointsByTimeSpan(Guid repoId, DateTime startTime, DateTime endTime)
        {
            List<SavePoint> list = new List<SavePoint>();
            try
            {
                EnterMethod("GetRepositorySavePointsByTimeSpan");
                List<SavePointDTO> listDto = repositoryService.GetAllSavePointsByRepositoryID(repoId);
                WriteDebug(string.Format("Returned {0} savepoints", listDto.Count));
                foreach (SavePointDTO savePointDTO in listDto)
                {
                    if (savePointDTO.EndTime > startTime
                        && savePointDTO.EndTime < endTime)
                    {
                        list.Add(DescriptorMapper.FromDTO<SavePoint>(savePointDTO));
                    }
                }
                WriteDebug("OK");
            }
            catch (Exception ex)
            {
                LogException(ex);
                SoapErrorHandler.ThrowSoap("Unable to find savepoints in repository: " + repoId + ". " + ex.Message);
            }
            finally
            {
                LeaveMethod("GetRepositorySavePointsByTimeSpan");
            }
            return list;
        }

        public List<VMBackupTask> GetRepositoryBackUpJobTemplatesByVM(Guid repositoryID, string vmUUID)
        {
            List<VMBackupTask> list = new List<VMBackupTask>();
            try
            {
                EnterMethod("GetRepositoryBackUpJobTemplatesByVM");
                List<SavePointDTO> listDto = repositoryService.GetAllSavePointsByRepositoryIDVMID(repositoryID, vmUUID);

                foreach (SavePointDTO dto in listDto)
                {
                    list.Add(DescriptorMapper.FromDTO<VMBackupTask>(dto));
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
                SoapErrorHandler.ThrowSoap(string.Format("Unable to find backup job tasks with VM ID:{0} in repository {1}. Message:{2} ", vmUUID, repositoryID, ex.Message));
            }
            finally
            {
                LeaveMethod("GetRepositoryBackUpJobTasksByVM");
            }
            return list;
        }

        /// <summary>
        /// Removes all the specified savepoints
        /// </summary>
        /// <param name="savePoints">A list of savepoints to remove</param>
        public void RemoveSavePoints(List<SavePoint> savePoints)
        {
            try
            {
                EnterMethod("RemoveSavePoints");
                if (savePoints == null)
                {
                    return;
                }
                List<SavePointDTO> list = new List<SavePointDTO>();
                foreach (SavePoint savePoint in savePoints)
                {
                    SavePointDTO dto = repositoryService.GetSavePoint(new Guid(savePoint.Id));
                    list.Add(dto);
                }
                WriteDebug("Converted");
                repositoryService.DeleteSavePoint(list);
                WriteDebug("OK");
            }
            catch (Exception ex)
            {
                LogException(ex);
                SoapErrorHandler.ThrowSoap(string.Format("Unable to remove savepoints:{0}", ex.Message));
            }
            finally
            {
                LeaveMethod("RemoveSavePoints");
            }

        }

        /// <summary>
        /// Checks if a given savepoint exists or not
        /// </summary>
        /// <param name="repoId">Repository</param>
        /// <param name="uuid">The VM</param>
        /// <param name="relPath">Path</param>
        /// <returns>true if the savepoint exists, false otherwise</returns>
        [Obsolete]
        public bool CheckSavePoint(Guid repoId, Guid uuid, string relPath)
        {
            return repositoryService.CheckSavePoint(repoId, uuid, relPath);
        }

        /// <summary>
        /// Removes the catalog data of the given savepoints
        /// </summary>
        /// <param name="savePointIds">A list of savepoints whose CDB data will be removed</param>
        /// <returns>true if check is successful</returns>
        public bool DeleteCatalog(Guid[] savePointIds)
        {
            bool returnValue = false;

            try
            {
                EnterMethod("DeleteCatalog");
                returnValue = repositoryService.DeleteCatalogsBySavePointIds(savePointIds);
                WriteDebug("OK");
            }
            catch (Exception ex)
            {
                LogException(ex);
                SoapErrorHandler.ThrowSoap("Unable to delete catalogs." + ex.Message);
            }
            finally
            {
                LeaveMethod("DeleteCatalog");
            }

            return returnValue;
        }

        /// <summary>
        /// Gets the status of the cataloguing lock in the given savepoints. A savepoint is locked
        /// while a catalog browses or cataloguing process is happening.
        /// </summary>
        /// <param name="savepointIds">The list of savepoints</param>
        /// <returns>A dictionary with all the requested savepoints and their status</returns>
        public IDictionary<Guid, bool> GetCatalogStatus(Guid[] savepointIds)
        {
            IDictionary<Guid, bool> returnValue = new Dictionary<Guid, bool>();
            try
            {
                EnterMethod("GetCatalogStatus");
                List<CatalogDTO> catalogDtoList = catalogService.GetCatalogIdsBySavepointIds(savepointIds);

                Guid[] catalogIds = new Guid[catalogDtoList.Count];
                for (int index = 0; index < catalogDtoList.Count; index++)
                {
                    catalogService.GetCatalogInfoById(catalogDtoList[index].CatalogId);
                    catalogIds[index] = catalogDtoList[index].CatalogId;
                }

                returnValue = catalogService.GetCatalogStatus(catalogIds);

                WriteDebug("OK");
            }
            catch (Exception ex)
            {
                LogException(ex);
                SoapErrorHandler.ThrowSoap("Unable to get catalog status." + ex.Message);
            }
            finally
            {
                LeaveMethod("GetCatalogStatus");
            }

            return returnValue;
        }

        /// <summary>
        /// Returns the files and folders search results in the savepoints of the given repository and VMs 
        /// that match a given text
        /// </summary>
        /// <param name="searchText">The text used to search for in the savepoint catalogs</param>
        /// <param name="repos">List of repositories, if null, CDB of all repositories will be used for search</param>
        /// <param name="VMs">List of VMs, if null, all savepoints from all VMs will be used for search</param>
        /// <returns>A list of search results based on the given criteria</returns>
        public List<CatalogSearch> CatalogSearch(string searchText, List<Repository> repos, List<VMEntity> VMs)
        {
            List<CatalogSearch> returnValue = new List<CatalogSearch>();
            SearchCriteriaDTO searchCriteria = new SearchCriteriaDTO
                                                   {EntityCabinetNames = new List<string>(), 
                                                    EntityCabinetItemNames = new List<string>()};                                                   

            List<RepositoryDTO> repoDTOs = new List<RepositoryDTO>();

            if (repos == null) {
                repoDTOs = repositoryService.GetAll();
            } else {
                foreach (Repository repo in repos)
                {
                    repoDTOs.Add(DescriptorMapper.ToDTO<RepositoryDTO>(repo));
                }
            }

            List<SavePointDTO> spDTOs;

            //Extract list of VM IDs
            List<string> vms = new List<string>();

            List<VirtualMachineNodeDTO> vmDTOs = new List<VirtualMachineNodeDTO>();
            if (VMs == null) {
                foreach (RepositoryDTO repoDto in repoDTOs) {
                    vmDTOs.AddRange(repositoryService.GetAllVMsByRepositoryID(repoDto.ID));
                }
            } else {
                foreach (VMEntity vm in VMs) {
                    vmDTOs.Add(DescriptorMapper.ToDTO<VirtualMachineNodeDTO>(vm));
                }
            }

            foreach (VirtualMachineNodeDTO vm in vmDTOs) {
                vms.Add(vm.UUID);
            }

            List<SavePointDTO> catalogSavePointDTOs;

            //Get list of savepoints that contains at least one catalog
            List<SavePointDTO> repoSpDtoList = new List<SavePointDTO>();

            foreach (RepositoryDTO repoDTO in repoDTOs)
            {
                foreach (string uuid in vms)
                {
                    spDTOs = repositoryService.GetAllSavePointsByRepositoryIDVMID(repoDTO.ID, uuid);

                    catalogSavePointDTOs = spDTOs.FindAll(x => x.HasCatalogData);

                    if (catalogSavePointDTOs.Count > 0)
                    {
                        repoSpDtoList.AddRange(catalogSavePointDTOs);
                    }
                }
            }

            List<Guid> savepointIds = new List<Guid>();

            foreach (SavePointDTO savepointDto in repoSpDtoList)
            {
                savepointIds.Add(savepointDto.ID);
            }

            //Get list of catalogs from savepoints
            List<CatalogDTO> catalogs = catalogService.GetCatalogIdsBySavepointIds(savepointIds.ToArray());

            //Get list of catalog IDs from savepoints
            List<Guid> catalogIds = new List<Guid>();

            foreach (CatalogDTO catalogDTO in catalogs)
            {
                catalogIds.Add(catalogDTO.CatalogId);
            }

            //Build search criteria
            searchCriteria.CatalogIds = catalogIds;
            searchCriteria.SearchText = searchText;

            //Start search and return results
            string errorMessage;
            IList<CatalogSearchDTO> searchResultsDTO = catalogService.CatalogSearch(searchCriteria, out errorMessage);

            foreach (CatalogSearchDTO resultDTO in searchResultsDTO)
            {
                returnValue.Add(DescriptorMapper.FromDTO<CatalogSearch>(resultDTO));
            }

            return returnValue;
        }

        /// <summary>
        /// Get the current configOptions
        /// </summary>
        /// <param name="configOptionType">The configuration type to validate</param>
        /// <returns>The entire configuration set</returns>
        public ConfigOptionsBase GetConfigOptions(Zalvitec.ixleVan.Facade.Enumerations.ConfigOptionsTypes configOptionType)
        {
            ConfigOptionsBaseDTO configOptionsDTO = configOptionsService.GetConfigOptionsDTO(configOptionType);

            return DescriptorMapper.FromDTO<ConfigOptionsBase>(configOptionsDTO);
        }

        /// <summary>
        /// Sets the config options for the Linux FLR virtual appliance
        /// </summary>
        /// <param name="config">The configuration for the Linux virtual appliance</param>
        public void SetLinuxVirtualApplianceInfo(RepositoryService.LinuxFLRConfig config)
        {
            linuxFLRService.SetLinuxVirtualApplianceInfo(new ConfigOptionsLinuxFLRDTO(config.VirtualApplianceUUID));
        }

        /// <summary>
        /// Injects the FLR tools to the virtual appliance
        /// </summary>
        /// <param name="config">The virtual appliance to inject the tools to</param>
        public void InjectToolsToVirtualAppliance(RepositoryService.LinuxFLRConfig config)
        {
            linuxFLRService.InjectToolsToVirtualAppliance(new ConfigOptionsLinuxFLRDTO(config.VirtualApplianceUUID));
        }

        /// <summary>
        /// Gets the Guest File Restore share path for Windows Guest browsing
        /// </summary>
        /// <returns>The share path as a string value</returns>
        public string GetVirtualApplianceSharePath()
        {
            return linuxFLRService.GetVirtualApplianceSharePath();
        }

        /// <summary>
        /// Mounts drives from the given repository
        /// </summary>
        /// <param name="varFileUuid">The virtual disk UUIDs to mount</param>
        /// <param name="varFilePath">The relative file paths from the repo root</param>
        /// <param name="repo">The target repository containing the mounted virtual disks</param>
        /// <param name="repoPassword">The target repository password for encrypted repos</param>
        public void Mount(string[] varFileUuid, string[] varFilePath, Repository repo, string repoPassword)
        {
            // the Linux virtual appliance chosen for FLR (Add-VirtualAppforLinuxFLRVA), as the client's FLR sets it before mounting
            linuxFLRService.SetLinuxVirtualApplianceInfo((ConfigOptionsLinuxFLRDTO)configOptionsService.GetConfigOptionsDTO(Zalvitec.ixleVan.Facade.Enumerations.ConfigOptionsTypes.LinuxFLR));
            linuxFLRService.Mount(varFileUuid, varFilePath,
                DescriptorMapper.ToDTO<RepositoryDTO>(repo), repoPassword);
        }

        /// <summary>
        /// Unmounts all assigned drives attached to the Linux FLR virtual appliance
        /// </summary>
        public void UnmountAll()
        {
            linuxFLRService.UnmountAll();
        }

        /// <summary>
        /// Gets the address book setting
        /// </summary>
        /// <returns>The address book setting</returns>
        public List<ConfigOptionsAddressBook> GetAddressBook()
        {
            BindingList<ConfigOptionsAddressBookDTO> list = configOptionsService.GetAddressBook();
            List<ConfigOptionsAddressBook> returnValue = new List<ConfigOptionsAddressBook>();
            foreach (ConfigOptionsAddressBookDTO dto in list)
            {
                returnValue.Add(DescriptorMapper.FromDTO<ConfigOptionsAddressBook>(dto));
            }
            return returnValue;
        }

        /// <summary>
        /// Sets the task timeout configuration
        /// </summary>
        /// <param name="timeout">The new timeout</param>
        public void SetTaskTimeout(int timeout)
        {
            if (timeout != 0)
            {
                ConfigOptionsTimeout configOption = new ConfigOptionsTimeout(timeout);
                ConfigOptionsTimeoutDTO configOptionDto = DescriptorMapper.ToDTO<ConfigOptionsTimeoutDTO>(configOption);

                configOptionsService.SaveConfigOptions(configOptionDto);
                configOptionsService.SaveConfigOptionsToDB();
            }
        }

        /// <summary>
        /// Sets the resources configuration
        /// </summary>
        public void SetResources(int maxtasksixleVan, int maxtasksLUN, int maxtaskHost, int maxtasksRepo, int maxtasksLocal, int maxtasksVA)
        {
            ConfigOptionsResources configOption = new ConfigOptionsResources(maxtasksixleVan, maxtasksLUN, maxtaskHost, maxtasksRepo, maxtasksLocal, maxtasksVA);
            ConfigOptionsResourcesDTO configOptionDto = DescriptorMapper.ToDTO<ConfigOptionsResourcesDTO>(configOption);

            configOptionsService.SaveConfigOptions(configOptionDto);
            configOptionsService.SaveConfigOptionsToDB();
        }

        /// <summary>
        /// Sets the catalog configuration
        /// </summary>
        public void SetCataloging(bool catalog)
        {
            ConfigOptionsCatalog configOption = new ConfigOptionsCatalog(catalog);
            ConfigOptionsCatalogDTO configOptionDto = DescriptorMapper.ToDTO<ConfigOptionsCatalogDTO>(configOption);

            configOptionsService.SaveConfigOptions(configOptionDto);
            configOptionsService.SaveConfigOptionsToDB();
        }

        /// <summary>
        /// Sets the options for the Linux FLR tools
        /// </summary>
        /// <param name="virtualApplianceUUID">The virtual appliance UUID</param>
        public void SetLinuxFLR(string virtualApplianceUUID)
        {
            ConfigOptionsLinuxFLR configOption = new ConfigOptionsLinuxFLR(virtualApplianceUUID);
            ConfigOptionsLinuxFLRDTO configOptionDto = DescriptorMapper.ToDTO<ConfigOptionsLinuxFLRDTO>(configOption);

            configOptionsService.SaveConfigOptions(configOptionDto);
            configOptionsService.SaveConfigOptionsToDB();
        }

        /// <summary>
        /// Sets the minimun space in the host to start a backup task
        /// </summary>
        /// <param name="minSpace">Minimun space value</param>
        public void SetSpaceonHost(int minSpace)
        {
            if (minSpace != 0)
            {
                ConfigOptionsGeneral configOption = new ConfigOptionsGeneral(minSpace);
                ConfigOptionsGeneralDTO configOptionDto = DescriptorMapper.ToDTO<ConfigOptionsGeneralDTO>(configOption);

                configOptionsService.SaveConfigOptions(configOptionDto);
                configOptionsService.SaveConfigOptionsToDB();
            }
        }

        /// <summary>
        /// Sets the email settings
        /// </summary>
        /// <param name="SMTPServer">The stmp you want to use</param>
        /// <param name="port">The port where the smtp service is listeing on</param>
        /// <param name="fromEmail">The from email to send the email notification</param>
        /// <param name="limitEmailNotifications">Send all or only notifications about failed jobs</param>
        public void SetMailServer(string SMTPServer, int port, string fromEmail, bool limitEmailNotifications)
        {
            ConfigOptionsEmail configOption = new ConfigOptionsEmail(SMTPServer, port, fromEmail, limitEmailNotifications);
            ConfigOptionsEmailDTO configOptionDto = DescriptorMapper.ToDTO<ConfigOptionsEmailDTO>(configOption);

            configOptionsService.SaveConfigOptions(configOptionDto);
            configOptionsService.SaveConfigOptionsToDB();
        }

        #endregion
    }
}
