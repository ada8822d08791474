/*
 * Wraps a remote IJobProvider behind a local class of the same interface. The constructor resolves
 * a .NET Remoting proxy once and stores it in remoteService, and most members then pass their
 * arguments unchanged to that proxy and return whatever it returns. Nothing is cached, mapped or
 * validated here, so null, empty or out-of-range arguments reach the remote side as given, and its
 * exceptions propagate to the caller. The regions only group members; once construction has
 * succeeded, members can be called in any order.
 */
using System;
using ixleVan.API.Services.Mapping;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using ixleVan.API.Types.Job;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade;
using System.Collections.Generic;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.Common;
using Zalvitec.Common.DTO;
using Gurock.SmartInspect;

namespace ixleVan.API.Services.JobService
{
    public class RemotedJobServiceProxy : IJobProvider
    {
        /// <summary>
        /// The remote endpoint that every forwarding member calls. It is readonly and assigned only
        /// in the constructor, so one instance talks to one address for its whole life.
        /// </summary>
        private readonly IJobProvider remoteService;

        /// <summary>
        /// Construction does not contact the server: Activator.GetObject only builds a transparent
        /// proxy. An unreachable or wrong address therefore usually surfaces as an exception on the
        /// first forwarded call rather than here.
        /// </summary>
        public RemotedJobServiceProxy()
        {
            // The try/finally keeps the SmartInspect enter and leave entries paired, so
            // LeaveMethod is logged even when building the URL or the proxy throws.
            try
            {
                SiAuto.Main.EnterMethod("RemotedJobServiceProxy");
                SiAuto.Main.LogDebug("Getting Remote Job Service Instance.");

                // The interface type is used twice: as the proxy type passed to GetObject and as
                // the key that URICreator turns into the object's URI.
                Type objectType = typeof(IJobProvider);

                // The URL is plain string concatenation with no separator added, so
                // ServiceLocation and the URI part must together form a valid remoting address.
                // The cast works because GetObject returns a proxy for the requested interface
                // type.
                remoteService = (IJobProvider)Activator.GetObject(objectType, LocalSettings.ServiceLocation + Zalvitec.Common.URICreator.GetURI(objectType));

                SiAuto.Main.LogDebug("OK.");
            }
            finally
            {
                SiAuto.Main.LeaveMethod("RemotedJobServiceProxy");
            }
        }

        #region Job Template
        public List<JobDTO> GetAllJobsByTemplateId(Guid templateId)
        {
            return remoteService.GetAllJobsByTemplateId(templateId);
        }

        public JobTemplateDTO GetCurrentJobTemplateByID(Guid id)
        {
            return remoteService.GetCurrentJobTemplateByID(id);
        }

        /// <summary>
        /// The params array is forwarded as one array, so several templates travel in a single
        /// remote call. Calling with no arguments sends an empty array, not null.
        /// </summary>
        public void SaveJobTemplate(params JobTemplateDTO[] jobTemplateDTOs)
        {
            remoteService.SaveJobTemplate(jobTemplateDTOs);
        }

        /// <summary>
        /// For a call with no arguments, C# picks the parameterless GetJobTemplateListings overload
        /// below, because it prefers a candidate that needs no params expansion. This overload is
        /// reached only with at least one string or an explicit array.
        /// </summary>
        public List<JobTemplateDTO> GetJobTemplateListings(params string[] virtualizationObjectRefIDs)
        {
            return remoteService.GetJobTemplateListings(virtualizationObjectRefIDs);
        }
        #endregion

        #region Jobs
        public List<JobDTO> GetJobListings()
        {
            return remoteService.GetJobListings();
        }

        public List<JobDTO> GetJobListingsByState(JobStateTypes jobState)
        {
            return remoteService.GetJobListingsByState(jobState);
        }

        public List<JobDTO> GetJobListingsByTaskState(TaskStateTypes jobTaskState)
        {
            return remoteService.GetJobListingsByTaskState(jobTaskState);
        }

        public List<JobTemplateDTO> GetJobTemplateListings()
        {
            return remoteService.GetJobTemplateListings();
        }

        public List<JobTemplateDTO> GetJobTemplateListings(JobTypes jobType)
        {
            return remoteService.GetJobTemplateListings(jobType);
        }

        public List<TaskVMDTO> GetTaskVMs()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The same params rule as SaveJobTemplate applies: all template IDs go out in one remote
        /// call.
        /// </summary>
        public void RunJobTemplateNow(params Guid[] jobTemplateIDs)
        {
            remoteService.RunJobTemplateNow(jobTemplateIDs);
        }

        public void RunJobTemplateFailoverNow(Guid replicationJobTemplateID, bool synchronizeBeforeFailover)
        {
            remoteService.RunJobTemplateFailoverNow(replicationJobTemplateID, synchronizeBeforeFailover);
        }

        public void RunJobTemplateTestFailoverNow(Guid replicationJobTemplateID, bool enableNetwork)
        {
            remoteService.RunJobTemplateTestFailoverNow(replicationJobTemplateID, enableNetwork);
        }

        public bool ResumeTestFailoverTask(Guid taskID)
        {
            return remoteService.ResumeTestFailoverTask(taskID);
        }

        public List<JobDTO> GetRecentJobs(DateTime startDate, DateTime endDate, TaskStatusTypes taskStatusType)
        {
            return remoteService.GetRecentJobs(startDate, endDate, taskStatusType);
        }

        public void RemoveJobTemplate(Guid id)
        {
            remoteService.RemoveJobTemplate(id);
        }

        public JobTemplateDTO GetHistoricTemplateByTemplateVersionId(Guid key, JobTypes jobType)
        {
            return remoteService.GetHistoricTemplateByTemplateVersionId(key, jobType);
        }

        public JobTemplateDTO GetJobTemplateById(Guid key, JobTypes jobType)
        {
            return remoteService.GetJobTemplateById(key, jobType);
        }
        #endregion

        public JobViewSummaryDTO InitializeCount()
        {
            return remoteService.InitializeCount();
        }

        public bool CancelTask(Guid taskID)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The next occurrence is computed on the remote side from the RecurrenceDTO alone; nothing
        /// local is consulted.
        /// </summary>
        public DateTime FillNextOccurrence(Zalvitec.ixleVan.Facade.Scheduling.RecurrenceDTO recurrenceDTO)
        {
            return remoteService.FillNextOccurrence(recurrenceDTO);
        }

        public List<BackupGroupDTO> GetAllBackupGroups()
        {
            return remoteService.GetAllBackupGroups();
        }

        public BackupGroupDTO GetBackupGroupById(Guid Id)
        {
            return remoteService.GetBackupGroupById(Id);
        }

        public void RemoveBackupGroup(BackupGroupDTO group)
        {
            remoteService.RemoveBackupGroup(group);
        }

        public void SaveBackupGroup(BackupGroupDTO group, bool updateClient)
        {
            remoteService.SaveBackupGroup(group, updateClient);
        }

        public void RefreshBackupGroups()
        {
            remoteService.RefreshBackupGroups();
        }

        public ResourceManagerDTO GetResourcesInUse()
        {
            return remoteService.GetResourcesInUse();
        }

        public bool CancelJob(Guid jobID)
        {
            return remoteService.CancelJob(jobID);
        }

        public bool JobIsRunning(Guid templateVersionId)
        {
            return remoteService.JobIsRunning(templateVersionId);
        }

        public void RemoveJobSearchTemplate(JobSearchTemplateDTO jobSearchTemplateDTO)
        {
            remoteService.RemoveJobSearchTemplate(jobSearchTemplateDTO);
        }

        public void SaveJobSearchTemplate(JobSearchTemplateDTO jobSearchTemplateDTO)
        {
            remoteService.SaveJobSearchTemplate(jobSearchTemplateDTO);
        }

        public void UpdateJobSearchTemplate(JobSearchTemplateDTO jobSearchTemplateDTO)
        {
            remoteService.UpdateJobSearchTemplate(jobSearchTemplateDTO);
        }

        public JobSearchTemplateDTO GetJobSearchTemplateById(Guid jobSearchTemplateId)
        {
            return remoteService.GetJobSearchTemplateById(jobSearchTemplateId);
        }

        public List<JobSearchTemplateDTO> GetAllJobSearchTemplates()
        {
            return remoteService.GetAllJobSearchTemplates();
        }

        public List<JobDTO> JobSearch(JobSearchTemplateDTO jobSearchTemplateDTO)
        {
            return remoteService.JobSearch(jobSearchTemplateDTO);
        }

        public List<JobTemplateDTO> TemplateSearch(JobSearchTemplateDTO bizJobSearchTemplateDTO)
        {
            return remoteService.TemplateSearch(bizJobSearchTemplateDTO);
        }

        /// <summary>
        /// The ref is passed straight through, so whatever value the remote call leaves in logText
        /// is what this method's caller sees afterwards. The job and backup flags are forwarded
        /// without interpretation.
        /// </summary>
        public void ReadUserLog(Guid id, bool job, bool backup, ref string logText)
        {
            remoteService.ReadUserLog(id, job, backup, ref logText);
        }

        public string ReadUserTaskLog(Guid id, JobTypes jobType)
        {
            return remoteService.ReadUserTaskLog(id, jobType);
        }

        public string ReadUserJobLog(Guid id, JobTypes jobType)
        {
            return remoteService.ReadUserJobLog(id, jobType);
        }

        public int GetErroredJobsCount(DateTime startTime)
        {
            return remoteService.GetErroredJobsCount(startTime);
        }

        public int GetErroredTasksCount(DateTime startTime)
        {
            return remoteService.GetErroredTasksCount(startTime);
        }

        /// <summary>
        /// Both templates are sent to the remote side, so the comparison between the current and
        /// prior versions happens there.
        /// </summary>
        public ForceBackupCases GetForceFullBackupCases(JobTemplateDTO currentTemplate, JobTemplateDTO priorTemplate)
        {
            return remoteService.GetForceFullBackupCases(currentTemplate, priorTemplate);
        }

        public BackupJobTemplateDTO GetLastRunBackupTemplateVersion(Guid templateId)
        {
            return remoteService.GetLastRunBackupTemplateVersion(templateId);
        }

        public Guid GetCurrentTemplateVersionId(Guid templateVersionId)
        {
            return remoteService.GetCurrentTemplateVersionId(templateVersionId);
        }

        public List<TemplateTransportDTO> GetTemplateTransportByTemplateVersionId(Guid templateVersionId)
        {
            return remoteService.GetTemplateTransportByTemplateVersionId(templateVersionId);
        }

        public void PurgeData(DateTime dateTime)
        {
            remoteService.PurgeData(dateTime);
        }

        public void Dispose()
        {
            throw new NotImplementedException();
        }
    }
}
