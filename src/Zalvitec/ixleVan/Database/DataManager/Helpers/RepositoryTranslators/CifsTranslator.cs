/*
 * Maps CIFS repositories between the business CIFSRepositoryDTO and the database
 * RepositoryCIFSDTO, supplying the type-specific part for TranslatorBase. TranslatorBase handles
 * the shared fields and calls these overrides for the share name and login domain. Translator
 * picks this class when the object it is given is one of those two CIFS types.
 */
using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Repositories;
using RepositoryDTO = Zalvitec.ixleVan.Facade.DTO.RepositoryDTO;

namespace Zalvitec.ixleVan.Database.DataManager.Helpers.RepositoryTranslators
{
    class CifsTranslator : TranslatorBase
    {
        protected override DTOBase TranslateToDbSpecificInformation(RepositoryDTO bizDTO)
        {
            if (bizDTO is CIFSRepositoryDTO)
            {
                var cifsDTO = bizDTO as CIFSRepositoryDTO;

                // The business DomainName is stored under LoginDomainName, and
                // TranslateDbSpecificInformation reads it back from that same field.
                return new RepositoryCIFSDTO
                           {
                               RepositoryId = cifsDTO.ID,
                               ShareName = cifsDTO.ShareName,
                               LoginDomainName = cifsDTO.DomainName
                           };
            }
            // A null here makes TranslatorBase throw InvalidOperationException. Translator only
            // reaches this method after CanTranslateFromBusinessToDb has accepted the type.
            return null; 
        }

        protected override void TranslateDbSpecificInformation(DTOBase dbSpecificInformation, RepositoryDTO bizDTO)
        {
            if (dbSpecificInformation is RepositoryCIFSDTO && bizDTO is CIFSRepositoryDTO)
            {
                var dbCIFsDto = dbSpecificInformation as RepositoryCIFSDTO;
                var cifsDto = bizDTO as CIFSRepositoryDTO;

                cifsDto.ShareName = dbCIFsDto.ShareName;
                cifsDto.DomainName = dbCIFsDto.LoginDomainName;
            }
        }

        public override bool CanTranslateFromBusinessToDb(RepositoryDTO bizDTO)
        {
            return bizDTO is CIFSRepositoryDTO;
        }

        public override bool CanTranslateFromDbToBusiness(DTOBase dbSpecificInformation)
        {
            return dbSpecificInformation is RepositoryCIFSDTO;
        }

        protected override RepositoryDTO CreateBusinessDto(System.Guid repositoryId)
        {
            return new CIFSRepositoryDTO(repositoryId);
        }
    }
}
