/*
 * Builds and sends Vim20 reconfigure specs that move a VM to a new configuration and can later
 * return it to the original one. The base class calls the overrides in a fixed order.
 * ConvertToNewConfigSpec creates _configSpec; MapNetworks and MapDisks then drop unmapped NIC and
 * disk additions and point the kept ones at their mapped network or datastore, and finally the
 * name and files are set. While mapping, kept add changes go into _devicesAdded and remove changes
 * into _devicesRemoved. ConvertToOriginalConfigSpec later inverts those lists inside a spec built
 * from the original config info, and Execute sends whichever spec _configSpec holds.
 */
using System.Collections.Generic;
using System.Linq;
using Vim20 = Zalvitec.Vmware.Vim20;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
    internal class DeviceConfigurator20 : DeviceConfiguratorBase
    {
        #region Fields (3) 

        /// <summary>
        /// Add changes kept by MapNetworks and MapDisks; these are the same objects as in the spec,
        /// so later edits to their devices show here too; rollback turns each one into a remove.
        /// </summary>
        private readonly List<Vim20.VirtualDeviceConfigSpec> _devicesAdded =
            new List<Vim20.VirtualDeviceConfigSpec>();
        /// <summary>
        /// Remove changes seen while mapping; rollback turns each one back into an add.
        /// </summary>
        private readonly List<Vim20.VirtualDeviceConfigSpec> _devicesRemoved =
            new List<Vim20.VirtualDeviceConfigSpec>();
        /// <summary>
        /// The pending spec: the new configuration after Configure, the original one after
        /// ConvertToOriginalConfigSpec.
        /// </summary>
        private Vim20.VirtualMachineConfigSpec _configSpec;

        #endregion Fields 

        #region Constructors (1) 

        internal DeviceConfigurator20(WebServiceConnectionDTO connectionDto, string vmToConfigureMoRefId, Dictionary<int, string> networkMappings, Dictionary<int, string> diskMappings, IVirtualMachineConfig originalConfig, IVirtualMachineConfig configurationToChangeTo, string displayName)
            : base(connectionDto, vmToConfigureMoRefId, networkMappings, diskMappings, originalConfig, configurationToChangeTo, displayName)
        {
        }

        #endregion Constructors 

        #region Methods (14) 

        // Public Methods (1) 

        public override TaskProgressMonitor Execute()
        {
            // _vmMoRef is set only by the base Configure, so Execute needs an earlier Configure
            // even when it sends the rollback spec.
            return VimVirtualMachineManager.ReconfigureVm(_vmMoRef, _configSpec, _connectionDto);
        }

        // Protected Methods (6) 

        protected override void ConvertToNewConfigSpec()
        {
            // The keys of both mappings are merged into one list for ConvertTo; a key present in
            // both maps appears twice.
            List<int> filteredKeys = new List<int>(_diskMappings.Keys);
            filteredKeys.AddRange(_networkMappings.Keys);
            // The 'as' cast leaves _configSpec null if ConvertTo returns another type; MapNetworks
            // and MapDisks then return early.
            _configSpec = VMwareVirtualMachineDeviceManager.ConvertTo(_configurationToChangeTo, _originalConfiguration, filteredKeys) as Vim20.VirtualMachineConfigSpec;
        }

        protected override void MapDisks()
        {
            // There is nothing to map without a spec or device changes.
            if(_configSpec == null || _configSpec.deviceChange == null)
            {
                return;
            }

            // Make a copy to work with
            List<Vim20.VirtualDeviceConfigSpec> deviceConfigSpecs = new List<Vim20.VirtualDeviceConfigSpec>(_configSpec.deviceChange);
            // Unmapped disk adds are collected here and dropped after the loop, because removing
            // from deviceConfigSpecs while enumerating it would throw InvalidOperationException.
            List<Vim20.VirtualDeviceConfigSpec> disksToRemove = new List<Vim20.VirtualDeviceConfigSpec>();

            foreach (Vim20.VirtualDeviceConfigSpec configSpec in deviceConfigSpecs)
            {
                if(configSpec.device is Vim20.VirtualDisk)
                {
                    if(configSpec.operation == Vim20.VirtualDeviceConfigSpecOperation.add)
                    {
                        int diskControllerKey = configSpec.device.key;

                        // A disk add is kept when the mapping holds its device key or that key
                        // minus 1000; e.g. key 2001 matches a mapping entry 2001 or 1001, and the
                        // file name below prefers the exact key when both exist.
                        if (!_diskMappings.ContainsKey(diskControllerKey) && !_diskMappings.ContainsKey(diskControllerKey - 1000))
                        {
                            // If the disk is not marked to attach then remove the spec
                            disksToRemove.Add(configSpec);
                        }
                        else
                        {
                            // The backing is cloned, so the device's own backing object stays
                            // untouched until the replacement is assigned below.
                            Vim20.VirtualDeviceFileBackingInfo deviceFileBackingInfo = (Vim20.VirtualDeviceFileBackingInfo)configSpec.device.backing.Clone();

                            if (deviceFileBackingInfo != null)
                            {
                                // Recorded only when the cloned backing is non-null, so rollback
                                // removes only disks that were given a mapped file name.
                                _devicesAdded.Add(configSpec);

                                // A raw disk mapping backing is replaced by a new flat version 2
                                // backing in persistent mode; none of its other fields carry over,
                                // only the file name set below.
                                if (deviceFileBackingInfo is Vim20.VirtualDiskRawDiskMappingVer1BackingInfo)
                                {
                                    deviceFileBackingInfo = new Vim20.VirtualDiskFlatVer2BackingInfo();
                                    ((Vim20.VirtualDiskFlatVer2BackingInfo)deviceFileBackingInfo).diskMode = Vim20.VirtualDiskMode.persistent.ToString();
                                }

                                // Take the backing info and insert the correct datastore name
                                string fileName = string.Format("[{0}]", (_diskMappings.ContainsKey(diskControllerKey) ? _diskMappings[diskControllerKey] : _diskMappings[diskControllerKey - 1000]));
                                // The file name is just the bracketed datastore, e.g. mapping
                                // value datastore1 gives "[datastore1]", with no path after it.
                                deviceFileBackingInfo.fileName = string.Copy(fileName);
                                // Replace the device backing info
                                configSpec.device.backing = deviceFileBackingInfo;
                            }
                        }
                    }
                    else if (configSpec.operation == Vim20.VirtualDeviceConfigSpecOperation.remove)
                    {
                        // Remove changes stay in the spec and are only recorded for rollback.
                        _devicesRemoved.Add(configSpec);
                    }
                }
            }

            foreach (Vim20.VirtualDeviceConfigSpec virtualDeviceConfigSpec in disksToRemove)
            {
                deviceConfigSpecs.Remove(virtualDeviceConfigSpec);
            }

            // Set the configSpec's device change array equal to our findings
            _configSpec.deviceChange = deviceConfigSpecs.ToArray();
        }

        protected override void MapNetworks()
        {
            if(_configSpec == null || _configSpec.deviceChange == null)
            {
                return;
            }

            // Make a copy to work with
            List<Vim20.VirtualDeviceConfigSpec> deviceConfigSpecs = new List<Vim20.VirtualDeviceConfigSpec>(_configSpec.deviceChange);
            // Same two-pass removal as in MapDisks, but a NIC add must match its device key
            // exactly, with no minus-1000 fallback.
            List<Vim20.VirtualDeviceConfigSpec> nicsToRemove = new List<Vim20.VirtualDeviceConfigSpec>();

            foreach (Vim20.VirtualDeviceConfigSpec configSpec in deviceConfigSpecs)
            {
                if(configSpec.device is Vim20.VirtualEthernetCard)
                {
                    if(configSpec.operation == Vim20.VirtualDeviceConfigSpecOperation.add)
                    {
                        int nicControllerKey = configSpec.device.key;

                        if (!_networkMappings.ContainsKey(nicControllerKey))
                        {
                            // If the NIC is not marked to attach then remove the spec
                            nicsToRemove.Add(configSpec);
                        }
                        else
                        {
                            // The backing is edited in place rather than cloned, so the device in
                            // the spec and the one in _devicesAdded both carry the mapped network
                            // name.
                            Vim20.VirtualEthernetCardNetworkBackingInfo nicBacking = (Vim20.VirtualEthernetCardNetworkBackingInfo)configSpec.device.backing;

                            _devicesAdded.Add(configSpec);
                            // E.g. a NIC with key 4000 and a mapping entry 4000 → "VM Network"
                            // gets deviceName "VM Network".
                            nicBacking.deviceName = _networkMappings[nicControllerKey];
                        }
                    }
                    else if (configSpec.operation == Vim20.VirtualDeviceConfigSpecOperation.remove)
                    {
                        _devicesRemoved.Add(configSpec);
                    }
                }
            }

            foreach (Vim20.VirtualDeviceConfigSpec configSpec in nicsToRemove)
            {
                deviceConfigSpecs.Remove(configSpec);
            }

            // Set the configSpec's device change array equal to our findings
            _configSpec.deviceChange = deviceConfigSpecs.ToArray();
        }

        protected override void SetDisplayName()
        {
            // Overwrites whatever name ConvertTo produced with the display name passed in.
            _configSpec.name = _displayName;
        }

        protected override void SetFiles()
        {            
            // DeviceConfigurator builds this class only when the original configuration is a
            // VMwareConfig, so the cast holds on that path; the original files object itself is
            // assigned, not a copy.
            Vim20.VirtualMachineFileInfo vmFileInfo = ((VMwareConfig)_originalConfiguration).VMConfig.files;
            _configSpec.files = vmFileInfo;
        }

        public override void ConvertToOriginalConfigSpec()
        {
            // Replaces the pending spec; Execute must be called afterwards to send it.
            _configSpec = ConvertToOriginalConfiguration();
        }

        #endregion Methods 

        #region Private Methods (3) 

        private Vim20.VirtualMachineConfigSpec ConvertToOriginalConfiguration()
        {
            // Every setting comes from the original config info, so the rollback spec restores
            // those values as a whole rather than undoing only the mapped changes.
            Vim20.VirtualMachineConfigInfo info = ((VMwareConfig)_originalConfiguration).VMConfig;

            Vim20.VirtualMachineConfigSpec configSpec = new Vim20.VirtualMachineConfigSpec()
            {
                annotation = info.annotation,
                consolePreferences = info.consolePreferences,
                cpuAffinity = info.cpuAffinity,
                cpuAllocation = info.cpuAllocation,
                files = info.files,
                flags = info.flags,
                guestId = info.guestId,
                memoryAffinity = info.memoryAffinity,
                memoryAllocation = info.memoryAllocation,
                memoryMB = info.hardware.memoryMB,
                memoryMBSpecified = true,
                name = info.name,
                networkShaper = info.networkShaper,
                numCPUs = info.hardware.numCPU,
                numCPUsSpecified = true,
                powerOpInfo = info.defaultPowerOps,
                tools = info.tools,
                deviceChange = AddAndRemoveDevices().ToArray()
            };

            // Each HostCpuIdInfo in the original mask is wrapped in its own
            // VirtualMachineCpuIdInfoSpec; a null mask yields an empty array.
            List<Vim20.VirtualMachineCpuIdInfoSpec> cpuInfoList = new List<Vim20.VirtualMachineCpuIdInfoSpec>();

            if(info.cpuFeatureMask != null)
            {
                foreach (Vim20.HostCpuIdInfo hostCpuIdInfo in info.cpuFeatureMask)
                {
                    Vim20.VirtualMachineCpuIdInfoSpec cpuIdInfoSpec = new Vim20.VirtualMachineCpuIdInfoSpec
                                                                    {
                                                                        info = hostCpuIdInfo
                                                                    };
                    cpuInfoList.Add(cpuIdInfoSpec);
                }
            }
            configSpec.cpuFeatureMask = cpuInfoList.ToArray();

            // A shallow copy: the new array holds the same OptionValue objects as the original
            // config.
            configSpec.extraConfig = new Vim20.OptionValue[info.extraConfig.Length];
            System.Array.Copy(info.extraConfig, configSpec.extraConfig, info.extraConfig.Length);

            return configSpec;
        }

        private List<Vim20.VirtualDeviceConfigSpec> AddAndRemoveDevices()
        {
            // Inverts the recorded changes: every device added during mapping is removed and every
            // device removed is added back, with the new removes placed ahead of the adds.
            List<Vim20.VirtualDeviceConfigSpec> deviceConfigSpecs = new List<Vim20.VirtualDeviceConfigSpec>();

            foreach (Vim20.VirtualDeviceConfigSpec deviceConfigSpec in _devicesAdded)
            {
                Vim20.VirtualDevice virtualDevice = deviceConfigSpec.device;
                deviceConfigSpecs.Add(RemoveDevice(virtualDevice));
            }

            foreach (Vim20.VirtualDeviceConfigSpec deviceConfigSpec in _devicesRemoved)
            {
                Vim20.VirtualDevice virtualDevice = deviceConfigSpec.device;
                deviceConfigSpecs.Add(AddDevice(virtualDevice));
            }

            return deviceConfigSpecs;
        }

        /// <summary>
        /// Disks get the destroy file operation; for any other device fileOperationSpecified is
        /// false, so under the XmlSerializer Specified convention the destroy value is not sent.
        /// </summary>
        private static Vim20.VirtualDeviceConfigSpec RemoveDevice(Vim20.VirtualDevice virtualDevice)
        {
            bool removeFile = false;

            if (virtualDevice is Vim20.VirtualDisk)
            {
                removeFile = true;
            }

            Vim20.VirtualDeviceConfigSpec deviceConfigSpec = new Vim20.VirtualDeviceConfigSpec
                                                           {
                                                               operation =
                                                                   Vim20.VirtualDeviceConfigSpecOperation.remove,
                                                               operationSpecified = true,
                                                               fileOperation = Vim20.VirtualDeviceConfigSpecFileOperation.destroy,
                                                               fileOperationSpecified = removeFile,
                                                               device = virtualDevice
                                                           };
            return deviceConfigSpec;
        }

        /// <summary>
        /// fileOperationSpecified is false, so the create value is not sent and the device is added
        /// back with no file operation.
        /// </summary>
        private static Vim20.VirtualDeviceConfigSpec AddDevice(Vim20.VirtualDevice virtualDevice)
        {
            Vim20.VirtualDeviceConfigSpec deviceConfigSpec = new Vim20.VirtualDeviceConfigSpec
            {
                operation =
                    Vim20.VirtualDeviceConfigSpecOperation.add,
                operationSpecified = true,
                fileOperation = Vim20.VirtualDeviceConfigSpecFileOperation.create,
                fileOperationSpecified = false,
                device = virtualDevice
            };
            return deviceConfigSpec;
        }

        #endregion Private Methods 

    }
}
