/*
 * Declares the repository service: listing, saving, importing, verifying and removing
 * repositories, and probing their space, connection, encryption and dedup figures. It also manages
 * the save points and catalogs stored in repositories. Most calls take a RepositoryDTO or a
 * repository Guid, while bucket calls take an S3RepositoryDTO. Save points are reached by
 * repository id, by repository plus a VM id string, or by save point id. Catalogs are handled in
 * bulk through Guid arrays.
 */
namespace Zalvitec.ixleVan.Facade.Interfaces.Providers
{
    using System;
    using System.Collections.Generic;
    using Zalvitec.ixleVan.Facade.DTO;
    using Zalvitec.ixleVan.Facade.Enumerations;
    using Zalvitec.ixleVan.Facade.Jobs;
    using Zalvitec.ixleVan.Facade.Repositories;
    using System.Security;

    public interface IRepositoryProvider
    {
        List<RepositoryDTO> GetAll();
        List<RepositoryDTO> GetAllNonReadOnly();
        List<RepositoryDTO> GetNonLegacyRepositories();
        RepositoryDTO GetByID(Guid repositoryID);
        RepositoryDTO GetRepositoryBySavePointId(Guid savepointId);
        void Save(RepositoryDTO dto);
        /// <summary>
        /// The bool selects whether the repository is imported as read-only.
        /// </summary>
        void Import(RepositoryDTO dto, bool importAsReadOnly);
        List<SavePointDTO> GetSavePointsFromManifest(RepositoryDTO dto);
        void Remove(Guid repositoryID);
        List<JobTemplateDTO> GetAssociatedJobs(Guid repositoryID);
        void DeleteAll(RepositoryDTO dto);
        RepositoryVerificationResult VerifyRepository(RepositoryDTO dto);
        /// <summary>
        /// Free space is an unsigned 64-bit value here, whereas IRepositoryBE.CheckForFreeSpaceInKB
        /// reports a signed long.
        /// </summary>
        ulong GetFreeSpace(RepositoryDTO dto);
        decimal GetDedupRatioforNVSD(RepositoryDTO dto);
        string GetDdbStorageUnits(RepositoryDTO dto);
        void TestConnection(RepositoryDTO dto);
        RepositoryEncryptionStatus VerifyEncryption(RepositoryDTO dto);
        /// <summary>
        /// The two overloads differ only in the second out parameter. This one gives the
        /// environment variables as a single Unix-style string, and the next gives them as a
        /// dictionary of names to SecureString values.
        /// </summary>
        void GetRepositoryInformation(RepositoryDTO dto, out string repositoryString, out string unixStyleEnvironmentVariables);
        void GetRepositoryInformation(RepositoryDTO dto, out string repositoryString, out Dictionary<string, SecureString> environmentVariables);
        void ResetRepositoryDTO(RepositoryDTO dbDTO, RepositoryDTO repodto);
        /// <summary>
        /// SaveConfigInactive and ProcessConfigInactive both take the stored repository first and
        /// the incoming DTO second, and only ProcessConfigInactive returns a bool.
        /// </summary>
        void SaveConfigInactive(RepositoryDTO dbrepo, RepositoryDTO repodto);
        bool ProcessConfigInactive(RepositoryDTO dbrepo, RepositoryDTO repodto);
        /// <summary>
        /// Builds a CIFS repository from a path and credentials and passes the resulting file name
        /// back through the out parameter.
        /// </summary>
        CIFSRepositoryDTO CreateRepository(string path, string username, string password, out string filename);
        bool RepositoryExists(Guid repositoryID);
        EncryptionKeyValidationResult ValidateEncryptionKey(string key1, string key2);
        bool IsLicensePro();
        bool S3BucketExist(S3RepositoryDTO dto);
        bool S3CreateBucket(S3RepositoryDTO dto);
        bool S3DeleteBucket(S3RepositoryDTO dto);
        List<VirtualMachineNodeDTO> GetAllVMsByRepositoryID(Guid repositoryID);

        List<SavePointVMDTO> GetSavePointVMsByRepositoryID(Guid repositoryID);
        List<SavePointDTO> GetAllSavePointsByRepositoryIDVMID(Guid repositoryID, string vmID);
        void DeleteSavePoint(List<SavePointDTO> savepoints);
        List<SavePointDTO> DetermineDeleteSavePointList(List<SavePointDTO> todelete);
        /// <summary>
        /// Marked obsolete in favour of VerifySavepointIntegrity. That method takes repository and
        /// save point ids instead of a uuid and relative path, and returns nothing, so its outcome
        /// is not a return value.
        /// </summary>
        [Obsolete("This method has been deprecated in favor of VerifySavepointIntegrity(Guid repoId, Guid savepointId)")]
        bool CheckSavePoint(Guid repoId, Guid uuid, string relPath);
        void VerifySavepointIntegrity(Guid repoId, Guid savepointId);
        List<SavePointDTO> GetAllSavePointsByRepositoryID(Guid repositoryID);
        /// <summary>
        /// Three overloads ask the same question by Guid, by string, or by RepositoryDTO, and the
        /// parameter is called nodeID in all three.
        /// </summary>
        bool DoesNodeHaveActiveSavepoint(Guid nodeID);
        bool DoesNodeHaveActiveSavepoint(string nodeID);
        bool DoesNodeHaveActiveSavepoint(RepositoryDTO nodeID);        

        SavePointDTO GetSavePoint(Guid savepointID);
        SavePointDTO GetSavePointFromManifestRepository(string manifestFile, RepositoryDTO repo);
        /// <summary>
        /// Takes the save points to import and the ones to delete for one repository in a single
        /// call.
        /// </summary>
        void RefreshSavepoints(RepositoryDTO repo, List<SavePointDTO> toImport, List<SavePointDTO> toDelete);

        bool VerifyEncryptionKeyForSavepoint(ManifestFileDTO manifest, string userKeyToVerify);
        void RefreshSavePointItems(RepositoryDTO dto);

        /// <summary>
        /// Catalog removal works on Guid arrays and reports a bool, and GetCatalogStatus returns a
        /// map from save point id to bool.
        /// </summary>
        bool DeleteCatalogsBySavePointIds(Guid[] savePoints);
        bool DeleteCatalogManagerDataByCatalogIds(Guid[] catalogIds);
        IDictionary<Guid, bool> GetCatalogStatus(Guid[] savepointIds);
        void RefreshSavePoint(Guid savepointId);
        /// <summary>
        /// Creating and deleting a storage unit both take the unit name, server, user and password
        /// as plain strings and return a string.
        /// </summary>
        string CreateStorageUnit(string suName, string server, string user, string pwd);
        string DeleteStorageUnit(string suName, string server, string user, string pwd);
    }
}
