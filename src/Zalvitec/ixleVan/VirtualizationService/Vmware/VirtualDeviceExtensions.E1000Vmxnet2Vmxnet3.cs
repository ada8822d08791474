/*
 * Converts virtual network adapter device objects (E1000, Vmxnet, Vmxnet2, Vmxnet3) between the
 * Vim20, Vim40 and Vim50 type families by building a new target object and copying every member
 * shown. Plain values such as keys, unit numbers, address type, MAC address and the wake-on-LAN
 * flag are assigned directly. Nested members are each converted by their own ConvertTo40,
 * ConvertTo50 or ConvertTo20 overload, and only when they are not null. The methods share no state
 * and can be called in any order. The direction pairs differ by device: E1000 converts 50 to 40
 * and 20 or 40 to 50, Vmxnet2 and Vmxnet3 convert only between 40 and 50, and Vmxnet converts only
 * from 40 to 20.
 */
namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
    public static partial class VirtualDeviceExtensions
    {
        /// <summary>
        /// Downgrades a Vim50 E1000 adapter to its Vim40 form. The receiver must not be null,
        /// because its members are read at once and the call throws a NullReferenceException rather
        /// than returning null.
        /// </summary>
        public static Zalvitec.Vmware.Vim40.VirtualE1000 ConvertTo40(this Zalvitec.Vmware.Vim50.VirtualE1000 virtualE1000)
        {
            // Each nested member goes through a null guard, so a null backing, deviceInfo,
            // connectable or dynamicProperty stays null and its converter is never called. For
            // example, a source with backing null and key 4000 gives a target with backing null
            // and key 4000, while its non-null deviceInfo is rebuilt as the Vim40 type.
            return new Zalvitec.Vmware.Vim40.VirtualE1000
                   	{
                   		backing = virtualE1000.backing == null ? null : virtualE1000.backing.ConvertTo40(),
                   		deviceInfo = virtualE1000.deviceInfo == null ? null : virtualE1000.deviceInfo.ConvertTo40(),
                   		connectable = virtualE1000.connectable == null ? null : virtualE1000.connectable.ConvertTo40(),
                   		controllerKey = virtualE1000.controllerKey,
                   		controllerKeySpecified = virtualE1000.controllerKeySpecified,
                   		dynamicProperty = virtualE1000.dynamicProperty == null ? null : virtualE1000.dynamicProperty.ConvertTo40(),
                   		dynamicType = virtualE1000.dynamicType,
                   		key = virtualE1000.key,
                   		unitNumber = virtualE1000.unitNumber,
                   		unitNumberSpecified = virtualE1000.unitNumberSpecified,
                   		addressType = virtualE1000.addressType,
                   		macAddress = virtualE1000.macAddress,
                   		wakeOnLanEnabled = virtualE1000.wakeOnLanEnabled,
                   		wakeOnLanEnabledSpecified = virtualE1000.wakeOnLanEnabledSpecified,
                   	};
        }

        /// <summary>
        /// Upgrades a Vim20 E1000 adapter directly to the Vim50 form, without an intermediate Vim40
        /// step. Each nested member relies on a matching Vim20-to-Vim50 ConvertTo50 overload for
        /// its own type.
        /// </summary>
        public static Zalvitec.Vmware.Vim50.VirtualE1000 ConvertTo50(this Zalvitec.Vmware.Vim20.VirtualE1000 virtualE1000)
        {
            // Each value is copied together with its Specified flag, so the pair stays consistent.
            // If a flag assignment were dropped, the target flag would keep its default while the
            // value was still set. For example, unitNumber 7 with unitNumberSpecified false
            // arrives as 7 and false.
            return new Zalvitec.Vmware.Vim50.VirtualE1000
                   	{
                   		backing = virtualE1000.backing == null ? null : virtualE1000.backing.ConvertTo50(),
                   		deviceInfo = virtualE1000.deviceInfo == null ? null : virtualE1000.deviceInfo.ConvertTo50(),
                   		connectable = virtualE1000.connectable == null ? null : virtualE1000.connectable.ConvertTo50(),
                   		controllerKey = virtualE1000.controllerKey,
                   		controllerKeySpecified = virtualE1000.controllerKeySpecified,
                   		dynamicProperty = virtualE1000.dynamicProperty == null ? null : virtualE1000.dynamicProperty.ConvertTo50(),
                   		dynamicType = virtualE1000.dynamicType,
                   		key = virtualE1000.key,
                   		unitNumber = virtualE1000.unitNumber,
                   		unitNumberSpecified = virtualE1000.unitNumberSpecified,
                   		addressType = virtualE1000.addressType,
                   		macAddress = virtualE1000.macAddress,
                   		wakeOnLanEnabled = virtualE1000.wakeOnLanEnabled,
                   		wakeOnLanEnabledSpecified = virtualE1000.wakeOnLanEnabledSpecified,
                   	};
        }

        /// <summary>
        /// Upgrades a Vim40 E1000 adapter to Vim50 with the same member list as the Vim20 overload.
        /// C# picks between the two overloads from the static type of the receiver.
        /// </summary>
        public static Zalvitec.Vmware.Vim50.VirtualE1000 ConvertTo50(this Zalvitec.Vmware.Vim40.VirtualE1000 virtualE1000)
        {
            // Strings such as dynamicType and macAddress are assigned by reference. Because .NET
            // strings are immutable, the source and target can share them without affecting each
            // other.
            return new Zalvitec.Vmware.Vim50.VirtualE1000
                   	{
                   		backing = virtualE1000.backing == null ? null : virtualE1000.backing.ConvertTo50(),
                   		deviceInfo = virtualE1000.deviceInfo == null ? null : virtualE1000.deviceInfo.ConvertTo50(),
                   		connectable = virtualE1000.connectable == null ? null : virtualE1000.connectable.ConvertTo50(),
                   		controllerKey = virtualE1000.controllerKey,
                   		controllerKeySpecified = virtualE1000.controllerKeySpecified,
                   		dynamicProperty = virtualE1000.dynamicProperty == null ? null : virtualE1000.dynamicProperty.ConvertTo50(),
                   		dynamicType = virtualE1000.dynamicType,
                   		key = virtualE1000.key,
                   		unitNumber = virtualE1000.unitNumber,
                   		unitNumberSpecified = virtualE1000.unitNumberSpecified,
                   		addressType = virtualE1000.addressType,
                   		macAddress = virtualE1000.macAddress,
                   		wakeOnLanEnabled = virtualE1000.wakeOnLanEnabled,
                   		wakeOnLanEnabledSpecified = virtualE1000.wakeOnLanEnabledSpecified,
                   	};
        }

        /// <summary>
        /// Downgrades a Vim50 Vmxnet3 adapter to Vim40. It copies the same fourteen members as the
        /// E1000 converters, and any Vim50-only member not listed here is not carried over.
        /// </summary>
        public static Zalvitec.Vmware.Vim40.VirtualVmxnet3 ConvertTo40(this Zalvitec.Vmware.Vim50.VirtualVmxnet3 virtualVmxnet3)
        {
            // The new object is built in a single object initializer. The caller gets a fresh
            // instance, and the source is only read, never modified.
            return new Zalvitec.Vmware.Vim40.VirtualVmxnet3
                   	{
                   		backing = virtualVmxnet3.backing == null ? null : virtualVmxnet3.backing.ConvertTo40(),
                   		deviceInfo = virtualVmxnet3.deviceInfo == null ? null : virtualVmxnet3.deviceInfo.ConvertTo40(),
                   		connectable = virtualVmxnet3.connectable == null ? null : virtualVmxnet3.connectable.ConvertTo40(),
                   		controllerKey = virtualVmxnet3.controllerKey,
                   		controllerKeySpecified = virtualVmxnet3.controllerKeySpecified,
                   		dynamicProperty = virtualVmxnet3.dynamicProperty == null ? null : virtualVmxnet3.dynamicProperty.ConvertTo40(),
                   		dynamicType = virtualVmxnet3.dynamicType,
                   		key = virtualVmxnet3.key,
                   		unitNumber = virtualVmxnet3.unitNumber,
                   		unitNumberSpecified = virtualVmxnet3.unitNumberSpecified,
                   		addressType = virtualVmxnet3.addressType,
                   		macAddress = virtualVmxnet3.macAddress,
                   		wakeOnLanEnabled = virtualVmxnet3.wakeOnLanEnabled,
                   		wakeOnLanEnabledSpecified = virtualVmxnet3.wakeOnLanEnabledSpecified,
                   	};
        }

        /// <summary>
        /// Upgrades a Vim40 Vmxnet3 adapter to Vim50. The receiver must not be null, and a null
        /// nested member gives a null target member.
        /// </summary>
        public static Zalvitec.Vmware.Vim50.VirtualVmxnet3 ConvertTo50(this Zalvitec.Vmware.Vim40.VirtualVmxnet3 virtualVmxnet3)
        {
            // The key and controllerKey values are copied unchanged. A device that referred to its
            // controller by key before conversion still refers to the same key afterwards.
            return new Zalvitec.Vmware.Vim50.VirtualVmxnet3
                   	{
                   		backing = virtualVmxnet3.backing == null ? null : virtualVmxnet3.backing.ConvertTo50(),
                   		deviceInfo = virtualVmxnet3.deviceInfo == null ? null : virtualVmxnet3.deviceInfo.ConvertTo50(),
                   		connectable = virtualVmxnet3.connectable == null ? null : virtualVmxnet3.connectable.ConvertTo50(),
                   		controllerKey = virtualVmxnet3.controllerKey,
                   		controllerKeySpecified = virtualVmxnet3.controllerKeySpecified,
                   		dynamicProperty = virtualVmxnet3.dynamicProperty == null ? null : virtualVmxnet3.dynamicProperty.ConvertTo50(),
                   		dynamicType = virtualVmxnet3.dynamicType,
                   		key = virtualVmxnet3.key,
                   		unitNumber = virtualVmxnet3.unitNumber,
                   		unitNumberSpecified = virtualVmxnet3.unitNumberSpecified,
                   		addressType = virtualVmxnet3.addressType,
                   		macAddress = virtualVmxnet3.macAddress,
                   		wakeOnLanEnabled = virtualVmxnet3.wakeOnLanEnabled,
                   		wakeOnLanEnabledSpecified = virtualVmxnet3.wakeOnLanEnabledSpecified,
                   	};
        }

        /// <summary>
        /// Downgrades a Vim50 Vmxnet2 adapter to Vim40, following the same field-by-field pattern.
        /// Nested values go through their own Vim50-to-Vim40 overloads.
        /// </summary>
        public static Zalvitec.Vmware.Vim40.VirtualVmxnet2 ConvertTo40(this Zalvitec.Vmware.Vim50.VirtualVmxnet2 virtualVmxnet2)
        {
            // The wakeOnLanEnabled and wakeOnLanEnabledSpecified members travel as a pair. A
            // source with wakeOnLanEnabled true but the flag false keeps both values as they are
            // in the target.
            return new Zalvitec.Vmware.Vim40.VirtualVmxnet2
                   	{
                   		backing = virtualVmxnet2.backing == null ? null : virtualVmxnet2.backing.ConvertTo40(),
                   		deviceInfo = virtualVmxnet2.deviceInfo == null ? null : virtualVmxnet2.deviceInfo.ConvertTo40(),
                   		connectable = virtualVmxnet2.connectable == null ? null : virtualVmxnet2.connectable.ConvertTo40(),
                   		controllerKey = virtualVmxnet2.controllerKey,
                   		controllerKeySpecified = virtualVmxnet2.controllerKeySpecified,
                   		dynamicProperty = virtualVmxnet2.dynamicProperty == null ? null : virtualVmxnet2.dynamicProperty.ConvertTo40(),
                   		dynamicType = virtualVmxnet2.dynamicType,
                   		key = virtualVmxnet2.key,
                   		unitNumber = virtualVmxnet2.unitNumber,
                   		unitNumberSpecified = virtualVmxnet2.unitNumberSpecified,
                   		addressType = virtualVmxnet2.addressType,
                   		macAddress = virtualVmxnet2.macAddress,
                   		wakeOnLanEnabled = virtualVmxnet2.wakeOnLanEnabled,
                   		wakeOnLanEnabledSpecified = virtualVmxnet2.wakeOnLanEnabledSpecified,
                   	};
        }

        /// <summary>
        /// Upgrades a Vim40 Vmxnet2 adapter to Vim50. This is the inverse direction of the
        /// converter above and copies the same member list.
        /// </summary>
        public static Zalvitec.Vmware.Vim50.VirtualVmxnet2 ConvertTo50(this Zalvitec.Vmware.Vim40.VirtualVmxnet2 virtualVmxnet2)
        {
            // Only deviceInfo, backing, connectable and dynamicProperty are converted by calling
            // another overload. The remaining members are plain assignments from the source.
            return new Zalvitec.Vmware.Vim50.VirtualVmxnet2
                   	{
                   		backing = virtualVmxnet2.backing == null ? null : virtualVmxnet2.backing.ConvertTo50(),
                   		deviceInfo = virtualVmxnet2.deviceInfo == null ? null : virtualVmxnet2.deviceInfo.ConvertTo50(),
                   		connectable = virtualVmxnet2.connectable == null ? null : virtualVmxnet2.connectable.ConvertTo50(),
                   		controllerKey = virtualVmxnet2.controllerKey,
                   		controllerKeySpecified = virtualVmxnet2.controllerKeySpecified,
                   		dynamicProperty = virtualVmxnet2.dynamicProperty == null ? null : virtualVmxnet2.dynamicProperty.ConvertTo50(),
                   		dynamicType = virtualVmxnet2.dynamicType,
                   		key = virtualVmxnet2.key,
                   		unitNumber = virtualVmxnet2.unitNumber,
                   		unitNumberSpecified = virtualVmxnet2.unitNumberSpecified,
                   		addressType = virtualVmxnet2.addressType,
                   		macAddress = virtualVmxnet2.macAddress,
                   		wakeOnLanEnabled = virtualVmxnet2.wakeOnLanEnabled,
                   		wakeOnLanEnabledSpecified = virtualVmxnet2.wakeOnLanEnabledSpecified,
                   	};
        }

        /// <summary>
        /// Downgrades a Vim40 Vmxnet adapter to Vim20. It is the only method here that targets the
        /// Vim20 family, and each nested converter it calls must be a Vim40-to-Vim20 ConvertTo20
        /// overload.
        /// </summary>
        public static Zalvitec.Vmware.Vim20.VirtualVmxnet ConvertTo20(this Zalvitec.Vmware.Vim40.VirtualVmxnet virtualVmxnet)
        {
            // The null guards mean a Vim40 Vmxnet with connectable null and addressType set gives
            // a Vim20 object with connectable null and the same addressType. Each non-null nested
            // member is rebuilt as its Vim20 type.
            return new Zalvitec.Vmware.Vim20.VirtualVmxnet
                   	{
                   		backing = virtualVmxnet.backing == null ? null : virtualVmxnet.backing.ConvertTo20(),
                   		deviceInfo = virtualVmxnet.deviceInfo == null ? null : virtualVmxnet.deviceInfo.ConvertTo20(),
                   		connectable = virtualVmxnet.connectable == null ? null : virtualVmxnet.connectable.ConvertTo20(),
                   		controllerKey = virtualVmxnet.controllerKey,
                   		controllerKeySpecified = virtualVmxnet.controllerKeySpecified,
                   		dynamicProperty = virtualVmxnet.dynamicProperty == null ? null : virtualVmxnet.dynamicProperty.ConvertTo20(),
                   		dynamicType = virtualVmxnet.dynamicType,
                   		key = virtualVmxnet.key,
                   		unitNumber = virtualVmxnet.unitNumber,
                   		unitNumberSpecified = virtualVmxnet.unitNumberSpecified,
                   		addressType = virtualVmxnet.addressType,
                   		macAddress = virtualVmxnet.macAddress,
                   		wakeOnLanEnabled = virtualVmxnet.wakeOnLanEnabled,
                   		wakeOnLanEnabledSpecified = virtualVmxnet.wakeOnLanEnabledSpecified,
                   	};
        }
    }
}
