/*
 * Saves jobs and queries them by id, by job kind, by date range and task status, or by a saved
 * search template. It also declares maintenance calls for stranded jobs and data purging.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Database.DataManager.Interface
{
    public interface IJobDataManager
    {
        void Save(JobDTO bizDto);
        JobDTO GetJob(Guid key);
        List<BackupJobDTO> GetBackupJobs();
        List<RestoreJobDTO> GetRestoreJobs();
        /// <summary>
        /// startDate and endDate bound the range, and taskStatusType filters it.
        /// </summary>
        List<JobDTO> GetRecentJobs(DateTime startDate, DateTime endDate, TaskStatusTypes taskStatusType);
		List<JobDTO> Search(JobSearchTemplateDTO jobSearchTemplateDTO);
        int GetErroredJobsCount(DateTime time);

        void CleanUpStrandedJobs();

        List<JobDTO> GetRecentJobsSparse(DateTime startDate, DateTime endDate, TaskStatusTypes taskStatusType);

        /// <summary>
        /// Takes a single DateTime as its only argument.
        /// </summary>
        void PurgeData(DateTime dateTime);
    }
}
