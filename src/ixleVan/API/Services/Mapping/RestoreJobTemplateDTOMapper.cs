/*
 * Maps a restore job template between its API descriptor and RestoreJobTemplateDTO. Fields common
 * to all job templates go through the JobTemplateDTOMapper base, using MapToDTO in one direction
 * and base.FromDTO in the other. This class adds the restore flags, the save point list and the
 * transport configuration. Each save point is converted by RestoreSavePointDTOMapper and the
 * transport configuration by TransportConfigurationDTOMapper.
 */
using System;
using System.Collections.Generic;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Facade.Jobs;
using RestoreSavePointDescriptor = ixleVan.API.Types.Job.RestoreSavePoint;
using RestoreSavePointDTO = Zalvitec.ixleVan.Facade.Jobs.RestoreSavePointDTO;
using RestoreJobTemplateDescriptor= ixleVan.API.Types.Job.RestoreJobTemplate;

namespace ixleVan.API.Services.Mapping
{
    public class RestoreJobTemplateDTOMapper : JobTemplateDTOMapper
    {
        /// <summary>
        /// Converts a <see cref="RestoreJobTemplateDescriptor"/> back into a <see cref="RestoreJobTemplateDTO"/>
        /// </summary>
        public override T ToDTO<T>(object descriptor)
        {
            RestoreJobTemplateDescriptor desc = descriptor as RestoreJobTemplateDescriptor;

            if (desc == null)
                throw new ArgumentException("Can only operate on RestoreJobTemplate and return RestoreJobTemplateDTO.");

            // The descriptor Id must parse as a Guid. The DTO is created with that ID, the base
            // mapping fills the common fields, and the result is cast back to
            // RestoreJobTemplateDTO.
            RestoreJobTemplateDTO restoreDTO = (RestoreJobTemplateDTO)MapToDTO(desc, new RestoreJobTemplateDTO(new Guid(desc.Id)));

            // The flags are converted by name, parsed against RestoreFlagTypes. A name that enum
            // lacks throws ArgumentException.
            restoreDTO.Flags = (RestoreFlagTypes)Enum.Parse(typeof(RestoreFlagTypes), desc.RestoreFlags.ToString());
            restoreDTO.SavePointSet = new RestoreSavePointSetDTO();
            // Save points are added in SavePointList order, one DTO each.
            foreach (RestoreSavePointDescriptor savepoint in desc.SavePointList)
            {
                restoreDTO.SavePointSet.SavePoints.Add(global::ixleVan.API.Services.Mapping.NonDTO.RestoreSavePointDTOMapper.ToDTO(savepoint));
            }

            restoreDTO.TransportConfiguration = TransportConfigurationDTOMapper.ToDTO(desc.TransportConfiguration);
            return restoreDTO as T;
        }

        /// <summary>
        /// Given a dto return a descriptor. If thin is true a thin object will be returned.
        /// </summary>
        public override T FromDTO<T>(DTOBase dto, bool thin)
        {
           // The base class creates the descriptor and fills its common template fields. Either a
           // null result from the base or a dto of another type ends in ArgumentException.
           RestoreJobTemplateDescriptor  descriptor = base.FromDTO<RestoreJobTemplateDescriptor>(dto, thin);
           RestoreJobTemplateDTO restoreDTO = dto as RestoreJobTemplateDTO;
            if (descriptor == null || restoreDTO == null )
                throw new ArgumentException("Can only operate on RestoreJobTemplateDTO and return RestoreJobTemplate.");

            // The flag name is parsed against the facade RestoreFlagTypes, and the result is cast
            // to the API RestoreFlags by underlying value.
            descriptor.RestoreFlags = (global::ixleVan.API.Types.Job.RestoreFlags)Enum.Parse(typeof(RestoreFlagTypes), restoreDTO.Flags.ToString());
            descriptor.SavePointList = new List<RestoreSavePointDescriptor>();
            // Each entry is cast to RestoreSavePointDTO, so any other RestoreSavePointBaseDTO
            // subtype throws InvalidCastException. The thin flag is passed on, so a thin template
            // carries thin save points.
            foreach (RestoreSavePointBaseDTO savepoint in restoreDTO.SavePointSet)
            {
                descriptor.SavePointList.Add(global::ixleVan.API.Services.Mapping.NonDTO.RestoreSavePointDTOMapper.FromDTO((RestoreSavePointDTO)savepoint, thin));
            }

            descriptor.TransportConfiguration = TransportConfigurationDTOMapper.FromDTO(restoreDTO.TransportConfiguration);
            return descriptor as T;
        }
    }
}
