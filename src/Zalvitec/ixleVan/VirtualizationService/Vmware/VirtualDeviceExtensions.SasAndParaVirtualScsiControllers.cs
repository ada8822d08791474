/*
 * Converts virtual storage controller objects between the Vim20, Vim40 and Vim50 object models,
 * with one static extension method for each controller type and direction. Each method builds a
 * new target object in a single object initializer. Plain values such as keys, numbers and flags
 * are assigned directly, while nested objects (backing, deviceInfo, connectable, dynamicProperty,
 * sharedBus) are handed to other ConvertTo20, ConvertTo40 or ConvertTo50 overloads of this partial
 * class. The methods here keep no fields and do not call one another, so they can be called in any
 * order.
 */
using Zalvitec.Vmware.Vim50;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
    public static partial class VirtualDeviceExtensions
    {
        /// <summary>
        /// Maps a Vim20 BusLogic controller straight to the Vim50 type in one step. Its nested
        /// members bind to the ConvertTo50 overloads for their Vim20 types, which C# overload
        /// resolution picks from their static types.
        /// </summary>
        public static VirtualBusLogicController ConvertTo50(this Zalvitec.Vmware.Vim20.VirtualBusLogicController virtualBusLogicController)
        {
            // Reference members are tested for null first, so a missing backing, deviceInfo,
            // connectable or dynamicProperty stays null in the result and its converter never
            // receives null. Each value is copied together with its Specified flag, so an unset
            // value stays unset. For example, unitNumber 0 with unitNumberSpecified false stays
            // unset and does not become unit 0.
            return new VirtualBusLogicController
            {
                backing = virtualBusLogicController.backing == null ? null : virtualBusLogicController.backing.ConvertTo50(),
                deviceInfo = virtualBusLogicController.deviceInfo == null ? null : virtualBusLogicController.deviceInfo.ConvertTo50(),
                connectable = virtualBusLogicController.connectable == null ? null : virtualBusLogicController.connectable.ConvertTo50(),
                controllerKey = virtualBusLogicController.controllerKey,
                controllerKeySpecified = virtualBusLogicController.controllerKeySpecified,
                dynamicProperty = virtualBusLogicController.dynamicProperty == null ? null : virtualBusLogicController.dynamicProperty.ConvertTo50(),
                dynamicType = virtualBusLogicController.dynamicType,
                key = virtualBusLogicController.key,
                unitNumber = virtualBusLogicController.unitNumber,
                unitNumberSpecified = virtualBusLogicController.unitNumberSpecified,
                busNumber = virtualBusLogicController.busNumber,
                device = virtualBusLogicController.device,
                hotAddRemove = virtualBusLogicController.hotAddRemove,
                hotAddRemoveSpecified = virtualBusLogicController.hotAddRemoveSpecified,
                scsiCtlrUnitNumber = virtualBusLogicController.scsiCtlrUnitNumber,
                scsiCtlrUnitNumberSpecified = virtualBusLogicController.scsiCtlrUnitNumberSpecified,
                sharedBus = virtualBusLogicController.sharedBus.ConvertTo50(),
            };
        }

        /// <summary>
        /// Has the same body as the Vim20 overload above, but the nested members bind to the Vim40
        /// converters. A member added to one of these two initializers has to be added to the other
        /// for both upgrade paths to give the same result.
        /// </summary>
        public static VirtualBusLogicController ConvertTo50(this Zalvitec.Vmware.Vim40.VirtualBusLogicController virtualBusLogicController)
        {
            // sharedBus has no null test, unlike the other nested members, so its converter is
            // always called with the source value. Whatever that converter returns is stored as it
            // is.
            return new VirtualBusLogicController
            {
                backing = virtualBusLogicController.backing == null ? null : virtualBusLogicController.backing.ConvertTo50(),
                deviceInfo = virtualBusLogicController.deviceInfo == null ? null : virtualBusLogicController.deviceInfo.ConvertTo50(),
                connectable = virtualBusLogicController.connectable == null ? null : virtualBusLogicController.connectable.ConvertTo50(),
                controllerKey = virtualBusLogicController.controllerKey,
                controllerKeySpecified = virtualBusLogicController.controllerKeySpecified,
                dynamicProperty = virtualBusLogicController.dynamicProperty == null ? null : virtualBusLogicController.dynamicProperty.ConvertTo50(),
                dynamicType = virtualBusLogicController.dynamicType,
                key = virtualBusLogicController.key,
                unitNumber = virtualBusLogicController.unitNumber,
                unitNumberSpecified = virtualBusLogicController.unitNumberSpecified,
                busNumber = virtualBusLogicController.busNumber,
                device = virtualBusLogicController.device,
                hotAddRemove = virtualBusLogicController.hotAddRemove,
                hotAddRemoveSpecified = virtualBusLogicController.hotAddRemoveSpecified,
                scsiCtlrUnitNumber = virtualBusLogicController.scsiCtlrUnitNumber,
                scsiCtlrUnitNumberSpecified = virtualBusLogicController.scsiCtlrUnitNumberSpecified,
                sharedBus = virtualBusLogicController.sharedBus.ConvertTo50(),
            };
        }

        /// <summary>
        /// Downgrades a Vim50 LSI Logic SAS controller to the Vim40 type. Every nested member goes
        /// through a ConvertTo40 overload, and scalar members are assigned directly.
        /// </summary>
        public static Zalvitec.Vmware.Vim40.VirtualLsiLogicSASController ConvertTo40(this VirtualLsiLogicSASController virtualLsiLogicSASController)
        {
            // The scalar assignments mirror those in the Vim40-to-Vim50 method below, so scalars
            // survive a round trip. For example, key 1000, busNumber 1 and scsiCtlrUnitNumber 7
            // with scsiCtlrUnitNumberSpecified true go to Vim40 and come back through ConvertTo50
            // with the same values. Nested members come back only as faithfully as their own
            // converters allow.
            return new Zalvitec.Vmware.Vim40.VirtualLsiLogicSASController
            {
                backing = virtualLsiLogicSASController.backing == null ? null : virtualLsiLogicSASController.backing.ConvertTo40(),
                deviceInfo = virtualLsiLogicSASController.deviceInfo == null ? null : virtualLsiLogicSASController.deviceInfo.ConvertTo40(),
                connectable = virtualLsiLogicSASController.connectable == null ? null : virtualLsiLogicSASController.connectable.ConvertTo40(),
                controllerKey = virtualLsiLogicSASController.controllerKey,
                controllerKeySpecified = virtualLsiLogicSASController.controllerKeySpecified,
                dynamicProperty = virtualLsiLogicSASController.dynamicProperty == null ? null : virtualLsiLogicSASController.dynamicProperty.ConvertTo40(),
                dynamicType = virtualLsiLogicSASController.dynamicType,
                key = virtualLsiLogicSASController.key,
                unitNumber = virtualLsiLogicSASController.unitNumber,
                unitNumberSpecified = virtualLsiLogicSASController.unitNumberSpecified,
                busNumber = virtualLsiLogicSASController.busNumber,
                device = virtualLsiLogicSASController.device,
                hotAddRemove = virtualLsiLogicSASController.hotAddRemove,
                hotAddRemoveSpecified = virtualLsiLogicSASController.hotAddRemoveSpecified,
                scsiCtlrUnitNumber = virtualLsiLogicSASController.scsiCtlrUnitNumber,
                scsiCtlrUnitNumberSpecified = virtualLsiLogicSASController.scsiCtlrUnitNumberSpecified,
                sharedBus = virtualLsiLogicSASController.sharedBus.ConvertTo40(),
            };
        }

        /// <summary>
        /// Upgrades a Vim40 LSI Logic SAS controller to the Vim50 type. It is the reverse of the
        /// ConvertTo40 method above and uses the same member list.
        /// </summary>
        public static VirtualLsiLogicSASController ConvertTo50(this Zalvitec.Vmware.Vim40.VirtualLsiLogicSASController virtualLsiLogicSASController)
        {
            // The hotAddRemove value and its Specified flag are copied as a pair, like the other
            // optional values. A source whose hotAddRemoveSpecified is false gives a target whose
            // hotAddRemoveSpecified is also false, whatever hotAddRemove holds.
            return new VirtualLsiLogicSASController
            {
                backing = virtualLsiLogicSASController.backing == null ? null : virtualLsiLogicSASController.backing.ConvertTo50(),
                deviceInfo = virtualLsiLogicSASController.deviceInfo == null ? null : virtualLsiLogicSASController.deviceInfo.ConvertTo50(),
                connectable = virtualLsiLogicSASController.connectable == null ? null : virtualLsiLogicSASController.connectable.ConvertTo50(),
                controllerKey = virtualLsiLogicSASController.controllerKey,
                controllerKeySpecified = virtualLsiLogicSASController.controllerKeySpecified,
                dynamicProperty = virtualLsiLogicSASController.dynamicProperty == null ? null : virtualLsiLogicSASController.dynamicProperty.ConvertTo50(),
                dynamicType = virtualLsiLogicSASController.dynamicType,
                key = virtualLsiLogicSASController.key,
                unitNumber = virtualLsiLogicSASController.unitNumber,
                unitNumberSpecified = virtualLsiLogicSASController.unitNumberSpecified,
                busNumber = virtualLsiLogicSASController.busNumber,
                device = virtualLsiLogicSASController.device,
                hotAddRemove = virtualLsiLogicSASController.hotAddRemove,
                hotAddRemoveSpecified = virtualLsiLogicSASController.hotAddRemoveSpecified,
                scsiCtlrUnitNumber = virtualLsiLogicSASController.scsiCtlrUnitNumber,
                scsiCtlrUnitNumberSpecified = virtualLsiLogicSASController.scsiCtlrUnitNumberSpecified,
                sharedBus = virtualLsiLogicSASController.sharedBus.ConvertTo50(),
            };
        }

        /// <summary>
        /// Downgrades a Vim50 paravirtual SCSI controller to the Vim40 type. Its shape matches the
        /// SAS downgrade above, because both types carry the same SCSI controller members that are
        /// assigned here.
        /// </summary>
        public static Zalvitec.Vmware.Vim40.ParaVirtualSCSIController ConvertTo40(this ParaVirtualSCSIController paraVirtualSCSIController)
        {
            // sharedBus is passed to ConvertTo40 without a null test, while the four reference
            // members above it are guarded. The device member is assigned as it is, without a
            // converter.
            return new Zalvitec.Vmware.Vim40.ParaVirtualSCSIController
            {
                backing = paraVirtualSCSIController.backing == null ? null : paraVirtualSCSIController.backing.ConvertTo40(),
                deviceInfo = paraVirtualSCSIController.deviceInfo == null ? null : paraVirtualSCSIController.deviceInfo.ConvertTo40(),
                connectable = paraVirtualSCSIController.connectable == null ? null : paraVirtualSCSIController.connectable.ConvertTo40(),
                controllerKey = paraVirtualSCSIController.controllerKey,
                controllerKeySpecified = paraVirtualSCSIController.controllerKeySpecified,
                dynamicProperty = paraVirtualSCSIController.dynamicProperty == null ? null : paraVirtualSCSIController.dynamicProperty.ConvertTo40(),
                dynamicType = paraVirtualSCSIController.dynamicType,
                key = paraVirtualSCSIController.key,
                unitNumber = paraVirtualSCSIController.unitNumber,
                unitNumberSpecified = paraVirtualSCSIController.unitNumberSpecified,
                busNumber = paraVirtualSCSIController.busNumber,
                device = paraVirtualSCSIController.device,
                hotAddRemove = paraVirtualSCSIController.hotAddRemove,
                hotAddRemoveSpecified = paraVirtualSCSIController.hotAddRemoveSpecified,
                scsiCtlrUnitNumber = paraVirtualSCSIController.scsiCtlrUnitNumber,
                scsiCtlrUnitNumberSpecified = paraVirtualSCSIController.scsiCtlrUnitNumberSpecified,
                sharedBus = paraVirtualSCSIController.sharedBus.ConvertTo40(),
            };
        }

        /// <summary>
        /// Upgrades a Vim40 paravirtual SCSI controller to the Vim50 type. It is the inverse of the
        /// downgrade above, so any member added in one direction needs a matching line in the
        /// other.
        /// </summary>
        public static ParaVirtualSCSIController ConvertTo50(this Zalvitec.Vmware.Vim40.ParaVirtualSCSIController paraVirtualSCSIController)
        {
            // dynamicType is assigned directly, but dynamicProperty is converted, because only
            // dynamicProperty goes through a version-specific converter. A null dynamicProperty
            // stays null.
            return new ParaVirtualSCSIController
            {
                backing = paraVirtualSCSIController.backing == null ? null : paraVirtualSCSIController.backing.ConvertTo50(),
                deviceInfo = paraVirtualSCSIController.deviceInfo == null ? null : paraVirtualSCSIController.deviceInfo.ConvertTo50(),
                connectable = paraVirtualSCSIController.connectable == null ? null : paraVirtualSCSIController.connectable.ConvertTo50(),
                controllerKey = paraVirtualSCSIController.controllerKey,
                controllerKeySpecified = paraVirtualSCSIController.controllerKeySpecified,
                dynamicProperty = paraVirtualSCSIController.dynamicProperty == null ? null : paraVirtualSCSIController.dynamicProperty.ConvertTo50(),
                dynamicType = paraVirtualSCSIController.dynamicType,
                key = paraVirtualSCSIController.key,
                unitNumber = paraVirtualSCSIController.unitNumber,
                unitNumberSpecified = paraVirtualSCSIController.unitNumberSpecified,
                busNumber = paraVirtualSCSIController.busNumber,
                device = paraVirtualSCSIController.device,
                hotAddRemove = paraVirtualSCSIController.hotAddRemove,
                hotAddRemoveSpecified = paraVirtualSCSIController.hotAddRemoveSpecified,
                scsiCtlrUnitNumber = paraVirtualSCSIController.scsiCtlrUnitNumber,
                scsiCtlrUnitNumberSpecified = paraVirtualSCSIController.scsiCtlrUnitNumberSpecified,
                sharedBus = paraVirtualSCSIController.sharedBus.ConvertTo50(),
            };
        }

        /// <summary>
        /// Downgrades a Vim40 IDE controller to the Vim20 type. This is the only method here that
        /// targets Vim20 and the only one that produces an IDE controller.
        /// </summary>
        public static Zalvitec.Vmware.Vim20.VirtualIDEController ConvertTo20(this Zalvitec.Vmware.Vim40.VirtualIDEController virtualIDEController)
        {
            // Only the base device members, busNumber and device are assigned. hotAddRemove,
            // scsiCtlrUnitNumber and sharedBus do not appear in this initializer. The nested
            // members bind to ConvertTo20 overloads, with the same null tests as the SCSI methods
            // above.
            return new Zalvitec.Vmware.Vim20.VirtualIDEController
            {
                backing = virtualIDEController.backing == null ? null : virtualIDEController.backing.ConvertTo20(),
                deviceInfo = virtualIDEController.deviceInfo == null ? null : virtualIDEController.deviceInfo.ConvertTo20(),
                connectable = virtualIDEController.connectable == null ? null : virtualIDEController.connectable.ConvertTo20(),
                controllerKey = virtualIDEController.controllerKey,
                controllerKeySpecified = virtualIDEController.controllerKeySpecified,
                dynamicProperty = virtualIDEController.dynamicProperty == null ? null : virtualIDEController.dynamicProperty.ConvertTo20(),
                dynamicType = virtualIDEController.dynamicType,
                key = virtualIDEController.key,
                unitNumber = virtualIDEController.unitNumber,
                unitNumberSpecified = virtualIDEController.unitNumberSpecified,
                busNumber = virtualIDEController.busNumber,
                device = virtualIDEController.device,
            };
        }
    }
}
