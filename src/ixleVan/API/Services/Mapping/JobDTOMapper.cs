/*
 * Maps a facade JobDTO onto the API's Job object, filling the fields every job kind shares: name,
 * description, state, status, start and finish times, tasks, parent template and id. The class is
 * abstract, and derived mappers such as ReplicationJobDTOMapper and RestoreJobDTOMapper call this
 * FromDTO with their own job type and then add the job type. The target instance comes from the
 * inherited GetReturnObject<T>, and each task is converted through DescriptorMapper.
 */
using System;

using Zalvitec.ixleVan.Facade.Jobs;
using ixleVan.API.Services.Mapping.NonDTO;

using Enumerations = ixleVan.API.Services.Common.Enumerations;

namespace ixleVan.API.Services.Mapping
{
    public abstract class JobDTOMapper : DescriptorDTOMapper
    {      
        private static JobTaskDTO toDTO<T>(JobService.Task task) where T : Zalvitec.Common.DTO.DTOBase
        {
            return DescriptorMapper.ToDTO<JobTaskDTO>(task);
        }

        public override T FromDTO<T>(Zalvitec.Common.DTO.DTOBase dto, bool thin)
        {
            JobDTO jobDTO = dto as JobDTO;
            JobService.Job vapiObject = GetReturnObject<T>() as JobService.Job;

            if (jobDTO == null)
                throw new ArgumentException("Can only convert from JobTemplateDTO.");
            if (vapiObject == null)
                throw new InvalidOperationException("Unable to create an instance of type Job.");

            vapiObject.JobName = jobDTO.Name;
            vapiObject.Description = jobDTO.Description;
            // State is matched by name against the facade's JobStateTypes, so a name missing there
            // makes Enum.Parse throw ArgumentException; the parsed value is then cast to the API's
            // JobStateType by its underlying number.
            vapiObject.JobState = (Enumerations.JobStateType)Enum.Parse(typeof(Zalvitec.ixleVan.Facade.Enumerations.JobStateTypes), jobDTO.State.ToString());
            // a status the API doesn't name (Running, CompletedWithErrors) is an unexpected one for it
            vapiObject.JobStatus = Enum.IsDefined(typeof(Enumerations.JobStatusType), jobDTO.Status.ToString()) ? (Enumerations.JobStatusType)Enum.Parse(typeof(Enumerations.JobStatusType), jobDTO.Status.ToString()) : Enumerations.JobStatusType.Unknown;
            vapiObject.StartedOn = jobDTO.StartedOn;
            vapiObject.CompletedOn = jobDTO.FinishedOn;
            // Every task goes through DescriptorMapper.FromDTO with the caller's thin flag, so all
            // tasks get the same depth as the job.
            vapiObject.JobTasks = jobDTO.JobTasks.ConvertAll<JobService.Task>(delegate(JobTaskDTO task) { return DescriptorMapper.FromDTO<JobService.Task>(task, thin); });
            vapiObject.ParentJobTemplateID = jobDTO.TemplateVersionID;

            vapiObject.Id = jobDTO.ID.ToString();

            // The as T yields null when the instance can't be cast to T, and the derived mappers
            // turn that null into an ArgumentException.
            return vapiObject as T;
        }
    }
}
