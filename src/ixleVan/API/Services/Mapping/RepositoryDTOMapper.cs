/*
 * Repository mappers: RepositoryDTOMapper copies the fields common to every repository from a
 * RepositoryDTO, and its static MapToDTO copies them back onto a DTO the caller supplies.
 * DdbRepositoryDTOMapper and NvsdRepositoryDTOMapper reuse both. Their FromDTO first runs a plain
 * RepositoryDTOMapper with the subtype as T, then adds the subtype's own fields and sets
 * RepositoryType. Their ToDTO passes a new subtype DTO through MapToDTO and then fills its extra
 * fields.
 */
using System;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Facade.Repositories;
using RepositoryType=ixleVan.API.Types.Storage.RepositoryType;

namespace ixleVan.API.Services.Mapping {
    public class RepositoryDTOMapper : DescriptorDTOMapper {
        public override T FromDTO<T>(DTOBase dto, bool thin) {
            // Rejects any DTO that is not a RepositoryDTO, including null, before an instance of T
            // is created.
            if (!(dto is RepositoryDTO)) {
                throw new ArgumentException("Can only convert types of RepositoryDTO to Repository");
            }

            Object returnObject = GetReturnObject<T>();

            //If this isn't a repository, then we have a problem. Also make sure the DTO isn't null
            if (!(returnObject is Types.Storage.Repository) || dto == null) {
                throw new ArgumentException("Can only operate on Repositorys and RepositoryDTOs.");
            }

            //Convert the objects
            Types.Storage.Repository repository = returnObject as Types.Storage.Repository;
            RepositoryDTO repositoryDto = dto as RepositoryDTO;

            //If what we got back was not null and the right types, assign the returned Object's values to the 
            //given DTO's values
            repository.Id = repositoryDto.ID.ToString();
            repository.CreatedDate = repositoryDto.CreatedDate;
            repository.Description = repositoryDto.Description;
            repository.HostName = repositoryDto.HostName;
            repository.IsDeleted = repositoryDto.IsDeleted;
            repository.Name = repositoryDto.Name;
            repository.TargetDirectory = repositoryDto.TargetDirectory;
            repository.FlrRepositoryString = repositoryDto.FlrRepositoryString;
            repository.UpdatedDate = repositoryDto.UpdatedDate;
            repository.UserName = repositoryDto.UserName;
            // Only whether a key exists is kept: a null or empty EncryptionKey gives false, any
            // other value gives true, and the key itself is not copied.
            repository.EnableEncryption = !String.IsNullOrEmpty(repositoryDto.EncryptionKey);
            repository.IsReadOnly = repositoryDto.IsReadOnly;

            return repository as T;
        }

        //Assigns the repository's values to the given DTO, for the ToDTO of the mappers of each repository type
        protected static RepositoryDTO MapToDTO(Types.Storage.Repository repository, RepositoryDTO repositoryDto) {
            // A descriptor of the wrong type arrives here as null from the callers' as-casts and
            // is rejected with ArgumentException.
            if (repository == null) {
                throw new ArgumentException("Can only convert types of Repository to RepositoryDTO");
            }

            // repository.Id must be a Guid string; new Guid throws FormatException for other text
            // and ArgumentNullException for null.
            repositoryDto.ID = new Guid(repository.Id);
            repositoryDto.CreatedDate = repository.CreatedDate;
            repositoryDto.Description = repository.Description;
            repositoryDto.HostName = repository.HostName;
            repositoryDto.IsDeleted = repository.IsDeleted;
            repositoryDto.Name = repository.Name;
            repositoryDto.TargetDirectory = repository.TargetDirectory;
            repositoryDto.UpdatedDate = repository.UpdatedDate;
            repositoryDto.UserName = repository.UserName;
            repositoryDto.IsReadOnly = repository.IsReadOnly;

            return repositoryDto;
        }
    }

    public class DdbRepositoryDTOMapper : RepositoryDTOMapper {
        public override T FromDTO<T>(DTOBase dto, bool thin) {
            if (!(dto is DDBoostRepositoryDTO)) {
                throw new ArgumentException("Can only convert types of DDBoostRepositoryDTO to DdbRepository");
            }

            // A separate base mapper with T set to DdbRepository makes the shared copy create a
            // DdbRepository, so only the DDBoost-specific fields remain to be set here.
            RepositoryDTOMapper someMapper = new RepositoryDTOMapper();

            Types.Storage.DdbRepository someRepository = someMapper.FromDTO<Types.Storage.DdbRepository>(dto, thin);
            DDBoostRepositoryDTO theDTO = dto as DDBoostRepositoryDTO;

            someRepository.StorageUnit = theDTO.StorageUnit;
            someRepository.LibraryLocation = theDTO.LibraryLocation;
            // RepositoryType comes from the mapper, not from the DTO.
            someRepository.RepositoryType = RepositoryType.DDB;

            return someRepository as T;
        }

        public override T ToDTO<T>(object descriptor) {
            Types.Storage.DdbRepository repository = descriptor as Types.Storage.DdbRepository;
            // The cast cannot fail, because MapToDTO returns the same DDBoostRepositoryDTO it was
            // given.
            DDBoostRepositoryDTO repositoryDto = (DDBoostRepositoryDTO)MapToDTO(repository, new DDBoostRepositoryDTO());

            repositoryDto.StorageUnit = repository.StorageUnit;

            return repositoryDto as T;
        }
    }

    public class NvsdRepositoryDTOMapper : RepositoryDTOMapper {
        public override T FromDTO<T>(DTOBase dto, bool thin) {
            if (!(dto is NVSDRepositoryDTO)) {
                throw new ArgumentException("Can only convert types of NVSDRepositoryDTO to NVSDRepository");
            }

            RepositoryDTOMapper mapper = new RepositoryDTOMapper();

            // Same two-stage approach as the DDBoost mapper: common fields first, then Port and
            // Timeout.
            Types.Storage.NvsdRepository repository = mapper.FromDTO<Types.Storage.NvsdRepository>(dto, thin);
            NVSDRepositoryDTO repositoryDto = dto as NVSDRepositoryDTO;

            repository.Port = repositoryDto.Port;
            repository.Timeout = repositoryDto.Timeout;
            repository.RepositoryType = RepositoryType.NVSD;

            return repository as T;
        }

        public override T ToDTO<T>(object descriptor) {
            Types.Storage.NvsdRepository repository = descriptor as Types.Storage.NvsdRepository;
            // Passing anything other than an NvsdRepository gives null here, which MapToDTO
            // rejects with ArgumentException.
            NVSDRepositoryDTO repositoryDto = (NVSDRepositoryDTO)MapToDTO(repository, new NVSDRepositoryDTO());

            repositoryDto.Port = repository.Port;
            repositoryDto.Timeout = repository.Timeout;

            return repositoryDto as T;
        }
    }
}
