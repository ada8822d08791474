/*
 * Restores a virtual machine's disks from backup archives onto an ESX 3.x-style host, and converts
 * between datastore-bracket paths, VMFS paths and manifest file names. RestoreDisks pairs manifest
 * file maps with the new virtual disks and resolves each target under /vmfs/volumes. For each disk
 * it builds a ShellCommandRestore that writes to a datastore path or through a VDDK device, runs
 * it with a bounded retry, and records the path in _modifiedFiles. UnregisterVm and CleanupVmFiles
 * later read that list to undo a failed restore, and restoreCommand_StatusChanged forwards command
 * progress to the current disk task. CheckFileExistence reports whether an existing VM's directory
 * still holds its config, flat and layout files.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Xml.Serialization;
using System.IO;
using System.Text.RegularExpressions;

using Zalvitec;
using Zalvitec.Common;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.FileSystem.Unix;
using Zalvitec.Common.Types;
using Zalvitec.Core.Domain.Vmware;
using Zalvitec.Core.Replication;
using Zalvitec.Licensing.CoreLibrary;
using Zalvitec.Logging;
using Zalvitec.Loggers;
using Zalvitec.Vmware;
using Zalvitec.TaskFramework;
using Zalvitec.Shell.Interfaces;
using Zalvitec.Shell.DependencyManagement;
using Zalvitec.BET.Interfaces;
using Zalvitec.ixleVan.Database;
using Zalvitec.ixleVan.Exceptions.Domain;
using Zalvitec.ixleVan.Facade;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Repositories;

using Zalvitec.ixleVan.VirtualizationService;
using Zalvitec.ixleVan.Facade.Interfaces.Common;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
using Zalvitec.ixleVan.Database.DataManager.Interface;

using static Zalvitec.BET.ShellCommandBinaryBase;
using Zalvitec.BET.ESXHost.Commands;
using Zalvitec.BET.ESXHost.Types;
using Zalvitec.BET.TargetDevice;

using Zalvitec.ixleVan.Facade.Interfaces.Jobs;
using Zalvitec.ixleVan.Facade.Interfaces.Engine;
using Zalvitec.ixleVan.Domain.Interfaces;
using Zalvitec.ixleVan.Exceptions;
using Zalvitec.ixleVan.Facade.VirtualMachine;
using Zalvitec.ixleVan.Locks;
using Zalvitec.ixleVan.Localization.Properties;
using VirtualMachineDisk = Zalvitec.ixleVan.Facade.VirtualMachine.VirtualMachineDisk;

namespace Zalvitec.ixleVan.Domain.Engine
{
    internal class Esx3xRestoreEngine : NativeRestoreEngineBase, IVirtualRestoreEngine
    {
        /// <summary>
        /// Mount root for datastores; GetFullyQualifiedPath appends the datastore name or UUID and
        /// the relative path, e.g. "/vmfs/volumes/&lt;uuid&gt;/vm1/disk-flat.vmdk".
        /// </summary>
        private const string VM_PATH = "/vmfs/volumes";

        /// <summary>
        /// Suffix patterns that the ConvertSourceFileTo* methods rewrite to ".vmdk" to get the
        /// descriptor name from a flat, delta or raw-mapping data file.
        /// </summary>
        private const string FLAT_FILE_REGEX = "-flat.vmdk$";
        /// <summary>
        /// Matches "-", one or more zeros, one digit, then "-delta.vmdk" at the end, so
        /// "disk-000001-delta.vmdk" becomes "disk.vmdk"; the dot is unescaped and so matches any
        /// character.
        /// </summary>
        private const string DELTA_FILE_REGEX = "-[0]{1,}\\d-delta.vmdk$";
        private const string RDM_FILE_REGEX = "-rdm.vmdk$";

        /// <summary>
        /// Accepts hex groups of 8-8-4-12 characters, optionally in braces; GetVMDKPath uses a
        /// match to choose the caller's datastore string over the name in the path's bracket
        /// prefix.
        /// </summary>
        private static readonly Regex IsDataStoreUUID =
            new Regex(@"^(\{{0,1}([0-9a-fA-F]){8}-([0-9a-fA-F]){8}-([0-9a-fA-F]){4}-([0-9a-fA-F]){12}\}{0,1})$",
                      RegexOptions.Compiled);

        readonly IRepositoryFactory _repositoryFactory;
        private readonly ITargetPathFactory _targetPathFactory = null;
        private readonly ITargetDeviceFactory _targetDeviceFactory = null;


        /// <summary>
        /// Keeps the repository, target-path and target-device factories for RestoreDisks;
        /// everything else goes to the base constructor.
        /// </summary>
        internal Esx3xRestoreEngine(IRestoreJobTaskBE restoreJobTaskBE, IUserLogger taskUserLogger,

            IRepositoryFactory repositoryFactory, IRepositoryDataManager repositoryData, ITargetPathFactory targetPathFactory, ITargetDeviceFactory targetDeviceFactory, IAdapterFactory adapterFactory, IDependencyManagers dependencyManagers)
            : base(restoreJobTaskBE, taskUserLogger, repositoryData, adapterFactory, dependencyManagers)
        {
            _repositoryFactory = repositoryFactory;
            _targetPathFactory = targetPathFactory;
            _targetDeviceFactory = targetDeviceFactory;
        }

        /// <summary>
        /// Same as the three-argument overload with an empty snapshot ID, which only reaches the
        /// VDDK device builder.
        /// </summary>
        public override void RestoreDisks(Task task, int weight)
        {
            RestoreDisks(task, weight, String.Empty);
        }

        public override void RestoreDisks(Task task, int weight, string snapshotID)
        {
            // A VDDK restore is refused before any disk is touched when the VM has user snapshots.
            if (RestoreJobTaskBE.UseVddk && HasUserSnapshots())
            {
                throw new ApplicationException(ixleVanCommonStrings.ErrorVddkRestoreWithSnapshots);
            }

            // Splits the task weight evenly across file maps with integer division: weight 60 over
            // 4 maps adds 15 per disk, weight 10 over 3 adds 3 each (9 in total), and zero maps
            // divide by 1.
            var fileMapCount = _targetVmSavePoint.SavePoint.ManifestFileDTO.FileMaps.Length;
            int taskPercent = weight / ((fileMapCount < 1) ? 1 : fileMapCount);

            // remove stray ' from backward compat with 3.6 (spoof them up cross-platform)
            foreach (var entry in _targetVmSavePoint.SavePoint.ManifestFileDTO.FileMaps)
                entry.SourceFile = entry.SourceFile.Trim(new char[] { '\'' });

            // Cleared so that UnregisterVm and CleanupVmFiles act only on paths written by this
            // run.
            _modifiedFiles.Clear();
            var pairing = GetFileMapNewVmdkTuples();

            foreach (var tuple in pairing)
            {
                //Capture the any string inside {} at the end of file name, this inner string is used to generate delta file . e.g. For file "[XXX]abc.vmdk{234}",
                //this reg returns "{234}"
                var match = SnapshotStubFileRegex.Match(tuple.NewVmdk);
                string diskPath;
                string vmdkName;
                bool truncate;
                // A delta source whose new vmdk name ends in a snapshot stub suffix is restored to
                // a "-delta.vmdk" file derived from that suffix and is always truncated.
                if (tuple.FileMap.SourceFile.EndsWith("-delta.vmdk") && match.Success)
                {
                    // Groups["0"] is the whole match; VmdkFileRegex rewrites it into a delta
                    // ending, and that ending replaces the same text at the end of NewVmdk.
                    var inner = match.Groups["0"].Value;
                    var delta = VmdkFileRegex.Replace(inner, "-delta.vmdk");
                    vmdkName = Regex.Replace(tuple.NewVmdk, inner + "$", delta);
                    diskPath = GetFullyQualifiedPath(vmdkName, tuple);

                    truncate = true;
                }
                else
                {
                    // Any other disk is written to its "-flat.vmdk" extent next to the descriptor.
                    vmdkName = VmdkFileRegex.Replace(tuple.NewVmdk, "-flat.vmdk");
                    diskPath = GetFullyQualifiedPath(vmdkName, tuple);

                    // Truncate only when the original size and the new capacity differ by 1 to
                    // 1023 bytes: 10485760000 bytes against 10240000 KB gives a difference of 0,
                    // so no truncation; a difference of 512 truncates; a difference of 1024 or
                    // more does not.
                    Int64 sizeDiff = Math.Abs(tuple.FileMap.OriginalSizeInBytes - (tuple.VmDisk.CapacityInKB * 1024L));

                    truncate = sizeDiff != 0 && sizeDiff < 1024 ? true : false;
                }

                // A disk that resolves to an empty path gets no command and no progress step.
                if (diskPath.Length > 0)
                {
                    var targetPath = _targetPathFactory.BuildTargetPath(diskPath);
                    // The path is recorded before the command runs, so cleanup still sees a file
                    // that was only partly written.
                    _modifiedFiles.Add(diskPath);

                    // restoreCommand_StatusChanged sends this run's progress to this per-disk
                    // task.
                    _currentRestoreTask = new RestoreDiskTask(task, vmdkName, _targetVmSavePoint.MachineName);

                    var repository = _repositoryFactory.GetRepository(_sourceRepositoryID, false);

                    // The status monitor reaches the command over remote TCP, except for VDDK in
                    // the target context, where it runs on localhost.
                    var statusType = StatusMonitorTypes.REMOTE_TCP_HOST;
                    if (RestoreJobTaskBE.UseVddk)
                    {
                        statusType = RestoreJobTaskBE.TaskContext == ExecutionContext.target
                                           ? StatusMonitorTypes.LOCALHOST
                                           : StatusMonitorTypes.REMOTE_TCP_HOST;
                    }

                    // Skipping all-zero blocks is decided per disk, keyed by the tuple's SCSI ID.
                    bool allZeroes = _restoreConfig.DontWriteZeroBlocks(tuple.ScsiId);

                    var restoreCmd = new ShellCommandRestore(statusType,
                        repository.IsBlackBoxed)
                    {
                        TargetPath = repository.BuildTargetPath().BuildCommandParameter(true),
                        TargetZalvitecArchiveUuid = new Guid(tuple.FileMap.DestinationFileUUID),
                        TranslatorType = TranslatorTypes.None,
                        Truncate = truncate,
                        BitType = _targetHostBE.GetCommandBitVersion(),
                        DoNotWriteAllZeroBlocks = allZeroes
                    };

                    if (!repository.IsBlackBoxed)
                    {
                        // for blackboxed repositories, we don't know what the repository's path looks like
                        restoreCmd.FriendlyRepoFilePath = _targetVmSavePoint.SavePoint.ManifestFileDTO.RelativePath;
                    }
                    // Stays null unless VDDK is used; the DISKMOUNT watch and cleanup calls below
                    // receive whatever value it holds.
                    IVddkTargetDevice targetDevice = null;
                    if (RestoreJobTaskBE.UseVddk)
                    {
                        targetDevice = _targetDeviceFactory.BuildVddkDevice(tuple.VmDisk.StubFileName,
                                                                            _restoredVmBE.PreferredConnection.Host,
                                                                            _restoredVmBE.PreferredConnection.WebServiceCredentials,
                                                                            (int)RestoreJobTaskBE.CurrentTransportType,
                                                                            _restoredVmBE.ManagedObjectReference.Value,
                                                                            snapshotID,
                                                                            _restoredVmBE.ParentHostSystemNodeBE.Version,
                                                                            RestoreJobTaskBE.TaskContext, false);
                        restoreCmd.ExecutionContext = RestoreJobTaskBE.TaskContext;
                        // In replicate context the device is tied to the source virtual appliance
                        // and uses the appliance's temp directory; otherwise the device makes its
                        // own temp folder and the appliance UUID is left empty.
                        if (RestoreJobTaskBE.TaskContext == ExecutionContext.replicate)
                        {
                            targetDevice.VirtualApplianceUuid = _sourceVaUuid;
                            CreateVaTempDirectory();
                        }
                        else
                        {
                            _vixTmpDir = targetDevice.CreateTempFolder();
                            targetDevice.VirtualApplianceUuid = "";
                        }
                        // Both branches leave _vixTmpDir set for the device before its environment
                        // variables are taken.
                        targetDevice.VixTmpDir = _vixTmpDir;
                        // Device variables are added first and the repository variables below, so
                        // the command carries both sets.
                        restoreCmd.EnvironmentVariables.AddRange(targetDevice.GetEnvironmentVariables());
                        restoreCmd.TargetDevice = targetDevice.BuildCommandParameter();
                    }
                    else
                    {
                        restoreCmd.TargetDevice = targetPath.BuildCommandParameter().Trim();
                    }

                    restoreCmd.EnvironmentVariables.AddRange(repository.BuildTargetPath().GetEnvironmentVariables());

                    // Cancellation is checked before the command starts and again after it ends,
                    // so a cancel skips the remaining disks without adding progress.
                    if (IsCanceled)
                    {
                        Logger.Get().WriteMessage(string.Format(ixleVanCommonStrings.CancelDetectedExitingTask, 70));
                        return;
                    }
                    // _currentExecutingCommand points at the running command only for this attempt
                    // and is cleared in finally.
                    _currentExecutingCommand = restoreCmd;
                    // The finally block removes the handler with a new delegate instance; this
                    // works because delegates with the same target and method compare equal.
                    restoreCmd.StatusChanged += new EventHandler<Zalvitec.Shell.Arguments.CommandStatusChangedEventArgs>(restoreCommand_StatusChanged);
                    try
                    {
                        // Each mounted-disk watch started here is ended in finally, together with
                        // the unmount result.
                        if (RestoreJobTaskBE.CurrentTransportType == JobTaskTransportTypes.DISKMOUNT)
                        {
                            RestoreJobTaskBE.StartWatchingMountedDisk(targetDevice);
                        }

                        // Try to re-run the restore if it fails.
                        var maximumTries = Math.Max(AppConfigHelper.GetValue("BackupRestoreMaxTries", 1), 1);
                        // maximumTries comes from BackupRestoreMaxTries and is at least 1, and
                        // each pass decrements it first; with 3 there are up to three attempts,
                        // and with the default of 1 the first failure is rethrown.
                        bool retry;
                        do
                        {
                            retry = false;
                            maximumTries--;

                            try
                            {
                                RunShellCommand(restoreCmd);
                            }
                            catch (SocketException e)
                            {
                                Logger.Get().WriteError("ERE RDiskSocketErr:");
                                Logger.Get().WriteError(e);
                                if (RestoreJobTaskBE.TaskContext == ExecutionContext.replicate)
                                {
                                    Logger.Get().WriteWarning(ixleVanCommonStrings.VaConnectionFailed_MustUnmountDisks);
                                }
                                throw;
                            }
                            catch (Exception e)
                            {
                                // Only a status-daemon bind failure, or a message containing
                                // "2376", with tries left, leads to another attempt.
                                if ((e is Zalvitec.Common.Exceptions.Shell.StatusDaemonBindException || e.Message.Contains("2376")) && maximumTries > 0)
                                {
                                    Logger.Get().WriteWarning(e);
                                    Logger.Get().WriteWarning(String.Format("{0} : Port Numbers are used up. {1} tries left to get a new port number.", task.TaskName, maximumTries));
                                    // The status port is reset so the next attempt binds a
                                    // different port.
                                    restoreCmd.ResetStatusPort();
                                    retry = true;
                                }
                                else
                                {
                                    throw;
                                }
                            }

                        } while (maximumTries > 0 && retry == true);
                    }
                    catch (Exception e)
                    {
                        // The error is logged and rethrown, which ends the loop over disks;
                        // finally still unmounts and disposes the command.
                        Logger.Get().WriteError("Restore disk failed: {0}", e.Message);
                        Logger.Get().WriteError(e);

                        throw;
                    }
                    finally
                    {
                        if (RestoreJobTaskBE.CurrentTransportType == JobTaskTransportTypes.DISKMOUNT)
                        {
                            // The unmount runs through an adapter for the command's execution
                            // context, and its success flag goes to StopWatchingMountedDisk.
                            var umountSucceeded = RestoreJobTaskBE.DiskMountCleanup(_adapterFactory.CreateInstance(restoreCmd.ExecutionContext, _sourceVaConnection), targetDevice);
                            RestoreJobTaskBE.StopWatchingMountedDisk(targetDevice, umountSucceeded);
                        }
                        restoreCmd.StatusChanged -= new EventHandler<Zalvitec.Shell.Arguments.CommandStatusChangedEventArgs>(restoreCommand_StatusChanged);
                        _currentExecutingCommand = null;
                        restoreCmd.Dispose();
                    }
                    if (IsCanceled)
                    {
                        Logger.Get().WriteMessage(string.Format(ixleVanCommonStrings.CancelDetectedExitingTask, 80));
                        return;
                    }
                    // Track Progress
                    task.SetStatus(task.PercentCompleted + taskPercent);
                }
            }
        }

        /// <summary>
        /// Public entry point that delegates to the static conversion below.
        /// </summary>
        public override string GetVmdkPath(string backingFilename, string datastoreVirtualizationId)
        {
            return GetVMDKPath(backingFilename, datastoreVirtualizationId);
        }

        /// <summary>
        /// Replaces any snapshot stub suffix with ".vmdk", then swaps the "[name] " prefix for
        /// "dataStore/" when dataStore matches the UUID pattern, or else for the bracket's own
        /// contents; "[ds1] vm1/vm1.vmdk" with a non-UUID dataStore gives "ds1/vm1/vm1.vmdk".
        /// </summary>
        private static string GetVMDKPath(string fileName, string dataStore)
        {
            string result = fileName;

            result = SnapshotStubFileRegex.Replace(result, ".vmdk");

            result = IsDataStoreUUID.IsMatch(dataStore)
                           ? Regex.Replace(result, @"\[.*\] ", dataStore + "/")
                           : Regex.Replace(result, @"\[.*\] ",
                                           Regex.Match(result, @"\[.*\]").Value.TrimStart('[').TrimEnd(']') + '/');

            return result;
        }

        /// <summary>
        /// Manifest entries are keyed by bare file name, so the directory part is dropped.
        /// </summary>
        public override string TranslateToManifestSourceFile(string path)
        {
            return UnixPath.GetFileName(path);
        }

        /// <summary>
        /// Returns the last path segment; with stub set, data-file suffixes become ".vmdk", so
        /// "/vmfs/volumes/ds1/vm1/disk-flat.vmdk" gives "disk.vmdk".
        /// </summary>
        public override string ConvertSourceFileToName(string longPath, bool stub)
        {
            string fileName = UnixPath.GetFileName(longPath);


            fileName = fileName.TrimEnd('/');

            if (stub)
            {
                fileName = Regex.Replace(fileName, DELTA_FILE_REGEX, ".vmdk");
                fileName = Regex.Replace(fileName, FLAT_FILE_REGEX, ".vmdk");
                fileName = Regex.Replace(fileName, RDM_FILE_REGEX, ".vmdk");
            }

            return fileName;
        }

        /// <summary>
        /// Keeps the last three segments only when the split yields more than three parts:
        /// "/vmfs/volumes/ds1/vm1/disk-flat.vmdk" gives "ds1/vm1/disk-flat.vmdk" (or
        /// "ds1/vm1/disk.vmdk" with stub), while "a/b/c" gives an empty string.
        /// </summary>
        public override string ConvertSourceFileToShortPath(string longPath, bool stub)
        {
            string shortName = string.Empty;

            longPath = longPath.TrimEnd('/');
            if (!string.IsNullOrEmpty(longPath))
            {
                string[] parts = longPath.Split('/');

                if (parts.Length > 3)
                {
                    shortName = parts[parts.Length - 3] + '/';
                    shortName += parts[parts.Length - 2] + '/';
                    shortName += parts[parts.Length - 1];
                }
            }

            if (stub)
            {
                shortName = Regex.Replace(shortName, DELTA_FILE_REGEX, ".vmdk");
                shortName = Regex.Replace(shortName, FLAT_FILE_REGEX, ".vmdk");
                shortName = Regex.Replace(shortName, RDM_FILE_REGEX, ".vmdk");
            }

            return shortName;
        }

        /// <summary>
        /// Unregisters the restored VM by UUID only when it exists, at least one file was written
        /// and a target host is known; failures are logged and not rethrown, so rollback can go on.
        /// </summary>
        protected override void UnregisterVm(IProgressable task)
        {
            Logger.Get().EnterMethod("NativeRestoreEngineBase::UnregisterVm");
            try
            {
                if (_restoredVmBE != null)
                {
                    using (UnRegisterTask tk = new UnRegisterTask(task, _restoredVmBE.Name))
                    {
                        if (!_modifiedFiles.Count.Equals(0))
                        {
                            try
                            {
                                if (_targetHostBE != null)
                                {
                                    VirtualizationAccess.VirtualMachineManager(
                                        _targetHostBE.HostConnection).
                                        UnRegisterVmByUUID(
                                        _restoredVmBE.UUID);
                                }
                            }
                            catch (Exception er)
                            {
                                Logger.Get().WriteError("ERE unregister exception: {0}", er.Message);
                                Logger.Get().WriteError(er);
                            }
                        }
                    }
                }
            }
            finally
            {
                Logger.Get().LeaveMethod("NativeRestoreEngineBase::UnregisterVm");
            }
        }

        /// <summary>
        /// Runs two deletion passes over _modifiedFiles, and the target host's exceptions are
        /// logged rather than rethrown. On an ESX host the first pass deletes each file as
        /// "[primary datastore] machine/filename"; on other host types it removes the full path.
        /// The second pass removes every full path through the file manager.
        /// </summary>
        protected override void CleanupVmFiles(IProgressable task)
        {

            Logger.Get().EnterMethod("NativeRestoreEngineBase::CleanupVmFiles");

            try
            {
                if (_restoredVmBE != null)
                {
                    using (CleanupVmFilesTask tk = new CleanupVmFilesTask(task, _restoredVmBE.Name))
                    {
                        // This return leaves the whole method, so with no existing VM neither pass
                        // deletes anything; finally still logs the method exit.
                        if (_existingVmBE == null)
                        {
                            return;
                        }

                        try
                        {
                            if (_targetHostBE != null)
                            {
                                foreach (string file in _modifiedFiles)
                                {
                                    if (_targetHostBE.GetHostType().Equals(HostTypes.ESX))
                                    {
                                        if (_targetVmSavePoint != null)
                                        {
                                            // Built from the primary datastore and machine name
                                            // rather than the file's own datastore:
                                            // "/vmfs/volumes/U/vm1/disk-flat.vmdk" with primary
                                            // "ds1" and machine "vm1" gives "[ds1]
                                            // vm1/disk-flat.vmdk".
                                            string datastorePath =
                                                string.Format(
                                                    "[{0}] {1}",
                                                    _targetVmSavePoint.PrimaryDatastore.Name,
                                                    UnixPath.Combine(_targetVmSavePoint.MachineName,
                                                                     UnixPath.GetFileName(file)));
                                            VirtualizationAccess.HostManager(
                                                _targetHostBE.HostConnection).
                                                DeleteDatastoreFile(datastorePath);
                                        }
                                    }
                                    else
                                    {
                                        EsxHostFileManager fh = new EsxHostFileManager(_adapterFactory, _targetHostBE.HostConnection);
                                        fh.RemoveFile(file);
                                    }
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            Logger.Get().WriteError("ERE cleanup exception: {0}", e.Message);
                            Logger.Get().WriteError(e);
                        }
                    }
                }
            }
            finally
            {
                Logger.Get().LeaveMethod("NativeRestoreEngineBase::CleanupVmFiles");
            }

            // The second pass repeats the existing-VM check and swallows its own errors after
            // logging them.
            try
            {
                if (_restoredVmBE != null && _targetHostBE != null)
                {
                    using (CleanupVmFilesTask tk = new CleanupVmFilesTask(task, _restoredVmBE.Name))
                    {
                        if (_existingVmBE == null)
                        {
                            return;
                        }

                        foreach (string file in _modifiedFiles)
                        {
                            EsxHostFileManager fh = new EsxHostFileManager(_adapterFactory, _targetHostBE.HostConnection);
                            fh.RemoveFile(file);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Get().WriteError("Exception occurred while trying to clean up files: {0}", e.Message);
                Logger.Get().WriteError(e);
            }
        }

        /// <summary>
        /// Ignores events until a disk task exists and forwards only PROGRESS events that carry
        /// data.
        /// </summary>
        void restoreCommand_StatusChanged(object sender, Zalvitec.Shell.Arguments.CommandStatusChangedEventArgs e)
        {
            if (_currentRestoreTask == null)
                return;
            if (e != null && e.StatusType == Zalvitec.Shell.Arguments.CommandStatusType.PROGRESS && e.Data != null)
            {
                if (e.StatusType == Zalvitec.Shell.Arguments.CommandStatusType.PROGRESS)
                {
                    _currentRestoreTask.SetStatus(e.Data.Progress,
                                                  e.Data.BytesRead,
                                                  e.Data.BytesWritten,
                                                  e.Data.Duration,
                                                  e.Data.BytesReadPerSecond,
                                                  e.Data.BytesWrittenPerSecond,
                                                  e.Data.SampleRate);
                }
            }
        }

        /// <summary>
        /// Finds the restore disk whose SCSI ID, taken from SCSI_REGEX with its parentheses
        /// removed, equals the tuple's. It then finds the target-host datastore whose ref ID or
        /// UUID equals that disk's datastore ref ID and replaces the "[...]" prefix with
        /// /vmfs/volumes plus the datastore name (for NAS) or UUID. "[ds1] vm1/disk-flat.vmdk" on a
        /// VMFS store with UUID U gives "/vmfs/volumes/U/vm1/disk-flat.vmdk". A path without
        /// brackets matches nothing, so the method throws.
        /// </summary>
        private string GetFullyQualifiedPath(string shortPath, FileMapNewVmdkTuple tuple)
        {
            foreach (RestoreDisk disk in _targetVmSavePoint.RestoreDisks)
            {
                Match diskIdMatch = Regex.Match(disk.DiskEntry, SCSI_REGEX);
                Match tupleMatch = Regex.Match(tuple.ScsiId, SCSI_REGEX);
                if (diskIdMatch.Success && tupleMatch.Success)
                {
                    string diskId = diskIdMatch.Groups[0].Value.TrimStart('(').TrimEnd(')');
                    string tupleId = tupleMatch.Groups[0].Value.TrimStart('(').TrimEnd(')');
                    if (diskId == tupleId)
                    {
                        foreach (var ds in _targetVmSavePoint.RestoreTargetHost.Datastores)
                        {
                            if (ds.VirtualizationObjectRefID == disk.DiskDatastore.VirtualizationObjectRefID
                                || ds.UUID == disk.DiskDatastore.VirtualizationObjectRefID)
                            {
                                Match m = Regex.Match(shortPath, @"\[(.*)\]");
                                if (m.Success)
                                {
                                    shortPath = shortPath.Substring(shortPath.LastIndexOf(']') + 1).TrimStart();
                                    string strDsPath = ds.IsNas ? ds.Name : ds.UUID;
                                    string fullname = UnixPath.Combine(VM_PATH, strDsPath);
                                    fullname = UnixPath.Combine(fullname, shortPath);
                                    return fullname;
                                }
                            }
                        }
                    }
                }
            }

            // Reached when no disk, datastore and bracketed path line up; the whole restore then
            // fails with the host name and path.
            throw new RestoreDiskDatastoreNotFoundException(
                _targetVmSavePoint.RestoreTargetHost.Name,
                shortPath);
        }

        /// <summary>
        /// VDDK commands run through the source appliance connection in the command's context, and
        /// others run on the target host; non-null output is logged as an error and is not thrown.
        /// </summary>
        private void RunShellCommand(Zalvitec.Shell.Commands.Command restoreCmd)
        {
            using (var commandAdapter = RestoreJobTaskBE.UseVddk
                                            ? _adapterFactory.CreateInstance(restoreCmd.ExecutionContext, _sourceVaConnection)
                                            : _adapterFactory.CreateInstance(_targetHostBE.HostConnection))
            {
                var restoreCommandOutput = commandAdapter.Execute(restoreCmd);
                if (restoreCommandOutput != null)
                {
                    Zalvitec.Logging.Logger.Get().WriteError(restoreCommandOutput.ToString());
                }
            }
        }

        /// <summary>
        /// Returns an empty string when the files are found and otherwise an error message; no
        /// exception reaches the caller, including listing failures. An entry counts as present
        /// when its file name occurs anywhere within the expected path (config, flat or layout).
        /// </summary>
        public override string CheckFileExistence()
        {
            string exceptionMessage = string.Empty;
            try
            {
                EsxHostFileManager hfManager = new EsxHostFileManager(_adapterFactory, _targetHostBE.HostConnection);

                //List all files in VM directory
                UnixDirectoryEntry[] vmFiles = hfManager.ListDirectoryContents(ExistingVmBE.Path.AsVMDirectoryUnixPath());

                if ((vmFiles == null) || (vmFiles.Length == 0))
                {
                    throw new Exception("files are missing.");
                }

                //Check if config file exists
                UnixDirectoryEntry configFile = vmFiles.Where(x => ExistingVmBE.VMPathName.IndexOf(x.FileName) != -1).
                        FirstOrDefault();
                if (configFile == null)
                {
                    throw new Exception("missing config file.");
                }

                //Check for each disk if flat and other files exits
                foreach (VirtualMachineDisk disk in ExistingVmBE.Disks)
                {
                    UnixDirectoryEntry flatFile = vmFiles.Where(f => disk.FlatFileName.IndexOf(f.FileName) != -1).FirstOrDefault();
                    if (flatFile == null)
                    {
                        throw new Exception("missing disk flat file.");
                    }

                    foreach (string diskLayout in disk.DiskLayoutFiles)
                    {
                        UnixDirectoryEntry diskLayoutFile = vmFiles.Where(l => diskLayout.IndexOf(l.FileName) != -1).FirstOrDefault();
                        if (diskLayoutFile == null)
                        {
                            throw new Exception("missing disk layout file.");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                exceptionMessage = "Error occurs in checking files in the VM directory  - " + ex.Message;
            }
            return exceptionMessage;
        }
    }
}
