/*
 * Builds one backup command per included VM disk, or per snapshot disk file, and runs them one
 * after another, stopping at the first failed result. RunShellCommandsHelper works in a fixed
 * order: BuildBackupCommands, ApplyPreviousManifest, a cancellation check, optional cataloging,
 * ApplyManifestDependentArguments, then the command loop. BuildBackupCommands takes one of three
 * paths: no snapshots, legacy hosts, or newer hosts. Both command factories set DoNotUseVmBatch.
 * _numberofCommands is set just before the loop and read by BackupTaskStarted while commands run.
 * The finally block cleans up hot-added mounts and disposes each built command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;

using Zalvitec;
using Zalvitec.Common;
using Zalvitec.Common.Exceptions;
using Zalvitec.Loggers;
using Zalvitec.Logging;
using Zalvitec.Shell;
using Zalvitec.Shell.Interfaces;
using Zalvitec.TaskFramework;
using Zalvitec.BET;
using Zalvitec.BET.ESXHost.Commands;
using Zalvitec.BET.Interfaces;
using Zalvitec.BET.ReturnTypes;
using Zalvitec.BET.TargetDevice;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Exceptions.Domain;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Jobs;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.VirtualMachine;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.Exceptions.Facade;


namespace Zalvitec.ixleVan.Domain.Engine
{
	/// <summary>
	/// Full-backup engine in which each command is created with DoNotUseVmBatch set and run on its
	/// own, with its own retry loop.
	/// </summary>
	internal class NonBatchFullBackupEngine : VmFullBackupEngine
	{
		/// <summary>
		/// Command count for the current run. It stays zero until RunShellCommandsHelper reaches
		/// the loop, and BackupTaskStarted divides progress weight by it.
		/// </summary>
		private int _numberofCommands;

		#region Constructors

		/// <summary>
		/// Passes every dependency unchanged to the base engine and keeps no state of its own.
		/// </summary>
		internal NonBatchFullBackupEngine(
			IBackupJobTaskBE backupJobTask,
			Guid targetRepositoryId,
			IUserLogger userLogger,
			IRepositoryFactory repositoryFactory,
			ISavePointFactory savePointFactory,
			IDatabaseTransactionManager dbTransactionManager,
			IRepositoryFileCleanupDataManager repoFileCleanupData,
			Zalvitec.BET.TargetDevice.ITargetDeviceFactory targetDeviceFactory,
			IAdapterFactory adapterFactory,
			Logger systemLogger,
			ILicensingService licensingService,
			IInventoryService inventoryService,
			IDependencyManagers dependencyManagers
			) :
			base(backupJobTask, targetRepositoryId, userLogger, repositoryFactory, savePointFactory, dbTransactionManager, repoFileCleanupData, targetDeviceFactory, adapterFactory, systemLogger, licensingService, inventoryService, dependencyManagers)
		{
		}

		#endregion Constructors

		#region Implemented Methods

		/// <summary>
		/// Returns the result of the last command run, or an Error result with the exception's
		/// message if anything throws, including BuildBackupCommands. The early returns inside try
		/// still pass through the finally cleanup.
		/// </summary>
		protected override BackupResults RunShellCommandsHelper(IProgressable task)
		{
			// Holds the most recent command's result across the loop. It stays null if no command
			// completes.
			BackupResults backupResult = null;
			// Declared outside try so that finally can dispose whatever was built. It stays null
			// when BuildBackupCommands throws, and the cleanup is then skipped.
			List<ShellCommandVmbatchBackup> backupCommands = null;

			try
			{
				backupCommands = BuildBackupCommands();

				// Verify that the VM has disks to backup
				if (backupCommands.Count == 0)
				{
					// An empty command list is reported as an Error rather than as an empty
					// success.
					return new BackupResults() {
						Message = ixleVanCommonStrings.TheVmHasNoDisks,
						Status = BackupResults.StatusType.Error
					};
				}

				ApplyPreviousManifest(backupCommands.ToArray());

				// Check for cancellation before starting
				if (IsCanceled)
				{
					SystemLogger.WriteMessage(string.Format(ixleVanCommonStrings.CancelDetectedExitingTask, 30));
					return new BackupResults()
					{
						Message = ixleVanCommonStrings.Canceled,
						Status = BackupResults.StatusType.Canceled
					};
				}

				// Do cataloging if needed
				if (BackupJobTask.ShouldCatalog())
				{
					BackupJobTask.DoCataloging("");
				}

				ApplyManifestDependentArguments(backupCommands.ToArray());

				// Configured value with a default of 3, clamped to at least 1 so each command gets
				// at least one attempt. For example, 0 gives 1 attempt and 5 gives 5 attempts.
				int maxTries = Math.Max(AppConfigHelper.GetValue("BackupMaxTriesOnVMotion", 3), 1);

				// Must be set before the first command starts, because BackupTaskStarted reads it
				// when each disk task begins.
				_numberofCommands = backupCommands.Count;

				foreach (var command in backupCommands)
				{
					// Only HostVmotionedException is retried; any other exception leaves the loop
					// at once and reaches the outer catch. With maxTries = 3, attempts 0 and 1 log
					// warnings and retry, and attempt 2 rethrows.
					for (int i = 0; i < maxTries; i++)
					{
						try
						{
							backupResult = RunSingleShellCommand(task, command);
							break;
						}
						catch (HostVmotionedException hEx)
						{
							UserLogger.WriteWarning(ixleVanCommonStrings.Backupfailed, command.ToString());
							UserLogger.WriteWarning(ixleVanCommonStrings.Thebackuptaskwill, hEx.Message);

							if (i.Equals(maxTries - 1))
							{
								// throw exception if this is the last backup cycle
								throw;
							}
						}
					}

					// Remaining disks are skipped after the first null or Error result, while any
					// other status lets the next command run.
					if (backupResult == null || backupResult.Status == BackupResults.StatusType.Error)
					{
						break;
					}
				}

			}
			catch (Exception ex)
			{
				return new BackupResults() {
					Message = ex.Message,
					Status = BackupResults.StatusType.Error
				};
			}
			finally
			{
				// Runs on success, on early return and on exception. For HotAdd it unmounts and
				// stops watching the first disk's device, the same disk BackupTaskStarted started
				// watching, before disposing each command.
				if (backupCommands != null)
				{
					foreach (var backupCommand in backupCommands)
					{
						if (BackupJobTask.CurrentTransportType == JobTaskTransportTypes.HotAdd)
						{
							IVddkTargetDevice device = backupCommand.Disks[0].TargetDevice as IVddkTargetDevice;
							// The flag returned by DiskMountCleanup tells StopWatchingMountedDisk
							// whether the device was actually mounted.
							bool deviceWasMounted = BackupJobTask.DiskMountCleanup(_adapterFactory.CreateInstance(backupCommand.ExecutionContext, _sourceVaConnection), device);
							BackupJobTask.StopWatchingMountedDisk(device, deviceWasMounted);
						}

						((IDisposable)backupCommand).Dispose();
					}
				}
			}

			// Return dummy backup status if one is not available
			return backupResult ?? new BackupResults() {
				Message = ixleVanCommonStrings.Unknownerrorduringbackup,
				Status = BackupResults.StatusType.Error
			};
		}


		/// <summary>
		/// Handler called when a disk backup starts. It replaces _currentBackupTask with a child of
		/// _parentBackupTask weighted by the command count, and logs the command's environment and
		/// target.
		/// </summary>
		protected override void BackupTaskStarted(object sender, ShellCommandVmbatchBackupEventArgs ea)
		{
			ShellCommandVmbatchBackup command = sender as ShellCommandVmbatchBackup;

			_currentBackupTask = new BackupTask(_parentBackupTask, ea.Disk.ToString(), GetShellProcessWeight(_numberofCommands));

			SystemLogger.WriteDebug("Started disk backup - Variables: {0}\r\n\r\nTargetPath: {1}\r\nTargetDevice: {2}",
				command.EnvironmentVariables.ToUnixString(true),
				command.TargetPath,
				ea.Disk.TargetDevice.BuildCommandParameter()
				);

			// Start watching mounted disk
			if (BackupJobTask.CurrentTransportType == JobTaskTransportTypes.HotAdd
				&& ea.DiskIndex == 0)
			{
				// Watching starts only for disk index 0, matching the cleanup in
				// RunShellCommandsHelper, which handles only Disks[0].
				BackupJobTask.StartWatchingMountedDisk(ea.Disk.TargetDevice as IVddkTargetDevice);
			}
		}
		#endregion Implemented Methods

		#region Methods

		/// <summary>
		/// Returns a possibly empty list of single-disk commands. It throws when snapshot
		/// validation fails or a snapshot file matches no VM disk, and RunShellCommandsHelper turns
		/// that into an Error result.
		/// </summary>
		protected List<ShellCommandVmbatchBackup> BuildBackupCommands()
		{
			List<ShellCommandVmbatchBackup> commands = new List<ShellCommandVmbatchBackup>();

			if ((SourceVm.VMConfiguration.SnapshotLayouts != null) && (SourceVm.VMConfiguration.SnapshotLayouts.Count > 0))
			{
				SystemLogger.WriteDebug("Building backup commands for {1}.x host with {0} snapshots case.", SourceVm.VMConfiguration.SnapshotLayouts.Count, SourceVm.VersionNumber < 7 ? 3 : 4);

				// A validation failure is both logged to the user and thrown, so the job ends with
				// the same message.
				if (!this.ValidateSnapshots())
				{
					 UserLogger.WriteWarning(ixleVanCommonStrings.ErrorSnapshotHardwareConfiguration, SourceVm.Name);
					throw new Exception(string.Format(ixleVanCommonStrings.ErrorSnapshotHardwareConfiguration, SourceVm.Name));
				}

				// Stored on the engine before any snapshot command is built, because
				// CreateVddkCommandForSnapshots compares it with 5.0.
				VcVersion = FindVcVersion(SourceVm);

				bool hasSkippedDisks = false;
				// hasSkippedDisks is true when any disk was filtered out, and the per-file
				// warnings below are suppressed in that case.
				IEnumerable<VirtualMachineDisk> checkedVmDisks = FindValidDisks(out hasSkippedDisks);

				// Legacy path, taken only when the VM version is below 7 and the host version is
				// below 4.1. For example, host "4.0" with VM version 4 goes here, while host "4.1"
				// does not.
				if ((SourceVm.VersionNumber < 7) && (new Version(SourceVm.ParentHostSystemNodeBE.Version) < new Version("4.1")))
				{
					// Layouts are sorted ascending by file count and written back to the
					// configuration, so later reads of SnapshotLayouts[0] see this order.
					SourceVm.VMConfiguration.SnapshotLayouts = SourceVm.VMConfiguration.SnapshotLayouts.OrderBy(x => x.SnapshotFiles.Length).ToList();
					for (int i = 0; i < SourceVm.VMConfiguration.SnapshotLayouts.Count; i++)
					{
						SnapshotLayoutDTO snapshotLayout = SourceVm.VMConfiguration.SnapshotLayouts[i];
						SystemLogger.WriteDebug("Snapshot index {0}. Number of files = {1}", i, snapshotLayout.SnapshotFiles.Length);

						// Files are walked from last to first. In VDDK mode only the final layout,
						// the one with the most files after sorting, produces commands.
						for (int index = snapshotLayout.SnapshotFiles.Length - 1; index >= 0; index--)
						{
							string snapshotFile = snapshotLayout.SnapshotFiles[index];
							SystemLogger.WriteDebug("Processing snapshot file {0}: {1}", index, snapshotFile);

							// Skip non-vmdk files
							if (!snapshotFile.EndsWith(".vmdk"))
							{
								SystemLogger.WriteDebug("Skipping snapshot file {0}: {1}", index, snapshotFile);
							}
							// Optimization for VDDK; we only need to mount the latest disks
							else if (BackupJobTask.UseVddk && i != (SourceVm.VMConfiguration.SnapshotLayouts.Count - 1))
							{
								SystemLogger.WriteDebug("Skipping snapshot file {0} (vddk): {1}", index, snapshotFile);
							}
							else
							{
								// A file that matches none of the VM's disks means the snapshot
								// hardware layout is inconsistent, so the build fails outright.
								if (FindSourceVmDiskByName(SourceVm.VMConfiguration.VMPath, SourceVm.ParentHostSystemNodeBE.Version, snapshotFile, SourceVm.Disks.ToArray()) == null)
								{
									throw new Exception(string.Format(ixleVanCommonStrings.ErrorSnapshotHardwareConfiguration, SourceVm.Name));
								}

								// Matching against the filtered disks makes files of excluded or
								// independent disks come back null, so they are skipped.
								VirtualMachineDisk diskMatch = FindSourceVmDiskByName(SourceVm.VMConfiguration.VMPath, SourceVm.ParentHostSystemNodeBE.Version, snapshotFile, checkedVmDisks);
								if (diskMatch == null)
								{
									// NOTE: If we are in HotAdd mode, the VM disks may have already been unmounted
									// by the time we get here. In order to avoid throwing an exception prematurely
									// disregard the invalid list and check again in ReadMountedDisks in the backup task
									if (!hasSkippedDisks)
									{
										// The warning is given only when nothing was filtered out;
										// otherwise a missing match is expected.
										UserLogger.WriteWarning(ixleVanCommonStrings.WarningSnapshotFileNotFound, snapshotFile);
									}
								}
								else
								{
									if (BackupJobTask.UseVddk)
									{
										CreateVddkCommandForSnapshots(commands, snapshotLayout, index, snapshotFile, diskMatch);
									}
									else
									{
										// Target file name selection. A stub-regex match outside
										// the first layout gets "-delta.vmdk", a MetaData disk
										// gets "-flat.vmdk", and any other disk type gets
										// "-rdm.vmdk". For example, a MetaData disk file "vm.vmdk"
										// becomes "vm-flat.vmdk".
										if (SnapshotStubFileRegex.IsMatch(snapshotFile) && i != 0)
										{
											snapshotFile = snapshotFile.Replace(".vmdk", "-delta.vmdk");
										}
										else
										{
											snapshotFile = diskMatch.DiskType == VirtualMachineDisk.VirtualMachineDiskTypes.MetaData
												? snapshotFile.Replace(".vmdk", "-flat.vmdk")
												: snapshotFile.Replace(".vmdk", "-rdm.vmdk");
										}

										commands.Add(CreateFlatCommand(snapshotFile, diskMatch));
									}
								}
							}
						}	// end for "for (int index = snapshotLayout.SnapshotFiles.Length - 1; index >= 0; --index)" loop
					}	// end for "for (int i = 0; i < SourceVm.VMConfiguration.SnapshotLayouts.Count; ++i)" loop
				}
				else
				{
					// Original names already turned into flat commands, so a file listed in
					// several layouts is backed up once. Only the non-VDDK branch adds to it.
					List<string> processed = new List<string>();
					// Created only if not already set, so existing entries are kept.
					_baseDisksToCorrect = _baseDisksToCorrect ?? new System.Collections.Specialized.StringDictionary();

					for (int i = 0; i < SourceVm.VMConfiguration.SnapshotLayouts.Count; i++)
					{
						SnapshotLayoutDTO snapshotLayout = SourceVm.VMConfiguration.SnapshotLayouts[i];
						SystemLogger.WriteDebug("Snapshot index {0}. Number of files = {1}", i, snapshotLayout.SnapshotFiles.Length);

						// Unlike the legacy path, layouts keep their given order and files are
						// walked from first to last.
						for (int index = 0; index < snapshotLayout.SnapshotFiles.Length; index++)
						{
							string snapshotFile = snapshotLayout.SnapshotFiles[index];
							SystemLogger.WriteDebug("Processing snapshot file {0}: {1}", index, snapshotFile);

							// Skip non-vmdk files
							if (!snapshotFile.EndsWith(".vmdk") | processed.Contains(snapshotFile))
							{
								SystemLogger.WriteDebug("Skipping snapshot file {0}: {1}", index, snapshotFile);
							}
							// Optimization for VDDK; we only need to mount the latest disk for the current snapshot
							else if (BackupJobTask.UseVddk && snapshotLayout.keyVirtualizationId != SourceVm.CurrentSnapshotMoRefId)
							{
								// In VDDK mode only the layout whose key equals the current
								// snapshot produces commands.
								SystemLogger.WriteDebug("Skipping snapshot file {0} (vddk): {1}", index, snapshotFile);
							}
							else
							{
								VirtualMachineDisk diskMatch = null;
								// A file that matches no VM disk is fatal on hosts below 4.1. On
								// 4.1 and later it throws SnapshotConfigurationInvalidException
								// when the current snapshot has more than one child; otherwise, in
								// the quiesced case, it retries with the normalized name and,
								// below host 5.0, tries a mixed-disk lookup.
								if (FindSourceVmDiskByName(SourceVm.VMConfiguration.VMPath, SourceVm.ParentHostSystemNodeBE.Version, snapshotFile, SourceVm.Disks.ToArray()) == null)
								{
									if (new Version(SourceVm.ParentHostSystemNodeBE.Version) >= new Version("4.1"))
									{
										if (CurrentSnapshotChildrenCount(SourceVm.VMConfiguration.RootSnapshot, SourceVm.CurrentSnapshotMoRefId) > 1)
										{
											throw new Zalvitec.ixleVan.Exceptions.Facade.SnapshotConfigurationInvalidException(SourceVm.Name);
										}
										else if (this._quiescedWin2K82k12Backup)
										{
											// compare the normalized snapshot file name against the checked disks
											diskMatch = FindSourceVmDiskByName(SourceVm.VMConfiguration.VMPath, SourceVm.ParentHostSystemNodeBE.Version, NormalizeFileName(snapshotFile), checkedVmDisks);
											if (diskMatch == null && new Version(SourceVm.ParentHostSystemNodeBE.Version) < new Version("5.0"))
											{
												diskMatch = FindSourceVmMixedDiskByName(checkedVmDisks, snapshotFile);
											}
										}
									}
									else
									{
										throw new Exception(string.Format(ixleVanCommonStrings.ErrorSnapshotHardwareConfiguration, SourceVm.Name));
									}
								}
								else if (_quiescedWin2K82k12Backup & BackupJobTask.UseVddk)
								{
									// In quiesced VDDK mode, files that match a VM disk directly
									// are skipped, so only files resolved through the normalized
									// name produce commands.
									continue;
								}
								// The plain lookup runs only when the quiesced lookups found
								// nothing.
								diskMatch = diskMatch ?? FindSourceVmDiskByName(SourceVm.VMConfiguration.VMPath, SourceVm.ParentHostSystemNodeBE.Version, snapshotFile, checkedVmDisks);

								if (diskMatch == null)
								{
									// NOTE: If we are in HotAdd mode, the VM disks may have already been unmounted
									// by the time we get here. In order to avoid throwing an exception prematurely
									// disregard the invalid list and check again in ReadMountedDisks in the backup task
									if (!hasSkippedDisks)
									{
										UserLogger.WriteWarning(ixleVanCommonStrings.WarningSnapshotFileNotFound, snapshotFile);
									}
								}
								else
								{
									if (BackupJobTask.UseVddk)
									{
										CreateVddkCommandForSnapshots(commands, snapshotLayout, index, snapshotFile, diskMatch);
									}
									else
									{
										// The name is recorded before the suffix rewrite below, so
										// the duplicate check compares original file names.
										processed.Add(snapshotFile);

										if (SnapshotStubFileRegex.IsMatch(snapshotFile) && i != 0)
										{
											snapshotFile = snapshotFile.Replace(".vmdk", "-delta.vmdk");
										}
										else
										{
											snapshotFile = diskMatch.DiskType == VirtualMachineDisk.VirtualMachineDiskTypes.MetaData
												? snapshotFile.Replace(".vmdk", "-flat.vmdk")
												: snapshotFile.Replace(".vmdk", "-rdm.vmdk");
										}

										commands.Add(CreateFlatCommand(snapshotFile, diskMatch));
									}
								}
							}
						}
					}
				}
			}
			else
			{
				SystemLogger.WriteDebug("Building backup commands for no snapshots case.");

				// Disks are chosen by index here, and FindValidDisks is not called on this path,
				// so independent-mode disks are not filtered out.
				for (int index = 0; index < SourceVm.Disks.Count; index++)
				{
					if (!IncludedDisks.Contains(index))
					{
						SystemLogger.WriteDebug("Skipping disk index {0}: disk not included.", index);
						continue;
					}

					VirtualMachineDisk disk = SourceVm.Disks[index];
					if (BackupJobTask.UseVddk)
					{
						// An empty snapshot key is passed because no snapshot is involved.
						commands.Add(CreateVddkCommand(disk.FlatFileName, disk.StubFileName, disk.SCSIID, disk.DiskId, string.Empty));
					}
					else
					{
						commands.Add(CreateFlatCommand(disk.FlatFileName, disk));
					}
				}
			}

			return commands;
		}

		/// <summary>
		/// Returns the included disks that are neither independent-mode disks nor, under HotAdd,
		/// non-MetaData disks. The out flag reports whether anything was dropped.
		/// </summary>
		private IEnumerable<VirtualMachineDisk> FindValidDisks(out bool hasSkippedDisks)
		{
			SystemLogger.WriteDebug("Source VM has {0} disks.", SourceVm.Disks.Count);

			List<VirtualMachineDisk> checkedVmDisks = new List<VirtualMachineDisk>();
			foreach (VirtualMachineDisk disk in SourceVm.Disks)
			{
				// The index is the disk's position in SourceVm.Disks, which is what IncludedDisks
				// is checked against.
				int index = SourceVm.Disks.IndexOf(disk);
				SystemLogger.WriteDebug("Processing disk index {0}: '{1}'", index, disk.FriendlyName);

				if (!IncludedDisks.Contains(index))
				{
					SystemLogger.WriteDebug("Skipping disk index {0}: disk not included.", index);
					continue;
				}

				if (disk.DiskMode == VirtualMachineDisk.VirtualMachineVirtualDiskModes.IndependentNonPersistent ||
					disk.DiskMode == VirtualMachineDisk.VirtualMachineVirtualDiskModes.IndependentPersistent)
				{
					UserLogger.WriteWarning(string.Format(ixleVanCommonStrings.WarningSkippingIncompatibleDisk, SourceVm.Name, disk.FriendlyName, disk.StubFileName));
					continue;
				}

				// Under HotAdd, one non-MetaData (RDM) disk aborts the whole build with
				// HotAddRdmException instead of being skipped.
				if (BackupJobTask.CurrentTransportType == JobTaskTransportTypes.HotAdd &&
					disk.DiskType != VirtualMachineDisk.VirtualMachineDiskTypes.MetaData)
				{
					Logger.Get().WriteWarning("HotAdd backup aborted; incompatible (RDM) disk detected.");
					throw new HotAddRdmException(@ixleVanCommonStrings.HotAddbackupabortedincompatible);
				}

				checkedVmDisks.Add(disk);
			}

			// For example, 3 disks with one not included give 2 checked disks, so hasSkippedDisks
			// is true.
			hasSkippedDisks = (SourceVm.Disks.Count > checkedVmDisks.Count);
			return checkedVmDisks;
		}

		/// <summary>
		/// Adds at most one VDDK command. The flat-file name comes from the normalized name, a file
		/// shared with the first layout, or the same index in the first layout, depending on host
		/// version, vCenter version and quiesce mode.
		/// </summary>
		private void CreateVddkCommandForSnapshots(ICollection<ShellCommandVmbatchBackup> commands, SnapshotLayoutDTO snapshotLayout,
			int snapshotFileIndex, string snapshotFileName, VirtualMachineDisk diskMatch)
		{
			// Taken when the host is 4.1 or later, or the vCenter is 5.0 or later. The
			// non-short-circuit | evaluates both comparisons.
			if (new Version(SourceVm.ParentHostSystemNodeBE.Version) >= new Version("4.1") |
				this.VcVersion >= new Version(5, 0))
			{
				if (_quiescedWin2K82k12Backup)
				{
					commands.Add(CreateVddkCommand(NormalizeFileName(snapshotFileName),
															snapshotFileName, diskMatch.SCSIID, diskMatch.DiskId, snapshotLayout.keyVirtualizationId));
				}
				else
				{
					// Intersect keeps the order of the first layout's files, so common[0] is the
					// earliest first-layout file that also appears in the current layout.
					string[] firstSnapFile = SourceVm.VMConfiguration.SnapshotLayouts[0].SnapshotFiles;
					string[] currentSnapFile = snapshotLayout.SnapshotFiles;
					List<string> common = firstSnapFile.Intersect(currentSnapFile).ToList();
					// A command is added only when the current file is the disk's stub and the
					// shared file differs from it. Otherwise nothing is added, with a warning only
					// when no file is shared.
					if (common.Count > 0 && (common[0] != snapshotFileName) && (diskMatch.StubFileName == snapshotFileName))
					{
						// map to *.vmdk file based on snapLayout stub file
						commands.Add(CreateVddkCommand(common[0],
																snapshotFileName, diskMatch.SCSIID, diskMatch.DiskId, snapshotLayout.keyVirtualizationId));
					}
					else
					if (common.Count == 0)
					{
						UserLogger.WriteWarning(ixleVanCommonStrings.ErrorSnapshotConfigurationInvalid, SourceVm.Name);
					}
				}
			}
			else
			{
				// Older host and vCenter: the file at the same index in the first layout serves as
				// the flat file.
				string firstSnapshotFileName = SourceVm.VMConfiguration.SnapshotLayouts[0].SnapshotFiles[snapshotFileIndex];
				commands.Add(CreateVddkCommand(firstSnapshotFileName,
															snapshotFileName, diskMatch.SCSIID, diskMatch.DiskId, snapshotLayout.keyVirtualizationId));
			}
		}

		/// <summary>
		/// Builds one VDDK command and appends the environment variables of its first disk's target
		/// device. Enter/LeaveMethod bracket the call in the system log.
		/// </summary>
		private ShellCommandVmbatchBackup CreateVddkCommand(string flatfileName,
			string fileName, string scsiid, Guid diskId, string snapshotKey)
		{
			SystemLogger.EnterMethod("NonBatchFullBackupEngine::CreateVddkCommand");
			try
			{
				// this command always use a single disk
				ShellCommandVmbatchBackup command = CreateBaseCommand(BackupTypes.Full, SourceVm.ParentHostSystemNodeBE.GetCommandBitVersion());
				command.DoNotUseVmBatch = true;
				AddVddkCommand(command, flatfileName, fileName, scsiid, diskId, snapshotKey);

				// The guard avoids indexing Disks when AddVddkCommand added no disk.
				if (command.Disks.Count > 0)
				{
					command.EnvironmentVariables.AddRange(command.Disks[0].TargetDevice.GetEnvironmentVariables());
				}

				SystemLogger.WriteObject("ShellCommandVmbatchBackup created.", command, true);
				return command;
			}
			finally
			{
				// In finally, so LeaveMethod pairs with EnterMethod even when building the command
				// throws.
				SystemLogger.LeaveMethod("NonBatchFullBackupEngine::CreateVddkCommand");
			}
		}

		/// <summary>
		/// Same construction as CreateVddkCommand for a flat file, without adding environment
		/// variables or logging.
		/// </summary>
		private ShellCommandVmbatchBackup CreateFlatCommand(string snapshotFileName, VirtualMachineDisk virtualMachineDisk)
		{
			// this command always use a single disk
			ShellCommandVmbatchBackup command = CreateBaseCommand(BackupTypes.Full, SourceVm.ParentHostSystemNodeBE.GetCommandBitVersion());
			command.DoNotUseVmBatch = true;
			AddFlatCommand(command, snapshotFileName, virtualMachineDisk);
			return command;
		}
		#endregion Methods
	}
}
