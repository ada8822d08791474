/*
 * Implements IRepositoryProvider on the client side. The constructor obtains a .NET Remoting proxy
 * to the repository service once, and most members pass their arguments to it unchanged. Results,
 * out parameters and exceptions come back from the remote side as they are. DeleteSavePoint is the
 * one member that makes two remote calls. GetSavePointVMsByRepositoryID and
 * DetermineDeleteSavePointList throw NotImplementedException instead of calling the service.
 */
using System;
using System.Collections.Generic;
using System.Security;
using Gurock.SmartInspect;
using Zalvitec.Common;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Repositories;

namespace ixleVan.API.Services.RepositoryService
{
    public class RemotedRepositoryServiceProxy : IRepositoryProvider
    {
        /// <summary>
        /// Set once in the constructor and never replaced, so every call made through one proxy
        /// instance goes to the same remote endpoint.
        /// </summary>
        private readonly IRepositoryProvider remoteService;
        public RemotedRepositoryServiceProxy()
        {
            // The finally block runs LeaveMethod even when GetObject or the cast throws, which
            // keeps the SmartInspect enter and leave calls paired. The exception still propagates,
            // so the constructor fails and no proxy object is returned.
            try
            {
                SiAuto.Main.EnterMethod("RemotedRepositoryServiceProxy");
                SiAuto.Main.LogDebug("Getting Remote Repository Service Instance.");
                Type T = typeof(IRepositoryProvider);
                // The URL is the configured service location with the interface's URI appended
                // directly, with no separator added here. Activator.GetObject only builds a
                // transparent proxy without contacting the server, so an unreachable service shows
                // up on the first forwarded call, not here.
                remoteService = (IRepositoryProvider)Activator.GetObject(T, LocalSettings.ServiceLocation + URICreator.GetURI(T));
                SiAuto.Main.LogDebug("OK.");
            }
            finally
            {
                SiAuto.Main.LeaveMethod("RemotedRepositoryServiceProxy");
            }
        }

        #region IRepositoryProvider Members

        public List<RepositoryDTO> GetAll()
        {
            return remoteService.GetAll();
        }

        public List<RepositoryDTO> GetAllNonReadOnly()
        {
            return remoteService.GetAllNonReadOnly();
        }

        public List<RepositoryDTO> GetNonLegacyRepositories()
        {
            return remoteService.GetNonLegacyRepositories();
        }

        public void Save(Zalvitec.ixleVan.Facade.DTO.RepositoryDTO dto)
        {
            remoteService.Save(dto);
        }

        public void Import(Zalvitec.ixleVan.Facade.DTO.RepositoryDTO dto, bool importAsReadOnly)
        {
            remoteService.Import(dto, importAsReadOnly);
        }

        public List<SavePointDTO> GetSavePointsFromManifest(RepositoryDTO dto)
        {
            return remoteService.GetSavePointsFromManifest(dto);
        }

        public void Remove(Guid repositoryID)
        {
            remoteService.Remove(repositoryID);
        }

        public List<JobTemplateDTO> GetAssociatedJobs(Guid repositoryID)
        {
            return remoteService.GetAssociatedJobs(repositoryID);
        }

        public void DeleteAll(RepositoryDTO dto)
        {
            remoteService.DeleteAll(dto);
        }

        public List<SavePointDTO> GetAllSavePointsByRepositoryIDVMID(Guid repositoryID, string vmID)
        {
            return remoteService.GetAllSavePointsByRepositoryIDVMID(repositoryID, vmID);
        }

        public void RefreshSavePoint(Guid savepointId)
        {
            remoteService.RefreshSavePoint(savepointId);
        }

        /// <summary>
        /// Two round trips: the remote service first decides which savepoints should actually be
        /// deleted, and that list, not the caller's, is then sent for deletion. This class's own
        /// DetermineDeleteSavePointList throws, so the decision is only ever made remotely.
        /// </summary>
        public void DeleteSavePoint(List<SavePointDTO> savepoints)
        {
            List<SavePointDTO> list = remoteService.DetermineDeleteSavePointList(savepoints);
            remoteService.DeleteSavePoint(list);
        }

        /// <summary>
        /// Still passes the call to the remote service despite being marked obsolete. The compiler
        /// only warns callers to move to VerifySavepointIntegrity.
        /// </summary>
        [Obsolete("This method has been deprecated in favor of VerifySavepointIntegrity(Guid repoId, Guid savepointId)")]
		public bool CheckSavePoint(Guid repoId, Guid uuid, string relPath)
        {
            return remoteService.CheckSavePoint(repoId, uuid, relPath);
        }

    	/// <summary>
    	/// Returns nothing, so the only outcome a caller sees from here is whether the remote call
    	/// throws.
    	/// </summary>
    	public void VerifySavepointIntegrity(Guid repoId, Guid savepointId)
    	{
			remoteService.VerifySavepointIntegrity(repoId, savepointId);
    	}

        public List<SavePointDTO> GetAllSavePointsByRepositoryID(Guid repositoryID)
        {
            return remoteService.GetAllSavePointsByRepositoryID(repositoryID);
        }

        /// <summary>
        /// Each of the three overloads calls the remote overload with the same parameter type, so
        /// overload choice depends on the caller's static argument type.
        /// </summary>
        public bool DoesNodeHaveActiveSavepoint(Guid node)
        {
            return remoteService.DoesNodeHaveActiveSavepoint(node);
        }

        public bool DoesNodeHaveActiveSavepoint(string node)
        {
            return remoteService.DoesNodeHaveActiveSavepoint(node);
        }

        public bool DoesNodeHaveActiveSavepoint(RepositoryDTO node)
        {
            return remoteService.DoesNodeHaveActiveSavepoint(node);
        }

        public SavePointDTO GetSavePoint(Guid savepointID)
        {
            return remoteService.GetSavePoint(savepointID);
        }

        public void RefreshSavePointItems(RepositoryDTO dto)
        {
            remoteService.RefreshSavePointItems(dto);
        }

        public SavePointDTO GetSavePointFromManifestRepository(string manifestFile, RepositoryDTO repo)
        {
            return remoteService.GetSavePointFromManifestRepository(manifestFile, repo);
        }

        public void RefreshSavepoints(RepositoryDTO repo, List<SavePointDTO> toImport, List<SavePointDTO> toDelete)
        {
            remoteService.RefreshSavepoints(repo, toImport, toDelete);
        }

        public bool VerifyEncryptionKeyForSavepoint(Zalvitec.ixleVan.Facade.Repositories.ManifestFileDTO manifest, string userKeyToVerify)
        {
            return remoteService.VerifyEncryptionKeyForSavepoint(manifest, userKeyToVerify);
        }

        public Zalvitec.ixleVan.Facade.DTO.RepositoryDTO GetByID(Guid repositoryID)
        {
            return remoteService.GetByID(repositoryID);
        }

        public Zalvitec.ixleVan.Facade.DTO.RepositoryDTO GetRepositoryBySavePointId(Guid savepointId)
        {
            return remoteService.GetRepositoryBySavePointId(savepointId);
        }

        public RepositoryVerificationResult VerifyRepository(RepositoryDTO dto)
        {
            return remoteService.VerifyRepository(dto);
        }

        public UInt64 GetFreeSpace(RepositoryDTO dto)
        {
            return remoteService.GetFreeSpace(dto);
        }

        public Decimal GetDedupRatioforNVSD(RepositoryDTO dto)
        {
            return remoteService.GetDedupRatioforNVSD(dto);
        }

        public string GetDdbStorageUnits(RepositoryDTO dto)
        {
            return remoteService.GetDdbStorageUnits(dto);
        }

        public void TestConnection(RepositoryDTO dto)
        {
            remoteService.TestConnection(dto);
        }

        public RepositoryEncryptionStatus VerifyEncryption(RepositoryDTO dto)
        {
            return remoteService.VerifyEncryption(dto);
        }

        /// <summary>
        /// Both out values are filled by the remote call. This overload returns the environment
        /// variables as one Unix-style string.
        /// </summary>
        public void GetRepositoryInformation(RepositoryDTO dto, out string repositoryString, out string unixStyleEnvironmentVariables)
        {
            remoteService.GetRepositoryInformation(dto, out repositoryString, out unixStyleEnvironmentVariables);
        }

        /// <summary>
        /// Same lookup as the overload above, but the environment variables come back as a
        /// dictionary of name to SecureString.
        /// </summary>
        public void GetRepositoryInformation(RepositoryDTO dto, out string repositoryString, out Dictionary<string, SecureString> environmentVariables)
        {           
            remoteService.GetRepositoryInformation(dto, out repositoryString, out environmentVariables);
        }

        public void ResetRepositoryDTO(RepositoryDTO dbDTO, RepositoryDTO repodto)
        {
            remoteService.ResetRepositoryDTO(dbDTO, repodto);
        }

        public void SaveConfigInactive(RepositoryDTO dbrepo, RepositoryDTO repodto)
		{
			remoteService.SaveConfigInactive(dbrepo, repodto);
		}


        public bool ProcessConfigInactive(RepositoryDTO dbrepo, RepositoryDTO repodto)
        {
            return remoteService.ProcessConfigInactive(dbrepo, repodto);
        }

        /// <summary>
        /// The remote side creates the repository from the path and credentials and reports the
        /// name of the file it used through filename.
        /// </summary>
        public CIFSRepositoryDTO CreateRepository(string path, string username , string password, out string filename)
        {
            return remoteService.CreateRepository(path,username,password, out filename);
        }

        public EncryptionKeyValidationResult ValidateEncryptionKey(string key1, string key2)
        {
            return remoteService.ValidateEncryptionKey(key1, key2);
        }

        public bool IsLicensePro()
        {
            return remoteService.IsLicensePro();
        }

        public bool S3BucketExist(S3RepositoryDTO dto)
        {
            return remoteService.S3BucketExist(dto);
        }

        public bool S3CreateBucket(S3RepositoryDTO dto)
        {
            return remoteService.S3CreateBucket(dto);
        }

        public bool S3DeleteBucket(S3RepositoryDTO dto)
        {
            return remoteService.S3DeleteBucket(dto);
        }

        public bool RepositoryExists(Guid repositoryID)
        {
            return remoteService.RepositoryExists(repositoryID);
        }

        public bool DeleteCatalogsBySavePointIds(Guid[] savepointIds)
        {
            return remoteService.DeleteCatalogsBySavePointIds(savepointIds);
        }

        public bool DeleteCatalogManagerDataByCatalogIds(Guid[] catalogIds)
        {
            return remoteService.DeleteCatalogManagerDataByCatalogIds(catalogIds);
        }

        public IDictionary<Guid, bool> GetCatalogStatus(Guid[] savepointIds)
        {
            return remoteService.GetCatalogStatus(savepointIds);
        }

        public List<VirtualMachineNodeDTO> GetAllVMsByRepositoryID(Guid repositoryID)
        {
            return remoteService.GetAllVMsByRepositoryID(repositoryID);
        }

        /// <summary>
        /// The storage unit name, server and credentials go to the remote service unchanged, and
        /// its string result is returned as is.
        /// </summary>
        public string CreateStorageUnit(string suName, string server, string user, string pwd)
        {
            return remoteService.CreateStorageUnit(suName, server, user, pwd);
        }

        public string DeleteStorageUnit(string suName, string server, string user, string pwd)
        {
            return remoteService.DeleteStorageUnit(suName, server, user, pwd);
        }

        /// <summary>
        /// Always throws, so callers using this proxy cannot list savepoint VMs by repository and
        /// must get that data through another route.
        /// </summary>
        public List<SavePointVMDTO> GetSavePointVMsByRepositoryID(Guid repositoryID)
        {
            throw new NotImplementedException("GetSavePointVMsByRepositoryID is not implemented in the VAPI.");
        }

        /// <summary>
        /// Always throws. DeleteSavePoint calls the remote version of this method directly, so it
        /// never reaches this one.
        /// </summary>
        public List<SavePointDTO> DetermineDeleteSavePointList(List<SavePointDTO> todelete)
        {
            throw new NotImplementedException("DetermineDeleteSavePointList is a internally used method and is not implemented in VAPI.");
        }

        #endregion


    }
}
