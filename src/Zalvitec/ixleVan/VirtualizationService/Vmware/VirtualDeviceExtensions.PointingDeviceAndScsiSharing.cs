/*
 * Converts VMware vSphere API objects between the separate Vim20, Vim40 and Vim50 type sets, for
 * SCSI passthrough devices, pointing devices, the SCSI sharing enum and Description. Each object
 * converter builds a new target-version object and copies scalar fields directly. Nested objects
 * (backing, deviceInfo, connectable, dynamicProperty) go through the matching ConvertTo20,
 * ConvertTo40 or ConvertTo50 overload of this partial class, so a whole device tree ends up in one
 * version's types. Enum converters map members by name. No state is shared, and the methods can be
 * called in any order.
 */
namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
    public static partial class VirtualDeviceExtensions
    {
        /// <summary>
        /// Builds a new Vim50 passthrough device from a Vim20 one and only reads the source. A null
        /// source throws NullReferenceException on the first member access, because an extension
        /// method receives null like any other argument.
        /// </summary>
        public static Zalvitec.Vmware.Vim50.VirtualSCSIPassthrough ConvertTo50(this Zalvitec.Vmware.Vim20.VirtualSCSIPassthrough virtualScsiPassthrough)
        {
            // Each nested member is null-checked before its own ConvertTo50 is called, so a
            // missing backing, deviceInfo, connectable or dynamicProperty stays at its default in
            // the result instead of throwing. The controllerKeySpecified and unitNumberSpecified
            // flags are copied with their values, so the result keeps the source's set or unset
            // state: a controllerKey of 0 with its flag false stays unset rather than becoming set
            // to 0.
            var virtualScsiPassthrough50 = new Zalvitec.Vmware.Vim50.VirtualSCSIPassthrough
            {
                backing = virtualScsiPassthrough.backing == null ? default(Zalvitec.Vmware.Vim50.VirtualDeviceBackingInfo) : virtualScsiPassthrough.backing.ConvertTo50(),
                deviceInfo = virtualScsiPassthrough.deviceInfo == null ? default(Zalvitec.Vmware.Vim50.Description) : virtualScsiPassthrough.deviceInfo.ConvertTo50(),
                connectable = virtualScsiPassthrough.connectable == null ? default(Zalvitec.Vmware.Vim50.VirtualDeviceConnectInfo) : virtualScsiPassthrough.connectable.ConvertTo50(),
                controllerKey = virtualScsiPassthrough.controllerKey,
                controllerKeySpecified = virtualScsiPassthrough.controllerKeySpecified,
                dynamicProperty = virtualScsiPassthrough.dynamicProperty == null  ? null : virtualScsiPassthrough.dynamicProperty.ConvertTo50(),
                dynamicType = virtualScsiPassthrough.dynamicType,
                key = virtualScsiPassthrough.key,
                unitNumber = virtualScsiPassthrough.unitNumber,
                unitNumberSpecified = virtualScsiPassthrough.unitNumberSpecified
            };

            // dynamicType is a string, so the result shares that reference with the source;
            // strings are immutable, so changing the result cannot affect the source through it.
            return virtualScsiPassthrough50;
        }

        /// <summary>
        /// Same field-for-field mapping as the Vim20 overload above, starting from the Vim40 type.
        /// When a field is added to one of these two bodies, it must be added to the other as well,
        /// or the two source versions convert differently.
        /// </summary>
        public static Zalvitec.Vmware.Vim50.VirtualSCSIPassthrough ConvertTo50(this Zalvitec.Vmware.Vim40.VirtualSCSIPassthrough virtualScsiPassthrough)
        {
            // Nested members are converted with their Vim40-to-Vim50 overloads and null stays
            // null, as in the Vim20 case. key and unitNumber pass through unchanged, so device
            // identity and slot position carry over across versions.
            var virtualScsiPassthrough50 = new Zalvitec.Vmware.Vim50.VirtualSCSIPassthrough
            {
                backing = virtualScsiPassthrough.backing == null ? default(Zalvitec.Vmware.Vim50.VirtualDeviceBackingInfo) : virtualScsiPassthrough.backing.ConvertTo50(),
                deviceInfo = virtualScsiPassthrough.deviceInfo == null ? default(Zalvitec.Vmware.Vim50.Description) : virtualScsiPassthrough.deviceInfo.ConvertTo50(),
                connectable = virtualScsiPassthrough.connectable == null ? default(Zalvitec.Vmware.Vim50.VirtualDeviceConnectInfo) : virtualScsiPassthrough.connectable.ConvertTo50(),
                controllerKey = virtualScsiPassthrough.controllerKey,
                controllerKeySpecified = virtualScsiPassthrough.controllerKeySpecified,
                dynamicProperty = virtualScsiPassthrough.dynamicProperty == null ? null : virtualScsiPassthrough.dynamicProperty.ConvertTo50(),
                dynamicType = virtualScsiPassthrough.dynamicType,
                key = virtualScsiPassthrough.key,
                unitNumber = virtualScsiPassthrough.unitNumber,
                unitNumberSpecified = virtualScsiPassthrough.unitNumberSpecified
            };

            // The returned object is freshly allocated on each call, so callers may change it
            // without touching the Vim40 source.
            return virtualScsiPassthrough50;
        }

        /// <summary>
        /// Downgrades a Vim40 pointing device to Vim20. The parameter keeps the name
        /// virtualScsiPassthrough, but it holds a VirtualPointingDevice here.
        /// </summary>
        public static Zalvitec.Vmware.Vim20.VirtualPointingDevice ConvertTo20(this Zalvitec.Vmware.Vim40.VirtualPointingDevice virtualScsiPassthrough)
        {
            // Each nested member runs through its ConvertTo20 overload, because the Vim20
            // properties are typed with Vim20 classes and cannot hold the Vim40 objects directly.
            // Null nested members are left at default.
            var virtualScsiPassthrough20 = new Zalvitec.Vmware.Vim20.VirtualPointingDevice
            {
                backing = virtualScsiPassthrough.backing == null ? default(Zalvitec.Vmware.Vim20.VirtualDeviceBackingInfo) : virtualScsiPassthrough.backing.ConvertTo20(),
                deviceInfo = virtualScsiPassthrough.deviceInfo == null ? default(Zalvitec.Vmware.Vim20.Description) : virtualScsiPassthrough.deviceInfo.ConvertTo20(),
                connectable = virtualScsiPassthrough.connectable == null ? default(Zalvitec.Vmware.Vim20.VirtualDeviceConnectInfo) : virtualScsiPassthrough.connectable.ConvertTo20(),
                controllerKey = virtualScsiPassthrough.controllerKey,
                controllerKeySpecified = virtualScsiPassthrough.controllerKeySpecified,
                dynamicProperty = virtualScsiPassthrough.dynamicProperty == null ? null : virtualScsiPassthrough.dynamicProperty.ConvertTo20(),
                dynamicType = virtualScsiPassthrough.dynamicType,
                key = virtualScsiPassthrough.key,
                unitNumber = virtualScsiPassthrough.unitNumber,
                unitNumberSpecified = virtualScsiPassthrough.unitNumberSpecified
            };

            // The key, controllerKey and unitNumber values are copied unchanged, together with
            // their Specified flags, so the device keeps the same position under its controller
            // after the conversion.
            return virtualScsiPassthrough20;
        }

        /// <summary>
        /// Same mapping as the Vim40 overload above, but from a Vim50 source, so both newer
        /// versions downgrade to Vim20 through identical field handling.
        /// </summary>
        public static Zalvitec.Vmware.Vim20.VirtualPointingDevice ConvertTo20(this Zalvitec.Vmware.Vim50.VirtualPointingDevice virtualScsiPassthrough)
        {
            // Only the fields named in this initializer are transferred. A Vim50 property with no
            // counterpart listed here is not carried into the Vim20 result.
            var virtualScsiPassthrough20 = new Zalvitec.Vmware.Vim20.VirtualPointingDevice
            {
                backing = virtualScsiPassthrough.backing == null ? default(Zalvitec.Vmware.Vim20.VirtualDeviceBackingInfo) : virtualScsiPassthrough.backing.ConvertTo20(),
                deviceInfo = virtualScsiPassthrough.deviceInfo == null ? default(Zalvitec.Vmware.Vim20.Description) : virtualScsiPassthrough.deviceInfo.ConvertTo20(),
                connectable = virtualScsiPassthrough.connectable == null ? default(Zalvitec.Vmware.Vim20.VirtualDeviceConnectInfo) : virtualScsiPassthrough.connectable.ConvertTo20(),
                controllerKey = virtualScsiPassthrough.controllerKey,
                controllerKeySpecified = virtualScsiPassthrough.controllerKeySpecified,
                dynamicProperty = virtualScsiPassthrough.dynamicProperty == null ? null : virtualScsiPassthrough.dynamicProperty.ConvertTo20(),
                dynamicType = virtualScsiPassthrough.dynamicType,
                key = virtualScsiPassthrough.key,
                unitNumber = virtualScsiPassthrough.unitNumber,
                unitNumberSpecified = virtualScsiPassthrough.unitNumberSpecified
            };

            return virtualScsiPassthrough20;
        }

        /// <summary>
        /// Upgrades a Vim20 pointing device to Vim40, using the ConvertTo40 overloads for every
        /// nested object.
        /// </summary>
        public static Zalvitec.Vmware.Vim40.VirtualPointingDevice ConvertTo40(this Zalvitec.Vmware.Vim20.VirtualPointingDevice virtualScsiPassthrough)
        {
            // The null checks mean a Vim20 device with no backing yields a Vim40 device with no
            // backing, rather than an exception.
            var virtualScsiPassthrough40 = new Zalvitec.Vmware.Vim40.VirtualPointingDevice
            {
                backing = virtualScsiPassthrough.backing == null ? default(Zalvitec.Vmware.Vim40.VirtualDeviceBackingInfo) : virtualScsiPassthrough.backing.ConvertTo40(),
                deviceInfo = virtualScsiPassthrough.deviceInfo == null ? default(Zalvitec.Vmware.Vim40.Description) : virtualScsiPassthrough.deviceInfo.ConvertTo40(),
                connectable = virtualScsiPassthrough.connectable == null ? default(Zalvitec.Vmware.Vim40.VirtualDeviceConnectInfo) : virtualScsiPassthrough.connectable.ConvertTo40(),
                controllerKey = virtualScsiPassthrough.controllerKey,
                controllerKeySpecified = virtualScsiPassthrough.controllerKeySpecified,
                dynamicProperty = virtualScsiPassthrough.dynamicProperty == null ? null : virtualScsiPassthrough.dynamicProperty.ConvertTo40(),
                dynamicType = virtualScsiPassthrough.dynamicType,
                key = virtualScsiPassthrough.key,
                unitNumber = virtualScsiPassthrough.unitNumber,
                unitNumberSpecified = virtualScsiPassthrough.unitNumberSpecified
            };

            return virtualScsiPassthrough40;
        }

        /// <summary>
        /// Downgrades a Vim50 pointing device to Vim40 with the same field list as the other
        /// pointing-device converters.
        /// </summary>
        public static Zalvitec.Vmware.Vim40.VirtualPointingDevice ConvertTo40(this Zalvitec.Vmware.Vim50.VirtualPointingDevice virtualScsiPassthrough)
        {
            // dynamicProperty is passed through its own ConvertTo40 overload instead of being
            // assigned directly, since its element types belong to the Vim50 set.
            var virtualScsiPassthrough40 = new Zalvitec.Vmware.Vim40.VirtualPointingDevice
            {
                backing = virtualScsiPassthrough.backing == null ? default(Zalvitec.Vmware.Vim40.VirtualDeviceBackingInfo) : virtualScsiPassthrough.backing.ConvertTo40(),
                deviceInfo = virtualScsiPassthrough.deviceInfo == null ? default(Zalvitec.Vmware.Vim40.Description) : virtualScsiPassthrough.deviceInfo.ConvertTo40(),
                connectable = virtualScsiPassthrough.connectable == null ? default(Zalvitec.Vmware.Vim40.VirtualDeviceConnectInfo) : virtualScsiPassthrough.connectable.ConvertTo40(),
                controllerKey = virtualScsiPassthrough.controllerKey,
                controllerKeySpecified = virtualScsiPassthrough.controllerKeySpecified,
                dynamicProperty = virtualScsiPassthrough.dynamicProperty == null ? null : virtualScsiPassthrough.dynamicProperty.ConvertTo40(),
                dynamicType = virtualScsiPassthrough.dynamicType,
                key = virtualScsiPassthrough.key,
                unitNumber = virtualScsiPassthrough.unitNumber,
                unitNumberSpecified = virtualScsiPassthrough.unitNumberSpecified
            };

            return virtualScsiPassthrough40;
        }

        /// <summary>
        /// Upgrades a Vim20 pointing device to Vim50. Together with the other five pointing-device
        /// overloads, this makes every version reachable from every other in one call.
        /// </summary>
        public static Zalvitec.Vmware.Vim50.VirtualPointingDevice ConvertTo50(this Zalvitec.Vmware.Vim20.VirtualPointingDevice virtualScsiPassthrough)
        {
            var virtualScsiPassthrough50 = new Zalvitec.Vmware.Vim50.VirtualPointingDevice
            {
                backing = virtualScsiPassthrough.backing == null ? default(Zalvitec.Vmware.Vim50.VirtualDeviceBackingInfo) : virtualScsiPassthrough.backing.ConvertTo50(),
                deviceInfo = virtualScsiPassthrough.deviceInfo == null ? default(Zalvitec.Vmware.Vim50.Description) : virtualScsiPassthrough.deviceInfo.ConvertTo50(),
                connectable = virtualScsiPassthrough.connectable == null ? default(Zalvitec.Vmware.Vim50.VirtualDeviceConnectInfo) : virtualScsiPassthrough.connectable.ConvertTo50(),
                controllerKey = virtualScsiPassthrough.controllerKey,
                controllerKeySpecified = virtualScsiPassthrough.controllerKeySpecified,
                dynamicProperty = virtualScsiPassthrough.dynamicProperty == null ? null : virtualScsiPassthrough.dynamicProperty.ConvertTo50(),
                dynamicType = virtualScsiPassthrough.dynamicType,
                key = virtualScsiPassthrough.key,
                unitNumber = virtualScsiPassthrough.unitNumber,
                unitNumberSpecified = virtualScsiPassthrough.unitNumberSpecified
            };

            return virtualScsiPassthrough50;
        }

        /// <summary>
        /// Upgrades a Vim40 pointing device to Vim50. The body mirrors the Vim20-to-Vim50 overload
        /// line for line.
        /// </summary>
        public static Zalvitec.Vmware.Vim50.VirtualPointingDevice ConvertTo50(this Zalvitec.Vmware.Vim40.VirtualPointingDevice virtualScsiPassthrough)
        {
            // Nested nulls stay null, and each Specified flag travels with its value, as in every
            // object converter in this class.
            var virtualScsiPassthrough50 = new Zalvitec.Vmware.Vim50.VirtualPointingDevice
            {
                backing = virtualScsiPassthrough.backing == null ? default(Zalvitec.Vmware.Vim50.VirtualDeviceBackingInfo) : virtualScsiPassthrough.backing.ConvertTo50(),
                deviceInfo = virtualScsiPassthrough.deviceInfo == null ? default(Zalvitec.Vmware.Vim50.Description) : virtualScsiPassthrough.deviceInfo.ConvertTo50(),
                connectable = virtualScsiPassthrough.connectable == null ? default(Zalvitec.Vmware.Vim50.VirtualDeviceConnectInfo) : virtualScsiPassthrough.connectable.ConvertTo50(),
                controllerKey = virtualScsiPassthrough.controllerKey,
                controllerKeySpecified = virtualScsiPassthrough.controllerKeySpecified,
                dynamicProperty = virtualScsiPassthrough.dynamicProperty == null ? null : virtualScsiPassthrough.dynamicProperty.ConvertTo50(),
                dynamicType = virtualScsiPassthrough.dynamicType,
                key = virtualScsiPassthrough.key,
                unitNumber = virtualScsiPassthrough.unitNumber,
                unitNumberSpecified = virtualScsiPassthrough.unitNumberSpecified
            };

            return virtualScsiPassthrough50;
        }

        /// <summary>
        /// Maps the Vim40 sharing enum to Vim20 by member name rather than by numeric value. The
        /// mapping therefore stays correct even if the two enums number their members differently.
        /// </summary>
        public static Zalvitec.Vmware.Vim20.VirtualSCSISharing ConvertTo20(this Zalvitec.Vmware.Vim40.VirtualSCSISharing virtualScsiSharing)
        {
            // Preset to noSharing, so a value matching none of the cases falls out of the switch
            // unchanged. For example, (Vim40.VirtualSCSISharing)7 returns noSharing rather than
            // throwing.
            var result = Zalvitec.Vmware.Vim20.VirtualSCSISharing.noSharing;

            // The switch has no default branch. The three named cases are the only ones mapped,
            // and everything else relies on the preset above.
            switch (virtualScsiSharing)
            {
                case Zalvitec.Vmware.Vim40.VirtualSCSISharing.noSharing:
                    result = Zalvitec.Vmware.Vim20.VirtualSCSISharing.noSharing;
                    break;
                case Zalvitec.Vmware.Vim40.VirtualSCSISharing.physicalSharing:
                    result = Zalvitec.Vmware.Vim20.VirtualSCSISharing.physicalSharing;
                    break;
                case Zalvitec.Vmware.Vim40.VirtualSCSISharing.virtualSharing:
                    result = Zalvitec.Vmware.Vim20.VirtualSCSISharing.virtualSharing;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Vim50-to-Vim20 counterpart of the method above, with the same three name-for-name cases
        /// and the same noSharing fallback.
        /// </summary>
        public static Zalvitec.Vmware.Vim20.VirtualSCSISharing ConvertTo20(this Zalvitec.Vmware.Vim50.VirtualSCSISharing virtualScsiSharing)
        {
            var result = Zalvitec.Vmware.Vim20.VirtualSCSISharing.noSharing;

            switch (virtualScsiSharing)
            {
                case Zalvitec.Vmware.Vim50.VirtualSCSISharing.noSharing:
                    result = Zalvitec.Vmware.Vim20.VirtualSCSISharing.noSharing;
                    break;
                case Zalvitec.Vmware.Vim50.VirtualSCSISharing.physicalSharing:
                    result = Zalvitec.Vmware.Vim20.VirtualSCSISharing.physicalSharing;
                    break;
                case Zalvitec.Vmware.Vim50.VirtualSCSISharing.virtualSharing:
                    result = Zalvitec.Vmware.Vim20.VirtualSCSISharing.virtualSharing;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Maps the Vim20 sharing enum up to Vim40. physicalSharing maps to physicalSharing and
        /// virtualSharing to virtualSharing, and unmatched values return noSharing.
        /// </summary>
        public static Zalvitec.Vmware.Vim40.VirtualSCSISharing ConvertTo40(this Zalvitec.Vmware.Vim20.VirtualSCSISharing virtualScsiSharing)
        {
            var result = Zalvitec.Vmware.Vim40.VirtualSCSISharing.noSharing;

            switch (virtualScsiSharing)
            {
                case Zalvitec.Vmware.Vim20.VirtualSCSISharing.noSharing:
                    result = Zalvitec.Vmware.Vim40.VirtualSCSISharing.noSharing;
                    break;
                case Zalvitec.Vmware.Vim20.VirtualSCSISharing.physicalSharing:
                    result = Zalvitec.Vmware.Vim40.VirtualSCSISharing.physicalSharing;
                    break;
                case Zalvitec.Vmware.Vim20.VirtualSCSISharing.virtualSharing:
                    result = Zalvitec.Vmware.Vim40.VirtualSCSISharing.virtualSharing;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Maps Vim50 sharing to Vim40. As with every sharing converter here, it returns noSharing
        /// for any value outside the three cases.
        /// </summary>
        public static Zalvitec.Vmware.Vim40.VirtualSCSISharing ConvertTo40(this Zalvitec.Vmware.Vim50.VirtualSCSISharing virtualScsiSharing)
        {
            var result = Zalvitec.Vmware.Vim40.VirtualSCSISharing.noSharing;

            switch (virtualScsiSharing)
            {
                case Zalvitec.Vmware.Vim50.VirtualSCSISharing.noSharing:
                    result = Zalvitec.Vmware.Vim40.VirtualSCSISharing.noSharing;
                    break;
                case Zalvitec.Vmware.Vim50.VirtualSCSISharing.physicalSharing:
                    result = Zalvitec.Vmware.Vim40.VirtualSCSISharing.physicalSharing;
                    break;
                case Zalvitec.Vmware.Vim50.VirtualSCSISharing.virtualSharing:
                    result = Zalvitec.Vmware.Vim40.VirtualSCSISharing.virtualSharing;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Maps Vim20 sharing to Vim50 by name, with noSharing preset as the fallback.
        /// </summary>
        public static Zalvitec.Vmware.Vim50.VirtualSCSISharing ConvertTo50(this Zalvitec.Vmware.Vim20.VirtualSCSISharing virtualScsiSharing)
        {
            var result = Zalvitec.Vmware.Vim50.VirtualSCSISharing.noSharing;

            switch (virtualScsiSharing)
            {
                case Zalvitec.Vmware.Vim20.VirtualSCSISharing.noSharing:
                    result = Zalvitec.Vmware.Vim50.VirtualSCSISharing.noSharing;
                    break;
                case Zalvitec.Vmware.Vim20.VirtualSCSISharing.physicalSharing:
                    result = Zalvitec.Vmware.Vim50.VirtualSCSISharing.physicalSharing;
                    break;
                case Zalvitec.Vmware.Vim20.VirtualSCSISharing.virtualSharing:
                    result = Zalvitec.Vmware.Vim50.VirtualSCSISharing.virtualSharing;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Maps Vim40 sharing to Vim50, the last of the six direction pairs for this enum.
        /// </summary>
        public static Zalvitec.Vmware.Vim50.VirtualSCSISharing ConvertTo50(this Zalvitec.Vmware.Vim40.VirtualSCSISharing virtualScsiSharing)
        {
            var result = Zalvitec.Vmware.Vim50.VirtualSCSISharing.noSharing;

            switch (virtualScsiSharing)
            {
                case Zalvitec.Vmware.Vim40.VirtualSCSISharing.noSharing:
                    result = Zalvitec.Vmware.Vim50.VirtualSCSISharing.noSharing;
                    break;
                case Zalvitec.Vmware.Vim40.VirtualSCSISharing.physicalSharing:
                    result = Zalvitec.Vmware.Vim50.VirtualSCSISharing.physicalSharing;
                    break;
                case Zalvitec.Vmware.Vim40.VirtualSCSISharing.virtualSharing:
                    result = Zalvitec.Vmware.Vim50.VirtualSCSISharing.virtualSharing;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Builds a new Vim20 Description from a Vim40 one. The device converters call it for
        /// deviceInfo when they target Vim20.
        /// </summary>
        public static Zalvitec.Vmware.Vim20.Description ConvertTo20(this Zalvitec.Vmware.Vim40.Description description)
        {
            // label and summary are strings copied by reference. dynamicProperty is converted
            // through its ConvertTo20 overload, and null stays null. A null description throws on
            // the first member access, so callers null-check before calling, as the device
            // converters do.
            var description20 = new Zalvitec.Vmware.Vim20.Description
            {
                dynamicProperty = description.dynamicProperty == null ? null : description.dynamicProperty.ConvertTo20(),
                dynamicType = description.dynamicType,
                label = description.label,
                summary = description.summary,
            };

            return description20;
        }

        /// <summary>
        /// Same mapping as the overload above, but from a Vim50 Description.
        /// </summary>
        public static Zalvitec.Vmware.Vim20.Description ConvertTo20(this Zalvitec.Vmware.Vim50.Description description)
        {
            var description20 = new Zalvitec.Vmware.Vim20.Description
            {
                dynamicProperty = description.dynamicProperty == null ? null : description.dynamicProperty.ConvertTo20(),
                dynamicType = description.dynamicType,
                label = description.label,
                summary = description.summary,
            };

            // Returns a new Description. Only dynamicProperty, dynamicType, label and summary are
            // carried across.
            return description20;
        }
    }
}
