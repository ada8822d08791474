/*
 * Wraps one VMware virtual machine's configuration in a serializable storage object and exposes it
 * through the base config contract. The storage holds the raw VirtualMachineConfigInfo, snapshot
 * layouts, current and root snapshot, BIOS text and two version strings. Three constructors fill
 * that storage from live configuration data, from another storage object, or from XML text, and
 * each one unescapes the VM name on the way in. GetDisks and GetAdapters walk the configured
 * hardware devices and turn the disks and ethernet cards into neutral DTOs. ToString returns the
 * result of ToXml().
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Serialization;
using Zalvitec.Common.Utilities;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Facade.VirtualMachine;
using Zalvitec.Vmware.Vim;
using Zalvitec.Vmware.Vim20;
using Vim40 = Zalvitec.Vmware.Vim40;
using Vim50 = Zalvitec.Vmware.Vim50;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
    [Serializable]
    public class VMwareConfigVzLegacy : VirtualMachineConfigVzLegacy<VMwareXMLStorageVzLegacy>
    {
        /// <summary>
        /// Shared by all instances and built once. The extra types from SerializiableTypes let the
        /// XmlSerializer handle derived device and backing types that appear inside the stored
        /// config.
        /// </summary>
        private static readonly XmlSerializer _serializer = new XmlSerializer(typeof(VMwareXMLStorageVzLegacy), VMwareXMLStorageVzLegacy.SerializiableTypes);

        /// <summary>
        /// Captures everything after "/vmfs/volumes/" as refid, ignoring case. For example,
        /// "/vmfs/volumes/ds1/" yields "ds1/", and GetDisks then trims the trailing slash.
        /// </summary>
        private readonly Regex DatastoreURL = new Regex(@"(/vmfs/volumes/)(?<refid>.*)", RegexOptions.IgnoreCase);

        /// <summary>
        /// Builds the config from live data. A null snapshotLayouts leaves the layout list as it
        /// is. Version is set to the storage format tag "1.0" and ixleVanVersion is taken from the
        /// executing assembly.
        /// </summary>
        public VMwareConfigVzLegacy(VirtualMachineConfigInfo configInfo, IEnumerable<VirtualMachineFileLayoutSnapshotLayout> snapshotLayouts,
                              string currentSnapshot, SnapshotDTO rootSnapshot)
        {
            Storage.CurrentSnapshot = currentSnapshot;
            Storage.RootSnapshot = rootSnapshot;
            Storage.VMConfig = configInfo;
            // configInfo is a class, so this line also rewrites the name on the caller's object.
            Storage.VMConfig.name = VMManipulator.UnescapeString(Storage.VMConfig.name);
            if (snapshotLayouts != null)
                foreach (VirtualMachineFileLayoutSnapshotLayout s in snapshotLayouts)
                    Storage.SnapshotLayouts.Add(s);

            Storage.Version = "1.0";
            Storage.ixleVanVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        /// <summary>
        /// Copies field references from another storage object, but adds snapshot layouts one by
        /// one into this instance's own list. storage.SnapshotLayouts must not be null.
        /// </summary>
        public VMwareConfigVzLegacy(VMwareXMLStorageVzLegacy storage)
        {
            Storage.CurrentSnapshot = storage.CurrentSnapshot;
            Storage.VMConfig = storage.VMConfig;
            Storage.VMConfig.name = VMManipulator.UnescapeString(Storage.VMConfig.name);
            Storage.RootSnapshot = storage.RootSnapshot;
            foreach (VirtualMachineFileLayoutSnapshotLayout s in storage.SnapshotLayouts)
                Storage.SnapshotLayouts.Add(s);
            Storage.Version = storage.Version;
            Storage.ixleVanVersion = storage.ixleVanVersion;
            Storage.Bios = storage.Bios;
        }

        public VMwareConfigVzLegacy(string configInfoXML)
        {
            try
            {
                // DTD processing is prohibited and no XmlResolver is set, so a document with a DTD
                // is rejected and no external resources are fetched. Any deserialization failure
                // propagates to the caller unchanged.
                VMwareXMLStorageVzLegacy xml = (VMwareXMLStorageVzLegacy)_serializer.Deserialize(new XmlTextReader(new StringReader(configInfoXML)) { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null });
                Storage.RootSnapshot = xml.RootSnapshot;
                Storage.CurrentSnapshot = xml.CurrentSnapshot;
                Storage.VMConfig = xml.VMConfig;
                Storage.VMConfig.name = VMManipulator.UnescapeString(Storage.VMConfig.name);
                foreach (VirtualMachineFileLayoutSnapshotLayout s in xml.SnapshotLayouts)
                    Storage.SnapshotLayouts.Add(s);
                Storage.Version = xml.Version;
                Storage.ixleVanVersion = xml.ixleVanVersion;
                Storage.Bios = xml.Bios;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public VirtualMachineConfigInfo VMConfig
        {
            get { return Storage.VMConfig; }
        }

        public override string Version
        {
            // Returns the hardware version from the VM config, not the storage format tag kept in
            // Storage.Version.
            get { return VMConfig.version; }
        }

        public override string CurrentSnapshot
        {
            get { return Storage.CurrentSnapshot; }
            set { Storage.CurrentSnapshot = value; }
        }

        public override SnapshotDTO RootSnapshot
        {
            get { return Storage.RootSnapshot; }
            set { Storage.RootSnapshot = value; }
        }

        public override List<VirtualMachineFileLayoutSnapshotLayout> Snapshots
        {
            get { return Storage.SnapshotLayouts; }
            set { Storage.SnapshotLayouts = value; }
        }

        /// <summary>
        /// Only the base Vim layouts are stored. This getter returns null and the setter throws, so
        /// callers must use Snapshots.
        /// </summary>
        public override List<Vim40.VirtualMachineFileLayoutSnapshotLayout> Snapshots40
        {
            get { return null; }
            set { throw new NotImplementedException(); }
        }

        public override List<Vim50.VirtualMachineFileLayoutSnapshotLayout> Snapshots50
        {
            get { return null; }
            set { throw new NotImplementedException(); }
        }

        public override string Name
        {
            get { return VMConfig.name; }
        }

        public override string Bios
        {
            get { return Storage.Bios; }
            set { Storage.Bios = value; }
        }

        public override List<VirtualMachineDisk> GetDisks()
        {
            List<VirtualMachineDisk> disks = new List<VirtualMachineDisk>();
            // The device type picks each disk's mode and type; devices other than VirtualDisk are
            // skipped.
            foreach (VirtualDevice d in VMConfig.hardware.device)
            {
                if (d is VirtualDisk)
                {
                    VirtualMachineDisk disk = new VirtualMachineDisk();
                    string diskMode = string.Empty;

                    disk.DiskType = VirtualMachineDisk.VirtualMachineDiskTypes.Virtual;

                    // For raw disk mappings, a compatibilityMode of "physicalMode" in any case
                    // gives PhysicalRdm, and any other value gives VirtualRdm.
                    if (d.backing is VirtualDiskRawDiskMappingVer1BackingInfo)
                    {
                        diskMode = ((VirtualDiskRawDiskMappingVer1BackingInfo) d.backing).diskMode;

                        string rdmmode =
                            ((VirtualDiskRawDiskMappingVer1BackingInfo) d.backing).compatibilityMode;

                        disk.DiskType = string.Equals(rdmmode, "PhysicalMode", StringComparison.OrdinalIgnoreCase)
                                            ? VirtualMachineDisk.VirtualMachineDiskTypes.PhysicalRdm
                                            : VirtualMachineDisk.VirtualMachineDiskTypes.VirtualRdm;
                    }
                    else if (d.backing is VirtualDiskRawDiskVer2BackingInfo)
                    {
                        diskMode = "unset";
                    }
                    else if (d.backing is VirtualDiskFlatVer2BackingInfo)
                    {
                        diskMode = ((VirtualDiskFlatVer2BackingInfo) d.backing).diskMode;
                    }
                    else if (d.backing is VirtualDiskSparseVer1BackingInfo)
                    {
                        diskMode = ((VirtualDiskSparseVer1BackingInfo) d.backing).diskMode;
                    }
                    else if (d.backing is VirtualDiskSparseVer2BackingInfo)
                    {
                        diskMode = ((VirtualDiskSparseVer2BackingInfo) d.backing).diskMode;
                    }

                    // An unknown backing leaves diskMode empty, and Enum.Parse then throws
                    // ArgumentException, so the disk is marked unsupported. A null mode throws
                    // ArgumentNullException, which is caught the same way.
                    try
                    {
                        disk.DiskMode =
                            (VirtualMachineDisk.VirtualMachineVirtualDiskModes)
                            Enum.Parse(typeof(VirtualMachineDisk.VirtualMachineVirtualDiskModes), diskMode, true);
                    }
                    catch (ArgumentException)
                    {
                        disk.DiskMode = VirtualMachineDisk.VirtualMachineVirtualDiskModes.unsupported;
                    }

                    disk.CapacityInKB = ((VirtualDisk)d).capacityInKB;
                    // Only file-backed disks get a datastore ref, a stub file name and a datastore
                    // name. Other backings get empty strings for all three.
                    VirtualDeviceFileBackingInfo fileBacking = d.backing as VirtualDeviceFileBackingInfo;
                    disk.DatastoreVirtualizationObjectRefID =
                        fileBacking != null && fileBacking.datastore != null
                            ? fileBacking.datastore.Value
                            : string.Empty;
                    disk.StubFileName = fileBacking != null ? fileBacking.fileName : string.Empty;
                    string dsName = fileBacking != null ? new DatastorePath(disk.StubFileName).Datastore : string.Empty;

                    // The first datastoreUrl entry whose name matches ends the search. An empty
                    // url leaves DatastoreID unset. A url without "/vmfs/volumes/" gives an empty
                    // refid and so an empty DatastoreID.
                    if (VMConfig.datastoreUrl != null)
                    {
                        foreach (VirtualMachineConfigInfoDatastoreUrlPair dsUrl in VMConfig.datastoreUrl)
                            if (dsUrl.name == dsName)
                            {
                                if (dsUrl.url == string.Empty)
                                    break;

                                disk.DatastoreID = DatastoreURL.Match(dsUrl.url).Groups["refid"].Value.TrimEnd(new Char[] {'/'});
                                break;
                            }
                    }

                    // Every ".vmdk" in the stub name is replaced, and the match is case sensitive.
                    // For example, "[ds1] vm/vm.vmdk" becomes "[ds1] vm/vm-flat.vmdk" for a
                    // virtual disk and "[ds1] vm/vm-rdm.vmdk" for an RDM.
                    disk.FlatFileName = disk.DiskType == VirtualMachineDisk.VirtualMachineDiskTypes.Virtual
                                          ? disk.StubFileName.Replace(".vmdk", "-flat.vmdk")
                                          : disk.StubFileName.Replace(".vmdk", "-rdm.vmdk");

                    disk.FriendlyName = d.deviceInfo.label;

                    // The device key is offset by 2000 and split into bus and unit, 16 units per
                    // bus. Key 2017 gives 17, which becomes "SCSI (1:1)"; key 2000 gives "SCSI
                    // (0:0)".
                    int bus = d.key - 2000;
                    disk.SCSIID = string.Format("SCSI ({0}:{1})", bus/16, bus%16);

                    disk.DeviceKey = d.key;

                    disks.Add(disk);
                }
            }
            return disks;
        }

        public override List<VirtualMachineAdapter> GetAdapters()
        {
            List<VirtualMachineAdapter> adapters = new List<VirtualMachineAdapter>();
            foreach (VirtualDevice d in VMConfig.hardware.device)
            {
                if (d is VirtualEthernetCard)
                {
                    VirtualEthernetCard adapter = d as VirtualEthernetCard;
                    // This is a hard cast, so a card whose backing does not derive from
                    // VirtualDeviceDeviceBackingInfo throws InvalidCastException. The adapter Name
                    // comes from the backing's deviceName.
                    VirtualDeviceDeviceBackingInfo backing = (VirtualDeviceDeviceBackingInfo) d.backing;
                    VirtualMachineAdapter entry = new VirtualMachineAdapter
                    {
                        key = adapter.key,
                        addressType = adapter.addressType,
                        macAddress = adapter.macAddress,
                        wakeOnLanEnabled = adapter.wakeOnLanEnabled,
                        Label = adapter.deviceInfo.label,
                    };
                    // The Specified flag is copied with the value so that a later XML round trip
                    // keeps whether wakeOnLanEnabled was actually present.
                    entry.wakeOnLanEnabledSpecified = adapter.wakeOnLanEnabledSpecified;
                    entry.Name = backing.deviceName;
                    adapters.Add(entry);
                }
            }
            return adapters;
        }

        public override string VMPath
        {
            get
            {
                // This is the datastore path of the VM's configuration file, read straight from
                // the stored config.
                return VMConfig.files.vmPathName;
            }
        }

        /// <summary>
        /// The text form is the full XML document, not the VM name.
        /// </summary>
        public override string ToString()
        {
            return ToXml();
        }
    }
}
