#region Using Directives

using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.IO;
using System.ComponentModel;

using Zalvitec.ixleVan.Domain.Repositories.Encryption;
using Zalvitec.ixleVan.Exceptions.Domain;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
using Zalvitec.ixleVan.Facade.Interfaces.Jobs;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Facade.Interfaces.Common;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Locks.Interfaces;

using Zalvitec.BET;
using Zalvitec.BET.Windows;
using Zalvitec.BET.ESXHost.Commands;
using Zalvitec.Common.Exceptions.Shell;
using Zalvitec.Common.ErrorHandler.BET;

using Zalvitec.Logging;

using Zalvitec.Common.Domain;
using Zalvitec.Common.DTO;

using Zalvitec.Shell;
using Zalvitec.Shell.Commands;
using Zalvitec.Shell.Interfaces;

#endregion

namespace Zalvitec.ixleVan.Domain.Repositories
{
    /// <summary>
    /// This is an abstract class which represents a type of repository such as
    /// FRP repository or a NFS repository. This abstract class is inherited by a
    /// physical repository implementation class that represents an actual type of repository 
    /// as defined by that particular physical repository.
    /// </summary>
    public abstract class RepositoryBE : BusinessEntity<RepositoryDTO>, IRepositoryBE
    {
        #region Member Variables

        private bool _isDisposed;

        private MetadataReaderWriter _metadataReaderWriter;

        private readonly ISavePointFactory _savePointFactory;
        private readonly IRepositoryDataManager _repoData;
        private readonly ISavePointDataManager _savePointData;
        private readonly IRepositoryFileCleanupDataManager _repoFileCleanupData;
        private readonly ILockFactory _lockFactory;
        private readonly ILockDescriptorFactory _lockDescriptorFactory;
        private readonly IRepositoryService _repoManager;
        
        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dto"><see cref="RepositoryDTO"/></param>
        /// 
        protected internal RepositoryBE(RepositoryDTO dto,
                                        ISavePointFactory savePointFactory,
                                        IRepositoryDataManager repoData,
                                        ISavePointDataManager savePointData,
                                        IRepositoryFileCleanupDataManager repoFileCleanupData,
                                        ITargetPathFactory targetPathFactory,
                                        ILockFactory lockFactory,
                                        ILockDescriptorFactory lockDescriptorFactory,
                                        IAdapterFactory adapterFactory,
                                        IRepositoryService repoManager)
            : base(dto)
        {
            _savePointFactory = savePointFactory;
            _repoData = repoData;
            _savePointData = savePointData;
            _repoFileCleanupData = repoFileCleanupData;
            TargetPathFactory = targetPathFactory;
            _lockFactory = lockFactory;
            _lockDescriptorFactory = lockDescriptorFactory;
            _repoManager = repoManager;
            AdapterFactory = adapterFactory;

            //mark the repository as changed
            dto.MarkChanged();
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(true);
        }

        /// <summary>
        /// Add functionality so we can clean up our own resources.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_isDisposed)
            {
            }
            _isDisposed = true;
        }

        #endregion

        #region IBusinessEntity<RepositoryDTO>

        /// <summary>
        /// This method will save the changes made to properties of the BusinessEntity
        /// to the database.
        /// </summary>
        public override void Save()
        {
            base.Save();

            _repoData.Save(DTO);
        }
        #endregion
            
        #region Properties

        protected ITargetPathFactory TargetPathFactory { get; private set; }

        /// <summary>
        /// Use this property to get and set the name of the repository. This is not the NetworkUri
        /// of the repository, but rather the name the user has set when they installed the
        /// repository. setting this property against an IRepository object will cause the 
        /// changes to be carried to the database when Save is called against the IRepository
        /// object.
        /// </summary>
        public string RepositoryName
        {
            get { return DTO.Name; }
            set
            {
                if (DTO.Name != value)
                {
                    SetProperty("Name", value);
                }
            }
        }

        /// <summary>
        /// Use this property to get and set the description for the repository. This is the
        /// text set by the repository creator upon installing a repository.
        /// </summary>
        public string RepositoryDescription
        {
            get { return DTO.Description; }
            set
            {
                if (DTO.Description != value)
                {
                    SetProperty("Description", value);
                }
            }
        }

        /// <summary>
        /// Use this property to get and set the target directory for this repository. This is 
        /// the network UNI value from the server to where the Repository has been installed.
        /// Setting this property against an IRepository object will cause the changes to be
        /// carried to the database when Save is called against the IRepository object
        /// </summary>
        public string TargetDirectory
        {
            get { return DTO.TargetDirectory; }
            set
            {
                if (DTO.TargetDirectory != value)
                {
                    SetProperty("TargetDirectory", value);
                }
            }
        }

        /// <summary>
        /// Use this property to read the date stamp in which the repository has been created.
        /// </summary>
        public DateTime CreateDate
        {
            get { return DTO.CreatedDate; }
            set
            {
                if (DTO.CreatedDate != value)
                {
                    SetProperty("CreatedDate", value);
                }
            }
        }

        protected ILockDescriptor WaitLock
        {
            get { return _lockDescriptorFactory.GetSemaphoreLockDescriptor(DTO.Path, 1, ID + DTO.Path, true); }
        }

        protected ILockDescriptor Lock
        {
            get { return _lockDescriptorFactory.GetSemaphoreLockDescriptor(DTO.Path, 1, ID + DTO.Path); }
        }

        public string HostName
        {
            get { return DTO.HostName; }
            set
            {
                if (DTO.HostName != value)
                {
                    SetProperty("HostName", value);
                }
            }
        }

        public string UserName
        {
            get { return DTO.UserName; }
            set
            {
                if (DTO.UserName != value)
                {
                    SetProperty("UserName", value);
                }
            }
        }

        public string UserPassword
        {
            get { return DTO.UserPassword; }
            set
            {
                if (DTO.UserPassword != value)
                {
                    SetProperty("UserPassword", value);
                }
            }
        }

        public bool IsBlackBoxed
        {
            get { return DTO.IsBlackBoxed; }
            set
            {
                if (DTO.IsBlackBoxed != value)
                {
                    SetProperty("IsBlackBoxed", value);
                    if (_metadataReaderWriter != null)
                    {
                        _metadataReaderWriter.IsRepositoryBlackboxed = value;
                    }
                }
            }
        }

        public int HeartBeatRateInSeconds
        {
            get { return DTO.HeartBeatRateInSeconds; }
            set
            {
                if (DTO.HeartBeatRateInSeconds != value)
                {
                    SetProperty("HeartBeatRateInSeconds", value);
                }
            }
        }

        public virtual bool RequiresSmallFileSizes
        {
            get { return false; }
        }

        public string EncryptionKey
        {
            get { return DTO.EncryptionKey; }
            set
            {
                if (DTO.EncryptionKey != value)
                {
                    SetProperty("EncryptionKey", value);
                }
            }
        }

        public virtual bool CanBeImported { get { return !IsBlackBoxed; } }

        public virtual string EnsureFullPermissionMessage
        {
            get { return string.Format("Please ensure user {0} has full permissions on Repository: {1}", UserName, RepositoryName); }
        }

        public RepositoryTypes RepositoryType
        {
            get { return DTO.Type; }
        }
        #endregion

        #region Public Methods

        ///<summary>
        /// This is used to read the Global Manifest from the Repository. 
        ///</summary>
        ///<returns>the contents of the global manifest as an XML string</returns>
        public string ReadGlobalManifest()
        {
            InitializeMetadataReaderWriter();

            string results;

            using (_lockFactory.BuildDisposableLock(Lock))
            {
                results = _metadataReaderWriter.ReadGlobalManifest();
            }

            return results;
        }

        public string ReadLocalConfig(Guid guid)
        {
            InitializeMetadataReaderWriter();

            return _metadataReaderWriter.ReadLocalConfig(guid.ToString());
        }

        public string ReadLocalConfig(Guid guid, string relativePath, string fileName)
        {
            InitializeMetadataReaderWriter();

            return _metadataReaderWriter.ReadLocalConfig(guid.ToString(), relativePath, fileName);
        }

        public string ReadLocalManifest(Guid guid)
        {
            InitializeMetadataReaderWriter();

            return _metadataReaderWriter.ReadLocalManifest(guid.ToString());
        }

        public string ReadLocalManifest(Guid guid, string relativePath, string fileName)
        {
            InitializeMetadataReaderWriter();

            return _metadataReaderWriter.ReadLocalManifest(guid.ToString(), relativePath, fileName);
        }

        private string CreateEncryptionKey()
        {
            //don't encrypt if there is nothing to encrypt.
            if (DTO != null)
            {
                UnencryptedKey encryptionKey = new UnencryptedKey(DTO.ID, DTO.ID.ToString(), DTO.EncryptionKey);
                return encryptionKey.CreateEncryptionKey().Key;
            }
            
            return string.Empty;

        }

        /// <summary>
        /// Creates a new global manifest for this repository and writes it to the repository
        /// unless the repository is read only.
        /// </summary>
        public IGlobalManifestFileBE CreateRepositoryGlobalManifest()
        {
            InitializeMetadataReaderWriter();

            GlobalManifestFileBE globalManifestFile = ManifestFactory.CreateNewGlobalManifest(ID, CreateEncryptionKey());
            globalManifestFile.LastModified = DateTime.Now;

            if (DTO.IsReadOnly)
            {
                return globalManifestFile;
            }

            using (_lockFactory.BuildDisposableLock(Lock))
            {
                _metadataReaderWriter.WriteGlobalManifest(globalManifestFile.ToXml());    
            }

            return globalManifestFile;
        }

        /// <summary>
        /// This method will create a new Save Point in this repository.
        /// </summary>
        /// <param name="taskID">New Job Task ID.  </param>
        /// <param name="vmName">Machine Name. </param>
        /// <param name="startedOn">Date Time of the backup job.</param>
        /// <param name="manifest">XML Manifest. </param>
        /// <param name="vmConfig">VM config. </param>
        /// <param name="type">Space Saving Technology Type</param>
        /// <param name="filePath">Relative path of the save point metadata.</param>
        public void CreateSavepoint(Guid taskID, string vmName, DateTime startedOn, string manifest, string vmConfig, SpaceSavingTechnologyTypes type, string filePath)
        {
            InitializeMetadataReaderWriter();

            string metaDataFileName;

            using (_lockFactory.BuildDisposableLock(Lock))
            {
                metaDataFileName = IsBlackBoxed ? string.Empty : CreateMetaDataFriendlyFileName(vmName, startedOn, type);

                _metadataReaderWriter.WriteLocalConfig(taskID.ToString(), vmConfig, filePath, metaDataFileName);
                _metadataReaderWriter.WriteLocalManifest(taskID.ToString(), manifest, filePath, metaDataFileName);

                if (IsBlackBoxed)
                {
                    AppendMappingToGlobalManifest(taskID, vmName, startedOn);
                }
                else
                {
                    AppendMappingToGlobalManifest(taskID, vmName, startedOn, filePath, metaDataFileName);    
                }
            }
        }

        protected IAdapterFactory AdapterFactory { get; private set; }

        private void AppendMappingToGlobalManifest(Guid taskID, string vmName, DateTime dateCreated)
        {
            AppendMappingToGlobalManifest(taskID, vmName, dateCreated, string.Empty, string.Empty);
        }

        private void AppendMappingToGlobalManifest(Guid taskID, string vmName, DateTime dateCreated, string localManifestPath, string localManifestFilename)
        {
            string xml = _metadataReaderWriter.ReadGlobalManifest();

            GlobalManifestFileBE globalManifestFile = string.IsNullOrEmpty(xml)
                                                          ? ManifestFactory.CreateNewGlobalManifest(ID, CreateEncryptionKey())
                                                          : ManifestFactory.DeserializeGlobalManifestFromXml(xml);

            if (globalManifestFile == null)
                return;

            globalManifestFile.AddFileMap(new ManFileMapEntry(taskID, vmName, dateCreated, localManifestPath, localManifestFilename));
            globalManifestFile.LastModified = DateTime.Now;

            _metadataReaderWriter.WriteGlobalManifest(globalManifestFile.ToXml());    
        }

        private void RemoveMappingToGlobalManifest(Guid taskID)
        {
            string xml = _metadataReaderWriter.ReadGlobalManifest();
            
            if (string.IsNullOrEmpty(xml))
                return;

            GlobalManifestFileBE globalManifestFile = ManifestFactory.DeserializeGlobalManifestFromXml(xml);

            globalManifestFile.RemoveFileMap(taskID);
            globalManifestFile.LastModified = DateTime.Now;

            _metadataReaderWriter.WriteGlobalManifest(globalManifestFile.ToXml());
        }

        /// <summary>
        /// Deletes a Save Point in this repository.
        /// </summary>
        /// <param name="spDTO">The SavePointDTO to delete</param>
        public void DeleteSavepoint(SavePointDTO spDTO)
        {
            InitializeMetadataReaderWriter();

            spDTO = _savePointFactory.GetSavePoint(spDTO.ID);

            string localManifestPath, metaDataFileName;

            using (_lockFactory.BuildDisposableLock(WaitLock))
            {
                localManifestPath = IsBlackBoxed ? string.Empty : spDTO.ManifestFileDTO.RelativePath;
                metaDataFileName = IsBlackBoxed ? string.Empty : CreateMetaDataFriendlyFileName(spDTO.MachineName, spDTO.StartTime, spDTO.SpaceSavingTechTypeID);

                if (spDTO.HasCatalogData)
                {
                    spDTO.HasCatalogData = _repoManager.DeleteCatalogsBySavePointIds(new [] { spDTO.ID });
                }

                _metadataReaderWriter.DeleteLocalManifestAndConfig(spDTO.ManifestFileDTO.JobTaskID.ToString(), localManifestPath, metaDataFileName);

                try
                {
                    foreach (FileMapEntry fme in spDTO.ManifestFileDTO.FileMaps)
                    {
                        DeleteVarFile(new Guid(fme.DestinationFileUUID), fme.RelativeFilePath);
                    }
                }
                finally
                {
                    RemoveMappingToGlobalManifest(spDTO.ManifestFileDTO.JobTaskID);
                }
            }
        }

        /// <summary>
        /// Deletes an individual var file from a savepoint. 
        /// </summary>
        /// <param name="uuid">The unique identifier of the file we are trying to delete.</param>
        /// <param name="relativeFilePath">The relative path of the file in the repository/jobtask directories.</param>
        public void DeleteVarFile(Guid uuid, string relativeFilePath)
        {
            //set up the var file to delete
            using (ICommandAdapter adapter = AdapterFactory.CreateInstance())
            {
                CommandDelete commandDelete = new CommandDelete(IsBlackBoxed){TargetPath = BuildTargetPath().BuildCommandParameter(), UUID = uuid};

                string repoFriendlyPathToDelete = string.Empty;
                //strip the file name from the repo relative path in order to get the file's repository relative path.
                string[] pathTokens = relativeFilePath.Split(Path.AltDirectorySeparatorChar);
                for (int i = 0; i <= pathTokens.Length - 2; i++)
                {
                    repoFriendlyPathToDelete += pathTokens[i] + Path.AltDirectorySeparatorChar;
                }
                commandDelete.FriendlyRepoFilePath = repoFriendlyPathToDelete.Substring(0, repoFriendlyPathToDelete.Length - 1);
                commandDelete.EnvironmentVariables.AddRange(BuildTargetPath().GetEnvironmentVariables());

                TestSavePointDir(adapter, commandDelete.FriendlyRepoFilePath);
                adapter.Execute(commandDelete);
            }
        }

        public void CheckSavepoint(string relativeFilePath)
        {
            using (ICommandAdapter adapter = AdapterFactory.CreateInstance())
            {
                TestSavePointDir(adapter, relativeFilePath);
            }            
        }

        private void TestSavePointDir(ICommandAdapter adapter, string relPath)
        {
            CommandTouch commandTouch = new CommandTouch(IsBlackBoxed){TargetPath = BuildTargetPath().BuildCommandParameter().TrimEnd('\'') + Path.AltDirectorySeparatorChar + relPath};
            //check to see if the directory for that savepoint is there.
            ShellEnvironmentVariables envVariables = BuildTargetPath().GetEnvironmentVariables();
            commandTouch.EnvironmentVariables.AddRange(envVariables);

            try
            {
                adapter.Execute(commandTouch);
            }
            catch (TouchCommandException ex)
            {
                throw new RepositoryConnectionFailedException(DTO.Name, ex);
            }
        }

        /// <summary>
        /// This method will use Adapters to return the free space in the 
        /// repository in kilobytes. 
        /// </summary>
        /// <returns>returns the free space in kilobytes</returns>
        public virtual long CheckForFreeSpaceInKB()
        {
            try
            {
                using (ICommandAdapter adapter = AdapterFactory.CreateInstance())
                {
                    long spaceAvailable;

                    CommandFree commandFree = new CommandFree(IsBlackBoxed){TargetPath = BuildTargetPath().BuildCommandParameter()};
                    commandFree.EnvironmentVariables.AddRange(BuildTargetPath().GetEnvironmentVariables());

                    string result = adapter.Execute(commandFree) as string;
                    if (result != null && result != string.Empty)
                    {
                        bool wasParsed = long.TryParse(result, out spaceAvailable);

                        if (wasParsed == false)
                        {
                            Logger.Get().WriteError(string.Format("Failed to parse value {0} in CheckForFreeSpaceInKB.", result));
                            throw new Exception(string.Format("Failed to parse value {0} in CheckForFreeSpaceInKB.", result));
                        }
                    }
                    else
                    {
                        Logger.Get().WriteError("checkForFreeSpaceInKB return null from backend tool.");
                        throw new Exception("checkForFreeSpaceInKB return null from backend tool.");

                    }
                    //B to KB for result
                    return (spaceAvailable / 1024L);
                }
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("R check free space exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);

                throw new RepositoryDiskSpaceCheckException(ID, ex);
            }
        }

        /// <summary>
        /// This method will use Adapters to check to see the repository is available for connection.
        /// </summary>
        /// <exception cref="RepositoryConnectionFailedException">If the repository could not be connected.</exception>
        public virtual void TestConnection()
        {
            using (ICommandAdapter adapter = AdapterFactory.CreateInstance())
            {
                try
                {
                    CommandTouch commandTouch = new CommandTouch(IsBlackBoxed){TargetPath = BuildTargetPath().BuildCommandParameter()};
                    ShellEnvironmentVariables envVariables = BuildTargetPath().GetEnvironmentVariables();
                    commandTouch.EnvironmentVariables.AddRange(envVariables);

                    adapter.Execute(commandTouch);
                }
                catch (TouchCommandException)
                {
                    DTO.IsReadOnly = (ReadGlobalManifest() != string.Empty);

                    throw; //just rethrow.
                }
                catch (MetadataReadCommandException) //just rethrow.
                {
                    throw;
                }
                catch (Zalvitec.ixleVan.Exceptions.Facade.HostUnreachableException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new RepositoryConnectionFailedException(DTO.Name, ex);
                }
            }
        }

        /// <summary>
        /// This method will use Adapters to check to see the repository is available for connection.
        /// </summary>
        /// <exception cref="RepositoryConnectionFailedException">If the repository could not be connected.</exception>
        public virtual void TestConnection(ICommandAdapter physicalCommandAdapter)
        {
            try
            {
                var commandTouch = new ShellCommandTouch { TargetPath = BuildTargetPath().BuildCommandParameter() };
                var envVariables = BuildTargetPath().GetEnvironmentVariables();
                commandTouch.EnvironmentVariables.AddRange(envVariables);

                physicalCommandAdapter.Execute(commandTouch);
            }
            catch (TouchCommandException)
            {
                DTO.IsReadOnly = (ReadGlobalManifest() != string.Empty);

                throw; //just rethrow.
            }
            catch (MetadataReadCommandException) //just rethrow.
            {
                throw;
            }
            catch (Zalvitec.ixleVan.Exceptions.Facade.HostUnreachableException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new RepositoryConnectionFailedException(DTO.Name, ex);
            }
        }

        /// <summary>
        /// This method will use Adapters to delete all SavePoints ,job tasks and global manifest 
        /// from a repository.
        /// </summary>
        public void DeleteAll()
        {
            if (!DTO.OriginalRepositoryID.HasValue)
            {
                try
                {
                    using (ICommandAdapter adapter = AdapterFactory.CreateInstance())
                    {
                        CommandDeleteAll commandDeleteAll = new CommandDeleteAll(IsBlackBoxed){TargetPath = BuildTargetPath().BuildCommandParameter()};

                        commandDeleteAll.EnvironmentVariables.AddRange(BuildTargetPath().GetEnvironmentVariables());

                        adapter.Execute(commandDeleteAll);
                    }
                }
                catch (DeleteAllCommandException ex)
                {
                    Logger.Get().WriteError("R delete all exception: {0}", ex.Message);
                    Logger.Get().WriteError(ex);
                }
            }

            _savePointData.DeleteByRepositoryID(ID);
        }

        public void Cleanup()
        {
            using (_lockFactory.BuildDisposableLock(Lock))
            {
                try
                {
                    using (ICommandAdapter adapter = AdapterFactory.CreateInstance())
                    {
                        CommandCleanup cmdCleanup = new CommandCleanup(IsBlackBoxed){TargetPath = BuildTargetPath().BuildCommandParameter()};
                        cmdCleanup.EnvironmentVariables.AddRange(BuildTargetPath().GetEnvironmentVariables());

                        adapter.Execute(cmdCleanup);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Get().WriteError("R cleanup exception: {0}", ex.Message);
                    Logger.Get().WriteError(ex);
                }
            }
        }

        public void FileCleanup(List<RepositoryFileCleanupDTO> repoFileCleanupDtos)
        {
            if (repoFileCleanupDtos.Count == 0)
            {
                return;
            }

            using (_lockFactory.BuildDisposableLock(Lock))
            {
                CommandDelete commandDelete = new CommandDelete(IsBlackBoxed){TargetPath = BuildTargetPath().BuildCommandParameter()};
                commandDelete.EnvironmentVariables.AddRange(BuildTargetPath().GetEnvironmentVariables());

                using (ICommandAdapter adapter = AdapterFactory.CreateInstance())
                {
                    foreach (RepositoryFileCleanupDTO dto in repoFileCleanupDtos)
                    {
                        try
                        {
                            if (dto.FileGuid != Guid.Empty)
                            {
                                commandDelete.UUID = dto.FileGuid;

                                if (!IsBlackBoxed)
                                {
                                    commandDelete.FriendlyRepoFilePath = dto.RelativePath.Replace(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                                }

                                try
                                {
                                    adapter.Execute(commandDelete);
                                }
                                catch (DeleteCommandException ex)
                                {
                                    Logger.Get().WriteError("R file cleanup exception: {0}", ex.Message);
                                    Logger.Get().WriteError(ex);

                                    if (VarFileCouldNotBeFoundByUUID(ex))
                                    {
                                        Logger.Get().WriteDebug("Couldn't find the var file by UUID, but we'll keep going.");   
                                    }
                                }
                            }

                            // Success - delete cleanup DTO
                            dto.MarkToBeDeleted();

                            if (dto.ChangeState != DTOState.UnChanged)
                            {
                                _repoFileCleanupData.Save(dto);
                            }
                        }
                        catch (DeleteCommandException ex)
                        {
                            //Failure - delete cleanup DTO anyway
                            dto.MarkToBeDeleted();

                            if (dto.ChangeState != DTOState.UnChanged)
                            {
                                _repoFileCleanupData.Save(dto);
                            }

                            Logger.Get().WriteWarning("There was a problem performing cleanup on a repository ({0}).", dto.FileGuid);
                            Logger.Get().WriteError(ex);
                        }
                    }
                }
                
                repoFileCleanupDtos.Clear();
            }
        }

        private static bool VarFileCouldNotBeFoundByUUID(DeleteCommandException ex)
        {
            int code = BackEndToolsErrorHandler.Get().GetErrorCode(ex.InnerException);

            return code == 2654 || //old code
                   code == 3208; //new code
        }

        /// <summary>
        /// Creates a "Friendly" file name based on the entity name, a timestamp, and a few other pieces of information
        /// </summary>
        /// <param name="vmName">The entity name</param>
        /// <param name="startedOn">A DateTime representing when the save point started.</param>
        /// <param name="type">A <see cref="SpaceSavingTechnologyTypes"/> enumeration representing the type of save point</param>
        /// <returns>A formatted string representing a general save point file or directory name.</returns>
        public string CreateMetaDataFriendlyFileName(string vmName, DateTime startedOn, SpaceSavingTechnologyTypes type)
        {
            return
                string.Format("{0}_{1}_{2}",
                              RemoveInvalidCharactersFromEntityName(vmName),
                              GetDbPrecisionTimeStamp(startedOn),
                              type.Abbreviation());
        }

        internal static string CreateBackupFriendlyFileName(string vmName, DateTime startedOn, SpaceSavingTechnologyTypes type, string fileName, string fileExtention, int fileIndex)
        {
            return string.Format("{0}_{1}_{2}_{3}_{4}_{5}", RemoveInvalidCharactersFromEntityName(vmName),
                                  GetDbPrecisionTimeStamp(startedOn),
                                  type.Abbreviation(),
                                  fileIndex,
                                  fileName,
                                  fileExtention.Replace(".", string.Empty));
        }

        public static string CreateFriendlyEntityDirectory(string entityName, string entityUuid, DateTime startedOn, Guid templateID)
        {
            return string.Format("{1}_{2}{0}{1}_{3}_{4}",
                                 Path.AltDirectorySeparatorChar,
                                 RemoveInvalidCharactersFromEntityName(entityName),
                                 entityUuid,
                                 GetDbPrecisionTimeStamp(startedOn),
                                 templateID);
        }

        private static string GetDbPrecisionTimeStamp(DateTime dt)
        {
            SqlDateTime sqlDT = new SqlDateTime(dt);

            return sqlDT.Value.ToString("yyyy''MM''dd'_'HH''mm''ss");
        }

        private static string RemoveInvalidCharactersFromEntityName(string entityName)
        {
            return Logger.RemoveInvalidChars(entityName.Replace(":", string.Empty).Replace("'",string.Empty).Replace("%",string.Empty));
        }

        public override string ToString()
        {
            return DTO.ToString();
        }

        private void InitializeMetadataReaderWriter()
        {
            if (_metadataReaderWriter == null)
                _metadataReaderWriter = new MetadataReaderWriter(BuildTargetPath().GetEnvironmentVariables(),
                                                                    BuildTargetPath().BuildCommandParameter(),
                                                                    IsBlackBoxed);
        }

        #endregion

        Type IRepositoryBE.DTOType
        {
            get { return base.DTOType; }
        }

        bool IRepositoryBE.IsEmpty
        {
            get { return base.IsEmpty; }
        }

        object IRepositoryBE.SyncRoot
        {
            get { return base.SyncRoot; }
        }

        #region ITargetPathBuildable Members

        /// <summary>
        /// Create an ITargetPath for each provider implementation. Shell will have a shell specific one, windows will have a windows
        /// specific one, etc.
        /// </summary>
        /// <returns></returns>
        public abstract ITargetPath BuildTargetPath();

        #endregion
    }
}
