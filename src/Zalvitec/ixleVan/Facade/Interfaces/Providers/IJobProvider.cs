/*
 * Fronts job templates, the jobs run from them and their tasks. It saves, lists, searches and
 * removes templates, starts runs, failovers and test failovers, cancels jobs and tasks, and reads
 * user logs. It also counts errored jobs and tasks since a given time. Several calls key on a
 * template version id rather than a template id. It also manages saved job searches and backup
 * groups, fills next occurrences for recurrences, reports resources in use and purges data for a
 * given date.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Scheduling;

namespace Zalvitec.ixleVan.Facade.Interfaces.Providers
{
    public interface IJobProvider
    {
        List<JobDTO> GetAllJobsByTemplateId(Guid templateId);
        /// <summary>
        /// Takes any number of template DTOs in one call; RunJobTemplateNow below likewise accepts
        /// several template ids.
        /// </summary>
        void SaveJobTemplate(params JobTemplateDTO[] jobTemplateDTOs);
        /// <summary>
        /// This overload filters by virtualization object reference ids; two other overloads list
        /// all templates or those of one job type.
        /// </summary>
        List<JobTemplateDTO> GetJobTemplateListings(params string[] virtualizationObjectRefIDs);
        List<JobDTO> GetJobListings();
        List<JobDTO> GetJobListingsByState(JobStateTypes jobState);
        List<JobDTO> GetJobListingsByTaskState(TaskStateTypes jobTaskState);
        List<JobTemplateDTO> GetJobTemplateListings();
        List<JobTemplateDTO> GetJobTemplateListings(JobTypes jobType);
        List<TaskVMDTO> GetTaskVMs();
        void RunJobTemplateNow(params Guid[] jobTemplateIDs);
        /// <summary>
        /// Failover and test failover each take a single replication template id, with a
        /// synchronize flag or a network flag respectively. ResumeTestFailoverTask works by task id
        /// instead and returns a bool.
        /// </summary>
        void RunJobTemplateFailoverNow(Guid replicationJobTemplateID, bool synchronizeBeforeFailover);
        void RunJobTemplateTestFailoverNow(Guid replicationJobTemplateID, bool enableNetwork);
        bool ResumeTestFailoverTask(Guid taskID);
        /// <summary>
        /// Filters jobs by a start date, an end date and a task status type.
        /// </summary>
        List<JobDTO> GetRecentJobs(DateTime startDate, DateTime endDate, TaskStatusTypes taskStatusType);

        void RemoveJobTemplate(Guid id);
        /// <summary>
        /// In conjunction with GetAllJobsByTemplateId
        /// </summary>
        /// <param name="key"></param>
        /// <param name="jobType"></param>
        /// <returns></returns>
        JobTemplateDTO GetHistoricTemplateByTemplateVersionId(Guid key, JobTypes jobType);
        /// <summary>
        /// This and the historic lookup above both need the job type alongside the Guid, while
        /// GetCurrentJobTemplateByID below takes the id alone.
        /// </summary>
        JobTemplateDTO GetJobTemplateById(Guid key, JobTypes jobType);
        JobViewSummaryDTO InitializeCount();
        /// <summary>
        /// CancelTask and CancelJob each take a single id and return a bool result.
        /// </summary>
        bool CancelTask(Guid taskID);
        bool CancelJob(Guid jobID);
        /// <summary>
        /// Checks by template version id, not by template id.
        /// </summary>
        bool JobIsRunning(Guid templateVersionId);
        /// <summary>
        /// Saved job searches have remove, save, update, get-by-id and get-all calls. JobSearch and
        /// TemplateSearch below run one against jobs or templates.
        /// </summary>
        void RemoveJobSearchTemplate(JobSearchTemplateDTO jobSearchTemplateDTO);
        void SaveJobSearchTemplate(JobSearchTemplateDTO jobSearchTemplateDTO);
        void UpdateJobSearchTemplate(JobSearchTemplateDTO jobSearchTemplateDTO);
        JobSearchTemplateDTO GetJobSearchTemplateById(Guid jobSearchTemplateId);
        List<JobSearchTemplateDTO> GetAllJobSearchTemplates();

        /// <summary>
        /// Compares a current template with a prior one and returns a ForceBackupCases value.
        /// </summary>
        ForceBackupCases GetForceFullBackupCases(JobTemplateDTO currentTemplate, JobTemplateDTO priorTemplate);
        BackupJobTemplateDTO GetLastRunBackupTemplateVersion(Guid templateId);

        List<JobDTO> JobSearch(JobSearchTemplateDTO bizJobSearchTemplateDTO);
        List<JobTemplateDTO> TemplateSearch(JobSearchTemplateDTO bizJobSearchTemplateDTO);

        /// <summary>
        /// Unlike the two readers below, this passes the text back through a ref parameter and
        /// selects by job and backup flags instead of a JobTypes value.
        /// </summary>
        void ReadUserLog(Guid id, bool job, bool backup, ref string logText);
        string ReadUserTaskLog(Guid id, JobTypes jobType);
        string ReadUserJobLog(Guid id, JobTypes jobType);
        JobTemplateDTO GetCurrentJobTemplateByID(Guid id);

        /// <summary>
        /// Gets the daily summary count.
        /// </summary>
        /// <param name="startTime">The start time.</param>
        /// <returns></returns>
        int GetErroredJobsCount(DateTime startTime);


        /// <summary>
        /// Gets the daily summary count.
        /// </summary>
        /// <param name="startTime">The start time.</param>
        /// <returns></returns>
        int GetErroredTasksCount(DateTime startTime);

        /// <summary>
        /// Fills the nextoccurrence field.
        /// </summary>
        /// <param name="recurrenceDTO">The recurrence DTO.</param>
        /// <returns></returns>
        DateTime FillNextOccurrence(RecurrenceDTO recurrenceDTO);

        /// <summary>
        /// Takes one template version id and returns another Guid; JobIsRunning and
        /// GetTemplateTransportByTemplateVersionId also key on version ids.
        /// </summary>
        Guid GetCurrentTemplateVersionId(Guid templateVersionId);

        /// <summary>
        /// Backup groups can be listed, fetched by id, removed, saved with the updateCilent flag
        /// and refreshed.
        /// </summary>
        List<BackupGroupDTO> GetAllBackupGroups();

        BackupGroupDTO GetBackupGroupById(Guid Id);

        void RemoveBackupGroup(BackupGroupDTO group);

        void SaveBackupGroup(BackupGroupDTO group, bool updateCilent);

        void RefreshBackupGroups();

		/// <summary>
		/// Returns the transport entries for one template version id.
		/// </summary>
		List<TemplateTransportDTO> GetTemplateTransportByTemplateVersionId(Guid templateVersionId);
        /// <summary>
        /// Returns a single DTO summarising resources in use.
        /// </summary>
        ResourceManagerDTO GetResourcesInUse();

        /// <summary>
        /// Purges the data.
        /// </summary>
        /// <param name="dateTime">The date time.</param>
        void PurgeData(DateTime dateTime);
    }
}
