/*
 * Converts between SftpRepository and SFTPRepositoryDTO. The base RepositoryDTOMapper copies the
 * fields every repository shares, and this class then copies the SFTP-only Port and Timeout
 * itself. FromDTO rejects any other DTO type and always marks its result as an SFTP repository.
 */
using ixleVan.API.Types.Storage;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Facade.Repositories;

namespace ixleVan.API.Services.Mapping
{
    public class SftpRepositoryDTOMapper : RepositoryDTOMapper
    {
        public override T ToDTO<T>(object descriptor)
        {
            var sftpRepo = descriptor as SftpRepository;
            var sftp = (SFTPRepositoryDTO)MapToDTO(sftpRepo, new SFTPRepositoryDTO());
            sftp.Port = sftpRepo.Port;
            sftp.Timeout = sftpRepo.Timeout;
            return sftp as T;
        }

        public override T FromDTO<T>(DTOBase dto, bool thin)
        {
            if (!(dto is SFTPRepositoryDTO))
            {
                throw new System.ArgumentException("Can only convert types of SFTPRepositoryDTO to SftpRepository");
            }

            var sftpRepo = base.FromDTO<SftpRepository>(dto, thin);
            var sftp = dto as SFTPRepositoryDTO;
            // The Port setter ignores null and 0, so a DTO carrying either leaves whatever port
            // the repository object already holds.
            sftpRepo.Port = sftp.Port;
            sftpRepo.Timeout = sftp.Timeout;
            sftpRepo.RepositoryType = RepositoryType.SFTP;
            return sftpRepo as T;
        }
    }
}
