/*
 * Maps FTP repositories between the business FTPRepositoryDTO and the database RepositoryFTPDTO,
 * covering port and timeout on top of the common fields that TranslatorBase copies. Translator
 * reaches this class through its registration list whenever the object's runtime type is one of
 * these two FTP types.
 */
using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Repositories;
using RepositoryDTO = Zalvitec.ixleVan.Facade.DTO.RepositoryDTO;

namespace Zalvitec.ixleVan.Database.DataManager.Helpers.RepositoryTranslators
{
    class FtpTranslator : TranslatorBase
    {
        protected override DTOBase TranslateToDbSpecificInformation(RepositoryDTO bizDTO)
        {
            if (bizDTO is FTPRepositoryDTO)
            {
                var FtpDTO = bizDTO as FTPRepositoryDTO;

                return new RepositoryFTPDTO
                           {
                               RepositoryId = FtpDTO.ID,
                               Port = FtpDTO.Port,
                               TimeOut = FtpDTO.Timeout
                           };
            }
            return null;
        }

        protected override void TranslateDbSpecificInformation(DTOBase dbSpecificInformation, RepositoryDTO bizDTO)
        {
            if (dbSpecificInformation is RepositoryFTPDTO && bizDTO is FTPRepositoryDTO)
            {
                var dbFtpDto = dbSpecificInformation as RepositoryFTPDTO;
                var ftpDto = bizDTO as FTPRepositoryDTO;

                // A stored null port becomes 0 in the business DTO. Reading and then writing an
                // unset port therefore stores 0 rather than null.
                ftpDto.Port = dbFtpDto.Port == null ? 0 : dbFtpDto.Port.Value;
                // The stored timeout is explicitly narrowed to short so it fits the business
                // Timeout.
                ftpDto.Timeout = (short) dbFtpDto.TimeOut;
            }
        }

        public override bool CanTranslateFromBusinessToDb(RepositoryDTO bizDTO)
        {
            return bizDTO is FTPRepositoryDTO;
        }

        public override bool CanTranslateFromDbToBusiness(DTOBase dbSpecificInformation)
        {
            return dbSpecificInformation is RepositoryFTPDTO;
        }

        protected override RepositoryDTO CreateBusinessDto(System.Guid repositoryId)
        {
            return new FTPRepositoryDTO(repositoryId);
        }
    }
}
