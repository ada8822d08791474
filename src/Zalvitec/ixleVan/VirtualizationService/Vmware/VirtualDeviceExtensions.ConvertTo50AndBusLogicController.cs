/*
 * Converts virtual device objects between the generated API namespaces aliased Vim20, Vim40 and
 * Vim50. The two ConvertTo50 dispatchers take a device typed as its version's base VirtualDevice,
 * find its concrete type with a chain of is tests, and pass it to the matching type-specific
 * ConvertTo50 overload. This lets a caller upgrade a mixed list of devices without knowing each
 * element's type. The BusLogic controller region holds type-specific converters that build a new
 * object of the target version and fill it field by field, recursing into nested objects through
 * their own conversion overloads. No state is kept between calls, so the methods can be called in
 * any order.
 */
using Zalvitec.ixleVan.Exceptions.Facade;
using Vim20 = Zalvitec.Vmware.Vim20;
using Vim40 = Zalvitec.Vmware.Vim40;
using Vim50 = Zalvitec.Vmware.Vim50;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
    public static partial class VirtualDeviceExtensions
    {
        /// <summary>
        /// Upgrades any Vim20 device to its Vim50 form by runtime type. The cast in each branch
        /// makes overload resolution pick the type-specific ConvertTo50 at compile time; without it
        /// the call would bind back to this base-typed method and recurse.
        /// </summary>
        public static Vim50.VirtualDevice ConvertTo50(this Vim20.VirtualDevice virtualDevice) {
            // The first matching test wins, so if a listed type derives from one further down, its
            // branch must stay above the base's branch. For example, a BusLogic controller is
            // caught here and never falls through to the general SCSI controller branch below,
            // even if it is also a SCSI controller.
            if (virtualDevice is Vim20.VirtualBusLogicController) {
                return ((Vim20.VirtualBusLogicController)virtualDevice).ConvertTo50();
            }
            else if (virtualDevice is Vim20.VirtualIDEController) {
                return ((Vim20.VirtualIDEController)virtualDevice).ConvertTo50();
            }
            else if (virtualDevice is Vim20.VirtualLsiLogicController) {
                return ((Vim20.VirtualLsiLogicController)virtualDevice).ConvertTo50();
            }
            else if (virtualDevice is Vim20.VirtualPCIController) {
                return ((Vim20.VirtualPCIController)virtualDevice).ConvertTo50();
            }
            else if (virtualDevice is Vim20.VirtualPS2Controller) {
                return ((Vim20.VirtualPS2Controller)virtualDevice).ConvertTo50();
            }
            else if (virtualDevice is Vim20.VirtualSCSIController) {
                // Tested after the BusLogic and LsiLogic branches, so only SCSI controllers not
                // matched by a more specific earlier test are converted through this general
                // overload.
                return ((Vim20.VirtualSCSIController)virtualDevice).ConvertTo50();
            }
            else if (virtualDevice is Vim20.VirtualSIOController) {
                return ((Vim20.VirtualSIOController)virtualDevice).ConvertTo50();
            }
            else if (virtualDevice is Vim20.VirtualUSBController) {
                return ((Vim20.VirtualUSBController)virtualDevice).ConvertTo50();
            }
            else if (virtualDevice is Vim20.VirtualE1000) {
                return ((Vim20.VirtualE1000)virtualDevice).ConvertTo50();
            }
            else if (virtualDevice is Vim20.VirtualVmxnet) {
                return ((Vim20.VirtualVmxnet)virtualDevice).ConvertTo50();
            }
            else if (virtualDevice is Vim20.VirtualPCNet32) {
                return ((Vim20.VirtualPCNet32)virtualDevice).ConvertTo50();
            }
            else if (virtualDevice is Vim20.VirtualEnsoniq1371) {
                return ((Vim20.VirtualEnsoniq1371)virtualDevice).ConvertTo50();
            }
            else if (virtualDevice is Vim20.VirtualSoundBlaster16) {
                return ((Vim20.VirtualSoundBlaster16)virtualDevice).ConvertTo50();
            }
            else if (virtualDevice is Vim20.VirtualDisk) {
                // Disks, CD-ROMs and floppies each have their own branch, so the overload for each
                // kind decides how that kind's own fields are carried into Vim50.
                return ((Vim20.VirtualDisk)virtualDevice).ConvertTo50();
            }
            else if (virtualDevice is Vim20.VirtualCdrom) {
                return ((Vim20.VirtualCdrom)virtualDevice).ConvertTo50();
            }
            else if (virtualDevice is Vim20.VirtualFloppy) {
                return ((Vim20.VirtualFloppy)virtualDevice).ConvertTo50();
            }
            else if (virtualDevice is Vim20.VirtualKeyboard) {
                return ((Vim20.VirtualKeyboard)virtualDevice).ConvertTo50();
            }
            else if (virtualDevice is Vim20.VirtualMachineVideoCard) {
                return ((Vim20.VirtualMachineVideoCard)virtualDevice).ConvertTo50();
            }
            else if (virtualDevice is Vim20.VirtualParallelPort) {
                return ((Vim20.VirtualParallelPort)virtualDevice).ConvertTo50();
            }
            else if (virtualDevice is Vim20.VirtualSerialPort) {
                return ((Vim20.VirtualSerialPort)virtualDevice).ConvertTo50();
            }
            else if (virtualDevice is Vim20.VirtualUSB) {
                return ((Vim20.VirtualUSB)virtualDevice).ConvertTo50();
            }
            else if (virtualDevice is Vim20.VirtualSCSIPassthrough) {
                return ((Vim20.VirtualSCSIPassthrough)virtualDevice).ConvertTo50();
            }
            else if (virtualDevice is Vim20.VirtualPointingDevice) {
                // Last listed type for Vim20; any device class not named in this chain goes on to
                // the exception.
                return ((Vim20.VirtualPointingDevice)virtualDevice).ConvertTo50();
            }
            else {
                // An unlisted device type ends here, and the exception carries the type's full
                // name so the caller can see which class had no converter. A null argument fails
                // every is test and reaches GetType, which raises NullReferenceException instead.
                throw new VirtualDeviceException(virtualDevice.GetType().FullName);
            }
        }

        /// <summary>
        /// Same dispatch for Vim40 devices. Its list adds four types that the Vim20 chain does not
        /// have: ParaVirtualSCSIController, VirtualLsiLogicSASController, VirtualMachineVMCIDevice
        /// and VirtualMachineVMIROM. Otherwise it follows the same order and has the same fallback.
        /// </summary>
        public static Vim50.VirtualDevice ConvertTo50(this Vim40.VirtualDevice virtualDevice) {
            // The two SCSI controller kinds found only in Vim40 are tested first, ahead of the
            // general SCSI controller test further down, so the first-match rule sends them to
            // their own converters.
            if (virtualDevice is Vim40.ParaVirtualSCSIController) {
                return ((Vim40.ParaVirtualSCSIController)virtualDevice).ConvertTo50();
            }
            else if (virtualDevice is Vim40.VirtualLsiLogicSASController) {
                return ((Vim40.VirtualLsiLogicSASController)virtualDevice).ConvertTo50();
            }
            else if (virtualDevice is Vim40.VirtualBusLogicController) {
                return ((Vim40.VirtualBusLogicController)virtualDevice).ConvertTo50();
            }
            else if (virtualDevice is Vim40.VirtualIDEController) {
                return ((Vim40.VirtualIDEController)virtualDevice).ConvertTo50();
            }
            else if (virtualDevice is Vim40.VirtualLsiLogicController) {
                return ((Vim40.VirtualLsiLogicController)virtualDevice).ConvertTo50();
            }
            else if (virtualDevice is Vim40.VirtualPCIController) {
                return ((Vim40.VirtualPCIController)virtualDevice).ConvertTo50();
            }
            else if (virtualDevice is Vim40.VirtualPS2Controller) {
                return ((Vim40.VirtualPS2Controller)virtualDevice).ConvertTo50();
            }
            else if (virtualDevice is Vim40.VirtualSCSIController) {
                return ((Vim40.VirtualSCSIController)virtualDevice).ConvertTo50();
            }
            else if (virtualDevice is Vim40.VirtualSIOController) {
                return ((Vim40.VirtualSIOController)virtualDevice).ConvertTo50();
            }
            else if (virtualDevice is Vim40.VirtualUSBController) {
                return ((Vim40.VirtualUSBController)virtualDevice).ConvertTo50();
            }
            else if (virtualDevice is Vim40.VirtualE1000) {
                return ((Vim40.VirtualE1000)virtualDevice).ConvertTo50();
            }
            else if (virtualDevice is Vim40.VirtualVmxnet) {
                return ((Vim40.VirtualVmxnet)virtualDevice).ConvertTo50();
            }
            else if (virtualDevice is Vim40.VirtualPCNet32) {
                return ((Vim40.VirtualPCNet32)virtualDevice).ConvertTo50();
            }
            else if (virtualDevice is Vim40.VirtualEnsoniq1371) {
                return ((Vim40.VirtualEnsoniq1371)virtualDevice).ConvertTo50();
            }
            else if (virtualDevice is Vim40.VirtualSoundBlaster16) {
                return ((Vim40.VirtualSoundBlaster16)virtualDevice).ConvertTo50();
            }
            else if (virtualDevice is Vim40.VirtualDisk) {
                return ((Vim40.VirtualDisk)virtualDevice).ConvertTo50();
            }
            else if (virtualDevice is Vim40.VirtualCdrom) {
                return ((Vim40.VirtualCdrom)virtualDevice).ConvertTo50();
            }
            else if (virtualDevice is Vim40.VirtualFloppy) {
                return ((Vim40.VirtualFloppy)virtualDevice).ConvertTo50();
            }
            else if (virtualDevice is Vim40.VirtualKeyboard) {
                return ((Vim40.VirtualKeyboard)virtualDevice).ConvertTo50();
            }
            else if (virtualDevice is Vim40.VirtualMachineVideoCard) {
                return ((Vim40.VirtualMachineVideoCard)virtualDevice).ConvertTo50();
            }
            else if (virtualDevice is Vim40.VirtualParallelPort) {
                return ((Vim40.VirtualParallelPort)virtualDevice).ConvertTo50();
            }
            else if (virtualDevice is Vim40.VirtualSerialPort) {
                return ((Vim40.VirtualSerialPort)virtualDevice).ConvertTo50();
            }
            else if (virtualDevice is Vim40.VirtualUSB) {
                return ((Vim40.VirtualUSB)virtualDevice).ConvertTo50();
            }
            else if (virtualDevice is Vim40.VirtualSCSIPassthrough) {
                return ((Vim40.VirtualSCSIPassthrough)virtualDevice).ConvertTo50();
            }
            else if (virtualDevice is Vim40.VirtualPointingDevice) {
                return ((Vim40.VirtualPointingDevice)virtualDevice).ConvertTo50();
            }
            else if (virtualDevice is Vim40.VirtualMachineVMCIDevice) {
                // VMCI and VMI ROM devices are tested last because they come after every type
                // shared with Vim20 and no other branch is expected to match them.
                return ((Vim40.VirtualMachineVMCIDevice)virtualDevice).ConvertTo50();
            }
            else if (virtualDevice is Vim40.VirtualMachineVMIROM) {
                return ((Vim40.VirtualMachineVMIROM)virtualDevice).ConvertTo50();
            }
            else {
                // Same fallback as the Vim20 chain: the full type name of the unconverted device
                // goes into the VirtualDeviceException.
                throw new VirtualDeviceException(virtualDevice.GetType().FullName);
            }
        }

        #region VirtualBusLogicController
        /// <summary>
        /// Downgrades a Vim40 BusLogic controller to Vim20 by building a new Vim20 object and
        /// assigning each field the Vim20 type has. Source fields that are not assigned here are
        /// not carried over.
        /// </summary>
        public static Vim20.VirtualBusLogicController ConvertTo20(this Vim40.VirtualBusLogicController virtualBusLogicController) {
            Vim20.VirtualBusLogicController retval = new Vim20.VirtualBusLogicController();

            // Nested objects are converted through their own ConvertTo20 overloads only when
            // present; a null stays null instead of causing an extension call on a missing object.
            retval.backing = virtualBusLogicController.backing == null ? null : virtualBusLogicController.backing.ConvertTo20();
            retval.deviceInfo = virtualBusLogicController.deviceInfo == null ? null : virtualBusLogicController.deviceInfo.ConvertTo20();
            retval.connectable = virtualBusLogicController.connectable == null ? null : virtualBusLogicController.connectable.ConvertTo20();
            // Plain values are assigned directly because both versions hold them in the same form.
            retval.controllerKey = virtualBusLogicController.controllerKey;
            // Each optional value is copied together with its Specified flag, so a field that was
            // unset in the source stays unset in the result instead of appearing set to its
            // default value.
            retval.controllerKeySpecified = virtualBusLogicController.controllerKeySpecified;
            retval.dynamicProperty = virtualBusLogicController.dynamicProperty == null ? null : virtualBusLogicController.dynamicProperty.ConvertTo20();
            // dynamicType is assigned as is, while dynamicProperty above goes through conversion
            // because it is a nested object.
            retval.dynamicType = virtualBusLogicController.dynamicType;

            retval.key = virtualBusLogicController.key;
            retval.unitNumber = virtualBusLogicController.unitNumber;
            retval.unitNumberSpecified = virtualBusLogicController.unitNumberSpecified;
            retval.busNumber = virtualBusLogicController.busNumber;
            // The device member is assigned as is, with no per-element conversion.
            retval.device = virtualBusLogicController.device;
            retval.hotAddRemove = virtualBusLogicController.hotAddRemove;
            retval.hotAddRemoveSpecified = virtualBusLogicController.hotAddRemoveSpecified;

            retval.scsiCtlrUnitNumber = virtualBusLogicController.scsiCtlrUnitNumber;
            retval.scsiCtlrUnitNumberSpecified = virtualBusLogicController.scsiCtlrUnitNumberSpecified;
            // sharedBus is the only non-nullable member that is passed through a ConvertTo20
            // overload instead of being assigned, and it has no null guard in front of it.
            retval.sharedBus = virtualBusLogicController.sharedBus.ConvertTo20();

            return retval;
        }

        /// <summary>
        /// Downgrades a Vim50 BusLogic controller to Vim20 with exactly the same field list as the
        /// Vim40 version above. Any member that only the Vim50 type has is dropped, because only
        /// the names listed here are assigned.
        /// </summary>
        public static Vim20.VirtualBusLogicController ConvertTo20(this Vim50.VirtualBusLogicController virtualBusLogicController) {
            Vim20.VirtualBusLogicController retval = new Vim20.VirtualBusLogicController();

            // Same null-guarded recursion as in the Vim40 source: each nested object uses the
            // ConvertTo20 overload for its Vim50 type.
            retval.backing = virtualBusLogicController.backing == null ? null : virtualBusLogicController.backing.ConvertTo20();
            retval.deviceInfo = virtualBusLogicController.deviceInfo == null ? null : virtualBusLogicController.deviceInfo.ConvertTo20();
            retval.connectable = virtualBusLogicController.connectable == null ? null : virtualBusLogicController.connectable.ConvertTo20();
            retval.controllerKey = virtualBusLogicController.controllerKey;
            retval.controllerKeySpecified = virtualBusLogicController.controllerKeySpecified;
            retval.dynamicProperty = virtualBusLogicController.dynamicProperty == null ? null : virtualBusLogicController.dynamicProperty.ConvertTo20();
            retval.dynamicType = virtualBusLogicController.dynamicType;

            retval.key = virtualBusLogicController.key;
            retval.unitNumber = virtualBusLogicController.unitNumber;
            retval.unitNumberSpecified = virtualBusLogicController.unitNumberSpecified;
            retval.busNumber = virtualBusLogicController.busNumber;
            retval.device = virtualBusLogicController.device;
            retval.hotAddRemove = virtualBusLogicController.hotAddRemove;
            retval.hotAddRemoveSpecified = virtualBusLogicController.hotAddRemoveSpecified;

            // SCSI-specific fields follow the generic controller fields; each value is again
            // paired with its Specified flag.
            retval.scsiCtlrUnitNumber = virtualBusLogicController.scsiCtlrUnitNumber;
            retval.scsiCtlrUnitNumberSpecified = virtualBusLogicController.scsiCtlrUnitNumberSpecified;
            // As in the other converters, the shared-bus setting is mapped through ConvertTo20
            // rather than assigned.
            retval.sharedBus = virtualBusLogicController.sharedBus.ConvertTo20();

            return retval;
        }

        /// <summary>
        /// Upgrades a Vim20 BusLogic controller to Vim40, mirroring the field list of the downgrade
        /// methods. Members that exist only in the Vim40 type keep whatever value the new object's
        /// constructor gives them.
        /// </summary>
        public static Vim40.VirtualBusLogicController ConvertTo40(this Vim20.VirtualBusLogicController virtualBusLogicController) {
            Vim40.VirtualBusLogicController retval = new Vim40.VirtualBusLogicController();

            // Nested objects go up through their ConvertTo40 overloads, and a null in the source
            // stays null.
            retval.backing = virtualBusLogicController.backing == null ? null : virtualBusLogicController.backing.ConvertTo40();
            retval.deviceInfo = virtualBusLogicController.deviceInfo == null ? null : virtualBusLogicController.deviceInfo.ConvertTo40();
            retval.connectable = virtualBusLogicController.connectable == null ? null : virtualBusLogicController.connectable.ConvertTo40();
            retval.controllerKey = virtualBusLogicController.controllerKey;
            retval.controllerKeySpecified = virtualBusLogicController.controllerKeySpecified;
            retval.dynamicProperty = virtualBusLogicController.dynamicProperty == null ? null : virtualBusLogicController.dynamicProperty.ConvertTo40();
            retval.dynamicType = virtualBusLogicController.dynamicType;

            // Identity and bus placement values (key, unit number, bus number) are kept unchanged,
            // so references to this controller by key still resolve after conversion.
            retval.key = virtualBusLogicController.key;
            retval.unitNumber = virtualBusLogicController.unitNumber;
            retval.unitNumberSpecified = virtualBusLogicController.unitNumberSpecified;
            retval.busNumber = virtualBusLogicController.busNumber;
            retval.device = virtualBusLogicController.device;
            retval.hotAddRemove = virtualBusLogicController.hotAddRemove;
            retval.hotAddRemoveSpecified = virtualBusLogicController.hotAddRemoveSpecified;

            retval.scsiCtlrUnitNumber = virtualBusLogicController.scsiCtlrUnitNumber;
            retval.scsiCtlrUnitNumberSpecified = virtualBusLogicController.scsiCtlrUnitNumberSpecified;
            // Shared-bus mode goes through ConvertTo40 in the same way the downgrade methods use
            // ConvertTo20.
            retval.sharedBus = virtualBusLogicController.sharedBus.ConvertTo40();

            return retval;
        }

        /// <summary>
        /// Downgrades a Vim50 BusLogic controller to Vim40 with the same field list and null-guard
        /// pattern as the other three converters in this region.
        /// </summary>
        public static Vim40.VirtualBusLogicController ConvertTo40(this Vim50.VirtualBusLogicController virtualBusLogicController) {
            Vim40.VirtualBusLogicController retval = new Vim40.VirtualBusLogicController();

            // Every nested-object member uses the Vim50-to-Vim40 overload of its own type, and a
            // null in the source gives a null in the result.
            retval.backing = virtualBusLogicController.backing == null ? null : virtualBusLogicController.backing.ConvertTo40();
            retval.deviceInfo = virtualBusLogicController.deviceInfo == null ? null : virtualBusLogicController.deviceInfo.ConvertTo40();
            retval.connectable = virtualBusLogicController.connectable == null ? null : virtualBusLogicController.connectable.ConvertTo40();
            retval.controllerKey = virtualBusLogicController.controllerKey;
            retval.controllerKeySpecified = virtualBusLogicController.controllerKeySpecified;
            retval.dynamicProperty = virtualBusLogicController.dynamicProperty == null ? null : virtualBusLogicController.dynamicProperty.ConvertTo40();
            retval.dynamicType = virtualBusLogicController.dynamicType;

            retval.key = virtualBusLogicController.key;
            retval.unitNumber = virtualBusLogicController.unitNumber;
            retval.unitNumberSpecified = virtualBusLogicController.unitNumberSpecified;
            retval.busNumber = virtualBusLogicController.busNumber;
            retval.device = virtualBusLogicController.device;
            retval.hotAddRemove = virtualBusLogicController.hotAddRemove;
            retval.hotAddRemoveSpecified = virtualBusLogicController.hotAddRemoveSpecified;

            // Like the other converters, this one copies the SCSI controller unit number together
            // with its Specified flag.
            retval.scsiCtlrUnitNumber = virtualBusLogicController.scsiCtlrUnitNumber;
            retval.scsiCtlrUnitNumberSpecified = virtualBusLogicController.scsiCtlrUnitNumberSpecified;
            // The shared-bus value is converted last. After this the new object is complete and
            // returned; the source object is only read.
            retval.sharedBus = virtualBusLogicController.sharedBus.ConvertTo40();

            return retval;
        }
        #endregion
    }
}
