/*
 * Wraps a VMware virtual machine configuration and its snapshot file layouts in a
 * VMwareXMLStorage50 held in Storage, and derives disk, network adapter and hardware details from
 * it. There are three ways to build one: from live API objects, by copying an existing storage
 * object, or by deserializing an XML string and then copying the result. The live-data constructor
 * tags each snapshot layout with disk device keys through AddDiskDeviceKeyToSnapshots, which walks
 * the extended file layout. GetDisks combines the device list, DiskLayouts, SnapshotLayouts and
 * the datastore URL pairs into VirtualMachineDisk records. Setters such as ChangeDiskCapacity and
 * ChangeBlockTrackingEnabled change the stored VMConfig in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using Zalvitec.Common.Utilities;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Facade.VirtualMachine;
using Zalvitec.Vmware.Vim;
using Zalvitec.Vmware.Vim50;


namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
    /// <summary>
    /// Most state lives in the Storage object typed by the base class. DiskLayouts is the
    /// exception: it is a plain property here and is filled only by the live-data constructor.
    /// </summary>
    [Serializable]
	public class VMwareConfig50 : VirtualMachineConfig<VMwareXMLStorage50>
    {
        /// <summary>
        /// Built once and reused. An XmlSerializer made with the extra-types constructor is not
        /// cached by the framework, and the extra types let derived classes in the config graph,
        /// such as the backing subclasses, be read back.
        /// </summary>
        private static readonly XmlSerializer _serializer = new XmlSerializer(typeof(VMwareXMLStorage50), VMwareXMLStorage50.SerializiableTypes);
		private static readonly Regex DatastoreURL = new Regex(@"(/vmfs/volumes/)(?<refid>.*)",RegexOptions.IgnoreCase);

        /// <summary>
        /// The live-data constructor. Snapshot layouts are converted to SnapshotLayoutDTOs and
        /// given disk device keys before they are stored. Storage.Version and ixleVanVersion are
        /// stamped fresh, while Bios is left untouched.
        /// </summary>
        public VMwareConfig50(VirtualMachineConfigInfo configInfo, IEnumerable<VirtualMachineFileLayoutSnapshotLayout> snapshotLayouts, string currentSnapshot, SnapshotDTO rootSnapshot, IEnumerable<VirtualMachineFileLayoutDiskLayout> diskLayouts, VirtualMachineFileLayoutEx fileLayoutsEx)
        {
            DiskLayouts = diskLayouts;
            Storage.CurrentSnapshot = currentSnapshot;
            // The "as" cast turns a root snapshot of any other DTO type into null, not an
            // exception.
            Storage.RootSnapshot = rootSnapshot as Snapshot50DTO;
            Storage.VMConfig = configInfo;
            Storage.VMConfig.name = VMManipulator.UnescapeString(Storage.VMConfig.name);
            if (snapshotLayouts != null)
            {
                foreach (VirtualMachineFileLayoutSnapshotLayout snapshot in snapshotLayouts)
                {
                    // The DTO starts with the snapshot key and its file list. Disk keys are added
                    // by the next call, which takes the DTO by ref.
                    var SnapshotFileLayoutDTO = new SnapshotLayoutDTO { keyVirtualizationId = snapshot.key.Value, SnapshotFiles = snapshot.snapshotFile };
                    AddDiskDeviceKeyToSnapshots(snapshot, fileLayoutsEx, ref SnapshotFileLayoutDTO);
                    Storage.SnapshotLayouts.Add(SnapshotFileLayoutDTO);
                }
            }

            Storage.Version = "1.0";
            // Records the version of the assembly running this code, not the version of the VM.
            Storage.ixleVanVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        /// <summary>
        /// Copies each stored field, including Bios, into this instance's Storage. Layout DTOs are
        /// appended one by one, so the same DTO objects are shared with the source. DiskLayouts
        /// stays null, so GetDisks later skips base file names and chain files.
        /// </summary>
        public VMwareConfig50(VMwareXMLStorage50 storage)
        {
            Storage.CurrentSnapshot = storage.CurrentSnapshot;
            Storage.VMConfig = storage.VMConfig;
            // The name passes through UnescapeString here as well, so both live and stored configs
            // expose the same unescaped form.
            Storage.VMConfig.name = VMManipulator.UnescapeString(Storage.VMConfig.name);
            Storage.RootSnapshot = storage.RootSnapshot;
            foreach (SnapshotLayoutDTO DTO in storage.SnapshotLayouts)
            {
                Storage.SnapshotLayouts.Add(DTO);
            }

            Storage.Version = storage.Version;
            Storage.ixleVanVersion = storage.ixleVanVersion;
            Storage.Bios = storage.Bios;
        }

        /// <summary>
        /// The XML is read through a reader that prohibits DTDs and has no resolver, so no external
        /// resources are fetched. The deserialized object is then copied by the storage
        /// constructor.
        /// </summary>
        public VMwareConfig50(string configInfoXML)
            : this((VMwareXMLStorage50)_serializer.Deserialize(new System.Xml.XmlTextReader(new System.IO.StringReader(configInfoXML)) { DtdProcessing = System.Xml.DtdProcessing.Prohibit, XmlResolver = null }))
        {
        }

        public VirtualMachineConfigInfo VMConfig
        {
            get { return Storage.VMConfig; }
        }

        /// <summary>
        /// Kept outside Storage, so it is lost when the object is rebuilt from storage or XML.
        /// </summary>
        public IEnumerable<VirtualMachineFileLayoutDiskLayout> DiskLayouts { get; set; }

        #region Overrides of VirtualMachineConfig

        /// <summary>
        /// Returns the VM hardware version from VMConfig, not Storage.Version, which is the storage
        /// format version.
        /// </summary>
        public override string Version
        {
            get { return VMConfig.version; }
        }

        /// <summary>
        /// Reads and writes the flag on the stored VMConfig directly. Changing it changes the
        /// config that ToXml will later output.
        /// </summary>
        public override bool ChangeBlockTrackingEnabled
        {
            get
            {
                return Storage.VMConfig.changeTrackingEnabled;
            }
            set
            {
                Storage.VMConfig.changeTrackingEnabled = value;
            }

        }

        public override string CurrentSnapshot
        {
            get
            {
                return Storage.CurrentSnapshot;
            }
            set
            {
                Storage.CurrentSnapshot = value;
            }
        }

        public Snapshot50DTO RootSnapshot
        {
            get
            {
                return Storage.RootSnapshot;
            }
            set
            {
                Storage.RootSnapshot = value;
            }
        }

        public override List<SnapshotLayoutDTO> SnapshotLayouts
        {
            get
            {
                return Storage.SnapshotLayouts;
            }
            set
            {
                Storage.SnapshotLayouts = value;
            }
        }

        public override string Name
        {
            get { return VMConfig.name; }
        }

        /// <summary>
        /// Changes only the in-memory VMConfig. The device array is copied into a list only so that
        /// Find can be used. An unknown key and a device that is not a VirtualDisk throw different
        /// VirtualDeviceException messages.
        /// </summary>
        public override void ChangeDiskCapacity(int deviceKey, int newCapacityInKB)
        {
            var virtualMachinedisk = new List<VirtualDevice>(VMConfig.hardware.device);
            VirtualDevice virtualDevice = virtualMachinedisk.Find(d => d.key == deviceKey);
            if (virtualDevice == null)
            {
                throw new Exceptions.Facade.VirtualDeviceException(string.Format("Unable to change disk capacity on device {0}.", deviceKey));
            }

            var virtualDisk = virtualDevice as VirtualDisk;
            if (virtualDisk == null)
            {
                throw new Exceptions.Facade.VirtualDeviceException(string.Format("Device {0} is not a VirtualDisk type.", deviceKey));
            }
            virtualDisk.capacityInKB = newCapacityInKB;

        }

        /// <summary>
        /// Builds one VirtualMachineDisk per VirtualDisk device, in device order. Backing type
        /// decides mode, content IDs and RDM kind; file names, bus position and chain files come
        /// from the layouts and controllers.
        /// </summary>
        public override List<VirtualMachineDisk> GetDisks()
        {
            var retVal = new List<VirtualMachineDisk>();
            foreach (VirtualDevice device in VMConfig.hardware.device)
            {
                if (device is VirtualDisk)
                {
                    var info = new VirtualMachineDisk();
                    var CurrentDiskMode = string.Empty;
                    string parentID = null, contentID = null;

                    // Virtual is the default and is kept unless an RDM backing below changes it.
                    info.DiskType = VirtualMachineDisk.VirtualMachineDiskTypes.Virtual;

                    if (device.backing is VirtualDiskRawDiskMappingVer1BackingInfo)
                    {
                        CurrentDiskMode = ((VirtualDiskRawDiskMappingVer1BackingInfo)device.backing).diskMode;
                        contentID = ((VirtualDiskRawDiskMappingVer1BackingInfo)device.backing).contentId;

                        var CompatibilityMode = ((VirtualDiskRawDiskMappingVer1BackingInfo)device.backing).compatibilityMode;
                        // Compatibility mode is compared without regard to case. "PhysicalMode"
                        // gives PhysicalRdm, and any other value, null included, gives VirtualRdm.
                        info.DiskType = string.Equals(CompatibilityMode, "PhysicalMode", StringComparison.OrdinalIgnoreCase) ? VirtualMachineDisk.VirtualMachineDiskTypes.PhysicalRdm : VirtualMachineDisk.VirtualMachineDiskTypes.VirtualRdm;
                        if (((VirtualDiskRawDiskMappingVer1BackingInfo)device.backing).parent != null)
                        {
                            parentID = ((VirtualDiskRawDiskMappingVer1BackingInfo)device.backing).parent.contentId;
                        }
                    }
                    else if (device.backing is VirtualDiskRawDiskVer2BackingInfo)
                    {
                        // This backing has no diskMode, so a placeholder goes through the same
                        // enum parse below.
                        CurrentDiskMode = "unset";
                    }
                    else if (device.backing is VirtualDiskFlatVer2BackingInfo)
                    {
                        var info1 = (VirtualDiskFlatVer2BackingInfo)device.backing;
                        CurrentDiskMode = info1.diskMode;
                        contentID = info1.contentId;
                        // The Specified flag separates an absent value from false. If it is not
                        // set, ThinProvisioned keeps its default.
                        if (info1.thinProvisionedSpecified)
                        {
                            info.ThinProvisioned = info1.thinProvisioned;
                        }

                        if (info1.parent != null)
                        {
                            parentID = info1.parent.contentId;
                        }
                    }
                    else if (device.backing is VirtualDiskSparseVer1BackingInfo)
                    {
                        CurrentDiskMode = ((VirtualDiskSparseVer1BackingInfo)device.backing).diskMode;
                    }
                    else if (device.backing is VirtualDiskSparseVer2BackingInfo)
                    {
                        var info3 = (VirtualDiskSparseVer2BackingInfo)device.backing;
                        CurrentDiskMode = info3.diskMode;
                        contentID = info3.contentId;
                        if (info3.parent != null)
                        {
                            parentID = info3.parent.contentId;
                        }
                    }

                    try
                    {
                        info.ParentContentID = parentID;
                        info.ContentID = contentID;
                        // The parse ignores case. An empty mode, left by an unmatched backing
                        // type, or an unknown name throws ArgumentException and falls back to
                        // unsupported. A null mode throws ArgumentNullException, which is caught
                        // by the same handler.
                        info.DiskMode = (VirtualMachineDisk.VirtualMachineVirtualDiskModes)System.Enum.Parse(typeof(VirtualMachineDisk.VirtualMachineVirtualDiskModes), CurrentDiskMode, true);
                    }
                    catch (ArgumentException)
                    {
                        info.DiskMode = VirtualMachineDisk.VirtualMachineVirtualDiskModes.unsupported;
                    }

                    info.CapacityInKB = ((VirtualDisk)device).capacityInKB;
                    var fileBacking = device.backing as VirtualDeviceFileBackingInfo;
                    // Disks without file backing get empty strings, and then dataStoreName is
                    // empty too.
                    info.DatastoreVirtualizationObjectRefID = fileBacking != null && fileBacking.datastore != null ? fileBacking.datastore.Value : string.Empty;
                    info.StubFileName = fileBacking != null ? fileBacking.fileName : string.Empty;

                    // The datastore name is parsed from the stub path and used only to find the
                    // matching datastore URL pair below.
                    var dataStoreName = fileBacking != null ? new DatastorePath(info.StubFileName).Datastore : string.Empty;

                    // Grab the Datastore ID from the name
                    if (VMConfig.datastoreUrl != null)
                    {
                        foreach (VirtualMachineConfigInfoDatastoreUrlPair Datastore in VMConfig.datastoreUrl)
                        {
                            if (Datastore.name == dataStoreName)
                            {
                                if (Datastore.url != string.Empty)
                                {
                                    // Only the first pair with a matching name is used. An empty
                                    // URL leaves DatastoreID unset, but the loop still stops
                                    // there.
                                    info.DatastoreID = DatastoreURL.Match(Datastore.url).Groups["refid"].Value.TrimEnd(new[] { '/' });
                                }
                                break;
                            }
                        }
                    }

                    // Base file names are set only when both layout sources exist. Objects built
                    // from storage or XML have null DiskLayouts and skip this block.
                    if (SnapshotLayouts != null && DiskLayouts != null)
                    {
                        // NOTE: added this because diskLayouts were coming back as null when there were no snaps
                        var dLayout = DiskLayouts.FirstOrDefault(x => x.key == device.key);
                        string BaseStubFileName = string.Empty;
                        if (dLayout != null)
                        {
                            // With no snapshots, the first file of the disk layout is the base
                            // stub.
                            if (SnapshotLayouts.Count == 0 && DiskLayouts.Count() > 0)
                            {
                                BaseStubFileName = (string) new DatastorePath(dLayout.diskFile[0]);
                            }

                            if (SnapshotLayouts.Count >= 1 && DiskLayouts.Count() > 0)
                            {
                                if (dLayout.diskFile.Length == 1)
                                {
                                     // A single-file chain while snapshots exist is treated as a
                                     // delta file, and its six-digit suffix is stripped:
                                     // "vm-000001.vmdk" becomes "vm.vmdk".
                                     BaseStubFileName = Regex.Replace(dLayout.diskFile[0],"(-[0-9]{6}.vmdk)$",".vmdk");
                                }
                                else
                                { 
                                    string baseFile = null;
                                    // Keeps the last file that does not contain "-000". If every
                                    // file contains it, the second file in the chain is used.
                                    foreach (var s in dLayout.diskFile)
                                    {
                                        if (!s.Contains("-000"))
                                        {
                                            baseFile = s;
                                        }
                                    }
                                    if (string.IsNullOrEmpty(baseFile))
                                    {
                                        baseFile = dLayout.diskFile[1];
                                    }
                                    BaseStubFileName =  (string) new DatastorePath(baseFile);
                                }
                            }

                            // Every ".vmdk" in the name is replaced: "[ds] vm/vm.vmdk" gives "[ds]
                            // vm/vm-flat.vmdk" for virtual disks, and "-rdm.vmdk" is used for
                            // either RDM type.
                            info.BaseFlatFileName = info.DiskType == VirtualMachineDisk.VirtualMachineDiskTypes.Virtual
                                                        ? BaseStubFileName.Replace(".vmdk", "-flat.vmdk")
                                                        : BaseStubFileName.Replace(".vmdk", "-rdm.vmdk");
                            info.BaseStubFileName = BaseStubFileName;
                        }
                    }

                    // The same suffix rule applied to the current stub. This runs even without
                    // layouts, so an empty stub gives an empty flat name.
                    info.FlatFileName = info.DiskType == VirtualMachineDisk.VirtualMachineDiskTypes.Virtual
                                            ? info.StubFileName.Replace(".vmdk", "-flat.vmdk")
                                            : info.StubFileName.Replace(".vmdk", "-rdm.vmdk");

                    info.FriendlyName = device.deviceInfo.label;
                    // Looks for an IDE controller that owns this disk. Any other controller falls
                    // through to the key arithmetic below.
                    VirtualDevice controller = VMConfig.hardware.device.Where(d => d is VirtualIDEController && d.key == device.controllerKey).FirstOrDefault();
                    if (controller != null)
                    {
                        info.SCSIID = string.Format("IDE ({0}:{1})",((VirtualIDEController)controller).busNumber, device.unitNumber);
                        info.BusNumber = ((VirtualIDEController)controller).busNumber;
                        info.UnitNumber = device.unitNumber;

                    }
                    else
                    {
                        // Bus and unit come from the device key. For example, key 2017 gives x =
                        // 17, bus 17 / 16 = 1, unit 17 % 16 = 1, and SCSIID "SCSI (1:1)".
                        var x = device.key - 2000;
                        info.SCSIID = string.Format("SCSI ({0}:{1})", x / 16, x % 16);
                        info.UnitNumber = x % 16;
                        info.BusNumber = x / 16;
                    }

                    info.DeviceKey = device.key;

                    // DiskLayoutFiles remains null when no layout lists this disk's stub file.
                    if (DiskLayouts != null)
                    {
                        // Check this file against all the layout files (for snaps and base disks)
                        foreach (VirtualMachineFileLayoutDiskLayout layout in DiskLayouts)
                        {
                            if (layout.diskFile != null)
                            {
                                foreach (string vFile in layout.diskFile)
                                {
                                    // If this stub file is part of the current disk layout file then let's get all the disk layout files
									// so we can add them to the VM Config disk.  This will then be used for the changed blocks in snaps.
                                    if (info.StubFileName == vFile)
                                    {
                                        // The break below leaves only this layout's file loop. A
                                        // later layout that also lists the same stub replaces this
                                        // list with a new one.
                                        info.DiskLayoutFiles = new List<string>();
                                        foreach (string layoutFile in layout.diskFile)
                                        {
                                            // Drops duplicate file names and keeps chain order.
                                            if (!info.DiskLayoutFiles.Contains(layoutFile))
                                            {
                                                info.DiskLayoutFiles.Add(layoutFile);
                                            }
                                        }
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    retVal.Add(info);
                }
            }
            return retVal;
        }

        /// <summary>
        /// One adapter per VirtualEthernetCard, in device order. The name comes from the port group
        /// key for distributed switch ports and from the backing device name otherwise.
        /// </summary>
        public override List<Facade.VirtualMachine.VirtualMachineAdapter> GetAdapters()
        {
            var retVal = new List<Facade.VirtualMachine.VirtualMachineAdapter>();
            foreach (VirtualDevice device in VMConfig.hardware.device)
            {
                if (device is VirtualEthernetCard)
                {
                    var card = (VirtualEthernetCard)device;
                    var adapter = new Facade.VirtualMachine.VirtualMachineAdapter
                                      {
                                          key = card.key,
                                          addressType = card.addressType,
                                          macAddress = card.macAddress,
                                          wakeOnLanEnabled = card.wakeOnLanEnabled,
                                          Label = card.deviceInfo.label
                                          
                                      };

                    if (device.backing is VirtualEthernetCardDistributedVirtualPortBackingInfo)
                    {
                        var backing = (VirtualEthernetCardDistributedVirtualPortBackingInfo)device.backing;
                        try
                        {
                            // Cuts the key at its last hyphen, so "dvportgroup-12" becomes
                            // "dvportgroup". A key with no hyphen makes LastIndexOf return -1,
                            // Remove throws, and the handler keeps the whole key.
                            adapter.Name = backing.port.portgroupKey.Remove(backing.port.portgroupKey.LastIndexOf('-'));
                        }
                        catch
                        {
                            adapter.Name = backing.port.portgroupKey;
                        }
                    }
                    else
                    {
                        // Any backing that is not a distributed port is cast directly to
                        // VirtualDeviceDeviceBackingInfo, and its deviceName becomes the adapter
                        // name.
                        var backing = (VirtualDeviceDeviceBackingInfo)device.backing;
                        adapter.Name = backing.deviceName;
                    }

                    

                    retVal.Add(adapter);
                }
            }
            return retVal;
        }

        public override string VMPath
        {
            get
            {
                return VMConfig.files.vmPathName;
            }
        }

        public override string GuestFullName
        {
            get { return VMConfig.guestFullName; }
        }

        /// <summary>
        /// Stored only in Storage. The live-data constructor never sets it, so it has a value only
        /// after the setter runs or when it is copied from storage or XML.
        /// </summary>
        public override string Bios
        {
            get { return Storage.Bios; }
            set { Storage.Bios = value; }
        }

        /// <summary>
        /// Read from the stored config each time, so it follows any in-place changes to
        /// VMConfig.hardware.
        /// </summary>
        public override int CPUCount
        {
            get { return Storage.VMConfig.hardware.numCPU; }
        }

        public override int MemoryInMB
        {
            get { return Storage.VMConfig.hardware.memoryMB; }
        }

        #endregion

        /// <summary>
        /// Internal helper to modify the SnapshotFileLayoutDTO.DiskLayouts collection to contain the key of the disk device that represents each snap
        /// </summary>
		private void AddDiskDeviceKeyToSnapshots(VirtualMachineFileLayoutSnapshotLayout snapshot, 
            VirtualMachineFileLayoutEx fileLayoutsEx, ref SnapshotLayoutDTO snapshotFileLayoutDTO)
        {
            // For each snapshot file layout in the virtual machine config, we need to find out what disks 
            // are included and the aggregation is provided by the VirtualMachineFileLayoutEx.snapshot collection.
            // The key of that collection is a reference to the snapshot layout and the chain collection give us the disk details, including the key to the disk device (from the VMConfig).
            
            
			if (fileLayoutsEx != null)
			{
			    // Process only the files included in this snapshot
                foreach (string fileName in snapshot.snapshotFile)
                {
                    // Find the LayoutEx snapshot associated with snapshot file layout to get at the disk information
                    foreach (VirtualMachineFileLayoutExSnapshotLayout layoutEx in fileLayoutsEx.snapshot)
                    {
                        // Match the snapshot id
                        if (layoutEx.key.Value == snapshot.key.Value)
                        {
                            // Process each disk and match up the files to find the disk key.  We are looking for the vmdk file that was 
                            // in the snapshot file layout.
							//
							// NOTE: the LayoutEx.Disk.Chain does NOT contain all the necessary information so we still need to get the disk key from the 
							// regualr File Layout.
                            foreach (VirtualMachineFileLayoutExDiskLayout disk in layoutEx.disk)
                            {
                                // Each chain unit lists file keys that point into
                                // fileLayoutsEx.file. The key is resolved to a file name and
                                // compared with the snapshot file.
                                foreach (VirtualMachineFileLayoutExDiskUnit chain in disk.chain)
                                {
                                    foreach (int fileIndex in chain.fileKey)
                                    {
                                        // First throws InvalidOperationException when no file
                                        // entry has the key.
                                        VirtualMachineFileLayoutExFileInfo file = fileLayoutsEx.file.First(f => f.key == fileIndex);
                                        if (file.name == fileName)
                                        {
                                            // Records the disk key from the extended layout
                                            // against this file name in the DTO passed by ref.
                                            snapshotFileLayoutDTO.SetDiskDeviceKey(fileName, disk.key);
                                            // Leaves every inner loop at once, so each snapshot
                                            // file takes the first matching disk key and moves on
                                            // to the next file.
                                            goto LoopOut;
                                        }
                                    }
                                }
                            }
                        }
                    }

                // An empty statement is needed because a label must precede a statement. It marks
                // the end of work for the current file name.
                LoopOut:;
                }
            }
        }

        /// <summary>
        /// Returns the ToXml output instead of a type name, so logging or displaying the object
        /// shows the full stored config.
        /// </summary>
        public override string ToString()
        {
            return ToXml();
        }
    }
}
