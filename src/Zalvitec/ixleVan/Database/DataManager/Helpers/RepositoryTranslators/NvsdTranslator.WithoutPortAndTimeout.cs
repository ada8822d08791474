/*
 * Maps NVSD repositories between the business NVSDRepositoryDTO and the database
 * RepositoryNVSDDTO, which carries nothing but the repository id. All other values go through
 * TranslatorBase's shared-field copying, and the type checks let Translator pick this class.
 */
using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Repositories;
using RepositoryDTO = Zalvitec.ixleVan.Facade.DTO.RepositoryDTO;

namespace Zalvitec.ixleVan.Database.DataManager.Helpers.RepositoryTranslators
{
    class NvsdTranslator : TranslatorBase
    {
        protected override DTOBase TranslateToDbSpecificInformation(RepositoryDTO bizDTO)
        {
            if (bizDTO is NVSDRepositoryDTO)
            {
                var nvsdDTO = bizDTO as NVSDRepositoryDTO;

                return new RepositoryNVSDDTO
                {
                    RepositoryId = nvsdDTO.ID,
                };
            }
            return null;
        }

        /// <summary>
        /// Nothing is copied here. The business DTO gets its id from CreateBusinessDto and its
        /// other values from the shared fields in TranslatorBase, because the NVSD record holds no
        /// extra data.
        /// </summary>
        protected override void TranslateDbSpecificInformation(DTOBase dbSpecificInformation, RepositoryDTO bizDTO)
        {
        }

        public override bool CanTranslateFromBusinessToDb(RepositoryDTO bizDTO)
        {
            return bizDTO is NVSDRepositoryDTO;
        }

        public override bool CanTranslateFromDbToBusiness(DTOBase dbSpecializedPairDTO)
        {
            return dbSpecializedPairDTO is RepositoryNVSDDTO;
        }

        protected override RepositoryDTO CreateBusinessDto(System.Guid repositoryId)
        {
            return new NVSDRepositoryDTO(repositoryId);
        }
    }

}
