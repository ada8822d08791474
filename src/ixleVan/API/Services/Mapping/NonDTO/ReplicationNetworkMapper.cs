/*
 * Converts replication network mappings between the facade's ReplicationNetworkMapping and the
 * API's NetworkMapping, pairing a device key with a target network name. Null in gives null out.
 * The field names differ across the two sides: Key becomes DeviceKey, and TargetNetworkName
 * becomes TargetNetworkDeviceName.
 */
using Zalvitec.ixleVan.Facade.Replication;
using ixleVan.API.Types.Common;

namespace ixleVan.API.Services.Mapping.NonDTO
{
    public class ReplicationNetworkMapper
    {
        public static ReplicationNetworkMapping FromVapiObject(NetworkMapping desc)
        {
            if (desc == null)
                return null;

            ReplicationNetworkMapping dto = new ReplicationNetworkMapping()
            {
                Key = desc.DeviceKey,
                TargetNetworkName = desc.TargetNetworkDeviceName                
            };

            return dto;
        }

        /// <summary>
        /// ReplicationJobTemplateDTOMapper.FromDTO calls this for each entry of a template's
        /// NetworkMappings.
        /// </summary>
        public static NetworkMapping ToVapiObject(ReplicationNetworkMapping dto)
        {
            if (dto == null)
                return null;

            NetworkMapping desc = new NetworkMapping()
            {
                DeviceKey = dto.Key,
                TargetNetworkDeviceName = dto.TargetNetworkName
            };

            return desc;
        }
    }
}
