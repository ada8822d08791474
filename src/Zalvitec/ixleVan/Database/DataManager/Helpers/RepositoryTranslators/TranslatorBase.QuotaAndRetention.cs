/*
 * Converts the fields every repository kind shares, including quota and retention, and leaves the
 * kind-specific part to subclasses through abstract hooks. Writing copies the common business
 * fields into a new DataFacade.RepositoryDTO and then asks the subclass for its specialized
 * record. Reading copies the common fields back and then calls the subclass to fill in its own
 * values. CreateBusinessDtoFromDb first has the subclass construct the right business type from
 * the repository id, so the id is set only at construction.
 */
using System;
using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;
using Zalvitec.ixleVan.Facade.DTO;
using RepositoryDTO = Zalvitec.ixleVan.Facade.DTO.RepositoryDTO;

namespace Zalvitec.ixleVan.Database.DataManager.Helpers.RepositoryTranslators
{
    abstract class TranslatorBase
    {
        public RepositoryDTO CreateBusinessDtoFromDb(Zalvitec.ixleVan.Database.DataFacade.RepositoryDTO dbRepositoryDTO, Zalvitec.DataAccess.DTOBase dbSpecializationDTO)
        {
            var businessDTO = CreateBusinessDto(dbRepositoryDTO.RepositoryId);
            TranslateFromDbToBusiness(dbRepositoryDTO, dbSpecializationDTO, businessDTO);
            return businessDTO;
        }

        public void TranslateFromBusinessToDb(RepositoryDTO bizDTO, out Zalvitec.ixleVan.Database.DataFacade.RepositoryDTO dbRepositoryDTO, out Zalvitec.DataAccess.DTOBase dbSpecializationDTO)
        {
            dbRepositoryDTO = new Zalvitec.ixleVan.Database.DataFacade.RepositoryDTO();
            dbRepositoryDTO.RepositoryId = bizDTO.ID;
            dbRepositoryDTO.DisplayName = bizDTO.Name;
            dbRepositoryDTO.UserName = bizDTO.Login;
            dbRepositoryDTO.Password = bizDTO.Password;
            dbRepositoryDTO.HostName = bizDTO.Host;
            // Tag is stored as text, and a null tag stays null instead of being turned into a
            // string.
            dbRepositoryDTO.Tag = (bizDTO.Tag == null) ? null : bizDTO.Tag.ToString();

            // Quota counts as enabled exactly when a maximum size is set.
            dbRepositoryDTO.RepoQuotaEnabled = bizDTO.RepoSettingsMaxSizeOfRepository.HasValue;
            // The business size is scaled by 1024 three times (1073741824) and rounded to a whole
            // number with decimal arithmetic. For example, 1.5 becomes 1610612736.
            dbRepositoryDTO.RepoSpaceMax = bizDTO.RepoSettingsMaxSizeOfRepository.HasValue ? (long)Math.Round(bizDTO.RepoSettingsMaxSizeOfRepository.Value * 1024M * 1024M * 1024M) : (long?)null;

            dbRepositoryDTO.RetentionEnabled = bizDTO.RetentionEnabled;
            dbRepositoryDTO.RetentionValue = bizDTO.RetentionLimit;
            // The retention unit enum is stored as its numeric value in a byte and is cast back to
            // the enum on read.
            dbRepositoryDTO.RetentionUnit = (byte)bizDTO.RetentionUnit;

            dbRepositoryDTO.IsHidden = bizDTO.IsHidden;

            dbRepositoryDTO.VirtualAppliance = bizDTO.UseVirtualAppliance;
            dbSpecializationDTO = TranslateToDbSpecificInformation(bizDTO);


            // A null specialized record means the subclass did not recognise the business type,
            // and it is turned into an exception here.
            if (dbSpecializationDTO == null)
            {
                throw new InvalidOperationException("No translation was available for DB repository type ");
            }
        }

        public void TranslateFromDbToBusiness(Zalvitec.ixleVan.Database.DataFacade.RepositoryDTO dbRepositoryDTO, Zalvitec.DataAccess.DTOBase dbSpecializationDTO, RepositoryDTO bizDto)
        {
            // Only the shared fields are copied. The ID stays as set by CreateBusinessDto or by
            // whoever created the business DTO passed to Translator.TranslateFromDbToBusiness.
            bizDto.Name = dbRepositoryDTO.DisplayName;
            bizDto.Login = dbRepositoryDTO.UserName;
            bizDto.Password = dbRepositoryDTO.Password;
            bizDto.Host = dbRepositoryDTO.HostName;
            bizDto.Tag = dbRepositoryDTO.Tag;

            if (dbRepositoryDTO.RepoQuotaEnabled)
            {
                // This reverses the scaling done on write, so a stored 1610612736 gives back 1.5.
                // RepoSpaceMax is read only when quota is enabled; otherwise the size becomes
                // null.
                bizDto.RepoSettingsMaxSizeOfRepository = (decimal)dbRepositoryDTO.RepoSpaceMax / 1024 / 1024 / 1024;
            }
            else
            {
                bizDto.RepoSettingsMaxSizeOfRepository = null;
            }

            bizDto.RetentionEnabled = dbRepositoryDTO.RetentionEnabled;
            bizDto.RetentionLimit = dbRepositoryDTO.RetentionValue;
            bizDto.RetentionUnit = (RepositoryDTO.RetentionUnitAmount)dbRepositoryDTO.RetentionUnit;

            bizDto.IsHidden = dbRepositoryDTO.IsHidden;
            bizDto.UseVirtualAppliance = dbRepositoryDTO.VirtualAppliance;

            // The subclass hook runs after all shared fields have been set.
            TranslateDbSpecificInformation(dbSpecializationDTO, bizDto);
        }

        protected abstract DTOBase TranslateToDbSpecificInformation(RepositoryDTO bizDTO);
        protected abstract void TranslateDbSpecificInformation(DTOBase dbSpecificInformation, RepositoryDTO bizDTO);
        protected abstract RepositoryDTO CreateBusinessDto(Guid repositoryId);

        public abstract bool CanTranslateFromBusinessToDb(RepositoryDTO bizDTO);
        public abstract bool CanTranslateFromDbToBusiness(DTOBase dbSpecializedPairDTO);
    }
}
