/*
 * Runs a backup of a physical machine through its agent. Start prepares the job by refreshing the
 * machine's properties, checking the agent and checking repository free space. It then runs the
 * backup commands, checks their outcome, stamps and verifies a savepoint inside a database
 * transaction, and does its cleanup in a finally block. Subclasses build the commands and apply
 * the previous manifest. The base takes one VSS snapshot set over the listed volumes, runs the
 * commands one at a time, and removes the snapshot set afterwards. The parent and per-disk
 * progress tasks, the repository cleanup entries and any ABM filter files are kept in fields
 * shared by these steps, and cancellation is checked between steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.IO;
using Zalvitec.BET;
using Zalvitec.BET.ESXHost.Commands;
using Zalvitec.BET.ReturnTypes;
using Zalvitec.BET.TargetDevice;
using Zalvitec.BET.PhysicalAppliance;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.Facade.Interfaces.Jobs;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Logging;
using Zalvitec.Shell;
using Zalvitec.Shell.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Domain.Engine.Savepoint;
using Zalvitec.ixleVan.Domain.Inventory;
using Zalvitec.Common.Exceptions.Shell;
using Zalvitec.Common.ErrorHandler.BET;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.Common.Exceptions;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.Shell.Commands;
using Zalvitec.Shell.Commands.Unix;
using Zalvitec.BET.Interfaces;
using Zalvitec.ixleVan.Facade;
using Zalvitec.Shell.Arguments;
using Zalvitec.BET.ESXHost;
using Zalvitec.Common.ErrorHandler;
using Zalvitec.Common;
using Zalvitec.Common.DTO;

namespace Zalvitec.ixleVan.Domain.Engine
{
    /// <summary>
    /// Shared engine for physical-machine backups: derived classes supply the command list, the
    /// manifest handling and a friendly type name, and this class drives the run.
    /// </summary>
    internal abstract class PmBackupEngineBase : BackupEngineBase
    {
        /// <summary>
        /// ABM filter files made on the source machine during this run, keyed by file name
        /// ("&lt;DiskId&gt;.out"). GenerateAbmFilter adds to it, and CleanUpFilterFiles deletes the
        /// files from the machine and empties it.
        /// </summary>
        private Dictionary<string, FilterFileData> _FilterDataFiles = new Dictionary<string, FilterFileData>();
        /// <summary>
        /// Colon-separated scan list passed unchanged to each active block tracking command.
        /// </summary>
        private const string DISK_SCAN_LIST = "mbr:ntfs:gpt";
        private readonly IPhysicalDataService _physicalDataService;

        protected PmBackupEngineBase(IBackupJobTaskBE backupJobTask, Guid targetRepositoryId, Zalvitec.Loggers.IUserLogger userLogger, IRepositoryFactory repositoryFactory,
                                     ISavePointFactory savePointFactory, IDatabaseTransactionManager dbTransactionManager, IRepositoryFileCleanupDataManager repoFileCleanupData,
                                     ITargetDeviceFactory targetDeviceFactory, IAdapterFactory adapterFactory, Logger systemLogger, ILicensingService licensingService, IInventoryService inventoryService, 
                                     IDependencyManagers dependencyManagers, IPhysicalDataService physicalDataService)
            : base(backupJobTask, targetRepositoryId, userLogger, repositoryFactory, savePointFactory, dbTransactionManager, repoFileCleanupData, targetDeviceFactory,
                   adapterFactory, systemLogger, licensingService, inventoryService, dependencyManagers)
        {
            _physicalDataService = physicalDataService;
        }

        /// <summary>
        /// The machine being backed up. Its Disks dictionary is keyed by the integer disk number
        /// that the commands carry as ScsiID.
        /// </summary>
        protected IPhysicalMachineNodeBE SourcePhysicalMachine
        {
            get { return BackupJobTask.SourcePhysMachine; }
        }

        protected List<int> IncludedDisks
        {
            get { return BackupJobTask.IncludedDisks; }
        }

        /// <summary>
        /// Filter files are made only when the job's ABM state is FileLevel; any other state skips
        /// GenerateAbmFilter.
        /// </summary>
        private bool AbmEnabled
        {
            get { return BackupJobTask.ABMState == ABMStates.FileLevel; }
        }

        /// <summary>
        /// Bit test on the job flags, sent only with the first snapshot attempt; the retry after
        /// clearing a leftover snapshot always sends false.
        /// </summary>
        private bool VSSLogTruncation
        {
            get { return ((BackupJobTask.BackupFlagType & Zalvitec.ixleVan.Facade.Jobs.BackupFlagTypes.EnableVSSLogTruncation) == Zalvitec.ixleVan.Facade.Jobs.BackupFlagTypes.EnableVSSLogTruncation); }
        }

        /// <summary>
        /// Same bit test as VSSLogTruncation for the quiescing flag, also dropped (sent as false)
        /// on the retry.
        /// </summary>
        private bool VSSApplicationLevelQuiescing
        {
            get { return ((BackupJobTask.BackupFlagType & Zalvitec.ixleVan.Facade.Jobs.BackupFlagTypes.EnableVSSApplicationLevelQuiescing) == Zalvitec.ixleVan.Facade.Jobs.BackupFlagTypes.EnableVSSApplicationLevelQuiescing); }
        }

        private IPhysicalBackupJobTaskBE BackupJobTask
        {
            // Caches the base task in _backupJobTask on first use and casts it to the physical
            // task interface, so a task that is not an IPhysicalBackupJobTaskBE throws
            // InvalidCastException here.
            get { return (IPhysicalBackupJobTaskBE)(_backupJobTask ?? (_backupJobTask = base.BackupJobTask)); }
        }

        protected abstract void ApplyPreviousManifest(params ShellCommandVmbatchBackup[] backupCommands);

        protected abstract string BackupTypeFriendlyName { get; }

        /// <summary>
        /// Steps run in a fixed order: prepare, run the commands, check the results, then savepoint
        /// and database work. The finally block cleans up whether or not those steps succeeded.
        /// </summary>
        public override void Start()
        {
            using (var task = new RunBackupTask(BackupJobTask))
            {
                // Stored so that BackupTaskStarted can create each per-disk progress task under
                // this run's task.
                _parentBackupTask = task;
                BackupJobTask.HookupTaskHandlers(task);
                try
                {
                    BeforeRunningShellCommands(task);

                    var commandResults = RunShellCommands(task);

                    // Throws on a Failure status, so the savepoint and transaction step is skipped
                    // and only the finally cleanup runs.
                    CheckBackupResults(commandResults);

                    AfterRunningShellCommands(task, commandResults.Status);
                }
                finally
                {
                    FinallyCleanup(task);
                }
            }
        }

        private void BeforeRunningShellCommands(Task task)
        {
            // Cancellation before any work returns here, so the machine properties are not fetched
            // and the cleanup dictionary is not created.
            if (IsCanceled)
            {
                SystemLogger.WriteMessage(String.Format(ixleVanCommonStrings.CancelDetectedExitingTask, 10));
                return;
            }

            // Properties are fetched first because the connection and disk data they hold are used
            // by every later step.
            ExecuteTask(SourcePhysicalMachine.RetrieveFullProperties, task, 2);
            ExecuteTask(CheckAgent, task, 1);
            ExecuteTask(CheckRepositoryFreeSpace, task, 3);

            // A fresh dictionary for each run. RunSingleShellCommand adds an entry per command ID,
            // and AfterRunningShellCommands and FinallyCleanup consume it.
            _repositoryFileCleanupDtos = new Dictionary<Guid, RepositoryFileCleanupDTO>();

            if (IsCanceled)
            {
                SystemLogger.WriteMessage(String.Format(ixleVanCommonStrings.CancelDetectedExitingTask, 20));
            }
        }

        /// <summary>
        /// If the agent is not running, it is started when installed. Otherwise any existing
        /// install is removed when the service allows it, and the installer is pushed and run.
        /// Errors are only logged as warnings, so a failed check does not stop the backup.
        /// </summary>
        private void CheckAgent(IProgressable task)
        {
            try
            {
                if (!_physicalDataService.IsPhysicalAgentStarted(SourcePhysicalMachine.ConnectionDTO))
                {
                    if (_physicalDataService.IsPhysicalAgentInstalled(SourcePhysicalMachine.ConnectionDTO))
                    {
                        _physicalDataService.StartPhysicalService(SourcePhysicalMachine.ConnectionDTO);
                    }
                    else
                    {
                        if (_physicalDataService.CanUninstallAgent(SourcePhysicalMachine.ConnectionDTO))
                        {
                            _physicalDataService.UninstallAgent(SourcePhysicalMachine.ConnectionDTO);
                        }
                        _physicalDataService.InjectInstallerAndRun(SourcePhysicalMachine.ConnectionDTO, SourcePhysicalMachine.ConnectionDTO.AgentInstallDir);
                    }
                }
            }
            catch (Exception e)
            {
                SystemLogger.WriteWarning("Error trying to verify the client agent service: {0}", e.Message);
            }
        }

        /// <summary>
        /// Same as the overload below, but it uses an adapter owned and disposed by the caller.
        /// </summary>
        private void RemoveSnapshot(Task task, bool backupSuccessful, string snapshotSetId, PhysicalApplianceCommandAdapter adapter)
        {
            using (new RemoveSnapshotsTask(task))
            {
                OnBeforeSnapShotDestroyed(null, new EventArgs());
                // A false return is turned into an exception, so the caller sees a failed removal
                // as an error.
                if (!adapter.RemoveSnapshot(backupSuccessful, snapshotSetId))
                {
                    throw new Exception(ixleVanCommonStrings.FailedToRemoveVSSSnapshot);
                }

                // Each snapshot create or remove step adds 2 points to the parent's progress.
                task.SetStatus(task.PercentCompleted + 2);
            }
        }

        /// <summary>
        /// Opens its own adapter for the removal. backupSuccessful is passed through so the agent
        /// knows how the backup ended.
        /// </summary>
        private void RemoveSnapshot(Task task, bool backupSuccessful, string snapshotSetId)
        {
            using (var removeSnapshotTask = new RemoveSnapshotsTask(task))
            {
                OnBeforeSnapShotDestroyed(null, new EventArgs());
                using (var adapter = new PhysicalApplianceCommandAdapter(SourcePhysicalMachine.ConnectionDTO, _dependencyManagers))
                {
                    if (!adapter.RemoveSnapshot(backupSuccessful, snapshotSetId))
                    {
                        throw new Exception(ixleVanCommonStrings.FailedToRemoveVSSSnapshot);
                    }
                }
                
                task.SetStatus(task.PercentCompleted + 2);
            }
        }

        /// <summary>
        /// Snapshots every volume in volumeList as one set and returns the set name through the ref
        /// parameter, so the caller's finally block can remove it. It also writes a volume info
        /// file on the target for each disk of every command.
        /// </summary>
        private void CreateSnapshots(Task task, ref string snapshotSetName, List<ShellCommandVmbatchBackup> backupCommands, List<string> volumeList)
        {
            using (var createSnapshotTask = new CreateSnapshotTask(task))
            {
                using (var adapter = new PhysicalApplianceCommandAdapter(SourcePhysicalMachine.ConnectionDTO, _dependencyManagers))
                {
                    // The timeout is 0 when the agent reports OS version "2003" and 120 otherwise.
                    var timeout = ((_physicalDataService.GetOsVersion(SourcePhysicalMachine.ConnectionDTO)
                        == "2003") ? 0 : 120);
                    Dictionary<string, string> snapResults;

                    //can throw an exception
                    try
                    {
                        // A cancel here returns without a snapshot, so snapshotSetName keeps the
                        // caller's empty value and no removal is attempted later.
                        if (IsCanceled)
                        {
                            createSnapshotTask.FailedWithMessage(ixleVanCommonStrings.Canceled);
                            return;
                        }

                        snapResults = adapter.CreateSnapshot(timeout, VSSLogTruncation, VSSApplicationLevelQuiescing, volumeList.ToArray(), out snapshotSetName);

                        if (IsCanceled)
                        {
                            createSnapshotTask.FailedWithMessage(ixleVanCommonStrings.Canceled);
                            return;
                        }

                        // An empty result is taken to mean an existing VSS snapshot is blocking
                        // creation. All snapshots are removed (empty set id), and creation is
                        // retried once without log truncation or application quiescing.
                        if (snapResults.Count == 0)
                        {
                            //try to remove another VSS snap
                            UserLogger.WriteMessage(ixleVanCommonStrings.VssSnapDetected_removing);
                            if (!adapter.RemoveSnapshot(false, String.Empty))
                                throw new Exception(ixleVanCommonStrings.FailedToRemoveExistingVssSnap);

                            if (IsCanceled)
                            {
                                createSnapshotTask.FailedWithMessage(ixleVanCommonStrings.Canceled);
                                return;
                            }

                            snapResults = adapter.CreateSnapshot(timeout, false, false, volumeList.ToArray(), out snapshotSetName);
                        }
                    }
                    catch (Exception ex)
                    {
                        // The create task is marked failed before rethrowing, so the progress tree
                        // shows the failure. RunShellCommandsHelper then turns the exception into
                        // a Failure result.
                        createSnapshotTask.FailedWithException(ex);
                        throw;
                    }

                    // Volumes missing from the results only raise a user warning, and the backup
                    // still continues with what was snapshotted.
                    if (volumeList.Any(volume => !snapResults.TryGetValue(volume, out var foundVol)))
                    {
                        UserLogger.WriteWarning(ixleVanCommonStrings.VolumesExistThatCannotBeSnapshotted);
                    }

                    foreach (var disk in backupCommands.SelectMany(backupCmd => backupCmd.Disks))
                    {
                        // A ScsiID that is not an integer is logged and that disk is skipped, so
                        // its target device gets no VolumeFilePath.
                        if (!int.TryParse(disk.ScsiID, out var diskNumber))
                        {
                            //at this point it should not be possible to have the disk number not be an Int
                            //however, we will check it anyways.
                            Logger.Get().WriteError("The disk number could not be converted to an int - IMPOSSIBLE");
                            continue;
                        }

                        // Looks up this disk's details by its number. These details and the
                        // snapshot results are what the volume info file is built from.
                        SourcePhysicalMachine.Disks.TryGetValue(diskNumber, out var diskInfo);

                        var volumeInfoFileMsPath = adapter.CreateVolumeInfoFileOnTarget(diskInfo, snapResults);

                        // Only the file name is stored on the target device; an empty path leaves
                        // VolumeFilePath unchanged.
                        if (!String.IsNullOrEmpty(volumeInfoFileMsPath))
                        {
                            ((PhysicalMachineTargetDevice)disk.TargetDevice).VolumeFilePath = Path.GetFileName(volumeInfoFileMsPath);
                        }
                    }

                    OnSnapShotCreated(null, new SnapshotCreatedEventArgs(snapshotSetName));
                    task.SetStatus(task.PercentCompleted + 2);
                }
            }
        }

        /// <summary>
        /// Single-disk variant: snapshots only this disk's volumes and sets the volume file on the
        /// command's first disk. It uses the caller's adapter.
        /// </summary>
        private void CreateSnapshot(Task task, ref string snapshotSetName, PhysicalApplianceCommandAdapter adapter, DiskInformation disk, ShellCommandVmbatchBackup backupCommand)
        {
            using (var createSnapshotTask = new CreateSnapshotTask(task))
            {
                //take snapshots
                string[] volumes = disk.Volumes.Select(volume => volume.Name).ToArray();

                // A disk with no volumes fails at once, since there is nothing to snapshot.
                if (volumes.Length == 0)
                    throw new Exception(ixleVanCommonStrings.FailedToCreateVssSnapshot_NoVolumes);

                var timeout = ((_physicalDataService.GetOsVersion(SourcePhysicalMachine.ConnectionDTO)
                    == "2003") ? 0 : 120);
                Dictionary<string, string> snapResults;

                //can throw an exception
                try
                {
                    if (IsCanceled)
                    {
                        createSnapshotTask.FailedWithMessage(ixleVanCommonStrings.Canceled);
                        return;
                    }

                    snapResults = adapter.CreateSnapshot(timeout, VSSLogTruncation, VSSApplicationLevelQuiescing, volumes, out snapshotSetName);

                    if (IsCanceled)
                    {
                        createSnapshotTask.FailedWithMessage(ixleVanCommonStrings.Canceled);
                        return;
                    }

                    if (snapResults.Count == 0)
                    {
                        //try to remove another VSS snap
                        UserLogger.WriteMessage(ixleVanCommonStrings.VssSnapDetected_removing);
                        if (!adapter.RemoveSnapshot(false, String.Empty))
                            throw new Exception(ixleVanCommonStrings.FailedToRemoveExistingVssSnap);

                        if (IsCanceled)
                        {
                            createSnapshotTask.FailedWithMessage(ixleVanCommonStrings.Canceled);
                            return;
                        }

                        snapResults = adapter.CreateSnapshot(timeout, false, false, volumes, out snapshotSetName);
                    }
                }
                catch (Exception ex)
                {
                    createSnapshotTask.FailedWithException(ex);
                    throw;
                }

                if (volumes.Any(volume => !snapResults.TryGetValue(volume, out var foundVol)))
                {
                    UserLogger.WriteWarning(ixleVanCommonStrings.VolumesExistThatCannotBeSnapshotted);
                }

                var fileMsPath = adapter.CreateVolumeInfoFileOnTarget(disk, snapResults);
                ((PhysicalMachineTargetDevice) backupCommand.Disks[0].TargetDevice).VolumeFilePath = Path.GetFileName(fileMsPath);

                OnSnapShotCreated(null, new SnapshotCreatedEventArgs(snapshotSetName));
                task.SetStatus(task.PercentCompleted + 2);
            }
        }

        /// <summary>
        /// Registers the connection with the data service before running the commands. A failure
        /// there is only logged, and the commands still run.
        /// </summary>
        private BackupResults RunShellCommands(IProgressable task)
        {
            try
            {
                _physicalDataService.AddPhysicalConnection(SourcePhysicalMachine.ConnectionDTO);
            }
            catch (Exception ex)
            {
                SystemLogger.WriteError(ex);
            }

            var commandResults = RunShellCommandsHelper(task);
            SystemLogger.WriteObject("Return from RunShellCommandsHelper", commandResults, false);

            return commandResults;
        }

        /// <summary>
        /// Failure becomes a BackupCommandException. Canceled is only logged and then goes on to
        /// the savepoint step, which skips the savepoint. Any other status passes through
        /// unchanged.
        /// </summary>
        private void CheckBackupResults(BackupResults commandResults)
        {
            switch (commandResults.Status)
            {
                case BackupResults.StatusType.Failure:
                    throw new BackupCommandException(commandResults.Message);

                case BackupResults.StatusType.Canceled:
                    SystemLogger.WriteMessage(String.Format(ixleVanCommonStrings.CancelDetectedExitingTask, 30));
                    break;
            }
        }

        /// <summary>
        /// The retention check runs before the transaction opens. Inside it, the savepoint is
        /// stamped and verified (unless canceled), cleanup entries are removed from the database,
        /// and the transaction is committed.
        /// </summary>
        private void AfterRunningShellCommands(Task task, BackupResults.StatusType commandStatus)
        {
            SystemLogger.ResetCheckpoint();

            ExecuteTask(CheckRetentionPolicy, task, 3);

            _databaseTransactionManager.BeginTransaction();

            try
            {
                if (commandStatus != BackupResults.StatusType.Canceled)
                {
                    StampSavepoint(task);

                    ExecuteTask(VerifySavepointFiles, task, 3);
                }

                RemoveRepositoryFilesFromDb(_repositoryFileCleanupDtos, commandStatus);

                _databaseTransactionManager.CommitTransaction();

                // only pass back a successful status if we haven't had a previous status
                if (BackupJobTask.Status.Status != TaskStatusTypes.Failed && commandStatus != BackupResults.StatusType.Canceled)
                {
                    BackupJobTask.Status.Status = TaskStatusTypes.Success;
                }
            }
            catch (RollbackTransactionException rbEx)
            {
                // Rethrown without calling RollbackTransaction here; any other exception rolls
                // back first.
                SystemLogger.WriteError(rbEx);
                throw;
            }
            catch (Exception ex)
            {
                _databaseTransactionManager.RollbackTransaction();
                SystemLogger.WriteError(ex);
                throw;
            }

            // Progress reaches 100 only when the transaction committed without an exception.
            task.SetStatus(100);
        }

        /// <summary>
        /// Runs after success, failure or cancel. It cleans repository files, disposes a per-disk
        /// task left open when BackupTaskEnded did not run, unhooks the task handlers and deletes
        /// the filter files.
        /// </summary>
        private void FinallyCleanup(Task task)
        {
            CleanupRepositoryFiles(_repositoryFileCleanupDtos, TargetRepository);

            if (_currentBackupTask != null)
            {
                _currentBackupTask.Dispose();
                _currentBackupTask = null;
            }

            BackupJobTask.UnHookTaskHandlers(task);
            _parentBackupTask = null;

            CleanUpFilterFiles();
        }

        /// <summary>
        /// Deletes each filter file from the appliance install path, fetching that path for each
        /// file. The first exception stops the loop and is logged as a warning. The dictionary is
        /// cleared either way.
        /// </summary>
        private void CleanUpFilterFiles()
        {
            try
            {
                using (var adapter = new PhysicalApplianceCommandAdapter(SourcePhysicalMachine.ConnectionDTO, _dependencyManagers))
                {
                    foreach (var item in _FilterDataFiles)
                    {
                        adapter.RemoveFile(item.Key, adapter.GetPhysicalApplianceInstallPath().Result);
                    }
                }
            }
            catch (Exception ex)
            {
                SystemLogger.WriteWarning(ex.Message);
            }
            finally
            {
                _FilterDataFiles.Clear();
            }
        }

        #region Shared logic
        /// <summary>
        /// Sums CapacityInKb over included disks that have at least one volume and no volume with
        /// more than one extent. Example: included disks 0 (100, one simple volume), 1 (200, no
        /// volumes) and 2 (300, a volume with two extents) give 100.
        /// </summary>
        protected override long TotalSizeOfDisksOnMachine()
        {
            return (from kvpDiskInfo in SourcePhysicalMachine.Disks
                    where IncludedDisks.Contains(kvpDiskInfo.Key)
                    where kvpDiskInfo.Value.Volumes.Count != 0
                    where !kvpDiskInfo.Value.Volumes.Any(volume => volume.Extents.Count > 1)
                    select kvpDiskInfo.Value.CapacityInKb)
                                    .Sum();
        }
        #endregion

        /// <summary>
        /// Bundles the job, the repository and the source machine for SavepointCreator, which
        /// reports through the given progress task.
        /// </summary>
        private void StampSavepoint(IProgressable task)
        {
            var savepointInfo = new SavepointInformation
            {
                BackupJobTask = BackupJobTask,
                FriendlyRepoFilePath = FriendlyRepoFilePath,
                SourcePm = SourcePhysicalMachine,
                TargetRepository = TargetRepository
            };

            var savepointCreator = new SavepointCreator(task, savepointInfo, _savePointFactory);
            savepointCreator.Create();
        }

        /// <summary>
        /// Returns one command per backup unit and, through volumeList, the volume names that
        /// CreateSnapshots puts in one snapshot set.
        /// </summary>
        protected abstract List<ShellCommandVmbatchBackup> BuildBackupCommands(out List<string> volumeList);

        /// <summary>
        /// Builds the commands, applies the previous manifest, snapshots, then runs the commands in
        /// order. The finally block always tries to remove the snapshot and disposes every command,
        /// including on the early returns.
        /// </summary>
        protected virtual BackupResults RunShellCommandsHelper(IProgressable task)
        {
            BackupResults finalResults = null;
            List<ShellCommandVmbatchBackup> commandBlocks = null;
            string snapshotSetId = string.Empty;

            try
            {
                // Build your backup command(s)
                commandBlocks = BuildBackupCommands(out var volumeList);

                // With no commands, a Failure result is returned. snapshotSetId is still empty, so
                // the finally block removes nothing.
                if (commandBlocks.Count == 0)
                {
                    return new BackupResults { Message = ixleVanCommonStrings.TheMachineHasNoDisks, Status = BackupResults.StatusType.Failure };
                }

                // Apply previous manifest before any data has been copied to the vstore
                // since it is the case that the user data is written out to disk during an 
                // abort, which would ruin the integrity of the manifest update
                ApplyPreviousManifest(commandBlocks.ToArray());

                // A cancel here returns Canceled before any snapshot is taken.
                if (IsCanceled)
                {
                    SystemLogger.WriteMessage(String.Format(ixleVanCommonStrings.CancelDetectedExitingTask, 35));
                    return new BackupResults { Message = ixleVanCommonStrings.Canceled, Status = BackupResults.StatusType.Canceled };
                }

                // pre backup
                CreateSnapshots(task as Task, ref snapshotSetId, commandBlocks, volumeList);

                // finalResults holds the last command's result. The loop stops at the first null
                // or Failure result, so later commands are not run.
                foreach (var backupCmd in commandBlocks)
                {
                    finalResults = RunSingleShellCommand(task, backupCmd);

                    //bug 12246: fix exiting the loop if we get a failure, the finalResults
                    //are set at the bottom of this method to be a Failure but we prematurely
                    //exit the loop to avoid the calling of the code below that checks if we failed.
                    if (finalResults == null || finalResults.Status == BackupResults.StatusType.Failure)
                    {
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions become a Failure result carrying the exception message, and the
                // finally block still runs before this return.
                Logger.Get().WriteError("BEB_RSCH exception:");
                Logger.Get().WriteError(ex);
                return new BackupResults { Message = ex.Message, Status = BackupResults.StatusType.Failure };
            }
            finally
            {
                try
                {
                    // The snapshot is removed with "successful" true only when the last result
                    // recorded is Success.
                    bool successfulBackup = finalResults != null && finalResults.Status == BackupResults.StatusType.Success;

                    if (!String.IsNullOrEmpty(snapshotSetId))
                    {
                        RemoveSnapshot(task as Task, successfulBackup, snapshotSetId);
                    }
                }
                catch (Exception snapEx)
                {
                    // A failed snapshot removal only becomes a user warning, and the result
                    // already chosen is kept.
                    UserLogger.WriteWarning("{0} {1}", ixleVanCommonStrings.WarningColon, snapEx.Message);
                }

                // Disposing of all the command blocks
                if (commandBlocks != null)
                {
                    commandBlocks.ForEach(cmd => cmd.Dispose());
                }
            }

            // A null finalResults, from a command that returned null, is reported as an unknown
            // backup error.
            return finalResults ?? new BackupResults { Message = ixleVanCommonStrings.Unknownerrorduringbackup, Status = BackupResults.StatusType.Failure };
        }

        /// <summary>
        /// Runs active block tracking on the command's first disk. It writes "&lt;DiskId&gt;.out"
        /// in the appliance install path, with the block size given in bytes (BlockSize 64 gives
        /// 65536).
        /// </summary>
        private void GenerateAbmFilter(Task task, ShellCommandVmbatchBackup backupCmd)
        {
            using (var createAbmFilterFileTask = new CreateAbmFilterFileTask(task))
            {
                using (var adapter = new PhysicalApplianceCommandAdapter(SourcePhysicalMachine.ConnectionDTO, _dependencyManagers))
                {
                    var applianceInstallPath = adapter.GetPhysicalApplianceInstallPath();
                    // Without an install path there is nowhere to write the filter, so this fails
                    // with code (80) added to the message.
                    if (applianceInstallPath.HadError)
                    {
                        throw new ActiveBlockTrackingCommandException(string.Format("{0} (80)", ixleVanCommonStrings.FailedToCreateAbmFilter));
                    }

                    var installPath = applianceInstallPath.Result;

                    var fileName = String.Format("{0}.{1}", backupCmd.Disks[0].DiskId, "out");
                    var fileMsPath = Path.Combine(installPath, fileName);

                    var abmCommand = new ShellCommandActiveBlockTracking(
                        backupCmd.Disks[0].TargetDevice,
                        fileMsPath,
                        backupCmd.BlockSize * 1024,
                        DISK_SCAN_LIST
                        )
                    {
                        BitType = backupCmd.BitType
                    };

                    var result = adapter.ExecuteAbm(abmCommand, true) as StringResultDTO;

                    if (result == null)
                    {
                        throw new ActiveBlockTrackingCommandException(ixleVanCommonStrings.FailedToCreateAbmFilter);
                    }

                    // The agent's result text "0" means success. Any other text is thrown as the
                    // error message.
                    if (result.Result != "0")
                    {
                        throw new ActiveBlockTrackingCommandException(result.Result);
                    }
                    var fileData = new FilterFileData(fileMsPath, "active map");
                    // A file name already recorded is not added again, and in that case the disk's
                    // FilterFile is not set by this call.
                    if (!_FilterDataFiles.ContainsKey(fileName))
                    {
                        _FilterDataFiles.Add(fileName, fileData);
                        backupCmd.Disks[0].FilterFile = fileData;
                    }
                }
            }
        }

        /// <summary>
        /// Runs one command on the agent and turns every exception into a Failure result instead of
        /// throwing. Cancellation is checked before each stage and returns CanceledBackupResults.
        /// </summary>
        protected BackupResults RunSingleShellCommand(IProgressable task, ShellCommandVmbatchBackup backupCommand)
        {
            if (IsCanceled)
            {
                SystemLogger.WriteMessage(String.Format(ixleVanCommonStrings.CancelDetectedExitingTask, 40));
                return CanceledBackupResults();
            }

            BackupResults results = null;

            using (var adapter = new PhysicalApplianceCommandAdapter(SourcePhysicalMachine.ConnectionDTO, _dependencyManagers))
            {
                // The agent version is only logged, and nothing in this method depends on it.
                var clientVersion = adapter.GetPhysicalApplianceVersion();
                Logger.Get().WriteDebug("Executing backup commands on physical client version: {0}", clientVersion.Result);

                try
                {
                    var repFileCleanup = new RepositoryFileCleanupDTO {RelativePath = backupCommand.FriendlyRepoFilePath, RepositoryId = _targetRepositoryID};
                    // The cleanup entry is registered before execution, keyed by command ID.
                    // Dictionary.Add throws on a duplicate ID, and that becomes a Failure result
                    // below.
                    _repositoryFileCleanupDtos.Add(backupCommand.ID, repFileCleanup);

                    ITargetPath targetPath = TargetRepository.BuildTargetPath();
                    // Gives the command the repository's environment variables and target
                    // parameter so the agent can write to the repository.
                    backupCommand.UpdateRepositoryCredentials(targetPath.GetEnvironmentVariables(), targetPath.BuildCommandParameter(true));

                    if (IsCanceled)
                    {
                        SystemLogger.WriteMessage(String.Format(ixleVanCommonStrings.CancelDetectedExitingTask, 50));
                        return CanceledBackupResults();
                    }

                    // Convert.ToInt32 throws on a ScsiID that is not numeric, and the catch below
                    // reports it as a Failure.
                    var diskNum = (Convert.ToInt32(backupCommand.Disks[0].ScsiID));

                    SourcePhysicalMachine.Disks.TryGetValue(diskNum, out var disk);

                    if (IsCanceled)
                    {
                        SystemLogger.WriteMessage(String.Format(ixleVanCommonStrings.CancelDetectedExitingTask, 60));
                        return CanceledBackupResults();
                    }

                    try
                    {
                        // An ABM failure is logged, shown to the user as a warning and rethrown,
                        // so the disk is not backed up without its filter.
                        if (AbmEnabled)
                        {
                            GenerateAbmFilter(task as Task, backupCommand);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Get().WriteError("exception during ABM: {0}", ex.Message);
                        UserLogger.WriteWarning(ixleVanCommonStrings.FailedToCreateAbmFilter);
                        throw;
                    }

                    if (IsCanceled)
                    {
                        SystemLogger.WriteMessage(String.Format(ixleVanCommonStrings.CancelDetectedExitingTask, 70));
                        return CanceledBackupResults();
                    }

                    // Handlers are attached only while this command runs and are removed in the
                    // finally block, so a disposed command keeps no reference to this engine.
                    backupCommand.BackupTaskStarted += BackupTaskStarted;
                    backupCommand.BackupTaskEnded += BackupTaskEnded;
                    backupCommand.StatusChanged += BackupCommandStatusChanged;
                    backupCommand.PhaseChanged += BackupCommandPhaseChanged;

                    // Set only while the command executes and cleared in the finally block, even
                    // if execution throws.
                    _currentExecutingCommand = backupCommand;
                    object executeResults;

                    try
                    {
                        executeResults = ProtectedShellExecute(adapter.Execute, backupCommand, task);

                        results = executeResults as BackupResults;
                    }
                    catch (Exception ex)
                    {
                        Logger.Get().WriteError("exception during backup: {0}", ex.Message);
                        Logger.Get().WriteError(ex);
                        throw;
                    }
                    finally
                    {
                        _currentExecutingCommand = null;
                    }

                    if (IsCanceled)
                    {
                        SystemLogger.WriteMessage(String.Format(ixleVanCommonStrings.CancelDetectedExitingTask, 80));
                        return CanceledBackupResults();
                    }

                    if (results == null)
                    {
                        // Output that is not a BackupResults is taken as error text. It is
                        // trimmed, or replaced by a default message when empty.
                        var errorMessage = executeResults as string;
                        errorMessage = string.IsNullOrEmpty(errorMessage)
                                           ? "No results returned from backup process."
                                           : errorMessage.Trim();
                        throw new Exception(errorMessage);
                    }

                    // A Failure status reported by the agent is thrown so that the catch blocks
                    // below build one result with its message.
                    if (results.Status == BackupResults.StatusType.Failure)
                    {
                        //if the status of the backup was failure, we need to throw an exception at this point.
                        throw new Exception(results.Message);
                    }
                }
                catch (SocketException sEx)
                {
                    // Socket errors are handled like any other exception: logged, then returned as
                    // a Failure result with their message.
                    SystemLogger.WriteError("BEB runSingleSocketErr:");
                    SystemLogger.WriteError(sEx);

                    if (results == null)
                    {
                        results = new BackupResults();
                    }

                    results.Message = sEx.Message;
                    results.Status = BackupResults.StatusType.Failure;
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
                    results.Status = BackupResults.StatusType.Failure;
                }
                finally
                {
                    backupCommand.BackupTaskStarted -= BackupTaskStarted;
                    backupCommand.BackupTaskEnded -= BackupTaskEnded;
                    backupCommand.StatusChanged -= BackupCommandStatusChanged;
                    backupCommand.PhaseChanged -= BackupCommandPhaseChanged;
                }
            }

            // On this path results is never null: every branch that would leave it null throws,
            // and the catch blocks create it.
            return results;
        }

        /// <summary>
        /// Runs the adapter action. CommandException is passed to the error handler before
        /// rethrowing, and other exceptions go through ThreadAbortHelper before rethrowing.
        /// StatusDaemonBindException is rethrown directly.
        /// </summary>
        private static object ProtectedShellExecute(VirtualMachineNodeBE.ShellAction action, ShellCommand cmd, IProgressable task)
        {
            try
            {
                return action(cmd);
            }
            catch (StatusDaemonBindException)
            {
                throw;
            }
            catch (CommandException ceException)
            {
                BackEndToolsErrorHandler.Get().GetErrorCode(ceException);
                throw;
            }
            catch (Exception ex)
            {
                ThreadAbortHelper.ThrowIfThreadAbortException(ex);

                throw;
            }
        }

        /// <summary>
        /// Starts a per-disk progress task under the run's parent task, named after the disk and
        /// weighted by the command's disk count. BackupTaskEnded disposes it.
        /// </summary>
        protected virtual void BackupTaskStarted(object sender, ShellCommandVmbatchBackupEventArgs ea)
        {
            ShellCommandVmbatchBackup command = sender as ShellCommandVmbatchBackup;

            //create teh current backup task, set the name, and the weight in the roll up
            _currentBackupTask = new BackupTask(_parentBackupTask, ea.Disk.FriendlyName, GetShellProcessWeight(command.Disks.Count));
            SystemLogger.WriteDebug("Started disk backup - Variables: {0}\r\n\r\nTargetPath: {1}\r\nTargetDevice: {2}",
                                    command.EnvironmentVariables.ToUnixString(true), command.TargetPath, ea.Disk.TargetDevice.BuildCommandParameter());
        }

        /// <summary>
        /// Closes the per-disk task and records the disk in the job manifest.
        /// </summary>
        private void BackupTaskEnded(object sender, ShellCommandVmbatchBackupEventArgs ea)
        {
            ShellCommandVmbatchBackup command = sender as ShellCommandVmbatchBackup;

            _currentBackupTask.Dispose();
            _currentBackupTask = null;

            SystemLogger.WriteDebug("Ended disk backup - TargetDevice: {0}",
                                    ea.Disk.TargetDevice.BuildCommandParameter());

            var hostFilePath = !command.IsRepositoryBlackboxed
                                   ? command.FriendlyRepoFilePath + Path.AltDirectorySeparatorChar + command.FriendlyRepoFileName[ea.DiskIndex]
                                   : string.Empty;

            var diskFromTarget = ea.Disk.TargetDevice.BuildCommandParameter();

            // Maps the target device parameter to the disk's file UUID, host path, original and
            // output sizes, ScsiID and DiskId in the manifest.
            BackupJobTask.TaskManifest.AddFileMap(new FileMapEntry(diskFromTarget, ea.Disk.FileUuid.ToString(), hostFilePath, ea.Disk.OriginalSize, ea.Disk.OutputSize, "0", ea.Disk.ScsiID, ea.Disk.DiskId));
        }
    }
}
