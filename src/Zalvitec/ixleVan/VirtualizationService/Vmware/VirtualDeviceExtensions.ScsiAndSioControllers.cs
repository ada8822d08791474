/*
 * Converts SCSI and SIO virtual controller objects between the Vim20, Vim40 and Vim50 type
 * families, as extension methods on a static partial class. Each method builds a new target object
 * with an object initializer. Plain fields and their Specified flags are copied as they are.
 * Nested objects (backing, deviceInfo, connectable, dynamicProperty) go through the ConvertTo
 * overload for the same target version, and null stays null. SCSI conversions also carry
 * hotAddRemove, scsiCtlrUnitNumber and sharedBus, while SIO conversions carry only the fields
 * common to controllers. The methods keep no state, so calls can be made in any order and chained,
 * for example an SIO controller from Vim20 to Vim40 and then from Vim40 to Vim50.
 */
using Common = Zalvitec.Vmware;
using Vim20 = Zalvitec.Vmware.Vim20;
using Vim25 = Zalvitec.Vmware.Vim25;
using Vim40 = Zalvitec.Vmware.Vim40;
using Vim50 = Zalvitec.Vmware.Vim50;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
    public static partial class VirtualDeviceExtensions
    {
        #region ConvertTo50()

        /// <summary>
        /// Lifts a Vim40 SCSI controller into the Vim50 shape, field for field. The argument is
        /// dereferenced with no check, so it must not be null.
        /// </summary>
        public static Vim50.VirtualSCSIController ConvertTo50(this Vim40.VirtualSCSIController virtualSCSIController)
        {
            // The four nested objects are null-guarded before their own ConvertTo50 is called, so
            // an absent backing or deviceInfo stays absent instead of throwing. Each Specified
            // flag is copied next to its value; copying the value without the flag would change
            // whether the field counts as set. For example, unitNumber 7 with unitNumberSpecified
            // false stays unset in the result.
            return new Vim50.VirtualSCSIController
                   {
                       backing = virtualSCSIController.backing == null ? null : virtualSCSIController.backing.ConvertTo50(),
                       deviceInfo = virtualSCSIController.deviceInfo == null ? null : virtualSCSIController.deviceInfo.ConvertTo50(),
                       connectable = virtualSCSIController.connectable == null ? null : virtualSCSIController.connectable.ConvertTo50(),
                       controllerKey = virtualSCSIController.controllerKey,
                       controllerKeySpecified = virtualSCSIController.controllerKeySpecified,
                       dynamicProperty = virtualSCSIController.dynamicProperty == null ? null : virtualSCSIController.dynamicProperty.ConvertTo50(),
                       dynamicType = virtualSCSIController.dynamicType,
                       key = virtualSCSIController.key,
                       unitNumber = virtualSCSIController.unitNumber,
                       unitNumberSpecified = virtualSCSIController.unitNumberSpecified,
                       busNumber = virtualSCSIController.busNumber,
                       device = virtualSCSIController.device,
                       hotAddRemove = virtualSCSIController.hotAddRemove,
                       hotAddRemoveSpecified = virtualSCSIController.hotAddRemoveSpecified,
                       scsiCtlrUnitNumber = virtualSCSIController.scsiCtlrUnitNumber,
                       scsiCtlrUnitNumberSpecified = virtualSCSIController.scsiCtlrUnitNumberSpecified,
                       sharedBus = virtualSCSIController.sharedBus.ConvertTo50()
                   };
        }

        /// <summary>
        /// Same mapping as the Vim40 overload, but the source is the Vim20 SCSI controller, so
        /// nested members resolve to their Vim20-to-Vim50 overloads. The argument must not be null.
        /// </summary>
        public static Vim50.VirtualSCSIController ConvertTo50(this Vim20.VirtualSCSIController virtualSCSIController)
        {
            // sharedBus goes through its own ConvertTo50 overload instead of being assigned
            // directly, and unlike the four nested objects it has no null guard in front of it.
            // The key, controllerKey, busNumber and device values are assigned unchanged, so the
            // result keeps the same device identity as the source.
            return new Vim50.VirtualSCSIController
                   {
                       backing = virtualSCSIController.backing == null ? null : virtualSCSIController.backing.ConvertTo50(),
                       deviceInfo = virtualSCSIController.deviceInfo == null ? null : virtualSCSIController.deviceInfo.ConvertTo50(),
                       connectable = virtualSCSIController.connectable == null ? null : virtualSCSIController.connectable.ConvertTo50(),
                       controllerKey = virtualSCSIController.controllerKey,
                       controllerKeySpecified = virtualSCSIController.controllerKeySpecified,
                       dynamicProperty = virtualSCSIController.dynamicProperty == null ? null : virtualSCSIController.dynamicProperty.ConvertTo50(),
                       dynamicType = virtualSCSIController.dynamicType,
                       key = virtualSCSIController.key,
                       unitNumber = virtualSCSIController.unitNumber,
                       unitNumberSpecified = virtualSCSIController.unitNumberSpecified,
                       busNumber = virtualSCSIController.busNumber,
                       device = virtualSCSIController.device,
                       hotAddRemove = virtualSCSIController.hotAddRemove,
                       hotAddRemoveSpecified = virtualSCSIController.hotAddRemoveSpecified,
                       scsiCtlrUnitNumber = virtualSCSIController.scsiCtlrUnitNumber,
                       scsiCtlrUnitNumberSpecified = virtualSCSIController.scsiCtlrUnitNumberSpecified,
                       sharedBus = virtualSCSIController.sharedBus.ConvertTo50()
                   };
        }

        /// <summary>
        /// Lifts a Vim20 SIO controller into Vim50. Only the fields shared by all controllers are
        /// mapped, because this type has no SCSI-specific members. The argument must not be null.
        /// </summary>
        public static Vim50.VirtualSIOController ConvertTo50(this Vim20.VirtualSIOController virtualSIOController)
        {
            // Nested objects are converted only when present, and plain values and Specified flags
            // are copied as they are. A controller with busNumber 0 and a null connectable becomes
            // a Vim50 controller with busNumber 0 and a null connectable.
            return new Vim50.VirtualSIOController
                   {
                       backing = virtualSIOController.backing == null ? null : virtualSIOController.backing.ConvertTo50(),
                       deviceInfo = virtualSIOController.deviceInfo == null ? null : virtualSIOController.deviceInfo.ConvertTo50(),
                       connectable = virtualSIOController.connectable == null ? null : virtualSIOController.connectable.ConvertTo50(),
                       controllerKey = virtualSIOController.controllerKey,
                       controllerKeySpecified = virtualSIOController.controllerKeySpecified,
                       dynamicProperty = virtualSIOController.dynamicProperty == null ? null : virtualSIOController.dynamicProperty.ConvertTo50(),
                       dynamicType = virtualSIOController.dynamicType,
                       key = virtualSIOController.key,
                       unitNumber = virtualSIOController.unitNumber,
                       unitNumberSpecified = virtualSIOController.unitNumberSpecified,
                       busNumber = virtualSIOController.busNumber,
                       device = virtualSIOController.device
                   };
        }

        /// <summary>
        /// Vim40 counterpart of the Vim20 SIO overload above. The mapping is the same, but the
        /// nested members resolve to their Vim40-to-Vim50 overloads.
        /// </summary>
        public static Vim50.VirtualSIOController ConvertTo50(this Vim40.VirtualSIOController virtualSIOController)
        {
            // The fields match the Vim20 SIO conversion exactly, so any field added to the SIO
            // mapping must be added to every SIO overload in this class to keep them in step.
            return new Vim50.VirtualSIOController
                   {
                       backing = virtualSIOController.backing == null ? null : virtualSIOController.backing.ConvertTo50(),
                       deviceInfo = virtualSIOController.deviceInfo == null ? null : virtualSIOController.deviceInfo.ConvertTo50(),
                       connectable = virtualSIOController.connectable == null ? null : virtualSIOController.connectable.ConvertTo50(),
                       controllerKey = virtualSIOController.controllerKey,
                       controllerKeySpecified = virtualSIOController.controllerKeySpecified,
                       dynamicProperty = virtualSIOController.dynamicProperty == null ? null : virtualSIOController.dynamicProperty.ConvertTo50(),
                       dynamicType = virtualSIOController.dynamicType,
                       key = virtualSIOController.key,
                       unitNumber = virtualSIOController.unitNumber,
                       unitNumberSpecified = virtualSIOController.unitNumberSpecified,
                       busNumber = virtualSIOController.busNumber,
                       device = virtualSIOController.device
                   };
        }

        #endregion

        #region ConvertTo40()

        /// <summary>
        /// Narrows a Vim50 SCSI controller to the Vim40 shape. It is the reverse of the
        /// Vim40-to-Vim50 SCSI method. The argument must not be null.
        /// </summary>
        public static Vim40.VirtualSCSIController ConvertTo40(this Vim50.VirtualSCSIController virtualSCSIController)
        {
            // Nested objects and sharedBus are routed through their ConvertTo40 overloads, with
            // the same null guards as the upward conversion. Only fields assigned here reach the
            // Vim40 object, so a round trip from Vim40 to Vim50 and back keeps exactly this set of
            // fields.
            return new Vim40.VirtualSCSIController
                   {
                       backing = virtualSCSIController.backing == null ? null : virtualSCSIController.backing.ConvertTo40(),
                       deviceInfo = virtualSCSIController.deviceInfo == null ? null : virtualSCSIController.deviceInfo.ConvertTo40(),
                       connectable = virtualSCSIController.connectable == null ? null : virtualSCSIController.connectable.ConvertTo40(),
                       controllerKey = virtualSCSIController.controllerKey,
                       controllerKeySpecified = virtualSCSIController.controllerKeySpecified,
                       dynamicProperty = virtualSCSIController.dynamicProperty == null ? null : virtualSCSIController.dynamicProperty.ConvertTo40(),
                       dynamicType = virtualSCSIController.dynamicType,
                       key = virtualSCSIController.key,
                       unitNumber = virtualSCSIController.unitNumber,
                       unitNumberSpecified = virtualSCSIController.unitNumberSpecified,
                       busNumber = virtualSCSIController.busNumber,
                       device = virtualSCSIController.device,
                       hotAddRemove = virtualSCSIController.hotAddRemove,
                       hotAddRemoveSpecified = virtualSCSIController.hotAddRemoveSpecified,
                       scsiCtlrUnitNumber = virtualSCSIController.scsiCtlrUnitNumber,
                       scsiCtlrUnitNumberSpecified = virtualSCSIController.scsiCtlrUnitNumberSpecified,
                       sharedBus = virtualSCSIController.sharedBus.ConvertTo40()
                   };
        }

        /// <summary>
        /// Although it sits in the ConvertTo40 region, this method converts a Vim40 SIO controller
        /// down to Vim20. It is selected by the static type of the receiver, not by the region.
        /// </summary>
        public static Vim20.VirtualSIOController ConvertTo20(this Vim40.VirtualSIOController virtualSIOController)
        {
            // Each nested object is converted with its own ConvertTo20 overload when it is not
            // null. The scalar values, the device value and the Specified flags are copied
            // unchanged.
            return new Vim20.VirtualSIOController
                   {
                       backing = virtualSIOController.backing == null ? null : virtualSIOController.backing.ConvertTo20(),
                       deviceInfo = virtualSIOController.deviceInfo == null ? null : virtualSIOController.deviceInfo.ConvertTo20(),
                       connectable = virtualSIOController.connectable == null ? null : virtualSIOController.connectable.ConvertTo20(),
                       controllerKey = virtualSIOController.controllerKey,
                       controllerKeySpecified = virtualSIOController.controllerKeySpecified,
                       dynamicProperty = virtualSIOController.dynamicProperty == null ? null : virtualSIOController.dynamicProperty.ConvertTo20(),
                       dynamicType = virtualSIOController.dynamicType,
                       key = virtualSIOController.key,
                       unitNumber = virtualSIOController.unitNumber,
                       unitNumberSpecified = virtualSIOController.unitNumberSpecified,
                       busNumber = virtualSIOController.busNumber,
                       device = virtualSIOController.device
                   };
        }

        /// <summary>
        /// Converts a Vim50 SIO controller directly down to Vim20 in a single step, without going
        /// through a Vim40 intermediate. The argument must not be null.
        /// </summary>
        public static Vim20.VirtualSIOController ConvertTo20(this Vim50.VirtualSIOController virtualSIOController)
        {
            // This mapping matches the Vim40-to-Vim20 SIO overload. A null dynamicProperty stays
            // null, and otherwise it is converted by the Vim50-to-Vim20 overload for that type.
            return new Vim20.VirtualSIOController
                   {
                       backing = virtualSIOController.backing == null ? null : virtualSIOController.backing.ConvertTo20(),
                       deviceInfo = virtualSIOController.deviceInfo == null ? null : virtualSIOController.deviceInfo.ConvertTo20(),
                       connectable = virtualSIOController.connectable == null ? null : virtualSIOController.connectable.ConvertTo20(),
                       controllerKey = virtualSIOController.controllerKey,
                       controllerKeySpecified = virtualSIOController.controllerKeySpecified,
                       dynamicProperty = virtualSIOController.dynamicProperty == null ? null : virtualSIOController.dynamicProperty.ConvertTo20(),
                       dynamicType = virtualSIOController.dynamicType,
                       key = virtualSIOController.key,
                       unitNumber = virtualSIOController.unitNumber,
                       unitNumberSpecified = virtualSIOController.unitNumberSpecified,
                       busNumber = virtualSIOController.busNumber,
                       device = virtualSIOController.device
                   };
        }

        /// <summary>
        /// Converts a Vim20 SIO controller up to Vim40, the reverse of the Vim40-to-Vim20 method
        /// above. Chaining this with the Vim40-to-Vim50 SIO overload gives the same fields as the
        /// direct Vim20-to-Vim50 method.
        /// </summary>
        public static Vim40.VirtualSIOController ConvertTo40(this Vim20.VirtualSIOController virtualSIOController)
        {
            // The same null-guard pattern is used for the four nested objects. key and
            // controllerKey are copied as is, so a device attached to this controller through
            // controllerKey still refers to it after conversion.
            return new Vim40.VirtualSIOController
                   {
                       backing = virtualSIOController.backing == null ? null : virtualSIOController.backing.ConvertTo40(),
                       deviceInfo = virtualSIOController.deviceInfo == null ? null : virtualSIOController.deviceInfo.ConvertTo40(),
                       connectable = virtualSIOController.connectable == null ? null : virtualSIOController.connectable.ConvertTo40(),
                       controllerKey = virtualSIOController.controllerKey,
                       controllerKeySpecified = virtualSIOController.controllerKeySpecified,
                       dynamicProperty = virtualSIOController.dynamicProperty == null ? null : virtualSIOController.dynamicProperty.ConvertTo40(),
                       dynamicType = virtualSIOController.dynamicType,
                       key = virtualSIOController.key,
                       unitNumber = virtualSIOController.unitNumber,
                       unitNumberSpecified = virtualSIOController.unitNumberSpecified,
                       busNumber = virtualSIOController.busNumber,
                       device = virtualSIOController.device
                   };
        }

        /// <summary>
        /// Converts a Vim50 SIO controller down to Vim40 and completes the set of SIO conversions
        /// among the three versions. The argument must not be null.
        /// </summary>
        public static Vim40.VirtualSIOController ConvertTo40(this Vim50.VirtualSIOController virtualSIOController)
        {
            // The field list is identical to the other SIO overloads. Only the target type and the
            // ConvertTo40 overloads chosen for the nested members differ.
            return new Vim40.VirtualSIOController
                   {
                       backing = virtualSIOController.backing == null ? null : virtualSIOController.backing.ConvertTo40(),
                       deviceInfo = virtualSIOController.deviceInfo == null ? null : virtualSIOController.deviceInfo.ConvertTo40(),
                       connectable = virtualSIOController.connectable == null ? null : virtualSIOController.connectable.ConvertTo40(),
                       controllerKey = virtualSIOController.controllerKey,
                       controllerKeySpecified = virtualSIOController.controllerKeySpecified,
                       dynamicProperty = virtualSIOController.dynamicProperty == null ? null : virtualSIOController.dynamicProperty.ConvertTo40(),
                       dynamicType = virtualSIOController.dynamicType,
                       key = virtualSIOController.key,
                       unitNumber = virtualSIOController.unitNumber,
                       unitNumberSpecified = virtualSIOController.unitNumberSpecified,
                       busNumber = virtualSIOController.busNumber,
                       device = virtualSIOController.device
                   };
        }

        #endregion
    }
}
