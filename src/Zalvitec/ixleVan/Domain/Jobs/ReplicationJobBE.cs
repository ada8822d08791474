/*
 * Runs one replication job. It opens a user log for the job, finds the source virtual machine and
 * its host through a cached connection, and asks the job factory for one replication task. That
 * task goes into a locked list and is queued on the background scheduler. Run does ordinary
 * replication, RunFailover does a failover with or without a final sync, and RunTestFailover finds
 * the replica by UUID on the hosts the manager returns as replication targets. The job is
 * completed, saved and announced when the last tracked task reports Completed, or straight away
 * when no task could be created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autofac;
using Zalvitec.Common.Domain;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Domain.Connection;
using Zalvitec.ixleVan.Domain.Inventory;
using Zalvitec.ixleVan.Database.DataManager;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.Facade.Interfaces.Jobs;
using Zalvitec.ixleVan.Facade.Interfaces.Queues;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Exceptions;
using Zalvitec.ixleVan.Exceptions.Facade;
using Zalvitec.ixleVan.Localization;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.VirtualizationService;

namespace Zalvitec.ixleVan.Domain.Jobs
{
    /// <summary>
    /// Specialized job for the replication proces
    /// </summary>
    public class ReplicationJobBE : JobBE, IReplicationJobBE
    {
        /// <summary>
        /// Tasks created by this job. Every reader and writer except SaveJobTasks takes a lock on
        /// this list, because it is read by the task-finished handler, Cancel, GetTaskIDs and
        /// GetDTOCopy as well as by the run methods that fill it.
        /// </summary>
        private readonly List<IReplicationJobTaskBE> _tasks = new List<IReplicationJobTaskBE>();
        /// <summary>
        /// Typed view of the base DTO, taken once in the constructor and read for Priority and
        /// RunImmediateIgnoreLocks when tasks are configured.
        /// </summary>
        private readonly ReplicationJobDTO _baseConvertedDTO;
        private readonly ILicensingService _licensingService;
        private readonly IBackgroundScheduler _scheduler;
        private readonly IJobFactory _jobFactory;
        private readonly IJobDataManager _jobData;
        /// <summary>
        /// When true, IndicateReplicationJobTemplateOfFailover sets the template back to enabled
        /// and clears this flag.
        /// </summary>
        private bool _jobTemplateMarkedAsDisabled;

        /// <summary>
        /// Default constructor to create the ReplicationJobBE with the specified DTO
        /// </summary>
        /// <param name="job">Specified ReplicationJobDTO</param>
        internal ReplicationJobBE(ReplicationJobDTO job, ILicensingService licensingService, IBackgroundScheduler scheduler,
            IJobFactory jobFactory, IJobDataManager jobData) : base(job)
        {
            // The as-cast leaves this field null when the base DTO is not a ReplicationJobDTO.
            _baseConvertedDTO = DTO as ReplicationJobDTO;
            _licensingService = licensingService;
            _scheduler = scheduler;
            _jobFactory = jobFactory;
            _jobData = jobData;
            var test = _baseConvertedDTO; //this accesses the base DTO to accommodate changes in the base (only store details in new vars)
        }

        #region Methods
        /// <summary>
        /// Test failover
        /// </summary>
        public void RunTestFailover(bool enableNetwork)
        {
            // The log is opened before anything else so that every later message, including lookup
            // failures, goes to this job's user log.
            OpenUserLogForJob();

            VirtualMachineNodeDTO virtualMachineToTestFailover = null;
            HostSystemNodeDTO sourceHost = null;

            WebServiceConnectionDTO sourceConnection = null;
            try
            {
                SetStarted();

                _userLogger.WriteMessage(ixleVanCommonStrings.Retrievinginventorynodesforthe);

                //This is intersperse because we needed to get the right virtual machine back even if we are using the old name or have redirected the job
                if (IsFailedOver)
                {
                    //This can throw an exception
                    sourceConnection = ConnectionCache.Get().GetConnectionById(SourceConnectionId);
                }
                else
                {
                    // When the job is not failed over, the VM to test lives on the target side, so
                    // the vCenter target connection is tried first and the host connection is the
                    // fallback; for example, if the cache has no entry for TargetVcConnectionId,
                    // TargetHostConnectionId is used.
                    sourceConnection = ConnectionCache.Get().GetConnectionById(TargetVcConnectionId) ??
                                       ConnectionCache.Get().GetConnectionById(TargetHostConnectionId);
                }

                if (sourceConnection == null)
                {
                    _userLogger.WriteMessage(string.Format(ixleVanCommonStrings.Nocredentialsprovidedfor, Name));
                }

                if (sourceConnection == null)
                {
                    _userLogger.WriteMessage(string.Format(ixleVanCommonStrings.Nocredentialsprovidedfor, InventoryNodeName));
                }
                else
                {
                    // These lookups can throw; the catch below only logs a warning, leaving the VM
                    // and host null, so the task is then built from the inventory node name alone.
                    virtualMachineToTestFailover = VirtualizationAccess.ReplicationProcessManager(sourceConnection).
                       GetVirtualMachineToReplicate(InventoryNodeVirtualizationObjectId, Name);

                    // The host lookup dereferences the parent host node of the VM returned just
                    // above.
                    sourceHost = VirtualizationAccess.ReplicationProcessManager(sourceConnection).GetSourceHost(virtualMachineToTestFailover.ParentHostSystemNodeDTO.VirtualizationObjectRefID);
                }
            }
            catch (Exception exception)
            {
                // The exception is swallowed here; if a connection was obtained before the
                // failure, task creation below still runs.
                Zalvitec.Logging.Logger.Get().WriteWarning(exception);
            }

            // Each path through this body ends in break, so it runs at most once; the breaks let
            // early exits skip task creation and still reach the completion check.
            while (sourceConnection != null)
            {
                lock (_tasks)
                {
                    // The license state is read for each task and is only passed to the factory
                    // overload that takes a VM node.
                    var licenseValidation = _licensingService.CheckFeatureState(Zalvitec.Licensing.CoreLibrary.WCF.FeatureTypes.ReplicationEnabled);

                    IReplicationJobTaskBE task = null;
                    VirtualMachineNodeDTO virtualMachineToReplicateNode = null;

                    try
                    {
                        if (!(DTO is ReplicationJobDTO replicationJob))
                        {
                            _userLogger.WriteMessage(string.Format(ixleVanCommonStrings.isnotaproperly, Name));
                            break;
                        }

                        if (!string.IsNullOrEmpty(replicationJob.SeededVirtualMachineUuid))
                        {
                            _userLogger.WriteMessage(string.Format(ixleVanCommonStrings.Preseededvirtualmachinehasbeen));
                        }

                        // With both the VM and its host resolved, inventory entities are built so
                        // the task gets a real VM node; otherwise the name-only factory overload
                        // is used.
                        if (virtualMachineToTestFailover != null && sourceHost != null)
                        {
                            var sourceHostBE = InventoryFactory.CreateNewInventory(sourceHost) as HostSystemNodeBE;
                            var virtmachineNodeBE = InventoryFactory.CreateNewInventory(sourceHostBE, virtualMachineToTestFailover) as VirtualMachineNodeBE;
                            task = _jobFactory.CreateReplicationJobTask(replicationJob, Name, virtmachineNodeBE, licenseValidation);
                        }
                        else
                        {
                            task = _jobFactory.CreateReplicationJobTask(replicationJob, Name, replicationJob.InventoryNodeName);
                        }
                        // After a failover the roles are swapped, so the VM to test is the task's
                        // source VM; otherwise it is the task's target VM.
                        string targetVmUuid = IsFailedOver ? task.SourceVirtualMachineUuid : task.TargetVirtualMachineUuid;
                        var replicationTarget = VirtualizationAccess.ReplicationProcessManager(sourceConnection).GetHostsToReplicateTo();
                        foreach (var host in replicationTarget)
                        {
                            // The first host whose VM list holds a VM with this UUID wins, and the
                            // search stops there.
                            virtualMachineToReplicateNode = host.VirtualMachines.Find(x => x.UUID == targetVmUuid);
                            if (virtualMachineToReplicateNode != null)
                                break;
                        }

                        // With no matching VM, no task is added, so _tasks stays empty and the job
                        // is completed as Failed below.
                        if (virtualMachineToReplicateNode == null)
                        {
                            _userLogger.WriteMessage(string.Format(ixleVanCommonStrings.NoVmfoundbyUUID, targetVmUuid));
                            break;
                        }

                        // The task name comes from the replica VM's name with invalid characters
                        // removed.
                        task.ValidatedName = Logger.RemoveInvalidChars(virtualMachineToReplicateNode.Name);
                        task.TestFailover = true;
                        task.Failover = false;
                        task.SynchronizeBeforeFailover = false;
                        task.IsFailedOver = IsFailedOver;
                        task.Status.State = TaskStateTypes.Queued;
                        task.Priority = _baseConvertedDTO.Priority;
                        // Test failovers always run immediately and ignore locks, while Run takes
                        // this setting from the job DTO.
                        task.RunImmediateIgnoreLocks = true;
                        // The handler is attached before queuing so that a task which finishes at
                        // once still reports back to the job.
                        task.OnTaskFinished += OnTaskFinished;
                        task.TestFailoverNetwork = enableNetwork;

                        _userLogger.WriteMessage(ixleVanCommonStrings.TestfailovertaskforVMCreated, task.ID, Name);

                        // The task is added to the list before it is queued, so OnTaskFinished
                        // sees it when checking whether all tasks are done.
                        _tasks.Add(task);
                        _scheduler.QueueTask(task);

                        _userLogger.WriteMessage(ixleVanCommonStrings.TestfailovertaskforVMQueued, task.ID, Name);
                    }
                    catch (Exception ex)
                    {
                        // The task is told about the error only if the factory had already
                        // returned it.
                        _userLogger.WriteMessage(string.Format(ixleVanCommonStrings.failedtohavetask, Name));
                        _userLogger.WriteError(ex);
                        if (task != null)
                            task.OnTaskCreationError(ex);
                    }

                    _userLogger.WriteMessage(ixleVanCommonStrings.Completedretrievingvirtualmachinesand);
                    _userLogger.WriteMessage(string.Format(ixleVanCommonStrings.Totaltaskscreated, _tasks.Count));

                    //Sending notification event that the number of task created
                    DomainEvents.OnJobChanged(new JobChangedEventArgs(NotificationTypes.CompletedTaskIteration, GetDTOCopy()));
                }
                break;
            }

            // With no task queued, OnTaskFinished will never fire, so the job is finished as
            // Failed here.
            if (_tasks.Count == 0)
            {
                SetCompleted(JobStatusTypes.Failed);
                DomainEvents.OnJobChanged(new JobChangedEventArgs(NotificationTypes.Finished, GetDTOCopy()));
            }

            Save();
        }

        public void ResumeFromTestFailover()
        {
        }

        /// <summary>
        /// Implementation of the abstract method to start all replication tasks
        /// </summary>
        public void RunFailover(bool synchronizeBeforeFailover)
        {
            // Failover path: the task's Failover flag is set and the sync choice is passed through
            // to it.
            Run(true, synchronizeBeforeFailover);
        }

        public override void Run()
        {
            // Ordinary replication, with neither failover nor a pre-failover sync.
            Run(false, false);
        }

        private void Run(bool failover, bool synchronizeBeforeFailover)
        {
            OpenUserLogForJob();

            VirtualMachineNodeDTO virtualMachineToReplicateNode = null;
            HostSystemNodeDTO sourceHost = null;

            WebServiceConnectionDTO sourceConnection = null;

            // True only for a failover without a sync. For example, failover=true and sync=false
            // gives true, and the job goes on even when the source cannot be reached.
            bool preserveReplica = failover && !synchronizeBeforeFailover;

            try
            {
                SetStarted();
                _userLogger.WriteMessage(ixleVanCommonStrings.RetrievinginventorynodesforReplication);

                //This can throw an exception
                try
                {
                    // Unlike the test failover, only the source connection is used here.
                    sourceConnection = ConnectionCache.Get().GetConnectionById(SourceConnectionId);
                    if (sourceConnection == null)
                    {
                        _userLogger.WriteMessage(string.Format(ixleVanCommonStrings.Nocredentialsprovidedfor, InventoryNodeName));
                    }
                    else
                    {
                        //This can throw an exception
                        virtualMachineToReplicateNode = VirtualizationAccess.ReplicationProcessManager(sourceConnection).
                                                                             GetVirtualMachineToReplicate(InventoryNodeVirtualizationObjectId, Name);

                        sourceHost = VirtualizationAccess.ReplicationProcessManager(sourceConnection).GetSourceHost(virtualMachineToReplicateNode.ParentHostSystemNodeDTO.VirtualizationObjectRefID);
                    }
                }
                catch (Exception)
                {
                    // Lookup errors are swallowed only when preserving the replica; otherwise they
                    // are rethrown to the outer catch.
                    if (preserveReplica)
                    {
                        _userLogger.WriteMessage(string.Format(ixleVanCommonStrings.Failingoverwithnosynchronization));
                    }
                    else
                    {
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                // A VirtualMachineNotFoundException during a failover becomes a warning naming the
                // source host, or "unknown" with no connection; every other error is logged as an
                // error. Either way the method carries on.
                if (ex is VirtualMachineNotFoundException && failover != false)
                {
                    var sourceHostName = "unknown";
                    if (sourceConnection != null)
                    {
                        sourceHostName = sourceConnection.Host;
                    }

                    _userLogger.WriteWarning(ixleVanCommonStrings.Theoriginalsourcevirtualmachine, InventoryNodeVirtualizationObjectId, sourceHostName);
                }
                else
                {
                    _userLogger.WriteError(ex);
                }
            }

            // A DTO of another type skips the task loop below.
            var replicationJob = DTO as ReplicationJobDTO;
            if (replicationJob == null)
            {
                _userLogger.WriteMessage(string.Format(ixleVanCommonStrings.isnotaproperly, Name));
            }

            // Entered when both the VM and its host were resolved, or when preserving the replica
            // even though nothing was resolved.
            while (replicationJob != null && (virtualMachineToReplicateNode != null && sourceHost != null || preserveReplica))
            {
                lock (_tasks)
                {
                    var licenseValidation = _licensingService.CheckFeatureState(Zalvitec.Licensing.CoreLibrary.WCF.FeatureTypes.ReplicationEnabled);

                    IReplicationJobTaskBE task = null;
                    VirtualMachineNodeBE virtualMachineToReplicate = null;

                    try
                    {
                        if (virtualMachineToReplicateNode != null)
                        {
                            // A VM-based task is built unless the VM is Ready and the replica is
                            // being preserved. For example, Ready with preserveReplica true skips
                            // this block and uses the name-only task; Ready without failover falls
                            // through to the Connected check and is skipped.
                            if (virtualMachineToReplicateNode.ConnectionState != VirtualMachineConnectionStateTypes.Ready || !preserveReplica)
                            {
                                if (virtualMachineToReplicateNode.ConnectionState != VirtualMachineConnectionStateTypes.Connected)
                                {
                                    _userLogger.WriteMessage(string.Format(ixleVanCommonStrings.skippedbecauseofconnection, virtualMachineToReplicateNode.Name, virtualMachineToReplicateNode.ConnectionState));
                                    // Breaking here leaves no task while the VM node is non-null,
                                    // so the job is completed as Success below.
                                    break;
                                }

                                var sourceHostBE = InventoryFactory.CreateNewInventory(sourceHost) as HostSystemNodeBE;
                                virtualMachineToReplicate = InventoryFactory.CreateNewInventory(sourceHostBE, virtualMachineToReplicateNode) as VirtualMachineNodeBE;
                            }
                        }

                        if (!string.IsNullOrEmpty(replicationJob.SeededVirtualMachineUuid))
                        {
                            _userLogger.WriteMessage(string.Format(ixleVanCommonStrings.Preseededvirtualmachinehasbeen));
                        }

                        // The VM-based overload is used when an inventory entity was built above;
                        // otherwise the task is made from the inventory node name.
                        task = virtualMachineToReplicate != null ? _jobFactory.CreateReplicationJobTask(replicationJob, Name, virtualMachineToReplicate, licenseValidation) :
                                _jobFactory.CreateReplicationJobTask(replicationJob, Name, replicationJob.InventoryNodeName);

                        task.TestFailover = false;
                        task.Failover = failover;
                        task.SynchronizeBeforeFailover = synchronizeBeforeFailover;
                        task.IsFailedOver = IsFailedOver;
                        task.Status.State = TaskStateTypes.Queued;
                        task.Priority = _baseConvertedDTO.Priority;
                        // Unlike the test failover, the lock-ignoring flag comes from the job DTO.
                        task.RunImmediateIgnoreLocks = _baseConvertedDTO.RunImmediateIgnoreLocks;
                        task.OnTaskFinished += OnTaskFinished;

                        _userLogger.WriteMessage(ixleVanCommonStrings.ReplicationtaskforVMCreated, task.ID,
                                                 replicationJob.InventoryNodeName, replicationJob.SourceVirtualMachineUuid);

                        _tasks.Add(task);
                        _scheduler.QueueTask(task);

                        _userLogger.WriteMessage(ixleVanCommonStrings.ReplicationtaskforVMQueued, task.ID,
                                                 replicationJob.InventoryNodeName, replicationJob.SourceVirtualMachineUuid);
                    }
                    catch (Exception ex)
                    {
                        // Creation failures are logged, and the task is told only if the factory
                        // returned it; the job then falls through to the completion checks with
                        // whatever tasks exist.
                        _userLogger.WriteMessage(string.Format(ixleVanCommonStrings.Nodefailedtohavetask,
                                                               replicationJob.InventoryNodeName));
                        _userLogger.WriteError(ex);
                        if (task != null)
                            task.OnTaskCreationError(ex);
                    }

                    _userLogger.WriteMessage(ixleVanCommonStrings.Completedretrievingvirtualmachinesand);
                    _userLogger.WriteMessage(string.Format(ixleVanCommonStrings.Totaltaskscreated, _tasks.Count));

                    //Sending notification event that the number of task created
                    DomainEvents.OnJobChanged(new JobChangedEventArgs(NotificationTypes.CompletedTaskIteration, GetDTOCopy()));
                }
                break;
            }

            // The job fails only when no VM was resolved and the replica is not being preserved.
            // If a VM was resolved or the replica is preserved but no task exists, it completes as
            // Success; for example, a failover without a sync whose task creation threw.
            if (virtualMachineToReplicateNode == null && !preserveReplica)
            {
                SetCompleted(JobStatusTypes.Failed, ixleVanCommonStrings.ReplicationJobVMsNull);
                DomainEvents.OnJobChanged(new JobChangedEventArgs(NotificationTypes.Finished, GetDTOCopy()));
            }
            else if (_tasks.Count == 0)
            {
                SetCompleted(JobStatusTypes.Success);
                DomainEvents.OnJobChanged(new JobChangedEventArgs(NotificationTypes.Finished, GetDTOCopy()));
            }

            Save();
            // Tasks are saved after the job, without taking the _tasks lock.
            SaveJobTasks();
        }

        /// <summary>
        /// Cancel the job
        /// </summary>
        /// <returns>Did it partially cancel</returns>
        public override bool Cancel()
        {
            _userLogger.WriteMessage(ixleVanCommonStrings.Cancelingjob);

            // _cancel is set under _cancelLock, the same lock OnTaskFinished holds when choosing
            // Canceled or Success. The loop below only logs each task ID; this method sends
            // nothing to the tasks.
            lock (_cancelLock)
            {
                _cancel = true;
                lock (_tasks)
                {
                    foreach (var task in _tasks)
                    {
                        _userLogger.WriteMessage(string.Format(ixleVanCommonStrings.Canceling, task.ID));
                    }
                }
                // The value was set to true just above under the same lock.
                return _cancel;
            }
        }

        ///<summary>
        /// Retrieves a list of jobTask IDs for this job
        /// </summary>
        public override List<Guid> GetTaskIDs()
        {
            // The IDs are copied under the lock, so callers get a snapshot that later task
            // additions do not change.
            List<Guid> taskIds = new List<Guid>();
            lock (_tasks)
            {
                taskIds.AddRange(_tasks.Select(task => task.ID));
            }

            return taskIds;
        }

        /// <summary>
        /// Overriding BusinessEntity method to return a DTO with access to Tasks via DTO form
        /// </summary>
        /// <returns>ReplicationJobDTO</returns>
        public override JobDTO GetDTOCopy()
        {
            JobDTO jobDTO = base.GetDTOCopy();

            // JobTasks is replaced with a fresh list holding a DTO copy of each tracked task,
            // taken under the lock.
            jobDTO.JobTasks = new List<JobTaskDTO>();
            lock (_tasks)
            {
                foreach (IReplicationJobTaskBE task in _tasks)
                {
                    jobDTO.JobTasks.Add(task.GetDTOCopy());
                }
            }

            return jobDTO;
        }

        /// <summary>
        /// Saves all ReplicationJobTaskBEs and itself in the ReplicationJobBE
        /// </summary>
        public override void Save()
        {
            try
            {
                // The base save runs first, then the job DTO is written through the job data
                // manager; any failure is logged to the user log and the global log, then rethrown
                // to the caller.
                base.Save();
                _jobData.Save(DTO);
                _userLogger.WriteMessage(ixleVanCommonStrings.Thejobhasbeensaved);
            }
            catch (Exception ex)
            {
                _userLogger.WriteError(ex);
                Zalvitec.Logging.Logger.Get().WriteError("RJ save exception: {0}", ex.Message);
                Zalvitec.Logging.Logger.Get().WriteError(ex);

                throw;
            }
        }

        private void SaveJobTasks()
        {
            foreach (IReplicationJobTaskBE task in _tasks)
            {
                task.Save();
            }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Override of the dispose tasks method for disposing all transfers
        /// </summary>
        protected override void DisposeTasks()
        {
            lock (_tasks)
            {
                Logger.Get().WriteDebug("Waiting for all tasks to be disposable for the job '{0}'", Name);
                // Waits up to 120000 ms for _doneEvent and disposes the tasks whether or not it
                // was signalled. The _tasks lock is held throughout, so other methods that lock
                // the list wait until disposal ends.
                _doneEvent.WaitOne(120000);
                Logger.Get().WriteDebug("Disposing all tasks for the job '{0}'", Name);

                _tasks.ForEach(delegate(IReplicationJobTaskBE task)
                                   {
                                       task.Dispose();
                                   });
            }
        }

        #endregion

        #region Event Handlers
        private void OnTaskFinished(object sender, EventArgs e)
        {
            // Only ReplicationJobTaskBE senders are detached here; any other sender type also
            // skips the failover template update below.
            var replicationTaskBE = sender as ReplicationJobTaskBE;
            if (replicationTaskBE != null)
            {
                replicationTaskBE.OnTaskFinished -= OnTaskFinished;
            }

            JobChangedEventArgs jobEventArgs;
            lock (_tasks)
            {
                // Returns until every tracked task is Completed, so only the call from the last
                // finishing task goes on; for example, with two tasks, the first to finish returns
                // here because the other is not yet Completed.
                if (_tasks.Any(task =>  task.Status.State != TaskStateTypes.Completed))
                    return;
            }

            // A job that is already disposed is not completed or announced again.
            if (State.Equals(JobStateTypes.Disposed))
                return;

            try
            {
                // The template is updated only when the task that finished last was a failover
                // that succeeded.
                if (replicationTaskBE != null && replicationTaskBE.Failover && replicationTaskBE.Status.Status == TaskStatusTypes.Success)
                    IndicateReplicationJobTemplateOfFailover();

                //Sending notification that the job is completed before the ending the user log
                lock (_cancelLock)
                {
                    // The final status is Canceled if Cancel ran before this point, otherwise
                    // Success.
                    SetCompleted(_cancel ? JobStatusTypes.Canceled : JobStatusTypes.Success);
                }

                _userLogger.WriteMessage(ixleVanCommonStrings.Alltaskshavecompletedfor);
                Save();
                //DO NOT close the user log

                jobEventArgs = new JobChangedEventArgs(NotificationTypes.Finished, GetDTOCopy());
                DomainEvents.OnJobChanged(jobEventArgs);
                // Waits up to 60000 ms for the email processing tied to the finished notification,
                // then moves on either way.
                jobEventArgs.EmailProcessingDone.WaitOne(60000);
            }
            catch (Exception ex)
            {
                Zalvitec.Logging.Logger.Get().WriteError("RJ task finished exception: {0}", ex.Message);
                Zalvitec.Logging.Logger.Get().WriteError(ex);
            }
            finally
            {
                // OnJobCompleted runs even when completion, saving or the notification throws.
                OnJobCompleted();
            }
        }

        private void IndicateReplicationJobTemplateOfFailover()
        {
            // The current template is loaded by this job's TemplateID; if none is found, nothing
            // changes.
            var replicationJobTemplate = _jobFactory.LoadCurrentReplicationJobTemplateByVersionID(TemplateID);
            if (replicationJobTemplate == null)
                return;

            // The flag is toggled, so successive failovers alternate; for example, false becomes
            // true after a failover and goes back to false after the next one.
            replicationJobTemplate.IsFailedOver = !replicationJobTemplate.IsFailedOver;

            if (_jobTemplateMarkedAsDisabled)
            {
                replicationJobTemplate.IsEnabled = true;
                _jobTemplateMarkedAsDisabled = false;
            }

            replicationJobTemplate.Save();
            _userLogger.WriteMessage(ixleVanCommonStrings.Jobhasbeenmarkedto);
            if (_jobTemplateMarkedAsDisabled)
            {
                _userLogger.WriteMessage(ixleVanCommonStrings.Jobhasbeenreenabled);
            }
        }
        #endregion //Even Handlers


        #region Private Methods

        private void OpenUserLogForJob()
        {
            // Each run replaces the previous user logger with a new one keyed by ValidatedName and
            // the job ID.
            _userLogger = new Loggers.UserLogger("Jobs", "Replication", ValidatedName, ID);

            Assembly currentAssembly = Assembly.GetExecutingAssembly();
            // The header shows the version of the executing assembly along with the job name and
            // selected options.
            Version version = currentAssembly.GetName().Version;

            _userLogger.WriteSeparator();
            _userLogger.WriteMessage(ixleVanCommonStrings.UserLogLine1, ixleVanCommonStrings.ixleVanLongName, version, Name);
            _userLogger.WriteMessage(ixleVanCommonStrings.SelectedOptionsReplicationTechnologyType, ReadableDescriptionAttribute.GetFriendlyName(ReplicationFlagType), ReadableDescriptionAttribute.GetFriendlyName(ReplicationTechnologyType));
            _userLogger.WriteSeparator();
        }

        #endregion

        #region Properties

        /// <summary>
        /// This is the name of the template that we are replicating to
        /// </summary>
        public string ReplicaTemplateName
        {
            get
            {
                // Like every property below, this one reads straight from the DTO cast to
                // ReplicationJobDTO; the direct cast throws if the DTO is another type.
                return ((ReplicationJobDTO) DTO).ReplicaTemplateName;
            }
            set
            {
                // SetProperty is called only when the value differs.
                if(((ReplicationJobDTO)DTO).ReplicaTemplateName != value)
                    SetProperty("ReplicaTemplateName", value);
            }
        }

        /// <summary>
        /// The source connection of the job
        /// </summary>
        public Guid SourceConnectionId
        { 
            get
            {
                return ((ReplicationJobDTO)DTO).SourceConnectionId;
            }
        }
        
        public Guid TargetHostConnectionId
        {
            get
            {
                return ((ReplicationJobDTO) DTO).TargetHostConnectionId;
            }
        }

        public Guid TargetVcConnectionId
        {
            get
            {
                return ((ReplicationJobDTO)DTO).TargetVcConnectionId;
            }
        }

        public string InventoryNodeVirtualizationObjectId
        {
            get
            {
                return ((ReplicationJobDTO) DTO).InventoryNodeVirtualizationObjectId;
            }
        }

        public string InventoryNodeName
        {
            get
            {
                return ((ReplicationJobDTO)DTO).InventoryNodeName;
            }
        }

        /// <summary>
        /// The source VM identifier
        /// </summary>
        public string SourceVirtualMachineUuid
        {
            get
            {
                return ((ReplicationJobDTO)DTO).SourceVirtualMachineUuid;
            }
        }

        /// <summary>
        /// The target VM identifier
        /// </summary>
        public string TargetVirtualMachineUuid
        {
            get
            {
                return ((ReplicationJobDTO)DTO).TargetVirtualMachineUuid;
            }
        }

        public List<Zalvitec.ixleVan.Facade.Replication.ReplicationNetworkMapping> NetworkMappings
        {
            get
            {
                return ((ReplicationJobDTO)DTO).NetworkMappings;
            }
            set
            {
                // For the list properties the comparison is by reference, so assigning the same
                // list instance again does not call SetProperty.
                if (((ReplicationJobDTO)DTO).NetworkMappings != value)
                    SetProperty("NetworkMappings", value);
            }
        }

        public List<Zalvitec.ixleVan.Facade.Replication.ReplicationDiskMapping> DiskMappings
        {
            get
            {
                return ((ReplicationJobDTO)DTO).DiskMappings;
            }
            set
            {
                if (((ReplicationJobDTO)DTO).DiskMappings != value)
                    SetProperty("DiskMappings", value);
            }
        }

        public ReplicationTechnologyTypes ReplicationTechnologyType
        {
            get
            {
                return ((ReplicationJobDTO)DTO).ReplicationTechnologyType;
            }
            set
            {
                if (((ReplicationJobDTO)DTO).ReplicationTechnologyType != value)
                    SetProperty("ReplicationTechnologyType", value);
            }
        }

        public ReplicationFlagTypes ReplicationFlagType
        {
            get
            {
                return ((ReplicationJobDTO) DTO).ReplicationFlagType;
            }
            set
            {
                if (((ReplicationJobDTO)DTO).ReplicationFlagType != value)
                    SetProperty("ReplicationFlagType", value);
            }
        }

        /// <summary>
        /// Kept on this entity rather than the DTO; the run methods copy it to each task and use it
        /// to choose connections and UUIDs.
        /// </summary>
        public bool IsFailedOver { get; set; }

        /// <summary>
        /// These explicit interface members forward to the base implementations.
        /// </summary>
        Type IJobBE.DTOType => base.DTOType;
        bool IJobBE.IsEmpty => base.IsEmpty;
        object IJobBE.SyncRoot => base.SyncRoot;

        #endregion
    }
}
