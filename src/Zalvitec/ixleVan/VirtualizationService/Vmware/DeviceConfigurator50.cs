/*
 * Reconfigures a single virtual machine with Vim50 API types, applying a changed device set and
 * able to produce a spec that reverses it. ConvertToNewConfigSpec builds _configSpec from the
 * target and original configurations. MapDisks and MapNetworks then prune unmapped disk and
 * network-card additions, point the kept ones at their mapped names, and log kept adds and all
 * removes into _devicesAdded and _devicesRemoved. SetDisplayName and SetFiles write into
 * _configSpec and need it to exist. ConvertToOriginalConfigSpec replaces the spec with one rebuilt
 * from the original configuration plus the inverse of the logged changes, and Execute submits the
 * current spec.
 */
using System;
using System.Collections.Generic;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim;
using Vim50 = Zalvitec.Vmware.Vim50;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
    internal class DeviceConfigurator50 : DeviceConfiguratorBase
    {
        /// <summary>
        /// Whatever spec Execute will submit. It is null before either conversion method runs, or
        /// when ConvertTo returns a non-Vim50 object.
        /// </summary>
        private Vim50.VirtualMachineConfigSpec _configSpec;
        /// <summary>
        /// Add entries kept by MapDisks and MapNetworks, shared with _configSpec.deviceChange, so
        /// device edits made after recording are visible here. Repeated map calls append
        /// duplicates.
        /// </summary>
        private readonly List<Vim50.VirtualDeviceConfigSpec> _devicesAdded = new List<Vim50.VirtualDeviceConfigSpec>();

        /// <summary>
        /// Remove entries met during mapping; AddAndRemoveDevices reverses each into an add.
        /// </summary>
        private readonly List<Vim50.VirtualDeviceConfigSpec> _devicesRemoved = new List<Vim50.VirtualDeviceConfigSpec>();

        internal DeviceConfigurator50(WebServiceConnectionDTO connectionDto, string vmToConfigureMoRefId, Dictionary<int, string> networkMappings, Dictionary<int, string> diskMappings, IVirtualMachineConfig originalConfig, IVirtualMachineConfig configurationToChangeTo, string displayName)
            : base(connectionDto, vmToConfigureMoRefId, networkMappings, diskMappings, originalConfig, configurationToChangeTo, displayName)
        {
        }

        protected override void ConvertToNewConfigSpec()
        {
            // Disk keys followed by network keys, passed to ConvertTo together; a key in both
            // dictionaries is listed twice.
            List<int> idsToConsider = new List<int>(_diskMappings.Keys);
            idsToConsider.AddRange(_networkMappings.Keys);

            // A result that is not a Vim50 spec becomes null through the as cast instead of
            // throwing.
            _configSpec = VMwareVirtualMachineDeviceManager.ConvertTo(_configurationToChangeTo, _originalConfiguration, idsToConsider) as Vim50.VirtualMachineConfigSpec;
        }

        protected override void MapDisks()
        {
            // A missing spec or an empty device-change field leaves nothing to map.
            if (_configSpec == null || _configSpec.deviceChange == null)
            {
                return;
            }

            // A copy is iterated so that rejected entries can be removed afterwards without
            // modifying the list being enumerated.
            List<Vim50.VirtualDeviceConfigSpec> devices = new List<Vim50.VirtualDeviceConfigSpec>(_configSpec.deviceChange);
            List<Vim50.VirtualDeviceConfigSpec> disksToRemove = new List<Vim50.VirtualDeviceConfigSpec>();

            foreach (Vim50.VirtualDeviceConfigSpec configSpec in devices)
            {
                if (configSpec.device is Vim50.VirtualDisk)
                {
                    if (configSpec.operation == Vim50.VirtualDeviceConfigSpecOperation.add)
                    {
                        int key = configSpec.device.key;
                        // A disk add survives if its key or its key minus 1000 is in the disk
                        // mapping. For example, key 2002 is matched by a mapping for 2002 or 1002.
                        // Unmatched disks leave the change list and are not recorded.
                        if (!_diskMappings.ContainsKey(key) && !_diskMappings.ContainsKey(key - 1000))
                        {
                            disksToRemove.Add(configSpec);
                            continue;
                        }
                        // The file name is applied to a clone that is then assigned back, leaving
                        // the original backing object unedited.
                        var backingInfo = (Vim50.VirtualDeviceFileBackingInfo)configSpec.device.backing.Clone();
                        // When the clone is null, the entry remains in deviceChange, unchanged and
                        // not recorded.
                        if (backingInfo == null)
                        {
                            continue;
                        }

                        // Recorded before the backing swap, yet because the device object is
                        // shared, the reverse spec will carry the remapped backing.
                        _devicesAdded.Add(configSpec);

                        // A raw disk mapping backing gives way to a fresh flat backing in
                        // persistent mode. Only the file name set below is carried into it.
                        if (backingInfo is Vim50.VirtualDiskRawDiskMappingVer1BackingInfo)
                        {
                            backingInfo = new Vim50.VirtualDiskFlatVer2BackingInfo { diskMode = "persistent" };
                        }

                        // A mapping for the exact key beats one for key minus 1000. For example, a
                        // mapped value ds2 becomes the file name [ds2].
                        string deviceName = string.Format("[{0}]", _diskMappings.ContainsKey(key) ? _diskMappings[key] : _diskMappings[key - 1000]);
                        backingInfo.fileName = string.Copy(deviceName);
                        configSpec.device.backing = backingInfo;
                    }
                    else if (configSpec.operation == Vim50.VirtualDeviceConfigSpecOperation.remove)
                    {
                        _devicesRemoved.Add(configSpec);
                    }
                }
            }

            foreach (Vim50.VirtualDeviceConfigSpec spec in disksToRemove)
            {
                devices.Remove(spec);
            }

            // The pruned list replaces deviceChange; surviving entries were already modified in
            // place.
            _configSpec.deviceChange = devices.ToArray();
        }

        protected override void MapNetworks()
        {
            if (_configSpec == null || _configSpec.deviceChange == null)
            {
                return;
            }

            List<Vim50.VirtualDeviceConfigSpec> devices = new List<Vim50.VirtualDeviceConfigSpec>(_configSpec.deviceChange);
            List<Vim50.VirtualDeviceConfigSpec> nicToRemove = new List<Vim50.VirtualDeviceConfigSpec>();

            foreach (Vim50.VirtualDeviceConfigSpec configSpec in devices)
            {
                // Only network cards are handled; other device entries are left as they are.
                if (configSpec.device is Vim50.VirtualEthernetCard)
                {
                    if (configSpec.operation == Vim50.VirtualDeviceConfigSpecOperation.add)
                    {
                        int key = configSpec.device.key;
                        // An added card with no mapping for its key is dropped from the change
                        // list and not recorded.
                        if (!_networkMappings.ContainsKey(key))
                        {
                            nicToRemove.Add(configSpec);
                            continue;
                        }

                        // The card is recorded whatever its backing type. Only a network backing
                        // gets its deviceName changed; other backings stay as they are.
                        _devicesAdded.Add(configSpec);
                        if (configSpec.device.backing is Vim50.VirtualEthernetCardNetworkBackingInfo)
                        {
                            Vim50.VirtualEthernetCardNetworkBackingInfo networkBacking = (Vim50.VirtualEthernetCardNetworkBackingInfo)configSpec.device.backing;
                            // The mapped name is written into the card's existing backing object
                            // rather than a copy.
                            networkBacking.deviceName = _networkMappings[key];
                        }
                    }
                    else if (configSpec.operation == Vim50.VirtualDeviceConfigSpecOperation.remove)
                    {
                        _devicesRemoved.Add(configSpec);
                    }
                }
            }

            // Unmapped cards are taken out after the loop, as in MapDisks, to avoid altering the
            // enumerated list.
            foreach (Vim50.VirtualDeviceConfigSpec spec in nicToRemove)
            {
                devices.Remove(spec);
            }

            _configSpec.deviceChange = devices.ToArray();
        }

        protected override void SetDisplayName()
        {
            // Requires _configSpec to be non-null.
            _configSpec.name = _displayName;
        }

        protected override void SetFiles()
        {
            // Casting requires the original configuration to be a VMwareConfig50. The spec then
            // gets the original file info instead of what ConvertTo set.
            Vim50.VirtualMachineFileInfo fileInfo = ((VMwareConfig50)_originalConfiguration).VMConfig.files;
            _configSpec.files = fileInfo;
        }

        public override TaskProgressMonitor Execute()
        {
            // Submits the current spec, either the forward change or its reverse, for the machine
            // identified by _vmMoRef.
            return VimVirtualMachineManager.ReconfigureVm(_vmMoRef, _configSpec, _connectionDto);
        }

        public override void ConvertToOriginalConfigSpec()
        {
            // The forward spec is dropped while the logged device lists stay and feed the reverse
            // spec.
            _configSpec = ConvertToOriginalConfiguration();
        }

        private Vim50.VirtualMachineConfigSpec ConvertToOriginalConfiguration()
        {
            Vim50.VirtualMachineConfigInfo configInfo = ((VMwareConfig50)_originalConfiguration).VMConfig;

            // Settings are copied one by one from the original machine. Memory size and CPU count
            // carry their Specified flags so they are sent, and deviceChange holds the reversal of
            // the logged device changes.
            Vim50.VirtualMachineConfigSpec spec = new Vim50.VirtualMachineConfigSpec
                                                      {
                                                          annotation = configInfo.annotation,
                                                          consolePreferences = configInfo.consolePreferences,
                                                          cpuAffinity = configInfo.cpuAffinity,
                                                          cpuAllocation = configInfo.cpuAllocation,
                                                          files = configInfo.files,
                                                          flags = configInfo.flags,
                                                          guestId = configInfo.guestId,
                                                          memoryAffinity = configInfo.memoryAffinity,
                                                          memoryAllocation = configInfo.memoryAllocation,
                                                          memoryMB = configInfo.hardware.memoryMB,
                                                          memoryMBSpecified = true,
                                                          name = configInfo.name,
                                                          networkShaper = configInfo.networkShaper,
                                                          numCPUs = configInfo.hardware.numCPU,
                                                          numCPUsSpecified = true,
                                                          powerOpInfo = configInfo.defaultPowerOps,
                                                          tools = configInfo.tools,
                                                          version = configInfo.version,
                                                          deviceChange = AddAndRemoveDevices().ToArray()
                                                      };

            // Each host CPU id entry from the original is wrapped in a spec entry; a null mask
            // produces an empty array.
            List<Vim50.VirtualMachineCpuIdInfoSpec> cpuFeatureMask = new List<Vim50.VirtualMachineCpuIdInfoSpec>();

            if (configInfo.cpuFeatureMask != null)
            {
                foreach (Vim50.HostCpuIdInfo featureMask in configInfo.cpuFeatureMask)
                {
                    Vim50.VirtualMachineCpuIdInfoSpec cpuIdInfoSpec = new Vim50.VirtualMachineCpuIdInfoSpec { info = featureMask };
                    cpuFeatureMask.Add(cpuIdInfoSpec);
                }
            }

            spec.cpuFeatureMask = cpuFeatureMask.ToArray();

            // A fresh array of equal length holding the same OptionValue references: the array is
            // new, the elements are shared with configInfo.
            spec.extraConfig = new Vim50.OptionValue[configInfo.extraConfig.Length];
            Array.Copy(configInfo.extraConfig, spec.extraConfig, configInfo.extraConfig.Length);

            return spec;
        }

        private List<Vim50.VirtualDeviceConfigSpec> AddAndRemoveDevices()
        {
            List<Vim50.VirtualDeviceConfigSpec> devicesToChange = new List<Vim50.VirtualDeviceConfigSpec>();

            // Each logged addition turns into a removal, listed first.
            foreach (Vim50.VirtualDeviceConfigSpec deviceConfigSpec in _devicesAdded)
            {
                Vim50.VirtualDevice device = deviceConfigSpec.device;
                devicesToChange.Add(RemoveDevice(device));
            }

            // Each logged removal turns into an addition, listed after all removals.
            foreach (Vim50.VirtualDeviceConfigSpec deviceConfigSpec in _devicesRemoved)
            {
                Vim50.VirtualDevice device = deviceConfigSpec.device;
                devicesToChange.Add(AddDevice(device));
            }

            return devicesToChange;
        }

        private static Vim50.VirtualDeviceConfigSpec RemoveDevice(Vim50.VirtualDevice virtualDevice)
        {
            bool destroyAssociatedFile = false;

            if (virtualDevice is Vim50.VirtualDisk)
            {
                destroyAssociatedFile = true;
            }

            // The destroy file operation is sent only when its Specified flag is true, which holds
            // just for disks. Reversing a disk addition therefore deletes its backing file, while
            // removing a network card sends no file operation.
            var configSpec = new Vim50.VirtualDeviceConfigSpec
                                 {
                                     operation = Vim50.VirtualDeviceConfigSpecOperation.remove,
                                     operationSpecified = true,
                                     fileOperation = Vim50.VirtualDeviceConfigSpecFileOperation.destroy,
                                     fileOperationSpecified = destroyAssociatedFile,
                                     device = virtualDevice
                                 };
            return configSpec;
        }

        private static Vim50.VirtualDeviceConfigSpec AddDevice(Vim50.VirtualDevice virtualDevice)
        {
            // With fileOperationSpecified false the create value is omitted, so re-adding a device
            // requests no new backing file.
            var configSpec = new Vim50.VirtualDeviceConfigSpec
                                 {
                                     operation = Vim50.VirtualDeviceConfigSpecOperation.add,
                                     operationSpecified = true,
                                     fileOperation = Vim50.VirtualDeviceConfigSpecFileOperation.create,
                                     fileOperationSpecified = false,
                                     device = virtualDevice
                                 };
            return configSpec;
        }
    }
}
