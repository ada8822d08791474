/*
 * Runs a backup job for physical machines. It first finds the machines to back up: either every
 * active member of a backup group or the single inventory source named in the job. It keeps only
 * machines whose client answers with an ID and reports a version no older than the host's
 * Zalvitec.BET assembly, and queues one backup task per kept machine on the background scheduler.
 * Run must come first, because it fills _tasks, which the other members then read. Each queued
 * task reports back through OnTaskFinished; once every task has finished running, the job is
 * marked Success or Canceled, saved and announced.
 */
namespace Zalvitec.ixleVan.Domain.Jobs
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Zalvitec.BET;
    using Zalvitec.Common.DTO.Authorization;
    using Zalvitec.Licensing.CoreLibrary.WCF;
    using Zalvitec.Logging;
    using Zalvitec.ixleVan.Database.DataManager.Interface;
    using Zalvitec.ixleVan.Domain.Connection;
    using Zalvitec.ixleVan.Domain.Inventory;
    using Zalvitec.ixleVan.Facade.DTO;
    using Zalvitec.ixleVan.Facade.Enumerations;
    using Zalvitec.ixleVan.Facade.Interfaces;
    using Zalvitec.ixleVan.Facade.Interfaces.Jobs;
    using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
    using Zalvitec.ixleVan.Facade.Interfaces.Services;
    using Zalvitec.ixleVan.Facade.Jobs;
    using Zalvitec.ixleVan.Localization.Properties;
    using Zalvitec.Shell.Interfaces;

    /// <summary>
    /// The job owns its tasks: it subscribes to their finish event, saves them along with itself,
    /// and disposes them.
    /// </summary>
    public class PhysicalBackupJobBE : BackupJobBE, IPhysicalBackupJobBE
    {
        /// <summary>
        /// Tasks queued by Run. The list is also the lock object that guards it, so Run, Cancel,
        /// GetTaskIDs, GetDTOCopy, OnTaskFinished and DisposeTasks all lock it before touching
        /// tasks.
        /// </summary>
        readonly List<IPhysicalBackupJobTaskBE> _tasks = new List<IPhysicalBackupJobTaskBE>();
        /// <summary>
        /// Node built for the most recently probed machine. Each discovery method resets it to null
        /// first, and in a group job it ends as the last member probed. FindInventoryNodeDTO
        /// returns it when no group member matches.
        /// </summary>
        PhysicalMachineInventoryNodeDTO _inventoryNodeDTO;
        /// <summary>
        /// Queried for each machine to get its ID, its client version and whether the agent is
        /// installed.
        /// </summary>
        readonly IPhysicalDataService _physDataService;

        internal PhysicalBackupJobBE(JobDTO job, IRepositoryFactory repositoryFactory, IJobFactory jobFactory,
                                     IBackgroundScheduler scheduler, IBackupGroupDataManager backupGroupData,
                                     ILicensingService licensingService, IJobDataManager jobData, IAdapterFactory adapterFactory,
                                     IPhysicalDataService physicalDataService)
            : base(job, repositoryFactory, jobFactory, scheduler, backupGroupData, licensingService, jobData, adapterFactory)
        {
            _physDataService = physicalDataService;
        }

        public override void Run()
        {
            // The user log is opened before anything else so that messages from machine discovery
            // and task creation reach it.
            OpenUserLogForJob();
            // Stays null if discovery throws. The outcome checks below treat null as a failed job,
            // which is different from an empty list.
            List<PhysicalMachineInventoryNodeDTO> validMachinesForBackup = null;
            int jobTasksFailedToCreate = 0;
            int jobTasksSuccessfullyCreated = 0;
            try
            {
                SetStarted();
                // A non-empty BackupGroupID selects the group path; otherwise the job targets one
                // inventory source. An exception from either path, such as the missing-group
                // ApplicationException, is logged below and leaves validMachinesForBackup null.
                validMachinesForBackup = _baseConvertedDTO.BackupGroupID != Guid.Empty ? HandleBackupGroupJob() : HandleSingleInventoryItemBackupJob();
            }
            catch (Exception e)
            {
                Logger.Get().WriteError("PBJ run exception: {0}", e.Message);
                Logger.Get().WriteError(e);
                _userLogger.WriteError(e);
            }

            // Saved here so the started state is persisted before any task exists.
            Save();

            if (validMachinesForBackup != null)
            {
                lock (_tasks)
                {
                    // The license feature state is checked once and handed to every task, rather
                    // than checked per machine.
                    var checkResult = _licensingService.CheckFeatureState(FeatureTypes.SqlServerPluginAgent);
                    foreach (PhysicalMachineInventoryNodeDTO machine in validMachinesForBackup)
                    {
                        IPhysicalBackupJobTaskBE task = null;
                        try
                        {
                            // Both discovery methods only return nodes whose state is Success, so
                            // this skip is a second guard; a skipped machine changes neither
                            // counter.
                            if (machine.LocalConnectionState != ClientConnectionState.Success)
                            {
                                _userLogger.WriteMessage(string.Format(ixleVanCommonStrings.skippedbecauseofconnection, machine.Name, machine.LocalConnectionState));
                                continue;
                            }

                            // The counter rises before the factory call, so a machine whose task
                            // creation then throws is counted both here and in
                            // jobTasksFailedToCreate.
                            jobTasksSuccessfullyCreated++;
                            Logger.Get().WriteWarning("Attempting to create physicalNode number {0} of {1}", jobTasksSuccessfullyCreated, validMachinesForBackup.Count);
                            task = _jobFactory.CreatePhysicalBackupJobTask(Name, machine, Repository.ID, _baseConvertedDTO, checkResult);

                            task.Status.State = TaskStateTypes.Waiting;
                            task.Priority = _baseConvertedDTO.Priority;
                            task.RunImmediateIgnoreLocks = _baseConvertedDTO.RunImmediateIgnoreLocks;
                            // Subscribed before queueing so that a task which finishes quickly
                            // still reports back to OnTaskFinished.
                            task.OnTaskFinished += OnTaskFinished;

                            _userLogger.WriteMessage(ixleVanCommonStrings.Backuptaskforphysical, task.ID, machine.Name);

                            // Listed before queueing, because OnTaskFinished decides completion by
                            // checking every entry in _tasks.
                            _tasks.Add(task);

                            _scheduler.QueueTask(task);

                            _userLogger.WriteMessage(ixleVanCommonStrings.BackuptaskforphysicalQueued, task.ID, machine.Name);
                        }
                        catch (Exception e)
                        {
                            _userLogger.WriteMessage(string.Format(ixleVanCommonStrings.failedtohavetaskCreated, machine.Name));
                            _userLogger.WriteError(e);
                            jobTasksFailedToCreate++;
                            // task is null when the factory itself threw; otherwise the created
                            // task is told that its setup failed.
                            if (task != null)
                            {
                                task.OnTaskCreationError(e);
                            }
                        }
                    }
                    _userLogger.WriteMessage(ixleVanCommonStrings.Completedretrievingphysicalmachinesand);
                    _userLogger.WriteMessage(string.Format(ixleVanCommonStrings.Totaltaskscreated, _tasks.Count));
                    DomainEvents.OnJobChanged(new JobChangedEventArgs(NotificationTypes.Saved, GetDTOCopy()));
                }
            }

            // Outcome example with three machines: one is skipped for its connection, one throws
            // on creation and one is queued. That gives created 2 and failed 1, so no branch
            // completes the job and only the partial-failure message is written; completion then
            // comes from OnTaskFinished. An empty list enters the first branch, since 0 failures
            // equals a count of 0, and it ends as Success.
            if (validMachinesForBackup == null || jobTasksFailedToCreate == validMachinesForBackup.Count)
            {
                if (validMachinesForBackup == null)
                    SetCompleted(JobStatusTypes.Failed, ixleVanCommonStrings.BackupJobPhysMachineIsNull);
                else if (validMachinesForBackup.Count > 0)
                    SetCompleted(JobStatusTypes.Failed, ixleVanCommonStrings.BackupJobAllPhysicalMachinesTasksFailed);
                else if (validMachinesForBackup.Count == 0)
                {
                    _userLogger.WriteMessage(ixleVanCommonStrings.Backupjobfoundnophysicalmachines);
                    SetCompleted(JobStatusTypes.Success, ixleVanCommonStrings.Backupjobfoundnophysicalmachines);
                }
                // A WriteError notification carrying the final DTO follows whichever completion
                // was set above.
                DomainEvents.OnJobChanged(new JobChangedEventArgs(NotificationTypes.WriteError, GetDTOCopy()));
            }
            else if (jobTasksSuccessfullyCreated == 0)
            {
                // Reached when machines were found but every one was skipped for its connection
                // state, so no task was attempted; the job counts as Success.
                _userLogger.WriteMessage(ixleVanCommonStrings.Backupjobcontainednophysicalmachines);
                SetCompleted(JobStatusTypes.Success);
                DomainEvents.OnJobChanged(new JobChangedEventArgs(NotificationTypes.WriteError, GetDTOCopy()));
            }
            else if (jobTasksFailedToCreate > 0)
            {
                // Some tasks were queued, so the job stays open and finishes through
                // OnTaskFinished.
                _userLogger.WriteMessage(string.Format(ixleVanCommonStrings.Backupjobcompletedbutfailed, jobTasksFailedToCreate));
            }
            else if (_tasks.Count == 0)
            {
                SetCompleted(JobStatusTypes.Success);
            }

            // Once the outcome is decided, the job's state is persisted first and then each
            // task's.
            Save();
            SaveJobTasks();
        }

        List<PhysicalMachineInventoryNodeDTO> HandleSingleInventoryItemBackupJob()
        {
            // Reset so a failed lookup cannot leave behind a node from an earlier run.
            _inventoryNodeDTO = null;
            var physMachines = new List<PhysicalMachineInventoryNodeDTO>();
            _userLogger.WriteMessage(ixleVanCommonStrings.Retrievinginventorynodeforthe);

            bool physClientIsInstalled = false;
            string version = string.Empty;

            // The job's InventorySourceId is used as the connection ID. Without a cached
            // connection no node is built, so the not-found warning below is written as well as
            // the credentials message.
            var conn = ConnectionCache.Get().FindPhysicalMachineByConnectionID(_baseConvertedDTO.InventorySourceId);
            if (conn == null)
            {
                _userLogger.WriteMessage(string.Format(ixleVanCommonStrings.Nocredentialsprovidedfor, _baseConvertedDTO.InventoryNodeName));
            }
            else
            {
                // A non-null ID means the client answered, and only then is its version read. A
                // null ID marks a connection failure; the agent check then only chooses which
                // warning to log.
                var uuid = _physDataService.GetPhysicalMachineId(conn);
                _inventoryNodeDTO = new PhysicalMachineInventoryNodeDTO { ConnectionName = conn.Host, Name = _baseConvertedDTO.InventoryNodeName, ConnectionId = _baseConvertedDTO.InventorySourceId, UUID = uuid};
                if (uuid != null)
                {
                    _inventoryNodeDTO.LocalConnectionState = ClientConnectionState.Success;
                    physClientIsInstalled = true;
                    version = _physDataService.GetVersion(conn);
                }
                else
                {
                    _inventoryNodeDTO.LocalConnectionState = ClientConnectionState.ConnectionFailure;
                    physClientIsInstalled = _physDataService.IsPhysicalAgentInstalled(conn);
                }
            }

            if (_inventoryNodeDTO != null)
            {
                if (_inventoryNodeDTO.LocalConnectionState == ClientConnectionState.ConnectionFailure)
                {
                    if (physClientIsInstalled)
                    {
                        _userLogger.WriteWarning(ixleVanCommonStrings.PhysicalClientDetectedCantConnect, _baseConvertedDTO.InventoryNodeName);
                    }
                    else
                    {
                        _userLogger.WriteWarning(ixleVanCommonStrings.PhysicalClientCantDetectCantConnect, _baseConvertedDTO.InventoryNodeName);
                    }
                }
                else
                {
                    if (string.IsNullOrEmpty(version))
                    {
                        _userLogger.WriteWarning(ixleVanCommonStrings.CouldNotDetermineClientVersion,
                                                 _baseConvertedDTO.InventorySourceName);
                    }
                    else
                    {
                        var guestVersion = new Version(version);
                        var currentassembly =
                            AppDomain.CurrentDomain.GetAssemblies().
                                FirstOrDefault(a => a.FullName.StartsWith("Zalvitec.BET"));
                        var hostVersion = currentassembly.GetName().Version;
                        if (hostVersion.CompareTo(guestVersion) > 0)
                        {
                            _userLogger.WriteWarning(ixleVanCommonStrings.InvalidClientVersionDetected,
                                                     _baseConvertedDTO.InventorySourceName);
                        }
                        else
                        {
                            physMachines.Add(_inventoryNodeDTO);
                        }
                    }
                }
            }
            else
            {
                _userLogger.WriteWarning(ixleVanCommonStrings.InventoryItemWasNotFound, _baseConvertedDTO.InventoryNodeName);
            }
            return physMachines;
        }

        /// <summary>
        /// For a group job, finds the connection by the machine's ConnectionName, then the active
        /// group members that use that connection's ID. It returns the cached inventory node of the
        /// first such member that has one. It falls back to _inventoryNodeDTO when the job has no
        /// group, the group or connection is missing, or no member has a cached node.
        /// </summary>
        PhysicalMachineInventoryNodeDTO FindInventoryNodeDTO(BackupJobDTO baseConvertedDTO, PhysicalMachineInventoryNodeDTO physMachine)
        {
            PhysicalMachineInventoryNodeDTO foundInventoryNodeDTO = null;

            if (baseConvertedDTO.BackupGroupID != Guid.Empty)
            {
                var group = _backupGroupData.GetGroup(baseConvertedDTO.BackupGroupID);
                if (group != null)
                {
                    var conn = ConnectionCache.Get().FindPhysicalMachineByConnectionName(physMachine.ConnectionName);
                    if (conn != null)
                    {
                        var members = group.Members.FindAll(delegate(BackupGroupMemberDTO member) { return member.InvSrcConnID == conn.ID && member.IsActive; });
                        foreach (var member in members)
                        {
                            var inventoryNodeDTO = InventoryCache.Get().FindNodeByConnectionID(member.InvSrcConnID);
                            if (inventoryNodeDTO != null)
                            {
                                foundInventoryNodeDTO = inventoryNodeDTO;
                                break;
                            }
                        }
                    }
                }
            }

            return foundInventoryNodeDTO ?? _inventoryNodeDTO;
        }

        /// <summary>
        /// Builds the machine list for a group job. A missing group throws, which Run turns into a
        /// failed job. After that, problems are handled per member: inactive members and members
        /// without a cached connection are skipped. An exception while probing one member is logged
        /// and sets Error without stopping the loop. Probing and version filtering follow the same
        /// rules as the single-item path.
        /// </summary>
        List<PhysicalMachineInventoryNodeDTO> HandleBackupGroupJob()
        {
            var physMachines = new List<PhysicalMachineInventoryNodeDTO>();
            _inventoryNodeDTO = null;
            var group = _backupGroupData.GetGroup(_baseConvertedDTO.BackupGroupID);
            if (group == null)
            {
                throw new ApplicationException(string.Format("Unable to find Backup Group with ID {0}", _baseConvertedDTO.BackupGroupID));
            }

            _userLogger.WriteMessage(ixleVanCommonStrings.Retrievinginventorynodesforthe);
            foreach (var member in group.Members)
            {
                try
                {
                    if (!member.IsActive)
                    {
                        continue;
                    }
                    bool physClientIsInstalled = false;
                    string version = string.Empty;

                    var physicalMachineConnectionDTO = ConnectionCache.Get().FindPhysicalMachineByConnectionID(member.InvSrcConnID);

                    if (physicalMachineConnectionDTO == null)
                    {
                        _userLogger.WriteMessage(string.Format(ixleVanCommonStrings.Nocredentialsprovidedfor, member.NodeName));
                        continue;
                    }

                    var uuid = _physDataService.GetPhysicalMachineId(physicalMachineConnectionDTO);
                    // Overwritten for each probed member, so after the loop it holds the last one
                    // built.
                    _inventoryNodeDTO = new PhysicalMachineInventoryNodeDTO { ConnectionName = physicalMachineConnectionDTO.Host, Name = member.NodeName, ConnectionId = member.InvSrcConnID, UUID = uuid };
                    if (uuid != null)
                    {
                        _inventoryNodeDTO.LocalConnectionState = ClientConnectionState.Success;
                        physClientIsInstalled = true;
                        version = _physDataService.GetVersion(physicalMachineConnectionDTO);
                    }
                    else
                    {
                        _inventoryNodeDTO.LocalConnectionState = ClientConnectionState.ConnectionFailure;
                        physClientIsInstalled = _physDataService.IsPhysicalAgentInstalled(physicalMachineConnectionDTO);
                    }

                    if (_inventoryNodeDTO.LocalConnectionState == ClientConnectionState.ConnectionFailure)
                    {
                        if (physClientIsInstalled)
                        {
                            _userLogger.WriteWarning(ixleVanCommonStrings.PhysicalClientDetectedCantConnect, member.NodeName);
                        }
                        else
                        {
                            _userLogger.WriteWarning(ixleVanCommonStrings.PhysicalClientCantDetectCantConnect, member.NodeName);
                        }
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(version))
                        {
                            _userLogger.WriteWarning(ixleVanCommonStrings.CouldNotDetermineClientVersion,
                                                     _baseConvertedDTO.InventorySourceName);
                        }
                        else
                        {
                            Version guestVersion = new Version(version);
                            var currentassembly =
                                AppDomain.CurrentDomain.GetAssemblies().
                                    FirstOrDefault(a => a.FullName.StartsWith("Zalvitec.BET"));
                            Version hostVersion = currentassembly.GetName().Version;
                            if (hostVersion.CompareTo(guestVersion) > 0)
                            {
                                _userLogger.WriteWarning(ixleVanCommonStrings.InvalidClientVersionDetected,
                                                         _baseConvertedDTO.InventorySourceName);
                            }
                            else
                            {
                                physMachines.Add(_inventoryNodeDTO);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    _userLogger.WriteMessage(string.Format(ixleVanCommonStrings.PhysicalClientCantDetectCantConnect, member.NodeName));
                    Logger.Get().WriteDebug("Unable to communicate with " + member.NodeName);
                    Logger.Get().WriteError(ex);
                    // Error is set on any member failure, even when other members are added and
                    // their tasks later succeed.
                    Error = ixleVanCommonStrings.BackupJobAllPhysicalMachinesTasksFailed;
                }
            }
            return physMachines;
        }

        /// <summary>
        /// Records the cancel request under _cancelLock; OnTaskFinished reads this flag to choose
        /// Canceled over Success. This method stops no task itself; it only logs the tasks that are
        /// in progress. _cancelLock is taken before _tasks. It returns the flag it just set, so the
        /// result is true.
        /// </summary>
        public override bool Cancel()
        {
            _userLogger.WriteMessage(ixleVanCommonStrings.Cancelingjob);
            lock (_cancelLock)
            {
                _cancel = true;
                lock (_tasks)
                {
                    foreach (var task in _tasks)
                    {
                        if (task.Status.Status == TaskStatusTypes.InProgress)
                        {
                            _userLogger.WriteMessage(string.Format(ixleVanCommonStrings.Canceling, task.ID));
                        }
                    }
                }
                return _cancel;
            }
        }

        /// <summary>
        /// Returns a new list of IDs built under the lock, so callers can enumerate it without
        /// holding _tasks.
        /// </summary>
        public override List<Guid> GetTaskIDs()
        {
            var ids = new List<Guid>();

            lock (_tasks)
            {
                ids.AddRange(_tasks.Select(task => task.ID));
            }

            return ids;
        }

        /// <summary>
        /// Replaces the base copy's JobTasks with a fresh list of per-task DTO copies, so the
        /// returned object holds no reference to _tasks.
        /// </summary>
        public override JobDTO GetDTOCopy()
        {
            var dto = base.GetDTOCopy();

            dto.JobTasks = new List<JobTaskDTO>();
            lock (_tasks)
            {
                foreach (var task in _tasks)
                {
                    dto.JobTasks.Add(task.GetDTOCopy());
                }
            }

            return dto;
        }

        /// <summary>
        /// Persists each task in list order; Run calls this after saving the job itself.
        /// </summary>
        protected override void SaveJobTasks()
        {
            foreach (var task in _tasks)
            {
                task.Save();
            }
        }

        /// <summary>
        /// Runs once for each finishing task. The handler is detached from a BackupJobTaskBE sender
        /// so it does not fire again for that task. The job completes only on the call that finds
        /// every task both in Completed state and CompletedRunning. With three tasks, the first two
        /// calls return early and the third sets the status. A Stopped job is left unchanged.
        /// </summary>
        protected override void OnTaskFinished(object sender, EventArgs e)
        {
            var task = sender as BackupJobTaskBE;
            if (task != null)
            {
                task.OnTaskFinished -= OnTaskFinished;
            }

            lock (_tasks)
            {
                //Wait for all tasks to finish.
                if (_tasks.Any(t => t.Status.State != TaskStateTypes.Completed || !t.CompletedRunning))
                {
                    return;
                }

                if (State.Equals(JobStateTypes.Stopped))
                {
                    return;
                }

                // The cancel flag is read under its own lock, so Canceled is chosen whenever
                // Cancel has already set it.
                lock (_cancelLock)
                {
                    SetCompleted(_cancel
                        ? JobStatusTypes.Canceled
                        : JobStatusTypes.Success);
                }
            }

            _userLogger.WriteMessage(ixleVanCommonStrings.Alltaskshavecompletedfor);

            Save();

            // After announcing the change, waits up to 60 seconds for email processing to signal
            // before OnJobCompleted. The wait's result is not checked, so completion goes ahead
            // after a timeout too.
            var eventArgs = new JobChangedEventArgs(NotificationTypes.WriteError, GetDTOCopy());
            DomainEvents.OnJobChanged(eventArgs);

            eventArgs.EmailProcessingDone.WaitOne(60000);

            OnJobCompleted();
        }

        protected override void OpenUserLogForJob()
        {
            base.OpenUserLogForJob();
        }

        #region IBusinessEntity Members

        #region IJobBE explicit members

        /// <summary>
        /// The explicit IJobBE members forward to the base class values.
        /// </summary>
        Type IJobBE.DTOType
        {
            get { return base.DTOType; }
        }

		bool IJobBE.IsEmpty
		{
			get { return base.IsEmpty; }
		}

		object IJobBE.SyncRoot
		{
			get { return base.SyncRoot; }
		}

		#endregion

		#endregion

		/// <summary>
		/// While any task is still non-disposable, waits up to 120 seconds on _doneEvent, then
		/// disposes every task. The wait's result is not checked, so disposal happens even after a
		/// timeout. The _tasks lock is held throughout, so OnTaskFinished and the other readers of
		/// _tasks block until disposal ends.
		/// </summary>
		protected override void DisposeTasks()
        {
            lock (_tasks)
            {
                if (NonDisposableTasks > 0)
                {
                    Logger.Get().WriteDebug("Waiting for all tasks to be disposable for the job '{0}'", Name);

                    // Wait for all tasks to have completed running
                    _doneEvent.WaitOne(120000);
                }

                Logger.Get().WriteDebug("Disposing all tasks for the job '{0}'", Name);
                _tasks.ForEach(task => task.Dispose());
            }
        }
    }
}
