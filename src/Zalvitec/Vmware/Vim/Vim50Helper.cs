/*
 * Translates device configuration specs and resource allocation settings from the
 * Zalvitec.Vmware.Vim20 object model into the matching Zalvitec.Vmware.Vim50 types. It builds
 * fresh 5.0 objects and copies fields across. The two public ConvertTo50 overloads are the entry
 * points, and they hand off to private overloads picked by the static type of the argument. Those
 * test the runtime type with chains of `is` checks and cast before calling a narrower overload,
 * while one shared step copies the base device fields, dynamic properties, connection info and
 * backing. A device, controller, card or backing type outside the handled lists throws a plain
 * Exception, so one unsupported piece fails the whole spec, and no state is kept between calls.
 */
using System;
using System.Collections.Generic;
using Zalvitec.Vmware.Vim50;

namespace Zalvitec.Vmware.Vim
{
	/// <summary>
	/// This class provides methods to convert 2.0 API types to 5.0 API types.
	/// </summary>
	public static class Vim50Helper
	{
		#region Device Specs

		/// <summary>
		/// Convert from a 2.0 API <code>VirtualDeviceConfigSpec</code> object to a
		/// 5.0 API <code>VirtualDeviceConfigSpec</code> object.
		/// </summary>
		public static Zalvitec.Vmware.Vim50.VirtualDeviceConfigSpec ConvertTo50(Zalvitec.Vmware.Vim20.VirtualDeviceConfigSpec v20DeviceSpec)
		{
			// The result starts empty. Its device is chosen by the runtime type of the 2.0 device,
			// and the file operation and operation are copied only when their Specified flags are
			// set, so unset flags stay false in the 5.0 spec.
			Zalvitec.Vmware.Vim50.VirtualDeviceConfigSpec v50DeviceSpec = new Zalvitec.Vmware.Vim50.VirtualDeviceConfigSpec();
			// The casts in these branches pick the matching private overload at compile time. A
			// null device fails every `is` test and reaches the final throw, as does any type not
			// listed.
			if(v20DeviceSpec.device is Zalvitec.Vmware.Vim20.VirtualDisk)
				v50DeviceSpec.device = Vim50Helper.ConvertTo50((Zalvitec.Vmware.Vim20.VirtualDisk)v20DeviceSpec.device);
			else if (v20DeviceSpec.device is Zalvitec.Vmware.Vim20.VirtualMachineVideoCard)
				v50DeviceSpec.device = Vim50Helper.ConvertTo50((Zalvitec.Vmware.Vim20.VirtualMachineVideoCard)v20DeviceSpec.device);
			else if (v20DeviceSpec.device is Zalvitec.Vmware.Vim20.VirtualController)
				v50DeviceSpec.device = Vim50Helper.ConvertTo50((Zalvitec.Vmware.Vim20.VirtualController)v20DeviceSpec.device);
			else if (v20DeviceSpec.device is Zalvitec.Vmware.Vim20.VirtualEthernetCard)
				v50DeviceSpec.device = Vim50Helper.ConvertTo50((Zalvitec.Vmware.Vim20.VirtualEthernetCard)v20DeviceSpec.device);
			else if (v20DeviceSpec.device is Zalvitec.Vmware.Vim20.VirtualKeyboard)
			{
				// Keyboard, pointing device, floppy and CD-ROM get no type-specific fields here. A
				// new 5.0 object of the same kind is created, and only the shared base-device
				// fields, connection info and backing are filled in by the two-argument overload.
				v50DeviceSpec.device = new VirtualKeyboard();
				Vim50Helper.ConvertTo50(v20DeviceSpec.device, v50DeviceSpec.device);
			}
			else if (v20DeviceSpec.device is Zalvitec.Vmware.Vim20.VirtualPointingDevice)
			{
				v50DeviceSpec.device = new VirtualPointingDevice();
				Vim50Helper.ConvertTo50(v20DeviceSpec.device, v50DeviceSpec.device);
			}
			else if (v20DeviceSpec.device is Zalvitec.Vmware.Vim20.VirtualFloppy)
			{
				v50DeviceSpec.device = new VirtualFloppy();
				Vim50Helper.ConvertTo50(v20DeviceSpec.device, v50DeviceSpec.device);
			}
			else if (v20DeviceSpec.device is Zalvitec.Vmware.Vim20.VirtualCdrom)
			{
				v50DeviceSpec.device = new VirtualCdrom();
				Vim50Helper.ConvertTo50(v20DeviceSpec.device, v50DeviceSpec.device);
			}
			else
				throw new Exception("Unsupported device type");
			// Enum values are mapped case by case on member name because the 2.0 and 5.0 enums are
			// separate types; a plain cast would match on underlying number instead.
			if(v20DeviceSpec.fileOperationSpecified)
			{
				v50DeviceSpec.fileOperationSpecified = true;
				// Preset so that a 2.0 value not listed in the switch still leaves a defined
				// operation: an unrecognised file operation ends up as create rather than some
				// other value.
				v50DeviceSpec.fileOperation = VirtualDeviceConfigSpecFileOperation.create;
				switch(v20DeviceSpec.fileOperation)
				{
					case Zalvitec.Vmware.Vim20.VirtualDeviceConfigSpecFileOperation.create:
						v50DeviceSpec.fileOperation = VirtualDeviceConfigSpecFileOperation.create;
						break;
					case Zalvitec.Vmware.Vim20.VirtualDeviceConfigSpecFileOperation.destroy:
						v50DeviceSpec.fileOperation = VirtualDeviceConfigSpecFileOperation.destroy;
						break;
					case Zalvitec.Vmware.Vim20.VirtualDeviceConfigSpecFileOperation.replace:
						v50DeviceSpec.fileOperation = VirtualDeviceConfigSpecFileOperation.replace;
						break;
				}
			}
			if(v20DeviceSpec.operationSpecified)
			{
				v50DeviceSpec.operationSpecified = true;
				// Same fallback as the file operation: any 2.0 operation not listed below becomes
				// add.
				v50DeviceSpec.operation = VirtualDeviceConfigSpecOperation.add;
				switch(v20DeviceSpec.operation)
				{
					case Zalvitec.Vmware.Vim20.VirtualDeviceConfigSpecOperation.add:
						v50DeviceSpec.operation = VirtualDeviceConfigSpecOperation.add;
						break;
					case Zalvitec.Vmware.Vim20.VirtualDeviceConfigSpecOperation.edit:
						v50DeviceSpec.operation = VirtualDeviceConfigSpecOperation.edit;
						break;
					case Zalvitec.Vmware.Vim20.VirtualDeviceConfigSpecOperation.remove:
						v50DeviceSpec.operation = VirtualDeviceConfigSpecOperation.remove;
						break;
				}
			}
			return v50DeviceSpec;
		}

		/// <summary>
		/// Copies the disk capacity and shares, then the base-device fields; a null shares value
		/// stays null.
		/// </summary>
		private static Zalvitec.Vmware.Vim50.VirtualDisk ConvertTo50(Zalvitec.Vmware.Vim20.VirtualDisk v20Disk)
		{
			Zalvitec.Vmware.Vim50.VirtualDisk v50Disk = new Zalvitec.Vmware.Vim50.VirtualDisk();
			v50Disk.capacityInKB = v20Disk.capacityInKB;
			v50Disk.shares = Vim50Helper.ConvertTo50(v20Disk.shares);
			// Resolves to the two-argument overload because both arguments are VirtualDevice
			// subtypes, so this copies key, unit number, controller key, connection info and
			// backing.
			Vim50Helper.ConvertTo50(v20Disk, v50Disk);
			return v50Disk;
		}

		/// <summary>
		/// The Specified flag is copied alongside the value, so the 5.0 object signals the video
		/// RAM size exactly when the 2.0 one did.
		/// </summary>
		private static Zalvitec.Vmware.Vim50.VirtualMachineVideoCard ConvertTo50(Zalvitec.Vmware.Vim20.VirtualMachineVideoCard v20VideoCard)
		{
			Zalvitec.Vmware.Vim50.VirtualMachineVideoCard v50VideoCard = new Zalvitec.Vmware.Vim50.VirtualMachineVideoCard();
			v50VideoCard.videoRamSizeInKBSpecified = v20VideoCard.videoRamSizeInKBSpecified;
			v50VideoCard.videoRamSizeInKB = v20VideoCard.videoRamSizeInKB;
			Vim50Helper.ConvertTo50(v20VideoCard, v50VideoCard);
			return v50VideoCard;
		}

		/// <summary>
		/// Builds the 5.0 controller of the matching kind and copies kind-specific fields first,
		/// then the shared controller and device fields at the end. A kind not handled leaves the
		/// result null and ends in the throw.
		/// </summary>
		private static Zalvitec.Vmware.Vim50.VirtualController ConvertTo50(Zalvitec.Vmware.Vim20.VirtualController v20Controller)
		{
			Zalvitec.Vmware.Vim50.VirtualController v50Controller = null;
			if (v20Controller is Zalvitec.Vmware.Vim20.VirtualSCSIController)
			{
				Zalvitec.Vmware.Vim50.VirtualSCSIController v50Temp = null;
				// Checked inside the SCSI branch, so LsiLogic and BusLogic controllers get their
				// own 5.0 classes, and any other SCSI controller falls back to the plain
				// VirtualSCSIController.
				if (v20Controller is Zalvitec.Vmware.Vim20.VirtualLsiLogicController)
				{
					v50Temp = new VirtualLsiLogicController();
				}
				else if (v20Controller is Zalvitec.Vmware.Vim20.VirtualBusLogicController)
				{
					v50Temp = new VirtualBusLogicController();
				}
				else
				{
					v50Temp = new VirtualSCSIController();
				}
				Zalvitec.Vmware.Vim20.VirtualSCSIController v20TempController = (Zalvitec.Vmware.Vim20.VirtualSCSIController)v20Controller;
				v50Temp.hotAddRemove = v20TempController.hotAddRemove;
				v50Temp.hotAddRemoveSpecified = v20TempController.hotAddRemoveSpecified;
				v50Temp.scsiCtlrUnitNumber = v20TempController.scsiCtlrUnitNumber;
				v50Temp.scsiCtlrUnitNumberSpecified = v20TempController.scsiCtlrUnitNumberSpecified;
				// Defaults to noSharing before the switch so an unmatched 2.0 sharing value still
				// yields a defined 5.0 value.
				v50Temp.sharedBus = VirtualSCSISharing.noSharing;
				switch(v20TempController.sharedBus)
				{
					case Zalvitec.Vmware.Vim20.VirtualSCSISharing.noSharing:
						v50Temp.sharedBus = VirtualSCSISharing.noSharing;
						break;
					case Zalvitec.Vmware.Vim20.VirtualSCSISharing.physicalSharing:
						v50Temp.sharedBus = VirtualSCSISharing.physicalSharing;
						break;
					case Zalvitec.Vmware.Vim20.VirtualSCSISharing.virtualSharing:
						v50Temp.sharedBus = VirtualSCSISharing.virtualSharing;
						break;
				}
				v50Controller = v50Temp;
			}
			else if (v20Controller is Zalvitec.Vmware.Vim20.VirtualUSBController)
			{
				var v50Temp = new VirtualUSBController();
				var v20TempController = (Zalvitec.Vmware.Vim20.VirtualUSBController)v20Controller;
				v50Temp.autoConnectDevices = v20TempController.autoConnectDevices;
				v50Temp.autoConnectDevicesSpecified = v20TempController.autoConnectDevicesSpecified;
				v50Controller = v50Temp;
			}
			else if (v20Controller is Zalvitec.Vmware.Vim20.VirtualIDEController)
			{
				// IDE, PCI, PS2 and SIO controllers have nothing beyond the common fields copied
				// below.
				v50Controller = new VirtualIDEController();
			}
			else if (v20Controller is Zalvitec.Vmware.Vim20.VirtualPCIController)
			{
				v50Controller = new VirtualPCIController();
			}
			else if (v20Controller is Zalvitec.Vmware.Vim20.VirtualPS2Controller)
			{
				v50Controller = new VirtualPS2Controller();
			}
			else if (v20Controller is Zalvitec.Vmware.Vim20.VirtualSIOController)
			{
				v50Controller = new VirtualSIOController();
			}
			if (v50Controller != null)
			{
				// Runs after the kind-specific block, so the base-device fields are added to
				// whichever concrete controller was built. The busNumber and device fields are
				// then copied as they stand.
				Vim50Helper.ConvertTo50(v20Controller, v50Controller);
				v50Controller.busNumber = v20Controller.busNumber;
				v50Controller.device = v20Controller.device;
				return v50Controller;
			}
			else
				throw new Exception("Unsupported device type");
		}

		/// <summary>
		/// Only E1000, PCNet32 and Vmxnet cards are recognised. Any other ethernet card type leaves
		/// the result null and throws before any field is copied.
		/// </summary>
		private static Zalvitec.Vmware.Vim50.VirtualEthernetCard ConvertTo50(Zalvitec.Vmware.Vim20.VirtualEthernetCard v20EthernetCard)
		{
			Zalvitec.Vmware.Vim50.VirtualEthernetCard v50EthernetCard = null;
			if (v20EthernetCard is Zalvitec.Vmware.Vim20.VirtualE1000)
				v50EthernetCard = new VirtualE1000();
			else if (v20EthernetCard is Zalvitec.Vmware.Vim20.VirtualPCNet32)
				v50EthernetCard = new VirtualPCNet32();
			else if (v20EthernetCard is Zalvitec.Vmware.Vim20.VirtualVmxnet)
				v50EthernetCard = new VirtualVmxnet();
			if (v50EthernetCard != null)
			{
				// Address type and MAC address are copied unchanged, with the wake-on-LAN value
				// and its Specified flag copied together.
				v50EthernetCard.addressType = v20EthernetCard.addressType;
				v50EthernetCard.macAddress = v20EthernetCard.macAddress;
				v50EthernetCard.wakeOnLanEnabled = v20EthernetCard.wakeOnLanEnabled;
				v50EthernetCard.wakeOnLanEnabledSpecified = v20EthernetCard.wakeOnLanEnabledSpecified;
				Vim50Helper.ConvertTo50(v20EthernetCard, v50EthernetCard);
				return v50EthernetCard;
			}
			else
				throw new Exception("Unsupported device type");
		}

		/// <summary>
		/// Shared by every device conversion. It fills the base VirtualDevice fields of an already
		/// created 5.0 object, whatever its concrete type.
		/// </summary>
		private static void ConvertTo50(Zalvitec.Vmware.Vim20.VirtualDevice v20Device, Zalvitec.Vmware.Vim50.VirtualDevice v50Device)
		{
			List<Zalvitec.Vmware.Vim50.DynamicProperty> v50Properties = new List<Zalvitec.Vmware.Vim50.DynamicProperty>();
			// A null property array stays null rather than becoming an empty array, while a
			// non-null empty array yields an empty 5.0 array.
			if (v20Device.dynamicProperty != null)
			{
				foreach (Zalvitec.Vmware.Vim20.DynamicProperty v20Prop in v20Device.dynamicProperty)
				{
					Zalvitec.Vmware.Vim50.DynamicProperty v50Prop = new DynamicProperty();
					v50Prop.name = v20Prop.name;
					// The value object is assigned as is, not converted, so it must already be
					// something the 5.0 side can carry.
					v50Prop.val = v20Prop.val;
					v50Properties.Add(v50Prop);
				}
				v50Device.dynamicProperty = v50Properties.ToArray();
			}
			else
				v50Device.dynamicProperty = null;
			v50Device.dynamicType = v20Device.dynamicType;
			v50Device.controllerKey = v20Device.controllerKey;
			v50Device.controllerKeySpecified = v20Device.controllerKeySpecified;
			v50Device.key = v20Device.key;
			v50Device.unitNumber = v20Device.unitNumber;
			v50Device.unitNumberSpecified = v20Device.unitNumberSpecified;
			// Backing conversion throws for an unhandled backing type, which aborts the whole
			// device conversion; a null backing gives null.
			v50Device.backing = Vim50Helper.ConvertTo50(v20Device.backing);
			// Connection info is rebuilt field by field because the 2.0 and 5.0 connect-info
			// classes are different types. Only the three flags shown are carried over.
			if (v20Device.connectable != null)
			{
				v50Device.connectable = new VirtualDeviceConnectInfo();
				v50Device.connectable.allowGuestControl = v20Device.connectable.allowGuestControl;
				v50Device.connectable.connected = v20Device.connectable.connected;
				v50Device.connectable.startConnected = v20Device.connectable.startConnected;
			}
			else
				v50Device.connectable = null;
		}

		/// <summary>
		/// Dispatches on the three backing families, and the casts select the specific overloads
		/// below. Each of those throws for subtypes it does not know.
		/// </summary>
		private static Zalvitec.Vmware.Vim50.VirtualDeviceBackingInfo ConvertTo50(Zalvitec.Vmware.Vim20.VirtualDeviceBackingInfo v20Backing)
		{
			if (v20Backing != null)
			{
				if (v20Backing is Zalvitec.Vmware.Vim20.VirtualDeviceFileBackingInfo)
					return Vim50Helper.ConvertTo50((Zalvitec.Vmware.Vim20.VirtualDeviceFileBackingInfo)v20Backing);
				else if (v20Backing is Zalvitec.Vmware.Vim20.VirtualDeviceDeviceBackingInfo)
					return Vim50Helper.ConvertTo50((Zalvitec.Vmware.Vim20.VirtualDeviceDeviceBackingInfo)v20Backing);
				else if (v20Backing is Zalvitec.Vmware.Vim20.VirtualDeviceRemoteDeviceBackingInfo)
					return Vim50Helper.ConvertTo50((Zalvitec.Vmware.Vim20.VirtualDeviceRemoteDeviceBackingInfo)v20Backing);
				else
					throw new Exception("Unsupported device type");
			}
			// Reached only for a null backing, which the caller stores as a null backing.
			return null;
		}

		/// <summary>
		/// Handles five disk backing kinds, each with its own field set. For example, a FlatVer2
		/// backing also carries thin provisioning and write-through, while a RawDiskMappingVer1
		/// backing carries compatibility mode, deviceName and lunUuid instead of split.
		/// </summary>
		private static Zalvitec.Vmware.Vim50.VirtualDeviceFileBackingInfo ConvertTo50(Zalvitec.Vmware.Vim20.VirtualDeviceFileBackingInfo v20Backing)
		{
			Zalvitec.Vmware.Vim50.VirtualDeviceFileBackingInfo v50Backing = null;
			if (v20Backing is Zalvitec.Vmware.Vim20.VirtualDiskFlatVer1BackingInfo)
			{
				Zalvitec.Vmware.Vim50.VirtualDiskFlatVer1BackingInfo v50TempBacking = new Zalvitec.Vmware.Vim50.VirtualDiskFlatVer1BackingInfo();
				Zalvitec.Vmware.Vim20.VirtualDiskFlatVer1BackingInfo v20TempBacking = (Zalvitec.Vmware.Vim20.VirtualDiskFlatVer1BackingInfo)v20Backing;
				v50TempBacking.diskMode = v20TempBacking.diskMode;
				v50TempBacking.split = v20TempBacking.split;
				v50TempBacking.splitSpecified = v20TempBacking.splitSpecified;
				v50Backing = v50TempBacking;
			}
			else if (v20Backing is Zalvitec.Vmware.Vim20.VirtualDiskFlatVer2BackingInfo)
			{
				var v50TempBacking = new VirtualDiskFlatVer2BackingInfo();
				var v20TempBacking = (Zalvitec.Vmware.Vim20.VirtualDiskFlatVer2BackingInfo)v20Backing;
				v50TempBacking.diskMode = v20TempBacking.diskMode;
				v50TempBacking.split = v20TempBacking.split;
				v50TempBacking.splitSpecified = v20TempBacking.splitSpecified;
				v50TempBacking.thinProvisioned = v20TempBacking.thinProvisioned;
				v50TempBacking.thinProvisionedSpecified = v20TempBacking.thinProvisionedSpecified;
				v50TempBacking.writeThrough = v20TempBacking.writeThrough;
				v50TempBacking.writeThroughSpecified = v20TempBacking.writeThroughSpecified;
				v50Backing = v50TempBacking;
			}
			else if (v20Backing is Zalvitec.Vmware.Vim20.VirtualDiskRawDiskMappingVer1BackingInfo)
			{
				VirtualDiskRawDiskMappingVer1BackingInfo v50TempBacking = new VirtualDiskRawDiskMappingVer1BackingInfo();
				Zalvitec.Vmware.Vim20.VirtualDiskRawDiskMappingVer1BackingInfo v20TempBacking = (Zalvitec.Vmware.Vim20.VirtualDiskRawDiskMappingVer1BackingInfo)v20Backing;
				v50TempBacking.compatibilityMode = v20TempBacking.compatibilityMode;
				v50TempBacking.deviceName = v20TempBacking.deviceName;
				v50TempBacking.diskMode = v20TempBacking.diskMode;
				v50TempBacking.lunUuid = v20TempBacking.lunUuid;
				v50Backing = v50TempBacking;
			}
			else if (v20Backing is Zalvitec.Vmware.Vim20.VirtualDiskSparseVer1BackingInfo)
			{
				Zalvitec.Vmware.Vim50.VirtualDiskSparseVer1BackingInfo v50TempBacking = new Zalvitec.Vmware.Vim50.VirtualDiskSparseVer1BackingInfo();
				Zalvitec.Vmware.Vim20.VirtualDiskSparseVer1BackingInfo v20TempBacking = (Zalvitec.Vmware.Vim20.VirtualDiskSparseVer1BackingInfo)v20Backing;
				v50TempBacking.diskMode = v20TempBacking.diskMode;
				v50TempBacking.spaceUsedInKB = v20TempBacking.spaceUsedInKB;
				v50TempBacking.spaceUsedInKBSpecified = v20TempBacking.spaceUsedInKBSpecified;
				v50TempBacking.split = v20TempBacking.split;
				v50TempBacking.splitSpecified = v20TempBacking.splitSpecified;
				v50TempBacking.writeThrough = v20TempBacking.writeThrough;
				v50TempBacking.writeThroughSpecified = v20TempBacking.writeThroughSpecified;
				v50Backing = v50TempBacking;
			}
			else if (v20Backing is Zalvitec.Vmware.Vim20.VirtualDiskSparseVer2BackingInfo)
			{
				VirtualDiskSparseVer2BackingInfo v50TempBacking = new VirtualDiskSparseVer2BackingInfo();
				Zalvitec.Vmware.Vim20.VirtualDiskSparseVer2BackingInfo v20TempBacking = (Zalvitec.Vmware.Vim20.VirtualDiskSparseVer2BackingInfo)v20Backing;
				v50TempBacking.diskMode = v20TempBacking.diskMode;
				v50TempBacking.spaceUsedInKB = v20TempBacking.spaceUsedInKB;
				v50TempBacking.spaceUsedInKBSpecified = v20TempBacking.spaceUsedInKBSpecified;
				v50TempBacking.split = v20TempBacking.split;
				v50TempBacking.splitSpecified = v20TempBacking.splitSpecified;
				v50TempBacking.writeThrough = v20TempBacking.writeThrough;
				v50TempBacking.writeThroughSpecified = v20TempBacking.writeThroughSpecified;
				v50Backing = v50TempBacking;
			}
			// File name and datastore are common to all file backings, so they are set once after
			// the kind-specific copy.
			if (v50Backing != null)
			{
				v50Backing.fileName = v20Backing.fileName;
				// When the 2.0 backing has no datastore, the 5.0 datastore is not assigned and
				// keeps the value the new object started with.
				if (v20Backing.datastore != null)
				{
					// The datastore reference is recreated as a 5.0 ManagedObjectReference from
					// its type and Value, since the two reference classes are distinct types.
					v50Backing.datastore = new ManagedObjectReference();
					v50Backing.datastore.type = v20Backing.datastore.type;
					v50Backing.datastore.Value = v20Backing.datastore.Value;
				}
				return v50Backing;
			}
			else
				throw new Exception("Unsupported device type");
		}

		/// <summary>
		/// Covers pointing-device and network backings only, and deviceName is copied for both. The
		/// network reference is rebuilt from its type and Value in the same way as the datastore
		/// reference.
		/// </summary>
		private static Zalvitec.Vmware.Vim50.VirtualDeviceDeviceBackingInfo ConvertTo50(Zalvitec.Vmware.Vim20.VirtualDeviceDeviceBackingInfo v20Backing)
		{
			Zalvitec.Vmware.Vim50.VirtualDeviceDeviceBackingInfo v50Backing = null;
			if (v20Backing is Zalvitec.Vmware.Vim20.VirtualPointingDeviceDeviceBackingInfo)
			{
				VirtualPointingDeviceDeviceBackingInfo v50TempBacking = new VirtualPointingDeviceDeviceBackingInfo();
				Zalvitec.Vmware.Vim20.VirtualPointingDeviceDeviceBackingInfo v20TempBacking = (Zalvitec.Vmware.Vim20.VirtualPointingDeviceDeviceBackingInfo)v20Backing;
				v50TempBacking.hostPointingDevice = v20TempBacking.hostPointingDevice;
				v50Backing = v50TempBacking;
			}
			else if (v20Backing is Zalvitec.Vmware.Vim20.VirtualEthernetCardNetworkBackingInfo)
			{
				VirtualEthernetCardNetworkBackingInfo v50TempBacking = new VirtualEthernetCardNetworkBackingInfo();
				Zalvitec.Vmware.Vim20.VirtualEthernetCardNetworkBackingInfo v20TempBacking = (Zalvitec.Vmware.Vim20.VirtualEthernetCardNetworkBackingInfo)v20Backing;
				v50TempBacking.network = new ManagedObjectReference();
				v50TempBacking.network.type = v20TempBacking.network.type;
				v50TempBacking.network.Value = v20TempBacking.network.Value;
				v50Backing = v50TempBacking;
			}
			if (v50Backing != null)
			{
				v50Backing.deviceName = v20Backing.deviceName;
				return v50Backing;
			}
			else
				throw new Exception("Unsupported device type");
		}

		/// <summary>
		/// Floppy remote backings copy only deviceName, and CD-ROM passthrough backings also copy
		/// the exclusive flag. Any other remote backing throws.
		/// </summary>
		private static Zalvitec.Vmware.Vim50.VirtualDeviceRemoteDeviceBackingInfo ConvertTo50(Zalvitec.Vmware.Vim20.VirtualDeviceRemoteDeviceBackingInfo v20Backing)
		{
			Zalvitec.Vmware.Vim50.VirtualDeviceRemoteDeviceBackingInfo v50Backing = null;
			if (v20Backing is Zalvitec.Vmware.Vim20.VirtualFloppyRemoteDeviceBackingInfo)
				v50Backing = new VirtualFloppyRemoteDeviceBackingInfo();
			else if (v20Backing is Zalvitec.Vmware.Vim20.VirtualCdromRemotePassthroughBackingInfo)
			{
				VirtualCdromRemotePassthroughBackingInfo v50TempBacking = new VirtualCdromRemotePassthroughBackingInfo();
				Zalvitec.Vmware.Vim20.VirtualCdromRemotePassthroughBackingInfo v20TempBacking = (Zalvitec.Vmware.Vim20.VirtualCdromRemotePassthroughBackingInfo)v20Backing;
				v50TempBacking.exclusive = v20TempBacking.exclusive;
				v50Backing = v50TempBacking;
			}
			if (v50Backing != null)
			{
				v50Backing.deviceName = v20Backing.deviceName;
				return v50Backing;
			}
			else
				throw new Exception("Unsupported device type");
		}
		#endregion
		#region ResourceConfigSpec

		/// <summary>
		/// Convert from a 2.0 API <code>ResourceAllocationInfo</code> object to a
		/// 5.0 API <code>ResourceAllocationInfo</code> object.
		/// </summary>
		public static Zalvitec.Vmware.Vim50.ResourceAllocationInfo ConvertTo50(Zalvitec.Vmware.Vim20.ResourceAllocationInfo v20ResourceAllocationInfo)
		{
			// Each limit, reservation and expandable flag is copied with its Specified flag, so
			// values unset in 2.0 stay unset in 5.0.
			Zalvitec.Vmware.Vim50.ResourceAllocationInfo v50ResourceAllocationInfo = new Zalvitec.Vmware.Vim50.ResourceAllocationInfo();
			v50ResourceAllocationInfo.expandableReservation = v20ResourceAllocationInfo.expandableReservation;
			v50ResourceAllocationInfo.expandableReservationSpecified = v20ResourceAllocationInfo.expandableReservationSpecified;
			v50ResourceAllocationInfo.limit = v20ResourceAllocationInfo.limit;
			v50ResourceAllocationInfo.limitSpecified = v20ResourceAllocationInfo.limitSpecified;
			v50ResourceAllocationInfo.reservation = v20ResourceAllocationInfo.reservation;
			v50ResourceAllocationInfo.reservationSpecified = v20ResourceAllocationInfo.reservationSpecified;
			// Null shares yield null shares through the overload below.
			v50ResourceAllocationInfo.shares = Vim50Helper.ConvertTo50(v20ResourceAllocationInfo.shares);
			return v50ResourceAllocationInfo;
		}

		/// <summary>
		/// A null input returns null so callers can pass optional shares straight through.
		/// </summary>
		private static Zalvitec.Vmware.Vim50.SharesInfo ConvertTo50(Zalvitec.Vmware.Vim20.SharesInfo v20SharesInfo)
		{
			if (v20SharesInfo == null)
				return null;
			Zalvitec.Vmware.Vim50.SharesInfo v50SharesInfo = new Zalvitec.Vmware.Vim50.SharesInfo();
			v50SharesInfo.shares = v20SharesInfo.shares;
			// There is no default case, so an unlisted level leaves level at the value the new 5.0
			// object starts with. The numeric shares count is copied in every case.
			switch(v20SharesInfo.level)
			{
				case Zalvitec.Vmware.Vim20.SharesLevel.low:
					v50SharesInfo.level = SharesLevel.low;
					break;
				case Zalvitec.Vmware.Vim20.SharesLevel.normal:
					v50SharesInfo.level = SharesLevel.normal;
					break;
				case Zalvitec.Vmware.Vim20.SharesLevel.high:
					v50SharesInfo.level = SharesLevel.high;
					break;
				case Zalvitec.Vmware.Vim20.SharesLevel.custom:
					v50SharesInfo.level = SharesLevel.custom;
					break;
			}
			return v50SharesInfo;
		}
		#endregion
	}
}
