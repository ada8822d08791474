/*
 * Converts the task timeout setting between ConfigOptionsTimeout and ConfigOptionsTimeoutDTO.
 */
using System;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Facade.DTO;
using ixleVan.API.Services.Common;

namespace ixleVan.API.Services.Mapping
{
    public class ConfigOptionsTimeoutDTOMapper : ConfigOptionsBaseDTOMapper
    {
        public override T ToDTO<T>(object descriptor)
        {
            ConfigOptionsTimeout desc = descriptor as ConfigOptionsTimeout;

            if (desc == null)
                throw new ArgumentException("Can only convert from ConfigOptionsTimeout.");

            // The new DTO carries TaskTimeout alone; its other members stay at their defaults.
            ConfigOptionsTimeoutDTO dto = new ConfigOptionsTimeoutDTO();
            dto.TaskTimeout = desc.TaskTimeout;

            return (dto as T);
        }

        public override T FromDTO<T>(DTOBase dto, bool thin)
        {
            ConfigOptionsTimeoutDTO foreignDTO = dto as ConfigOptionsTimeoutDTO;
            // The base mapper creates the ConfigOptionsTimeout and tags it Timeout before the type
            // check. A non-configuration DTO fails inside that call with ArgumentException;
            // another configuration kind fails at the check below.
            ConfigOptionsTimeout desc = base.FromDTO<ConfigOptionsTimeout>(dto, thin);

            if (foreignDTO == null)
                throw new ArgumentException("Can only convert from ConfigOptionsTimeoutDTO.");
            if (desc == null)
                throw new InvalidOperationException("Unable to create an instance of type ConfigOptionsTimeout.");

            desc.TaskTimeout = foreignDTO.TaskTimeout;

            return (desc as T);
        }
    }
}
