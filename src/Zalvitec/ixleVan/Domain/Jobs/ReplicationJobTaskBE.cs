/*
 * Runs one replication task of a job on its own background thread and records how it ended. Run
 * starts the Replicate thread and then blocks in the inherited SanityMonitor. Replicate validates
 * the task, maps this object into a ReplicationConfiguration through AutoMapper and passes it,
 * with a progress notifier, to a replication engine from ReplicationFactory; afterwards it saves
 * state and pulses _timeoutLock. ValidateTask and CreateResourceLocks both start with
 * GatherInitialInformation, which loads connection, resource and virtual appliance data and skips
 * the work once a load has succeeded. Cancel and ResumeTestFailover run on other threads and share
 * _cancelLock and the live _replicate with the worker, while most properties read or write the DTO
 * that Save persists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using AutoMapper;
using Microsoft.Practices.EnterpriseLibrary.Caching;
using Zalvitec.Common;
using Zalvitec.Common.DTO;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.Common.ErrorHandler;
using Zalvitec.Common.Types;
using Zalvitec.Common.Utilities;
using Zalvitec.Logging;
using Zalvitec.Core.Replication;
using Zalvitec.Core.Replication.Interfaces;
using Zalvitec.Licensing.CoreLibrary.WCF;
using Zalvitec.Shell.Interfaces;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Domain.Connection;
using Zalvitec.ixleVan.Domain.Inventory;
using Zalvitec.ixleVan.Domain.Licensing;
using Zalvitec.ixleVan.Domain.Replication;
using static Zalvitec.ixleVan.Domain.VirtualMachines.ParavirtualizationSupport;
using Zalvitec.ixleVan.Exceptions;
using Zalvitec.ixleVan.Exceptions.Domain;
using Zalvitec.ixleVan.Facade;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.Facade.Interfaces.Jobs;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Replication;
using Zalvitec.ixleVan.Facade.VirtualMachine;
using Zalvitec.ixleVan.Locks;
using Zalvitec.ixleVan.Locks.Interfaces;
using Zalvitec.ixleVan.Localization.Properties;
using Timer=System.Threading.Timer;
using Zalvitec.Threading;
using Zalvitec.BET.Interfaces;
using IDiskMountWatcher = Zalvitec.ixleVan.Facade.Interfaces.IDiskMountWatcher;
using TransportTypes = Zalvitec.ixleVan.Facade.Enumerations.TransportTypes;

namespace Zalvitec.ixleVan.Domain.Jobs
{
    /// <summary>
    /// <para>Business entity object for managing replication job tasks.</para>
    /// </summary>
    internal class ReplicationJobTaskBE : JobTaskBE<ReplicationJobTaskDTO>, IReplicationJobTaskBE, ixleVan.Facade.Interfaces.Queues.IReplicationQueueTask
    {
        /// <summary>
        /// Replication engine for the current run. Replicate assigns it just before Execute, so
        /// Cancel and ResumeTestFailover find it null until validation has passed; after Execute
        /// returns it still refers to the disposed engine.
        /// </summary>
        private IReplicate _replicate;
        /// <summary>
        /// Worker thread created by Run; IsTaskThreadAlive reports on it and returns false before
        /// Run is called.
        /// </summary>
        private Thread _replicationThread;

        /// <summary>
        /// Source VM node. ValidateTask rejects a null source, but CreateResourceLocks dereferences
        /// it without a check.
        /// </summary>
        private readonly IVirtualMachineNodeBE _sourceVm;
        /// <summary>
        /// Target VM node; it may be null, and CreateResourceLocks adds target VM locks only when
        /// it is set.
        /// </summary>
        private readonly IVirtualMachineNodeBE _targetVm;
        private readonly ITaskDataManager _taskData;
        private readonly IVirtualApplianceDataManager _virtualApplianceDataManager;
        private readonly ILockDescriptorFactory _lockDescriptorFactory;
        private readonly IConfigurationOptionsService _configurationOptionsService;
        /// <summary>
        /// Called with the source VM in ValidateTask. An unsupported result only logs a warning and
        /// does not fail validation.
        /// </summary>
        private readonly PvSupportFactoryMethod _pvSupportFactory;
        private readonly IDependencyManagers _dependencyManagers;
        /// <summary>
        /// Seeded from the constructor and overwritten by ValidateTask with the licensing service's
        /// state for the Replication feature.
        /// </summary>
        private LicenseValidationType _licenseValidationType;
        private readonly ILicensingService _licensingService;

        /// <summary>
        /// Backing field for SourceVirtualAppliance; the property setter also copies the appliance
        /// ID into the DTO.
        /// </summary>
        private VirtualApplianceDTO _sourceVirtualAppliance;
        private VirtualApplianceDTO _targetVirtualAppliance;
        /// <summary>
        /// Filled lazily by SourceVaNode and kept once it resolves to a non-null node.
        /// </summary>
        private IVirtualMachineNodeBE _sourceVaNode;
        private IVirtualMachineNodeBE _targetVaNode;
        /// <summary>
        /// Set only after GatherInitialInformation completes without an exception. A failed attempt
        /// leaves it false, so the next call tries again.
        /// </summary>
        private bool _initialInfoLoaded = false;
        /// <summary>
        /// Cache for RequiredVzvaVersion. Null means the configuration has not been read yet, or it
        /// returned null.
        /// </summary>
        private string _requiredVzvaVersion;
        
        /// <summary>
        /// Runs once per AppDomain before the first instance is used, so the maps that Mapper.Map
        /// needs in Replicate already exist.
        /// </summary>
        static ReplicationJobTaskBE()
        {
            ReplicationMapper.CreateMaps();
        }

        /// <summary>
        /// Only stores the collaborators and performs no remote calls. Inventory, connection and
        /// appliance data are loaded later by GatherInitialInformation.
        /// </summary>
        protected internal ReplicationJobTaskBE(ReplicationJobTaskDTO dto, IVirtualMachineNodeBE sourceVm, IVirtualMachineNodeBE targetVm,
                                                ITaskDataManager taskData, IVirtualApplianceDataManager virtualApplianceDataManager, IVirtualApplianceService virtualApplianceService, 
                                                ILockDescriptorFactory lockDescriptorFactory, IAdapterFactory adapterFactory, IDependencyManagers dependencyManagers,
                                                LicenseValidationType licenseValidationType, ILicensingService licensingService,
                                                IConfigurationOptionsService configurationOptionsService, IDiskMountDataManager diskMountDataManager,
                                                IDiskMountWatcher diskMountWatcher, CacheManager jobCacheManager, PvSupportFactoryMethod pvSupportFactory,
                                                IInventoryService inventoryService)
            : base(dto, jobCacheManager)
        {
            _sourceVm = sourceVm;
            _targetVm = targetVm;
            _taskData = taskData;
            _lockDescriptorFactory = lockDescriptorFactory;
            AdapterFactory = adapterFactory;
            _dependencyManagers = dependencyManagers;

            // license
            _licenseValidationType = licenseValidationType;
            _licensingService = licensingService;

            _virtualApplianceDataManager = virtualApplianceDataManager;

            _virtualApplianceService = virtualApplianceService;

            _configurationOptionsService = configurationOptionsService;
            _diskMountDataManager = diskMountDataManager;
            _diskMountWatcher = diskMountWatcher;
            _pvSupportFactory = pvSupportFactory;
            _inventoryService = inventoryService;
        }

        /// <summary>
        /// Runs only for explicit disposal: it closes the per-task user log and drops the reference
        /// to the owning job.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                CloseUserLogForTask();
                _job = null;
            }
        }

        /// <summary>
        /// The thread is started before SanityMonitor is entered because that call blocks this
        /// caller until the monitor returns. The worker itself waits up to 20 seconds on
        /// _sanityReady before it starts validating.
        /// </summary>
        public override void Run(TimeSpan sanityTimeout)
        {
            _replicationThread = new Thread(Replicate);
            // Produces a name such as "ReplicationTask <Name>::<ID>", so the thread can be told
            // apart in debuggers and logs.
            _replicationThread.Name = string.Format("ReplicationTask {0}::{1}", Name, ID);
            // A background thread does not keep the process alive at shutdown.
            _replicationThread.IsBackground = true;
            _replicationThread.Start();

            //start the sanity check, operation will block here so if the task ever finishes we'll get unlocked to return to metajob
            SanityMonitor(sanityTimeout, _replicationThread);
        }

        /// <summary>
        /// Gets the is task thread alive.
        /// </summary>
        /// <value>The is task thread alive.</value>
        public override bool IsTaskThreadAlive
        {
            get { return (_replicationThread != null && _replicationThread.IsAlive); }
        }

        /// <summary>
        /// Called when task is added to queue
        /// </summary>
        public override void OnTaskQueued()
        {
            Logger.Get().WriteMessage("Task for virtual machine {0}-{1} was queued.", ValidatedName, DTO.SourceVirtualMachineUuid);
        }

        /// <summary>
        /// Called when an execption occours during task creation, only called during queue scan
        /// </summary>
        public override void OnTaskCreationError(Exception ex)
        {
            Logger.Get().WriteError("RJT task creation exception: {0}", ex.Message);
            Logger.Get().WriteError(ex);
        }

        /// <summary>
        /// Terminates a running replication job.
        /// </summary>
        /// <param name="systemInitiated">Value indicates whether the cancellation was initiated by the system or by the user.</param>
        /// <param name="message">Summary message describing under what circumstances the job was cancelled</param>
        public override void Cancel(bool systemInitiated, string message)
        {
            // Builds the text that is appended to Debug both inside and after the lock. The
            // boolean formats as True or False.
            string loggerMessage = string.Format("\n\tSystem Initiated: {0}\n\tMessage: {1}", (systemInitiated ? true : false), message);
            // This check is made before _cancelLock is taken, so a second cancel returns early and
            // leaves the recorded status and timestamps as they are.
            if (IsCanceled)
            {
                Debug += "The task has already been canceled.";
                return;
            }
            // Serializes with ResumeTestFailover, which works on the same _replicate and Status
            // under this lock.
            lock (_cancelLock)
            {
                Debug += string.Format("{0}{1}", "Cancelation of running replication:", loggerMessage);
                _cancel = true;
                // When _replicate is null, the worker has not reached Execute (still queued,
                // validating, or rejected). In that case only the flag and the status below record
                // the cancel.
                if (_replicate != null)
                {
                    Debug += "Calling Cancel() on the replication component.";
                    _replicate.Cancel();
                }
                else
                {
                    Debug += "Replicate component was null.  Could not call cancel on it.";
                }

                var now = DateTime.Now;

                Status.Completed = now;
                // A system-initiated cancel is recorded as Aborted and a user cancel as Canceled.
                // In both cases the state becomes Finished.
                Status.Status = systemInitiated ? TaskStatusTypes.Aborted : TaskStatusTypes.Canceled;
                Status.State = TaskStateTypes.Finished;

                // A task canceled before it ever started gets StartedOn backfilled, so StartedOn
                // and FinishedOn are the same instant instead of StartedOn staying at
                // DateTime.MinValue.
                if (DateTime.MinValue.Equals(StartedOn))
                {
                    StartedOn = now;
                }

                FinishedOn = now;
                // Fires the status change, detaches this task's handlers and then persists. Save
                // runs base.Save and then writes the DTO through _taskData.
                FireStatusChangeEvent();
                UnHookTaskHandlers(this);
                Save();
            }
            Debug += string.Format("{0}{1}", "Cancelation of completed replication:", loggerMessage);
        }

        /// <summary>
        /// Reads the general configuration on every call and returns its MinimumSpaceHost. It
        /// returns 6 only when no configuration service was supplied.
        /// </summary>
        public override int GetMinimumSpaceHost()
        {
            if (_configurationOptionsService != null)
            {
                // The cast requires the General options to come back as ConfigOptionsGeneralDTO;
                // any other type throws InvalidCastException.
                ConfigOptionsGeneralDTO dto = (ConfigOptionsGeneralDTO)_configurationOptionsService.GetConfigOptionsDTO(ConfigOptionsTypes.General);
                return dto.MinimumSpaceHost;
            }
            return 6;
        }
        
        /// <summary>
        /// Only sets the flag on the DTO. Nothing is saved here, so the change is persisted by a
        /// later Save.
        /// </summary>
        public void SetFailoverToLan()
        {
            DTO.FiberToLanFailover = true;
        }
        
        ///<summary>
        /// Resumes a test failover job task that has being running
        ///</summary>
        ///<param name="message">Summary message describing under what circumstances the job was cancelled</param>
        public void ResumeTestFailover(string message)
        {
            // Follows Cancel's pattern with the same early return and the same _cancelLock, but
            // sets Status to InProgress. It does not fire status events or call Save.
            string loggerMessage = string.Format("\n\tMessage: {0}", message);
            if (IsCanceled)
            {
                Debug += "The task has already been canceled.";
                return;
            }
            lock (_cancelLock)
            {
                Debug += string.Format("{0}{1}", "Resuming test failover of running replication:", loggerMessage);
                if (_replicate != null)
                {
                    Debug += "Calling ResumeTestFailover() on the replication component.";
                    _replicate.ResumeTestFailover();
                }
                else
                {
                    Debug += "Replicate component was null.  Could not call resume on it.";
                }

                // StartedOn is backfilled the same way as in Cancel when the task had not started.
                var now = DateTime.Now;      

                Status.Completed = now;
                Status.Status = TaskStatusTypes.InProgress;
                Status.State = TaskStateTypes.Finished;

                if (DateTime.MinValue.Equals(StartedOn))
                {
                    StartedOn = now;
                }

                FinishedOn = now;
            }
            Debug += string.Format("{0}{1}", "Resuming test failover of completed replication:", loggerMessage);
        }

        #region Direct task child methods

        /// <summary>
        /// Worker body started by Run. It waits for the sanity signal, validates, then cancels,
        /// fails or executes the engine, and then saves, pulses _timeoutLock and disposes the
        /// notifier. The outer finally releases the job's task count and fires the finished event
        /// even if the inner finally throws.
        /// </summary>
        private void Replicate()
        {
            try
            {
                // Counts this thread among the job's running tasks. The matching decrement in the
                // outer finally sets DoneEvent when the count returns to zero, so the job can wait
                // for every worker.
                Interlocked.Increment(ref _job.NonDisposableTasks);
                Logger.Get().WriteSeparator();
                Logger.Get().EnterThread();
                Logger.Get().WriteDebug("About to wait for the sanity checker to notify us it has started.");
                if (!IsCanceled)
                {
                    // The wait is skipped for a task that is already canceled. The return value is
                    // not checked, so after 20 seconds the task continues even without the signal.
                    _sanityReady.WaitOne(20000);
                }
                Logger.Get().WriteDebug("Sanity checker has notified us it has started, we are continuing to run the task.");


                ReplicationProgressNotifier notifier = null;
                ReplicationConfiguration config = null;

                try
                {
                    notifier = new ReplicationProgressNotifier(this);

                    // Validation runs first. The mapping below reads properties of this object and
                    // happens even when the task is then canceled or rejected.
                    TaskValidationResult result = ValidateTask();

                    config = Mapper.Map<ReplicationJobTaskBE, ReplicationConfiguration>(this);

                    // Cancellation is checked after validation and takes precedence over a
                    // validation failure.
                    if (IsCanceled)
                    {
                        CancelBeforeStarted();
                    }
                    else if (!result.Result)
                    {
                        FailBeforeStarted(result.Message);
                    }
                    else
                    {
                        // The engine is stored in the field before Execute so that Cancel can
                        // reach it during the run. The using block disposes it when Execute
                        // returns or throws.
                        _replicate = new ReplicationFactory().CreateAsNewDomain();
                        using (_replicate)
                        {
                            // Blocks this thread until the engine finishes. Progress reaches this
                            // task through the notifier.
                            _replicate.Execute(config, notifier, _dependencyManagers);
                        }

                        Debug += string.Format("Execution of replication engine completed, current task state is: {0}", Status.State);
                    }
                }
                catch (Exception e)
                {
                    // Any exception from validation, mapping or execution marks the task Failed
                    // and Finished. The full support text goes to the log, and the user-facing
                    // text goes into Status.Error.
                    Logger.Get().WriteError(ErrorHandlerBase.ToSupportString(e));
                    Status.Status = TaskStatusTypes.Failed;
                    Status.State = TaskStateTypes.Finished;
                    Status.Error = ErrorHandlerBase.ToUserString(e);
                }
                finally
                {
                    // Save is wrapped separately so that a persistence failure cannot prevent the
                    // pulse and the notifier cleanup that follow.
                    try
                    {
                        Debug += string.Format("Before save the current task state is: {0}", Status.State);
                        Save();
                        Debug += string.Format("After save the current task state is: {0}", Status.State);
                    }
                    catch (Exception e)
                    {
                        Logger.Get().WriteError("An exception occurred in the ReplicationJobTaskBE finally during Save");
                        Logger.Get().WriteError(e);
                    }

                    // Monitor.Pulse is valid only while the calling thread owns _timeoutLock's
                    // monitor, so it is done inside the timed lock. It wakes one thread waiting on
                    // that object.
                    using (TimedLock tlock = RetryingTimedLock.Lock(_timeoutLock, "ReplicationJobTaskBE.Replicate", "_timeoutLock"))
                    {
                        Debug += string.Format("ReplicationJobTaskBE.Replicate - Pulsing _timeoutLock, current state is: {0}", Status.State);
                        Monitor.Pulse(_timeoutLock);
                        Debug += string.Format("ReplicationJobTaskBE.Replicate - Pulsing _timeoutLock done, current state is: {0}", Status.State);
                    }

                    // The notifier is disposed last, after the final state has been saved.
                    if (notifier != null)
                    {
                        notifier.Dispose();
                        notifier = null;
                    }
                }
            }
            finally
            {
                // The last non-disposable task of the job to finish signals DoneEvent. For
                // example, with two tasks running, the first decrement gives 1 and the second
                // gives 0 and sets the event.
                if (Interlocked.Decrement(ref _job.NonDisposableTasks) == 0)
                {
                    _job.DoneEvent.Set();
                }
                try
                {
                    Debug += string.Format("Before FireTaskFinishedEvent the current task state is: {0}", Status.State);
                    // Fired after the job counter is released. A failing subscriber is logged and
                    // does not stop thread cleanup.
                    FireTaskFinishedEvent();
                    Debug += string.Format("After FireTaskFinishedEvent the current task state is: {0}", Status.State);
                }
                catch (Exception e)
                {
                    Logger.Get().WriteError("An exception occurred in the ReplicationJobTaskBE finally during FireTaskFinishedEvent");
                    Logger.Get().WriteError(e);
                }
                Logger.Get().LeaveThread();
                Logger.Get().WriteSeparator();
            }
        }

        /// <summary>
        /// Only writes a notice to the task's user log. It does not change Status; Replicate's
        /// finally saves whatever status is already recorded.
        /// </summary>
        private void CancelBeforeStarted()
        {
            Debug += "Cancel flag set; Replication() is ending near the start.";
            OpenUserLogForTask();
            _userLogger.WriteMessage(ixleVanCommonStrings.Cancelingtaskpriortoit);
            CloseUserLogForTask();
        }

        /// <summary>
        /// Marks the task Failed and Finished with the validation message as its error, and
        /// backfills StartedOn as Cancel does. The reason is also written to the user log.
        /// Replicate's finally persists the result.
        /// </summary>
        private void FailBeforeStarted(string failReason)
        {
            DateTime now = DateTime.Now;

            Status.Completed = now;
            Status.Status = TaskStatusTypes.Failed;
            Status.Error = failReason;
            Status.State = TaskStateTypes.Finished;

            if (DateTime.MinValue.Equals(StartedOn))
            {
                StartedOn = now;
            }

            FinishedOn = now;

            Debug += "Fail flag set; Replication() is ending near the start.";
            OpenUserLogForTask();
            _userLogger.WriteMessage(failReason);
            CloseUserLogForTask();
        }

        /// <summary>
        /// Resolves the source and target virtual appliances. For each side it looks up active
        /// appliances by host name, then by connection name, and takes the first ID found; if none
        /// is found it uses the cluster's default appliance. It then stores the host MoRef of the
        /// appliance's first connection. An empty result list and a null list are handled the same
        /// way.
        /// </summary>
        private void RetrieveVirtualApplianceInfo()
        {
            List<Guid> vaList;

            if (SourceVm != null)
            {
                vaList = _virtualApplianceDataManager.GetAllActiveVirtualAppliancesByHostName(SourceVm.ParentHostSystemNodeBE.Name);
                if (vaList == null || vaList.Count == 0)
                {
                    vaList = _virtualApplianceDataManager.GetAllActiveVirtualAppliancesByHostName(SourceVm.ParentHostSystemNodeBE.ConnectionName);
                }
                if (vaList != null && vaList.Count > 0)
                {
                    SourceVirtualAppliance = _virtualApplianceDataManager.GetVirtualApplianceById(vaList[0]);
                }
                // Cluster fallback: the source VM is looked up in inventory and the default
                // appliance of its parent cluster is used, if the VM belongs to one.
                if (SourceVirtualAppliance == null)
                {
                    var vm = _inventoryService.GetVirtualMachineByUuid(SourceVm.UUID, SourceVm.ParentHostSystemNodeBE.Name);
                    var cluster = _inventoryService.GetParentCluster(vm);
                    if (cluster != null)
                    {
                        SourceVirtualAppliance = _virtualApplianceService.GetDefaultVirtualApplianceForCluster(cluster);
                    }
                }
                if (SourceVirtualAppliance != null)
                {
                    // Assumes the appliance has at least one connection and that the host lookup
                    // returns a node; the MoRef from that node is written back into the first
                    // connection.
                    HostSystemNodeDTO hostDTO = _inventoryService.GetHostSytemNodeByHostName(SourceVirtualAppliance.VAConnections[0].HostName);
                    SourceVirtualAppliance.VAConnections[0].HostMorefId = hostDTO.VirtualizationObjectRefID;
                }
            }

            // With a direct host connection the node is looked up as "ha-host" under that
            // connection; otherwise by MoRef under the vCenter connection. For example, an empty
            // host connection ID, MoRef "host-42" and vCenter ID G give
            // FindNodeByConnectionID("host-42", G).
            InventoryNodeDTO findNode = InventoryCache.Get().FindNodeByConnectionID(TargetHostConnectionId != Guid.Empty ? "ha-host" : TargetHostMoRefId, TargetHostConnectionId != Guid.Empty ? TargetHostConnectionId : TargetVcConnectionId);
            if (findNode != null)
            {
                // When the target was reached through vCenter, the direct host connection ID is
                // filled in from the connection cache by node name. It stays empty if the cache
                // has no such host.
                if (TargetHostConnectionId == Guid.Empty)
                {
                    HostConnectionDTO hostConnection = ConnectionCache.Get().FindHostByConnectionName(findNode.Name);
                    if (hostConnection != null)
                        TargetHostConnectionId = hostConnection.ID;
                }

                vaList = _virtualApplianceDataManager.GetAllActiveVirtualAppliancesByHostName(findNode.Name);
                if (vaList == null || vaList.Count == 0)
                {
                    vaList = _virtualApplianceDataManager.GetAllActiveVirtualAppliancesByHostName(findNode.ConnectionName);
                }
                if (vaList != null && vaList.Count > 0)
                {
                    TargetVirtualAppliance = _virtualApplianceDataManager.GetVirtualApplianceById(vaList[0]);
                }
                // The cluster fallback for the target runs only when a vCenter connection ID is
                // known.
                if (TargetVirtualAppliance == null && TargetVcConnectionId != Guid.Empty)
                {
                    InventoryNodeDTO hostNode = findNode;
                    // A node found through the direct host connection has MoRef "ha-host", so the
                    // host node under the vCenter connection is looked up by TargetHostMoRefId
                    // before searching for its cluster.
                    if (findNode.VirtualizationObjectRefID == "ha-host")
                    {
                        hostNode = InventoryCache.Get().FindNodeByConnectionID(TargetHostMoRefId, TargetVcConnectionId);
                    }
                    var cluster = _inventoryService.GetParentCluster(hostNode);
                    if (cluster != null)
                    {
                        TargetVirtualAppliance = _virtualApplianceService.GetDefaultVirtualApplianceForCluster(cluster);
                    }
                }
                if (TargetVirtualAppliance != null)
                {
                    //get hostdto
                    HostSystemNodeDTO hostDTO = _inventoryService.GetHostSytemNodeByHostName(TargetVirtualAppliance.VAConnections[0].HostName);
                    TargetVirtualAppliance.VAConnections[0].HostMorefId = hostDTO.VirtualizationObjectRefID;
                }
            }
        }

        #endregion

        #region Public accessors

        /// <summary>
        /// Gets the source virtual machine UUID.
        /// </summary>
        /// <value>The source virtual machine UUID.</value>
        public string SourceVirtualMachineUuid
        {
            get { return DTO.SourceVirtualMachineUuid; }
        }

        /// <summary>
        /// Gets or sets the target virtual machine UUID.
        /// </summary>
        /// <value>The target virtual machine UUID.</value>
        public string TargetVirtualMachineUuid
        {
            get
            {
                return DTO.TargetVirtualMachineUuid;
            }
            set
            {
                // SetProperty is called only when the value changes, so assigning the current
                // value does nothing. The CbtXml, CidXml, BytesRead and BytesWritten setters
                // follow the same rule.
                if (DTO.TargetVirtualMachineUuid != value)
                {
                    SetProperty("TargetVirtualMachineUuid", value);
                }
            }
        }

        /// <summary>
        /// Gets the primary target datastore UUID.
        /// </summary>
        /// <value>The primary target datastore UUID.</value>
        public string PrimaryTargetDatastoreUuid
        {
            get { return DTO.PrimaryTargetDatastoreUuid; }
        }

        public string ReplicaTemplateName
        {
            get { return DTO.ReplicaTemplateName; }
        }

        /// <summary>
        /// Gets the source virtual machine.
        /// </summary>
        /// <value>The source virtual machine.</value>
        public IVirtualMachineNodeBE SourceVm
        {
            get { return _sourceVm; }
        }

        /// <summary>
        /// Gets or sets the CBT XML.
        /// </summary>
        /// <value>The CBT XML.</value>
        public string CbtXml
        {
            get
            {
                return DTO.CBTXml;
            }
            set
            {
                if (DTO.CBTXml != value)
                {
                    SetProperty("CBTXml", value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the CID XML.
        /// </summary>
        /// <value>The CID XML.</value>
        public string CidXml
        {
            get
            {
                return DTO.CIDXml;
            }
            set
            {
                if (DTO.CIDXml != value)
                {
                    SetProperty("CIDXml", value);
                }
            }
        }

        public Guid TargetHostConnectionId
        {
            get
            {
                return DTO.TargetHostConnectionId;
            }
            // Unlike the other setters, this one writes the DTO directly with no change check.
            // RetrieveVirtualApplianceInfo uses it to fill in a missing host connection.
            set
            {
                DTO.TargetHostConnectionId = value;
            }
        }

        /// <summary>
        /// Gets the target VC connection id.
        /// </summary>
        /// <value>The target VC connection id.</value>
        public Guid TargetVcConnectionId
        {
            get
            {
                return DTO.TargetVcConnectionId;
            }
        }

        /// <summary>
        /// Gets VZVA Version
        /// </summary>
        /// <value>The VZVA vesion string</value>
        public string RequiredVzvaVersion
        {
            get
            {
                // Reads the general configuration on first access and caches the version. Unlike
                // GetMinimumSpaceHost, it does not guard against a null configuration service.
                if (_requiredVzvaVersion == null)
                {
                    var configDto = (ConfigOptionsGeneralDTO)_configurationOptionsService.GetConfigOptionsDTO(ConfigOptionsTypes.General);
                    _requiredVzvaVersion = configDto.VzvaVersion;
                }

                return _requiredVzvaVersion;
            }
        }

        /// <summary>
        /// Gets the disk mapping.
        /// </summary>
        /// <value>The disk mapping.</value>
        public List<ReplicationDiskMapping> DiskMapping
        {
            get { return DTO.DiskMappings; }
        }

        public List<ReplicationNetworkMapping> NetworkMapping
        {
            get { return DTO.NetworkMappings; }
        }

        /// <summary>
        /// Gets the flags.
        /// </summary>
        /// <value>The flags.</value>
        public ReplicationFlagTypes Flags
        {
            get { return DTO.ReplicationFlagType; }
        }

        /// <summary>
        /// Gets the type of the REPL tech.
        /// </summary>
        /// <value>The type of the REPL tech.</value>
        public ReplicationTechnologyTypes TechnologyType
        {
            get { return DTO.ReplicationTechnologyType; }
        }

        /// <summary>
        /// Failover and the flags that follow are held only in memory, not in the DTO. ValidateTask
        /// and CreateResourceLocks branch on Failover, TestFailover and SynchronizeBeforeFailover.
        /// </summary>
        public bool Failover { get; set; }

        public bool TestFailover { get; set; }

        public bool TestFailoverNetwork { get; set; }

        public bool SynchronizeBeforeFailover { get; set; }

        public decimal BytesRead
        {
            get
            {
                return DTO.BytesRead;
            }
            set
            {
                if (DTO.BytesRead != value)
                {
                    SetProperty("BytesRead", value);
                }
            }
        }

        public decimal BytesWritten
        {
            get
            {
                return DTO.BytesWritten;
            }
            set
            {
                if (DTO.BytesWritten != value)
                {
                    SetProperty("BytesWritten", value);
                }
            }
        }

        public bool IsFailedOver { get; set; }

        public List<TransportTypeDTO> TransportFailoverList
        {
            get { return DTO.TransportFailoverList; }
        }

        public string TargetHostMoRefId
        {
            get { return DTO.TargetHostMoRefId; }
        }

        public override VirtualApplianceDTO SourceVirtualAppliance
        {
            get
            {
                return _sourceVirtualAppliance;
            }
            set
            {
                // Assigning null clears only the field; the DTO keeps the previous appliance ID.
                _sourceVirtualAppliance = value;
                if (_sourceVirtualAppliance != null)
                {
                    DTO.SourceVirtualApplianceId = _sourceVirtualAppliance.VirtualApplianceId;
                }
            }
        }

        public IVirtualMachineNodeBE SourceVaNode
        {
            get
            {
                // Resolved on first use from the appliance's first connection host and the
                // appliance VM UUID. If there is no appliance, or the created node is not an
                // IVirtualMachineNodeBE, null is returned and the lookup is retried on the next
                // access.
                if (_sourceVaNode == null)
                {
                    if (_sourceVirtualAppliance != null)
                    {
                        //get hostdto
                        HostSystemNodeDTO hostDTO = _inventoryService.GetHostSytemNodeByHostName(_sourceVirtualAppliance.VAConnections[0].HostName);
                        VirtualMachineNodeDTO vaDTO = _inventoryService.GetVirtualMachineByUUID(hostDTO, _sourceVirtualAppliance.VirtualApplianceUUID);
                        _sourceVaNode = InventoryFactory.CreateNewInventory(vaDTO) as IVirtualMachineNodeBE;
                    }
                }
                return _sourceVaNode;
            }
        }

        public IVirtualMachineNodeBE TargetVaNode
        {
            get
            {
                // Same lazy resolution as SourceVaNode, using the target appliance.
                if (_targetVaNode == null)
                {
                    if (_targetVirtualAppliance != null)
                    {
                        //get hostdto
                        HostSystemNodeDTO hostDTO = _inventoryService.GetHostSytemNodeByHostName(_targetVirtualAppliance.VAConnections[0].HostName);
                        VirtualMachineNodeDTO vaDTO = _inventoryService.GetVirtualMachineByUUID(hostDTO, _targetVirtualAppliance.VirtualApplianceUUID);
                        _targetVaNode = InventoryFactory.CreateNewInventory(vaDTO) as IVirtualMachineNodeBE;
                    }
                }
                return _targetVaNode;
            }
        }

        public VirtualApplianceDTO TargetVirtualAppliance
        {
            get
            {
                return _targetVirtualAppliance;
            }
            set
            {
                _targetVirtualAppliance = value;
                // As with SourceVirtualAppliance, a null value leaves the DTO's
                // TargetVirtualApplianceId unchanged.
                if (_targetVirtualAppliance != null)
                {
                    DTO.TargetVirtualApplianceId = _targetVirtualAppliance.VirtualApplianceId;
                }
            }
        }

        public TransportTypes? TransportTypeUsedSuccessfully
        {
            get
            {
                return DTO.TransportTypeUsedSuccessfully;
            }
            set
            {
                DTO.TransportTypeUsedSuccessfully = value;
            }
        }

        /// <summary>
        /// Gets the minimum free space from configuration options.
        /// </summary>
        /// <value>The minimum free space from configuration options.</value>
        public int MinimumFreeSpaceFromConfigurationOptions
        {
            get
            {
                // Delegates to GetMinimumSpaceHost, so the configuration is read again on every
                // access.
                return GetMinimumSpaceHost();
            }
        }

        public bool IsPreseed
        {
            get
            {
                return DTO.IsPreseed;
            }
        }

        #endregion

        #region Validation

        /// <summary>
        /// Validates whether the replication task can execute or not
        /// </summary>
        protected override TaskValidationResult ValidateTask()
        {
            // Loads initial information outside the try block, so a load failure propagates as the
            // wrapped exception from GatherInitialInformation instead of becoming a validation
            // result.
            GatherInitialInformation();
            var taskMessages = new StringBuilder();

            // Failover and test failover skip every check below and always validate successfully.
            if (!TestFailover && !Failover)
            {
                try
                {
                    if (!_pvSupportFactory(SourceVm).ParavirtualizationSupported)
                    {
                        Logger.Get().WriteWarning(ixleVanCommonStrings.ParavirtualizationNotSupported);
                    }

                    taskMessages.AppendLine(ixleVanCommonStrings.Startingtaskvalidation);

                    #region Checking Source VM
                    if (_sourceVm == null)
                    {
                        return new TaskValidationResult(false, string.Format(ixleVanCommonStrings.Sourcevirtualmachinenotset));
                    }
                    if (string.IsNullOrEmpty(_sourceVm.UUID))
                    {
                        return new TaskValidationResult(false, string.Format(ixleVanCommonStrings.skippedbecauseaunique, _sourceVm.Name));
                    }
                    // When the lowest bit of the replication flags is set, a powered-off source
                    // fails. For example, flags 3 give 3 & 1 = 1 and the power state is checked;
                    // flags 2 give 0 and it is not.
                    if ((((uint)DTO.ReplicationFlagType) & 0x00000001) == 0x00000001)
                    {
                        if (_sourceVm.PowerState == PowerStateTypes.OFF)
                        {
                            return new TaskValidationResult(false, string.Format(ixleVanCommonStrings.skippedbecauseofpower, _sourceVm.Name, _sourceVm.PowerState));
                        }
                    }
                    if (_sourceVm.PreferredConnection == null)
                    {
                        return new TaskValidationResult(false, string.Format(ixleVanCommonStrings.Connectiontonotfound, _sourceVm.Name));
                    }
                    // A preferred connection with no stored credentials fails, and the message
                    // names that connection's host.
                    if (_sourceVm.PreferredConnection.Credentials.Count == 0)
                    {
                        return new TaskValidationResult(false, string.Format(ixleVanCommonStrings.Credentialsfornotfound, _sourceVm.PreferredConnection.Host));
                    }
                    taskMessages.AppendLine(string.Format("Connection to {0} was properly validated.", _sourceVm.PreferredConnection.Host));
                    #endregion

                    #region Checking licenses
                    if (!Failover && !TestFailover)
                    {
                        _licenseValidationType = _licensingService.CheckFeatureState(FeatureTypes.Replication);
                        // Both checks must pass: the product feature state must be Valid or
                        // TrialValid, and the source's parent host must be licensed for
                        // Replication.
                        if ((_licenseValidationType != LicenseValidationType.Valid &&
                             _licenseValidationType != LicenseValidationType.TrialValid) ||
                            !_licensingService.IsHostLicensedForFeature(_sourceVm.ParentHostSystemNodeBE.Name,
                                                                        _sourceVm.ParentHostSystemNodeBE.ConnectionName,
                                                                        FeatureTypes.Replication))
                        {
                            string message = string.Format(ixleVanCommonStrings.isnotlicensedfor, _sourceVm.ParentHostSystemNodeBE.Name, FeatureTypes.Replication);
                            return new TaskValidationResult(false, message);
                        }
                        taskMessages.AppendLine(string.Format("{0} is properly licensed.", _sourceVm.ParentHostSystemNodeBE.Name));
                    }
                    #endregion
                }
                catch (Exception)
                {
                    // Any exception raised during the checks becomes a generic failure result, and
                    // the exception details are not passed on.
                    return new TaskValidationResult(false, ixleVanCommonStrings.Generaltaskvalidationfailure);
                }
                finally
                {
                    taskMessages.AppendLine("Ending task validation...");
                }
            }

            return new TaskValidationResult(true, ixleVanCommonStrings.ValidationSucceeded);
        }


        /// <summary>
        /// <para>Create resource locks to the host and datastore so that parallel operations are not attempted concurrently.</para>
        /// <para>Note: This call should always be called before <see cref="ValidateTask"/></para>
        /// </summary>
        protected override List<ILockDescriptor> CreateResourceLocks()
        {
            // Builds the set of locks this task needs, keyed by GUID so each resource appears
            // once: the source host, LUN or NFS datastores of the mapped disks, the task itself,
            // the source and target VMs with their optional VZMutex locks, and the source and
            // target appliances. Any failure while building the set throws instead of returning a
            // partial list.
            Logger.Get().EnterMethod("ReplicationJobTaskBE::CreateResourceLocks");
            try
            {
                #region Setup
                // A failover without a prior synchronization needs no locks and returns an empty
                // list before any inventory data is loaded.
                if (Failover && !SynchronizeBeforeFailover)
                {
                    return new List<ILockDescriptor>();
                }

                Dictionary<Guid, ILockDescriptor> dicLockDescriptor = new Dictionary<Guid, ILockDescriptor>();

                GatherInitialInformation();

                // Throws before any descriptor is created when the source VM has no preferred
                // connection.
                if (_sourceVm.PreferredConnection == null)
                {
                    throw new HostCredentialsMissingException(_sourceVm.ParentHostSystemNodeBE.Name);
                }
                #endregion

                #region source ESX server lock
                if (!dicLockDescriptor.ContainsKey(_sourceVm.ParentHostSystemNodeBE.Uuid))
                {
                    // Host and LUN descriptors set WaitTillAcquired to false; the TASK, VM and VA
                    // descriptors keep whatever the factory returned.
                    ILockDescriptor ed = _lockDescriptorFactory.GetSemaphoreLockDescriptor("HOST", 0, _sourceVm.ParentHostSystemNodeBE.Uuid);
                    ed.WaitTillAcquired = false;
                    dicLockDescriptor.Add(_sourceVm.ParentHostSystemNodeBE.Uuid, ed);
                }
                else
                {
                    throw new Exception("Failure creating host lock, duplicate ID found: " + _sourceVm.ParentHostSystemNodeBE.Uuid);
                }
                #endregion

                #region Lun and Datastore locks
                // A source VM with no datastores throws. Disk mappings whose key matches no disk,
                // or whose datastore is not among the VM's datastores, are skipped without a lock.
                if (_sourceVm.Datastores != null && _sourceVm.Datastores.Count > 0)
                {
                    foreach (ReplicationDiskMapping diskMapping in DTO.DiskMappings)
                    {
                        int deviceKey = diskMapping.Key;
                        VirtualMachineDisk objDisk = _sourceVm.Disks.Find(disk => disk.DeviceKey == deviceKey);

                        if (objDisk != null && _sourceVm.Datastores.ContainsKey(objDisk.DatastoreVirtualizationObjectRefID))
                        {
                            DatastoreDTO diskInfo = _sourceVm.Datastores[objDisk.DatastoreVirtualizationObjectRefID];

                            if (diskInfo != null)
                            {
                                Logger.Get().WriteDebug("DataStore URL: {0}", diskInfo.URL);

                                if (diskInfo.IsVmfs)
                                {
                                    if (RegexLibrary.Uuid88412.IsMatch(diskInfo.URL))
                                    {
                                        // The UUID with dashes removed must be exactly 32 hex
                                        // digits, or the Guid constructor throws FormatException.
                                        Guid lunGuid = new Guid(diskInfo.UUID.Replace("-", ""));

                                        if (!dicLockDescriptor.ContainsKey(lunGuid))
                                        {
                                            AddLunLock(dicLockDescriptor, lunGuid);
                                        }
                                    }
                                }
                                else if (diskInfo.IsNas)
                                {
                                    if (RegexLibrary.UuidPart88.IsMatch(diskInfo.Path))
                                    {
                                        // NAS IDs are left-padded with zeros to 32 digits. For
                                        // example, "1a2b-3c4d" becomes "1a2b3c4d" and then 24
                                        // zeros followed by "1a2b3c4d". Datastores that are
                                        // neither VMFS nor NAS get no lock.
                                        Guid nfsGuid = new Guid(diskInfo.UUID.Replace("-", "").PadLeft(32,'0'));

                                        if (!dicLockDescriptor.ContainsKey(nfsGuid))
                                        {
                                            AddLunLock(dicLockDescriptor, nfsGuid);
                                        }
                                    }
                                    else
                                    {
                                        throw new Exception("Failure creating datastore lock, invalid data store type for VM: " + _sourceVm.Name + " " + _sourceVm.VirtualizationObjectRefID + " DiskInfo: VMFS=" + diskInfo.IsVmfs + " NAS=" + diskInfo.IsNas);
                                    }
                                }
                            }
                            else
                            {
                                throw new Exception("Failure creating datastore lock for VM: " + _sourceVm.Name + " " + _sourceVm.VirtualizationObjectRefID);
                            }
                        }
                    }
                }
                else
                {
                    throw new Exception("Failure creating VM datastore lock Host: " + _sourceVm.ParentHostSystemNodeBE.Name + _sourceVm.ParentHostSystemNodeBE.VirtualizationObjectRefID + " VM: " + _sourceVm.Name + _sourceVm.VirtualizationObjectRefID);
                }
                #endregion

                #region ixleVan Task Lock
                // The task lock is keyed by the task ID, which identifies this task across
                // concurrently running tasks.
                if (!dicLockDescriptor.ContainsKey(ID))
                {
                    {
                        dicLockDescriptor.Add(ID, _lockDescriptorFactory.GetSemaphoreLockDescriptor("TASK", 0, ID));
                    }
                }
                else
                {
                    throw new Exception("Failure creating ixleVan task lock, duplicate ID found. " + ID);
                }
                #endregion

                #region VM Lock and datastore Lock

                // The Guid constructor throws FormatException if the UUID is not in a GUID format;
                // ValidateTask only checks that it is non-empty.
                Guid vmUuid = new Guid(_sourceVm.UUID);
                if (!dicLockDescriptor.ContainsKey(vmUuid))
                {
                    Logger.Get().WriteDebug("VM Mutex Path: " + (string)_sourceVm.Path.ParentDirectory);
                    var dsPath = _sourceVm.Path.ParentDirectory.AsDatastoreNameUnixPath();
                    ILockDescriptor oMutexLockDescriptor = _lockDescriptorFactory.GetSemaphoreLockDescriptor("VM", 1, vmUuid);

                    if (oMutexLockDescriptor == null)
                    {
                        throw new Exception("Could not acquire virtual machine lock.");
                    }

                    dicLockDescriptor.Add(vmUuid, oMutexLockDescriptor);

                    // Hosts that are not ESXServer also get a VZMutex lock on the VM's datastore
                    // directory, unless the app setting DisableVzMutexLock is true (it defaults to
                    // false). That lock is keyed by a GUID derived from the VM UUID through
                    // GuidHelper.IncrementGuidViaSqlMap, so it gets its own dictionary entry.
                    if (_sourceVm.ParentHostSystemNodeBE.GetHostType() != HostTypes.ESXServer && !AppConfigHelper.GetValue("DisableVzMutexLock", false))
                    {
                        if (_sourceVm.HostConnection != null)
                        {
                            var targetHostUuid = GuidHelper.IncrementGuidViaSqlMap(vmUuid);
                            ILockDescriptor targetMutexLockDescriptor = _lockDescriptorFactory.GetVirtualMachineLockDescriptor(_sourceVm.HostConnection, dsPath,
                                                                                                                               "VZMutex", targetHostUuid);

                            if (targetMutexLockDescriptor == null)
                            {
                                throw new Exception("Could not acquire virtual machine lock.");
                            }

                            dicLockDescriptor.Add(targetHostUuid, targetMutexLockDescriptor);
                        }
                        else
                        {
                            Logger.Get().WriteMessage(ixleVanCommonStrings.IgnoreVzmutex);
                        }
                    }
                }
                else
                {
                    throw new Exception("Failure creating ixleVan task lock, duplicate ID found: " + _sourceVm.UUID);
                }
                #endregion

                #region Target VM Lock
                // The target VM follows the same pattern as the source. If the target UUID is
                // already present in the dictionary, no lock is added for it and nothing is
                // thrown.
                if (_targetVm != null)
                {
                    Guid targetGuid = new Guid(_targetVm.UUID);
                    if (!dicLockDescriptor.ContainsKey(targetGuid))
                    {
                        Logger.Get().WriteDebug("Target VM Mutex Path: " + (string)_targetVm.Path.ParentDirectory);
                        var dsPath = _targetVm.Path.ParentDirectory.AsDatastoreNameUnixPath();
                        ILockDescriptor mutexLockDescriptor = _lockDescriptorFactory.GetSemaphoreLockDescriptor("VM", 1, targetGuid);

                        if (mutexLockDescriptor == null)
                        {
                            throw new Exception("Could not acquire virtual machine lock.");
                        }

                        dicLockDescriptor.Add(targetGuid, mutexLockDescriptor);

                        if (_targetVm.ParentHostSystemNodeBE.GetHostType() != HostTypes.ESXServer && !AppConfigHelper.GetValue("DisableVzMutexLock", false))
                        {
                            if (_targetVm.HostConnection != null)
                            {
                                var mutexTargetHostUuid = GuidHelper.IncrementGuidViaSqlMap(targetGuid);
                                ILockDescriptor targetMutexLockDescriptor = _lockDescriptorFactory.GetVirtualMachineLockDescriptor(_targetVm.HostConnection, dsPath,
                                                                                                                                    "VZMutex", mutexTargetHostUuid);

                                if (targetMutexLockDescriptor == null)
                                {
                                    throw new Exception("Could not acquire virtual machine lock.");
                                }

                                dicLockDescriptor.Add(mutexTargetHostUuid, targetMutexLockDescriptor);
                            }
                            else
                            {
                                Logger.Get().WriteMessage(ixleVanCommonStrings.IgnoreVzmutex);
                            }
                        }
                    }
                }
                #endregion

                #region Virtual Appliance Locks
                // When source and target use the same appliance, the ContainsKey checks leave only
                // one VA lock.
                if (_sourceVirtualAppliance != null)
                {
                    Guid sourceVaUuid = new Guid(_sourceVirtualAppliance.VirtualApplianceUUID);
                    if (!dicLockDescriptor.ContainsKey(sourceVaUuid))
                    {
                        ILockDescriptor oVaLockDescriptor = _lockDescriptorFactory.GetSemaphoreLockDescriptor("VA", 1, sourceVaUuid);
                        if (oVaLockDescriptor == null)
                        {
                            throw new Exception("Could not acquire virtual appliance lock.");
                        }
                        dicLockDescriptor.Add(sourceVaUuid, oVaLockDescriptor);
                    }
                }
                if (_targetVirtualAppliance != null)
                {
                    Guid sourceVaUuid = new Guid(_targetVirtualAppliance.VirtualApplianceUUID);
                    if (!dicLockDescriptor.ContainsKey(sourceVaUuid))
                    {
                        ILockDescriptor oVaLockDescriptor = _lockDescriptorFactory.GetSemaphoreLockDescriptor("VA", 1, sourceVaUuid);
                        if (oVaLockDescriptor == null)
                        {
                            throw new Exception("Could not acquire virtual appliance lock.");
                        }
                        dicLockDescriptor.Add(sourceVaUuid, oVaLockDescriptor);
                    }
                }
                #endregion

                return new List<ILockDescriptor>(dicLockDescriptor.Values);
            }
            finally
            {
                // Pairs with EnterMethod above even when the method returns early or throws.
                Logger.Get().LeaveMethod("ReplicationJobTaskBE::CreateResourceLocks");
            }
        }
        #endregion

        /// <summary>
        /// Loads connection and resource data for the source VM and resolves the appliances. On
        /// failure the flag stays false, the error is logged, and a wrapped exception is thrown, so
        /// the next call starts over.
        /// </summary>
        private void GatherInitialInformation()
        {
            if (_initialInfoLoaded) return;

            try
            {
                if (_sourceVm != null)
                {
                    _sourceVm.RetrieveConnectionInfos(this);
                    _sourceVm.RetrieveResourceInformation(this);
                }

                RetrieveVirtualApplianceInfo();

                _initialInfoLoaded = true;
            }
            catch (Exception e)
            {
                _initialInfoLoaded = false;
                Logger.Get().WriteError("RJT init exception: {0}", e.Message);
                Logger.Get().WriteError(e);
                throw new Exception("Failure retrieving resource information from API.", e);
            }
        }

        /// <summary>
        /// Dictionary.Add throws on a duplicate key, which is why both callers check ContainsKey
        /// first.
        /// </summary>
        private void AddLunLock(IDictionary<Guid, ILockDescriptor> descriptors, Guid guid)
        {
            ILockDescriptor ed = _lockDescriptorFactory.GetSemaphoreLockDescriptor("LUN", 0, guid);
            ed.WaitTillAcquired = false;
            descriptors.Add(guid, ed);
        }

        /// <summary>
        /// Writes the product name and the given version between two separator lines at the top of
        /// the task's user log.
        /// </summary>
        protected override void WriteUserLogHeader(Version version)
        {
            _userLogger.WriteSeparator();
            _userLogger.WriteMessage(string.Format(ixleVanCommonStrings.UserLogHeader, ixleVanCommonStrings.ixleVanLongName, version));
            _userLogger.WriteSeparator();
        }

        /// <summary>
        /// Records the message in the task's user log before the base class handles the failure.
        /// </summary>
        public override void FailTask(string message)
        {
            OpenUserLogForTask();
            _userLogger.WriteMessage(message);
            CloseUserLogForTask();
            base.FailTask(message);
        }

        /// <summary>
        /// Given arguments describing a newly created target VM, builds that VM's lock and, on
        /// non-ESXServer hosts, its VZMutex lock, using the same rules as CreateResourceLocks. It
        /// then asks for them through OnDynamicLockRequired. Null arguments do nothing.
        /// </summary>
        public void OnVmTargetCreated(VmTargetCreatedEventArgs args)
        {
            if (args != null)
            {
                List<ILockDescriptor> lockDescriptors = new List<ILockDescriptor>();

                Guid targetGuid = new Guid(args.Uuid);
                Logger.Get().WriteDebug("Target VM Mutex Path: " + args.DatastoreUnixPath);
                string targetVmDs = args.DatastoreUnixPath;
                ILockDescriptor mutexLockDescriptor = _lockDescriptorFactory.GetSemaphoreLockDescriptor("VM", 1, targetGuid);

                if (mutexLockDescriptor == null)
                {
                    throw new Exception("Could not acquire virtual machine lock.");
                }

                lockDescriptors.Add(mutexLockDescriptor);

                if (args.HostType != HostTypes.ESXServer && !AppConfigHelper.GetValue("DisableVzMutexLock", false))
                {
                    if (args.HostConnection != null)
                    {
                        var mutexTargetHostUuid = GuidHelper.IncrementGuidViaSqlMap(targetGuid);
                        ILockDescriptor targetMutexLockDescriptor = _lockDescriptorFactory.GetVirtualMachineLockDescriptor(args.HostConnection, targetVmDs,
                                                                                                                            "VZMutex", mutexTargetHostUuid);

                        if (targetMutexLockDescriptor == null)
                        {
                            throw new Exception("Could not acquire virtual machine lock.");
                        }

                        lockDescriptors.Add(targetMutexLockDescriptor);
                    }
                    else
                    {
                        Logger.Get().WriteMessage(ixleVanCommonStrings.IgnoreVzmutex);
                    }
                }

                // The descriptors are requested together. A null descriptor throws before this
                // call, so no partial set is requested.
                OnDynamicLockRequired(new DynamicLockDescriptorArgs(lockDescriptors));
            }
        }

        #region State Save
        public override void Save()
        {
            // Base state is saved first; then the DTO is logged and persisted through the task
            // data manager.
            base.Save();
            Logger.Get().WriteObject("ReplicationJobTask to be saved.", DTO, true);
            _taskData.Save(DTO);
        }

        #endregion

        #region IJobTaskBE<ReplicationJobTaskDTO> Members

        /// <summary>
        /// These explicit interface members forward to the base class implementations.
        /// </summary>
        Type IJobTaskBE<ReplicationJobTaskDTO>.DTOType
        {
            get { return base.DTOType; }
        }

        bool IJobTaskBE<ReplicationJobTaskDTO>.IsEmpty
        {
            get { return base.IsEmpty; }
        }

        object IJobTaskBE<ReplicationJobTaskDTO>.SyncRoot
        {
            get { return base.SyncRoot; }
        }

        #endregion
    }
}
