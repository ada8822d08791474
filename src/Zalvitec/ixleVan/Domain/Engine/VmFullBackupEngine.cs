/*
 * Builds the shell command that runs a full backup of one virtual machine, turning its disks and
 * snapshot layouts into per-disk flat or VDDK entries, and names the resulting repository files.
 * BuildBackupCommand first records VcVersion. When snapshot layouts exist, it checks them with
 * ValidateSnapshots, filters the disks and walks the layouts along one of two paths chosen by the
 * VM's version number and the host version. Without snapshots it adds each included disk directly.
 * VDDK entries for snapshot files come from AddVddkCommandForSnapshot, which reads the VcVersion
 * set earlier in the same build, so it must not run before it. ApplyPreviousManifest then gives
 * each disk entry a friendly directory and file name and, for quiesced backups, fills the
 * dictionary of normalized paths handed to the job task.
 */
namespace Zalvitec.ixleVan.Domain.Engine
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using Zalvitec.BET.ESXHost.Commands;
    using Zalvitec.BET.Interfaces;
    using Zalvitec.BET.TargetDevice;
    using Zalvitec.Loggers;
    using Zalvitec.Logging;
    using Zalvitec.Shell.Interfaces;
    using Zalvitec.ixleVan.Database.DataManager.Interface;
    using Zalvitec.ixleVan.Domain.Repositories;
    using Zalvitec.ixleVan.Exceptions.Domain;
    using Zalvitec.ixleVan.Exceptions.Facade;
    using Zalvitec.ixleVan.Facade.DTO;
    using Zalvitec.ixleVan.Facade.Enumerations;
    using Zalvitec.ixleVan.Facade.Interfaces.Jobs;
    using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
    using Zalvitec.ixleVan.Facade.Interfaces.Services;
    using Zalvitec.ixleVan.Facade.VirtualMachine;
    using Zalvitec.ixleVan.Localization.Properties;

    #region VM FULL BACKUP ENGINE

    /// <summary>
    /// Command creation, the disk lookups, file name normalisation and the quiesced flag are
    /// inherited. This class decides how the command's disk list is assembled and supplies the
    /// friendly name "Full".
    /// </summary>
    internal class VmFullBackupEngine : VmBackupEngineBase {
        #region DATA MEMBERS
        /// <summary>
        /// Returned unchanged by BackupTypeFriendlyName.
        /// </summary>
        private const string BACKUP_TYPE_FRIENDLY_NAME = "Full";
        /// <summary>
        /// Matches file names ending in vss_manifests, one or more digits and .zip.
        /// ValidateSnapshots leaves such files out of its per-layout count.
        /// </summary>
        private const string MANIFEST_ZIP_PATTERN = "vss_manifests\\d+\\.zip$";
        /// <summary>
        /// Set by FindVcVersion at the start of BuildBackupCommand and read by
        /// AddVddkCommandForSnapshot to choose how a snapshot disk's base file is found. It holds
        /// the value from the most recent build.
        /// </summary>
        protected Version VcVersion;
        #endregion DATA MEMBERS

        #region CONSTRUCTORS
        /// <summary>
        /// Passes every dependency straight to the base engine and adds no state of its own.
        /// </summary>
        internal VmFullBackupEngine(IBackupJobTaskBE backupJobTask, Guid targetRepositoryId, IUserLogger userLogger, IRepositoryFactory repositoryFactory, ISavePointFactory savePointFactory, IDatabaseTransactionManager dbTransactionManager, IRepositoryFileCleanupDataManager repoFileCleanupData, ITargetDeviceFactory targetDeviceFactory, IAdapterFactory adapterFactory, Logger systemLogger, ILicensingService licensingService, IInventoryService inventoryService, IDependencyManagers dependencyManagers) :
            base(backupJobTask, targetRepositoryId, userLogger, repositoryFactory, savePointFactory, dbTransactionManager, repoFileCleanupData, targetDeviceFactory, adapterFactory, systemLogger, licensingService, inventoryService, dependencyManagers) {
        }
        #endregion CONSTRUCTORS

        #region OVERRIDES
        /// <summary>
        /// Returns the command with one entry per backed-up file; the first entry's target device
        /// also supplies the command's environment variables. Among other cases, it throws when
        /// snapshot layouts fail validation, when a snapshot file matches no VM disk on the
        /// older-host path, or when HotAdd meets a non-virtual disk.
        /// </summary>
        protected override ShellCommandVmbatchBackup BuildBackupCommand() {
            // Create the command
            ShellCommandVmbatchBackup backupCommand = CreateBaseCommand(BackupTypes.Full, this.SourceVm.ParentHostSystemNodeBE.GetCommandBitVersion());

            // Loop through the disks building file paths
            VcVersion = FindVcVersion(this.SourceVm);

            // A null or empty layout list sends the build to the plain per-disk loop at the end.
            if (this.SourceVm.VMConfiguration.SnapshotLayouts != null && this.SourceVm.VMConfiguration.SnapshotLayouts.Count > 0) {
                // The number in the message comes from SourceVm.VersionNumber alone: below 7 logs
                // 3, otherwise 4.
                SystemLogger.WriteDebug("Building backup commands for {1}.x host with {0} snapshots case.", this.SourceVm.VMConfiguration.SnapshotLayouts.Count, this.SourceVm.VersionNumber < 7 ? 3 : 4);

                // Failing validation aborts the whole build after warning the user, so no command
                // is returned.
                if (!ValidateSnapshots()) {
                    UserLogger.WriteWarning(ixleVanCommonStrings.ErrorSnapshotHardwareConfiguration, this.SourceVm.Name);
                    throw new Exception(string.Format(ixleVanCommonStrings.ErrorSnapshotHardwareConfiguration, SourceVm.Name));
                }
                SystemLogger.WriteDebug("Source VM has {0} disks.", this.SourceVm.Disks.Count);

                // Holds the disks that may be backed up. Later lookups against it, rather than
                // against all disks, decide whether a snapshot file is skipped quietly.
                var filteredDisks = new List<VirtualMachineDisk>();
                foreach (VirtualMachineDisk currentVirtualMachineDisk in this.SourceVm.Disks) {
                    // IncludedDisks stores positions in SourceVm.Disks, so the index is checked
                    // rather than the disk object.
                    int diskIndex = this.SourceVm.Disks.IndexOf(currentVirtualMachineDisk);

                    SystemLogger.WriteDebug("Processing disk index {0}: '{1}'", diskIndex, currentVirtualMachineDisk.FriendlyName);
                    if (!this.IncludedDisks.Contains(diskIndex)) {
                        SystemLogger.WriteDebug("Skipping disk index {0}: disk not included.", diskIndex);
                        continue;
                    }
                    // Determine if this disk is either not being included or incompatible with the transport
                    // type.. 
                    else if ((currentVirtualMachineDisk.DiskMode == VirtualMachineDisk.VirtualMachineVirtualDiskModes.IndependentNonPersistent) ||
                        (currentVirtualMachineDisk.DiskMode == VirtualMachineDisk.VirtualMachineVirtualDiskModes.IndependentPersistent)) {
                        // Independent disks are skipped with a user warning instead of failing the
                        // job.
                        UserLogger.WriteWarning(string.Format(ixleVanCommonStrings.WarningSkippingIncompatibleDisk, SourceVm.Name, currentVirtualMachineDisk.FriendlyName, currentVirtualMachineDisk.StubFileName));
                        continue;
                    }
                        // Validate if hotadd is accessing a compatible disk type (VMFS or SAN)    
                    else if (BackupJobTask.CurrentTransportType == JobTaskTransportTypes.HotAdd) {
                        // BLOCK AND ABORT THIS BACKUP: HOTADD DOESN'T SUPPORT RDM BACKUPS
                        if (currentVirtualMachineDisk.DiskType != VirtualMachineDisk.VirtualMachineDiskTypes.Virtual) {
                            // A non-virtual disk under HotAdd aborts the whole backup, not just
                            // this disk.
                            Logger.Get().WriteWarning("HotAdd backup aborted; incompatible (RDM) disk detected.");
                            throw new HotAddRdmException(ixleVanCommonStrings.HotAddbackupabortedincompatible);
                        }
                    }

                    // Only disks that passed every check above reach here. Under other transports
                    // the disk type is not checked.
                    filteredDisks.Add(currentVirtualMachineDisk);
                }

                // True when the filter dropped at least one disk. It then silences every
                // snapshot-file-not-found warning below.
                bool belowWin2K8Version = SourceVm.Disks.Count > filteredDisks.Count;

                // The older-host path requires a VersionNumber below 7 and a host version below
                // 4.1; either one at or above its limit takes the other branch. new Version throws
                // if the host's version string cannot be parsed.
                if (SourceVm.VersionNumber < 7 && new Version(SourceVm.ParentHostSystemNodeBE.Version) < new Version("4.1")) {
                    // Reorders the VM's own layout list by file count, smallest first, replacing
                    // the order ValidateSnapshots left. Index 0 is then the layout with the fewest
                    // files and the last index the one with the most.
                    SourceVm.VMConfiguration.SnapshotLayouts = SourceVm.VMConfiguration.SnapshotLayouts.OrderBy(x => x.SnapshotFiles.Length).ToList();
                    for (int currentSnapshotLayout = 0; currentSnapshotLayout < this.SourceVm.VMConfiguration.SnapshotLayouts.Count; currentSnapshotLayout++) {
                        SnapshotLayoutDTO snapshotLayout = this.SourceVm.VMConfiguration.SnapshotLayouts[currentSnapshotLayout];

                        SystemLogger.WriteDebug("Snapshot index {0}. Number of files = {1}", currentSnapshotLayout, snapshotLayout.SnapshotFiles.Length);
                        // Our snapshot files go from LOWEST to HIGHEST inside the arrays, except we want to go from HIGHEST to LOWEST
                        for (int snapshotFileIndex = snapshotLayout.SnapshotFiles.Length - 1; snapshotFileIndex >= 0; snapshotFileIndex--) {
                            // Get the snapshot file name
                            string snapshotFileName = snapshotLayout.SnapshotFiles[snapshotFileIndex];

                            SystemLogger.WriteDebug("Processing snapshot file {0}: {1}", snapshotFileIndex, snapshotFileName);
                            // Skip any file that isn't '*.vmdk' (i.e. *.vmsd or *.vmsn files)
                            if (!snapshotFileName.EndsWith(".vmdk")) {
                                SystemLogger.WriteDebug("Skipping snapshot file {0}: {1}", snapshotFileIndex, snapshotFileName);
                                continue;
                            }
                            // if they don't want the -delta.vmdk and -flat.vmdk files     
                            if (BackupJobTask.UseVddk && currentSnapshotLayout != this.SourceVm.VMConfiguration.SnapshotLayouts.Count - 1) {
                                SystemLogger.WriteDebug("Skipping snapshot file {0} (vddk): {1}", snapshotFileIndex, snapshotFileName);
                                continue;
                            }

                            // Validate that the file does actually exist somewhere
                            var diskMatch = FindSourceVmDiskByName(
                                this.SourceVm.VMConfiguration.VMPath,
                                this.SourceVm.ParentHostSystemNodeBE.Version,
                                snapshotFileName,
                                this.SourceVm.Disks.ToArray());

                            // A file that no disk of the VM claims, whether included or not, fails
                            // the whole build.
                            if (diskMatch == null)
                                throw new Exception(string.Format(ixleVanCommonStrings.ErrorSnapshotHardwareConfiguration, SourceVm.Name));

                            // Running the same lookup against the filtered disks separates a file
                            // of an excluded or independent disk from an unknown file.
                            VirtualMachineDisk realDisk = FindSourceVmDiskByName(
                                this.SourceVm.VMConfiguration.VMPath,
                                this.SourceVm.ParentHostSystemNodeBE.Version,
                                snapshotFileName,
                                filteredDisks.ToArray());

                            if (realDisk == null)
                            {
                                // Reaching here means the file belongs to a disk the filter
                                // removed.
                                if (!belowWin2K8Version) UserLogger.WriteWarning(ixleVanCommonStrings.WarningSnapshotFileNotFound, snapshotFileName);
                                continue;
                            }

                            // VDDK entries keep the descriptor name; the -delta, -flat and -rdm
                            // renaming below applies to flat-file transfers only.
                            if (BackupJobTask.UseVddk) {
                                AddVddkCommandForSnapshot(backupCommand, snapshotLayout, snapshotFileIndex, snapshotFileName, realDisk);
                                continue;
                            }

                            //The delta disk should be backed up and then overwrite the full backup
                            // If this is a snapshot (snapshot layouts are implicit backups) use the -delta disk for backups
                            if (SnapshotStubFileRegex.IsMatch(snapshotFileName) && currentSnapshotLayout != 0) {
                                // Only layouts after index 0 use the delta file. For example, a
                                // matching "vm-000001.vmdk" in layout 1 becomes
                                // "vm-000001-delta.vmdk"; in layout 0 the same name would take the
                                // flat or rdm suffix instead.
                                snapshotFileName = snapshotFileName.Replace(".vmdk", "-delta.vmdk");
                            } else {
                                // Non-matching names, and every file of layout 0, resolve to the
                                // data file by disk type: "disk.vmdk" becomes "disk-flat.vmdk" for
                                // a virtual disk and "disk-rdm.vmdk" otherwise.
                                if ( realDisk.DiskType == VirtualMachineDisk.VirtualMachineDiskTypes.Virtual) {
                                    snapshotFileName = snapshotFileName.Replace(".vmdk", "-flat.vmdk");
                                } else {
                                    snapshotFileName = snapshotFileName.Replace(".vmdk", "-rdm.vmdk");
                                }
                            }

                            // Add in the flat file referred to by this descriptor and check to see if we are skipping any disks
                            AddFlatCommand(backupCommand, snapshotFileName, realDisk);
                        }
                    }                    

                } else {
                    // Holds descriptor names already turned into flat entries, so a file listed in
                    // several layouts is transferred once. VDDK entries are not recorded here.
                    var realFiles = new List<string>();
                    // The inherited dictionary is created only when absent, so any entries it
                    // already holds are kept.
                    _baseDisksToCorrect = _baseDisksToCorrect ?? new StringDictionary();
                    for (int currentSnapshotLayout = 0; currentSnapshotLayout < this.SourceVm.VMConfiguration.SnapshotLayouts.Count; currentSnapshotLayout++) {
                        SnapshotLayoutDTO snapshotLayout = this.SourceVm.VMConfiguration.SnapshotLayouts[currentSnapshotLayout];

                        SystemLogger.WriteDebug("Snapshot index {0}. Number of files = {1}", currentSnapshotLayout, snapshotLayout.SnapshotFiles.Length);
                        // Unlike the older-host path, files are walked first to last, and the
                        // layouts keep the order ValidateSnapshots sorted them into.
                        for (int snapshotFileIndex = 0; snapshotFileIndex < snapshotLayout.SnapshotFiles.Length; snapshotFileIndex++) {
                            // Get the snapshot file name
                            string snapshotFileName = snapshotLayout.SnapshotFiles[snapshotFileIndex];

                            SystemLogger.WriteDebug("Processing snapshot file {0}: {1}", snapshotFileIndex, snapshotFileName);
                            // Skip any file that isn't '*.vmdk' (i.e. *.vmsd or *.vmsn files)
                            if (!snapshotFileName.EndsWith(".vmdk") || realFiles.Contains(snapshotFileName)) {
                                SystemLogger.WriteDebug("Skipping snapshot file {0}: {1}", snapshotFileIndex, snapshotFileName);
                                continue;
                            }

                            // With VDDK, only files of the layout keyed by the VM's current
                            // snapshot are used.
                            if (BackupJobTask.UseVddk && snapshotLayout.keyVirtualizationId != this.SourceVm.CurrentSnapshotMoRefId) {
                                SystemLogger.WriteDebug("Skipping snapshot file {0} (vddk): {1}", snapshotFileIndex, snapshotFileName);
                                continue;
                            }

                            // Stays null unless the quiesced branch below fills it; otherwise it
                            // is resolved after the lookup.
                            VirtualMachineDisk diskMatch = null;

                            // Validate that the file does actually exist somewhere
                            var realDisk = FindSourceVmDiskByName(
                                this.SourceVm.VMConfiguration.VMPath,
                                this.SourceVm.ParentHostSystemNodeBE.Version,
                                snapshotFileName,
                                this.SourceVm.Disks.ToArray());

                            // No VM disk claims the file. On host 4.1 or later this is tolerated
                            // unless the current snapshot has siblings; on older hosts it fails
                            // the build.
                            if (realDisk == null) {
                                if (new Version(SourceVm.ParentHostSystemNodeBE.Version) >= new Version("4.1")) {
                                    // The count is the number of children of the current
                                    // snapshot's parent, so any sibling (a count of 2 or more)
                                    // rejects the tree. A current snapshot not found in the tree
                                    // gives 0 and passes.
                                    if (CurrentSnapshotChildrenCount(SourceVm.VMConfiguration.RootSnapshot, SourceVm.CurrentSnapshotMoRefId) > 1) throw new SnapshotConfigurationInvalidException(SourceVm.Name);
                                    // For quiesced backups, the unclaimed file is matched through
                                    // its layout against the filtered disks.
                                    if (_quiescedWin2K82k12Backup) diskMatch = FindSourceVmDisk(snapshotLayout, snapshotFileName, filteredDisks);
                                } else {
                                    throw new Exception(string.Format(ixleVanCommonStrings.ErrorSnapshotHardwareConfiguration, SourceVm.Name));
                                }
                            } else if (_quiescedWin2K82k12Backup && BackupJobTask.UseVddk) {
                                // In a quiesced VDDK backup, files that map to a VM disk are
                                // skipped. Only files matched through their layout above go on.
                                continue;
                            }

                            // Keeps the match found in the quiesced branch; any other file is
                            // matched through its layout against the filtered disks, so realDisk
                            // serves only as a presence check.
                            diskMatch = diskMatch ?? FindSourceVmDisk(snapshotLayout, snapshotFileName, filteredDisks);

                            if (diskMatch == null) {
                                // As on the older-host path, the warning is dropped whenever the
                                // filter removed any disk.
                                if (!belowWin2K8Version) UserLogger.WriteWarning(ixleVanCommonStrings.WarningSnapshotFileNotFound, snapshotFileName);
                                continue;
                            }

                            // Handle the backup process depending on transport type
                            if (BackupJobTask.UseVddk) {
                                AddVddkCommandForSnapshot(backupCommand, snapshotLayout, snapshotFileIndex, snapshotFileName, diskMatch);
                            } else {
                                // Recorded under its descriptor name before renaming, to match the
                                // duplicate check at the top of the loop.
                                realFiles.Add(snapshotFileName);
                                //The delta disk should be backed up and then overwrite the full backup
                                // If this is a snapshot (snapshot layouts are implicit backups) use the -delta disk for backups
                                if (SnapshotStubFileRegex.IsMatch(snapshotFileName) && currentSnapshotLayout != 0) {
                                    // Same renaming as the older-host path: a matching name
                                    // outside layout 0 takes -delta; otherwise it takes -flat for
                                    // a virtual disk and -rdm for any other type.
                                    snapshotFileName = snapshotFileName.Replace(".vmdk", "-delta.vmdk");
                                } else {
                                    snapshotFileName = diskMatch.DiskType == VirtualMachineDisk.VirtualMachineDiskTypes.Virtual ? snapshotFileName.Replace(".vmdk", "-flat.vmdk") : snapshotFileName.Replace(".vmdk", "-rdm.vmdk");
                                }

                                // Add in the flat file referred to by this descriptor and check to see if we are skipping any disks
                                AddFlatCommand(backupCommand, snapshotFileName, diskMatch);
                            }
                        }
                    }
                }

            } else {
                // Only the IncludedDisks filter applies here, and each remaining disk is added as
                // is.
                SystemLogger.WriteDebug("Building backup commands for no snapshots case.");

                for (int currentDisk = 0; currentDisk < this.SourceVm.Disks.Count; currentDisk++) {
                    if (!this.IncludedDisks.Contains(currentDisk)) {
                        SystemLogger.WriteDebug("Skipping disk index {0}: disk not included.", currentDisk);
                        continue;
                    }

                    VirtualMachineDisk diskMatch = SourceVm.Disks[currentDisk];

                    if (BackupJobTask.UseVddk) {
                        // Without a snapshot, the flat and stub names come straight from the disk
                        // and the snapshot id is empty.
                        AddVddkCommand(backupCommand, diskMatch.FlatFileName, diskMatch.StubFileName, diskMatch.SCSIID, diskMatch.DiskId, string.Empty);
                    } else {
                        AddFlatCommand(backupCommand, diskMatch.FlatFileName, SourceVm.Disks[currentDisk]);
                    }
                }
            }
            // When there are no entries, no environment variables are added; otherwise only the
            // first entry's target device is asked for them.
            if (backupCommand.Disks.Count > 0)
                backupCommand.EnvironmentVariables.AddRange(backupCommand.Disks[0].TargetDevice.GetEnvironmentVariables());
            return backupCommand;
        }

        /// <summary>
        /// Adds the VDDK entry for one snapshot file and uses the layout's key as the snapshot id.
        /// It chooses which name goes in the first argument, the position the no-snapshot path
        /// fills with the flat file name. Some cases add nothing.
        /// </summary>
        private void AddVddkCommandForSnapshot(ShellCommandVmbatchBackup backupCommand,
            SnapshotLayoutDTO snapshotLayout, int snapshotFileIndex, string snapshotFileName, VirtualMachineDisk diskMatch) {
                        
            // A host of 4.1 or later, or a VcVersion of 5.0 or later, selects the lookup through
            // the root layout. Only when both are older is the file at the same index of layout 0
            // used. VcVersion must already have been set by BuildBackupCommand.
            if (new Version(SourceVm.ParentHostSystemNodeBE.Version) >= new Version("4.1") || VcVersion >= new Version(5, 0)) {
                // Quiesced backups pass the normalized snapshot file name as the base name and the
                // file name as given as the stub.
                if (_quiescedWin2K82k12Backup) {
                    AddVddkCommand(backupCommand,
                        NormalizeFileName(snapshotFileName),
                        snapshotFileName,
                        diskMatch.SCSIID,
                        diskMatch.DiskId,
                        snapshotLayout.keyVirtualizationId);
                    return;
                }

                // Index 0 is whichever layout the caller's ordering put first.
                var rootLayout = SourceVm.VMConfiguration.SnapshotLayouts[0].SnapshotFiles;
                var compareLayout = snapshotLayout.SnapshotFiles;

                // Intersect keeps root-layout order and drops duplicates, so intersection[0] is
                // the first root file this layout shares. For example, with root {a.vmdk, a.vmsn}
                // and layout {a.vmdk, a-000001.vmdk}, the intersection is {a.vmdk}, and the disk's
                // stub a-000001.vmdk is entered with a.vmdk as its base.
                var intersection = rootLayout.Intersect(compareLayout).ToList();
                // An entry is added only when the file is the disk's stub and differs from the
                // shared root file. A file equal to intersection[0], or one that is not the stub,
                // adds nothing.
                if (intersection.Count > 0 && intersection[0] != snapshotFileName &&
                    diskMatch.StubFileName == snapshotFileName) {
                    AddVddkCommand(backupCommand,
                        intersection[0],
                        snapshotFileName,
                        diskMatch.SCSIID,
                        diskMatch.DiskId,
                        snapshotLayout.keyVirtualizationId);
                    return;
                }

                // A layout that shares no file with the root only produces a user warning; the
                // build continues without an entry for this file.
                if (intersection.Count == 0) {
                    UserLogger.WriteWarning(ixleVanCommonStrings.ErrorSnapshotConfigurationInvalid, SourceVm.Name);
                }
                return;
            }

            // Relies on layout 0 holding the base file at the same index as the snapshot file in
            // its own layout. A shorter layout 0 makes this index throw.
            string fullDiskPath = SourceVm.VMConfiguration.SnapshotLayouts[0].SnapshotFiles[snapshotFileIndex];
            AddVddkCommand(backupCommand,
                   fullDiskPath,
                   snapshotFileName,
                   diskMatch.SCSIID,
                   diskMatch.DiskId,
                   snapshotLayout.keyVirtualizationId);
        }

        /// <summary>
        /// Returns false only when a root snapshot exists, its layout is found, and some other
        /// layout brings a count of new files different from the root layout's total. In every
        /// other case, including no root snapshot or no matching layout, it returns true.
        /// </summary>
        protected bool ValidateSnapshots() {

            if (SourceVm.VMConfiguration.RootSnapshot != null) {
                SnapshotLayoutDTO rootSnapshotLayout = null;
                foreach (SnapshotLayoutDTO snapshotLayout in SourceVm.VMConfiguration.SnapshotLayouts) {
                    if (snapshotLayout.keyVirtualizationId.Equals(SourceVm.VMConfiguration.RootSnapshot.VirtualizationObjectRefID)) {
                        rootSnapshotLayout = snapshotLayout;
                        break;
                    }
                }

                if (rootSnapshotLayout != null) {
                    //Sort Snapshot Layouts from smallest to the largest
                    var layouts = SourceVm.VMConfiguration.SnapshotLayouts;
                    // Sorts the VM's own layout list in place, so BuildBackupCommand's later walk
                    // sees this order too.
                    layouts.Sort(SnapshotLayoutDTO.Compare);

                    //Collect only vmdk files in the root
                    string[] vmdkFiles = Array.FindAll(rootSnapshotLayout.SnapshotFiles, each => each.ToUpper().EndsWith(".VMDK"));
                    var existingVmdk = new List<string>();
                    // Seeds the running set with the root's disks. The set grows as each sorted
                    // layout adds its own, so each layout is compared against all the layouts
                    // before it.
                    existingVmdk.InsertRange(0, vmdkFiles);

                    //Compare vmdk files with all layouts: each larger snapshot layout should contain all vmdk files from the previous snapshots
                    foreach (SnapshotLayoutDTO snapShotLayout in layouts) {
                        if (!snapShotLayout.keyVirtualizationId.Equals(SourceVm.VMConfiguration.RootSnapshot.VirtualizationObjectRefID)) {
                            int compareCount = 0;
                            // Counts files that neither were seen before as disks nor match the
                            // manifest pattern. Non-vmdk files are never stored, so they count in
                            // every layout that lists them.
                            foreach (string snapshotFile in snapShotLayout.SnapshotFiles) {
                                if (!Regex.Match(snapshotFile, MANIFEST_ZIP_PATTERN).Success && !existingVmdk.Contains(snapshotFile)) {
                                    compareCount++;
                                    if (snapshotFile.ToUpper().EndsWith(".VMDK")) {
                                        existingVmdk.Add(snapshotFile);
                                    }
                                }
                            }

                            // Compares against the root's full file count, non-vmdk files
                            // included. For example, root {r.vmsn, d.vmdk} gives 2. A layout
                            // {s.vmsn, d.vmdk, d-000001.vmdk} adds s.vmsn and d-000001.vmdk for a
                            // count of 2 and passes; one also holding e.vmdk would count 3 and
                            // fail.
                            if (!compareCount.Equals(rootSnapshotLayout.SnapshotFiles.Length)) {
                                SystemLogger.WriteDebug("SnapShotFileLength {0} RootSnapShotFileLength {1}", compareCount, rootSnapshotLayout.SnapshotFiles.Length);

                                SystemLogger.WriteDebug("snapShotLayout.key {0}", snapShotLayout.keyVirtualizationId);
                                foreach (string i in snapShotLayout.SnapshotFiles) SystemLogger.WriteDebug("SnapShotFileName {0}", i);

                                SystemLogger.WriteDebug("rootSnapshotLayout.key {0}", SourceVm.VMConfiguration.RootSnapshot.VirtualizationObjectRefID);
                                foreach (string i in rootSnapshotLayout.SnapshotFiles) SystemLogger.WriteDebug("SnapShotFileName {0}", i);
                                // The first mismatch ends the check, after logging both layouts'
                                // file lists.
                                return false;
                            }
                        }
                    }
                }
            }
            return true;
        }

        protected override string BackupTypeFriendlyName {
            get { return BACKUP_TYPE_FRIENDLY_NAME; }
        }

        /// <summary>
        /// Gives every disk entry of each command a friendly repository path and file name, and for
        /// quiesced backups records normalized target paths on the job task. Commands on a
        /// black-boxed repository are left unchanged.
        /// </summary>
        protected override void ApplyPreviousManifest(params ShellCommandVmbatchBackup[] backupCommands) {
            // Numbering runs across all commands and is not reset per command: two commands with
            // two disks and one disk get numbers 1, 2 and 3.
            int diskNumber = 1;
            foreach (ShellCommandVmbatchBackup backupCommand in backupCommands) {
                if (!TargetRepository.IsBlackBoxed) {
                    // Use the same friendly folder for all disks in the repository.
                    FriendlyRepoFilePath = RepositoryBE.CreateFriendlyEntityDirectory(this.SourceVm.Name, this.SourceVm.UUID, BackupJobTask.StartedOn, BackupJobTask.TemplateID);
                    // The task manifest stores the same relative path, rewritten with that value
                    // for each command.
                    BackupJobTask.TaskManifest.RelativePath = FriendlyRepoFilePath;

                    // One name per disk entry, indexed the same way as Disks.
                    backupCommand.FriendlyRepoFileName = new string[backupCommand.Disks.Count];
                    for (int i = 0; i < backupCommand.Disks.Count; i++) {
                        string filename = backupCommand.Disks[i].TargetDevice.TargetDevicePath();
                        if (_quiescedWin2K82k12Backup) {
                            // Created on first use and shared with the job task below, so later
                            // commands add to the same dictionary.
                            _normalized = _normalized ?? new StringDictionary();
                            string key = CorrectBaseDiskPath(NormalizeFileName(filename));
                            // Maps the target path to its corrected normalized key. A target path
                            // already present keeps its first value.
                            if (!_normalized.ContainsKey(filename)) _normalized.Add(filename, key);

                            if (backupCommand.Disks[i].TargetDevice is VddkTargetDevice) {
                                string stubFile = ((VddkTargetDevice) backupCommand.Disks[i].TargetDevice).StubFileName;
                                string stubKey = CorrectBaseDiskPath(NormalizeFileName(stubFile));
                                // Stubs are mapped in the reverse direction: the corrected
                                // normalized stub key points back to the stub file name.
                                if (!_normalized.ContainsKey(stubKey)) _normalized.Add(stubKey, stubFile);
                            }

                            // Hands over the dictionary itself, reassigned after each disk.
                            BackupJobTask.QuiescedDisks = _normalized;
                        }

                        // For example, a target path ending in "disk-flat.vmdk" gives the name
                        // "disk-flat" and the extension ".vmdk", and both go to the name builder.
                        string friendlyFileName = Path.GetFileNameWithoutExtension(filename);
                        string friendlyFileNameExtension = Path.GetExtension(filename);

                        backupCommand.FriendlyRepoFilePath = FriendlyRepoFilePath;
                        // The post-increment uses the current number and then advances it for the
                        // next disk.
                        backupCommand.FriendlyRepoFileName[i] = RepositoryBE.CreateBackupFriendlyFileName(this.SourceVm.Name, BackupJobTask.StartedOn, BackupJobTask.TaskManifest.SpaceSavingTechnologyType, friendlyFileName, friendlyFileNameExtension, diskNumber++);
                    }
                    SystemLogger.WriteDebug("Friendly repository path is now fully formed: {0}", FriendlyRepoFilePath);
                }
            }
        }

        /// <summary>
        /// Searches depth-first below snap for the snapshot with the given id and returns the
        /// number of children of that snapshot's parent, the match included, or 0 if none matches.
        /// snap itself is never compared. For example, with a root whose children are A and B and
        /// current A, it returns 2.
        /// </summary>
        protected static int CurrentSnapshotChildrenCount(SnapshotDTO snap, string snapshotID) {
            foreach (SnapshotDTO childSnapshot in snap.Children) {
                if (childSnapshot.VirtualizationObjectRefID == snapshotID)
                    return snap.Children.Count();

                int result = CurrentSnapshotChildrenCount(childSnapshot, snapshotID);

                // A found match always yields at least 1, so a positive result means the search
                // ended inside that subtree.
                if (result > 0)
                    return result;
            }

            return 0;
        }
        #endregion OVERRIDES
    }

    #endregion VM FULL BACKUP ENGINE
}
