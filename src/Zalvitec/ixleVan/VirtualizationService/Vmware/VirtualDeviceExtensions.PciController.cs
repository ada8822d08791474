/*
 * Translates virtual device controller objects between three versioned sets of VMware API types,
 * reached here through the Vim20, Vim40 and Vim50 aliases, so a device read under one version can
 * be handed on as another. Every method is a static extension method whose source type and name
 * pick the direction, and every one builds a new target object in a single object initializer.
 * Plain values are copied across unchanged. Nested parts go through the ConvertTo overload for the
 * same target version, so a whole device tree is translated by this chain of calls. No state is
 * shared, so the methods can be called in any order.
 */
using Vim20 = Zalvitec.Vmware.Vim20;
using Vim40 = Zalvitec.Vmware.Vim40;
using Vim50 = Zalvitec.Vmware.Vim50;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
    public static partial class VirtualDeviceExtensions
    {
        #region VirtualLsiLogicController

        /// <summary>
        /// Downgrades an LSI Logic controller from the Vim50 types to Vim40. The argument is
        /// dereferenced at once, so a null controller throws NullReferenceException rather than
        /// yielding null, and callers that may hold no controller must test first.
        /// </summary>
        public static Vim40.VirtualLsiLogicController ConvertTo40(this Vim50.VirtualLsiLogicController virtualLsiLogicController)
        {
            // The nested backing, deviceInfo, connectable and dynamicProperty members are tested
            // for null before conversion, so an absent part stays null in the result instead of
            // being handed to its overload. sharedBus is the one nested value converted with no
            // such test. Each *Specified flag is copied right beside its value so the pair stays
            // together; for example, unitNumber 7 with unitNumberSpecified false comes out as 7
            // and false.
            var virtualLsiLogicControllerClone = new Vim40.VirtualLsiLogicController
            {
                backing =  (virtualLsiLogicController.backing == null)? null : virtualLsiLogicController.backing.ConvertTo40(),
                deviceInfo = (virtualLsiLogicController.deviceInfo == null)? null : virtualLsiLogicController.deviceInfo.ConvertTo40(),
                connectable = (virtualLsiLogicController.connectable == null)? null : virtualLsiLogicController.connectable.ConvertTo40(),
                controllerKey = virtualLsiLogicController.controllerKey,
                controllerKeySpecified = virtualLsiLogicController.controllerKeySpecified,
                dynamicProperty = (virtualLsiLogicController.dynamicProperty == null)? null : virtualLsiLogicController.dynamicProperty.ConvertTo40(),
                dynamicType = virtualLsiLogicController.dynamicType,
                key = virtualLsiLogicController.key,
                unitNumber = virtualLsiLogicController.unitNumber,
                unitNumberSpecified = virtualLsiLogicController.unitNumberSpecified,
                busNumber = virtualLsiLogicController.busNumber,
                device = virtualLsiLogicController.device,
                hotAddRemove = virtualLsiLogicController.hotAddRemove,
                hotAddRemoveSpecified = virtualLsiLogicController.hotAddRemoveSpecified,
                scsiCtlrUnitNumber = virtualLsiLogicController.scsiCtlrUnitNumber,
                scsiCtlrUnitNumberSpecified = virtualLsiLogicController.scsiCtlrUnitNumberSpecified,
                sharedBus = virtualLsiLogicController.sharedBus.ConvertTo40()
            };
            // The Vim50 input is only read here, so the source controller is left as it was and
            // the returned clone is the only new object.
            return virtualLsiLogicControllerClone;
        }
        
        /// <summary>
        /// Moves an LSI Logic controller from Vim20 straight to Vim50 in one step, without building
        /// a Vim40 object in between. The nested parts likewise use their Vim20-to-Vim50 overloads.
        /// </summary>
        public static Vim50.VirtualLsiLogicController ConvertTo50(this Vim20.VirtualLsiLogicController virtualLsiLogicController)
        {
            // Field for field this matches the Vim40 overload below. key, busNumber, device and
            // the hotAddRemove setting are kept as they were, so a controller with key 1000 on bus
            // 0 is still key 1000 on bus 0 after the upgrade.
            var virtualLsiLogicControllerClone = new Vim50.VirtualLsiLogicController
            {
                backing = (virtualLsiLogicController.backing == null)? null : virtualLsiLogicController.backing.ConvertTo50(),
                deviceInfo = (virtualLsiLogicController.deviceInfo == null)? null : virtualLsiLogicController.deviceInfo.ConvertTo50(),
                connectable = (virtualLsiLogicController.connectable == null)? null : virtualLsiLogicController.connectable.ConvertTo50(),
                controllerKey = virtualLsiLogicController.controllerKey,
                controllerKeySpecified = virtualLsiLogicController.controllerKeySpecified,
                dynamicProperty = (virtualLsiLogicController.dynamicProperty == null)? null : virtualLsiLogicController.dynamicProperty.ConvertTo50(),
                dynamicType = virtualLsiLogicController.dynamicType,
                key = virtualLsiLogicController.key,
                unitNumber = virtualLsiLogicController.unitNumber,
                unitNumberSpecified = virtualLsiLogicController.unitNumberSpecified,
                busNumber = virtualLsiLogicController.busNumber,
                device = virtualLsiLogicController.device,
                hotAddRemove = virtualLsiLogicController.hotAddRemove,
                hotAddRemoveSpecified = virtualLsiLogicController.hotAddRemoveSpecified,
                scsiCtlrUnitNumber = virtualLsiLogicController.scsiCtlrUnitNumber,
                scsiCtlrUnitNumberSpecified = virtualLsiLogicController.scsiCtlrUnitNumberSpecified,
                sharedBus = virtualLsiLogicController.sharedBus.ConvertTo50()
            };
            // A null nested part in the Vim20 input arrives as null here, not as an empty Vim50
            // object.
            return virtualLsiLogicControllerClone;
        }
        /// <summary>
        /// Upgrades a Vim40 LSI Logic controller to Vim50. It differs from the Vim20 overload above
        /// only in its source type, which is what the compiler uses to choose between the two.
        /// </summary>
        public static Vim50.VirtualLsiLogicController ConvertTo50(this Vim40.VirtualLsiLogicController virtualLsiLogicController)
        {
            // scsiCtlrUnitNumber and its Specified flag are copied as a pair, as are
            // controllerKey, unitNumber and hotAddRemove with theirs. Changing one member of a
            // pair without the other would let the value and its flag disagree in the result.
            var virtualLsiLogicControllerClone = new Vim50.VirtualLsiLogicController
            {
                backing = (virtualLsiLogicController.backing == null)? null : virtualLsiLogicController.backing.ConvertTo50(),
                deviceInfo = (virtualLsiLogicController.deviceInfo == null)? null : virtualLsiLogicController.deviceInfo.ConvertTo50(),
                connectable = (virtualLsiLogicController.connectable == null)? null : virtualLsiLogicController.connectable.ConvertTo50(),
                controllerKey = virtualLsiLogicController.controllerKey,
                controllerKeySpecified = virtualLsiLogicController.controllerKeySpecified,
                dynamicProperty = (virtualLsiLogicController.dynamicProperty == null)? null : virtualLsiLogicController.dynamicProperty.ConvertTo50(),
                dynamicType = virtualLsiLogicController.dynamicType,
                key = virtualLsiLogicController.key,
                unitNumber = virtualLsiLogicController.unitNumber,
                unitNumberSpecified = virtualLsiLogicController.unitNumberSpecified,
                busNumber = virtualLsiLogicController.busNumber,
                device = virtualLsiLogicController.device,
                hotAddRemove = virtualLsiLogicController.hotAddRemove,
                hotAddRemoveSpecified = virtualLsiLogicController.hotAddRemoveSpecified,
                scsiCtlrUnitNumber = virtualLsiLogicController.scsiCtlrUnitNumber,
                scsiCtlrUnitNumberSpecified = virtualLsiLogicController.scsiCtlrUnitNumberSpecified,
                sharedBus = virtualLsiLogicController.sharedBus.ConvertTo50()
            };
            return virtualLsiLogicControllerClone;
        }
        #endregion

        #region VirtualPCIController
        
        /// <summary>
        /// Downgrades a generic PCI controller from Vim40 to Vim20. Only the members listed below
        /// are set, so any other member of the new Vim20 object keeps its default value.
        /// </summary>
        public static Vim20.VirtualPCIController ConvertTo20(this Vim40.VirtualPCIController virtualPciController)
        {
            // Unlike the LSI Logic initializers, this one has no sharedBus, scsiCtlrUnitNumber or
            // hotAddRemove members. The nested parts are null-tested and converted to Vim20, and
            // the remaining members are copied.
            var virtualPCIControllerClone = new Vim20.VirtualPCIController
                                         	{
                                         		backing = (virtualPciController.backing == null)? null : virtualPciController.backing.ConvertTo20(),
                                         		deviceInfo = (virtualPciController.deviceInfo == null)? null : virtualPciController.deviceInfo.ConvertTo20(),
                                         		connectable = (virtualPciController.connectable == null)? null : virtualPciController.connectable.ConvertTo20(),
                                         		controllerKey = virtualPciController.controllerKey,
                                         		controllerKeySpecified = virtualPciController.controllerKeySpecified,
                                         		dynamicProperty = (virtualPciController.dynamicProperty == null) ? null : virtualPciController.dynamicProperty.ConvertTo20(),
                                         		dynamicType = virtualPciController.dynamicType,
                                         		key = virtualPciController.key,
                                         		unitNumber = virtualPciController.unitNumber,
                                         		unitNumberSpecified = virtualPciController.unitNumberSpecified,
                                         		busNumber = virtualPciController.busNumber,
                                         		device = virtualPciController.device
                                         	};
            // A null argument throws NullReferenceException on the first member read, so this
            // return is reached only for a real controller.
            return virtualPCIControllerClone;
        }
        /// <summary>
        /// Downgrades a PCI controller from Vim50 to Vim20 directly. The body is the same as in the
        /// Vim40 overload, and the source type alone decides which one the compiler binds.
        /// </summary>
        public static Vim20.VirtualPCIController ConvertTo20(this Vim50.VirtualPCIController virtualPciController)
        {
            // dynamicProperty gets the same null test as the other nested parts. dynamicType, key,
            // unitNumber, busNumber and device pass through without conversion, so, for example,
            // busNumber 0 and key 100 come out as 0 and 100.
            var virtualPCIControllerClone = new Vim20.VirtualPCIController
                                         	{
                                         		backing = (virtualPciController.backing == null)? null : virtualPciController.backing.ConvertTo20(),
                                         		deviceInfo = (virtualPciController.deviceInfo == null)? null : virtualPciController.deviceInfo.ConvertTo20(),
                                         		connectable = (virtualPciController.connectable == null)? null : virtualPciController.connectable.ConvertTo20(),
                                         		controllerKey = virtualPciController.controllerKey,
                                         		controllerKeySpecified = virtualPciController.controllerKeySpecified,
                                         		dynamicProperty = (virtualPciController.dynamicProperty == null) ? null : virtualPciController.dynamicProperty.ConvertTo20(),
                                         		dynamicType = virtualPciController.dynamicType,
                                         		key = virtualPciController.key,
                                         		unitNumber = virtualPciController.unitNumber,
                                         		unitNumberSpecified = virtualPciController.unitNumberSpecified,
                                         		busNumber = virtualPciController.busNumber,
                                         		device = virtualPciController.device
                                         	};
            return virtualPCIControllerClone;
        }

        /// <summary>
        /// Upgrades a PCI controller from Vim20 to Vim40. Together with the other five PCI
        /// overloads, it covers every direction among the three versions.
        /// </summary>
        public static Vim40.VirtualPCIController ConvertTo40(this Vim20.VirtualPCIController virtualPciController)
        {
            // controllerKeySpecified and unitNumberSpecified travel with controllerKey and
            // unitNumber, so the flag the source held for each value is the flag the result holds.
            var virtualPCIControllerClone = new Vim40.VirtualPCIController
                                         	{
                                         		backing = (virtualPciController.backing == null)? null : virtualPciController.backing.ConvertTo40(),
                                         		deviceInfo = (virtualPciController.deviceInfo == null)? null : virtualPciController.deviceInfo.ConvertTo40(),
                                         		connectable = (virtualPciController.connectable == null)? null : virtualPciController.connectable.ConvertTo40(),
                                         		controllerKey = virtualPciController.controllerKey,
                                         		controllerKeySpecified = virtualPciController.controllerKeySpecified,
                                         		dynamicProperty = (virtualPciController.dynamicProperty == null) ? null : virtualPciController.dynamicProperty.ConvertTo40(),
                                         		dynamicType = virtualPciController.dynamicType,
                                         		key = virtualPciController.key,
                                         		unitNumber = virtualPciController.unitNumber,
                                         		unitNumberSpecified = virtualPciController.unitNumberSpecified,
                                         		busNumber = virtualPciController.busNumber,
                                         		device = virtualPciController.device
                                         	};
            return virtualPCIControllerClone;
        }
        /// <summary>
        /// Downgrades a Vim50 PCI controller to Vim40, converting each nested part with its own
        /// Vim50-to-Vim40 overload.
        /// </summary>
        public static Vim40.VirtualPCIController ConvertTo40(this Vim50.VirtualPCIController virtualPciController)
        {
            // Each nested part is converted only when present. A Vim50 controller whose
            // connectable is null yields a Vim40 controller whose connectable is null.
            var virtualPCIControllerClone = new Vim40.VirtualPCIController
                                         	{
                                         		backing = (virtualPciController.backing == null)? null : virtualPciController.backing.ConvertTo40(),
                                         		deviceInfo = (virtualPciController.deviceInfo == null)? null : virtualPciController.deviceInfo.ConvertTo40(),
                                         		connectable = (virtualPciController.connectable == null)? null : virtualPciController.connectable.ConvertTo40(),
                                         		controllerKey = virtualPciController.controllerKey,
                                         		controllerKeySpecified = virtualPciController.controllerKeySpecified,
                                         		dynamicProperty = (virtualPciController.dynamicProperty == null) ? null : virtualPciController.dynamicProperty.ConvertTo40(),
                                         		dynamicType = virtualPciController.dynamicType,
                                         		key = virtualPciController.key,
                                         		unitNumber = virtualPciController.unitNumber,
                                         		unitNumberSpecified = virtualPciController.unitNumberSpecified,
                                         		busNumber = virtualPciController.busNumber,
                                         		device = virtualPciController.device
                                         	};
            return virtualPCIControllerClone;
        }

        /// <summary>
        /// Upgrades a PCI controller from Vim20 to Vim50 in one step, in the same way as the LSI
        /// Logic upgrade that also skips Vim40.
        /// </summary>
        public static Vim50.VirtualPCIController ConvertTo50(this Vim20.VirtualPCIController virtualPciController)
        {
            // device is assigned as it is rather than through a conversion, the same as key and
            // busNumber. Only the four nested members are rebuilt for the new version.
            var virtualPCIControllerClone = new Vim50.VirtualPCIController
                                         	{
                                         		backing = (virtualPciController.backing == null)? null : virtualPciController.backing.ConvertTo50(),
                                         		deviceInfo = (virtualPciController.deviceInfo == null)? null : virtualPciController.deviceInfo.ConvertTo50(),
                                         		connectable = (virtualPciController.connectable == null)? null : virtualPciController.connectable.ConvertTo50(),
                                         		controllerKey = virtualPciController.controllerKey,
                                         		controllerKeySpecified = virtualPciController.controllerKeySpecified,
                                         		dynamicProperty = (virtualPciController.dynamicProperty == null) ? null : virtualPciController.dynamicProperty.ConvertTo50(),
                                         		dynamicType = virtualPciController.dynamicType,
                                         		key = virtualPciController.key,
                                         		unitNumber = virtualPciController.unitNumber,
                                         		unitNumberSpecified = virtualPciController.unitNumberSpecified,
                                         		busNumber = virtualPciController.busNumber,
                                         		device = virtualPciController.device
                                         	};
            return virtualPCIControllerClone;
        }
        /// <summary>
        /// Upgrades a PCI controller from Vim40 to Vim50, the reverse of the Vim50-to-Vim40
        /// overload above. Running a controller through both keeps every member set here, while
        /// members outside this list are left at their defaults.
        /// </summary>
        public static Vim50.VirtualPCIController ConvertTo50(this Vim40.VirtualPCIController virtualPciController)
        {
            // As with every conversion in this file, the argument must not be null, because its
            // members are read without a check on it.
            var virtualPCIControllerClone = new Vim50.VirtualPCIController
                                         	{
                                         		backing = (virtualPciController.backing == null)? null : virtualPciController.backing.ConvertTo50(),
                                         		deviceInfo = (virtualPciController.deviceInfo == null)? null : virtualPciController.deviceInfo.ConvertTo50(),
                                         		connectable = (virtualPciController.connectable == null)? null : virtualPciController.connectable.ConvertTo50(),
                                         		controllerKey = virtualPciController.controllerKey,
                                         		controllerKeySpecified = virtualPciController.controllerKeySpecified,
                                         		dynamicProperty = (virtualPciController.dynamicProperty == null) ? null : virtualPciController.dynamicProperty.ConvertTo50(),
                                         		dynamicType = virtualPciController.dynamicType,
                                         		key = virtualPciController.key,
                                         		unitNumber = virtualPciController.unitNumber,
                                         		unitNumberSpecified = virtualPciController.unitNumberSpecified,
                                         		busNumber = virtualPciController.busNumber,
                                         		device = virtualPciController.device
                                         	};
            // The new Vim50 controller is returned. The Vim40 source is not written to, so callers
            // may keep using it.
            return virtualPCIControllerClone;
        }
        #endregion
    }
}
