/*
 * Converts VMware property-collector results (an ObjectContent whose propSet holds name/value
 * pairs) into VirtualMachineNodeDTO objects, with one overload per API namespace. The full VM
 * translators for Vim40 and Vim50 walk the property set once, capture each recognized property
 * into a local, and pass any other property to TranslateDynamicData. After the loop they build a
 * version-specific config object from the gathered config, snapshot layouts, current snapshot id,
 * root snapshot tree, disk layouts and layoutEx, then assemble the DTO. That step has to come
 * after the loop because properties may arrive in any order. The snapshot translators for Vim20,
 * Vim25, Vim40 and Vim50 read only the "config" property and wrap it in a config object with no
 * layout or snapshot data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.VirtualMachine;
using Zalvitec.Common.Utilities;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.DTO;


namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Vim
{
    public partial class ObjectContentTranslator
    {
        #region Translate VM
        /// <summary>
        /// Builds a VM node from a Vim40 result. Each recognized property sets one local. Locals
        /// that no property touches keep their defaults (empty string, false, null or an empty
        /// list), so a partial property set still produces a DTO with those defaults.
        /// </summary>
        private static VirtualMachineNodeDTO TranslateVirtualMachine(Zalvitec.Vmware.Vim40.ObjectContent content)
        {
            // content.obj is the VM's managed object reference, and its Value becomes the DTO's
            // ref id.
            string refid = content.obj.Value;
            string name = string.Empty;
            string parentId = string.Empty;
            string connectionState = string.Empty;
            string powerState = string.Empty;
            string uuid = string.Empty;
            string annotation = string.Empty;
            bool diskUUIDEnabled = false;
            string fullGuestName = string.Empty;
            string guestId = string.Empty;
            string runtimeGuestId = string.Empty;
            string ipAddress = string.Empty;
            string version = string.Empty;
            HostSystemNodeDTO parentHostSystem = null;
            List<string> configFileNames = new List<string>();
            string logDirectory = string.Empty;
            string snapDirectory = string.Empty;
            string currentSnapRefID = string.Empty;
            string suspendDir = string.Empty;
            string vmPathName = string.Empty;
            Snapshot40DTO rootSnap = null;
            Zalvitec.Vmware.Vim40.VirtualMachineConfigInfo conf = null;
            VMwareConfig40 vmConfig = null;
            List<Zalvitec.Vmware.Vim40.VirtualMachineFileLayoutSnapshotLayout> snapLayout = new List<Zalvitec.Vmware.Vim40.VirtualMachineFileLayoutSnapshotLayout>();
            Zalvitec.Vmware.Vim40.VirtualMachineFileLayoutEx layoutEx = null;
            List<VirtualMachineDisk> disks = new List<VirtualMachineDisk>();
            List<VirtualMachineAdapter> adapters = new List<VirtualMachineAdapter>();
            bool isTemplate = false;
            bool changeTracking = false;
            bool changeTrackingSupported = false;
            // Left unassigned here. The if/else after the loop assigns it on every path, which is
            // what lets the object initializer read it.
            CBTStates cbtState;
            List<Zalvitec.Vmware.Vim40.VirtualMachineFileLayoutDiskLayout> diskLayoutList = new List<Zalvitec.Vmware.Vim40.VirtualMachineFileLayoutDiskLayout>();

            // One pass over the returned properties. Order does not matter, because nothing that
            // combines several properties runs until the loop is done.
            foreach (Zalvitec.Vmware.Vim40.DynamicProperty prop in content.propSet)
            {
                // Every case below ends in continue, which moves on to the next property and skips
                // the TranslateDynamicData call after the switch. Only names without a case reach
                // that call.
                string currentProp = prop.name;
                // Well known props, handle each here
                switch (currentProp)
                {
                    case "name":
                        name = prop.val.ToString();
                        continue;
                    case "config.uuid":
                        uuid = prop.val.ToString();
                        continue;
                    case "config.version":
                        version = prop.val.ToString();
                        continue;
                    case "config.hardware.device":
                        // Only devices that are VirtualEthernetCard become adapters and every
                        // other device is skipped here. Disks are not read from this array; they
                        // come later from vmConfig.GetDisks.
                        Zalvitec.Vmware.Vim40.VirtualDevice[] virtHardware = (Zalvitec.Vmware.Vim40.VirtualDevice[])prop.val;
                        for (int i = 0; i < virtHardware.Length; i++)
                        {
                            Zalvitec.Vmware.Vim40.VirtualDevice device = virtHardware[i];
                            Zalvitec.Vmware.Vim40.VirtualEthernetCard card = device as Zalvitec.Vmware.Vim40.VirtualEthernetCard;
                            // The 'as' cast yields null when the backing is of another type. The
                            // adapter name then falls back to the localized UnknownNetwork string.
                            // For example, a card whose backing is VirtualDeviceDeviceBackingInfo
                            // with deviceName "VM Network" gets Name "VM Network".
                            Zalvitec.Vmware.Vim40.VirtualDeviceDeviceBackingInfo backingInfo = device.backing as Zalvitec.Vmware.Vim40.VirtualDeviceDeviceBackingInfo;
                            if (card != null)
                            {
                                // Copies the card's key, address type, MAC, wake-on-LAN flag and
                                // label, so each Ethernet card yields exactly one adapter entry.
                                VirtualMachineAdapter adapt = new VirtualMachineAdapter
                                {
                                    key = card.key,
                                    addressType = card.addressType,
                                    macAddress = card.macAddress,
                                    wakeOnLanEnabled = card.wakeOnLanEnabled,
                                    Label = card.deviceInfo.label,
                                    Name = backingInfo == null ? ixleVanCommonStrings.UnknownNetwork : backingInfo.deviceName
                                };
                                adapters.Add(adapt);
                            }
                        }
                        continue;
                    case "config.changeTrackingEnabled":
                        // The direct unboxing cast requires the value to be a boxed bool. The
                        // result is combined with changeTrackingSupported after the loop to pick
                        // the CBT state.
                        changeTracking = (bool)prop.val;
                        continue;
                    case "config.flags.diskUuidEnabled":
                        diskUUIDEnabled = (bool)prop.val;
                        continue;
                    case "capability.changeTrackingSupported":
                        changeTrackingSupported = (bool)prop.val;
                        continue;
                    case "config.annotation":
                        annotation = prop.val.ToString();
                        continue;
                    case "config.guestFullName":
                        fullGuestName = prop.val.ToString();
                        continue;
                    case "config.guestId":
                        guestId = prop.val.ToString();
                        continue;
                    case "guest.guestId":
                        runtimeGuestId = prop.val.ToString();
                        continue;
                    case "guest.ipAddress":
                        ipAddress = prop.val.ToString();
                        continue;
                    case "config.template":
                        isTemplate = (bool)prop.val;
                        continue;
                    case "runtime.connectionState":
                        connectionState = prop.val.ToString();
                        continue;
                    case "runtime.powerState":
                        powerState = prop.val.ToString();
                        continue;
                    case "runtime.host":
                        // Records only a stub host carrying the host's reference id, with an empty
                        // ManagementServerIp. No other host data is read here.
                        parentHostSystem = new HostSystemNodeDTO
                        {
                            VirtualizationObjectRefID = ((Zalvitec.Vmware.Vim40.ManagedObjectReference)prop.val).Value,
                            ManagementServerIp = string.Empty
                        };
                        continue;
                    case "layout.configFile":
                        // AddRange appends rather than replaces, so the file names from this
                        // property are added to any already in the list.
                        configFileNames.AddRange((string[])prop.val);
                        continue;
                    case "layout.snapshot":
                        // Snapshot layouts are copied in order into snapLayout, which is handed to
                        // the VMwareConfig40 constructor after the loop.
                        Zalvitec.Vmware.Vim40.VirtualMachineFileLayoutSnapshotLayout[] snaps = (Zalvitec.Vmware.Vim40.VirtualMachineFileLayoutSnapshotLayout[])prop.val;
                        for (int i = 0; i < snaps.Length; i++)
                        {
                            Zalvitec.Vmware.Vim40.VirtualMachineFileLayoutSnapshotLayout lay = snaps[i];
                            snapLayout.Add(lay);
                        }
                        continue;
                    case "layoutEx":
                        // Kept as-is and passed to the config constructor. It stays null when the
                        // property is not requested.
                        layoutEx = (Zalvitec.Vmware.Vim40.VirtualMachineFileLayoutEx)prop.val;
                        continue;
                    case "config.files.logDirectory":
                        logDirectory = prop.val.ToString();
                        continue;
                    case "config.files.snapshotDirectory":
                        snapDirectory = prop.val.ToString();
                        continue;
                    case "config.files.suspendDirectory":
                        suspendDir = prop.val.ToString();
                        continue;
                    case "config.files.vmPathName":
                        vmPathName = prop.val.ToString();
                        continue;
                    case "parent":
                        // A present property with a null value gives null, while a missing
                        // property leaves the empty-string default. The two cases therefore reach
                        // the DTO as different values.
                        parentId = prop.val == null ? null : ((Zalvitec.Vmware.Vim40.ManagedObjectReference)prop.val).Value;
                        continue;
                    case "snapshot.currentSnapshot":
                        // Follows the same null-versus-empty rule as parent. The id is used only
                        // as a constructor argument for VMwareConfig40, which receives it
                        // alongside the root snapshot tree.
                        currentSnapRefID = prop.val == null ? null : ((Zalvitec.Vmware.Vim40.ManagedObjectReference)prop.val).Value;

                        continue;
                    case "snapshot.rootSnapshotList":
                        // The type test skips a null value or a value of any other type, leaving
                        // rootSnap null. Only the first root tree is translated, with null passed
                        // as the second argument to TranslateSnapshotTree, and any further roots
                        // in the array are not read.
                        if (!(prop.val is Zalvitec.Vmware.Vim40.VirtualMachineSnapshotTree[]))
                            continue;
                        Zalvitec.Vmware.Vim40.VirtualMachineSnapshotTree[] snapnodes = (Zalvitec.Vmware.Vim40.VirtualMachineSnapshotTree[])prop.val;
                        rootSnap = TranslateSnapshotTree(snapnodes[0] , null);
                        continue;
                    case "config":
                        // 'as' leaves conf null for a value of another type. That in turn skips
                        // building vmConfig and the disk list.
                        conf = prop.val as Zalvitec.Vmware.Vim40.VirtualMachineConfigInfo;
                        continue;
                    case "layout.disk":
                        Zalvitec.Vmware.Vim40.VirtualMachineFileLayoutDiskLayout[] layout = (Zalvitec.Vmware.Vim40.VirtualMachineFileLayoutDiskLayout[])prop.val;
                        for (int i = 0; i < layout.Length; i++)
                        {
                            Zalvitec.Vmware.Vim40.VirtualMachineFileLayoutDiskLayout lay = layout[i];
                            // Repeats are filtered with the list's Contains, which relies on the
                            // layout type's Equals. Only entries that compare equal to one already
                            // collected are dropped.
                            if (!diskLayoutList.Contains(lay))
                            {

                                diskLayoutList.Add(lay);
                            }
                        }
                        continue;
                }

                // New attributes will go here
                TranslateDynamicData(prop);
            }

            // Has to be done last as we will need to pass much data through
            if (conf != null)
            {
                // Needs all six gathered pieces, which is why it runs after the loop. Disks come
                // only from this config object, so a result without a "config" property gives a
                // null VMConfiguration and no disks.
                vmConfig = new VMwareConfig40(conf, snapLayout, currentSnapRefID, rootSnap, diskLayoutList, layoutEx);
                disks.AddRange(vmConfig.GetDisks());
            }

            // Maps the two flags to one state. If not supported, the state is NotSupported
            // whatever changeTrackingEnabled says. If supported and enabled it is Enabled, and if
            // supported but not enabled it is Disbaled (enum member as spelled). For example,
            // supported=true and enabled=false gives Disbaled.
            if(changeTrackingSupported)
            {
                if (changeTracking)
                    cbtState = CBTStates.Enabled;
                else
                    cbtState = CBTStates.Disbaled;
            }
            else
                cbtState = CBTStates.NotSupported;
            VirtualMachineNodeDTO c;
            {
                // The name passes through VMManipulator.UnescapeString, and the raw connection and
                // power state strings go through the VimVirtualMachineManager mappers. When those
                // properties were not returned, the mappers receive the empty-string defaults.
                c = new VirtualMachineNodeDTO()
                {
                    VirtualizationObjectRefID = refid,
                    ParentVirtualizationObjectRefID = parentId,
                    Name = VMManipulator.UnescapeString(name),
                    ConfigFiles = configFileNames,
                    DiskUuidEnabled = diskUUIDEnabled,
                    GuestFullName = fullGuestName,
                    GuestID = guestId,
                    RuntimeGuestID = runtimeGuestId,
                    GuestIpAddress = ipAddress,
                    LogDirectory = logDirectory,
                    SuspendDirectory = suspendDir,
                    SnapshotDirectory = snapDirectory,
                    VMPathName = vmPathName,
                    ConnectionState = VimVirtualMachineManager.MapConnectionState(connectionState),
                    ParentHostSystemNodeDTO = parentHostSystem,
                    PowerState = VimVirtualMachineManager.MapPowerState(powerState),
                    RootSnapshot = rootSnap,
                    VMConfiguration = vmConfig,
                    UUID = uuid,
                    Annotation = annotation,
                    IsTemplate = isTemplate,
                    Version = version,
                    CBTState = cbtState
                };
                // Disks and adapters are added into the DTO's own collections after construction
                // rather than assigned, unlike ConfigFiles, which is handed over as the same list.
                c.Disks.AddRange(disks);
                c.Adapters.AddRange(adapters);
                return c;
            }
        }

        /// <summary>
        /// Vim50 counterpart of the Vim40 translator, with the same sequence: collect properties,
        /// build VMwareConfig50 after the loop, map the CBT state, then assemble the DTO. Changes
        /// to one overload are mirrored step for step in the other.
        /// </summary>
        private static VirtualMachineNodeDTO TranslateVirtualMachine(Zalvitec.Vmware.Vim50.ObjectContent content)
        {
            string refid = content.obj.Value;
            string name = string.Empty;
            string parentId = string.Empty;
            string connectionState = string.Empty;
            string powerState = string.Empty;
            string uuid = string.Empty;
            string annotation = string.Empty;
            bool diskUUIDEnabled = false;
            string fullGuestName = string.Empty;
            string guestId = string.Empty;
            string runtimeGuestId = string.Empty;
            string ipAddress = string.Empty;
            string version = string.Empty;
            bool isTemplate = false;
            HostSystemNodeDTO parentHostSystem = null;
            List<string> configFileNames = new List<string>();
            string logDirectory = string.Empty;
            string snapDirectory = string.Empty;
            string currentSnapRefID = string.Empty;
            string suspendDir = string.Empty;
            string vmPathName = string.Empty;
            bool changeTracking = false;
            bool changeTrackingSupported = false;
            CBTStates cbtState;
            Snapshot50DTO rootSnap = null;
            Zalvitec.Vmware.Vim50.VirtualMachineConfigInfo conf = null;
            VMwareConfig50 vmConfig = null;
            List<Zalvitec.Vmware.Vim50.VirtualMachineFileLayoutSnapshotLayout> snapLayout = new List<Zalvitec.Vmware.Vim50.VirtualMachineFileLayoutSnapshotLayout>();
            Zalvitec.Vmware.Vim50.VirtualMachineFileLayoutEx layoutEx = null;
            List<VirtualMachineDisk> disks = new List<VirtualMachineDisk>();
            List<VirtualMachineAdapter> adapters = new List<VirtualMachineAdapter>();
            List<Zalvitec.Vmware.Vim50.VirtualMachineFileLayoutDiskLayout> diskLayoutList = new List<Zalvitec.Vmware.Vim50.VirtualMachineFileLayoutDiskLayout>();

            // Same single pass as the Vim40 overload. Recognized names end in continue, and only
            // unrecognized names reach TranslateDynamicData.
            foreach (Zalvitec.Vmware.Vim50.DynamicProperty prop in content.propSet)
            {
                string currentProp = prop.name;
                // Well known props, handle each here
                switch (currentProp)
                {
                    case "name":
                        name = prop.val.ToString();
                        continue;
                    case "config.uuid":
                        uuid = prop.val.ToString();
                        continue;
                    case "config.version":
                        version = prop.val.ToString();
                        continue;
                    case "config.hardware.device":
                        // Only VirtualEthernetCard devices become adapters. A non-device backing
                        // gives the UnknownNetwork name, as in the Vim40 overload.
                        Zalvitec.Vmware.Vim50.VirtualDevice[] virtHardware = (Zalvitec.Vmware.Vim50.VirtualDevice[])prop.val;
                        for (int i = 0; i < virtHardware.Length; i++)
                        {
                            Zalvitec.Vmware.Vim50.VirtualDevice device = virtHardware[i];
                            Zalvitec.Vmware.Vim50.VirtualEthernetCard card = device as Zalvitec.Vmware.Vim50.VirtualEthernetCard;
                            Zalvitec.Vmware.Vim50.VirtualDeviceDeviceBackingInfo backingInfo = device.backing as Zalvitec.Vmware.Vim50.VirtualDeviceDeviceBackingInfo;
                            if (card != null)
                            {
                                VirtualMachineAdapter adapt = new VirtualMachineAdapter
                                {
                                    key = card.key,
                                    addressType = card.addressType,
                                    macAddress = card.macAddress,
                                    wakeOnLanEnabled = card.wakeOnLanEnabled,
                                    Label = card.deviceInfo.label,
                                    Name = backingInfo == null ? ixleVanCommonStrings.UnknownNetwork : backingInfo.deviceName
                                };

                                adapters.Add(adapt);
                            }
                        }
                        continue;
                    case "config.changeTrackingEnabled":
                        changeTracking = (bool)prop.val;
                        continue;
                    case "config.flags.diskUuidEnabled":
                        diskUUIDEnabled = (bool)prop.val;
                        continue;
                    case "capability.changeTrackingSupported":
                        changeTrackingSupported = (bool)prop.val;
                        continue;
                    case "config.annotation":
                        annotation = prop.val.ToString();
                        continue;
                    case "config.guestFullName":
                        fullGuestName = prop.val.ToString();
                        continue;
                    case "config.guestId":
                        guestId = prop.val.ToString();
                        continue;
                    case "guest.guestId":
                        runtimeGuestId = prop.val.ToString();
                        continue;
                    case "guest.ipAddress":
                        ipAddress = prop.val.ToString();
                        continue;
                    case "config.template":
                        isTemplate = (bool)prop.val;
                        continue;
                    case "runtime.connectionState":
                        connectionState = prop.val.ToString();
                        continue;
                    case "runtime.powerState":
                        powerState = prop.val.ToString();
                        continue;
                    case "runtime.host":
                        // Only the host's reference id is kept, in a stub HostSystemNodeDTO with
                        // an empty ManagementServerIp.
                        parentHostSystem = new HostSystemNodeDTO
                        {
                            VirtualizationObjectRefID = ((Zalvitec.Vmware.Vim50.ManagedObjectReference)prop.val).Value,
                            ManagementServerIp = string.Empty
                        };
                        continue;
                    case "layout.configFile":
                        configFileNames.AddRange((string[])prop.val);
                        continue;
                    case "layout.snapshot":
                        // Snapshot layouts are collected in order for the VMwareConfig50
                        // constructor.
                        Zalvitec.Vmware.Vim50.VirtualMachineFileLayoutSnapshotLayout[] snaps = (Zalvitec.Vmware.Vim50.VirtualMachineFileLayoutSnapshotLayout[])prop.val;
                        for (int i = 0; i < snaps.Length; i++)
                        {
                            Zalvitec.Vmware.Vim50.VirtualMachineFileLayoutSnapshotLayout lay = snaps[i];
                            snapLayout.Add(lay);
                        }
                        continue;
                    case "layoutEx":
                        layoutEx = (Zalvitec.Vmware.Vim50.VirtualMachineFileLayoutEx)prop.val;
                        continue;
                    case "config.files.logDirectory":
                        logDirectory = prop.val.ToString();
                        continue;
                    case "config.files.snapshotDirectory":
                        snapDirectory = prop.val.ToString();
                        continue;
                    case "config.files.suspendDirectory":
                        suspendDir = prop.val.ToString();
                        continue;
                    case "config.files.vmPathName":
                        vmPathName = prop.val.ToString();
                        continue;
                    case "parent":
                        // Null value gives null and a missing property gives the empty string,
                        // matching the Vim40 handling.
                        parentId = prop.val == null ? null : ((Zalvitec.Vmware.Vim50.ManagedObjectReference)prop.val).Value;
                        continue;
                    case "snapshot.currentSnapshot":
                        // The current snapshot id is used only as a constructor argument for
                        // VMwareConfig50.
                        currentSnapRefID = prop.val == null ? null : ((Zalvitec.Vmware.Vim50.ManagedObjectReference)prop.val).Value;

                        continue;
                    case "snapshot.rootSnapshotList":
                        // A value that is not a snapshot-tree array leaves rootSnap null.
                        // Otherwise only the first root is translated, with null as the second
                        // argument.
                        if (!(prop.val is Zalvitec.Vmware.Vim50.VirtualMachineSnapshotTree[]))
                            continue;
                        Zalvitec.Vmware.Vim50.VirtualMachineSnapshotTree[] snapnodes = (Zalvitec.Vmware.Vim50.VirtualMachineSnapshotTree[])prop.val;
                        rootSnap = TranslateSnapshotTree(snapnodes[0], null);
                        continue;
                    case "config":
                        // A value of another type leaves conf null, so no config object or disks
                        // are produced.
                        conf = prop.val as Zalvitec.Vmware.Vim50.VirtualMachineConfigInfo;
                        continue;
                    case "layout.disk":
                        Zalvitec.Vmware.Vim50.VirtualMachineFileLayoutDiskLayout[] layout = (Zalvitec.Vmware.Vim50.VirtualMachineFileLayoutDiskLayout[])prop.val;
                        for (int i = 0; i < layout.Length; i++)
                        {
                            Zalvitec.Vmware.Vim50.VirtualMachineFileLayoutDiskLayout lay = layout[i];
                            // Layout entries that compare equal to one already collected are
                            // skipped, so each distinct layout is passed to the config once.
                            if (!diskLayoutList.Contains(lay))
                            {

                                diskLayoutList.Add(lay);
                            }
                        }
                        continue;
                }

                // New attributes will go here
                TranslateDynamicData(prop);
            }

            // Has to be done last as we will need to pass much data through
            if (conf != null)
            {
                // Built only after every property has been seen. Its disks are the only source for
                // the DTO's Disks list.
                vmConfig = new VMwareConfig50(conf, snapLayout, currentSnapRefID, rootSnap, diskLayoutList, layoutEx);
                disks.AddRange(vmConfig.GetDisks());

            }
            // Same three-way CBT mapping as the Vim40 overload, with NotSupported taking
            // precedence over the enabled flag.
            if (changeTrackingSupported)
            {
                if (changeTracking)
                    cbtState = CBTStates.Enabled;
                else
                    cbtState = CBTStates.Disbaled;
            }
            else
                cbtState = CBTStates.NotSupported;
            VirtualMachineNodeDTO c;
            {
                // Same field mapping as the Vim40 overload, including name unescaping and the
                // state mappers. Missing properties arrive here as their defaults.
                c = new VirtualMachineNodeDTO()
                {
                    VirtualizationObjectRefID = refid,
                    ParentVirtualizationObjectRefID = parentId,
                    Name = VMManipulator.UnescapeString(name),
                    ConfigFiles = configFileNames,
                    DiskUuidEnabled = diskUUIDEnabled,
                    GuestFullName = fullGuestName,
                    GuestID = guestId,
                    RuntimeGuestID = runtimeGuestId,
                    GuestIpAddress = ipAddress,
                    LogDirectory = logDirectory,
                    SuspendDirectory = suspendDir,
                    SnapshotDirectory = snapDirectory,
                    VMPathName = vmPathName,
                    ConnectionState = VimVirtualMachineManager.MapConnectionState(connectionState),
                    ParentHostSystemNodeDTO = parentHostSystem,
                    PowerState = VimVirtualMachineManager.MapPowerState(powerState),
                    RootSnapshot = rootSnap,
                    VMConfiguration = vmConfig,
                    UUID = uuid,
                    Annotation = annotation,
                    IsTemplate = isTemplate,
                    Version = version,
                    CBTState = cbtState
                };
                // Collections are filled after construction. ConfigFiles is the same list built
                // during the loop.
                c.Disks.AddRange(disks);
                c.Adapters.AddRange(adapters);
                return c;
            }
        }
        #endregion Translate VM

        #region Translate VM Snapshots
        /// <summary>
        /// Builds a minimal node for a snapshot's Vim20 property set that carries only the VM
        /// configuration. Every property other than "config" is handed to TranslateDynamicData.
        /// </summary>
        private static VirtualMachineNodeDTO TranslateVirtualMachineSnapshot(Zalvitec.Vmware.Vim20.ObjectContent content)
        {
            Zalvitec.Vmware.Vim20.VirtualMachineConfigInfo conf = null;
            VMwareConfig vmConfig = null;

            // Of the four snapshot overloads, only this one checks propSet. A null set returns
            // null instead of a DTO.
            if (content.propSet == null)
                return null;

            foreach (Zalvitec.Vmware.Vim20.DynamicProperty prop in content.propSet)
            {
                string currentProp = prop.name;
                switch (currentProp)
                {
                    case "config":
                        conf = prop.val as Zalvitec.Vmware.Vim20.VirtualMachineConfigInfo;
                        // Uses break rather than continue. Nothing follows the switch inside the
                        // loop, so both end the iteration the same way.
                        break;
                    default:
                        TranslateDynamicData(prop);
                        break;
                }
            }

            // Has to be done last as we will need to pass much data through
            if (conf != null)
            {
                // VMwareConfig takes five arguments. Only the config is supplied, and the layout
                // and snapshot slots are passed as null because a snapshot's property set here
                // yields only its configuration.
                vmConfig = new VMwareConfig(conf, null, null, null, null);
            }
            // Only VMConfiguration is set, and every other DTO property stays at its default.
            // Without a "config" property, VMConfiguration is null.
            return new VirtualMachineNodeDTO() { VMConfiguration = vmConfig };
        }

        /// <summary>
        /// Vim25 snapshot overload. It has no default case, so properties other than "config" are
        /// ignored and never passed to TranslateDynamicData, unlike the other three snapshot
        /// overloads.
        /// </summary>
        private static VirtualMachineNodeDTO TranslateVirtualMachineSnapshot(Zalvitec.Vmware.Vim25.ObjectContent content)
        {
            Zalvitec.Vmware.Vim25.VirtualMachineConfigInfo conf = null;
            VMwareConfig25 vmConfig = null;

            // propSet is enumerated without a null check, unlike the Vim20 overload.
            foreach (Zalvitec.Vmware.Vim25.DynamicProperty prop in content.propSet)
            {
                string currentProp = prop.name;
                switch (currentProp)
                {
                    case "config":
                        conf = prop.val as Zalvitec.Vmware.Vim25.VirtualMachineConfigInfo;
                        break;
                }
            }

            // Has to be done last as we will need to pass much data through
            if (conf != null)
            {
                // Only the config is supplied to the five-argument VMwareConfig25 constructor. Its
                // remaining four arguments are null.
                vmConfig = new VMwareConfig25(conf, null, null, null, null);
            }
            // The returned node carries only the configuration, which is null when no "config"
            // property was found.
            return new VirtualMachineNodeDTO() { VMConfiguration = vmConfig };
        }

        /// <summary>
        /// Vim40 snapshot overload. It reads "config" and passes every other property to
        /// TranslateDynamicData.
        /// </summary>
        private static VirtualMachineNodeDTO TranslateVirtualMachineSnapshot(Zalvitec.Vmware.Vim40.ObjectContent content)
        {
            Zalvitec.Vmware.Vim40.VirtualMachineConfigInfo conf = null;
            VMwareConfig40 vmConfig = null;

            foreach (Zalvitec.Vmware.Vim40.DynamicProperty prop in content.propSet)
            {
                string currentProp = prop.name;
                switch (currentProp)
                {
                    case "config":
                        conf = prop.val as Zalvitec.Vmware.Vim40.VirtualMachineConfigInfo;
                        break;
                    default:
                        TranslateDynamicData(prop);
                        break;
                }
            }

            // Has to be done last as we will need to pass much data through
            if (conf != null)
            {
                // VMwareConfig40 takes six arguments, one more than the Vim20 and Vim25 configs.
                // Everything except the config is passed as null.
                vmConfig = new VMwareConfig40(conf, null, null, null, null, null);
            }
            return new VirtualMachineNodeDTO() { VMConfiguration = vmConfig };
        }

        /// <summary>
        /// Vim50 snapshot overload, structured like the Vim40 one. It reads "config" and sends all
        /// other properties to TranslateDynamicData.
        /// </summary>
        private static VirtualMachineNodeDTO TranslateVirtualMachineSnapshot(Zalvitec.Vmware.Vim50.ObjectContent content)
        {
            Zalvitec.Vmware.Vim50.VirtualMachineConfigInfo conf = null;
            VMwareConfig50 vmConfig = null;

            foreach (Zalvitec.Vmware.Vim50.DynamicProperty prop in content.propSet)
            {
                string currentProp = prop.name;
                switch (currentProp)
                {
                    case "config":
                        conf = prop.val as Zalvitec.Vmware.Vim50.VirtualMachineConfigInfo;
                        break;
                    default:
                        TranslateDynamicData(prop);
                        break;
                }
            }

            // Has to be done last as we will need to pass much data through
            if (conf != null)
            {
                // Six-argument constructor, as in the full Vim50 translator. The layouts, snapshot
                // id, root snapshot, disk layouts and layoutEx are all null here.
                vmConfig = new VMwareConfig50(conf, null, null, null, null, null);
            }
            // Only VMConfiguration is filled in, so callers receive a node without name, state,
            // disks or adapters.
            return new VirtualMachineNodeDTO() { VMConfiguration = vmConfig };
        }
        #endregion Translate VM Snapshots
    }
}
