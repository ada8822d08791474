/*
 * Produces full backups of a physical machine: one backup command per eligible source disk, each
 * pointed at that disk through a credentialed target device, followed by friendly repository path
 * and file names for each disk. ApplyPreviousManifest reads the Disks and ScsiID values that
 * BuildBackupCommands sets, so commands must be built before they are named. No previous save
 * point is consulted and no parent UUID is set, which is the main contrast with the incremental
 * engine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zalvitec.BET.ESXHost.Commands;
using Zalvitec.BET.Interfaces;
using Zalvitec.BET.TargetDevice;
using Zalvitec.Common.Types;
using Zalvitec.Logging;
using Zalvitec.Loggers;
using Zalvitec.ixleVan.Facade.Interfaces.Jobs;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Domain.Repositories;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Shell.Interfaces;
using Zalvitec.BET.ESXHost;

namespace Zalvitec.ixleVan.Domain.Engine
{
    class PmFullBackupEngine : PmBackupEngineBase
    {
        public PmFullBackupEngine(IBackupJobTaskBE backupJobTask,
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
                IDependencyManagers dependencyManagers, IPhysicalDataService physicalDataService)
            : base(
            backupJobTask,targetRepositoryID,userLogger,repositoryFactory,savePointFactory,dbTransactionManager,
            repoFileCleanupData,targetDeviceFactory,adapterFactory,systemLogger, licensingService, inventoryService, dependencyManagers, physicalDataService)
        {
        }

        protected override string BackupTypeFriendlyName
        {
            get { return "Full"; }
        }

        /// <summary>
        /// Despite the name, nothing from a previous manifest is read here; the method only assigns
        /// friendly names. When the repository is blackboxed, every command is left without a
        /// friendly path or file-name array.
        /// </summary>
        protected override void ApplyPreviousManifest(params ShellCommandVmbatchBackup[] backupCommands)
        {
            // Numbering runs across all commands rather than restarting per command, so two
            // included disks built as two single-disk commands are numbered 1 and 2.
            int diskCounter = 1;

            foreach (ShellCommandVmbatchBackup command in backupCommands)
            {
                if (TargetRepository.IsBlackBoxed == false)
                {
                    // The directory comes from the source machine's name and UUID plus this task's
                    // start time and template. It is recomputed for every command from the same
                    // inputs, so all commands share one path.
                    FriendlyRepoFilePath = RepositoryBE.CreateFriendlyEntityDirectory(
                        SourcePhysicalMachine.Name,
                        SourcePhysicalMachine.UUID,
                        BackupJobTask.StartedOn,
                        BackupJobTask.TemplateID);

                    // Stores the same relative path on the task manifest as well as on each
                    // command below.
                    BackupJobTask.TaskManifest.RelativePath = FriendlyRepoFilePath;

                    command.FriendlyRepoFileName = new string[command.Disks.Count];

                    for (int i = 0, j = command.Disks.Count; i < j; i++)
                    {
                        // ScsiID holds the source disk number as text, so disk number 2 yields
                        // PHYSICALDRIVE2; the descriptor is always phys.
                        string friendlyDiskName = string.Format("PHYSICALDRIVE{0}", command.Disks[i].ScsiID);
                        string diskDescriptor = "phys";
                            
                        command.FriendlyRepoFilePath = FriendlyRepoFilePath;
                        // The name combines the machine name, this task's start time, the
                        // manifest's space-saving technology, the drive name, the descriptor and
                        // the running counter, which is incremented after use.
                        command.FriendlyRepoFileName[i] =
                            RepositoryBE.CreateBackupFriendlyFileName(SourcePhysicalMachine.Name, BackupJobTask.StartedOn, BackupJobTask.TaskManifest.SpaceSavingTechnologyType,
                                                                        friendlyDiskName , diskDescriptor, diskCounter++);
                    }
                    SystemLogger.WriteDebug(
                        "Friendly repository path is now fully formed: {0}",
                        FriendlyRepoFilePath);
                }
            }
        }

        /// <summary>
        /// Walks the source machine's disks and returns one command per disk that is included, has
        /// volume information and has only single-extent volumes; each rejected disk is logged and
        /// skipped. volumeList is always assigned, is empty when no disk qualifies, and gathers
        /// volume names only from disks that produced a command.
        /// </summary>
        protected override List<ShellCommandVmbatchBackup> BuildBackupCommands(out List<string> volumeList)
        {
            List<ShellCommandVmbatchBackup> commands = new List<ShellCommandVmbatchBackup>();

            SystemLogger.WriteDebug("Source machine has {0} disks.", SourcePhysicalMachine.Disks.Count);

            volumeList = new List<string>();

            foreach (KeyValuePair<int, Zalvitec.Common.DiskInformation> diskInfoItem in SourcePhysicalMachine.Disks)
            {

                // Skip the disks that are not in the included disks list.
                if (!IncludedDisks.Contains(diskInfoItem.Value.Number))
                {
                    SystemLogger.WriteDebug("Skipping disk number {0} - {1}: disk not included.", diskInfoItem.Value.Number, diskInfoItem.Value.FriendlyName);
                    continue;
                }

                // A disk with no volume information is skipped with a user-visible warning,
                // whereas an excluded disk only reaches the debug log.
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

                // Each disk gets its own command of type Full with no bit-type flag, and the
                // command is flagged to bypass vmbatch.
                ShellCommandVmbatchBackup command =
                    CreateBaseCommand(BackupTypes.Full, Zalvitec.Common.Types.BitTypes.None);
                command.DoNotUseVmBatch = true;

                Zalvitec.Common.DiskInformation disk = diskInfoItem.Value;
                SystemLogger.WriteDebug("Processing Disk Number {0}.  Friendly Name: {1}.  Name: {2}", disk.Number, disk.FriendlyName, disk.Name);

                string targetDeviceName;

                targetDeviceName = disk.Name;
                // The target device is addressed by the disk's device name and reuses the port and
                // web-service credentials from the machine's connection, with user and password
                // wrapped as read-only secure strings.
                PhysicalMachineTargetDevice targetDevice = new PhysicalMachineTargetDevice(targetDeviceName);
                targetDevice.Port = SourcePhysicalMachine.ConnectionDTO.WebServiceCredentials.Port.ToString();
                targetDevice.Password = Zalvitec.Common.Utilities.StringFactory.CreateReadOnlySecureString(SourcePhysicalMachine.ConnectionDTO.WebServiceCredentials.Password);
                targetDevice.UserName = Zalvitec.Common.Utilities.StringFactory.CreateReadOnlySecureString(SourcePhysicalMachine.ConnectionDTO.WebServiceCredentials.User);

                // ScsiID stores the source disk number; ApplyPreviousManifest later turns it into
                // the PHYSICALDRIVE part of the friendly file name. The filter file starts empty.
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
                command.EnvironmentVariables.AddRange(iscsiDiskInfo.TargetDevice.GetEnvironmentVariables());

                commands.Add(command);

                // Volume names are collected only for disks that passed every check above, so the
                // list follows the same disks as the returned commands.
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
    }
}
