/*
 * Wraps a vSphere 4.0 virtual machine configuration in a serializable storage object and turns its
 * device list into the program's own disk and network adapter descriptions. It can be built from
 * live inventory data (config info, snapshot layouts, disk layouts and the extended file layout),
 * from an existing storage object, or from XML that the static serializer reads back into such a
 * storage object. When built from live data, each snapshot's files are matched against the
 * extended file layout to record which disk device owns each file. Most properties read or write
 * straight through to the storage object, so edits such as disk capacity or change tracking stay
 * in the configuration that ToString passes to the base XML conversion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zalvitec.ixleVan.Facade.VirtualMachine;
using System.Xml;
using System.Xml.Serialization;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.Vmware.Vim40;
using Zalvitec.Vmware.Vim;
using System.Text.RegularExpressions;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Exceptions.Facade;
using Zalvitec.Common;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
    [Serializable()]
    public class VMwareConfig40 : VirtualMachineConfig<VMwareXMLStorage40>
    {
        private static readonly Regex DatastoreURL = new Regex(@"(/vmfs/volumes/)(?<refid>.*)", RegexOptions.IgnoreCase);

        /// <summary>
        /// DiskLayouts is kept on this object only, not in Storage, so configs made from a storage
        /// object or from XML have null DiskLayouts and GetDisks then skips base-file resolution
        /// and DiskLayoutFiles. Bios is not set by this constructor.
        /// </summary>
        public VMwareConfig40(VirtualMachineConfigInfo configInfo, IEnumerable<VirtualMachineFileLayoutSnapshotLayout> snapshotLayouts, string currentSnapshot, SnapshotDTO rootSnapshot, IEnumerable<VirtualMachineFileLayoutDiskLayout> diskLayouts, VirtualMachineFileLayoutEx fileLayoutsEx)
        {
            DiskLayouts = diskLayouts;
            this.Storage.CurrentSnapshot = currentSnapshot;
            // The as-cast yields null when rootSnapshot is not a Snapshot40DTO, so a root snapshot
            // of another type is dropped without an exception.
            this.Storage.RootSnapshot = rootSnapshot as Snapshot40DTO;
            this.Storage.VMConfig = configInfo;

            this.Storage.VMConfig.name = Zalvitec.Common.Utilities.VMManipulator.UnescapeString(this.Storage.VMConfig.name);

            // A null snapshot layout list adds no layouts; each entry becomes one
            // SnapshotLayoutDTO keyed by the snapshot's key value.
            if (snapshotLayouts != null)
            {
                foreach (var snapshot in snapshotLayouts)
                {
                    var layout = new SnapshotLayoutDTO()
                    {
                        keyVirtualizationId = snapshot.key.Value,
                        SnapshotFiles = snapshot.snapshotFile
                    };
                    // Tags the snapshot's files with their disk device keys; this must run before
                    // the layout is added so the stored DTO already carries the keys.
                    AddDiskDeviceKeyToSnapshots(snapshot, fileLayoutsEx, ref layout);
                    this.Storage.SnapshotLayouts.Add(layout);
                }
            }
            // A freshly built config is always marked "1.0", while ixleVanVersion records the
            // version of the running assembly; the storage constructor copies both values from its
            // source instead.
            this.Storage.Version = "1.0";
            this.Storage.ixleVanVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        /// <summary>
        /// Does nothing when no extended layout is given; otherwise looks up each file of this
        /// snapshot in turn and expects snapshot.snapshotFile to be non-null.
        /// </summary>
        private void AddDiskDeviceKeyToSnapshots(VirtualMachineFileLayoutSnapshotLayout snapshot, VirtualMachineFileLayoutEx fileLayoutsEx, ref SnapshotLayoutDTO snapshotFileLayoutDTO)
        {
            if (fileLayoutsEx != null)
            {
                foreach (string snapshotFile in snapshot.snapshotFile)
                {
                    SetDiskDeviceKeyForFile(snapshot, fileLayoutsEx, snapshotFile, ref snapshotFileLayoutDTO);
                }
            }
        }

        /// <summary>
        /// Finds the extended snapshot entry whose key equals this snapshot's key, walks each of
        /// its disks and each disk's chain of file keys, resolves every key to a file record and,
        /// at the first record whose name equals snapshotFile, stores that disk's device key for
        /// the file. When nothing matches, no key is set.
        /// </summary>
        private static void SetDiskDeviceKeyForFile(VirtualMachineFileLayoutSnapshotLayout snapshot, VirtualMachineFileLayoutEx fileLayoutsEx, string snapshotFile, ref SnapshotLayoutDTO snapshotFileLayoutDTO)
        {
            foreach (var snapshotLayout in fileLayoutsEx.snapshot)
            {
                if (snapshotLayout.key.Value == snapshot.key.Value)
                {
                    foreach (var diskLayout in snapshotLayout.disk)
                    {
                        foreach (var disk in diskLayout.chain)
                        {
                            foreach (int fileIndex in disk.fileKey)
                            {
                                // First throws InvalidOperationException if a chain refers to a
                                // file key that has no entry in fileLayoutsEx.file.
                                var file = fileLayoutsEx.file.First(f => f.key == fileIndex);
                                if (file.name == snapshotFile)
                                {
                                    snapshotFileLayoutDTO.SetDiskDeviceKey(snapshotFile, diskLayout.key);
                                    // Returning here leaves all loops, so a file listed under
                                    // several disks or chains gets only the first disk's key.
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies every stored field into this instance's Storage; snapshot layouts are appended
        /// one by one to the existing list rather than the source list being shared. The VM name is
        /// unescaped here as well, and DiskLayouts remains null.
        /// </summary>
        public VMwareConfig40(VMwareXMLStorage40 storage)
        {
            this.Storage.CurrentSnapshot = storage.CurrentSnapshot;
            this.Storage.VMConfig = storage.VMConfig;            
            this.Storage.VMConfig.name = Zalvitec.Common.Utilities.VMManipulator.UnescapeString(this.Storage.VMConfig.name);
            this.Storage.RootSnapshot = storage.RootSnapshot;
            foreach (var item in storage.SnapshotLayouts)
            {
                this.Storage.SnapshotLayouts.Add(item);
            }
            this.Storage.Version = storage.Version;
            this.Storage.ixleVanVersion = storage.ixleVanVersion;
            this.Storage.Bios = storage.Bios;
        }

        /// <summary>
        /// The reader's XmlResolver is null so no external resources named in the XML are resolved;
        /// Deserialize throws InvalidOperationException on XML it cannot read as the storage type.
        /// </summary>
        public VMwareConfig40(string configInfoXML)
            : this((VMwareXMLStorage40)_serializer.Deserialize(new XmlTextReader(new System.IO.StringReader(configInfoXML)) { XmlResolver = null }))
        {

        }

        public VirtualMachineConfigInfo VMConfig { get { return this.Storage.VMConfig; } }
        public IEnumerable<VirtualMachineFileLayoutDiskLayout> DiskLayouts { get; set; }

        /// <summary>
        /// Returns the hardware version from the VM config, not the Storage.Version value set by
        /// the constructors.
        /// </summary>
        public override string Version
        {
            get { return VMConfig.version; }
        }

        public override bool ChangeBlockTrackingEnabled
        {
            get
            {
                return this.Storage.VMConfig.changeTrackingEnabled;
            }
            set
            {
                this.Storage.VMConfig.changeTrackingEnabled = value;
            }
        }

        public override string Bios
        {
            get
            {
                return this.Storage.Bios;
            }
            set
            {
                this.Storage.Bios = value;
            }
        }

        public override int CPUCount
        {
            get { return this.Storage.VMConfig.hardware.numCPU; }
        }

        public override int MemoryInMB
        {
            get { return this.Storage.VMConfig.hardware.memoryMB; }
        }

        public override string CurrentSnapshot
        {
            get
            {
                return this.Storage.CurrentSnapshot;
            }
            set
            {
                this.Storage.CurrentSnapshot = value;
            }
        }

        public Snapshot40DTO RootSnapshot
        {
            get { return this.Storage.RootSnapshot; }
            set { this.Storage.RootSnapshot = value; }
        }

        /// <summary>
        /// The setter replaces the stored list object itself, so later changes to the assigned list
        /// show up in Storage.
        /// </summary>
        public override List<SnapshotLayoutDTO> SnapshotLayouts
        {
            get
            {
                return this.Storage.SnapshotLayouts;
            }
            set
            {
                this.Storage.SnapshotLayouts = value;
            }
        }

        public override string Name
        {
            get { return VMConfig.name; }
        }

        /// <summary>
        /// The device array is copied only to use Find; the found VirtualDisk is the same object
        /// held in the config, so the new capacity is kept in Storage. A missing key or a non-disk
        /// device throws VirtualDeviceException, and the capacity value is not checked.
        /// </summary>
        public override void ChangeDiskCapacity(int deviceKey, int newCapacityInKB)
        {
            var list = new List<VirtualDevice>(this.VMConfig.hardware.device);

            var device = list.Find(d => d.key == deviceKey);

            if (device == null)
                throw new VirtualDeviceException(string.Format("Unable to change disk capacity on device {0}.", deviceKey));

            var disk = device as VirtualDisk;
            if (disk == null)
                throw new VirtualDeviceException(string.Format("Device {0} is not a VirtualDisk type.", deviceKey));

            disk.capacityInKB = newCapacityInKB;
        }

        /// <summary>
        /// Builds one VirtualMachineDisk for each VirtualDisk in the config: mode, content ids and
        /// disk type come from the backing type, datastore ids from the file backing and
        /// datastoreUrl pairs, base file names from DiskLayouts, and bus position from the
        /// controller or the device key.
        /// </summary>
        public override List<VirtualMachineDisk> GetDisks()
        {
            List<VirtualMachineDisk> list = new List<VirtualMachineDisk>();

            foreach (var device in VMConfig.hardware.device)
            {
                if (device is VirtualDisk)
                {
                    var disk = new VirtualMachineDisk();

                    string mode = string.Empty;
                    string uuid = null;
                    string parentUuid = null;
                    // Stays Virtual unless the backing is a raw disk mapping, which sets
                    // PhysicalRdm or VirtualRdm.
                    disk.DiskType = VirtualMachineDisk.VirtualMachineDiskTypes.Virtual;
                    if (device.backing is VirtualDiskRawDiskMappingVer1BackingInfo)
                    {
                        mode = ((VirtualDiskRawDiskMappingVer1BackingInfo)device.backing).diskMode;
                        uuid = ((VirtualDiskRawDiskMappingVer1BackingInfo)device.backing).contentId;
                        string compatibilityMode = ((VirtualDiskRawDiskMappingVer1BackingInfo)device.backing).compatibilityMode;
                        // "PhysicalMode" in any letter case gives PhysicalRdm; every other value,
                        // null included, gives VirtualRdm.
                        disk.DiskType = (string.Equals(compatibilityMode, "PhysicalMode", StringComparison.OrdinalIgnoreCase) ? VirtualMachineDisk.VirtualMachineDiskTypes.PhysicalRdm : VirtualMachineDisk.VirtualMachineDiskTypes.VirtualRdm);
                        if (((VirtualDiskRawDiskMappingVer1BackingInfo)device.backing).parent != null)
                        {
                            parentUuid = ((VirtualDiskRawDiskMappingVer1BackingInfo)device.backing).parent.contentId;
                        }
                    }
                    else if (device.backing is VirtualDiskRawDiskVer2BackingInfo)
                    {
                        // Enum.Parse below turns "unset" into a mode only if the enum has a member
                        // of that name; otherwise it throws and the disk is marked unsupported.
                        mode = "unset";
                    }
                    else if (device.backing is VirtualDiskFlatVer2BackingInfo)
                    {
                        VirtualDiskFlatVer2BackingInfo backingInfo = (VirtualDiskFlatVer2BackingInfo)device.backing;
                        mode = backingInfo.diskMode;
                        uuid = backingInfo.contentId;
                        // ThinProvisioned is written only when the server marked the value as
                        // specified, so an absent value leaves the disk's default.
                        if (backingInfo.thinProvisionedSpecified)
                        {
                            disk.ThinProvisioned = backingInfo.thinProvisioned;
                        }
                        if (backingInfo.parent != null)
                        {
                            parentUuid = backingInfo.parent.contentId;
                        }
                    }
                    else if (device.backing is VirtualDiskSparseVer1BackingInfo)
                    {
                        // Sparse version 1 backings give a mode but no content ids.
                        mode = ((VirtualDiskSparseVer1BackingInfo)device.backing).diskMode;
                    }
                    else if (device.backing is VirtualDiskSparseVer2BackingInfo)
                    {
                        VirtualDiskSparseVer2BackingInfo backingInfo = (VirtualDiskSparseVer2BackingInfo)device.backing;
                        mode = backingInfo.diskMode;
                        uuid = backingInfo.contentId;
                        if (backingInfo.parent != null)
                        {
                            parentUuid = backingInfo.parent.contentId;
                        }
                    }

                    // Content ids are assigned before parsing, so they survive a failed parse. An
                    // empty mode from an unknown backing, a null mode (ArgumentNullException is an
                    // ArgumentException) or an unknown name all end as unsupported; the match
                    // ignores case.
                    try
                    {
                        disk.ParentContentID = parentUuid;
                        disk.ContentID = uuid;
                        disk.DiskMode = (VirtualMachineDisk.VirtualMachineVirtualDiskModes)Enum.Parse(typeof(VirtualMachineDisk.VirtualMachineVirtualDiskModes), mode, true);
                    }
                    catch (ArgumentException)
                    {
                        disk.DiskMode = VirtualMachineDisk.VirtualMachineVirtualDiskModes.unsupported;
                    }

                    disk.CapacityInKB = ((VirtualDisk)device).capacityInKB;
                    var fileBacking = device.backing as VirtualDeviceFileBackingInfo;
                    // Devices without a file backing get empty strings for the datastore
                    // reference, stub file name and datastore name.
                    disk.DatastoreVirtualizationObjectRefID = fileBacking != null && fileBacking.datastore != null ? fileBacking.datastore.Value : string.Empty;
                    disk.StubFileName = fileBacking != null ? fileBacking.fileName : string.Empty;

                    string datastoreName = fileBacking != null ? new DatastorePath(disk.StubFileName).Datastore : string.Empty;

                    if (VMConfig.datastoreUrl != null)
                    {
                        foreach (VirtualMachineConfigInfoDatastoreUrlPair datastore in VMConfig.datastoreUrl)
                        {
                            if (datastore.name == datastoreName)
                            {
                                // The first pair with the exact datastore name ends the search; an
                                // empty URL leaves DatastoreID unset.
                                if (datastore.url != string.Empty)
                                {
                                    disk.DatastoreID = DatastoreURL.Match(datastore.url).Groups["refid"].Value.TrimEnd(new char[] { '/' });
                                }
                                break;
                            }
                        }
                    }
                    
                    // Base file names are resolved only when both lists exist, which holds only
                    // for configs built from live data.
                    if (SnapshotLayouts != null && DiskLayouts != null)
                    {
                        var layout = DiskLayouts.FirstOrDefault(x => x.key == device.key);
                        string stubFile = String.Empty;

                        if (layout != null)
                        {
                            // Without snapshots the disk's first layout file is taken as the base
                            // stub.
                            if (SnapshotLayouts.Count == 0 && DiskLayouts.Count() > 0)
                            {
                                stubFile = (string)new DatastorePath(layout.diskFile[0]);
                            }

                            if(SnapshotLayouts.Count >= 1 && DiskLayouts.Count() > 0)
                            {
                                if(layout.diskFile.Length == 1)
                                {
                                    // With snapshots and a single file, a trailing six-digit delta
                                    // suffix is removed, so "vm-000001.vmdk" becomes "vm.vmdk".
                                    stubFile = System.Text.RegularExpressions.Regex.Replace(layout.diskFile[0], "(-[0-9]{6}.vmdk)$", ".vmdk");
                                }

                                else
                                {
                                    string targetFilePath = null;
                                
                                    // With several files the last one not containing "-000" wins:
                                    // for "vm.vmdk" and "vm-000001.vmdk" the result is "vm.vmdk".
                                    // If every file contains "-000", the second entry is used.
                                    foreach(var targetFile in layout.diskFile)
                                    {
                                        if(!targetFile.Contains("-000"))
                                            targetFilePath = targetFile;
                                    }

                                    if(String.IsNullOrEmpty(targetFilePath))
                                        targetFilePath = layout.diskFile[1];

                                    stubFile = (string)new DatastorePath(targetFilePath);
                                }
                            }

                            // Every ".vmdk" in the name is replaced, with "-flat.vmdk" for Virtual
                            // disks and "-rdm.vmdk" for either RDM type, so "vm.vmdk" gives
                            // "vm-flat.vmdk".
                            disk.BaseFlatFileName = disk.DiskType == VirtualMachineDisk.VirtualMachineDiskTypes.Virtual ? stubFile.Replace(".vmdk", "-flat.vmdk") : stubFile.Replace(".vmdk", "-rdm.vmdk");
                            disk.BaseStubFileName = stubFile;
                        }
                    }

                    disk.FlatFileName = disk.DiskType == VirtualMachineDisk.VirtualMachineDiskTypes.Virtual ? disk.StubFileName.Replace(".vmdk", "-flat.vmdk") : disk.StubFileName.Replace(".vmdk", "-rdm.vmdk");
                    disk.FriendlyName = device.deviceInfo.label;

                    // A disk with no shares object is treated as IDE and placed by its IDE
                    // controller's bus number; when no IDE controller has the disk's controller
                    // key, the bus fields stay unset.
                    if((((VirtualDisk)device)).shares == null)
                    {
                        var controller = VMConfig.hardware.device.Where(d => d is VirtualIDEController && d.key == device.controllerKey).FirstOrDefault();
                        if (controller != null)
                        {
                            disk.SCSIID = string.Format("IDE ({0}:{1})", ((VirtualIDEController)controller).busNumber, device.unitNumber);
                            disk.BusNumber = ((VirtualIDEController)controller).busNumber;
                            disk.UnitNumber = device.unitNumber;
                        }
                    }
                    else
                    {
                        // Otherwise the position comes from the device key, counted from 2000 with
                        // 16 units per bus: key 2017 gives 17, which is bus 1, unit 1, "SCSI
                        // (1:1)".
                        int diskNumber = device.key - 2000;
                        disk.SCSIID = string.Format("SCSI ({0}:{1})", diskNumber / 16, diskNumber % 16);
                        disk.UnitNumber = diskNumber % 16;
                        disk.BusNumber = diskNumber / 16;
                    }

                    disk.DeviceKey = device.key;

                    // Break leaves only the inner file loop, so when several layouts contain the
                    // stub file, the last one searched supplies DiskLayoutFiles, with repeated
                    // names kept once.
                    if(DiskLayouts != null)
                    {
                        foreach(VirtualMachineFileLayoutDiskLayout layout in DiskLayouts)
                        {
                            if(layout.diskFile != null)
                            {
                                foreach(string file in layout.diskFile)
                                {
                                    if(disk.StubFileName == file)
                                    {
                                        disk.DiskLayoutFiles = new List<String>();
                                        foreach(string lfile in layout.diskFile)
                                        {
                                            if(!disk.DiskLayoutFiles.Contains(lfile))
                                                disk.DiskLayoutFiles.Add(lfile);
                                        }
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    list.Add(disk);
                }
            }

            return list;
        }

        /// <summary>
        /// Makes one VirtualMachineAdapter for each VirtualEthernetCard, copying key, address data
        /// and label, and taking the name from the card's backing.
        /// </summary>
        public override List<VirtualMachineAdapter> GetAdapters()
        {
            List<VirtualMachineAdapter> list = new List<VirtualMachineAdapter>();

            foreach (var device in VMConfig.hardware.device)
            {
                if (device is VirtualEthernetCard)
                {
                    var card = device as VirtualEthernetCard;
                    var adapter = new VirtualMachineAdapter
                    {
                        key = card.key,
                        addressType = card.addressType,
                        macAddress = card.macAddress,
                        wakeOnLanEnabled = card.wakeOnLanEnabled,
                        Label = card.deviceInfo.label,
                    };

                    if (device.backing is VirtualEthernetCardDistributedVirtualPortBackingInfo)
                    {
                        VirtualEthernetCardDistributedVirtualPortBackingInfo backingInfo = (VirtualEthernetCardDistributedVirtualPortBackingInfo)device.backing;
                        try
                        {
                            // Drops the part from the last '-' on, so "dvportgroup-42" becomes
                            // "dvportgroup"; a key without '-' makes Remove throw on index -1, and
                            // the catch keeps the whole key.
                            adapter.Name = backingInfo.port.portgroupKey.Remove(backingInfo.port.portgroupKey.LastIndexOf('-'));
                        }
                        catch
                        {
                            adapter.Name = backingInfo.port.portgroupKey;
                        }
                    }
                    else
                    {
                        // Any backing that is not a distributed port and not a
                        // VirtualDeviceDeviceBackingInfo makes this cast throw
                        // InvalidCastException.
                        VirtualDeviceDeviceBackingInfo backingInfo =(VirtualDeviceDeviceBackingInfo)device.backing;
                            
                        adapter.Name = backingInfo.deviceName;
                    }

                    list.Add(adapter);
                }
            }

            return list;
        }


        public override string VMPath
        {
            get { return VMConfig.files.vmPathName; }
        }

        public override string GuestFullName
        {
            get { return this.VMConfig.guestFullName; }
        }
        #region Generics

        /// <summary>
        /// Created once and shared; the extra types list lets the serializer handle derived types
        /// held inside the storage object, and the XML constructor reads through it.
        /// </summary>
        private static readonly System.Xml.Serialization.XmlSerializer _serializer = new System.Xml.Serialization.XmlSerializer(typeof(VMwareXMLStorage40), VMwareXMLStorage40.SerializiableTypes);

        /// <summary>
        /// Gives the base class's XML form of the configuration instead of a display name.
        /// </summary>
        public override string ToString()
        {
            return base.ToXml();
        }
        #endregion
    }
}
