/*
 * Maps S3 repositories between the business S3RepositoryDTO and the database RepositoryS3DTO
 * record, filling in the hooks that TranslatorBase calls around its shared-field copying.
 * TranslatorBase copies the common repository fields and then calls these overrides for the S3
 * part, which is the access identifier and secret key keyed by the repository id. The two Can
 * methods report, by runtime type alone, whether this class handles a given object.
 */
using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Repositories;
using RepositoryDTO = Zalvitec.ixleVan.Facade.DTO.RepositoryDTO;

namespace Zalvitec.ixleVan.Database.DataManager.Helpers.RepositoryTranslators
{
    class AmazonS3Translator : TranslatorBase
    {
        /// <summary>
        /// Any other business type makes this return null, and
        /// TranslatorBase.TranslateFromBusinessToDb turns that null into an
        /// InvalidOperationException.
        /// </summary>
        protected override DTOBase TranslateToDbSpecificInformation(RepositoryDTO bizDTO)
        {
            if (bizDTO is S3RepositoryDTO)
            { 
                var S3DTO = bizDTO as S3RepositoryDTO;

                return new RepositoryS3DTO
                           {
                               RepositoryId = S3DTO.ID,
                               AWSAccessIdentifier = S3DTO.AWSAccessIdentifier,
                               SecretAccessKey = S3DTO.SecretAccessKey
                           };
            }
            return null;
        }

        protected override void TranslateDbSpecificInformation(DTOBase dbSpecificInformation, RepositoryDTO bizDTO)
        {
            // Both arguments are type-checked, and if either does not match, the business DTO is
            // left unchanged. The id is not copied here because CreateBusinessDto already set it
            // when the object was built.
            if (dbSpecificInformation is RepositoryS3DTO && bizDTO is S3RepositoryDTO)
            {
                var dbS3Dto = dbSpecificInformation as RepositoryS3DTO;
                var s3Dto = bizDTO as S3RepositoryDTO;

                s3Dto.AWSAccessIdentifier = dbS3Dto.AWSAccessIdentifier;
                s3Dto.SecretAccessKey = dbS3Dto.SecretAccessKey;
            }
        }

        public override bool CanTranslateFromBusinessToDb(RepositoryDTO bizDTO)
        {
            return bizDTO is S3RepositoryDTO;
        }

        public override bool CanTranslateFromDbToBusiness(DTOBase dbSpecificInformation)
        {
            return dbSpecificInformation is RepositoryS3DTO;
        }

        protected override RepositoryDTO CreateBusinessDto(System.Guid repositoryId)
        {
            return new S3RepositoryDTO(repositoryId);
        }
    }
}
