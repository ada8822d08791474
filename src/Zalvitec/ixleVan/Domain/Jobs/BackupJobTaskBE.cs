/*
 * Backs up one virtual machine on a background thread. Run starts Backup and hands the thread to
 * the sanity monitor. Backup validates the host, license and target repository, chooses a full or
 * space-saving backup from earlier save points, then builds and starts a backup engine. Engine
 * events start and cancel a cataloging thread, and after a successful run the catalog is activated
 * against the new save point. CreateResourceLocks collects host, datastore, repository, task,
 * transport and VM locks keyed by GUID, while Save writes the task DTO under SyncRoot.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text;
using System.Threading;
using Autofac;
using Microsoft.Practices.EnterpriseLibrary.Caching;
using Zalvitec.BET;
using Zalvitec.BET.ESXHost.Commands;
using Zalvitec.BET.Interfaces;
using Zalvitec.BET.TargetDevice;
using Zalvitec.Common;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.Common.Domain;
using Zalvitec.Common.ErrorHandler;
using Zalvitec.Common.Exceptions.Shell;
using Zalvitec.Common.Types;
using Zalvitec.Common.Utilities;
using Zalvitec.Licensing.CoreLibrary.WCF;
using Zalvitec.Logging;
using Zalvitec.Shell.DependencyManagement;
using Zalvitec.Shell.Interfaces;
using Zalvitec.TaskFramework;
using Zalvitec.Threading;
using Zalvitec.ixleVan.Domain.Connection;
using Zalvitec.ixleVan.Domain.Engine;
using Zalvitec.ixleVan.Domain.Inventory;
using static Zalvitec.ixleVan.Domain.VirtualMachines.ParavirtualizationSupport;
using Zalvitec.ixleVan.Facade;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Facade.VirtualMachine;
using Zalvitec.ixleVan.Localization;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Domain.Repositories;
using Zalvitec.ixleVan.Domain.Repositories.Verification;
using RepositoryDTO = Zalvitec.ixleVan.Facade.DTO.RepositoryDTO;
using FileMapEntry = Zalvitec.ixleVan.Facade.Repositories.FileMapEntry;
using ExecutionContext = Zalvitec.Shell.DependencyManagement.ExecutionContext;
using Zalvitec.ixleVan.Domain.Repositories.Encryption;
using Zalvitec.ixleVan.Exceptions.Domain;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Cataloging;
using Zalvitec.ixleVan.Facade.Interfaces.Engine;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.Facade.Interfaces.Jobs;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Interfaces.Queues;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Locks;
using Zalvitec.ixleVan.Locks.Interfaces;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Domain.Jobs
{
    /// <summary>
    /// Handles the backup of a single virtual machine.
    /// 
    /// Although this just backs up a single VM, it can create differental or full backups.
    /// </summary>
    public class BackupJobTaskBE : JobTaskBE<BackupJobTaskDTO>, IBackupJobTaskBE
    {
        #region members

        /// <summary>
        /// Inventory DTO of the VM being backed up. It is the input for CreateVirtualMachineNodeBE,
        /// which rebuilds a live node from it on each call, and Dispose clears it.
        /// </summary>
        private VirtualMachineNodeDTO _sourceVirtualMachine;
        /// <summary>
        /// Set only when the constructor receives an InventoryNodeDTO. CreateVirtualMachineNodeBE
        /// uses it to attach a cached host connection when the node is a HostSystemNodeDTO.
        /// </summary>
        private InventoryNodeDTO _inventoryNodeDTO;
        /// <summary>
        /// Target repository of this task. Validation, the repository lock and the backup engine
        /// all read it, and Save copies it into DTO.RepositoryId.
        /// </summary>
        protected readonly Guid _targetRepositoryID;

        /// <summary>
        /// Backup thread for this job
        /// </summary>
        private Thread _backupThread;

        /// <summary>
        /// Catalog thread for this job
        /// </summary>
        private Thread _catalogThread;

        /// <summary>
        /// Type of license validation
        /// </summary>
        protected LicenseValidationType _licenseValidationType;

        /// <summary>
        /// License service object.
        /// </summary>
        protected readonly ILicensingService _licensingService;

        /// <summary>
        /// Source of ForceFullBackupCases. The policy is evaluated again on every read of that
        /// property.
        /// </summary>
        readonly IBackupPolicy _backupPolicyBE;

        protected readonly IJobFactory _jobFactory;

        protected readonly ISavePointFactory _savepointFactory;

        protected readonly IRepositoryFactory _repositoryFactory;

        /// <summary>
        /// Persists the task DTO in Save and looks up sibling tasks in GetTasksByJobId.
        /// </summary>
        private readonly ITaskDataManager _taskData;

        protected readonly ILockDescriptorFactory _lockDescriptorFactory;

        protected readonly IEngineFactory _engineFactory;

        protected readonly IRepositoryDataManager _repositoryData;

        private readonly IConfigurationOptionsService _configurationOptionsService;

        private readonly IRepositoryService _repositoryService;

        private readonly ICatalogDataManager _catalogDataManager;

        /// <summary>
        /// Computed in InitializeBackupInformation from the VM's root snapshot. It stays false for
        /// templates and until that method runs.
        /// </summary>
        private bool _hasOpenSnapShots;

        /// <summary>
        /// Loaded during ValidateTask and exposed through the RepositoryDTO property, which returns
        /// null until validation reaches the repository step.
        /// </summary>
        protected RepositoryDTO _targetRepoDTO;

        /// <summary>
        /// Guards StatusReady so that the engine's status event starts cataloging at most once per
        /// task.
        /// </summary>
        private bool _hasBeenCataloged;

        protected readonly Logger _logger;

        private readonly IDatabaseTransactionManager _transactionManager;

        private readonly ITargetDeviceFactory _targetDeviceFactory;

        /// <summary>
        /// Created by DoCataloging on the catalog thread and then kept. Cancel, BeforeFailOver,
        /// BeforeSnapshotDestroyed, ActivateCatalog and Dispose all reach it through this field.
        /// </summary>
        private ICatalogEngine _catalogEngine;

        /// <summary>
        /// Called in ValidateTask with the source VM. A VM without paravirtualization support only
        /// produces a warning.
        /// </summary>
        readonly PvSupportFactoryMethod _pvSupportFactory;

        /// <summary>
        /// Fixed at construction from EngineFactory. It decides which engine event leads to
        /// cataloging: SnapshotCreated when true, StatusReady when false.
        /// </summary>
        private readonly bool _isNonBatchMode;

        /// <summary>
        /// True only while DoCataloging is building and starting the catalog engine. The snapshot
        /// and fail-over handlers use it to cancel a run that has no thread reference.
        /// </summary>
        private bool _isCataloging;

        private readonly IDependencyManagers _dependencyManagers;
        /// <summary>
        /// Static and generated once per process, so every local-context task in this process uses
        /// the same LOCALTASK lock key.
        /// </summary>
        private static readonly Guid _localTasksGuid = Guid.NewGuid();
        
        #endregion

        #region constructors

        /// <summary>
        /// Stores collaborators and options, copies the VM identity into the DTO and opens the
        /// task's user log. No work runs here; Run starts the backup.
        /// </summary>
        protected internal BackupJobTaskBE(
            Logger logger, 
            BackupJobTaskDTO dto,
            VirtualMachineNodeDTO sourceVmEntity, 
            IInventoryNode inventoryNodeDTO, 
            SpaceSavingTechnologyTypes backupType, 
            BackupFlagTypes backupFlagType,
            TransportConfigurationDTO transportConfiguration, 
            List<int> includedDisks, 
            LicenseValidationType licenseValidationType,
            Guid targetRepositoryID,
            IBackupPolicy backupPolicyBE, 
            IJobFactory jobFactory, 
            ISavePointFactory savepointFactory,
            IRepositoryFactory repositoryFactory, 
            ILicensingService licensingService, 
            ITaskDataManager taskData, 
            ILockDescriptorFactory lockDescriptorFactory,
            IEngineFactory engineFactory, 
            IRepositoryDataManager repositoryData, 
            IAdapterFactory adapterFactory, 
            IConfigurationOptionsService configurationOptionsService, 
            IRepositoryService repositoryService, 
            ICatalogDataManager catalogDataManager,
            IDatabaseTransactionManager transactionManager, 
            List<VirtualMachineNodeDTO> vms, 
            IDiskMountDataManager diskMountDataManager,
            IDiskMountWatcher diskMountWatcher, 
            CacheManager jobCacheManager, 
            ITargetDeviceFactory targetDeviceFactory, 
            PvSupportFactoryMethod pvSupportFactory,
            IVirtualApplianceService virtualApplianceService, 
            IInventoryService inventoryService,
            IDependencyManagers dependencyManagers)
            : base(dto, jobCacheManager)
        {
            _logger = logger;

            BackupType = backupType;
            BackupFlagType = backupFlagType;            
            TransportConfiguration = transportConfiguration;
            IncludedDisks = includedDisks;

            

            _backupPolicyBE = backupPolicyBE;
            _jobFactory = jobFactory;
            _savepointFactory = savepointFactory;
            _repositoryFactory = repositoryFactory;
            _taskData = taskData;
            _licensingService = licensingService;
            _lockDescriptorFactory = lockDescriptorFactory;
            _engineFactory = engineFactory;
            _repositoryData = repositoryData;
            AdapterFactory = adapterFactory;
            _configurationOptionsService = configurationOptionsService;
            _repositoryService = repositoryService;
            _catalogDataManager = catalogDataManager;
            _transactionManager = transactionManager;
            _diskMountDataManager = diskMountDataManager;
            _diskMountWatcher = diskMountWatcher;
            _targetDeviceFactory = targetDeviceFactory;
            _pvSupportFactory = pvSupportFactory;
            _sourceVirtualMachine = sourceVmEntity;
            // ValidatedName comes from the VM name here, but a non-null inventory node that is not
            // an InventoryNodeDTO overwrites it with that node's name.
            if(_sourceVirtualMachine != null)
                this.ValidatedName = Logger.RemoveInvalidChars(this._sourceVirtualMachine.Name);
            if (inventoryNodeDTO != null)
            {
                if(inventoryNodeDTO is InventoryNodeDTO)
                    this._inventoryNodeDTO = inventoryNodeDTO as InventoryNodeDTO;
                else ValidatedName = Logger.RemoveInvalidChars(inventoryNodeDTO.Name);
            }

            _virtualApplianceService = virtualApplianceService;
            _inventoryService = inventoryService;
            this._dependencyManagers = dependencyManagers;

            // Gives the DTO the VM identity before any Save. Save fills these fields from a live
            // node only when the connection id is still missing.
            if (sourceVmEntity != null)
            {
                DTO.MachineUUID = sourceVmEntity.UUID;
                DTO.MachineName = sourceVmEntity.Name;
            }

            _licenseValidationType = licenseValidationType;
            _targetRepositoryID = targetRepositoryID;
		    // Opened after every field is assigned because the user log header reads
		    // IncludedDisks, BackupType and BackupFlagType.
		    OpenUserLogForTask();
            _hasBeenCataloged = false;

            _isNonBatchMode = EngineFactory.IsNonBatchBackup();
        }

        #region destructor

        /// <summary>
        /// Managed cleanup, which closes the user log and disposes the catalog engine, runs only
        /// when disposing is true. The references below are cleared on both paths.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                CloseUserLogForTask();

                #region cataloging
                if (_catalogEngine != null)
                {
                    
                    _catalogEngine.Dispose();                    
                    
                }            
                #endregion
                
            }

            _catalogEngine = null;
            _catalogThread = null;
            _sourceVirtualMachine = null;
        }

        /// <summary>
        /// The finalizer passes false, so only the references are dropped and the log and catalog
        /// engine are left alone.
        /// </summary>
        ~BackupJobTaskBE()
        {
            Dispose(false);
        }

        #endregion

        #endregion

        #region IBackupJobTaskBE Members

        /// <summary>
        /// Determines if the backup thread is running.
        /// </summary>
        public override void Run(TimeSpan sanityTimeout)
        {
            // Background thread, so it does not keep the process alive. The name carries the task
            // name and ID for diagnostics.
            _backupThread = new Thread(Backup)
            {
                Name = String.Format("BackupTask {0}::{1}", Name, ID),
                IsBackground = true
            };
            _backupThread.Start();
            // Called on the caller's thread after Start. Backup itself waits up to 20 seconds for
            // _sanityReady before doing real work.
            SanityMonitor(sanityTimeout, _backupThread);
        }

        public override bool IsTaskThreadAlive
        {
            get
            {
                // False before Run has created the thread as well as after it ends.
                return _backupThread != null && _backupThread.IsAlive;
            }
        }

        #region methods

        /// <summary>
        /// Called when the queued task is added to the queu
        /// </summary>
        public override void OnTaskQueued()
        {
            // Dereferences _sourceVirtualMachine, so it expects a task built with a source VM.
            _userLogger.WriteMessage(ixleVanCommonStrings.TaskQueuedForVM, _sourceVirtualMachine.Name);
        }

        /// <summary>
        /// Called when trying to create the queued task (inside the queue)
        /// </summary>
        /// <param name="ex">the exception that was thrown (.Message has why it failed)</param>
        public override void OnTaskCreationError(Exception ex)
        {
            _userLogger.WriteError(ex);
        }

        #region Cancel
        /// <summary>
        /// Attempts to cancel the current task.  It will fail if the task is already done, or task finished very quickly (making it done
        /// before we can cancel).
        /// </summary>
        /// <param name="systemInitiated">If cancel is called by the system, the task logs won't be flushed</param>
        public override void Cancel(bool systemInitiated, string message)
        {
            // The flag and the catalog-engine cancel share _cancelLock. base.Cancel runs after the
            // lock is released.
            lock (_cancelLock)
            {
                _cancel = true;
                if (_catalogEngine != null)
                {
                    Debug += "Calling Catalog Engine Cancel()";
                    _catalogEngine.Cancel();
                }
                else
                {
                    Debug += "Catalog Engine was null.  Could not cancel a Cataloging task.";
                }
            }
            base.Cancel(systemInitiated, message);
        }
        #endregion

        #region Task Discarded
        /// <summary>
        /// Called when the component is going to stop executing the queued task.
        /// This method is only relevant when the task is not even attempted to
        /// be executed.  Use is for doing something else with the task so it 
        /// doesn't stay in the queue as started.
        /// Typically this message is seen during an enterprise backup when one of
        /// the hosts becomes unavailable or due to (ansynch) license revocation
        /// when starting one of the subtasks.
        /// </summary> 
        public override void DiscardTask()
        {
            // Marks the task finished without Backup ever running, so CompletedRunning is true for
            // discarded tasks too.
            CompletedRunning = true;
            base.DiscardTask();
        }
        #endregion

        /// <summary>
        /// Backup the source virtual machine.
        /// </summary>
        protected virtual void Backup()
        {
            Boolean successfulRun = true;

            try
            {
                // Paired with the decrement in finally; when the last running task on the job
                // decrements to zero, the job's DoneEvent is set.
                Interlocked.Increment(ref _job.NonDisposableTasks);

                    // Builds a live VM node with connection and resource info. A failure here
                    // jumps to the outer catch and marks the task Failed.
                    SourceVm = CreateVirtualMachineNodeBE();

                #region logging

                _logger.WriteSeparator();
                _logger.EnterThread();
                _logger.WriteDebug("About to wait for the sanity checker to notify us it has started.");
                if (IsCanceled == false)
                {
                    // The WaitOne result is ignored, so after 20000 ms the task continues even if
                    // the sanity checker never signalled.
                    _sanityReady.WaitOne(20000);
                }
                _logger.WriteDebug("Sanity checker has notified us it has started, we are continuing to run the task.");
                #endregion

                // Set after the wait so the start time excludes queueing and sanity startup. The
                // finally block backfills it if an early exit skipped this line.
                StartedOn = DateTime.Now;

                #region canceled check

                if (IsCanceled)
                {
                    // Each cancel checkpoint passes its own number into the message, so the user
                    // log shows which check stopped the task.
                    _userLogger.WriteMessage(string.Format(ixleVanCommonStrings.CancelDetectedExitingTask, 130));
                    Debug += "Cancel flag set; Backup() is ending before the start.";

                    return;
                }

                #endregion

                #region log the source guest
                var computerName = string.Format("{0} [{1} {2}]",
                    SourceVm.ParentHostSystemNodeBE.Name, 
                    SourceVm.ParentHostSystemNodeBE.GetHostType(),
                    SourceVm.ParentHostSystemNodeBE.Version);

                _userLogger.WriteMessage(ixleVanCommonStrings.SourceVmUuidVc,
                    SourceVm.Name, 
                    SourceVm.UUID,
                    SourceVm.VcConnection != null ? SourceVm.VcConnection.UnicodeHost() : ixleVanCommonStrings.NA,
                    computerName
                    );
                #endregion log the source guest

                _userLogger.WriteMessage(ixleVanCommonStrings.Beginningbackuptaskfor, SourceVm.Name);

                #region canceled check

                if (IsCanceled)
                {
                    _userLogger.WriteMessage(string.Format(ixleVanCommonStrings.CancelDetectedExitingTask, 140));
                    Debug += "Cancel flag set; Backup() is ending near the start.";

                    return;
                }

                #endregion

                // A failed validation clears successfulRun, so the finally block neither saves the
                // task nor activates the catalog.
                TaskValidationResult taskValidationResult = ValidateTask();
                if (!taskValidationResult.Result)
                {
                    _userLogger.WriteMessage(String.Format(ixleVanCommonStrings.Taskvalidationfailedfor, Name, taskValidationResult.Message));
                    successfulRun = false;
                    FailTask(taskValidationResult.Message);
                    return;
                }

                // Full is the fallback when initialization throws. In that case
                // wasBackupInitialized stays false, no engine is built and the status is Failed.
                var backupType = BackupTypes.Full;
                bool wasBackupInitialized = false;

                #region default backup type setter
                try
                {
                    // Also creates TaskManifest, loads the template and sets LastSavePoint and the
                    // manifest SetIndex, all of which the engine built below relies on.
                    backupType = InitializeBackupInformation();
                    wasBackupInitialized = true;
                    _userLogger.WriteMessage(ixleVanCommonStrings.Finishedinitializationofbackupinformation);
                }
                catch (Exception ex)
                {
                    _logger.WriteError(ex);
                    _logger.WriteError("StackTrace: {0}", ex.StackTrace);
                    var exMessage = string.Format(
                        ixleVanCommonStrings.InitializationofBackupJobTask,
                        SourceVm.Name, ex.Message);
                    _userLogger.WriteMessage(exMessage);
                    Status.Status = TaskStatusTypes.Failed;
		            Status.Error = exMessage;
                }
                #endregion

                if(wasBackupInitialized)
                {
                    // The string names the configured BackupType once the decision is not Full.
                    // For example, Full plus Incremental gives "Full", while
                    // IncrementalOrDifferential plus Differential gives "Differential".
                    String backupTypeString = backupType == BackupTypes.Full ? ixleVanCommonStrings.Full : (BackupType == SpaceSavingTechnologyTypes.Incremental ? ixleVanCommonStrings.Incremental : ixleVanCommonStrings.Differential);
                   Logger.Get().WriteDebug( ixleVanCommonStrings.InitializationwassucessfulBackuptype, backupTypeString);

                    String aAn;

                    // English article selection: no article for Japanese or Chinese, "An " before
                    // the incremental label, "A " before anything else.
                    if (LanguageUtilities.isJapaneseOrChinese()) aAn = "";
                    else if (backupTypeString == ixleVanCommonStrings.Incremental) aAn = "An ";
                    else aAn = "A ";

                    _userLogger.WriteMessage(aAn + ixleVanCommonStrings.Abackupwillbe, backupTypeString);
                    // The manifest records None for a full decision or for a job configured
                    // without space saving. Otherwise it records the configured Incremental or
                    // Differential type.
                    if (backupType == BackupTypes.Full || BackupType == SpaceSavingTechnologyTypes.None)
                    {
                        TaskManifest.SpaceSavingTechnologyType = SpaceSavingTechnologyTypes.None;
                    }
                    else if (BackupType == SpaceSavingTechnologyTypes.Incremental)
                    {
                        TaskManifest.SpaceSavingTechnologyType = SpaceSavingTechnologyTypes.Incremental;
                    }
                    else if (BackupType == SpaceSavingTechnologyTypes.Differential)
                    {
                        TaskManifest.SpaceSavingTechnologyType = SpaceSavingTechnologyTypes.Differential;
                    }

                    
                    // The engine is built from the decided type, not the configured one, so a
                    // forced full run gets a full engine even on an incremental job.
                    _engine = _engineFactory.BuildBackupEngine(backupType, this, _targetRepositoryID, _userLogger);

                    #region add the encryption key (from the targetrepoDTO) to the manifest
                    // Must follow InitializeBackupInformation, which created TaskManifest.
                    TaskManifest.Key = this.CreateEncryptionKey();
                    #endregion


                    TaskManifest.InventorySourceConnectionHostAddress = SourceVm.ParentHostSystemNodeBE.Name;
                    _logger.WriteObject("BackupJobTask sucessfully intialized", this);


                    #region canceled check
                    if (IsCanceled)
                    {
                        _userLogger.WriteMessage(string.Format(ixleVanCommonStrings.CancelDetectedExitingTask, 150));
                        Debug += "Cancel flag is set.  Backup() is ending before the engine runs.";
                        return;
                    }
                    #endregion

                    // Handlers are attached just before Start and detached in finally, so engine
                    // events reach this task only while Backup owns the engine.
                    _engine.SnapshotCreated += StartCataloging;
                    _engine.StatusReady += StatusReady;
                    _engine.BeforeSnapshotDestroyed += BeforeSnapshotDestroyed;
                    _engine.BeforeFailOver += BeforeFailOver;
                    // Blocks until the engine finishes. Success is set only if no cancel arrived
                    // during the run.
                    _engine.Start();

                    #region canceled check
                    if (IsCanceled)
                    {
                        _userLogger.WriteMessage(string.Format(ixleVanCommonStrings.CancelDetectedExitingTask, 160));
                        Debug += "Cancel flag is set. ";
                        return;
                    }
                    #endregion

                    Status.Status = TaskStatusTypes.Success;
                }
            }
            catch (Exception exception)
            {
                // Any unexpected exception becomes Failed with a user-readable message.
                // successfulRun stays true here, so the finally block still saves the task.
                string userString = ErrorHandlerBase.ToUserString(exception);
                _userLogger.WriteMessage(userString);
                _logger.WriteError(exception);
                Status.Status = TaskStatusTypes.Failed;
		        Status.Error = userString;
                
            }
            finally
            {
                // Reached when an exception occurs before StartedOn is assigned. For example, a
                // failure in CreateVirtualMachineNodeBE lands here with StartedOn still MinValue.
                if (StartedOn == DateTime.MinValue)
                {
                    Log.WriteError("Backup is done and BackupJobTaskBE.StartedOn is DateTime.MinValue.");
                    StartedOn = DateTime.Now;
                }

                #region default task status setters
                FinishedOn = Status.Completed = DateTime.Now;

                // Cancel overrides whatever status the run set, including Success.
                if (IsCanceled)
                {
                    Status.Status = TaskStatusTypes.Canceled;
                }

                Status.State = TaskStateTypes.Finished;

                #endregion

                #region updating the jobtaskDTO

                // The save and catalog activation happen before the engine is disposed below,
                // because ActivateCatalog reads the task status and save point id.
                if (successfulRun && !IsCanceled)
                {
                    Debug += "Firing the Status change event.";
                    FireStatusChangeEvent();

                    Save();

                    #region cataloging
                    ActivateCatalog();
                    #endregion
                }

                #region reset the cancel flag
                // Wakes a thread waiting on _timeoutLock and clears the cancel flag inside the
                // same lock. A later cancel check therefore sees false.
                using (var lck = RetryingTimedLock.Lock(_timeoutLock, "BackupJobTaskBE.Backup", "_timeoutLock"))
                {
                    Debug += "BackupJobTaskBE.Backup - Pulsing _timeoutLock";
                    Monitor.Pulse(_timeoutLock);
                    IsCanceled = false;
                    Debug += "BackupJobTaskBE.Backup - Pulsing _timeoutLock done";
                }
                #endregion

                #endregion

                #region remove the engine event handlers
                if (_engine != null)
                {
                    _engine.SnapshotCreated -= StartCataloging;
                    _engine.StatusReady -= StatusReady;
                    _engine.BeforeSnapshotDestroyed -= BeforeSnapshotDestroyed;
                    _engine.BeforeFailOver -= BeforeFailOver;
                    _engine.Dispose();
                    _engine = null;
                }
                #endregion

                CloseUserLogForTask();

                _logger.LeaveThread();
                _logger.WriteSeparator();

                #region mark the vm we were backing up (our internal pointer) as free
                // SourceVm is owned by this method. It is disposed and cleared so that later
                // readers see null.
                if (SourceVm != null)
                    SourceVm.Dispose();
                SourceVm = null;
                #endregion


                // Set before FireTaskFinishedEvent, so handlers of that event already see the task
                // as completed.
                CompletedRunning = true;

                if (Interlocked.Decrement(ref _job.NonDisposableTasks) == 0)
                {
                    _job.DoneEvent.Set(); // this is what EnterpriseJobBE is waiting for (not JobManager)
                }

                #region fire the event that we are done
                FireTaskFinishedEvent();
                #endregion
            }
        }

        /// <summary>
        /// Cancels cataloging before a fail-over only when all three hold: the VM has open
        /// snapshots, cataloging is in progress, and the current transport is Direct.
        /// </summary>
        protected virtual void BeforeFailOver(object sender, EventArgs e)
        {
            if (HasOpenSnapshots)
            {
                if (_catalogThread != null || _isCataloging)
                {
                    // only fail over if we are direct
                    if (CurrentTransportType == JobTaskTransportTypes.Direct)
                    {
                        _catalogEngine.Cancel();
                        _userLogger.WriteMessage(ixleVanCommonStrings.Catalog_FailOver);
                    }
                }
            }
        }

        /// <summary>
        /// Waits for a running catalog thread before the snapshot it reads is destroyed. The wait
        /// is CatalogBackupWaitTimeout minutes (default 10), after which the catalog engine is
        /// cancelled.
        /// </summary>
        protected virtual void BeforeSnapshotDestroyed(object sender, EventArgs e)
        {
            if (_catalogThread != null)
            {
                // TimeSpan(0, n, 0) is hours, minutes, seconds, so the config value is in minutes.
                // For example, 10 gives a ten-minute join.
                if (!_catalogThread.Join(new TimeSpan(0, AppConfigHelper.GetValue("CatalogBackupWaitTimeout", 10), 0)))
                {
                    _catalogEngine.Cancel();
                }
            }
            else if (_isCataloging)
                _catalogEngine.Cancel();
        }

        public bool IsCataloging()
        {
            return _isCataloging;
        }
        

        /// <summary>
        /// Save entity and it's children (does not meet the CRUD patterns).
        /// </summary>
        public override void Save()
        {
            // the job and the task's own thread both save the task: one at a time, so that the last save holds the last status
            lock (SyncRoot)
            try
            {
                // base.Save runs first. The fields below are filled in afterwards and then written
                // with _taskData.Save.
                base.Save();

                // The connection is resolved only once. A host connection takes precedence, and
                // the vCenter connection is used when the VM has no direct host connection.
                if (!DTO.InventorySourceConnectionId.HasValue)
                {
                    // A fresh node is built and disposed here so that Save does not depend on
                    // SourceVm, which Backup clears in finally.
                    using (IVirtualMachineNodeBE vmNode = CreateVirtualMachineNodeBE())
                    {
                        if (vmNode.HostConnection != null)
                        {
                            DTO.InventorySourceConnectionId = vmNode.HostConnection.ID;
                            DTO.InventorySourceName = vmNode.HostConnection.Host;
                        }
                        else
                        {
                            DTO.InventorySourceName = vmNode.VcConnection.Host;
                            DTO.InventorySourceConnectionId = vmNode.VcConnection.ID;
                        }
                        DTO.MachineUUID = vmNode.UUID;
                        DTO.MachineName = vmNode.Name;
                    }
                }

                // RepositoryId is overwritten on every save, so CreateEncryptionKey and other DTO
                // readers see the target repository after the first save.
                DTO.RepositoryId = _targetRepositoryID;

                _logger.WriteObject("BackupJobTask to be saved.", DTO);
                _taskData.Save(DTO);
            }
            catch (Exception ex)
            {
                // Save failures are swallowed: they go to the user log if one exists and do not
                // reach the caller.
                if(_userLogger != null)
                    this._userLogger.WriteError(ex);
            }
        }

        /// <summary>
        /// Determines the type of backup to create based on information it retrieves.
        /// </summary>
        /// <returns><see cref="BackupTypes"/></returns>
        protected virtual BackupTypes InitializeBackupInformation()
        {
            _userLogger.WriteMessage(ixleVanCommonStrings.Beginninginitializationofbackupinformation);

            //user log.
            _userLogger.WriteMessage(ixleVanCommonStrings.Retrievingthetasksparentinformation);
            TemplateVersionID = _job.TemplateID;
            _logger.WriteObject("Retrieved parent job.", _job);

            //Manifest was created before engine to be used inside engine
            TaskManifest = ManifestFactory.CreateNewManifest(ParentJobID, ID, SourceVm.UUID, InventorySourceTypes.VirtualCenter);
            TaskManifest.JobTemplateID = TemplateVersionID;

            //Get the template.
            var template = _jobFactory.LoadCurrentBackupJobTemplateByVersionID(TemplateVersionID);

            // Reading .Value throws if the template has no retention count.
            RetentionPolicySavePoints = template.RetentionPolicySavePoints.Value;

            TemplateID = template.ID;
            _logger.WriteObject("Retrieved template.", template);
            SourceVm.RetrieveSnapshotInfo();
            // Templates are treated as having no open snapshots. Otherwise a root snapshot whose
            // type is FullClone or casts to 128 sets the flag.
            _hasOpenSnapShots = SourceVm.IsTemplate ? false : SourceVm.RootSnapshot != null && (SourceVm.RootSnapshot.Type == SnapshotType.FullClone || (int)SourceVm.RootSnapshot.Type == 128);

            _userLogger.WriteMessage(ixleVanCommonStrings.Retrievingsavepointsforany);

            //Retrieve all possible save points for this particular vm (same backup template id and vm uuid)
            //(_savePointBECollection has not been retreived from the database when setting index, this is done on save at the end of task)

            //Get the last save point.
            var previous = _savepointFactory.GetSavePointsByBackupJobTemplateIDAndVmUuid(template.ID, SourceVm.UUID);

            // Set the index number for this manifest.  We have not attempted to load the 
            // previous savepoint at this point, so we can use it's index to compute our
            // new index.
            if (previous.Count == 0)
            {
                _logger.WriteDebug(
                    "The backup job does not have any existing savepoints associated with it; perform a full backup.");
                // With no earlier save points the set starts at index 0. LastSavePoint and
                // PreviousSavePoints are left unset.
                TaskManifest.SetIndex = 0;
                return BackupTypes.Full;
            }
            
            // A full save point that is not successful cannot anchor a chain, so having none
            // forces Full while the set index remains at its default.
            LastSavePoint = previous.GetLastSuccessfulFull();
            PreviousSavePoints = previous;

            // If we have no successful full savepoint, dont even bother checking
            if (LastSavePoint == null)
                return BackupTypes.Full;
             
            _logger.WriteObject("Retrieved last full save point.", LastSavePoint);

            // Determine the 'max' set index allocated by this save point.
            // If there are no children, then we compute from this savepoint, otherwise we check
            // the last sucessfull child.  We 'increment' from this index to set our new set index.
            var previousSavePoint = (LastSavePoint.Children.Count > 0)
                                        ? LastSavePoint.Children.GetLastSuccessful()
                                        : LastSavePoint;

            // The index continues from the newest successful member of the chain. For example, a
            // full at index 4 whose last successful child has index 6 gives 7, and with no
            // children it gives 5.
            TaskManifest.SetIndex = previousSavePoint.Manifest.SetIndex + 1;
            _logger.WriteObject("Retrieved last successful save point.", previousSavePoint);

            
            // This and every later Full decision still keep the incremented SetIndex computed
            // above.
            if (SourceVm.IsTemplate)
            {
                return BackupTypes.Full;
            }

            //What if the user just wants a full backup   
            if(template.SpaceSavingTechnologyTypes == SpaceSavingTechnologyTypes.None)
                return BackupTypes.Full;

            #region check for the backup policy
            if (ForceFullBackupCases != ForceBackupCases.None)
            {
                // Turns the flag value into readable names for the log, for example two true cases
                // joined as "first, second".
                List<String> forceFullBackupCases = EnumHelper<ForceBackupCases>.GetReadableList(ForceFullBackupCases);

                _userLogger.WriteMessage(ixleVanCommonStrings.ForceFullBackupTaskLog, String.Join(", ", forceFullBackupCases.ToArray()));

                return BackupTypes.Full;
            }
            #endregion check for the backup policy

            #region Check Count Threshold
            // Check the number of savepoints that exist, if equal to the threshold, perform a full backup.
            if (LastSavePoint.Children.Count >= template.SpaceSavingCountThreshold)
            {
                _userLogger.WriteMessage(ixleVanCommonStrings.Thebackuphasreachedthe);
                return BackupTypes.Full;
            }
            #endregion

            #region Open Snapshot Detection
            // Scan all of the manifests for the save point and determine if they reference an open snapshot file (by
            // detecting deltadisk).
            var openSnapshots =
                from @file in LastSavePoint.Manifest.FileMaps
                where @file.SourceFile.Contains("-delta")
                select @file;

            // Any file map in the last full whose source path contains "-delta" forces Full.
            if (openSnapshots.Count() > 0)
            {
                _userLogger.WriteMessage(ixleVanCommonStrings.Anopensnapshotwasdetected,
                                         SourceVm.Name);
                return BackupTypes.Full;
            }
            //Don't try to run >d/i with an open snapshot if we're not using vmdk's
            if (HasOpenSnapshots == true &&
                UseVddk == false &&
                template.SpaceSavingTechnologyTypes != SpaceSavingTechnologyTypes.None
                )
            {
                _userLogger.WriteMessage(ixleVanCommonStrings.Opensnapshotsarenotsupported,
                                         SourceVm.Name);
                return BackupTypes.Full;
            }
            #endregion

            // If we have no savepoint, dont even bother checking
            if (LastSavePoint == null)
                return BackupTypes.Full;

            #region Virtual Disk Size Change Detection
            // The stored size and CheckDiskCapacity are both in MB. Adding, removing or resizing
            // an included disk changes the sum and forces Full.
            if (LastSavePoint.OriginalSizeInMb != CheckDiskCapacity())
            {
                _logger.WriteWarning(ixleVanCommonStrings.Disksizehaschanged);
                _userLogger.WriteMessage(ixleVanCommonStrings.Disksizehaschanged);

                return BackupTypes.Full;
            }
            #endregion

            #region Data existence verification

            _logger.WriteMessage(ixleVanCommonStrings.Verifyingcontentofrepository);
            _userLogger.WriteMessage(ixleVanCommonStrings.Verifyingcontentofrepository);
            // The cast throws InvalidCastException if the parent job is not a BackupJobBE.
            var verifier = new SavePointVerifier(((BackupJobBE)_job).Repository, LastSavePoint, AdapterFactory);

            SavePointVerificationResults results = verifier.Verify();

            // Missing files and verification errors are reported separately. Either kind of
            // failure forces Full.
            if (!results.Success)
            {
                #region Get missing files message
                if (results.MissingFiles.Count() > 0)
                {
                    var missingFilesWarning = BuildMissingFileWarning(results.MissingFiles);
                    _logger.WriteWarning(missingFilesWarning);
                    _userLogger.WriteMessage(missingFilesWarning);
                }
                #endregion

                #region Get file verification errors
                if (results.ErrorMessages.Count() > 0)
                {
                    var verificationErrorWarning = BuildFileVerificationErrorWarning(results.ErrorMessages);
                    _logger.WriteWarning(verificationErrorWarning);
                    _userLogger.WriteMessage(verificationErrorWarning);
                }
                #endregion
                return BackupTypes.Full;
            }
            #endregion

            // Only a differential previous save point contributes its stored size. For example,
            // 300 MB against a full stored at 1000 MB is 30%, which exceeds a threshold of 25 and
            // forces Full. A zero full size skips the check.
            var lastIncremental = previousSavePoint.SpaceSavingTechTypeID == SpaceSavingTechnologyTypes.Differential ? previousSavePoint.StoredSizeInMb : 0;
            var previousSaveSize = LastSavePoint.StoredSizeInMb;
            //We need to make sure we don't have a representitive error, so check if the previous savepoint == 0 && if does, then just check if the template space saving threshold is 0, if it's not 0, then do the threshold check
            if (previousSaveSize != 0 && (lastIncremental / (double)previousSaveSize) * 100d > template.SpaceSavingPercentSizeThreshold)
            {
                return BackupTypes.Full;
            }

            //This will cause what ever the user has in the interface (Differential/Incremental)
            return BackupTypes.IncrementalOrDifferential;
        }

        /// <summary>
        /// Builds a warning for missing files
        /// </summary>
        /// <param name="missingFiles"></param>
        /// <returns></returns>
        protected static string BuildMissingFileWarning(IEnumerable<string> missingFiles)
        {
            string missingFilesWarning = ixleVanCommonStrings.WARNINGThecurrenttaskMultiMissing;
            if (missingFiles.Count() == 1)
                missingFilesWarning = ixleVanCommonStrings.WARNINGThecurrenttaskOneMissing;
            var warningBuilder = new System.Text.StringBuilder(missingFilesWarning);
            warningBuilder.AppendLine(String.Join("; ", missingFiles.ToArray()));

            return warningBuilder.ToString();
        }

        /// <summary>
        /// Builds a warning for verification failures
        /// </summary>
        /// <param name="errorMessages"></param>
        /// <returns></returns>
        protected static string BuildFileVerificationErrorWarning(IEnumerable<string> errorMessages)
        {
            string verificationErrorsWarning = ixleVanCommonStrings.WARNINGThefollowingerrorsPlural;
            if (errorMessages.Count() == 1)
                verificationErrorsWarning = ixleVanCommonStrings.WARNINGThefollowingerrorsSingular;
            var warningBuilder = new System.Text.StringBuilder(verificationErrorsWarning);
            foreach (string errorMessage in errorMessages)
            {
                warningBuilder.AppendLine(errorMessage);
            }

            return warningBuilder.ToString();
        }

        /// <summary>
        /// Writes a log header, stating certain information we can use to gather information.
        /// </summary>
        #region WriteUserLogHeader
        protected override void WriteUserLogHeader(Version version)
        {
            _userLogger.WriteMessage(ixleVanCommonStrings.UserLogHeader, ixleVanCommonStrings.ixleVanLongName, version.ToString());

            bool first = true;
            StringBuilder disks = new StringBuilder("[");

            if (IncludedDisks != null)
            {
                foreach (int diskNumber in IncludedDisks)
                {
                    if (!first) disks.Append(", ");
                    disks.Append(diskNumber+1);
                    first = false;
                }

                disks.Append("]");
            }

            // Looks up a localized label by the enum name and falls back to the raw name when the
            // resource has none.
            String localizedBackupType = ixleVanCommonStrings.ResourceManager.GetString(BackupType.ToString()) ?? BackupType.ToString();

            _userLogger.WriteMessage(ixleVanCommonStrings.SelectedOptions, ReadableDescriptionAttribute.GetFriendlyName(BackupFlagType), localizedBackupType, disks.ToString());
        }
        #endregion WriteUserLogHeader

        /// <summary>
        /// Determines the total capcity of the volumes we're backing up on the source asset
        /// </summary>
        /// <returns>The capacity in MB.</returns>
        protected virtual long CheckDiskCapacity()
        {
            long totalCapacity = 0;

            foreach (int diskNumber in IncludedDisks)
            {
                if (diskNumber < SourceVm.Disks.Count)
                {
                    totalCapacity += SourceVm.Disks[diskNumber].CapacityInKB;
                }
            }

            //Since this is an internal calc, all the set numbers will be rounded to the nearest int
            return totalCapacity / 1024;
        }

        /// <summary>
        /// Creates the encryption key for the task
        /// </summary>
        /// <returns></returns>
        protected String CreateEncryptionKey()
        {
            // Reads DTO.RepositoryId, which Save sets from _targetRepositoryID. The result
            // therefore depends on that field already being populated.
            var repo = _repositoryData.GetRepository(DTO.RepositoryId);

            //If you have a repo with encryption off, it will still generate a key, but it won't be used in the manifest
            if (repo != null && !string.IsNullOrEmpty(repo.EncryptionKey))
            {

                // The key is derived from the task id, the machine UUID and the repository's key.
                // A repository that is missing or has an empty key yields an empty string instead.
                var unencryptedKey = new UnencryptedKey(DTO.TaskId, DTO.MachineUUID, repo.EncryptionKey);

                return unencryptedKey.CreateEncryptionKey().Key;

            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Checks to see if we need to switch the catalog AFTER the backup is complete
        /// </summary>
        protected void ActivateCatalog()
        {
            // Needs cataloging enabled and a catalog engine already built by DoCataloging.
            // Otherwise nothing, including the save point refresh, happens.
            if (!GetUseCataloging() || _catalogEngine == null)
                return;

            if (Status.Status != TaskStatusTypes.Success || !SavePointId.HasValue)
                return;

            // Binds the catalog to the new save point. Each returned non-null DTO is marked
            // changed and saved, and a save error is logged at debug level without failing the
            // task.
            var DTOs = _catalogEngine.ActivateCatalog(SavePointId.Value);
            if (DTOs != null && DTOs.Count > 0)
            {
                try
                {
                    foreach(var cat in DTOs)
                    {
                        if (cat != null)
                        {
                            cat.MarkChanged();
                            _catalogDataManager.Save(cat);
                        }
                    }
                    // Just to make sure we don't get race condition
                    // Where Enterprise trying to access the sql table before we commit
                    // If this hold up the task at all, doesn't hurt to use different thread for this
                    Thread.Sleep(500);
                }
                catch (Exception ex)
                {
                    _logger.WriteDebug(ixleVanCommonStrings.Catalog_DataSaveFailed, ex.Message);
                }
            }
            // The refresh runs even when no catalog DTOs came back. The nullable id goes through
            // its string form to build a Guid.
            _repositoryService.RefreshSavePoint(new Guid(SavePointId.ToString()));
        }

        #region Validation

        /// <summary>
        /// Validates general aspects about the task, including resources specific to this task.
        /// <remarks>
        /// This is validated before the lock is asked for to insure the resource exists however 
        /// not everything can be checked (the resources need to be locked) before it can be checked.
        /// </remarks>
        /// </summary>
        /// <returns></returns>
        #region ValidateTask
        protected override TaskValidationResult ValidateTask()
        {
            try
            {
                _userLogger.WriteMessage(ixleVanCommonStrings.Startingtaskvalidation);

                /********** REMEMBER!!!!!
                    * Any errors thrown in here are not captured by an exception handler and will crash the process...
                    */

                #region validate host
                if (SourceVm.PreferredConnection == null)
                {
                    return new TaskValidationResult(false, String.Format(ixleVanCommonStrings.Connectiontonotfound, SourceVm.Name));
                }
                if (SourceVm.PreferredConnection.Credentials.Count == 0)
                {
                    return new TaskValidationResult(false, string.Format(ixleVanCommonStrings.Credentialsfornotfound, SourceVm.ParentHostSystemNodeBE.Name));
                }
                _userLogger.WriteMessage(string.Format(ixleVanCommonStrings.Connectiontowasproperly, SourceVm.ParentHostSystemNodeBE.Name));

                #region license check
                // The task's license state is refreshed here, replacing the value passed to the
                // constructor.
                _licenseValidationType = _licensingService.CheckFeatureState(FeatureTypes.ixleVanReplication);

                // Both conditions are needed: a Valid or TrialValid feature state, and the source
                // host licensed for the feature.
                if ((_licenseValidationType != LicenseValidationType.Valid &&
                    _licenseValidationType != LicenseValidationType.TrialValid) ||
                    !_licensingService.IsHostLicensedForFeature(SourceVm.ParentHostSystemNodeBE.Name, SourceVm.ParentHostSystemNodeBE.ConnectionName,
                                                               FeatureTypes.ixleVanReplication))
                {
                    string message = string.Format(ixleVanCommonStrings.IsNotLicensedForFeature, SourceVm.ParentHostSystemNodeBE.Name, FeatureTypes.ixleVanReplication);

                    return new TaskValidationResult(false, message);
                }
                _userLogger.WriteMessage(string.Format(ixleVanCommonStrings.isproperlylicensed, SourceVm.ParentHostSystemNodeBE.Name));
                #endregion license check

                #region VA license check

                // Fills SourceVirtualAppliance. A virtual appliance context then requires a pro
                // license.
                this.RetrieveVirtualApplianceInfo(SourceVm);

                if( SourceVirtualAppliance != null 
                    && TaskContext ==  ExecutionContext.VirtualAppliance
                    && _licensingService.IsLicensePro() == false)
                {
                    return new TaskValidationResult(false, ixleVanCommonStrings.VaNotLicensed);
                }

                #endregion VA license check
                #endregion validate host
            }
            catch (Exception ex)
            {
                this._userLogger.WriteError(ex);
                return new TaskValidationResult(false, ixleVanCommonStrings.Generaltaskvalidationfailure);
            }

            #region validate repository
            try
            {
                #region more advanced destination-location checks
                // A missing repository throws so that the generic catch below turns it into the
                // repository validation message.
                if(!_repositoryData.Exists(_targetRepositoryID))
                {
                    throw new RepositoryNotExistsException(_targetRepositoryID);
                }

                // Stored in _targetRepoDTO for the RepositoryDTO property and later use.
                _targetRepoDTO = _repositoryData.GetRepository(_targetRepositoryID);

                #region test its connection

                _userLogger.WriteMessage(ixleVanCommonStrings.Testconnectiontorepository, _targetRepoDTO.Name);
                if (_targetRepoDTO.IsDeleted == true)
                {
                    _userLogger.WriteMessage(ixleVanCommonStrings.TestconnectiontorepositoryFailed, _targetRepoDTO.Name);
                    return new TaskValidationResult(false, ixleVanCommonStrings.Unabletoconnecttorepository);
                }

                //If it is a NVSD and we do not have a pro license, then fail
                if ((_targetRepoDTO.Type == RepositoryTypes.NVSD & _licensingService.IsLicensePro() == false))
                {
                    _userLogger.WriteMessage(ixleVanCommonStrings.NVSDRepoTypeNotSuppoted);
                    return new TaskValidationResult(false, ixleVanCommonStrings.NVSDRepoTypeNotSuppoted);
                }
                if ((_targetRepoDTO.Type == RepositoryTypes.DataDomain & _licensingService.IsLicensePro() == false))
                {
                    _userLogger.WriteMessage(ixleVanCommonStrings.DDBRepoTypeNotSuppoted);
                    return new TaskValidationResult(false, ixleVanCommonStrings.DDBRepoTypeNotSuppoted);
                }

                var repository = _repositoryFactory.CreateRepository(_targetRepoDTO);
                // Errors from the connection test are caught below. Touch and metadata-read
                // failures keep their own message, while any other error is wrapped in the
                // repository validation text.
                repository.TestConnection();

                _userLogger.WriteMessage(ixleVanCommonStrings.TestconnectiontorepositorySuccess, _targetRepoDTO.Name);

                // Checked after a successful connection test, so a read-only repository is
                // reported as not writable rather than as unreachable.
                if (_targetRepoDTO.IsReadOnly == true)
                {
                    string message = String.Format(ixleVanCommonStrings.Repositoryisnotwritable,_targetRepoDTO.Name, _targetRepoDTO.UserName);
                    _userLogger.WriteMessage(message);
                    return new TaskValidationResult(false, message);
                }
                #endregion test its connection
                #endregion
            }
            catch (TouchCommandException touchException)
            {
                _userLogger.WriteError(touchException);
                return new TaskValidationResult(false, touchException.Message);
            }
            catch (MetadataReadCommandException metadataReadException)
            {
                _userLogger.WriteError(metadataReadException);
                return new TaskValidationResult(false, metadataReadException.Message);
            }
            catch (Exception ex)
            {
                _userLogger.WriteError(ex);
                return new TaskValidationResult(false, string.Format(ixleVanCommonStrings.UnabletoconnecttorepositoryValidation, ex.Message));
            }
            #endregion validate repository

            if (!_pvSupportFactory(SourceVm).ParavirtualizationSupported)
                _userLogger.WriteWarning(ixleVanCommonStrings.ParavirtualizationNotSupported);

            _userLogger.WriteMessage(ixleVanCommonStrings.Endingtaskvalidation);
            return new TaskValidationResult(true, ixleVanCommonStrings.ValidationSucceeded);
        }
        #endregion ValidateTask
        #endregion

        /// <summary>
        /// Creates locks for all resources that this task is going to access.  This will include
        /// the host, repository, and virtual machine guids.
        /// </summary>
        /// <returns>List of <see cref="ILockDescriptor"/>s.</returns>
        protected override List<ILockDescriptor> CreateResourceLocks()
        {
            // we need to create a map of our descriptors otherwise they cannot be released properly
            Dictionary<Guid, ILockDescriptor> descriptors = new Dictionary<Guid, ILockDescriptor>();
            using (Tracer t = new Tracer())
            {
                using (IVirtualMachineNodeBE vmNode = CreateVirtualMachineNodeBE())
                {
                    if (vmNode.PreferredConnection == null)
                    {
                        // Unreachable after CreateVirtualMachineNodeBE returns, since that method
                        // already throws the same exception when PreferredConnection is null.
                        throw new HostCredentialsMissingException(vmNode.ParentHostSystemNodeBE.Name);
                    }

                    try
                        {
                            #region host lock

                            if (!descriptors.ContainsKey(vmNode.ParentHostSystemNodeBE.Uuid))
                            {
                                // Host lock with WaitTillAcquired turned off, matching the LUN
                                // locks added by AddLunLock.
                                ILockDescriptor descriptor = _lockDescriptorFactory.GetSemaphoreLockDescriptor("HOST", 0, vmNode.ParentHostSystemNodeBE.Uuid);
                                descriptor.WaitTillAcquired = false;
                                descriptors.Add(vmNode.ParentHostSystemNodeBE.Uuid, descriptor);
                            }
                            else
                            {
                                throw new Exception("Failure creating host lock, duplicate ID found: " + vmNode.ParentHostSystemNodeBE.Uuid);
                            }

                            #endregion

                            #region datastore lock

                            if (vmNode.Datastores != null && vmNode.Datastores.Count > 0)
                            {
                                // Only datastores backing included disks are locked. An index
                                // outside the VM's disk list is logged and skipped, while a disk
                                // whose datastore is not in the map throws.
                                foreach (int index in IncludedDisks)
                                {
                                    DatastoreDTO ds;
                                    if (index >= 0 && index < vmNode.Disks.Count)
                                    {
                                        if (vmNode.Datastores.ContainsKey(vmNode.Disks[index].DatastoreVirtualizationObjectRefID))
                                        {
                                            ds = vmNode.Datastores[vmNode.Disks[index].DatastoreVirtualizationObjectRefID];
                                        }
                                        else
                                        {
                                            throw new Exception(string.Format(ixleVanCommonStrings.FailureCreatingDatastoreLock, index, vmNode.Name, vmNode.VirtualizationObjectRefID));
                                        }
                                    }
                                    // probably not an accurate index provided
                                    else
                                    {
                                        _logger.WriteDebug("Could not find disk for index: " + index + " VM: " + vmNode.Name + " " + vmNode.VirtualizationObjectRefID);
                                        continue;
                                    }
                                    if (ds != null)
                                    {
                                        _logger.WriteDebug("DataStore URL: {0}", ds.URL);
                                        if (ds.IsVmfs)
                                        {
                                            // A VMFS datastore is locked only when its URL matches
                                            // the regex. The lock key is its UUID with the dashes
                                            // removed and parsed as a Guid.
                                            if (RegexLibrary.Uuid88412.IsMatch(ds.URL))
                                            {
                                                Guid lunUUID = new Guid(ds.UUID.Replace("-", ""));
                                                if (!descriptors.ContainsKey(lunUUID))
                                                {
                                                    AddLunLock(descriptors, lunUUID);
                                                }
                                            }
                                        }
                                        else if (ds.IsNas)
                                        {
                                            // there are cases when the UUID is only 14 digits 
                                            if (RegexLibrary.UuidPart88.IsMatch(ds.Path))
                                            {
                                                // The UUID without dashes is left-padded with zeros
                                                // to 32 hex digits before parsing. For example, a
                                                // 14-digit value gains 18 leading zeros.
                                                Guid nasUUID = new Guid(ds.UUID.Replace("-", "").PadLeft(32, '0'));
                                                if (!descriptors.ContainsKey(nasUUID))
                                                {
                                                    AddLunLock(descriptors, nasUUID);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            throw new Exception(string.Format(ixleVanCommonStrings.FailureCreatingDatastoreLockInvalidData0123
                                                , vmNode.Name
                                                , vmNode.VirtualizationObjectRefID
                                                , ds.IsVmfs
                                                , ds.IsNas ));
                                        }
                                    }
                                    else
                                    {
                                        throw new Exception(string.Format(ixleVanCommonStrings.FailureCreatingDatastoreLockForVM01, vmNode.Name, vmNode.VirtualizationObjectRefID));
                                    }
                                }
                            }
                            else
                            {
                                // A VM reporting no datastores cannot be locked, so lock creation
                                // fails with the host and VM identifiers.
                                throw new Exception("Failure creating VM datastore lock Host: " + vmNode.ParentHostSystemNodeBE.Name + vmNode.ParentHostSystemNodeBE.VirtualizationObjectRefID + " VM: " + vmNode.Name + vmNode.VirtualizationObjectRefID);
                            }

                            #endregion

                            #region repository lock

                            if (!descriptors.ContainsKey(_targetRepositoryID))
                            {
                                descriptors.Add(_targetRepositoryID, _lockDescriptorFactory.GetSemaphoreLockDescriptor("REPOSITORY", 0, _targetRepositoryID));
                            }
                            else
                            {
                                throw new Exception("Failure creating repository lock, duplicate ID found." + _targetRepositoryID);
                            }
                            #endregion

                            #region ixlevanTask lock

                            if (!descriptors.ContainsKey(ID))
                            {
                                descriptors.Add(ID, _lockDescriptorFactory.GetSemaphoreLockDescriptor("TASK", 0, ID));
                            }
                            else
                            {
                                throw new Exception("Failure creating ixleVan task lock, duplicate ID found. " + ID);
                            }
                            #endregion

                            // The appliance info and transport list are refreshed here so that
                            // TaskContext is settled before the local or appliance lock below is
                            // chosen.
                            RetrieveVirtualApplianceInfo(vmNode);

                            #region setup the networks that are available
                            this.InitializeTransportList();

                            // Auto transport selection on an unlicensed appliance falls back to
                            // local execution with a warning rather than failing.
                            if (TaskContext == ExecutionContext.VirtualAppliance && 
                                this.UseAutoTransportSelection() &&
                                _licensingService.IsLicensePro() == false)
                            {
                                TaskContext = ExecutionContext.Local;
                                _userLogger.WriteWarning(ixleVanCommonStrings.VaNotLicensed);
                            }
                            #endregion setup the networks that are available
                            #region local backup lock

                            // All local-context tasks in the process share the LOCALTASK key
                            // through the static _localTasksGuid.
                            if (TaskContext == ExecutionContext.Local)
                            {
                                if (!descriptors.ContainsKey(_localTasksGuid))
                                {
                                    ILockDescriptor localTasksLockDescriptor = _lockDescriptorFactory.GetSemaphoreLockDescriptor("LOCALTASK", 0, _localTasksGuid);
                                    descriptors.Add(_localTasksGuid, localTasksLockDescriptor);
                                }
                                else
                                {
                                    throw new Exception("Failure creating local task lock, duplicate ID found." + _localTasksGuid);
                                }
                            }
                            #endregion

                            #region virtual machine appliance lock
                            else
                            {
                                // Non-local contexts rely on SourceVirtualAppliance having been
                                // set by RetrieveVirtualApplianceInfo, and its UUID must parse as
                                // a Guid.
                                Guid virtualApplianceVmUuid = new Guid(SourceVirtualAppliance.VirtualApplianceUUID);

                                if (!descriptors.ContainsKey(virtualApplianceVmUuid))
                                {                                    
                                    // A VM that is its own virtual appliance cannot be backed up
                                    // through it, so lock creation fails with that message.
                                    if (virtualApplianceVmUuid == new Guid(vmNode.UUID))
                                    {
                                        throw new Exception(
                                            ixleVanCommonStrings.SkippingVDDKVAHotaddVMware);
                                    }

                                    ILockDescriptor descriptor = _lockDescriptorFactory.GetSemaphoreLockDescriptor("VA", 1, virtualApplianceVmUuid);
                                    if (descriptor == null)
                                    {
                                        throw new Exception("Could not acquire virtual appliance lock." + virtualApplianceVmUuid);
                                    }
                                    descriptors.Add(virtualApplianceVmUuid, descriptor);
                                }
                            }
                            #endregion

                            #region vm file lock

                            Guid vmUuid = new Guid(vmNode.UUID);
                            if (!descriptors.ContainsKey(vmUuid))
                            {
                                _logger.WriteDebug("VM Mutex Path: " + vmNode.Path.ParentDirectory.ToString());
                                string vmDataStorePath = vmNode.Path.ParentDirectory.AsDatastoreNameUnixPath();
                                ILockDescriptor vmUuidDescriptor = _lockDescriptorFactory.GetSemaphoreLockDescriptor("VM", 1, vmUuid);
                                if (vmUuidDescriptor == null)
                                {
                                    throw new Exception("Could not acquire virtual machine lock.");
                                }
                                descriptors.Add(vmUuid, vmUuidDescriptor);

                                // On non-virtual hosts an extra VZMutex lock on the VM's parent
                                // datastore directory is added, keyed by a GUID derived from the
                                // VM UUID. The DisableVzMutexLock setting turns it off, and
                                // without a host connection it is skipped with a message.
                                if (vmNode.ParentHostSystemNodeBE.GetHostType() != HostTypes.Virtual)
                                {
                                    Guid lockGuid = GuidHelper.IncrementGuidViaSqlMap(vmUuid);
                                     if (!AppConfigHelper.GetValue("DisableVzMutexLock", false))
                                        if (vmNode.HostConnection != null)
                                        {
                                            ILockDescriptor vmUuidVzmutexDescriptor = _lockDescriptorFactory.GetVirtualMachineLockDescriptor(vmNode.HostConnection, vmDataStorePath, "VZMutex", lockGuid);
                                            if (vmUuidVzmutexDescriptor == null)
                                            {
                                                throw new Exception("Could not acquire virtual machine lock.");
                                            }
                                            descriptors.Add(lockGuid, vmUuidVzmutexDescriptor);
                                        }
                                        else
                                        {
                                            _userLogger.WriteMessage(ixleVanCommonStrings.IgnoreVzmutex);
                                        }
                                }
                            }
                            else
                            {
                                throw new Exception("Failure creating ixleVan task lock, duplicate ID found: " + vmNode.UUID);
                            }
                            #endregion
                        }
                        catch (Exception ex)
                        {
                            _userLogger.WriteError(ex);
                            // The user log gets the error, and the rethrown exception keeps the
                            // message with the original as inner exception. The using blocks still
                            // dispose the node and tracer.
                            throw new Exception(ex.Message, ex);
                        }
                }
            }
                        #region locks
            // Returned in no guaranteed order. The map only serves to prevent duplicates.
            return new List<ILockDescriptor>(descriptors.Values);

            #endregion
        }

        #region vmNode
        /// <summary>
        /// Builds a new host and VM business object from the stored DTOs on every call, and the
        /// caller owns and must dispose the result. A host inventory node gets the cached
        /// connection attached when none is set. Throws if resource retrieval fails or no preferred
        /// connection exists.
        /// </summary>
        private IVirtualMachineNodeBE CreateVirtualMachineNodeBE()
        {
            HostSystemNodeBE host = InventoryFactory.CreateNewInventory(_sourceVirtualMachine.ParentHostSystemNodeDTO, false) as HostSystemNodeBE;
            VirtualMachineNodeBE vm = InventoryFactory.CreateNewInventory(host, _sourceVirtualMachine, null, false) as VirtualMachineNodeBE;
            HostConnectionDTO hostConnection;
            if (_inventoryNodeDTO is HostSystemNodeDTO)
            {
                hostConnection = ConnectionCache.Get().FindHostByConnectionName(_inventoryNodeDTO.Name);
                if (host != null
                    && host.HostConnection == null
                    && hostConnection != null)
                {
                    host.HostConnection = hostConnection;
                }

                if (vm != null
                    && vm.HostConnection == null
                    && hostConnection != null)
                {
                    vm.HostConnection = hostConnection;
                }
            }

            try
            {
                // Both calls take this task as context. Any failure is wrapped in one message with
                // the original as inner exception.
                vm.RetrieveConnectionInfos(this); 
                vm.RetrieveResourceInformation(this);
            }
            catch (Exception ex)
            {
                _logger.WriteError(ex);
                throw new Exception("Failure retrieving resource information from host.", ex);
            }
            if (vm.PreferredConnection == null)
            {
                throw new HostCredentialsMissingException(vm.ParentHostSystemNodeBE.Name);
            }
            return vm;
        }

        #endregion vmNode

        #region addlun util function
        /// <summary>
        /// Callers check ContainsKey first, because Dictionary.Add throws on a duplicate key.
        /// </summary>
        private void AddLunLock(IDictionary<Guid, ILockDescriptor> descriptors, Guid guid)
        {
            ILockDescriptor semaphoreLockDescriptor = _lockDescriptorFactory.GetSemaphoreLockDescriptor("LUN", 0, guid);
            semaphoreLockDescriptor.WaitTillAcquired = false;
            descriptors.Add(guid, semaphoreLockDescriptor);
        }
        #endregion addlun util function

        #region public properties

        /// <summary>
        /// Set by DiscardTask and at the end of Backup's finally block.
        /// </summary>
        public bool CompletedRunning { get; protected set; }

        /// <summary>
        /// Needed for backup policy check
        /// </summary>
        public ISavePointBECollection PreviousSavePoints {get; set;}

        /// <summary>
        /// Needed for backup policy check
        /// </summary>
        public int RetentionPolicySavePoints { get; set; }

        /// <summary>
        /// Last successful full save point. InitializeBackupInformation sets it only when earlier
        /// save points exist.
        /// </summary>
        public ISavePointBE LastSavePoint { get; set; }

        public Guid TemplateVersionID { get; set; }

        /// <summary>
        /// Created fresh in InitializeBackupInformation. Backup then fills in its space saving
        /// type, key and source host.
        /// </summary>
        public IManifestFileBE TaskManifest { get; set; }
         
        /// <summary>
        /// Returns the backup job's defined target repository location.
        /// </summary>
        public RepositoryDTO RepositoryDTO
        {
            get { return _targetRepoDTO; }
        }

        /// <summary>
        /// Type of backup that this backup job will use.  Typically this is going to Full.
        /// </summary>
        public SpaceSavingTechnologyTypes BackupType { get; set; }

        /// <summary>
        /// Provides what backup type the task actually ran
        /// </summary>
        public SpaceSavingTechnologyTypes TaskSpaceSavingTech
        {
            // Derived from the concrete engine class. While _engine is null, before it is built or
            // after Backup's finally clears it, this throws ApplicationException.
            get
            {
                if (_engine is VmDifferentialBackupEngine || _engine is PmDifferentialBackupEngine)
                    return SpaceSavingTechnologyTypes.Differential;
                else if (_engine is VmIncrementalBackupEngine || _engine is PmIncrementalBackupEngine)
                    return SpaceSavingTechnologyTypes.Incremental;
                else if (_engine is VmFullBackupEngine || _engine is PmFullBackupEngine)
                    return SpaceSavingTechnologyTypes.None;
                else throw new ApplicationException("Unknown engine type");
            }
        }

        /// <summary>
        /// Backup flags.  These flags tell ixleVan what options the user has set.
        /// </summary>
        public BackupFlagTypes BackupFlagType { get; set; }

        public TransportConfigurationDTO TransportConfiguration { get; set; }
        
        /// <summary>
        /// The ABM Thread state (true if were opening a savepoint after backup)
        /// </summary>
        public ABMStates ABMState
        {
            // Returns OpenSavePoint when the ActivateSavePoint flag is clear and Active when it is
            // set.
            get
            {
                if((BackupFlagType & BackupFlagTypes.ActivateSavePoint) == 0)
                    return ABMStates.OpenSavePoint;

                return ABMStates.Active;
            }
        }
        /// <summary>
        /// Determines the disks we need to backup.
        /// </summary>
        /// <remarks>
        /// DISKS ARE SELECTED BY ORDINAL NUMBER -- SO BE AWARE OF DISKS BEING REMOVED OR 
        /// ADDED BEFORE CERTAIN DISKS!
        /// </remarks>
        public List<int> IncludedDisks { get; set; }

        /// <summary>
        /// VM that this job is backing up.
        /// </summary>
        public IVirtualMachineNodeBE SourceVm { get; private set; }

        public Guid TemplateID { get; set; }

        #region SavePointId

        /// <summary>
        /// Gets the saved point identifier.
        /// </summary>
        /// <value>The saved point identifier.</value>
        public Guid? SavePointId
        {
            // Stored on the DTO. The setter calls SetProperty only when the value actually
            // changes.
            get
            {
                return DTO.SavePointId;
            }
            set
            {
                if (DTO.SavePointId != value)
                {
					SetProperty("SavePointId", value);
                }
            }
        }
        #endregion SavePointId
        
        /// <summary>
        /// Determines if the source virtual machine has snapshots.  The source virtual machine
        /// must have at least one snapshot defined.
        /// </summary>
        public bool HasOpenSnapshots
        {
            get { return _hasOpenSnapShots; }
            private set { _hasOpenSnapShots = value; }
        }

        /// <summary>
        /// The backup policy case(s) that are true to force a full backup
        /// </summary>
        public ForceBackupCases ForceFullBackupCases
        {
            // No cached value; every read asks the backup policy for the cases that hold.
            get { return _backupPolicyBE.GetForceBackupCases(this); }   
        }
        /// <summary>
        /// Last used target device for "diskMount" operation
        /// </summary>
        public IVddkTargetDevice LastUnmountedTargetDevice { get; set; }
        /// <summary>
        /// List of quiesced disks.
        /// </summary>
        public StringDictionary QuiescedDisks { get; set; }

        #region job options

        #region cataloging
        /// <summary>
        /// All three are required: the Catalog flag on the task, a configuration service, and
        /// cataloging enabled in it.
        /// </summary>
        public override bool GetUseCataloging()
        {
            if ((BackupFlagType & BackupFlagTypes.Catalog) != BackupFlagTypes.Catalog)
                return false;
            
            if (_configurationOptionsService == null)
                return false;

            return _configurationOptionsService.IsCatalogingEnabled();
        }

        #endregion
        /// <summary>
        /// Uses the General configuration's MinimumSpaceHost, or 6 when no configuration service
        /// was supplied.
        /// </summary>
        public override int GetMinimumSpaceHost()
        {
            if (_configurationOptionsService != null)
                return (int)(((ConfigOptionsGeneralDTO)_configurationOptionsService.GetConfigOptionsDTO(ConfigOptionsTypes.General)).MinimumSpaceHost);
            else
                return 6;//Defaults to 6 GB
        }

        public override bool UseLanTransport()
        {
            // These transport getters read TransportConfiguration directly, so it must be set
            // before any of them is called.
            return TransportConfiguration.UseLANTransport;
        }

        public override bool RunLocal()
        {
            return TransportConfiguration.RunLocal;
        }

        public override bool UseAdvancedTransport()
        {
            return TransportConfiguration.UseAdvancedTransport;
        }

        public override bool UseAutoTransportSelection()
        {
            return TransportConfiguration.AutoSelectTransport;
        }

        public override bool UseSslLanConnection()
        {
            return TransportConfiguration.UseSSLforLAN;
        }



        public void SetFailoverToLan()
        {
            // Only sets the DTO flag. It reaches storage on the next Save.
            DTO.FiberToLanFailover = true;
        }
        #endregion job options

        #region methods

        public List<JobTaskDTO> GetTasksByJobId(Guid jobID)
        {
            return _taskData.GetTasksByJobId(jobID);
        }

        /// <summary>
        /// Returns true if any disk's VDDK stub file parameter is currently watched. Outside the
        /// Directly transport it returns false without building devices.
        /// </summary>
        public bool IsDiskBeingWatched()
        {
            IVirtualMachineNodeBE vmNode = CreateVirtualMachineNodeBE();

            if (CurrentTransportType != JobTaskTransportTypes.Directly)
                return false;

            foreach (VirtualMachineDisk disk in vmNode.Disks)
            {
                IVddkTargetDevice device =
                    _targetDeviceFactory.BuildVddkDevice(disk.StubFileName, vmNode.PreferredConnection.Host,
                                                               vmNode.PreferredConnection.WebServiceCredentials,
                                                               (int)CurrentTransportType, vmNode.ManagedObjectReference.Value, "",
                                                               vmNode.ParentHostSystemNodeBE.Version, ExecutionContext.Local, false);

                String stubFile = device.BuildCommandParameter();

                if (IsWatchingDisk(stubFile) == true)
                    return true;
            }
            
            return false;
        }


        /// <summary>
        /// Thread entry for _catalogThread, taking the snapshot name as an object. A non-string
        /// argument throws. Engine build and start errors are logged and swallowed, and
        /// _isCataloging is cleared in finally while _catalogEngine stays set.
        /// </summary>
        public void DoCataloging(object objSnapshotName)
        {
            if (!(objSnapshotName is string))
            {
                throw new ArgumentException(ixleVanCommonStrings.snapshotnameisinvalidfor);
            }

            var snapshotName = (String)objSnapshotName;

            try
            {
                _isCataloging = true;

                _catalogEngine = _engineFactory.BuildCatalogingEngine(this, snapshotName, _userLogger);
                _catalogEngine.Start();
            }
            catch (Exception ex)
            {
                _userLogger.WriteMessage(ixleVanCommonStrings.Thefollowingerroroccurredduring, ex.Message);
                _logger.WriteError(ex);
            }
            finally
            {
                _isCataloging = false;
            }
        }
        protected virtual void StatusReady(object sender, EventArgs e)
        {
            // Used when _isNonBatchMode is false. The first status event starts cataloging with an
            // empty snapshot name and later events are ignored.
            if (_isNonBatchMode) return; //In nbd, the catalog can't get the IP address until now.
            if (_hasBeenCataloged)
                return;
            _hasBeenCataloged = true;
            StartCataloging(""); //non null snapshot name are now ignored because vmtoolbox doesn't run quiesce
        }

        /// <summary>
        /// Starts CatalogEngine if cataloging is enabled
        /// </summary>
        public void StartCataloging(object sender, SnapshotCreatedEventArgs e)
        {
            // SnapshotCreated handler that forwards the snapshot name only when _isNonBatchMode is
            // true.
            if (_isNonBatchMode)
            {
                StartCataloging(e.SnapshotName);
            }
        }

        /// <summary>
        /// checks if we should start cataloging
        /// </summary>        
        public bool ShouldCatalog()
        {
            if (!GetUseCataloging())
                return false;
            
            if (SourceVm.GuestFullName.IndexOf("windows", StringComparison.OrdinalIgnoreCase) == -1)
            {
                _userLogger.WriteMessage(ixleVanCommonStrings.Catalog_NotSupported);
                return false;
            }

            var version = _licensingService.GetVersionType();
            if (version != VersionTypes.ENT)
            {
                _userLogger.WriteMessage(ixleVanCommonStrings.SkippingcatalogdatacollectionCataloging); 
                return false;
            }

            // if the vm is open snapshot, we can't use HotAdd
            if(HasOpenSnapshots && CurrentTransportType == JobTaskTransportTypes.Direct)
            {
                _userLogger.WriteMessage(ixleVanCommonStrings.Catalog_FailOver);
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// start cataloging snapshot data through engine
        /// </summary>        
        public void StartCataloging(string snapshotName)
        {
            if (!ShouldCatalog())
                return;

            try
            {
                // The catalog thread is started only when _isNonBatchMode is false, which is the
                // StatusReady path. A failure to start is logged and rethrown to the engine's
                // event caller.
                if (!_isNonBatchMode)
                {
                    // start the catalog thread
                    _logger.WriteMessage("Starting Cataloging with named snapshot:{0}", snapshotName);
                    _catalogThread = new Thread(DoCataloging)
                    {
                        Name = String.Format("CatalogingTask {0}::{1}", Name, ID),
                        IsBackground = true
                    };

                    _catalogThread.Start(snapshotName);
                }
            }
            catch (Exception ex)
            {
                _logger.WriteMessage("Cataloging failed to start. Reason:{0}", ex.Message);
                throw;
            }
        }

        #endregion methods

        #endregion public properties

        #endregion methods

        #endregion IBackupJobTaskBE Members

        #region IJobTaskBE<BackupJobTaskDTO> Members

        System.Type IJobTaskBE<BackupJobTaskDTO>.DTOType
        {
            // The explicit interface members simply return the base class values.
            get { return base.DTOType; }
        }

        bool IJobTaskBE<BackupJobTaskDTO>.IsEmpty
        {
            get { return base.IsEmpty; }
        }

        object IJobTaskBE<BackupJobTaskDTO>.SyncRoot
        {
            get { return base.SyncRoot; }
        }        
        #endregion IJobTaskBE<BackupJobTaskDTO> Members
    }
}
