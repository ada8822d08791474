/*
 * Converts VMware virtual network adapter descriptions between the Vim20, Vim40 and Vim50 object
 * models, for the Vmxnet and PCNet32 adapter kinds. Each method is an extension on the source type
 * that allocates a new target object and fills it through an object initializer. Plain values such
 * as the key, unit number, controller key, MAC address fields and wake-on-LAN settings are
 * assigned as they are. The four nested members (backing, deviceInfo, connectable and
 * dynamicProperty) go to the matching ConvertTo20, ConvertTo40 or ConvertTo50 overload for that
 * nested type, and a null nested member stays null. The methods shown keep no state and none calls
 * another, so each version pair is one direct call with no required order.
 */
namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
    public static partial class VirtualDeviceExtensions
    {
        #region VirtualVmxnet to version

        /// <summary>
        /// Maps a Vim50 Vmxnet adapter to the Vim20 shape. The argument itself must not be null:
        /// the first member read on it throws NullReferenceException. Only the members named in the
        /// initializer reach the result, so any other data the Vim50 object carries is not carried
        /// over.
        /// </summary>
        public static Zalvitec.Vmware.Vim20.VirtualVmxnet ConvertTo20(this Zalvitec.Vmware.Vim50.VirtualVmxnet virtualVmxnet)
        {
            // Initializers run in the order written, so backing is converted first. If any nested
            // conversion throws, the exception propagates and the caller gets no object at all,
            // not a half-filled one.
            return new Zalvitec.Vmware.Vim20.VirtualVmxnet()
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
                wakeOnLanEnabledSpecified = virtualVmxnet.wakeOnLanEnabledSpecified
            };
        }

        /// <summary>
        /// Converts a Vim20 Vmxnet adapter to Vim40. Each optional value travels with its Specified
        /// flag. For example, a source with unitNumber 3 and unitNumberSpecified false yields a
        /// target with unitNumber 3 and unitNumberSpecified false, so the result keeps the same set
        /// or unset state instead of treating 3 as meaningful.
        /// </summary>
        public static Zalvitec.Vmware.Vim40.VirtualVmxnet ConvertTo40(this Zalvitec.Vmware.Vim20.VirtualVmxnet virtualVmxnet)
        {
            // The null checks guard only the nested members. The scalar fields are copied even
            // when they hold default values, such as a key of 0.
            return new Zalvitec.Vmware.Vim40.VirtualVmxnet()
            {
                backing = virtualVmxnet.backing == null ? null : virtualVmxnet.backing.ConvertTo40(),
                deviceInfo = virtualVmxnet.deviceInfo == null ? null : virtualVmxnet.deviceInfo.ConvertTo40(),
                connectable = virtualVmxnet.connectable == null ? null : virtualVmxnet.connectable.ConvertTo40(),
                controllerKey = virtualVmxnet.controllerKey,
                controllerKeySpecified = virtualVmxnet.controllerKeySpecified,
                dynamicProperty = virtualVmxnet.dynamicProperty == null ? null : virtualVmxnet.dynamicProperty.ConvertTo40(),
                dynamicType = virtualVmxnet.dynamicType,
                key = virtualVmxnet.key,
                unitNumber = virtualVmxnet.unitNumber,
                unitNumberSpecified = virtualVmxnet.unitNumberSpecified,
                addressType = virtualVmxnet.addressType,
                macAddress = virtualVmxnet.macAddress,
                wakeOnLanEnabled = virtualVmxnet.wakeOnLanEnabled,
                wakeOnLanEnabledSpecified = virtualVmxnet.wakeOnLanEnabledSpecified
            };
        }

        /// <summary>
        /// Converts Vim50 straight to Vim40 with its own overloads for the nested members, without
        /// going through Vim20. A change to the Vmxnet field list has to be repeated in every
        /// overload in this region.
        /// </summary>
        public static Zalvitec.Vmware.Vim40.VirtualVmxnet ConvertTo40(this Zalvitec.Vmware.Vim50.VirtualVmxnet virtualVmxnet)
        {
            // addressType, macAddress and dynamicType are assigned directly with no conversion
            // call, so their types must be the same in both versions for this assignment to
            // compile.
            return new Zalvitec.Vmware.Vim40.VirtualVmxnet()
            {
                backing = virtualVmxnet.backing == null ? null : virtualVmxnet.backing.ConvertTo40(),
                deviceInfo = virtualVmxnet.deviceInfo == null ? null : virtualVmxnet.deviceInfo.ConvertTo40(),
                connectable = virtualVmxnet.connectable == null ? null : virtualVmxnet.connectable.ConvertTo40(),
                controllerKey = virtualVmxnet.controllerKey,
                controllerKeySpecified = virtualVmxnet.controllerKeySpecified,
                dynamicProperty = virtualVmxnet.dynamicProperty == null ? null : virtualVmxnet.dynamicProperty.ConvertTo40(),
                dynamicType = virtualVmxnet.dynamicType,
                key = virtualVmxnet.key,
                unitNumber = virtualVmxnet.unitNumber,
                unitNumberSpecified = virtualVmxnet.unitNumberSpecified,
                addressType = virtualVmxnet.addressType,
                macAddress = virtualVmxnet.macAddress,
                wakeOnLanEnabled = virtualVmxnet.wakeOnLanEnabled,
                wakeOnLanEnabledSpecified = virtualVmxnet.wakeOnLanEnabledSpecified
            };
        }

        #endregion

        #region VirtualVmxnet to Vim50

        /// <summary>
        /// Converts a Vim20 Vmxnet adapter up to Vim50. Only the fields the older type provides are
        /// set; anything the Vim50 type has beyond this list keeps the default it gets from its own
        /// construction.
        /// </summary>
        public static Zalvitec.Vmware.Vim50.VirtualVmxnet ConvertTo50(this Zalvitec.Vmware.Vim20.VirtualVmxnet virtualVmxnet)
        {
            // dynamicProperty is converted as a whole by its own ConvertTo50 overload. A null
            // value is kept as null rather than becoming an empty value.
            return new Zalvitec.Vmware.Vim50.VirtualVmxnet()
            {
                backing = virtualVmxnet.backing == null ? null : virtualVmxnet.backing.ConvertTo50(),
                deviceInfo = virtualVmxnet.deviceInfo == null ? null : virtualVmxnet.deviceInfo.ConvertTo50(),
                connectable = virtualVmxnet.connectable == null ? null : virtualVmxnet.connectable.ConvertTo50(),
                controllerKey = virtualVmxnet.controllerKey,
                controllerKeySpecified = virtualVmxnet.controllerKeySpecified,
                dynamicProperty = virtualVmxnet.dynamicProperty == null ? null : virtualVmxnet.dynamicProperty.ConvertTo50(),
                dynamicType = virtualVmxnet.dynamicType,
                key = virtualVmxnet.key,
                unitNumber = virtualVmxnet.unitNumber,
                unitNumberSpecified = virtualVmxnet.unitNumberSpecified,
                addressType = virtualVmxnet.addressType,
                macAddress = virtualVmxnet.macAddress,
                wakeOnLanEnabled = virtualVmxnet.wakeOnLanEnabled,
                wakeOnLanEnabledSpecified = virtualVmxnet.wakeOnLanEnabledSpecified
            };
        }

        /// <summary>
        /// Converts Vim40 to Vim50 with the same field list as the Vim20 overload above. The two
        /// differ only in which nested ConvertTo50 overloads the compiler selects from the source
        /// member types.
        /// </summary>
        public static Zalvitec.Vmware.Vim50.VirtualVmxnet ConvertTo50(this Zalvitec.Vmware.Vim40.VirtualVmxnet virtualVmxnet)
        {
            return new Zalvitec.Vmware.Vim50.VirtualVmxnet()
            {
                backing = virtualVmxnet.backing == null ? null : virtualVmxnet.backing.ConvertTo50(),
                deviceInfo = virtualVmxnet.deviceInfo == null ? null : virtualVmxnet.deviceInfo.ConvertTo50(),
                connectable = virtualVmxnet.connectable == null ? null : virtualVmxnet.connectable.ConvertTo50(),
                controllerKey = virtualVmxnet.controllerKey,
                controllerKeySpecified = virtualVmxnet.controllerKeySpecified,
                dynamicProperty = virtualVmxnet.dynamicProperty == null ? null : virtualVmxnet.dynamicProperty.ConvertTo50(),
                dynamicType = virtualVmxnet.dynamicType,
                key = virtualVmxnet.key,
                unitNumber = virtualVmxnet.unitNumber,
                unitNumberSpecified = virtualVmxnet.unitNumberSpecified,
                addressType = virtualVmxnet.addressType,
                macAddress = virtualVmxnet.macAddress,
                wakeOnLanEnabled = virtualVmxnet.wakeOnLanEnabled,
                wakeOnLanEnabledSpecified = virtualVmxnet.wakeOnLanEnabledSpecified
            };
        }

        #endregion

        #region Virutal PCNet32

        /// <summary>
        /// Converts a Vim40 PCNet32 adapter to Vim20. The field list is identical to the Vmxnet
        /// conversions, so a field added to one adapter kind usually needs the same line here.
        /// </summary>
        public static Zalvitec.Vmware.Vim20.VirtualPCNet32 ConvertTo20(this Zalvitec.Vmware.Vim40.VirtualPCNet32 virtualPCNet32)
        {
            // Each nested member is tested for null before its conversion call, because calling
            // the extension on a null member would leave the null handling to that overload.
            return new Zalvitec.Vmware.Vim20.VirtualPCNet32()
            {
                backing = virtualPCNet32.backing == null ? null : virtualPCNet32.backing.ConvertTo20(),
                deviceInfo = virtualPCNet32.deviceInfo == null ? null : virtualPCNet32.deviceInfo.ConvertTo20(),
                connectable = virtualPCNet32.connectable == null ? null : virtualPCNet32.connectable.ConvertTo20(),
                controllerKey = virtualPCNet32.controllerKey,
                controllerKeySpecified = virtualPCNet32.controllerKeySpecified,
                dynamicProperty = virtualPCNet32.dynamicProperty == null ? null : virtualPCNet32.dynamicProperty.ConvertTo20(),
                dynamicType = virtualPCNet32.dynamicType,
                key = virtualPCNet32.key,
                unitNumber = virtualPCNet32.unitNumber,
                unitNumberSpecified = virtualPCNet32.unitNumberSpecified,
                addressType = virtualPCNet32.addressType,
                macAddress = virtualPCNet32.macAddress,
                wakeOnLanEnabled = virtualPCNet32.wakeOnLanEnabled,
                wakeOnLanEnabledSpecified = virtualPCNet32.wakeOnLanEnabledSpecified
            };            
        }

        /// <summary>
        /// Converts a Vim50 PCNet32 adapter straight to Vim20. As in every method here, a null
        /// argument fails on the first member access instead of returning null.
        /// </summary>
        public static Zalvitec.Vmware.Vim20.VirtualPCNet32 ConvertTo20(this Zalvitec.Vmware.Vim50.VirtualPCNet32 virtualPCNet32)
        {
            // connectable and deviceInfo are rebuilt as Vim20 objects by their own overloads. The
            // result therefore holds new nested instances from those calls, not references to the
            // source's nested objects.
            return new Zalvitec.Vmware.Vim20.VirtualPCNet32()
            {
                backing = virtualPCNet32.backing == null ? null : virtualPCNet32.backing.ConvertTo20(),
                deviceInfo = virtualPCNet32.deviceInfo == null ? null : virtualPCNet32.deviceInfo.ConvertTo20(),
                connectable = virtualPCNet32.connectable == null ? null : virtualPCNet32.connectable.ConvertTo20(),
                controllerKey = virtualPCNet32.controllerKey,
                controllerKeySpecified = virtualPCNet32.controllerKeySpecified,
                dynamicProperty = virtualPCNet32.dynamicProperty == null ? null : virtualPCNet32.dynamicProperty.ConvertTo20(),
                dynamicType = virtualPCNet32.dynamicType,
                key = virtualPCNet32.key,
                unitNumber = virtualPCNet32.unitNumber,
                unitNumberSpecified = virtualPCNet32.unitNumberSpecified,
                addressType = virtualPCNet32.addressType,
                macAddress = virtualPCNet32.macAddress,
                wakeOnLanEnabled = virtualPCNet32.wakeOnLanEnabled,
                wakeOnLanEnabledSpecified = virtualPCNet32.wakeOnLanEnabledSpecified
            };    
        }


        /// <summary>
        /// Converts a Vim20 PCNet32 adapter up to Vim40. Optional values and their Specified flags
        /// are copied in pairs, so a wakeOnLanEnabled of false with wakeOnLanEnabledSpecified false
        /// stays marked as unset in the result.
        /// </summary>
        public static Zalvitec.Vmware.Vim40.VirtualPCNet32 ConvertTo40(this Zalvitec.Vmware.Vim20.VirtualPCNet32 virtualPCNet32)
        {
            // controllerKey and controllerKeySpecified are copied unchanged. The target keeps the
            // same controller reference only if device keys mean the same thing in both versions.
            return new Zalvitec.Vmware.Vim40.VirtualPCNet32()
            {
                backing = virtualPCNet32.backing == null ? null : virtualPCNet32.backing.ConvertTo40(),
                deviceInfo = virtualPCNet32.deviceInfo == null ? null : virtualPCNet32.deviceInfo.ConvertTo40(),
                connectable = virtualPCNet32.connectable == null ? null : virtualPCNet32.connectable.ConvertTo40(),
                controllerKey = virtualPCNet32.controllerKey,
                controllerKeySpecified = virtualPCNet32.controllerKeySpecified,
                dynamicProperty = virtualPCNet32.dynamicProperty == null ? null : virtualPCNet32.dynamicProperty.ConvertTo40(),
                dynamicType = virtualPCNet32.dynamicType,
                key = virtualPCNet32.key,
                unitNumber = virtualPCNet32.unitNumber,
                unitNumberSpecified = virtualPCNet32.unitNumberSpecified,
                addressType = virtualPCNet32.addressType,
                macAddress = virtualPCNet32.macAddress,
                wakeOnLanEnabled = virtualPCNet32.wakeOnLanEnabled,
                wakeOnLanEnabledSpecified = virtualPCNet32.wakeOnLanEnabledSpecified
            };
        }

        #endregion
    }
}
