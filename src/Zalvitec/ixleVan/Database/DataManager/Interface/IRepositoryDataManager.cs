using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Database.DataFacade;
using RepositoryDTO = Zalvitec.ixleVan.Facade.DTO.RepositoryDTO;

namespace Zalvitec.ixleVan.Database.DataManager.Interface
{
    public interface IRepositoryDataManager
    {
        /// <summary>
        /// Saves the respository DTO.
        /// </summary>
        /// <param name="bizDto">The biz Repository DTO.</param>
        void Save(RepositoryDTO bizDto);

		/// <summary>
		/// Saves the respository SFTP DTO.
		/// </summary>
		/// <param name="bizDto">The biz Repository DTO.</param>
		void Save(SFTPRepositoryDTO bizDto);

        /// <summary>
        /// Saves the respository CIFS DTO.
        /// </summary>
        /// <param name="bizDto">The biz Repository DTO.</param>
        void Save(CIFSRepositoryDTO bizDto);

        /// <summary>
        /// Saves the respository FTP DTO.
        /// </summary>
        /// <param name="bizDto">The biz Repository DTO.</param>
        void Save(FTPRepositoryDTO bizDto);

        /// <summary>
        /// Saves the respository NFS DTO.
        /// </summary>
        /// <param name="bizDto">The biz Repository DTO.</param>
        void Save(NFSRepositoryDTO bizDto);

        /// <summary>
        /// Saves the respository S3 DTO.
        /// </summary>
        /// <param name="bizDto">The biz Repository DTO.</param>
        void Save(S3RepositoryDTO bizDto);

		/// <summary>
		/// Gets a value indicating if the repository is found.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <returns>
		/// True if the repository is found, otherwise false.
		/// </returns>
		bool Exists(Guid key);

		bool Exists(Guid key, bool isDeleted);

        /// <summary>
        /// Gets the respository DTO.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>A repository DTO matching the Guid</returns>
        RepositoryDTO GetRepository(Guid key);

		/// <summary>
		/// Gets the respository SFTP DTO.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <returns>A repository DTO matching the Guid</returns>
		SFTPRepositoryDTO GetSFTPRepository(Guid key);

        /// <summary>
        /// Gets the respository CIFSDTO.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>A repository DTO matching the Guid</returns>
        CIFSRepositoryDTO GetCIFSRepository(Guid key);

        /// <summary>
        /// Gets the respository FTP DTO.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>A repository DTO matching the Guid</returns>
        FTPRepositoryDTO GetFTPRepository(Guid key);

        /// <summary>
        /// Gets the respository NFS DTO.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>A repository DTO matching the Guid</returns>
        NFSRepositoryDTO GetNFSRepository(Guid key);

        /// <summary>
        /// Gets the respository S3 DTO.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>A repository DTO matching the Guid</returns>
        S3RepositoryDTO GetS3Repository(Guid key);

        /// <summary>
        /// Gets the respositories DTO.
        /// </summary>
        /// <returns>A list of all repositoryDTOs in the database</returns>
        List<RepositoryDTO> GetRepositories();
        List<RepositoryDTO> GetNonLegacyRepositories();
    }
}
