/*
 * Wraps a VMware virtual machine configuration, along with its snapshot and disk file layouts, in
 * a serializable storage object, and exposes it through the VirtualMachineConfig base contract. An
 * instance can be built from live configuration data, copied from an existing storage object, or
 * read from XML through the static serializer. ToString goes the other way through the base ToXml.
 * GetDisks walks the hardware device list and builds one disk descriptor per virtual disk,
 * combining backing info, datastore URL pairs, snapshot layouts and disk layouts to derive file
 * names and bus/unit addresses. GetAdapters does the same for Ethernet cards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Zalvitec.Common.Utilities;
using Zalvitec.ixleVan.Exceptions.Facade;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Facade.VirtualMachine;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Vmware.Vim;
using Zalvitec.Vmware.Vim20;
using System.Xml.Serialization;
using System.Xml;
using VirtualMachineFileLayoutDiskLayout = Zalvitec.Vmware.Vim20.VirtualMachineFileLayoutDiskLayout;
using VirtualDisk = Zalvitec.Vmware.Vim20.VirtualDisk;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
	[Serializable]
	public class VMwareConfig : VirtualMachineConfig<VMwareXMLStorage>
	{
		/// <summary>
		/// Captures everything after "/vmfs/volumes/" as refid; for example "/vmfs/volumes/abc123/"
		/// yields "abc123/", which GetDisks then trims to "abc123".
		/// </summary>
		static readonly Regex DatastoreURL = new Regex(@"(/vmfs/volumes/)(?<refid>.*)", RegexOptions.IgnoreCase);

		/// <summary>
		/// Builds the configuration from live data. DiskLayouts lives only on this object and not
		/// in Storage, so it is lost when the object is rebuilt from storage or XML. Each snapshot
		/// layout's key must be non-null, because key.Value is read without a check.
		/// </summary>
		public VMwareConfig(VirtualMachineConfigInfo configInfo, IEnumerable<VirtualMachineFileLayoutSnapshotLayout> snapshotLayouts, string currentSnapshot, SnapshotDTO rootSnapshot, IEnumerable<VirtualMachineFileLayoutDiskLayout> diskLayouts)
		{
            DiskLayouts = diskLayouts;
			Storage.CurrentSnapshot = currentSnapshot;
			Storage.RootSnapshot = rootSnapshot;
			Storage.VMConfig = configInfo;
		    // The name is unescaped once here, so Name and anything that serializes Storage see
		    // the unescaped form.
		    Storage.VMConfig.name = VMManipulator.UnescapeString(Storage.VMConfig.name);
			if (snapshotLayouts != null)
			{
				foreach (VirtualMachineFileLayoutSnapshotLayout snapshotLayout in snapshotLayouts)
				{
				    SnapshotLayoutDTO dto = new SnapshotLayoutDTO { keyVirtualizationId = snapshotLayout.key.Value, SnapshotFiles = snapshotLayout.snapshotFile };
					Storage.SnapshotLayouts.Add(dto);
				}
			}
			// Stamps the storage format as "1.0" and records the executing assembly's version, so
			// serialized output carries both.
			Storage.Version = "1.0";
			Storage.ixleVanVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
		}

        /// <summary>
        /// Copies the stored fields into this instance's Storage one by one. VMConfig and the
        /// layout entries are assigned by reference, not cloned, so unescaping the name also
        /// changes the source's config object. DiskLayouts is not set on this path and stays null.
        /// </summary>
        public VMwareConfig(VMwareXMLStorage storage)
        {
            Storage.CurrentSnapshot = storage.CurrentSnapshot;
            Storage.VMConfig = storage.VMConfig;
            Storage.VMConfig.name = VMManipulator.UnescapeString(Storage.VMConfig.name);
            Storage.RootSnapshot = storage.RootSnapshot;
            foreach (SnapshotLayoutDTO snapshotLayout in storage.SnapshotLayouts)
            {
                Storage.SnapshotLayouts.Add(snapshotLayout);
            }
            Storage.Version = storage.Version;
            Storage.ixleVanVersion = storage.ixleVanVersion;            
            Storage.Bios = storage.Bios;
        }

        /// <summary>
        /// Deserializes with DTD processing prohibited and hands the result to the storage
        /// constructor, so DiskLayouts is null after an XML round trip.
        /// </summary>
        public VMwareConfig(string configInfoXML)
            : this((VMwareXMLStorage)_serializer.Deserialize(new XmlTextReader(new StringReader(configInfoXML)) { DtdProcessing = DtdProcessing.Prohibit }))
        {

        }

        #region Parameters

        /// <summary>
        /// Built once for the type, with VMwareXMLStorage.SerializiableTypes passed as extra known
        /// types so derived types held in the config can be written and read.
        /// </summary>
        private static readonly XmlSerializer _serializer =
            new XmlSerializer(typeof(VMwareXMLStorage), VMwareXMLStorage.SerializiableTypes);

        public VirtualMachineConfigInfo VMConfig
        {
            get { return Storage.VMConfig; }
        }

        /// <summary>
        /// Not serialized; when it is null, GetDisks skips all base-file and layout-file matching.
        /// </summary>
        public IEnumerable<VirtualMachineFileLayoutDiskLayout> DiskLayouts { get; set; }

		public override string Version
		{
			get { return VMConfig.version; }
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

        /// <summary>
        /// Always reports false, and assignments are ignored.
        /// </summary>
        public override bool ChangeBlockTrackingEnabled
        {
			get { return false; }
			set { }
        }

		public override SnapshotDTO RootSnapshot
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

		public override string Bios
		{
			get
			{
				return Storage.Bios;
			}
			set
			{
				Storage.Bios = value;
			}
		}

		public override int CPUCount
		{
			get { return Storage.VMConfig.hardware.numCPU; }
		}

		public override int MemoryInMB
		{
			get { return Storage.VMConfig.hardware.memoryMB; }
		}

		#endregion

		#region Methods

		#region From VirtualMachineConfig

        /// <summary>
        /// Edits the matching device in place; the list copy exists only to use Find, so the change
        /// lands in VMConfig. Throws VirtualDeviceException when no device has the key or when the
        /// device is not a VirtualDisk.
        /// </summary>
        public override void ChangeDiskCapacity(int deviceKey, int newCapacityInKB)
        {
            List<VirtualDevice> devices = new List<VirtualDevice>(VMConfig.hardware.device);
            VirtualDevice result = devices.Find(d => d.key == deviceKey);
            if (result == null)
            {
                throw new VirtualDeviceException(string.Format("Unable to change disk capacity on device {0}.", deviceKey));
            }

            VirtualDisk virtualDiskDevice = result as VirtualDisk;
            if (virtualDiskDevice == null)
            {
                throw new VirtualDeviceException(string.Format("Device {0} is not a VirtualDisk type.", deviceKey));
            }

            virtualDiskDevice.capacityInKB = newCapacityInKB;
        }

        /// <summary>
        /// Produces one VirtualMachineDisk per VirtualDisk device, in hardware list order; other
        /// device kinds are skipped.
        /// </summary>
        public override List<VirtualMachineDisk> GetDisks()
        {
            List<VirtualMachineDisk> disks = new List<VirtualMachineDisk>();

            foreach (VirtualDevice device in VMConfig.hardware.device)
            {
                if (device is VirtualDisk)
                {
                    VirtualMachineDisk kdisk = new VirtualMachineDisk();

                    // Stays empty for unrecognized backing types; Enum.Parse then throws and the
                    // mode becomes unsupported.
                    string diskMode = string.Empty;

                    kdisk.DiskType = VirtualMachineDisk.VirtualMachineDiskTypes.Virtual;

                    if (device.backing is VirtualDiskRawDiskMappingVer1BackingInfo)
                    {
                        diskMode = ((VirtualDiskRawDiskMappingVer1BackingInfo)device.backing).diskMode;

                        string compatibilityMode = ((VirtualDiskRawDiskMappingVer1BackingInfo)device.backing).compatibilityMode;

                        // Raw disk mappings count as PhysicalRdm only when compatibilityMode is
                        // "PhysicalMode" (any case); every other value gives VirtualRdm.
                        kdisk.DiskType = string.Equals(compatibilityMode, "PhysicalMode", StringComparison.OrdinalIgnoreCase)
                                                 ? VirtualMachineDisk.VirtualMachineDiskTypes.PhysicalRdm
                                                                            : VirtualMachineDisk.VirtualMachineDiskTypes.VirtualRdm;
                    }
                    else if (device.backing is VirtualDiskRawDiskVer2BackingInfo)
                    {
                        // A literal "unset" goes to the enum parse below, which either matches it
                        // by name or falls through to unsupported.
                        diskMode = "unset";
                    }
                    else if (device.backing is VirtualDiskFlatVer2BackingInfo)
                    {
                        diskMode = ((VirtualDiskFlatVer2BackingInfo) device.backing).diskMode;
                    }
                    else if (device.backing is VirtualDiskSparseVer1BackingInfo)
                    {
                        diskMode = ((VirtualDiskSparseVer1BackingInfo)device.backing).diskMode;
                    }
                    else if (device.backing is VirtualDiskSparseVer2BackingInfo)
                    {
                        diskMode = ((VirtualDiskSparseVer2BackingInfo)device.backing).diskMode;
                    }

                    // The parse ignores case; names with no enum member throw ArgumentException,
                    // which is caught and mapped to unsupported.
                    try
                    {
                        kdisk.DiskMode =
                            (VirtualMachineDisk.VirtualMachineVirtualDiskModes)
                            Enum.Parse(typeof (VirtualMachineDisk.VirtualMachineVirtualDiskModes),
                                       diskMode,
                                       true);
                    }
                    catch (ArgumentException)
                    {
                        kdisk.DiskMode = VirtualMachineDisk.VirtualMachineVirtualDiskModes.unsupported;
                    }

                    kdisk.CapacityInKB = ((VirtualDisk) device).capacityInKB;
                    // Backings that are not file-based leave both the datastore reference and the
                    // stub name empty.
                    VirtualDeviceFileBackingInfo fileBacking = device.backing as VirtualDeviceFileBackingInfo;
                    kdisk.DatastoreVirtualizationObjectRefID =
                        fileBacking != null && fileBacking.datastore != null
                            ? fileBacking.datastore.Value
                            : string.Empty;
                    kdisk.StubFileName = fileBacking != null ? fileBacking.fileName : string.Empty;

                    // The datastore name is parsed from the stub path and matched against the
                    // datastoreUrl pair names; the first matching name ends the search.
                    string dpName = fileBacking != null ? new DatastorePath(kdisk.StubFileName).Datastore : string.Empty;

                    if (VMConfig.datastoreUrl != null)
                    {
                        foreach (VirtualMachineConfigInfoDatastoreUrlPair pair in VMConfig.datastoreUrl)
                        {
                            if (pair.name == dpName)
                            {
                                // An empty URL leaves DatastoreID unset even though the name
                                // matched.
                                if (pair.url != string.Empty)
                                {
                                    kdisk.DatastoreID = DatastoreURL.Match(pair.url).Groups["refid"].Value.TrimEnd('/');
                                }

                                break;
                            }
                        }
                    }

                    // Base file names are only derived when both layout sources exist and a disk
                    // layout has the same key as this device.
                    if (SnapshotLayouts != null && DiskLayouts != null)
                    {
                        VirtualMachineFileLayoutDiskLayout match = DiskLayouts.FirstOrDefault(x => x.key == device.key);

                        if (match != null)
                        {
                            string filename = string.Empty;
                            // With no snapshots, the first disk file is taken as the base; the
                            // DatastorePath is converted to a string on assignment.
                            if (SnapshotLayouts.Count == 0 && DiskLayouts.Count() > 0)
                            {
                                filename = new DatastorePath(match.diskFile[0]);
                            }
                            else if (SnapshotLayouts.Count >= 1 && DiskLayouts.Count() > 0)
                            {
                                if (match.diskFile.Length == 1)
                                {
                                    // With snapshots and only one file, a trailing six-digit delta
                                    // suffix is stripped; for example "vm-000001.vmdk" becomes
                                    // "vm.vmdk". The unaltered file is kept as BaseStubFileName.
                                    filename = Regex.Replace(match.diskFile[0], @"(-[0-9]{6}.vmdk)$", ".vmdk");
                                    kdisk.BaseStubFileName = match.diskFile[0];
                                }
                                else
                                {
                                    // With snapshots and several files, the second listed file is
                                    // taken as the base.
                                    filename = new DatastorePath(match.diskFile[1]);

                                    kdisk.BaseStubFileName = match.diskFile[1];
                                }
                            }

                            // Derived by text replacement: "vm.vmdk" becomes "vm-flat.vmdk" for
                            // virtual disks and "vm-rdm.vmdk" otherwise. If neither branch above
                            // ran, filename is still empty and so is the result.
                            kdisk.BaseFlatFileName = kdisk.DiskType == VirtualMachineDisk.VirtualMachineDiskTypes.Virtual
                                                         ? filename.Replace(".vmdk", "-flat.vmdk")
                                                         : filename.Replace(".vmdk", "-rdm.vmdk");
                        }
                    }

                    // Same replacement as above, but applied to the current stub name instead of
                    // the base file.
                    kdisk.FlatFileName = kdisk.DiskType == VirtualMachineDisk.VirtualMachineDiskTypes.Virtual
                                             ? kdisk.StubFileName.Replace(".vmdk", "-flat.vmdk")
                                             : kdisk.StubFileName.Replace(".vmdk", "-rdm.vmdk");

                    kdisk.FriendlyName = device.deviceInfo.label;

                    // A disk with no shares is treated as IDE-attached. Its address comes from the
                    // IDE controller whose key equals the disk's controllerKey; if there is no
                    // such controller, the address fields stay unset.
                    if (((VirtualDisk)device).shares == null)
                    {
                        VirtualDevice ideController = VMConfig.hardware.device.Where(d => (d is VirtualIDEController && d.key == device.controllerKey)).FirstOrDefault();

                        if (ideController != null)
                        {
                            kdisk.SCSIID = string.Format("IDE ({0}:{1})", ((VirtualIDEController)ideController).busNumber, device.unitNumber);
                            kdisk.BusNumber = ((VirtualIDEController)ideController).busNumber;
                            kdisk.UnitNumber = device.unitNumber;
                        }
                    }
                    else
                    {
                        // Otherwise the address is computed from the device key. For example, key
                        // 2017 gives diskId 17, so bus 17/16 = 1, unit 17%16 = 1, and the text
                        // "SCSI (1:1)".
                        int diskId = device.key - 2000;
                        kdisk.SCSIID = string.Format("SCSI ({0}:{1})", diskId / 16, diskId % 16);
                        kdisk.UnitNumber = diskId % 16;
                        kdisk.BusNumber = diskId / 16;
                    }

                    kdisk.DeviceKey = device.key;

                    // Takes the files of the first layout whose first file equals the stub name,
                    // dropping duplicates and keeping their order. DiskLayoutFiles stays unset
                    // when no layout matches.
                    if (DiskLayouts != null)
                    {
                        foreach (VirtualMachineFileLayoutDiskLayout diskLayout in DiskLayouts)
                        {
                            if (diskLayout.diskFile != null && kdisk.StubFileName == diskLayout.diskFile[0])
                            {
                                kdisk.DiskLayoutFiles = new List<string>();
                                foreach (string file in diskLayout.diskFile)
                                {
                                    if (!kdisk.DiskLayoutFiles.Contains(file))
                                    {
                                        kdisk.DiskLayoutFiles.Add(file);
                                    }
                                }
                                break;
                            }
                        }
                    }

                    disks.Add(kdisk);
                }
            }

            return disks;
        }

        /// <summary>
        /// Produces one adapter per Ethernet card device, in hardware list order.
        /// </summary>
        public override List<VirtualMachineAdapter> GetAdapters()
        {
            List<VirtualMachineAdapter> adapters = new List<VirtualMachineAdapter>();

            foreach (VirtualDevice device in VMConfig.hardware.device)
            {
                if (device is VirtualEthernetCard)
                {
                    Zalvitec.Vmware.Vim20.VirtualEthernetCard card = device as Zalvitec.Vmware.Vim20.VirtualEthernetCard;
                    // Only device-style backings carry a network name; any other backing is
                    // reported with the UnknownNetwork text.
                    Zalvitec.Vmware.Vim20.VirtualDeviceDeviceBackingInfo backing = device.backing as Zalvitec.Vmware.Vim20.VirtualDeviceDeviceBackingInfo;

                    VirtualMachineAdapter adapter = new VirtualMachineAdapter
                    {
                        key = card.key,
                        addressType = card.addressType,
                        macAddress = card.macAddress,
                        wakeOnLanEnabled = card.wakeOnLanEnabled,
                        Name = backing == null
                                           ? ixleVanCommonStrings.UnknownNetwork
                                           : backing.deviceName,
                        Label = card.deviceInfo.label
                    };
                    adapters.Add(adapter);
                }
            }

            return adapters;
        }

        public override string VMPath
        {
            get { return VMConfig.files.vmPathName; }
        }

        public override string GuestFullName
        {
            get { return VMConfig.guestFullName; }
        }

        #endregion

        #endregion

        #region MethodOverrides

        /// <summary>
        /// Serialize the configInfo into an XML representation.
        /// </summary>
        /// <returns>string containing the serialized data.</returns>
        public override string ToString()
        {
            // Formatting or logging this object therefore prints the whole XML, not a short
            // display name.
            return base.ToXml();
        }
        #endregion

        #region PropertyOverrides

        #endregion
	}
}
