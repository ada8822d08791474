using System.Collections.Generic;
using System.Linq;
using Vim = Zalvitec.Vmware.Vim20;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
    internal class DeviceConfigurator20 : DeviceConfiguratorBase
    {
        #region Fields (3) 

        private readonly List<Vim.VirtualDeviceConfigSpec> _devicesAdded =
            new List<Vim.VirtualDeviceConfigSpec>();
        private readonly List<Vim.VirtualDeviceConfigSpec> _devicesRemoved =
            new List<Vim.VirtualDeviceConfigSpec>();
        private Vim.VirtualMachineConfigSpec _configSpec;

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
            return VimVirtualMachineManager.ReconfigureVm(_vmMoRef, _configSpec, _connectionDto);
        }

        // Protected Methods (6) 

        protected override void ConvertToNewConfigSpec()
        {
            List<int> filteredKeys = new List<int>(_diskMappings.Keys);
            filteredKeys.AddRange(_networkMappings.Keys);
            _configSpec = VMwareVirtualMachineDeviceManager.ConvertTo(_configurationToChangeTo, _originalConfiguration, filteredKeys) as Vim.VirtualMachineConfigSpec;
        }

        protected override void MapDisks()
        {
            if(_configSpec == null || _configSpec.deviceChange == null)
            {
                return;
            }

            // Make a copy to work with
            List<Vim.VirtualDeviceConfigSpec> deviceConfigSpecs = new List<Vim.VirtualDeviceConfigSpec>(_configSpec.deviceChange);
            List<Vim.VirtualDeviceConfigSpec> disksToRemove = new List<Vim.VirtualDeviceConfigSpec>();

            foreach (Vim.VirtualDeviceConfigSpec configSpec in deviceConfigSpecs)
            {
                if(configSpec.device is Vim.VirtualDisk)
                {
                    if(configSpec.operation == Vim.VirtualDeviceConfigSpecOperation.add)
                    {
                        int diskControllerKey = configSpec.device.key;

                        if (!_diskMappings.ContainsKey(diskControllerKey) && !_diskMappings.ContainsKey(diskControllerKey - 1000))
                        {
                            // If the disk is not marked to attach then remove the spec
                            disksToRemove.Add(configSpec);
                        }
                        else
                        {
                            Vim.VirtualDeviceFileBackingInfo deviceFileBackingInfo = (Vim.VirtualDeviceFileBackingInfo)configSpec.device.backing.Clone();

                            if (deviceFileBackingInfo != null)
                            {
                                _devicesAdded.Add(configSpec);

                                if (deviceFileBackingInfo is Vim.VirtualDiskRawDiskMappingVer1BackingInfo)
                                {
                                    deviceFileBackingInfo = new Vim.VirtualDiskFlatVer2BackingInfo();
                                    deviceFileBackingInfo.diskMode = Vim.VirtualDiskMode.persistent.ToString();
                                }

                                // Take the backing info and insert the correct datastore name
                                string fileName = string.Format("[{0}]", (_diskMappings[diskControllerKey]));
                                deviceFileBackingInfo.fileName = string.Copy(fileName);
                                // Replace the device backing info
                                configSpec.device.backing = deviceFileBackingInfo;
                            }
                        }
                    }
                    else if (configSpec.operation == Vim.VirtualDeviceConfigSpecOperation.remove)
                    {
                        _devicesRemoved.Add(configSpec);
                    }
                }
            }

            foreach (Vim.VirtualDeviceConfigSpec virtualDeviceConfigSpec in disksToRemove)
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
            List<Vim.VirtualDeviceConfigSpec> deviceConfigSpecs = new List<Vim.VirtualDeviceConfigSpec>(_configSpec.deviceChange);
            List<Vim.VirtualDeviceConfigSpec> nicsToRemove = new List<Vim.VirtualDeviceConfigSpec>();

            foreach (Vim.VirtualDeviceConfigSpec configSpec in deviceConfigSpecs)
            {
                if(configSpec.device is Vim.VirtualEthernetCard)
                {
                    if(configSpec.operation == Vim.VirtualDeviceConfigSpecOperation.add)
                    {
                        int nicControllerKey = configSpec.device.key;

                        if (!_networkMappings.ContainsKey(nicControllerKey))
                        {
                            // If the NIC is not marked to attach then remove the spec
                            nicsToRemove.Add(configSpec);
                        }
                        else
                        {
                            Vim.VirtualEthernetCardNetworkBackingInfo nicBacking = (Vim.VirtualEthernetCardNetworkBackingInfo)configSpec.device.backing;

                            _devicesAdded.Add(configSpec);
                            nicBacking.deviceName = _networkMappings[nicControllerKey];
                        }
                    }
                    else if (configSpec.operation == Vim.VirtualDeviceConfigSpecOperation.remove)
                    {
                        _devicesRemoved.Add(configSpec);
                    }
                }
            }

            foreach (Vim.VirtualDeviceConfigSpec configSpec in nicsToRemove)
            {
                deviceConfigSpecs.Remove(configSpec);
            }

            // Set the configSpec's device change array equal to our findings
            _configSpec.deviceChange = deviceConfigSpecs.ToArray();
        }

        protected override void SetDisplayName()
        {
            _configSpec.name = _displayName;
        }

        protected override void SetFiles()
        {            
            Vim.VirtualMachineFileInfo vmFileInfo = ((VMwareConfig)_originalConfiguration).VMConfig.files;
            _configSpec.files = vmFileInfo;
        }

        public override void ConvertToOriginalConfigSpec()
        {
            _configSpec = ConvertToOriginalConfiguration();
        }

        #endregion Methods 

        #region Private Methods (3) 

        private Vim.VirtualMachineConfigSpec ConvertToOriginalConfiguration()
        {
            Vim.VirtualMachineConfigInfo info = ((VMwareConfig)_originalConfiguration).VMConfig;

            Vim.VirtualMachineConfigSpec configSpec = new Vim.VirtualMachineConfigSpec()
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

            List<Vim.VirtualMachineCpuIdInfoSpec> cpuInfoList = new List<Vim.VirtualMachineCpuIdInfoSpec>();

            if(info.cpuFeatureMask != null)
            {
                foreach (Vim.HostCpuIdInfo hostCpuIdInfo in info.cpuFeatureMask)
                {
                    Vim.VirtualMachineCpuIdInfoSpec cpuIdInfoSpec = new Vim.VirtualMachineCpuIdInfoSpec
                                                                    {
                                                                        info = hostCpuIdInfo
                                                                    };
                    cpuInfoList.Add(cpuIdInfoSpec);
                }
            }
            configSpec.cpuFeatureMask = cpuInfoList.ToArray();

            configSpec.extraConfig = new Vim.OptionValue[info.extraConfig.Length];
            System.Array.Copy(info.extraConfig, configSpec.extraConfig, info.extraConfig.Length);

            return configSpec;
        }

        private List<Vim.VirtualDeviceConfigSpec> AddAndRemoveDevices()
        {
            List<Vim.VirtualDeviceConfigSpec> deviceConfigSpecs = new List<Vim.VirtualDeviceConfigSpec>();

            foreach (Vim.VirtualDeviceConfigSpec deviceConfigSpec in _devicesAdded)
            {
                Vim.VirtualDevice virtualDevice = deviceConfigSpec.device;
                deviceConfigSpecs.Add(RemoveDevice(virtualDevice));
            }

            foreach (Vim.VirtualDeviceConfigSpec deviceConfigSpec in _devicesRemoved)
            {
                Vim.VirtualDevice virtualDevice = deviceConfigSpec.device;
                deviceConfigSpecs.Add(AddDevice(virtualDevice));
            }

            return deviceConfigSpecs;
        }

        private static Vim.VirtualDeviceConfigSpec RemoveDevice(Vim.VirtualDevice virtualDevice)
        {
            bool removeFile = false;

            if (virtualDevice is Vim.VirtualDisk)
            {
                removeFile = true;
            }

            Vim.VirtualDeviceConfigSpec deviceConfigSpec = new Vim.VirtualDeviceConfigSpec
                                                           {
                                                               operation =
                                                                   Vim.VirtualDeviceConfigSpecOperation.remove,
                                                               operationSpecified = true,
                                                               fileOperation = Vim.VirtualDeviceConfigSpecFileOperation.destroy,
                                                               fileOperationSpecified = removeFile,
                                                               device = virtualDevice
                                                           };
            return deviceConfigSpec;
        }

        private static Vim.VirtualDeviceConfigSpec AddDevice(Vim.VirtualDevice virtualDevice)
        {
            Vim.VirtualDeviceConfigSpec deviceConfigSpec = new Vim.VirtualDeviceConfigSpec
            {
                operation =
                    Vim.VirtualDeviceConfigSpecOperation.add,
                operationSpecified = true,
                fileOperation = Vim.VirtualDeviceConfigSpecFileOperation.create,
                fileOperationSpecified = false,
                device = virtualDevice
            };
            return deviceConfigSpec;
        }

        #endregion Private Methods 

    }
}
