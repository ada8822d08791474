using System.Collections.Generic;
using System.Security;
using Zalvitec.ixleVan.Client.Common.ServiceInterfaces;
using Zalvitec.ixleVan.Facade;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.Common;
using System;
using System.Collections;
using Zalvitec.ixleVan.Facade.Enumerations;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using Infragistics.Win.UltraWinGrid;
using Zalvitec.ixleVan.Facade.Repositories;
using Microsoft.Practices.CompositeUI;

namespace Zalvitec.ixleVan.Client.Common.Services
{
    /// <summary>
    /// Client-side proxy for IRepositoryProvider. Each member forwards its arguments unchanged and
    /// returns the remote result, out values or exception as is. Only GetSavePointVMsByRepositoryID
    /// adds logging, and nothing in this class retries.
    /// </summary>
    public class RepositoryService : IRepositoryProvider, IDisposable
    {
        private IRepositoryProvider _remoteRepositoryService;

        public RepositoryService()
        {
            Type provider = typeof(IRepositoryProvider);

            // The address is LocalSettings.ServiceLocation plus the URI derived from the interface
            // type, so client and host must derive the same URI. GetObject does not contact the
            // server, so a wrong address surfaces on the first member call.
            _remoteRepositoryService = (IRepositoryProvider)Activator.GetObject(provider,
                LocalSettings.ServiceLocation + URICreator.GetURI(provider));              
        }
      
        /// <summary>
        /// After this, every member throws NullReferenceException.
        /// </summary>
        public void Dispose()
        {
            //ensure we clear the connection gracefully
            _remoteRepositoryService = null;
        }

        /// <summary>
        /// Gets all.
        /// </summary>
        /// <returns></returns>
        public List<RepositoryDTO> GetAll()
        {
            return _remoteRepositoryService.GetAll();
        }

        /// <summary>
        /// Gets all non read only.
        /// </summary>
        /// <returns></returns>
        public List<RepositoryDTO> GetAllNonReadOnly()
        {
            return _remoteRepositoryService.GetAllNonReadOnly();
        }

        /// <summary>
        /// Gets all non-legacy repositories (everything other than NAS)
        /// </summary>
        /// <returns></returns>
        public List<RepositoryDTO> GetNonLegacyRepositories()
        {
            return _remoteRepositoryService.GetNonLegacyRepositories();
        }

        /// <summary>
        /// Saves the specified repository DTO.
        /// </summary>
        /// <param name="repositoryDTO">The repository DTO.</param>
        public void Save(RepositoryDTO repositoryDTO)
        {
            _remoteRepositoryService.Save(repositoryDTO);
        }

        /// <summary>
        /// Imports the specified repository DTO.
        /// </summary>
        /// <param name="repositoryDTO">The repository DTO.</param>
        /// <param name="importAsReadOnly">if set to <c>true</c> [import as read only].</param>
        public void Import(RepositoryDTO repositoryDTO, bool importAsReadOnly)
        {
            _remoteRepositoryService.Import(repositoryDTO, importAsReadOnly);
        }

        public List<SavePointDTO> GetSavePointsFromManifest(RepositoryDTO dto)
        {
            return _remoteRepositoryService.GetSavePointsFromManifest(dto);
        }

        /// <summary>
        /// Removes the specified repository.
        /// </summary>
        /// <param name="repositoryID">The repository ID.</param>
        public void Remove(Guid repositoryID)
        {
            _remoteRepositoryService.Remove(repositoryID);
        }

        /// <summary>
        /// Gets the by ID.
        /// </summary>
        /// <param name="repositoryID">The repository ID.</param>
        /// <returns></returns>
        public RepositoryDTO GetByID(Guid repositoryID)
        {
            return _remoteRepositoryService.GetByID(repositoryID);
        }

        /// <summary>
        /// Gets the repository by save point id.
        /// </summary>
        /// <param name="savepointId">The savepoint id.</param>
        /// <returns></returns>
        public RepositoryDTO GetRepositoryBySavePointId(Guid savepointId)
        {
            return _remoteRepositoryService.GetRepositoryBySavePointId(savepointId);
        }

        /// <summary>
        /// Gets the associated jobs.
        /// </summary>
        /// <param name="repositoryID">The repository ID.</param>
        /// <returns></returns>
        public List<JobTemplateDTO> GetAssociatedJobs(Guid repositoryID)
        {
            return _remoteRepositoryService.GetAssociatedJobs(repositoryID);
        }

        /// <summary>
        /// Verifies the repository - looks for existing obvious issues.
        /// </summary>
        /// <param name="dto">Repository DTO.</param>
        /// <returns></returns>
        public RepositoryVerificationResult VerifyRepository(RepositoryDTO dto)
        {
            return _remoteRepositoryService.VerifyRepository(dto);
        }

        /// <summary>
        /// Gets the free space in the repository if it exists.
        /// </summary>
        /// <param name="dto">The repository dto.</param>
        /// <returns>Free space on the repository in bytes (if query fails returns -1).</returns>
        public ulong GetFreeSpace(RepositoryDTO dto)
        {
            return _remoteRepositoryService.GetFreeSpace(dto);
        }

        /// <summary>
        /// Gets the dedup ratio for NVSD Repository
        /// </summary>
        /// <param name="dto">The DTO.</param>
        /// <returns>Dedupe ratio for Repository if query fails returns 0.</returns>
        public decimal GetDedupRatioforNVSD(RepositoryDTO dto)
        {
            return _remoteRepositoryService.GetDedupRatioforNVSD(dto);
        }

        /// <summary>
        /// Gets the ddb storage units.
        /// </summary>
        /// <param name="dto">The DTO.</param>
        /// <returns>Storage units on the Dedup Disk</returns>
        public string GetDdbStorageUnits(RepositoryDTO dto)
        {
            return _remoteRepositoryService.GetDdbStorageUnits(dto);
        }

        /// <summary>
        /// Tests the repository connection - just says yay or nay.
        /// </summary>
        /// <param name="dto">Repository DTO.</param>
        /// <returns></returns>
        public void TestConnection(RepositoryDTO dto)
        {
            // Returns nothing, so a failed connection can reach the caller only as an exception
            // from the remote call.
            _remoteRepositoryService.TestConnection(dto);
        }

        /// <summary>
        /// Verifies the encryption on the repository.
        /// </summary>
        /// <param name="dto">Repository DTO.</param>
        /// <returns></returns>
        public RepositoryEncryptionStatus VerifyEncryption(RepositoryDTO dto)
        {
            return _remoteRepositoryService.VerifyEncryption(dto);
        }

        /// <summary>
        /// Gets the repository information.
        /// </summary>
        /// <param name="dto">The repository to be used to build a string.</param>
        /// <param name="repositoryString">This is a string that is quite commonly used - may be the path or ip address repository locaiton - for supporting different repositories.</param>
        /// <param name="unixStyleEnvironmentVariables">This is the part of the string that will contain the unix-style environment variables for those types of repository.</param>
        public void GetRepositoryInformation(RepositoryDTO dto, out string repositoryString, out string unixStyleEnvironmentVariables)
        {
            // The overload is chosen by the type of the third out argument: a string receives the
            // Unix-style variable text, and a Dictionary<string, SecureString> receives the
            // per-variable form.
            _remoteRepositoryService.GetRepositoryInformation(dto, out repositoryString, out unixStyleEnvironmentVariables);
        }

        /// <summary>
        /// Gets the repository information.
        /// </summary>
        /// <param name="dto">The repository to be used to build a string.</param>
        /// <param name="repositoryString">This is a string that is quite commonly used - may be the path or ip address repository locaiton - for supporting different repositories.</param>
        /// <param name="environmentVariables">This is the part of the string that will contain the environment variables for those types of repository.</param>
        public void GetRepositoryInformation(RepositoryDTO dto, out string repositoryString, out Dictionary<string, SecureString> environmentVariables)
        {
            _remoteRepositoryService.GetRepositoryInformation(dto, out repositoryString, out environmentVariables);
        }

        /// <summary>
        /// Resets the repository DTO encryption info to match what is in the database.
        /// </summary>
        /// <param name="dbDTO">The DTO from the database.</param>
        /// <param name="repodto">The DTO to reset to the DB values.</param>
        public void ResetRepositoryDTO(RepositoryDTO dbDTO, RepositoryDTO repodto)
        {
            _remoteRepositoryService.ResetRepositoryDTO(dbDTO, repodto);
        }

        /// <summary>
        /// Saves the config inactive.
        /// </summary>
        /// <param name="dbrepo">The DB repository.</param>
        /// <param name="repodto">The DTO.</param>
        public void SaveConfigInactive(RepositoryDTO dbrepo, RepositoryDTO repodto)
        {
            _remoteRepositoryService.SaveConfigInactive(dbrepo, repodto);
        }

        /// <summary>
        /// Processes the config inactive on the server side.
        /// </summary>
        /// <param name="dbrepo">The DB repository.</param>
        /// <param name="repodto">The DTO</param>
        /// <returns>Remote result.</returns>
        public bool ProcessConfigInactive(RepositoryDTO dbrepo, RepositoryDTO repodto)
        {
            return _remoteRepositoryService.ProcessConfigInactive(dbrepo, repodto);
        }

        public CIFSRepositoryDTO CreateRepository(string path, string username, string password, out string filename)
        {
            // Both the returned DTO and filename come from the same remote call.
            return _remoteRepositoryService.CreateRepository(path, username, password, out filename);
        }

        public EncryptionKeyValidationResult ValidateEncryptionKey(string key1, string key2)
        {
            return _remoteRepositoryService.ValidateEncryptionKey(key1, key2);
        }

        public bool IsLicensePro()
        {
            return _remoteRepositoryService.IsLicensePro();
        }

        public bool S3BucketExist(S3RepositoryDTO dto)
        {
            // The bool is the remote answer as is; a failure to reach S3 or the service comes back
            // as an exception, not as false.
            return _remoteRepositoryService.S3BucketExist(dto);
        }

        public bool S3CreateBucket(S3RepositoryDTO dto)
        {
            return _remoteRepositoryService.S3CreateBucket(dto);
        }

        public bool S3DeleteBucket(S3RepositoryDTO dto)
        {
            return _remoteRepositoryService.S3DeleteBucket(dto);
        }

        public bool RepositoryExists(Guid repositoryID)
        {
            return _remoteRepositoryService.RepositoryExists(repositoryID);
        }

        public string CreateStorageUnit(string suName, string server, string user, string pwd)
        {
            return _remoteRepositoryService.CreateStorageUnit(suName, server, user, pwd);
        }

        public string DeleteStorageUnit(string suName, string server, string user, string pwd)
        {
            return _remoteRepositoryService.DeleteStorageUnit(suName, server, user, pwd);
        }

        public List<VirtualMachineNodeDTO> GetAllVMsByRepositoryID(Guid parentID)
        {
            return _remoteRepositoryService.GetAllVMsByRepositoryID(parentID);
        }

        public List<SavePointDTO> GetAllSavePointsByRepositoryIDVMID(Guid repositoryID, string vmID)
        {
            return _remoteRepositoryService.GetAllSavePointsByRepositoryIDVMID(repositoryID, vmID);
        }

        public bool DoesNodeHaveActiveSavepoint(Guid node)
        {
            return _remoteRepositoryService.DoesNodeHaveActiveSavepoint(node);
        }

        /// <summary>
        /// These three overloads are picked by the argument's compile-time type. A bare null
        /// literal is ambiguous between string and RepositoryDTO and will not compile.
        /// </summary>
        public bool DoesNodeHaveActiveSavepoint(string node)
        {
            return _remoteRepositoryService.DoesNodeHaveActiveSavepoint(node);
        }

        public bool DoesNodeHaveActiveSavepoint(RepositoryDTO node)
        {
            return _remoteRepositoryService.DoesNodeHaveActiveSavepoint(node);
        }

        public List<SavePointVMDTO> GetSavePointVMsByRepositoryID(Guid repositoryID)
        {
            // Only RemotingException is logged here, first its message and then the full
            // exception. It is then rethrown with its stack intact and is not retried. Other
            // exceptions pass through without logging.
            try
            {
                return _remoteRepositoryService.GetSavePointVMsByRepositoryID(repositoryID);
            }
            catch (RemotingException re)
            {
                Zalvitec.Logging.Logger.Get().WriteError("RS GetSP exception: {0}", re.Message);
                Zalvitec.Logging.Logger.Get().WriteError(re);
                throw;
            }
        }

        public List<SavePointDTO> GetAllSavePointsByRepositoryID(Guid repositoryID)
        {
            return _remoteRepositoryService.GetAllSavePointsByRepositoryID(repositoryID);
        }

        public void DeleteSavePoint(List<SavePointDTO> savepoints)
        {
            // The whole list goes to the service in a single remote call.
            _remoteRepositoryService.DeleteSavePoint(savepoints);
        }

        public bool CheckSavePoint(Guid repoId, Guid uuid, string relPath)
        {
            return _remoteRepositoryService.CheckSavePoint(repoId, uuid, relPath);
        }

        public void VerifySavepointIntegrity(Guid repoId, Guid savepointId)
        {
            _remoteRepositoryService.VerifySavepointIntegrity(repoId, savepointId);
        }

        public SavePointDTO GetSavePoint(Guid savepointID)
        {
            return _remoteRepositoryService.GetSavePoint(savepointID);
        }

        public SavePointDTO GetSavePointFromManifestRepository(string manifestFile, RepositoryDTO repo)
        {
            return _remoteRepositoryService.GetSavePointFromManifestRepository(manifestFile, repo);
        }

        /// <summary>
        /// Refreshes the savepoints.
        /// </summary>
        /// <param name="repo">The repo.</param>
        /// <param name="toImport">To import.</param>
        /// <param name="toDelete">To delete.</param>
        public void RefreshSavepoints(RepositoryDTO repo, List<SavePointDTO> toImport, List<SavePointDTO> toDelete)
        {
            // The repository, the savepoints to import and those to delete are sent together in
            // one remote call.
            _remoteRepositoryService.RefreshSavepoints(repo, toImport, toDelete);
        }

        public bool VerifyEncryptionKeyForSavepoint(ManifestFileDTO manifest, string userKeyToVerify)
        {
            return _remoteRepositoryService.VerifyEncryptionKeyForSavepoint(manifest, userKeyToVerify);
        }

        /// <summary>
        /// Refreshes the save point items.
        /// </summary>
        /// <param name="dto">The dto.</param>
        public void RefreshSavePointItems(RepositoryDTO dto)
        {
            _remoteRepositoryService.RefreshSavePointItems(dto);
        }

        public void DeleteAll(RepositoryDTO repository)
        {
            _remoteRepositoryService.DeleteAll(repository);
        }

        public List<SavePointDTO> DetermineDeleteSavePointList(List<SavePointDTO> todelete)
        {
            return _remoteRepositoryService.DetermineDeleteSavePointList(todelete);
        }

        /// <summary>
        /// The arrays go to the service in one call. The bool is the remote result, returned
        /// unchanged.
        /// </summary>
        public bool DeleteCatalogsBySavePointIds(Guid[] savepointIds)
        {
            return _remoteRepositoryService.DeleteCatalogsBySavePointIds(savepointIds);
        }

        public bool DeleteCatalogManagerDataByCatalogIds(Guid[] catalogIds)
        {
            return _remoteRepositoryService.DeleteCatalogManagerDataByCatalogIds(catalogIds);
        }

        public IDictionary<Guid, bool> GetCatalogStatus(Guid[] savepointIds)
        {
            return _remoteRepositoryService.GetCatalogStatus(savepointIds);
        }

        public void RefreshSavePoint(Guid savepointId)
        {
            _remoteRepositoryService.RefreshSavePoint(savepointId);
        }
    }
}
