/*
 * Turns a facade JobTaskStatusDTO, with any nested children, into the API's TaskStatus tree.
 * Scalar fields are copied under their API names, and state and status go through the enum
 * converters. Each child DTO is handed to DescriptorMapper.FromDTO with the same thin flag and
 * appended, so the depth of the result follows the depth of the DTO.
 */
using System;
using ixleVan.API.Types.Job;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Repositories;
using ixleVan.API.Types.Storage;
using ixleVan.API.Services.Mapping.NonDTO;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Replication;
using ixleVan.API.Services.Common.Enumerations.Converters;
using Zalvitec.ixleVan.Facade.Scheduling;
using ixleVan.API.Types.Common;
using ixleVan.API.Services.JobService;
using ixleVan.API.Services.JobService.Restore;
using ixleVan.API.Services.JobService.Backup;
using ixleVan.API.Services.JobService.Replication;
using ixleVan.API.Services.RepositoryService;
using ixleVan.API.Types;
using Zalvitec.ixleVan.Client.Common;

namespace ixleVan.API.Services.Mapping
{
    public class TaskStatusDTOMapper : DescriptorDTOMapper
    {
        public override T FromDTO<T>(Zalvitec.Common.DTO.DTOBase dto, bool thin)
        {
            // Any other DTO type, or null, fails this cast and is rejected with ArgumentException.
            JobTaskStatusDTO jobTaskStatusDTO = dto as JobTaskStatusDTO;
            if (jobTaskStatusDTO == null)
            {
                throw new ArgumentException("Can only convert from JobTaskStatusDTO.");
            }

            // Names differ between the two sides: Started and Completed become StartTime and
            // EndTime, PercentCompleted becomes PercentComplete, and BytesRead becomes ByteRead.
            // Id is not filled here.
            Services.JobService.TaskStatus TaskStatus = new Services.JobService.TaskStatus()
                                                                      {
                                                                          Name = jobTaskStatusDTO.Name,
                                                                          StartTime = jobTaskStatusDTO.Started,
                                                                          EndTime = jobTaskStatusDTO.Completed,
                                                                          Error = jobTaskStatusDTO.Error,
                                                                          PercentComplete = jobTaskStatusDTO.PercentCompleted,
                                                                          ByteRead = jobTaskStatusDTO.BytesRead,
                                                                          BytesWritten = jobTaskStatusDTO.BytesWritten,
                                                                          BytesReadPerSecond = jobTaskStatusDTO.BytesReadPerSecond,
                                                                          BytesWrittenPerSecond = jobTaskStatusDTO.BytesWrittenPerSecond,
                                                                          Duration = jobTaskStatusDTO.Duration,
                                                                          State = TaskStateTypeConverter.ToVapiEnum(jobTaskStatusDTO.State),
                                                                          Status = Services.Common.Enumerations.Converters.TaskStatusTypeConverter.ToVapiEnum(jobTaskStatusDTO.Status),
                                                                          SampleRate = jobTaskStatusDTO.SampleRate,
                                                                      };


            // A null child list is skipped; the result then exposes an empty ChildTasks, because
            // its getter creates the list on first read.
            if (jobTaskStatusDTO.ChildTasks != null)
            {
                foreach (Zalvitec.ixleVan.Facade.Jobs.JobTaskStatusDTO childJob in jobTaskStatusDTO.ChildTasks)
                {
                    // Children are appended in DTO order, each mapped through the shared
                    // DescriptorMapper rather than directly by this instance.
                    TaskStatus.ChildTasks.Add(DescriptorMapper.FromDTO<Services.JobService.TaskStatus>(childJob, thin));
                }
            }

            // Because this uses as, a T that TaskStatus cannot be reference-converted to yields
            // null instead of an exception.
            return TaskStatus as T;
        }
    }
}
