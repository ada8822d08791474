/*
 * Saves job tasks singly or in a batch. Queries them by job, by job type and status, by errored
 * count or aborted tasks since a time, and as the last good replication task of a template.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Database.DataManager.Interface
{
    public interface ITaskDataManager
    {
        void Save(JobTaskDTO bizJobTaskDto);
        void Save(List<JobTaskDTO> bizJobTaskDTOs);
		List<JobTaskDTO> GetTasksByJobId(Guid jobId);
		/// <summary>
		/// Unlike the per-kind task managers, this status query also takes a JobTypes value.
		/// </summary>
		List<JobTaskDTO> GetTasksByJobIdAndTaskStatus(Guid jobId, JobTypes jobType, TaskStatusTypes taskStatusType);
        int GetErroredTasksCount(DateTime time);

        ReplicationJobTaskDTO GetReplicationLastGoodTaskDataByTemplateId(Guid templateId);

        List<JobTaskDTO> GetTasksByJobIdAndTaskStatusSparse(Guid guid, TaskStatusTypes taskStatusType);

        /// <summary>
        /// Returns JobTaskDTO items, filtered only by a starting DateTime.
        /// </summary>
        List<JobTaskDTO> GetAbortedTaskIdsSince(DateTime dateTime);
    }
}
