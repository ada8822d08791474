/*
 * Maps NFS repositories between the business NFSRepositoryDTO and the database RepositoryNFSDTO,
 * where the only NFS-specific value is the export directory. TranslatorBase copies the shared
 * repository fields and calls these overrides for that extra value. The Can methods let Translator
 * choose this class by runtime type.
 */
using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Repositories;
using RepositoryDTO = Zalvitec.ixleVan.Facade.DTO.RepositoryDTO;

namespace Zalvitec.ixleVan.Database.DataManager.Helpers.RepositoryTranslators
{
    class NfsTranslator : TranslatorBase
    {
        protected override DTOBase TranslateToDbSpecificInformation(RepositoryDTO bizDTO)
        {
            if (bizDTO is NFSRepositoryDTO)
            {
                var nfsDTO = bizDTO as NFSRepositoryDTO;

                // Only the id and export directory go into this record. All other repository
                // values live in the shared DataFacade.RepositoryDTO that TranslatorBase builds.
                return new RepositoryNFSDTO
                           {
                               RepositoryId = nfsDTO.ID,
                               ExportDirectory = nfsDTO.ExportDirectory
                           };
            }
            return null;
        }

        protected override void TranslateDbSpecificInformation(DTOBase dbSpecificInformation, RepositoryDTO bizDTO)
        {
            // If either argument has the wrong type, ExportDirectory is silently left untouched.
            if (dbSpecificInformation is RepositoryNFSDTO && bizDTO is NFSRepositoryDTO)
            {
                var dbNfsDto = dbSpecificInformation as RepositoryNFSDTO;
                var nfsDto = bizDTO as NFSRepositoryDTO;

                nfsDto.ExportDirectory = dbNfsDto.ExportDirectory;
            }
        }

        public override bool CanTranslateFromBusinessToDb(RepositoryDTO bizDTO)
        {
            return bizDTO is NFSRepositoryDTO;
        }

        public override bool CanTranslateFromDbToBusiness(DTOBase dbSpecificInformation)
        {
            return dbSpecificInformation is RepositoryNFSDTO;
        }

        protected override RepositoryDTO CreateBusinessDto(System.Guid repositoryId)
        {
            return new NFSRepositoryDTO(repositoryId);
        }
    }
}
