/*
 * Builds and prepares incremental backup commands for a virtual machine. BuildBackupCommand adds
 * one VDDK or flat entry for each included disk. ApplyPreviousManifest then chains each entry to
 * the previous save point by setting its parent UUID and change ID, and for repositories that are
 * not black-boxed it also sets the friendly repository path and file names. For a quiesced backup
 * (_quiescedWin2K82k12Backup), the build step matches disks to files of the latest snapshot layout
 * and records renamed base disks in _baseDisksToCorrect. The apply step records normalized path
 * pairs in _normalized and hands them to BackupJobTask.QuiescedDisks. GetPreviousSavePoint is
 * virtual so a subclass can pick a different parent save point.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.IO;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Facade.Interfaces.Jobs;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
using Zalvitec.Logging;
using Zalvitec.Loggers;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Exceptions;
using Zalvitec.ixleVan.Exceptions.Domain;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Domain.Repositories;
using Zalvitec.ixleVan.Facade;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.Shell.Interfaces;
using Zalvitec.Vmware.Exceptions;
using Zalvitec.BET.ESXHost.Commands;
using Zalvitec.Shell.Commands;
using Zalvitec.BET;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Locks;
using AutoMapper;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.BET.Interfaces;
using Zalvitec.ixleVan.Facade.VirtualMachine;
using Zalvitec.BET.TargetDevice;

using System.Text.RegularExpressions;

namespace Zalvitec.ixleVan.Domain.Engine
{
    internal class VmIncrementalBackupEngine : VmBackupEngineBase
    {
        private const string BACKUP_TYPE_FRIENDLY_NAME = "Incremental";

        /// <summary>
        /// Initializes a new instance of the <see cref="VmIncrementalBackupEngine"/> class.
        /// </summary>
        /// <param name="backupJobTask">The backup job task.</param>
        /// <param name="targetRepositoryID">The target repository ID.</param>
        /// <param name="userLogger">The user logger.</param>
        /// <param name="repositoryFactory">The repository factory.</param>
        /// <param name="savePointFactory">The save point factory.</param>
        /// <param name="dbTransactionManager">The database transaction manager.</param>
        /// <param name="repoFileCleanupData">The repo file cleanup data.</param>
        /// <param name="targetDeviceFactory">The target device factory.</param>
        /// <param name="adapterFactory">The adapter factory.</param>
        /// <param name="systemLogger">The system logger.</param>
        /// <param name="licensingService">The licensing service.</param>
        /// <param name="inventoryService">The host inventory service.</param>
        internal VmIncrementalBackupEngine(IBackupJobTaskBE backupJobTask,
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
            IDependencyManagers dependencyManagers
            ) : base(
            backupJobTask, targetRepositoryID, userLogger, repositoryFactory, savePointFactory, dbTransactionManager,
            repoFileCleanupData, targetDeviceFactory, adapterFactory, systemLogger, licensingService, inventoryService, dependencyManagers)
        {
        }

        /// <summary>
        /// BackupJobTask.LastSavePoint must not be null. With one or more children this returns
        /// whatever Children.GetLastSuccessful yields; with zero children it returns the last save
        /// point itself.
        /// </summary>
        protected virtual ISavePointBE GetPreviousSavePoint()
        {
            if (BackupJobTask.LastSavePoint.Children.Count > 0)
                return BackupJobTask.LastSavePoint.Children.GetLastSuccessful();
            else
                return BackupJobTask.LastSavePoint; //for copies.
        }

        /// <summary>
        /// Appears in the exception and log messages of this class.
        /// </summary>
        protected override string BackupTypeFriendlyName
        {
            get { return BACKUP_TYPE_FRIENDLY_NAME; }
        }

        /// <summary>
        /// Builds the command to run incremental backup on virtual machine.
        /// </summary>
        /// <returns>Command to run</returns>
        protected override ShellCommandVmbatchBackup BuildBackupCommand()
        {
            // The same IncrementalOrDifferential command type serves both backup kinds; the host's
            // command bit version is passed through.
            ShellCommandVmbatchBackup backupCommand = CreateBaseCommand(Zalvitec.BET.ESXHost.Commands.BackupTypes.IncrementalOrDifferential, SourceVm.ParentHostSystemNodeBE.GetCommandBitVersion());

            SystemLogger.WriteDebug("Source VM has {0} disks.", SourceVm.Disks.Count);

			// An existing dictionary is reused, so entries from an earlier call stay.
			// StringDictionary keys are case-insensitive, and Add throws on a duplicate key.
			_baseDisksToCorrect = _baseDisksToCorrect ?? new StringDictionary();

        	SnapshotLayoutDTO snap = null;
			IEnumerable<string> matchingSnaps = null;

			// Uses the last layout in list order, unsorted, unlike the non-quiesced branch.
			if(_quiescedWin2K82k12Backup)            
            {            
				var configDiskFiles = SourceVm.Disks.ConvertAll(each => each.StubFileName);
				
				snap = SourceVm.VMConfiguration.SnapshotLayouts.Last();	// previously created pre-backup snap
				
				var snapFileList = snap.SnapshotFiles.ToList();
				// Keeps the layout files that are not disk stubs in the configuration, compared
				// case-insensitively; e.g. layout {A.vmdk, A-000001.vmdk} minus stubs
				// {A-000001.vmdk} leaves {A.vmdk}. The query is deferred and is re-evaluated on
				// each lookup below.
				matchingSnaps = snapFileList.Except(configDiskFiles, StringComparer.OrdinalIgnoreCase);
			}
			
			// Snapshot files already given to a disk, so the datastore-swapped match cannot assign
			// one file to two disks.
			var usedSanps = new List<string>();

			for (int i = 0; i < SourceVm.Disks.Count; ++i)
			{
				var disk = SourceVm.Disks[i];

				SystemLogger.WriteDebug("Processing disk index {0}: '{1}'", i, disk.FriendlyName);
				// IncludedDisks holds disk indexes, so i must stay the position in SourceVm.Disks.
				if (!this.IncludedDisks.Contains(i))
				{
					SystemLogger.WriteDebug("Skipping disk index {0}: disk not included.", i);

					continue;
				}

				// can't handle those, if attempted to, vCenter RemoveSnapshot hangs, which leads to backup appearing hang since it waits for creation of snapshot indefinitevly.
				if (disk.DiskMode == VirtualMachineDisk.VirtualMachineVirtualDiskModes.Independent_Nonpersistent || disk.DiskMode == VirtualMachineDisk.VirtualMachineVirtualDiskModes.Independent_Persistent)
				{
					UserLogger.WriteWarning(string.Format(ixleVanCommonStrings.WarningSkippingIncompatibleDisk, SourceVm.Name, disk.FriendlyName, SourceVm.Path));
					
					continue;
				}

				// Runs after the inclusion and independent-mode checks, so only an included,
				// non-independent RDM disk aborts the whole HotAdd backup, even if earlier disks
				// were already added.
				if(BackupJobTask.CurrentTransportType == JobTaskTransportTypes.HotAdd && disk.DiskType != VirtualMachineDisk.VirtualMachineDiskTypes.NonRdm)
				{
					Logger.Get().WriteWarning("HotAdd backup aborted; incompatible (RDM) disk detected.");
					throw new HotAddRdmException(ixleVanCommonStrings.HotAddbackupabortedincompatible);
				}

				if(BackupJobTask.UseVddk)
				{
					// For a quiesced backup stubs are not part of the virtual machine configuration and thus are not the latest endpoints in making the incremental chain.
					// By calculating UUIDchain off a quiesced snapshot we might break the backup => using base disk of an incremental backup of a quiesced vm.
					
					string commandBaseDiskPath;
					if (_quiescedWin2K82k12Backup)
					{
						IEnumerable<string> snapFiles;
									
						// First try: a snapshot file whose normalized name equals the stub name
						// exactly; it is used as is and not recorded in _baseDisksToCorrect.
						string matchingSnap = matchingSnaps.FirstOrDefault(each => string.Equals(NormalizeFileName(each), disk.StubFileName, StringComparison.OrdinalIgnoreCase));
						if (!string.IsNullOrEmpty(matchingSnap))
						{
							AddVddkCommand(backupCommand, disk.FlatFileName, matchingSnap, disk.SCSIID, disk.DiskId, snap.keyVirtualizationId);
							usedSanps.Add(matchingSnap);
						}
						else
						{
							snapFiles = matchingSnaps;
							// Fallback: the stub path with its datastore replaced by the
							// candidate's datastore, skipping files already used. A hit is
							// recorded as normalized snapshot name mapped to the original stub
							// name.
							var matchingSnap2 = snapFiles.FirstOrDefault(each => !usedSanps.Contains(each) && string.Equals(NormalizeFileName(each), ReplaceDatastoreWithinDiskPath(disk.StubFileName, ExtractDatastoreFromDiskPath(each)), StringComparison.OrdinalIgnoreCase));
							if (!string.IsNullOrEmpty(matchingSnap2))
							{
								AddVddkCommand(backupCommand, disk.FlatFileName, matchingSnap2, disk.SCSIID, disk.DiskId, snap.keyVirtualizationId);
								_baseDisksToCorrect.Add(NormalizeFileName(matchingSnap2), disk.StubFileName);
								usedSanps.Add(matchingSnap2);
							}
							else
								throw new ApplicationException(string.Format("Unable to continue {0} backup; the quiesced snapshot was not found.", BackupTypeFriendlyName));
						}
					}
					else
					{
						if (SourceVm.VMConfiguration.SnapshotLayouts != null && SourceVm.VMConfiguration.SnapshotLayouts.Count > 0)
						{
							var ixleVanSnapshots = SourceVm.VMConfiguration.SnapshotLayouts;

							// Sorts the VM's own layout list in place on every disk iteration,
							// then uses the last one's keyVirtualizationId as the base for this
							// disk.
							ixleVanSnapshots.Sort(SnapshotLayoutDTO.Compare);
							snap = ixleVanSnapshots.Last();

							commandBaseDiskPath = snap.keyVirtualizationId;
						}
						else
							throw new ApplicationException(string.Format("Unable to continue {0} backup; the ixleVan snapshot was not found.", BackupTypeFriendlyName));

						// Unlike the quiesced branch, the disk's stub file itself is the source
						// here.
						AddVddkCommand(backupCommand, disk.FlatFileName, disk.StubFileName, disk.SCSIID, disk.DiskId, commandBaseDiskPath);
					}
				}
				else // Flat disk with DD.exe
					AddFlatCommand(backupCommand, disk.FlatFileName, disk);
			}

            // Environment variables come only from the first disk's target device; a command with
            // no disks gets none.
            if (backupCommand.Disks.Count > 0)
            {
                backupCommand.EnvironmentVariables.AddRange(backupCommand.Disks[0].TargetDevice.GetEnvironmentVariables());
            }

            return backupCommand;
        }

        /// <summary>
        /// Applies differential/incremental specific stuff to incremental/differential backup commands.
        /// </summary>
        /// <param name="backupCommands">The backup commands.</param>
        protected override void ApplyPreviousManifest(params ShellCommandVmbatchBackup[] backupCommands)
        {
            // The result must not be null and must carry a Manifest, because every disk lookup
            // below reads its FileMaps.
            ISavePointBE previousSavePoint = GetPreviousSavePoint();
            SystemLogger.WriteObject("Previous savepoint to apply has been retreived.", previousSavePoint, true);

            //generate the repo filename
            int orderNum = 1;

            foreach (ShellCommandVmbatchBackup backupCommand in backupCommands)
            {
                // The folder is built from the last save point's machine name and start time, the
                // VM UUID and the template, so it is the same for each command.
                if (TargetRepository.IsBlackBoxed == false)
                {
                    SystemLogger.WriteObject("Last full savepoint to be used to create friendly repository path", BackupJobTask.LastSavePoint, true);
                    FriendlyRepoFilePath = RepositoryBE.CreateFriendlyEntityDirectory(
                        BackupJobTask.LastSavePoint.MachineName, 
                        SourceVm.UUID, 
                        BackupJobTask.LastSavePoint.StartTime, 
                        BackupJobTask.TemplateID);
                    
                    SystemLogger.WriteDebug("Friend repository path is now fully formed: {0}", FriendlyRepoFilePath);
                    BackupJobTask.TaskManifest.RelativePath = FriendlyRepoFilePath;
                }

				// One slot per disk; slots stay null when the repository is black-boxed.
				backupCommand.FriendlyRepoFileName = new string[backupCommand.Disks.Count];

                for (int i = 0; i < backupCommand.Disks.Count; i++)
                {
                    ShellCommandVmbatchBackup.Disk bcmdDiskNode = backupCommand.Disks[i];

                    // This path is the key for the quiesced bookkeeping, the name fallback, the
                    // change ID lookup and the friendly file name.
                    string originalpath = bcmdDiskNode.TargetDevice.TargetDevicePath();

					// Keep track of the quiesced disks to switch repo entries to exclude them from cbt chain if pointing to wrong flat file.
					
					if (_quiescedWin2K82k12Backup)
					{
						_normalized = _normalized ?? new StringDictionary();

						// Maps the original path to its normalized, corrected form; the
						// ContainsKey checks keep Add from throwing when a path repeats.
						var normalized = CorrectBaseDiskPath(NormalizeFileName(originalpath));
						
						if (!_normalized.ContainsKey(originalpath))
							_normalized.Add(originalpath, normalized);
						
						if (backupCommand.Disks[i].TargetDevice is VddkTargetDevice)
						{
							var stubFileName = ((VddkTargetDevice)backupCommand.Disks[i].TargetDevice).StubFileName;
							// Also maps the corrected stub name back to the raw stub name. The
							// whole dictionary is reassigned to QuiescedDisks on each disk.
							var qd = CorrectBaseDiskPath(NormalizeFileName(stubFileName));
							
							if (!_normalized.ContainsKey(qd))
								_normalized.Add(qd, stubFileName);
						}

						BackupJobTask.QuiescedDisks = _normalized;
						
					}

					// Copied to a local so the lambda below captures this disk's SCSI ID.
					var commandScsiID = bcmdDiskNode.ScsiID;
                    // Find the last scsiID->UUID mapping in the previous savepoint
                    string id = previousSavePoint.Manifest.FileMaps.Where((entry) => entry.ScsiID == commandScsiID)
													            .Select((entry) => entry.DestinationFileUUID)
													            .FirstOrDefault();

                    // The first file map with the same SCSI ID wins; its DestinationFileUUID must
                    // parse as a Guid, or the constructor throws a FormatException.
                    if (id != null)
                    {
                        bcmdDiskNode.ParentUuid = new System.Guid(id);
                        SystemLogger.WriteDebug("UUID from scsi: " + id);
                    }
                    else
                    {
                        // Pulls a "vm" group from the path, either the text after "] " up to
                        // ".vmdk" or the text after a vmfs/volumes/<GUID>/ prefix up to
                        // "-flat.vmdk"; e.g. "[ds1] vm1/vm1.vmdk" gives "vm1/vm1".
                        string frtrn = @"(?:\]\ )(?<vm>.*)(?=\.vmdk\b)|(?:vmfs\/volumes\/\{{0,1}(?:[0-9a-fA-F]){8}-(?:[0-9a-fA-F]){8}-(?:[0-9a-fA-F]){4}-(?:[0-9a-fA-F]){12}\}{0,1}\/)(?<vm>.*)(?=\-flat\.vmdk)";
                        string vmName = string.Empty;
                        Regex r = new Regex(frtrn);
                        Match m = r.Match(originalpath);
                        if (m.Success)
                        {
                            vmName = m.Groups["vm"].Value.Trim();
                        }
                        SystemLogger.WriteDebug(originalpath + "|" + vmName);

                        foreach (FileMapEntry l in previousSavePoint.Manifest.FileMaps)
                        {
                            SystemLogger.WriteDebug(l.SourceFile);
                        }

						// An empty vmName matches nothing; otherwise the first file map whose
						// source path contains it supplies the parent UUID.
						var mi = previousSavePoint.Manifest.FileMaps.Where(entry => !string.IsNullOrEmpty(vmName) && entry.SourceFile.Contains(vmName)).Select(entry => entry.DestinationFileUUID).ToList();
                        if (mi.Count() > 0)
                            bcmdDiskNode.ParentUuid = new System.Guid(mi.FirstOrDefault());

                        SystemLogger.WriteDebug("UUID from vm name: " + bcmdDiskNode.ParentUuid.ToString());

                    }

                    // Empty means both lookups found nothing. The case is only logged, and
                    // processing continues with this disk.
                    if (bcmdDiskNode.ParentUuid == System.Guid.Empty)
                    {
                        SystemLogger.WriteError(string.Format("No parent savepoint found for {0} backup.\nTargetDevice='{1}'",
                                BackupTypeFriendlyName, originalpath));

                        SystemLogger.WriteObject("previousSavePoint.Manifest.FileMap", previousSavePoint.Manifest.FileMaps, false);

                    }
                    // Find the ChangeID for the last scsiID->UUID mapping in the previous savepoint
                    List<string> xx = previousSavePoint.Manifest.FileMaps.Where((entry) => entry.SourceFile.Contains(originalpath))
                                                   .Select((entry) => entry.ChangeID)
                                                   .ToList();

                    // The change ID comes from the first file map whose source contains the path;
                    // with no match, ChangeID keeps its prior value.
                    if (xx.Count > 0)
                    {
                        bcmdDiskNode.ChangeID = xx.First();
                    }


                    if (TargetRepository.IsBlackBoxed == false)
                    {
                        string diskFileName = System.IO.Path.GetFileNameWithoutExtension(originalpath);
                        string diskFileExtension = System.IO.Path.GetExtension(originalpath);
                        backupCommand.FriendlyRepoFilePath = this.FriendlyRepoFilePath;

                        // orderNum runs across all disks of all commands, e.g. two commands of two
                        // disks each give 1, 2, 3, 4. It advances only for repositories that are
                        // not black-boxed.
                        backupCommand.FriendlyRepoFileName[i] = RepositoryBE.CreateBackupFriendlyFileName(
                            BackupJobTask.LastSavePoint.MachineName,
                            BackupJobTask.StartedOn,
                            BackupJobTask.TaskManifest.SpaceSavingTechnologyType,
                            diskFileName,
                            diskFileExtension,
                            orderNum++);
                    }
                }
            }
        }
    }
}
