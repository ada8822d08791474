/*
 * Converts the resource limits between ConfigOptionsResources and its DTO in both directions.
 * These are six task counts, for the ixleVan, LUN, host, repository, local and VA levels.
 */
using System;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Facade.DTO;
using ixleVan.API.Services.Common;

namespace ixleVan.API.Services.Mapping
{
    public class ConfigOptionsResourcesDTOMapper : ConfigOptionsBaseDTOMapper
    {
        public override T ToDTO<T>(object descriptor)
        {
            ConfigOptionsResources desc = descriptor as ConfigOptionsResources;

            if (desc == null)
                throw new ArgumentException("Can only convert from ConfigOptionsResources.");

            // The same six fields are listed here and in FromDTO. A count added to one direction
            // and not the other is lost on a round trip.
            ConfigOptionsResourcesDTO dto = new ConfigOptionsResourcesDTO();
            dto.NumberTasksIxleVan = desc.NumberTasksIxleVan;
            dto.NumberTasksLUN = desc.NumberTasksLUN;
            dto.NumberTasksHost = desc.NumberTasksHost;
            dto.NumberTasksRepository = desc.NumberTasksRepository;
            dto.NumberTasksLocal = desc.NumberTasksLocal;
            dto.NumberTasksVA = desc.NumberTasksVA;

            return (dto as T);
        }

        public override T FromDTO<T>(DTOBase dto, bool thin)
        {
            ConfigOptionsResourcesDTO foreignDTO = dto as ConfigOptionsResourcesDTO;
            // The base call creates the instance and sets the Resources kind. A DTO of another
            // configuration kind is rejected only at the check below, after that call.
            ConfigOptionsResources desc = base.FromDTO<ConfigOptionsResources>(dto, thin);

            if (foreignDTO == null)
                throw new ArgumentException("Can only convert from ConfigOptionsResourcesDTO.");
            if (desc == null)
                throw new InvalidOperationException("Unable to create an instance of type ConfigOptionsResources.");

            desc.NumberTasksIxleVan = foreignDTO.NumberTasksIxleVan;
            desc.NumberTasksLUN = foreignDTO.NumberTasksLUN;
            desc.NumberTasksHost = foreignDTO.NumberTasksHost;
            desc.NumberTasksRepository = foreignDTO.NumberTasksRepository;
            desc.NumberTasksLocal = foreignDTO.NumberTasksLocal;
            desc.NumberTasksVA = foreignDTO.NumberTasksVA;

            return (desc as T);
        }
    }
}
