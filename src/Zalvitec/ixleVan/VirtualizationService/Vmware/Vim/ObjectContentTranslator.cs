/*
 * Turns property-collector results from four API bindings (2.0, 2.5, 4.0, 5.0) into facade DTOs.
 * The untyped entry point picks the overload for the content's runtime type. That overload
 * switches on the managed object's type string and hands the content to a per-kind Translate
 * helper. The virtual machine helpers read every returned property in one pass, storing each value
 * in a local. After the loop they build a configuration wrapper from the config, snapshot layouts,
 * current snapshot, root snapshot tree and disk layout, which yields the disks. They then assemble
 * a VirtualMachineNodeDTO from those locals.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.VirtualMachine;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Common.Utilities;
using Vim20 = Zalvitec.Vmware.Vim20;
using Vim25 = Zalvitec.Vmware.Vim25;
using ObjectContent20 = Zalvitec.Vmware.Vim20.ObjectContent;
using ObjectContent25 = Zalvitec.Vmware.Vim25.ObjectContent;
using ObjectContent40 = Zalvitec.Vmware.Vim40.ObjectContent;
using ObjectContent50 = Zalvitec.Vmware.Vim50.ObjectContent;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Vim
{
    public partial class ObjectContentTranslator
    {
        /// <summary>
        /// Dispatches on the runtime type of content, and the first matching test wins. Null
        /// content matches none of the tests, so it ends in the ArgumentException, as does an
        /// object from any other binding. A known binding can still return null when the overload
        /// does not handle its object type.
        /// </summary>
        public static VirtualizationDTO TranslateToVirtualizationDTO(Object content)
        {
            VirtualizationDTO dto = null;
            if (content is ObjectContent20)
            {
                dto = TranslateToVirtualizationDTO(content as ObjectContent20);
            }
            else if (content is ObjectContent25)
            {
                dto = TranslateToVirtualizationDTO(content as ObjectContent25);
            }
            else if (content is ObjectContent40)
            {
                dto = TranslateToVirtualizationDTO(content as ObjectContent40);
            }
            else if (content is ObjectContent50)
            {
                dto = TranslateToVirtualizationDTO(content as ObjectContent50);
            }
            else
            {
                // Reached for null and for every type other than the four ObjectContent classes
                // tested above.
                throw new ArgumentException("Could not translate content it is not a recoginized type");
            }

            return dto;
        }

        /// <summary>
        /// The switch on the type string decides the DTO kind. Any type string without a case, and
        /// a null type string, falls to default and yields null, so callers must expect null for
        /// unhandled objects. Folder and ResourcePool also look at the reference value to pick
        /// between two translators.
        /// </summary>
        public static VirtualizationDTO TranslateToVirtualizationDTO(ObjectContent20 content)
        {
            switch (content.obj.type)
            {
                case "VirtualMachineSnapshot":
                    return TranslateVirtualMachineSnapshot(content);
                case "VirtualMachine":
                    return TranslateVirtualMachine(content);
                case "Folder":
                    // String equality here is ordinal and case-sensitive. Only a folder whose
                    // reference value is exactly this literal goes to the root translator, and
                    // every other folder goes to TranslateFolder.
                    if (content.obj.Value == "group-d1")
                        return TranslateVirtualCenterRoot(content);
                    else
                        return TranslateFolder(content);
                case "ResourcePool":
                    // In this binding a resource pool whose reference value begins with this
                    // prefix is translated as a virtual app. For example, "resgroup-v12" goes to
                    // TranslateVirtualApp and "resgroup-8" goes to TranslateResourcePool. A null
                    // Value would throw here before either branch runs.
                    if (content.obj.Value.StartsWith("resgroup-v"))
                        return TranslateVirtualApp(content);
                    else
                        return TranslateResourcePool(content);
                case "VirtualApp":
                    return TranslateVirtualApp(content);
                case "Datacenter":
                    return TranslateDatacenter(content);
                case "HostSystem":
                    return TranslateHostSystem(content);
                case "ComputeResource":
                    return TranslateComputeResource(content);
                case "ClusterComputeResource":
                    return TranslateClusterComputeResource(content);
                case "Datastore":
                    return TranslateDatastore(content);
                case "Network":
                    return TranslateNetwork(content);
                case "DistributedVirtualPortgroup":
                    return TranslateDistributedVirtualPortgroupNetwork(content);
                case "VmwareDistributedVirtualSwitch":
                    return TranslateDistributedVirtualSwitch(content);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Same mapping as the 2.0 overload, applied to 2.5 objects, including the folder literal
        /// check and the resource-pool prefix rule.
        /// </summary>
        public static VirtualizationDTO TranslateToVirtualizationDTO(ObjectContent25 content)
        {
            switch (content.obj.type)
            {
                case "VirtualMachineSnapshot":
                    return TranslateVirtualMachineSnapshot(content);
                case "VirtualMachine":
                    return TranslateVirtualMachine(content);
                case "Folder":
                    if (content.obj.Value == "group-d1")
                        return TranslateVirtualCenterRoot(content);
                    else
                        return TranslateFolder(content);
                case "ResourcePool":
                    if (content.obj.Value.StartsWith("resgroup-v"))
                        return TranslateVirtualApp(content);
                    else
                        return TranslateResourcePool(content);
                case "VirtualApp":
                    return TranslateVirtualApp(content);
                case "Datacenter":
                    return TranslateDatacenter(content);
                case "HostSystem":
                    return TranslateHostSystem(content);
                case "ComputeResource":
                    return TranslateComputeResource(content);
                case "ClusterComputeResource":
                    return TranslateClusterComputeResource(content);
                case "Datastore":
                    return TranslateDatastore(content);
                case "Network":
                    return TranslateNetwork(content);
                case "DistributedVirtualPortgroup":
                    return TranslateDistributedVirtualPortgroupNetwork(content);
                case "VmwareDistributedVirtualSwitch":
                    return TranslateDistributedVirtualSwitch(content);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Differs from the 2.0 and 2.5 overloads in two ways. ResourcePool is no longer split by
        /// its reference prefix, so virtual apps are reached only through the "VirtualApp" type
        /// string. LicenseManager objects are also handled.
        /// </summary>
        public static VirtualizationDTO TranslateToVirtualizationDTO(ObjectContent40 content)
        {
            switch (content.obj.type)
            {
                case "VirtualMachineSnapshot":
                    return TranslateVirtualMachineSnapshot(content);
                case "VirtualMachine":
                    return TranslateVirtualMachine(content);
                case "Folder":
                    if (content.obj.Value == "group-d1")
                        return TranslateVirtualCenterRoot(content);
                    else
                        return TranslateFolder(content);
                case "ResourcePool":
                    // Every resource pool goes to the pool translator here, whatever its reference
                    // value.
                    return TranslateResourcePool(content);
                case "VirtualApp":
                    return TranslateVirtualApp(content);
                case "Datacenter":
                    return TranslateDatacenter(content);
                case "HostSystem":
                    return TranslateHostSystem(content);
                case "ComputeResource":
                    return TranslateComputeResource(content);
                case "ClusterComputeResource":
                    return TranslateClusterComputeResource(content);
                case "Datastore":
                    return TranslateDatastore(content);
                case "Network":
                    return TranslateNetwork(content);
                case "DistributedVirtualPortgroup":
                    return TranslateDistributedVirtualPortgroupNetwork(content);
                case "VmwareDistributedVirtualSwitch":
                    return TranslateDistributedVirtualSwitch(content);
                // LicenseManager is handled only by the 4.0 and 5.0 overloads; in 2.0 and 2.5 it
                // falls to default and yields null.
                case "LicenseManager":
                    return TranslateLicenseManager(content);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Case for case the same as the 4.0 overload, applied to 5.0 objects.
        /// </summary>
        public static VirtualizationDTO TranslateToVirtualizationDTO(ObjectContent50 content)
        {
            switch (content.obj.type)
            {
                case "VirtualMachineSnapshot":
                    return TranslateVirtualMachineSnapshot(content);
                case "VirtualMachine":
                    return TranslateVirtualMachine(content);
                case "Folder":
                    if (content.obj.Value == "group-d1")
                        return TranslateVirtualCenterRoot(content);
                    else
                        return TranslateFolder(content);
                case "ResourcePool":
                    return TranslateResourcePool(content);
                case "VirtualApp":
                    return TranslateVirtualApp(content);
                case "Datacenter":
                    return TranslateDatacenter(content);
                case "HostSystem":
                    return TranslateHostSystem(content);
                case "ComputeResource":
                    return TranslateComputeResource(content);
                case "ClusterComputeResource":
                    return TranslateClusterComputeResource(content);
                case "Datastore":
                    return TranslateDatastore(content);
                case "Network":
                    return TranslateNetwork(content);
                case "DistributedVirtualPortgroup":
                    return TranslateDistributedVirtualPortgroupNetwork(content);
                case "VmwareDistributedVirtualSwitch":
                    return TranslateDistributedVirtualSwitch(content);
                case "LicenseManager":
                    return TranslateLicenseManager(content);
                default:
                    return null;
            }
        }


        /// <summary>
        /// Builds a VM node from a 2.0 property set. Each local starts at a default: empty string,
        /// false, null or an empty list. A property that was not requested therefore leaves its
        /// default in the DTO. Because assembly happens only after the loop, the order of
        /// properties in propSet does not matter. A repeated scalar property overwrites the earlier
        /// value, while list properties accumulate.
        /// </summary>
        private static VirtualMachineNodeDTO TranslateVirtualMachine(ObjectContent20 content)
        {
            var disks = new List<VirtualMachineDisk>();
            String objRefValue = content.obj.Value;
            // Stays empty when "parent" is absent, but becomes null when "parent" is present with
            // a null value, so callers can tell the two cases apart.
            String parentNodeRef = String.Empty;
            String name = String.Empty;
            String connection = String.Empty;
            String power = String.Empty;
            String uuid = String.Empty;
            String annotation = String.Empty;
            bool diskUuidEnabled = false;
            String guestFullName = String.Empty;
            String guestId = String.Empty;
            String runtimeGuestId = String.Empty;
            String guestIpAddress = String.Empty;
            String version = String.Empty;
            HostSystemNodeDTO host = null;
            var listConfigFiles = new List<String>();
            string logDir = String.Empty;
            string snapshotDir = String.Empty;
            string currentSnapshot = String.Empty;
            string suspendDir = String.Empty;
            string vmPathName = String.Empty;
            SnapshotDTO root = null;
            Vim20.VirtualMachineConfigInfo config = null;
            VMwareConfig vmConfig = null;
            var layoutSnapshots = new List<Vim20.VirtualMachineFileLayoutSnapshotLayout>();
            var adapters = new List<VirtualMachineAdapter>();
            bool template = false;
            bool changeTrackingEnabled = false;
            bool changeTrackingSupported = false;
            var diskLayout = new List<Vim20.VirtualMachineFileLayoutDiskLayout>();
            // Each DynamicProperty holds one requested property path and its value. The scalar
            // branches call ToString or cast to bool directly, so they need a non-null val.
            foreach (Vim20.DynamicProperty item in content.propSet)
            {
                switch (item.name)
                {
                    case "name":
                        name = item.val.ToString();
                        break;
                    case "config.uuid":
                        uuid = item.val.ToString();
                        break;
                    case "config.version":
                        version = item.val.ToString();
                        break;
                    case "config.hardware.device":
                        // Only Ethernet cards become adapters, and all other devices are skipped.
                        // The backing is read for every device, but it is used only for cards.
                        Vim20.VirtualDevice[] devices = (Vim20.VirtualDevice[])item.val;
                        for (int i = 0; i < devices.Length; i++)
                        {
                            Vim20.VirtualDevice device = devices[i];

                            Vim20.VirtualEthernetCard card = device as Vim20.VirtualEthernetCard;
                            // A backing that is not device-backed, or is null, gives a null here,
                            // and the adapter's Name then becomes the localized UnknownNetwork
                            // string instead of a device name.
                            Vim20.VirtualDeviceDeviceBackingInfo backing = device.backing as Vim20.VirtualDeviceDeviceBackingInfo;

                            if (card != null)
                            {
                                VirtualMachineAdapter adapter = new VirtualMachineAdapter
                                {
                                    key = card.key,
                                    addressType = card.addressType,
                                    macAddress = card.macAddress,
                                    wakeOnLanEnabled = card.wakeOnLanEnabled,
                                    Label = card.deviceInfo.label,
                                    Name = backing == null ? ixleVanCommonStrings.UnknownNetwork : backing.deviceName
                                };
                                adapters.Add(adapter);

                                continue;
                            }
                        }
                        break;
                    case "config.changeTrackingEnabled":
                        changeTrackingEnabled = (bool)item.val;
                        break;
                    case "capability.changeTrackingSupported":
                        changeTrackingSupported = (bool)item.val;
                        break;
                    case "config.flags.diskUuidEnabled":
                        diskUuidEnabled = (bool)item.val;
                        break;
                    case "config.annotation":
                        annotation = item.val.ToString();
                        break;
                    case "config.guestFullName":
                        guestFullName = item.val.ToString();
                        break;
                    case "config.guestId":
                        guestId = item.val.ToString();
                        break;
                    case "guest.guestId":
                        runtimeGuestId = item.val.ToString();
                        break;
                    case "guest.ipAddress":
                        guestIpAddress = item.val.ToString();
                        break;
                    case "config.template":
                        template = (bool)item.val;
                        break;
                    case "runtime.connectionState":
                        connection = item.val.ToString();
                        break;
                    case "runtime.powerState":
                        power = item.val.ToString();
                        break;
                    case "runtime.host":
                        // The host DTO carries only the reference value and an empty management
                        // IP. Its other fields are left at their defaults for later resolution.
                        host = new HostSystemNodeDTO {VirtualizationObjectRefID = ((Vim20.ManagedObjectReference) item.val).Value};
                        host.ManagementServerIp = string.Empty;
                        break;
                    case "layout.configFile":
                        // Values that are not a string array are ignored, so ConfigFiles stays an
                        // empty list rather than null.
                        if (item.val is String[])
                            listConfigFiles.AddRange((String[])item.val);
                        break;
                    case "layout.snapshot":
                        // Every snapshot layout entry is kept. They are passed to VMwareConfig
                        // together with the disk layout.
                        Vim20.VirtualMachineFileLayoutSnapshotLayout[] snaps = (Vim20.VirtualMachineFileLayoutSnapshotLayout[])item.val;
                        for (int i = 0; i < snaps.Length; ++i)
                        {
                            Vim20.VirtualMachineFileLayoutSnapshotLayout snap = snaps[i];
                            layoutSnapshots.Add(snap);
                        }
                        break;
                     case "config.files.logDirectory":
                        logDir = item.val.ToString();
                        break;
                    case "config.files.snapshotDirectory":
                        snapshotDir = item.val.ToString();
                        break;
                    case "config.files.suspendDirectory":
                        suspendDir = item.val.ToString();
                        break;
                    case "config.files.vmPathName":
                        vmPathName = item.val.ToString();
                        break;
                    case "parent":
                        parentNodeRef = item.val == null ? null : ((Vim20.ManagedObjectReference)item.val).Value;
                        break;
                    case "snapshot.currentSnapshot":
                        // A null value gives null, while an absent property leaves the
                        // empty-string default. Either one reaches VMwareConfig as the current
                        // snapshot.
                        currentSnapshot = item.val == null ? null : ((Vim20.ManagedObjectReference)item.val).Value;
                        break;
                    case "snapshot.rootSnapshotList":
                        // Any other value type leaves root null, so the node has no RootSnapshot.
                        if (!(item.val is Vim20.VirtualMachineSnapshotTree[]))
                            break;

                        var snapTreeList = (Vim20.VirtualMachineSnapshotTree[])item.val;
                        // Only the first tree in the list is translated, with no parent, and
                        // becomes RootSnapshot. The list must hold at least one element, or
                        // indexing [0] throws.
                        root = TranslateSnapshotTree(snapTreeList[0], null);
                        break;
                    case "config":
                        // The as-cast gives null for any other value type, which then skips
                        // building vmConfig and disks.
                        config = item.val as Vim20.VirtualMachineConfigInfo;
                        break;
                    case "layout.disk":
                        Vim20.VirtualMachineFileLayoutDiskLayout[] layout = (Vim20.VirtualMachineFileLayoutDiskLayout[]) item.val;
                        for (int i = 0; i < layout.Length; ++i)
                        {
                            Vim20.VirtualMachineFileLayoutDiskLayout disk = layout[i];
                            // Contains compares with the element type's Equals. Entries are
                            // dropped as duplicates only where that equality says they match, both
                            // within one array and across repeated "layout.disk" properties.
                            if (!diskLayout.Contains(disk))
                                diskLayout.Add(disk);
                        }
                        break;
                    default:
                        // Properties not matched above go to TranslateDynamicData. The 2.5
                        // translator has no such default and simply ignores them.
                        TranslateDynamicData(item);
                        break;
                }
            }

            // This runs after the loop because the snapshot layouts, current snapshot, root tree
            // and disk layout may come after "config" in propSet. Without a config,
            // VMConfiguration stays null and the node gets no disks.
            if (config != null)
            {
                vmConfig = new VMwareConfig(config, layoutSnapshots, currentSnapshot, root,
                                            diskLayout);
                disks.AddRange(vmConfig.GetDisks());
            }

            // Nested ternary: when support is false the state is NotSupported whatever the enabled
            // flag says. Otherwise enabled picks Enabled or Disabled. For example, supported =
            // true and enabled = false gives Disabled, while supported = false and enabled = true
            // gives NotSupported.
            CBTStates cbtState = changeTrackingSupported ? changeTrackingEnabled ? CBTStates.Enabled : CBTStates.Disabled : CBTStates.NotSupported;

            // The name is unescaped before it is stored. The connection and power strings are
            // turned into facade values by VimVirtualMachineManager. Every other field is copied
            // as collected.
            var node = new VirtualMachineNodeDTO
            {
                VirtualizationObjectRefID = objRefValue,
                ParentVirtualizationObjectRefID = parentNodeRef,
                Name = VMManipulator.UnescapeString(name),
                ConfigFiles = listConfigFiles,
                DiskUuidEnabled = diskUuidEnabled,
                GuestFullName = guestFullName,
                GuestID = guestId,
                RuntimeGuestID = runtimeGuestId,
                GuestIpAddress = guestIpAddress,
                LogDirectory = logDir,
                SuspendDirectory = suspendDir,
                SnapshotDirectory = snapshotDir,
                VMPathName = vmPathName,
                ConnectionState = VimVirtualMachineManager.MapConnectionState(connection),
                ParentHostSystemNodeDTO = host,
                PowerState = VimVirtualMachineManager.MapPowerState(power),
                RootSnapshot = root,
                VMConfiguration = vmConfig,
                UUID = uuid,
                Annotation = annotation,
                IsTemplate = template,
                Version = version,
                CBTState = cbtState
            };
            // Disks and adapters are appended to the collections the DTO exposes rather than
            // assigned, so these two calls need the initializer to have run first.
            node.Disks.AddRange(disks);
            node.Adapters.AddRange(adapters);
            return node;
        }

        /// <summary>
        /// Mirrors the 2.0 translator for 2.5 objects and wraps the config in VMwareConfig25.
        /// Unlike 2.0, its switch has no default branch, so unmatched properties are dropped
        /// silently and TranslateDynamicData is not called.
        /// </summary>
        private static VirtualMachineNodeDTO TranslateVirtualMachine(ObjectContent25 content)
        {
            var disks = new List<VirtualMachineDisk>();
            String objRefValue = content.obj.Value;
            String parentNodeRef = String.Empty;
            String name = String.Empty;
            String connection = String.Empty;
            String power = String.Empty;
            String uuid = String.Empty;
            String annotation = String.Empty;
            bool diskUuidEnabled = false;
            String guestFullName = String.Empty;
            String guestId = String.Empty;
            String runtimeGuestId = String.Empty;
            String guestIpAddress = String.Empty;
            String version = String.Empty;
            HostSystemNodeDTO host = null;
            var listConfigFiles = new List<String>();
            string logDir = String.Empty;
            string snapshotDir = String.Empty;
            string currentSnapshot = String.Empty;
            string suspendDir = String.Empty;
            string vmPathName = String.Empty;
            SnapshotDTO root = null;
            Vim25.VirtualMachineConfigInfo config = null;
            VMwareConfig25 vmConfig = null;
            var layoutSnapshots = new List<Vim25.VirtualMachineFileLayoutSnapshotLayout>();
            var adapters = new List<VirtualMachineAdapter>();
            bool template = false;
            bool changeTrackingEnabled = false;
            bool changeTrackingSupported = false;
            var diskLayout = new List<Vim25.VirtualMachineFileLayoutDiskLayout>();
            // As in 2.0, the locals take their final values only after this loop ends, so property
            // order in propSet does not affect the result.
            foreach (Vim25.DynamicProperty item in content.propSet)
            {
                switch (item.name)
                {
                    case "name":
                        name = item.val.ToString();
                        break;
                    case "config.uuid":
                        uuid = item.val.ToString();
                        break;
                    case "config.version":
                        version = item.val.ToString();
                        break;
                    case "config.hardware.device":
                        // Only Ethernet cards are turned into adapters, and any other device type
                        // is passed over.
                        Vim25.VirtualDevice[] devices = (Vim25.VirtualDevice[])item.val;
                        for (int i = 0; i < devices.Length; i++)
                        {
                            Vim25.VirtualDevice device = devices[i];

                            Vim25.VirtualEthernetCard card = device as Vim25.VirtualEthernetCard;
                            // Null or non-device backing gives an adapter named with the localized
                            // UnknownNetwork string.
                            Vim25.VirtualDeviceDeviceBackingInfo backing = device.backing as Vim25.VirtualDeviceDeviceBackingInfo;

                            if (card != null)
                            {
                                VirtualMachineAdapter adapter = new VirtualMachineAdapter
                                {
                                    key = card.key,
                                    addressType = card.addressType,
                                    macAddress = card.macAddress,
                                    wakeOnLanEnabled = card.wakeOnLanEnabled,
                                    Label = card.deviceInfo.label,
                                    Name = backing == null ? ixleVanCommonStrings.UnknownNetwork : backing.deviceName
                                };
                                adapters.Add(adapter);

                                continue;
                            }
                        }
                        break;
                    case "config.changeTrackingEnabled":
                        changeTrackingEnabled = (bool)item.val;
                        break;
                    case "capability.changeTrackingSupported":
                        changeTrackingSupported = (bool)item.val;
                        break;
                    case "config.flags.diskUuidEnabled":
                        diskUuidEnabled = (bool)item.val;
                        break;
                    case "config.annotation":
                        annotation = item.val.ToString();
                        break;
                    case "config.guestFullName":
                        guestFullName = item.val.ToString();
                        break;
                    case "config.guestId":
                        guestId = item.val.ToString();
                        break;
                    case "guest.guestId":
                        runtimeGuestId = item.val.ToString();
                        break;
                    case "guest.ipAddress":
                        guestIpAddress = item.val.ToString();
                        break;
                    case "config.template":
                        template = (bool)item.val;
                        break;
                    case "runtime.connectionState":
                        connection = item.val.ToString();
                        break;
                    case "runtime.powerState":
                        power = item.val.ToString();
                        break;
                    case "runtime.host":
                        // Holds only the host reference and an empty management IP, the same as
                        // the 2.0 path.
                        host = new HostSystemNodeDTO
                               {
                                   VirtualizationObjectRefID = ((Vim25.ManagedObjectReference)item.val).Value,
                                   ManagementServerIp = string.Empty
                               };
                        break;
                    case "layout.configFile":
                        if (item.val is String[])
                            listConfigFiles.AddRange((String[])item.val);
                        break;
                    case "layout.snapshot":
                        Vim25.VirtualMachineFileLayoutSnapshotLayout[] snaps = (Vim25.VirtualMachineFileLayoutSnapshotLayout[])item.val;
                        for (int i = 0; i < snaps.Length; ++i)
                        {
                            Vim25.VirtualMachineFileLayoutSnapshotLayout snap = snaps[i];
                            layoutSnapshots.Add(snap);
                        }
                        break;
                    case "config.files.logDirectory":
                        logDir = item.val.ToString();
                        break;
                    case "config.files.snapshotDirectory":
                        snapshotDir = item.val.ToString();
                        break;
                    case "config.files.suspendDirectory":
                        suspendDir = item.val.ToString();
                        break;
                    case "config.files.vmPathName":
                        vmPathName = item.val.ToString();
                        break;
                    case "parent":
                        parentNodeRef = item.val == null ? null : ((Vim25.ManagedObjectReference)item.val).Value;
                        break;
                    case "snapshot.currentSnapshot":
                        // Null here and an absent property, which leaves the empty string, are
                        // different inputs to VMwareConfig25.
                        currentSnapshot = item.val == null ? null : ((Vim25.ManagedObjectReference)item.val).Value;
                        break;
                    case "snapshot.rootSnapshotList":
                        if (!(item.val is Vim25.VirtualMachineSnapshotTree[]))
                            break;

                        var snapTreeList = (Vim25.VirtualMachineSnapshotTree[])item.val;
                        // Only the first root tree is used, and an empty array would throw on [0].
                        root = TranslateSnapshotTree(snapTreeList[0], null);
                        break;
                    case "config":
                        config = item.val as Vim25.VirtualMachineConfigInfo;
                        break;
                    case "layout.disk":
                        Vim25.VirtualMachineFileLayoutDiskLayout[] layout = (Vim25.VirtualMachineFileLayoutDiskLayout[]) item.val;
                        for (int i = 0; i < layout.Length; ++i)
                        {
                            Vim25.VirtualMachineFileLayoutDiskLayout disk = layout[i];
                            // Duplicates are dropped according to the element type's Equals,
                            // across every "layout.disk" property seen.
                            if (!diskLayout.Contains(disk))
                                diskLayout.Add(disk);
                        }
                        break;
                }
            }

            // Disks come only from a config-backed VMwareConfig25. When config is missing the
            // node's Disks stays as the DTO creates it, and VMConfiguration is null.
            if (config != null)
            {
                vmConfig = new VMwareConfig25(config, layoutSnapshots, currentSnapshot, root,
                                              diskLayout);
                disks.AddRange(vmConfig.GetDisks());
            }

            // For example, supported = true and enabled = true gives Enabled, and supported =
            // false gives NotSupported whatever enabled holds.
            CBTStates cbtState = changeTrackingSupported ? changeTrackingEnabled ? CBTStates.Enabled : CBTStates.Disabled : CBTStates.NotSupported;

            var node = new VirtualMachineNodeDTO
            {
                VirtualizationObjectRefID = objRefValue,
                ParentVirtualizationObjectRefID = parentNodeRef,
                Name = VMManipulator.UnescapeString(name),
                ConfigFiles = listConfigFiles,
                DiskUuidEnabled = diskUuidEnabled,
                GuestFullName = guestFullName,
                GuestID = guestId,
                RuntimeGuestID = runtimeGuestId,
                GuestIpAddress = guestIpAddress,
                LogDirectory = logDir,
                SuspendDirectory = suspendDir,
                SnapshotDirectory = snapshotDir,
                VMPathName = vmPathName,
                ConnectionState = VimVirtualMachineManager.MapConnectionState(connection),
                ParentHostSystemNodeDTO = host,
                PowerState = VimVirtualMachineManager.MapPowerState(power),
                RootSnapshot = root,
                VMConfiguration = vmConfig,
                UUID = uuid,
                Annotation = annotation,
                IsTemplate = template,
                Version = version,
                CBTState = cbtState
            };
            // Appended after construction, the same as in the 2.0 translator, so the initializer
            // must have created both collections.
            node.Disks.AddRange(disks);
            node.Adapters.AddRange(adapters);
            return node;
        }
    }
}
