/*
 * Pairs a virtual machine that acts as an appliance with an SSH connection, and uses both to
 * validate the appliance and to attach another VM's disks to it and detach them again. CreateNew
 * copies identity and connections from an existing VirtualMachine, refreshes it and settles the
 * appliance IP address. MountDisksFromVm attaches each source disk through DiskMounter and then
 * rescans the SCSI bus over SSH to learn its guest path, recording each disk in a shared tracking
 * list. UnmountDiskForVm deletes the guest device, detaches the disk and drops its record. Both
 * methods run their work through VaMountLock.Lock, keyed by the appliance Uuid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Authentication;
using AutoMapper;
using Zalvitec.BET.DependencyManagement;
using Zalvitec.BET.LinuxVA;
using Zalvitec.BET.ReturnTypes;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.Exceptions;
using Zalvitec.Logging;
using Zalvitec.Shell;
using Zalvitec.Shell.Commands.Unix;
using Zalvitec.Shell.Commands.Unix.Native;
using Zalvitec.Shell.Interfaces;
using Zalvitec.Threading;
using Zalvitec.Vmware.Exceptions;
using Zalvitec.Vmware.Vim;
using Zalvitec.ixleVan.Exceptions.Domain;
using Zalvitec.ixleVan.Facade;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.VirtualizationService;
using Zalvitec.ixleVan.VirtualizationService.Vmware.Configurator;
using ConfiguratorDiskMount = Zalvitec.ixleVan.VirtualizationService.Vmware.Configurator.DiskMount;

namespace Zalvitec.Core.Domain.Vmware
{
    public class VirtualAppliance : VirtualMachine
    {
        /// <summary>
        /// Rebuilt on every MountDisksFromVm call; its AttachedDisks list is read right after each
        /// mount.
        /// </summary>
        private DiskMounter _diskMounter;
        /// <summary>
        /// Tracks disks attached from other VMs. Entries are added in MountDisksFromVm and removed
        /// in UnmountDiskForVm when unit number, controller key and device key all match.
        /// </summary>
        private readonly List<IDiskMount> _mountedDisksFromVm = new List<IDiskMount>();

        /// <summary>
        /// Private, so instances are only built through CreateNew.
        /// </summary>
        private VirtualAppliance()
        {
        }

        /// <summary>
        /// Factory function that hooks up a VA connection to a VirtualMachine instance in a VirtualAppliance instance.
        /// </summary>
        public static VirtualAppliance CreateNew(VirtualMachine vm, ISshConnection vaConnection)
        {
            // Copies the source VM's identity and connections; VaConnection holds the same object
            // the caller passed.
            var vmInstance = new VirtualAppliance
            {
                ProgressableTask = vm.ProgressableTask,
                ParentHost = vm.ParentHost,
                ParentMoRefId = vm.ParentMoRefId,
                VcConnection = vm.VcConnection,
                HostConnection = vm.HostConnection,
                MoRefId = vm.MoRefId,
                Name = vm.Name,
                VaConnection = vaConnection,
            };

            // The refresh runs before GuestIpAddress is read below.
            vmInstance.Refresh();

            // With no IP supplied, the guest-reported address fills the connection. A supplied IP
            // takes precedence over the guest's address.
            if (string.IsNullOrEmpty(vaConnection.IpAddress))
            {
                if (!string.IsNullOrEmpty(vmInstance.GuestIpAddress))
                {
                    vmInstance.VaConnection.IpAddress = vmInstance.GuestIpAddress;
                }
                else
                {
                    vmInstance.GuestIpAddress = vaConnection.IpAddress;
                }
            }
            else
            {
                vmInstance.VaConnection.IpAddress = vaConnection.IpAddress;
            }

            return vmInstance;
        }

        /// <summary>
        /// Returns the first check that fails. Invalid means the SSH context can't be built or the
        /// host isn't recognized as an appliance. IncompatibleVersion means its version is below
        /// requiredVzvaVersion. MissingDataDisk means checkDataDisk is set and /dev/sdb or
        /// /scratch/sd* is absent. Otherwise the result is Ok.
        /// </summary>
        public VaValidationStatus ValidateVirtualAppliance(string requiredVzvaVersion, bool checkDataDisk)
        {
            SshShellCommandContext context;

            // Only construction of the SSH context is guarded here. A failure is logged as a
            // warning and reported as Invalid instead of being thrown.
            try
            {
                // Always logs in as the fixed user "root" with SshRootPassword; SshUser is not
                // used here.
                context = new SshShellCommandContext(VaConnection.IpAddress, "root", VaConnection.SshRootPassword);
            }
            catch (Exception ex)
            {
                Logger.Get().WriteWarning("Failed to validate virtual appliance: {0}", ex.Message);
                Logger.Get().WriteWarning(ex);

                return VaValidationStatus.Invalid;
            }

            using (var adapter = new SshAdapter(context))
            {
                string vzVirtualAppliance;

                // Also returns the installed appliance version string that the comparison below
                // uses.
                if (!DependencyManagerFactory.IsVzVirtualAppliance(adapter, out vzVirtualAppliance))
                {
                    return VaValidationStatus.Invalid;
                }
                // A negative result means the installed version is older than required, e.g. "2.1"
                // against "2.3".
                if (CompareVersions(vzVirtualAppliance, requiredVzvaVersion) < 0)
                {
                    return VaValidationStatus.IncompatibleVersion;
                }
                if (checkDataDisk)
                {
                    // A non-null ExecuteNoThrow result counts as the listing succeeding. Both the
                    // device and at least one /scratch/sd entry (the "*" wildcard is appended)
                    // must be found.
                    if (null != adapter.ExecuteNoThrow(new ShellCommandLs("/dev/sdb")))
                    {
                        if (null != adapter.ExecuteNoThrow(new ShellCommandLs("/scratch/sd") { WildcardToAppend = "*" }))
                        {
                            return VaValidationStatus.Ok;
                        }
                    }
                    return VaValidationStatus.MissingDataDisk;
                }

                return VaValidationStatus.Ok;
            }
        }

        /// <summary>
        /// Compares dotted versions part by part and pads the shorter one with "0". Parts that both
        /// parse as integers compare numerically; otherwise string.CompareTo decides. "1.10" vs
        /// "1.9" is positive (10 &gt; 9), and "2.0" vs "2" gives 0. A null right side
        /// short-circuits to left.CompareTo(null), which is positive for a non-null left.
        /// </summary>
        internal static int CompareVersions(string left, string right)
        {
            if (right == null)
            {
                return left.CompareTo(right);
            }
            var leftParts = left.Split('.');
            var rightParts = right.Split('.');
            for (int i = 0; i < Math.Max(leftParts.Length, rightParts.Length); i++)
            {
                var l = i < leftParts.Length ? leftParts[i] : "0";
                var r = i < rightParts.Length ? rightParts[i] : "0";
                int ln, rn;
                // Numeric comparison keeps "10" above "9"; comparing them as strings would put
                // "10" first.
                int cmp = int.TryParse(l, out ln) && int.TryParse(r, out rn) ? ln.CompareTo(rn) : l.CompareTo(r);
                if (cmp != 0)
                {
                    return cmp;
                }
            }
            return 0;
        }

        /// <summary>
        /// This applys to the specified virtual machine instance.
        /// </summary>
        public bool HasDisksMounted(VirtualMachine vm)
        {
            try
            {
                Logger.Get().WriteDebug(string.Format("VirtualAppliance.HasDisksMounted check for {0} starting.", Name));
                foreach (var vaDisk in Disks)
                {
                    foreach (var vmDisk in vm.Disks)
                    {
                        var vaDiskPath = new DatastorePath(vaDisk.BaseStubFileName);
                        if (vaDiskPath == (DatastorePath)vmDisk.BaseStubFileName)
                        {
                            Logger.Get().WriteDebug(string.Format("VirtualAppliance.HasDisksMounted check has found {0} still mounted.", vmDisk.BaseStubFileName));
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Get().WriteDebug(string.Format("VirtualAppliance.HasDisksMounted check for {0} failed ({1}).", Name, ex.Message));
                Logger.Get().WriteError(ex);
            }
            return false;
        }

        public ISshConnection VaConnection
        {
            get;
            set;
        }

        /// <summary>
        /// Returns the tracking list itself, not a copy, so callers share the entries used for
        /// unmounting.
        /// </summary>
        public List<IDiskMount> MountedDiskMap 
        {
            get 
            {
                return _mountedDisksFromVm;
            }
        }

        /// <summary>
        /// Handles each disk of vm in turn: attaches it through DiskMounter, records it, then
        /// rescans its SCSI bus and unit over SSH and stores the returned mount path. isWritable is
        /// stored as IsTarget on each record. Any failure is logged and rethrown as
        /// DiskMountException, and disks handled before the failure stay in MountedDiskMap.
        /// </summary>
        public void MountDisksFromVm(IAdapterFactory adapterFactory, VirtualMachine vm, bool isWritable)
        {
            try
            {
                var vaUuid = this.Uuid;
                VaMountLock.Lock(vaUuid, () =>
                {
                    Logger.Get().WriteDebug("VirtualAppliance::Mount-> ***Entering Mount Lock area: {0} VaUuid: {1} from Vm: {2}", Name, this.Uuid, vm.Name);

                    // The refresh precedes building the DiskMounter, which takes this appliance's
                    // VmConfiguration.
                    Refresh();

                    // create the dm
                    _diskMounter = new DiskMounter(VaoTempConnection, MoRefId, VmConfiguration, vm.VmConfiguration, isWritable) { VaName = Name };

                    var shellCommandScan = new ShellCommandScanScsi();
                    // SSH credentials for the scan are mapped from VaConnection, and one adapter
                    // serves every disk in the loop.
                    var hostCredential = AutoMapper.Mapper.Map<ISshConnection, IHostSshCredentials>(VaConnection);
                    using (var commands = adapterFactory.CreateInstance(hostCredential))
                    {
                        foreach (var disk in vm.Disks)
                        {
                            // Error is checked as soon as Start returns. A non-empty error ends
                            // the loop with TaskFailedException before this disk is recorded.
                            var progressMonitor = _diskMounter.Mount(disk.DeviceKey);
                            progressMonitor.Start();
                            if (!string.IsNullOrEmpty(progressMonitor.Error))
                            {
                                throw new TaskFailedException(progressMonitor.Error);
                            }

                            var attachedSep = _diskMounter.AttachedDisks;
                            // The attached entry is found by OriginalDeviceKey, the source disk's
                            // key.
                            var diskMount = attachedSep.Find((ConfiguratorDiskMount m) => m.OriginalDeviceKey == disk.DeviceKey);
                            diskMount.IsAttached = true;
                            var mappedDiskMonut = AutoMapper.Mapper.Map<ConfiguratorDiskMount, Core.Domain.Vmware.DiskMount>(diskMount);
                            mappedDiskMonut.IsTarget = isWritable;
                            // The record is added before the SCSI scan, flagged attached but not
                            // yet mounted. If the scan then fails, the entry is still there for
                            // UnmountDiskForVm to detach.
                            _mountedDisksFromVm.Add(mappedDiskMonut);

                            // One scan command object is reused, with bus and unit updated for
                            // each disk.
                            shellCommandScan.BusNumber = diskMount.BusNumber;
                            shellCommandScan.UnitNumber = diskMount.UnitNumber;
                            var result = commands.Execute(shellCommandScan) as ScanScsiResults;
                            mappedDiskMonut.MountedPath = result.MountPath;
                            // The record is flagged IsMounted only after the scan returns; that
                            // flag tells UnmountDiskForVm to delete the SCSI device.
                            mappedDiskMonut.IsMounted = true;
                            Logger.Get().WriteDebug("VirtualAppliance::Mount-> {0} - Path: {1}", disk.BaseStubFileName, result.MountPath);
                        }
                    }
                });//end mount lock section of code
            }
            catch(Exception ex)
            {
                Logger.Get().WriteError(ex, "VirtualAppliance::Mount-> encountered an error trying to mount a disk from VM {0}, Reason: {1}", vm.Name, ex.Message);                
                Logger.Get().WriteDebug("VirtualAppliance::Mount-> ***Leaving Mount Lock area(failure): {0} VaUuid: {1} from Vm: {2}", Name, this.Uuid, vm.Name);
                // The original exception becomes the inner exception. Records added earlier in the
                // loop are not removed.
                throw new DiskMountException(ex.Message, ex);
            }
            Logger.Get().WriteDebug("VirtualAppliance::Mount-> ***Leaving Mount Lock area: {0} VaUuid: {1} from Vm: {2}", Name, this.Uuid, vm.Name);
        }

        /// <summary>
        /// Reverses MountDisksFromVm for one record. If IsMounted, it deletes the SCSI device in
        /// the guest over SSH; then, if IsAttached, it detaches the disk from this appliance.
        /// Returns true on success. On failure it returns false when suppressExceptionThrow is set
        /// and otherwise throws DiskUnmountException.
        /// </summary>
        public bool UnmountDiskForVm(IAdapterFactory adapterFactory, IDiskMount mount, bool suppressExceptionThrow)
        {
            try
            {
                var vaUuid = this.Uuid;
                VaMountLock.Lock(vaUuid, () =>
                {
                    Logger.Get().WriteDebug("VirtualAppliance::UnmountDiskForVm-> ***Entering Unmount Lock area: {0} VAUuid: {1}", Name, this.Uuid);

                    var shellCommand = new ShellCommandDeleteScsi();
                    var hostCredential = AutoMapper.Mapper.Map<ISshConnection, IHostSshCredentials>(VaConnection);
                    // Stays null unless the detach step reports an error.
                    string result = null;
                    using (var commands = adapterFactory.CreateInstance(hostCredential))
                    {
                        // remove the file path (if mounted)
                        if (mount.IsMounted)
                        {
                            shellCommand.BusNumber = mount.BusNumber;
                            shellCommand.UnitNumber = mount.UnitNumber;
                            var deleteResult = commands.Execute(shellCommand) as DeleteScsiResults;
                            Logger.Get().WriteDebug("VirtualAppliance::UnmountDiskForVm-> Removing: {0}:{1} - Removed: {2}", mount.BusNumber, mount.UnitNumber, deleteResult.MountPathRemoved);
                            // Cleared right after the delete, so a retry after a failed detach
                            // skips this step.
                            mount.IsMounted = false;
                        }

                        if (mount.IsAttached)
                        {
                            // Errors from the detach, whether reported by the monitor or thrown,
                            // are folded into result and raised together as TaskFailedException
                            // below.
                            try
                            {
                                // Detaches against this appliance's own configuration, addressing
                                // the disk by controller key and unit number.
                                var unmounter = new DiskUnmounter(VaoTempConnection, MoRefId, VmConfiguration);
                                var progressMonitor = unmounter.UnMount(mount.ControllerKey, mount.UnitNumber);
                                progressMonitor.Start();
                                result = progressMonitor.Error;
                            }
                            catch (Exception ex)
                            {
                                Logger.Get().WriteError("VirtualAppliance::UnmountDiskForVm-> An error occurred trying to unmount the disk(s) on VA {0}. Reason: {1}", Name, ex.Message);
                                result = ex.Message;
                            }
                        }

                        // A failed detach leaves the tracking entry in place and IsAttached
                        // unchanged, so the same record can be passed in again.
                        if (!string.IsNullOrEmpty(result))
                        {
                            throw new TaskFailedException(result);
                        }

                        // remove the tracking disk, it's now unmounted.
                        var disk = _mountedDisksFromVm.Find((IDiskMount d) => d.UnitNumber == mount.UnitNumber && d.ControllerKey == mount.ControllerKey && d.DeviceKey == mount.DeviceKey);
                        // The match is by unit, controller and device key, not by reference, so an
                        // equal record built elsewhere still removes the tracked one.
                        if (disk != null)
                        {
                            _mountedDisksFromVm.Remove(disk);
                        }
                    }
                });
            }
            catch (Exception ex)
            {
                Logger.Get().WriteWarning("VirtualAppliance::UnmountDiskForVm-> An error occurred. Reason: {1}", Name, ex.Message);
                Logger.Get().WriteDebug("VirtualAppliance::UnmountDiskForVm-> ***Leaving UnMount Lock area(failure): {0} VaUuid: {1}", Name, this.Uuid);

                // With suppression on, the failure is only logged and reported through the false
                // return value.
                if (suppressExceptionThrow)
                {
                    return false;
                }
                throw new DiskUnmountException(ex.Message, ex);
            }
            Logger.Get().WriteDebug("VirtualAppliance::UnmountDiskForVm-> ***Leaving UnMount Lock area: {0} VAUuid: {1}", Name, this.Uuid);

            return true;
        }
    }
}
