/*
 * Maps an NFSRepositoryDTO to the API's NfsRepository: the base RepositoryDTOMapper fills the
 * common repository fields, then this adds the NFS type tag and the export directory.
 */
using System;
using Zalvitec.ixleVan.Facade.Repositories;
using ixleVan.API.Types.Storage;

namespace ixleVan.API.Services.Mapping
{
    public class NfsRepositoryDTOMapper : RepositoryDTOMapper
    {
        public override T FromDTO<T>(Zalvitec.Common.DTO.DTOBase dto, bool thin)
        {
            // The type test runs first, so a wrong DTO fails before the base mapper does any work.
            if (!(dto is NFSRepositoryDTO))
                throw new ArgumentException("Can only convert types of NFSRepositoryDTO to NfsRepository");

            NfsRepository nfsRepository = base.FromDTO<NfsRepository>(dto, thin);
            NFSRepositoryDTO nfsRepositoryDto = dto as NFSRepositoryDTO;

            nfsRepository.RepositoryType = RepositoryType.NFS;
            nfsRepository.ExportDirectory = nfsRepositoryDto.ExportDirectory;

            return nfsRepository as T;
        }
    }
}
