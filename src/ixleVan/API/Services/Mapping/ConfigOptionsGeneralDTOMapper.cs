/*
 * Converts the general settings, the minimum host space value and the first-run flag, between
 * ConfigOptionsGeneral and ConfigOptionsGeneralDTO in both directions.
 */
using System;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Facade.DTO;
using ixleVan.API.Services.Common;

namespace ixleVan.API.Services.Mapping
{
    public class ConfigOptionsGeneralDTOMapper : ConfigOptionsBaseDTOMapper
    {
        public override T ToDTO<T>(object descriptor)
        {
            ConfigOptionsGeneral desc = descriptor as ConfigOptionsGeneral;

            if (desc == null)
                throw new ArgumentException("Can only convert from ConfigOptionsGeneral.");

            // The DTO is newly made and receives only these two fields; its other members stay at
            // their defaults.
            ConfigOptionsGeneralDTO dto = new ConfigOptionsGeneralDTO();
            dto.MinimumSpaceHost = desc.MinimumSpaceHost;
            dto.FirstTimeRun = desc.FirstTimeRun;

            return (dto as T);
        }

        public override T FromDTO<T>(DTOBase dto, bool thin)
        {
            ConfigOptionsGeneralDTO foreignDTO = dto as ConfigOptionsGeneralDTO;
            // The base call creates the ConfigOptionsGeneral and sets its kind to General. A
            // mismatched DTO fails either inside that call or at the check below.
            ConfigOptionsGeneral desc = base.FromDTO<ConfigOptionsGeneral>(dto, thin);

            if (foreignDTO == null)
                throw new ArgumentException("Can only convert from ConfigOptionsGeneralDTO.");
            if (desc == null)
                throw new InvalidOperationException("Unable to create an instance of type ConfigOptionsGeneral.");

            desc.MinimumSpaceHost = foreignDTO.MinimumSpaceHost;
            desc.FirstTimeRun = foreignDTO.FirstTimeRun;

            return (desc as T);
        }
    }
}
