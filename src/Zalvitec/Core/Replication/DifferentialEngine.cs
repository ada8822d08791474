/*
 * Runs one replication or failover pass from a source virtual machine to a replica on a target
 * host. Start gives every VM and host object a shared progress task, then either synchronizes or
 * shuts the source down, optionally synchronizes, and powers the replica on. On any failure it
 * rolls back target reconfiguration and rethrows; its finally block then removes snapshots,
 * unlocks vMotion and disposes all four objects. BeginSynchronization cleans both sides, snapshots
 * the source, and creates or reconfigures the target. ReplicateOnTransport then retries
 * ReplicateVirtualMachine over successive transport types, and that method builds per-disk file
 * lists for ReplicateFile. Snapshot ids, CurrentTransportType and ThinDiskPropertyListing are
 * shared between these steps.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AutoMapper;
using Zalvitec.BET.ESXHost.Commands;
using Zalvitec.BET.Interfaces;
using Zalvitec.BET.TargetDevice;
using Zalvitec.Common;
using Zalvitec.Common.ErrorHandler;
using Zalvitec.Common.Exceptions.Shell;
using Zalvitec.Core.Domain.Vmware;
using Zalvitec.Core.Replication.Enums;
using Zalvitec.Core.Replication.Interfaces;
using Zalvitec.Logging;
using Zalvitec.Shell.Interfaces;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Exceptions.Domain;
using Zalvitec.ixleVan.Exceptions.Facade;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Vmware.Vim;

namespace Zalvitec.Core.Replication
{
    /// <summary>
    /// Represents an engine that the Controller will delegate work to
    /// </summary>
    internal class DifferentialEngine : EngineBase, IFailoverable
    {
        /// <summary>
        /// Contains information about the power state of the source vm before failover preparation
        /// </summary>
        private PowerStateTypes _sourcePowerStateType = PowerStateTypes.Unknown;

        /// <summary>
        /// Initializes a new instance of DifferentialEngine.
        /// </summary>
        /// <param name="configuration">Engine configuration</param>
        /// <param name="relayTo">Progress Relayer</param>
        /// <param name="adapterFactory">Adapter Factory</param>
        /// <param name="dependencyManagers">Dependency Managers</param>
        public DifferentialEngine(EngineConfiguration configuration, IProgressRelayer relayTo, IAdapterFactory adapterFactory, IDependencyManagers dependencyManagers)
            : base(configuration, relayTo, adapterFactory, dependencyManagers)
        {
            // May be null, meaning no replica exists yet; BeginSynchronization then creates one
            // and assigns it here.
            TargetVm = configuration.TargetVm;
        }

        /// <summary>
        /// Gets the SnapshotType that determines if the snapshot
        /// is a DataProtection snapshot or SurebackupManager snapshot etc...
        /// </summary>
        internal virtual Snapshot.SnapshotType SnapshotType
        {
            get
            {
                // Passed to both the source and target AddSnapshot calls in BeginSynchronization,
                // so an override changes the type of every snapshot this engine takes.
                return Snapshot.SnapshotType.DataProtection;
            }
        }

        /// <summary>
        /// Executes the replication task.
        /// </summary>
        internal override void Start()
        {
            using (Logger.Get().DebugStatement("DifferentialEngine::Start"))
            {
                // The VM and host objects report progress into this task, and it is disposed when
                // the using block ends, after the finally block has unhooked it.
                using (RunReplicationTask replicationTask = new RunReplicationTask(RelayTo))
                {
                    if (SourceVm != null)
                        SourceVm.ProgressableTask = replicationTask;
                    if (SourceHost != null)
                        SourceHost.ProgressableTask = replicationTask;
                    if (TargetHost != null)
                        TargetHost.ProgressableTask = replicationTask;
                    if (TargetVm != null)
                        TargetVm.ProgressableTask = replicationTask;

                    try
                    {
                        // Hooked up before the first status change so the relayer sees every
                        // update; the matching UnHook is the last step of the finally block.
                        RelayTo.Hookup(replicationTask);
                        replicationTask.SetStatus(replicationTask.PercentCompleted + 1);

                        if (Failover)
                        {
                            // With no replica and no synchronization requested there is nothing to
                            // fail over to, so this throws before the source is shut down.
                            if (TargetVm == null && !SynchronizeBeforeFailover)
                            {
                                throw new FailoverException(ixleVanCommonStrings.CannotFindReplica);
                            }

                            // Shutdown comes before synchronization, so a
                            // synchronize-before-failover copies a source that is no longer
                            // running.
                            PrepareForFailover();
                            if (SynchronizeBeforeFailover)
                            {
                                BeginSynchronization(replicationTask);
                            }

                            // Checked again because only BeginSynchronization can create the
                            // replica when none existed.
                            if (TargetVm == null)
                            {
                                throw new FailoverException(ixleVanCommonStrings.CannotFindReplica);
                            }
                            PostFailover();
                        }
                        else
                        {
                            BeginSynchronization(replicationTask);
                        }

                        // Reached only when every earlier step succeeded.
                        UpdateNotes(replicationTask, true);
                    }
                    catch (Exception)
                    {
                        // Makes the finally block remove the source snapshot after any failure,
                        // whatever the flag held before.
                        RemoveSourceSnapshot = true;
                        try
                        {
                            // Rollback errors are only logged, so the bare throw below still
                            // surfaces the original exception.
                            if (TargetVm != null)
                                TargetVm.RollbackReconfiguration();
                        }
                        catch (VirtualizationProviderException ve)
                        {
                            Logger.Get().WriteWarning("Rollback of target configuration failed. Reason: {0}", ve.Message);
                            Logger.Get().WriteError(ve);
                        }
                        catch (Exception e)
                        {
                            Logger.Get().WriteError("Rollback of target configureation failed : {0}", e.Message);
                            Logger.Get().WriteError(e);
                        }
                        throw;
                    }
                    finally
                    {
                        // 99 marks the start of cleanup; 100 is set once both VMs are handled.
                        replicationTask.SetStatus(99M);

                        if (SourceVm != null)
                        {
                            const int timeout = 3;
                            // Up to three passes. A successful removal clears
                            // SourceSnapshotMoRefId, so later passes do nothing. When removal
                            // throws and the refreshed VM still has the snapshot, the loop
                            // retries. Otherwise it removes helper snapshots and stops. Example:
                            // the first call throws but the snapshot is gone afterwards, so the
                            // loop ends after helper cleanup.
                            for (int retries = 0; retries < timeout; )
                            {
                                try
                                {
                                    retries++;
                                    // Skipped while source disks are left mounted, so the snapshot
                                    // backing them survives.
                                    if (RemoveSourceSnapshot && !string.IsNullOrEmpty(SourceSnapshotMoRefId) && !SourceDisksLeftMounted)
                                    {
                                        SourceVm.RemoveSnapshot(SourceSnapshotMoRefId, false);
                                        SourceVm.ProgressableTask = null;
                                        SourceSnapshotMoRefId = string.Empty;
                                    }
                                }
                                catch (Exception e)
                                {
                                    Logger.Get().WriteError("DE start exception: {0}", e.Message);
                                    Logger.Get().WriteError(e);
                                    SourceVm.Refresh();
                                    if (RemoveSourceSnapshot && !string.IsNullOrEmpty(SourceSnapshotMoRefId) && SourceVm.HasSnapshot(SourceSnapshotMoRefId))
                                    {
                                        continue;
                                    }
                                    SourceVm.RemoveConsolidatedHelperSnapshots();
                                    break;
                                }
                            }
                            // Unlock and dispose run whether or not removal succeeded; SourceVm
                            // must not be used after this.
                            LockVmforvMotion(false, SourceVm);
                            SourceVm.Dispose();
                        }

                        if (TargetVm != null)
                        {
                            try
                            {
                                // The refresh after snapshot removal lets UpdateCids read the
                                // current disk chain. Hosts with major version below 4 first
                                // gather CIDs over SSH.
                                if (!string.IsNullOrEmpty(TargetSnapshotMoRefId) && !TargetDisksLeftMounted)
                                    TargetVm.RemoveSnapshot(TargetSnapshotMoRefId, false);
                                TargetVm.Refresh();
                                if (TargetHost != null && TargetHost.Version.Major < 4)
                                    RetrieveCidsForDisksBySsh();
                                UpdateCids(replicationTask);
                            }
                            catch (Exception e)
                            {
                                // Failures here only produce a warning and helper-snapshot
                                // cleanup, so host disposal and UnHook still run.
                                Logger.Get().WriteWarning(e);
                                TargetVm.Refresh();
                                TargetVm.RemoveConsolidatedHelperSnapshots();
                            }
                            finally
                            {
                                // In a finally block so the replica is unlocked and disposed even
                                // when CID handling fails.
                                LockVmforvMotion(false, TargetVm);
                                TargetVm.Dispose();
                            }
                        }

                        replicationTask.SetStatus(100);

                        if (SourceHost != null)
                            SourceHost.Dispose();
                        if (TargetHost != null)
                            TargetHost.Dispose();

                        // Pairs with the Hookup at the start of the try block.
                        RelayTo.UnHook(replicationTask);
                    }
                }
            }
        }

        /// <summary>
        /// Acts only for VMs reached through a VcConnection and when the AllowvMotionLock setting
        /// is true. A new command adapter is created and disposed on each call. Any exception
        /// becomes a user-log warning plus an error-log entry and is never rethrown, so locking and
        /// unlocking cannot stop a replication.
        /// </summary>
        private void LockVmforvMotion(bool vmlock, VirtualMachine vm)
        {
            if (vm.PreferredConnection is VcConnection && AppConfigHelper.GetValue("AllowvMotionLock", false))
            {
                string lockFailed = vmlock ? ixleVanCommonStrings.StoragevMotionLockFailed : ixleVanCommonStrings.StoragevMotionUnLockFailed;
                string lockPass = vmlock ? ixleVanCommonStrings.StoragevMotionLockPass : ixleVanCommonStrings.StoragevMotionUnLockPass;
                try
                {
                    string userName;
                    string password;
                    GetCredentials(vm, out userName, out password);
                    using (ICommandAdapter adapter = _adapterFactory.CreateInstance())
                    {
                        VddkTargetDeviceBase vddkTargetDevice = new VddkTargetDeviceBase(vm.PreferredConnection.Host, userName, password, vm.MoRefId);
                        vm.LockVmforvMotion(vmlock, vddkTargetDevice, adapter);
                        Configuration.UserLog.WriteMessage(lockPass, vm.Name);
                        Logger.Get().WriteDebug(lockPass, vm.Name);
                    }
                }
                catch (Exception e)
                {
                    // The failure text is appended directly after the localized lockFailed string.
                    Configuration.UserLog.WriteWarning(string.Format(lockFailed + "Reason {0}", e.Message));
                    Logger.Get().WriteError(string.Format("Attempt to {0} virtual machine for vMotion failed." + "Reason {1}", vmlock ? "lock" : "unlock", e.Message));
                }
            }
        }

        /// <summary>
        /// Use this to differentiate between the status of the SourceVM unmounting and the TargetVM unmounting
        /// </summary>
        protected bool TargetDisksLeftMounted { get; set; }

        /// <summary>
        /// Use this to differentiate between the status of the SourceVM unmounting and the TargetVM unmounting
        /// </summary>
        protected bool SourceDisksLeftMounted { get; set; }

        /// <summary>
        /// Prepares the source virtual machine for target replication
        /// <para>Removes helper snapshots and the product's own snapshots from the source vm</para>
        /// </summary>
        protected virtual void PrepareSourceVirtualMachineForTargetReplication()
        {
            // Runs first so the disk UUID setting matches the transport before the source snapshot
            // is taken.
            AdjustDiskUuidState();
            
            // Snapshot cleanup happens only when the source has a snapshot tree.
            if (SourceVm.RootSnapshot != null)
            {
                SourceVm.RemoveConsolidatedHelperSnapshots();
                // With transport None the check for other snapshots runs both before and after
                // removing the listed types. The refresh in between lets the second check see the
                // pruned tree.
                if (CurrentTransportType == TransportTypes.None)
                {
                    // Test for anything that isn't a guest quiesce snapshot
                    SourceVm.CheckForNonZalvitecSnapshots();

                    // Remove backup helper and guest quiesce snapshots
                    SourceVm.RemoveAllSnapshotsByType(false, Snapshot.SnapshotType.DataProtection |
                        Snapshot.SnapshotType.SureBackupManager |
                        Snapshot.SnapshotType.PackageBackupManager);
                    SourceVm.Refresh();
                    SourceVm.CheckForNonZalvitecSnapshots();
                }
                else
                {
                    // Other transports remove the same three snapshot types without the
                    // surrounding checks.
                    SourceVm.RemoveAllSnapshotsByType(false, Snapshot.SnapshotType.DataProtection |
                        Snapshot.SnapshotType.SureBackupManager | 
                        Snapshot.SnapshotType.PackageBackupManager);
                    SourceVm.Refresh();
                }
            }

            if (UseSourceVa)
            {
                // The source appliance must not still have this VM's disks attached before a new
                // replication starts.
                if (SourceVa.HasDisksMounted(SourceVm))
                {
                    throw new DisksMountedException(SourceVm.Name, SourceVa.Name);
                }
            }
        }

        /// <summary>
        /// Changes disk UUID only when guest quiescing is enabled, the guest name contains "Windows
        /// Server 2008" and the parent host is 4.1 or later. Transports other than None and Custom
        /// need it on; None and Custom need it off; in every other case it is left unchanged.
        /// Example: hot-add transport with DiskUuid off calls EnableDiskUuid and returns at once.
        /// </summary>
        protected void AdjustDiskUuidState()
        {
            if (Configuration.FlagType.Contains(FlagTypes.EnableGuestQuiescing) && SourceVm.GuestFullName.Contains("Windows Server 2008") && SourceVm.ParentHost.Version >= new Version(4, 1))
            {
                Logger.Get().WriteDebug("Windows Server 2008 OS detected, ParentHost version for source VM is 4.1+., Guest quiescing enabled.");
                if (!SourceVm.DiskUuidEnabled && CurrentTransportType != TransportTypes.None && CurrentTransportType != TransportTypes.Custom)
                {
                    Logger.Get().WriteDebug("Attempting to set DiskUuid to true since we are using VDDK and DiskUuid is set to false.");
                    SourceVm.EnableDiskUuid();
                    return;
                }
                if (SourceVm.DiskUuidEnabled)
                {
                    if (CurrentTransportType == TransportTypes.None || CurrentTransportType == TransportTypes.Custom)
                    {
                        Logger.Get().WriteDebug("Attempting to set DiskUuid to false since we are not using a VA and DiskUuid is set to true.");
                        SourceVm.DisableDiskUuid();
                    }
                }
            }
            return;
        }

        /// <summary>
        /// Prepare the target virtual machine for replication operations.
        /// <para>Remove all snapshots from the target virtual machine</para>
        /// </summary>
        protected virtual void PrepareTargetVirtualMachineForReplication()
        {
            // Unlike the source, the target loses every snapshot, not only selected types. The
            // refresh before the second check makes it inspect the emptied tree.
            TargetVm.RemoveConsolidatedHelperSnapshots();
            TargetVm.CheckForNonZalvitecSnapshots();
            TargetVm.RemoveAllSnapshots();
            TargetVm.Refresh();
            TargetVm.CheckForNonZalvitecSnapshots();

            if (UseTargetVa)
            {
                // Same mounted-disk guard as for the source, applied to the target appliance.
                if (TargetVa.HasDisksMounted(TargetVm))
                {
                    throw new DisksMountedException(TargetVm.Name, TargetVa.Name);
                }
            }
        }

        /// <summary>
        /// Task Manager for replication calls Tracking task % complete and peforming transport failover
        /// </summary>
        /// <param name="task">RunReplicationTask tracking the progress of the task</param>
        protected void ReplicateOnTransport(Task task)
        {
            // Here replicationCompleted means "keep trying" until a pass succeeds, and
            // failedOverToLan records whether the opening loop left the first transport type.
            bool replicationCompleted = true;
            bool failedOverToLan = false;

            // Advances until a transport validates. MoveToNextTransportType returning false means
            // none are left, which ends in the exception below.
            while (replicationCompleted && !ValidateCurrentTransportType())
            {
                replicationCompleted = MoveToNextTransportType();
                failedOverToLan = true;
            }

            if (!replicationCompleted)
            {
                Configuration.TransportTypeUsedSuccessfully = null;
                throw new Exception("No available transports.");
            }

            // Raised once here if the opening loop changed transport before any replication
            // attempt.
            if (failedOverToLan)
                OnFailoverToLan.Invoke(this, null);

            // Each pass tries one transport. Success clears the flag and ends the loop; on an
            // exception the catch either rethrows or leaves the flag set so the next transport is
            // tried.
            while (replicationCompleted)
            {
                TransportTypes oldTransportType = CurrentTransportType;
                try
                {
                    Logger.Get().WriteDebug("Use SourceVa: {0}, Use TargetVA: {1}", UseSourceVa, UseTargetVa);

                    string transportFriendlyName = ixleVanCommonStrings.ResourceManager.GetString(CurrentTransportType.ToString());
                    transportFriendlyName = transportFriendlyName ?? CurrentTransportType.ToString();

                    Configuration.UserLog.WriteMessage(ixleVanCommonStrings.Attemptingtoreplicatefileswith, transportFriendlyName);

                    // Set before the attempt and reset to null before every rethrow, so after a
                    // normal exit it names the transport that succeeded.
                    Configuration.TransportTypeUsedSuccessfully = CurrentTransportType;
                    ReplicateVirtualMachine(task);
                    Configuration.UserLog.WriteMessage(ixleVanCommonStrings.Replicationcompleteusingtransport0, transportFriendlyName);
                    replicationCompleted = false;
                }
                catch (Exception e)
                {
                    oldTransportType = CurrentTransportType;
                    replicationCompleted = MoveToNextTransportType();

                    // Example: quiescing enabled, the failed transport includes
                    // VirtualApplianceHotAdd, a Windows Server 2008 guest and a host at 4.1 or
                    // later. The user gets the quiesce warning and the exception is rethrown
                    // without trying the next transport.
                    if (replicationCompleted && 
                        Configuration.FlagType.Contains(FlagTypes.EnableGuestQuiescing) && 
                        oldTransportType.Contains(TransportTypes.VirtualApplianceHotAdd) && 
                        SourceVm.GuestFullName.Contains("Windows Server 2008") && SourceVm.ParentHost.Version >= new Version(4, 1))
                    {
                        Configuration.UserLog.WriteMessage(ixleVanCommonStrings.ReplicationTransportFailoverWithQuiesceWarning);
                        replicationCompleted = false;
                    }

                    if (!replicationCompleted)
                    {
                        Configuration.TransportTypeUsedSuccessfully = null;
                        throw;
                    }

                    string oldTransportFriendlyName = ixleVanCommonStrings.ResourceManager.GetString(oldTransportType.ToString());
                    oldTransportFriendlyName = string.IsNullOrEmpty(oldTransportFriendlyName) ? oldTransportType.ToString() : oldTransportFriendlyName;

                    string newTransportFriendlyName = ixleVanCommonStrings.ResourceManager.GetString(CurrentTransportType.ToString());
                    newTransportFriendlyName = string.IsNullOrEmpty(newTransportFriendlyName) ? CurrentTransportType.ToString() : newTransportFriendlyName;

                    Configuration.UserLog.WriteMessage(ixleVanCommonStrings.Anexceptionoccurredwhileattempting, oldTransportFriendlyName, newTransportFriendlyName);

                    // The next transport must also validate; otherwise the original exception is
                    // rethrown.
                    bool validSwitch = ValidateCurrentTransportType();

                    if (!validSwitch)
                    {
                        Configuration.TransportTypeUsedSuccessfully = null;
                        throw;
                    }

                    Logger.Get().WriteError("DE replicate exception: {0}", e.Message);
                    Logger.Get().WriteError(e);

                    // failedOverToLan is never set in this loop, so the event fires after every
                    // switch here unless the opening loop already raised it.
                    if (!failedOverToLan)
                        OnFailoverToLan.Invoke(this, null);
                }
                finally
                {
                    // Runs after every attempt, successful or not. The target is reverted to its
                    // snapshot when that snapshot exists, the target is powered off, snapshot
                    // rotation was not marked successful and target disks are not left mounted.
                    if (TargetVm != null && !string.IsNullOrEmpty(TargetSnapshotMoRefId) && TargetVm.PowerState == PowerStateTypes.PoweredOff && !SuccessfulSnapshotRotation && !TargetDisksLeftMounted)
                        TargetVm.RevertToSnapshot(TargetSnapshotMoRefId);
                }
            }
        }

        /// <summary>
        /// Common replication operations wrapper
        /// </summary>
        /// <param name="task">RunReplicationTask replication task</param>
        protected virtual void ReplicateVirtualMachine(Task task)
        {
            // SSH setup for the source comes before the non-CBT replication pass.
            SetupSshSource();
            ReplicateVirtualMachine(task, false);
        }

        /// <summary>
        /// Common replication operations wrapper
        /// </summary>
        /// <param name="task">RunReplicationTask replication task</param>
        /// <param name="useCbt"></param>
        protected virtual void ReplicateVirtualMachine(Task task, bool useCbt)
        {
            #region Setup our vars

            // With CBT the filter factory name "*" goes to PerformFiltering for each disk; without
            // it, null.
            string filterFactoryName = useCbt ? "*" : null;

            string targetFileLayoutPath;
            var sourceFiles =
                new List<ShellCommandReplicate.SourceFilePath>();
            var targetFiles =
                new List<ShellCommandReplicate.TargetFilePath>();

            #endregion

            try
            {
                #region Prepare our input data

                // Target vmdk's parent directory
                targetFileLayoutPath = TargetVm.Path.ParentDirectory.AsDatastoreUuidUnixPath();

                Dictionary<int, string> sourceStubFiles;
                Dictionary<int, string> sourcePhysFiles;
                // Fills source stub and flat paths keyed by disk device key, chosen by transport
                // and host version.
                RetrieveSourceFilesToReplicate(out sourceStubFiles, out sourcePhysFiles);

                // Get target disk info
                Dictionary<int, string> targetPhysFiles = TargetVm.Disks.ToDictionary(x => x.DeviceKey, y => y.BaseStubFileName);
                // ToDictionary throws if two target disks share a device key.
                Dictionary<int, string> targetStubFiles = TargetVm.Disks.ToDictionary(x => x.DeviceKey, y => new DatastorePath(y.BaseFlatFileName).AsDatastoreNameUnixPath());

                List<int> maps = Configuration.DiskMappings.ConvertAll(x => x.Key);

                CreateTempDirectories();

                task.SetStatus(task.PercentCompleted + 1);

                // Mapping keys missing from the source dictionaries are skipped silently. A mapped
                // source disk with no target disk throws, because replication would have nowhere
                // to write.
                foreach (int map in maps)
                {
                    if (sourceStubFiles.ContainsKey(map))
                    {
                        // Local copy used by the Find lambda below.
                        int mapCopy = map;

                        if (!targetStubFiles.ContainsKey(map))
                        {
                            throw new ReplicateCommandException("Target virtual machine doesn't seem to have a disk in place to sync with the source virtual machine.");
                        }

                        using (var diskToPrepare = new PrepareDeviceMappingTask(task, map.ToString()))
                        {
                            // The third argument is true for every transport except
                            // ServiceConsole.
                            var sourceFile = new ShellCommandReplicate.SourceFilePath(sourceStubFiles[map], sourcePhysFiles[map], CurrentTransportType != TransportTypes.ServiceConsole);
                            PerformFiltering(sourceFile, targetStubFiles[map], map, filterFactoryName, sourcePhysFiles[map]);
                            sourceFiles.Add(sourceFile);
                            // May be null when the mapping key is not among SourceVm.Disks;
                            // PrepareDiskMapping has a branch for that.
                            VirtualMachineDisk sourceDisk = SourceVm.Disks.Find(d => d.DeviceKey == mapCopy);
                            PrepareDiskMapping(map, targetStubFiles, targetPhysFiles, sourceDisk, targetFiles);
                        }

                        task.SetStatus(task.PercentCompleted + 1);
                    }
                }

                #endregion

                // All mapped disks go to a single ReplicateFile call, in mapping order.
                ReplicateFile(task, targetFileLayoutPath, sourceFiles.ToArray(), targetFiles.ToArray(), 3);
            }
            finally
            {
                // Filters and the CBT mapping are cleared even when preparation or replication
                // throws, so the next transport attempt starts fresh.
                CleanupFilters();
                Configuration.CbtMapping = null;
            }
        }

        /// <summary>
        /// Transport None uses each disk's base files. Other transports on hosts 4.1 or later read
        /// files from the snapshot layout, and older hosts use each disk's current stub and flat
        /// files.
        /// </summary>
        protected void RetrieveSourceFilesToReplicate(out Dictionary<int, string> sourcePhysFiles, out Dictionary<int, string> sourceStubFiles)
        {
            sourceStubFiles = new Dictionary<int, string>();
            sourcePhysFiles = new Dictionary<int, string>();
            // Both dictionaries start empty and are replaced or filled by exactly one of the
            // branches below.
            if (CurrentTransportType == TransportTypes.None)
            {
                sourceStubFiles = SourceVm.Disks.ToDictionary(x => x.DeviceKey, y => y.BaseStubFileName);
                sourcePhysFiles = SourceVm.Disks.ToDictionary(x => x.DeviceKey, y => new DatastorePath(y.BaseFlatFileName).AsDatastoreNameUnixPath());
            }
            else
            {
                if (SourceVm.ParentHost.Version >= new Version(4, 1))
                {
                    SourceVm.Refresh();

                    // This will be populated for snapshots that are quiesced.
                    if (SourceVm.RootSnapshot != null && SourceVm.RootSnapshot.Any(x => x.Quiesced))
                    {
                        // Each disk's base stub name maps to its device key, used to label files
                        // in the newest snapshot layout.
                        Dictionary<int, string> diskPathsToDevice = SourceVm.Disks.Select(x => new { x.DeviceKey, x.BaseStubFileName }).ToDictionary(x => x.DeviceKey, f => f.BaseStubFileName);
                        // Left join of the newest layout's files against the base stubs, dropping
                        // .vmsn files. A file matching no base stub gets key 0 from the default
                        // pair, so each disk's base file is followed by key-0 files from its
                        // chain.
                        var allLayoutFiles = SourceVm.VmConfiguration.SnapshotLayouts[SourceVm.VmConfiguration.SnapshotLayouts.Count - 1].SnapshotFiles
                            .GroupJoin(diskPathsToDevice, x => x, b => b.Value, (x, ps) => new { x, ps })
                            .SelectMany(b => b.ps.DefaultIfEmpty(), (d, b) => new { d, b }).Where(b => !b.d.x.EndsWith(".vmsn")).Select(b => new { b.b.Key, b.d.x });
                        // First throws if the layout has no non-.vmsn files.
                        int first = allLayoutFiles.First().Key;
                        int i = -1;
                        // When a new non-zero key appears, the file just before it becomes the
                        // previous disk's entry. Example: [a.vmdk 2000, a-1.vmdk 0, b.vmdk 2001,
                        // b-1.vmdk 0] gives 2000 to a-1.vmdk inside the loop and 2001 to b-1.vmdk
                        // after it.
                        foreach (var item in allLayoutFiles)
                        {
                            i++;
                            int currentKey = item.Key;
                            if (!currentKey.Equals(first) && !item.Key.Equals(0))
                            {
                                if (!sourceStubFiles.ContainsKey(first))
                                {
                                    sourceStubFiles.Add(first, allLayoutFiles.ElementAt(i - 1).x);
                                    sourcePhysFiles.Add(first, (string)new DatastorePath(allLayoutFiles.ElementAt(i - 1).x));
                                }
                                first = item.Key;
                            }
                        }

                        // The last group has no following key, so its final file is added here.
                        if (!sourceStubFiles.ContainsKey(first))
                        {
                            sourceStubFiles.Add(first, allLayoutFiles.ElementAt(i).x);
                            sourcePhysFiles.Add(first, (string)new DatastorePath(allLayoutFiles.ElementAt(i).x));
                        }
                        return;
                    }
                    // Non-quiesced case on 4.1+ hosts: independent disks are excluded and each
                    // disk uses its second-to-last layout file. ElementAt throws for a disk with
                    // fewer than two layout files.
                    sourceStubFiles = SourceVm.Disks.Where(x => !x.IsIndependent).Select(x => new { x.DeviceKey, Stubfile = x.DiskLayoutFiles.ElementAt(x.DiskLayoutFiles.Count - 2)}).ToDictionary(x => x.DeviceKey, f => f.Stubfile);
                    sourcePhysFiles = SourceVm.Disks.Where(x => !x.IsIndependent).Select(x => new { x.DeviceKey, FlatFile = new DatastorePath(x.DiskLayoutFiles.ElementAt(x.DiskLayoutFiles.Count - 2)).AsDatastoreNameUnixPath()}).ToDictionary(x => x.DeviceKey, f => f.FlatFile);
                    return;
                }
                // Hosts older than 4.1 use the disks' current stub and flat file names.
                sourceStubFiles = SourceVm.Disks.ToDictionary(x => x.DeviceKey, y => y.StubFileName);
                sourcePhysFiles = SourceVm.Disks.ToDictionary(x => x.DeviceKey, y => new DatastorePath(y.FlatFileName).AsDatastoreNameUnixPath());
            }
        }

        /// <summary>
        /// A null disk gives a target path with no thin flag or device key. An empty
        /// ThinDiskPropertyListing takes the source disk's thin flag. Otherwise the listed target
        /// flag is used, and TryGetValue leaves it false when the key is absent.
        /// </summary>
        protected virtual void PrepareDiskMapping(int map, Dictionary<int, string> targetPhysFiles, Dictionary<int, string> targetStubFiles, VirtualMachineDisk disk, List<ShellCommandReplicate.TargetFilePath> targetFilenames)
        {
            if (disk == null)
            {
                ShellCommandReplicate.TargetFilePath targetFilePath = new ShellCommandReplicate.TargetFilePath(targetPhysFiles[map], targetStubFiles[map]);
                targetFilenames.Add(targetFilePath);
            }
            else if (ThinDiskPropertyListing.Count == 0)
            {
                ShellCommandReplicate.TargetFilePath targetFilePath = new ShellCommandReplicate.TargetFilePath(targetPhysFiles[map], targetStubFiles[map], disk.ThinProvisioned){DeviceKey = disk.DeviceKey};
                targetFilenames.Add(targetFilePath);
            }
            else
            {
                bool targetIsThin;
                ThinDiskPropertyListing.TryGetValue(disk.DeviceKey, out targetIsThin);
                ShellCommandReplicate.TargetFilePath targetFilePath = new ShellCommandReplicate.TargetFilePath(targetPhysFiles[map], targetStubFiles[map], targetIsThin) { DeviceKey = disk.DeviceKey };
                targetFilenames.Add(targetFilePath);
            }
        }

        /// <summary>
        /// Determines if snapshot rotation was successful
        /// </summary>
        protected bool SuccessfulSnapshotRotation { get; set; }

        #region Sync Commands

        private void BeginSynchronization(RunReplicationTask task)
        {
            // The refresh ensures the maintenance-mode check sees current source state. The
            // VC-management check applies only to target hosts 5.0.0 or later.
            SourceVm.Refresh();
            SourceVm.CheckHostForMaintenanceMode();
            TargetHost.CheckForMaintenanceMode();
            if (TargetHost.Version >= new Version(5, 0, 0))
                TargetHost.CheckForVCManagement();
            task.SetStatus(task.PercentCompleted + 1);

            PrepareSourceVirtualMachineForTargetReplication();
            task.SetStatus(task.PercentCompleted + 1);

            // The source is locked only after its snapshots are cleaned; the target, when present,
            // is cleaned and then locked.
            LockVmforvMotion(true, SourceVm);
            if (TargetVm != null)
            {
                PrepareTargetVirtualMachineForReplication();
                LockVmforvMotion(true, TargetVm);
            }

            task.SetStatus(task.PercentCompleted + 1);

            // With the flag, free space is checked per target datastore; without it, only a
            // user-log note is written.
            if (Configuration.FlagType.Contains(FlagTypes.CheckDestinationFreeSpace))
            {
                Dictionary<string, long> spacePerDatastore = GatherSpaceRequirements();

                TargetHost.CheckHostFreeSpace(spacePerDatastore);
                task.SetStatus(task.PercentCompleted + 1);
            }
            else
            {
                Configuration.UserLog.WriteMessage(ixleVanCommonStrings.NotCheckingMinimumSpace);
            }

            // The source snapshot is quiesced when guest quiescing is enabled. Its id is what
            // Start's cleanup later removes.
            SourceSnapshotMoRefId = SourceVm.AddSnapshot(Configuration.FlagType.Contains(FlagTypes.EnableGuestQuiescing), SnapshotType);
            task.SetStatus(task.PercentCompleted + 1);

            // Cleared because BuildThinDiskPropertyListing uses Add, which throws on a device key
            // already present.
            ThinDiskPropertyListing.Clear();
            if (TargetVm == null)
            {
                GetSourceDiskSizesForMapping();

                // The source UUID is reused only when no VM on the target host already has it; a
                // null source UUID also passes through as null.
                string preservedUuid = DoesSourceVmUuidExistOnTargetHost() ? null : SourceVm.Uuid;

                TargetVm = VirtualMachine.CreateNew(TargetHost, Configuration.NetworkMappings, Configuration.DiskMappings,
                    Configuration.TargetDatastoreUuid, SourceVm.VmConfiguration, Configuration.ReplicaDisplayName,
                    preservedUuid, task, _adapterFactory);

                BuildThinDiskPropertyListing(TargetVm);

                TargetSnapshotMoRefId = TargetVm.AddSnapshot(false, SnapshotType);
                TargetVm.ProgressableTask = task;

                // Event failures are only logged, so replica creation is not undone.
                try
                {
                    string targetPath = String.IsNullOrEmpty(TargetVm.Path.UUID)
                        ? TargetVm.Path.ParentDirectory.AsDatastoreNameUnixPath()
                        : TargetVm.Path.ParentDirectory.AsDatastoreUuidUnixPath();

                    var eventArgs = new VmTargetCreatedEventArgs(TargetVm.Uuid, targetPath, TargetHost.HostType,
                                                                 TargetVm.VaoTempHostConnection);
                    OnTargetVmCreation.Invoke(this, eventArgs);
                }
                catch (Exception e)
                {
                    Logger.Get()
                          .WriteWarning("Attempt to lock target vm {0} {1} failed", TargetVm.Name,
                                        TargetVm.Uuid);
                    Logger.Get().WriteWarning(e);
                }

                // A newly created replica has no prior data, so a full copy is forced.
                ForceFull = true;
                ValidateTargetVm();
                TargetVm.Refresh();
            }
            else
            {
                // Existing replicas on hosts with major version below 4 need CIDs gathered over
                // SSH before validation.
                if (TargetHost.Version.Major < 4)
                    RetrieveCidsForDisksBySsh();
                ValidateTargetVm();
                BuildThinDiskPropertyListing(TargetVm);
                TargetVm.UpgradeHardwareVersion(SourceVm.Version);
                TargetVm.Reconfigure(Configuration.NetworkMappings, Configuration.DiskMappings, SourceVm.VmConfiguration, Configuration.ReplicaDisplayName);

                TargetSnapshotMoRefId = TargetVm.AddSnapshot(false, SnapshotType);
                TargetVm.Refresh();

                // Compares the stored CIDs against the disks, taking preseeding into account; the
                // result decides whether target map files are wiped.
                WipeTargetVzMapFiles = AreDisksOutOfSync(Configuration.CidsMapping, Configuration.IsPreseed);
            }

            task.SetStatus(task.PercentCompleted + 2);

            // Returning on cancel skips replication; Start then still runs UpdateNotes and the
            // normal cleanup.
            if (IsCanceled)
            {
                Logger.Get().WriteMessage(string.Format(ixleVanCommonStrings.CancelDetectedExitingTask, 10));
                return;
            }

            ReplicateOnTransport(task);

            if (IsCanceled)
            {
                Logger.Get().WriteMessage(string.Format(ixleVanCommonStrings.CancelDetectedExitingTask, 20));
                return;
            }

            TargetVm.Refresh();
            task.SetStatus(task.PercentCompleted + 1);

            // Lifts progress to 92 if lower and never lowers it.
            if (task.PercentCompleted < 92)
                task.SetStatus(92);

            UpdateVMBios(task);
        }

        private bool DoesSourceVmUuidExistOnTargetHost()
        {
            // A null UUID is treated as absent without querying the host.
            if (SourceVm.Uuid == null)
            {
                return false;
            }

            VirtualMachine foundVm = TargetHost.FindVirtualMachineByUuid(SourceVm.Uuid);

            return foundVm != null;
        }

        private void GetSourceDiskSizesForMapping()
        {
            foreach (DiskMapping diskMapped in Configuration.DiskMappings)
            {
                DiskMapping diskCopy = diskMapped;

                // OriginalDiskSize is only overwritten when the browser reports a positive size.
                long capacityInKB = SourceVm.GetDiskSizeFromWebDatastoreBrowser(diskCopy.Key);

                if (capacityInKB > 0)
                    diskMapped.OriginalDiskSize = capacityInKB;
            }
        }

        private Dictionary<string, long> GatherSpaceRequirements()
        {
            // Starts with the configured minimum multiplied by 1024*1024 on the target datastore.
            // Example: 2 becomes 2,097,152, and a 10,485,760 KB disk mapped to that datastore
            // raises it to 12,582,912.
            Dictionary<string, long> spacePerDatastore = new Dictionary<string, long>
                                                             {{
                                                                  Configuration.TargetDatastoreUuid,
                                                                  Configuration.MinimumFreeSpaceFromConfigurationOptions*1024*1024
                                                                  }};

            // Gather all the space requirements for all affected datastores
            foreach (DiskMapping diskToSync in Configuration.DiskMappings)
            {
                // Disks already present on an existing replica need no new space and are skipped.
                if (TargetVm != null)
                {
                    DiskMapping diskCopy = diskToSync;
                    if (TargetVm.Disks.Find(x => x.DeviceKey == diskCopy.Key) != null)
                        continue;
                }
                if (!spacePerDatastore.ContainsKey(diskToSync.TargetDatastoreUuid))
                {
                    DiskMapping diskCopy = diskToSync;
                    VirtualMachineDisk diskInSourceVm = SourceVm.Disks.Find(x => x.DeviceKey == diskCopy.Key);
                    // A mapped disk missing from the source contributes 0 but still registers its
                    // datastore.
                    spacePerDatastore.Add(diskToSync.TargetDatastoreUuid, diskInSourceVm == null ? 0 : diskInSourceVm.CapacityInKb);
                }
                else
                {
                    DiskMapping diskCopy = diskToSync;
                    VirtualMachineDisk diskInSourceVm = SourceVm.Disks.Find(x => x.DeviceKey == diskCopy.Key);
                    spacePerDatastore[diskToSync.TargetDatastoreUuid] +=  diskInSourceVm == null ? 0 : diskInSourceVm.CapacityInKb;
                }


            }
            return spacePerDatastore;
        }

        private void BuildThinDiskPropertyListing(VirtualMachine targetVm)
        {
            // Add throws on a duplicate device key, which is why BeginSynchronization clears the
            // listing first.
            foreach (VirtualMachineDisk disk in targetVm.Disks)
            {
                ThinDiskPropertyListing.Add(disk.DeviceKey, disk.ThinProvisioned);
            }
        }
        #endregion

        #region Implementation of IFailoverable

        /// <summary>
        /// Determines if a failover action should be taken
        /// </summary>
        public bool Failover { get; set; }

        /// <summary>
        /// Syncs target with source before failover
        /// </summary>
        public bool SynchronizeBeforeFailover { get; set; }

        /// <summary>
        /// Prepares for the failover
        /// </summary>
        public void PrepareForFailover()
        {
            // With no source VM the power state stays Unknown, so PostFailover powers the replica
            // on through its null-source clause.
            if (SourceVm == null)
                return;
            _sourcePowerStateType = SourceVm.PowerState;

            // Only a powered-on source is shut down, trying soft first and then hard. Other
            // shutdown results produce no user-log message.
            if (_sourcePowerStateType != PowerStateTypes.PoweredOn)
                return;

            VirtualMachine.ShutdownSuccessTypes shutdownResult = SourceVm.Shutdown(VirtualMachine.ShutdownTypes.SoftThenHard);

            if (shutdownResult == VirtualMachine.ShutdownSuccessTypes.SoftSuccess)
            {
                Configuration.UserLog.WriteMessage(ixleVanCommonStrings.ShutdownSoftSuccess, SourceVm.Name);
            }

            if (shutdownResult == VirtualMachine.ShutdownSuccessTypes.HardSuccessAfterSoftFailure)
            {
                Configuration.UserLog.WriteMessage(ixleVanCommonStrings.ShutdownHardSuccessAfterSoftFailure, SourceVm.Name);
            }
        }

        /// <summary>
        /// Handles post failover processes
        /// </summary>
        public void PostFailover()
        {
            // Powers the replica on when the source was running and the replica is not yet on, or
            // whenever there is no source VM.
            if ((_sourcePowerStateType == PowerStateTypes.PoweredOn && 
                TargetVm.PowerState != PowerStateTypes.PoweredOn) ||
                SourceVm == null)
                TargetVm.PowerOn();
        }

        #endregion
    }
}
