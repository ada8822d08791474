/*
 * Builds a reconfiguration of one virtual machine from Vim40 API types, applies it, and can build
 * a spec that reverses its device changes. ConvertToNewConfigSpec builds _configSpec from the
 * target and original configurations. MapDisks and MapNetworks then drop disk and network-card
 * additions whose keys have no mapping and rewrite the kept ones to the mapped names. They also
 * record every kept add in _devicesAdded and every remove in _devicesRemoved. SetDisplayName and
 * SetFiles dereference _configSpec, so it must be built before they run.
 * ConvertToOriginalConfigSpec swaps in a spec rebuilt from the original configuration plus the
 * reverse of the recorded changes, and Execute sends whichever spec is current.
 */
using System;
using System.Collections.Generic;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim;
using Vim40 = Zalvitec.Vmware.Vim40;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
    internal class DeviceConfigurator40 : DeviceConfiguratorBase
    {
        /// <summary>
        /// The spec Execute sends. It is null until ConvertToNewConfigSpec or
        /// ConvertToOriginalConfigSpec assigns it, and it stays null when ConvertTo returns
        /// something other than a Vim40 spec.
        /// </summary>
        private Vim40.VirtualMachineConfigSpec _configSpec;
        /// <summary>
        /// Filled by both MapDisks and MapNetworks with the add entries that survive mapping. These
        /// are the same objects as in _configSpec.deviceChange, so later edits to their devices
        /// show here too. Calling a map method again appends the entries a second time.
        /// </summary>
        private readonly List<Vim40.VirtualDeviceConfigSpec> _devicesAdded = new List<Vim40.VirtualDeviceConfigSpec>();

        /// <summary>
        /// Remove entries seen during mapping; AddAndRemoveDevices turns each one back into an add.
        /// </summary>
        private readonly List<Vim40.VirtualDeviceConfigSpec> _devicesRemoved = new List<Vim40.VirtualDeviceConfigSpec>();

        internal DeviceConfigurator40(WebServiceConnectionDTO connectionDto, string vmToConfigureMoRefId, Dictionary<int, string> networkMappings, Dictionary<int, string> diskMappings, IVirtualMachineConfig originalConfig, IVirtualMachineConfig configurationToChangeTo, string displayName)
            : base(connectionDto, vmToConfigureMoRefId, networkMappings, diskMappings, originalConfig, configurationToChangeTo, displayName)
        {
        }

        protected override void ConvertToNewConfigSpec()
        {
            // Both mappings' keys go to ConvertTo in one list, disk keys first; a key present in
            // both dictionaries appears twice.
            List<int> idsToConsider = new List<int>(_diskMappings.Keys);
            idsToConsider.AddRange(_networkMappings.Keys);

            // The as cast gives null instead of throwing when the result is not a Vim40 spec, and
            // the map methods then treat that as nothing to do.
            _configSpec = VMwareVirtualMachineDeviceManager.ConvertTo(_configurationToChangeTo, _originalConfiguration, idsToConsider) as Vim40.VirtualMachineConfigSpec;
        }

        protected override void MapDisks()
        {
            // There is nothing to map when no spec was built or it carries no device changes.
            if (_configSpec == null || _configSpec.deviceChange == null)
            {
                return;
            }

            // Iterates a copy so that rejected entries can be taken out after the loop; removing
            // from a list while enumerating it throws.
            List<Vim40.VirtualDeviceConfigSpec> devices = new List<Vim40.VirtualDeviceConfigSpec>(_configSpec.deviceChange);
            List<Vim40.VirtualDeviceConfigSpec> disksToRemove = new List<Vim40.VirtualDeviceConfigSpec>();

            foreach (Vim40.VirtualDeviceConfigSpec configSpec in devices)
            {
                if (configSpec.device is Vim40.VirtualDisk)
                {
                    if (configSpec.operation == Vim40.VirtualDeviceConfigSpecOperation.add)
                    {
                        int key = configSpec.device.key;
                        // A disk add is kept when its own key or its key minus 1000 is a mapping
                        // key. For example, device key 2001 is kept by a mapping for 2001 or for
                        // 1001. Otherwise it is dropped from the change list and not recorded.
                        if (!_diskMappings.ContainsKey(key) && !_diskMappings.ContainsKey(key - 1000))
                        {
                            disksToRemove.Add(configSpec);
                            continue;
                        }
                        // The new file name is set on a clone that is then assigned back to the
                        // device, so the backing object the spec arrived with is not edited.
                        var backingInfo = (Vim40.VirtualDeviceFileBackingInfo)configSpec.device.backing.Clone();
                        // A null clone leaves the entry in deviceChange as it was and unrecorded.
                        if (backingInfo == null)
                        {
                            continue;
                        }

                        // The entry is recorded before its backing is replaced, but the device
                        // object is shared, so AddAndRemoveDevices later sees the remapped
                        // backing.
                        _devicesAdded.Add(configSpec);

                        // A raw disk mapping backing is replaced by a new flat backing in
                        // persistent mode. Nothing of the cloned backing carries over except the
                        // file name set below.
                        if (backingInfo is Vim40.VirtualDiskRawDiskMappingVer1BackingInfo)
                        {
                            backingInfo = new Vim40.VirtualDiskFlatVer2BackingInfo { diskMode = "persistent" };
                        }

                        // The exact key is preferred over key minus 1000. A mapping value of ds1
                        // gives the file name [ds1].
                        string deviceName = string.Format("[{0}]", _diskMappings.ContainsKey(key) ? _diskMappings[key] : _diskMappings[key - 1000]);
                        backingInfo.fileName = string.Copy(deviceName);
                        configSpec.device.backing = backingInfo;
                    }
                    else if (configSpec.operation == Vim40.VirtualDeviceConfigSpecOperation.remove)
                    {
                        _devicesRemoved.Add(configSpec);
                    }
                }
            }

            foreach (Vim40.VirtualDeviceConfigSpec spec in disksToRemove)
            {
                devices.Remove(spec);
            }

            // Writes back the pruned list; the kept entries were already edited in place.
            _configSpec.deviceChange = devices.ToArray();
        }

        protected override void MapNetworks()
        {
            if (_configSpec == null || _configSpec.deviceChange == null)
            {
                return;
            }

            List<Vim40.VirtualDeviceConfigSpec> devices = new List<Vim40.VirtualDeviceConfigSpec>(_configSpec.deviceChange);
            List<Vim40.VirtualDeviceConfigSpec> nicToRemove = new List<Vim40.VirtualDeviceConfigSpec>();

            foreach (Vim40.VirtualDeviceConfigSpec configSpec in devices)
            {
                // Only network-card entries are examined; every other device passes through
                // untouched.
                if (configSpec.device is Vim40.VirtualEthernetCard)
                {
                    if (configSpec.operation == Vim40.VirtualDeviceConfigSpecOperation.add)
                    {
                        int key = configSpec.device.key;
                        if (!_networkMappings.ContainsKey(key))
                        {
                            //Removing config spec if network is not mapped
                            nicToRemove.Add(configSpec);
                            continue;
                        }

                        // The direct cast throws for an added card whose backing is of another
                        // type. The name is then set on the card's existing backing object, not a
                        // copy.
                        Vim40.VirtualEthernetCardNetworkBackingInfo networkBacking = (Vim40.VirtualEthernetCardNetworkBackingInfo)configSpec.device.backing;
                        _devicesAdded.Add(configSpec);
                        networkBacking.deviceName = _networkMappings[key];
                    }
                    else if (configSpec.operation == Vim40.VirtualDeviceConfigSpecOperation.remove)
                    {
                        _devicesRemoved.Add(configSpec);
                    }
                }
            }

            // Unmapped cards are removed only after enumeration, for the same reason as in
            // MapDisks.
            foreach (Vim40.VirtualDeviceConfigSpec spec in nicToRemove)
            {
                devices.Remove(spec);
            }

            _configSpec.deviceChange = devices.ToArray();
        }

        protected override void SetDisplayName()
        {
            // Needs _configSpec to have been built.
            _configSpec.name = _displayName;
        }

        protected override void SetFiles()
        {
            // The original configuration must be a VMwareConfig40. The spec then carries the
            // original file info rather than whatever ConvertTo produced.
            Vim40.VirtualMachineFileInfo fileInfo = ((VMwareConfig40)_originalConfiguration).VMConfig.files;
            _configSpec.files = fileInfo;
        }

        public override TaskProgressMonitor Execute()
        {
            // Sends the current spec, forward or reverse, for the machine identified by _vmMoRef.
            return VimVirtualMachineManager.ReconfigureVm(_vmMoRef, _configSpec, _connectionDto);
        }

        public override void ConvertToOriginalConfigSpec()
        {
            // Discards the forward spec but keeps the recorded device lists, which the reverse
            // spec is built from.
            _configSpec = ConvertToOriginalConfiguration();
        }

        private Vim40.VirtualMachineConfigSpec ConvertToOriginalConfiguration()
        {
            Vim40.VirtualMachineConfigInfo configInfo = ((VMwareConfig40)_originalConfiguration).VMConfig;

            // Copies the original machine's settings field by field. Memory and CPU count are
            // flagged as specified so they are sent, and deviceChange reverses the recorded device
            // changes.
            Vim40.VirtualMachineConfigSpec spec = new Vim40.VirtualMachineConfigSpec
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

            // Wraps each host CPU id entry of the original in a spec entry; a null mask gives an
            // empty array.
            List<Vim40.VirtualMachineCpuIdInfoSpec> cpuFeatureMask = new List<Vim40.VirtualMachineCpuIdInfoSpec>();

            if (configInfo.cpuFeatureMask != null)
            {
                foreach (Vim40.HostCpuIdInfo featureMask in configInfo.cpuFeatureMask)
                {
                    Vim40.VirtualMachineCpuIdInfoSpec cpuIdInfoSpec = new Vim40.VirtualMachineCpuIdInfoSpec { info = featureMask };
                    cpuFeatureMask.Add(cpuIdInfoSpec);
                }
            }

            spec.cpuFeatureMask = cpuFeatureMask.ToArray();

            // A new array of the same length holding the same OptionValue references, so the spec
            // and configInfo share the elements but not the array.
            spec.extraConfig = new Vim40.OptionValue[configInfo.extraConfig.Length];
            Array.Copy(configInfo.extraConfig, spec.extraConfig, configInfo.extraConfig.Length);

            return spec;
        }

        private List<Vim40.VirtualDeviceConfigSpec> AddAndRemoveDevices()
        {
            List<Vim40.VirtualDeviceConfigSpec> devicesToChange = new List<Vim40.VirtualDeviceConfigSpec>();

            // Every recorded addition becomes a removal, and these come first in the list.
            foreach (Vim40.VirtualDeviceConfigSpec deviceConfigSpec in _devicesAdded)
            {
                Vim40.VirtualDevice device = deviceConfigSpec.device;
                devicesToChange.Add(RemoveDevice(device));
            }

            // Every recorded removal becomes an addition, placed after the removals.
            foreach (Vim40.VirtualDeviceConfigSpec deviceConfigSpec in _devicesRemoved)
            {
                Vim40.VirtualDevice device = deviceConfigSpec.device;
                devicesToChange.Add(AddDevice(device));
            }

            return devicesToChange;
        }

        private static Vim40.VirtualDeviceConfigSpec RemoveDevice(Vim40.VirtualDevice virtualDevice)
        {
            bool destroyAssociatedFile = false;

            if (virtualDevice is Vim40.VirtualDisk)
            {
                destroyAssociatedFile = true;
            }

            // fileOperation is always destroy, but its Specified flag decides whether it is sent.
            // The flag is true only for disks, so reversing a disk addition also deletes its
            // backing file, while a network card removal sends no file operation.
            var configSpec = new Vim40.VirtualDeviceConfigSpec
                                 {
                                     operation = Vim40.VirtualDeviceConfigSpecOperation.remove,
                                     operationSpecified = true,
                                     fileOperation = Vim40.VirtualDeviceConfigSpecFileOperation.destroy,
                                     fileOperationSpecified = destroyAssociatedFile,
                                     device = virtualDevice
                                 };
            return configSpec;
        }

        private static Vim40.VirtualDeviceConfigSpec AddDevice(Vim40.VirtualDevice virtualDevice)
        {
            // fileOperationSpecified is false, so the create value is not sent and no new backing
            // file is requested for the re-added device.
            var configSpec = new Vim40.VirtualDeviceConfigSpec
                                 {
                                     operation = Vim40.VirtualDeviceConfigSpecOperation.add,
                                     operationSpecified = true,
                                     fileOperation = Vim40.VirtualDeviceConfigSpecFileOperation.create,
                                     fileOperationSpecified = false,
                                     device = virtualDevice
                                 };
            return configSpec;
        }
    }
}
