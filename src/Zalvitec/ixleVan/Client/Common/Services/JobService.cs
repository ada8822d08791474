using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Facade;
using Zalvitec.Common;
using Zalvitec.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Scheduling;

namespace Zalvitec.ixleVan.Client.Common.Services
{
    public class JobService : IJobService, IJobProvider, IService
    {
        private IJobProvider _remoteConnectionService;

        public JobService()
        {
            Type provider = typeof(IJobProvider);
           

            _remoteConnectionService = (IJobProvider)Activator.GetObject(provider,
                LocalSettings.ServiceLocation + URICreator.GetURI(provider));              
        }


        public void Dispose()
        {
            _remoteConnectionService = null;
        }

        /// <summary>
        /// Returns all jobs created with a specific template
        /// </summary>
        /// <param name="templateId"></param>
        /// <returns></returns>
        public List<JobDTO> GetAllJobsByTemplateId(Guid templateId)
        {
            return _remoteConnectionService.GetAllJobsByTemplateId(templateId);
        }

        /// <summary>
        /// Returns the current active Job Template
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public JobTemplateDTO GetCurrentJobTemplateByID(Guid id)
        {
            return _remoteConnectionService.GetCurrentJobTemplateByID(id);
        }

        /// <summary>
        /// Removes the JobTemplate
        /// </summary>
        /// <param name="id"></param>
        public void RemoveJobTemplate(Guid id)
        {
            _remoteConnectionService.RemoveJobTemplate(id);
        }

        /// <summary>
        /// Saves a template
        /// </summary>
        /// <param name="jobTemplateDTOs"></param>
        public void SaveJobTemplate(params JobTemplateDTO[] jobTemplateDTOs)
        {
            _remoteConnectionService.SaveJobTemplate(jobTemplateDTOs);
        }



        /// <summary>
        /// Returns the Job Template Listings associated to the VM
        /// </summary>
        /// <param name="virtualizationObjectRefIDs"></param>
        /// <returns></returns>
     
        public List<JobTemplateDTO> GetJobTemplateListings(params string[] virtualizationObjectRefIDs)
        {
            return _remoteConnectionService.GetJobTemplateListings(virtualizationObjectRefIDs);
        }

        public void RunJobTemplateFailoverNow(Guid replicationJobTemplateID, bool synchronizeBeforeFailover)
        {
            _remoteConnectionService.RunJobTemplateFailoverNow(replicationJobTemplateID, synchronizeBeforeFailover);
        }

        public void RunJobTemplateTestFailoverNow(Guid replicationJobTemplateID, bool enableNetwork)
        {
            _remoteConnectionService.RunJobTemplateTestFailoverNow(replicationJobTemplateID, enableNetwork);
        }

        public bool ResumeTestFailoverTask(Guid taskID)
        {
            return _remoteConnectionService.ResumeTestFailoverTask(taskID);
        }

        public List<JobDTO> GetJobListings()
        {
            return _remoteConnectionService.GetJobListings();
        }

        public List<JobDTO> GetJobListingsByTaskState(TaskStateTypes jobTaskState)
        {
            return _remoteConnectionService.GetJobListingsByTaskState(jobTaskState);
        }

        public List<JobDTO> GetJobListingsByState(JobStateTypes jobStateType)
        {
            return _remoteConnectionService.GetJobListingsByState(jobStateType);
        }

        /// <summary>
        /// Returns all of the Job Template Listings
        /// </summary>
        /// <returns></returns>
        public List<JobTemplateDTO> GetJobTemplateListings()
        {
            return _remoteConnectionService.GetJobTemplateListings();
        }

        /// <summary>
        /// Returns all of the Job Template Listings by JobType
        /// </summary>
        /// <param name="jobType"></param>
        /// <returns></returns>
        public List<JobTemplateDTO> GetJobTemplateListings(Facade.Enumerations.JobTypes jobType)
        {
            return _remoteConnectionService.GetJobTemplateListings(jobType);
        }

        /// <summary>
        /// Returns all of the Virtual Machines associated to Tasks
        /// </summary>
        /// <returns></returns>
        public List<TaskVMDTO> GetTaskVMs()
        {
            return _remoteConnectionService.GetTaskVMs();
        }

        #region IJobProvider Members

        void IJobProvider.RunJobTemplateNow(params Guid[] jobTemplateIDs)
        {
            _remoteConnectionService.RunJobTemplateNow(jobTemplateIDs);
        }


        /// <summary>
        /// returns all jobs within the filter shown
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="taskStatusType"></param>
        /// <returns></returns>
        public List<JobDTO> GetRecentJobs(DateTime startDate, DateTime endDate, TaskStatusTypes taskStatusType)
        {
            return _remoteConnectionService.GetRecentJobs(startDate, endDate, taskStatusType);
        }

        public JobTemplateDTO GetHistoricTemplateByTemplateVersionId(Guid key, JobTypes jobType)
        {
            return _remoteConnectionService.GetHistoricTemplateByTemplateVersionId(key, jobType);
        }

        public JobTemplateDTO GetJobTemplateById(Guid key, JobTypes jobType)
        {
            return _remoteConnectionService.GetJobTemplateById(key, jobType);
        }

        /// <summary>
        /// Gets the temple transports by template version id.
        /// </summary>
        /// <param name="templateVersionId">The template version id.</param>
        /// <returns>List of TemplateTransportDTO</returns>
        public List<TemplateTransportDTO> GetTemplateTransportByTemplateVersionId(Guid templateVersionId)
        {
            return _remoteConnectionService.GetTemplateTransportByTemplateVersionId(templateVersionId);
        }

        /// <summary>
        /// Initializes the job views count.
        /// </summary>
        /// <returns>JobViewSummaryDTO with count</returns>
        public JobViewSummaryDTO InitializeCount()
        {
            return _remoteConnectionService.InitializeCount();
        }


        public bool CancelTask(Guid taskID)
        {
            return _remoteConnectionService.CancelTask(taskID);
        }

        public bool CancelJob(Guid jobID)
        {
            return _remoteConnectionService.CancelJob(jobID);
        }

        public bool JobIsRunning(Guid templateVersionId)
        {
            return _remoteConnectionService.JobIsRunning(templateVersionId);
        }

        public void RemoveJobSearchTemplate(JobSearchTemplateDTO jobSearchTemplateDTO)
        {
            _remoteConnectionService.RemoveJobSearchTemplate(jobSearchTemplateDTO);
        }


        public void SaveJobSearchTemplate(JobSearchTemplateDTO jobSearchTemplateDTO)
        {
            _remoteConnectionService.SaveJobSearchTemplate(jobSearchTemplateDTO);
        }

        public void UpdateJobSearchTemplate(JobSearchTemplateDTO jobSearchTemplateDTO)
        {
            _remoteConnectionService.UpdateJobSearchTemplate(jobSearchTemplateDTO);
        }

        public JobSearchTemplateDTO GetJobSearchTemplateById(Guid jobSearchTemplateId)
        {
            return _remoteConnectionService.GetJobSearchTemplateById(jobSearchTemplateId);
        }

        public List<JobSearchTemplateDTO> GetAllJobSearchTemplates()
        {
            return _remoteConnectionService.GetAllJobSearchTemplates();
        }

        /// <summary>
        /// Gets jobs that match search template criteria.
        /// </summary>
        /// <param name="jobSearchTemplateDTO"></param>
        /// <returns></returns>
        public List<JobDTO> JobSearch(JobSearchTemplateDTO jobSearchTemplateDTO)
        {
            return _remoteConnectionService.JobSearch(jobSearchTemplateDTO);
        }

        /// <summary>
        /// Searchs the specified business job search template DTO.
        /// </summary>
        /// <param name="bizJobSearchTemplateDTO">The business job search template DTO.</param>
        /// <returns></returns>
        public List<JobTemplateDTO> TemplateSearch(JobSearchTemplateDTO bizJobSearchTemplateDTO)
        {
            return _remoteConnectionService.TemplateSearch(bizJobSearchTemplateDTO);
        }

        /// <summary>
        /// Read Job and/or Backup log as text by job Guid id and returns results in logText.
        /// Remoting version is used to be able to support remote connection targets
        /// </summary>
        /// <param name="id">Guid id of job</param>
        /// <param name="job">(bool) </param>
        /// <param name="backup">(bool) false will load log file from the migrate folder</param>
        /// <param name="logText">(string) contains all text log information for session</param>
        public void ReadUserLog(Guid id, bool job, bool backup, ref string logText)
        {
            _remoteConnectionService.ReadUserLog(id, job, backup,  ref logText);
        }

        public string ReadUserTaskLog(Guid id, Facade.Enumerations.JobTypes jobType)
        {
            return _remoteConnectionService.ReadUserTaskLog(id, jobType);
        }



        public string ReadUserJobLog(Guid id, Facade.Enumerations.JobTypes jobType)
        {
            return _remoteConnectionService.ReadUserJobLog(id, jobType);
        }

        public int GetErroredJobsCount(DateTime startTime)
        {
            return _remoteConnectionService.GetErroredJobsCount(startTime);
        }

        public int GetErroredTasksCount(DateTime startTime)
        {
            return _remoteConnectionService.GetErroredTasksCount(startTime);
        }

        /// <summary>
        /// Converts the recurrenceDTO instance to standard time and fills in the date of the next occurrence if type is 
        /// media verification job.
        /// </summary>
        /// <param name="recurrenceDTO">The RecurrenceDTO instance.</param>
        /// <returns>The date of the next occurrence if type is media verification job, DateTime.Min otherwise.</returns>
        public DateTime FillNextOccurrence(RecurrenceDTO recurrenceDTO)
        {
            return _remoteConnectionService.FillNextOccurrence(recurrenceDTO);            
        }        

        #endregion

        /// <summary>
        /// Gets all the backup groups of the database
        /// </summary>
        /// <returns>collection of backup groups</returns>
        public List<BackupGroupDTO> GetAllBackupGroups()
        {
            return _remoteConnectionService.GetAllBackupGroups();
        }

        /// <summary>
        /// Gets a particular backup group from the database
        /// </summary>
        /// <param name="Id">Id of the backup group</param>
        /// <returns>BackupGroup : returns a backup group</returns>
        public BackupGroupDTO GetBackupGroupById(Guid Id)
        {
            return _remoteConnectionService.GetBackupGroupById(Id);
        }

        /// <summary>
        /// Removes a particular backup group in the database
        /// </summary>
        /// <param name="group">BackupGroup</param>
        public void RemoveBackupGroup(BackupGroupDTO group)
        {
            _remoteConnectionService.RemoveBackupGroup(group);
        }

        /// <summary>
        /// Saves a particular backup group in the database
        /// </summary>
        /// <param name="group">BackupGroup</param>
        /// <param name="updateClient">Client needs to update</param>
        public void SaveBackupGroup(BackupGroupDTO group, bool updateClient)
        {
            _remoteConnectionService.SaveBackupGroup(group, updateClient);
        }

        /// <summary>
        /// Instructs remote backup group service to load any changes into the cache.
        /// </summary>
        public void RefreshBackupGroups()
        {
            _remoteConnectionService.RefreshBackupGroups();
        }

        public ResourceManagerDTO GetResourcesInUse()
        {
            return _remoteConnectionService.GetResourcesInUse();
        }

        public ForceBackupCases GetForceFullBackupCases(JobTemplateDTO currentTemplate, JobTemplateDTO priorTemplate)
        {
            return _remoteConnectionService.GetForceFullBackupCases(currentTemplate, priorTemplate);
        }

        /// <summary>
        /// Gets the last run a BackupJobTemplateDTO based on the Job Template id.
        /// </summary>
        /// <param name="templateId">The template identifier.</param>
        /// <returns>Template version</returns>
        public BackupJobTemplateDTO GetLastRunBackupTemplateVersion(Guid templateId)
        {
            return _remoteConnectionService.GetLastRunBackupTemplateVersion(templateId);
        }

        /// <summary>
        /// Gets current template version id for the Saved Search form
        /// </summary>
        /// <param name="templateVersionId">Template version identifier.</param>
        /// <returns>GUID</returns>
        public Guid GetCurrentTemplateVersionId(Guid templateVersionId)
        {
            return _remoteConnectionService.GetCurrentTemplateVersionId(templateVersionId);
        }

        public void PurgeData(DateTime dateTime)
        {
            _remoteConnectionService.PurgeData(dateTime);
        }

        #region IService Members

        public void Initialize()
        {
            
        }

        public void Reset()
        {
            
        }

        #endregion
    }
}
