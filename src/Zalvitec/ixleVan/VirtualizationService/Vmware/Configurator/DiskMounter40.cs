/*
 * Builds and applies a VMware reconfiguration that attaches one disk, taken from a second machine
 * configuration, to the virtual machine being configured, using the Vim40 types.
 * ConvertToNewConfigSpec finds the disk spec by its device key and clones it. It gives the clone a
 * fresh device key and unit number on the controller of the machine's first existing disk, and
 * points its backing at the root of its backing chain in the chosen disk mode. The result is
 * recorded in AttachedDisks and stored as a single-entry config spec, which ExecuteMount then
 * sends through ReconfigureVm, so ConvertToNewConfigSpec must run first.
 */
using System;
using System.Collections.Generic;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Exceptions.Domain;
using Zalvitec.ixleVan.Facade;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim;
using Zalvitec.Vmware.Vim40;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Configurator
{
    internal class DiskMounter40 : DiskMounterBase
    {
        /// <summary>
        /// Every add spec built by this instance; a failed reconfiguration task removes the newest
        /// entry through Reconfigure_OnError.
        /// </summary>
        private readonly List<VirtualDeviceConfigSpec> _devicesAdded = new List<VirtualDeviceConfigSpec>();
        /// <summary>
        /// Replaced on each ConvertToNewConfigSpec call, so ExecuteMount sends only the most
        /// recently converted disk.
        /// </summary>
        private VirtualMachineConfigSpec _configSpec;
        /// <summary>
        /// Keys and unit numbers already handed out by this instance are checked together with the
        /// current configuration's disks, so a value returned once is never returned again by the
        /// same instance, even if the current configuration does not list the new disk.
        /// </summary>
        private readonly List<int> _usedDeviceKeys = new List<int>();
        private readonly List<int> _usedUnitNumbers = new List<int>();

        internal DiskMounter40(
            WebServiceConnectionDTO connectionDto,
            string vmToConfigureMoRefId,
            IVirtualMachineConfig currentConfiguration,
            IVirtualMachineConfig configurationWithDiskToMount)
            : base(connectionDto, vmToConfigureMoRefId, currentConfiguration, configurationWithDiskToMount) {}

        protected override void ConvertToNewConfigSpec(int diskDeviceKeyToMount)
        {
            var newConfig = VMwareVirtualMachineDeviceManager.RetrieveNewVirtualMachineSpecs40(_configurationWithDisksToMount);
            var deviceChange = new List<VirtualDeviceConfigSpec>(newConfig.deviceChange);

            // Find returns the first spec whose device key equals diskDeviceKeyToMount.
            VirtualDeviceConfigSpec diskToMount = deviceChange.Find(spec => (spec.device).key == diskDeviceKeyToMount);
            VirtualDeviceConfigSpec clone = diskToMount.Clone();
            // If no clone is produced, the mount stops with a VirtualApplianceException naming the
            // requested key.
            if (clone == null)
            {
                throw new VirtualApplianceException("Disk mounting error. Virtual disk not found with device key: " + diskDeviceKeyToMount);
            }

            // Each lookup reads the current configuration, and the first two also reserve their
            // result in this instance's used lists, so calling them counts as taking the value.
            var key = FindUnusedDeviceKey();
            var unitNumber = FindUnusedUnitNumber();
            var controllerKey = FindCurrentController();

            // The key the disk had in the source configuration is kept before it is overwritten,
            // and DiskMount stores it beside the new key.
            int originalDeviceKey = clone.device.key;

            clone.device.key = key;
            clone.device.unitNumber = unitNumber;
            clone.device.controllerKey = controllerKey;

            // BusNumber is read from the controller in the current configuration whose key equals
            // controllerKey.
            var disk = new DiskMount
                           {
                               OriginalDeviceKey = originalDeviceKey,
                               UnitNumber = unitNumber,
                               DeviceKey = key,
                               ControllerKey = controllerKey,
                               BusNumber = GetControllerDevice(controllerKey).busNumber
                           };
            AttachedDisks.Add(disk);

            Logger.Get().WriteDebug("DiskMounter4::ConvertToNewConfigSpec-> {0}: Mounting device, Key: {1}, Unit#: {2}, ControllerKey: {3}",
                VaName, key, unitNumber, controllerKey);

            // The backing chain is walked to its root and that root is cloned, so the attached
            // disk refers to the root backing's file rather than any child backing the spec
            // carried. Writable mounts get persistent mode, and all others get
            // independent_nonpersistent.
            VirtualDiskFlatVer2BackingInfo disk2BCloned = (VirtualDiskFlatVer2BackingInfo) GetBaseBacking(clone.device.backing).Clone();
            disk2BCloned.diskMode = IsWritable ? "persistent" : "independent_nonpersistent";

            Logger.Get().WriteDebug("DiskMounter4::ConvertToNewConfigSpec-> Backing filename prior to regex replace: {0}, Set diskMode to: {1}",
                disk2BCloned.fileName, disk2BCloned.diskMode);
            // Every match of SnapshotStubFileRegex in the backing file name is replaced with
            // ".vmdk" before the backing is put on the device.
            disk2BCloned.fileName = SnapshotStubFileRegex.Replace(disk2BCloned.fileName, ".vmdk");
            Logger.Get().WriteDebug("DiskMounter4::ConvertToNewConfigSpec-> Backing filename after regex replace: {0}", disk2BCloned.fileName);

            clone.device.backing = disk2BCloned;

            VirtualDeviceConfigSpec virtualDeviceConfigSpec = AddDevice(clone.device);

            var list = new List<VirtualDeviceConfigSpec>();
            list.Add(virtualDeviceConfigSpec);
            _configSpec = new VirtualMachineConfigSpec
                              {
                                  deviceChange = list.ToArray()
                              };

            _devicesAdded.Add(virtualDeviceConfigSpec);
        }

        public override TaskProgressMonitor ExecuteMount()
        {
            // Sends the spec built by the last ConvertToNewConfigSpec call. A failed task then
            // removes the newest entry from _devicesAdded, but the reserved keys and unit numbers
            // stay reserved.
            TaskProgressMonitor monitor = VimVirtualMachineManager.ReconfigureVm(_vmMoRef, _configSpec, _connectionDto);
            monitor.OnError += Reconfigure_OnError;
            return monitor;
        }

        /// <summary>
        /// Follows the parent links of flat version 2 disk backings until one has no parent and
        /// returns that root. Any other backing type is returned as given, which makes the cast in
        /// ConvertToNewConfigSpec throw InvalidCastException.
        /// </summary>
        private static VirtualDeviceBackingInfo GetBaseBacking(VirtualDeviceBackingInfo backing)
        {
            if (backing is VirtualDiskFlatVer2BackingInfo)
            {
                var backingInfo = (VirtualDiskFlatVer2BackingInfo) backing;
                if (backingInfo.parent != null)
                {
                    // Digging toward base VirtualDiskFlatVer2BackingInfo class
                    return GetBaseBacking(backingInfo.parent);
                }
                return backingInfo;
            }
            return backing;
        }

        private void Reconfigure_OnError(object sender, TaskErrorEventArgs e)
        {
            _devicesAdded.RemoveAt(_devicesAdded.Count - 1);
        }

        /// <summary>
        /// Returns the VirtualController with the given key among the current configuration's
        /// hardware devices, or null when none matches. The cast requires _currentConfiguration to
        /// be a VMwareConfig40.
        /// </summary>
        private VirtualController GetControllerDevice(int deviceKey)
        {
            VirtualMachineConfigInfo configInfo = ((VMwareConfig40) _currentConfiguration).VMConfig;
            var virtualDevices = new List<VirtualDevice>(configInfo.hardware.device);
            return virtualDevices.Find(device => device.key == deviceKey && device is VirtualController) as VirtualController;
        }

        /// <summary>
        /// Returns all VirtualDisk devices of the current configuration, on any controller, in
        /// hardware-list order.
        /// </summary>
        private List<VirtualDevice> GetCurrentConfigurationVirtualDiskDevices()
        {
            VirtualMachineConfigInfo configInfo = ((VMwareConfig40) _currentConfiguration).VMConfig;
            var virtualDevices = new List<VirtualDevice>(configInfo.hardware.device);
            return virtualDevices.FindAll(device => device is VirtualDisk);
        }

        /// <summary>
        /// Takes the controller of the first disk in the current configuration, even when disks sit
        /// on several controllers. With no disks it falls back to the fixed key 1000.
        /// </summary>
        private int FindCurrentController()
        {
            List<VirtualDevice> deviceList = GetCurrentConfigurationVirtualDiskDevices();

            if (deviceList.Count <= 0)
            {
                return 1000;
            }

            return deviceList[0].controllerKey;
        }

        /// <summary>
        /// Scans existing config disks and config spec disks and gets a unique disk device key.
        /// </summary>
        private int FindUnusedDeviceKey()
        {
            List<VirtualDevice> deviceList = GetCurrentConfigurationVirtualDiskDevices();
            var deviceKeyList = new List<int>(_usedDeviceKeys);

            deviceList.ForEach(device => deviceKeyList.Add(device.key));

            // Counts up from 2002, passing over 2007 and any key held by a current disk or
            // returned earlier. For example, with keys 2002 to 2006 taken, 2007 is skipped and
            // 2008 returned. The search has no upper bound.
            int counter = 2002;
            bool isUnique = false;

            while (!isUnique)
            {
                if (deviceKeyList.Contains(counter) || counter == 2007)
                {
                    counter++;
                }
                else
                {
                    isUnique = true;
                }
            }
            _usedDeviceKeys.Add(counter);

            return counter;
        }

        /// <summary>
        /// Scans existing config disks and config spec disks and gets a unique unit number.
        /// </summary>
        private int FindUnusedUnitNumber()
        {
            List<VirtualDevice> deviceList = GetCurrentConfigurationVirtualDiskDevices();
            var deviceUnitNumberList = new List<int>(_usedUnitNumbers);

            deviceList.ForEach(device => deviceUnitNumberList.Add(device.unitNumber));

            // Counts up from 2, passing over 7 and every unit number used by any current disk,
            // whatever its controller, or returned earlier. For example, disks at units 0, 1, 2
            // and 3 give 4. Reaching 16 throws, so at most 13 values (2 to 6 and 8 to 15) can ever
            // be returned.
            int counter = 2;
            bool isUnique = false;

            while (!isUnique)
            {
                if (counter >= 16)
                {
                    throw new VirtualApplianceException("Disk mounting error. Unable to find an available unit number.");
                }
                if (deviceUnitNumberList.Contains(counter) || counter == 7)
                {
                    counter++;
                }
                else
                {
                    isUnique = true;
                }
            }
            _usedUnitNumbers.Add(counter);

            return counter;
        }

        /// <summary>
        /// Wraps the device in an add operation, with operationSpecified set so the operation value
        /// goes out with the spec.
        /// </summary>
        private static VirtualDeviceConfigSpec AddDevice(VirtualDevice virtualDevice)
        {   
            var deviceConfigSpec = new VirtualDeviceConfigSpec
            {
                operation = VirtualDeviceConfigSpecOperation.add,
                operationSpecified = true,

                device = virtualDevice
            };
            return deviceConfigSpec;
        }
    }
}
