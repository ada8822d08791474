/*
 * Copies IDE and LsiLogic controller objects between the Vim20, Vim40 and Vim50 class sets, with
 * one extension method per source and target pair. Each method builds a new target object and
 * reads the source without changing it. Plain values and their matching Specified flags are
 * assigned directly. Nested objects (backing, deviceInfo, connectable, dynamicProperty) are handed
 * to the ConvertTo20, ConvertTo40 or ConvertTo50 converter that matches the target version, and a
 * null nested reference stays null. The LsiLogic methods copy the same fields as the IDE ones,
 * plus hot add and remove, the SCSI controller unit number and sharedBus.
 */
namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
	public static partial class VirtualDeviceExtensions
	{
        /// <summary>
        /// Turns a Vim50 IDE controller into a new Vim20 one, field by field. The receiver is never
        /// tested for null, so calling this on a null reference throws at the first member access,
        /// before anything is built.
        /// </summary>
        public static Zalvitec.Vmware.Vim20.VirtualIDEController ConvertTo20(this Zalvitec.Vmware.Vim50.VirtualIDEController virtualIDEController)
        {
            Zalvitec.Vmware.Vim20.VirtualIDEController val = new Zalvitec.Vmware.Vim20.VirtualIDEController();
            // Each nested reference is converted only when present, so a null backing becomes a
            // null backing rather than a call with null. Backing goes to
            // VirtualDeviceBackingInfoExtensions, while deviceInfo and connectable are resolved
            // among this class's ConvertTo20 overloads by the argument's type.
            val.backing = virtualIDEController.backing == null ? null : VirtualDeviceBackingInfoExtensions.ConvertTo20(virtualIDEController.backing);
            val.deviceInfo = virtualIDEController.deviceInfo == null ? null : ConvertTo20(virtualIDEController.deviceInfo);
            val.connectable = virtualIDEController.connectable == null ? null : ConvertTo20(virtualIDEController.connectable);
            val.controllerKey = virtualIDEController.controllerKey;
            // The value and its Specified flag travel together so the target reports the same set
            // or unset state as the source. For example, controllerKey 200 with
            // controllerKeySpecified false arrives as 200 and false; copying only the value would
            // leave the flag at its default.
            val.controllerKeySpecified = virtualIDEController.controllerKeySpecified;
            // The dynamicProperty array is converted as a whole by DynamicPropertyArrayExtensions
            // rather than element by element here; a null array stays null.
            val.dynamicProperty = virtualIDEController.dynamicProperty == null ? null : DynamicPropertyArrayExtensions.ConvertTo20(virtualIDEController.dynamicProperty);
            // These members are assigned without a converter, which compiles only because each has
            // the same type in both versions. The same holds for key, unitNumber, busNumber and
            // device below.
            val.dynamicType = virtualIDEController.dynamicType;
            // Key and unitNumber are carried over unchanged, so anything that looks the controller
            // up by key or unit finds the same numbers after conversion.
            val.key = virtualIDEController.key;
            val.unitNumber = virtualIDEController.unitNumber;
            val.unitNumberSpecified = virtualIDEController.unitNumberSpecified;
            val.busNumber = virtualIDEController.busNumber;
            val.device = virtualIDEController.device;
            return val;
        }

        /// <summary>
        /// Turns a Vim20 IDE controller into a new Vim40 one. It has the same field list and null
        /// handling as the other IDE overloads, so a field added to one usually needs adding to
        /// each.
        /// </summary>
        public static Zalvitec.Vmware.Vim40.VirtualIDEController ConvertTo40(this Zalvitec.Vmware.Vim20.VirtualIDEController virtualIDEController)
        {
            Zalvitec.Vmware.Vim40.VirtualIDEController val = new Zalvitec.Vmware.Vim40.VirtualIDEController();
            // Every nested converter used here is a ConvertTo40 overload, matching the Vim40
            // target.
            val.backing = virtualIDEController.backing == null ? null : VirtualDeviceBackingInfoExtensions.ConvertTo40(virtualIDEController.backing);
            val.deviceInfo = virtualIDEController.deviceInfo == null ? null : ConvertTo40(virtualIDEController.deviceInfo);
            val.connectable = virtualIDEController.connectable == null ? null : ConvertTo40(virtualIDEController.connectable);
            val.controllerKey = virtualIDEController.controllerKey;
            val.controllerKeySpecified = virtualIDEController.controllerKeySpecified;
            val.dynamicProperty = virtualIDEController.dynamicProperty == null ? null : DynamicPropertyArrayExtensions.ConvertTo40(virtualIDEController.dynamicProperty);
            val.dynamicType = virtualIDEController.dynamicType;
            val.key = virtualIDEController.key;
            val.unitNumber = virtualIDEController.unitNumber;
            val.unitNumberSpecified = virtualIDEController.unitNumberSpecified;
            val.busNumber = virtualIDEController.busNumber;
            val.device = virtualIDEController.device;
            return val;
        }

        /// <summary>
        /// Turns a Vim50 IDE controller into a new Vim40 one. Its body matches the Vim20 to Vim40
        /// method except for the source type, and the nested calls resolve to the overloads that
        /// take Vim50 parts.
        /// </summary>
        public static Zalvitec.Vmware.Vim40.VirtualIDEController ConvertTo40(this Zalvitec.Vmware.Vim50.VirtualIDEController virtualIDEController)
        {
            Zalvitec.Vmware.Vim40.VirtualIDEController val = new Zalvitec.Vmware.Vim40.VirtualIDEController();
            val.backing = virtualIDEController.backing == null ? null : VirtualDeviceBackingInfoExtensions.ConvertTo40(virtualIDEController.backing);
            val.deviceInfo = virtualIDEController.deviceInfo == null ? null : ConvertTo40(virtualIDEController.deviceInfo);
            val.connectable = virtualIDEController.connectable == null ? null : ConvertTo40(virtualIDEController.connectable);
            val.controllerKey = virtualIDEController.controllerKey;
            val.controllerKeySpecified = virtualIDEController.controllerKeySpecified;
            val.dynamicProperty = virtualIDEController.dynamicProperty == null ? null : DynamicPropertyArrayExtensions.ConvertTo40(virtualIDEController.dynamicProperty);
            val.dynamicType = virtualIDEController.dynamicType;
            val.key = virtualIDEController.key;
            val.unitNumber = virtualIDEController.unitNumber;
            val.unitNumberSpecified = virtualIDEController.unitNumberSpecified;
            val.busNumber = virtualIDEController.busNumber;
            val.device = virtualIDEController.device;
            return val;
        }

        /// <summary>
        /// Turns a Vim20 IDE controller into a new Vim50 one, using ConvertTo50 for every nested
        /// part and plain assignment for the rest.
        /// </summary>
        public static Zalvitec.Vmware.Vim50.VirtualIDEController ConvertTo50(this Zalvitec.Vmware.Vim20.VirtualIDEController virtualIDEController)
        {
            Zalvitec.Vmware.Vim50.VirtualIDEController val = new Zalvitec.Vmware.Vim50.VirtualIDEController();
            val.backing = virtualIDEController.backing == null ? null : VirtualDeviceBackingInfoExtensions.ConvertTo50(virtualIDEController.backing);
            val.deviceInfo = virtualIDEController.deviceInfo == null ? null : ConvertTo50(virtualIDEController.deviceInfo);
            val.connectable = virtualIDEController.connectable == null ? null : ConvertTo50(virtualIDEController.connectable);
            val.controllerKey = virtualIDEController.controllerKey;
            val.controllerKeySpecified = virtualIDEController.controllerKeySpecified;
            val.dynamicProperty = virtualIDEController.dynamicProperty == null ? null : DynamicPropertyArrayExtensions.ConvertTo50(virtualIDEController.dynamicProperty);
            val.dynamicType = virtualIDEController.dynamicType;
            val.key = virtualIDEController.key;
            val.unitNumber = virtualIDEController.unitNumber;
            val.unitNumberSpecified = virtualIDEController.unitNumberSpecified;
            val.busNumber = virtualIDEController.busNumber;
            val.device = virtualIDEController.device;
            return val;
        }

        /// <summary>
        /// Turns a Vim40 IDE controller into a new Vim50 one. With this and the Vim20 to Vim50
        /// overload, either older object can be brought to Vim50 in one call.
        /// </summary>
        public static Zalvitec.Vmware.Vim50.VirtualIDEController ConvertTo50(this Zalvitec.Vmware.Vim40.VirtualIDEController virtualIDEController)
        {
            Zalvitec.Vmware.Vim50.VirtualIDEController val = new Zalvitec.Vmware.Vim50.VirtualIDEController();
            val.backing = virtualIDEController.backing == null ? null : VirtualDeviceBackingInfoExtensions.ConvertTo50(virtualIDEController.backing);
            val.deviceInfo = virtualIDEController.deviceInfo == null ? null : ConvertTo50(virtualIDEController.deviceInfo);
            val.connectable = virtualIDEController.connectable == null ? null : ConvertTo50(virtualIDEController.connectable);
            val.controllerKey = virtualIDEController.controllerKey;
            val.controllerKeySpecified = virtualIDEController.controllerKeySpecified;
            val.dynamicProperty = virtualIDEController.dynamicProperty == null ? null : DynamicPropertyArrayExtensions.ConvertTo50(virtualIDEController.dynamicProperty);
            val.dynamicType = virtualIDEController.dynamicType;
            val.key = virtualIDEController.key;
            val.unitNumber = virtualIDEController.unitNumber;
            val.unitNumberSpecified = virtualIDEController.unitNumberSpecified;
            val.busNumber = virtualIDEController.busNumber;
            val.device = virtualIDEController.device;
            return val;
        }

        /// <summary>
        /// Turns a Vim40 LsiLogic controller into a new Vim20 one. It copies the IDE field set,
        /// then the SCSI-specific members.
        /// </summary>
        public static Zalvitec.Vmware.Vim20.VirtualLsiLogicController ConvertTo20(this Zalvitec.Vmware.Vim40.VirtualLsiLogicController virtualLsiLogicController)
        {
            Zalvitec.Vmware.Vim20.VirtualLsiLogicController val = new Zalvitec.Vmware.Vim20.VirtualLsiLogicController();
            val.backing = virtualLsiLogicController.backing == null ? null : VirtualDeviceBackingInfoExtensions.ConvertTo20(virtualLsiLogicController.backing);
            val.deviceInfo = virtualLsiLogicController.deviceInfo == null ? null : ConvertTo20(virtualLsiLogicController.deviceInfo);
            val.connectable = virtualLsiLogicController.connectable == null ? null : ConvertTo20(virtualLsiLogicController.connectable);
            val.controllerKey = virtualLsiLogicController.controllerKey;
            val.controllerKeySpecified = virtualLsiLogicController.controllerKeySpecified;
            val.dynamicProperty = virtualLsiLogicController.dynamicProperty == null ? null : DynamicPropertyArrayExtensions.ConvertTo20(virtualLsiLogicController.dynamicProperty);
            val.dynamicType = virtualLsiLogicController.dynamicType;
            val.key = virtualLsiLogicController.key;
            val.unitNumber = virtualLsiLogicController.unitNumber;
            val.unitNumberSpecified = virtualLsiLogicController.unitNumberSpecified;
            val.busNumber = virtualLsiLogicController.busNumber;
            val.device = virtualLsiLogicController.device;
            // hotAddRemove keeps its Specified flag beside it, so a source with the flag false
            // yields a target that also reports the value as unset, whatever the stored bool is.
            val.hotAddRemove = virtualLsiLogicController.hotAddRemove;
            val.hotAddRemoveSpecified = virtualLsiLogicController.hotAddRemoveSpecified;
            // The SCSI controller's own unit number is kept separate from unitNumber above. With
            // scsiCtlrUnitNumber 7 and its flag true, the target gets 7 and true.
            val.scsiCtlrUnitNumber = virtualLsiLogicController.scsiCtlrUnitNumber;
            val.scsiCtlrUnitNumberSpecified = virtualLsiLogicController.scsiCtlrUnitNumberSpecified;
            // Unlike the nested objects above, sharedBus is passed to a ConvertTo20 overload on
            // every call with no null test around it. Any mapping of its values between versions
            // happens inside that overload.
            val.sharedBus = ConvertTo20(virtualLsiLogicController.sharedBus);
            return val;
        }

        /// <summary>
        /// Turns a Vim50 LsiLogic controller into a new Vim20 one. It has the same steps as the
        /// Vim40 source overload; only the overloads chosen for the nested parts and sharedBus
        /// differ, by argument type.
        /// </summary>
        public static Zalvitec.Vmware.Vim20.VirtualLsiLogicController ConvertTo20(this Zalvitec.Vmware.Vim50.VirtualLsiLogicController virtualLsiLogicController)
        {
            Zalvitec.Vmware.Vim20.VirtualLsiLogicController val = new Zalvitec.Vmware.Vim20.VirtualLsiLogicController();
            val.backing = virtualLsiLogicController.backing == null ? null : VirtualDeviceBackingInfoExtensions.ConvertTo20(virtualLsiLogicController.backing);
            val.deviceInfo = virtualLsiLogicController.deviceInfo == null ? null : ConvertTo20(virtualLsiLogicController.deviceInfo);
            val.connectable = virtualLsiLogicController.connectable == null ? null : ConvertTo20(virtualLsiLogicController.connectable);
            val.controllerKey = virtualLsiLogicController.controllerKey;
            val.controllerKeySpecified = virtualLsiLogicController.controllerKeySpecified;
            val.dynamicProperty = virtualLsiLogicController.dynamicProperty == null ? null : DynamicPropertyArrayExtensions.ConvertTo20(virtualLsiLogicController.dynamicProperty);
            val.dynamicType = virtualLsiLogicController.dynamicType;
            val.key = virtualLsiLogicController.key;
            val.unitNumber = virtualLsiLogicController.unitNumber;
            val.unitNumberSpecified = virtualLsiLogicController.unitNumberSpecified;
            val.busNumber = virtualLsiLogicController.busNumber;
            val.device = virtualLsiLogicController.device;
            val.hotAddRemove = virtualLsiLogicController.hotAddRemove;
            val.hotAddRemoveSpecified = virtualLsiLogicController.hotAddRemoveSpecified;
            val.scsiCtlrUnitNumber = virtualLsiLogicController.scsiCtlrUnitNumber;
            val.scsiCtlrUnitNumberSpecified = virtualLsiLogicController.scsiCtlrUnitNumberSpecified;
            // The sharedBus conversion here takes the Vim50 value and must yield the Vim20 type
            // assigned to val.sharedBus.
            val.sharedBus = ConvertTo20(virtualLsiLogicController.sharedBus);
            return val;
        }

        /// <summary>
        /// Turns a Vim20 LsiLogic controller into a new Vim40 one. It applies the same null rules
        /// to nested parts and copies the same SCSI fields with their flags.
        /// </summary>
        public static Zalvitec.Vmware.Vim40.VirtualLsiLogicController ConvertTo40(this Zalvitec.Vmware.Vim20.VirtualLsiLogicController virtualLsiLogicController)
        {
            Zalvitec.Vmware.Vim40.VirtualLsiLogicController val = new Zalvitec.Vmware.Vim40.VirtualLsiLogicController();
            val.backing = virtualLsiLogicController.backing == null ? null : VirtualDeviceBackingInfoExtensions.ConvertTo40(virtualLsiLogicController.backing);
            val.deviceInfo = virtualLsiLogicController.deviceInfo == null ? null : ConvertTo40(virtualLsiLogicController.deviceInfo);
            val.connectable = virtualLsiLogicController.connectable == null ? null : ConvertTo40(virtualLsiLogicController.connectable);
            val.controllerKey = virtualLsiLogicController.controllerKey;
            val.controllerKeySpecified = virtualLsiLogicController.controllerKeySpecified;
            val.dynamicProperty = virtualLsiLogicController.dynamicProperty == null ? null : DynamicPropertyArrayExtensions.ConvertTo40(virtualLsiLogicController.dynamicProperty);
            val.dynamicType = virtualLsiLogicController.dynamicType;
            val.key = virtualLsiLogicController.key;
            val.unitNumber = virtualLsiLogicController.unitNumber;
            val.unitNumberSpecified = virtualLsiLogicController.unitNumberSpecified;
            val.busNumber = virtualLsiLogicController.busNumber;
            val.device = virtualLsiLogicController.device;
            val.hotAddRemove = virtualLsiLogicController.hotAddRemove;
            val.hotAddRemoveSpecified = virtualLsiLogicController.hotAddRemoveSpecified;
            val.scsiCtlrUnitNumber = virtualLsiLogicController.scsiCtlrUnitNumber;
            val.scsiCtlrUnitNumberSpecified = virtualLsiLogicController.scsiCtlrUnitNumberSpecified;
            // The ConvertTo40 overload for sharedBus is called unconditionally, as in the
            // Vim20-target methods, before the finished object is returned.
            val.sharedBus = ConvertTo40(virtualLsiLogicController.sharedBus);
            return val;
        }
	}
}
