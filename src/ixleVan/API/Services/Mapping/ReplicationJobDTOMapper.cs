/*
 * Extends the common job mapping for replication jobs. JobDTOMapper.FromDTO fills the shared
 * fields into a ReplicationJob, and this mapper adds the job type.
 */
using System;

using Zalvitec.ixleVan.Facade.Jobs;

using ixleVan.API.Services.JobService.Replication;

using Enumerations = Zalvitec.ixleVan.Facade.Enumerations;

using JobType = ixleVan.API.Types.Job.JobType;


namespace ixleVan.API.Services.Mapping
{
    public class ReplicationJobDTOMapper : JobDTOMapper
    {
        public override T FromDTO<T>(Zalvitec.Common.DTO.DTOBase dto, bool thin)
        {            
            ReplicationJob vapiObject = base.FromDTO<ReplicationJob>(dto, thin);
            ReplicationJobDTO replicationJobDTO = dto as ReplicationJobDTO;

            
            // A base result that isn't a ReplicationJob, or a DTO that isn't a ReplicationJobDTO,
            // ends in ArgumentException.
            if (vapiObject == null || replicationJobDTO == null)
                throw new ArgumentException("Can only operate on ReplicationJobTemplateDTO and return ReplicationJobTemplate.");


            // Job type is matched by name against the facade's JobTypes, then cast to the API's
            // JobType by underlying value.
            vapiObject.JobType = (JobType)Enum.Parse(typeof(Enumerations.JobTypes), replicationJobDTO.JobType.ToString());

            return vapiObject as T;
        }
    }
}
