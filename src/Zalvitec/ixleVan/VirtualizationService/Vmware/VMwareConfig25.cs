/*
 * Wraps a VMware VirtualMachineConfigInfo, with its snapshot and disk file layouts, in a
 * serializable VMwareXMLStorage25 and exposes it through the generic virtual machine config base
 * class. It can be built from live vSphere objects or from XML that was serialized earlier; the
 * XML path deserializes into a storage object and then copies its fields over. Most properties
 * read straight through Storage.VMConfig, so its hardware and files members must be filled before
 * they are queried. GetDisks and GetAdapters walk the hardware device list and turn each virtual
 * disk or Ethernet card into a platform-neutral DTO, resolving datastore IDs and flat and stub
 * file names along the way.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using Zalvitec.Common.Utilities;
using Zalvitec.ixleVan.Exceptions;
using Zalvitec.ixleVan.Exceptions.Facade;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Facade.VirtualMachine;
using Zalvitec.Vmware.Vim;
using Zalvitec.Vmware.Vim25;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
	[Serializable]
	public class VMwareConfig25 : VirtualMachineConfig<VMwareXMLStorage25>
	{
		/// <summary>
		/// Captures everything after "/vmfs/volumes/" as refid. For example,
		/// "/vmfs/volumes/abc123/" yields "abc123/", and GetDisks trims the trailing slash to get
		/// "abc123".
		/// </summary>
		readonly Regex DatastoreURL = new Regex(@"(/vmfs/volumes/)(?<refid>.*)", RegexOptions.IgnoreCase);

		/// <summary>
		/// DiskLayouts is set only by this constructor and is kept on the object, not in Storage. A
		/// config rebuilt from XML therefore has null DiskLayouts, and GetDisks skips the base file
		/// names and layout file lists.
		/// </summary>
		public VMwareConfig25(VirtualMachineConfigInfo configInfo, IEnumerable<VirtualMachineFileLayoutSnapshotLayout> snapshotLayouts, string currentSnapshot, SnapshotDTO rootSnapshot, IEnumerable<VirtualMachineFileLayoutDiskLayout> diskLayouts)
		{
			DiskLayouts = diskLayouts;
			Storage.CurrentSnapshot = currentSnapshot;
			Storage.RootSnapshot = rootSnapshot;
			Storage.VMConfig = configInfo;
			Storage.VMConfig.name = VMManipulator.UnescapeString(Storage.VMConfig.name);

			// A null snapshotLayouts leaves Storage.SnapshotLayouts empty. Each layout keeps only
			// the reference value of its key and its file names.
			if (snapshotLayouts != null)
			{
				foreach (VirtualMachineFileLayoutSnapshotLayout layout in snapshotLayouts)
				{
					var layout2 = new SnapshotLayoutDTO
					                  {
					                  	keyVirtualizationId = layout.key.Value,
					                  	SnapshotFiles = layout.snapshotFile
					                  };
					Storage.SnapshotLayouts.Add(layout2);
				}
			}

			// Version is the fixed storage format marker. ixleVanVersion records the version of
			// the assembly that built the config.
			Storage.Version = "1.0";
			Storage.ixleVanVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
		}

		/// <summary>
		/// Copies each stored field into this object's own Storage and unescapes the name again.
		/// Bios is carried over only on this path, because the live-data constructor never sets it.
		/// </summary>
		public VMwareConfig25(VMwareXMLStorage25 storage)
		{
			Storage.CurrentSnapshot = storage.CurrentSnapshot;
			Storage.VMConfig = storage.VMConfig;
			Storage.VMConfig.name = VMManipulator.UnescapeString(Storage.VMConfig.name);
			Storage.RootSnapshot = storage.RootSnapshot;

			foreach (SnapshotLayoutDTO layout in storage.SnapshotLayouts)
			{
				Storage.SnapshotLayouts.Add(layout);
			}

			Storage.Version = storage.Version;
			Storage.ixleVanVersion = storage.ixleVanVersion;
			Storage.Bios = storage.Bios;
		}

		/// <summary>
		/// A single shared serializer is used. SerializiableTypes is passed in so that derived
		/// device and backing types inside VMConfig can be read back from XML.
		/// </summary>
		static readonly XmlSerializer _serializer = new XmlSerializer(typeof(VMwareXMLStorage25), VMwareXMLStorage25.SerializiableTypes);

		/// <summary>
		/// Parses the XML into a storage object, then delegates to the storage constructor for the
		/// field copy.
		/// </summary>
		public VMwareConfig25(string configInfoXML)
			: this((VMwareXMLStorage25)_serializer.Deserialize(new System.Xml.XmlTextReader(new StringReader(configInfoXML))))
		{
		}

		public VirtualMachineConfigInfo VMConfig
		{
			get { return Storage.VMConfig; }
		}

		public IEnumerable<VirtualMachineFileLayoutDiskLayout> DiskLayouts
		{
			get;
			set;
		}

		#region inherited properties
		public override string Version
		{
			get { return VMConfig.version; }
		}

		/// <summary>
		/// Change block tracking is always reported as off, and assignments to it are ignored.
		/// </summary>
		public override bool ChangeBlockTrackingEnabled
		{
			get
			{
				return false;
			}
			set
			{

			}
		}

		public override string CurrentSnapshot
		{
			get { return Storage.CurrentSnapshot; }
			set
			{
				Storage.CurrentSnapshot = value;
			}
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
			get { return Storage.SnapshotLayouts; }
			set { Storage.SnapshotLayouts = value; }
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

		public override int CPUCount
		{
			get { return Storage.VMConfig.hardware.numCPU; }
		}

		public override int MemoryInMB
		{
			get { return Storage.VMConfig.hardware.memoryMB; }
		}

		public override void ChangeDiskCapacity(int deviceKey, int newCapacityInKB)
		{
			// Copies the device array into a list only so that Find can be used. The found device
			// is the same object held in VMConfig, so the capacity change is made in place.
			IEnumerable<VirtualDevice> hardwareDevices = new List<VirtualDevice>(VMConfig.hardware.device);
			VirtualDevice virtualDevice = ((List<VirtualDevice>)hardwareDevices).Find(d => d.key == deviceKey);

			// An unknown device key and a non-disk device both raise VirtualDeviceException, each
			// with its own message.
			if (virtualDevice == null)
			{
				throw new VirtualDeviceException(string.Format("Unable to change disk capacity on device {0}.", deviceKey));
			}

			VirtualDisk disk = virtualDevice as VirtualDisk;

			if (disk == null)
			{
				throw new VirtualDeviceException(string.Format("Device {0} is not a VirtualDisk type.", deviceKey));
			}
			else
			{
				disk.capacityInKB = newCapacityInKB;
			}
		}

		public override List<VirtualMachineDisk> GetDisks()
		{
			List<VirtualMachineDisk> disks = new List<VirtualMachineDisk>();

			foreach (VirtualDevice device in VMConfig.hardware.device)
			{
				if (device is VirtualDisk)
				{
					VirtualMachineDisk tmp = new VirtualMachineDisk();
					string mode = string.Empty;
					// Disks default to Virtual. Only a RawDiskMappingVer1 backing switches the
					// type, to PhysicalRdm when compatibilityMode is "PhysicalMode" in any case,
					// and to VirtualRdm otherwise.
					tmp.DiskType = VirtualMachineDisk.VirtualMachineDiskTypes.Virtual;

					if (device.backing is VirtualDiskRawDiskMappingVer1BackingInfo)
					{
						mode = ((VirtualDiskRawDiskMappingVer1BackingInfo) device.backing).diskMode;
						string compatibilityMode = ((VirtualDiskRawDiskMappingVer1BackingInfo) device.backing).compatibilityMode;

						tmp.DiskType = string.Equals(compatibilityMode, "PhysicalMode", StringComparison.OrdinalIgnoreCase) ? VirtualMachineDisk.VirtualMachineDiskTypes.PhysicalRdm : VirtualMachineDisk.VirtualMachineDiskTypes.VirtualRdm;
					}
					else if (device.backing is VirtualDiskRawDiskVer2BackingInfo)
					{
						mode = "unset";
					}
					else if (device.backing is VirtualDiskFlatVer2BackingInfo)
					{
						mode = ((VirtualDiskFlatVer2BackingInfo) device.backing).diskMode;
					}
					else if (device.backing is VirtualDiskSparseVer1BackingInfo)
					{
						mode = ((VirtualDiskSparseVer1BackingInfo) device.backing).diskMode;
					}
					else if (device.backing is VirtualDiskSparseVer2BackingInfo)
					{
						mode = ((VirtualDiskSparseVer2BackingInfo) device.backing).diskMode;
					}

					// If the mode text is not a name in the enum, Enum.Parse throws
					// ArgumentException and the disk is reported as independent_nonpersistent.
					// This also covers an empty mode when no backing type matched.
					try
					{
						tmp.DiskMode = (VirtualMachineDisk.VirtualMachineVirtualDiskModes) Enum.Parse(typeof (VirtualMachineDisk.VirtualMachineVirtualDiskModes), mode, true);
					}
					catch (ArgumentException)
					{
						tmp.DiskMode = VirtualMachineDisk.VirtualMachineVirtualDiskModes.independent_nonpersistent;
					}

					tmp.CapacityInKB = ((VirtualDisk) device).capacityInKB;
					// Backings without a file leave the datastore reference, the stub name and
					// stubDataStore empty. stubDataStore is the datastore name that DatastorePath
					// parses from the stub path.
					var fileBacking = device.backing as VirtualDeviceFileBackingInfo;
					tmp.DatastoreVirtualizationObjectRefID = fileBacking != null && fileBacking.datastore != null ? fileBacking.datastore.Value : string.Empty;
					tmp.StubFileName = fileBacking != null ? fileBacking.fileName : string.Empty;
					var stub_ds_path = fileBacking != null ? new DatastorePath(tmp.StubFileName) : null;
					string stubDataStore = stub_ds_path != null ? stub_ds_path.Datastore : string.Empty;

					if (VMConfig.datastoreUrl != null)
					{
						foreach (VirtualMachineConfigInfoDatastoreUrlPair pair in VMConfig.datastoreUrl)
						{
							// The first datastoreUrl pair whose name matches sets DatastoreID. A
							// pair with an empty URL ends the search without setting it.
							if (pair.name == stubDataStore)
							{
								if (pair.url != string.Empty)
								{
									tmp.DatastoreID = DatastoreURL.Match(pair.url).Groups["refid"].Value.TrimEnd('/');
								}

								break;
							}
						}
					}

					if (SnapshotLayouts != null && DiskLayouts != null)
					{
						VirtualMachineFileLayoutDiskLayout diskLayout = DiskLayouts.FirstOrDefault(x => x.key == device.key);
						string baseFlatFileName = string.Empty;

						if (diskLayout != null)
						{
							// With no snapshots, the layout's first file is the base. With
							// snapshots and a single file, a six-digit delta suffix is stripped,
							// so "vm-000002.vmdk" becomes "vm.vmdk". Otherwise the second file is
							// taken as the base.
							if (SnapshotLayouts.Count == 0 && DiskLayouts.Count() > 0)
							{
								baseFlatFileName = (string)new DatastorePath(diskLayout.diskFile[0]);
							}

							if (SnapshotLayouts.Count >= 1 && DiskLayouts.Count() > 0)
							{
								if (diskLayout.diskFile.Length == 1)
								{
									baseFlatFileName = Regex.Replace(diskLayout.diskFile[0], @"(-[0-9]{6}.vmdk)$", ".vmdk");
								}
								else
								{
									baseFlatFileName = (string)new DatastorePath(diskLayout.diskFile[1]);
								}
							}

							// Replace changes every ".vmdk" in the name. For example, "vm.vmdk"
							// becomes "vm-flat.vmdk" for Virtual disks and "vm-rdm.vmdk" for
							// either RDM type.
							tmp.BaseFlatFileName = tmp.DiskType == VirtualMachineDisk.VirtualMachineDiskTypes.Virtual ? baseFlatFileName.Replace(".vmdk", "-flat.vmdk") : baseFlatFileName.Replace(".vmdk", "-rdm.vmdk");
							tmp.BaseStubFileName = baseFlatFileName;
						}
					}

					tmp.FlatFileName = tmp.DiskType == VirtualMachineDisk.VirtualMachineDiskTypes.Virtual ? tmp.StubFileName.Replace(".vmdk", "-flat.vmdk") : tmp.StubFileName.Replace(".vmdk", "-rdm.vmdk");
					tmp.FriendlyName = device.deviceInfo.label;

					// Splits the offset from 2000 into bus and unit by 16. For example, key 2017
					// gives 17, so bus 1, unit 1 and "SCSI (1:1)".
					int scsiID = device.key - 2000;
					tmp.SCSIID = string.Format("SCSI ({0}:{1})", scsiID / 16, scsiID % 16);
					tmp.DeviceKey = device.key;
					tmp.UnitNumber = scsiID % 16;
					tmp.BusNumber = scsiID / 16;

					// Takes the first layout whose first file equals the stub name and copies its
					// files in order, skipping duplicates. If no layout matches, DiskLayoutFiles
					// is left unset.
					if (DiskLayouts != null)
					{
						foreach (VirtualMachineFileLayoutDiskLayout diskLayout in DiskLayouts)
						{
							if (diskLayout.diskFile != null && tmp.StubFileName == diskLayout.diskFile[0])
							{
								tmp.DiskLayoutFiles = new List<String>();

								foreach (String layoutFile in diskLayout.diskFile)
								{
									if (!tmp.DiskLayoutFiles.Contains(layoutFile))
									{
										tmp.DiskLayoutFiles.Add(layoutFile);
									}
								}

								break;
							}
						}
					}

					disks.Add(tmp);
				}
			}

			return disks;
		}

		/// <summary>
		/// Builds one adapter per Ethernet card. Name is filled only when the backing is a device
		/// backing, which supplies deviceName.
		/// </summary>
		public override List<VirtualMachineAdapter> GetAdapters()
		{
			List<VirtualMachineAdapter> adapters = new List<VirtualMachineAdapter>();

			foreach (VirtualDevice device in VMConfig.hardware.device)
			{
				if (device is VirtualEthernetCard)
				{
					VirtualEthernetCard enet = device as VirtualEthernetCard;
					VirtualMachineAdapter adapter = new VirtualMachineAdapter()
											   {
												   key = enet.key,
												   addressType = enet.addressType,
												   macAddress = enet.macAddress,
												   wakeOnLanEnabled = enet.wakeOnLanEnabled,
												   Label = enet.deviceInfo.label
											   };

					VirtualDeviceDeviceBackingInfo backing = device.backing as VirtualDeviceDeviceBackingInfo;
					if (backing != null)
					{
						adapter.Name = backing.deviceName;
					}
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

		/// <summary>
		/// Returns the XML form from ToXml, the same text the string constructor accepts.
		/// </summary>
		public override string ToString()
		{
			return ToXml();
		}
	}
}
