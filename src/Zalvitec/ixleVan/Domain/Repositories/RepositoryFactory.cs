/*
 * Turns repository DTOs into typed repository entities and answers lookups over the stored
 * repositories. Every entity is built in BuildRepository, which picks the concrete class from the
 * DTO's Type tag and wires in collaborators taken from the Factory base. CreateRepository,
 * CreateRepositoryCollection and the retrieval methods all funnel through it, with retrieval
 * reading DTOs through RepositoryData. The Map methods copy editable fields from a DTO onto an
 * existing entity, always mapping name and description before the type-specific fields.
 */
using System;
using System.Collections.Generic;
using Zalvitec.Common.Domain;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Enumerations.Repositories;
using Zalvitec.ixleVan.Exceptions.Domain;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Autofac;

namespace Zalvitec.ixleVan.Domain.Repositories
{
    class RepositoryFactory : Factory, IRepositoryFactory
    {
        #region Constructors

        /// <summary>
        /// The component context goes to the Factory base, which supplies the collaborators
        /// BuildRepository hands to each entity.
        /// </summary>
        public RepositoryFactory(IComponentContext ctx)
            : base(ctx)
        { }

        #endregion

        #region CreateNew

        public IRepositoryBECollection CreateNewRepositoryCollection()
        {
            return new RepositoryBECollection();
        }
        #endregion

        #region "Create"

        /// <summary>
        /// A null DTO yields null rather than an exception; any other DTO goes through
        /// BuildRepository, which throws for unknown types.
        /// </summary>
        public IRepositoryBE CreateRepository(RepositoryDTO dto)
        {
            if (dto != null)
            {
                return BuildRepository(dto);
            }
            else
                return  null;
        }

        /// <summary>
        /// DTOs that come back as null entities are skipped, so the collection can be shorter than
        /// the input. The dtos list itself must not be null.
        /// </summary>
        public IRepositoryBECollection CreateRepositoryCollection(List<RepositoryDTO> dtos)
        {
            RepositoryBECollection collection = new RepositoryBECollection();

            foreach (RepositoryDTO dto in dtos)
            {
                IRepositoryBE be = CreateRepository(dto);
                if (be != null)
                    collection.Add(be);
            }

            return collection;
        }

        #endregion

        #region Repository Retrieval


        /// <summary>
        /// ALL returns the collection as read. ACTIVE and INACTIVE filter on IsActive and rebuild
        /// new entities from DTO copies, so the returned items are not the objects that were read.
        /// For example, with three stored repositories of which one is inactive, ACTIVE yields a
        /// new collection of two. Any other flag value returns null.
        /// </summary>
        public IRepositoryBECollection GetRepositories(StateFlag state)
        {
            IRepositoryBECollection collection = GetRepositories();

            // Falls back to an empty collection rather than returning null.
            if (collection == null)
                return CreateNewRepositoryCollection();

            switch (state)
            {
                case StateFlag.ALL:
                    return collection;
                case StateFlag.INACTIVE:
                    // This list variable is reused by the ACTIVE case, since switch sections share
                    // one scope.
                    List<RepositoryDTO> list = new List<RepositoryDTO>();
                    foreach (IRepositoryBE repo in collection)
                    {
                        if (!repo.IsActive)
                            list.Add(repo.GetDTOCopy());
                    }
                    return CreateRepositoryCollection(list);
                case StateFlag.ACTIVE:
                    list = new List<RepositoryDTO>();
                    foreach (IRepositoryBE repo in collection)
                    {
                        if (repo.IsActive)
                            list.Add(repo.GetDTOCopy());
                    }
                    return CreateRepositoryCollection(list);
            }

            return null;
        }


        public IRepositoryBECollection GetRepositories()
        {
            List<RepositoryDTO> dtos = RepositoryData.GetRepositories();
            return CreateRepositoryCollection(dtos);
        }


        public bool RepositoryExists(Guid repositoryID)
        {
            // Defaults isDeleted to false for the data manager's existence check.
            return RepositoryExists(repositoryID, false);
        }


        public bool RepositoryExists(Guid repositoryID, bool isDeleted)
        {
            return RepositoryData.Exists(repositoryID, isDeleted);
        }


        /// <summary>
        /// Checks existence regardless of active state by loading with activeOnly false. A missing
        /// repository surfaces as RepositoryNotExistsException, which becomes false with be set to
        /// null.
        /// </summary>
        public bool RepositoryExists(Guid repositoryID, out IRepositoryBE be)
        {
            try
            {
                be = GetRepository(repositoryID, false);
                return (be != null);
            }
            catch (RepositoryNotExistsException)
            {
                be = null;
                return false;
            }

        }

        /// <summary>
        /// Defaults to active repositories only, so an inactive one throws
        /// RepositoryNotExistsException here.
        /// </summary>
        public IRepositoryBE GetRepository(Guid repositoryID)
        {
            return GetRepository(repositoryID, true);
        }

        public IRepositoryBE GetRepository(Guid repositoryID, bool activeOnly)
        {
            RepositoryDTO dto = RepositoryData.GetRepository(repositoryID);
            IRepositoryBE be = CreateRepository(dto);

            // A missing DTO, or an inactive repository when activeOnly is true, ends in
            // RepositoryNotExistsException. For example, an inactive repository is returned by
            // GetRepository(id, false) but throws from GetRepository(id, true).
            if (activeOnly && be != null && be.IsActive)
                return be;
            else if (!activeOnly && be != null)
                return be;
            else
                throw new RepositoryNotExistsException(repositoryID);
        }

        #endregion

        #region Repository Updates

        /// <summary>
        /// The Update methods only copy DTO fields onto the given entity; nothing is persisted
        /// here.
        /// </summary>
        public void UpdateSFTPRepository(SFTPRepositoryDTO dto, ISFTPRepositoryBE entity)
        {
             MapSFTPRepositoryFromDTOToEntity(dto, entity);
        }
        
        public void UpdateFTPRepository(FTPRepositoryDTO dto, IFTPRepositoryBE entity)
        {
            MapFTPRepositoryFromDTOToEntity(dto, entity);
        }

        public void UpdateNFSRepository(NFSRepositoryDTO dto, INFSRepositoryBE entity)
        {
            MapNFSRepositoryFromDTOToEntity(dto, entity);
        }

        public void UpdateCIFSRepository(CIFSRepositoryDTO dto, ICIFSRepositoryBE entity)
        {
            MapCIFSRepositoryFromDTOToEntity(dto, entity);
        }

        public void UpdateDDBRepository(DDBoostRepositoryDTO dto, IDDBoostRepositoryBE entity)
        {
            MapDDBRepositoryFromDTOToEntity(dto, entity);
        }

        public void UpdateS3Repository(S3RepositoryDTO dto, IS3RepositoryBE entity)
        {
            MapS3RepositoryFromDTOToEntity(dto, entity);
        }

        /// <summary>
        /// Returns true only when entity is null, after building a repository from dto. A non-null
        /// entity is left unchanged and false is returned.
        /// </summary>
        public bool UpdateRepositoryEntity(RepositoryDTO dto, IRepositoryBE entity)
        {
            if (entity == null)
            {
                CreateRepository(dto);
                return true;
            }
            return false;
        }

        internal static void MapSFTPRepositoryFromDTOToEntity(SFTPRepositoryDTO dto, ISFTPRepositoryBE entity)
        {

            // The shared name and description are mapped first, then the SFTP fields.
            MapRepositoryFromDTOToEntity ( dto, entity);

            entity.HostName = dto.HostName;
            entity.UserName = dto.UserName;
            // Port is read through Value, which throws InvalidOperationException when it holds no
            // value; the FTP mapping instead assigns dto.Port as it is.
            entity.Port = dto.Port.Value;
            entity.UserPassword = dto.UserPassword;
            entity.TargetDirectory = dto.TargetDirectory;
            entity.Timeout = dto.Timeout;
        }


        internal static void  MapFTPRepositoryFromDTOToEntity(FTPRepositoryDTO dto, IFTPRepositoryBE entity)
        {
            MapRepositoryFromDTOToEntity(dto, entity);

            entity.HostName = dto.HostName;
            entity.UserName = dto.UserName;
            entity.Port = dto.Port;
            entity.UserPassword = dto.UserPassword;
            entity.TargetDirectory = dto.TargetDirectory;
            entity.Timeout = dto.Timeout;
           
        }

        internal static void MapNFSRepositoryFromDTOToEntity(NFSRepositoryDTO dto, INFSRepositoryBE entity)
        {
            MapRepositoryFromDTOToEntity(dto, entity);

            entity.ExportDirectory  = dto.ExportDirectory;
            entity.HostName = dto.HostName;            
        }

        internal static void MapCIFSRepositoryFromDTOToEntity(CIFSRepositoryDTO dto, ICIFSRepositoryBE entity)
        {
            MapRepositoryFromDTOToEntity(dto, entity);

            entity.DomainName = dto.DomainName;
            entity.HostName = dto.HostName;
            entity.UserName = dto.UserName;
            entity.UserPassword = dto.UserPassword;
            entity.ShareName = dto.ShareName;
            entity.TargetDirectory = dto.TargetDirectory;
        }

        internal static void MapDDBRepositoryFromDTOToEntity(DDBoostRepositoryDTO dto, IDDBoostRepositoryBE entity)
        {
            MapRepositoryFromDTOToEntity(dto, entity);

            entity.HostName = dto.HostName;
            entity.UserName = dto.UserName;
            entity.UserPassword = dto.UserPassword;
            entity.StorageUnit = dto.StorageUnit;
            entity.UserPassword = dto.UserPassword;
            entity.TargetDirectory = dto.TargetDirectory;
            entity.LibraryLocation = dto.LibraryLocation;
        }

        internal static void MapS3RepositoryFromDTOToEntity(S3RepositoryDTO dto, IS3RepositoryBE entity)
        {
            MapRepositoryFromDTOToEntity(dto, entity);
            entity.HostName = dto.HostName;
            entity.UserName = dto.UserName;
            entity.UserPassword = dto.UserPassword;
            entity.AWSAccessIdentifier = dto.AWSAccessIdentifier;
            entity.SecretAccessKey = dto.SecretAccessKey;
        }
        
        /// <summary>
        /// Copies only Name and Description, into RepositoryName and RepositoryDescription; each
        /// type-specific mapper calls this first.
        /// </summary>
        internal static void MapRepositoryFromDTOToEntity(RepositoryDTO dto, IRepositoryBE entity)
        {
            entity.RepositoryName = dto.Name;
            entity.RepositoryDescription = dto.Description;
        }

        #endregion

        #region Private methods
        private IRepositoryBE BuildRepository(RepositoryDTO dto)
        {
            // Each case casts with as, so the concrete constructor receives null when the DTO's
            // runtime class does not match its Type tag.
            switch (dto.Type)
            {
                case RepositoryTypes.CIFS:
                    return new CIFSRepositoryBE(dto as CIFSRepositoryDTO, SavePointFactory, RepositoryData, SavePointData, RepositoryFileCleanupData, TargetPathFactory, LockFactory, LockDescriptorFactory, AdapterFactory, 
                                                                        RepositoryServiceFactory);
                case RepositoryTypes.NFS:
                    return new NFSRepositoryBE(dto as NFSRepositoryDTO, SavePointFactory, RepositoryData, SavePointData, RepositoryFileCleanupData, TargetPathFactory, LockFactory, LockDescriptorFactory, AdapterFactory, 
                                                                        RepositoryServiceFactory);
                case RepositoryTypes.FTP:
                    return new FTPRepositoryBE(dto as FTPRepositoryDTO, SavePointFactory, RepositoryData, SavePointData, RepositoryFileCleanupData, TargetPathFactory, LockFactory, LockDescriptorFactory, AdapterFactory, 
                                                                        RepositoryServiceFactory);
                case RepositoryTypes.SFTP:
                    return new SFTPRepositoryBE(dto as SFTPRepositoryDTO, SavePointFactory, RepositoryData, SavePointData, RepositoryFileCleanupData, TargetPathFactory, LockFactory, LockDescriptorFactory, AdapterFactory, 
                                                                        RepositoryServiceFactory);
                case RepositoryTypes.DD_BOOST:
                    return new DDBoostRepositoryBE(dto as DDBoostRepositoryDTO, SavePointFactory, RepositoryData, SavePointData, RepositoryFileCleanupData, TargetPathFactory, LockFactory, LockDescriptorFactory, AdapterFactory, 
                                                                        RepositoryServiceFactory);
                case RepositoryTypes.S3:
                    return new S3RepositoryBE(dto as S3RepositoryDTO, SavePointFactory, RepositoryData, SavePointData, RepositoryFileCleanupData, TargetPathFactory, LockFactory, LockDescriptorFactory, AdapterFactory, 
                                                                        RepositoryServiceFactory);
                case RepositoryTypes.NVSD:
                    return new NVSDRepositoryBE(dto as NVSDRepositoryDTO, SavePointFactory, RepositoryData, SavePointData, RepositoryFileCleanupData, TargetPathFactory, LockFactory, LockDescriptorFactory, AdapterFactory, 
                                                                        RepositoryServiceFactory);
                // A UNC-typed DTO is built as CIFS only when its Description ends with .info or
                // .metadata, compared case-sensitively. Otherwise control leaves the switch and
                // reaches the ArgumentException. Description must not be null here.
                case RepositoryTypes.UNC:
                	// Backwards compatibility only, UNC's are CIFS
                    if (dto.Description.EndsWith(".info") || dto.Description.EndsWith(".metadata"))
                    {
                        return new CIFSRepositoryBE(dto as CIFSRepositoryDTO, SavePointFactory, RepositoryData, SavePointData, RepositoryFileCleanupData, TargetPathFactory, LockFactory, LockDescriptorFactory, AdapterFactory, RepositoryServiceFactory);
                    }
                    //otherwise, throw the 'Invalid repository type' exception below...
                    break;
            }

            // Reached for unlisted Type values and for UNC DTOs that fail the suffix test. The
            // message names the DTO's runtime class, not its Type value.
            throw new ArgumentException(string.Format("Invalid repository type.. {0}", dto.GetType()));
        }

        #endregion
    }
}
