/*
 * Runs one backup of a physical machine as a task within a parent backup job, from validation
 * through the engine run and optional cataloging to final bookkeeping. Backup drives the run: it
 * builds a live machine node from the stored inventory DTO and loads its disks and agent path. It
 * then waits for the sanity checker and validates licensing and the target repository through
 * ValidateTask. Next, InitializeBackupInformation chooses between a full and a space-saving backup
 * before the backup engine is built and started. Its finally block closes the task: it records
 * times and status, saves and activates the catalog when validation passed and no cancel was seen,
 * pulses _timeoutLock, disposes the engine and node, and decrements the job's shared
 * NonDisposableTasks counter. Save, IsReadyToRun, CreateResourceLocks and OnTaskQueued work from
 * the stored DTO, and Save and IsReadyToRun create their own short-lived nodes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Autofac;
using Microsoft.Practices.EnterpriseLibrary.Caching;
using Zalvitec.BET.ESXHost;
using Zalvitec.BET.ESXHost.Commands;
using Zalvitec.BET.Exceptions;
using Zalvitec.BET.Interfaces;
using Zalvitec.BET.TargetDevice;
using Zalvitec.Common;
using static Zalvitec.Common.DiskInformation;
using Zalvitec.Common.DTO;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.ErrorHandler;
using Zalvitec.Common.Exceptions.Shell;
using Zalvitec.Licensing.CoreLibrary.WCF;
using Zalvitec.Logging;
using Zalvitec.Shell.Interfaces;
using Zalvitec.Threading;
using Zalvitec.ixleVan.Database.DataManager;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Domain.Inventory;
using Zalvitec.ixleVan.Domain.Repositories;
using Zalvitec.ixleVan.Domain.Repositories.Verification;
using static Zalvitec.ixleVan.Domain.VirtualMachines.ParavirtualizationSupport;
using Zalvitec.ixleVan.Exceptions.Domain;
using Zalvitec.ixleVan.Facade;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Cataloging;
using Zalvitec.ixleVan.Facade.Interfaces.Engine;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.Facade.Interfaces.Jobs;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Interfaces.Queues;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Locks.Interfaces;
using Zalvitec.ixleVan.Localization;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.VirtualizationService;

namespace Zalvitec.ixleVan.Domain.Jobs
{
    /// <summary>
    /// Physical-machine specialisation of BackupJobTaskBE: the constructor keeps the inventory DTO,
    /// and each run of Backup builds, uses and disposes a live IPhysicalMachineNodeBE held in
    /// SourcePhysMachine.
    /// </summary>
    public class PhysicalBackupJobTaskBE : BackupJobTaskBE, IPhysicalBackupJobTaskBE
    {
        #region Private Members

        /// <summary>
        /// Inventory DTO the task was created for; unlike SourcePhysMachine it lives for the whole
        /// task, so Save, IsReadyToRun, CreateResourceLocks and OnTaskQueued can use it outside a
        /// run.
        /// </summary>
        private PhysicalMachineInventoryNodeDTO _sourcePhysMachineDTO;
        private IPhysicalDataService _physicalDataService;
        /// <summary>
        /// Set by DoCataloging and read by ActivateCatalog after the run; it stays null when
        /// cataloging was never started, which makes ActivateCatalog return early.
        /// </summary>
        private ICatalogEngine _catalogEngine;
        private readonly IRepositoryService _repositoryService;
        private readonly ICatalogDataManager _catalogDataManager;
        /// <summary>
        /// True only while DoCataloging is inside its try block; IsCataloging reports it.
        /// </summary>
        private bool _isCataloging = false;

        #endregion Private Members

        #region Public Members

        /// <summary>
        /// Live node for the current Backup run: assigned at its start, then disposed and set to
        /// null in its finally block, so it is null before and after a run. ValidateTask,
        /// InitializeBackupInformation and CheckDiskCapacity read it and depend on it being set.
        /// </summary>
        public IPhysicalMachineNodeBE SourcePhysMachine { get; private set; }

        #endregion Public Members

        #region Ctor

        /// <summary>
        /// This Ctor is protected internal because the PhysicalMachineInventoryNodeBE need to pass itself for creating a PhysBackupjob
        /// </summary>
        /// <param name="logger"></param>
        /// <param name="dto"></param>
        /// <param name="sourcePhysMachineEntity"></param>
        /// <param name="backupType"></param>
        /// <param name="backupFlagType"></param>
        /// <param name="transportConfiguration"></param>
        /// <param name="includedDisks"></param>
        /// <param name="licenseValidationType"></param>
        /// <param name="targetRepositoryID"></param>
        /// <param name="backupPolicyBE"></param>
        /// <param name="jobFactory"></param>
        /// <param name="savepointFactory"></param>
        /// <param name="repositoryFactory"></param>
        /// <param name="licensingService"></param>
        /// <param name="taskData"></param>
        /// <param name="lockDescriptorFactory"></param>
        /// <param name="engineFactory"></param>
        /// <param name="repositoryData"></param>
        /// <param name="adapterFactory"></param>
        /// <param name="configurationOptionsService"></param>
        /// <param name="repositoryService"></param>
        /// <param name="catalogDataManager"></param>
        /// <param name="transactionManager"></param>
        /// <param name="diskMountDataManager"></param>
        /// <param name="diskMountWatcher"></param>
        /// <param name="jobCacheManager"></param>
        /// <param name="targetDeviceFactory"></param>
        /// <param name="pvSupportFactory"></param>
        /// <param name="virtualApplianceService"></param>
        /// <param name="inventoryService"></param>
        /// <param name="dependencyManagers"></param>
        /// <param name="physicalDataService"></param>
        protected internal PhysicalBackupJobTaskBE(
            Logger logger,
            BackupJobTaskDTO dto,
            IInventoryNode sourcePhysMachineEntity,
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
            IDiskMountDataManager diskMountDataManager,
            IDiskMountWatcher diskMountWatcher,
            CacheManager jobCacheManager,
            ITargetDeviceFactory targetDeviceFactory,
            PvSupportFactoryMethod pvSupportFactory,
            IVirtualApplianceService virtualApplianceService,
            IInventoryService inventoryService,
            IDependencyManagers dependencyManagers,
            IPhysicalDataService physicalDataService)
            : base(logger, dto, null, sourcePhysMachineEntity, backupType, backupFlagType, transportConfiguration,
            includedDisks, licenseValidationType, targetRepositoryID, backupPolicyBE, jobFactory,
            savepointFactory, repositoryFactory, licensingService, taskData, lockDescriptorFactory, engineFactory,
            repositoryData, adapterFactory, configurationOptionsService, repositoryService, catalogDataManager,
            transactionManager, null, diskMountDataManager,
            diskMountWatcher, jobCacheManager, targetDeviceFactory, pvSupportFactory, virtualApplianceService, inventoryService,
            dependencyManagers)
        {
            // A null entity also fails this type test, so the task cannot be built without a
            // PhysicalMachineInventoryNodeDTO.
            if (!(sourcePhysMachineEntity is PhysicalMachineInventoryNodeDTO))
            {
                throw new Exception("Invalid argument: expected PhysicalMachine");
            }

            _sourcePhysMachineDTO = sourcePhysMachineEntity as PhysicalMachineInventoryNodeDTO;

            _physicalDataService = physicalDataService;
            _repositoryService = repositoryService;
            _catalogDataManager = catalogDataManager;

            // Names the task after the machine at creation; Save may later replace it with the
            // name of a freshly created node.
            DTO.MachineName = sourcePhysMachineEntity.Name;
        }

        #endregion Ctor

        /// <summary>
        /// Pertorms the backup job.
        /// </summary>
        protected override void Backup()
        {
            bool taskValidated = true;

            try
            {
                // Registers this run with the parent job; the matching Interlocked.Decrement in
                // the finally block sets _job.DoneEvent when the count returns to zero.
                // Interlocked is used because the counter lives on the job rather than on this
                // task.
                Interlocked.Increment(ref _job.NonDisposableTasks);

                // Node creation and the two physical data service calls run before any cancel
                // check, so even a canceled task contacts the machine; an exception here goes to
                // the outer catch and the task is marked Failed.
                SourcePhysMachine = CreatePhysMachineNodeBE();

                SourcePhysMachine.Disks =
                    _physicalDataService.GetDisks(SourcePhysMachine.ConnectionDTO);
                SourcePhysMachine.ConnectionDTO.AgentInstallDir =
                    _physicalDataService.GetInstallPath(SourcePhysMachine.ConnectionDTO);
                _logger.WriteSeparator();

                _logger.EnterThread();

                _logger.WriteDebug("About to wait for the sanity checker to notify us it has started.");
                if (!IsCanceled)
                {
                    // Waits at most 20000 ms (20 seconds) for the sanity checker's signal; the
                    // return value is ignored, so the task continues even on timeout, and the wait
                    // is skipped when a cancel has already been requested.
                    _sanityReady.WaitOne(20000);
                }
                _logger.WriteDebug("Sanity checker has notified us it has started, we are continuing to run the task.");

                // Set before the first early return, so the finally block only sees
                // DateTime.MinValue when an exception is thrown before this point.
                StartedOn = DateTime.Now;

                // A cancel here returns straight into the finally block, where the status becomes
                // Canceled and the status event, Save and ActivateCatalog are skipped.
                if (IsCanceled)
                {
                    _userLogger.WriteMessage(
                        string.Format(ixleVanCommonStrings.CancelDetectedExitingTask, 130));
                    Debug += "Cancel flag set; Backup() is ending before the start.";
                    return;
                }
                else
                {
                    _userLogger.WriteMessage(ixleVanCommonStrings.Beginningbackuptaskfor, SourcePhysMachine.Name);
                }

                if (IsCanceled)
                {
                    _userLogger.WriteMessage(
                        string.Format(ixleVanCommonStrings.CancelDetectedExitingTask, 140));
                    Debug += "Cancel flag set; Backup() is ending near the start.";
                    return;
                }

                // Validation runs before any backup information is gathered; on failure
                // taskValidated is cleared so the finally block skips the status event, Save and
                // ActivateCatalog, leaving FailTask to report the failure.
                TaskValidationResult validationResult = ValidateTask();

                if (!validationResult.Result)
                {
                    _userLogger.WriteMessage(string.Format(ixleVanCommonStrings.Taskvalidationfailedfor, Name, validationResult.Message));
                    taskValidated = false;
                    FailTask(validationResult.Message);
                    return;
                }

                BackupTypes type = BackupTypes.Full;
                bool backupInfoSucceed = false;
                try
                {
                    // Failures from InitializeBackupInformation are caught here rather than by the
                    // outer catch so the task is marked Failed with an initialization-specific
                    // message; execution falls through with backupInfoSucceed false, the engine is
                    // never built, and since taskValidated stays true the finally block still
                    // fires the status event and saves.
                    type = InitializeBackupInformation();
                    backupInfoSucceed = true;
                    _userLogger.WriteMessage(ixleVanCommonStrings.Finishedinitializationofbackupinformation);
                }
                catch (Exception ex)
                {
                    _logger.WriteError(ex);
                    _logger.WriteError("StackTrace: {0}", ex.StackTrace);
                    string msg = string.Format(ixleVanCommonStrings.InitializationofBackupJobTaskFailed, SourcePhysMachine.Name, ex.Message);
                    _userLogger.WriteMessage(msg);
                    this.Status.Status = TaskStatusTypes.Failed;
                    this.Status.Error = msg;
                }

                if (backupInfoSucceed)
                {
                    string typeText = type == BackupTypes.Full ? ixleVanCommonStrings.Full : (BackupType == SpaceSavingTechnologyTypes.Incremental ? ixleVanCommonStrings.Incremental : ixleVanCommonStrings.Differential);
                    Logger.Get().WriteDebug(ixleVanCommonStrings.InitializationwassucessfulBackuptype, typeText);
                    string backuptypeMsg;
                    // Chooses the English article for the user message: "An " before the
                    // incremental text, "A " otherwise, and nothing for Japanese or Chinese UI
                    // languages.
                    if (LanguageUtilities.isJapaneseOrChinese())
                    {
                        backuptypeMsg = "";
                    }
                    else if (typeText == ixleVanCommonStrings.Incremental)
                    {
                        backuptypeMsg = "An ";
                    }
                    else
                    {
                        backuptypeMsg = "A ";
                    }
                    _userLogger.WriteMessage(backuptypeMsg + ixleVanCommonStrings.Abackupwillbe, typeText);

                    // The manifest records no space-saving technology whenever a full backup is
                    // chosen, even if the task is configured for incremental or differential;
                    // otherwise it copies the configured type. Example: BackupType Differential
                    // with type Full gives None, and with IncrementalOrDifferential it gives
                    // Differential.
                    if (type == BackupTypes.Full || BackupType == SpaceSavingTechnologyTypes.None)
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

                    // Built after InitializeBackupInformation has created TaskManifest, so the key
                    // and space-saving type set on the manifest are in place before the engine
                    // starts.
                    _engine = _engineFactory.BuildBackupEngine(type, this, _targetRepositoryID, _userLogger);
                    TaskManifest.Key = CreateEncryptionKey();
                    _logger.WriteObject("BackupJobTask sucessfully intialized", this, true);
                    if (IsCanceled)
                    {
                        //The job has been asked to stop.
                        _userLogger.WriteMessage(
                            string.Format(ixleVanCommonStrings.CancelDetectedExitingTask, 150));
                        Debug += "Cancel flag is set.  Backup() is ending before the engine runs.";
                        return;
                    }

                    // Handlers are attached only after the last pre-start cancel check and are
                    // detached in the finally block before the engine is disposed.
                    _engine.StatusReady += StatusReady;
                    _engine.BeforeSnapshotDestroyed += BeforeSnapshotDestroyed;
                    _engine.BeforeFailOver += BeforeFailOver;

                    _engine.Start();
                    // Checked after Start returns, so a cancel during the run leaves Status unset
                    // here; the finally block then records Canceled.
                    if (IsCanceled)
                    {
                        //The job has been asked to stop.
                        _userLogger.WriteMessage(
                            string.Format(ixleVanCommonStrings.CancelDetectedExitingTask, 160));
                        Debug += "Cancel flag is set. ";
                        return;
                    }

                    // Cataloging runs only after Success is set, on this same thread; an exception
                    // escaping StartCataloging reaches the outer catch and turns the status to
                    // Failed.
                    Status.Status = TaskStatusTypes.Success;
                    StartCataloging();
                }
            }
            catch (Exception ex)
            {
                // Any unexpected exception ends the task as Failed with a user-readable message;
                // taskValidated stays true, so the finally block still fires the status event and
                // saves.
                string error = ErrorHandlerBase.ToUserString(ex);
                _userLogger.WriteMessage(error);
                _logger.WriteError(ex);
                this.Status.Status = TaskStatusTypes.Failed;
                this.Status.Error = error;
            }
            finally
            {
                // Covers an exception thrown before StartedOn was assigned, so the saved task gets
                // a real start time.
                if (StartedOn == DateTime.MinValue)
                {
                    Log.WriteError("Backup is done and PhysicalBackupJobTaskBE.StartedOn is DateTime.MinValue.");
                    StartedOn = DateTime.Now;
                }

                // A cancel observed at any point overrides whatever status the run set, including
                // Success.
                this.FinishedOn = this.Status.Completed = DateTime.Now;
                if (IsCanceled)
                {
                    Status.Status = TaskStatusTypes.Canceled;
                }
                this.Status.State = TaskStateTypes.Stopped;
                // Save runs before ActivateCatalog; ActivateCatalog acts only when Status is
                // Success and SavePointId has a value.
                if (taskValidated && !IsCanceled)
                {
                    Debug += "Firing the Status change event.";
                    FireStatusChangeEvent();
                    Save();
                    ActivateCatalog();
                }
                // Pulses a thread waiting on _timeoutLock to signal that the run has ended, and
                // clears IsCanceled under the same lock so a later run starts without a stale
                // cancel.
                using (RetryingTimedLock.Lock(_timeoutLock, "PhysicalBackupJobTaskBE.Backup", "_timeoutLock"))
                {
                    Debug += "PhysicalBackupJobTaskBEBackupJobTaskBE.Backup - Pulsing _timeoutLock";
                    Monitor.Pulse(_timeoutLock);
                    IsCanceled = false;
                    Debug += "PhysicalBackupJobTaskBEBackupJobTaskBE.Backup - Pulsing _timeoutLock done";
                }
                // The engine is null when the run ended before it was built.
                if (_engine != null)
                {
                    _engine.StatusReady -= StatusReady;
                    _engine.BeforeSnapshotDestroyed -= BeforeSnapshotDestroyed;
                    _engine.BeforeFailOver -= BeforeFailOver;
                    _engine.Dispose();
                    _engine = null;
                }
                CloseUserLogForTask();

                _logger.LeaveThread();

                _logger.WriteSeparator();

                // The node belongs to this run and is disposed here; setting the property to null
                // marks that no run is active.
                if (SourcePhysMachine != null)
                {
                    SourcePhysMachine.Dispose();
                }

                SourcePhysMachine = null;

                CompletedRunning = true;

                // Runs after CompletedRunning is set, so when the last task signals DoneEvent its
                // completed state is already recorded.
                if (Interlocked.Decrement(ref _job.NonDisposableTasks) == 0)
                {
                    _job.DoneEvent.Set();
                }

                // Raised last, after all cleanup and the job-level signal.
                FireTaskFinishedEvent();
            }
        }

        /// <summary>
        /// Builds a fresh node from the stored inventory DTO and loads its connection details
        /// through this task. Each call returns a new object the caller must dispose: Backup
        /// disposes its node in the finally block, while Save and IsReadyToRun use using blocks.
        /// The factory result must be a PhysicalMachineNodeBE, otherwise the as cast yields null
        /// and the next call throws.
        /// </summary>
        private IPhysicalMachineNodeBE CreatePhysMachineNodeBE()
        {
            PhysicalMachineNodeBE node = InventoryFactory.CreateNewInventory(_sourcePhysMachineDTO)
                                                 as PhysicalMachineNodeBE;

            node.RetrieveConnectionInfos(this);

            return node;
        }

        /// <summary>
        /// Persists the job to disk.
        /// </summary>
        public override void Save()
        {
            try
            {
                // Connection details are filled only once: while InventorySourceConnectionId is
                // still null, a temporary node supplies the connection id, host, UUID and name.
                // UUID and name are copied even when the node has no connection.
                if (DTO.InventorySourceConnectionId == null)
                {
                    using (IPhysicalMachineNodeBE node = CreatePhysMachineNodeBE())
                    {
                        if (node.ConnectionDTO != null)
                        {
                            DTO.InventorySourceConnectionId = node.ConnectionId;
                            DTO.InventorySourceName = node.ConnectionDTO.Host;
                        }

                        DTO.MachineUUID = node.UUID;
                        DTO.MachineName = node.Name;
                    }
                }

                // The repository id is refreshed on every save.
                DTO.RepositoryId = _targetRepositoryID;

                base.Save();
            }
            catch (Exception ex)
            {
                // Errors while saving are swallowed after being written to the user log, if there
                // is one, so Backup's finally block carries on after a failed save.
                if (_userLogger != null)
                    _userLogger.WriteError(ex);
            }
        }

        /// <summary>
        /// Determines whether this task is readying to run.
        /// </summary>
        public override bool IsReadyToRun()
        {
            // Readiness depends only on whether the physical data service reports the machine
            // idle; the temporary node is disposed when the check returns.
            using (IPhysicalMachineNodeBE physBE = CreatePhysMachineNodeBE())
            {
                return _physicalDataService.IsIdle(physBE.ConnectionDTO);
            }
        }

        /// <summary>
        /// Initializes the backup information.
        /// </summary>
        protected override BackupTypes InitializeBackupInformation()
        {
            _userLogger.WriteMessage(ixleVanCommonStrings.Beginninginitializationofbackupinformation);
            _userLogger.WriteMessage(ixleVanCommonStrings.Retrievingthetasksparentinformation);

            // Decides the backup type in a fixed order, returning Full at the first rule that
            // applies. The rules are: no save points, no successful full, a template without space
            // saving, force-full cases, too many children, changed disk size, failed repository
            // verification, or a differential that grew past its size threshold. Only when all
            // pass does it return IncrementalOrDifferential. It needs SourcePhysMachine set, so it
            // runs inside Backup.
            TemplateVersionID = _job.TemplateID;

            _logger.WriteObject("Retrieved parent job.", _job, true);

            // A new manifest is created on every call; Backup later stores the key and
            // space-saving type on it.
            TaskManifest = ManifestFactory.CreateNewManifest(ParentJobID, ID, SourcePhysMachine.UUID, InventorySourceTypes.PhysicalMachine);

            //Save the Job Template ID for this task, so we can populate the savepoints relationship later
            TaskManifest.JobTemplateID = TemplateVersionID;

            // The template is loaded by the version id taken from the parent job; its retention
            // count, space-saving type, child-count threshold and size-percentage threshold feed
            // the decisions below.
            IBackupJobTemplateBE template = _jobFactory.LoadCurrentBackupJobTemplateByVersionID(TemplateVersionID);
            RetentionPolicySavePoints = template.RetentionPolicySavePoints.Value;

            TemplateID = template.ID;

            _logger.WriteObject("Retrieved template.", template, true);

            _userLogger.WriteMessage(ixleVanCommonStrings.Retrievingsavepointsforany);

            // Save points are looked up by template id and machine UUID, so history is kept per
            // machine within the job template.
            ISavePointBECollection pointBeCollection = _savepointFactory.GetSavePointsByBackupJobTemplateIDAndVmUuid(template.ID, SourcePhysMachine.UUID);

            if (pointBeCollection.Count == 0)
            {
                _logger.WriteDebug("The backup job does not have any existing savepoints associated with it; perform a full backup.");

                // A first backup starts at set index 0.
                TaskManifest.SetIndex = 0;

                return BackupTypes.Full;
            }

            LastSavePoint = pointBeCollection.GetLastSuccessfulFull();
            PreviousSavePoints = pointBeCollection;
            if (LastSavePoint == null)
            {
                // Save points exist but none is a successful full, so there is nothing to build on
                // and numbering restarts at set index 0.
                TaskManifest.SetIndex = 0;
                return BackupTypes.Full;
            }
            _logger.WriteObject("Retrieved last full save point.", LastSavePoint, true);

            //We need this to ensure we compare with the correct savepoint
            //In case we have a SAN snapshot combined with another savepoint
            var lastPrimaryPoint = LastSavePoint.Children.Count > 0 ? LastSavePoint.Children.GetLastSuccessful() : LastSavePoint;
            // The new set index follows the last successful child of the last full, or the full
            // itself when it has no children. Example: a last successful child at set index 3
            // gives 4. The index is assigned before the remaining full-forcing rules, so a forced
            // full still continues the numbering.
            TaskManifest.SetIndex = lastPrimaryPoint.Manifest.SetIndex + 1;
            _logger.WriteObject("Retrieved last successful save point.", lastPrimaryPoint, true);

            if (template.SpaceSavingTechnologyTypes == SpaceSavingTechnologyTypes.None)
            {
                return BackupTypes.Full;
            }

            // Any force case other than None forces a full, and the cases are written to the user
            // log as a comma-separated readable list.
            if (ForceFullBackupCases != ForceBackupCases.None)
            {
                List<string> errors = EnumHelper<ForceBackupCases>.GetReadableList(ForceFullBackupCases);
                _userLogger.WriteMessage(ixleVanCommonStrings.ForceFullBackupTaskLog, string.Join(", ", errors.ToArray()));
                return BackupTypes.Full;
            }

            // Caps the chain length: with a threshold of 5, a full that already has 5 children
            // triggers a new full, while 4 children still allow a space-saving backup.
            if (LastSavePoint.Children.Count >= (template.SpaceSavingCountThreshold))
            {
                _userLogger.WriteMessage(ixleVanCommonStrings.Thebackuphasreachedthe);
                return BackupTypes.Full;
            }

            if (LastSavePoint == null)
            {
                return BackupTypes.Full;
            }

            //The user has changed the disk(s) of the machine.... we are backing up everything.
            if (LastSavePoint.OriginalSizeInMb != (CheckDiskCapacity()))
            {
                _logger.WriteWarning(ixleVanCommonStrings.Disksizehaschanged);
                _userLogger.WriteMessage(ixleVanCommonStrings.Disksizehaschanged);
                return BackupTypes.Full;
            }

            _logger.WriteMessage(ixleVanCommonStrings.Verifyingcontentofrepository);
            _userLogger.WriteMessage(ixleVanCommonStrings.Verifyingcontentofrepository);
            // Verification reads the repository through a cast of the parent job to
            // PhysicalBackupJobBE; missing files and verification errors are each reported to both
            // logs before a full is forced.
            SavePointVerifier verifier = new SavePointVerifier(((PhysicalBackupJobBE)_job).Repository, LastSavePoint, AdapterFactory);
            SavePointVerificationResults verificationResults = verifier.Verify();

            if (!verificationResults.Success)
            {
                if (verificationResults.MissingFiles.Count() > 0)
                {
                    string missingFilesWarning = BuildMissingFileWarning(verificationResults.MissingFiles);
                    _logger.WriteWarning(missingFilesWarning);
                    _userLogger.WriteMessage(missingFilesWarning);
                }

                if (verificationResults.ErrorMessages.Count() > 0)
                {
                    string missignErrorMessagesWarning = BuildFileVerificationErrorWarning(verificationResults.ErrorMessages);
                    _logger.WriteWarning(missignErrorMessagesWarning);
                    _userLogger.WriteMessage(missignErrorMessagesWarning);
                }

                return BackupTypes.Full;
            }

            // Only a differential last point counts toward the size rule; for any other type the
            // current size is 0, so the ratio is 0%. Example: a 300 MB differential over a 1000 MB
            // full gives 30%, which exceeds a threshold of 25 and forces a full. A full with
            // stored size 0 skips the test, which avoids dividing by zero.
            int currentStoredSize = lastPrimaryPoint.SpaceSavingTechTypeID == SpaceSavingTechnologyTypes.Differential ? lastPrimaryPoint.StoredSizeInMb : 0;
            int lastSavedStoredSize = LastSavePoint.StoredSizeInMb;

            if (lastSavedStoredSize != 0)
            {
                if (((double)currentStoredSize / (double)lastSavedStoredSize) * 100 > template.SpaceSavingPercentSizeThreshold)
                {
                    return BackupTypes.Full;
                }
            }

            // Spacesaving backup
            return BackupTypes.IncrementalOrDifferential;
        }

        /// <summary>
        /// Checks the total capacity of the selected disks on the machine.
        /// </summary>
        /// <returns>Total disk capacity of the machine in MB.</returns>
        protected override long CheckDiskCapacity()
        {
            // Sums the capacities of the included disks only, skipping an index beyond the disk
            // list, a disk without volumes, and a disk with any volume spanning more than one
            // extent. Capacities are in KB, and the integer division by 1024 returns whole MB,
            // dropping any remainder. Example: included disks of 2,097,152 KB and 1,048,576 KB
            // give 3,145,728 KB, returned as 3072.
            long size = 0;

            foreach (int diskIndex in IncludedDisks)
            {
                // Indexes past the end are ignored rather than failing, so a selection that no
                // longer matches the machine's disks only lowers the total, which the size
                // comparison in InitializeBackupInformation then treats as a change.
                if (diskIndex >= SourcePhysMachine.Disks.Count)
                {
                    continue;
                }
                if (SourcePhysMachine.Disks[diskIndex].Volumes.Count == 0)
                {
                    continue;
                }
                if (SourcePhysMachine.Disks[diskIndex].Volumes.Any(volume => volume.Extents.Count > 1))
                {
                    continue;
                }
                size += SourcePhysMachine.Disks[diskIndex].CapacityInKb;
            }

            return size / 1024;
        }

        /// <summary>
        /// Validates this task prior to being queued and ran.
        /// </summary>
        /// <returns>True if valid, otherwise false (user message is logged).</returns>
        protected override TaskValidationResult ValidateTask()
        {
            // Machine checks and repository checks run in separate try blocks so each kind of
            // unexpected failure gets its own message. A failed check returns a failed
            // TaskValidationResult with a user message instead of throwing, and success is
            // returned only after every check passes.
            try
            {
                _userLogger.WriteMessage(ixleVanCommonStrings.Startingtaskvalidation);

                #region Check Physical Machine

                //Check that we have a credential for the source physical machine
                if (SourcePhysMachine.ConnectionDTO == null)
                {
                    return new TaskValidationResult(false, string.Format(ixleVanCommonStrings.Connectiontonotfound, SourcePhysMachine.Name));
                }

                // Stores the licence state in _licenseValidationType as a side effect; the task
                // fails unless the feature state is Valid or TrialValid and the host itself is
                // licensed for the feature.
                _licenseValidationType = _licensingService.CheckFeatureState(FeatureTypes.ixleVanResources);
                if ((_licenseValidationType != LicenseValidationType.Valid
                    && _licenseValidationType != LicenseValidationType.TrialValid)
                    || !_licensingService.IsHostLicensedForFeature(SourcePhysMachine.Name, null, FeatureTypes.ixleVanResources))
                {
                    string errorMessage = string.Format(ixleVanCommonStrings.IsNotLicensedForFeature,
                                                        SourcePhysMachine.Name, FeatureTypes.ixleVanResources);
                    return new TaskValidationResult(false,
                        errorMessage);
                }

                //If user does not have all required credentials available for the connection
                if (SourcePhysMachine.ConnectionDTO.Credentials.Count == 0)
                {
                    return new TaskValidationResult(false, string.Format(ixleVanCommonStrings.Credentialsfornotfound, SourcePhysMachine.Name));
                }
                _userLogger.WriteMessage(string.Format(ixleVanCommonStrings.Connectiontowasproperly, SourcePhysMachine.Name));

                // A further per-machine check that passes both the machine name and the connection
                // host to the licensing service.
                if (!_licensingService.CanRunFeatureForMachine(FeatureTypes.ixleVanResources, SourcePhysMachine.Name, SourcePhysMachine.ConnectionDTO.Host))
                {
                    return new TaskValidationResult(false,
                        string.Format(ixleVanCommonStrings.IsNotLicensedForFeature,
                                        SourcePhysMachine.Name, FeatureTypes.ixleVanBackupReplicate));
                }
                _userLogger.WriteMessage(string.Format(ixleVanCommonStrings.isproperlylicensed, SourcePhysMachine.Name));

                #endregion

            }
            catch (Exception ex)
            {
                // Any exception in the machine checks, for example from the licensing service,
                // yields a generic validation failure; the details go only to the user log.
                _userLogger.WriteError(ex);
                return new TaskValidationResult(false, ixleVanCommonStrings.Generaltaskvalidationfailure);
            }

            #region Check Repository

            try
            {
                //Check that we can connect to the targeted repository
                if (!_repositoryData.Exists(_targetRepositoryID))
                {
                    throw new RepositoryNotExistsException(_targetRepositoryID);
                }
                else
                {
                    _targetRepoDTO = _repositoryData.GetRepository(_targetRepositoryID);
                }

                _userLogger.WriteMessage(ixleVanCommonStrings.Testconnectiontorepository, _targetRepoDTO.Name);

                if (_targetRepoDTO.IsDeleted)
                {
                    _userLogger.WriteMessage(ixleVanCommonStrings.TestconnectiontorepositoryFailed, _targetRepoDTO.Name);
                    return new TaskValidationResult(false, ixleVanCommonStrings.Unabletoconnecttorepository);
                }

                //This repository type is only supported when licensed for ixleVan Pro
                if (_targetRepoDTO.Type == RepositoryTypes.NVSD & !_licensingService.IsLicensePro())
                {
                    _userLogger.WriteMessage(ixleVanCommonStrings.NVSDRepoTypeNotSuppoted);
                    return new TaskValidationResult(false, ixleVanCommonStrings.NVSDRepoTypeNotSuppoted);
                }

                //This repository type is only supported when licensed for ixleVan Pro
                if (_targetRepoDTO.Type == RepositoryTypes.DataDomainBoost & !_licensingService.IsLicensePro())
                {
                    _userLogger.WriteMessage(ixleVanCommonStrings.DDBRepoTypeNotSuppoted);
                    return new TaskValidationResult(false, ixleVanCommonStrings.DDBRepoTypeNotSuppoted);
                }


                // The connection test runs through a command adapter created for the source
                // machine, so it checks the repository from the machine's side; the adapter is
                // disposed afterwards. Touch and metadata-read command failures return their own
                // exception messages.
                using (ICommandAdapter sourceAdapter = _physicalDataService.CreateCommandAdapter(SourcePhysMachine.ConnectionDTO))
                {
                    IRepositoryBE repository = _repositoryFactory.CreateRepository(_targetRepoDTO);
                    repository.TestConnection(sourceAdapter);
                }

                _userLogger.WriteMessage(ixleVanCommonStrings.TestconnectiontorepositorySuccess, _targetRepoDTO.Name);

                // Read-only is checked after a successful connection test, so an unreachable
                // read-only repository reports the connection failure instead.
                if (_targetRepoDTO.IsReadOnly)
                {
                    string message = string.Format(ixleVanCommonStrings.Repositoryisnotwritable, _targetRepoDTO.Name, _targetRepoDTO.UserName);
                    _userLogger.WriteMessage(message);
                    return new TaskValidationResult(false, message);
                }
            }
            catch (TouchCommandException ex)
            {
                _userLogger.WriteError(ex);
                return new TaskValidationResult(false, ex.Message);
            }
            catch (MetadataReadCommandException ex)
            {
                _userLogger.WriteError(ex);
                return new TaskValidationResult(false, ex.Message);
            }
            catch (Exception ex)
            {
                _userLogger.WriteError(ex);
                return new TaskValidationResult(false, string.Format(ixleVanCommonStrings.UnabletoconnecttorepositoryValidation,ex.Message));
            }

            #endregion

            _userLogger.WriteMessage(ixleVanCommonStrings.Endingtaskvalidation);

            return new TaskValidationResult(true, ixleVanCommonStrings.ValidationSucceeded);
        }

        protected override List<ILockDescriptor> CreateResourceLocks()
        {
            // Builds one semaphore lock descriptor each for the target repository, this task and
            // the source machine's connection, keyed by their GUIDs. If two of these GUIDs are
            // equal, the duplicate key throws instead of two resources sharing one lock. The
            // machine lock is keyed by ConnectionId, so tasks whose machines share a ConnectionId
            // contend for the same lock. Any failure is written to the user log and rethrown
            // wrapped in a new Exception with the same message.
            Dictionary<Guid, ILockDescriptor> _locks = new Dictionary<Guid, ILockDescriptor>();

            using (Tracer tracer = new Tracer())
            {
                try
                {
                    //Request all required locks
                    //Read locks needed by this task

                    //Repository
                    if (!_locks.ContainsKey(_targetRepositoryID))
                    {
                        _locks.Add(_targetRepositoryID, _lockDescriptorFactory.GetSemaphoreLockDescriptor("REPOSITORY", 0, _targetRepositoryID));
                    }
                    else
                    {
                        throw new Exception("Failure creating repository lock, duplicate ID found." + _targetRepositoryID);
                    }

                    if (!_locks.ContainsKey(this.ID))
                    {
                        _locks.Add(this.ID, _lockDescriptorFactory.GetSemaphoreLockDescriptor("TASK", 0, this.ID));
                    }
                    else
                    {
                        throw new Exception("Failure creating ixleVan task lock, duplicate ID found. " + this.ID);
                    }

                    //Source physical machine
                    if (!_locks.ContainsKey(_sourcePhysMachineDTO.ConnectionId))
                    {
                        ILockDescriptor machineLock = _lockDescriptorFactory.GetSemaphoreLockDescriptor(
                         "PHYSICALMACHINE", 1, _sourcePhysMachineDTO.ConnectionId);

                        // A null descriptor from the factory counts as a failure to get the
                        // machine lock.
                        if (machineLock == null)
                        {
                            throw new Exception("Could not acquire physical machine lock.");
                        }

                        _locks.Add(_sourcePhysMachineDTO.ConnectionId, machineLock);
                    }
                    else
                    {
                        throw new Exception("Failure creating physical machine lock, duplicate ID found: " + _sourcePhysMachineDTO.ConnectionId);
                    }
                }
                catch (Exception ex)
                {
                    _userLogger.WriteError(ex);
                    throw new Exception(ex.Message, ex);
                }
            }

            return new List<ILockDescriptor>(_locks.Values);
        }

        /// <summary>
        /// Subscribed to the engine's StatusReady in Backup; it takes no action for physical
        /// backups.
        /// </summary>
        protected override void StatusReady(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Called by the taskmanager when a task is entered into the queue.
        /// </summary>
        public override void OnTaskQueued()
        {
            // Uses the stored DTO's name because SourcePhysMachine is only created when Backup
            // runs.
            _userLogger.WriteMessage(ixleVanCommonStrings.TaskQueuedForPM, _sourcePhysMachineDTO.Name);
        }

        /// <summary>
        /// Fails over
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void BeforeFailOver(object sender, EventArgs e)
        {
            throw new NotImplementedException("PHYS:BeforeFailOver");
        }

        /// <summary>
        /// Currently not used.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void BeforeSnapshotDestroyed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Start the Catalog.
        /// </summary>
        public void StartCataloging()
        {
            // Gated by the cataloging setting from GetUseCataloging; an exception escaping
            // DoCataloging is logged with its message and rethrown to Backup.
            if (!ShouldCatalog())
                return;

            try
            {
                _logger.WriteMessage("Starting Cataloging");

                DoCataloging();
            }
            catch (Exception ex)
            {
                _logger.WriteMessage("Cataloging failed to start. Reason:{0}", ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Check if should catalog.
        /// </summary>
        /// <returns></returns>
        public bool ShouldCatalog()
        {
            if (!GetUseCataloging())          
                return false;           

            return true;
        }

        /// <summary>
        /// Do the cataloging.
        /// </summary>
        public void DoCataloging()
        {
            try
            {
                // The flag is raised for the duration of the engine build and Start call and
                // cleared in finally whether or not they succeed. _catalogEngine is kept for
                // ActivateCatalog; errors here are written to both logs and not rethrown.
                _isCataloging = true;
                _catalogEngine = _engineFactory.BuildCatalogingEngine(this, _userLogger);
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

        /// <summary>
        /// Is cataloging.
        /// </summary>
        /// <returns></returns>
        public bool IsCataloging()
        {
            return _isCataloging;
        }

        /// <summary>
        /// Activate the catalog.
        /// </summary>
        protected void ActivateCatalog()
        {
            // Activation needs four things: cataloging enabled, an engine from DoCataloging, a
            // Success status and a save point id; if any is missing it returns without refreshing
            // the save point.
            if (!GetUseCataloging())
                return;

            if (_catalogEngine == null)
                return;

            if (!Status.Status.Equals(TaskStatusTypes.Success) || !SavePointId.HasValue)
                return;

            // The engine returns catalogs to be deleted; each non-null entry is marked changed and
            // saved through the catalog data manager.
            List<CatalogDTO> toDeleteCatalogDatas = _catalogEngine.ActivateCatalog(SavePointId.Value);

            if (toDeleteCatalogDatas != null && toDeleteCatalogDatas.Count > 0)
            {
                try
                {
                    foreach (var toDeleteCatalog in toDeleteCatalogDatas)
                    {
                        if (toDeleteCatalog != null)
                        {
                            toDeleteCatalog.MarkChanged();
                            _catalogDataManager.Save(toDeleteCatalog);
                        }
                    }

                    // Pauses 500 ms after the saves, before the save point refresh below.
                    Thread.Sleep(500);
                }

                catch (Exception ex)
                {
                    // Save failures are logged at debug level and do not stop the save point
                    // refresh below.
                    _logger.WriteDebug(ixleVanCommonStrings.Catalog_DataSaveFailed, ex.Message);
                }
            }

            // Converts the nullable id through its string form into a Guid; SavePointId has a
            // value here because of the check above.
            _repositoryService.RefreshSavePoint(new Guid(SavePointId.ToString()));
        }

        /// <summary>
        /// Write the user log header information.
        /// </summary>
        /// <param name="version">The production version.</param>
        protected override void WriteUserLogHeader(Version version)
        {
            base.WriteUserLogHeader(version);
        }

        #region Explicit interface implementations to remove UI requirement

        /// <summary>
        /// These explicit interface members forward to the base class, so callers using
        /// IJobTaskBE&lt;BackupJobTaskDTO&gt; see the same values as the class itself.
        /// </summary>
        System.Type IJobTaskBE<BackupJobTaskDTO>.DTOType
        {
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

        #endregion
    }
}
