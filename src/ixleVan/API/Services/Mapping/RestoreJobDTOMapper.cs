/*
 * Extends the common job mapping for restore jobs. JobDTOMapper.FromDTO fills the shared fields
 * into a RestoreJob, and this mapper then sets JobType.
 */
using System;

using Zalvitec.ixleVan.Facade.Jobs;

using ixleVan.API.Services.JobService.Restore;

using JobType = ixleVan.API.Types.Job.JobType;
using Enumerations = Zalvitec.ixleVan.Facade.Enumerations;

namespace ixleVan.API.Services.Mapping
{
    public class RestoreJobDTOMapper : JobDTOMapper
    {
        public override T FromDTO<T>(Zalvitec.Common.DTO.DTOBase dto, bool thin)
        {            
            RestoreJob vapiObject = base.FromDTO<RestoreJob>(dto, thin);
            RestoreJobDTO restoreJobDTO = dto as RestoreJobDTO;

            
            // A base result that isn't a RestoreJob, or a DTO that isn't a RestoreJobDTO, ends in
            // ArgumentException.
            if (vapiObject == null || restoreJobDTO == null)
                throw new ArgumentException("Can only operate on RestoreJobDTO and return RestoreJob.");

            // The name is matched against the facade's JobTypes, so Enum.Parse throws if it is
            // absent there, and the result is then cast to the API's JobType by underlying value.
            vapiObject.JobType = (JobType) Enum.Parse(typeof(Enumerations.JobTypes), restoreJobDTO.JobType.ToString());

            return vapiObject as T;
        }
    }
}
