/*
 * Runs one virtual machine backup job from start to finish. Start prepares the source VM with
 * connection, property, vMotion lock, mount, appliance, space, power and snapshot checks, and then
 * takes a new snapshot. RunShellCommands then tries the job's transports in order, each through
 * RunShellCommandsHelper, which builds the batch command via the abstract BuildBackupCommand and
 * ApplyPreviousManifest and runs it with retries. A Pass or Canceled result stops the transport
 * walk, and AfterRunningShellCommands then removes the snapshot and, unless canceled, writes a
 * savepoint in one database transaction. FinallyCleanup, run from a finally block, records the job
 * status and releases snapshots, filter files and locks, using state kept in instance fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Zalvitec.BET.ESXHost;
using Zalvitec.BET.ESXHost.Commands;
using Zalvitec.BET.ReturnTypes;
using Zalvitec.BET.TargetDevice;
using Zalvitec.BET.Windows;
using Zalvitec.Common;
using Zalvitec.Common.ErrorHandler.BET;
using Zalvitec.Common.Exceptions;
using Zalvitec.Common.Exceptions.Shell;
using Zalvitec.Common.Types;
using Zalvitec.Licensing.CoreLibrary.WCF;
using Zalvitec.Logging;
using Zalvitec.Shell.Commands.Unix;
using Zalvitec.Shell.DependencyManagement;
using Zalvitec.Shell.Interfaces;
using Zalvitec.TaskFramework;
using Zalvitec.Vmware.Exceptions;
using Zalvitec.Vmware.Vim;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Domain.Engine.FilterFile;
using Zalvitec.ixleVan.Domain.Engine.HotAdd;
using Zalvitec.ixleVan.Domain.Engine.Savepoint;
using Zalvitec.ixleVan.Domain.Inventory;
using Zalvitec.ixleVan.Exceptions.Domain;
using Zalvitec.ixleVan.Exceptions.Facade;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.Facade.Interfaces.Jobs;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Facade.Interfaces.VirtualMachines;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Facade.VirtualMachine;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.VirtualizationService.Vmware;
using ManagedObjectReference = Zalvitec.Vmware.Vim20.ManagedObjectReference;
using Vim50 = Zalvitec.Vmware.Vim50;

namespace Zalvitec.ixleVan.Domain.Engine
{
    /// <summary>
    /// Base engine for virtual machine backups that runs the shell backup command, trying each configured transport in turn.
    /// </summary>
    abstract class VmBackupEngineBase : BackupEngineBase
    {
        /// <summary>
        /// Disk configurations of the backup snapshot. CreateSnapshot fills them only when the VM
        /// supports CBT, and Start resets them to null at the beginning of each run.
        /// BackupTaskEnded reads them through GetSnapshotChangeId, which falls back to "*" while
        /// this is null.
        /// </summary>
        private IEnumerable<IVirtualMachineDiskConfig> _snapshotDiskConfigs;

        /// <summary>
        /// Read once per engine instance from app config, with a default of false. When true,
        /// RunShellCommands may add SAN and HotAdd to the transport list, RunSanShellCommand tries
        /// SAN even on a virtual local machine, and CheckMountedDisks takes its local-VM branch in
        /// any context.
        /// </summary>
        private readonly bool _forceSanAndHotAdd = AppConfigHelper.GetValue("ForceSanAndHotAdd", false);

        /// <summary>
        /// Set by CheckQuiescedW2K8Backup at the end of BeforeRunningShellCommands. When true, a
        /// COS attempt in RunLanShellCommand fails at once, UpdateManifestFilenamesDueToQuiescing
        /// rewrites manifest source files from _normalized, and ABM header devices use the
        /// normalized stub path.
        /// </summary>
        protected bool _quiescedWin2K82k12Backup;

        /// <summary>
        /// Each FilterFileGenerator created by GetFilterFile is kept here so FinallyCleanup can
        /// remove its filter files. Dispose sets the list to null, and FinallyCleanup checks for
        /// that before looping.
        /// </summary>
        private List<FilterFileGenerator> _fileGeneratorList = new List<FilterFileGenerator>();
        /// <summary>
        /// Maps source file names to replacement names. It is read only while
        /// _quiescedWin2K82k12Backup is true and is not assigned in this class. A null value at
        /// that point makes the foreach in UpdateManifestFilenamesDueToQuiescing throw.
        /// </summary>
        protected StringDictionary _normalized;
        /// <summary>
        /// Maps a normalized snapshot file name to the stub file name of the matching source disk;
        /// FindSourceVmMixedDiskByName adds to it and CorrectBaseDiskPath reads it.
        /// StringDictionary stores keys in lowercase, so lookups ignore case, and Add throws when
        /// the same key is added twice.
        /// </summary>
        protected StringDictionary _baseDisksToCorrect;

        /// <summary>
        /// Resource key for the backup type. StampNotes looks it up in the localized strings and
        /// uses the raw value when no resource matches.
        /// </summary>
        protected abstract string BackupTypeFriendlyName { get; }

        /// <summary>
        /// Called by RunShellCommandsHelper right after BuildBackupCommand and before the cancel
        /// check and ApplyManifestDependentArguments. Anything it sets on the command's disks is
        /// therefore in place when each disk's ChangeID is read for filter files.
        /// </summary>
        protected abstract void ApplyPreviousManifest(params ShellCommandVmbatchBackup[] backupCommands);

        /// <summary>
        /// Called once per transport attempt, so each attempt gets a new command. A command with no
        /// disks makes RunShellCommandsHelper fail the attempt with TheVmHasNoDisks. AddVddkCommand
        /// and AddFlatCommand are the helpers here that append disks.
        /// </summary>
        protected abstract ShellCommandVmbatchBackup BuildBackupCommand();

        /// <summary>
        /// Signature of the adapter Execute call that ProtectedShellExecute wraps. The returned
        /// object is either a BackupResults or a string, and RunSingleShellCommand tells the two
        /// apart.
        /// </summary>
        private delegate object ShellAction(ShellCommand cmd);

        #region Constructor/Destructor

        /// <summary>
        /// Passes every dependency to BackupEngineBase; the fields of this class keep their
        /// initializers and are otherwise filled during Start.
        /// </summary>
        internal VmBackupEngineBase(IBackupJobTaskBE backupJobTask, Guid targetRepositoryID, Loggers.IUserLogger userLogger,
            IRepositoryFactory repositoryFactory, ISavePointFactory savePointFactory, IDatabaseTransactionManager dbTransactionManager,
            IRepositoryFileCleanupDataManager repoFileCleanupData, ITargetDeviceFactory targetDeviceFactory, Shell.Interfaces.IAdapterFactory adapterFactory,
            Logger systemLogger, ILicensingService licensingService, IInventoryService inventoryService, BET.Interfaces.IDependencyManagers dependencyManagers)
            : base(backupJobTask, targetRepositoryID, userLogger, repositoryFactory, savePointFactory, dbTransactionManager, repoFileCleanupData, targetDeviceFactory, adapterFactory, systemLogger, licensingService, inventoryService, dependencyManagers)
        {
        }

        /// <summary>
        /// Clears the cleanup map only on an explicit dispose. On both the disposing and finalizer
        /// paths it drops the job task and the filter generator list, then lets the base class
        /// release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Free other state (managed objects).
            if (disposing && _repositoryFileCleanupDtos != null)
            {
                _repositoryFileCleanupDtos.Clear();
            }

            _backupJobTask = null;
            _fileGeneratorList = null;

            base.Dispose(disposing);
        }

        #endregion Constructor/Destructor

        #region Methods

        protected IVirtualMachineNodeBE SourceVm
        {
            get { return BackupJobTask.SourceVm; }
        }

        /// <summary>
        /// Indexes into SourceVm.Disks; TotalSizeOfDisksOnMachine ignores indexes at or past the
        /// disk count, while CheckHostFreeSpace only visits existing indexes.
        /// </summary>
        protected List<int> IncludedDisks
        {
            get { return BackupJobTask.IncludedDisks; }
        }

        /// <summary>
        /// Runs the whole backup under one RunBackupTask that acts as parent for the per-disk
        /// progress tasks. CheckBackupResults throws on a null or Fail result, so
        /// AfterRunningShellCommands only runs for Pass or Canceled. FinallyCleanup runs in every
        /// case and receives the snapshot reference and the results, which are still null if
        /// preparation threw.
        /// </summary>
        public override void Start()
        {
            using (Task backupTask = new RunBackupTask(BackupJobTask))
            {
                // Must be set before any shell command runs, because BackupTaskStarted creates
                // each per-disk BackupTask under it; FinallyCleanup clears it again.
                _parentBackupTask = backupTask;
                BackupJobTask.HookupTaskHandlers(backupTask);

                // Receives the snapshot reference from CreateSnapshot. RemoveSnapshot sets it to
                // null once removal succeeds, so FinallyCleanup only removes a snapshot that is
                // still outstanding.
                ManagedObjectReference wasDiskFrozen = null;
                _snapshotDiskConfigs = null;//reset any data from previous runs

                // Copy of the VM configuration taken in CheckQuiescing, which RemoveSnapshot puts
                // back on SourceVm when it finishes.
                IVirtualMachineConfig clonedVMConfiguration = null;
                BackupResults backupResults = null;
                try
                {
                    BeforeRunningShellCommands(backupTask, ref wasDiskFrozen, ref clonedVMConfiguration);

                    // Don't retry.  Just fail it and move on.
                    backupResults = RunShellCommands(backupTask);
                    CheckBackupResults(backupResults);

                    AfterRunningShellCommands(backupTask, ref wasDiskFrozen, ref clonedVMConfiguration, backupResults.Status);
                }
                finally
                {
                    FinallyCleanup(backupTask, ref wasDiskFrozen, backupResults);
                }
            }
        }

        /// <summary>
        /// Sums CapacityInKB over the included disks and skips any index past the last disk. For
        /// example, with disks of 100 and 200 KB and IncludedDisks {0, 1, 5}, index 5 is skipped
        /// and the result is 300.
        /// </summary>
        protected override long TotalSizeOfDisksOnMachine()
        {
            return
                (BackupJobTask.IncludedDisks.Where(diskIndex => diskIndex < SourceVm.Disks.Count).Sum(diskIndex => SourceVm.Disks[diskIndex].CapacityInKB));
        }

        /// <summary>
        /// Prepares the source VM in a fixed order: fresh connection info first, then property
        /// refreshes, the vMotion lock, appliance, space, power and snapshot checks, and only then
        /// the new snapshot. Because of this order, a failed check throws before any snapshot
        /// exists. A cancel seen at the start or after the snapshot returns early without throwing.
        /// </summary>
        private void BeforeRunningShellCommands(Task task, ref ManagedObjectReference wasDiskFrozen, ref IVirtualMachineConfig clonedVMConfiguration)
        {
            if (IsCanceled)
            {
                SystemLogger.WriteMessage(string.Format(ixleVanCommonStrings.CancelDetectedExitingTask, 10));
                return;
            }

            // Update the Connection info for the Source and its host right off the bat.
            ExecuteTask(SourceVm.RetrieveConnectionInfos, task, 2);
            // Stops with HostCredentialsMissingException, naming the parent host, when connection
            // retrieval produced no preferred connection; AddVddkCommand and the filter generators
            // later read PreferredConnection.
            if (SourceVm.PreferredConnection == null)
            {
                throw new HostCredentialsMissingException(SourceVm.ParentHostSystemNodeBE.Name);
            }
            ExecuteTask(SourceVm.ParentHostSystemNodeBE.RetrieveConnectionInfos, task, 2);

            // Check if the vm is running over VC and can be vmotioned.
            if (!SourceVm.IsTemplate)
            {
                ExecuteTask(SourceVm.PerformVmotionCheck, task, 2);
            }

            // Update the vm and host properties.
            ExecuteTask(SourceVm.RetrieveFullProperties, task, 3);
            ExecuteTask(SourceVm.ParentHostSystemNodeBE.RetrieveFullPropertiesWithoutVMs, task, 3);

            // Locks the VM against vMotion before the checks and the snapshot.
            // AfterRunningShellCommands releases the lock, and so does FinallyCleanup, which runs
            // even when preparation throws.
            LockVmforvMotion(true, SourceVm);

            ExecuteTask(SourceVm.RetrieveVMBiosConfig, task, 1);

            // CheckMountedDisks returns at once unless the transport already stored on the job
            // task is HotAdd.
            ExecuteTask(CheckMountedDisks, task, 3);

            // When the appliance connection can be set up and the job uses neither automatic
            // transport selection nor a local run, the appliance is validated and then given the
            // binaries. In automatic mode, a configured appliance that cannot be reached only
            // produces a warning.
            if (SetupVaConnection(_backupJobTask.SourceVirtualAppliance))
            {
                if (!_backupJobTask.UseAutoTransportSelection() && !_backupJobTask.RunLocal())
                {
                    ExecuteTask(CheckVaValidity, task, 1);

                    // Inject our binaries into the Va.
                    ExecuteTask(InjectVaBinaries, task, 1);
                }
            }
            else if (_backupJobTask.UseAutoTransportSelection() && _backupJobTask.SourceVirtualAppliance != null)
            {
                UserLogger.WriteWarning(string.Format(ixleVanCommonStrings.VirtualApplianceCouldNotConnect_AutoMode, _backupJobTask.SourceVirtualAppliance.Name));
            }

            // Throws HostInMaintenanceModeException, and does so before the free-space and
            // snapshot steps run.
            CheckHostMaintenanceMode();

            // Check the destination free space.
            ExecuteTask(CheckRepositoryFreeSpace, task, 3);

            // Check for powered-on VMs.
            CheckPoweredOnVms();

            // Check the host free space.
            ExecuteTask(CheckHostFreeSpace, task, 1);

            // Check the snapshots
            CheckSnapshots(task);

            // Check/Sync quiescing.
            CheckQuiescing(out clonedVMConfiguration);

            // Create snapshot
            CreateSnapshot(task, ref wasDiskFrozen);

            // A fresh cleanup map per run. RunSingleShellCommand adds one entry per command ID,
            // and FinallyCleanup passes the map to CleanupRepositoryFiles.
            _repositoryFileCleanupDtos = new Dictionary<Guid, RepositoryFileCleanupDTO>();

            // The snapshot reference is already set when this cancel is seen, so FinallyCleanup
            // can still remove the snapshot.
            if (IsCanceled)
            {
                SystemLogger.WriteMessage(string.Format(ixleVanCommonStrings.CancelDetectedExitingTask, 20));
                return;
            }

            // Runs after CreateSnapshot has refreshed the snapshot info, since it reads the root
            // snapshot's Quiesced flag.
            CheckQuiescedW2K8Backup();
        }

        /// <summary>
        /// Finishes a passed or canceled backup. It checks retention, then opens one database
        /// transaction that removes the temporary snapshot, rewrites quiesced manifest names,
        /// writes and verifies the savepoint unless canceled, and records repository files to
        /// remove. Any exception other than RollbackTransactionException rolls back before
        /// rethrowing, and the vMotion lock is released in both cases. Progress is set to 100 only
        /// when every step succeeded.
        /// </summary>
        private void AfterRunningShellCommands(Task task, ref ManagedObjectReference wasDiskFrozen, ref IVirtualMachineConfig clonedVMConfiguration, BackupResults.StatusType statusType)
        {
            // Save the log message checkpoint to the database.  Dont save the save point yet.
            SystemLogger.ResetCheckpoint();

            // Check the retention policy
            ExecuteTask(CheckRetentionPolicy, task, 3); // Set the max retention here.

            // Everything from here up to CommitTransaction shares this transaction, so a failure
            // in any step rolls back the database writes of the steps before it.
            _databaseTransactionManager.BeginTransaction();
            try
            {
                // Remove temporary quiesce snapshot
                RemoveSnapshot(task, ref wasDiskFrozen, clonedVMConfiguration);

                // Rewrites manifest source names before StampSavepoint builds the savepoint from
                // the job task.
                UpdateManifestFilenamesDueToQuiescing();

                // Write savepoint to database
                if (statusType != BackupResults.StatusType.Canceled)
                {
                    StampSavepoint(task);

                    // Verify savepoint files.
                    ExecuteTask(VerifySavepointFiles, task, 3);
                }

                RemoveRepositoryFilesFromDb(_repositoryFileCleanupDtos, statusType);

                _databaseTransactionManager.CommitTransaction();
            }
            catch (RollbackTransactionException exception)
            {
                // RollbackTransactionException is only logged and rethrown, without calling
                // RollbackTransaction.
                SystemLogger.WriteError(exception);
                throw;
            }
            catch (Exception exception)
            {
                _databaseTransactionManager.RollbackTransaction();
                SystemLogger.WriteError(exception);
                throw;
            }
            finally
            {
                // Released here and again in FinallyCleanup; the later call covers runs that never
                // reach this method.
                LockVmforvMotion(false, SourceVm);
            }

            task.SetStatus(100);
        }

        /// <summary>
        /// Runs from Start's finally block whether or not the backup threw. It first maps the
        /// result status onto the job status, leaving the status unchanged when results are null,
        /// because StampNotes and SetBackupEvent write that status out. It then removes the
        /// snapshot if it is still set, filter files, helper snapshots, repository files and the
        /// open per-disk task. The snapshot, filter file and helper snapshot steps catch and log
        /// their own failures, so the later steps still run.
        /// </summary>
        private void FinallyCleanup(Task task, ref ManagedObjectReference wasDiskFrozen, BackupResults backupResults)
        {
            if (backupResults != null)
            {
                switch (backupResults.Status)
                {
                    case BackupResults.StatusType.Canceled:
                        _backupJobTask.Status.Status = TaskStatusTypes.Canceled;
                        break;
                    case BackupResults.StatusType.Fail:
                        _backupJobTask.Status.Status = TaskStatusTypes.Failed;
                        break;
                    case BackupResults.StatusType.Pass:
                        _backupJobTask.Status.Status = TaskStatusTypes.Success;
                        break;
                    default:
                        break;
                }
            }

            // Notes are stamped only for jobs with the UseChangedBlockTracking flag; the VM event
            // is posted for every job.
            if ((_backupJobTask.BackupFlagType & BackupFlagTypes.UseChangedBlockTracking) == BackupFlagTypes.UseChangedBlockTracking)
            {
                ExecuteTask(StampNotes, task, 1);
            }
            ExecuteTask(SetBackupEvent, task, 2);

            // Remove the temporary quiesce snapshot.
            try
            {
                // Still set only when RemoveSnapshot did not run or threw before clearing it, such
                // as after a failed backup or a failed preparation step.
                if (wasDiskFrozen != null)
                {
                    SourceVm.RemoveSnapshot(wasDiskFrozen, false, task);
                }
            }
            catch (Exception ex)
            {
                SystemLogger.WriteWarning(ixleVanCommonStrings.Couldnotclosesnapshotin, ex.Message);
            }

            // Cleanup Changed Block Tracking files
            try
            {
                if (_fileGeneratorList != null)
                {
                    foreach (FilterFileGenerator filterFileGenerator in _fileGeneratorList)
                    {
                        filterFileGenerator.CleanUpFilterFiles();
                    }
                }
            }
            catch (Exception ex)
            {
                SystemLogger.WriteWarning(ixleVanCommonStrings.CouldnotcleanupCBT, ex.Message);
            }

            // Get rid of the old helper snapshots.
            try
            {
                ExecuteTask(SourceVm.RemoveConsolidatedHelperSnapshots, task, 2);
            }
            catch (Exception ex)
            {
                SystemLogger.WriteWarning(ixleVanCommonStrings.Couldnotclosehelpersnapshot, ex.Message);
            }

            // Cleanup any remote/invalid repository files
            BackupEngineBase.CleanupRepositoryFiles(_repositoryFileCleanupDtos, TargetRepository);

            // A per-disk task left open, for example when a command stopped before BackupTaskEnded
            // fired, is disposed here.
            if (_currentBackupTask != null)
            {
                _currentBackupTask.Dispose();
                _currentBackupTask = null;
            }

            LockVmforvMotion(false, SourceVm);

            // Detaches the handler that RemoveSnapshot attached; removing a handler that was never
            // attached has no effect.
            SourceVm.BeforeSnapshotDestroyed -= OnBeforeSnapShotDestroyed;
            BackupJobTask.UnHookTaskHandlers(task);
            _parentBackupTask = null;
        }

        /// <summary>
        /// Walks the job's transport list in order until an attempt returns Pass or Canceled, and
        /// returns the last result, or null when the list is empty. With more than one transport,
        /// each failed attempt switches the job to LAN failover and raises OnBeforeFailOver, unless
        /// the appliance connection failed, which ends the walk. For example, with [San, Lan] and a
        /// failed SAN run, the LAN attempt runs with isFailover set to true.
        /// </summary>
        private BackupResults RunShellCommands(IProgressable task)
        {
            BackupResults backupResults = null;
            bool isFailover = false;

            // When forced, add SAN and HotAdd to the transport list.
            if (_forceSanAndHotAdd)
            {
                // Only applies with automatic or advanced transport selection. The list is changed
                // in place, so the added entries stay on the job task.
                if (_backupJobTask.UseAutoTransportSelection() || _backupJobTask.UseAdvancedTransport())
                {
                    UserLogger.WriteMessage(ixleVanCommonStrings.ForceSanAndHotAddflagsettotrue);
                    int indexOf2 = _backupJobTask.TransportList.IndexOf(JobTaskTransportTypes.San);
                    if (indexOf2 >= 0)
                    {
                        _backupJobTask.TransportList.Insert(indexOf2 + 1, JobTaskTransportTypes.HotAdd);
                    }
                    else
                    {
                        indexOf2 = _backupJobTask.TransportList.IndexOf(JobTaskTransportTypes.HotAdd);
                    }

                    if (indexOf2 >= 0)
                    {
                        _backupJobTask.TransportList.Insert(indexOf2, JobTaskTransportTypes.San);
                    }
                    else
                    {
                        _backupJobTask.TransportList.Insert(0, JobTaskTransportTypes.San);
                        _backupJobTask.TransportList.Insert(1, JobTaskTransportTypes.HotAdd);
                    }
                }
            }

            UserLogger.WriteMessage(string.Format(ixleVanCommonStrings.Localmachineisa0, _backupJobTask.IsLocalMachinePhysical ? ixleVanCommonStrings.physical : ixleVanCommonStrings.Virtual));

            foreach (JobTaskTransportTypes transport in _backupJobTask.TransportList)
            {
                switch (transport)
                {
                    case JobTaskTransportTypes.San:
                        backupResults = RunSanShellCommand(task);
                        break;

                    case JobTaskTransportTypes.HotAdd:
                        backupResults = RunHotAddShellCommand(task);
                        break;

                    // Lan, Nbd and VddkHeader share one path. The transport type is stored before
                    // the attempt, and RunLanShellCommand may replace it with COS.
                    case JobTaskTransportTypes.Lan:
                    case JobTaskTransportTypes.Nbd:
                    case JobTaskTransportTypes.VddkHeader:
                        BackupJobTask.CurrentTransportType = transport;
                        backupResults = RunLanShellCommand(task, isFailover);
                        break;
                }

                // A Canceled result also stops the walk, so no later transport is tried after a
                // cancel.
                if (backupResults != null && (backupResults.Status == BackupResults.StatusType.Pass || backupResults.Status == BackupResults.StatusType.Canceled))
                {
                    break;
                }

                if (_backupJobTask.TransportList.Count > 1)
                {
                    // Compared by message text: RunSingleShellCommand sets this message on a
                    // socket failure in appliance context, and the remaining transports are then
                    // skipped.
                    if (backupResults != null && backupResults.Message == ixleVanCommonStrings.VaConnectionFailed_UnmountDisks)
                    {
                        break;
                    }

                    // From here on, each later attempt is logged as a failover pass.
                    isFailover = true;
                    BackupJobTask.SetFailoverToLan();
                    OnBeforeFailOver(this, new EventArgs());
                }
            }

            return backupResults;
        }

        /// <summary>
        /// Tries the SAN transport once for a non-template VM, and only when the local machine is
        /// physical or the force flag is set and the license is Retail. A template or a missing
        /// license returns Fail with a logged reason. A virtual local machine without the force
        /// flag returns the default Fail result without logging. On a failed run, the attempt's
        /// cleanup records are pruned and its manifest files deleted before the next transport.
        /// </summary>
        private BackupResults RunSanShellCommand(IProgressable task)
        {
            // Starts as Fail so that every early return reports failure; only
            // RunShellCommandsHelper can turn it into Pass.
            var results = new BackupResults
            {
                Status = BackupResults.StatusType.Fail,
                Message = "Unknown error during backup."
            };

            if (SourceVm.IsTemplate)
            {
                results.Message = ixleVanCommonStrings.StatusTemplatesNotSupportedUsingVddkAdv;
                UserLogger.WriteMessage(results.Message);
                return results;
            }

            if (_backupJobTask.IsLocalMachinePhysical || _forceSanAndHotAdd)
            {
                var version = _licensingService.GetVersionType();
                // A null version is treated like any non-Retail version and takes the unlicensed
                // branch.
                if (version != null && version == VersionTypes.Retail)
                {
                    UserLogger.WriteMessage(ixleVanCommonStrings.Backuptaskwillattemptto);

                    // Set before the helper runs, so BuildBackupCommand and AddVddkCommand see SAN
                    // as the current transport.
                    BackupJobTask.CurrentTransportType = JobTaskTransportTypes.San;

                    results = RunShellCommandsHelper(task);
                    SystemLogger.WriteObject("Return value from RunShellCommandsHelper (SAN)", results);

                    if (results != null && results.Status == BackupResults.StatusType.Pass)
                    {
                        return results;
                    }

                    UserLogger.WriteWarning(ixleVanCommonStrings.BackuptaskusingVDDKSAN, results != null ? results.Message.Trim() : ixleVanCommonStrings.Unknownerrorduringbackup);

                    // PruneRepositoryFileCleanupDtos and CleanupAfterLanFreeAttempt run before the
                    // next transport; the latter deletes each manifest entry's file from the
                    // repository and resets the file maps.
                    PruneRepositoryFileCleanupDtos();
                    CleanupAfterLanFreeAttempt();
                }
                else
                {
                    results.Message = ixleVanCommonStrings.NotlicensedtouseLAN;
                    UserLogger.WriteMessage(results.Message);
                }
            }

            return results;
        }

        /// <summary>
        /// Tries HotAdd once for a non-template VM. The attempt is skipped with a warning when
        /// SourceVm.IsRunningRanger is true outside appliance context on a virtual local machine,
        /// or when any disk's SCSIID contains IDE. Skipped and failed attempts, though not the
        /// template case, end with the compatibility warning; a passed attempt returns before it.
        /// </summary>
        private BackupResults RunHotAddShellCommand(IProgressable task)
        {
            var results = new BackupResults
            {
                Status = BackupResults.StatusType.Fail,
                Message = "Unknown error during backup."
            };

            if (SourceVm.IsTemplate)
            {
                results.Message = ixleVanCommonStrings.StatusTemplatesNotSupportedUsingVddkAdv;
                UserLogger.WriteMessage(results.Message);
                return results;
            }

            if (_backupJobTask.TaskContext != ExecutionContext.VirtualAppliance
                && !_backupJobTask.IsLocalMachinePhysical
                && SourceVm.IsRunningRanger)
            {
                results.Message = ixleVanCommonStrings.SkippingVDDKHotaddVMware;
                UserLogger.WriteWarning(results.Message);
            }
            else if (SourceVm.Disks.Exists(disk => disk.SCSIID.Contains("IDE")))
            {
                // IDE disks are detected by the text IDE inside the SCSIID; CheckMountedDisks and
                // CheckQuiescedW2K8Backup use the same test.
                results.Message = ixleVanCommonStrings.SkippingVDDKHotaddVMwareIDE;
                UserLogger.WriteWarning(results.Message);
            }
            else
            {
                UserLogger.WriteMessage(_backupJobTask.TaskContext == ExecutionContext.LocalMachine ? ixleVanCommonStrings.BackuptaskwillattemptHotAdd : ixleVanCommonStrings.BackuptaskwillattemptVAHotAdd);

                // Set before RunShellCommandsHelper so that its finally block sees HotAdd and
                // unmounts the first disk's device.
                BackupJobTask.CurrentTransportType = JobTaskTransportTypes.HotAdd;

                // Clean up stale HotAdd locks.
                HotAddHelper.CleanUpStaleLocks();

                results = RunShellCommandsHelper(task);
                SystemLogger.WriteObject("Return value from RunShellCommandsHelper (HotAdd)", results);

                if (results != null && results.Status == BackupResults.StatusType.Pass)
                {
                    return results;
                }

                UserLogger.WriteWarning(_backupJobTask.TaskContext == ExecutionContext.LocalMachine ? ixleVanCommonStrings.BackuptaskusingVDDKHot : ixleVanCommonStrings.BackuptaskusingVAVDDKHotAdd, results != null ? results.Message.Trim() : ixleVanCommonStrings.Unknownerrorduringbackup);

                PruneRepositoryFileCleanupDtos();
                CleanupAfterLanFreeAttempt();
            }

            UserLogger.WriteWarning(ixleVanCommonStrings.Checkthemanualforcompatibility);

            return results;
        }

        /// <summary>
        /// Chooses between a VDDK LAN run and a COS run. An ESX parent host or a missing host
        /// connection keeps the transport that RunShellCommands set, while any other case switches
        /// the job to COS. A COS run is refused for quiesced Windows Server 2008/2012 backups
        /// before any command is built.
        /// </summary>
        private BackupResults RunLanShellCommand(IProgressable task, bool isFailover)
        {
            bool isHostNodeESX = SourceVm.ParentHostSystemNodeBE.GetHostType() == HostTypes.ESX;
            // For example, a non-ESX host that has a host connection goes to COS, while an ESX
            // host, or a host without credentials, stays on the LAN transport type.
            if (isHostNodeESX || SourceVm.HostConnection == null)
            {
                if (SourceVm.HostConnection == null && !isHostNodeESX)
                {
                    UserLogger.WriteMessage(ixleVanCommonStrings.Hostcredentialsnotprovidedfor);
                }

                UserLogger.WriteMessage(_backupJobTask.TaskContext == ExecutionContext.LocalMachine ? ixleVanCommonStrings.Backuptaskwillbeattempted : ixleVanCommonStrings.BackuptaskwillbeattemptedVALan);
            }
            else
            {
                if (_quiescedWin2K82k12Backup)
                {
                    // isFailover only changes the transport label inside the message.
                    string errorMessage = string.Format(ixleVanCommonStrings.ApplicationQuiescingNotSupportedOnWindows2008Backups, isFailover ? "Failover to COS" : "COS");
                    UserLogger.WriteMessage(errorMessage);
                    return new BackupResults
                    {
                        Message = errorMessage,
                        Status = BackupResults.StatusType.Fail,
                    };
                }

                UserLogger.WriteMessage(ixleVanCommonStrings.BackuptaskwillbeattemptedCOS);

                BackupJobTask.CurrentTransportType = JobTaskTransportTypes.COS;
            }

            // If VM is Windows Server 2008 and the host is 4.1 or greater log a W2K8 message.
            if (SourceVm.Quiesce && SourceVm.GuestFullName.Contains("Windows Server 2008") && new Version(SourceVm.ParentHostSystemNodeBE.Version) >= new Version("4.1"))
            {
                // The label is VDDK or COS by UseVddk. The flag text reads Enabled only when
                // UseVddk is true and SetDiskUuidFlagState returns true.
                string transport = _backupJobTask.UseVddk ? "VDDK" : "COS";
                string flag = SourceVm.SetDiskUuidFlagState(_backupJobTask.UseVddk) && _backupJobTask.UseVddk ? ixleVanCommonStrings.Enabled : ixleVanCommonStrings.Disabled;
                UserLogger.WriteWarning(string.Format(ixleVanCommonStrings.WindowsServer2008OSdetected, flag, transport));
            }

            BackupResults results = RunShellCommandsHelper(task);
            SystemLogger.WriteObject(string.Format("Return value from RunShellCommandsHelper ({0})", isFailover ? "LAN failover pass" : "LAN pass"), results);
            return results;
        }

        /// <summary>
        /// Runs one transport attempt: it builds the command, applies the previous manifest,
        /// honours a cancel, adds filter files and runs the command. The run repeats up to
        /// BackupMaxTriesOnVMotion times when the host vMotions. Any exception, including the last
        /// vMotion one, becomes a Fail result carrying its message. In the finally block the
        /// command is disposed, and for HotAdd the first disk's VDDK device is unmounted and no
        /// longer watched.
        /// </summary>
        protected virtual BackupResults RunShellCommandsHelper(IProgressable task)
        {
            BackupResults backupResults = null;

            ShellCommandVmbatchBackup backupCommand = null;
            try
            {
                // Just a reminder, don't try to create the target device here,
                // since each command can have a different target device per disk
                backupCommand = BuildBackupCommand();
                // Returning here still passes through the finally block, which disposes the
                // command but skips the HotAdd unmount because there are no disks.
                if (backupCommand.Disks.Count == 0)
                {
                    return new BackupResults
                    {
                        Message = ixleVanCommonStrings.TheVmHasNoDisks,
                        Status = BackupResults.StatusType.Fail,
                    };
                }

                ApplyPreviousManifest(backupCommand);
                if (IsCanceled)
                {
                    SystemLogger.WriteMessage(string.Format(ixleVanCommonStrings.CancelDetectedExitingTask, 30));
                    return new BackupResults
                    {
                        Message = ixleVanCommonStrings.Canceled,
                        Status = BackupResults.StatusType.Canceled,
                    };
                }
                // Runs after ApplyPreviousManifest, so whatever that step set on the disks is
                // visible when ChangeID is read for filter files.
                ApplyManifestDependentArguments(backupCommand);

                // Math.Max raises a configured 0 or negative value to 1, so the loop runs at least
                // once. With the default of 3, two vMotion failures are logged and retried, and
                // the third is rethrown.
                int maxTries = Math.Max(AppConfigHelper.GetValue("BackupMaxTriesOnVMotion", 3), 1);
                for (int i = 0; i < maxTries; i++)
                {
                    try
                    {
                        // break ends the loop on any returned result, including Fail; only a
                        // HostVmotionedException leads to another try.
                        backupResults = RunSingleShellCommand(task, backupCommand);
                        break;
                    }
                    catch (HostVmotionedException hveex)
                    {
                        UserLogger.WriteWarning(ixleVanCommonStrings.Backupfailed, backupCommand.ToString());
                        UserLogger.WriteWarning(ixleVanCommonStrings.Thebackuptaskwill, hveex.Message);
                        // On the last try the exception is rethrown and caught by the outer catch
                        // below, where it becomes a Fail result.
                        if (i.Equals(maxTries - 1))
                        {
                            throw;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("BEB_RSCH exception:");
                Logger.Get().WriteError(ex);

                return new BackupResults
                {
                    Message = ex.Message,
                    Status = BackupResults.StatusType.Fail,
                };
            }
            finally
            {
                if (backupCommand != null)
                {
                    backupCommand.Dispose();

                    // Reads CurrentTransportType after the run. Only the first disk's device is
                    // unmounted, matching BackupTaskStarted, which only watches disk index 0.
                    if (_backupJobTask.CurrentTransportType == JobTaskTransportTypes.HotAdd && backupCommand.Disks.Count > 0)
                    {
                        var vddkTargetDevice = backupCommand.Disks[0].TargetDevice as IVddkTargetDevice;
                        bool dismounted = _backupJobTask.DiskMountCleanup(_adapterFactory.CreateInstance(backupCommand.ExecutionContext, _sourceVaConnection), vddkTargetDevice);
                        _backupJobTask.StopWatchingMountedDisk(vddkTargetDevice, dismounted);
                    }
                }
            }

            // Null when the loop never assigned a result; this is reported as an unknown error.
            return backupResults ?? new BackupResults { Message = ixleVanCommonStrings.Unknownerrorduringbackup, Status = BackupResults.StatusType.Fail };
        }

        /// <summary>
        /// Calls the Shell Dispatcher to execute the specified command.
        /// </summary>
        /// <param name="task">Current task context</param>
        /// <param name="backupCommand">Command to execute against the Shell Dispatcher.</param>
        protected BackupResults RunSingleShellCommand(IProgressable task, ShellCommandVmbatchBackup backupCommand)
        {
            if (IsCanceled)
            {
                SystemLogger.WriteMessage(string.Format(ixleVanCommonStrings.CancelDetectedExitingTask, 40));
                return CanceledBackupResults();
            }

            BackupResults results = null;

            // VDDK jobs use an adapter for the command's execution context and appliance
            // connection, and other jobs use the VM's host connection. The using block disposes
            // the adapter on every path, including the cancel return.
            using (ICommandAdapter adapter = _backupJobTask.UseVddk
                ? _adapterFactory.CreateInstance(backupCommand.ExecutionContext, _sourceVaConnection)
                : _adapterFactory.CreateInstance(_backupJobTask.SourceVm.HostConnection))
            {
                try
                {
                    RepositoryFileCleanupDTO cleanupDto = new RepositoryFileCleanupDTO
                                                          {
                                                              RelativePath = backupCommand.FriendlyRepoFilePath,
                                                              RepositoryId = _targetRepositoryID,
                                                          };

                    // Dictionary.Add throws ArgumentException if this command ID is already
                    // recorded, and the generic catch below turns that into a Fail result.
                    _repositoryFileCleanupDtos.Add(backupCommand.ID, cleanupDto);

                    // Always get a new TargetPath when using RunSingleShellCommand
                    var targetPath = TargetRepository.BuildTargetPath();
                    // Credentials and parameters from the newly built target path replace those on
                    // the command before each run.
                    backupCommand.UpdateRepositoryCredentials(targetPath.GetEnvironmentVariables(), targetPath.BuildCommandParameter(true));

                    if (IsCanceled)
                    {
                        SystemLogger.WriteMessage(string.Format(ixleVanCommonStrings.CancelDetectedExitingTask, 50));
                        return CanceledBackupResults();
                    }

                    // Handlers are attached only for this run and detached in the finally block,
                    // so a retry or later transport does not stack handlers on the same command.
                    backupCommand.BackupTaskStarted += BackupTaskStarted;
                    backupCommand.BackupTaskEnded += BackupTaskEnded;
                    backupCommand.StatusChanged += BackupCommandStatusChanged;
                    backupCommand.PhaseChanged += BackupCommandPhaseChanged;

                    // record off the backupCommand currently being acted upon - it is used to fire
                    // the Task Framework abort even in case of Cancel
                    _currentExecutingCommand = backupCommand;

                    // The result is either a BackupResults or a string. A string or null result,
                    // like a Fail status, is turned into an exception below, so every failure
                    // leaves through the catch blocks.
                    var tmp = ProtectedShellExecuteWithRetry(adapter.Execute, backupCommand, task);

                    results = tmp as BackupResults;
                    _currentExecutingCommand = null;

                    if (results == null)
                    {
                        var err = tmp as string;
                        // An empty or null string gets a default message; otherwise the string is
                        // trimmed, so "  disk error" becomes "disk error".
                        err = string.IsNullOrEmpty(err) ? "No results returned from backup process." : err.Trim();
                        throw new Exception(err);
                    }

                    if (results.Status == BackupResults.StatusType.Fail)
                    {
                        throw new Exception(results.Message);
                    }
                }
                catch (HostVmotionedException)
                {
                    // The cleanup record is removed so that the retry in RunShellCommandsHelper
                    // can add the same command ID again.
                    _repositoryFileCleanupDtos.Remove(backupCommand.ID);

                    throw;
                }
                catch (SocketException soex)
                {
                    SystemLogger.WriteError("BEB runSingleSocketErr:");
                    SystemLogger.WriteError(soex);

                    string err = null;
                    // In appliance context a socket failure is reported with the
                    // VaConnectionFailed_UnmountDisks message, which RunShellCommands recognises
                    // to stop trying further transports; otherwise the socket's own message is
                    // used.
                    if (_backupJobTask.TaskContext == ExecutionContext.VirtualAppliance)
                    {
                        err = ixleVanCommonStrings.VaConnectionFailed_UnmountDisks;
                    }

                    if (results == null)
                    {
                        results = new BackupResults();
                    }

                    results.Message = string.IsNullOrEmpty(err) ? soex.Message : err;
                    results.Status = BackupResults.StatusType.Fail;
                }
                catch (Exception ex)
                {
                    SystemLogger.WriteError("BEB runSingleErr:");
                    SystemLogger.WriteError(ex);

                    if (results == null)
                    {
                        results = new BackupResults();
                    }

                    results.Message = ex.Message;
                    results.Status = BackupResults.StatusType.Fail;
                }
                finally
                {
                    backupCommand.BackupTaskStarted -= BackupTaskStarted;
                    backupCommand.BackupTaskEnded -= BackupTaskEnded;
                    backupCommand.StatusChanged -= BackupCommandStatusChanged;
                    backupCommand.PhaseChanged -= BackupCommandPhaseChanged;
                }
            }

            return results;
        }

        /// <summary>
        /// Fired once per disk when the command starts backing it up. It opens a child progress
        /// task under the parent backup task, weighted by the command's disk count, and
        /// BackupTaskEnded disposes that task. For HotAdd, only disk index 0 is watched for
        /// mounting.
        /// </summary>
        protected virtual void BackupTaskStarted(object sender, ShellCommandVmbatchBackupEventArgs ea)
        {
            ShellCommandVmbatchBackup vmbatchBackup = sender as ShellCommandVmbatchBackup;
            _currentBackupTask = new BackupTask(_parentBackupTask, ea.Disk.ToString(), GetShellProcessWeight(vmbatchBackup.Disks.Count));
            SystemLogger.WriteDebug("Started disk backup - Variables: {0}\r\n\r\nTargetPath: {1}\r\nTargetDevice: {2}", vmbatchBackup.EnvironmentVariables.ToUnixString(true), vmbatchBackup.TargetPath, ea.Disk.TargetDevice.BuildCommandParameter());

            if (_backupJobTask.CurrentTransportType == JobTaskTransportTypes.HotAdd && ea.DiskIndex == 0)
            {
                // we only need to watch the first VDDK disk - if this one is unmounted,
                // it prevents Vixmntapi provider (which has been loaded into 'Virtual'
                // process space, from being unloaded, which then prevents the process
                // that hosts it from closings its handles on files and folders, and it
                // cannot be removed afterwards... we need to prevent that
                _backupJobTask.StartWatchingMountedDisk(ea.Disk.TargetDevice as IVddkTargetDevice);
            }
        }

        /// <summary>
        /// Closes the per-disk progress task and adds one file map entry to the job manifest. The
        /// destination is empty for a blackboxed repository, and otherwise is the repository path
        /// plus the disk's file name, so path a/b and name x.var give a/b/x.var. The change ID
        /// comes from the snapshot disk configs, or is "*" when none match.
        /// </summary>
        private void BackupTaskEnded(object sender, ShellCommandVmbatchBackupEventArgs ea)
        {
            ShellCommandVmbatchBackup vmbatchBackup = sender as ShellCommandVmbatchBackup;
            // Relies on BackupTaskStarted having set the task. It is disposed and nulled so that
            // FinallyCleanup and the retry path do not dispose it again.
            _currentBackupTask.Dispose();
            _currentBackupTask = null;

            SystemLogger.WriteDebug("Ended disk backup - TargetDevice: {0}", ea.Disk.TargetDevice.BuildCommandParameter());
            var destinationFileName = vmbatchBackup.IsRepositoryBlackboxed
                                      ? string.Empty
                                      : vmbatchBackup.FriendlyRepoFilePath + Path.AltDirectorySeparatorChar + vmbatchBackup.FriendlyRepoFileName[ea.DiskIndex];

            var snapshotChangeId = GetSnapshotChangeId(ea.Disk.ScsiID, _snapshotDiskConfigs);

            // VDDK jobs cast the device to VddkTargetDevice and record its stub target; other jobs
            // record the device's command parameter.
            var sourceFile = _backupJobTask.UseVddk
                ? ((VddkTargetDevice)ea.Disk.TargetDevice).BuildStubVddkTarget()
                : ea.Disk.TargetDevice.BuildCommandParameter();

            BackupJobTask.TaskManifest.AddFileMap(new FileMapEntry(sourceFile, ea.Disk.FileUuid.ToString(), destinationFileName, ea.Disk.OriginalSize, ea.Disk.OutputSize, snapshotChangeId, ea.Disk.ScsiID, ea.Disk.DiskId));
        }

        /// <summary>
        /// Attaches a filter file to each command disk whose SCSI ID matches a source disk;
        /// unmatched disks keep whatever FilterFile they had. Each match creates a new generator
        /// through GetFilterFile, which FinallyCleanup later handles.
        /// </summary>
        protected virtual void ApplyManifestDependentArguments(params ShellCommandVmbatchBackup[] backupCommands)
        {
            foreach (ShellCommandVmbatchBackup command in backupCommands)
            {
                foreach (ShellCommandVmbatchBackup.Disk disk in command.Disks)
                {
                    var diskScsiId = disk.ScsiID;
                    var sourceDisk = SourceVm.Disks.FirstOrDefault(each => each.SCSIID == diskScsiId);
                    if (sourceDisk != null)
                    {
                        disk.FilterFile = GetFilterFile(sourceDisk, disk.ChangeID, command.BlockSize, disk.TargetDevice.TargetDevicePath());
                    }
                }
            }
        }

        /// <summary>
        /// Appends one VDDK disk to the command. The first disk sets the command's execution
        /// context, the temp directory and the appliance UUID; each later disk copies those two
        /// values from disk 0, so all disks of one command share them. The transport given to the
        /// device is the job's CurrentTransportType at call time.
        /// </summary>
        protected void AddVddkCommand(ShellCommandVmbatchBackup backupCommand, string flatfileName, string fileName, string scsiId, Guid diskId, string snapshotKey)
        {
            var commandDisk = new ShellCommandVmbatchBackup.Disk()
                              {
                                  ScsiID = scsiId,
                                  DiskId = diskId,
                              };

            var device = TargetDeviceFactory.BuildVddkDevice(
                fileName,
                flatfileName,
                SourceVm.PreferredConnection.Host,
                SourceVm.PreferredConnection.WebServiceCredentials,
                (int)_backupJobTask.CurrentTransportType,
                SourceVm.ManagedObjectReference.Value,
                snapshotKey,
                SourceVm.ParentHostSystemNodeBE.Version,
                _backupJobTask.TaskContext,
                false
                );

            if (backupCommand.Disks.Count == 0)
            {
                // initializing TargetDevice on first Disk, and all others will use a stub targetDevice
                backupCommand.ExecutionContext = _backupJobTask.TaskContext;

                // On an appliance the directory comes from CreateVaTempDirectory through
                // _vixTmpDir; locally the device creates the folder and the UUID is left blank.
                if (_backupJobTask.TaskContext == ExecutionContext.VirtualAppliance)
                {
                    device.VirtualApplianceUuid = _sourceVaUuid;
                    CreateVaTempDirectory();
                }
                else
                {
                    _vixTmpDir = device.CreateTempFolder();
                    device.VirtualApplianceUuid = "";
                }

                device.VixTmpDir = _vixTmpDir;
            }
            else
            {
                // Requires disk 0 to hold an IVddkTargetDevice, as added by the first call of this
                // method.
                device.VixTmpDir = ((IVddkTargetDevice)backupCommand.Disks[0].TargetDevice).VixTmpDir;
                device.VirtualApplianceUuid = ((IVddkTargetDevice)backupCommand.Disks[0].TargetDevice).VirtualApplianceUuid;
            }

            commandDisk.TargetDevice = device;
            backupCommand.Disks.Add(commandDisk);

            SystemLogger.WriteObject("AddVddkCommand", commandDisk);
        }

        /// <summary>
        /// Appends a disk that reads the file through a physical target on the host. The target
        /// uses the datastore UUID path when the file maps to a datastore UUID, and the datastore
        /// name path otherwise.
        /// </summary>
        protected void AddFlatCommand(ShellCommandVmbatchBackup backupCommand, string fileName, VirtualMachineDisk virtualMachineDisk)
        {
            string datastoreUUID = SourceVm.MapFilepathToDatastoreUUID(fileName);
            DatastorePath dsPath = new DatastorePath(fileName) { UUID = datastoreUUID };

            var commandDisk = new ShellCommandVmbatchBackup.Disk
            {
                ScsiID = virtualMachineDisk.SCSIID,
                DiskId = virtualMachineDisk.DiskId
            };

            var programPath = string.IsNullOrEmpty(datastoreUUID) ? dsPath.AsDatastoreNameUnixPath() : dsPath.AsDatastoreUuidUnixPath();
            var targetDevice = new PhysicalTargetDevice(programPath);

            commandDisk.TargetDevice = targetDevice;

            backupCommand.Disks.Add(commandDisk);

            SystemLogger.WriteObject("AddFlatCommand", commandDisk);
        }

        /// <summary>
        /// The generator is added to _fileGeneratorList before Generate runs, so FinallyCleanup
        /// still reaches it if Generate throws.
        /// </summary>
        protected FilterFileData GetFilterFile(VirtualMachineDisk disk, string changeID, int blockSize, string targetDevicePath)
        {
            FilterFileGenerator filterFileGenerator = GetFilterFileGenerator(disk, changeID, blockSize, targetDevicePath);
            _fileGeneratorList.Add(filterFileGenerator);

            return filterFileGenerator.Generate(targetDevicePath);
        }

        /// <summary>
        /// Replaces each match of the snapshot stub pattern with .vmdk; names that do not match
        /// come back unchanged.
        /// </summary>
        protected string NormalizeFileName(string originalFileName)
        {
            string normalized = EngineBase.SnapshotStubFileRegex.IsMatch(originalFileName)
                                    ? EngineBase.SnapshotStubFileRegex.Replace(originalFileName, ".vmdk")
                                    : originalFileName;
            return normalized;
        }

        /// <summary>
        /// Handles VMs whose disks span datastores. The normalized snapshot name is tried against
        /// each distinct datastore of the source disks, in first-seen order, and the first match
        /// wins. A match is recorded in _baseDisksToCorrect for CorrectBaseDiskPath; no match
        /// returns null and records nothing.
        /// </summary>
        protected VirtualMachineDisk FindSourceVmMixedDiskByName(IEnumerable<VirtualMachineDisk> validDisks, string snapName)
        {
            // Attempt to find the source VM disk by name, trying each datastore used by the source VM disks.
            VirtualMachineDisk sourceVMDisk = null;

            // A disk whose stub path has no datastore contributes an empty string as a candidate.
            List<string> candidates = SourceVm.Disks.Select(each => ExtractDatastoreFromDiskPath(each.StubFileName)).Distinct().ToList();
            foreach (string candidate in candidates)
            {
                string modifiedDiskName = ReplaceDatastoreWithinDiskPath(NormalizeFileName(snapName), candidate);
                sourceVMDisk = FindSourceVmDiskByName(SourceVm.VMConfiguration.VMPath, SourceVm.ParentHostSystemNodeBE.Version, modifiedDiskName, validDisks);

                if (sourceVMDisk != null)
                {
                    // Adding the same normalized name a second time throws, since
                    // StringDictionary.Add rejects duplicate keys.
                    _baseDisksToCorrect.Add(NormalizeFileName(snapName), sourceVMDisk.StubFileName);
                    break;
                }
            }
            return sourceVMDisk;
        }

        /// <summary>
        /// Matches by device key instead of by name, using the key the snapshot layout reports for
        /// the file; returns null when no source disk has that key.
        /// </summary>
        protected VirtualMachineDisk FindSourceVmDisk(SnapshotLayoutDTO snapshotLayout, string snapshotFileName, IEnumerable<VirtualMachineDisk> sourceVMDisks)
        {
            int deviceKey = snapshotLayout.GetDiskDeviceKey(snapshotFileName);
            var sourceVMDisk = sourceVMDisks.FirstOrDefault(vmdisk => vmdisk.DeviceKey == deviceKey);
            return sourceVMDisk;
        }

        /// <summary>
        /// Finds the source VM disk whose disk layout files contain the snapshot file name.
        /// </summary>
        protected VirtualMachineDisk FindSourceVmDiskByName(string vmPath, string version, string snapshotFileName, IEnumerable<VirtualMachineDisk> sourceVMDisks)
        {
            var sourceVMDisk = (VirtualMachineDisk)null;

            //### For hosts older than 3.5, normalize the name and use the VM's datastore before comparing filenames.
            string modifiedSnapshotName = snapshotFileName;
            var diskCount = 0;

            // Hosts older than 3.5 compare names that are normalized and moved onto the VM's own
            // datastore, so a snapshot stored on another datastore can still match the base disk's
            // layout file.
            var isEsx35Source = new Version(version) < new Version("3.5");
            if (isEsx35Source)
            {
                var sourceDatastore = ExtractDatastoreFromDiskPath(vmPath);
                modifiedSnapshotName = NormalizeFileName(snapshotFileName);

                var snapshotDatastore = ExtractDatastoreFromDiskPath(modifiedSnapshotName);
                if (snapshotDatastore != sourceDatastore)
                {
                    modifiedSnapshotName = ReplaceDatastoreWithinDiskPath(modifiedSnapshotName, sourceDatastore);
                }
            }

            //### Check to see if the Disk Layout files are null, for restoring Managed Datastore stubs
            foreach (VirtualMachineDisk sourceVMDisk1 in sourceVMDisks)
            {
                // A disk with null layout files ends the search, keeping whatever was found before
                // it; later disks are not examined.
                if (sourceVMDisk1.DiskLayoutFiles == null)
                {
                    SystemLogger.WriteDebug("There was a problem accessing the Disk Layout Files while determining the source VM Disk for SnapShot FileName {0}; returning null.", snapshotFileName);
                    SystemLogger.WriteObject("SourceVMDisks", sourceVMDisks, true);
                    break;
                }

                foreach (string diskLayoutFile in sourceVMDisk1.DiskLayoutFiles)
                {
                    string diskFile = isEsx35Source ? NormalizeFileName(diskLayoutFile) : diskLayoutFile;

                    // Newer hosts compare raw names, and the first exact match ends the search.
                    // Older hosts compare normalized names and keep counting, so that a second
                    // match can be rejected.
                    if (modifiedSnapshotName == diskFile)
                    {
                        SystemLogger.WriteDebug("Match Found: Source VM Name: {0} : SnapShot FileName: {1}", diskLayoutFile, snapshotFileName);
                        sourceVMDisk = sourceVMDisk1;

                        diskCount++;
                        if (!isEsx35Source || diskCount > 1) // for older hosts, fail when multiple disks match.
                        {
                            break;
                        }
                    }
                }

                // Older hosts move on to the next disk while at most one match has been seen, and
                // stop at the second. The counter spans all disks, so one match in each of two
                // disks also counts as ambiguous.
                if (isEsx35Source)
                {
                    if (diskCount <= 1)
                    {
                        continue;
                    }
                    break;
                }

                if (sourceVMDisk != null)
                {
                    break;
                }
            }

            // An ambiguous result on an older host returns null even though sourceVMDisk holds the
            // last match.
            if (isEsx35Source && diskCount > 1)
            {
                SystemLogger.WriteError("Multiple matches found; cannot determine the base disk.  VirtualMachine version: {0}, Snapshot filename: {1}", version, snapshotFileName);
                return null;
            }

            if (sourceVMDisk == null)
            {
                SystemLogger.WriteDebug("No Match Found: SnapShot FileName: {0}", snapshotFileName);
            }

            return sourceVMDisk;
        }

        /// <summary>
        /// Returns the datastore part of the path as parsed by DatastorePath, or an empty string
        /// when there is none.
        /// </summary>
        protected string ExtractDatastoreFromDiskPath(string path)
        {
            DatastorePath dsPath = new DatastorePath(path);
            if (!string.IsNullOrEmpty(dsPath.Datastore))
            {
                return dsPath.Datastore;
            }
            return string.Empty;
        }

        /// <summary>
        /// Rebuilds the path with only the datastore replaced; the rest is kept as DatastorePath
        /// parsed it.
        /// </summary>
        protected string ReplaceDatastoreWithinDiskPath(string path, string newDatastore)
        {
            DatastorePath dsPath = new DatastorePath(path);
            dsPath.Datastore = newDatastore;
            return dsPath.ToString();
        }

        /// <summary>
        /// Replaces the first base disk path recorded for correction that matches the given path.
        /// </summary>
        /// <param name="path"> Path to the disk that needs to be corrected. </param>
        protected string CorrectBaseDiskPath(string path)
        {
            if (_baseDisksToCorrect != null && _baseDisksToCorrect.Count > 0)
            {
                foreach (DictionaryEntry correctItem in _baseDisksToCorrect)
                {
                    // The key is escaped so that characters such as dots match literally.
                    // IgnoreCase is needed because StringDictionary returns its keys in lowercase.
                    // Only the first matching entry in enumeration order is applied, and it
                    // replaces every occurrence of its key.
                    string key = Regex.Escape((string)correctItem.Key);
                    if (Regex.IsMatch(path, key, RegexOptions.IgnoreCase))
                    {
                        return Regex.Replace(path, key, (string)correctItem.Value, RegexOptions.IgnoreCase);
                    }
                }
            }

            return path;
        }

        /// <summary>
        /// Takes the first version-like number out of the string that Resolvers.ResolveApi returns
        /// for the vCenter connection. Without a vCenter connection or a match it returns 0.0. For
        /// example, a string containing 5.1.0 gives Version 5.1.0.
        /// </summary>
        protected Version FindVcVersion(IVirtualMachineNodeBE sourceVm)
        {
            if (sourceVm.ParentHostSystemNodeBE.VcConnection != null)
            {
                Regex regex = new Regex(@"\d+\.[\d+]+\.?[\d+]?");
                Match match = regex.Match(Resolvers.ResolveApi(sourceVm.ParentHostSystemNodeBE.VcConnection));

                if (match.Success)
                {
                    return new Version(match.Value);
                }
            }
            return new Version(0, 0);
        }

        #region Private Methods

        /// <summary>
        /// Cleans up the disk mounts of the given target device and remembers it when they could not be removed.
        /// </summary>
        private bool AttemptToRemoveVixMounts(IVddkTargetDevice targetDevice)
        {
            // Remembering the device lets RemoveSnapshot retry the unmount later, when a locked
            // file blocks snapshot removal.
            bool dismounted = _backupJobTask.DiskMountCleanup(_adapterFactory.CreateInstance(targetDevice.Context, _sourceVaConnection), targetDevice);
            if (!dismounted)
            {
                BackupJobTask.LastUnmountedTargetDevice = targetDevice;
            }

            return dismounted;
        }

        /// <summary>
        /// Before a HotAdd backup, throws DisksMountedException when
        /// HotAddHelper.IxlevanVmHasDisksMounted reports this VM's disks on the machine that would
        /// mount them: the local VM, or the appliance VM in appliance context. Nothing is checked
        /// for other transports or for VMs with IDE disks. The local branch also skips
        /// IsRunningRanger VMs, and either branch skips a local or appliance VM missing from
        /// inventory.
        /// </summary>
        private void CheckMountedDisks(IProgressable task)
        {
            if (_backupJobTask.CurrentTransportType != JobTaskTransportTypes.HotAdd)
            {
                return;
            }

            if (SourceVm.Disks.Exists(disk => disk.SCSIID.Contains("IDE")))
            {
                return;
            }

            // The local branch runs on a virtual local machine in local context, or whenever the
            // force flag is set, even in appliance context.
            if ((_backupJobTask.TaskContext == ExecutionContext.LocalMachine && !_backupJobTask.IsLocalMachinePhysical) || _forceSanAndHotAdd)
            {
                if (SourceVm.IsRunningRanger)
                {
                    return;
                }

                VirtualMachineNodeDTO localVm = _inventoryService.GetLocalVirtualMachine();

                if (localVm == null)
                {
                    return;
                }

                using (new CheckMountedDisksTask(task))
                {
                    // Get full properties for local vm.
                    var virtualHost = Inventory.InventoryFactory.CreateNewInventory(localVm.ParentHostSystemNodeDTO, false) as HostSystemNodeBE;
                    // Connection info and full properties are fetched for the new inventory object
                    // before the mount check reads its disks.
                    var vmBE = Inventory.InventoryFactory.CreateNewInventory(virtualHost, localVm, null, false) as VirtualMachineNodeBE;

                    if (vmBE != null)
                    {
                        vmBE.RetrieveConnectionInfos(task);
                        vmBE.ParentHostSystemNodeBE.RetrieveConnectionInfos(task);
                        vmBE.RetrieveFullProperties(task);
                        if (HotAddHelper.IxlevanVmHasDisksMounted(vmBE, SourceVm))
                        {
                            throw new DisksMountedException(String.Format(ixleVanCommonStrings.DisksMountedLocally, SourceVm.Name));
                        }
                    }
                }
            }
            else if (_backupJobTask.TaskContext == ExecutionContext.VirtualAppliance)
            {
                // Looks up the appliance's host by the host name of its first connection, so the
                // appliance needs at least one entry in VAConnections.
                HostSystemNodeDTO hostDto = _inventoryService.GetHostSytemNodeByHostName(_backupJobTask.SourceVirtualAppliance.VAConnections[0].HostName);
                var virtualHostBE = Inventory.InventoryFactory.CreateNewInventory(hostDto, false) as HostSystemNodeBE;

                VirtualMachineNodeDTO localVa = _inventoryService.GetVirtualMachineByUUID(hostDto, _backupJobTask.SourceVirtualAppliance.VirtualApplianceUUID);
                if (localVa != null)
                {
                    if (Inventory.InventoryFactory.CreateNewInventory(virtualHostBE, localVa, null, false) is VirtualMachineNodeBE vmBE)
                    {
                        // A null parent host on the appliance VM is reported as the appliance not
                        // being on its configured host.
                        if (vmBE.ParentHostSystemNodeBE == null)
                        {
                            throw new VirtualApplianceException(
                                String.Format(ixleVanCommonStrings.VirtualApplianceNotOnConfiguredHost, _backupJobTask.SourceVirtualAppliance.Name, hostDto.Name));
                        }

                        vmBE.RetrieveConnectionInfos(task);
                        vmBE.ParentHostSystemNodeBE.RetrieveConnectionInfos(task);

                        vmBE.RetrieveFullProperties(task);
                        if (HotAddHelper.IxlevanVmHasDisksMounted(vmBE, SourceVm))
                        {
                            throw new DisksMountedException(String.Format(ixleVanCommonStrings.DisksMountedOnVA_backup, SourceVm.Name, _backupJobTask.SourceVirtualAppliance.Name));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Compares the job's minimum host space with free space on the datastores that hold
        /// included disks. It checks the datastore of the VM's own path, or on ESX 5.0 and later
        /// every used datastore unless snapshot.redoNotWithParent is true. Too little space throws
        /// HostFreeSpaceException, and before 5.0 the method returns after the first checked
        /// datastore passes. A warning is logged only when no included disk maps to a known
        /// datastore.
        /// </summary>
        private void CheckHostFreeSpace(IProgressable task)
        {
            // Scaled by 1048576 and compared directly with FreeSpaceInKB, and the exception
            // divides both back by the same factor. For example, a minimum of 2 gives 2097152, so
            // a datastore reporting 1000000 free fails.
            long hostSize = _backupJobTask.GetMinimumSpaceHost() * 1048576L;

            bool spaceCheck = false;
            var esxVersion = new Version(SourceVm.ParentHostSystemNodeBE.Version);
            var esx50Version = new Version("5.0");

            bool isRedoSettingFalseOnEsx50 = false;

            Vim50.VirtualMachineConfigSpec spec = null;
            // Before 5.0 no spec is fetched, so the redo flag stays false.
            if (esxVersion >= esx50Version)
            {
                spec = VMwareVirtualMachineDeviceManager.RetrieveNewVirtualMachineSpecs50(SourceVm.VMConfiguration);
            }
            if (spec != null)
            {
                // Starts true and flips to false if the extra config holds
                // snapshot.redoNotWithParent with the exact text value true.
                isRedoSettingFalseOnEsx50 = true;
                foreach (Vim50.OptionValue tempOption in spec.extraConfig)
                {
                    if (tempOption.key == "snapshot.redoNotWithParent" && (string)tempOption.value == "true")
                    {
                        isRedoSettingFalseOnEsx50 = false;
                    }
                }
            }

            List<DatastoreDTO> tempUsedDatastores = new List<DatastoreDTO>();
            // Collects each distinct datastore of the included disks; disks whose datastore key is
            // not in SourceVm.Datastores are skipped.
            for (int disk = 0; disk < SourceVm.Disks.Count; disk++)
            {
                if (IncludedDisks.Contains(disk))
                {
                    string disktKey = SourceVm.Disks[disk].DatastoreVirtualizationObjectRefID;
                    if (SourceVm.Datastores.ContainsKey(disktKey))
                    {
                        if (!tempUsedDatastores.Contains(SourceVm.Datastores[disktKey]))
                        {
                            tempUsedDatastores.Add(SourceVm.Datastores[disktKey]);
                        }
                    }
                }
            }

            foreach (DatastoreDTO tempSource in tempUsedDatastores)
            {
                if (tempSource.UUID == SourceVm.Path.UUID || isRedoSettingFalseOnEsx50)
                {
                    if (hostSize > tempSource.FreeSpaceInKB)
                    {
                        throw new HostFreeSpaceException(SourceVm.ParentHostSystemNodeBE.Name, ((VirtualizationDTO)tempSource).Name, hostSize / 1048576L, tempSource.FreeSpaceInKB / 1048576L);
                    }

                    if (esxVersion < esx50Version)
                    {
                        return;
                    }
                }
                spaceCheck = true;
            }

            if (!spaceCheck)
            {
                string warning = string.Format(ixleVanCommonStrings.NOTcheckingminimumspaceneeded, SourceVm.Name, SourceVm.Path.Datastore, SourceVm.ParentHostSystemNodeBE.Name);
                UserLogger.WriteWarning(warning);
            }
        }

        private void CheckHostMaintenanceMode()
        {
            if (SourceVm.ParentHostSystemNodeBE.InMaintenanceMode)
            {
                throw new HostInMaintenanceModeException(string.Format("{0} is in maintenance mode.", SourceVm.ParentHostSystemNodeBE.Name));
            }
        }

        /// <summary>
        /// Only jobs with BackupPoweredOnOnly reject a VM that is not powered on, and templates are
        /// never rejected.
        /// </summary>
        private void CheckPoweredOnVms()
        {
            if (!SourceVm.IsTemplate && (_backupJobTask.BackupFlagType & BackupFlagTypes.BackupPoweredOnOnly) == BackupFlagTypes.BackupPoweredOnOnly && SourceVm.PowerState != PowerStateTypes.PoweredOn)
            {
                throw new VirtualMachineInvalidPowerStateException(SourceVm.Name);
            }
        }

        /// <summary>
        /// For a non-template VM that has snapshots, removes leftover helper and backup snapshots,
        /// then requires HasLinearSnapshots to hold, or throws
        /// SnapshotConfigurationInvalidException. Host and VM properties are refreshed afterwards
        /// so that later steps see the snapshot tree left after the removals.
        /// </summary>
        private void CheckSnapshots(Task task)
        {
            if (!SourceVm.IsTemplate && SourceVm.RootSnapshot != null)
            {
                SystemLogger.WriteDebug("SourceVm is not a template and a root snapshot was found.");

                // Destroy any helper snapshots
                ExecuteTask(SourceVm.RemoveConsolidatedHelperSnapshots, task, 2);

                // Destroy any backup snapshots
                ExecuteTask(SourceVm.RemoveVzSnapshots, task, 2);

                // If the source vm has more than 1 child snapshot after destroying any helpers or old backup snapshots, throw an exception.
                if (!SourceVm.HasLinearSnapshots())
                {
                    throw new SnapshotConfigurationInvalidException(SourceVm.Name);
                }

                // Update the source vm and host with the current snapshots
                ExecuteTask(SourceVm.ParentHostSystemNodeBE.RetrieveFullProperties, task, 3);
                ExecuteTask(SourceVm.RetrieveFullProperties, task, 3);
            }
        }

        /// <summary>
        /// Wraps the validation in a progress task and throws VirtualApplianceException naming the
        /// appliance when ValidateVa returns false.
        /// </summary>
        public override void CheckVaValidity(IProgressable task)
        {
            using (new CheckVaValidityTask(task, _backupJobTask.SourceVirtualAppliance.IPAddressOverride))
            {
                // Validate that we can talk to the Va.
                if (!_backupJobTask.ValidateVa(_backupJobTask.SourceVirtualAppliance, false))
                {
                    throw new VirtualApplianceException(string.Format(ixleVanCommonStrings.VirtualApplianceCouldNotConnect, _backupJobTask.SourceVirtualAppliance.Name));
                }
            }
        }

        /// <summary>
        /// Sets SourceVm.Quiesce from the UseQuiescence flag, never for templates, and clones the
        /// current configuration for RemoveSnapshot to restore. It also applies the disk UUID flag
        /// state for VDDK or non-VDDK jobs. The clone is taken before CreateSnapshot runs.
        /// </summary>
        private void CheckQuiescing(out IVirtualMachineConfig clonedVMConfiguration)
        {
            SourceVm.Quiesce = (!SourceVm.IsTemplate) && ((_backupJobTask.BackupFlagType & BackupFlagTypes.UseQuiescence) == BackupFlagTypes.UseQuiescence);
            SystemLogger.WriteDebug("SourceVm quiesce set to {0}", SourceVm.Quiesce);

            // Clone the vmwconfigSpec.
            clonedVMConfiguration = SourceVm.VMConfiguration.Clone();

            SourceVm.SetDiskUuidFlagState(_backupJobTask.UseVddk);
        }

        /// <summary>
        /// Sets _quiescedWin2K82k12Backup to true only for a powered-on, non-template VDDK backup
        /// of a guest with VMware Tools whose name says Windows Server 2008 or 2012. The host must
        /// be 4.1 or later, and 5.1 or later for 2012, with disk UUID enabled, a quiesced root
        /// snapshot and no IDE disks. The guest name comes from Tools, falling back to the
        /// configured guest name when Tools give none.
        /// </summary>
        private void CheckQuiescedW2K8Backup()
        {
            if (!_backupJobTask.UseVddk || SourceVm.IsTemplate || SourceVm.PowerState != PowerStateTypes.PoweredOn || SourceVm.GetVMWareToolsVersion() <= 0)
            {
                _quiescedWin2K82k12Backup = false;
                return;
            }

            string tempGuestFullName = SourceVm.GetGuestFullNameFromTools();
            if (string.IsNullOrEmpty(tempGuestFullName))
            {
                Logger.Get().WriteWarning("Virtual machine guest.GuestFullName was not set, however Vmware tools are installed.");
                tempGuestFullName = SourceVm.GuestFullName;
            }
            if (!tempGuestFullName.Contains("Windows Server 2008") && !tempGuestFullName.Contains("Windows Server 2012"))
            {
                _quiescedWin2K82k12Backup = false;
                return;
            }

            Version sourceVersion = new Version(SourceVm.ParentHostSystemNodeBE.Version);
            if (tempGuestFullName.Contains("Windows Server 2012") && sourceVersion < new Version("5.1"))
            {
                _quiescedWin2K82k12Backup = false;
                return;
            }

            // The cast requires SourceVm to be a VirtualMachineNodeBE. For example, a Windows
            // Server 2012 guest on host 5.0 stops at the check above, while one on 5.1 reaches
            // this line.
            _quiescedWin2K82k12Backup = ((VirtualMachineNodeBE)SourceVm).DiskUuidEnabled && sourceVersion >= new Version("4.1") && SourceVm.VMConfiguration.RootSnapshot.Quiesced && !SourceVm.Disks.Exists(disk => disk.SCSIID.Contains("IDE"));
        }

        /// <summary>
        /// For a non-template VM, takes the backup snapshot with a type chosen from the backup
        /// type: XRollback gives NonBackup, File gives File, and any other type gives Image. It
        /// stores the reference in wasDiskFrozen, treats a null reference as an error and refreshes
        /// snapshot info. For CBT-capable VMs the snapshot's disk configs are kept for change IDs.
        /// Progress rises by 2 in every case, templates included.
        /// </summary>
        private void CreateSnapshot(Task task, ref ManagedObjectReference wasDiskFrozen)
        {
            if (!SourceVm.IsTemplate)
            {
                try
                {
                    // OnSnapShotCreated is attached only while the snapshot is being added and is
                    // detached in the finally block.
                    SourceVm.SnapshotCreated += OnSnapShotCreated;

                    SnapshotType snapshotTypeFlag;
                    switch (BackupJobTask.BackupType)
                    {
                        case SpaceSavingTechnologyTypes.XRollback:
                            snapshotTypeFlag = SnapshotType.NonBackup;
                            break;
                        case SpaceSavingTechnologyTypes.File:
                            snapshotTypeFlag = SnapshotType.File;
                            break;
                        default:
                            snapshotTypeFlag = SnapshotType.Image;
                            break;
                    }

                    wasDiskFrozen = SourceVm.AddSnapshot(task, snapshotTypeFlag);
                    if (wasDiskFrozen == null)
                    {
                        throw new Exception(ixleVanCommonStrings.Backup_ErrorCreatingSnapshot);
                    }
                }
                catch (SnapshotConfigurationInvalidException)
                {
                    // On ESXi an extra user warning is logged; the exception is rethrown either
                    // way.
                    if (SourceVm.ParentHostSystemNodeBE.GetHostType() == HostTypes.ESXi)
                    {
                        UserLogger.WriteWarning(ixleVanCommonStrings.FailedtocreateixleVansnapshot);
                    }

                    throw;
                }
                catch (Exception ex)
                {
                    Logger.Get().WriteError(ex);
                    throw;
                }
                finally
                {
                    SourceVm.SnapshotCreated -= OnSnapShotCreated;
                }

                Logger.Get().WriteObject(ixleVanCommonStrings.Snapshotwascreated, wasDiskFrozen, true);

                // Because the snapshot can change the CBT change ids, we need to update them.
                if (SourceVm.IsCBTSupported)
                {
                    _snapshotDiskConfigs = SourceVm.QuerySnapshotVirtualMachineDisks(wasDiskFrozen);
                }

                // Update the source vm with the current snapshots.
                ExecuteTask(SourceVm.RetrieveSnapshotInfos, task, 2);
            }

            task.SetStatus(task.PercentCompleted + 2);
        }

        /// <summary>
        /// Removes the backup snapshot and clears the reference. If removal fails because a file is
        /// locked, the last device whose mounts could not be removed is unmounted again, the VM
        /// reloaded and removal retried once. Other failures only log a warning and leave the
        /// reference set for FinallyCleanup. The configuration cloned in CheckQuiescing is put back
        /// on SourceVm in every case.
        /// </summary>
        private void RemoveSnapshot(IProgressable task, ref ManagedObjectReference wasDiskFrozen, IVirtualMachineConfig clonedVMConfiguration)
        {
            try
            {
                // This handler stays attached after the method returns, and FinallyCleanup
                // detaches it.
                SourceVm.BeforeSnapshotDestroyed += OnBeforeSnapShotDestroyed;
                if (!SourceVm.IsTemplate && wasDiskFrozen != null)
                {
                    SourceVm.RemoveSnapshot(wasDiskFrozen, false, task);
                }
                wasDiskFrozen = null;
            }
            catch (TaskFailedException rtfex)
            {
                // Retry after releasing locked disk mounts.
                try
                {
                    // Matched by message text; other TaskFailedException messages fall through
                    // without a retry or a warning.
                    if (rtfex.Message.Contains("Unable to access file") &&
                        rtfex.Message.Contains("since it is locked")
                        && (!SourceVm.IsTemplate) && (wasDiskFrozen != null))
                    {
                        if (BackupJobTask.LastUnmountedTargetDevice != null)
                        {
                            AttemptToRemoveVixMounts(BackupJobTask.LastUnmountedTargetDevice);
                        }

                        SourceVm.Reload();
                        SourceVm.RemoveSnapshot(wasDiskFrozen, false, task);
                    }
                }
                catch (Exception ex)
                {
                    SystemLogger.WriteWarning("There was a problem removing a temporary snapshot {0}", ex.Message);
                }
            }
            catch (Exception ex)
            {
                SystemLogger.WriteWarning("There was a problem removing a temporary snapshot {0}", ex.Message);
            }
            finally
            {
                // Reset the sourcevm to its original state
                SourceVm.VMConfiguration = clonedVMConfiguration;
            }
        }

        /// <summary>
        /// Runs the shell action up to BackupRestoreMaxTries times, at least once, resetting the
        /// command's results to Pass before each try. A non-Fail result ends the loop. Between
        /// tries it checks for cancel, deletes the failed disk files, prunes the manifest and
        /// resets the command while keeping each disk's ParentUuid. A HostVmotionedException, or
        /// any exception on the last try, is rethrown after the per-disk task is disposed.
        /// </summary>
        private object ProtectedShellExecuteWithRetry(ShellAction action, ShellCommandVmbatchBackup cmd, IProgressable task)
        {
            int maxtries = Math.Max(AppConfigHelper.GetValue("BackupRestoreMaxTries", 1), 1);
            object currentResult = null;
            BackupResults returnValue = null;

            do
            {
                // Decremented first: with 2, a failure on the first try leaves 1 and retries, and
                // an exception on the second try, with 0 left, is rethrown. A Fail result without
                // an exception on the last try ends the loop and is returned.
                maxtries--;

                try
                {
                    // Reset so that a Fail left from the previous try is not taken as this try's
                    // result.
                    cmd.Results.Status = BackupResults.StatusType.Pass;
                    cmd.Results.Message = string.Empty;
                    currentResult = ProtectedShellExecute(action, cmd, task);
                }
                catch (HostVmotionedException)
                {
                    if (_currentBackupTask != null)
                    {
                        _currentBackupTask.Dispose();
                        _currentBackupTask = null;
                    }

                    throw;
                }
                catch (Exception ex)
                {
                    if (_currentBackupTask != null)
                    {
                        _currentBackupTask.Dispose();
                        _currentBackupTask = null;
                    }

                    if (maxtries == 0)
                    {
                        throw;
                    }

                    // Keeps a Fail message the command already set; otherwise the exception
                    // message becomes the result.
                    if (cmd.Results.Status != BackupResults.StatusType.Fail)
                    {
                        cmd.Results.Status = BackupResults.StatusType.Fail;
                        cmd.Results.Message = ex.Message;
                    }

                    UserLogger.WriteWarning(ixleVanCommonStrings.Backupfailed, ex.Message);
                }

                // Action results that are not BackupResults, such as strings, fall back to the
                // command's own results.
                returnValue = currentResult as BackupResults ?? cmd.Results;

                if (returnValue.Status != BackupResults.StatusType.Fail)
                {
                    break;
                }

                // A cancel between tries returns Canceled without deleting the failed files or
                // touching the manifest.
                if (IsCanceled)
                {
                    SystemLogger.WriteMessage(string.Format(ixleVanCommonStrings.CancelDetectedExitingTask, 60));
                    return CanceledBackupResults();
                }

                if (maxtries > 0)
                {
                    UserLogger.WriteWarning(ixleVanCommonStrings.Thefailedbackuptaskwill);
                }
                //clean up any artifacts from failed backup command

                var uuids = cmd.Disks.Select(disk => new { disk.DiskId, disk.ParentUuid }).ToList();
                // Each disk's DiskId and ParentUuid were captured just above so that, after Reset
                // below, each ParentUuid can be copied back onto the disk with the same DiskId.
                CleanupFailedBackupArtifacts(cmd);

                // A command with DoNotUseVmBatch drops only disk 0's manifest entry; otherwise
                // every file map is reset.
                if (cmd.DoNotUseVmBatch)
                {
                    //pruning the manifest entry that was populated by the failed backup...
                    BackupJobTask.TaskManifest.RemoveFileMap(cmd.Disks[0].DiskId);
                }
                else
                {
                    BackupJobTask.TaskManifest.ResetFileMaps();
                }

                // Reset the command and restore each disk's parent uuid.
                cmd.Reset();
                uuids.ForEach(uuid => cmd.Disks.ForEach(disk =>
                    {
                        if (disk.DiskId == uuid.DiskId)
                        {
                            disk.ParentUuid = uuid.ParentUuid;
                        }
                    }));
            }
            while (maxtries > 0);

            // A non-empty string takes precedence over the BackupResults, and
            // RunSingleShellCommand raises it as the error text.
            if (currentResult is string && !string.IsNullOrEmpty((string)currentResult))
            {
                return currentResult;
            }

            return returnValue;
        }

        /// <summary>
        /// Calls the action, and on a CommandException with the device-busy message or BET error
        /// code 2654 turns it into HostVmotionedException when the VM changed host, or
        /// StorageVmotionedException when its storage moved. Otherwise the original exception is
        /// rethrown. StatusDaemonBindException passes through unchanged, and other exceptions are
        /// checked for thread aborts before rethrowing.
        /// </summary>
        private object ProtectedShellExecute(ShellAction action, ShellCommand cmd, IProgressable task)
        {
            try
            {
                return action(cmd);
            }
            catch (StatusDaemonBindException)
            {
                throw;
            }
            catch (CommandException cex)
            {
                int errorCode = BackEndToolsErrorHandler.Get().GetErrorCode(cex);

                if (cex.Message.IndexOf(ixleVanCommonStrings.ErrorDeviceOrResouceBusy) > -1 || errorCode.Equals(2654))
                {
                    if (SourceVm.HasVMotioned(task))
                    {
                        throw new HostVmotionedException(SourceVm.ParentHostSystemNodeBE.Name, SourceVm.HostConnection, cex);
                    }

                    if (SourceVm.HasStorageVMotioned(task))
                    {
                        throw new StorageVmotionedException();
                    }
                }

                throw;
            }
            catch (Exception ex)
            {
                ThreadAbortHelper.ThrowIfThreadAbortException(ex);
                throw;
            }
        }

        /// <summary>
        /// Turns a null or Fail result into BackupCommandException, so Start skips
        /// AfterRunningShellCommands; Pass returns silently and Canceled is only logged. For a Fail
        /// with BET code 2654, when the first disk is a snapshot stub and the root snapshot has no
        /// children, a phantom snapshot note is appended to the message.
        /// </summary>
        private void CheckBackupResults(BackupResults commandResults)
        {
            if (commandResults == null)
                throw new BackupCommandException(ixleVanCommonStrings.Unknownerrorduringbackup);

            switch (commandResults.Status)
            {
                case BackupResults.StatusType.Fail:
                    if (BackEndToolsErrorHandler.AssertBETErrorCode(2654, commandResults.Message) && SourceVm.Disks != null
                        && SourceVm.RootSnapshot != null && SourceVm.Disks.Count > 0 && SnapshotStubFileRegex.IsMatch(SourceVm.Disks[0].StubFileName))
                    {
                        if (SourceVm.RootSnapshot.Children.Count < 1)
                        {
                            commandResults.Message += "\r\n" + "A phantom snapshot was detected on the VM.";
                        }
                    }

                    throw new BackupCommandException(commandResults.Message);

                case BackupResults.StatusType.Canceled:
                    SystemLogger.WriteMessage(string.Format(ixleVanCommonStrings.CancelDetectedExitingTask, 30));
                    break;
            }
        }
        /// <summary>
        /// Deletes each disk's output file, identified by its FileUuid under the command's
        /// repository path, with a separate delete command and a freshly built target path per
        /// disk. Errors are logged per disk, so one failed delete does not stop the others.
        /// </summary>
        private void CleanupFailedBackupArtifacts(ShellCommandVmbatchBackup backupCommand)
        {
            if (backupCommand.Results == null)
            {
                return;
            }

            SystemLogger.WriteDebug("Attempting to cleanup failed backup command");

            foreach (ShellCommandVmbatchBackup.Disk disk in backupCommand.Disks)
            {
                SystemLogger.WriteDebug("Cleanup paramters:  friendlyRepoPath({0}) UUID({1})", backupCommand.FriendlyRepoFilePath, disk.FileUuid);
                var targetPath = TargetRepository.BuildTargetPath();

                CommandDelete deleteCommand = new CommandDelete(TargetRepository.IsBlackBoxed)
                {
                    TargetPath = targetPath.BuildCommandParameter(),
                    FriendlyRepoFilePath = backupCommand.FriendlyRepoFilePath,
                    UUID = disk.FileUuid
                };
                deleteCommand.EnvironmentVariables.AddRange(targetPath.GetEnvironmentVariables());

                var adapter = _adapterFactory.CreateInstance();

                using (adapter)
                {
                    try
                    {
                        adapter.Execute(deleteCommand);
                    }
                    catch (Exception ex)
                    {
                        SystemLogger.WriteError(ex);
                    }
                }
            }
        }

        /// <summary>
        /// For quiesced Windows Server 2008/2012 backups, replaces each manifest SourceFile that
        /// equals a key of _normalized with that key's value. The comparison ignores case and
        /// surrounding single quotes, so a SourceFile of 'disk.vmdk' in quotes matches the key
        /// disk.vmdk. Only the first matching manifest entry is changed per key.
        /// </summary>
        private void UpdateManifestFilenamesDueToQuiescing()
        {
            if (_quiescedWin2K82k12Backup)
            {
                foreach (DictionaryEntry orignialEntry in _normalized)
                {
                    // Copied to a local for the lambda; TrimStart and TrimEnd remove all leading
                    // and trailing single quotes before comparing.
                    var entry = orignialEntry;
                    var manifestEntry = BackupJobTask.TaskManifest.FileMaps.FirstOrDefault(each =>
                    {
                        var fileName = each.SourceFile.TrimStart('\'');
                        return String.Equals(fileName.TrimEnd('\''), (string)entry.Key, StringComparison.OrdinalIgnoreCase);
                    });

                    if (manifestEntry != null)
                    {
                        manifestEntry.SourceFile = (string)entry.Value;
                    }
                }
            }
        }

        /// <summary>
        /// VDDK jobs use VddkSavepointCreator and others use SavepointCreator; both receive the
        /// same job, repository path, VM and repository.
        /// </summary>
        private void StampSavepoint(Task task)
        {
            SavepointInformation savepointInfo = new SavepointInformation
            {
                BackupJobTask = BackupJobTask,
                FriendlyRepoFilePath = FriendlyRepoFilePath,
                SourceVm = SourceVm,
                TargetRepository = TargetRepository
            };

            SavepointCreator savepointCreator = _backupJobTask.UseVddk ? new VddkSavepointCreator(task, savepointInfo, _savePointFactory) : new SavepointCreator(task, savepointInfo, _savePointFactory);
            savepointCreator.Create();
        }

        /// <summary>
        /// Writes the backup type, final status, current time and repository name into the VM
        /// notes, using localized text when a resource exists for the type or status name. A
        /// failure is only a user warning.
        /// </summary>
        private void StampNotes(IProgressable task)
        {
            try
            {
                using (new StampVirtualMachineNotesTask(task))
                {
                    string localizedBackupJobType = ixleVanCommonStrings.ResourceManager.GetString(BackupTypeFriendlyName) ?? BackupTypeFriendlyName;
                    string localizedStatusType = ixleVanCommonStrings.ResourceManager.GetString(_backupJobTask.Status.Status.ToString()) ?? _backupJobTask.Status.Status.ToString();

                    SourceVm.SetNotes(string.Format(ixleVanCommonStrings.NotesVMBackup, ixleVanCommonStrings.ixleVanLongName, localizedBackupJobType, localizedStatusType, DateTime.Now, TargetRepository.RepositoryName));
                }
            }
            catch (Exception ex)
            {
                string warningMessage = string.Format(ixleVanCommonStrings.FailedtoupdateVMnotes, ex.Message);
                UserLogger.WriteWarning(warningMessage);
            }
        }

        /// <summary>
        /// Posts an event on the VM with the raw job status and the repository name; failures
        /// become a user warning.
        /// </summary>
        private void SetBackupEvent(IProgressable task)
        {
            try
            {
                using (new SetVirtualMachineEventTask(task))
                {
                    string tempBackupEventString = string.Format(ixleVanCommonStrings.EventVMBackup, _backupJobTask.Status.Status, TargetRepository.RepositoryName);
                    SourceVm.SetEventOnVm(tempBackupEventString);
                }
            }
            catch (Exception ex)
            {
                string warningMessage = string.Format(ixleVanCommonStrings.FailedtosetVMevent, ex.Message);
                UserLogger.WriteWarning(warningMessage);
            }
        }

        /// <summary>
        /// Finds the source disk by SCSI ID, then the snapshot disk config with the same device
        /// key, and returns its ChangeID. It returns "*" when there are no snapshot configs, no
        /// such disk or config, or a null ChangeID. For example, without CBT support
        /// _snapshotDiskConfigs stays null and each manifest entry gets "*".
        /// </summary>
        private string GetSnapshotChangeId(string scsiId, IEnumerable<IVirtualMachineDiskConfig> snapshotDiskConfigs)
        {
            var disk = SourceVm.Disks.Where(entry => entry.SCSIID == scsiId)
                .FirstOrDefault();

            string tempReturnValue = "*";

            string tempChangeId = null;
            if (snapshotDiskConfigs != null && disk != null)
            {
                tempChangeId = snapshotDiskConfigs.Where(entry => entry.DeviceKey == disk.DeviceKey)
                    .Select(entry => entry.ChangeID)
                    .FirstOrDefault();
            }

            if (tempChangeId != null)
            {
                tempReturnValue = tempChangeId;
            }

            return tempReturnValue;
        }

        /// <summary>
        /// Each call builds a new manager and generator list, and the generator uses the host's
        /// command bit version.
        /// </summary>
        private FilterFileGenerator GetFilterFileGenerator(VirtualMachineDisk disk, string changeId, int blockSize, string targetDevicePath)
        {
            FilterManager tempFilterFileShellManager = GetFilterFileShellManager();
            var filters = this.GetFilterGenerators(disk, changeId, blockSize, tempFilterFileShellManager, targetDevicePath);
            return new FilterFileGenerator(filters, UserLogger, SourceVm.ParentHostSystemNodeBE.GetCommandBitVersion());
        }

        /// <summary>
        /// Chooses where filter files are handled: through the appliance for VDDK in appliance
        /// context, locally for other VDDK jobs, and on the ESX host for non-VDDK jobs.
        /// </summary>
        private FilterManager GetFilterFileShellManager()
        {
            FilterManager manager;
            if (_backupJobTask.UseVddk)
            {
                if (_backupJobTask.TaskContext == ExecutionContext.VirtualAppliance)
                {
                    manager = FilterManager.GetVirtualApplianceFileShellManager(_adapterFactory, _sourceVaConnection);
                }
                else
                {
                    manager = FilterManager.GetLocalFileShellManager(_adapterFactory, SourceVm.HostConnection);
                }
            }
            else
            {
                manager = FilterManager.GetEsxFileShellManager(_adapterFactory, SourceVm.HostConnection);
            }

            return manager;
        }

        /// <summary>
        /// Adds a CBT generator when CBT is enabled on the VM, and an ABM generator when the job
        /// enables ABM and ABMFilterGenerator.ShouldPerform agrees, so the list may hold both, one
        /// or neither. The ABM generator reads from its own device: a VDDK header device on the
        /// disk's stub, or its normalized name for quiesced 2008/2012 backups, or else a physical
        /// device on the flat file.
        /// </summary>
        private List<FilterGenerator> GetFilterGenerators(VirtualMachineDisk disk, string changeId, int blockSize, FilterManager manager, string targetDevicePath)
        {
            List<FilterGenerator> filterGenerators = new List<FilterGenerator>();

            if (CBTEnabled())
            {
                filterGenerators.Add(new CBTFilterGenerator(manager, disk, blockSize, changeId, SourceVm.PreferredConnection, SourceVm.VirtualizationObjectRefID, SourceVm.CurrentSnapshotMoRefId, SourceVm.ParentHostSystemNodeBE.GetCommandBitVersion()));
            }

            if (ABMEnabled() && ABMFilterGenerator.ShouldPerform(manager, disk, UserLogger, targetDevicePath))
            {
                ITargetDevice newTargetDevice;

                if (_backupJobTask.UseVddk)
                {
                    var sourceFilePath = disk.StubFileName;
                    if (_quiescedWin2K82k12Backup && _normalized.ContainsKey(sourceFilePath))
                    {
                        sourceFilePath = _normalized[sourceFilePath];
                    }
                    newTargetDevice = TargetDeviceFactory.BuildVddkDevice(
                        sourceFilePath,
                        SourceVm.PreferredConnection.Host,
                        SourceVm.PreferredConnection.WebServiceCredentials,
                        (int)JobTaskTransportTypes.VddkHeader,
                        SourceVm.VirtualizationObjectRefID,
                        SourceVm.CurrentSnapshotMoRefId,
                        SourceVm.ParentHostSystemNodeBE.Version,
                        _backupJobTask.TaskContext,
                        true);

                    VddkTargetDevice vddkDevice = newTargetDevice as VddkTargetDevice;
                    // In appliance context the header device shares _vixTmpDir and the appliance
                    // UUID with the command; locally only the UUID is blanked, and VixTmpDir keeps
                    // what the factory set.
                    if (_backupJobTask.TaskContext == ExecutionContext.VirtualAppliance)
                    {
                        vddkDevice.VixTmpDir = _vixTmpDir;
                        vddkDevice.VirtualApplianceUuid = _sourceVaUuid;
                    }
                    else
                    {
                        vddkDevice.VirtualApplianceUuid = "";
                    }
                }
                else
                {
                    newTargetDevice = TargetDeviceFactory.BuildPhysicalDevice((string)new DatastorePath(disk.FlatFileName));
                }

                filterGenerators.Add(new ABMFilterGenerator(manager, newTargetDevice, disk, blockSize, SourceVm.ParentHostSystemNodeBE.GetCommandBitVersion()));
            }

            return filterGenerators;
        }

        private bool CBTEnabled()
        {
            return SourceVm.CBTState == CBTStates.Enabled;
        }

        private bool ABMEnabled()
        {
            return BackupJobTask.ABMState == ABMStates.Enabled;
        }

        /// <summary>
        /// Deletes from the repository each file that the failed SAN or HotAdd attempt recorded in
        /// the manifest, then empties the file maps so the next transport starts without entries.
        /// An entry whose DestinationFileUUID is not a GUID string makes the Guid constructor throw
        /// FormatException.
        /// </summary>
        private void CleanupAfterLanFreeAttempt()
        {
            foreach (FileMapEntry entry in BackupJobTask.TaskManifest.FileMaps)
            {
                TargetRepository.DeleteVarFile(new Guid(entry.DestinationFileUUID), entry.RelativeFilePath);
            }

            BackupJobTask.TaskManifest.ResetFileMaps();
        }

        #endregion Private Methods

        #endregion Methods
    }
}
