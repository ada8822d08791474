using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using Autofac;
using Zalvitec.Common.Domain;
using Zalvitec.Common.Exceptions;
using Zalvitec.Common.Exceptions.Shell;
using Zalvitec.DDB;
using Zalvitec.Interfaces;
using Zalvitec.Logging;
using Zalvitec.Shell.Interfaces;
using Zalvitec.ixleVan.Client.Common.RepositoryHelpers;
using Zalvitec.ixleVan.Database.DataManager;
using Zalvitec.ixleVan.Domain;
using Zalvitec.ixleVan.Domain.Repositories;
using Zalvitec.ixleVan.Domain.Repositories.Encryption;
using Zalvitec.ixleVan.Domain.Repositories.Verification;
using Zalvitec.ixleVan.Exceptions;
using Zalvitec.ixleVan.Exceptions.Domain;
using Zalvitec.ixleVan.Facade;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Jobs;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.VirtualizationService.Vmware;
using Zalvitec.ixleVan.Facade.Interfaces.Cataloging;

using Microsoft.Practices.EnterpriseLibrary.Caching;


namespace Zalvitec.ixleVan.Service.Services
{
    /// <summary>
    /// Open For Discussion:
    /// This class is essentially a Facade that is born from the "lets do Domain Driven Design" coding style.
    /// It can be used as if ixleVan relies on DDD pattern but moves some complexity away in terms of facades.
    /// We are abusing the term 'Service' here a little bit. This is not unlike the Facade class that serves as the
    /// intermediate object used to collect disperate objects locked away in encapsulated packages and poking holes into these packages.
    /// 
    /// Repository content is the domain specific meta data and datasets that are produced by the OpenRanger application.
    /// The content is important enough to be independantly persisted in a database for later retrieval and reporting.
    /// 
    /// This is the intermediate interface that the client application talks to in order to obtain Repository level functionality.
    /// In the Domain Driven design pattern the Service object is supposed to return DTO objects expected by the upper layers.
    /// These DTO objects will be received from the data shipped off the Translation Engine interface.
    /// 
    /// Any custom boilerplate here is to address known constraints that Translator and DTO's cannot address like data that vary over time
    /// and the ixleVan server and client awareness of ixleVan data as well as non-ixleVan or legacy data.
    /// </summary>
    internal class RepositoryService : IRepositoryService, IRepositoryProvider, ICatalog, IService
    {
        #region Class Declarations

        private bool _isDisposed;
        private readonly IClientManager _clientManager;
        private readonly IRepositoryFactory _repositoryFactory;
        private readonly ISavePointFactory _savePointFactory;
        private readonly IAdapterFactory _adapterFactory;
        private readonly ICatalogManager _catalogManager;
        private readonly Zalvitec.ixleVan.Database.DataManager.Interface.IRepositoryDataManager _repoData;
        private readonly Zalvitec.ixleVan.Database.DataManager.Interface.IDatabaseTransactionManager _dbTransactionManager;
        private readonly Zalvitec.ixleVan.Database.DataManager.Interface.IRepositoryFileCleanupDataManager _repoFileCleanupData;
        private readonly ILicensingService _licensingService;

        #region string Const
        private const string UnknowSourceHost = "<unknown source host>";
        #endregion
        #endregion

        #region Constructor

        /// <summary>
        /// Assemble the services.
        /// </summary>
        /// <param name="savePointFactory">Support managing the large stores of Translate Data: Savepoints</param>
        /// <param name="repoData">Support load, save and delete operations</param>
        /// <param name="dbTransactionManager">Support central database transactions over multiple datamanagers</param>
        public RepositoryService(
            IClientManager clientManager,
            IRepositoryFactory repositoryFactory,
            ISavePointFactory savePointFactory,
            IAdapterFactory adapterFactory,
            Zalvitec.ixleVan.Database.DataManager.Interface.IRepositoryDataManager repoData,
            Zalvitec.ixleVan.Database.DataManager.Interface.IDatabaseTransactionManager dbTransactionManager
            , Zalvitec.ixleVan.Database.DataManager.Interface.IRepositoryFileCleanupDataManager repoFileCleanupData,
            ICatalogManager catalogManager,
            ILicensingService licensingService)
        {
            _clientManager = clientManager;
            _repositoryFactory = repositoryFactory;
            _savePointFactory = savePointFactory;
            _adapterFactory = adapterFactory;
            _repoData = repoData;
            _dbTransactionManager = dbTransactionManager;
            _repoFileCleanupData = repoFileCleanupData;
            _catalogManager = catalogManager;
            _licensingService = licensingService;
        }
        #endregion

        #region Dispose

        /// <summary>
        /// Disposes the service.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(true);
        }

        /// <summary>
        /// Disposes the service.
        /// </summary>
        /// <param name="disposing">If true, user initiated, false if finalizer initiated.</param>
        protected virtual void Dispose(bool disposing)
        {
            _isDisposed = true;
        }

        #endregion

        #region IRepositoryService Members

        /// <summary>
        /// Get Repository details.
        /// </summary>
        /// <param name="repositoryID">The ID of the repository.</param>
        /// <returns>A repository DTO object.</returns>
        public RepositoryDTO GetByID(Guid repositoryID)
        {
            return _repoData.GetRepository(repositoryID);
        }

        public RepositoryDTO GetRepositoryBySavePointId(Guid savepointId)
        {
            var savepoint = GetSavePoint(savepointId);
            return savepoint.IsDeleted ? null : _repoData.GetRepository(savepoint.RepositoryID);
        }


        public List<RepositoryDTO> GetAll()
        {
            return new List<RepositoryDTO>(_repoData.GetRepositories().FindAll(delegate(RepositoryDTO dto) { return !dto.IsDeleted; }));
        }

        public List<RepositoryDTO> GetAllNonReadOnly()
        {
            return new List<RepositoryDTO>(_repoData.GetRepositories().FindAll(delegate(RepositoryDTO dto) { return !dto.IsDeleted && !dto.IsReadOnly; }));
        }

        public List<RepositoryDTO> GetNonLegacyRepositories()
        {
            return _repoData.GetNonLegacyRepositories();
        }


        public bool RepositoryExists(Guid repositoryID)
        {
            return _repoData.Exists(repositoryID, false);
        }

        public EncryptionKeyValidationResult ValidateEncryptionKey(string key1, string key2)
        {
            if (key1.Length < 6)
                return EncryptionKeyValidationResult.NotMeetComplexity;

            int count = 0;
            var lower = new Regex("[a-z]+");
            if (lower.IsMatch(key1))
                count++;
            var upper = new Regex("[A-Z]+");
            if (upper.IsMatch(key1))
                count++;
            var num = new Regex("\\d+");
            if (num.IsMatch(key1))
                count++;
            var symbols = new Regex("\\W+");
            if (symbols.IsMatch(key1))
                count++;

            var keyQuality = count < 3 ? EncryptionKeyValidationResult.NotMeetComplexity : EncryptionKeyValidationResult.OK;
            if (key1 != key2)
                return EncryptionKeyValidationResult.NotMatch;
            else
                return keyQuality;
        }

        public bool IsLicensePro()
        {
            return _licensingService.IsLicensePro();
        }

        #region Private Methods

        private bool DeletedRepositoryExists(Guid repositoryID)
        {
            return _repoData.Exists(repositoryID, true);
        }

        private bool RepositoryExists(Guid repositoryID, out RepositoryDTO repository)
        {
            repository = _repoData.GetRepository(repositoryID);
            return repository != null;
        }

        private bool RepositoryExistsAsReadOnly(Guid repositoryID, out RepositoryDTO repository)
        {
            List<RepositoryDTO> repos = GetAll();
            repository = repos.Find(x => x.OriginalRepositoryID != null && x.OriginalRepositoryID == repositoryID);
            return repository != null;
        }

        #endregion

        /// <summary>
        /// Save the repository.
        /// </summary>
        /// <param name="dto">repository object.</param>
        public void Save(RepositoryDTO dto)
        {
            //determine be to use : create, update, refresh
            NotificationTypes type;
            IRepositoryBE be;

            if (DeletedRepositoryExists(dto.ID))
            {
                type = NotificationTypes.Add;
                be = _repositoryFactory.CreateRepository(dto);
            }
            else
            if (RepositoryExists(dto.ID))
            {
                type = NotificationTypes.Edit;
                be = _repositoryFactory.CreateRepository(dto);
            }
            else
            {
                type = NotificationTypes.Add;
                be = _repositoryFactory.CreateRepository(dto);
                var guid = Guid.NewGuid();

                _clientManager.OnSendMsgAddOrUpdateRepository(new AddOrUpdateRepositoryEventArgs(guid, ixleVanCommonStrings.CreatingRepository, false));
                if (!dto.Name.StartsWith("Manifest: "))
                {
                    be.CreateRepositoryGlobalManifest();
                }

                _clientManager.OnSendMsgAddOrUpdateRepository(new AddOrUpdateRepositoryEventArgs(guid, ixleVanCommonStrings.CreatingRepository, true));
                be.CreateDate = DateTime.Now;
            }
            Save(be, type);
        }

        /// <summary>
        /// Save the repository. Also performs notification
        /// </summary>
        /// <param name="be">repository business entity object. Used to perform database operations</param>
        /// <param name="type">Type of notification to raise</param>
        private void Save(IRepositoryBE be, NotificationTypes type)
        {
            var guid = Guid.NewGuid();

            _clientManager.OnSendMsgAddOrUpdateRepository(new AddOrUpdateRepositoryEventArgs(guid, ixleVanCommonStrings.SavingRepositoryToDatabase, false));
            RepositoryDTO dto;
            lock (be.SyncRoot)
            {
                be.Save();
                dto = be.GetDTOCopy();
            }
            OnRepositoryChanged(dto, type);

            _clientManager.OnSendMsgAddOrUpdateRepository(new AddOrUpdateRepositoryEventArgs(guid, ixleVanCommonStrings.SavingRepositoryToDatabase, true));
        }

        /// <summary>
        /// This method reads the manife file and creates the savepoint.
        /// </summary>
        /// <param name="manifestFile">The manifest file to be read through the repository.</param>
        /// <param name="repo">The repository where the manifest file is.</param>
        /// <returns></returns>
        public SavePointDTO GetSavePointFromManifestRepository(string manifestFile, RepositoryDTO repo)
        {
            int retryCount = 0;
            bool success = false;
            do
            {
                try
                {
                    var repoBe = _repositoryFactory.CreateRepository(repo);
                    var localVirtualizationConfigFileName = manifestFile.Replace(".Manifest.metadata", string.Empty);
                    var localManifestFileXml = repoBe.ReadLocalManifest(Guid.Empty, string.Empty, localVirtualizationConfigFileName);
                    var localConfigFileXml = repoBe.ReadLocalConfig(Guid.Empty, string.Empty, localVirtualizationConfigFileName);

                    var manifest = (ManifestFileDTO)new ManifestFileDTO().FromXml(localManifestFileXml);
                    SavePointDTO savepoint = null;

                    if (manifest.InventorySourceType == InventorySourceTypes.Physical)
                    {
                        IPhysicalMachineConfig config = new PhysConfig(localConfigFileXml);
                        savepoint = NewSavePointDTO(
                            manifest
                            , config
                            , Guid.NewGuid());

                    }
                    else
                    {
                        IVirtualMachineConfig config;
                        if (localConfigFileXml.Contains("VMwareXMLStorage50"))
                        {
                            config = new VMwareConfig50(localConfigFileXml);
                        }
                        else if (localConfigFileXml.Contains("VMwareXMLStorage40"))
                        {
                            config = new VMwareConfig40(localConfigFileXml);
                        }
                        else
                        {
                            config = new VMwareConfig(localConfigFileXml);
                            GetLegacySnapshots(config, localConfigFileXml);
                        }
                        savepoint = NewSavePointDTO(
                            manifest
                            , config
                            , Guid.NewGuid());
                    }
                    if (savepoint != null)
                    {
                        savepoint.RepositoryID = repo.ID;
                        success = true;
                        return savepoint;
                    }

                }
                catch (Exception ex)
                {
                    Logger.Get().WriteError("RS get savepoint1 exception: {0}", ex.Message);
                    Logger.Get().WriteError(ex);
                    if (retryCount >= 1)
                    {
                        throw;
                    }
                    retryCount++;
                }
            }
            while (!success && (retryCount <= 1));
            return null;
        }


        public void RefreshSavepoints(RepositoryDTO repo, List<SavePointDTO> toImport, List<SavePointDTO> toDelete)
        {
            Logger.Get().EnterMethod("RepositoryService::RefreshSavepoints");
            try
            {
                _dbTransactionManager.BeginTransaction();
                foreach (var sp in toImport)
                {
                    var newSavePointId = Guid.NewGuid();
                    SavePointDTO newSavePointDto;
                    if (sp is VirtualSavePointDTO)
                    {
                        newSavePointDto = new VirtualSavePointDTO(newSavePointId)
                        {
                            InventorySourceType = sp.InventorySourceType,
                        };

                        ((VirtualSavePointDTO)newSavePointDto).VMUUID = ((VirtualSavePointDTO)sp).VMUUID;
                        ((VirtualSavePointDTO)newSavePointDto).VMPath = ((VirtualSavePointDTO)sp).VMPath;
                        ((VirtualSavePointDTO)newSavePointDto).VirtualMachineConfig = ((VirtualSavePointDTO)sp).VirtualMachineConfig;
                    }
                    else
                    {
                        newSavePointDto = new PhysicalSavePointDTO(newSavePointId)
                                              {
                                                  InventorySourceType = InventorySourceTypes.Physical,
                                                  PMUUID = ((PhysicalSavePointDTO)sp).PMUUID,
                                                  PhysicalMachineConfig = ((PhysicalSavePointDTO)sp).PhysicalMachineConfig,
                                              };
                    }

                    newSavePointDto.RepositoryID = sp.RepositoryID;
                    newSavePointDto.SpaceSavingTechTypeID = sp.SpaceSavingTechTypeID;
                    newSavePointDto.MachineName = sp.MachineName;
                    newSavePointDto.StartTime = sp.StartTime;
                    newSavePointDto.EndTime = sp.EndTime;
                    newSavePointDto.SizeInMbOriginal = sp.SizeInMbOriginal;
                    newSavePointDto.SizeInMbStored = sp.SizeInMbStored;
                    newSavePointDto.IsDeleted = false;
                    newSavePointDto.ManifestFileDTO = sp.ManifestFileDTO;

                    IBusinessEntity entity = _savePointFactory.CreateSavePoint(sp);

                    // If this savepoint already exists we need to delete it and recreate it
                    // which will add it at the top of the grid to be shown.
                    if (entity.IsPersisted)
                    {

                        // Just need to mark deleted, since catalog and roll-up assocs are removed as part of mark to be deleted,
                        // and not as part of the delete.
                        ((ISavePointBE)entity).MarkToBeDeleted();
                        ((ISavePointBE)entity).Save();
                        OnSavePointChanged(NotificationTypes.Remove, (ISavePointBE)entity);
                        newSavePointDto.OriginalSavepointID = sp.OriginalSavepointID; // to avoid Catalog duplication, but won't remove the old version;
                    }
                    else
                    {
                        newSavePointDto.OriginalSavepointID = sp.ID;
                    }

                    ISavePointBE savepoint = _savePointFactory.CreateSavePoint(newSavePointDto);

                    savepoint.Save();
                    OnSavePointChanged(NotificationTypes.Add, (ISavePointBE)savepoint);
                }

                foreach (var sp in toDelete)
                {
                    ISavePointBE savepoint = _savePointFactory.CreateSavePoint(sp);

                    // Just need to mark deleted, since catalog and roll-up assocs are removed as part of mark to be deleted,
                    // and not as part of the delete.
                    savepoint.MarkToBeDeleted();
                    savepoint.Save();
                    OnSavePointChanged(NotificationTypes.Remove, (ISavePointBE)savepoint);
                }

                _dbTransactionManager.CommitTransaction();
                OnRepositoryChanged(repo, NotificationTypes.Edit);

            }
            catch (RollbackTransactionException rex)
            {
                Logger.Get().WriteError((Exception)rex);
                throw;

            }
            catch (Exception ex)
            {
                _dbTransactionManager.RollbackTransaction();
                Logger.Get().WriteError("RS refresh savepoint exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
                throw;
            }
            finally
            {
                Logger.Get().LeaveMethod("RepositoryService::RefreshSavepoints");
            }
        }

        /// <summary>
        /// Imports the repository to the Database.
        /// </summary>
        /// <param name="dto">The dto of the repository</param>
        /// <param name="importAsReadOnly">If the repository is to be imported as readonly.</param>
        public void Import(RepositoryDTO dto, bool importAsReadOnly)
        {
            Logger.Get().EnterMethod("RepositoryService::Import");
            //Check to see if we "might" be able to import this into ixleVan 5.0.
            //we should check for one and if we have any failures then we should notify the user and stop processing
            string error;

            RepositoryEncryptionStatus repoStatus = VerifyEncryption(dto);
            if (repoStatus == RepositoryEncryptionStatus.EncryptionNotMatch)
            {
                error = ixleVanCommonStrings.CannotImportRepo;
                throw new RepositoryException(error);
            }

            if (repoStatus == RepositoryEncryptionStatus.EncryptionMatch || repoStatus == RepositoryEncryptionStatus.EmptyRepository)
            {
                dto.EncryptionKey = string.Empty;
            }

            Dictionary<string, Guid> savepointMap = new Dictionary<string, Guid>();

            try
            {
                IRepositoryBE repoBE = _repositoryFactory.CreateRepository(dto);
                string xml = repoBE.ReadGlobalManifest();
                GlobalManifestFileBE repoManifest = ManifestFactory.DeserializeGlobalManifestFromXml(xml);
                // Outer try for task-201294; the graph-of-doom repository will truly crash the import process & leave an empty dialog
                if (importAsReadOnly)
                {
                    dto.OriginalRepositoryID = repoManifest.RepositoryUUID;
                    dto.ID = Guid.NewGuid();
                }
                else
                {
                    dto.ID = repoManifest.RepositoryUUID;
                }

                // Abort the whole import on failure;
                // repositories are imported as a whole

                _dbTransactionManager.BeginTransaction();
                IRepositoryBE be = _repositoryFactory.CreateRepository(dto);
                if (!be.CanBeImported)
                {
                    throw new ApplicationException("Cannot import blackboxed repositories.");
                }
                be.CreateDate = DateTime.Now;
                Save(be, NotificationTypes.Add);
                foreach (ManFileMapEntry entry in repoManifest.ManFileMaps)
                {
                    // Inner try for task-201294; graph-of-doom repo will cause errors in the import of certain savepoints - an exception should be a shown instead of a fatal crash
                    try
                    {
                        string localManifestFileXml = string.Empty;
                        string localConfigFileXml = string.Empty;
                        ReadSavepointMetadata(be, entry, out localManifestFileXml, out localConfigFileXml);
                        SavePointDTO savepointDTO;
                        if (importAsReadOnly)
                        {
                            // Because we build the ID based on the local config unencrypted contents of the savepoint, im-/ex-porting the same savepoint
                            // to a NEW repo will retain the same ID unless we set it manually. However, we don't so the remote repo is the truth.
                            savepointDTO = CreateSavepointDTO(dto.ID, dto.IsBlackBoxed, entry.LocalManifestFilename, localConfigFileXml, localManifestFileXml, entry, savepointMap);
                            // it's not important what we use for the ID here, but the dto ID must be maintained
                            savepointDTO.OriginalSavepointID = savepointDTO.ID;
                            savepointDTO.ID = Guid.NewGuid();
                            if (entry.LocalManifestFilename.EndsWith("_F"))
                            {
                                savepointMap[entry.LocalManifestPath] = savepointDTO.ID;
                            }
                        }
                        else
                        {
                            savepointDTO = CreateSavepointDTO(repoManifest.RepositoryUUID, dto.IsBlackBoxed, entry.LocalManifestFilename, localConfigFileXml, localManifestFileXml, entry, savepointMap);
                        }
                        ISavePointBE savePointBe = _savePointFactory.CreateSavePoint(savepointDTO);
                        savePointBe.Save();
                    }
                    catch (RollbackTransactionException rex)
                    {
                        Logger.Get().WriteError("RS import1 exception: {0}", rex.Message);
                        Logger.Get().WriteError((Exception)rex);
                        throw;
                    }
                    catch (Exception ex)
                    {
                        Logger.Get().WriteError("RS import2 exception: {0}", ex.Message);
                        Logger.Get().WriteError(ex);
                        continue;
                    }
                }
                //Notify the UI that the repositories have changed.
                //Add a temporary repository object from the remote repository.
                OnRepositoryChanged(dto, NotificationTypes.Add);
                _dbTransactionManager.CommitTransaction();

            }
            catch (RollbackTransactionException rex)
            {
                Logger.Get().WriteError((Exception)rex);
                OnImportException(dto);
                throw;
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("RS import3 exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
                OnImportException(dto);
                _dbTransactionManager.RollbackTransaction();
                throw;
            }
            finally
            {
                Logger.Get().LeaveMethod("RepositoryService::Import");
            }
        }

        private void OnImportException(RepositoryDTO dto)
        {
            //Check if the repository has been imported or not.
            try
            {
                if (_repoData.Exists(dto.ID))
                {
                    OnRepositoryChanged(dto, NotificationTypes.Remove);
                }
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("RS import4 exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
            }
        }

        /// <summary>
        /// Refreshes the savepoints saved in the Database to reflect changes to the savepoints in the Repository.
        /// </summary>
        /// <param name="dto">The repository</param>
        public void RefreshSavePointItems(RepositoryDTO dto)
        {
            var toImport = new List<SavePointDTO>();
            // Make this a kind of set subtraction between repository SPs & database SPs

            List<SavePointDTO> existingSavePoints = GetAllSavePointsByRepositoryID(dto.ID);
            List<SavePointDTO> repoSavePointDetails = GetSavePointsFromManifest(dto);
            var toImportSet = new List<SavePointDTO>();
            var toDeleteSet = new List<SavePointDTO>();
            var exactMatchingSet = new List<SavePointDTO>();

            foreach (var repoSavepoint in repoSavePointDetails)
            {
                foreach (var existing in existingSavePoints)
                {
                    if (repoSavepoint.ID == existing.OriginalSavepointID)
                    {
                        exactMatchingSet.Add(repoSavepoint);
                    }
                }
                toImport.Add(repoSavepoint);
            }

            foreach (var existingSavepoint in existingSavePoints)
            {
                bool match = false;
                foreach (var repoSavepoint in repoSavePointDetails)
                {
                    if (repoSavepoint.ID == existingSavepoint.OriginalSavepointID)
                    {
                        match = true;
                        break;
                    }
                }
                if (!match)
                {
                    toDeleteSet.Add(existingSavepoint);
                }
            }

            foreach (var savepoint in toImport)
            {
                if (!exactMatchingSet.Contains(savepoint) && !toDeleteSet.Contains(savepoint))
                {
                    toImportSet.Add(savepoint);
                }
            }

            RefreshSavepoints(dto, toImportSet, toDeleteSet);
        }

        /// <summary>
        /// Get savepoints list from the manifest. Reads the manifest of each save point from the repo to create all the savepoints saved on the repo.
        /// </summary>
        /// <param name="dto">The repository dto. To be used while reading manifest.</param>
        /// <returns>List of the save points which are read from the repo.</returns>
        public List<SavePointDTO> GetSavePointsFromManifest(RepositoryDTO dto)
        {
            Dictionary<string, Guid> fullBackupInfo = new Dictionary<string, Guid>();
            List<SavePointDTO> toImport = new List<SavePointDTO>();

            //Retrieve the manifest for the repository.
            //If the repository directory doesn't contain any savepoints then this will fail with a messages saying that there is not manifest available.
            IRepositoryBE repoBE = _repositoryFactory.CreateRepository(dto);
            string xml = repoBE.ReadGlobalManifest();

            //This is the new file format for manifests
            GlobalManifestFileBE manifest = ManifestFactory.DeserializeGlobalManifestFromXml(xml);

            string localManifestFileXml;
            string localConfigFileXml;

            //For each savepoint inside of the manifest, we need to read the config and the manifest of that saved point to validate the savepoint on the repo.
            //Read from the Repository to check if valid entries exist. Compare to the DB.
            foreach (ManFileMapEntry entry in manifest.ManFileMaps)
            {
                try
                {
                    //Check to see if each savepoint is valid on the repo.
                    localManifestFileXml = string.Empty;
                    localConfigFileXml = string.Empty;
                    ReadSavepointMetadata(repoBE, entry, out localManifestFileXml, out localConfigFileXml);

                    //Create savepoint based on the local manifest and config contained in the repo.
                    SavePointDTO savepointDTO = CreateSavepointDTO(dto.ID, dto.IsBlackBoxed, entry.LocalManifestFilename, localConfigFileXml, localManifestFileXml, entry, fullBackupInfo);
                    toImport.Add(savepointDTO);
                }
                catch (Exception ex)
                {
                    if (ex is XmlException || ex.InnerException is XmlException)
                    {
                        Logger.Get().WriteError("RS get savpoint2 exception: {0}", ex.Message);
                        Logger.Get().WriteError(ex);
                        continue;
                    }
                    else
                    {
                        throw;
                    }
                }
            }
            return toImport;
        }

        /// <summary>
        /// Sends a notification to refresh an existing SavePointBE when the Node has the same id
        /// as the RepositoryBE.
        /// </summary>
        /// <param name="savepointId"></param>
        public void RefreshSavePoint(Guid savepointId)
        {
            if (savepointId == Guid.Empty)
            {
                return;
            }

            OnSavePointChanged(NotificationTypes.Edit, _savePointFactory.GetSavePoint(savepointId));
        }

        /// <summary>
        /// Invoke the repository changed event.
        /// </summary>
        /// <param name="dto">repository dto object.</param>
        /// <param name="notificationType">Type of notification to invoke.</param>
        private void OnRepositoryChanged(RepositoryDTO dto, NotificationTypes notificationType)
        {
            _clientManager.OnRepositoryChanged(new RepositoryEventArgs(notificationType, dto));
        }
        #endregion

        public void DeleteAll(RepositoryDTO repository)
        {
            _repositoryFactory.CreateRepository(repository).DeleteAll();
        }

        public void Remove(Guid repositoryID)
        {
            RepositoryDTO dto;
            if (!RepositoryExists(repositoryID, out dto))
                throw new ArgumentException(string.Format("The Repository ID {0} is invalid.", repositoryID));

            RemoveAssociatedJobs(repositoryID);

            IRepositoryBE be = _repositoryFactory.CreateRepository(dto);
            lock (be.SyncRoot)
            {
                dto.MarkToBeDeleted();
                Save(be, NotificationTypes.Remove);
            }
        }

        public void RemoveAssociatedJobs(Guid repositoryID)
        {
            var cache = CacheFactory.GetCacheManager("//JobTemplateCache");
            var values = cache.GetAllData();

            if (values == null) return;

            //Foreach job, check if it's supported Repositories contains the repository we are deleting.
            //Do a inner for loop over all the repositories in the job for jobs that do have any
            //repositories at all.

            foreach (object o in values)
            {
                var be = o as IJobTemplateBE;

                if (be != null && be is IRepositoryCapable)
                {
                    var sr = (IRepositoryCapable)o;
                    var repos = sr.IncludedRepositories;

                    foreach (IRepositoryBE repo in repos)
                    {
                        if (repo != null && repo.ID == repositoryID)
                        {
                            lock (be.SyncRoot)
                            {
                                be.IsEnabled = false;
                            }
                            be.Save();
                            break;
                        }
                    }
                }
            }
        }

        public List<JobTemplateDTO> GetAssociatedJobs(Guid repositoryID)
        {
            var list = new List<JobTemplateDTO>();
            var cache = CacheFactory.GetCacheManager("//JobTemplateCache");
            object[] values = cache.GetAllData();

            if (values != null)
            {
                //Foreach job, check if it's supported Repositories contains the repository we are deleting.
                //Do a inner for loop over all the repositories in the job for jobs that do have any
                //repositories at all.

                foreach (var o in values.Where(x => x is IRepositoryCapable))
                {
                    var sr = (IRepositoryCapable)o;
                    var be = (IJobTemplateBE)o;
                    var repos = sr.IncludedRepositories;
                    foreach (IRepositoryBE repo in repos)
                    {
                        if (repo != null && repo.ID == repositoryID)
                        {
                            lock (be.SyncRoot)
                            {
                                list.Add(be.GetDTOCopy());
                            }

                            break;
                        }
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Runs a non-destructive verification on a repository to determine its status as determined by the
        /// <see cref="RepositoryStatusTypes"/> enumeration.
        /// </summary>
        /// <param name="dto">The repository to verify.</param>
        /// <returns></returns>
        public RepositoryVerificationResult VerifyRepository(RepositoryDTO dto)
        {
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(System.Threading.Thread.CurrentThread.CurrentCulture.Name, false);

            var repo = _repositoryFactory.CreateRepository(dto);
            var testConnectionGuid = Guid.NewGuid();
            _clientManager.OnSendMsgAddOrUpdateRepository(new AddOrUpdateRepositoryEventArgs(testConnectionGuid, ixleVanCommonStrings.TestingConnection, false));
            try
            {
                repo.TestConnection();
            }
            catch (TouchCommandException)
            {
                //For data auto-enamblers: if a repo is readonly AND there are no savepoints yet, an error
                //is thrown because there is no manifest. Instead, we let it blindly set the DB and if there
                //are still no savepoints, then a jobs will create a new manifest on save...
                if (!dto.IsReadOnly)
                    throw;
            }
            _clientManager.OnSendMsgAddOrUpdateRepository(new AddOrUpdateRepositoryEventArgs(testConnectionGuid, ixleVanCommonStrings.TestingConnection, true));
            Guid readManifestGuid = Guid.NewGuid();
            _clientManager.OnSendMsgAddOrUpdateRepository(new AddOrUpdateRepositoryEventArgs(readManifestGuid, ixleVanCommonStrings.ReadingGlobalManifestFile, false));
            string xml = repo.ReadGlobalManifest();
            _clientManager.OnSendMsgAddOrUpdateRepository(new AddOrUpdateRepositoryEventArgs(readManifestGuid, ixleVanCommonStrings.ReadingGlobalManifestFile, true));

            if (string.IsNullOrEmpty(xml))
            {
                return new RepositoryVerificationResult { Status = RepositoryStatusTypes.ConfigActive };
            }

            var manifest = ManifestFactory.DeserializeGlobalManifestFromXml(xml);
            if (!string.IsNullOrEmpty(manifest.EncryptionKey) && float.Parse(manifest.ixleVanVersion.Substring(0, 3), System.Globalization.CultureInfo.InvariantCulture) > 5.1)
            {
                if (string.IsNullOrEmpty(dto.EncryptionKey))
                {
                    throw new RepositoryException(ixleVanCommonStrings.EncryptedRepoExistsPlsEnterPWD);
                }
                else
                {
                    var repoStatus = VerifyEncryption(dto);
                    if (repoStatus == RepositoryEncryptionStatus.EncryptionNotMatch)
                    {
                        throw new RepositoryException(ixleVanCommonStrings.CannotAddRepo);
                    }
                }
            }
            RepositoryDTO existingDto;
            bool exists = RepositoryExists(manifest.RepositoryUUID, out existingDto);
            if (!exists)
            {
                exists = RepositoryExistsAsReadOnly(manifest.RepositoryUUID, out existingDto);
            }

            var savepoints = new List<SavePointDTO>();
            if (manifest.ManFileMaps != null)
                savepoints.AddRange(manifest.ManFileMaps.Select(t => new VirtualSavePointDTO(Guid.NewGuid()) { MachineName = t.VmName, StartTime = t.DateCreated }));
            if (!exists)
            {
                var resultOfAdd = new RepositoryVerificationResult { Status = RepositoryStatusTypes.IsNew, ExistingSavePoints = savepoints };
                if (dto.IsReadOnly) resultOfAdd.RepositoryToOverwrite = dto;
                return resultOfAdd;
            }

            if (dto.Path == existingDto.Path)
            {
                return existingDto.IsDeleted ? new RepositoryVerificationResult { Status = RepositoryStatusTypes.ConfigInactive, RepositoryToOverwrite = existingDto } : new RepositoryVerificationResult { Status = RepositoryStatusTypes.Conflict, RepositoryToOverwrite = existingDto };
            }

            return new RepositoryVerificationResult { Status = RepositoryStatusTypes.Overwrite, RepositoryToOverwrite = existingDto, ExistingSavePoints = savepoints };
        }

        /// <summary>
        /// Returns a collection of DRTs embedded in a repository targeted for use as a DDBoost source. The results will be sorted in ascending order.
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public string GetDdbStorageUnits(RepositoryDTO dto)
        {
            return ((IDDBoostRepositoryBE)_repositoryFactory.CreateRepository(dto)).GetDDBStorageUnits();
        }

        public ulong GetFreeSpace(RepositoryDTO dto)
        {
            return (ulong)_repositoryFactory.CreateRepository(dto).CheckForFreeSpaceInKB();
        }

        public decimal GetDedupRatioforNVSD(RepositoryDTO dto)
        {
            INVSDRepositoryBE nvsdRepositoryBE = (INVSDRepositoryBE)_repositoryFactory.CreateRepository(dto);

            return (decimal)nvsdRepositoryBE.GetDedupRatioforNVSD();
        }

        public void TestConnection(RepositoryDTO dto)
        {
            _repositoryFactory.CreateRepository(dto).TestConnection();
        }

        /// <summary>
        /// Verifies if the encryption key entered by the user is valid by checking against manifests encrypted using previous keys.
        /// </summary>
        /// <param name="manifest"></param>
        /// <param name="userKeyToVerify"></param>
        /// <returns></returns>
        /// 
        public bool VerifyEncryptionKeyForSavepoint(ManifestFileDTO manifest, string userKeyToVerify)
        {
            Logger.Get().EnterMethod("RepositoryService::VerifyEncryptionKeyForSavepoint");
            bool retResult = false;
            try
            {
                retResult = KeyMatch(manifest, userKeyToVerify);
            }
            catch (CryptographicException ex)
            {
                Logger.Get().WriteError("RS verify key exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
                retResult = false;
            }
            catch (Exception e)
            {
                Logger.Get().WriteError("RS verify key2 exception: {0}", e.Message);
                Logger.Get().WriteError(e);
            }
            finally
            {
                Logger.Get().LeaveMethod("RepositoryService::VerifyEncryptionKeyForSavepoint");
            }
            return retResult;
        }

        /// <summary>
        /// Verifies the encryption status of a given repository.
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        /// 
        public RepositoryEncryptionStatus VerifyEncryption(RepositoryDTO dto)
        {
            Logger.Get().EnterMethod("RepositoryService::VerifyEncryption");
            try
            {
                if (dto is NVSDRepositoryDTO)
                    return RepositoryEncryptionStatus.EncryptionMatch;

                int encryptedCount = 0;
                var repo = _repositoryFactory.CreateRepository(dto);
                var globalManifest = repo.ReadGlobalManifest();
                var repoManifest = ManifestFactory.DeserializeGlobalManifestFromXml(globalManifest);

                //This will throw a FileNotFoundException if the savepoints folder has been deleted or moved, but the repository still exists in ixleVan,
                //which creates an endless loop when you login to ixleVan.
                if (string.IsNullOrEmpty(repoManifest.EncryptionKey))
                {
                    if (repoManifest.ManFileMaps.Length == 0)
                    {
                        return RepositoryEncryptionStatus.EmptyRepository;
                    }
                }
                else if (!RepositoryKeyMatch(repoManifest.GetDTOCopy(), dto.EncryptionKey))
                {
                    return RepositoryEncryptionStatus.EncryptionNotMatch;
                }

                foreach (var entry in repoManifest.ManFileMaps)
                {
                    ManifestFileDTO localManifest;
                    try
                    {
                        var localManifestFileXml = repo.ReadLocalManifest(entry.TaskUUID, entry.LocalManifestPath, entry.LocalManifestFilename);
                        localManifest = (ManifestFileDTO)new ManifestFileDTO().FromXml(localManifestFileXml);
                    }
                    catch (MetadataReadCommandException ex)
                    {
                        Logger.Get().WriteError("RS verify enc1 exception: {0}", ex.Message);
                        Logger.Get().WriteError(ex);
                        encryptedCount++;
                        continue;
                    }
                    catch (InvalidOperationException ex)
                    {
                        Logger.Get().WriteError("RS verify enc2 exception: {0}", ex.Message);
                        Logger.Get().WriteError(ex);
                        encryptedCount++;
                        continue;
                    }

                    if (localManifest != null)
                    {
                        //something is wrong with this one. we need report
                        if (string.IsNullOrEmpty(localManifest.Key))
                        {
                            encryptedCount++;
                            continue;
                        }

                        //no key was entered yet!
                        if (string.IsNullOrEmpty(dto.EncryptionKey))
                        {
                            return RepositoryEncryptionStatus.EncryptionNotMatch;    //if a savepoint says it's encrypted, and the user hasn't entered
                            //a key, it won't match any new manifests, so we return a KeyDoesNotMatch
                        }

                        if (!KeyMatch(localManifest, dto.EncryptionKey))
                        {
                            return RepositoryEncryptionStatus.EncryptionNotMatch;
                        }
                    }
                }
                //all savepoints managed to read the key and all of them are not encrypted 
                if (encryptedCount == repoManifest.ManFileMaps.Length && repoManifest.ManFileMaps.Length > 0)
                {
                    return RepositoryEncryptionStatus.EncryptionMatch;

                }

                //if some savepoints managed to read the key and the user didn't enter a key but some savepoint is encrypted, return KeyDoesNotMatch
                if (encryptedCount > 0 && encryptedCount < repoManifest.ManFileMaps.Length)
                {
                    return RepositoryEncryptionStatus.EncryptionNotMatch;
                }

                return RepositoryEncryptionStatus.HasNoLocalMetaData;

            }
            catch (Exception e)
            {
                Logger.Get().WriteError("RS verify enc3 exception: {0}", e.Message);
                Logger.Get().WriteError(e);
                return RepositoryEncryptionStatus.EncryptionNotMatch;
            }
            finally
            {
                Logger.Get().LeaveMethod("RepositoryService::VerifyEncryption");
            }
        }

        private static bool KeyMatch(ManifestFileDTO manifestFileDto, string keyToMatch)
        {
            var encryptedKeyFromManifest = new EncryptedKey(manifestFileDto.JobTaskID, manifestFileDto.VirtualMachineIdentifier, manifestFileDto.Key);
            var decryptedKeyFromUserInput = new UnencryptedKey(manifestFileDto.JobTaskID, manifestFileDto.VirtualMachineIdentifier, keyToMatch);
            return encryptedKeyFromManifest.KeyMatch(decryptedKeyFromUserInput);
        }

        private static bool RepositoryKeyMatch(GlobalManifestFileDTO manifest, string keyToMatch)
        {
            if (manifest != null)
            {
                var encryptedKeyFromManifest = new EncryptedKey(manifest.RepositoryUUID, manifest.RepositoryUUID.ToString(), manifest.EncryptionKey);
                var decryptedKeyFromUserInput = new UnencryptedKey(manifest.RepositoryUUID, manifest.RepositoryUUID.ToString(), keyToMatch);
                return encryptedKeyFromManifest.KeyMatch(decryptedKeyFromUserInput);
            }
            return false;
        }

        /// <summary>
        /// Gets the repository path information that contains the encrypted credentials.
        /// </summary>
        /// <param name="dto"></param>
        /// <param name="repositoryString"></param>
        /// <param name="unixStyleEnvironmentVariables"></param>
        public void GetRepositoryInformation(RepositoryDTO dto, out string repositoryString, out string unixStyleEnvironmentVariables)
        {
            IRepositoryBE bret = _repositoryFactory.CreateRepository(dto);
            ITargetPath targetPath = bret.BuildTargetPath();
            repositoryString = targetPath.BuildCommandParameter(true);
            unixStyleEnvironmentVariables = targetPath.GetEnvironmentVariables().ToUnixString(true);
        }

        public void GetRepositoryInformation(RepositoryDTO dto, out string repositoryString, out Dictionary<string, SecureString> environmentVariables)
        {
            IRepositoryBE bret = _repositoryFactory.CreateRepository(dto);
            ITargetPath targetPath = bret.BuildTargetPath();
            repositoryString = targetPath.BuildCommandParameter(true);
            environmentVariables = targetPath.GetEnvironmentVariables();
        }

        /// <summary>
        /// Resets the existing repository dto value with a new dto
        /// </summary>
        /// <returns>dbDTO is the existing repo dto</returns>
        public void ResetRepositoryDTO(RepositoryDTO dbDTO, RepositoryDTO repodto)
        {
            dbDTO.HostName = repodto.HostName;
            dbDTO.Description = repodto.Description;
            dbDTO.UserPassword = repodto.UserPassword;
            dbDTO.UserName = repodto.UserName;
            dbDTO.Name = repodto.Name;
            dbDTO.TargetDirectory = repodto.TargetDirectory;
            dbDTO.EncryptionKey = repodto.EncryptionKey;

            if (dbDTO.IsDeleted)
            {
                dbDTO.IsDeleted = false;
                dbDTO.MarkToBeUnDeleted();
            }
        }

        /// <summary>
        /// Overwrite existing repo and save to db
        /// </summary>
        public void SaveConfigInactive(RepositoryDTO dbrepo, RepositoryDTO repodto)
        {
            ResetRepositoryDTO(dbrepo, repodto);
            Save(dbrepo);
        }

        public bool ProcessConfigInactive(RepositoryDTO dbrepo, RepositoryDTO repodto)
        {
            bool bret = true;

            RepositoryEncryptionStatus repoStatus = VerifyEncryption(repodto);
            if (repoStatus == RepositoryEncryptionStatus.EmptyRepository)
            {
                SaveConfigInactive(dbrepo, repodto);
            }
            else if (repoStatus == RepositoryEncryptionStatus.EncryptionMatch)
            {
                if (string.IsNullOrEmpty(repodto.EncryptionKey))
                {
                    SaveConfigInactive(dbrepo, repodto);
                }
                else
                {
                    bret = false;
                }
            }
            else if (repoStatus == RepositoryEncryptionStatus.HasNoLocalMetaData)
            {
                SaveConfigInactive(dbrepo, repodto);
            }
            else
            {
                bret = false;
            }
            return bret;
        }

        public List<SavePointVMDTO> GetSavePointVMsByRepositoryID(Guid repositoryID)
        {
            return _savePointFactory.GetVirtualMachinesByRepositoryID(repositoryID);
        }

        public List<VirtualMachineNodeDTO> GetAllVMsByRepositoryID(Guid repositoryID)
        {
            List<SavePointVMDTO> list = GetSavePointVMsByRepositoryID(repositoryID);
            List<VirtualMachineNodeDTO> retval = new List<VirtualMachineNodeDTO>();

            foreach (SavePointVMDTO dto in list)
            {
                retval.Add(new VirtualMachineNodeDTO
                {
                    UUID = dto.VMUUID,
                    Name = dto.VMName,
                    ParentHostSystemNodeDTO = new HostSystemNodeDTO { Name = dto.VMHost }
                });
            }

            return retval;
        }

        protected void OnSavePointVMNodeChanged(SavePointVMDTO dto, NotificationTypes type)
        {
            _clientManager.OnSavePointVMChanged(new SavePointVMChangedEventArgs(NotificationTypes.Remove, dto));
        }

        /// <summary>
        /// Get savepoint details.
        /// </summary>
        /// <param name="savepointID">The uuid of the savepoint.</param>
        /// <returns>Savepoint dto object.</returns>
        public SavePointDTO GetSavePoint(Guid savepointID)
        {
            return _savePointFactory.GetSavePoint(savepointID);
        }

        /// <summary>
        /// Get savepoints list by the repository ID.
        /// </summary>
        /// <param name="repositoryID">The repository ID to pull the savepoints.</param>
        /// <returns>list of savepoints(DTO level)</returns>
        public List<SavePointDTO> GetAllSavePointsByRepositoryID(Guid repositoryID)
        {
            return _savePointFactory.GetSavePointsByRepositoryID(repositoryID, false).ToDTOs();
        }

        public bool DoesNodeHaveActiveSavepoint(Guid node)
        {
            return _savePointFactory.DoesNodeHaveActiveSavepoint(node);
        }

        public bool DoesNodeHaveActiveSavepoint(string node)
        {
            return _savePointFactory.DoesNodeHaveActiveSavepoint(node);
        }

        public bool DoesNodeHaveActiveSavepoint(RepositoryDTO node)
        {
            return _savePointFactory.DoesNodeHaveActiveSavepoint(node);
        }

        private ISavePointBECollection GetSavePointsByRepositoryID(Guid repositoryID)
        {
            return _savePointFactory.GetSavePointsByRepositoryID(repositoryID, false);
        }

        /// <summary>
        /// Using the Savepoint's RepositoryID, gather all Savepoints related to these repositories. 
        /// 
        /// This is important because this isn't necessarily the same as the SavePointTreeNodeController's
        /// SelectedRepositories, since if the user selects an orphaned child savepoint, we need the
        /// correct, rolled-up snapshot's repository to determine the related savepoints. (task-199896)
        /// </summary>
        /// <param name="savepoints"></param>
        /// <returns></returns>
        private ISavePointBECollection GetSavePointsByRepositoryID(IEnumerable<SavePointDTO> savepoints)
        {
            var retval = _savePointFactory.CreateNewSavePointBECollection();
            HashSet<Guid> alreadyProcessed = new HashSet<Guid>();
            foreach (var savePointDTO in savepoints)
            {
                if (alreadyProcessed.Add(savePointDTO.RepositoryID)) //if it wasn't already included...
                    retval.AddRange(GetSavePointsByRepositoryID(savePointDTO.RepositoryID), true);
            }
            return retval;
        }

        /// <summary>
        /// Core logic to determine the collection to delete from on a savepoint (+rollup) delete
        /// Determines the savepoints to delete with each repository.
        /// </summary>
        /// <param name="selection">IList</param>
        /// <returns>IList</returns>
        public List<SavePointDTO> DetermineDeleteSavePointList(List<SavePointDTO> selection)
        {
            ISavePointBECollection deleteList = _savePointFactory.CreateNewSavePointBECollection();

            if (selection == null)
            {
                return deleteList.ToDTOs();
            }

            ISavePointBECollection existingSP = GetSavePointsByRepositoryID(selection);

            foreach (SavePointDTO savePointDTO in selection)
            {
                deleteList.Add(_savePointFactory.CreateSavePoint(savePointDTO), true);

                // If this is a root savepoint or a rolled-up snapshot, delete all of its children.
                if (savePointDTO.RootSavePointID == Guid.Empty ||
                    savePointDTO.SpaceSavingTechTypeID == SpaceSavingTechnologyTypes.Rolled)
                {
                    foreach (ISavePointBE spBe in existingSP.FindParent(savePointDTO.ID).Children)
                    {
                        deleteList.Add(spBe, true);
                    }
                }
                else
                {
                    switch (savePointDTO.SpaceSavingTechTypeID)
                    {
                        case SpaceSavingTechnologyTypes.None:
                            {
                                // Delete all incremental and differential snapshot backups, that were created after this
                                // Virtual full in the Full series.
                                IList<ISavePointBE> siblings = existingSP.FindSiblingsCreatedAfterMe(_savePointFactory.CreateSavePoint(savePointDTO));
                                foreach (ISavePointBE spBe in siblings)
                                {
                                    deleteList.Add(spBe, true);
                                }

                                break;
                            }
                    }
                }
            }

            return deleteList.ToDTOs();
        }

        /// <summary>
        /// Get savepoints by the repository id and vmid.
        /// This is called when a user clicks on the Restore for a VM in the vm grid.
        /// </summary>
        /// <param name="repositoryID">The repository id to pull the savepoints.</param>
        /// <param name="vmID">The vm id to filter the results found under the selected repo from the above argument</param>
        /// <returns>List of savepoints</returns>
        public List<SavePointDTO> GetAllSavePointsByRepositoryIDVMID(Guid repositoryID, string vmID)
        {
            var savepoints = _savePointFactory.GetSavePointsByRepositoryIDVMID(repositoryID, vmID, false);
            return savepoints.ToDTOs();
        }

        /// <summary>
        /// Create map of the savepoints by the Node Id.
        /// </summary>
        /// <param name="savepoints">Savepoint list which to create the map</param>
        /// <returns>Map</returns>
        private static Dictionary<string, List<SavePointDTO>> CreateMachineSavePointMap(IEnumerable<SavePointDTO> savepoints)
        {
            var map = new Dictionary<string, List<SavePointDTO>>();

            foreach (var savepoint in savepoints)
            {
                if (!map.ContainsKey(savepoint.MachineID))
                {
                    map.Add(savepoint.MachineID, new List<SavePointDTO>());
                }

                map[savepoint.MachineID].Add(savepoint);
            }

            return map;
        }

        public CIFSRepositoryDTO CreateRepository(string path, string username, string password, out string filename)
        {
            CIFSRepositoryDTO dto = ManifestRepositoryFactory.GetRepositoryInstance(username, password, path);

            string hostname;
            string sharename;
            string directory;

            ManifestRepositoryFactory.GetRepositoryPaths(path, out hostname, out sharename, out directory, out filename);
            dto.HostName = hostname;
            dto.ShareName = sharename;
            dto.TargetDirectory = directory;

            return dto;
        }


        /// <summary>
        /// Notify errors.
        /// </summary>
        protected void OnSavePointDeleteException(int total, int processed, int errored, SavePointDTO savepoint, Exception e)
        {
            OnSavePointDeleteStatusChanged(new SavePointDeleteStatusChangedEventArgs(SavePointDeleteStatusChangedEventArgs.Status.Error, total, processed, errored, NotificationTypes.Remove, savepoint, e));
        }

        /// <summary>
        /// Invokes the event of a savepoint changed.
        /// </summary>
        protected void OnSavePointDeleteRunning(int total, int processed, int errored, SavePointDTO savepoint)
        {
            OnSavePointDeleteStatusChanged(new SavePointDeleteStatusChangedEventArgs(SavePointDeleteStatusChangedEventArgs.Status.Running, total, processed, errored, NotificationTypes.Remove, savepoint, null));
        }

        protected void OnSavePointDeleteFinished(int total, int processed, int errored)
        {
            OnSavePointDeleteStatusChanged(new SavePointDeleteStatusChangedEventArgs(SavePointDeleteStatusChangedEventArgs.Status.Complete, total, processed, errored));
        }

        protected void OnSavePointDeleteStarted(int total)
        {
            OnSavePointDeleteStatusChanged(new SavePointDeleteStatusChangedEventArgs(SavePointDeleteStatusChangedEventArgs.Status.Started, total));
        }

        protected void OnSavePointDeleteStatusChanged(SavePointDeleteStatusChangedEventArgs e)
        {
            _clientManager.OnSavePointDeleteStatusChanged(e);
        }

        /// <summary>
        /// Checks the integrity of the given savepoint.
        /// </summary>
        /// <param name="repoId">The repository containing the savepoint.</param>
        /// <param name="uuid">The UUID of the savepoint to check.</param>
        /// <param name="relPath">The local path of the savepoint to check.</param>
        /// <returns></returns>
        [Obsolete("This method has been deprecated in favor of VerifySavepointIntegrity(Guid repoId, Guid savepointId)")]
        public bool CheckSavePoint(Guid repoId, Guid uuid, string relPath)
        {
            try
            {
                var repoDto = GetByID(repoId);
                IRepositoryBE repo = _repositoryFactory.CreateRepository(repoDto);
                repo.CheckSavepoint(relPath);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
       }

        public void VerifySavepointIntegrity(Guid repoId, Guid savepointId)
        {
            var repoDto = GetByID(repoId);
            IRepositoryBE repo = _repositoryFactory.CreateRepository(repoDto);
            var savepointDto = GetSavePoint(savepointId);
            ISavePointBE savepoint = _savePointFactory.CreateSavePoint(savepointDto);

            var verifier = new SavePointVerifier(repo, savepoint, _adapterFactory);
            var results = verifier.Verify();
            if (!results.Success)
            {
                throw new RepositoryContentMissingException(results.MissingFiles, results.ErrorMessages);
            }
        }

        /// <summary>
        /// Deletes the savepoints (as DetermineDeleteSavePointList gives them), machine by machine,
        /// telling the clients how the delete goes.
        /// </summary>
        /// <param name="savepoints">The savepoints to delete</param>
        public void DeleteSavePoint(List<SavePointDTO> savepoints)
        {
            int total = savepoints.Count, processed = 0, errored = 0;
            OnSavePointDeleteStarted(total);
            foreach (List<SavePointDTO> machineSavepoints in CreateMachineSavePointMap(savepoints).Values)
            {
                foreach (SavePointDTO savepoint in machineSavepoints)
                {
                    try
                    {
                        OnSavePointDeleteRunning(total, processed, errored, savepoint);
                        DeleteSavePoint(_repositoryFactory.GetRepository(savepoint.RepositoryID), savepoint);
                        OnSavePointChanged(NotificationTypes.Remove, savepoint);
                    }
                    catch (Exception e)
                    {
                        errored++;
                        Logger.Get().WriteError(e);
                        OnSavePointDeleteException(total, processed, errored, savepoint, e);
                    }
                    processed++;
                }
            }
            OnSavePointDeleteFinished(total, processed, errored);
        }

        /// <summary>
        /// Deletes a savepoint from the database and statistics.
        /// </summary>
        /// <param name="savepoint">The SavePoint</param>
        /// <param name="repository">The repository holding the savepoint</param>
        private void DeleteSavePoint(IRepositoryBE repository, SavePointDTO savepoint)
        {
            ISavePointBE sp = _savePointFactory.CreateSavePoint(savepoint);
            try
            {
                repository.DeleteSavepoint(savepoint);
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("RS delete savepoint2 exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
                Logger.Get().WriteMessage("Deleting Savepoint {0} failed. The savepoint directory might be archieved, moved or deleted manually or the user may not have access to it. Removing savepoint from ixleVan.", savepoint.ID);
            }
            sp.MarkToBeDeleted();
            sp.Save();
        }

        protected void OnSavePointChanged(NotificationTypes type, ISavePointBE be)
        {
            OnSavePointChanged(type, be.GetDTOCopy());
        }

        protected void OnSavePointChanged(NotificationTypes type, SavePointDTO dto)
        {
            OnSavePointChanged(new SavePointChangedEventArgs(type, dto));
        }

        protected void OnSavePointChanged(SavePointChangedEventArgs e)
        {
            _clientManager.OnSavePointChanged(e);
        }

        #region IService Members

        public void Initialize()
        {
            DoRepositoryFileCleanup();
        }

        /// <summary>
        /// Completes pending file cleanups of the repositories, starting with the blackboxed ones.
        /// </summary>
        private void DoRepositoryFileCleanup()
        {
            var repositoryIds = new List<Guid>();
            List<RepositoryFileCleanupDTO> cleanupEntries = _repoFileCleanupData.GetAll();
            if (cleanupEntries.Count > 0)
            {
                foreach (var cleanupEntry in cleanupEntries)
                {
                    if (!repositoryIds.Contains(cleanupEntry.RepositoryId))
                    {
                        repositoryIds.Add(cleanupEntry.RepositoryId);
                    }
                }

                foreach (var repositoryId in repositoryIds)
                {
                    IRepositoryBE repository = _repositoryFactory.GetRepository(repositoryId);
                    if (repository.IsBlackBoxed)
                    {
                        try
                        {
                            repository.Cleanup();
                        }
                        catch (Exception ex)
                        {
                            Logger.Get().WriteWarning("Could not complete cleanup for blackboxed Repository {0}.", repositoryId);
                            Logger.Get().WriteError(ex);
                        }
                    }
                }

                foreach (var repositoryId in repositoryIds)
                {
                    IRepositoryBE repository = _repositoryFactory.GetRepository(repositoryId);
                    List<RepositoryFileCleanupDTO> repositoryCleanupEntries = _repoFileCleanupData.GetByRepositoryId(repositoryId);
                    try
                    {
                        repository.FileCleanup(repositoryCleanupEntries);
                    }
                    catch (Exception ex)
                    {
                        Logger.Get().WriteWarning("Could not complete file cleanup for Repository {0}.", repositoryId);
                        Logger.Get().WriteError(ex);
                    }
                }
            }
        }

        public void Reset()
        {
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Reads the metadata- local manifest and config file xml- of the savepoint represented by the passed parameters. If the repo is blackbboxed, the savepoints'
        /// will be read out from the metadata backup file on the internal repo. Otherwise they will be read from the manifest on the savepoint's path.
        /// </summary>
        /// <param name="repo"></param>
        /// <param name="entry"></param>
        /// <param name="localManifestFileXml"></param>
        /// <param name="localConfigFileXml"></param>
        private static void ReadSavepointMetadata(IRepositoryBE repo, ManFileMapEntry entry, out string localManifestFileXml, out string localConfigFileXml)
        {
            if (repo.IsBlackBoxed)
            {
                localManifestFileXml = repo.ReadLocalManifest(entry.TaskUUID);
                localConfigFileXml = repo.ReadLocalConfig(entry.TaskUUID);
            }
            else
            {
                localManifestFileXml = repo.ReadLocalManifest(entry.TaskUUID, entry.LocalManifestPath, entry.LocalManifestFilename);
                localConfigFileXml = repo.ReadLocalConfig(entry.TaskUUID, entry.LocalManifestPath, entry.LocalManifestFilename);
            }
        }

        /// <summary>
        /// Returns a new SavepointDTO object based on the passed configuration and file entries. If this is an incremental snapshot of a given full backup, the fullBackupInfo
        /// dictionary must have the entry in it to complete the savepoint info. If this isn't the case, this will throw an error. Depending on whether or not we should ignore
        /// this we may want to change this behavior.
        /// </summary>
        private static SavePointDTO CreateSavepointDTO(Guid repositoryUuid, bool repoIsBlackBoxed, string metadataFileName, string localConfigFileXml, string localManifestFileXml, ManFileMapEntry entry, IDictionary<string, Guid> fullBackupInfo)
        {
            var manifestFileDTO = (ManifestFileDTO)new ManifestFileDTO().FromXml(localManifestFileXml);
            IMachineConfig machineConfig = null;

            // Based on what type of machine we are dealing with, we need to create the proper VM Config DTO
            if (manifestFileDTO.InventorySourceType == InventorySourceTypes.VirtualCenter ||
                manifestFileDTO.InventorySourceType == InventorySourceTypes.HyperV)
            {
                if (localConfigFileXml.Contains("VMwareXMLStorage40"))
                {
                    machineConfig = new VMwareConfig40(localConfigFileXml);
                }
                else if (localConfigFileXml.Contains("VMwareXMLStorage50"))
                {
                    machineConfig = new VMwareConfig50(localConfigFileXml);
                }
                else
                {
                    machineConfig = new VMwareConfig(localConfigFileXml);
                    //special case for legacy config files, we'll fetch the snapshots from vmconfig.file
                    GetLegacySnapshots((IVirtualMachineConfig)machineConfig, localConfigFileXml);
                }
            }

            if (manifestFileDTO.InventorySourceType == InventorySourceTypes.Physical)
            {
                machineConfig = new PhysConfig(localConfigFileXml);
            }

            SavePointDTO bret = NewSavePointDTO(manifestFileDTO);
            bret.RepositoryID = repositoryUuid;
            bret.MachineName = entry.VmName;
            bret.StartTime = entry.DateCreated;
            bret.FileName = metadataFileName;

            if (bret is VirtualSavePointDTO)
            {
                var vmConfig = (IVirtualMachineConfig)machineConfig;
                var saveDto = (VirtualSavePointDTO)bret;
                saveDto.VirtualMachineConfig = vmConfig;
                saveDto.VMUUID = manifestFileDTO.VirtualMachineIdentifier;
                saveDto.VMPath = vmConfig != null
                                     ? vmConfig.VMPath
                                     : RepositoryBE.CreateFriendlyEntityDirectory(entry.VmName, manifestFileDTO.VirtualMachineIdentifier,
                                                                                   entry.DateCreated, manifestFileDTO.JobTemplateID);
            }
            else if (bret is PhysicalSavePointDTO)
            {
                if (bret.InventorySourceName == UnknowSourceHost)
                {
                    bret.InventorySourceName = entry.VmName;
                }
                var saveDto = (PhysicalSavePointDTO)bret;
                saveDto.PhysicalMachineConfig = (IPhysicalMachineConfig)machineConfig;
            }
            if (!repoIsBlackBoxed)
            {
                if (!entry.LocalManifestFilename.EndsWith("_F"))
                {
                    // it's an incremental - if we have an entry in the dictionary, set the savepointId
                    if (fullBackupInfo.ContainsKey(entry.LocalManifestPath))
                    {
                        bret.RootSavePointID = fullBackupInfo[entry.LocalManifestPath];
                    }
                    else
                    {
                        throw new ApplicationException("Repository import failure: Child savepoints must appear after their parent in the manifest file.");
                    }
                }
                else
                {
                    // full backup --> put it in the dictionary
                    if (!fullBackupInfo.ContainsKey(entry.LocalManifestPath))
                    {
                        fullBackupInfo.Add(entry.LocalManifestPath, bret.ManifestFileDTO.ID);
                    }
                }
            }
            return bret;
        }

        /// <summary>
        /// Returns a new SavepointDTO object, using the manifest id and based on the savepoint type of the class.
        /// </summary>
        private static SavePointDTO NewSavePointDTO(ManifestFileDTO manifest)
        {
            return NewSavePointDTO(manifest, manifest.ID);
        }

        private static SavePointDTO NewSavePointDTO(ManifestFileDTO manifest, IMachineConfig config, Guid spid)
        {
            SavePointDTO savePointDTO = NewSavePointDTO(manifest, spid);
            savePointDTO.MachineName = config.Name;

            if (savePointDTO is VirtualSavePointDTO)
            {
                var vmConfig = (IVirtualMachineConfig)config;
                var saveDto = (VirtualSavePointDTO)savePointDTO;
                saveDto.VMPath = vmConfig.VMPath;
                saveDto.VirtualMachineConfig = vmConfig;
            }
            else if (savePointDTO is PhysicalSavePointDTO)
            {
                var saveDto = (PhysicalSavePointDTO)savePointDTO;
                saveDto.PhysicalMachineConfig = (IPhysicalMachineConfig)config;
            }
            return savePointDTO;
        }

        private static SavePointDTO NewSavePointDTO(ManifestFileDTO manifest, Guid spid)
        {
            SavePointDTO savePointDTO;
            if (manifest.InventorySourceType != InventorySourceTypes.Physical)
                savePointDTO = new VirtualSavePointDTO(spid);
            else
                savePointDTO = new PhysicalSavePointDTO(spid);

            int datasizeOriginal = 0;
            int datasizeStored = 0;

            //Calculate saved points data total size. Sum of output file sizes of all backup files in a save point.
            foreach (var fileMap in manifest.FileMaps)
            {
                datasizeOriginal += (int)(fileMap.OriginalSizeInBytes >> 20);
                datasizeStored += (int)(fileMap.OutputSizeInBytes >> 20);
            }

            savePointDTO.SpaceSavingTechTypeID = manifest.SpaceSavingTechnologyType;
            savePointDTO.SizeInMbOriginal = datasizeOriginal;
            savePointDTO.SizeInMbStored = datasizeStored;
            savePointDTO.ManifestFileDTO = manifest;
            savePointDTO.InventorySourceName = manifest.InventorySourceConnectionHostAddress ?? UnknowSourceHost;
            savePointDTO.InventorySourceType = manifest.InventorySourceType;
            savePointDTO.EndTime = manifest.DateTimeStamp;
            savePointDTO.StartTime = manifest.DateTimeStamp;
            savePointDTO.IsDeleted = false;

            if (savePointDTO is VirtualSavePointDTO)
            {
                var savpdto = (VirtualSavePointDTO)savePointDTO;
                savpdto.VMUUID = manifest.VirtualMachineIdentifier;
            }
            if (savePointDTO is PhysicalSavePointDTO)
            {
                var savpdto = (PhysicalSavePointDTO)savePointDTO;
                savpdto.PMUUID = manifest.VirtualMachineIdentifier;
            }

            return savePointDTO;
        }

        private static void GetLegacySnapshots(IVirtualMachineConfig vmConfig, string configXML)
        {
            //if this is the case, the user is trying to import a savepoint from beta/rc, we fetch the snapshot info
            //from the config file directly and add it to the vmConfig snapshot layout member
            if (!string.IsNullOrEmpty(vmConfig.CurrentSnapshot) && vmConfig.SnapshotLayouts.Count < 1
                && configXML.Contains("VirtualMachineFileLayoutSnapshotLayout"))
            {
                IVirtualMachineConfigVzLegacy vmConfigVzLegacy = new VMwareConfigVzLegacy(configXML);
                if (vmConfigVzLegacy.Snapshots.Count > 0)
                {
                    foreach (var snaplayout in vmConfigVzLegacy.Snapshots)
                    {
                        SnapshotLayoutDTO layoutDTO = new SnapshotLayoutDTO
                                                          {
                                                              keyVirtualizationId = snaplayout.key.Value,
                                                              SnapshotFiles = snaplayout.snapshotFile
                                                          };

                        vmConfig.SnapshotLayouts.Add(layoutDTO);
                    }
                }
            }
        }

        #endregion

        #region S3 ops

        public bool S3BucketExist(S3RepositoryDTO dto)
        {
            S3RepositoryBE s3 = (S3RepositoryBE)_repositoryFactory.CreateRepository(dto);
            return s3.DoCommandS3BucketExist();
        }

        public bool S3CreateBucket(S3RepositoryDTO dto)
        {
            S3RepositoryBE s3 = (S3RepositoryBE)_repositoryFactory.CreateRepository(dto);
            return s3.DoCommandS3CreateBucket();
        }

        public bool S3DeleteBucket(S3RepositoryDTO dto)
        {
            S3RepositoryBE s3 = (S3RepositoryBE)_repositoryFactory.CreateRepository(dto);
            return s3.DoCommandS3DeleteBucket();
        }

        #endregion

        /// <summary>
        /// Deletes the catalogs that belong to the given savepoints.
        /// </summary>
        /// <param name="savepointIds">ids of the savepoints whose catalogs are deleted</param>
        /// <returns>Returns the status of the delete call from the database.</returns>
        public bool DeleteCatalogsBySavePointIds(Guid[] savepointIds)
        {
            var dtos = _catalogManager.GetCatalogIdsBySavepointIds(savepointIds);
            var ids = dtos.ConvertAll<Guid>(dto => dto.CatalogId).ToArray();
            return _catalogManager.DeleteCatalog(ids);
        }

        /// <summary>
        /// Directly deletes the cataloging data of the given catalogs from the cataloging data store.
        /// </summary>
        /// <param name="catalogIds">ids of the catalogs to delete</param>
        /// <returns>Returns the status of the delete call from the database.</returns>
        public bool DeleteCatalogManagerDataByCatalogIds(Guid[] catalogIds)
        {
            return _catalogManager.DeleteCatalogManagerDataByCatalogIds(catalogIds);
        }

        public string CreateStorageUnit(string suName, string server, string user, string pwd)
        {
            var ddbServer = new DDBServer(server, user, pwd);
            return ddbServer.CreateStorageUnit(suName);
        }

        public string DeleteStorageUnit(string suName, string server, string user, string pwd)
        {
            var ddbServer = new DDBServer(server, user, pwd);
            return ddbServer.DeleteStorageUnit(suName);
        }

        #region Cataloging

        public List<CatalogSaveResultsDTO> SaveCatalog(List<CatalogDescriptorDTO> descriptorDTOs, CatalogDiskInfoDTO diskInfoDTO)
        {
            return _catalogManager.SaveCatalog(descriptorDTOs, diskInfoDTO);
        }

        public List<CatalogSaveResultsDTO> SaveCatalog(List<CatalogDescriptorDTO> descriptorDTOs, CatalogSavePointInfoDTO savePointInfoDTO)
        {
            return _catalogManager.SaveCatalog(descriptorDTOs, savePointInfoDTO);
        }

        /// <summary>
        /// Sets catalogs to Active and deletes catalog data for all others for a specific savePoint.
        /// </summary>
        /// <param name="catalogIds"></param>
        /// <returns></returns>
        public CatalogActivationResultDTO ActivateCatalog(Guid[] catalogIds)
        {
            return _catalogManager.ActivateCatalog(catalogIds);
        }

        public IDictionary<Guid, bool> GetCatalogStatus(Guid[] savepointIds)
        {
            var dtos = _catalogManager.GetCatalogIdsBySavepointIds(savepointIds);
            var ids = dtos.ConvertAll<Guid>(dto => dto.CatalogId).ToArray();
            var resultMap = _catalogManager.GetCatalogStatus(ids) ?? new Dictionary<Guid, bool>();

            var retMap = new Dictionary<Guid, bool>();
            foreach (var dto in dtos)
            {
                bool exists;
                bool status;
                retMap.TryGetValue(dto.SavePointId, out exists);
                if (!exists)
                {
                    resultMap.TryGetValue(dto.CatalogId, out status);

                    if (!retMap.ContainsKey(dto.SavePointId))
                        retMap.Add(dto.SavePointId, status);
                    else 
                        retMap[dto.SavePointId] = status;
                }
            }
            return retMap;
        }

        public List<CatalogDTO> GetCatalogIdsBySavePoint(Guid savePointId)
        {
            return _catalogManager.GetCatalogIdsBySavePoint(savePointId);
        }

        public Dictionary<Guid, List<CatalogDTO>> GetCatalogDataForSavePoints(List<Guid> savePointIds)
        {
            return _catalogManager.GetCatalogDataForSavePoints(savePointIds);
        }

        public void CancelCatalog(CatalogDiskInfoDTO diskInfoDTO)
        {
            _catalogManager.CancelCatalog(diskInfoDTO);
        }
        #endregion
    }
}
