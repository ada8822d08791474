/*
 * Manages one job task's life inside a larger job: status, cancellation, transport selection,
 * helper-appliance lookup, progress relay, disk-mount tracking and a watchdog thread. The
 * constructor takes the parent JobBE from the job cache, and subclasses supply Run, validation,
 * locks and the transport policy methods that the base calls. Child task events arrive through
 * HookupTaskHandlers and land in a per-Task status tree that is rooted at Status, and each change
 * is published through DomainEvents. Run is expected to start SanityMonitor, which wakes every
 * five minutes and cancels or aborts the task on timeout, pulse or a dead worker thread. Mounted
 * disks are saved through the disk-mount data manager and reported on each watcher KeepAlive until
 * StopWatchingMountedDisk.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Threading;
using Microsoft.Practices.EnterpriseLibrary.Caching;
using Zalvitec.BET.ESXHost.Commands;
using Zalvitec.BET.TargetDevice;
using Zalvitec.Common;
using Zalvitec.Common.Domain;
using Zalvitec.Common.DTO;
using Zalvitec.Common.FileSystem.Unix;
using Zalvitec.Common.Types;
using Zalvitec.Loggers;
using Zalvitec.Logging;
using Zalvitec.Shell;
using Zalvitec.Shell.Commands;
using Zalvitec.Shell.Commands.Unix;
using Zalvitec.Shell.Commands.Unix.Native;
using Zalvitec.Shell.DependencyManagement;
using Zalvitec.Shell.Interfaces;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Domain.Inventory;
using Zalvitec.ixleVan.Exceptions;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Engine;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.Facade.Interfaces.Jobs;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Interfaces.Queues;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.Locks;
using Zalvitec.ixleVan.Locks.Interfaces;
using ExecutionContext = Zalvitec.Shell.DependencyManagement.ExecutionContext;
using Zalvitec.Threading;
using UserLogger = Zalvitec.Loggers.UserLogger;

namespace Zalvitec.ixleVan.Domain.Jobs
{
    /// <summary>
    /// Base for job tasks over a JobTaskDTO subtype; callers see it through IJobTaskBE, IQueueTask
    /// and IProgressable, and it must be disposed to unhook the disk-mount watcher.
    /// </summary>
    public abstract class JobTaskBE<T> : BusinessEntity<T>, IJobTaskBE<T>, IQueueTask, IProgressable, IDisposable
        where T : JobTaskDTO
    {
	    /// <summary>
	    /// One status node per child Task, created on first sight by GetTaskStatusObject; every
	    /// access locks the dictionary itself, because event handlers can run on several threads.
	    /// </summary>
	    private readonly Dictionary<Task, JobTaskStatusDTO> _task2Status = new Dictionary<Task, JobTaskStatusDTO>();
	    /// <summary>
	    /// Guards _cancel and the whole Cancel sequence, so IsCanceled readers wait until a cancel
	    /// has finished saving.
	    /// </summary>
	    protected readonly object _cancelLock = new object();
        private List<ILockDescriptor> _requiredLocks;
        private Thread _taskTimeToLiveThread;
        /// <summary>
        /// Monitor object for the watchdog: SanityMonitor waits on it, and a pulse on it ends the
        /// watch.
        /// </summary>
        protected readonly object _timeoutLock = new object();
        /// <summary>
        /// Set once the watchdog holds _timeoutLock, so a waiter knows that a later pulse will be
        /// seen.
        /// </summary>
        protected EventWaitHandle _sanityReady = new ManualResetEvent(false);
        /// <summary>
        /// Cache behind ValidatedName; an empty or null value makes the getter compute it again.
        /// </summary>
        private string _nonvalidatedName;
	    /// <summary>
	    /// Mounts started by this task, echoed back to the watcher on every KeepAlive.
	    /// </summary>
	    private readonly List<DiskMountDTO> _diskMounts = new List<DiskMountDTO>();
	    protected bool _cancel;
        /// <summary>
        /// Null until IsTaskRunLocal first runs; after that it holds the answer for the life of the
        /// task.
        /// </summary>
        private bool? _isLocal;
        /// <summary>
        /// Makes RetrieveVirtualApplianceInfo run its lookup only once, whichever overload calls
        /// it.
        /// </summary>
        private bool _vaInfoLoaded;

        protected IVirtualApplianceService _virtualApplianceService;
	    protected IEngine _engine;
        protected IDiskMountDataManager _diskMountDataManager;

	    /// <summary>
	    /// ParentJobID reads DTO, so base(dto) has to run before the cache lookup; the parent job
	    /// is stored in the cache under the string form of that Guid.
	    /// </summary>
	    protected internal JobTaskBE(T dto, CacheManager jobCacheManager)
            : base(dto)
        {
	        _jobCacheManager = jobCacheManager;
	        _job = (JobBE) _jobCacheManager.GetData(ParentJobID.ToString());
        }

	    public IAdapterFactory AdapterFactory { get; set; }

	    public event EventHandler<EventArgs> OnTaskFinished;
        public event EventHandler<DynamicLockDescriptorArgs> DynamicLockRequired;

	    protected readonly CacheManager _jobCacheManager;
        protected IInventoryService _inventoryService;
        protected IDiskMountWatcher _diskMountWatcher;
        protected IUserLogger _userLogger;
        protected JobBE _job;

	    public JobTaskTransportTypes CurrentTransportType { get; set; }
	    public List<JobTaskTransportTypes> TransportList { get; set; }
	    public ExecutionContext TaskContext { get; set; }
        /// <summary>
        /// COS is the one transport that does not go through VDDK; every other
        /// JobTaskTransportTypes value makes this true.
        /// </summary>
        public bool UseVddk { get { return CurrentTransportType != JobTaskTransportTypes.COS; } }
        public abstract bool IsTaskThreadAlive { get; }


        public IUserLogger UserLog
        {
            get { return _userLogger; }
        }

		/// <summary>
		/// Unhooks the KeepAlive handler before the subclass releases its resources, so the watcher
		/// stops calling into a disposed task; SuppressFinalize then skips any finalizer.
		/// </summary>
		public virtual void Dispose()
        {
            Logger.Get().WriteDebug("JobTaskBE.Dispose( {0} )", Name);
            if (_diskMountWatcher != null)
            {
                _diskMountWatcher.KeepAlive -= DiskMountWatcherKeepAlive;
            }

            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected abstract void Dispose(bool disposing);
		protected abstract void WriteUserLogHeader(Version version);
		public abstract void Run(TimeSpan sanityTimeout);
        public abstract void OnTaskQueued();
        protected abstract TaskValidationResult ValidateTask();
        protected abstract List<ILockDescriptor> CreateResourceLocks();
        public abstract void OnTaskCreationError(Exception ex);

        public Guid ParentJobID
        {
            get { return DTO.ParentJobID; }
            // Writes only on a real change, so an unchanged assignment raises no property-changed
            // work through SetProperty.
            set
            {
                if (DTO.ParentJobID != value)
                {
                    SetProperty("ParentJobID", value);
                }
            }
        }

        public int Priority
        {
            get { return DTO.TaskPriority; }
            // Unlike ParentJobID, this writes the DTO field directly and raises the change by name
            // itself.
            set
            {
                if (DTO.TaskPriority != value)
                {
                    DTO.TaskPriority = value;
                    RaiseEventPropertyChanged("Priority");
                }
            }
        }

        public bool RunImmediateIgnoreLocks
        {
            get { return DTO.RunImmediateIgnoreLocks; }
            set { DTO.RunImmediateIgnoreLocks = value; }
        }

        /// <summary>
        /// Marks the task canceled, asks the engine to stop, records Canceled/Finished, publishes
        /// the change and saves, all under _cancelLock so concurrent cancels and IsCanceled readers
        /// are serialised. The watchdog calls this with systemInitiated true on timeout.
        /// </summary>
        public virtual void Cancel(bool systemInitiated, string message)
        {
            string details = string.Format("\n\tSystem Initiated: {0}\n\tMessage: {1}", systemInitiated, message);
            lock (_cancelLock)
            {
                // Debug += works through the property: the getter returns a header carrying the
                // task ID, and the setter logs the header joined to the new text.
                Debug += string.Format("{0}{1}", "Cancelation of running task:", details);
                _cancel = true;
                if (_engine != null)
                {
                    Debug += "Task calling Cancel() on the command.";
                    _engine.Cancel();
                }
                else
                {
                    Debug += "Engine was null.  Could not cancel a running task.";
                }

                DateTime completed = DateTime.Now;
                Status.Completed = completed;
                Status.Status = TaskStatusTypes.Canceled; // canceled by the user or the system: the status lists read Canceled
                Status.State = TaskStateTypes.Finished;

                DateTime minimum = DateTime.MinValue;
                // A task canceled before it ever started gets StartedOn equal to FinishedOn, so
                // its recorded duration is zero and not measured from DateTime.MinValue.
                if (minimum.Equals(StartedOn))
                {
                    StartedOn = completed;
                }

                FinishedOn = completed;
                FireStatusChangeEvent();
                // Passing this detaches the five progress handlers from the task's own events, so
                // late child events no longer change the finished status.
                UnHookTaskHandlers(this);
                Save();
            }
            Debug += string.Format("{0}{1}", "Cancelation of completed task:", details);
        }

        /// <summary>
        /// Records a failure as Failed/Finished; the status fields change under SyncRoot, while
        /// events, the save and the user-log entry happen after the lock is released.
        /// </summary>
        public virtual void FailTask(string message)
        {
            DateTime completed = DateTime.Now;
            lock (SyncRoot)
            {
            Status.Error = message;
            Status.Completed = completed;
            Status.Status = TaskStatusTypes.Failed;
            Status.State = TaskStateTypes.Finished;

            DateTime minimum = DateTime.MinValue;
            // Same rule as in Cancel: a task that never started gets StartedOn set to the failure
            // time.
            if (minimum.Equals(StartedOn))
            {
                StartedOn = completed;
            }

            FinishedOn = completed;
            }
            FireStatusChangeEvent();
            UnHookTaskHandlers(this);
            Save();

            // The user log exists only between OpenUserLogForTask and CloseUserLogForTask, so
            // outside that window the failure goes only to the status.
            if (_userLogger != null)
            {
                _userLogger.WriteError(new Exception(string.Format(ixleVanCommonStrings.Failedtoacquiretheshared, message)));
            }
        }

        /// <summary>
        /// Raises OnTaskFinished without touching status or saving anything, which lets a listener
        /// drop a task that never ran.
        /// </summary>
        public virtual void DiscardTask()
        {
            FireTaskFinishedEvent();
        }

        public JobTaskStatusDTO Status
        {
            get { return DTO.Status; }
            set { DTO.Status = value; }
        }

        public string Name
        {
            get { return DTO.TaskName; }
        }

        /// <summary>
        /// Lazily built from MachineName with Logger.RemoveInvalidChars applied; the result names
        /// the user log in CreateUserLogger. Assigning a value overrides it until it is set back to
        /// empty.
        /// </summary>
        public string ValidatedName
        {
            get
            {
                if (string.IsNullOrEmpty(_nonvalidatedName))
                {
                    _nonvalidatedName = Logger.RemoveInvalidChars(DTO.MachineName);
                }
                return _nonvalidatedName;
            }
            set { _nonvalidatedName = value; }
        }

        /// <summary>
        /// For example, job "Nightly" and VM "vm01" give "Nightly-vm01".
        /// </summary>
        public static string CreateTaskName(string jobName, string vmName)
        {
            return string.Format("{0}-{1}", jobName, vmName);
        }

        public virtual object Tag { get; set; }

        public DateTime StartedOn
        {
            get { return DTO.StartedOn; }
            set
            {
                if (DTO.StartedOn != value)
                {
                    SetProperty("StartedOn", value);
                }
            }
        }

        public DateTime FinishedOn
        {
            get { return DTO.FinishedOn; }
            set
            {
                if (DTO.FinishedOn != value)
                {
                    SetProperty("FinishedOn", value);
                }
            }
        }

        /// <summary>
        /// Reads and writes share _cancelLock with Cancel, so a reader never sees _cancel change in
        /// the middle of a cancel.
        /// </summary>
        public bool IsCanceled
        {
            get
            {
                bool cancel;
                lock (_cancelLock)
                {
                    cancel = _cancel;
                }
                return cancel;
            }

            set
            {
                lock (_cancelLock)
                {
                    _cancel = value;
                }
            }
        }

        Guid IQueueTask.ID
        {
            get { return ID; }
        }

        /// <summary>
        /// Builds the lock list once through the subclass's CreateResourceLocks and reuses it on
        /// later calls; a null result makes the next call build it again.
        /// </summary>
        public virtual List<ILockDescriptor> GetRequiredLocks()
        {
            return _requiredLocks ?? (_requiredLocks = CreateResourceLocks());
        }

        /// <summary>
        /// The base is always ready; subclasses override this to hold the task in the queue.
        /// </summary>
        public virtual bool IsReadyToRun()
        {
            return true;
        }

        /// <summary>
        /// Lets a subclass ask its listeners, such as the queue, for a lock it only discovers while
        /// running.
        /// </summary>
        protected void OnDynamicLockRequired(DynamicLockDescriptorArgs args)
        {
            if (DynamicLockRequired != null)
            {
                DynamicLockRequired(this, args);
            }
        }

        public bool IsLocalMachinePhysical
        {
            // Computed on every read; true when the local machine is not detected as a VMware
            // virtual machine.
            get { return !EnvironmentHelper.IsLocalMachineVmwareVirtualMachine(); }
        }

        /// <summary>
        /// UseSslLanConnection is evaluated before the host check, so it runs even for non-ESX
        /// hosts. Non-ESX hosts get COS, which also turns UseVddk off; ESX hosts get VmtarSsl when
        /// SSL LAN is on and Nbdssl otherwise.
        /// </summary>
        public virtual JobTaskTransportTypes GetNetworkTransportType(IVirtualMachineNodeBE virtualMachine)
        {
            JobTaskTransportTypes useTransport = UseSslLanConnection() ? JobTaskTransportTypes.VmtarSsl : JobTaskTransportTypes.Nbdssl;
            if (virtualMachine.ParentHostSystemNodeBE.GetHostType() != HostTypes.ESX)
            {
                return JobTaskTransportTypes.COS;
            }
            return useTransport;
        }

        /// <summary>
        /// Chooses the execution context and an ordered list of transports to try, and makes the
        /// first entry current. For example, with auto selection on, a physical local machine and
        /// no appliance IP, the result is Local with [Lan, Nbdssl] and Lan as current. Every branch
        /// adds at least one entry, so transportList[0] always exists. Call
        /// RetrieveVirtualApplianceInfo first, because SourceVirtualAppliance decides several
        /// branches.
        /// </summary>
        public virtual List<JobTaskTransportTypes> InitializeTransportList()
        {
            List<JobTaskTransportTypes> transportList = new List<JobTaskTransportTypes>();

            if (UseAutoTransportSelection())
            {
                // Local physical only can still use LAN
                if (IsLocalMachinePhysical && (SourceVirtualAppliance == null || string.IsNullOrEmpty(SourceVirtualAppliance.IPAddressOverride)))
                {
                    TaskContext = ExecutionContext.Local;
                    transportList.Add(JobTaskTransportTypes.Lan);
                    transportList.Add(JobTaskTransportTypes.Nbdssl);
                }
                else
                {
                    // A physical machine that does have an appliance IP, or any virtual machine,
                    // falls through to here; work runs on the appliance only when it has a usable
                    // IP.
                    if (SourceVirtualAppliance == null || string.IsNullOrEmpty(SourceVirtualAppliance.IPAddressOverride))
                    {
                        TaskContext = ExecutionContext.Local;
                    }
                    else
                    {
                        TaskContext = ExecutionContext.Remote;
                    }
                    transportList.Add(JobTaskTransportTypes.San);
                    transportList.Add(JobTaskTransportTypes.Nbdssl);
                }
            }
            else if (RunLocal() && IsLocalMachinePhysical)
            {
                TaskContext = ExecutionContext.Local;
                // In this branch UseLanTransport does not change the second choice: LAN alone when
                // it is false, LAN followed by the network fallback when it is true.
                if (UseAdvancedTransport())
                {
                    if (UseLanTransport())
                    {
                        transportList.Add(JobTaskTransportTypes.Lan);
                        transportList.Add(UseSslLanConnection() ? JobTaskTransportTypes.VmtarSsl : JobTaskTransportTypes.Nbdssl);
                    }
                    else
                    {
                        transportList.Add(JobTaskTransportTypes.Lan);
                    }
                }
                else
                {
                    // Both arms add the same single network transport, so without advanced
                    // transport the LAN setting has no effect here.
                    if (UseLanTransport())
                    {
                        transportList.Add(UseSslLanConnection() ? JobTaskTransportTypes.VmtarSsl : JobTaskTransportTypes.Nbdssl);
                    }
                    else
                    {
                        transportList.Add(UseSslLanConnection() ? JobTaskTransportTypes.VmtarSsl : JobTaskTransportTypes.Nbdssl);
                    }
                }
            }
            else
            {
                // Remote needs an appliance to run on; RunLocal or a missing appliance keeps the
                // work local.
                if (RunLocal() || SourceVirtualAppliance == null)
                {
                    TaskContext = ExecutionContext.Local;
                }
                else
                {
                    TaskContext = ExecutionContext.Remote;
                }
                if (UseAdvancedTransport())
                {
                    if (UseLanTransport())
                    {
                        // Only a physical local machine can use LAN; otherwise SAN is tried first,
                        // then the network fallback. For example, Remote with advanced and LAN on
                        // and SSL off gives [San, Nbdssl].
                        if (TaskContext == ExecutionContext.Local && IsLocalMachinePhysical)
                        {
                            transportList.Add(JobTaskTransportTypes.Lan);
                        }
                        else
                        {
                            transportList.Add(JobTaskTransportTypes.San);
                        }
                        transportList.Add(UseSslLanConnection() ? JobTaskTransportTypes.VmtarSsl : JobTaskTransportTypes.Nbdssl);
                    }
                    else
                    {
                        transportList.Add(JobTaskTransportTypes.San);
                    }
                }
                else
                {
                    transportList.Add(UseSslLanConnection() ? JobTaskTransportTypes.VmtarSsl : JobTaskTransportTypes.Nbdssl);
                }
            }
            TransportList = transportList;
            // The first entry is the preferred transport; TransportList keeps the rest for
            // fallback.
            CurrentTransportType = transportList[0];
            return transportList;
        }

        protected void RetrieveVirtualApplianceInfo(IVirtualMachineNodeBE virtualMachine)
        {
            RetrieveVirtualApplianceInfo(virtualMachine.ParentHostSystemNodeBE.Name, virtualMachine.ParentHostSystemNodeBE.ConnectionName, virtualMachine.UUID);
        }

        /// <summary>
        /// Finds the helper appliance for a host: first active appliances registered under
        /// hostName, then under connectionName, then the default appliance of the parent cluster.
        /// It then fills the host moref ID and the IP address, and under auto selection it clears
        /// the IP when validation fails, so InitializeTransportList and IsTaskRunLocal will treat
        /// the task as local.
        /// </summary>
        protected void RetrieveVirtualApplianceInfo(string hostName, string connectionName, string vmUuid)
        {
            if (_vaInfoLoaded)
            {
                return;
            }

            SourceVirtualAppliance = null;
            // This early return does not set _vaInfoLoaded, so a later call after a policy change
            // can still run the lookup.
            if (!UseAutoTransportSelection() && RunLocal())
            {
                return;
            }

            List<Guid> applianceIds = _virtualApplianceService.GetAllActiveVirtualAppliancesByHostName(hostName);
            if (applianceIds == null || applianceIds.Count == 0)
            {
                applianceIds = _virtualApplianceService.GetAllActiveVirtualAppliancesByHostName(connectionName);
            }
            if (applianceIds != null && applianceIds.Count > 0)
            {
                // When several active appliances match, the first ID in the returned list is used.
                SourceVirtualAppliance = _virtualApplianceService.GetVirtualApplianceById(applianceIds[0]);
            }

            if (SourceVirtualAppliance == null)
            {
                InventoryNodeDTO node;
                // A vmUuid equal to the empty Guid's string means there is no VM, so the host node
                // is used to find the cluster.
                if (vmUuid == Guid.Empty.ToString())
                {
                    node = _inventoryService.GetHostSytemNodeByHostName(hostName);
                }
                else
                {
                    node = _inventoryService.GetVirtualMachineByUuid(vmUuid, hostName);
                }
                ClusterComputeResourceNodeDTO cluster = _inventoryService.GetParentCluster(node);
                if (cluster != null)
                {
                    SourceVirtualAppliance = _virtualApplianceService.GetDefaultVirtualApplianceForCluster(cluster);
                }
            }

            if (SourceVirtualAppliance != null)
            {
                // Only the first VAConnection is used; its HostName resolves to the inventory host
                // whose VirtualizationObjectRefID is copied into HostMorefId.
                HostSystemNodeDTO host = _inventoryService.GetHostSytemNodeByHostName(SourceVirtualAppliance.VAConnections[0].HostName);
                SourceVirtualAppliance.VAConnections[0].HostMorefId = host.VirtualizationObjectRefID;
                if (string.IsNullOrEmpty(SourceVirtualAppliance.IPAddressOverride))
                {
                    SourceVirtualAppliance.IPAddressOverride = _virtualApplianceService.GetVAIPAddress(SourceVirtualAppliance.VirtualApplianceUUID, SourceVirtualAppliance.VAConnections[0].HostName);
                }
                if (UseAutoTransportSelection() && !string.IsNullOrEmpty(SourceVirtualAppliance.IPAddressOverride))
                {
                    // Validates with the appliance's root credentials and without a disk check;
                    // any status other than Success leaves IPAddressOverride empty.
                    VaValidationStatus validation = _virtualApplianceService.ValidateVirtualAppliance(SourceVirtualAppliance.IPAddressOverride, "root", SourceVirtualAppliance.RootPassword, false);
                    if (validation != VaValidationStatus.Success)
                    {
                        SourceVirtualAppliance.IPAddressOverride = string.Empty;
                    }
                }
            }

            _vaInfoLoaded = true;
        }

        /// <summary>
        /// Passes checkForDisk through to the appliance service; only VaValidationStatus.Success
        /// counts as valid.
        /// </summary>
        public bool ValidateVa(VirtualApplianceDTO vaDTO, bool checkForDisk)
        {
            VaValidationStatus validation = _virtualApplianceService.ValidateVirtualAppliance(vaDTO.IPAddressOverride, "root", vaDTO.RootPassword, checkForDisk);
            return validation == VaValidationStatus.Success;
        }

        /// <summary>
        /// Routes a task's five progress events into the status tree; UnHookTaskHandlers removes
        /// the same five, so keep the two lists matched.
        /// </summary>
        public void HookupTaskHandlers(IProgressable task)
        {
            task.TaskAborted += OnTaskAborted;
            task.TaskCompleted += OnTaskCompleted;
            task.TaskExecuting += OnTaskExecuting;
            task.TaskFailed += OnTaskFailed;
            task.TaskProgressChanged += OnTaskProgressChanged;
        }

        public void UnHookTaskHandlers(IProgressable task)
        {
            task.TaskAborted -= OnTaskAborted;
            task.TaskCompleted -= OnTaskCompleted;
            task.TaskExecuting -= OnTaskExecuting;
            task.TaskFailed -= OnTaskFailed;
            task.TaskProgressChanged -= OnTaskProgressChanged;
        }

        /// <summary>
        /// Publishes the result of GetDTOCopy through DomainEvents each time status or progress
        /// changes.
        /// </summary>
        public void FireStatusChangeEvent()
        {
            DomainEvents.OnJobTaskChanged(new JobTaskChangedEventArgs(GetDTOCopy()));
        }

        /// <summary>
        /// Publishes the same job-task change as FireStatusChangeEvent and is used when only the
        /// user-log text has moved.
        /// </summary>
        public void UserLogMessageChangeEvent()
        {
            DomainEvents.OnJobTaskChanged(new JobTaskChangedEventArgs(GetDTOCopy()));
        }

        /// <summary>
        /// OnTaskFinished is raised with null EventArgs, so handlers must not read the argument.
        /// </summary>
        public void FireTaskFinishedEvent()
        {
            if (OnTaskFinished != null)
            {
                OnTaskFinished(this, null);
            }
        }

        /// <summary>
        /// The getter returns a header only and does not read back what was logged; writes go
        /// straight to the debug log, so += logs the header and the new text.
        /// </summary>
        protected string Debug
        {
            get { return string.Format("### JobTaskBE[{0}] Debug Output ###\n", ID); }

            set { Log.WriteDebug(value); }
        }

        protected Logger Log
        {
            get { return Logger.Get(); }
        }

		/// <summary>
		/// Returns the status node for task, creating it in the Waiting state the first time that
		/// task is seen; a null task gives null. For example, a new child Task gets a Waiting node
		/// that OnTaskExecuting then fills in.
		/// </summary>
		private JobTaskStatusDTO GetTaskStatusObject(Task task)
		{
			JobTaskStatusDTO status;
			lock (_task2Status)
			{
				if (task != null)
				{
					if (!_task2Status.TryGetValue(task, out status))
					{
						_task2Status[task] = status = new JobTaskStatusDTO(TaskStateTypes.Waiting);
					}
					return status;
				}
			}
			return null;
		}

        /// <summary>
        /// The answer is worked out once and cached, so any later change to SourceVirtualAppliance
        /// or to the policy methods is ignored. It is local when the machine is physical and there
        /// is no appliance, or when auto selection is on and the appliance has no usable IP.
        /// </summary>
        public bool IsTaskRunLocal()
        {
            if (_isLocal != null)
            {
                return _isLocal.Value;
            }
            _isLocal = IsLocalMachinePhysical && (SourceVirtualAppliance == null || (UseAutoTransportSelection() && string.IsNullOrEmpty(SourceVirtualAppliance.IPAddressOverride)));
            return _isLocal.Value;
        }

        /// <summary>
        /// Transport and placement policy hooks: each throws unless a subclass overrides it, and
        /// InitializeTransportList, RetrieveVirtualApplianceInfo, GetNetworkTransportType and
        /// IsTaskRunLocal call several of them.
        /// </summary>
        public virtual bool GetUseCataloging()
        {
            throw new NotImplementedException("GetUseCataloging not implemented.");
        }

        public virtual bool UseLanTransport()
        {
            throw new NotImplementedException("UseLanTransport not implemented.");
        }

        public virtual int GetMinimumSpaceHost()
        {
            throw new NotImplementedException("GetMinimumSpaceHost not implemented.");
        }

        public virtual bool UseAutoTransportSelection()
        {
            throw new NotImplementedException("UseAutoTransportSelection not implemented.");
        }

        public virtual bool RunLocal()
        {
            throw new NotImplementedException("RunLocal not implemented.");
        }

        public virtual bool UseSslLanConnection()
        {
            throw new NotImplementedException(("UseSslLanConnection not implemented."));
        }

        public virtual bool UseAdvancedTransport()
        {
            throw new NotImplementedException(("UseAdvancedTransport not implemented."));
        }

        public virtual VirtualApplianceDTO SourceVirtualAppliance { get; set; }

        /// <summary>
        /// Opens a fresh user log and writes its header with the executing assembly's version; a
        /// log that is already open is replaced without being disposed.
        /// </summary>
        protected void OpenUserLogForTask()
        {
            _userLogger = CreateUserLogger();
            Version currentVersion = Assembly.GetExecutingAssembly().GetName().Version;
            WriteUserLogHeader(currentVersion);
        }

        /// <summary>
        /// Setting the field to null afterwards turns the later user-log writes in the event
        /// handlers into no-ops.
        /// </summary>
        protected void CloseUserLogForTask()
        {
            if (_userLogger != null)
            {
                _userLogger.Dispose();
                _userLogger = null;
            }
        }

        /// <summary>
        /// The log is filed under "Tasks" with the TaskType enum name, the sanitized machine name
        /// and the task ID.
        /// </summary>
        protected IUserLogger CreateUserLogger()
        {
	        string taskTypeString = Enum.GetName(typeof(TaskTypes), DTO.TaskType);
	        return new UserLogger("Tasks", taskTypeString, ValidatedName, ID);
        }

		/// <summary>
		/// Pairs each of this task's five progress events with target through the Progressable
		/// helpers; DetachHandlers undoes the same five.
		/// </summary>
		void IProgressable.AttachHandlers(IProgressable target)
		{
			Progressable.AttachTaskAborted(TaskAborted, target);
			Progressable.AttachTaskCompleted(TaskCompleted, target);
			Progressable.AttachTaskExecuting(TaskExecuting, target);
			Progressable.AttachTaskFailed(TaskFailed, target);
			Progressable.AttachTaskProgressChanged(TaskProgressChanged, target);
		}

		void IProgressable.DetachHandlers(IProgressable target)
		{
			Progressable.DetachTaskAborted(TaskAborted, target);
			Progressable.DetachTaskCompleted(TaskCompleted, target);
			Progressable.DetachTaskExecuting(TaskExecuting, target);
			Progressable.DetachTaskFailed(TaskFailed, target);
			Progressable.DetachTaskProgressChanged(TaskProgressChanged, target);
		}

		public void Relay(IProgressable target)
		{
			//Setup our handlers.
			(this as IProgressable).AttachHandlers(target);

			// Relay the TaskExecuting event so our users don't need to worry about this detail.
			target.TaskExecuting += (sender, args) =>
			{
				// Only re-raise if the target fired this event.  Otherwise we might get into
				// a recursive situation that will never end.
				if (object.ReferenceEquals(sender, target))
				{
					// Re-broadcasts the target's executing event as this task's own; the sender
					// check above stops events that this task re-raised from being relayed again
					// in a loop.
					Progressable.Broadcast(this, TaskExecuting, args, (this as IProgressable).Asynchronous);
				}
			};
		}

		bool IProgressable.Asynchronous { get; set; }

        Type IJobTaskBE<T>.DTOType
        {
            get { return base.DTOType; }
        }

        bool IJobTaskBE<T>.IsEmpty
        {
            get { return base.IsEmpty; }
        }

        object IJobTaskBE<T>.SyncRoot
        {
            get { return base.SyncRoot; }
        }

        public event EventHandler<TaskProgressChangedEventArgs> TaskProgressChanged;
        public event EventHandler<TaskEventArgs> TaskCompleted;
        public event EventHandler<TaskEventArgs> TaskAborted;
        public event EventHandler<TaskFailedEventArgs> TaskFailed;
        public event EventHandler<TaskExecutingEventArgs> TaskExecuting;

        /// <summary>
        /// Starts tracking a child task: its node is appended under the sender's node and set
        /// InProcess from 0%. For a backup or restore runner, while this task is still Queued, the
        /// runner's node becomes this task's Status, so the top-level status and the tree share one
        /// object.
        /// </summary>
        private void OnTaskExecuting(object sender, TaskExecutingEventArgs args)
        {
            JobTaskStatusDTO jobStatus = GetTaskStatusObject(args.Task);
            // The sender's node is looked up as a Task; a sender that is not a Task gives null
            // here.
            JobTaskStatusDTO parentStatus = GetTaskStatusObject(sender as Task);

            lock (SyncRoot)
            {
                if (sender is RunBackupTask || sender is RunRestoreTask)
                {
                    if (Status.State == TaskStateTypes.Queued)
                    {
                        Status = parentStatus;

                        Status.PercentCompleted = 0;
                        Status.Started = DateTime.Now;
                        Status.Completed = DateTime.MinValue;
                        Status.Error = String.Empty;
                        Status.Name = ((Task)sender).TaskName;
                        Status.State = TaskStateTypes.InProcess;
                    }
                }

                // Done under SyncRoot together with the field resets, so a concurrent status copy
                // never sees a child that is half set up.
                parentStatus.AppendChild(jobStatus);
                jobStatus.Name = args.TaskName;
                jobStatus.PercentCompleted = 0;
                jobStatus.Started = DateTime.Now;
                jobStatus.Completed = DateTime.MinValue;
                jobStatus.Error = string.Empty;
                jobStatus.State = TaskStateTypes.InProcess;
            }

            Logger.Get().WriteDebug(string.Format("Task [{0}] executing.", args.Task.TaskName));
            FireStatusChangeEvent();
        }

        /// <summary>
        /// Copies the progress sample into the child's node under SyncRoot and publishes the whole
        /// task status each time, so the publishing rate follows the rate at which progress events
        /// arrive.
        /// </summary>
        private void OnTaskProgressChanged(object sender, TaskProgressChangedEventArgs args)
        {
            JobTaskStatusDTO status = GetTaskStatusObject(args.Task);

            lock (SyncRoot)
            {
                status.PercentCompleted = args.PercentCompleted;
                status.BytesRead = args.BytesRead;
                status.BytesWritten = args.BytesWritten;
                status.BytesReadPerSecond = args.BytesReadPerSecond;
                status.BytesWrittenPerSecond = args.BytesWrittenPerSecond;
                status.Duration = args.Duration;
                status.SampleRate = args.SampleRate;
            }
            
            FireStatusChangeEvent();
        }

        /// <summary>
        /// Marks only the child node Finished; the task's own Status is finished by its subclass or
        /// by Cancel/FailTask.
        /// </summary>
        private void OnTaskCompleted(object sender, TaskEventArgs args)
        {
            JobTaskStatusDTO status = GetTaskStatusObject(args.Task);

            lock (SyncRoot)
            {
                status.State = TaskStateTypes.Finished;
                status.Completed = DateTime.Now;
            }

            if (_userLogger != null)
            {
                _userLogger.WriteMessage(string.Format(ixleVanCommonStrings.Jobcompleted, args.Task.TaskName));
            }

            Logger.Get().WriteDebug("[TaskLog] - JobTaskBE.OnTaskCompleted: " + args.Task.TaskName);
            FireStatusChangeEvent();
        }

        /// <summary>
        /// Records the failure on the child node only; that node's State is left unchanged, and the
        /// task's overall status is decided elsewhere.
        /// </summary>
        private void OnTaskFailed(object sender, TaskFailedEventArgs args)
        {
            Logger.Get().WriteError("[TaskLog] - JobTaskBE.OnTaskFailed: " + args.Exception.Message);
            JobTaskStatusDTO status = GetTaskStatusObject(args.Task);

            lock (SyncRoot)
            {
                status.Error = args.Exception.Message;
                status.Status = TaskStatusTypes.Failed;
                status.Completed = DateTime.Now;
            }

            if (_userLogger != null)
            {
                _userLogger.WriteMessage(string.Format(ixleVanCommonStrings.Jobfailed, args.Task.TaskName));
            }

            FireStatusChangeEvent();
        }

        /// <summary>
        /// Sets the child node's status to Canceled and stamps its completion time without changing
        /// its State.
        /// </summary>
        private void OnTaskAborted(object sender, TaskEventArgs args)
        {
            JobTaskStatusDTO status = GetTaskStatusObject(args.Task);

            lock (SyncRoot)
            {
                status.Status = TaskStatusTypes.Canceled;
                status.Completed = DateTime.Now;
            }

            if (_userLogger != null)
            {
                _userLogger.WriteMessage(string.Format(ixleVanCommonStrings.Jobaborted, args.Task.TaskName));
            }

            FireStatusChangeEvent();
        }

        /// <summary>
        /// Registers a mounted disk: the watcher supplies the DTO, which is marked changed, saved,
        /// and kept so KeepAlive can report it. Any failure is logged and swallowed, so the disk
        /// then goes untracked and the caller is not told.
        /// </summary>
        public void StartWatchingMountedDisk(IVddkTargetDevice targetDevice)
        {
            try
            {
                Logger.Get().WriteDebug(DiskMountWatcher.LogPrefix + "Start watching {0}", targetDevice.BuildCommandParameter());
                DiskMountDTO diskMount = _diskMountWatcher.GetDiskMount(targetDevice);
                _diskMountWatcher.KeepAlive += DiskMountWatcherKeepAlive;
                diskMount.MarkChanged();
                _diskMountDataManager.Save(diskMount);
	            _diskMounts.Add(diskMount);
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError(ex);
            }
        }

        /// <summary>
        /// Answers the watcher's KeepAlive with fresh DTOs that carry only the device parameter and
        /// the current time, one for each disk this task mounted, replacing e.Mounts.
        /// </summary>
        private void DiskMountWatcherKeepAlive(object sender, DiskMountEventArgs e)
        {
            var diskMounts = new List<DiskMountDTO>();
	        foreach (DiskMountDTO dto in _diskMounts)
	        {
				Logger.Get().WriteDebug(DiskMountWatcher.LogPrefix + "Still watching {0}; KeepAlive fired.", dto.DeviceCommandParameter);
				var diskMount = new DiskMountDTO();
				diskMount.AliveTime = DateTime.Now;
				diskMount.DeviceCommandParameter = dto.DeviceCommandParameter;
		        diskMounts.Add(diskMount);
	        }
            e.Mounts = diskMounts;
        }

        /// <summary>
        /// Stops KeepAlive for every disk of this task, because one handler serves them all. The
        /// database record is deleted only when the caller says the disk was really unmounted and
        /// the record is not already marked Deleted.
        /// </summary>
        public void StopWatchingMountedDisk(IVddkTargetDevice targetDevice, bool diskWasUnmounted)
        {
            _diskMountWatcher.KeepAlive -= DiskMountWatcherKeepAlive;
            string deviceCommandParameter = targetDevice.BuildCommandParameter();
            Logger.Get().WriteDebug(DiskMountWatcher.LogPrefix + "Stop watching {0}; KeepAlive stopped.", deviceCommandParameter);

            if (diskWasUnmounted)
            {
                Logger.Get().WriteDebug(DiskMountWatcher.LogPrefix + "Stop watching {0}; Remove record from DB.", deviceCommandParameter);
                DiskMountDTO diskMount = _diskMountDataManager.Get(deviceCommandParameter);
                if (diskMount != null && diskMount.ChangeState != DTOState.Deleted)
                {
                    _diskMountWatcher.RemoveDiskMountDTO(deviceCommandParameter);
                    diskMount.MarkToBeDeleted();
                    _diskMountDataManager.Save(diskMount);
                }
            }
        }

        public bool IsWatchingDisk(string targetDisk)
        {
            return _diskMountWatcher.IsWatchingDiskMount(targetDisk, false);
        }

        /// <summary>
        /// Explicit interface form that wraps the static cleanup with before-and-after debug
        /// logging.
        /// </summary>
        bool IJobTaskBE<T>.DiskMountCleanup(ICommandAdapter adapterFactory, IVddkTargetDevice targetDevice)
        {
            Logger.Get().WriteDebug(DiskMountWatcher.LogPrefix + "Un-mount disk {0}", targetDevice.BuildCommandParameter());
            bool success = DiskMountCleanup(adapterFactory, targetDevice);
            Logger.Get().WriteDebug(DiskMountWatcher.LogPrefix + "Un-mount disk {0} {1}", targetDevice.BuildCommandParameter(), success ? "was sucessful." : "failed.");
            return success;
        }

        /// <summary>
        /// Cleans up a VDDK mount with vixclean. It returns false without network or when the
        /// appliance cannot be reached, true when the mount's temp directory is missing or empty
        /// because there is nothing left to clean, and otherwise true only when vixclean's trimmed
        /// output ends in '0'. For example, output "done 0\n" trims to "done 0" and counts as
        /// success.
        /// </summary>
        public static bool DiskMountCleanup(ICommandAdapter commandAdapter, IVddkTargetDevice targetDevice)
        {
            Logger.Get().WriteDebug("{0} attempting to verify a local network connection.", DiskMountWatcher.LogPrefix);
            bool hasNetworkAccess = false;
            try
            {
                hasNetworkAccess = NetworkInterface.GetIsNetworkAvailable();
            }
            catch (Exception networkDetailsEx)
            {
                Logger.Get().WriteError("{0} An exception occurred attempting to verify a valid network connection; we will assume there isn't one.", DiskMountWatcher.LogPrefix);
                Logger.Get().WriteError(networkDetailsEx);
            }
            if (hasNetworkAccess)
            {
                Logger.Get().WriteDebug("{0} DiskMountcleanup network connection verification successful.", DiskMountWatcher.LogPrefix);
            }
            else
            {
                Logger.Get().WriteDebug("{0} DiskMountcleanup network connection verification failed.", DiskMountWatcher.LogPrefix);
                return false;
            }
            Logger.Get().WriteDebug("{0} attempting to verify the mount temporary file location ({1}).", DiskMountWatcher.LogPrefix, targetDevice.VixTmpDir);
            bool mountErrorFound = false;
            // Locally, a missing temp directory or one with no subdirectories means the mount
            // information is gone.
            if (targetDevice.Context == ExecutionContext.Local)
            {
                if (!Directory.Exists(targetDevice.VixTmpDir) || Directory.GetDirectories(targetDevice.VixTmpDir).Length == 0)
                {
                    mountErrorFound = true;
                }
            }
            else if (targetDevice.Context == ExecutionContext.Remote)
            {
                try
                {
                    // Remotely, the first line of a listing piped through head shows whether the
                    // temp directory has any entry; empty output is treated as lost mount
                    // information.
                    object o = commandAdapter.Execute(new ShellCommandLs(targetDevice.VixTmpDir) {DoNotUse_li1Q = true} | new ShellCommandHead(1));
                    UnixDirectoryEntry dirEntry = new UnixDirectoryEntry {FileName = o.ToString()};
                    if (string.IsNullOrEmpty(dirEntry.FileName))
                    {
                        mountErrorFound = true;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Get().WriteError("{0} An exception occurred attempting to verify the temporary file location for a VA; we will assume there isn't a working network connection.",
                        DiskMountWatcher.LogPrefix);
                    Logger.Get().WriteError(ex);
                    Logger.Get().WriteDebug("{0} Vixclean on device {1} aborted; could not connect to the VA while checking for mount information.", DiskMountWatcher.LogPrefix,
                        targetDevice.BuildCommandParameter(), targetDevice.VixTmpDir);
                    return false;
                }
            }
            if (mountErrorFound)
            {
                Logger.Get().WriteDebug("{0} Vixclean on device {1} aborted; the mount information (at {2}) is no longer available.", DiskMountWatcher.LogPrefix,
                    targetDevice.BuildCommandParameter(), targetDevice.VixTmpDir);
                return true;
            }
            ShellCommandVixclean vixclean = new ShellCommandVixclean(targetDevice);
            vixclean.EnvironmentVariables.AddRange(targetDevice.GetEnvironmentVariables());
            bool success = false;
            try
            {
                Logger.Get().WriteDebug(string.Format(DiskMountWatcher.LogPrefix + "Vixclean on device {0} starting.", targetDevice.BuildCommandParameter()));
                string o = commandAdapter.Execute(vixclean) as string;
                string result = o == null ? string.Empty : o.Trim();
                // The result counts as success only when the output's last character is '0'.
                if (o != null && result[result.Length - 1] == '0')
                {
                    success = true;
                    Logger.Get()
                        .WriteDebug(string.Format(DiskMountWatcher.LogPrefix + "Vixclean on device {0} successful.", targetDevice.BuildCommandParameter()));
                }
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError(string.Format(DiskMountWatcher.LogPrefix + "Vixclean on device {0} failed: {1}", targetDevice.BuildCommandParameter(), ex.Message));
                Logger.Get().WriteError(ex);
            }
            if (!success)
            {
                Logger.Get().WriteDebug(string.Format(DiskMountWatcher.LogPrefix + "Vixclean on device {0} was unsuccessful.", targetDevice.BuildCommandParameter()));
            }
            return success;
        }

        /// <summary>
        /// Starts the watchdog on a background thread, so it does not keep the process alive at
        /// exit. Nothing starts if the task is already canceled, and each call replaces the stored
        /// thread reference.
        /// </summary>
        protected void SanityMonitor(TimeSpan sanityTimeout, Thread threadToMonitor)
        {
            if (IsCanceled)
            {
                return;
            }

            _taskTimeToLiveThread = new Thread(() => SanityMonitor(sanityTimeout, Name, threadToMonitor))
            {
                Name = String.Format("Sanity Timer Task {0}::{1}", Name, ID),
                IsBackground = true
            };
            _taskTimeToLiveThread.Start();
        }

        /// <summary>
        /// Finishes the task as Canceled when the watchdog finds its worker thread dead. Unlike
        /// Cancel, it does not take _cancelLock or stop the engine, and it raises OnTaskFinished;
        /// each notification step is wrapped in its own try, so a failing listener does not stop
        /// the later ones.
        /// </summary>
        private void SanityAbortTask(string message)
        {
            Log.EnterMethod("JobTaskBE::SanityAbortTask");
            try
            {
                DateTime completed = DateTime.Now;

                Status.Error = message;
                Status.Completed = completed;
                Status.Status = TaskStatusTypes.Canceled;
                Status.State = TaskStateTypes.Finished;

                DateTime minimum = DateTime.MinValue;
                if (StartedOn.Equals(minimum))
                {
                    StartedOn = completed;
                }

                FinishedOn = completed;

                try
                {
                    FireStatusChangeEvent();
                    UnHookTaskHandlers(this);
                    Save();
                }
                catch (Exception ex)
                {
                    Log.WriteWarning(ex);
                }

                try
                {
                    FireTaskFinishedEvent();
                }
                catch (Exception ex)
                {
                    Log.WriteWarning(ex);
                }

                if (_userLogger != null)
                {
                    _userLogger.WriteError(new Exception(String.Format(Localization.Properties.ixleVanCommonStrings.Thetaskwasabortedfor, message)));
                }
            }
            finally
            {
                Log.LeaveMethod("JobTaskBE::SanityAbortTask");
            }

        }

        /// <summary>
        /// Watchdog loop: while holding _timeoutLock it waits up to five minutes at a time. A pulse
        /// ends the watch and cancels an unfinished task. A timed-out wait checks the elapsed time
        /// against sanityTimeout and then whether the monitored thread is still alive. For example,
        /// with a two-hour limit the wake-up near 120 or 125 minutes is the first to see Elapsed
        /// above two hours, and it cancels the task.
        /// </summary>
        private void SanityMonitor(TimeSpan sanityTimeout, string taskName, Thread threadToMonitor)
        {
            Log.EnterThread(Thread.CurrentThread.Name);
            Log.EnterMethod("JobTaskBE::SanityMonitor->" + taskName);
            try
            {
                TimeSpan waitTime = new TimeSpan(0, 5, 0);
                Stopwatch sw;
                bool threadInterval = true;
                TimeSpan spanTime;

                string strTarThreadName = (String.IsNullOrEmpty(threadToMonitor.Name)) ? "Unknown" : threadToMonitor.Name;
                // Monitor.Wait below needs this lock held, and it releases the lock while waiting,
                // so other threads can take it and pulse.
                using (TimedLock timedLock = RetryingTimedLock.Lock(_timeoutLock, "JobTaskBE.SanityMonitor", "_timeoutLock"))
                {
                    sw = Stopwatch.StartNew();

                    Log.WriteDebug("Notifying anyone interested that sanity checker is ready to go!");
                    // Signalled only after the lock is held, so a pulse sent after this point
                    // cannot be missed.
                    _sanityReady.Set();

                    while (threadInterval)
                    {
                        Log.WriteDebug("JobTaskBE::SanityMonitor({0}) - Entering Wait State.", taskName);
                        // Monitor.Wait returns true when another thread pulsed _timeoutLock before
                        // waitTime ran out, and false when the five minutes elapsed.
                        bool timeoutReached = Monitor.Wait(_timeoutLock, waitTime);
                        spanTime = sw.Elapsed;
                        if (timeoutReached)
                        {
                            Log.WriteDebug("JobTaskBE::SanityMonitor({0}) - Wait has been released via a pulse.", taskName);
                            threadInterval = false;
                            if (Status.State != TaskStateTypes.Finished)
                            {
                                Cancel(true, "Task timeout.");
                            }
                        }
                        else
                        {
                            Log.WriteDebug("JobTaskBE::SanityMonitor({0}) - Wait has been released via the thread timeout check.", taskName);
                            // A zero limit would end the watch on the first wake-up; it is reset
                            // to 24 hours for this run only.
                            if (sanityTimeout.TotalSeconds == 0)
                            {
                                Log.WriteError("The sanity timeout value has been reset to 0 somehow - defaulting it back to 24 for this instance");
                                sanityTimeout = new TimeSpan(0, 24, 0, 0);
                            }
                            if (spanTime > sanityTimeout)
                            {
                                Log.WriteWarning("JobTaskBE::SanityMonitor({0}) - Sanity timeout has been reached! Sanity Timeout:{1}sec, Elapsed:{2}sec", taskName, sanityTimeout.TotalSeconds, spanTime.TotalSeconds);
                                threadInterval = false;
                                if (Status.State != TaskStateTypes.Finished)
                                {
                                    Cancel(true, "Task timeout.");
                                }
                            }
                            else
                            {
                                // A dead thread whose state is Finished or Paused is accepted: the
                                // loop keeps running and waking every five minutes until a pulse
                                // or the timeout ends it.
                                if (!threadToMonitor.IsAlive)
                                {
                                    // job thread has died!
                                    if (Status.State != TaskStateTypes.Finished && Status.State != TaskStateTypes.Paused)
                                    {
                                        Log.WriteWarning("JobTaskBE::SanityMonitor({0}) - The thread being monitored [{1}] is no longer alive and never notified(pulsed) us letting us know it was exiting, this is bad and should be looked into!!!", taskName, strTarThreadName);
                                        threadInterval = false;
                                        SanityAbortTask("Thread monitor has detected that the running thread is no longer active.");
                                    }
                                    else
                                    {
                                        Log.WriteMessage("JobTaskBE::SanityMonitor({0}) - The thread being monitored [{1}] is no longer alive and never notified(pulsed) us. But, its state is: {2}, and status is: {3}, so it's all right", taskName, strTarThreadName, Status.State, Status.Status);
                                    }
                                }
                                else
                                {
                                    Log.WriteDebug("JobTaskBE::SanityMonitor({0}) - Thread {1} monitor check successful, thread still alive. Sanity timeout not reached, only at {2} out of {3} seconds.", taskName, strTarThreadName, spanTime.TotalSeconds, sanityTimeout.TotalSeconds);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteDebug("JobTaskBE::SanityMonitor({0}) - exception", taskName);
                Log.WriteError(ex);
            }
            finally
            {
                Log.LeaveMethod("JobTaskBE::SanityMonitor->" + taskName);
                Log.LeaveThread(Thread.CurrentThread.Name);
            }
        }

    }
}
