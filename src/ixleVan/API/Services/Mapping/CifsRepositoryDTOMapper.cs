/*
 * Maps CIFS repositories to and from CIFSRepositoryDTO. The base RepositoryDTOMapper handles the
 * shared repository fields, and this class adds the domain and share names in each direction.
 */
using System;
using ixleVan.API.Types.Storage;
using Zalvitec.ixleVan.Facade.Repositories;

namespace ixleVan.API.Services.Mapping
{
    public class CifsRepositoryDTOMapper : RepositoryDTOMapper
    {
        public override T ToDTO<T>(object descriptor)
        {
            CifsRepository repo = descriptor as CifsRepository;
            CIFSRepositoryDTO cifsDTO = (CIFSRepositoryDTO)MapToDTO(repo, new CIFSRepositoryDTO());
            cifsDTO.DomainName = repo.DomainName;
            cifsDTO.ShareName = repo.ShareName;
            return cifsDTO as T;
        }

        public override T FromDTO<T>(Zalvitec.Common.DTO.DTOBase dto, bool thin)
        {
            // Any other DTO type is rejected before the base mapping runs.
            if ((dto is CIFSRepositoryDTO) == false)
            {
                throw new ArgumentException("Can only convert types of CIFSRepositoryDTO to CifsRepository");
            }
            CifsRepository repo = base.FromDTO<CifsRepository>(dto, thin);
            CIFSRepositoryDTO cifsDTO = dto as CIFSRepositoryDTO;
            repo.DomainName = cifsDTO.DomainName;
            repo.ShareName = cifsDTO.ShareName;
            // Set explicitly so the result is marked CIFS, whatever the base mapping left in
            // RepositoryType.
            repo.RepositoryType = RepositoryType.CIFS;
            return repo as T;
        }
    }
}
