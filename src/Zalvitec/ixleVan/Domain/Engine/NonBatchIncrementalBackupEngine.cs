/*
 * Backs up a virtual machine one disk at a time. BuildBackupCommands turns each included,
 * compatible disk into its own non-vmbatch command, either VDDK against the chosen snapshot or a
 * flat-file command. RunShellCommandsHelper then applies the previous manifest, optional
 * cataloging and manifest-dependent arguments to all commands, and runs them in order, retrying a
 * command when the host is vMotioned. The run stops at the first disk whose result is failed or
 * null. The finally block cleans up HotAdd mounts and disposes every command that was built.
 * _numberofCommands is set before any command runs so that BackupTaskStarted can split progress
 * weight across the disks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.IO;
using Zalvitec;
using Zalvitec.Common;
using Zalvitec.Common.Exceptions;
using Zalvitec.Common.ErrorHandler;
using Zalvitec.Logging;
using Zalvitec.BET;
using Zalvitec.BET.ESXHost.Commands;
using Zalvitec.BET.Interfaces;
using Zalvitec.BET.ReturnTypes;
using Zalvitec.BET.TargetDevice;
using Zalvitec.TaskFramework;
using Zalvitec.Licensing;
using Zalvitec.ixleVan.Database.DataManager;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Exceptions.Domain;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.Facade;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.Facade.Interfaces.Jobs;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Facade.Interfaces.VirtualMachines;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Facade.VirtualMachine;
using Zalvitec.Cryptography;
using Zalvitec.ixleVan.VirtualizationService;
using Zalvitec.ixleVan.Locks;
using Zalvitec.Loggers;
using Zalvitec.Licensing.CoreLibrary;
using Zalvitec.Shell.Commands;
using Zalvitec.Shell.Interfaces;

namespace Zalvitec.ixleVan.Domain.Engine
{
    /// <summary>
    /// Incremental backups were started with vmbatch. But vmbatch does not handle
    /// incrementals - even though the command line supports different types, the binary is ignorant
    /// about incremental backups. Running a vmbatch command for a VM with more than one disk, where
    /// the total size is larger than the transfer buffer, is going to break the incremental backup.
    /// This class separates out the vmbatch commands for each disk into separate commands.
    /// </summary>
    class NonBatchIncrementalBackupEngine
        : VmIncrementalBackupEngine
    {
        /// <summary>
        /// Number of per-disk commands in the current run. It is set before the first command
        /// starts and read in BackupTaskStarted to weight each disk's progress task.
        /// </summary>
        private int _numberofCommands;

        internal NonBatchIncrementalBackupEngine(
            IBackupJobTaskBE backupJobTask,
            Guid targetRepositoryId,
            IUserLogger userLogger,
            IRepositoryFactory repositoryFactory,
            ISavePointFactory savePointFactory,
            IDatabaseTransactionManager dbTransactionManager,
            IRepositoryFileCleanupDataManager repoFileCleanupData,
            ITargetDeviceFactory targetDeviceFactory, 
            IAdapterFactory adapterFactory,
            Logger systemLogger,
            ILicensingService licensingService,
            IInventoryService inventoryService,
            IDependencyManagers dependencyManagers)
            : base(backupJobTask,
            targetRepositoryId,
            userLogger,
            repositoryFactory,
            savePointFactory,
            dbTransactionManager,
            repoFileCleanupData,
            targetDeviceFactory,
            adapterFactory,
            systemLogger,
            licensingService,
            inventoryService,
            dependencyManagers)
        {
        }

        /// <summary>
        /// Runs one backup command per disk, stopping at the first failed disk.
        /// </summary>
        protected override BackupResults RunShellCommandsHelper(IProgressable task)
        {
            // Holds the result of the most recently run disk, so a successful run returns the last
            // disk's result. It stays null only if no command produced one, and the final return
            // maps that case to an unknown-error failure.
            BackupResults results = null;
            // Declared outside the try so the finally block can dispose whatever was built, even
            // when running a command throws.
            List<ShellCommandVmbatchBackup> commands = null;

            try
            {
                commands = BuildBackupCommands();

                // The list is empty when no disk is included or every included disk was skipped as
                // independent; this is reported as a failure.
                if (commands.Count == 0)
                {
                    return new BackupResults
                    {
                        Message = ixleVanCommonStrings.TheVmHasNoDisks,
                        Status = BackupResults.StatusType.Failed
                    };
                }

                // Manifest steps are applied to every command before any command runs. The cancel
                // return below still passes through finally, so the built commands are disposed.
                ApplyPreviousManifest(commands.ToArray());

                if (IsCanceled)
                {
                    SystemLogger.WriteMessage(string.Format(ixleVanCommonStrings.CancelDetectedExitingTask, 10));
                    return new BackupResults { Message = ixleVanCommonStrings.Canceled, Status = BackupResults.StatusType.Canceled };
                }

                if (BackupJobTask.ShouldCatalog())
                {
                    BackupJobTask.DoCataloging("");
                }

                // Runs after the optional cataloging step and before execution, so every command
                // carries these arguments when it starts.
                ApplyManifestDependentArguments(commands.ToArray());

                // Determine the maximum tries in case VMotion causes a catastrophe
                int maxTriesOnVMotion = Math.Max(AppConfigHelper.GetValue("BackupMaxTriesOnVMotion", 3), 1);
                // This must be assigned before the loop, because BackupTaskStarted reads it as
                // each command begins.
                _numberofCommands = commands.Count;
                // Perform the Backup Operation as many times as required
                foreach (ShellCommandVmbatchBackup command in commands)
                {

                    // maxTriesOnVMotion is never below 1, so a configured 0 still gives one try.
                    // With the default 3, a command that throws HostVmotionedException twice and
                    // then completes carries on normally. A third exception is rethrown.
                    for (int i = 0; i < maxTriesOnVMotion; i++)
                    {
                        try
                        {
                            // The break leaves only the retry loop. The outer loop then checks
                            // this disk's result.
                            results = RunSingleShellCommand(task, command);
                            break;
                        }
                        catch (HostVmotionedException ex)
                        {
                            UserLogger.WriteWarning(ixleVanCommonStrings.Backupfailed, command.ToString());
                            UserLogger.WriteWarning(ixleVanCommonStrings.Thebackuptaskwill, ex.Message);
                            // On the final attempt the exception is rethrown to the outer catch.
                            // It becomes a Failed result, and the remaining disks are not run.
                            if (i.Equals(maxTriesOnVMotion - 1))
                            {
                                throw;
                            }
                        }
                    }

                    // Only a null or Failed result stops the run; any other status moves on to the
                    // next disk. The stopping result becomes the method's return value.
                    if (results == null || results.Status == BackupResults.StatusType.Failed)//Go out of the loop
                    {
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception becomes a Failed result carrying the exception message, including
                // HotAddRdmException from building and the rethrown vMotion error. The finally
                // block still runs.
                return new BackupResults { Message = ex.Message, Status = BackupResults.StatusType.Failed };
            }
            finally
            {
                // commands is null only when BuildBackupCommands itself threw.
                if (commands != null)
                {
                    foreach (ShellCommandVmbatchBackup command in commands)
                    {
                        // Force the disposal of the backup command
                        if (BackupJobTask.CurrentTransportType == JobTaskTransportTypes.HotAdd)
                        {
                            // For HotAdd, every built command is cleaned up, including commands
                            // that never ran because an earlier disk failed. Each cleanup uses the
                            // command's first disk, matching the DiskIndex 0 watch started in
                            // BackupTaskStarted.
                            IVddkTargetDevice vddkTargetDevice = command.Disks[0].TargetDevice as IVddkTargetDevice;
                            bool isDiskOnline = BackupJobTask.DiskMountCleanup(this._adapterFactory.CreateInstance(command.ExecutionContext, this._sourceVaConnection), vddkTargetDevice);
                            BackupJobTask.StopWatchingMountedDisk(vddkTargetDevice, isDiskOnline);
                        }

                        // The command is disposed after its mount cleanup, because that cleanup
                        // reads the command's execution context and disk.
                        command.Dispose();
                    }
                }
            }

            // Reached with null only when the last command run returned null.
            return results == null ?
                new BackupResults
                {
                    Message = ixleVanCommonStrings.Unknownerrorduringbackup,
                    Status = BackupResults.StatusType.Failed
                } : results;
        }

        /// <summary>
        /// Called as a command starts a disk. It creates a child progress task under
        /// _parentBackupTask, named after the disk and weighted by the total command count. For
        /// HotAdd it starts watching the mounted disk only for DiskIndex 0.
        /// </summary>
        protected override void BackupTaskStarted(object sender, ShellCommandVmbatchBackupEventArgs ea)
        {
            ShellCommandVmbatchBackup cmd = sender as ShellCommandVmbatchBackup;

            this._currentBackupTask = new BackupTask(this._parentBackupTask, ea.Disk.ToString(), GetShellProcessWeight(this._numberofCommands));
            SystemLogger.WriteDebug("Started disk backup - Variables: {0}\r\n\r\nTargetPath: {1}\r\nTargetDevice: {2}", cmd.EnvironmentVariables.ToUnixString(true), cmd.TargetPath, ea.Disk.TargetDevice.BuildCommandParameter());
            if (BackupJobTask.CurrentTransportType == JobTaskTransportTypes.HotAdd && ea.DiskIndex == 0)
            {
                BackupJobTask.StartWatchingMountedDisk(ea.Disk.TargetDevice as IVddkTargetDevice);
            }
        }

        /// <summary>
        /// Builds the backup commands, one for each disk to be backed up.
        /// For quiesced backups the disk path is matched in the snapshot layout, first exactly, then
        /// by a fuzzy match on the datastore path extracted from the VM inventory.
        /// </summary>
        protected List<ShellCommandVmbatchBackup> BuildBackupCommands()
        {
            // Commands are produced in SourceVm.Disks order. Excluded and independent disks leave
            // no entry, so a command's list position need not equal its disk index.
            List<ShellCommandVmbatchBackup> commands = new List<ShellCommandVmbatchBackup>();

            SystemLogger.WriteDebug("Source VM has {0} disks.", SourceVm.Disks.Count);

            // _baseDisksToCorrect is created on first use and then reused, so it keeps entries
            // added by earlier builds on this engine.
            this._baseDisksToCorrect = this._baseDisksToCorrect ?? new StringDictionary();

            for (int index = 0; index < SourceVm.Disks.Count; index++)
            {
                VirtualMachineDisk disk = SourceVm.Disks[index];
                SystemLogger.WriteDebug("Processing disk index {0}: '{1}'", index, disk.FriendlyName);

                // IncludedDisks holds positions in SourceVm.Disks, not disk IDs.
                if (this.IncludedDisks.Contains(index) == false)
                {
                    SystemLogger.WriteDebug("Skipping disk index {0}: disk not included.", index);
                    continue;
                }

                // Independent disks not supported
                if (disk.DiskMode == VirtualMachineDisk.VirtualMachineVirtualDiskModes.Independent_NonPersistent ||
                    disk.DiskMode == VirtualMachineDisk.VirtualMachineVirtualDiskModes.Independent_Persistent)
                {
                    // Independent disks produce only a warning and are skipped; they do not fail
                    // the backup.
                    UserLogger.WriteWarning(string.Format(ixleVanCommonStrings.WarningSkippingIncompatibleDisk, this.SourceVm.Name, disk.FriendlyName, this.SourceVm.Path));
                    continue;
                }

                // Under HotAdd, any non-regular disk aborts the whole build. The exception
                // surfaces in RunShellCommandsHelper as a Failed result.
                if (BackupJobTask.CurrentTransportType == JobTaskTransportTypes.HotAdd && disk.DiskType != VirtualMachineDisk.VirtualMachineDiskTypes.regular)
                {
                    Logger.Get().WriteWarning("HotAdd backup aborted; incompatible (RDM) disk detected.");
                    throw new HotAddRdmException(ixleVanCommonStrings.HotAddbackupabortedincompatible);
                }

                if (BackupJobTask.UseVddk)
                {
                    // In the quiesced branch, the disk is matched to a file that the latest
                    // snapshot layout adds.
                    if (this._quiescedWin2K82k12Backup)
                    {
                        // Subtracting every VM disk's stub name from the last layout's snapshot
                        // files, ignoring case, leaves the files the quiesced snapshot introduced.
                        // The last layout is taken in its current list order; it is not sorted
                        // here.
                        List<string> snapshotLayout = SourceVm.Disks.ConvertAll<string>(delegate(VirtualMachineDisk each) { return each.StubFileName; });           
                        string matchedToDisk = null;
                        SnapshotLayoutDTO latestLayout = SourceVm.VMConfiguration.SnapshotLayouts.Last<SnapshotLayoutDTO>();
                        List<string> registeredDetails = latestLayout.SnapshotFiles.ToList<string>();
                        IEnumerable<string> quiescedChangeTracking = registeredDetails.Except(snapshotLayout, StringComparer.OrdinalIgnoreCase);

                        // start with an exact match
                        matchedToDisk = quiescedChangeTracking.FirstOrDefault( each => string.Equals(NormalizeFileName(each), disk.StubFileName, StringComparison.OrdinalIgnoreCase));

                        // Exact match: a candidate whose normalized name equals this disk's stub
                        // name, ignoring case.
                        if (!string.IsNullOrEmpty(matchedToDisk))
                        {
                            commands.Add(CreateVddkCommand(disk.FlatFileName, matchedToDisk, disk.SCSIID, disk.DiskId, latestLayout.keyVirtualizationId));
                        }
                        else
                        {
                            // no exact match
                            // Use fuzzy matching since ESX/ESXi will return different paths (and those paths are very likely to be wrong,
                            // in particular if the disk was moved via storage vmotion). Inventory paths should not be trusted:
                            // any kind of datastore move can lead to layout paths referring to previous datastores.
                            matchedToDisk = quiescedChangeTracking.FirstOrDefault(each => string.Equals(NormalizeFileName(each), ReplaceDatastoreWithinDiskPath(disk.StubFileName, ExtractDatastoreFromDiskPath(each)), StringComparison.OrdinalIgnoreCase));
                            // Fuzzy match: for each candidate, the disk's stub path has its
                            // datastore replaced by the candidate's datastore before comparing. A
                            // disk moved between datastores can therefore still match. When the
                            // mapping is recorded, StringDictionary.Add throws on a key that is
                            // already present, and that exception ends as a Failed result.
                            if (!string.IsNullOrEmpty(matchedToDisk))
                            {
                                // only pass on the flat file name from the VM config: there will be no search in vmbatch.
                                commands.Add(CreateVddkCommand(disk.FlatFileName, matchedToDisk, disk.SCSIID, disk.DiskId, latestLayout.keyVirtualizationId));
                                // Remember to replace the newest snapshot's disk path with this one. Needed for toggling quiesce.
                                _baseDisksToCorrect.Add(NormalizeFileName(matchedToDisk), disk.StubFileName);
                            }
                            else
                            {
                                // With neither an exact nor a fuzzy match, the whole build fails
                                // and no command runs.
                                throw new ApplicationException(string.Format("Unable to continue {0} backup; the quiesced snapshot was not found.", this.BackupTypeFriendlyName));
                            }
                        }
                    }
                    else
                    {
                        // Without quiescing, the layouts are sorted in place with
                        // SnapshotLayoutDTO.Compare, which reorders the VM configuration's own
                        // list. The last layout's key is then used as the snapshot to read. A null
                        // or empty layout list throws.
                        string activeSnapshot;
                        if (this.SourceVm.VMConfiguration.SnapshotLayouts != null && this.SourceVm.VMConfiguration.SnapshotLayouts.Count > 0)
                        {
                            List<SnapshotLayoutDTO> layouts = this.SourceVm.VMConfiguration.SnapshotLayouts;
                            layouts.Sort(SnapshotLayoutDTO.Compare);
                            SnapshotLayoutDTO snapshotDTO = layouts.Last();
                            activeSnapshot = snapshotDTO.keyVirtualizationId;
                        }
                        else
                        {
                            throw new ApplicationException(string.Format("Unable to continue {0} backup; the ixleVan snapshot was not found.", this.BackupTypeFriendlyName));
                        }

                        // The disk's own stub file is passed, because this path does no
                        // snapshot-file matching.
                        commands.Add(CreateVddkCommand(disk.FlatFileName, disk.StubFileName, disk.SCSIID, disk.DiskId, activeSnapshot));
                    }
                }
                else
                {
                    // Without VDDK, a flat-file command is built from the disk's flat file name.
                    commands.Add(CreateFlatCommand(disk.FlatFileName, disk));
                }
            }

            return commands;
        }

        /// <summary>
        /// Creates the VDDK backup command.
        /// </summary>
        /// <param name="flatfileName"></param>
        /// <param name="fileName"></param>
        /// <param name="scsiid"></param>
        /// <param name="diskId"></param>
        /// <param name="snapshotKey"></param>
        private ShellCommandVmbatchBackup CreateVddkCommand(string flatfileName, string fileName, string scsiid, Guid diskId, string snapshotKey)
        {
            // Creates a base command for the host's command bit version and forces non-vmbatch
            // mode. It adds the disk and copies the first disk's target-device environment
            // variables onto the command. EnterMethod is always paired with LeaveMethod through
            // the finally block.
            SystemLogger.EnterMethod("NonBatchIncrementalBackupEngine::CreateVddkCommand");
            try
            {
                ShellCommandVmbatchBackup command = this.CreateBaseCommand(BackupTypes.VDDK, this.SourceVm.ParentHostSystemNodeBE.GetCommandBitVersion());
                command.DoNotUseVmBatch = true; // always run in not-vmbatch since we run one call per disk.
                AddVddkCommand(command, flatfileName, fileName, scsiid, diskId, snapshotKey);
                // Environment variables are copied only when AddVddkCommand actually added a disk;
                // otherwise the command keeps its base variables.
                if (command.Disks.Count > 0)
                {
                    command.EnvironmentVariables.AddRange(command.Disks[0].TargetDevice.GetEnvironmentVariables());
                }

                SystemLogger.WriteObject("ShellCommandVmbatchBackup created.", command);
                return command;
            }
            finally
            {
                SystemLogger.LeaveMethod("NonBatchIncrementalBackupEngine::CreateVddkCommand");
            }
        }

        /// <summary>
        /// Creates the backup command for a flat disk file.
        /// </summary>
        private ShellCommandVmbatchBackup CreateFlatCommand(string snapshotFileName, VirtualMachineDisk virtualMachineDisk)
        {
            SystemLogger.EnterMethod("NonBatchIncrementalBackupEngine::CreateFlatCommand");
            try
            {
                // Unlike CreateVddkCommand, no target-device environment variables are added here;
                // the command gets only what CreateBaseCommand and AddFlatCommand set.
                ShellCommandVmbatchBackup command = this.CreateBaseCommand(BackupTypes.VDDK, this.SourceVm.ParentHostSystemNodeBE.GetCommandBitVersion());
                command.DoNotUseVmBatch = true; // always run in not-vmbatch since we run one call per disk.
                AddFlatCommand(command, snapshotFileName, virtualMachineDisk);

                SystemLogger.WriteObject("ShellCommandVmbatchBackup created.", command);
                return command;
            }
            finally
            {
                SystemLogger.LeaveMethod("NonBatchIncrementalBackupEngine::CreateFlatCommand");
            }
        }
    }  
}
