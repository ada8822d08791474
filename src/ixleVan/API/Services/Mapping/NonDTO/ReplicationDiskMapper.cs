/*
 * Converts replication disk mappings between the facade's ReplicationDiskMapping and the API's
 * DiskMapping, pairing a device key with a target datastore UUID. Null in gives null out. The
 * facade side names the key Key, and the API side names it DeviceKey.
 */
using Zalvitec.ixleVan.Facade.Replication;
using ixleVan.API.Types.Common;

namespace ixleVan.API.Services.Mapping.NonDTO
{
    public class ReplicationDiskMapper
    {
        public static ReplicationDiskMapping FromVapiObject(DiskMapping desc)
        {
            if (desc == null)
                return null;

            ReplicationDiskMapping dto = new ReplicationDiskMapping()
            {
                Key = desc.DeviceKey,
                TargetDatastoreUuid = desc.TargetDatastoreUuid
            };

            return dto;
        }

        /// <summary>
        /// ReplicationJobTemplateDTOMapper.FromDTO calls this for each entry of a template's
        /// DiskMappings.
        /// </summary>
        public static DiskMapping ToVapiObject(ReplicationDiskMapping dto)
        {
            if (dto == null)
                return null;

            DiskMapping desc = new DiskMapping()
            {
                DeviceKey = dto.Key,
                TargetDatastoreUuid = dto.TargetDatastoreUuid
            };

            return desc;
        }
    }
}
