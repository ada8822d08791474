using System;
using System.Collections.Generic;
using System.Security;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Service.Managers.Interfaces;

namespace Zalvitec.ixleVan.Service.Managers
{
	internal class RepositoryManager :
		Manager<IRepositoryService, IRepositoryProvider>, IRepositoryManager
	{
		public RepositoryManager(IRepositoryService service)
			: base(service)
		{
		}

		public List<RepositoryDTO> GetAll()
		{
			return Service.GetAll();
		}

		public List<RepositoryDTO> GetAllNonReadOnly()
		{
			return Service.GetAllNonReadOnly();
		}

		public List<RepositoryDTO> GetNonLegacyRepositories()
		{
			return Service.GetNonLegacyRepositories();
		}

		public RepositoryDTO GetByID(Guid repositoryID)
		{
			return Service.GetByID(repositoryID);
		}

		public RepositoryDTO GetRepositoryBySavePointId(Guid savepointId)
		{
			return Service.GetRepositoryBySavePointId(savepointId);
		}

		public void Save(RepositoryDTO dto)
		{
			Service.Save(dto);
		}

		public void Import(RepositoryDTO dto, bool importAsReadOnly)
		{
			Service.Import(dto, importAsReadOnly);
		}

		public List<SavePointDTO> GetSavePointsFromManifest(RepositoryDTO dto)
		{
			return Service.GetSavePointsFromManifest(dto);
		}

		public void Remove(Guid repositoryID)
		{
			Service.Remove(repositoryID);
		}

		public List<JobTemplateDTO> GetAssociatedJobs(Guid repositoryID)
		{
			return Service.GetAssociatedJobs(repositoryID);
		}

		public void DeleteAll(RepositoryDTO dto)
		{
			Service.DeleteAll(dto);
		}

		public RepositoryVerificationResult VerifyRepository(RepositoryDTO dto)
		{
			return Service.VerifyRepository(dto);
		}

		public ulong GetFreeSpace(RepositoryDTO dto)
		{
			return Service.GetFreeSpace(dto);
		}

		public decimal GetDedupRatioforNVSD(RepositoryDTO dto)
		{
			return Service.GetDedupRatioforNVSD(dto);
		}

		public string GetDdbStorageUnits(RepositoryDTO dto)
		{
			return Service.GetDdbStorageUnits(dto);
		}

		public void TestConnection(RepositoryDTO dto)
		{
			Service.TestConnection(dto);
		}

		public RepositoryEncryptionStatus VerifyEncryption(RepositoryDTO dto)
		{
			return Service.VerifyEncryption(dto);
		}

		public void GetRepositoryInformation(RepositoryDTO dto, out string repositoryString, out string unixStyleEnvironmentVariables)
		{
			Service.GetRepositoryInformation(dto, out repositoryString, out unixStyleEnvironmentVariables);
		}

		public void GetRepositoryInformation(RepositoryDTO dto, out string repositoryString, out Dictionary<string, SecureString> environmentVariables)
		{
			Service.GetRepositoryInformation(dto, out repositoryString, out environmentVariables);
		}

		public void ResetRepositoryDTO(RepositoryDTO dbDTO, RepositoryDTO repodto)
		{
			Service.ResetRepositoryDTO(dbDTO, repodto);
		}

		public void SaveConfigInactive(RepositoryDTO dbrepo, RepositoryDTO repodto)
		{
			Service.SaveConfigInactive(dbrepo, repodto);
		}

		public bool ProcessConfigInactive(RepositoryDTO dbrepo, RepositoryDTO repodto)
		{
			return Service.ProcessConfigInactive(dbrepo, repodto);
		}

		public CIFSRepositoryDTO CreateRepository(string path, string username, string password, out string filename)
		{
			return Service.CreateRepository(path, username, password, out filename);
		}

		public bool RepositoryExists(Guid repositoryID)
		{
			return Service.RepositoryExists(repositoryID);
		}

		public EncryptionKeyValidationResult ValidateEncryptionKey(string key1, string key2)
		{
			return Service.ValidateEncryptionKey(key1, key2);
		}

		public bool IsLicensePro()
		{
			return Service.IsLicensePro();
		}

		public bool S3BucketExist(S3RepositoryDTO dto)
		{
			return Service.S3BucketExist(dto);
		}

		public bool S3CreateBucket(S3RepositoryDTO dto)
		{
			return Service.S3CreateBucket(dto);
		}

		public bool S3DeleteBucket(S3RepositoryDTO dto)
		{
			return Service.S3DeleteBucket(dto);
		}

		public List<VirtualMachineNodeDTO> GetAllVMsByRepositoryID(Guid repositoryID)
		{
			return Service.GetAllVMsByRepositoryID(repositoryID);
		}

		public List<SavePointVMDTO> GetSavePointVMsByRepositoryID(Guid repositoryID)
		{
			return Service.GetSavePointVMsByRepositoryID(repositoryID);
		}

		public List<SavePointDTO> GetAllSavePointsByRepositoryIDVMID(Guid repositoryID, string vmID)
		{
			return Service.GetAllSavePointsByRepositoryIDVMID(repositoryID, vmID);
		}

		public void DeleteSavePoint(List<SavePointDTO> savepoints)
		{
			Service.DeleteSavePoint(savepoints);
		}

		public List<SavePointDTO> DetermineDeleteSavePointList(List<SavePointDTO> todelete)
		{
			return Service.DetermineDeleteSavePointList(todelete);
		}

		public bool CheckSavePoint(Guid repoId, Guid uuid, string relPath)
		{
			return Service.CheckSavePoint(repoId, uuid, relPath);
		}

		public void VerifySavepointIntegrity(Guid repoId, Guid savepointId)
		{
			Service.VerifySavepointIntegrity(repoId, savepointId);
		}

		public List<SavePointDTO> GetAllSavePointsByRepositoryID(Guid repositoryID)
		{
			return Service.GetAllSavePointsByRepositoryID(repositoryID);
		}

		public bool DoesNodeHaveActiveSavepoint(Guid nodeID)
		{
			return Service.DoesNodeHaveActiveSavepoint(nodeID);
		}

		public bool DoesNodeHaveActiveSavepoint(string nodeID)
		{
			return Service.DoesNodeHaveActiveSavepoint(nodeID);
		}

		public bool DoesNodeHaveActiveSavepoint(RepositoryDTO nodeID)
		{
			return Service.DoesNodeHaveActiveSavepoint(nodeID);
		}

		public SavePointDTO GetSavePoint(Guid savepointID)
		{
			return Service.GetSavePoint(savepointID);
		}

		public SavePointDTO GetSavePointFromManifestRepository(string manifestFile, RepositoryDTO repo)
		{
			return Service.GetSavePointFromManifestRepository(manifestFile, repo);
		}

		public void RefreshSavepoints(RepositoryDTO repo, List<SavePointDTO> toImport, List<SavePointDTO> toDelete)
		{
			Service.RefreshSavepoints(repo, toImport, toDelete);
		}

		public bool VerifyEncryptionKeyForSavepoint(ManifestFileDTO manifest, string userKeyToVerify)
		{
			return Service.VerifyEncryptionKeyForSavepoint(manifest, userKeyToVerify);
		}

		public void RefreshSavePointItems(RepositoryDTO dto)
		{
			Service.RefreshSavePointItems(dto);
		}

		public bool DeleteCatalogsBySavePointIds(Guid[] savePoints)
		{
			return Service.DeleteCatalogsBySavePointIds(savePoints);
		}

		public bool DeleteCatalogManagerDataByCatalogIds(Guid[] catalogIds)
		{
			return Service.DeleteCatalogManagerDataByCatalogIds(catalogIds);
		}

		public IDictionary<Guid, bool> GetCatalogStatus(Guid[] savepointIds)
		{
			return Service.GetCatalogStatus(savepointIds);
		}

		public void RefreshSavePoint(Guid savepointId)
		{
			Service.RefreshSavePoint(savepointId);
		}

		public string CreateStorageUnit(string suName, string server, string user, string pwd)
		{
			return Service.CreateStorageUnit(suName, server, user, pwd);
		}

		public string DeleteStorageUnit(string suName, string server, string user, string pwd)
		{
			return Service.DeleteStorageUnit(suName, server, user, pwd);
		}
	}
}
