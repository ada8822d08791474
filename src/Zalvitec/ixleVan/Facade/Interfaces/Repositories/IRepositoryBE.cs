/*
 * Describes the repository entity that the CIFS, FTP, SFTP, NFS, NVSD, DDBoost and S3 interfaces
 * extend. It holds location, credential, encryption and capability properties. It can read global
 * and per-save-point manifests and configs, create and delete save points and var files, check
 * free space and connectivity, and clean up files. It implements IDisposable, so holders should
 * dispose it when they are done.
 */
namespace Zalvitec.ixleVan.Facade.Interfaces.Repositories
{
    using System;
    using System.Collections.Generic;
    using Zalvitec.Common.Domain;
    using Zalvitec.Shell.Interfaces;
    using Zalvitec.ixleVan.Facade.DTO;
    using Zalvitec.ixleVan.Facade.Enumerations;
    using Zalvitec.ixleVan.Facade.Jobs;

    public interface IRepositoryBE : IBusinessEntity<RepositoryDTO>, ITargetPathBuildable, IDisposable
    {
        #region properties
        void Save();

        String RepositoryName { get; set; }
        String RepositoryDescription { get; set; }
        String TargetDirectory { get; set; }
        DateTime CreateDate { get; set; }
        String HostName { get; set; }
        String UserName { get; set; }
        String UserPassword { get; set; }
        bool IsBlackBoxed { get; set; }
        int HeartBeatRateInSeconds { get; }
        bool RequiresSmallFileSizes { get; }
        String EncryptionKey { get; set; }
        bool CanBeImported { get; }
        String EnsureFullPermissionMessage { get; }
        RepositoryTypes RepositoryType { get; }
        Type DTOType { get; }
        bool IsEmpty { get; }
        object SyncRoot { get; }

        #endregion
        #region methods
        string ReadGlobalManifest();
        /// <summary>
        /// ReadLocalConfig and ReadLocalManifest each have a Guid-only overload and an overload
        /// that also takes a relative path and file name, and all of them return a string.
        /// </summary>
        string ReadLocalConfig(Guid guid);
        string ReadLocalConfig(Guid guid, string relativePath, string fileName);
        string ReadLocalManifest(Guid guid);
        string ReadLocalManifest(Guid guid, string relativePath, string fileName);
        IGlobalManifestFileBE CreateRepositoryGlobalManifest();
        string CreateMetaDataFriendlyFileName(string vmName, DateTime startedOn, SpaceSavingTechnologyTypes type);
        /// <summary>
        /// Takes the task id, VM name, start time, manifest and config strings, space-saving type
        /// and file path. CreateMetaDataFriendlyFileName takes the same name, time and type.
        /// </summary>
        void CreateSavepoint(Guid taskID, string vmName, DateTime startedOn, string manifest, string vmConfig,
                                    SpaceSavingTechnologyTypes type, string filePath);
        void DeleteSavepoint(SavePointDTO spDTO);
        void DeleteVarFile(Guid uuid, string relativeFilePath);
        long CheckForFreeSpaceInKB();
		/// <summary>
		/// The parameterless form and the ICommandAdapter form exist side by side, and the adapter
		/// can come from IPhysicalDataProvider.CreateCommandAdapter.
		/// </summary>
		void TestConnection(); 
		void TestConnection(ICommandAdapter physicalCommandAdapter);
        void DeleteAll();
        void Cleanup();
        void FileCleanup(List<RepositoryFileCleanupDTO> repoFileCleanupDtos);
        string ToString();
        RepositoryDTO GetDTOCopy();
        void MarkToBeDeleted();
        void CheckSavepoint(string relativeFilePath);
        #endregion
    }
}
