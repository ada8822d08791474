/*
 * Carries the virtual appliance UUID between ConfigOptionsLinuxFLR and ConfigOptionsLinuxFLRDTO.
 * That DTO is the type ILinuxFLRProvider's SetLinuxVirtualApplianceInfo and
 * InjectToolsToVirtualAppliance take.
 */
using System;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Facade.DTO;
using ixleVan.API.Services.Common;

namespace ixleVan.API.Services.Mapping
{
    public class ConfigOptionsLinuxFLRDTOMapper : ConfigOptionsBaseDTOMapper
    {
        public override T ToDTO<T>(object descriptor)
        {
            ConfigOptionsLinuxFLR desc = descriptor as ConfigOptionsLinuxFLR;

            if (desc == null)
                throw new ArgumentException("Can only convert from ConfigOptionsLinuxFLR.");

            // Each call builds a new DTO that holds only the UUID.
            ConfigOptionsLinuxFLRDTO dto = new ConfigOptionsLinuxFLRDTO();
            dto.VirtualApplianceUUID = desc.VirtualApplianceUUID;

            return (dto as T);
        }

        public override T FromDTO<T>(DTOBase dto, bool thin)
        {
            ConfigOptionsLinuxFLRDTO foreignDTO = dto as ConfigOptionsLinuxFLRDTO;
            // The base creates the ConfigOptionsLinuxFLR and tags it LinuxFileLevelRestore before
            // the UUID is copied. A DTO of another kind is rejected after that call.
            ConfigOptionsLinuxFLR desc = base.FromDTO<ConfigOptionsLinuxFLR>(dto, thin);

            if (foreignDTO == null)
                throw new ArgumentException("Can only convert from ConfigOptionsLinuxFLRDTO.");
            if (desc == null)
                throw new InvalidOperationException("Unable to create an instance of type ConfigOptionsLinuxFLR.");

            desc.VirtualApplianceUUID = foreignDTO.VirtualApplianceUUID;

            return (desc as T);
        }
    }
}
