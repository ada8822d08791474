/*
 * Produces incremental backups of a physical machine, one command per eligible source disk, and
 * links each disk to the matching disk file of an earlier save point through its parent UUID.
 * BuildBackupCommands filters disks and attaches credentialed target devices.
 * ApplyPreviousManifest then picks the previous save point through the virtual
 * GetPreviousSavePoint, finds each disk's entry in that save point's manifest file maps, and
 * assigns friendly repository names. The differential engine derives from this class and replaces
 * only the save point lookup and friendly name, so edits to the shared steps affect both backup
 * types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zalvitec.ixleVan.Facade.Interfaces.Jobs;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
using Zalvitec.BET.ESXHost;
using Zalvitec.BET.ESXHost.Commands;
using Zalvitec.BET.TargetDevice;
using Zalvitec.Logging;
using Zalvitec.BET.Interfaces;
using Zalvitec.Loggers;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Domain.Repositories;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Shell.Interfaces;

namespace Zalvitec.ixleVan.Domain.Engine
{
    /// <summary>
    /// Also serves as the base for differential backups, which override only GetPreviousSavePoint
    /// and the friendly name.
    /// </summary>
    class PmIncrementalBackupEngine : PmBackupEngineBase
    {
        private const string BACKUP_TYPE_FRIENDLY_NAME = "Incremental";

        internal PmIncrementalBackupEngine(
            IBackupJobTaskBE backupJobTask,
            Guid targetRepositoryID,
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
            IDependencyManagers dependencyManagers,
            IPhysicalDataService physicalDataService)
            : base(
            backupJobTask,targetRepositoryID,userLogger,repositoryFactory,savePointFactory,dbTransactionManager,
            repoFileCleanupData,targetDeviceFactory,adapterFactory,systemLogger, licensingService, inventoryService, dependencyManagers, physicalDataService)
        {
        }

        /// <summary>
        /// Picks the save point the new backup chains from: the last successful child when the last
        /// save point has children, and otherwise the last save point itself. The result feeds
        /// parent disk matching in ApplyPreviousManifest, and subclasses may replace the choice.
        /// </summary>
        protected virtual ISavePointBE GetPreviousSavePoint()
        {
            ISavePointBE previousSavePoint;

            if (BackupJobTask.LastSavePoint.Children.Count > 0)
            {
                previousSavePoint = BackupJobTask.LastSavePoint.Children.GetLastSuccessful();
            }
            else
            {
                previousSavePoint = BackupJobTask.LastSavePoint;
            }

            return previousSavePoint;
        }

        protected override string BackupTypeFriendlyName
        {
            get { return BACKUP_TYPE_FRIENDLY_NAME; }
        }

        /// <summary>
        /// Uses the same disk filtering and per-disk command construction as the full engine, but
        /// types each command IncrementalOrDifferential; the differential subclass inherits this
        /// method unchanged.
        /// </summary>
        protected override List<ShellCommandVmbatchBackup> BuildBackupCommands(out List<string> volumeList)
        {
            List<ShellCommandVmbatchBackup> commands = new List<ShellCommandVmbatchBackup>();

            SystemLogger.WriteDebug("Source VM has {0} disks.", SourcePhysicalMachine.Disks.Count);

            volumeList = new List<string>();

            foreach (KeyValuePair<int, Zalvitec.Common.DiskInformation> diskInfoItem in SourcePhysicalMachine.Disks)
            {

                // Skip the disks that are not in the included disks list.
                if (!IncludedDisks.Contains(diskInfoItem.Value.Number))
                {
                    SystemLogger.WriteDebug("Skipping disk number {0} - {1}: disk not included.", diskInfoItem.Value.Number, diskInfoItem.Value.FriendlyName);
                    continue;
                }

                // Disks without volume information, and disks with any volume spanning more than
                // one extent, are skipped with a user warning rather than failing the job.
                if (diskInfoItem.Value.Volumes.Count == 0)
                {
                    UserLogger.WriteWarning(
                        String.Format(ixleVanCommonStrings.SkippingDiskWithNoVolumeInfo, diskInfoItem.Value.Number, diskInfoItem.Value.FriendlyName));
                    continue;
                }

                // Skip any disks that have at least 1 multi-extent volume.  It will throw off the
                // file naming convention we use.
                if (diskInfoItem.Value.Volumes.Any(volume => volume.Extents.Count > 1))
                {
                    UserLogger.WriteWarning(
                        String.Format(ixleVanCommonStrings.SkippingDiskWithMultipleExtents, diskInfoItem.Value.Number, diskInfoItem.Value.FriendlyName));
                    continue;
                }

                ShellCommandVmbatchBackup command =
                    CreateBaseCommand(BackupTypes.IncrementalOrDifferential, Zalvitec.Common.Types.BitTypes.None);
                command.DoNotUseVmBatch = true;

                Zalvitec.Common.DiskInformation disk = diskInfoItem.Value;
                SystemLogger.WriteDebug("Processing Disk Number {0}.  Friendly Name: {1}.  Name: {2}", disk.Number,disk.FriendlyName, disk.Name);

                string targetDeviceName;
                
                targetDeviceName = disk.Name;
                // ApplyPreviousManifest later reads PhysicalDisk from this device to match the
                // disk against the previous manifest's file maps.
                PhysicalMachineTargetDevice targetDevice = new PhysicalMachineTargetDevice(targetDeviceName);
                targetDevice.Port = SourcePhysicalMachine.ConnectionDTO.WebServiceCredentials.Port.ToString();
                targetDevice.Password = Zalvitec.Common.Utilities.StringFactory.CreateReadOnlySecureString(SourcePhysicalMachine.ConnectionDTO.WebServiceCredentials.Password);
                targetDevice.UserName = Zalvitec.Common.Utilities.StringFactory.CreateReadOnlySecureString(SourcePhysicalMachine.ConnectionDTO.WebServiceCredentials.User);

                ShellCommandVmbatchBackup.Disk iscsiDiskInfo = new ShellCommandVmbatchBackup.Disk
                                                                    {
                                                                        DiskId = disk.DiskId,
                                                                        FilterFile = new FilterFileData(),
                                                                        ScsiID = disk.Number.ToString(),
                                                                        TargetDevice = targetDevice,
                                                                        FriendlyName = disk.FriendlyName
                                                                    };

                command.Disks.Add(iscsiDiskInfo);
                SystemLogger.WriteObject("AddPhysicalMachineCommand", iscsiDiskInfo, false);
                // Each command holds exactly one disk at this point, so Disks[0] is the device
                // just created.
                command.EnvironmentVariables.AddRange(command.Disks[0].TargetDevice.GetEnvironmentVariables());

                commands.Add(command);

                IEnumerable<string> volumeNames = disk.Volumes.Select(volume => volume.Name);
                if (volumeNames.Count() > 0)
                {
                    volumeList.AddRange(volumeNames);
                }
                else
                {
                    Logger.Get().WriteWarning("The disk ({0}) did not have any volumes; a snapshot will not be created.", disk.FriendlyName);
                }
            }
            return commands;
        }

        /// <summary>
        /// Sets each disk's parent UUID from the previous save point's manifest and, unless the
        /// repository is blackboxed, assigns friendly path and file names. A disk whose parent
        /// cannot be found is logged as an error but stays in the command with its parent UUID
        /// unchanged.
        /// </summary>
        protected override void ApplyPreviousManifest(params ShellCommandVmbatchBackup[] backupCommands)
        {
            // This is resolved once for all commands. For a differential engine the call reaches
            // the overriding method, not the child-based choice above.
            ISavePointBE previousSavePoint = GetPreviousSavePoint();
            SystemLogger.WriteObject("Previous savepoint to apply has been retreived.",
                previousSavePoint, true);

            // The counter spans all commands, so disks in separate commands are numbered 1, 2, 3
            // in command order.
            int diskCounter = 1;


            foreach (ShellCommandVmbatchBackup command in backupCommands)
            {
                if (TargetRepository.IsBlackBoxed == false)
                {
                    SystemLogger.WriteObject(
                        "Last full savepoint to be used to create friendly repository path",
                        BackupJobTask.LastSavePoint,
                        true);

                    // The directory is built from the last save point's machine name and start
                    // time rather than this task's; only the UUID and template come from the
                    // current machine and task.
                    FriendlyRepoFilePath = RepositoryBE.CreateFriendlyEntityDirectory(
                        BackupJobTask.LastSavePoint.MachineName,
                        this.SourcePhysicalMachine.UUID,
                        BackupJobTask.LastSavePoint.StartTime,
                        BackupJobTask.TemplateID);

                    SystemLogger.WriteDebug(
                        "Friendly repository path is now fully formed: {0}",
                        FriendlyRepoFilePath);
                    BackupJobTask.TaskManifest.RelativePath = FriendlyRepoFilePath;
                }


                // The array is allocated even for blackboxed repositories, where its entries stay
                // null.
                command.FriendlyRepoFileName = new string[command.Disks.Count];
                for (int i = 0, j = command.Disks.Count; i < j; i++)
                {

                    ShellCommandVmbatchBackup.Disk disk = command.Disks[i];

                    string targetDeviceName = (disk.TargetDevice as PhysicalMachineTargetDevice).PhysicalDisk;

                    // Matching is by substring: any file-map entry whose source file contains the
                    // device name counts, and the first such entry in manifest order supplies the
                    // destination file UUID.
                    IEnumerable<string> matchingFileMapEntries =
                        from entry in previousSavePoint.Manifest.FileMaps
                        where entry.SourceFile.Contains(targetDeviceName)
                        select entry.DestinationFileUUID;

                    if (matchingFileMapEntries.Count() > 0)
                    {
                        // The Guid constructor parses the stored destination UUID string and
                        // throws a FormatException if it is not a valid GUID.
                        disk.ParentUuid = new Guid(matchingFileMapEntries.FirstOrDefault());
                    }
                    SystemLogger.WriteDebug("UUID from target name: " + disk.ParentUuid);

                    // The error logs the backup type name and device name, and the whole file map
                    // is dumped to help trace why nothing matched; the disk is still processed.
                    if (disk.ParentUuid == Guid.Empty)
                    {
                        SystemLogger.WriteError(
                            String.Format(
                                "No parent savepoint found for {0} backup.\nTargetDevice='{1}'", BackupTypeFriendlyName
                                , targetDeviceName));

                        SystemLogger.WriteObject(
                            "previousSavePoint.Manifest.FileMap",
                            previousSavePoint.Manifest.FileMaps,
                            false);
                    }

                    if (TargetRepository.IsBlackBoxed == false)
                    {
                        string friendlyDiskName = string.Format("PHYSICALDRIVE{0}", command.Disks[i].ScsiID);
                        string diskDescriptor = "phys";

                        command.FriendlyRepoFilePath = FriendlyRepoFilePath;
                        // The file name uses the last save point's machine name but this task's
                        // start time, so each backup's file name carries its own start time; the
                        // counter is post-incremented.
                        command.FriendlyRepoFileName[i] =
                            RepositoryBE.CreateBackupFriendlyFileName(BackupJobTask.LastSavePoint.MachineName, BackupJobTask.StartedOn, BackupJobTask.TaskManifest.SpaceSavingTechnologyType,
                                                                        friendlyDiskName, diskDescriptor, diskCounter++);
                    }
                }
            }
        }
    }
}
