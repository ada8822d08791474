/*
 * Converts 2.0 virtual device config specs and resource allocation settings into newly built 4.0
 * objects of the same shape. The public spec converter picks a per-device converter by the
 * device's runtime type. Each of those builds the matching 4.0 subtype, copies its own fields,
 * then calls the shared base-device converter, which copies keys, unit numbers, dynamic properties
 * and connect info and passes the backing to a backing dispatcher. Enum values are mapped by their
 * numeric value in the 2.0 enum, not by name. Any device, controller, network card or backing
 * subtype not listed raises an Exception with the message "Unsupported device type".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using v20 = Zalvitec.Vmware.Vim20;

namespace Zalvitec.Vmware.Vim
{
    /// <summary>
    /// Helper methods to convert 2.0 calls to 4.0
    /// </summary>
    public static class Vim40Helper
    {
        /// <summary>
        /// Builds a new 4.0 spec from a 2.0 spec, so the input itself must not be null. The first
        /// branch whose is-check matches decides which 4.0 device type is created. A null device
        /// matches no branch and ends in the exception below.
        /// </summary>
        public static Zalvitec.Vmware.Vim40.VirtualDeviceConfigSpec ConvertTo40(v20.VirtualDeviceConfigSpec v20DeviceSpec)
        {
            Vim40.VirtualDeviceConfigSpec config = new Vim40.VirtualDeviceConfigSpec();

            // Convert Device
            if (v20DeviceSpec.device is v20.VirtualDisk)
            {
                // Need to return device as VirtualDisk
                config.device = ConvertTo40((v20.VirtualDisk)v20DeviceSpec.device);
            }
            else if (v20DeviceSpec.device is v20.VirtualMachineVideoCard)
            {
                config.device = ConvertTo40((v20.VirtualMachineVideoCard)v20DeviceSpec.device);
            }
            else if (v20DeviceSpec.device is v20.VirtualController)
            {
                config.device = ConvertTo40((v20.VirtualController)v20DeviceSpec.device);
            }
            else if (v20DeviceSpec.device is v20.VirtualEthernetCard)
            {
                config.device = ConvertTo40((v20.VirtualEthernetCard)v20DeviceSpec.device);
            }
            else if (v20DeviceSpec.device is v20.VirtualKeyboard)
            {
                // Keyboard, pointing device, floppy and CD-ROM get an empty 4.0 object of the same
                // kind. Only the base device fields, the backing and the connect info are copied
                // into it, and no type-specific fields are set here.
                config.device = new Vim40.VirtualKeyboard();
                ConvertTo40(v20DeviceSpec.device, config.device);
            }
            else if (v20DeviceSpec.device is v20.VirtualPointingDevice)
            {
                config.device = new Vim40.VirtualPointingDevice();
                ConvertTo40(v20DeviceSpec.device, config.device);
            }
            else if (v20DeviceSpec.device is v20.VirtualFloppy)
            {
                config.device = new Vim40.VirtualFloppy();
                ConvertTo40(v20DeviceSpec.device, config.device);
            }
            else if (v20DeviceSpec.device is v20.VirtualCdrom)
            {
                config.device = new Vim40.VirtualCdrom();
                ConvertTo40(v20DeviceSpec.device, config.device);
            }
            else
            {
                // Reached for a null device as well as for any device type not tested above.
                throw new Exception("Unsupported device type");
            }

            // Set FileOperation
            if (v20DeviceSpec.fileOperationSpecified)
            {
                // The flag is raised only when the 2.0 spec had a file operation; otherwise
                // fileOperation is not assigned here.
                config.fileOperationSpecified = true;

                // create is assigned first so that a numeric value outside 0 to 2 still leaves a
                // defined operation. For example, 1 maps to destroy, while 7 would stay create.
                config.fileOperation = Vim40.VirtualDeviceConfigSpecFileOperation.create;
                // The cast to int maps by numeric value, so this relies on the 2.0 create, destroy
                // and replace members having the values 0, 1 and 2.
                switch ((int)v20DeviceSpec.fileOperation)
                {
                    case 0:
                        config.fileOperation = Vim40.VirtualDeviceConfigSpecFileOperation.create;
                        break;
                    case 1:
                        config.fileOperation = Vim40.VirtualDeviceConfigSpecFileOperation.destroy;
                        break;
                    case 2:
                        config.fileOperation = Vim40.VirtualDeviceConfigSpecFileOperation.replace;
                        break;
                }

            }

            // Set Operation
            if (v20DeviceSpec.operationSpecified)
            {
                config.operationSpecified = true;

                // This follows the same pattern as the file operation: add is the fallback, and 0,
                // 1 and 2 map to add, remove and edit. For example, a 2.0 operation with value 2
                // becomes edit.
                config.operation = Vim40.VirtualDeviceConfigSpecOperation.add;
                switch ((int)v20DeviceSpec.operation)
                {
                    case 0:
                        config.operation = Vim40.VirtualDeviceConfigSpecOperation.add;
                        break;
                    case 1:
                        config.operation = Vim40.VirtualDeviceConfigSpecOperation.remove;
                        break;
                    case 2:
                        config.operation = Vim40.VirtualDeviceConfigSpecOperation.edit;
                        break;
                }

            }

            return config;
        }

        #region VirtualDevices

        /// <summary>
        /// Copies the capacity and, when present, the shares through the shares converter, so a
        /// null shares value stays null. The base fields, including the disk backing, are copied
        /// last.
        /// </summary>
        private static Vim40.VirtualDisk ConvertTo40(v20.VirtualDisk v20Disk)
        {
            Vim40.VirtualDisk virtualDisk = new Vim40.VirtualDisk();
            virtualDisk.capacityInKB = v20Disk.capacityInKB;
            virtualDisk.shares = v20Disk.shares != null ? ConvertTo40(v20Disk.shares) : null;
            ConvertTo40(v20Disk, virtualDisk);

            return virtualDisk;
        }

        /// <summary>
        /// Copies the video RAM size together with its specified flag, so the field keeps the same
        /// presence state it had in the 2.0 object.
        /// </summary>
        private static Vim40.VirtualMachineVideoCard ConvertTo40(v20.VirtualMachineVideoCard v20VideoCard)
        {
            Vim40.VirtualMachineVideoCard virtualVideoCard = new Vim40.VirtualMachineVideoCard();
            virtualVideoCard.videoRamSizeInKBSpecified = v20VideoCard.videoRamSizeInKBSpecified;
            virtualVideoCard.videoRamSizeInKB = v20VideoCard.videoRamSizeInKB;

            ConvertTo40(v20VideoCard, virtualVideoCard);
            return virtualVideoCard;
        }

        /// <summary>
        /// Picks the 4.0 controller class from the 2.0 runtime type, fills the type-specific
        /// fields, then copies the bus number, device and base fields. For example, a 2.0 LSI Logic
        /// controller whose sharedBus has value 2 becomes a 4.0 VirtualLsiLogicController with
        /// sharedBus set to virtualSharing. Types not listed leave controller null and end in the
        /// exception below.
        /// </summary>
        private static Vim40.VirtualController ConvertTo40(v20.VirtualController v20Controller)
        {
            Vim40.VirtualController controller = null;

            // SubType
            if (v20Controller is v20.VirtualSCSIController)
            {
                Vim40.VirtualSCSIController scsiController = null;

                // The specific SCSI kinds are tested inside the SCSI branch. Any other SCSI
                // controller falls through to a plain 4.0 VirtualSCSIController.
                if (v20Controller is v20.VirtualLsiLogicController)
                {
                    scsiController = new Vim40.VirtualLsiLogicController();
                }
                else if (v20Controller is v20.VirtualBusLogicController)
                {
                    scsiController = new Vim40.VirtualBusLogicController();
                }
                else
                {
                    // VirtualSCSIController
                    scsiController = new Vim40.VirtualSCSIController();
                }

                v20.VirtualSCSIController v20scsi = (v20.VirtualSCSIController)v20Controller;

                scsiController.hotAddRemove = v20scsi.hotAddRemove;
                scsiController.hotAddRemoveSpecified = v20scsi.hotAddRemoveSpecified;

                scsiController.scsiCtlrUnitNumber = v20scsi.scsiCtlrUnitNumber;
                scsiController.scsiCtlrUnitNumberSpecified = v20scsi.scsiCtlrUnitNumberSpecified;

                // noSharing is set first, so a numeric value other than 0, 1 or 2 still yields
                // noSharing. No specified flag is copied for sharedBus.
                scsiController.sharedBus = Vim40.VirtualSCSISharing.noSharing;
                switch ((int)v20scsi.sharedBus)
                {
                    case 0:
                        scsiController.sharedBus = Vim40.VirtualSCSISharing.noSharing;
                        break;
                    case 1:
                        scsiController.sharedBus = Vim40.VirtualSCSISharing.physicalSharing;
                        break;
                    case 2:
                        scsiController.sharedBus = Vim40.VirtualSCSISharing.virtualSharing;
                        break;
                }

                controller = scsiController;
            }

            else if (v20Controller is v20.VirtualUSBController)
            {
                Vim40.VirtualUSBController usbController = new Vim40.VirtualUSBController();

                v20.VirtualUSBController v20usb = (v20.VirtualUSBController)v20Controller;
                // autoConnectDevices is copied with its specified flag, so a value absent in 2.0
                // stays absent in 4.0.
                usbController.autoConnectDevices = v20usb.autoConnectDevices;
                usbController.autoConnectDevicesSpecified = v20usb.autoConnectDevicesSpecified;

                controller = usbController;
            }
            else if (v20Controller is v20.VirtualIDEController)
            {
                // IDE, PCI, PS2 and SIO controllers have no type-specific fields copied; they
                // receive only the common controller and base device fields below.
                controller = new Vim40.VirtualIDEController();
            }
            else if (v20Controller is v20.VirtualPCIController)
            {
                controller = new Vim40.VirtualPCIController();
            }
            else if (v20Controller is v20.VirtualPS2Controller)
            {
                controller = new Vim40.VirtualPS2Controller();
            }
            else if (v20Controller is v20.VirtualSIOController)
            {
                controller = new Vim40.VirtualSIOController();
            }

            // Convert
            if (controller != null)
            {
                controller.busNumber = v20Controller.busNumber;
                // device is assigned directly from the 2.0 controller, with no per-element
                // conversion.
                controller.device = v20Controller.device;
                ConvertTo40(v20Controller, controller);
                return controller;
            }

            // Reached only when controller stayed null, meaning the 2.0 controller matched none of
            // the listed types.
            throw new Exception("Unsupported device type");
        }

        /// <summary>
        /// Only E1000, PCNet32 and Vmxnet cards are converted, and any other 2.0 Ethernet card type
        /// throws. The address type, MAC address and wake-on-LAN setting with its specified flag
        /// are carried over before the base fields.
        /// </summary>
        private static Vim40.VirtualEthernetCard ConvertTo40(v20.VirtualEthernetCard v20EthernetCard)
        {
            Vim40.VirtualEthernetCard ethernetCard = null;

            // SubType
            if (v20EthernetCard is v20.VirtualE1000)
            {
                ethernetCard = new Vim40.VirtualE1000();
            }
            else if (v20EthernetCard is v20.VirtualPCNet32)
            {
                ethernetCard = new Vim40.VirtualPCNet32();
            }
            else if (v20EthernetCard is v20.VirtualVmxnet)
            {
                ethernetCard = new Vim40.VirtualVmxnet();
            }

            // Convert Ethernet card.
            if (ethernetCard != null)
            {
                ethernetCard.addressType = v20EthernetCard.addressType;
                ethernetCard.macAddress = v20EthernetCard.macAddress;
                ethernetCard.wakeOnLanEnabled = v20EthernetCard.wakeOnLanEnabled;
                ethernetCard.wakeOnLanEnabledSpecified = v20EthernetCard.wakeOnLanEnabledSpecified;

                ConvertTo40(v20EthernetCard, ethernetCard);
                return ethernetCard;
            }

            throw new Exception("Unsupported device type");
        }

        #endregion

        #region Device Base

        /// <summary>
        /// Copies the fields shared by all devices into a 4.0 device that already exists; each
        /// per-device converter calls this after setting its own fields. Dynamic properties are
        /// rebuilt one by one as new 4.0 objects with the same name and value. A null array stays
        /// null, and an empty array becomes an empty array.
        /// </summary>
        private static void ConvertTo40(v20.VirtualDevice v20Device, Vim40.VirtualDevice v40Device)
        {
            // Convert DynamicProperties

            List<Vim40.DynamicProperty> v40DynamicProperties = new List<Vim40.DynamicProperty>();

            if (v20Device.dynamicProperty != null)
            {
                // Convert properties
                foreach (v20.DynamicProperty property in v20Device.dynamicProperty)
                {
                    Vim40.DynamicProperty v40DynamicProperty = new Vim40.DynamicProperty();
                    v40DynamicProperty.name = property.name;
                    v40DynamicProperty.val = property.val;

                    v40DynamicProperties.Add(v40DynamicProperty);
                }

                v40Device.dynamicProperty = v40DynamicProperties.ToArray();
            }
            else
            {
                v40Device.dynamicProperty = null;
            }

            // Convert DynamicType
            v40Device.dynamicType = v20Device.dynamicType;

            // Set fields
            v40Device.controllerKey = v20Device.controllerKey;
            // controllerKey and unitNumber are copied with their specified flags, while key has
            // none.
            v40Device.controllerKeySpecified = v20Device.controllerKeySpecified;
            v40Device.key = v20Device.key;

            v40Device.unitNumber = v20Device.unitNumber;
            v40Device.unitNumberSpecified = v20Device.unitNumberSpecified;

            // Convert backing
            v40Device.backing = ConvertTo40(v20Device.backing);

            // Convert Connectable
            if (v20Device.connectable != null)
            {
                // A new connect-info object is built field by field. A null connectable in 2.0
                // stays null in 4.0.
                v40Device.connectable = new Vim40.VirtualDeviceConnectInfo();
                v40Device.connectable.allowGuestControl = v20Device.connectable.allowGuestControl;
                v40Device.connectable.connected = v20Device.connectable.connected;
                v40Device.connectable.startConnected = v20Device.connectable.startConnected;
            }
            else
            {
                v40Device.connectable = null;
            }
        }

        /// <summary>
        /// Dispatches a backing to the file, device or remote-device converter by its runtime type.
        /// A null backing returns null, so devices without a backing still convert. A non-null
        /// backing of any other kind throws.
        /// </summary>
        private static Vim40.VirtualDeviceBackingInfo ConvertTo40(v20.VirtualDeviceBackingInfo v20Backing)
        {
            // Check for null
            if (v20Backing != null)
            {
                if (v20Backing is v20.VirtualDeviceFileBackingInfo)
                {
                    return ConvertTo40((v20.VirtualDeviceFileBackingInfo)v20Backing);
                }
                else if (v20Backing is v20.VirtualDeviceDeviceBackingInfo)
                {
                    return ConvertTo40((v20.VirtualDeviceDeviceBackingInfo)v20Backing);
                }
                else if (v20Backing is v20.VirtualDeviceRemoteDeviceBackingInfo)
                {
                    return ConvertTo40((v20.VirtualDeviceRemoteDeviceBackingInfo)v20Backing);
                }

                throw new Exception("Unsupported device type");
            }

            return null;
        }

        #region File Backing

        /// <summary>
        /// Creates the 4.0 disk backing that matches one of five 2.0 disk backing types and copies
        /// its type-specific fields, then sets fileName and datastore. Any other file backing kind
        /// leaves fileBacking null and throws below.
        /// </summary>
        private static Vim40.VirtualDeviceFileBackingInfo ConvertTo40(v20.VirtualDeviceFileBackingInfo v20Backing)
        {
            Vim40.VirtualDeviceFileBackingInfo fileBacking = null;

            // SubType
            if (v20Backing is v20.VirtualDiskFlatVer1BackingInfo)
            {
                v20.VirtualDiskFlatVer1BackingInfo v20FlatVer1 = (v20.VirtualDiskFlatVer1BackingInfo)v20Backing;
                Vim40.VirtualDiskFlatVer1BackingInfo flatVer1 = new Vim40.VirtualDiskFlatVer1BackingInfo();
                flatVer1.diskMode = v20FlatVer1.diskMode;
                flatVer1.split = v20FlatVer1.split;
                flatVer1.splitSpecified = v20FlatVer1.splitSpecified;

                fileBacking = flatVer1;

            }
            else if (v20Backing is v20.VirtualDiskFlatVer2BackingInfo)
            {
                v20.VirtualDiskFlatVer2BackingInfo v20FlatVer2 = (v20.VirtualDiskFlatVer2BackingInfo)v20Backing;
                Vim40.VirtualDiskFlatVer2BackingInfo flatVer2 = new Vim40.VirtualDiskFlatVer2BackingInfo();
                flatVer2.diskMode = v20FlatVer2.diskMode;
                flatVer2.split = v20FlatVer2.split;
                flatVer2.splitSpecified = v20FlatVer2.splitSpecified;
                flatVer2.thinProvisioned = v20FlatVer2.thinProvisioned;
                flatVer2.thinProvisionedSpecified = v20FlatVer2.thinProvisionedSpecified;
                flatVer2.writeThrough = v20FlatVer2.writeThrough;
                flatVer2.writeThroughSpecified = v20FlatVer2.writeThroughSpecified;

                fileBacking = flatVer2;

            }
            else if (v20Backing is v20.VirtualDiskRawDiskMappingVer1BackingInfo)
            {
                v20.VirtualDiskRawDiskMappingVer1BackingInfo v20RawDisk = (v20.VirtualDiskRawDiskMappingVer1BackingInfo)v20Backing;
                Vim40.VirtualDiskRawDiskMappingVer1BackingInfo rawDisk = new Vim40.VirtualDiskRawDiskMappingVer1BackingInfo();
                // The raw disk mapping copies the compatibility mode, device name, disk mode and
                // LUN id, but no split or write-through flags.
                rawDisk.compatibilityMode = v20RawDisk.compatibilityMode;
                rawDisk.deviceName = v20RawDisk.deviceName;
                rawDisk.diskMode = v20RawDisk.diskMode;
                rawDisk.lunUuid = v20RawDisk.lunUuid;

                fileBacking = rawDisk;

            }
            else if (v20Backing is v20.VirtualDiskSparseVer1BackingInfo)
            {
                v20.VirtualDiskSparseVer1BackingInfo v20SparseVer1 = (v20.VirtualDiskSparseVer1BackingInfo)v20Backing;
                Vim40.VirtualDiskSparseVer1BackingInfo sparseVer1 = new Vim40.VirtualDiskSparseVer1BackingInfo();
                sparseVer1.diskMode = v20SparseVer1.diskMode;
                sparseVer1.spaceUsedInKB = v20SparseVer1.spaceUsedInKB;
                sparseVer1.spaceUsedInKBSpecified = v20SparseVer1.spaceUsedInKBSpecified;
                sparseVer1.split = v20SparseVer1.split;
                sparseVer1.splitSpecified = v20SparseVer1.splitSpecified;
                sparseVer1.writeThrough = v20SparseVer1.writeThrough;
                sparseVer1.writeThroughSpecified = v20SparseVer1.writeThroughSpecified;

                fileBacking = sparseVer1;

            }
            else if (v20Backing is v20.VirtualDiskSparseVer2BackingInfo)
            {
                v20.VirtualDiskSparseVer2BackingInfo v20SparseVer2 = (v20.VirtualDiskSparseVer2BackingInfo)v20Backing;
                Vim40.VirtualDiskSparseVer2BackingInfo sparseVer2 = new Vim40.VirtualDiskSparseVer2BackingInfo();
                sparseVer2.diskMode = v20SparseVer2.diskMode;
                sparseVer2.spaceUsedInKB = v20SparseVer2.spaceUsedInKB;
                sparseVer2.spaceUsedInKBSpecified = v20SparseVer2.spaceUsedInKBSpecified;
                sparseVer2.split = v20SparseVer2.split;
                sparseVer2.splitSpecified = v20SparseVer2.splitSpecified;
                sparseVer2.writeThrough = v20SparseVer2.writeThrough;
                sparseVer2.writeThroughSpecified = v20SparseVer2.writeThroughSpecified;

                fileBacking = sparseVer2;
            }


            // Convert base
            if (fileBacking != null)
            {
                fileBacking.fileName = v20Backing.fileName;
                // The datastore reference is rebuilt as a new 4.0 reference with the same type and
                // value. When the 2.0 datastore is null, datastore is not assigned and keeps the
                // new object's default.
                if (v20Backing.datastore != null)
                {
                    fileBacking.datastore = new Vim40.ManagedObjectReference();
                    fileBacking.datastore.type = v20Backing.datastore.type;
                    fileBacking.datastore.Value = v20Backing.datastore.Value;
                }
                return fileBacking;
            }

            throw new Exception("Unsupported device type");
        }

        #endregion


        #region Device Backing

        /// <summary>
        /// Handles pointing-device and Ethernet network backings, then copies deviceName. Any other
        /// device backing kind throws.
        /// </summary>
        private static Vim40.VirtualDeviceDeviceBackingInfo ConvertTo40(v20.VirtualDeviceDeviceBackingInfo v20Backing)
        {
            Vim40.VirtualDeviceDeviceBackingInfo deviceBacking = null;

            // SubType
            if (v20Backing is v20.VirtualPointingDeviceDeviceBackingInfo)
            {
                v20.VirtualPointingDeviceDeviceBackingInfo v20PointingDevice = (v20.VirtualPointingDeviceDeviceBackingInfo)v20Backing;
                Vim40.VirtualPointingDeviceDeviceBackingInfo pointingDevice = new Vim40.VirtualPointingDeviceDeviceBackingInfo();
                pointingDevice.hostPointingDevice = v20PointingDevice.hostPointingDevice;
                deviceBacking = pointingDevice;

            }
            else if (v20Backing is v20.VirtualEthernetCardNetworkBackingInfo)
            {
                v20.VirtualEthernetCardNetworkBackingInfo v20Ethernet = (v20.VirtualEthernetCardNetworkBackingInfo)v20Backing;
                Vim40.VirtualEthernetCardNetworkBackingInfo ethernet = new Vim40.VirtualEthernetCardNetworkBackingInfo();
                // Requires a non-null network on the 2.0 backing, because its type and value are
                // read to fill a new 4.0 reference; a null network throws a
                // NullReferenceException.
                ethernet.network = new Vim40.ManagedObjectReference();
                ethernet.network.type = v20Ethernet.network.type;
                ethernet.network.Value = v20Ethernet.network.Value;
                deviceBacking = ethernet;

            }

            // Convert base
            if (deviceBacking != null)
            {
                deviceBacking.deviceName = v20Backing.deviceName;
                return deviceBacking;
            }

            throw new Exception("Unsupported device type");
        }

        #endregion

        #region Remote Device Backing

        /// <summary>
        /// Floppy remote backings get only deviceName, while CD-ROM remote passthrough backings
        /// also carry the exclusive flag. Other remote backing kinds throw.
        /// </summary>
        private static Vim40.VirtualDeviceRemoteDeviceBackingInfo ConvertTo40(v20.VirtualDeviceRemoteDeviceBackingInfo v20Backing)
        {
            Vim40.VirtualDeviceRemoteDeviceBackingInfo remoteBacking = null;

            // SubType
            if (v20Backing is v20.VirtualFloppyRemoteDeviceBackingInfo)
            {
                remoteBacking = new Vim40.VirtualFloppyRemoteDeviceBackingInfo();
            }
            else if (v20Backing is v20.VirtualCdromRemotePassthroughBackingInfo)
            {
                v20.VirtualCdromRemotePassthroughBackingInfo v20passthru = (v20.VirtualCdromRemotePassthroughBackingInfo)v20Backing;
                Vim40.VirtualCdromRemotePassthroughBackingInfo passthru = new Vim40.VirtualCdromRemotePassthroughBackingInfo();
                passthru.exclusive = v20passthru.exclusive;

                remoteBacking = passthru;

            }

            // Convert base
            if (remoteBacking != null)
            {
                remoteBacking.deviceName = v20Backing.deviceName;
                return remoteBacking;
            }

            throw new Exception("Unsupported device type");
        }

        #endregion

        #endregion



        #region Resource Allocation

        /// <summary>
        /// Public converter for resource allocation settings; the input must not be null. Each
        /// numeric field is copied with its specified flag, so an unset limit or reservation stays
        /// unset. Shares go through the shares converter unless they are null.
        /// </summary>
        public static Vim40.ResourceAllocationInfo ConvertTo40(v20.ResourceAllocationInfo v20ResourceAllocationInfo)
        {
            Vim40.ResourceAllocationInfo resourceAllocationInfo = new Vim40.ResourceAllocationInfo();
            resourceAllocationInfo.expandableReservation = v20ResourceAllocationInfo.expandableReservation;
            resourceAllocationInfo.expandableReservationSpecified = v20ResourceAllocationInfo.expandableReservationSpecified;
            resourceAllocationInfo.limit = v20ResourceAllocationInfo.limit;
            resourceAllocationInfo.limitSpecified = v20ResourceAllocationInfo.limitSpecified;
            resourceAllocationInfo.reservation = v20ResourceAllocationInfo.reservation;
            resourceAllocationInfo.reservationSpecified = v20ResourceAllocationInfo.reservationSpecified;
            resourceAllocationInfo.shares = v20ResourceAllocationInfo.shares != null ? ConvertTo40(v20ResourceAllocationInfo.shares) : null;

            return resourceAllocationInfo;
        }

        /// <summary>
        /// Copies the share count and maps the level by numeric value: 0 to low, 1 to normal, 2 to
        /// high and 3 to custom. Unlike the other enum mappings, there is no fallback assignment,
        /// so any other value leaves level at the 4.0 enum's default. For example, a 2.0 level with
        /// value 3 and shares 2000 becomes custom with shares 2000.
        /// </summary>
        private static Vim40.SharesInfo ConvertTo40(v20.SharesInfo v20SharesInfo)
        {
            Vim40.SharesInfo sharesInfo = new Vim40.SharesInfo();
            sharesInfo.shares = v20SharesInfo.shares;

            switch ((int)v20SharesInfo.level)
            {
                case 0:
                    sharesInfo.level = Vim40.SharesLevel.low;
                    break;
                case 1:
                    sharesInfo.level = Vim40.SharesLevel.normal;
                    break;
                case 2:
                    sharesInfo.level = Vim40.SharesLevel.high;
                    break;
                case 3:
                    sharesInfo.level = Vim40.SharesLevel.custom;
                    break;
            }

            return sharesInfo;
        }

        #endregion
    }
}
