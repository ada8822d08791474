/*
 * Runs a replication through virtual appliances. It mounts the source VM's disks on the source
 * appliance and the target VM's disks on the target appliance. It then writes a script naming each
 * mounted source with its filter, each mounted target with its map and undo files, and the SSH
 * details, and runs that script over the source SSH connection. The overridden AddSourceToScript
 * and AddDestinationToScript look up mount paths in each appliance's MountedDiskMap, so mounting
 * must finish before the script is built. Each mount is reported to the optional disk watcher, and
 * afterwards every disk is unmounted, with failures flagged and reported to monitoring.
 */
using System;
using System.Text;
using System.Linq;
using System.Text.RegularExpressions;
using System.Collections.Generic;

using AutoMapper;

using Zalvitec.BET;
using Zalvitec.BET.ESXHost;
using Zalvitec.BET.ESXHost.Commands;
using Zalvitec.BET.Interfaces;
using Zalvitec.BET.ReturnTypes;
using Zalvitec.Core.Domain.Vmware;
using Zalvitec.Core.Replication.Interfaces;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.Exceptions.Shell;
using Zalvitec.Loggers;
using Zalvitec.Logging;
using Zalvitec.Shell.Arguments;
using Zalvitec.Shell.Commands;
using Zalvitec.Shell.Interfaces;
using Zalvitec.TaskFramework;
using Zalvitec.Unix.Shell;
using Zalvitec.ixleVan.Exceptions.Domain;
using Zalvitec.ixleVan.Facade.Enumerations;


namespace Zalvitec.Core.Replication
{
    internal class CustomTransportEngine : ChangeBlockTrackingEngine
    {
        #region Constructor

        public CustomTransportEngine(
            EngineConfiguration configuration,
            IProgressRelayer relayTo,
            IAdapterFactory adapterFactory,
            IDependencyManagers dependencyManagers)
            : base(configuration, relayTo, adapterFactory, dependencyManagers) { }

        #endregion Constructor

        #region Replication Method

        /// <summary>
        /// The retry count applies only to timeouts; a status port bind failure is retried without
        /// using one up. If anything fails after the command has been started and an undo file is
        /// known, the undo runs before the exception is rethrown.
        /// </summary>
        protected override void ReplicateFiles(
            Task task,
            string undoScriptPath,
            ShellCommandReplicate.SourceFilePath[] sourceFilePaths,
            ShellCommandReplicate.TargetFilePath[] targetFilePaths,
            int retryAttempts,
            bool forceFullReplication)
        {
            string cpath = null;
            string ypath = null;
            string datastoreMountPath = String.Empty;
            bool replWasStarted = false;
            IHostSshCredentials sshCredentials = null;

            /* Determine target SSH credentials. */
            if (UseTargetVa)
                sshCredentials = Mapper.Map<ISshConnection, IHostSshCredentials>(TargetVa.VaConnection);
            else
                sshCredentials = Mapper.Map<HostConnection, IHostSshCredentials>(TargetVm.HostConnection);

            /* Inject the correct replication binaries to the target host/va. */
            InjectTargetBinaries(task, sshCredentials, out cpath, out ypath);

            // Two progress points mark the replication binaries as deployed.
            task.SetStatus(task.PercentCompleted + 2);

            if (base.UseTargetVa)
            {
                // Only an appliance target needs a mount path prefix; otherwise datastoreMountPath
                // stays empty and is passed on that way.
                datastoreMountPath = base.FindVaDataMountPath(sshCredentials);
            }

            var familyServices = DependencyManagers.GetDependencyManager(SshSourceConnection);
            _currentExecutingCommand = new ShellCommandReplicate(ShellCommandBinaryBase.StatusMonitorTypes.Neutrino);

            _currentExecutingCommand.StdIn = true;
            _currentExecutingCommand.BitType = SourceHost.BitVersion;
            _currentExecutingCommand.HashAlgorithm = "md5";
            // Preseeding wins: with IsPreseed true no full pass is forced, and otherwise either
            // flag forces one. Example: IsPreseed false, ForceFull false, forceFullReplication
            // true gives true.
            _currentExecutingCommand.ForceFull = !Configuration.IsPreseed && (ForceFull || forceFullReplication);
            _currentExecutingCommand.ExecutionContext = familyServices.ExecutionContext;

            // This check sits outside the try, so an empty binary path ends the run before any
            // disk is mounted and before the unmount cleanup could run.
            if (String.IsNullOrEmpty(cpath))
                throw new ShellCommandException("Could not deploy binaries to target.");

            String remoteFileToKill = null;
            // Mounting sits inside the try so the finally block unmounts whatever was mounted,
            // even if a later mount or a script step fails.
            try
            {
                // Mount source disks
                SourceVa.MountDisksFromVm(_adapterFactory, SourceVm, false);
                foreach (var diskMountInfo in SourceVa.MountedDiskMap)
                {
                    IDiskMount disk = diskMountInfo;
                    StartWatchingMountedDisk(SourceVm, disk, SourceSnapshotMoRefId, SshSourceConnection, SourceVa.Uuid);
                }

                // Mount target disks
                TargetVa.MountDisksFromVm(_adapterFactory, TargetVm, true);
                foreach (var diskMountInfo in TargetVa.MountedDiskMap)
                {
                    IDiskMount disk = diskMountInfo;
                    StartWatchingMountedDisk(TargetVm, disk, TargetSnapshotMoRefId, sshCredentials, TargetVa.Uuid);
                }

                // The script sections appear in the order of these calls: sources, destinations,
                // undo information, then SSH details.
                var sb = new StringBuilder();

                AddSourcesToScript(sb, sourceFilePaths);
                AddDestinationsToScript(sb, targetFilePaths, datastoreMountPath);
                // The returned path is kept for the catch block, which passes it to
                // UndoReplicateFiles once replication has started.
                remoteFileToKill = AddUndoInfoToScript(sb, undoScriptPath, datastoreMountPath, sshCredentials);
                AddSshInfoToScript(sb, cpath);

                if (UseSourceVa)
                {
                    this.AddVaSourceEnvironmentVariables(VixTmpDir);
                }

                // Newlines are stripped and each single quote becomes '\'' so the text survives
                // inside a single-quoted shell string.
                _currentExecutingCommand.InputString =
                    sb.ToString()
                      .Replace("\n", string.Empty)
                      .Replace("'", "\'\\\'\'");

                // Wipe target .vzmap files
                if (WipeTargetVzMapFiles)
                {
                    // Runs before the transfer starts, using the same mount path and credentials
                    // as the target entries in the script.
                    RemoveVzMapFiles(targetFilePaths, datastoreMountPath, sshCredentials);
                }

                EventHandler<CommandStatusChangedEventArgs> csce = null;

                using (ReplicationTask replicationTask = new ReplicationTask(task, TransportFailOverPriority.Count, SourceVm.Name, SourceVm.ParentHost.Name, TargetVm.ParentHost.Name))
                {
                    ShellCommandReplicate shellCommandReplicate = _currentExecutingCommand;

                    if (null == csce)
                    {
                        csce = delegate(object sender, CommandStatusChangedEventArgs e)
                        {
                            // A finished command always reports 100 percent, whatever progress
                            // value it last sent.
                            replicationTask.SetStatus(e.Data.IsDone ? 100 : (e.Data.Progress),
                                e.Data.BytesRead,
                                e.Data.BytesWritten,
                                e.Data.Duration,
                                e.Data.BytesReadPerSecond,
                                e.Data.BytesWrittenPerSecond,
                                e.Data.SampleRate);
                        };
                    }
                    shellCommandReplicate.StatusChanged += csce;

                    using (
                        ICommandAdapter a =
                            _adapterFactory.CreateInstance(SshSourceConnection))
                    {
                        Logger.Get().WriteDebug("Executing replication with input parameters:");
                        // Only the logged copy is masked: any line starting with ssh-password, in
                        // any letter case, has its value replaced, while the command itself still
                        // receives the real text.
                        var loggableInputString = Regex.Replace(sb.ToString(), @"^ssh-password (?<pw>.*)", "ssh-password __CLOAKED__", RegexOptions.Multiline|RegexOptions.IgnoreCase);
                        Logger.Get().WriteDebug(loggableInputString);

                        // Each pass runs the full command; the loop ends on success, on a null
                        // result, or when an exception is rethrown.
                        while (true)
                        {
                            try
                            {
                                replWasStarted = true;
                                // The rehash handler is attached for each attempt and detached in
                                // the finally clause below, so repeated attempts never leave it
                                // attached more than once.
                                _currentExecutingCommand.OnRehash += new EventHandler(ReplicaRehash);
                                var result = a.Execute(_currentExecutingCommand) as ReplicationResults;
                                // A null result, or a result of another type, returns without
                                // recording statistics; the outer finally still unmounts the
                                // disks.
                                if (null == result)
                                    return;
                                task.Statistics["Bytes Written"] = result.BytesWritten;
                                task.Statistics["Bytes Read"] = result.BytesRead;
                                task.Statistics["TIME"] = result.TimeInSeconds;
                                break;
                            }
                            catch (ReplicateCommandTimeoutException ex)
                            {
                                Logger.Get().WriteDebug("Replicate command timed out with error: {0}", ex.Message);

                                // Example: with retryAttempts 3, the first three timeouts each use
                                // up one retry and the fourth timeout is rethrown.
                                if (retryAttempts > 0)
                                {
                                    retryAttempts -= 1;
                                }
                                else
                                {
                                    throw;
                                }
                            }
                            catch (StatusDaemonBindException)
                            {
                                // A bind failure picks a new status port and tries again without
                                // consuming a retry.
                                _currentExecutingCommand.ResetStatusPort();
                                continue;
                            }
                            finally
                            {
                                _currentExecutingCommand.OnRehash -= new EventHandler(ReplicaRehash);
                            }
                        }
                    }
                }
            }
            catch
            {
                // replWasStarted is set only at the first attempt, so failures during mounting or
                // script building skip the undo.
                if (replWasStarted && !String.IsNullOrEmpty(remoteFileToKill))
                    UndoReplicateFiles(sshCredentials, remoteFileToKill);
                throw;
            }
            finally
            {
                if(SourceVa.MountedDiskMap != null && SourceVa.MountedDiskMap.Count > 0)
                {
                    // Iterates over a copy, so changes to MountedDiskMap during unmounting cannot
                    // break the enumeration.
                    List<IDiskMount> mediaCopy = new List<IDiskMount>(SourceVa.MountedDiskMap);
                    foreach(IDiskMount diskMount in mediaCopy)
                    {
                        bool result = DiskMountCleanup(SshSourceConnection, 
                                                       SourceVm, 
                                                       diskMount, 
                                                       SourceSnapshotMoRefId, 
                                                       SourceVa, 
                                                       "Source");
                        // A single failed unmount is enough to set the flag, and nothing here
                        // clears it again.
                        if (result == false)
                            SourceDisksLeftMounted = true;
                    }
                }
                
                if(TargetVa.MountedDiskMap != null && TargetVa.MountedDiskMap.Count > 0)
                {
                    List<IDiskMount> mediaCopy = new List<IDiskMount>(TargetVa.MountedDiskMap);
                    foreach(IDiskMount diskMount in mediaCopy)
                    {
                        // Target disks are unmounted with the target credentials chosen at the
                        // start of the run.
                        bool result = DiskMountCleanup(sshCredentials, 
                                                       TargetVm, 
                                                       diskMount, 
                                                       TargetSnapshotMoRefId, 
                                                       TargetVa, 
                                                       "Target");
                        if (result == false)
                            TargetDisksLeftMounted = true;
                    }
                }
            }
        }

        /// <summary>
        /// Unmounts one disk and returns whether that worked; with a null appliance or a null VM it
        /// does nothing and returns false. A failed unmount is written to the user log and reported
        /// to monitoring. When a disk watcher is configured, it is told to stop watching and is
        /// given the unmount result. Watcher errors, including a failed credential lookup, are
        /// logged as warnings and never change the return value.
        /// </summary>
        protected bool DiskMountCleanup(IHostSshCredentials sshCredentials, 
                                        VirtualMachine vm, 
                                        IDiskMount mountInfo, 
                                        string snapshot, 
                                        VirtualAppliance va,
                                        string sourceOrDestination)
        {
            bool returnData = false;

            if(va != null && vm != null)
            {
                returnData = va.UnmountDiskForVm(_adapterFactory, mountInfo, true);

                if (returnData == false)
                {
                    Configuration.UserLog.WriteWarning("An error occurred while trying to unmount disks for virtual machine {0} on virtual appliance {1}.", vm.Name, va.Name);
                    NotifyReplicationUnmountFailure(sourceOrDestination);
                }

                if (Configuration.DiskWatcher != null)
                {
                    try
                    {
                        string username, password;

                        GetCredentials(vm, out username, out password);

                        Configuration.DiskWatcher.StopWatchingMountedDisk(returnData,
                                                                          mountInfo.IdentifierString(),
                                                                          vm.PreferredConnection.Host,
                                                                          username,
                                                                          password,
                                                                          (int) this.CurrentTransportType,
                                                                          vm.MoRefId,
                                                                          snapshot,
                                                                          vm.ParentHost.Version.ToString(),
                                                                          mountInfo.ToJson());
                    }
                    catch (Exception e)
                    {
                        Logger.Get().WriteWarning("DiskMountWatcher: CustomTransportEngine::DiskMountCleanup failed for {0}", vm.Name);
                        Logger.Get().WriteWarning(e);
                    }
                }
            }
            
            return returnData;
        }

        /// <summary>
        /// Registers a mounted disk with the optional disk watcher, using the VM's own credentials.
        /// Credential lookup runs outside the try, so its exceptions reach the caller, while
        /// failures inside the watcher call are only logged.
        /// </summary>
        protected void StartWatchingMountedDisk(VirtualMachine vm, IDiskMount mount, string snapshot, IHostSshCredentials sshCredentials, string virtualApplianceUuid)
        {
            if (Configuration.DiskWatcher == null)
                return;

            string username, password;

            GetCredentials(vm, out username, out password);

            try
            {
                Configuration.DiskWatcher.StartWatchingMountedDisk(mount.IdentifierString(),
                                                                   vm.PreferredConnection.Host,
                                                                   username,
                                                                   password,
                                                                   (int)this.CurrentTransportType,
                                                                   vm.MoRefId,
                                                                   snapshot,
                                                                   vm.ParentHost.Version.ToString(),
                                                                   mount.ToJson(),
                                                                   sshCredentials,
                                                                   virtualApplianceUuid);
            }
            catch (Exception e)
            {
                Logger.Get().WriteWarning("DiskMountWatcher: CustomTransportEngine::StartWatchingMountedDisk failed for {0}", vm.Name);
                Logger.Get().WriteWarning(e);
            }
        }

        protected override void AddSourceToScript(StringBuilder sb,
                                                         ShellCommandReplicate.SourceFilePath sfp,
                                                         string networkAddress,
                                                         string sourceVmMoRefId,
                                                         string sourceSnapshotMoRefId,
                                                         int port,
                                                         int transport)
        {

            // Requires a source disk whose escaped stub file name equals sfp.BaseStubPath, and a
            // source appliance mount for that disk's device key. The source line then points at
            // the mounted path instead of the datastore file.
            var foundDisk = this.SourceVm.Disks.Find(disk => ShellCommandReplicate.FilePathBase.EscapePathChars(disk.BaseStubFileName) == sfp.BaseStubPath);
            var matchingMountInfo = SourceVa.MountedDiskMap.Find(m => m.OriginalDeviceKey == foundDisk.DeviceKey);
            string mountedDiskPath = matchingMountInfo.MountedPath;

            sb.AppendLine(sfp.ToSource(mountedDiskPath));
            // A filter line is written only for ABT or CBT sources, and it comes directly after
            // the source it belongs to.
            if (sfp.UseABT || sfp.UseCBT)
            {
                string filter = sfp.ToFilter();

                sb.AppendLine(filter);
            }
        }

        protected override void AddDestinationToScript(StringBuilder sb,
                                                              ShellCommandReplicate.TargetFilePath tfp,
                                                              string networkAddress,
                                                              string targetVmMoRefId,
                                                              string targetSnapshotMoRefId,
                                                              int port,
                                                              int transport,
                                                              string targetDiskMountFolder,
                                                              string targetVmUuid)
        {
            // Uses the same lookup as for sources, against the target VM's disks and the target
            // appliance's mounts.
            var foundDisk = this.TargetVm.Disks.Find(disk => ShellCommandReplicate.FilePathBase.EscapePathChars(disk.BaseStubFileName) == tfp.BaseStubPath);
            var matchingMountInfo = TargetVa.MountedDiskMap.Find(m => m.OriginalDeviceKey == foundDisk.DeviceKey);
            string mountedDiskPath = matchingMountInfo.MountedPath;

            sb.AppendLine(tfp.ToTarget(mountedDiskPath));

            //Find the matching device on the target to pull info from
            var key = tfp.DeviceKey;
            var refBase = TargetVm.Disks.Find(x => x.DeviceKey == key);

            // Found by device key rather than by file name, so a target path whose key matches no
            // disk fails here with that key in the message.
            if (refBase == null)
            {
                throw new ReplicationException(String.Format("Target disk [{0}] is missing.", key));
            }

            // For thin targets, the thin marker follows directly after the target line.
            if (tfp.IsThin)
            {
                sb.AppendLine("thin");
            }

            // Custom transport doesnt have a map/undo header that we used to add, we add it here
            var targetBaseFilePath = tfp.VaFilePath(targetDiskMountFolder, targetVmUuid);
            // Example: a base path of /mnt/x/disk gives map phys:/mnt/x/disk.vzmap and undo
            // phys:/mnt/x/disk.vzundo.
            sb.AppendLine(String.Format("map phys:{0}.vzmap", targetBaseFilePath));
            sb.AppendLine(String.Format("undo phys:{0}.vzundo", targetBaseFilePath));
        }

        #endregion Replication Method

        #region Notifications

        /// <summary>
        /// Gathers names for the monitoring event and uses placeholders where an object is missing;
        /// a host named ha-folder-root also counts as unknown. The vCenter fields carry the
        /// connection host. A failure to notify is logged at debug level and swallowed, so the
        /// unmount cleanup carries on.
        /// </summary>
        private void NotifyReplicationUnmountFailure(string failureOn)
        {
            try
            {
                var sourceVmName = SourceVm == null ? "Unknown" : SourceVm.Name;
                var targetVmName = TargetVm == null ?  "Not created yet" : TargetVm.Name;
                var sourceVaName = SourceVa == null ? "Unknown" : SourceVa.Name;
                var targetVaName = TargetVa == null ? "Unknown" : TargetVa.Name;
                var sourceHostName = SourceHost == null || SourceHost.Name == "ha-folder-root" ? "Unknown" : SourceHost.Name;
                var sourceVcInstanceUuid = "Unknown";

                if (SourceVm != null && SourceVm.VcConnection != null)
                    sourceVcInstanceUuid = SourceVm.VcConnection.Host;

                var targetHostName = TargetHost == null || TargetHost.Name == "ha-folder-root" ? "Unknown" : TargetHost.Name;
                var targetVcInstanceUuid = "Unknown";

                if (TargetVm != null && TargetVm.VcConnection != null)
                    targetVcInstanceUuid = TargetVm.VcConnection.Host;

                // failureOn is the "Source" or "Target" label passed down through
                // DiskMountCleanup.
                string message = string.Format("The replication was unable to unmount the disks on the {0}.", failureOn);
                var eventId = 10002;


                ReplicationMonitoring.ReplicationTaskFailure(
                                                              Configuration.ReplicaDisplayName,
                                                              sourceVmName,
                                                              targetVmName,
                                                              sourceVaName,
                                                              targetVaName,
                                                              sourceHostName,
                                                              targetHostName,
                                                              sourceVcInstanceUuid,
                                                              targetVcInstanceUuid,
                                                              message,
                                                              eventId
                                                              );
            }
            catch (Exception ex)
            {
                Logger.Get().WriteDebug("Failed to notify Replication Monitor, Reason: {0}", ex.Message);
            }
        }
        #endregion Notifications
    }
}
