/*
 * Builds VMware virtual machine configuration specs from an existing VM's configuration, for three
 * SDK namespaces (Vim20, Vim40, Vim50) chosen by the runtime type of an IVirtualMachineConfig:
 * VMwareConfig, VMwareConfig40 or VMwareConfig50. An instance wraps one config and copies its
 * settings into a new spec of the same version, with GetVirtualDeviceSpecs turning each existing
 * device into a device change through AddVirtualDevice. Static members dispatch on config types to
 * GetConvertedVmConfigSpec20/40/50, which build a spec for a target version from a source of any
 * of the three versions. DisableNetworks builds edit specs that disconnect Ethernet cards, and
 * MapNetworks rewrites or drops Ethernet card additions in a finished spec using a
 * device-key-to-network-name map. Any config type other than the three listed ends in
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zalvitec.Vmware.Vim20;
using Zalvitec.ixleVan.Facade;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.Logging;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
    public partial class VMwareVirtualMachineDeviceManager : IVirtualMachineDeviceManager
    {
        /// <summary>
        /// The configuration this instance reads from, set once in the constructor; its runtime
        /// type decides which SDK version every instance member works with.
        /// </summary>
        private readonly IVirtualMachineConfig _virtualMachineConfig;

        public IVirtualMachineConfig VirtualMachineConfig
        {
            get
            {
                return _virtualMachineConfig;
            }
        }

        /// <summary>
        /// Maps the stored config's runtime type to a version string, for example "4.0" for a
        /// VMwareConfig40. A null config, or any other type, fails all three is tests and throws
        /// NotSupportedException.
        /// </summary>
        public string VimVersion
        {
            get
            {
                if (_virtualMachineConfig is VMwareConfig)
                {
                    return "2.0";
                } else if (_virtualMachineConfig is VMwareConfig40)
                {
                    return "4.0";
                } else if (_virtualMachineConfig is VMwareConfig50)
                {
                    return "5.0";
                }
                else
                {
                    throw new NotSupportedException();
                }
            }
        }

        /// <summary>
        /// There is no null check here, so a null config is stored and only shows up later as
        /// NotSupportedException from VimVersion or RetrieveNewVirtualMachineSpecs.
        /// </summary>
        public VMwareVirtualMachineDeviceManager(IVirtualMachineConfig virtualMachineConfig)
        {
            this._virtualMachineConfig = virtualMachineConfig;
        }

        /// <summary>
        /// Returns a Vim20, Vim40 or Vim50 VirtualMachineConfigSpec typed as object, always the
        /// same version as the stored config, so callers must cast to the spec type that matches
        /// VimVersion. The result copies the source VM's settings and holds one device change per
        /// existing device.
        /// </summary>
        public object RetrieveNewVirtualMachineSpecs()
        {
            if (_virtualMachineConfig is VMwareConfig)
            {
                return GetVmConfigSpec20();
            }
            else if (_virtualMachineConfig is VMwareConfig40)
            {
                return GetVmConfigSpec40();
            }
            else if (_virtualMachineConfig is VMwareConfig50)
            {
                return GetVmConfigSpec50();
            }
            else
            {
                throw new NotSupportedException("Cannot convert.");
            }
        }

        #region Private methods

        /// <summary>
        /// Copies a Vim20 VM configuration into a new spec. The cast on the next line cannot fail,
        /// because RetrieveNewVirtualMachineSpecs calls this method only after its is VMwareConfig
        /// test succeeds. Most settings are assigned directly from the source rather than rebuilt.
        /// </summary>
        private VirtualMachineConfigSpec GetVmConfigSpec20()
        {
            VirtualMachineConfigInfo sourceVmConfigInfo = ((VMwareConfig)_virtualMachineConfig).VMConfig;
            VirtualMachineConfigSpec newVmConfigSpecs = new VirtualMachineConfigSpec();
            List<VirtualMachineCpuIdInfoSpec> cpuFeatures = new List<VirtualMachineCpuIdInfoSpec>();
            // A null cpuFeatureMask leaves the list empty, so the spec gets an empty array, not
            // null. Otherwise each HostCpuIdInfo is wrapped as it is; for example, three mask
            // entries give three VirtualMachineCpuIdInfoSpec items in the same order.
            if (sourceVmConfigInfo.cpuFeatureMask != null)
            {
                foreach (HostCpuIdInfo hostCpuIdInfo in sourceVmConfigInfo.cpuFeatureMask)
                {
                    VirtualMachineCpuIdInfoSpec temp = new VirtualMachineCpuIdInfoSpec();

                    temp.info = hostCpuIdInfo;
                    cpuFeatures.Add(temp);
                }
            }

            newVmConfigSpecs.cpuFeatureMask = cpuFeatures.ToArray();

            // Create new extraConfig list with the same capacity and copy over.
            newVmConfigSpecs.extraConfig = new OptionValue[sourceVmConfigInfo.extraConfig.Length];
            // extraConfig must be non-null, because its Length is read directly. The new array has
            // the same length and receives the source elements in the same order.
            Array.Copy(sourceVmConfigInfo.extraConfig, newVmConfigSpecs.extraConfig, sourceVmConfigInfo.extraConfig.Length);

            // Yields one device change per entry in hardware.device, in the same order, each
            // produced by AddVirtualDevice.
            List<VirtualDeviceConfigSpec> virtualDeviceSpecs = this.GetVirtualDeviceSpecs(sourceVmConfigInfo);

            if (virtualDeviceSpecs != null)
            {
                newVmConfigSpecs.deviceChange = virtualDeviceSpecs.ToArray();
            }

            newVmConfigSpecs.annotation = sourceVmConfigInfo.annotation;
            newVmConfigSpecs.consolePreferences = sourceVmConfigInfo.consolePreferences;
            newVmConfigSpecs.cpuAffinity = sourceVmConfigInfo.cpuAffinity;
            newVmConfigSpecs.cpuAllocation = sourceVmConfigInfo.cpuAllocation;
            newVmConfigSpecs.files = sourceVmConfigInfo.files;
            newVmConfigSpecs.flags = sourceVmConfigInfo.flags;
            newVmConfigSpecs.guestId = sourceVmConfigInfo.guestId;
            newVmConfigSpecs.memoryAffinity = sourceVmConfigInfo.memoryAffinity;
            newVmConfigSpecs.memoryAllocation = sourceVmConfigInfo.memoryAllocation;
            // Memory size and CPU count come from the hardware section, not the top level. Their
            // Specified flags are set to true unconditionally, so these two values are always part
            // of the spec.
            newVmConfigSpecs.memoryMB = sourceVmConfigInfo.hardware.memoryMB;
            newVmConfigSpecs.memoryMBSpecified = true;
            newVmConfigSpecs.name = sourceVmConfigInfo.name;
            newVmConfigSpecs.networkShaper = sourceVmConfigInfo.networkShaper;
            newVmConfigSpecs.numCPUs = sourceVmConfigInfo.hardware.numCPU;
            newVmConfigSpecs.numCPUsSpecified = true;
            // The source's defaultPowerOps is stored under the spec's powerOpInfo name.
            newVmConfigSpecs.powerOpInfo = sourceVmConfigInfo.defaultPowerOps;
            newVmConfigSpecs.tools = sourceVmConfigInfo.tools;

            return newVmConfigSpecs;
        }

        /// <summary>
        /// Vim40 counterpart of GetVmConfigSpec20. It follows the same copying steps and then adds
        /// the fields handled only from 4.0 on. It is only called when the stored config is a
        /// VMwareConfig40.
        /// </summary>
        private Zalvitec.Vmware.Vim40.VirtualMachineConfigSpec GetVmConfigSpec40()
        {
            Zalvitec.Vmware.Vim40.VirtualMachineConfigInfo sourceVmConfigInfo = ((VMwareConfig40)_virtualMachineConfig).VMConfig;

            Zalvitec.Vmware.Vim40.VirtualMachineConfigSpec newVmConfigSpecs =
                new Zalvitec.Vmware.Vim40.VirtualMachineConfigSpec();

            List<Zalvitec.Vmware.Vim40.VirtualMachineCpuIdInfoSpec> cpuFeatures =
                new List<Zalvitec.Vmware.Vim40.VirtualMachineCpuIdInfoSpec>();

            // As in the 2.0 path, a null mask gives an empty array, and each host entry becomes
            // one spec entry.
            if (sourceVmConfigInfo.cpuFeatureMask != null)
            {
                foreach (Zalvitec.Vmware.Vim40.HostCpuIdInfo hostCpuIdInfo in sourceVmConfigInfo.cpuFeatureMask)
                {
                    Zalvitec.Vmware.Vim40.VirtualMachineCpuIdInfoSpec temp = new Zalvitec.Vmware.Vim40.VirtualMachineCpuIdInfoSpec();
                    
                    temp.info = hostCpuIdInfo;
                    cpuFeatures.Add(temp);
                }
            }

            newVmConfigSpecs.cpuFeatureMask = cpuFeatures.ToArray();

            // Create new extraConfig list with the same capacity and copy over.
            newVmConfigSpecs.extraConfig = new Zalvitec.Vmware.Vim40.OptionValue[sourceVmConfigInfo.extraConfig.Length];
            // The same length rule applies here: a null source extraConfig throws when its Length
            // is read.
            Array.Copy(sourceVmConfigInfo.extraConfig, newVmConfigSpecs.extraConfig, sourceVmConfigInfo.extraConfig.Length);

            List<Zalvitec.Vmware.Vim40.VirtualDeviceConfigSpec> virtualDeviceSpecs = this.GetVirtualDeviceSpecs(sourceVmConfigInfo);

            if (virtualDeviceSpecs != null)
            {
                newVmConfigSpecs.deviceChange = virtualDeviceSpecs.ToArray();
            }

            newVmConfigSpecs.annotation = sourceVmConfigInfo.annotation;
            newVmConfigSpecs.consolePreferences = sourceVmConfigInfo.consolePreferences;
            newVmConfigSpecs.cpuAffinity = sourceVmConfigInfo.cpuAffinity;
            newVmConfigSpecs.cpuAllocation = sourceVmConfigInfo.cpuAllocation;
            newVmConfigSpecs.files = sourceVmConfigInfo.files;
            newVmConfigSpecs.flags = sourceVmConfigInfo.flags;
            newVmConfigSpecs.guestId = sourceVmConfigInfo.guestId;
            newVmConfigSpecs.memoryAffinity = sourceVmConfigInfo.memoryAffinity;
            newVmConfigSpecs.memoryAllocation = sourceVmConfigInfo.memoryAllocation;
            newVmConfigSpecs.memoryMB = sourceVmConfigInfo.hardware.memoryMB;
            newVmConfigSpecs.memoryMBSpecified = true;
            newVmConfigSpecs.name = sourceVmConfigInfo.name;
            newVmConfigSpecs.networkShaper = sourceVmConfigInfo.networkShaper;
            newVmConfigSpecs.numCPUs = sourceVmConfigInfo.hardware.numCPU;
            newVmConfigSpecs.numCPUsSpecified = true;
            newVmConfigSpecs.powerOpInfo = sourceVmConfigInfo.defaultPowerOps;
            newVmConfigSpecs.tools = sourceVmConfigInfo.tools;

            // 4.0
            newVmConfigSpecs.changeTrackingEnabled = sourceVmConfigInfo.changeTrackingEnabled;
            // The Specified flag is copied rather than forced to true, so change tracking is
            // carried only when the source config marked it as set. The version and
            // alternateGuestName fields are then copied directly.
            newVmConfigSpecs.changeTrackingEnabledSpecified = sourceVmConfigInfo.changeTrackingEnabledSpecified;
            newVmConfigSpecs.version = sourceVmConfigInfo.version;
            newVmConfigSpecs.alternateGuestName = sourceVmConfigInfo.alternateGuestName;

            return newVmConfigSpecs;
        }

        /// <summary>
        /// Vim50 counterpart with the same steps, plus the same four extra fields as the 4.0 path.
        /// No other fields are copied.
        /// </summary>
        private Zalvitec.Vmware.Vim50.VirtualMachineConfigSpec GetVmConfigSpec50()
        {
            Zalvitec.Vmware.Vim50.VirtualMachineConfigInfo sourceVmConfigInfo = ((VMwareConfig50)_virtualMachineConfig).VMConfig;

            Zalvitec.Vmware.Vim50.VirtualMachineConfigSpec newVmConfigSpecs =
                new Zalvitec.Vmware.Vim50.VirtualMachineConfigSpec();

            List<Zalvitec.Vmware.Vim50.VirtualMachineCpuIdInfoSpec> cpuFeatures =
                new List<Zalvitec.Vmware.Vim50.VirtualMachineCpuIdInfoSpec>();

            if (sourceVmConfigInfo.cpuFeatureMask != null)
            {
                foreach (Zalvitec.Vmware.Vim50.HostCpuIdInfo hostCpuIdInfo in sourceVmConfigInfo.cpuFeatureMask)
                {
                    Zalvitec.Vmware.Vim50.VirtualMachineCpuIdInfoSpec temp = new Zalvitec.Vmware.Vim50.VirtualMachineCpuIdInfoSpec();
                    
                    temp.info = hostCpuIdInfo;
                    cpuFeatures.Add(temp);
                }
            }

            newVmConfigSpecs.cpuFeatureMask = cpuFeatures.ToArray();

            // Create new extraConfig list with the same capacity and copy over.
            newVmConfigSpecs.extraConfig = new Zalvitec.Vmware.Vim50.OptionValue[sourceVmConfigInfo.extraConfig.Length];
            Array.Copy(sourceVmConfigInfo.extraConfig, newVmConfigSpecs.extraConfig, sourceVmConfigInfo.extraConfig.Length);

            List<Zalvitec.Vmware.Vim50.VirtualDeviceConfigSpec> virtualDeviceSpecs = this.GetVirtualDeviceSpecs(sourceVmConfigInfo);

            if (virtualDeviceSpecs != null)
            {
                newVmConfigSpecs.deviceChange = virtualDeviceSpecs.ToArray();
            }

            newVmConfigSpecs.annotation = sourceVmConfigInfo.annotation;
            newVmConfigSpecs.consolePreferences = sourceVmConfigInfo.consolePreferences;
            newVmConfigSpecs.cpuAffinity = sourceVmConfigInfo.cpuAffinity;
            newVmConfigSpecs.cpuAllocation = sourceVmConfigInfo.cpuAllocation;
            newVmConfigSpecs.files = sourceVmConfigInfo.files;
            newVmConfigSpecs.flags = sourceVmConfigInfo.flags;
            newVmConfigSpecs.guestId = sourceVmConfigInfo.guestId;
            newVmConfigSpecs.memoryAffinity = sourceVmConfigInfo.memoryAffinity;
            newVmConfigSpecs.memoryAllocation = sourceVmConfigInfo.memoryAllocation;
            newVmConfigSpecs.memoryMB = sourceVmConfigInfo.hardware.memoryMB;
            newVmConfigSpecs.memoryMBSpecified = true;
            newVmConfigSpecs.name = sourceVmConfigInfo.name;
            newVmConfigSpecs.networkShaper = sourceVmConfigInfo.networkShaper;
            newVmConfigSpecs.numCPUs = sourceVmConfigInfo.hardware.numCPU;
            newVmConfigSpecs.numCPUsSpecified = true;
            newVmConfigSpecs.powerOpInfo = sourceVmConfigInfo.defaultPowerOps;
            newVmConfigSpecs.tools = sourceVmConfigInfo.tools;

            // 4.0
            newVmConfigSpecs.changeTrackingEnabled = sourceVmConfigInfo.changeTrackingEnabled;
            // As in the 4.0 path, change tracking is carried only if the source marked it as
            // specified.
            newVmConfigSpecs.changeTrackingEnabledSpecified = sourceVmConfigInfo.changeTrackingEnabledSpecified;
            newVmConfigSpecs.version = sourceVmConfigInfo.version;
            newVmConfigSpecs.alternateGuestName = sourceVmConfigInfo.alternateGuestName;

            return newVmConfigSpecs;
        }

        /// <summary>
        /// Walks hardware.device in order and adds the result of AddVirtualDevice for each entry,
        /// so five devices give five specs. An empty array gives an empty list, never null, while a
        /// null device array throws when enumerated.
        /// </summary>
        private List<VirtualDeviceConfigSpec> GetVirtualDeviceSpecs(VirtualMachineConfigInfo sourceVmConfigInfo)
        {
            List<VirtualDeviceConfigSpec> virtualDeviceSpecs = new List<VirtualDeviceConfigSpec>();

            foreach (VirtualDevice sourceVirtualDevice in sourceVmConfigInfo.hardware.device)
            {
                virtualDeviceSpecs.Add(AddVirtualDevice(sourceVirtualDevice));
            }

            return virtualDeviceSpecs;
        }

        /// <summary>
        /// Same walk for Vim40 devices. The AddVirtualDevice overload is picked by the device's
        /// static Vim40 type.
        /// </summary>
        private List<Zalvitec.Vmware.Vim40.VirtualDeviceConfigSpec> GetVirtualDeviceSpecs(Zalvitec.Vmware.Vim40.VirtualMachineConfigInfo sourceVmConfigInfo)
        {
            List<Zalvitec.Vmware.Vim40.VirtualDeviceConfigSpec> virtualDeviceSpecs =
                new List<Zalvitec.Vmware.Vim40.VirtualDeviceConfigSpec>();
            foreach (Zalvitec.Vmware.Vim40.VirtualDevice sourceVirtualDevice in sourceVmConfigInfo.hardware.device)
            {
                virtualDeviceSpecs.Add(AddVirtualDevice(sourceVirtualDevice));
            }

            return virtualDeviceSpecs;
        }

        /// <summary>
        /// Same walk for Vim50 devices. The AddVirtualDevice overload is picked by the device's
        /// static Vim50 type.
        /// </summary>
        private List<Zalvitec.Vmware.Vim50.VirtualDeviceConfigSpec> GetVirtualDeviceSpecs(Zalvitec.Vmware.Vim50.VirtualMachineConfigInfo sourceVmConfigInfo)
        {
            List<Zalvitec.Vmware.Vim50.VirtualDeviceConfigSpec> virtualDeviceSpecs =
                new List<Zalvitec.Vmware.Vim50.VirtualDeviceConfigSpec>();
            foreach (Zalvitec.Vmware.Vim50.VirtualDevice sourceVirtualDevice in sourceVmConfigInfo.hardware.device)
            {
                virtualDeviceSpecs.Add(AddVirtualDevice(sourceVirtualDevice));
            }

            return virtualDeviceSpecs;
        }
        #endregion

        #region Static methods
        /// <summary>
        /// Produces a Vim20 spec from a config of any of the three versions, passing no target
        /// config and no device mappings. The as cast's static type picks the
        /// GetConvertedVmConfigSpec20 overload, and the preceding is test guarantees the cast
        /// result is non-null.
        /// </summary>
        public static VirtualMachineConfigSpec RetrieveNewVirtualMachineSpecs20(IVirtualMachineConfig virtualMachineConfig)
        {
            if (virtualMachineConfig is VMwareConfig)
            {
                return GetConvertedVmConfigSpec20(virtualMachineConfig as VMwareConfig, null, null);
            }
            else if (virtualMachineConfig is VMwareConfig40)
            {
                return GetConvertedVmConfigSpec20(virtualMachineConfig as VMwareConfig40, null, null);
            }
            else if (virtualMachineConfig is VMwareConfig50)
            {
                return GetConvertedVmConfigSpec20(virtualMachineConfig as VMwareConfig50, null, null);
            }
            else
            {
                throw new NotSupportedException("Cannot convert.");
            }
        }

        /// <summary>
        /// Same dispatch as RetrieveNewVirtualMachineSpecs20, but always yields a Vim40 spec,
        /// whatever the source version.
        /// </summary>
        public static Zalvitec.Vmware.Vim40.VirtualMachineConfigSpec RetrieveNewVirtualMachineSpecs40(IVirtualMachineConfig virtualMachineConfig)
        {
            if (virtualMachineConfig is VMwareConfig)
            {
                return GetConvertedVmConfigSpec40(virtualMachineConfig as VMwareConfig, null, null);
            }
            else if (virtualMachineConfig is VMwareConfig40)
            {
                return GetConvertedVmConfigSpec40(virtualMachineConfig as VMwareConfig40, null, null);
            }
            else if (virtualMachineConfig is VMwareConfig50)
            {
                return GetConvertedVmConfigSpec40(virtualMachineConfig as VMwareConfig50, null, null);
            }
            else
            {
                throw new NotSupportedException("Cannot convert.");
            }
        }

        /// <summary>
        /// Same dispatch, but always yields a Vim50 spec; null or other config types throw
        /// NotSupportedException.
        /// </summary>
        public static Zalvitec.Vmware.Vim50.VirtualMachineConfigSpec RetrieveNewVirtualMachineSpecs50(IVirtualMachineConfig virtualMachineConfig)
        {
            if (virtualMachineConfig is VMwareConfig)
            {
                return GetConvertedVmConfigSpec50(virtualMachineConfig as VMwareConfig, null, null);
            }
            else if (virtualMachineConfig is VMwareConfig40)
            {
                return GetConvertedVmConfigSpec50(virtualMachineConfig as VMwareConfig40, null, null);
            }
            else if (virtualMachineConfig is VMwareConfig50)
            {
                return GetConvertedVmConfigSpec50(virtualMachineConfig as VMwareConfig50, null, null);
            }
            else
            {
                throw new NotSupportedException("Cannot convert.");
            }
        }

        /// <summary>
        /// Checks all nine source/target pairings. The target's type chooses which
        /// GetConvertedVmConfigSpec method runs and therefore the returned spec type, while the
        /// source's type chooses the overload. For example, a VMwareConfig40 source with a
        /// VMwareConfig50 target calls GetConvertedVmConfigSpec50 and returns a Vim50 spec.
        /// deviceMappings is passed through unchanged. A null on either side matches no branch and
        /// throws.
        /// </summary>
        public static object ConvertTo(IVirtualMachineConfig sourceVirtualMachineConfig, IVirtualMachineConfig targetVirtualMachineConfig, List<Int32> deviceMappings)
        {
            if (sourceVirtualMachineConfig is VMwareConfig && targetVirtualMachineConfig is VMwareConfig)
            {
                return GetConvertedVmConfigSpec20(sourceVirtualMachineConfig as VMwareConfig, targetVirtualMachineConfig as VMwareConfig, deviceMappings);
            }
            else if (sourceVirtualMachineConfig is VMwareConfig && targetVirtualMachineConfig is VMwareConfig40)
            {
                return GetConvertedVmConfigSpec40(sourceVirtualMachineConfig as VMwareConfig, targetVirtualMachineConfig as VMwareConfig40, deviceMappings);
            }
            else if (sourceVirtualMachineConfig is VMwareConfig && targetVirtualMachineConfig is VMwareConfig50)
            {
                return GetConvertedVmConfigSpec50(sourceVirtualMachineConfig as VMwareConfig, targetVirtualMachineConfig as VMwareConfig50, deviceMappings);
            }
            else if (sourceVirtualMachineConfig is VMwareConfig40 && targetVirtualMachineConfig is VMwareConfig)
            {
                return GetConvertedVmConfigSpec20(sourceVirtualMachineConfig as VMwareConfig40, targetVirtualMachineConfig as VMwareConfig, deviceMappings);
            }
            else if (sourceVirtualMachineConfig is VMwareConfig40 && targetVirtualMachineConfig is VMwareConfig40)
            {
                return GetConvertedVmConfigSpec40(sourceVirtualMachineConfig as VMwareConfig40, targetVirtualMachineConfig as VMwareConfig40, deviceMappings);
            }
            else if (sourceVirtualMachineConfig is VMwareConfig40 && targetVirtualMachineConfig is VMwareConfig50)
            {
                return GetConvertedVmConfigSpec50(sourceVirtualMachineConfig as VMwareConfig40, targetVirtualMachineConfig as VMwareConfig50, deviceMappings);
            }
            else if (sourceVirtualMachineConfig is VMwareConfig50 && targetVirtualMachineConfig is VMwareConfig)
            {
                return GetConvertedVmConfigSpec20(sourceVirtualMachineConfig as VMwareConfig50, targetVirtualMachineConfig as VMwareConfig, deviceMappings);
            }
            else if (sourceVirtualMachineConfig is VMwareConfig50 && targetVirtualMachineConfig is VMwareConfig40)
            {
                return GetConvertedVmConfigSpec40(sourceVirtualMachineConfig as VMwareConfig50, targetVirtualMachineConfig as VMwareConfig40, deviceMappings);
            }
            else if (sourceVirtualMachineConfig is VMwareConfig50 && targetVirtualMachineConfig is VMwareConfig50)
            {
                return GetConvertedVmConfigSpec50(sourceVirtualMachineConfig as VMwareConfig50, targetVirtualMachineConfig as VMwareConfig50, deviceMappings);
            }
            else
            {
                throw new NotSupportedException("Cannot determine VM config specs.");
            }
        }

        /// <summary>
        /// Dispatches to the typed overload below by casting to the matched type. The returned
        /// object is a spec of the same version as the config.
        /// </summary>
        public static Object DisableNetworks(IVirtualMachineConfig config)
        {
            if (config is VMwareConfig)
            {
                return DisableNetworks(config as VMwareConfig);
            }
            else if (config is VMwareConfig40)
            {
                return DisableNetworks(config as VMwareConfig40);
            }
            else if (config is VMwareConfig50)
            {
                return DisableNetworks(config as VMwareConfig50);
            }
            else
            {
                throw new NotSupportedException("Cannot read this config file.");
            }
        }

        /// <summary>
        /// Builds a spec whose only content is an edit change for each Ethernet card, with both
        /// startConnected and connected cleared. Every other device type is left out.
        /// </summary>
        public static VirtualMachineConfigSpec DisableNetworks(VMwareConfig config)
        {
            Zalvitec.Vmware.Vim20.VirtualMachineConfigSpec disableSpec =
                new Zalvitec.Vmware.Vim20.VirtualMachineConfigSpec();
            List<VirtualDeviceConfigSpec> devices = new List<VirtualDeviceConfigSpec>();
            VirtualDevice[] devs = config.VMConfig.hardware.device;

            foreach (VirtualDevice dev in devs)
            {
                // The card is the same object held in config.VMConfig.hardware.device, so clearing
                // its connectable flags also changes the in-memory source config. connectable must
                // be non-null for every card.
                VirtualEthernetCard card = dev as VirtualEthernetCard;
                if (card != null)
                {
                    card.connectable.startConnected = false;
                    card.connectable.connected = false;
                    VirtualDeviceConfigSpec spec = new VirtualDeviceConfigSpec();
                    spec.device = card;
                    spec.operation = VirtualDeviceConfigSpecOperation.edit;
                    // operationSpecified must be set alongside operation; otherwise the edit
                    // operation is not marked as set on the change.
                    spec.operationSpecified = true;
                    devices.Add(spec);
                }
            }

            // With no Ethernet cards, deviceChange is an empty array, not null.
            disableSpec.deviceChange = devices.ToArray();
            return disableSpec;
        }

        /// <summary>
        /// Vim40 form of the same disconnect spec; the cards in the passed config are modified in
        /// place as well.
        /// </summary>
        public static Zalvitec.Vmware.Vim40.VirtualMachineConfigSpec DisableNetworks(VMwareConfig40 config)
        {
            Zalvitec.Vmware.Vim40.VirtualMachineConfigSpec disableSpec =
                new Zalvitec.Vmware.Vim40.VirtualMachineConfigSpec();
            List<Zalvitec.Vmware.Vim40.VirtualDeviceConfigSpec> devices =
                new List<Zalvitec.Vmware.Vim40.VirtualDeviceConfigSpec>();
            Zalvitec.Vmware.Vim40.VirtualDevice[] devs = config.VMConfig.hardware.device;

            foreach (Zalvitec.Vmware.Vim40.VirtualDevice dev in devs)
            {
                Zalvitec.Vmware.Vim40.VirtualEthernetCard card = dev as Zalvitec.Vmware.Vim40.VirtualEthernetCard;
                if (card != null)
                {
                    card.connectable.startConnected = false;
                    card.connectable.connected = false;
                    Zalvitec.Vmware.Vim40.VirtualDeviceConfigSpec spec = new Zalvitec.Vmware.Vim40.VirtualDeviceConfigSpec();
                    spec.device = card;
                    spec.operation = Zalvitec.Vmware.Vim40.VirtualDeviceConfigSpecOperation.edit;
                    spec.operationSpecified = true;
                    devices.Add(spec);
                }
            }

            disableSpec.deviceChange = devices.ToArray();
            return disableSpec;
        }

        /// <summary>
        /// Vim50 form of the same disconnect spec, with the same in-place change to the config's
        /// cards.
        /// </summary>
        public static Zalvitec.Vmware.Vim50.VirtualMachineConfigSpec DisableNetworks(VMwareConfig50 config)
        {
            Zalvitec.Vmware.Vim50.VirtualMachineConfigSpec disableSpec =
                new Zalvitec.Vmware.Vim50.VirtualMachineConfigSpec();
            List<Zalvitec.Vmware.Vim50.VirtualDeviceConfigSpec> devices =
                new List<Zalvitec.Vmware.Vim50.VirtualDeviceConfigSpec>();
            Zalvitec.Vmware.Vim50.VirtualDevice[] devs = config.VMConfig.hardware.device;

            foreach (Zalvitec.Vmware.Vim50.VirtualDevice dev in devs)
            {
                Zalvitec.Vmware.Vim50.VirtualEthernetCard card = dev as Zalvitec.Vmware.Vim50.VirtualEthernetCard;
                if (card != null)
                {
                    card.connectable.startConnected = false;
                    card.connectable.connected = false;
                    Zalvitec.Vmware.Vim50.VirtualDeviceConfigSpec spec = new Zalvitec.Vmware.Vim50.VirtualDeviceConfigSpec();
                    spec.device = card;
                    spec.operation = Zalvitec.Vmware.Vim50.VirtualDeviceConfigSpecOperation.edit;
                    spec.operationSpecified = true;
                    devices.Add(spec);
                }
            }

            disableSpec.deviceChange = devices.ToArray();
            return disableSpec;
        }

        /// <summary>
        /// Only Ethernet cards being added are touched; other changes are left as they are. Each
        /// such card's device key is looked up in networkMappings. A found name is written into the
        /// existing backing's deviceName. A missing key drops that change from the spec. For
        /// example, add-changes for cards 4000 and 4001 plus a disk, with mappings {4000: "NetA"},
        /// leave card 4000 backed by "NetA", keep the disk, and remove card 4001, so deviceChange
        /// goes from 3 entries to 2.
        /// </summary>
        public static void MapNetworks(Zalvitec.Vmware.Vim50.VirtualMachineConfigSpec configSpec, IDictionary<Int32, String> networkMappings)
        {
            // A spec without device changes is returned untouched, and its deviceChange stays
            // null.
            if (configSpec.deviceChange == null)
            {
                return;
            }

            // Works on a list copy so entries can be removed and the array rebuilt at the end. The
            // change objects themselves are shared, so backing edits land in the caller's spec.
            List<Zalvitec.Vmware.Vim50.VirtualDeviceConfigSpec> specs = new List<Zalvitec.Vmware.Vim50.VirtualDeviceConfigSpec>(configSpec.deviceChange);
            List<Zalvitec.Vmware.Vim50.VirtualDeviceConfigSpec> specsToRemove = new List<Zalvitec.Vmware.Vim50.VirtualDeviceConfigSpec>();
            for (int i = 0; i < specs.Count; i++)
            {
                // Check for networks.
                if (specs[i].device is Zalvitec.Vmware.Vim50.VirtualEthernetCard
                        && specs[i].operation == Zalvitec.Vmware.Vim50.VirtualDeviceConfigSpecOperation.add)
                {
                    // Map back to the original key.
                    int networkKey = specs[i].device.key;

                    // Unmapped cards are only collected here. Removing them inside the index loop
                    // would shift later entries and skip one.
                    if (!networkMappings.ContainsKey(networkKey))
                    {
                        specsToRemove.Add(specs[i]);
                        continue;
                    }

                    // Assumes the card has a network backing. Any other backing type makes this
                    // cast throw InvalidCastException, and a null backing makes the next
                    // assignment throw.
                    Zalvitec.Vmware.Vim50.VirtualEthernetCardNetworkBackingInfo backingInfo =
                        (Zalvitec.Vmware.Vim50.VirtualEthernetCardNetworkBackingInfo)specs[i].device.backing;

                    backingInfo.deviceName = networkMappings[networkKey];
                }
            }

            // Removal happens after the loop, so indexes stay stable while scanning.
            foreach (Zalvitec.Vmware.Vim50.VirtualDeviceConfigSpec spec in specsToRemove)
            {
                specs.Remove(spec);
            }

            // Replaces the array with the filtered list, even when nothing was removed.
            configSpec.deviceChange = specs.ToArray();
        }

        /// <summary>
        /// Vim40 form of the same key-to-name mapping. It keeps non-add and non-Ethernet changes
        /// and drops add-changes for unmapped cards.
        /// </summary>
        public static void MapNetworks(Zalvitec.Vmware.Vim40.VirtualMachineConfigSpec configSpec, IDictionary<Int32, String> networkMappings)
        {
            if (configSpec.deviceChange == null)
            {
                return;
            }

            List<Zalvitec.Vmware.Vim40.VirtualDeviceConfigSpec> specs = new List<Zalvitec.Vmware.Vim40.VirtualDeviceConfigSpec>(configSpec.deviceChange);
            List<Zalvitec.Vmware.Vim40.VirtualDeviceConfigSpec> specsToRemove = new List<Zalvitec.Vmware.Vim40.VirtualDeviceConfigSpec>();
            for (int i = 0; i < specs.Count; i++)
            {
                // Check for networks.
                if (specs[i].device is Zalvitec.Vmware.Vim40.VirtualEthernetCard
                        && specs[i].operation == Zalvitec.Vmware.Vim40.VirtualDeviceConfigSpecOperation.add)
                {
                    // Map back to the original key.
                    int networkKey = specs[i].device.key;

                    if (!networkMappings.ContainsKey(networkKey))
                    {
                        specsToRemove.Add(specs[i]);
                        continue;
                    }

                    Zalvitec.Vmware.Vim40.VirtualEthernetCardNetworkBackingInfo backingInfo =
                        (Zalvitec.Vmware.Vim40.VirtualEthernetCardNetworkBackingInfo)specs[i].device.backing;

                    backingInfo.deviceName = networkMappings[networkKey];
                }
            }

            foreach (Zalvitec.Vmware.Vim40.VirtualDeviceConfigSpec spec in specsToRemove)
            {
                specs.Remove(spec);
            }

            configSpec.deviceChange = specs.ToArray();
        }

        /// <summary>
        /// Vim20 form of the same key-to-name mapping, changing only deviceName on the existing
        /// backing.
        /// </summary>
        public static void MapNetworks(Zalvitec.Vmware.Vim20.VirtualMachineConfigSpec configSpec, IDictionary<Int32, String> networkMappings)
        {
            if (configSpec.deviceChange == null)
            {
                return;
            }

            List<Zalvitec.Vmware.Vim20.VirtualDeviceConfigSpec> specs = new List<Zalvitec.Vmware.Vim20.VirtualDeviceConfigSpec>(configSpec.deviceChange);
            List<Zalvitec.Vmware.Vim20.VirtualDeviceConfigSpec> specsToRemove = new List<Zalvitec.Vmware.Vim20.VirtualDeviceConfigSpec>();
            for (int i = 0; i < specs.Count; i++)
            {
                // Check for networks.
                if (specs[i].device is Zalvitec.Vmware.Vim20.VirtualEthernetCard
                        && specs[i].operation == Zalvitec.Vmware.Vim20.VirtualDeviceConfigSpecOperation.add)
                {
                    // Map back to the original key.
                    int networkKey = specs[i].device.key;

                    if (!networkMappings.ContainsKey(networkKey))
                    {
                        specsToRemove.Add(specs[i]);
                        continue;
                    }

                    Zalvitec.Vmware.Vim20.VirtualEthernetCardNetworkBackingInfo backingInfo =
                        (Zalvitec.Vmware.Vim20.VirtualEthernetCardNetworkBackingInfo)specs[i].device.backing;

                    backingInfo.deviceName = networkMappings[networkKey];
                }
            }

            foreach (Zalvitec.Vmware.Vim20.VirtualDeviceConfigSpec spec in specsToRemove)
            {
                specs.Remove(spec);
            }

            configSpec.deviceChange = specs.ToArray();
        }

        /// <summary>
        /// Vim20 mapping that resolves the mapped name against a list of target networks instead of
        /// just renaming. A found plain network replaces the card's backing with a new one that
        /// points at the network's object reference. Unmapped keys or unknown names drop the card
        /// and log a message. A distributed portgroup is logged but the card is kept with its old
        /// backing.
        /// </summary>
        public static void MapNetworks(Zalvitec.Vmware.Vim20.VirtualMachineConfigSpec configSpec, IDictionary<Int32, String> networkMappings, List<NetworkDTO> targetNetworks)
        {
            if (configSpec.deviceChange == null)
            {
                return;
            }

            List<Zalvitec.Vmware.Vim20.VirtualDeviceConfigSpec> specs = new List<Zalvitec.Vmware.Vim20.VirtualDeviceConfigSpec>(configSpec.deviceChange);
            List<Zalvitec.Vmware.Vim20.VirtualDeviceConfigSpec> specsToRemove = new List<Zalvitec.Vmware.Vim20.VirtualDeviceConfigSpec>();
            for (int i = 0; i < specs.Count; i++)
            {
                // Check for networks.
                if (specs[i].device is Zalvitec.Vmware.Vim20.VirtualEthernetCard
                        && specs[i].operation == Zalvitec.Vmware.Vim20.VirtualDeviceConfigSpecOperation.add)
                {
                    // Map back to the original key.
                    int adapterKey = specs[i].device.key;

                    // A missing key is logged before the card's change is dropped. Unlike the
                    // three-argument overloads, this one leaves a message explaining the dropped
                    // card.
                    if (!networkMappings.ContainsKey(adapterKey))
                    {
                        Logger.Get().WriteMessage(String.Format("Could not find network mapping for key '{0}'.", adapterKey));
                        specsToRemove.Add(specs[i]);
                        continue;
                    }

                    // Matches by exact Name. If several target networks share a name, the first in
                    // list order wins.
                    var targetNetwork =
                        targetNetworks.Where(x => x.Name == networkMappings[adapterKey])
                        .FirstOrDefault();

                    // A mapped name with no matching network also drops the card, so the VM is
                    // created without that adapter.
                    if (targetNetwork == null)
                    {
                        Logger.Get().WriteMessage(String.Format("Could not find network '{0}'.", networkMappings[adapterKey]));
                        specsToRemove.Add(specs[i]);
                        continue;
                    }

                    // Distributed portgroups cannot be expressed through this Vim20 backing. The
                    // card stays in the spec unchanged and is not removed.
                    if (targetNetwork is DistributedVirtualPortgroupNetworkDTO)
                    {
                        Logger.Get().WriteMessage(string.Format("Selected DVS network [{0}] is not supported with SDK 2.0", targetNetwork.Name));
                        continue;
                    }

                    // The reference is typed "Network" and takes its value from the target
                    // network's VirtualizationObjectRefID, so the backing points at a specific
                    // network object and not only a name.
                    Zalvitec.Vmware.Vim20.ManagedObjectReference mor = new Zalvitec.Vmware.Vim20.ManagedObjectReference();
                    mor.type = "Network";
                    mor.Value = targetNetwork.VirtualizationObjectRefID;

                    Zalvitec.Vmware.Vim20.VirtualEthernetCardNetworkBackingInfo backingInfo = new Zalvitec.Vmware.Vim20.VirtualEthernetCardNetworkBackingInfo();
                    backingInfo.network = mor;
                    backingInfo.deviceName = targetNetwork.Name;

                    // A new backing object replaces the old one instead of editing it, so fields
                    // of the old backing are not carried over.
                    specs[i].device.backing = backingInfo;
                }
            }

            foreach (Zalvitec.Vmware.Vim20.VirtualDeviceConfigSpec spec in specsToRemove)
            {
                specs.Remove(spec);
            }

            // Writes back the list with dropped cards removed. Kept cards, including skipped
            // distributed-portgroup ones, stay in their original order.
            configSpec.deviceChange = specs.ToArray();
        }

        #endregion
    }
}
