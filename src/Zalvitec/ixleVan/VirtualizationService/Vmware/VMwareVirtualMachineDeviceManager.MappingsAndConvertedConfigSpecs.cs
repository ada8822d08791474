/*
 * Rewrites VMware virtual machine config specs for a target environment, with parallel overloads
 * for the Vim20 and Vim40 types and for the unqualified types from the imported namespaces.
 * MapNetworks and MapDisks walk the spec's deviceChange entries and, for each ethernet card or
 * disk being added, look up the device key in a caller-supplied mapping. A matched entry gets a
 * new backing; an unmatched entry is dropped, and the filtered list replaces deviceChange.
 * MapDisplayName, MapTargetVmUuid and MapBaseFiles overwrite single fields of an existing spec in
 * place. The private GetConvertedVmConfigSpec methods build a new spec from a source VM's config
 * info, passing the device list to GetConvertedVirtualDeviceSpecs20 or 40 and, across API
 * versions, each complex field to a Convert helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zalvitec.Vmware.Vim;
using Zalvitec.Vmware.Vim50;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.Logging;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
    public partial class VMwareVirtualMachineDeviceManager : IVirtualMachineDeviceManager
    {
        /// <summary>
        /// Rebinds the network adapters being added to networks on the target. An adapter's key
        /// resolves through networkMappings to a network name, and that name to a NetworkDTO in
        /// targetNetworks. A distributed port group gets a distributed port backing and any other
        /// network gets a standard network backing. An adapter is removed from deviceChange when
        /// any step fails, and entries that are not ethernet-card adds pass through untouched.
        /// </summary>
        public static void MapNetworks(VirtualMachineConfigSpec configSpec, IDictionary<int, String> networkMappings, List<NetworkDTO> targetNetworks)
        {
            // A null deviceChange leaves the spec as it is. An empty array goes through the loop
            // and is written back as a new empty array.
            if (configSpec.deviceChange == null)
                return;

            // Works on a List copy so entries can be removed. Removal waits until after the index
            // loop, because removing inside it would shift the next element into slot i and it
            // would be skipped.
            var configSpecs = new List<VirtualDeviceConfigSpec>(configSpec.deviceChange);
            var networkDeviceConfigSpecsToRemove = new List<VirtualDeviceConfigSpec>();

            for (var i = 0; i < configSpecs.Count; i++)
            {
                // Only add operations are rebound; edit or remove operations and non-ethernet
                // devices keep their original spec.
                if (configSpecs[i].device is VirtualEthernetCard && configSpecs[i].operation == VirtualDeviceConfigSpecOperation.add)
                {
                    var adapterKey = configSpecs[i].device.key;

                    // A missing mapping is logged and the adapter is dropped, so the target VM
                    // gets no such NIC instead of one still bound to the source network.
                    if (!networkMappings.ContainsKey(adapterKey))
                    {
                        Logger.Get().WriteMessage(string.Format("Could not find network mapping for key '{0}'.", adapterKey));
                        networkDeviceConfigSpecsToRemove.Add(configSpecs[i]);
                        continue;
                    }

                    // Matches names with case-sensitive string equality; if several target
                    // networks share a name, the first one in list order is used.
                    var network = targetNetworks.Where(x => x.Name == networkMappings[adapterKey]).FirstOrDefault();

                    if (network == null)
                    {
                        // The adapter is dropped when its mapped name matches no target network,
                        // e.g. a mapping to "VM Network" with no network of that exact name in
                        // targetNetworks.
                        Logger.Get().WriteMessage(string.Format("Could not find network '{0}'.", networkMappings[adapterKey]));
                        networkDeviceConfigSpecsToRemove.Add(configSpecs[i]);
                        continue;
                    }

                    // A port group needs a switch-and-port-group connection instead of a managed
                    // object reference, so it takes a separate branch that ends in its own
                    // continue.
                    if (network is DistributedVirtualPortgroupNetworkDTO) {
                        // the network could be a DVS uplink port or a port group.
                        // As we don't care about DVS uplink ports, treat only the port groups
                        var dvsNetwork = network as DistributedVirtualPortgroupNetworkDTO;

                        // Both a non-port-group entry and a port group without a switch UUID are
                        // rejected. The null-UUID message wins when both hold, e.g. IsDvsPortGroup
                        // false and DvsUuid null logs the null UUID message.
                        if (!dvsNetwork.IsDvsPortGroup || dvsNetwork.DvsUuid == null) {
                            if (dvsNetwork.DvsUuid == null)
                                Logger.Get().WriteMessage("Selected DVS network has null UUID");
                            else
                                Logger.Get().WriteMessage(string.Format("Selected DVS network is not a port group: {0}",
                                                                        dvsNetwork.Name));
                            // if for some reason we are here, just don't migrate the vnic
                            networkDeviceConfigSpecsToRemove.Add (configSpecs [i]);
                            continue;
                        }

                        // The connection names only the port group key and the switch UUID, with
                        // no specific port.
                        var dvsPortBacking = new VirtualEthernetCardDistributedVirtualPortBackingInfo
                        {
                            port = new DistributedVirtualSwitchPortConnection
                            {
                                portgroupKey = dvsNetwork.Key,
                                switchUuid = dvsNetwork.DvsUuid
                            }
                        };

                        configSpecs [i].device.backing = dvsPortBacking;
                        // Skips the standard network backing below, which would otherwise
                        // overwrite the distributed port backing just set.
                        continue;

                    }


                    // The standard backing points at the network by a managed object reference of
                    // type "Network" whose value is the DTO's object ref ID, and sets deviceName
                    // to the network's name.
                    var backing = new VirtualEthernetCardNetworkBackingInfo
                                      {
                                          network = new ManagedObjectReference() {type = "Network", Value = network.VirtualizationObjectRefID},
                                          deviceName = network.Name
                                      };
                    configSpecs[i].device.backing = backing;
                }
            }

            // Each spec collected in the loop is removed here; the surviving entries keep their
            // original relative order.
            foreach (var specToRemove in networkDeviceConfigSpecsToRemove)
            {
                configSpecs.Remove(specToRemove);
            }

            // deviceChange is always replaced by a new array at this point, even when nothing was
            // removed.
            configSpec.deviceChange = configSpecs.ToArray();
        }

        /// <summary>
        /// Same steps as the MapNetworks overload above, on Vim40 types; a change to one of them
        /// needs the same change in the other.
        /// </summary>
        public static void MapNetworks(Zalvitec.Vmware.Vim40.VirtualMachineConfigSpec configSpec, IDictionary<int, String> networkMappings, List<NetworkDTO> targetNetworks)
        {
            if (configSpec.deviceChange == null)
                return;

            var configSpecs = new List<Zalvitec.Vmware.Vim40.VirtualDeviceConfigSpec>(configSpec.deviceChange);
            var networkDeviceConfigSpecsToRemove = new List<Zalvitec.Vmware.Vim40.VirtualDeviceConfigSpec>();

            for (var i = 0; i < configSpecs.Count; i++)
            {
                if (configSpecs[i].device is Zalvitec.Vmware.Vim40.VirtualEthernetCard && configSpecs[i].operation == Zalvitec.Vmware.Vim40.VirtualDeviceConfigSpecOperation.add)
                {
                    var adapterKey = configSpecs[i].device.key;

                    // As above, an adapter key absent from networkMappings is logged and the
                    // adapter is left out of the result.
                    if (!networkMappings.ContainsKey(adapterKey))
                    {
                        Logger.Get().WriteMessage(string.Format("Could not find network mapping for key '{0}'.", adapterKey));
                        networkDeviceConfigSpecsToRemove.Add(configSpecs[i]);
                        continue;
                    }

                    var network = targetNetworks.Where(x => x.Name == networkMappings[adapterKey]).FirstOrDefault();

                    if (network == null)
                    {
                        Logger.Get().WriteMessage(string.Format("Could not find network '{0}'.", networkMappings[adapterKey]));
                        networkDeviceConfigSpecsToRemove.Add(configSpecs[i]);
                        continue;
                    }

                    if (network is DistributedVirtualPortgroupNetworkDTO)
                    {
                        // the network could be a DVS uplink port or a port group.
                        // As we don't care about DVS uplink ports, treat only the port groups
                        var dvsNetwork = network as DistributedVirtualPortgroupNetworkDTO;

                        // Rejects any port group entry that is not a usable port group or has no
                        // switch UUID, logging the null-UUID case first.
                        if (!dvsNetwork.IsDvsPortGroup || dvsNetwork.DvsUuid == null)
                        {
                            if (dvsNetwork.DvsUuid == null)
                                Logger.Get().WriteMessage("Selected DVS network has null UUID");
                            else
                                Logger.Get().WriteMessage(string.Format("Selected DVS network is not a port group: {0}",
                                                                        dvsNetwork.Name));

                            // if for some reason we are here, just don't migrate the vnic
                            networkDeviceConfigSpecsToRemove.Add(configSpecs[i]);
                            continue;

                        }

                        var dvsPortBacking = new Zalvitec.Vmware.Vim40.VirtualEthernetCardDistributedVirtualPortBackingInfo
                        {
                            port = new Zalvitec.Vmware.Vim40.DistributedVirtualSwitchPortConnection
                            {
                                portgroupKey = dvsNetwork.Key,
                                switchUuid = dvsNetwork.DvsUuid
                            }
                        };

                        configSpecs[i].device.backing = dvsPortBacking;
                        // Prevents the standard network backing from replacing the distributed
                        // port backing.
                        continue;

                    }

                    var backing = new Zalvitec.Vmware.Vim40.VirtualEthernetCardNetworkBackingInfo
                    {
                        network = new Zalvitec.Vmware.Vim40.ManagedObjectReference() { type = "Network", Value = network.VirtualizationObjectRefID },
                        deviceName = network.Name
                    };
                    configSpecs[i].device.backing = backing;
                }
            }

            foreach (var specToRemove in networkDeviceConfigSpecsToRemove)
            {
                configSpecs.Remove(specToRemove);
            }

            configSpec.deviceChange = configSpecs.ToArray();
        }

        /// <summary>
        /// Points the disks being added at target datastores, on Vim20 types. A disk's key is
        /// looked up directly or with 1000 subtracted. A matched disk gets a file backing whose
        /// file name is the mapped datastore in brackets. An unmatched disk is dropped from
        /// deviceChange without a log message, unlike MapNetworks.
        /// </summary>
        public static void MapDisks(Zalvitec.Vmware.Vim20.VirtualMachineConfigSpec configSpec, IDictionary<int, String> diskMappings)
        {
            if (configSpec.deviceChange == null)
                return;

            var configSpecs = new List<Zalvitec.Vmware.Vim20.VirtualDeviceConfigSpec>(configSpec.deviceChange);
            var diskDeviceConfigSpecsToRemove = new List<Zalvitec.Vmware.Vim20.VirtualDeviceConfigSpec>();

            // Count() on a List reads its Count; the loop never adds or removes entries, so the
            // bound stays fixed.
            for (var i = 0; i < configSpecs.Count(); i++)
            {
                if (configSpecs[i].device is Zalvitec.Vmware.Vim20.VirtualDisk && configSpecs[i].operation == Zalvitec.Vmware.Vim20.VirtualDeviceConfigSpecOperation.add)
                {
                    var adapterKey = configSpecs[i].device.key;

                    // A disk counts as mapped under its own key or its key minus 1000. For
                    // example, disk key 2001 with only 1001 in diskMappings is still mapped.
                    if (!(diskMappings.ContainsKey(adapterKey) || diskMappings.ContainsKey(adapterKey - 1000))) // need to support DosVShield
                    {
                        diskDeviceConfigSpecsToRemove.Add(configSpecs[i]);
                        continue;
                    }

                    // The exact key wins when both are present. With keys 2001 and 1001 both
                    // mapped, disk 2001 uses the 2001 entry.
                    var mappingKey = diskMappings.ContainsKey(adapterKey) ? adapterKey : adapterKey - 1000;

		            // The backing goes through Clone and is then cast to a file backing. A backing
		            // that is not file-based gives null, so the device keeps its backing and stays
		            // in the list.
		            var backing = VirtualDeviceBackingInfoExtensions.Clone(configSpecs[i].device.backing) as Zalvitec.Vmware.Vim20.VirtualDeviceFileBackingInfo;

                    if (backing != null)
                    {
                        // A raw disk mapping backing is swapped for a fresh flat ver2 backing in
                        // persistent mode. No other property of the raw mapping backing is carried
                        // over, only the file name set below.
                        if (backing is Zalvitec.Vmware.Vim20.VirtualDiskRawDiskMappingVer1BackingInfo)
                        {
                            backing = new Zalvitec.Vmware.Vim20.VirtualDiskFlatVer2BackingInfo { diskMode = "persistent" };
                        }

                        // The file name holds only the datastore in brackets, with no folder or
                        // file part. A mapping value of "ds1" becomes "[ds1]".
                        var diskFilename = string.Format("[{0}]", diskMappings[mappingKey]);
                        backing.fileName = string.Copy(diskFilename);
			            // Only mapped disks with file-based backings reach this assignment.
			            configSpecs[i].device.backing = backing;
                    }
                }
            }

            // Unmapped disks are removed after the loop so that the index walk over configSpecs
            // stays valid.
            foreach (var specToRemove in diskDeviceConfigSpecsToRemove)
            {
                configSpecs.Remove(specToRemove);
            }

            // Writes the filtered list back as a new array, even when no disk was removed.
            configSpec.deviceChange = configSpecs.ToArray();
        }

        /// <summary>
        /// Vim40 twin of the MapDisks overload above, with the same key-minus-1000 fallback,
        /// raw-mapping swap and silent dropping of unmapped disks.
        /// </summary>
        public static void MapDisks(Zalvitec.Vmware.Vim40.VirtualMachineConfigSpec configSpec, IDictionary<int, String> diskMappings)
        {
            if (configSpec.deviceChange == null)
                return;

            var configSpecs = new List<Zalvitec.Vmware.Vim40.VirtualDeviceConfigSpec>(configSpec.deviceChange);
            var diskDeviceConfigSpecsToRemove = new List<Zalvitec.Vmware.Vim40.VirtualDeviceConfigSpec>();

            for (int i = 0; i < configSpecs.Count; i++)
            {
                if (configSpecs[i].device is Zalvitec.Vmware.Vim40.VirtualDisk && configSpecs[i].operation == Zalvitec.Vmware.Vim40.VirtualDeviceConfigSpecOperation.add)
                {
                    var adapterKey = configSpecs[i].device.key;

                    // Either the exact key or the key minus 1000 must be in diskMappings, or the
                    // disk is left out of the result.
                    if (!(diskMappings.ContainsKey(adapterKey) || diskMappings.ContainsKey(adapterKey - 1000))) // need to support DosVShield
                    {
                        diskDeviceConfigSpecsToRemove.Add(configSpecs[i]);
                        continue;
                    }

                    var mappingKey = diskMappings.ContainsKey(adapterKey) ? adapterKey : adapterKey - 1000;

                    var backing = VirtualDeviceBackingInfoExtensions.Clone(configSpecs[i].device.backing) as Zalvitec.Vmware.Vim40.VirtualDeviceFileBackingInfo;

                    if (backing != null)
                    {
                        if (backing is Zalvitec.Vmware.Vim40.VirtualDiskRawDiskMappingVer1BackingInfo)
                        {
                            // Replaces a raw disk mapping with a persistent flat backing; only the
                            // file name set next is kept.
                            backing = new Zalvitec.Vmware.Vim40.VirtualDiskFlatVer2BackingInfo { diskMode = "persistent" };
                        }

                        var diskFilename = string.Format("[{0}]", diskMappings[mappingKey]);
                        backing.fileName = string.Copy(diskFilename);
                        configSpecs[i].device.backing = backing;
                    }
                }
            }

            foreach (var specToRemove in diskDeviceConfigSpecsToRemove)
            {
                configSpecs.Remove(specToRemove);
            }

            configSpec.deviceChange = configSpecs.ToArray();
        }

        /// <summary>
        /// Version of MapDisks for the unqualified spec types; its rules match the Vim20 and Vim40
        /// overloads.
        /// </summary>
        public static void MapDisks(VirtualMachineConfigSpec configSpec, IDictionary<int, String> diskMappings)
        {
            if (configSpec.deviceChange == null)
                return;

            var configSpecs = new List<VirtualDeviceConfigSpec>(configSpec.deviceChange);
            var diskDeviceConfigSpecsToRemove = new List<VirtualDeviceConfigSpec>();

            for (var i = 0; i < configSpecs.Count; i++)
            {
                if (configSpecs[i].device is VirtualDisk && configSpecs[i].operation == VirtualDeviceConfigSpecOperation.add)
                {
                    var adapterKey = configSpecs[i].device.key;

                    if (!(diskMappings.ContainsKey(adapterKey) || diskMappings.ContainsKey(adapterKey - 1000))) // need to support DosVShield
                    {
                        diskDeviceConfigSpecsToRemove.Add(configSpecs[i]);
                        continue;
                    }

                    var mappingKey = diskMappings.ContainsKey(adapterKey) ? adapterKey : adapterKey - 1000;

                    // A non-file backing casts to null, and then the device is neither rewritten
                    // nor removed.
                    var backing =
                        VirtualDeviceBackingInfoExtensions.Clone(configSpecs[i].device.backing) as
                        VirtualDeviceFileBackingInfo;

                    if (backing != null)
                    {
                        if (backing is VirtualDiskRawDiskMappingVer1BackingInfo)
                        {
                            backing = new VirtualDiskFlatVer2BackingInfo { diskMode = "persistent" };
                        }

                        // The datastore name is wrapped in brackets, e.g. "ds2" gives "[ds2]".
                        var diskFilename = string.Format("[{0}]", diskMappings[mappingKey]);
                        backing.fileName = string.Copy(diskFilename);
                        configSpecs[i].device.backing = backing;
                    }
                }
            }

            foreach (var specToRemove in diskDeviceConfigSpecsToRemove)
            {
                configSpecs.Remove(specToRemove);
            }

            configSpec.deviceChange = configSpecs.ToArray();
        }
        
        /// <summary>
        /// Sets the VM name on the spec; a null displayName is stored as is.
        /// </summary>
        public static void MapDisplayName(Zalvitec.Vmware.Vim20.VirtualMachineConfigSpec configSpec, String displayName)
        {
            configSpec.name = displayName;
        }

        public static void MapDisplayName(Zalvitec.Vmware.Vim40.VirtualMachineConfigSpec configSpec, String displayName)
        {
            configSpec.name = displayName;
        }
        public static void MapDisplayName(VirtualMachineConfigSpec configSpec, String displayName)
        {
            configSpec.name = displayName;
        }

        /// <summary>
        /// Sets the spec's uuid to the given value unchanged, with no format check.
        /// </summary>
        public static void MapTargetVmUuid(Zalvitec.Vmware.Vim20.VirtualMachineConfigSpec configSpec, String vmUuid)
        {
            configSpec.uuid = vmUuid;
        }

        public static void MapTargetVmUuid(Zalvitec.Vmware.Vim40.VirtualMachineConfigSpec configSpec, String vmUuid)
        {
            configSpec.uuid = vmUuid;
        }

        public static void MapTargetVmUuid(VirtualMachineConfigSpec configSpec, String vmUuid)
        {
            configSpec.uuid = vmUuid;
        }

        /// <summary>
        /// Moves the VM's base file locations to the target datastore. logDirectory is cleared, and
        /// each of the snapshot, suspend and VM config paths is parsed as a DatastorePath, given
        /// the target datastore, and written back from its Root. configSpec.files must be non-null,
        /// since it is read without a check.
        /// </summary>
        public static void MapBaseFiles(Zalvitec.Vmware.Vim20.VirtualMachineConfigSpec configSpec, String targetPrimaryDatastore)
        {
            configSpec.files.logDirectory = null;

            // Each path is parsed, has its datastore replaced, and is then rendered back, so the
            // three fields are rewritten one after another in the same way.
            var snapDsPath = new DatastorePath(configSpec.files.snapshotDirectory);
            snapDsPath.Datastore = targetPrimaryDatastore;
            configSpec.files.snapshotDirectory = snapDsPath.Root.ToString();

            var suspendDsPath = new DatastorePath(configSpec.files.suspendDirectory);
            suspendDsPath.Datastore = targetPrimaryDatastore;
            configSpec.files.suspendDirectory = suspendDsPath.Root.ToString();

            var vmDsPath = new DatastorePath(configSpec.files.vmPathName);
            vmDsPath.Datastore = targetPrimaryDatastore;
            configSpec.files.vmPathName = vmDsPath.Root.ToString();
        }

        /// <summary>
        /// Vim40 twin of MapBaseFiles; it needs a non-null files object as well.
        /// </summary>
        public static void MapBaseFiles(Zalvitec.Vmware.Vim40.VirtualMachineConfigSpec configSpec, String targetPrimaryDatastore)
        {
            configSpec.files.logDirectory = null;

            var snapDsPath = new DatastorePath(configSpec.files.snapshotDirectory);
            snapDsPath.Datastore = targetPrimaryDatastore;
            configSpec.files.snapshotDirectory = snapDsPath.Root.ToString();

            var suspendDsPath = new DatastorePath(configSpec.files.suspendDirectory);
            suspendDsPath.Datastore = targetPrimaryDatastore;
            configSpec.files.suspendDirectory = suspendDsPath.Root.ToString();

            var vmDsPath = new DatastorePath(configSpec.files.vmPathName);
            vmDsPath.Datastore = targetPrimaryDatastore;
            configSpec.files.vmPathName = vmDsPath.Root.ToString();
        }

        /// <summary>
        /// Overload of MapBaseFiles for the unqualified spec type, with the same steps.
        /// </summary>
        public static void MapBaseFiles(VirtualMachineConfigSpec configSpec, String targetPrimaryDatastore)
        {
            configSpec.files.logDirectory = null;

            var snapDsPath = new DatastorePath(configSpec.files.snapshotDirectory);
            snapDsPath.Datastore = targetPrimaryDatastore;
            configSpec.files.snapshotDirectory = snapDsPath.Root.ToString();

            var suspendDsPath = new DatastorePath(configSpec.files.suspendDirectory);
            suspendDsPath.Datastore = targetPrimaryDatastore;
            configSpec.files.suspendDirectory = suspendDsPath.Root.ToString();

            var vmDsPath = new DatastorePath(configSpec.files.vmPathName);
            vmDsPath.Datastore = targetPrimaryDatastore;
            configSpec.files.vmPathName = vmDsPath.Root.ToString();
        }

        /// <summary>
        /// Builds a Vim20 spec from a Vim20 source. Because the types match, most fields are copied
        /// by assignment. Memory and CPU count come from the source hardware, and deviceChange is
        /// built by GetConvertedVirtualDeviceSpecs20 against the target's devices.
        /// </summary>
        private static Zalvitec.Vmware.Vim20.VirtualMachineConfigSpec GetConvertedVmConfigSpec20(VMwareConfig sourceConfig, VMwareConfig targetConfig, List<int> deviceMappings)
        {
            Zalvitec.Vmware.Vim20.VirtualMachineConfigInfo sourceConfigInfo = sourceConfig.VMConfig;
            // With no target config, null is passed as the target device list.
            Zalvitec.Vmware.Vim20.VirtualDevice[] targetDevices = targetConfig == null ? null : targetConfig.VMConfig.hardware.device;
            // The files location is taken from the target when one is given and from the source
            // otherwise.
            Zalvitec.Vmware.Vim20.VirtualMachineFileInfo files = targetConfig != null ? targetConfig.VMConfig.files : sourceConfigInfo.files;

            var configSpec = new Zalvitec.Vmware.Vim20.VirtualMachineConfigSpec
                                 {
                                     annotation = sourceConfigInfo.annotation,
                                     consolePreferences = sourceConfigInfo.consolePreferences,
                                     cpuAffinity = sourceConfigInfo.cpuAffinity,
                                     cpuAllocation = sourceConfigInfo.cpuAllocation,
                                     files = files,
                                     flags = sourceConfigInfo.flags,
                                     guestId = sourceConfigInfo.guestId,
                                     memoryAffinity = sourceConfigInfo.memoryAffinity,
                                     memoryAllocation = sourceConfigInfo.memoryAllocation,
                                     memoryMB = sourceConfigInfo.hardware.memoryMB,
                                     memoryMBSpecified = true,
                                     name = sourceConfigInfo.name,
                                     networkShaper = sourceConfigInfo.networkShaper,
                                     numCPUs = sourceConfigInfo.hardware.numCPU,
                                     numCPUsSpecified = true,
                                     powerOpInfo = sourceConfigInfo.defaultPowerOps,
                                     tools = sourceConfigInfo.tools,
                                     deviceChange = GetConvertedVirtualDeviceSpecs20(sourceConfigInfo.hardware.device, targetDevices, deviceMappings).ToArray()
                                 };

            // convertedConfigSpec and configSpec are the same object; the lines below add to the
            // spec that was just built.
            var convertedConfigSpec = configSpec;
            // Each CPU ID entry of the source feature mask is wrapped in a spec item. A null mask
            // gives an empty array, not null.
            List<Zalvitec.Vmware.Vim20.VirtualMachineCpuIdInfoSpec> l = new List<Zalvitec.Vmware.Vim20.VirtualMachineCpuIdInfoSpec>();
            if (sourceConfigInfo.cpuFeatureMask != null)
            {
                foreach (Zalvitec.Vmware.Vim20.HostCpuIdInfo item in sourceConfigInfo.cpuFeatureMask)
                {
                    Zalvitec.Vmware.Vim20.VirtualMachineCpuIdInfoSpec spec = new Zalvitec.Vmware.Vim20.VirtualMachineCpuIdInfoSpec();
                    spec.info = item;


                    l.Add(spec);
                }
            }
            convertedConfigSpec.cpuFeatureMask = l.ToArray();
            // extraConfig is read without a null check, unlike cpuFeatureMask, so the source must
            // carry an array, which may be empty. Its elements are copied into a new array of the
            // same length.
            convertedConfigSpec.extraConfig = new Zalvitec.Vmware.Vim20.OptionValue[sourceConfigInfo.extraConfig.Length];
            Array.Copy(sourceConfigInfo.extraConfig, convertedConfigSpec.extraConfig, sourceConfigInfo.extraConfig.Length);
           
            return convertedConfigSpec;
        }

        /// <summary>
        /// Builds a Vim20 spec from a Vim40 source. Only the simple fields are assigned directly.
        /// Each complex field goes through a ConvertX overload only when the source value is
        /// non-null and stays unset otherwise. No cpuFeatureMask or extraConfig is carried over.
        /// </summary>
        private static Zalvitec.Vmware.Vim20.VirtualMachineConfigSpec GetConvertedVmConfigSpec20(VMwareConfig40 sourceConfig, VMwareConfig targetConfig, List<int> deviceMappings)
        {
            Zalvitec.Vmware.Vim40.VirtualMachineConfigInfo sourceConfigInfo = sourceConfig.VMConfig;
            // targetConfig is used only for its device list; files here come from the source, not
            // the target.
            Zalvitec.Vmware.Vim20.VirtualDevice[] targetDevices = targetConfig == null ? null : targetConfig.VMConfig.hardware.device;

            var configSpec = new Zalvitec.Vmware.Vim20.VirtualMachineConfigSpec
                                 {
                                     annotation = sourceConfigInfo.annotation,
                                     guestId = sourceConfigInfo.guestId,
                                     memoryMB = sourceConfigInfo.hardware.memoryMB,
                                     memoryMBSpecified = true,
                                     name = sourceConfigInfo.name,
                                     numCPUs = sourceConfigInfo.hardware.numCPU,
                                     numCPUsSpecified = true,
                                     deviceChange = GetConvertedVirtualDeviceSpecs20(sourceConfigInfo.hardware.device, targetDevices, deviceMappings).ToArray()
                                 };

            // Each ConvertX call writes its part into configSpec and is skipped when the source
            // field is null, so the order of these calls has no data dependency shown here.
            if (sourceConfigInfo.files != null) ConvertFiles(sourceConfigInfo, configSpec);
            if (sourceConfigInfo.consolePreferences != null) ConvertConsolePreferences(sourceConfigInfo, configSpec);
            if (sourceConfigInfo.cpuAffinity != null) ConvertCpuAffinity(sourceConfigInfo, configSpec);
            if (sourceConfigInfo.cpuAllocation != null) ConvertCpuAllocation(sourceConfigInfo, configSpec);
            if (sourceConfigInfo.flags != null) ConvertFlags(sourceConfigInfo, configSpec);
            if (sourceConfigInfo.memoryAffinity != null) ConvertMemoryAffinity(sourceConfigInfo, configSpec);
            if (sourceConfigInfo.memoryAllocation != null) ConvertMemoryAllocation(sourceConfigInfo, configSpec);
            if (sourceConfigInfo.networkShaper != null) ConvertNetworkShaper(sourceConfigInfo, configSpec);
            if (sourceConfigInfo.defaultPowerOps != null) ConvertDefaultPowerOps(sourceConfigInfo, configSpec);
            if (sourceConfigInfo.tools != null) ConvertTools(sourceConfigInfo, configSpec);         

            return configSpec;
        }

        /// <summary>
        /// Builds a Vim20 spec from a Vim50 source in the same way as the Vim40 overload: simple
        /// fields assigned directly, complex fields converted only when non-null, no CPU feature
        /// mask or extraConfig.
        /// </summary>
        private static Zalvitec.Vmware.Vim20.VirtualMachineConfigSpec GetConvertedVmConfigSpec20(VMwareConfig50 sourceConfig, VMwareConfig targetConfig, List<int> deviceMappings)
        {
            Zalvitec.Vmware.Vim50.VirtualMachineConfigInfo sourceConfigInfo = sourceConfig.VMConfig;
            Zalvitec.Vmware.Vim20.VirtualDevice[] targetDevices = targetConfig == null ? null : targetConfig.VMConfig.hardware.device;

            var configSpec = new Zalvitec.Vmware.Vim20.VirtualMachineConfigSpec
                                 {
                                     annotation = sourceConfigInfo.annotation,
                                     guestId = sourceConfigInfo.guestId,
                                     memoryMB = sourceConfigInfo.hardware.memoryMB,
                                     memoryMBSpecified = true,
                                     name = sourceConfigInfo.name,
                                     numCPUs = sourceConfigInfo.hardware.numCPU,
                                     numCPUsSpecified = true,
                                     deviceChange = GetConvertedVirtualDeviceSpecs20(sourceConfigInfo.hardware.device, targetDevices, deviceMappings).ToArray()
                                 };

            // As in the Vim40 case, a null source field leaves the matching spec field unset.
            if (sourceConfigInfo.files != null) ConvertFiles(sourceConfigInfo, configSpec);
            if (sourceConfigInfo.consolePreferences != null) ConvertConsolePreferences(sourceConfigInfo, configSpec);
            if (sourceConfigInfo.cpuAffinity != null) ConvertCpuAffinity(sourceConfigInfo, configSpec);
            if (sourceConfigInfo.cpuAllocation != null) ConvertCpuAllocation(sourceConfigInfo, configSpec);
            if (sourceConfigInfo.flags != null) ConvertFlags(sourceConfigInfo, configSpec);
            if (sourceConfigInfo.memoryAffinity != null) ConvertMemoryAffinity(sourceConfigInfo, configSpec);
            if (sourceConfigInfo.memoryAllocation != null) ConvertMemoryAllocation(sourceConfigInfo, configSpec);
            if (sourceConfigInfo.networkShaper != null) ConvertNetworkShaper(sourceConfigInfo, configSpec);
            if (sourceConfigInfo.defaultPowerOps != null) ConvertDefaultPowerOps(sourceConfigInfo, configSpec);
            if (sourceConfigInfo.tools != null) ConvertTools(sourceConfigInfo, configSpec);

            return configSpec;
        }

        /// <summary>
        /// Builds a Vim40 spec from a Vim40 source by direct assignment, including version. The
        /// source version is also passed to GetConvertedVirtualDeviceSpecs40, which converts the
        /// device list against the target's devices.
        /// </summary>
        private static Zalvitec.Vmware.Vim40.VirtualMachineConfigSpec GetConvertedVmConfigSpec40(VMwareConfig40 sourceConfig, VMwareConfig40 targetConfig, List<int> deviceMappings)
        {
            var c = sourceConfig.VMConfig;
            // A null targetConfig passes null target devices, and files are always taken from the
            // source in this overload.
            Zalvitec.Vmware.Vim40.VirtualDevice[] targetDevices = targetConfig == null ? null : targetConfig.VMConfig.hardware.device;

            var configSpec = new Zalvitec.Vmware.Vim40.VirtualMachineConfigSpec
                                 {
                                     annotation = c.annotation,
                                     consolePreferences = c.consolePreferences,
                                     cpuAffinity = c.cpuAffinity,
                                     cpuAllocation = c.cpuAllocation,
                                     files = c.files,
                                     flags = c.flags,
                                     guestId = c.guestId,
                                     memoryAffinity = c.memoryAffinity,
                                     memoryAllocation = c.memoryAllocation,
                                     memoryMB = c.hardware.memoryMB,
                                     memoryMBSpecified = true,
                                     name = c.name,
                                     networkShaper = c.networkShaper,
                                     numCPUs = c.hardware.numCPU,
                                     numCPUsSpecified = true,
                                     powerOpInfo = c.defaultPowerOps,
                                     tools = c.tools,
                                     version = c.version,
                                     deviceChange = GetConvertedVirtualDeviceSpecs40(c.version, c.hardware.device, targetDevices, deviceMappings).ToArray()
                                 };

            var convertedConfigSpec = configSpec;
            // A null cpuFeatureMask gives an empty array; each entry is wrapped in a spec item in
            // source order.
            List<Zalvitec.Vmware.Vim40.VirtualMachineCpuIdInfoSpec> l = new List<Zalvitec.Vmware.Vim40.VirtualMachineCpuIdInfoSpec>();
            if (c.cpuFeatureMask != null)
            {
                foreach (Zalvitec.Vmware.Vim40.HostCpuIdInfo item in c.cpuFeatureMask)
                {
                    Zalvitec.Vmware.Vim40.VirtualMachineCpuIdInfoSpec spec = new Zalvitec.Vmware.Vim40.VirtualMachineCpuIdInfoSpec();
                    spec.info = item;


                    l.Add(spec);
                }
            }
            convertedConfigSpec.cpuFeatureMask = l.ToArray();
            // Needs a non-null extraConfig on the source, since its Length is read directly.
            convertedConfigSpec.extraConfig = new Zalvitec.Vmware.Vim40.OptionValue[c.extraConfig.Length];
            Array.Copy(c.extraConfig, convertedConfigSpec.extraConfig, c.extraConfig.Length);
            return convertedConfigSpec;
        }
        /// <summary>
        /// Builds a Vim40 spec from a Vim20 source. Simple fields and version are assigned, and the
        /// device list goes to the GetConvertedVirtualDeviceSpecs40 overload that takes no version.
        /// Complex fields are converted only when present, and CPU feature mask and extraConfig are
        /// not carried over.
        /// </summary>
        private static Zalvitec.Vmware.Vim40.VirtualMachineConfigSpec GetConvertedVmConfigSpec40(VMwareConfig sourceConfig, VMwareConfig40 targetConfig, List<int> deviceMappings)
        {
            Zalvitec.Vmware.Vim20.VirtualMachineConfigInfo sourceConfigInfo = sourceConfig.VMConfig;
            Zalvitec.Vmware.Vim40.VirtualDevice[] targetDevices = targetConfig == null ? null : targetConfig.VMConfig.hardware.device;

            var configSpec = new Zalvitec.Vmware.Vim40.VirtualMachineConfigSpec
                                 {
                                     annotation = sourceConfigInfo.annotation,
                                     guestId = sourceConfigInfo.guestId,
                                     memoryMB = sourceConfigInfo.hardware.memoryMB,
                                     memoryMBSpecified = true,
                                     name = sourceConfigInfo.name,
                                     numCPUs = sourceConfigInfo.hardware.numCPU,
                                     numCPUsSpecified = true,
                                     version = sourceConfigInfo.version,
                                     deviceChange = GetConvertedVirtualDeviceSpecs40(sourceConfigInfo.hardware.device, targetDevices, deviceMappings).ToArray()
                                 };

            // Each conversion runs only for a non-null source field and fills its part of the
            // Vim40 spec.
            if (sourceConfigInfo.files != null) ConvertFiles(sourceConfigInfo, configSpec);
            if (sourceConfigInfo.consolePreferences != null) ConvertConsolePreference(sourceConfigInfo, configSpec);
            if (sourceConfigInfo.cpuAffinity != null) ConvertCpuAffinity( sourceConfigInfo, configSpec);
            if (sourceConfigInfo.cpuAllocation != null) ConvertCpuAllocation(sourceConfigInfo, configSpec);
            if (sourceConfigInfo.flags != null) ConvertFlags(sourceConfigInfo, configSpec);
            if (sourceConfigInfo.memoryAffinity != null) ConvertMemoryAffinity(sourceConfigInfo, configSpec);
            if (sourceConfigInfo.memoryAllocation != null) ConvertMemoryAllocation(sourceConfigInfo, configSpec);
            if (sourceConfigInfo.networkShaper != null) ConvertNetworkShaper(sourceConfigInfo, configSpec);
            if (sourceConfigInfo.defaultPowerOps != null) ConvertDefaultPowerOps(sourceConfigInfo, configSpec);
            if (sourceConfigInfo.tools != null) ConvertTools(sourceConfigInfo, configSpec);

            return configSpec;
        }
    }
}
