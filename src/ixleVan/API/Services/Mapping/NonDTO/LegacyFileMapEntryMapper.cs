/*
 * Copies legacy file-map fields between the facade's LegacyFileMapEntry and the service's
 * LegacyFileMapEntryLine in both directions, returning null for null input. It derives from
 * FileMapEntryMapper, and its static methods overload the base ones by parameter type.
 */
using Zalvitec.ixleVan.Facade.Repositories;

namespace ixleVan.API.Services.Mapping.NonDTO
{
    public class LegacyFileMapEntryMapper : FileMapEntryMapper
    {
        public static LegacyFileMapEntry FromVapiObject(RepositoryService.LegacyFileMapEntryLine desc)
        {
            if (desc == null)
                return null;

            LegacyFileMapEntry dto = new LegacyFileMapEntry()
            {
                ScsiId = desc.ScsiId,
                ScsiPath = desc.ScsiPath,
                Name = desc.Name,
                SourceFile = desc.ScsiPath,
                BackupSkip = desc.BackupSkip,
                ID = desc.ID,
                TargetDatastore = desc.TargetDatastore,
                TargetDatastoreVirtualizationId = desc.TargetDatastoreVirtualizationId
            };

            return dto;
        }

        /// <summary>
        /// LegacyFileEntityDTOMapper calls this for each entry of a legacy file's FileMaps.
        /// </summary>
        public static RepositoryService.LegacyFileMapEntryLine ToVapiObject(LegacyFileMapEntry dto)
        {
            if (dto == null)
                return null;

            RepositoryService.LegacyFileMapEntryLine desc = new RepositoryService.LegacyFileMapEntryLine()
            {
                ScsiId = dto.ScsiId,
                ScsiPath = dto.ScsiPath,
                Name = dto.Name,
                SourceFile = dto.ScsiPath,
                BackupSkip = dto.BackupSkip,
                ID = dto.ID,
                TargetDatastore = dto.TargetDatastore,
                TargetDatastoreVirtualizationId = dto.TargetDatastoreVirtualizationId
            };

            return desc;
        }
    }
}
