/*
 * Exposes job, job template, backup group, job search template, log, count and purge operations
 * through IJobManager. Each method hands its arguments unchanged to the IJobService reached
 * through the Service member inherited from Manager, and returns whatever the service returns. No
 * method here adds logic, state or a required call order, so validation, results and exceptions
 * all come from the service. Both the class and its constructor are internal, so only code in this
 * assembly can create one.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Scheduling;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Service.Managers.Interfaces;

namespace Zalvitec.ixleVan.Service.Managers
{
    /// <summary>
    /// The class has no access modifier, so it is internal and code outside the assembly cannot
    /// name it directly.
    /// </summary>
    class JobManager  : Manager<IJobService, IJobProvider>, IJobManager
    {
        /// <summary>
        /// The job service goes straight to the Manager base, and the methods below reach it only
        /// through the inherited Service member.
        /// </summary>
        internal JobManager(IJobService jobService)
            : base(jobService)
        {

        }

        public List<JobDTO> GetAllJobsByTemplateId(Guid templateId)
        {
            return Service.GetAllJobsByTemplateId(templateId);
        }

        public JobTemplateDTO GetCurrentJobTemplateByID(Guid id)
        {
            return Service.GetCurrentJobTemplateByID(id);
        }

        public void RemoveJobTemplate(Guid id)
        {
            Service.RemoveJobTemplate(id);
        }

        /// <summary>
        /// A call with no arguments binds to the parameterless overload below, not to this one.
        /// This version runs only when given at least one ID or an explicit array, which is
        /// forwarded as is.
        /// </summary>
        public List<JobTemplateDTO> GetJobTemplateListings(params string[] virtualizationObjectRefIDs)
        {
            return Service.GetJobTemplateListings(virtualizationObjectRefIDs);
        }

        public List<JobTemplateDTO> GetJobTemplateListings()
        {
            return Service.GetJobTemplateListings();
        }

        /// <summary>
        /// An enum argument can never bind to the params string overload, so each of the three
        /// listing overloads is chosen without ambiguity.
        /// </summary>
        public List<JobTemplateDTO> GetJobTemplateListings(JobTypes jobType)
        {
            return Service.GetJobTemplateListings(jobType);
        }

        /// <summary>
        /// If no templates are given, params supplies an empty array, and that array is forwarded
        /// like any other.
        /// </summary>
        public void SaveJobTemplate(params JobTemplateDTO[] jobTemplateDTOs)
        {
            Service.SaveJobTemplate(jobTemplateDTOs);
        }

        /// <summary>
        /// Several template IDs go to the service in a single call, and an empty argument list
        /// becomes a zero-length array.
        /// </summary>
        public void RunJobTemplateNow(params Guid[] jobTemplateIDs)
        {
            Service.RunJobTemplateNow(jobTemplateIDs);
        }

        /// <summary>
        /// The synchronize flag is passed through untouched. Whether synchronizing happens, and in
        /// what order, is left to the service.
        /// </summary>
        public void RunJobTemplateFailoverNow(Guid replicationJobTemplateID, Boolean synchronizeBeforeFailover)
        {
            Service.RunJobTemplateFailoverNow(replicationJobTemplateID, synchronizeBeforeFailover);
        }

        public void RunJobTemplateTestFailoverNow(Guid replicationJobTemplateID, Boolean enableNetwork)
        {
            Service.RunJobTemplateTestFailoverNow(replicationJobTemplateID, enableNetwork);
        }

        /// <summary>
        /// The Boolean result comes straight from the service. This layer neither retries nor
        /// translates it.
        /// </summary>
        public Boolean ResumeTestFailoverTask(Guid taskID)
        {
            return Service.ResumeTestFailoverTask(taskID);
        }

        /// <summary>
        /// Both bounds are forwarded exactly as given. Nothing here checks that startDate precedes
        /// endDate or adjusts their DateTimeKind.
        /// </summary>
        public List<JobDTO> GetRecentJobs(DateTime startDate, DateTime endDate, TaskStatusTypes taskStatusType)
        {
            return Service.GetRecentJobs(startDate, endDate, taskStatusType);
        }

        public JobTemplateDTO GetHistoricTemplateByTemplateVersionId(Guid key, JobTypes jobType)
        {
            return Service.GetHistoricTemplateByTemplateVersionId(key, jobType);
        }

        public JobTemplateDTO GetJobTemplateById(Guid key, JobTypes jobType)
        {
            return Service.GetJobTemplateById(key, jobType);
        }

        public List<JobDTO> GetJobListings()
        {
            return Service.GetJobListings();
        }

        public List<JobDTO> GetJobListingsByTaskState(TaskStateTypes jobTaskState)
        {
            return Service.GetJobListingsByTaskState(jobTaskState);
        }

        public List<JobDTO> GetJobListingsByState(JobStateTypes jobState)
        {
            return Service.GetJobListingsByState(jobState);
        }

        public DateTime FillNextOccurrence(RecurrenceDTO recurrenceDTO)
        {
            return Service.FillNextOccurrence(recurrenceDTO);
        }

        public List<BackupGroupDTO> GetAllBackupGroups()
        {
            return Service.GetAllBackupGroups();
        }

        public BackupGroupDTO GetBackupGroupById(Guid Id)
        {
            return Service.GetBackupGroupById(Id);
        }

        public void RemoveBackupGroup(BackupGroupDTO group)
        {
            Service.RemoveBackupGroup(group);
        }

        /// <summary>
        /// updateClient travels with the group unchanged, and its effect is decided entirely in the
        /// service.
        /// </summary>
        public void SaveBackupGroup(BackupGroupDTO group, bool updateClient)
        {
            Service.SaveBackupGroup(group, updateClient);
        }

        public void RefreshBackupGroups()
        {
            Service.RefreshBackupGroups();
        }

        public ResourceManagerDTO GetResourcesInUse()
        {
            return Service.GetResourcesInUse();
        }

        public List<TaskVMDTO> GetTaskVMs()
        {
            return Service.GetTaskVMs();
        }

        public JobViewSummaryDTO InitializeCount()
        {
            return Service.InitializeCount();
        }

        /// <summary>
        /// Cancelling a task and cancelling a job are separate service calls keyed by different
        /// IDs, and each returns the service's Boolean as is.
        /// </summary>
        public Boolean CancelTask(Guid taskID)
        {
            return Service.CancelTask(taskID);
        }

        public Boolean CancelJob(Guid jobID)
        {
            return Service.CancelJob(jobID);
        }

        public Boolean JobIsRunning(Guid templateVersionId)
        {
            return Service.JobIsRunning(templateVersionId);
        }
        /// <summary>
        /// Each search template operation below hands its DTO or ID to the service in one call, so
        /// none is batched or ordered against another here.
        /// </summary>
        public void RemoveJobSearchTemplate(JobSearchTemplateDTO jobSearchTemplateDTO)
        {
            Service.RemoveJobSearchTemplate(jobSearchTemplateDTO);
        }
        public void SaveJobSearchTemplate(JobSearchTemplateDTO jobSearchTemplateDTO)
        {
            Service.SaveJobSearchTemplate(jobSearchTemplateDTO);
        }
        public void UpdateJobSearchTemplate(JobSearchTemplateDTO jobSearchTemplateDTO)
        {
            Service.UpdateJobSearchTemplate(jobSearchTemplateDTO);
        }
        public JobSearchTemplateDTO GetJobSearchTemplateById(Guid jobSearchTemplateId)
        {
            return Service.GetJobSearchTemplateById(jobSearchTemplateId);
        }
        public List<JobSearchTemplateDTO> GetAllJobSearchTemplates()
        {
            return Service.GetAllJobSearchTemplates();
        }

        public List<JobDTO> JobSearch(JobSearchTemplateDTO jobSearchTemplateDTO)
        {
            return Service.JobSearch(jobSearchTemplateDTO);
        }

        public List<JobTemplateDTO> TemplateSearch(JobSearchTemplateDTO bizJobSearchTemplateDTO)
        {
            return Service.TemplateSearch(bizJobSearchTemplateDTO);
        }

        /// <summary>
        /// logText is a ref argument, so whatever the service assigns to it is what the caller's
        /// variable holds afterwards. C# requires the caller to initialize it before the call.
        /// </summary>
        public void ReadUserLog(Guid id, Boolean job, Boolean backup, ref String logText)
        {
            Service.ReadUserLog(id, job, backup, ref logText);
        }

        public String ReadUserTaskLog(Guid id, JobTypes jobType)
        {
            return Service.ReadUserTaskLog(id, jobType);
        }

        public String ReadUserJobLog(Guid id, JobTypes jobType)
        {
            return Service.ReadUserJobLog(id, jobType);
        }

        /// <summary>
        /// startTime is forwarded as given, with no time zone or Kind conversion, and the Int32
        /// count is returned unchanged.
        /// </summary>
        public Int32 GetErroredJobsCount(DateTime startTime)
        {
            return Service.GetErroredJobsCount(startTime);
        }

        public Int32 GetErroredTasksCount(DateTime startTime)
        {
            return Service.GetErroredTasksCount(startTime);
        }

        /// <summary>
        /// The templates are passed in the order received, current first and prior second. Neither
        /// is screened for null here.
        /// </summary>
        public ForceBackupCases GetForceFullBackupCases(JobTemplateDTO currentTemplate, JobTemplateDTO priorTemplate)
        {
            return Service.GetForceFullBackupCases(currentTemplate, priorTemplate);
        }

        public BackupJobTemplateDTO GetLastRunBackupTemplateVersion(Guid templateId)
        {
            return Service.GetLastRunBackupTemplateVersion(templateId);
        }

        public Guid GetCurrentTemplateVersionId(Guid templateVersionId)
        {
            return Service.GetCurrentTemplateVersionId(templateVersionId);
        }

        public List<TemplateTransportDTO> GetTemplateTransportByTemplateVersionId(Guid templateVersionId)
        {
            return Service.GetTemplateTransportByTemplateVersionId(templateVersionId);
        }

        /// <summary>
        /// The cutoff is forwarded unchanged, and the choice of which data to purge is made
        /// entirely by the service.
        /// </summary>
        public void PurgeData(DateTime dateTime)
        {
            Service.PurgeData(dateTime);
        }
    }
}
