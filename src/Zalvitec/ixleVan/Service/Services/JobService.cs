/*
 * Runs backup, restore and replication jobs on the service side. It keeps two Enterprise Library
 * caches: live JobBE objects, which are only read and flushed here, and job template entities,
 * which are loaded from the database and rebuilt through the job factory. Initialize must run
 * first. It wires domain and configuration events, creates the running-count summary and task
 * cache, loads and schedules templates, and starts the scheduler; Reset cancels running jobs,
 * disposes templates and stops the scheduler. Domain event handlers recount activity under one
 * shared lock and forward each change to the client callback. Orphaned disk mounts reported by a
 * watcher are cleaned up through a virtual appliance or a local or SSH command adapter.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Microsoft.Practices.EnterpriseLibrary.Caching;
using Microsoft.Practices.EnterpriseLibrary.Caching.Expirations;
using Zalvitec.BET.TargetDevice;
using Zalvitec.Common.DTO;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.Core.Domain.Vmware;
using Zalvitec.Interfaces;
using Zalvitec.Logging;
using Zalvitec.Shell;
using Zalvitec.Shell.Commands.Unix;
using Zalvitec.Shell.Commands.Unix.Native;
using Zalvitec.Shell.DependencyManagement;
using Zalvitec.Shell.Interfaces;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Domain;
using Zalvitec.ixleVan.Domain.Jobs;
using Zalvitec.ixleVan.Exceptions.Domain;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Jobs;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Scheduling;
using Zalvitec.ixleVan.Localization.Properties;


namespace Zalvitec.ixleVan.Service.Services
{

    internal partial class JobService : IJobService, IJobProvider, IService
    {

        /// <summary>
        /// Client manager that receives every notification raised here: backup group added, changed
        /// or removed, template, job and task changes, summary count pushes and purge completion.
        /// </summary>
        private readonly IClientManager _callBack;
        /// <summary>
        /// Cache of job entities keyed by the job ID string. Every read here casts entries to
        /// JobBE, so storing anything else under this cache would make GetJobListings, CancelJob,
        /// JobIsRunning and Reset throw InvalidCastException.
        /// </summary>
        private readonly CacheManager _jobCacheManager = CacheFactory.GetCacheManager("//JobManagerCache");
        /// <summary>
        /// Cache of IJobTemplateBE entities keyed by the template ID string. Initialize fills it
        /// with NotRemovable priority; saves and template-change events replace entries with Normal
        /// priority. Both use NeverExpired, so entries stay until removed or until Reset flushes
        /// the cache.
        /// </summary>
        private readonly CacheManager _jobTemplateCache = CacheFactory.GetCacheManager("//JobTemplateCache");
        private bool _isDisposed;
        /// <summary>
        /// Guards the summary reference, the task cache and the count updates. C# locks are
        /// reentrant, so an event handler that already holds it can still call
        /// UpdateCurrentJobCounts and the property accessors, which take it again on the same
        /// thread.
        /// </summary>
        private readonly object _runningTasksLock = new object();
        /// <summary>
        /// Backing field of JobCountSummaryDTO. Initialize replaces it with a fresh object; after
        /// that the counting methods change its fields in place rather than replacing it.
        /// </summary>
        private JobViewSummaryDTO _jobCountSummaryDTO;
        /// <summary>
        /// Maps a task ID to the last task DTO seen for it, so state changes can be detected.
        /// Initialize creates it. When it is empty, UpdateCurrentJobCounts rebuilds it from running
        /// and queued jobs; otherwise counts come from it alone.
        /// </summary>
        private Dictionary<Guid, JobTaskDTO> _jobTaskCache;

        /// <summary>
        /// Domain collaborators: the factory turns DTOs into job and template entities, and the
        /// scheduler runs, cancels and limits tasks.
        /// </summary>
        private readonly IJobFactory _jobFactory;
        private readonly IBackgroundScheduler _scheduler;
        private readonly IBackupGroupCache _backupGroupCache;
        private readonly IBackupGroupFactory _backupGroupFactory;
        private readonly IInventoryService _inventoryService;
        private readonly IConfigurationOptionsService _configOptionsService;

        /// <summary>
        /// Data managers that read and write the control database directly, bypassing the caches
        /// above.
        /// </summary>
        private readonly ITaskDataManager _taskData;
        private readonly IBackupGroupDataManager _backupGroupData;
        private readonly IJobDataManager _jobData;
        private readonly ITaskVmDataManager _taskVmData;
        private readonly ITemplateDataManager _templateData;
        private readonly IJobSearchTemplateDataManager _jobSearchTemplateData;
        private readonly IDiskMountDataManager _diskMountData;
        private readonly IAdapterFactory _adapterFactory;
        private readonly IDiskMountWatcher _diskMountWatcher;
        private readonly ITemplateTransportDataManager _templateTransportData;
        private readonly IVirtualApplianceDataManager _virtualApplianceDataManager;

        #region Constructors

        /// <summary>
        /// A static constructor runs once per application domain before the first instance is
        /// created. This makes the DTO mappings exist before any method here copies entities to
        /// DTOs.
        /// </summary>
        static JobService()
        {
            DtoMapper.CreateMaps();
        }

        /// <summary>
        /// Only stores its dependencies. No cache is filled, no event is wired and nothing is
        /// scheduled until Initialize runs.
        /// </summary>
        public JobService(
            IClientManager clientManager,
            IJobFactory jobFactory,
            IBackgroundScheduler scheduler,
            IBackupGroupCache backupGroupCache,
            IBackupGroupFactory backupGroupFactory,
            IInventoryService inventoryService,
            IConfigurationOptionsService configOptionsService,
            ITaskDataManager taskData,
            IBackupGroupDataManager backupGroupData,
            IJobDataManager jobData,
            ITaskVmDataManager taskVmData,
            ITemplateDataManager templateData,
            IJobSearchTemplateDataManager jobSearchTemplateData,
            IDiskMountDataManager diskMountDataManager,
            IAdapterFactory adapterFactory,
            IDiskMountWatcher diskMountWatcher,
            ITemplateTransportDataManager templateTransportData,
            IVirtualApplianceDataManager virtualApplianceDataManager)
        {
            _callBack = clientManager;
            _jobFactory = jobFactory;
            _scheduler = scheduler;
            _backupGroupCache = backupGroupCache;
            _backupGroupFactory = backupGroupFactory;
            _inventoryService = inventoryService;
            _configOptionsService = configOptionsService;

            _taskData = taskData;
            _backupGroupData = backupGroupData;
            _jobData = jobData;
            _taskVmData = taskVmData;
            _templateData = templateData;
            _jobSearchTemplateData = jobSearchTemplateData;
            _diskMountData = diskMountDataManager;
            _adapterFactory = adapterFactory;
            _diskMountWatcher = diskMountWatcher;
            _templateTransportData = templateTransportData;
            _virtualApplianceDataManager = virtualApplianceDataManager;
        }

        #endregion

        #region IService Members

        #region IDisposable Members

        public void Dispose()
        {
            // Delegates to the virtual overload so subclasses can extend cleanup.
            Dispose(true);
            GC.SuppressFinalize(true);
        }

        /// <summary>
        /// Only records that disposal happened. Caches, event subscriptions, the scheduler and SSH
        /// state are released by Reset, not here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_isDisposed) { }

            _isDisposed = true;
        }

        #endregion

        /// <summary>
        /// The lock covers only reading or swapping the reference. Callers that change fields on
        /// the returned object must hold _runningTasksLock themselves, as UpdateCurrentJobCounts
        /// does.
        /// </summary>
        private JobViewSummaryDTO JobCountSummaryDTO
        {
            get
            {
                JobViewSummaryDTO jobViewSummaryDTO;
                lock (_runningTasksLock)
                {
                    jobViewSummaryDTO = _jobCountSummaryDTO;
                }
                return jobViewSummaryDTO;
            }
            set
            {
                lock (_runningTasksLock)
                {
                    _jobCountSummaryDTO = value;
                }
            }
        }

        #endregion

        #region IJobProvider Members

        /// <summary>
        /// Get all job templates from the database.
        /// </summary>
        /// <returns></returns>
        public List<JobTemplateDTO> GetJobTemplateListings(params string[] virtualizationObjectRefIDs)
        {
            // Reads fresh templates from the database, not the template cache. It keeps only those
            // tied to one of the given IDs, where each ID may be either a virtualization object ID
            // or a name.
            var results = new List<JobTemplateDTO>();
            var ids = new List<string>(virtualizationObjectRefIDs);
            var returnAllReplJobs = false;
            // The sentinel "ReturnAllReplicationJobs" is taken out of the list so it can never
            // match a node. When it is present, replication templates skip the node filter below
            // and are all returned.
            if (ids.Contains("ReturnAllReplicationJobs"))
            {
                returnAllReplJobs = true;
                ids.Remove("ReturnAllReplicationJobs");
            }
            // Templates of a DTO type other than those tested below fall through every check and
            // are added unfiltered.
            var jobsFound = GetJobTemplatesFromDatabase(JobSearchType.Backup | JobSearchType.Restore | JobSearchType.Replication);
            foreach (var jobDTO in jobsFound)
            {
                // Below we filter the jobs to only return jobs for the specified inventory nodes.  An exception is when a replication job's
                // destination is a host like ha-host.
                if (jobDTO is ReplicationJobTemplateDTO && !returnAllReplJobs)
                {
                    // A node whose object ID is "ha-host" can match only by name. For example, IDs
                    // {"host-12"} and a template on "ha-host" named "esx01": the first clause is
                    // true, so it is dropped. With IDs {"esx01"}, the first clause is false and
                    // the second finds the name, so it is kept.
                    var replJob = _jobFactory.CreateReplicationJobTemplate((ReplicationJobTemplateDTO)jobDTO);
                    if ((replJob.InventoryNodeVirtualizationObjectId.Equals("ha-host") && !ids.Contains(replJob.InventoryNodeName))
                        || !(ids.Contains(replJob.InventoryNodeVirtualizationObjectId) || ids.Contains(replJob.InventoryNodeName)))
                    {
                        continue;
                    }
                }
                // Backup templates use the same rule as replication, but always; the sentinel has
                // no effect on them.
                if (jobDTO is BackupJobTemplateDTO)
                {
                    var backupJob = _jobFactory.CreateBackupJobTemplate((BackupJobTemplateDTO)jobDTO);
                    if (backupJob.InventoryNodeVirtualizationObjectId.Equals("ha-host") && !ids.Contains(backupJob.InventoryNodeName))
                    {
                        continue;
                    }
                    if (!(ids.Contains(backupJob.InventoryNodeVirtualizationObjectId) || ids.Contains(backupJob.InventoryNodeName)))
                    {
                        continue;
                    }
                }
                if (jobDTO is RestoreJobTemplateBaseDTO)
                {
                    if (jobDTO is RestoreJobTemplateDTO)
                    {
                        var rtp = (RestoreJobTemplateDTO)jobDTO;
                        // A restore template has no single node, so it is kept when any save
                        // point's restore target host matches by object ref ID or name. With no
                        // save points, Exists is false and the template is dropped. A save point
                        // of another type makes the cast throw.
                        var targetHosts = rtp.SavePointSet.SavePoints.Select(sp => ((RestoreSavePointDTO)sp).RestoreTargetHost).ToList();
                        if (!targetHosts.Exists(host => ids.Contains(host.VirtualizationObjectRefID) || ids.Contains(host.Name)))
                        {
                            continue;
                        }
                    }
                    // Physical restores match on the save point connection instead: its ID
                    // rendered with ToString, or its IP address.
                    if (jobDTO is PhysicalRestoreJobTemplateDTO)
                    {
                        var rtp = (PhysicalRestoreJobTemplateDTO)jobDTO;
                        var targetHosts = rtp.SavePointSet.SavePoints.Select(sp => ((PhysicalRestoreSavePointDTO)sp).Connection).ToList();
                        if (!targetHosts.Exists(host => ids.Contains(host.ID.ToString()) || ids.Contains(host.IpAddress)))
                        {
                            continue;
                        }
                    }
                }

                // Reached only by templates that passed every filter that applies to their type.
                results.Add(jobDTO);
            }
            return results;
        }

        public List<JobDTO> GetRecentJobs(DateTime startDate, DateTime endDate, TaskStatusTypes taskStatusType)
        {
            // Reads job history straight from the database, filtered by date range and task
            // status.
            return _jobData.GetRecentJobs(startDate, endDate, taskStatusType);
        }

        private List<JobDTO> GetRecentJobsSparse(DateTime startDate, DateTime endDate, TaskStatusTypes taskStatusType)
        {
            // Used by UpdateRecentCounts to fill the recent-activity numbers of the summary.
            return _jobData.GetRecentJobsSparse(startDate, endDate, taskStatusType);
        }

        public List<JobTemplateDTO> GetJobTemplateListings()
        {
            var result = new List<JobTemplateDTO>();
            // Unlike the filtered overload, this reads the in-memory template cache, so it
            // reflects the cached entities rather than the database. A null result means no
            // templates and yields an empty list.
            var templates = _jobTemplateCache.GetAllData();
            if (templates != null)
            {
                JobTemplateDTO tmp;
                DateTime? nextOccurrence;
                foreach (IJobTemplateBE jobTemplate in templates)
                {
                    // Each entity is copied to a DTO under its own SyncRoot, so the copy and its
                    // next recurrence are not read while another thread changes the entity.
                    lock (jobTemplate.SyncRoot)
                    {
                        // A template with a schedule but an empty RecurrenceList is left out
                        // entirely; one with no schedule is returned as copied. Only
                        // RecurrenceList[0] sets NextRecurrence, and .Value throws
                        // InvalidOperationException if GetNextOccurrence returns null.
                        if (jobTemplate.RecurrenceSchedule != null && jobTemplate.RecurrenceList.Count > 0)
                        {
                            tmp = jobTemplate.GetDTOCopy();
                            // The three branches differ only in the cast. A scheduled template of
                            // another entity type is still added, just without a refreshed
                            // NextRecurrence.
                            if (jobTemplate is Zalvitec.ixleVan.Domain.Jobs.BackupJobTemplateBE)
                            {
                                nextOccurrence = ((Zalvitec.ixleVan.Domain.Jobs.BackupJobTemplateBE)jobTemplate).RecurrenceList[0].GetNextOccurrence();
                                tmp.RecurrenceSchedule.NextRecurrence = nextOccurrence.Value;

                            }
                            else if (jobTemplate is Zalvitec.ixleVan.Domain.Jobs.RestoreJobTemplateBE)
                            {
                                nextOccurrence = ((Zalvitec.ixleVan.Domain.Jobs.RestoreJobTemplateBE)jobTemplate).RecurrenceList[0].GetNextOccurrence();
                                tmp.RecurrenceSchedule.NextRecurrence = nextOccurrence.Value;

                            }
                            else if (jobTemplate is Zalvitec.ixleVan.Domain.Jobs.ReplicationJobTemplateBE)
                            {
                                nextOccurrence = ((Zalvitec.ixleVan.Domain.Jobs.ReplicationJobTemplateBE)jobTemplate).RecurrenceList[0].GetNextOccurrence();
                                tmp.RecurrenceSchedule.NextRecurrence = nextOccurrence.Value;

                            }
                            result.Add(tmp);
                        }
                        else if (jobTemplate.RecurrenceSchedule == null)
                        {
                            result.Add(jobTemplate.GetDTOCopy());
                        }
                    }
                }
            }
            return result;
        }

        public List<JobTemplateDTO> GetJobTemplateListings(JobTypes jobType)
        {
            // Same cache walk as the parameterless overload, but an entry is added only when its
            // entity type matches jobType. For example, with jobType Restore, a scheduled backup
            // template enters no branch and is skipped.
            var result = new List<JobTemplateDTO>();
            var templates = _jobTemplateCache.GetAllData();
            if (templates != null)
            {
                JobTemplateDTO tmp;
                DateTime? nextOccurrence;
                foreach (IJobTemplateBE jobTemplate in templates)
                {
                    lock (jobTemplate.SyncRoot)
                    {
                        // Unlike the parameterless overload, a scheduled template is added only
                        // inside its matching branch.
                        if (jobTemplate.RecurrenceSchedule != null && jobTemplate.RecurrenceList.Count > 0)
                        {
                            tmp = jobTemplate.GetDTOCopy();
                            if (jobTemplate is BackupJobTemplateBE && jobType == JobTypes.Backup)
                            {
                                nextOccurrence = ((BackupJobTemplateBE)jobTemplate).RecurrenceList[0].GetNextOccurrence();
                                tmp.RecurrenceSchedule.NextRecurrence = nextOccurrence.Value;
                                result.Add(tmp);
                            }
                            else if (jobTemplate is RestoreJobTemplateBE && jobType == JobTypes.Restore)
                            {
                                nextOccurrence = ((RestoreJobTemplateBE)jobTemplate).RecurrenceList[0].GetNextOccurrence();
                                tmp.RecurrenceSchedule.NextRecurrence = nextOccurrence.Value;
                                result.Add(tmp);
                            }
                            else if (jobTemplate is ReplicationJobTemplateBE && jobType == JobTypes.Replication)
                            {
                                nextOccurrence = ((ReplicationJobTemplateBE)jobTemplate).RecurrenceList[0].GetNextOccurrence();
                                tmp.RecurrenceSchedule.NextRecurrence = nextOccurrence.Value;
                                result.Add(tmp);
                            }
                        }
                        else if (jobTemplate.RecurrenceSchedule == null)
                        {
                            // Templates without a schedule pass the same type filter before being
                            // copied.
                            if ((jobTemplate is BackupJobTemplateBE && jobType == JobTypes.Backup)
                                || ((jobTemplate is RestoreJobTemplateBE && jobType == JobTypes.Restore) || (jobTemplate is ReplicationJobTemplateBE && jobType == JobTypes.Replication)))
                            {
                                result.Add(jobTemplate.GetDTOCopy());
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Determines what the next occurrence should be for an instance of RecurrenceDTO.
        /// </summary>
        /// <param name="recurrenceDTO"></param>
        /// <returns></returns>
        public DateTime FillNextOccurrence(Zalvitec.ixleVan.Facade.Scheduling.RecurrenceDTO recurrenceDTO)
        {
            // The next occurrence comes from a domain RecurrenceBE built from the DTO. The date is
            // returned to the caller, not written into recurrenceDTO by this method.
            var recurrenceBE = new Zalvitec.ixleVan.Domain.Scheduling.RecurrenceBE(recurrenceDTO);
            return recurrenceBE.GetNextOccurrence();
        }

        /// <summary>
        /// This method will get all of the Backup Groups.
        /// </summary>
        /// <returns></returns>
        public List<BackupGroupDTO> GetAllBackupGroups()
        {
            // Served from the backup group cache, which InitialzeGroupsFromDB fills from the
            // database at startup.
            return _backupGroupCache.GetAllBackupGroups(true);
        }

        public BackupGroupDTO GetBackupGroupById(Guid Id)
        {
            return _backupGroupCache.GetBackupGroupById(Id);
        }

        /// <summary>
        /// This method will remove a Backup Group from the database.
        /// </summary>
        /// <param name="group"></param>
        public void RemoveBackupGroup(BackupGroupDTO group)
        {
            // Every step from marking to notifying runs under the new entity's SyncRoot, in this
            // order: mark the group and its members for deletion, save, drop the group from the
            // cache, delete its templates, notify the client.
            var localGroup = _backupGroupCache.GetBackupGroupById(group.ID);
            if (group == null)
            {
                throw new ArgumentException(string.Format("The backup group ID {0} is not valid", localGroup));
            }
            // The entity is built from the caller's DTO. The group and each of its members are
            // then marked ToBeDeleted before Save runs.
            var groupBE = _backupGroupFactory.CreateNewBackupGroup(group);
            lock (groupBE.SyncRoot)
            {
                group.MarkToBeDeleted();
                group.Members.ForEach(x => x.MarkToBeDeleted());
                groupBE.Save();
                _backupGroupCache.RemoveBackupGroup(group);
                // Remove the templates locally for this group before communicating the change.
                var search = new Zalvitec.ixleVan.Facade.DTO.JobSearchTemplateDTO(Guid.NewGuid());
                search.MarkChanged();
                search.JobType = JobTypes.Backup;
                search.BackupGroupID = group.ID;
                search.IsEnabled = true;
                var templates = TemplateSearch(search);
                // Scrub the templates from the database.
                foreach (var template in templates)
                {
                    // The factory entity is built only to obtain the template ID.
                    // RemoveJobTemplate works from the template cache and returns silently for any
                    // ID not cached there.
                    var jobBE = _jobFactory.CreateBackupJobTemplate((BackupJobTemplateDTO)template);
                    RemoveJobTemplate(jobBE.ID);
                }

                // The client is told last, with a DTO copy of the saved entity.
                _callBack.OnBackupGroupRemoved(groupBE.GetDTOCopy());
            }
        }

        /// <summary>
        /// This method will save add a new Backup Group to the database.
        /// </summary>
        /// <param name="group"></param>
        /// <param name="updateClient"></param>
        public void SaveBackupGroup(BackupGroupDTO group, bool updateClient)
        {
            var beNew = _backupGroupFactory.CreateNewBackupGroup(group);
            if (group == null)
                return;
            // Add or Edit is decided before saving, from whether the cache already held this group
            // ID; a group missing from the cache is reported as added.
            var eventType = (_backupGroupCache.GetBackupGroupById(group.ID) == null) ? NotificationTypes.Add : NotificationTypes.Edit;
            beNew.Save();
            var newDto = beNew.GetDTOCopy();
            // The cache gets a DTO copy of the saved entity, so later lookups see the post-save
            // state.
            _backupGroupCache.SaveBackupGroup(newDto);

            // With updateClient false, the group is still saved and cached; only the client
            // notification is skipped.
            if (!updateClient)
                return;
            if (eventType == NotificationTypes.Add)
            {
                _callBack.OnBackupGroupAdded(newDto);
            }
            else
            {
                _callBack.OnBackupGroupChanged(newDto);
            }
        }

        /// <summary>
        /// This method will refresh the cache.
        /// </summary>
        public void RefreshBackupGroups()
        {
            _backupGroupCache.RefreshBackupGroups();
        }

        /// <summary>
        /// This method will return all of the currently scheduled tasks.
        /// </summary>
        /// <returns></returns>
        public ResourceManagerDTO GetResourcesInUse()
        {
            // Builds one ResourceDTO per lock name across all scheduler resource tasks. Each task
            // adds one TaskDetailDTO to the resource of every lock name it recognises.
            var resources = new Dictionary<string, ResourceDTO>();
            var resourceTasks = _scheduler.GetResourceTasks();
            var resourcesInUse = new ResourceManagerDTO { Resources = new List<ResourceDTO>(), PollTime = DateTime.Now };
            try
            {
                foreach (var resourceTask in resourceTasks)
                {
                    // Host and repository names are known only for backup and restore tasks. A
                    // replication task supplies just its name, so any HOST or REPOSITORY lock it
                    // holds is labelled with the lock name instead.
                    var taskHost = String.Empty;
                    var taskRepository = String.Empty;
                    var taskName = String.Empty;
                    if (resourceTask.Task is BackupJobTaskBE)
                    {
                        var task = (BackupJobTaskBE)resourceTask.Task;
                        taskHost = task.SourceVm.ParentHostSystemNodeBE.Name;
                        taskRepository = task.RepositoryDTO.Name;
                        taskName = task.Name;
                    }
                    else if (resourceTask.Task is RestoreJobTaskBE)
                    {
                        var task = (RestoreJobTaskBE)resourceTask.Task;
                        taskHost = task.TargetHost.Name;
                        taskRepository = task.Repository.RepositoryName;
                        taskName = task.Name;
                    }
                    else if (resourceTask.Task is IReplicationJobTaskBE)
                    {
                        var task = (IReplicationJobTaskBE)resourceTask.Task;
                        taskName = task.Name;
                    }
                    // lockName is set again in each switch case. HOST takes the host name,
                    // REPOSITORY the repository name, and the listed generic locks take an empty
                    // string, which is later replaced by the lock name. Any other lock name hits
                    // default and is left out of the result entirely. For example, a backup task
                    // on host "esx01" holding HOST and TASK locks yields entries named "esx01" and
                    // "TASK".
                    var lockName = "";
                    var taskLocks = resourceTask.Task.GetRequiredLocks();
                    foreach (var lockInstance in taskLocks)
                    {
                        switch (lockInstance.Name)
                        {
                            case "HOST":
                                lockName = taskHost;
                                break;
                            case "REPOSITORY":
                                lockName = taskRepository;
                                break;
                            case "LOCALTASK":
                            case "TASK":
                            case "LUN":
                            case "VA":
                            case "VM":
                            case "PHYSICALMACHINE":
                                lockName = "";
                                break;
                            default:
                                continue;
                        }
                        // If we have discovered a new lock create a new lock entry in the dictionary.
                        if (!resources.TryGetValue(lockInstance.Name, out var resource))
                        {
                            resource = new ResourceDTO
                            {
                                MaxAvailable = lockInstance.MaxCount,
                                Type = lockInstance.Name,
                                InUseBy = new List<TaskDetailDTO>()
                            };
                            resources.Add(resource.Type, resource);
                        }
                        if (string.IsNullOrEmpty(lockName))
                        {
                            lockName = lockInstance.Name;
                        }
                        resource.InUseBy.Add(new TaskDetailDTO
                        {
                            Task_ID = resourceTask.ID.ToString(),
                            Task_Name = taskName,
                            ID = lockInstance.Id.ToString(),
                            Name = lockName
                        });
                    }
                }

                // Pre-process counts for all InUseBy ID's here. We are doing this to prevent adding additional
                // fields to the JobMonitor TaskDetailDTO class.
                var resourceTotals = resources.Values.ToList();
                foreach (var resource in resourceTotals)
                {
                    // InUse is set to the number of entries in the same resource that share a lock
                    // ID. For example, entries with IDs A, A, B get InUse 2, 2 and 1.
                    var distinctIdList = resource.InUseBy.Select(x => x.ID).Distinct();
                    foreach (var lockId in distinctIdList)
                    {
                        var taskDetailsPreCount = resource.InUseBy.Where(x => x.ID == lockId);
                        foreach (var taskDetail in taskDetailsPreCount)
                        {
                            taskDetail.InUse = taskDetailsPreCount.Count();
                        }
                    }
                }

                // Resources are copied into the result only after all counting succeeds.
                resourcesInUse.Resources.AddRange(resources.Values);
            }
            catch (Exception ex)
            {
                // On any exception the message is written to the console, and the returned object
                // keeps its poll time but has an empty Resources list.
                System.Console.Out.WriteLine(ex.Message);
            }
            return resourcesInUse;
        }

        #endregion

        #region IDTO<JobTemplateDTO> Members

        /// <summary>
        /// Gets an up to date JobTemplateDTO from the database. 
        /// </summary>
        public JobTemplateDTO GetCurrentJobTemplateByID(Guid id)
        {
            // Reloads all three template kinds from the database and searches them linearly. An
            // unknown ID throws ArgumentException.
            var jobTemplates = GetJobTemplatesFromDatabase(JobSearchType.Backup | JobSearchType.Restore | JobSearchType.Replication);
            var templateDTO = jobTemplates.Find(x => x.ID == id);
            if (templateDTO == null)
                throw new ArgumentException(string.Format("The job template ID {0} is invalid.", id));

            // Restore templates get each save point's connection and repository copied from the
            // cached entity, because the database DTO is used as returned.
            if (templateDTO is RestoreJobTemplateDTO)
            {
                SetRestoreJobProperties((RestoreJobTemplateDTO)templateDTO);
            }

            if (templateDTO is PhysicalRestoreJobTemplateDTO)
            {
                SetRestoreJobProperties((PhysicalRestoreJobTemplateDTO)templateDTO);
            }

            return templateDTO;
        }

        /// <summary>
        /// Returns all jobs by template id
        /// </summary>
        /// <param name="templateId"></param>
        /// <returns></returns>
        public List<JobDTO> GetAllJobsByTemplateId(Guid templateId)
        {
            // Searches the database by template ID only. The search DTO is marked unchanged before
            // use.
            var jobSearchTemplate = new JobSearchTemplateDTO(Guid.NewGuid()) { TemplateId = templateId };
            jobSearchTemplate.MarkUnchanged();
            return _jobData.Search(jobSearchTemplate);
        }

        #endregion

        #region IJobTaskProvider Members

        /// <summary>
        /// Gets all jobs by Task State
        /// </summary>
        /// <param name="jobTaskState"></param>
        /// <returns></returns>
        public List<JobDTO> GetJobListingsByTaskState(TaskStateTypes jobTaskState)
        {
            var jobs = new List<JobDTO>();
            var jobDtOs = GetJobListings();
            // Works on the DTO list from the job cache. The break adds each job at most once, even
            // when several of its tasks are in the requested state.
            foreach (JobDTO jobDTO in jobDtOs)
            {
                foreach (JobTaskDTO jobTaskDTO in jobDTO.JobTasks)
                {
                    if (jobTaskDTO.Status.State.Equals(jobTaskState))
                    {
                        jobs.Add(jobDTO);
                        break;
                    }
                }
            }
            return jobs;
        }

        /// <summary>
        /// Gets all jobs by job state.
        /// </summary>
        /// <param name="jobState"></param>
        public List<JobDTO> GetJobListingsByState(JobStateTypes jobState)
        {
            var jobs = new List<JobDTO>();
            var jobDtOs = GetJobListings();
            foreach (JobDTO jobDTO in jobDtOs)
            {
                // Compares the job's own state, not its tasks' states as the method above does.
                if (jobDTO.State.Equals(jobState))
                {
                    jobs.Add(jobDTO);
                }
            }
            return jobs;
        }

        /// <summary>
        /// This method will return all jobs held in the job cache.
        /// </summary>
        /// <returns></returns>
        public List<JobDTO> GetJobListings()
        {
            var jobDTOs = new List<JobDTO>();
            // A null result from the cache yields an empty list. Each job is copied to a DTO under
            // its SyncRoot so a half-updated job is not captured.
            var data = _jobCacheManager.GetAllData();
            if (data != null)
            {
                JobDTO tmp;
                foreach (JobBE job in data)
                {
                    lock (job.SyncRoot)
                    {
                        tmp = job.GetDTOCopy();
                        jobDTOs.Add(tmp);
                    }
                }
            }
            return jobDTOs;
        }

        /// <summary>
        /// This method will return all of the tasks from the control database.
        /// </summary>
        /// <returns></returns>
        public List<TaskVMDTO> GetTaskVMs()
        {
            // Read from the database through the task VM data manager, not from any cache.
            return _taskVmData.GetTaskVMs();
        }

        #endregion

        #region IJobService Members

        /// <summary>
        /// This method will save a JobTemplateDTO to the database.
        /// </summary>
        /// <param name="jobTemplateDTOs"></param>
        public void SaveJobTemplate(params JobTemplateDTO[] jobTemplateDTOs)
        {
            foreach (var dto in jobTemplateDTOs)
            {
                // Dispatches on the DTO's Type to the generic helper, passing a factory creator
                // and updater for that kind. A DTO whose runtime type does not match its Type
                // fails the cast. Types other than these three are silently ignored. Restore uses
                // the base DTO type, so both restore kinds take that branch.
                switch (dto.Type)
                {
                    case JobTypes.Backup:
                        var backupDto = (BackupJobTemplateDTO)dto;
                        SaveJobTemplate(backupDto,
                            dto_ => _jobFactory.CreateBackupJobTemplate(dto_),
                            (dto_, be_) => _jobFactory.UpdateBackupJobTemplate(dto_, be_));
                        break;
                    case JobTypes.Restore:
                        var restoreDto = (RestoreJobTemplateBaseDTO)dto;
                        SaveJobTemplate(restoreDto,
                            dto_ => _jobFactory.CreateRestoreJobTemplate(dto_),
                            (dto_, be_) => _jobFactory.UpdateRestoreJobTemplate(dto_, be_));
                        break;
                    case JobTypes.Replication:
                        var replDto = (ReplicationJobTemplateDTO)dto;
                        SaveJobTemplate(replDto,
                            dto_ => _jobFactory.CreateReplicationJobTemplate(dto_),
                            (dto_, be_) => _jobFactory.UpdateReplicationJobTemplate(dto_, be_));
                        break;
                }
            }
        }

        /// <summary>
        /// This method will tell the scheduler to run this job right now or now later.
        /// </summary>
        /// <param name="jobTemplateIDs"></param>
        /// <exception cref="ArgumentException">If the job template id doesn't exist.</exception>
        public void RunJobTemplateNow(params Guid[] jobTemplateIDs)
        {
            Logger.Get().EnterMethod("JobService::RunJobTemplateNow");
            try
            {
                // Templates are loaded once, before the loop. An unknown ID throws and stops the
                // loop, but templates earlier in the array have already been started. For example,
                // with IDs [A, X, B] and X unknown, A runs, X throws, and B is never considered.
                var templates = GetJobTemplatesFromDatabase(JobSearchType.Backup | JobSearchType.Restore | JobSearchType.Replication);
                foreach (var id in jobTemplateIDs)
                {
                    var templateDTO = templates.Find(x => x.ID == id);
                    if (templateDTO == null)
                        throw new ArgumentException(string.Format("The job template ID {0} is invalid.", id));

                    // Restore DTOs from the database get their save point connections and
                    // repositories from the cached entity before they run.
                    if (templateDTO is RestoreJobTemplateDTO)
                    {
                        SetRestoreJobProperties((RestoreJobTemplateDTO)templateDTO);
                    }

                    if (templateDTO is PhysicalRestoreJobTemplateDTO)
                    {
                        SetRestoreJobProperties((PhysicalRestoreJobTemplateDTO)templateDTO);
                    }

                    // Replication templates never start while a job of the same current template
                    // version is running or queued. Backups and restores are blocked only when
                    // they use an Interval schedule. A skipped template is only logged; the caller
                    // is not told.
                    if (templateDTO is ReplicationJobTemplateDTO)
                    {
                        if (JobIsRunning(templateDTO.TemplateVersionId))
                        {
                            // A previous replication job was still running. We cannot allow multiple jobs to run at once.
                            Logger.Get().WriteMessage(string.Format("The replication job template {0} is already running. This job will not run.", templateDTO.Name));
                            continue;
                        }
                    }
                    else if (templateDTO is BackupJobTemplateDTO || templateDTO is RestoreJobTemplateDTO || templateDTO is PhysicalRestoreJobTemplateDTO)
                    {
                        if (templateDTO.RecurrenceSchedule != null && JobIsRunning(templateDTO.TemplateVersionId)
                            && templateDTO.RecurrenceSchedule.Frequency == ScheduleFrequencyTypes.Interval)
                        {
                            // The user has elected to schedule a job using the interval frequency towards the left of the scheduler widget.
                            Logger.Get().WriteMessage(string.Format("The job template {0} is already running and is using an interval schedule. This job will not run.", templateDTO.Name));
                            continue;
                        }
                    }
                    // The entity comes from the factory for the database DTO, and RunNow is called
                    // while holding its SyncRoot.
                    var jobTemplateBE = _jobFactory.CreateJobTemplate(templateDTO);
                    Logger.Get().WriteObject(string.Format("Calling RunNow on template {0}.", jobTemplateBE.Name), jobTemplateBE, true);
                    lock (jobTemplateBE.SyncRoot)
                    {
                        jobTemplateBE.RunNow();
                    }
                }
            }
            finally
            {
                Logger.Get().LeaveMethod("JobService::RunJobTemplateNow");
            }
        }

        public void RunJobTemplateFailoverNow(Guid replicationJobTemplateID, bool synchronizeBeforeFailover)
        {
            Logger.Get().EnterMethod("JobService::RunJobTemplateFailoverNow");
            try
            {
                // Only replication templates are loaded, so any other template ID ends in the
                // "invalid" ArgumentException. The type check after the factory call guards
                // against the factory returning a different entity type.
                var jobTemplates = GetJobTemplatesFromDatabase(JobSearchType.Replication);
                var templateDTO = jobTemplates.Find(x => x.ID == replicationJobTemplateID);
                if (templateDTO == null)
                    throw new ArgumentException(string.Format("The job template ID {0} is invalid.", replicationJobTemplateID));
                var replJob = _jobFactory.CreateJobTemplate(templateDTO);
                var replJobBE = replJob as ReplicationJobTemplateBE;
                if (replJobBE == null)
                    throw new ArgumentException(string.Format("Cannot perform a failover on a '{0}' job type.", replJob.DTOType));

                Logger.Get().WriteObject(string.Format("Calling RunFailoverNow on replication template {0}.", replJobBE.Name), replJob, true);
                lock (replJob.SyncRoot)
                {
                    // The failover runs while holding the template entity's SyncRoot, as RunNow
                    // does for ordinary runs.
                    replJobBE.RunFailoverNow(synchronizeBeforeFailover);
                }
            }
            finally
            {
                Logger.Get().LeaveMethod("JobService::RunJobTemplateFailoverNow");
            }
        }

        public void RunJobTemplateTestFailoverNow(Guid replicationJobTemplateID, bool enableNetwork)
        {
            Logger.Get().EnterMethod("JobService::RunJobTemplateTestFailoverNow");
            try
            {
                // Same lookup and checks as the failover above, but the call runs a test failover
                // with the given network setting.
                var jobTemplates = GetJobTemplatesFromDatabase(JobSearchType.Replication);
                var templateDTO = jobTemplates.Find(x => x.ID == replicationJobTemplateID);
                if (templateDTO == null)
                    throw new ArgumentException(string.Format("The job template ID {0} is invalid.", replicationJobTemplateID));
                var replJob = _jobFactory.CreateJobTemplate(templateDTO);
                var replJobBE = replJob as ReplicationJobTemplateBE;
                if (replJobBE == null)
                    throw new ArgumentException(string.Format("Cannot perform a failover on a '{0}' job type.", replJob.DTOType));

                Logger.Get().WriteObject(string.Format("Calling RunFailoverNow on replication template {0}.", replJobBE.Name), replJob, true);
                lock (replJob.SyncRoot)
                {
                    replJobBE.RunTestFailoverNow(enableNetwork);
                }
            }
            finally
            {
                Logger.Get().LeaveMethod("JobService::RunJobTemplateTestFailoverNow");
            }
        }

        public bool ResumeTestFailoverTask(Guid taskID)
        {
            // The scheduler decides whether the task ID exists and can be resumed; its result is
            // returned unchanged.
            return _scheduler.ResumeTestFailover(taskID);
        }

        /// <summary>
        /// This method will remove the job template that matches the passed in Guid. 
        /// </summary>
        /// <param name="id"></param>
        public void RemoveJobTemplate(Guid id)
        {
            // Works only from the template cache, so an ID that is not cached returns without
            // touching the database.
            var templateBE = _jobTemplateCache.GetData(id.ToString()) as IJobTemplateBE;
            if (templateBE == null)
                return;
            // The removal flag on the recurrence schedule is set before the schedule is dropped
            // and the deletion is saved. The cache entry is removed last, under the entity's lock.
            if (templateBE.RecurrenceSchedule != null)
            {
                templateBE.RecurrenceSchedule.RemoveRecurrenceSchedule = true;
            }
            templateBE.RemoveSchedule();
            templateBE.MarkToBeDeleted();
            templateBE.Save();
            lock (templateBE.SyncRoot)
            {
                _jobTemplateCache.Remove(id.ToString());
            }
        }

        public JobTemplateDTO GetHistoricTemplateByTemplateVersionId(Guid key, JobTypes jobType)
        {
            // The key is treated as a template version ID, and the result comes from the
            // database's historic templates.
            return _templateData.GetHistoricTemplateByTemplateVersionId(key, jobType);
        }

        public JobTemplateDTO GetJobTemplateById(Guid key, JobTypes jobType)
        {
            // Identical to the historic lookup, so the key here is also a template version ID.
            return GetHistoricTemplateByTemplateVersionId(key, jobType);
        }

        public JobViewSummaryDTO InitializeCount()
        {
            // Recomputes current, recent, and scheduled and manual counts, then pushes the summary
            // to the client and returns it. It relies on Initialize having created the summary and
            // the task cache.
            UpdateCurrentJobCounts();
            UpdateRecentCounts();
            UpdateScheduledAndManualCounts();

            _callBack.OnJobViewSummaryCountChanged(new JobViewSummaryEventArgs { JobViewSummaryDTO = JobCountSummaryDTO });
            return JobCountSummaryDTO;
        }

        #endregion

        #region IJobPollTasksProvider Members

        public bool CancelTask(Guid taskID)
        {
            // Wraps the single ID in a list because the scheduler cancels in batches. The false
            // flag differs from the true that Reset passes.
            var taskIDs = new List<Guid>() { taskID };
            return _scheduler.Cancel(false, taskIDs);
        }

        public bool CancelJob(Guid jobID)
        {
            var cancel = true;
            // A job missing from the job cache returns false without touching the scheduler.
            var job = (JobBE)_jobCacheManager.GetData(Convert.ToString(jobID));
            if (job == null)
                return false;
            // The compound &= on bool does not short-circuit, so the scheduler cancel runs even if
            // job.Cancel fails. For example, job.Cancel returns true and the scheduler returns
            // false, so the result is false.
            cancel &= job.Cancel();
            var taskIDs = job.GetTaskIDs();
            cancel &= _scheduler.Cancel(false, taskIDs);
            return cancel;
        }

        #endregion

        #region IJobSearchTemplateProvider Members

        /// <summary>
        /// Removes a JobSearchTemplateDTO from the database.
        /// </summary>
        /// <param name="jobSearchTemplateDTO"></param>
        public void RemoveJobSearchTemplate(JobSearchTemplateDTO jobSearchTemplateDTO)
        {
            // Search templates go straight to the database through the search-template data
            // manager; no cache is involved.
            _jobSearchTemplateData.Remove(jobSearchTemplateDTO);
        }

        /// <summary>
        /// Save the JobSearchTemplateDTO to the database.
        /// </summary>
        /// <param name="jobSearchTemplateDTO"></param>
        public void SaveJobSearchTemplate(JobSearchTemplateDTO jobSearchTemplateDTO)
        {
            _jobSearchTemplateData.Save(jobSearchTemplateDTO);
        }

        /// <summary>
        /// Updates the database with the values from the JobSearchTemplateDTO that was passed in.
        /// </summary>
        /// <param name="jobSearchTemplateDTO"></param>
        public void UpdateJobSearchTemplate(JobSearchTemplateDTO jobSearchTemplateDTO)
        {
            _jobSearchTemplateData.Update(jobSearchTemplateDTO);
        }

        /// <summary>
        /// Retrieve a JobSearchTemplateDTO by id from the database.
        /// </summary>
        /// <param name="jobSearchTemplateId"></param>
        /// <returns></returns>
        public JobSearchTemplateDTO GetJobSearchTemplateById(Guid jobSearchTemplateId)
        {
            return _jobSearchTemplateData.Get(jobSearchTemplateId);
        }

        /// <summary>
        /// Get all of the JobSearchTemplateDTO's from the database.
        /// </summary>
        /// <returns></returns>
        public List<JobSearchTemplateDTO> GetAllJobSearchTemplates()
        {
            return _jobSearchTemplateData.GetAll();
        }

        /// <summary>
        /// Gets all job listings from the control database using a JobSearchTemplateDTO to 
        /// filter results.
        /// </summary>
        /// <param name="jobSearchTemplateDTO"></param>
        /// <returns></returns>
        public List<JobDTO> JobSearch(JobSearchTemplateDTO jobSearchTemplateDTO)
        {
            // Runs against the database, not the job cache, so it also finds finished jobs.
            return _jobData.Search(jobSearchTemplateDTO);
        }

        /// <summary>
        /// Gets all job templates from the control database using a JobSearchTemplateDTO
        /// to filter results.
        /// </summary>
        /// <param name="bizJobSearchTemplateDTO"></param>
        /// <returns></returns>
        public List<JobTemplateDTO> TemplateSearch(JobSearchTemplateDTO bizJobSearchTemplateDTO)
        {
            // Runs against the database, not the template cache. RemoveBackupGroup uses it to find
            // a group's templates.
            return _templateData.Search(bizJobSearchTemplateDTO);
        }

        #endregion

        #region ILoggingProvider Members

        /// <summary>
        /// Reads a user log for the specified id and type of log. The resulting log text is
        /// output through parameter logText.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="job"></param>
        /// <param name="backup"></param>
        /// <param name="logText"></param>
        public void ReadUserLog(Guid id, bool job, bool backup, ref string logText)
        {
            // Passes straight to the logger, which fills logText through the ref parameter.
            Zalvitec.Logging.Logger.Get().ReadUserLog(id, job, backup, ref logText);
        }

        public string ReadUserTaskLog(Guid id, JobTypes jobType)
        {
            // The log path is the logger's task path with the enum name appended and no separator,
            // such as the task path followed by "Backup".
            var path = string.Format("{0}{1}", Logger.LoggerUserTaskPath, jobType.ToString());
            return Zalvitec.Logging.Logger.Get().ReadUserLog(path, id);
        }

        public string ReadUserJobLog(Guid id, JobTypes jobType)
        {
            // Same scheme as the task log, built from the job log path.
            var path = string.Format("{0}{1}", Logger.LoggerUserJobPath, jobType.ToString());
            return Zalvitec.Logging.Logger.Get().ReadUserLog(path, id);
        }

        #endregion

        #region IJobDataProvider, ITaskDataProvider, ITemplateDataProvider
        public int GetErroredJobsCount(DateTime startTime)
        {
            // Counted in the database from startTime on; ErroredTasksCount below does the same for
            // tasks.
            return _jobData.GetErroredJobsCount(startTime);
        }

        public int GetErroredTasksCount(DateTime startTime)
        {
            return _taskData.GetErroredTasksCount(startTime);
        }

        public ForceBackupCases GetForceFullBackupCases(JobTemplateDTO currentTemplate, JobTemplateDTO priorTemplate)
        {
            // None is returned when either template is null or either is not a backup template.
            if (currentTemplate == null)
                return ForceBackupCases.None;
            if (priorTemplate == null)
                return ForceBackupCases.None;

            if (!(currentTemplate is BackupJobTemplateDTO) || !(priorTemplate is BackupJobTemplateDTO))
                return ForceBackupCases.None;

            // Both DTOs become backup entities through the factory. The decision is made by the
            // current entity's ForceFullBackupCases, given the prior entity.
            var validator = _jobFactory.CreateBackupJobTemplate((BackupJobTemplateDTO)currentTemplate);
            var validatorPrevious = _jobFactory.CreateBackupJobTemplate((BackupJobTemplateDTO)priorTemplate);
            var search = new JobSearchTemplateDTO(Guid.NewGuid());
            search.MarkUnchanged();
            search.TemplateVersionId = priorTemplate.TemplateVersionId;
            search.JobType = JobTypes.Backup;

            return validator.ForceFullBackupCases(validatorPrevious);
        }

        public BackupJobTemplateDTO GetLastRunBackupTemplateVersion(Guid templateId)
        {
            // Read from the database for the given template ID.
            return _templateData.GetLastRunBackupTemplateVersion(templateId);
        }

        /// <summary>
        /// Gets the last valid template version id for a specified template.
        /// </summary>
        /// <param name="templateVersionId"> </param>
        public Guid GetCurrentTemplateVersionId(Guid templateVersionId)
        {
            try
            {
                // A SqlException whose message contains the localized timeout text is logged and
                // wrapped in CannotRetrieveTemplateVersionIdException. Any other SqlException is
                // rethrown with throw; so its stack trace is kept, and non-SQL exceptions pass
                // through untouched.
                return _templateData.GetCurrentTemplateVersionId(templateVersionId);
            }
            catch (SqlException sqlException)
            {
                if (sqlException.Message.Contains(ixleVanCommonStrings.Timeout))
                {
                    Logger.Get().WriteError(sqlException);
                    throw new CannotRetrieveTemplateVersionIdException(templateVersionId.ToString(), sqlException);
                }
                throw;
            }
        }

        #endregion

        #region ITemplateTransportProvider Members

        public List<TemplateTransportDTO> GetTemplateTransportByTemplateVersionId(Guid templateVersionId)
        {
            // All transport rows for one template version, read from the database.
            return _templateTransportData.SelectByTemplateVersionId(templateVersionId);
        }

        #endregion

        #region IDataPurgeProvider

        /// <summary>
        /// This method will purge the data older than the given date.
        /// </summary>
        public void PurgeData(DateTime dateTime)
        {
            // purge the data.
            _jobData.PurgeData(dateTime);

            // Let the client know we are complete.
            _callBack.OnJobDataPurgeCompleted();
        }

        #endregion

        #region DomainEvent Handlers

        /// <summary>
        /// Handles template changes raised in the domain layer. Except on Remove, the entity is
        /// rebuilt from the event DTO, rescheduled and cached. Then the client is told, the
        /// scheduled and manual counts are recomputed under the lock, and the summary is pushed.
        /// </summary>
        private void DomainEvents_JobTemplateChanged(object sender, JobTemplateEventArgs e)
        {
            // update the cache appropriately. the "cached" item in domain now is sync'd to db
            // so we don't need to grab a fresh copy since the object info held is the same as db.
            if (e.NotificationType != NotificationTypes.Remove)
                CacheJobTemplate(e.JobTemplate);

            _callBack.OnJobTemplateChanged(new JobTemplateEventArgs(e.NotificationType, e.JobTemplate));
            // The count update holds the shared lock so it cannot interleave with task and job
            // handlers changing the same summary.
            lock (_runningTasksLock)
            {
                UpdateScheduledAndManualCounts();
            }
            _callBack.OnJobViewSummaryCountChanged(new JobViewSummaryEventArgs { JobViewSummaryDTO = JobCountSummaryDTO });
        }

        private void DomainEvents_JobTaskChanged(object sender, JobTaskChangedEventArgs e)
        {
            try
            {
                // Events without a task are dropped before the client sees them.
                if (e.JobTask == null)
                    return;

                lock (_runningTasksLock)
                {
                    // Only tasks already in the task cache are tracked. Unknown tasks are not
                    // added here; they enter only when UpdateCurrentJobCounts rebuilds from an
                    // empty cache.
                    if (_jobTaskCache.ContainsKey(e.JobTask.ID))
                    {
                        // Cancelled tasks leave the cache, and counts are recomputed. Every other
                        // state, including the explicit InProgress and Pending cases, replaces the
                        // cached DTO and recounts only when the state differs from the cached one.
                        switch (e.JobTask.Status.State)
                        {
                            case TaskStateTypes.Cancelled:
                                _jobTaskCache.Remove(e.JobTask.ID);
                                UpdateCurrentJobCounts();
                                _callBack.OnJobViewSummaryCountChanged(new JobViewSummaryEventArgs { JobViewSummaryDTO = JobCountSummaryDTO });
                                break;
                            case TaskStateTypes.InProgress:
                                if (IsStateChanged(e.JobTask))
                                {
                                    _jobTaskCache[e.JobTask.ID] = e.JobTask;
                                    UpdateCurrentJobCounts();
                                    _callBack.OnJobViewSummaryCountChanged(new JobViewSummaryEventArgs { JobViewSummaryDTO = JobCountSummaryDTO });
                                }
                                break;
                            case TaskStateTypes.Pending:
                                if (IsStateChanged(e.JobTask))
                                {
                                    _jobTaskCache[e.JobTask.ID] = e.JobTask;
                                    UpdateCurrentJobCounts();
                                    _callBack.OnJobViewSummaryCountChanged(new JobViewSummaryEventArgs { JobViewSummaryDTO = JobCountSummaryDTO });
                                }
                                break;
                            default:
                                if (IsStateChanged(e.JobTask))
                                {
                                    _jobTaskCache[e.JobTask.ID] = e.JobTask;
                                    UpdateCurrentJobCounts();
                                    _callBack.OnJobViewSummaryCountChanged(new JobViewSummaryEventArgs { JobViewSummaryDTO = JobCountSummaryDTO });
                                }
                                break;
                        }
                    }
                }

                // Every non-null task is forwarded to the client, whether tracked or not. Any
                // exception here, including one from the callback, is logged and swallowed, so it
                // never reaches whoever raised the domain event.
                _callBack.OnJobTaskChanged(e);
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("JS template changed exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
            }
        }

        private void DomainEvents_JobChanged(object sender, JobChangedEventArgs e)
        {
            // For the listed notification types, the task cache is cleared and the recent and
            // current counts are recomputed. Other types change no count but are still forwarded,
            // and the summary is still pushed.
            lock (_runningTasksLock)
            {
                if (e.NotificationType == NotificationTypes.Finished || e.NotificationType == NotificationTypes.Add
                    || e.NotificationType == NotificationTypes.Remove || e.NotificationType == NotificationTypes.Edit
                    || e.NotificationType == NotificationTypes.TaskCompleted) // a backup job ends with TaskCompleted
                {
                    // Clearing must come before UpdateCurrentJobCounts. With a non-empty cache it
                    // would only recount the old tasks and never pick up tasks of jobs that were
                    // added or changed.
                    _jobTaskCache.Clear();
                    UpdateRecentCounts();
                    UpdateCurrentJobCounts();
                }
            }
            _callBack.OnJobChanged(e);
            _callBack.OnJobViewSummaryCountChanged(new JobViewSummaryEventArgs { JobViewSummaryDTO = JobCountSummaryDTO });
        }

        /// <summary>
        /// Assumes the ID is already in the cache; the only caller checks ContainsKey first.
        /// Returns true when the cached state differs from the incoming one.
        /// </summary>
        private bool IsStateChanged(JobTaskDTO jobTaskDTO)
        {
            return !(_jobTaskCache[jobTaskDTO.ID].Status.State == jobTaskDTO.Status.State);
        }

        #endregion

        #region ConfigurationOptionsProvider Events

        void ConfigurationOptionsEvents_ResourcesChanged(object sender, ConfigOptionsArgs e)
        {
            // The payload is cast to the resource options type, so a different type throws
            // InvalidCastException inside the event.
            _scheduler.SetResourceLimits((ConfigOptionsResourcesDTO)e.ConfigOptionsDTO);
        }

        void ConfigurationOptionsEvents_TimeoutChanged(object sender, ConfigOptionsArgs e)
        {
            // Same pattern as the resources handler, for task timeout limits.
            _scheduler.SetTaskLimits((ConfigOptionsTimeoutDTO)e.ConfigOptionsDTO);
        }

        #endregion

        #region Initialize / Start / Stop / Dispose

        public void Initialize()
        {
            // Below we start a thread that will check to see if any tasks in running state are truly running.
            var abortedTaskNotifier = new Zalvitec.ixleVan.Domain.Monitoring.AbortedTaskNotifier(_taskData, _configOptionsService, _virtualApplianceDataManager,
                                                    _jobData, _templateData, _inventoryService);
            // A thread created this way is a foreground thread by default, so while Check runs it
            // keeps the process alive.
            var t = new System.Threading.Thread(abortedTaskNotifier.Check);
            t.Start();

            //Start up the Disk Mount Watching services
            InitializeDiskMountWatcher();

            // Domain events are wired here. Reset removes the two configuration handlers but not
            // these three.
            DomainEvents.JobTaskChanged += DomainEvents_JobTaskChanged;
            DomainEvents.JobChanged += DomainEvents_JobChanged;
            DomainEvents.JobTemplateChanged += DomainEvents_JobTemplateChanged;

            // add the initial items for the tracked jobs/tasks
            JobCountSummaryDTO = new JobViewSummaryDTO();
            // A fresh, empty task cache makes the first UpdateCurrentJobCounts rebuild from the
            // job cache.
            _jobTaskCache = new Dictionary<Guid, JobTaskDTO>();

            // Backup groups are loaded into their cache before the scheduler starts.
            InitialzeGroupsFromDB();

            // The scheduler is started, then given its resource and timeout limits right after.
            _scheduler.Start();

            // Set the resource limits
            var maxHostsDTO = (ConfigOptionsResourcesDTO)((IConfigurationOptionsProvider)_configOptionsService).GetConfigOptionsDTO(ConfigOptionsTypes.Resources);
            // The current resource limits are applied once, and the handler then applies later
            // changes.
            _scheduler.SetResourceLimits(maxHostsDTO);
            _configOptionsService.ConfigOptionsResourcesChanged += ConfigurationOptionsEvents_ResourcesChanged;

            // Set the task runtime limits
            var backupJobLimitHours = (ConfigOptionsTimeoutDTO)((IConfigurationOptionsProvider)_configOptionsService).GetConfigOptionsDTO(ConfigOptionsTypes.Timeout);
            // Same pattern for the task runtime limits.
            _scheduler.SetTaskLimits(backupJobLimitHours);
            _configOptionsService.ConfigOptionsTimeoutChanged += ConfigurationOptionsEvents_TimeoutChanged;
            
            // Initialize all jobs
            var backupTemplates = _jobFactory.LoadAllCurrentBackupTemplates();
            // Each template is scheduled only if enabled, but cached either way, with NotRemovable
            // priority and no expiry. This is the same for the restore and replication loops
            // below.
            foreach (var backupTemplate in backupTemplates)
            {
                if (backupTemplate.IsEnabled)
                {
                    backupTemplate.Schedule();
                }
                _jobTemplateCache.Add(backupTemplate.ID.ToString(), backupTemplate, CacheItemPriority.NotRemovable, null, new NeverExpired());
            }

            var restoreTemplates = _jobFactory.LoadAllCurrentRestoreTemplates();
            foreach (var restoreTemplate in restoreTemplates)
            {
                if (restoreTemplate.IsEnabled)
                {
                    restoreTemplate.Schedule();
                }

                _jobTemplateCache.Add(restoreTemplate.ID.ToString(), restoreTemplate, CacheItemPriority.NotRemovable, null, new NeverExpired());
            }

            var replTemplates = _jobFactory.LoadAllCurrentReplicationTemplates();
            foreach (var replTemplate in replTemplates)
            {
                if (replTemplate.IsEnabled)
                {
                    replTemplate.Schedule();
                }
                _jobTemplateCache.Add(replTemplate.ID.ToString(), replTemplate, CacheItemPriority.NotRemovable, null, new NeverExpired());
            }

            // Cleanup 'stranded' jobs, which are jobs in which status is running or scheduled but aren't actually.
            _jobData.CleanUpStrandedJobs();

            // Paired with SshAdapter.OnStop at the end of Reset.
            Zalvitec.Shell.SshAdapter.OnStart();
        }

        private void InitializeDiskMountWatcher()
        {
            var disks = _diskMountData.GetAll();
            // The handler is attached before monitoring starts, so orphans found on the first
            // check are handled too.
            _diskMountWatcher.DiskOrphaned += DiskMountWatcherDiskOrphaned;
            _diskMountWatcher.StartMonitoring(disks);
        }

        private void DiskMountWatcherDiskOrphaned(object sender, DiskMountEventArgs e)
        {
            // DiskWasUnmounted starts false and becomes true only when cleanup succeeds. The
            // record is marked and saved only if it is not already ToBeDeleted, so repeated
            // reports do not save it again.
            e.DiskWasUnmounted = false;
            Logger.Get().WriteMessage("{0}Attempting to un-mount orphaned {1} in JobService.", "DiskMountWatcherDiskOrphaned: ", e.MountedDisk.StubFileName);
            if (DiskMountCleanup(e.MountedDisk, _adapterFactory))
            {
                e.DiskWasUnmounted = true;
                if (e.MountedDisk.ChangeState != DTOState.ToBeDeleted)
                {
                    Logger.Get().WriteMessage("{0}Successfully un-mounted orphaned {1} in JobService.", "DiskMountWatcherDiskOrphaned: ", e.MountedDisk.StubFileName);
                    e.MountedDisk.MarkToBeDeleted();
                    _diskMountData.Save(e.MountedDisk);
                }
            }
        }

        private bool DiskMountCleanup(DiskMountDTO diskMountDTO, IAdapterFactory factory)
        {
            // The value 101 is the transport the inline comment calls custom. If the custom path
            // throws, the exception is logged at debug level and the VDDK path is tried instead;
            // if it merely returns false, there is no fallback.
            if (diskMountDTO.TransportMethod == 101) // Custom
            {
                try
                {
                    return DiskMountCleanupCustom(diskMountDTO, factory);
                }
                catch (Exception ex)
                {
                    Logger.Get().WriteDebug(ex.Message);
                }
            }
            return DiskMountCleanupVddk(diskMountDTO, factory);
        }

        /// <summary>
        /// Returns false only when no network is available, the appliance is not powered on, or the
        /// unmount fails. Every other missing piece returns true and lets the watcher treat the
        /// mount as cleaned: snapshot gone, no appliance UUID, appliance not in inventory, no
        /// registered appliances, name not registered, or core VM not loadable.
        /// </summary>
        private bool DiskMountCleanupCustom(DiskMountDTO diskMountDTO, IAdapterFactory factory)
        {
            bool canDoCleanup;
            Logger.Get().WriteDebug("{0}Attempting to verify a network connection.", "DiskMountCleanupCustom-JobService: ");
            canDoCleanup = false;
            try
            {
                // GetIsNetworkAvailable only reports that some network interface is up; it does
                // not show the mount's address is reachable.
                canDoCleanup = System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable();
            }
            catch (Exception ex)
            {
                Logger.Get().WriteWarning("{0}An exception occurred attempting to verify a valid network connection; we will assume there isn't one.", "DiskMountCleanupCustom-JobService: ");
                Logger.Get().WriteWarning(ex);
            }

            if (canDoCleanup)
            {
                Logger.Get().WriteDebug("{0}Network connection verification successful.", "DiskMountCleanupCustom-JobService: ");
            }
            else
            {
                Logger.Get().WriteDebug("{0}Network connection verification failed.", "DiskMountCleanupCustom-JobService: ");
                return false;
            }

            VcConnectionDTO connection = new VcConnectionDTO(diskMountDTO.Address, new WebServiceCredentialsDTO(diskMountDTO.Username, diskMountDTO.Password, 0));

            Logger.Get().WriteDebug("{0}Attempting to verify snapshot {1} existance", "DiskMountCleanupCustom-JobService: ", diskMountDTO.SnapshotName);
            object config = null;
            try
            {
                // A lookup that throws is treated like a missing snapshot: config stays null and
                // the method returns true.
                config = VirtualizationService.VirtualizationAccess.VirtualMachineManager(connection).GetSnapshotConfig(diskMountDTO.SnapshotName);
            }
            catch (Exception ex)
            {
                Logger.Get().WriteWarning("{0}An exception occurred while trying to retrieve snapshot {1}", "DiskMountCleanupCustom-JobService: ", diskMountDTO.SnapshotName);
                Logger.Get().WriteWarning(ex);
            }
            var snapshotExists = config != null;

            Logger.Get().WriteDebug("{0}Snapshot existance: {1}", "DiskMountCleanupCustom-JobService: ", snapshotExists ? "Found" : "Not Found");
            if (!snapshotExists)
            {
                Logger.Get().WriteDebug("{0}The snapshot no longer exists to perform unmount.", "DiskMountCleanupCustom-JobService: ");
                return true;
            }

            if (string.IsNullOrEmpty(diskMountDTO.VirtualApplianceUuid))
            {
                Logger.Get().WriteWarning("{0}No virtual appliance uuid was retrieved.", "DiskMountCleanupCustom-JobService: ");
                return true;
            }
            Logger.Get().WriteDebug("{0}Virtual appliacne uuid was retrieved: {1}", "DiskMountCleanupCustom-JobService: ", diskMountDTO.VirtualApplianceUuid);

            var virtualApplianceDto = _inventoryService.GetVirtualMachineByUuid(diskMountDTO.VirtualApplianceUuid);
            if (virtualApplianceDto == null)
            {
                Logger.Get().WriteWarning("{0}No virtual appliance could be found for {1}.", "DiskMountCleanupCustom-JobService: ", diskMountDTO.VirtualApplianceUuid);
                return true;
            }
            Logger.Get().WriteDebug("{0}Virtual appliance {1} was found in the inventory service", "DiskMountCleanupCustom-JobService: ", diskMountDTO.VirtualApplianceUuid);

            var virtualAppliances = _virtualApplianceDataManager.GetAllActiveVirtualAppliances();
            if (virtualAppliances.Count == 0)
            {
                Logger.Get().WriteWarning("{0}No virtual appliances are registered.", "DiskMountCleanupCustom-JobService: ");
                return true;
            }
            Logger.Get().WriteDebug("{0}Registered virtual appliances were found.", "DiskMountCleanupCustom-JobService: ");

            // The registered appliance is matched by display name, not UUID, and the first match
            // wins.
            var registeredVa = virtualAppliances.Find(va => va.Name == virtualApplianceDto.Name);
            if (registeredVa == null)
            {
                Logger.Get().WriteWarning("{0}Unable to find virtual appliance {1} in the registered list.", "DiskMountCleanupCustom-JobService: ", virtualApplianceDto.Name);
                return true;
            }
            Logger.Get().WriteDebug("{0}Virtual appliance credentials for {1} were found.", "DiskMountCleanupCustom-JobService: ", virtualApplianceDto.Name);

            // Port 443 is the default HTTPS port. The host and credentials come from the mount
            // record.
            var coreConnection = new VcConnection { ApiPassword = diskMountDTO.Password, ApiUser = diskMountDTO.Username, Host = diskMountDTO.Address, ApiPort = 443 };

            var coreVa = VirtualMachine.Load(diskMountDTO.VirtualApplianceUuid, coreConnection);
            if (coreVa == null)
            {
                Logger.Get().WriteWarning("{0}Unable to load core virtual machine object for VA {1}.", "DiskMountCleanupCustom-JobService: ",
                    virtualApplianceDto.Name);
                return true;
            }
            Logger.Get().WriteDebug("{0}Loaded core virtual machine object for VA {1}.", "DiskMountCleanupCustom-JobService: ", virtualApplianceDto.Name);

            // A powered-off appliance returns false here, unlike the VDDK path, which returns true
            // in the same case.
            if (coreVa.PowerState != PowerStateTypes.PoweredOn)
            {
                Logger.Get().WriteWarning("{0}Virtual appliance {1} is not powered on.", "DiskMountCleanupCustom-JobService: ", coreVa.Name);
                return false;
            }
            Logger.Get().WriteDebug("{0}Virtual appliance {1} is powered on.", "DiskMountCleanupCustom-JobService: ", virtualApplianceDto.Name);

            // The SSH user defaults to "root" when none is registered. Port 22 is the default SSH
            // port, and the IP address is the guest address reported by inventory.
            var coreVaConnectionDto = new VirtualApplianceConnection
            {
                SshUser = string.IsNullOrEmpty(registeredVa.ShellUser) ? "root" : registeredVa.ShellUser,
                SshPassword = registeredVa.ShellPassword,
                SshRootPassword = registeredVa.RootPassword,
                IpAddress = virtualApplianceDto.GuestIpAddress,
                SshPort = 22
            };

            var virtualAppliance = VirtualAppliance.CreateNew(coreVa, coreVaConnectionDto);
            var diskMountInfo = DiskMount.Create(diskMountDTO.VixTmpDir);
            var disksUnmounted = virtualAppliance.UnmountDiskForVm(factory, diskMountInfo, true);
            Logger.Get().WriteDebug("{0}Virtual appliance {1} attempted to unmount disk. Result: {2} - DiskMountInfo: {3}", "DiskMountCleanupCustom-JobService: ",
                virtualApplianceDto.Name,
                disksUnmounted, diskMountDTO.VixTmpDir);

            if (disksUnmounted)
            {
                // Snapshot work runs only when exactly one stored mount record has this MoRef.
                // With two mounts of the same machine the count is 2, and the snapshot is left in
                // place for the other mount.
                var existingDisks = _diskMountData.GetAll();
                var remainingDisksMountedToSnapshot = existingDisks.FindAll(m => m.MoRef == diskMountDTO.MoRef);
                if (remainingDisksMountedToSnapshot.Count == 1)
                {
                    VirtualMachine vm = null;
                    try
                    {
                        vm = VirtualMachine.Load(coreConnection, diskMountDTO.MoRef);
                        // A machine that cannot be loaded returns true, since the disks were
                        // already unmounted.
                        if (vm == null)
                        {
                            Logger.Get().WriteWarning("{0}Unable to load core virtual machine object for {1}.", "DiskMountCleanupCustom-JobService: ", diskMountDTO.MoRef);
                            return true;
                        }

                        // For a target mount, the machine is reverted to the snapshot before the
                        // snapshot is removed; otherwise the snapshot is only removed.
                        if (diskMountInfo.IsTarget)
                        {
                            Logger.Get().WriteDebug("{0}Attempting to revert snapshot {1} as the virtual machine was target.", "DiskMountCleanupCustom-JobService: ", diskMountDTO.SnapshotName);
                            vm.RevertToSnapshot(diskMountDTO.SnapshotName);
                            Logger.Get().WriteDebug("{0}Successfully reverted snapshot {1}.", "DiskMountCleanupCustom-JobService: ", diskMountDTO.SnapshotName);
                        }

                        Logger.Get().WriteDebug("{0}Attempting to remove snapshot {1}.", "DiskMountCleanupCustom-JobService: ", diskMountDTO.SnapshotName);
                        vm.RemoveSnapshot(diskMountDTO.SnapshotName, false);
                        Logger.Get().WriteDebug("{0}Successfully removed snapshot {1}.", "DiskMountCleanupCustom-JobService: ", diskMountDTO.SnapshotName);
                    }
                    catch (Exception ex)
                    {
                        // On failure, helper snapshots are consolidated if the machine was loaded.
                        // The error is only logged, and the method still returns the successful
                        // unmount result.
                        if (vm != null)
                        {
                            vm.RemoveConsolidatedHelperSnapshots();
                        }
                        Logger.Get().WriteWarning("{0} Unable to remove snapshots for {1}, Reason: {2}", "DiskMountCleanupCustom-JobService: ", diskMountDTO.MoRef, ex.Message);
                        Logger.Get().WriteWarning("{0} Stack: {1}", "DiskMountCleanupCustom-JobService: ", ex.StackTrace);
                    }
                }
            }

            return disksUnmounted;
        }

        /// <summary>
        /// Uses the same network and snapshot checks as the custom path. Only a Remote context
        /// needs appliance lookups; other contexts go straight to the adapter.
        /// </summary>
        private bool DiskMountCleanupVddk(DiskMountDTO diskMountDTO, IAdapterFactory factory)
        {
            string vaShellUser = String.Empty;
            string vaRootPassword = String.Empty;
            string vaIpAddress = String.Empty;
            bool canDoCleanup;
            Logger.Get().WriteDebug("{0}Attempting to verify a network connection.", "DiskMountCleanupVddk-JobService: ");
            canDoCleanup = false;
            try
            {
                canDoCleanup = System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable();
            }
            catch (Exception ex)
            {
                Logger.Get().WriteWarning("{0}An exception occurred attempting to verify a valid network connection; we will assume there isn't one.", "DiskMountCleanupVddk-JobService: ");
                Logger.Get().WriteWarning(ex);
            }

            if (canDoCleanup)
            {
                Logger.Get().WriteDebug("{0}Network connection verification successful.", "DiskMountCleanupVddk-JobService: ");
            }
            else
            {
                Logger.Get().WriteDebug("{0}Network connection verification failed.", "DiskMountCleanupVddk-JobService: ");
                return false;
            }

            VcConnectionDTO connection = new VcConnectionDTO(diskMountDTO.Address, new WebServiceCredentialsDTO(diskMountDTO.Username, diskMountDTO.Password, 0));

            Logger.Get().WriteDebug("{0}Attempting to verify snapshot {1} existance", "DiskMountCleanupVddk-JobService: ", diskMountDTO.SnapshotName);
            object config = null;
            try
            {
                config = VirtualizationService.VirtualizationAccess.VirtualMachineManager(connection).GetSnapshotConfig(diskMountDTO.SnapshotName);
            }
            catch (Exception ex)
            {
                Logger.Get().WriteWarning("{0}An exception occurred while trying to retrieve snapshot {1}", "DiskMountCleanupVddk-JobService: ", diskMountDTO.SnapshotName);
                Logger.Get().WriteWarning(ex);
            }
            var snapshotExists = config != null;

            Logger.Get().WriteDebug("{0}Snapshot existance: {1}", "DiskMountCleanupVddk-JobService: ", snapshotExists ? "Found" : "Not Found");
            if (!snapshotExists)
            {
                Logger.Get().WriteDebug("{0}The snapshot no longer exists to perform unmount.", "DiskMountCleanupVddk-JobService: ");
                return true;
            }

            //For these types of disk mounts we need to check some items related to Remote shell access.
            var targetDevice = new VddkTargetDevice(diskMountDTO.StubFileName, diskMountDTO.Address, diskMountDTO.Username, diskMountDTO.Password,
                diskMountDTO.TransportMethod, diskMountDTO.MoRef, diskMountDTO.SnapshotName, diskMountDTO.ConnectionVersion, diskMountDTO.BaseFlatFileName,
                diskMountDTO.Port, diskMountDTO.VixTmpDir, MapTargetType(diskMountDTO.TargetType), false);
            // The appliance UUID is copied onto the device after construction, because the remote
            // checks below read it from there.
            targetDevice.VirtualApplianceUuid = diskMountDTO.VirtualApplianceUuid;

            // The context passed into the device comes from MapTargetType, where only ROBO targets
            // map to Remote.
            if (targetDevice.Context == ExecutionContext.Remote)
            {
                if (string.IsNullOrEmpty(targetDevice.VirtualApplianceUuid))
                {
                    Logger.Get().WriteWarning("{0}No virtual appliance uuid was retrieved.", "DiskMountCleanupVddk-JobService: ");
                    return true;
                }

                var virtualAppliance = _inventoryService.GetVirtualMachineByUuid(targetDevice.VirtualApplianceUuid);
                if (virtualAppliance == null)
                {
                    Logger.Get().WriteWarning("{0}No virtual appliance could be found for {1}.", "DiskMountCleanupVddk-JobService: ", targetDevice.VirtualApplianceUuid);
                    return true;
                }

                var registeredVirtualAppliances = _virtualApplianceDataManager.GetAllActiveVirtualAppliances();
                if (registeredVirtualAppliances.Count == 0)
                {
                    Logger.Get().WriteWarning("{0}No virtual appliances are registered.", "DiskMountCleanupVddk-JobService: ");
                    return true;
                }
                var registeredVa = registeredVirtualAppliances.Find(va => va.Name == virtualAppliance.Name);
                if (registeredVa == null)
                {
                    Logger.Get().WriteWarning("{0}Unable to find virtual appliance {1} in the registered list.", "DiskMountCleanupVddk-JobService: ", virtualAppliance.Name);
                    return true;
                }
                if (virtualAppliance.PowerState != PowerStateTypes.PoweredOn)
                {
                    Logger.Get().WriteWarning("{0}Virtual appliance {1} is not powered on.", "DiskMountCleanupVddk-JobService: ", virtualAppliance.Name);
                    // Here an appliance that is not powered on returns true, so the watcher treats
                    // the mount as cleaned.
                    return true;
                }
                vaShellUser = string.IsNullOrEmpty(registeredVa.ShellUser) ? "root" : registeredVa.ShellUser;
                vaRootPassword = registeredVa.RootPassword;
                vaIpAddress = virtualAppliance.GuestIpAddress;
            }

            ICommandAdapter adapter = null;
            try
            {
                // Only the Local and Remote contexts build an adapter. ESX and VMA leave it null
                // when it is handed to DiskMountCleanup.
                switch (targetDevice.Context)
                {
                    case ExecutionContext.Local:
                        adapter = factory.CreateInstance();
                        break;
                    case ExecutionContext.Remote:
                        {
                            var context = new SshShellCommandContext(vaIpAddress, vaShellUser, vaRootPassword);
                            adapter = new SshAdapter(context);
                        }
                        break;
                }

                // After a successful cleanup the temporary folder is removed. The result of that
                // is only logged and does not change the return value.
                var success = JobTaskBE<BackupJobTaskDTO>.DiskMountCleanup(adapter, targetDevice);
                if (success)
                {
                    var deleteTempFolderResult = false;
                    switch (targetDevice.Context)
                    {
                        case ExecutionContext.Local:
                            {
                                deleteTempFolderResult = DeleteLocalTempFolder(targetDevice);
                            }
                            break;
                        case ExecutionContext.Remote:
                            {
                                deleteTempFolderResult = DeleteRemoteTempFolder(targetDevice, adapter);
                            }
                            break;
                    }
                    Logger.Get().WriteDebug("{0}Attempt to delete temp folder = {1}", "DiskMountCleanupVddk-JobService: ", deleteTempFolderResult);
                }
                return success;
            }
            finally
            {
                // The adapter is disposed even when cleanup throws, including the SSH session of
                // the remote case.
                if (adapter != null)
                {
                    adapter.Dispose();
                    adapter = null;
                }
            }
        }

        public void Reset()
        {
            // Let all of the current jobs abort.
            var currentJobs = _jobCacheManager.GetAllData();
            // The jobs are read before the flush, so the loop below still reaches them while new
            // cache lookups no longer find them.
            _jobCacheManager.Flush();
            var list = new List<System.Threading.EventWaitHandle>();
            if (currentJobs != null)
            {
                Logger.Get().WriteDebug("There are {0} jobs that we need to wait for completion on.", currentJobs.Length);

                foreach (JobBE jobBE in currentJobs)
                {
                    // First we need to setup the job completed handle
                    System.Threading.EventWaitHandle waitHandle = new System.Threading.AutoResetEvent(false);
                    list.Add(waitHandle);
                    // Each job gets its own AutoResetEvent as its completion handle, and its tasks
                    // are cancelled on a separate thread with the force flag true.
                    jobBE.JobCompletedWaitHandle = waitHandle;

                    // Now have all of the tasks cancel.

                    var taskIDs = jobBE.GetTaskIDs();
                    var thread = new System.Threading.Thread(() => _scheduler.Cancel(true, taskIDs)) { Name = string.Format("Cancelling tasks in job {0}", jobBE.Name) };
                    thread.Start();
                }
                Logger.Get().WriteDebug("Waiting for {0} handles to complete.", list.Count);
                if (list.Count > 0)
                {
                    // Waits at most 120 × 1000 ms, which is 120 seconds, for all handles. WaitAll
                    // returns false on timeout, and that result is ignored, so Reset goes on
                    // either way.
                    System.Threading.WaitHandle.WaitAll(list.ToArray(), 120 * 1000);
                }
            }

            var currentTemplates = _jobTemplateCache.GetAllData();
            // Templates are read, then flushed, then each is disposed while holding its own
            // SyncRoot.
            _jobTemplateCache.Flush();
            foreach (IJobTemplateBE item in currentTemplates)
            {
                lock (item.SyncRoot)
                {
                    ((IDisposable)item).Dispose();
                }
            }

            // Only the configuration handlers are detached here; the domain event handlers stay
            // attached.
            _configOptionsService.ConfigOptionsResourcesChanged -= ConfigurationOptionsEvents_ResourcesChanged;
            _configOptionsService.ConfigOptionsTimeoutChanged -= ConfigurationOptionsEvents_TimeoutChanged;

            _scheduler.Stop();

            Zalvitec.Shell.SshAdapter.OnStop();
        }

        private static bool DeleteRemoteTempFolder(IVddkTargetDevice targetDevice, ICommandAdapter adapter)
        {
            try
            {
                // Runs a forced, recursive rm on the remote side. True means the command ran
                // without throwing.
                adapter.Execute(new ShellCommandRm(targetDevice.VixTmpDir) { Recursive = true, Force = true });
                return true;
            }
            catch (Exception e)
            {
                Logger.Get().WriteWarning("There was a problem removing the temporary mount folder: {0}", targetDevice.VixTmpDir);
                Logger.Get().WriteWarning(e);
            }
            return false;
        }

        private static bool DeleteLocalTempFolder(IVddkTargetDevice targetDevice)
        {
            try
            {
                // Deletes only folders under the system temp path, compared case-insensitively by
                // prefix. For example, with temp path "C:\Temp\", "c:\temp\vix01" is deleted
                // recursively, while "D:\data" is logged as an error and returns false.
                if (targetDevice.VixTmpDir.ToLowerInvariant().StartsWith(System.IO.Path.GetTempPath().ToLowerInvariant()))
                {
                    Logger.Get().WriteDebug("Removing temporary mount folder: {0}", targetDevice.VixTmpDir);
                    System.IO.Directory.Delete(targetDevice.VixTmpDir, true);
                    return true;
                }
                Logger.Get().WriteError("Attempted to delete VixTmpDir which is not a temporary folder! '{0}'", targetDevice.VixTmpDir);
            }
            catch (Exception e)
            {
                Logger.Get().WriteWarning("There was a problem removing the temporary mount folder: {0}", targetDevice.VixTmpDir);
                Logger.Get().WriteWarning(e);
            }
            return false;
        }

        private static ExecutionContext MapTargetType(TargetTypes type)
        {
            // ESX maps to ESX, VMA to VMA and ROBO to Remote. Every other target type runs
            // locally.
            switch (type)
            {
                case TargetTypes.ESX:
                    return ExecutionContext.ESX;
                case TargetTypes.VMA:
                    return ExecutionContext.VMA;
                case TargetTypes.ROBO:
                    return ExecutionContext.Remote;
                default:
                    return ExecutionContext.Local;
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// The Flags attribute lets callers combine values with |, and each bit is tested on its
        /// own when templates are loaded.
        /// </summary>
        [Flags]
        private enum JobSearchType
        {
            Backup = 0x0001,
            Restore = 0x0002,
            Replication = 0x0004,
        }

        /// <summary>
        /// Get all the current job templates from the database.
        /// </summary>
        /// <returns></returns>
        private List<JobTemplateDTO> GetJobTemplatesFromDatabase(JobSearchType jobSearchType)
        {
            var jobTemplateDTOs = new List<JobTemplateDTO>();
            // Kinds are appended in a fixed order: backup, then restore, then replication. Each
            // selected kind costs one database call.
            if ((jobSearchType & JobSearchType.Backup) == JobSearchType.Backup)
            {
                jobTemplateDTOs.AddRange(_templateData.GetAllCurrentBackupTemplates(false).Cast<JobTemplateDTO>().ToList());
            }
            if ((jobSearchType & JobSearchType.Restore) == JobSearchType.Restore)
            {
                jobTemplateDTOs.AddRange(_templateData.GetAllCurrentRestoreTemplates(false).Cast<JobTemplateDTO>().ToList());
            }
            if ((jobSearchType & JobSearchType.Replication) == JobSearchType.Replication)
            {
                jobTemplateDTOs.AddRange(_templateData.GetAllCurrentReplicationTemplates(false).Cast<JobTemplateDTO>().ToList());
            }
            return jobTemplateDTOs;
        }

        /// <summary>
        /// This method will load the groups in from the database on startup.
        /// </summary>
        private void InitialzeGroupsFromDB()
        {
            // The cache is cleared first, so groups deleted from the database do not linger after
            // a reload.
            _backupGroupCache.ClearAll();
            var groups = _backupGroupData.GetAllGroups();

            foreach (var data in groups)
            {
                _backupGroupCache.SaveBackupGroup(data);
            }
        }

        /// <summary>
        /// Creates or updates a JobTemplate.
        /// </summary>
        /// <typeparam name="dtoType"></typeparam>
        /// <typeparam name="beType"></typeparam>
        /// <param name="jobTemplate"></param>
        /// <param name="creator"></param>
        /// <param name="updater"></param>
        private void SaveJobTemplate<dtoType, beType>(dtoType jobTemplate, Func<dtoType, beType> creator, Action<dtoType, beType> updater)
            where dtoType : JobTemplateDTO
            where beType : class, IJobTemplateBE<dtoType>
        {
            // A cache miss builds a new entity with the creator; a hit applies the DTO onto the
            // cached entity with the updater. A cached entity of another type makes the cast throw
            // InvalidCastException.
            var jobTemplateBE = (beType)_jobTemplateCache.GetData(jobTemplate.ID.ToString());
            if (jobTemplateBE == null)
            {
                jobTemplateBE = creator(jobTemplate);
            }
            else
            {
                updater(jobTemplate, jobTemplateBE);
            }
            SaveJobTemplateEntity(jobTemplateBE);
        }

        /// <summary>
        /// Saves a job template to the database, schedules it as it now says and keeps it in the template cache.
        /// </summary>
        private void SaveJobTemplateEntity(IJobTemplateBE entity)
        {
            // The order is save, then reschedule, then cache. The cache key is the ID of a DTO
            // copy, and the entry gets Normal priority, unlike the NotRemovable entries added at
            // startup.
            entity.Save();
            RescheduleJob(entity);
            _jobTemplateCache.Add(entity.GetDTOCopy().ID.ToString(), entity, CacheItemPriority.Normal, null, new NeverExpired());
        }

        private void RescheduleJob(IJobTemplateBE entity)
        {
            // For an enabled template whose schedule is flagged for removal, the schedule is
            // dropped and cleared. Any other enabled template is scheduled, and a disabled one is
            // unscheduled. All of this happens under the entity's lock.
            lock (entity.SyncRoot)
            {
                if (entity.IsEnabled)
                {
                    if (entity.RecurrenceSchedule != null && entity.RecurrenceSchedule.RemoveRecurrenceSchedule)
                    {
                        entity.RemoveSchedule();
                        entity.RecurrenceSchedule = null;
                    }
                    else
                    {
                        entity.Schedule();
                    }
                }
                else
                {
                    entity.RemoveSchedule();
                }
            }
        }

        private void CacheJobTemplate(JobTemplateDTO dto)
        {
            // Rebuilds the entity from the event DTO, reschedules it and replaces the cache entry.
            // Job types other than the three listed are ignored.
            switch (dto.Type)
            {
                case JobTypes.Backup:
                    var backupTask = _jobFactory.CreateJobTemplate(dto) as BackupJobTemplateBE;
                    RescheduleJob(backupTask);
                    _jobTemplateCache.Add(backupTask.ID.ToString(), backupTask, CacheItemPriority.Normal, null, new NeverExpired());
                    break;
                case JobTypes.Restore:
                    var restoreTask = _jobFactory.CreateJobTemplate(dto) as RestoreJobTemplateBE;
                    RescheduleJob(restoreTask);
                    _jobTemplateCache.Add(restoreTask.ID.ToString(), restoreTask, CacheItemPriority.Normal, null, new NeverExpired());
                    break;
                case JobTypes.Replication:
                    var replTask = _jobFactory.CreateJobTemplate(dto) as ReplicationJobTemplateBE;
                    RescheduleJob(replTask);
                    _jobTemplateCache.Add(replTask.ID.ToString(), replTask, CacheItemPriority.Normal, null, new NeverExpired());
                    break;
            }
        }

        /// <summary>
        /// Determines if the job template should be run now.
        /// </summary>
        /// <param name="jobTemplate"></param>
        /// <returns></returns>
        private static bool JobShouldBeRunNow(IJobTemplateBE jobTemplate)
        {
            // True for RunNow and for RunInThePast, so a template set to run at a time that has
            // already passed also counts as run-now.
            return jobTemplate.JobAction == JobActionTypes.RunNow || jobTemplate.JobAction == JobActionTypes.RunInThePast;
        }

        private void SetRestoreJobProperties(RestoreJobTemplateBaseDTO restoreJobDTO)
        {
            try
            {
                // Copies the connection and repository from the cached entity's save points onto
                // the DTO's save points with the same ID, and the first match wins. Any exception
                // is logged and swallowed, including the one raised when the template is not
                // cached and the lookup gives null. The DTO may then be only partly filled.
                if (restoreJobDTO is RestoreJobTemplateDTO)
                {
                    var restoreTemplateBe = _jobTemplateCache.GetData(restoreJobDTO.ID.ToString()) as RestoreJobTemplateBE;
                    foreach (var sourceSavePoint in ((RestoreJobTemplateDTO)restoreJobDTO).SavePointSet.SavePoints)
                    {
                        foreach (var destSavePoint in restoreTemplateBe.SavePoints.SavePoints)
                        {
                            if (((RestoreSavePointDTO)sourceSavePoint).SavePoint.ID == ((RestoreSavePointDTO)destSavePoint).SavePoint.ID)
                            {
                                ((RestoreSavePointDTO)sourceSavePoint).Connection = ((RestoreSavePointDTO)destSavePoint).Connection;
                                sourceSavePoint.Repository = destSavePoint.Repository;
                                break;
                            }
                        }
                    }
                }
                if (restoreJobDTO is PhysicalRestoreJobTemplateDTO)
                {
                    // Physical templates are also read from the cache as RestoreJobTemplateBE, and
                    // their save points are cast to the physical type.
                    var restoreBaseTemplateBe = _jobTemplateCache.GetData(restoreJobDTO.ID.ToString()) as RestoreJobTemplateBE;
                    foreach (var sourceSavePoint in ((PhysicalRestoreJobTemplateDTO)restoreJobDTO).SavePointSet.SavePoints)
                    {
                        foreach (var destSavePoint in restoreBaseTemplateBe.SavePoints.SavePoints)
                        {
                            if (((PhysicalRestoreSavePointDTO)sourceSavePoint).SavePoint.ID == ((PhysicalRestoreSavePointDTO)destSavePoint).SavePoint.ID)
                            {
                                ((PhysicalRestoreSavePointDTO)sourceSavePoint).Connection = ((PhysicalRestoreSavePointDTO)destSavePoint).Connection;
                                sourceSavePoint.Repository = destSavePoint.Repository;
                                break;
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Zalvitec.Logging.Logger.Get().WriteError("Error in finding restore source connection - " + ex.Message);
                Zalvitec.Logging.Logger.Get().WriteError(ex);
            }
        }


        /// <summary>
        /// This method will determine if a job is currently running.
        /// </summary>
        /// <remarks>
		/// you need to go to the database to get the 'next' or current template id for the query otherwise you will get the
        /// wrong job id (or last run id) for the query
        /// </remarks>
        /// <param name="templateVersionId">The template for which to determine if a previous version is running.</param>
        public bool JobIsRunning(Guid templateVersionId)
        {
            // Both sides are resolved to the current template version through the database, which
            // costs one call per cached job. A job counts only while it is Running or Queued. A
            // database timeout surfaces as CannotRetrieveTemplateVersionIdException to the caller.
            var nextTemplateVersionId = GetCurrentTemplateVersionId(templateVersionId);
            
            var jobs = _jobCacheManager.GetAllData();
            if (jobs != null)
            {
                return jobs.Cast<JobBE>().
                    Where(job => nextTemplateVersionId == GetCurrentTemplateVersionId(job.TemplateID)).
                    Any(job => job.State.Equals(JobStateTypes.Running) || job.State.Equals(JobStateTypes.Queued));
            }
            return false;

        }

        /// <summary>
        /// This method will look at the Active version of the templates scheduled tasks and determine
        /// the manual versus scheduled jobs.
        /// </summary>
        private void UpdateScheduledAndManualCounts()
        {
            // Uses the cached template listing, so a template that has a schedule but an empty
            // recurrence list is counted in none of the three totals.
            var templates = GetJobTemplateListings();
            GetScheduledAndManualCounts(templates);
        }

        /// <summary>
        /// This method will get the current job count in the Queued state.
        /// </summary>
        private void UpdateCurrentJobCounts()
        {
            // Activity counts are zeroed on each call. With an empty task cache, the running and
            // queued jobs are counted and their tasks are tallied and seeded into the cache.
            // Otherwise only the cached tasks are tallied, and CurrentJobsCount keeps its earlier
            // value.
            lock (_runningTasksLock)
            {
                JobCountSummaryDTO.CurrentRunningActivityCount = 0;
                JobCountSummaryDTO.CurrentQueuedActivityCount = 0;
                JobCountSummaryDTO.CurrentActivityCount = 0;
                // If no job is running or queued, the cache stays empty and the next call rebuilds
                // from the job cache again.
                if (_jobTaskCache.Count == 0)
                {
                    JobCountSummaryDTO.CurrentJobsCount = 0;
                    foreach (var dto in GetJobListings())
                    {
                        if (dto.State == JobStateTypes.Running || dto.State == JobStateTypes.Queued)
                        {
                            JobCountSummaryDTO.CurrentJobsCount++;
                            foreach (var taskDTO in dto.JobTasks)
                            {
                                switch (taskDTO.Status.State)
                                {
                                    case TaskStateTypes.InProgress:
                                    case TaskStateTypes.Verifying:
                                        JobCountSummaryDTO.CurrentRunningActivityCount++;
                                        break;
                                    case TaskStateTypes.Pending:
                                        JobCountSummaryDTO.CurrentQueuedActivityCount++;
                                        break;
                                }
                                if (_jobTaskCache.ContainsKey(taskDTO.ID))
                                    Zalvitec.Logging.Logger.Get().WriteMessage(string.Format("TaskID__{0} Task Name__{1} Task Type__{2} Already Exists!", taskDTO.ID, taskDTO.TaskName, taskDTO.TaskType));
                                else
                                    _jobTaskCache.Add(taskDTO.ID, taskDTO);
                            }
                        }
                    }
                }
                else
                {
                    foreach (var jobTaskDTO in _jobTaskCache.Values)
                    {
                        switch (jobTaskDTO.Status.State)
                        {
                            case TaskStateTypes.InProgress:
                            case TaskStateTypes.Verifying:
                                JobCountSummaryDTO.CurrentRunningActivityCount++;
                                break;
                            case TaskStateTypes.Pending:
                                JobCountSummaryDTO.CurrentQueuedActivityCount++;
                                break;
                        }
                    }
                }

                // For example, cached tasks InProgress, Verifying, Pending and Success give
                // running 2, queued 1 and activity 3; Success is not counted.
                JobCountSummaryDTO.CurrentActivityCount = JobCountSummaryDTO.CurrentRunningActivityCount + JobCountSummaryDTO.CurrentQueuedActivityCount;
            }
        }

        /// <summary>
        /// This method will get the most recent jobs from the database and create update the job count summary object.
        /// </summary>
        private void UpdateRecentCounts()
        {
            // GetRecentJobs
            var thirtyDaysAgo = DateTime.Now;
            // The window spans the 30 days up to now: startTime is now minus 30 days, and the end
            // is the current time held in the variable named thirtyDaysAgo.
            var tsSomeTimeAgo = new TimeSpan(30, 0, 0, 0);
            var startTime = thirtyDaysAgo.Subtract(tsSomeTimeAgo);
            var jobs = GetRecentJobsSparse(startTime, thirtyDaysAgo, (TaskStatusTypes)(-1));
            // RecentJobsCount counts jobs, while the numbers set by GetRecentCounts count tasks.
            JobCountSummaryDTO.RecentJobsCount = jobs.Count;
            GetRecentCounts(jobs);
        }

        /// <summary>
        /// This method will iterate over the passed in jobs and determine counts.
        /// </summary>
        /// <param name="jobDTOS"></param>
        private void GetRecentCounts(IEnumerable<JobDTO> jobDTOS)
        {
            // Only Success, Failed, Canceled and Aborted tasks are counted, and Aborted is stored
            // as the aborted count. For example, tasks Success, Success, Failed, Aborted and
            // Running give total 4, success 2, failed 1 and aborted 1.
            var success = 0;
            var failed = 0;
            var canceled = 0;
            var errored = 0;
            foreach (var job in jobDTOS)
            {
                if (job.JobTasks != null)
                {
                    foreach (var task in job.JobTasks)
                    {
                        if (task != null && task.Status != null)
                        {
                            switch (task.Status.Status)
                            {
                                case TaskStatusTypes.Success:
                                    success += 1;
                                    break;
                                case TaskStatusTypes.Failed:
                                    failed += 1;
                                    break;
                                case TaskStatusTypes.Canceled:
                                    canceled += 1;
                                    break;
                                case TaskStatusTypes.Aborted:
                                    errored++;
                                    break;
                            }
                        }
                    }
                }
            }

            JobCountSummaryDTO.RecentActivityCount = success + failed + canceled + errored;
            JobCountSummaryDTO.RecentFailedActivityCount = failed;
            JobCountSummaryDTO.RecentCanceledActivityCount = canceled;
            JobCountSummaryDTO.RecentSuccessActivityCount = success;
            JobCountSummaryDTO.RecentAbortedActivityCount = errored;
        }

        private void GetScheduledAndManualCounts(IEnumerable<JobTemplateDTO> jobTemplateDTOS)
        {
            // A disabled template is counted as disabled even if it has a schedule. An enabled
            // template without a schedule is manual, and every other template is scheduled.
            var scheduled = 0;
            var manual = 0;
            var disabled = 0;
            foreach (var job in jobTemplateDTOS)
            {
                if (!job.IsEnabled)
                {
                    disabled++;
                }
                else if (job.RecurrenceSchedule == null)
                {
                    manual++;
                }
                else
                {
                    scheduled++;
                }
            }
            JobCountSummaryDTO.ScheduledActivityCount = scheduled;
            JobCountSummaryDTO.ManualOnDemandActivityCount = manual;
            JobCountSummaryDTO.ManualDisabledActivityCount = disabled;
        }
        #endregion

    }
}
