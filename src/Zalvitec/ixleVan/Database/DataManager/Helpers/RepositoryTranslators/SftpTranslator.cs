/*
 * Maps SFTP repositories between the business SFTPRepositoryDTO and the database
 * RepositorySFTPDTO, adding port and timeout to the common fields that TranslatorBase copies.
 * Translator reaches this class through its registered list when the object's runtime type is one
 * of these SFTP types.
 */
using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Repositories;
using RepositoryDTO = Zalvitec.ixleVan.Facade.DTO.RepositoryDTO;

namespace Zalvitec.ixleVan.Database.DataManager.Helpers.RepositoryTranslators
{
    class SftpTranslator : TranslatorBase
    {
        protected override DTOBase TranslateToDbSpecificInformation(RepositoryDTO bizDTO)
        {
            if (bizDTO is SFTPRepositoryDTO)
            {
                var SftpDTO = bizDTO as SFTPRepositoryDTO;

                // Port and timeout are written exactly as the business DTO holds them, keyed by
                // its id.
                return new RepositorySFTPDTO
                           {
                               RepositoryId = SftpDTO.ID,
                               Port = SftpDTO.Port,
                               TimeOut = SftpDTO.Timeout
                           };
            }
            return null;
        }

        protected override void TranslateDbSpecificInformation(DTOBase dbSpecificInformation, RepositoryDTO bizDTO)
        {
            if (dbSpecificInformation is RepositorySFTPDTO && bizDTO is SFTPRepositoryDTO)
            {
                var dbSftpDto = dbSpecificInformation as RepositorySFTPDTO;
                var sftpDto = bizDTO as SFTPRepositoryDTO;

                // Unlike the FTP translator, the port is assigned directly with no null-to-zero
                // step. The timeout is narrowed to short.
                sftpDto.Port = dbSftpDto.Port;
                sftpDto.Timeout = (short)dbSftpDto.TimeOut;
            }
        }

        public override bool CanTranslateFromBusinessToDb(RepositoryDTO bizDTO)
        {
            return bizDTO is SFTPRepositoryDTO;
        }

        public override bool CanTranslateFromDbToBusiness(DTOBase dbSpecificInformation)
        {
            return dbSpecificInformation is RepositorySFTPDTO;
        }

        protected override RepositoryDTO CreateBusinessDto(System.Guid repositoryId)
        {
            return new SFTPRepositoryDTO(repositoryId);
        }
    }
}
