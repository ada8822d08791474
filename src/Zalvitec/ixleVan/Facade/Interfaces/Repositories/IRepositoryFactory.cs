/*
 * Builds repository entities and collections, either empty, from a list of DTOs, or from stored
 * repositories, optionally filtered by a StateFlag. It also fetches a single repository by Guid.
 * The existence checks are overloaded to consider deleted records or to return the found entity.
 * The update methods pair a typed DTO with the matching typed entity for SFTP, FTP, NFS, CIFS and
 * S3.
 */
namespace Zalvitec.ixleVan.Facade.Interfaces.Repositories
{
    using System;
    using System.Collections.Generic;
    using System.Security;
    using Zalvitec.ixleVan.Facade.DTO;
    using Zalvitec.ixleVan.Facade.Enumerations.Repositories;
    using Zalvitec.ixleVan.Facade.Repositories;

    public interface IRepositoryFactory
    {
        IRepositoryBECollection CreateNewRepositoryCollection();

        IRepositoryBECollection CreateRepositoryCollection(List<RepositoryDTO> dtos);

        IRepositoryBE CreateRepository(RepositoryDTO dto);

        IRepositoryBECollection GetRepositories(StateFlag state);

        IRepositoryBECollection GetRepositories();

        bool RepositoryExists(Guid repositoryID);
        bool RepositoryExists(Guid repositoryID, bool isDeleted);
        /// <summary>
        /// The out overload lets a caller check for a repository and fetch it in one call.
        /// </summary>
        bool RepositoryExists(Guid repositoryID, out IRepositoryBE be);

        IRepositoryBE GetRepository(Guid repositoryID);

        IRepositoryBE GetRepository(Guid repositoryID, bool activeOnly);

        void UpdateSFTPRepository(SFTPRepositoryDTO dto, ISFTPRepositoryBE entity);

        void UpdateFTPRepository(FTPRepositoryDTO dto, IFTPRepositoryBE entity);

        void UpdateNFSRepository(NFSRepositoryDTO dto, INFSRepositoryBE entity);

        void UpdateCIFSRepository(CIFSRepositoryDTO dto, ICIFSRepositoryBE entity);

        void UpdateS3Repository(S3RepositoryDTO dto, IS3RepositoryBE entity);

        /// <summary>
        /// Takes the base DTO and entity types rather than a specific kind and reports its outcome
        /// as a bool.
        /// </summary>
        bool UpdateRepositoryEntity(RepositoryDTO dto, IRepositoryBE entity);
    }
}
