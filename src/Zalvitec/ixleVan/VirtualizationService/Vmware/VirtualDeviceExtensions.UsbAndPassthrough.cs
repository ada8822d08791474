#pragma warning disable 1591

namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
    public static partial class VirtualDeviceExtensions
    {
        /// <summary>
        /// Maps a Vim50 USB device down to Vim20. A null virtualUsb passes the extension call
        /// itself but throws NullReferenceException at the first member read, since nothing guards
        /// the argument.
        /// </summary>
        public static Zalvitec.Vmware.Vim20.VirtualUSB ConvertTo20(this Zalvitec.Vmware.Vim50.VirtualUSB virtualUsb)
        {
            // Each nested member is tested for null before conversion, because calling ConvertTo20
            // on a null backing, deviceInfo, connectable or dynamicProperty would fail or yield a
            // non-null empty object. For example, a source with backing null and controllerKey 7
            // gives a target with backing null and controllerKey 7.
            return new Zalvitec.Vmware.Vim20.VirtualUSB
            {
                backing = virtualUsb.backing == null ? null : virtualUsb.backing.ConvertTo20(),
                deviceInfo = virtualUsb.deviceInfo == null ? null : virtualUsb.deviceInfo.ConvertTo20(),
                connectable = virtualUsb.connectable == null ? null : virtualUsb.connectable.ConvertTo20(),
                controllerKey = virtualUsb.controllerKey,
                controllerKeySpecified = virtualUsb.controllerKeySpecified,
                dynamicProperty = virtualUsb.dynamicProperty == null ? null : virtualUsb.dynamicProperty.ConvertTo20(),
                dynamicType = virtualUsb.dynamicType,
                key = virtualUsb.key,
                unitNumber = virtualUsb.unitNumber,
                unitNumberSpecified = virtualUsb.unitNumberSpecified
            };
        }

        /// <summary>
        /// Raises a Vim20 USB device to Vim40. It uses the same null-guarded pattern as the other
        /// USB overloads, so changes to the member list should be made in all five together.
        /// </summary>
        public static Zalvitec.Vmware.Vim40.VirtualUSB ConvertTo40(this Zalvitec.Vmware.Vim20.VirtualUSB virtualUsb)
        {
            // controllerKeySpecified and unitNumberSpecified are copied next to their values,
            // never recomputed. A source with unitNumber 0 and unitNumberSpecified false keeps
            // exactly that pair, so the target cannot tell a set zero from an absent one any
            // differently than the source did.
            return new Zalvitec.Vmware.Vim40.VirtualUSB
            {
                backing = virtualUsb.backing == null ? null : virtualUsb.backing.ConvertTo40(),
                deviceInfo = virtualUsb.deviceInfo == null ? null : virtualUsb.deviceInfo.ConvertTo40(),
                connectable = virtualUsb.connectable == null ? null : virtualUsb.connectable.ConvertTo40(),
                controllerKey = virtualUsb.controllerKey,
                controllerKeySpecified = virtualUsb.controllerKeySpecified,
                dynamicProperty = virtualUsb.dynamicProperty == null ? null : virtualUsb.dynamicProperty.ConvertTo40(),
                dynamicType = virtualUsb.dynamicType,
                key = virtualUsb.key,
                unitNumber = virtualUsb.unitNumber,
                unitNumberSpecified = virtualUsb.unitNumberSpecified
            };
        }

        /// <summary>
        /// Converts a Vim50 USB device straight to Vim40 rather than stepping through Vim20, so no
        /// data is passed through the older type family on the way.
        /// </summary>
        public static Zalvitec.Vmware.Vim40.VirtualUSB ConvertTo40(this Zalvitec.Vmware.Vim50.VirtualUSB virtualUsb)
        {
            // Nested members rely on Vim50-to-Vim40 overloads for each of their own types. Any
            // member type lacking such an overload would stop this initializer from compiling, not
            // fail at run time.
            return new Zalvitec.Vmware.Vim40.VirtualUSB
                       {
                           backing = virtualUsb.backing == null ? null : virtualUsb.backing.ConvertTo40(),
                           deviceInfo = virtualUsb.deviceInfo == null ? null : virtualUsb.deviceInfo.ConvertTo40(),
                           connectable = virtualUsb.connectable == null ? null : virtualUsb.connectable.ConvertTo40(),
                           controllerKey = virtualUsb.controllerKey,
                           controllerKeySpecified = virtualUsb.controllerKeySpecified,
                           dynamicProperty =
                               virtualUsb.dynamicProperty == null ? null : virtualUsb.dynamicProperty.ConvertTo40(),
                           dynamicType = virtualUsb.dynamicType,
                           key = virtualUsb.key,
                           unitNumber = virtualUsb.unitNumber,
                           unitNumberSpecified = virtualUsb.unitNumberSpecified
                       };
        }

        /// <summary>
        /// Raises a Vim20 USB device to Vim50 in one step, again without passing through Vim40.
        /// </summary>
        public static Zalvitec.Vmware.Vim50.VirtualUSB ConvertTo50(this Zalvitec.Vmware.Vim20.VirtualUSB virtualUsb)
        {
            // dynamicType is a string and is assigned by reference. Because strings are immutable,
            // source and target can share it without either side seeing changes made through the
            // other.
            return new Zalvitec.Vmware.Vim50.VirtualUSB
                       {
                           backing = virtualUsb.backing == null ? null : virtualUsb.backing.ConvertTo50(),
                           deviceInfo = virtualUsb.deviceInfo == null ? null : virtualUsb.deviceInfo.ConvertTo50(),
                           connectable = virtualUsb.connectable == null ? null : virtualUsb.connectable.ConvertTo50(),
                           controllerKey = virtualUsb.controllerKey,
                           controllerKeySpecified = virtualUsb.controllerKeySpecified,
                           dynamicProperty =
                               virtualUsb.dynamicProperty == null ? null : virtualUsb.dynamicProperty.ConvertTo50(),
                           dynamicType = virtualUsb.dynamicType,
                           key = virtualUsb.key,
                           unitNumber = virtualUsb.unitNumber,
                           unitNumberSpecified = virtualUsb.unitNumberSpecified
                       };
        }

        /// <summary>
        /// Raises a Vim40 USB device to Vim50 with the same member mapping as the Vim20 overload
        /// above. Overload resolution picks between them purely by the static type of the receiver.
        /// </summary>
        public static Zalvitec.Vmware.Vim50.VirtualUSB ConvertTo50(this Zalvitec.Vmware.Vim40.VirtualUSB virtualUsb)
        {
            // key is copied unchanged, so the converted device keeps the identity the source had.
            // Callers that match devices by key across versions depend on this. A source key of 42
            // stays 42 in the target.
            return new Zalvitec.Vmware.Vim50.VirtualUSB
                       {
                           backing = virtualUsb.backing == null ? null : virtualUsb.backing.ConvertTo50(),
                           deviceInfo = virtualUsb.deviceInfo == null ? null : virtualUsb.deviceInfo.ConvertTo50(),
                           connectable = virtualUsb.connectable == null ? null : virtualUsb.connectable.ConvertTo50(),
                           controllerKey = virtualUsb.controllerKey,
                           controllerKeySpecified = virtualUsb.controllerKeySpecified,
                           dynamicProperty =
                               virtualUsb.dynamicProperty == null ? null : virtualUsb.dynamicProperty.ConvertTo50(),
                           dynamicType = virtualUsb.dynamicType,
                           key = virtualUsb.key,
                           unitNumber = virtualUsb.unitNumber,
                           unitNumberSpecified = virtualUsb.unitNumberSpecified
                       };
        }

        /// <summary>
        /// Maps a Vim50 PCI passthrough device down to Vim40. This file provides PCI passthrough
        /// conversions only between these two versions, in both directions.
        /// </summary>
        public static Zalvitec.Vmware.Vim40.VirtualPCIPassthrough ConvertTo40(this Zalvitec.Vmware.Vim50.VirtualPCIPassthrough virtualPCIPassthrough)
        {
            // The three-way tests on backing, deviceInfo, connectable and dynamicProperty follow
            // the USB pattern: null stays null, otherwise the nested Vim40 overload builds the
            // replacement. controllerKey and unitNumber pass through with their Specified flags
            // untouched.
            return new Zalvitec.Vmware.Vim40.VirtualPCIPassthrough
                       {
                           backing =
                               virtualPCIPassthrough.backing == null ? null : virtualPCIPassthrough.backing.ConvertTo40(),
                           deviceInfo =
                               virtualPCIPassthrough.deviceInfo == null
                                   ? null
                                   : virtualPCIPassthrough.deviceInfo.ConvertTo40(),
                           connectable =
                               virtualPCIPassthrough.connectable == null
                                   ? null
                                   : virtualPCIPassthrough.connectable.ConvertTo40(),
                           controllerKey = virtualPCIPassthrough.controllerKey,
                           controllerKeySpecified = virtualPCIPassthrough.controllerKeySpecified,
                           dynamicProperty =
                               virtualPCIPassthrough.dynamicProperty == null
                                   ? null
                                   : virtualPCIPassthrough.dynamicProperty.ConvertTo40(),
                           dynamicType = virtualPCIPassthrough.dynamicType,
                           key = virtualPCIPassthrough.key,
                           unitNumber = virtualPCIPassthrough.unitNumber,
                           unitNumberSpecified = virtualPCIPassthrough.unitNumberSpecified
                       };
        }

        /// <summary>
        /// Raises a Vim40 PCI passthrough device to Vim50. It mirrors the overload above, so a
        /// member added to one direction should be added to the other to keep round trips from
        /// dropping it.
        /// </summary>
        public static Zalvitec.Vmware.Vim50.VirtualPCIPassthrough ConvertTo50(this Zalvitec.Vmware.Vim40.VirtualPCIPassthrough virtualPCIPassthrough)
        {
            // Every member set here comes from the source; nothing is defaulted. A target member
            // the initializer does not name keeps whatever value the Vim50 type's constructor
            // gives it.
            return new Zalvitec.Vmware.Vim50.VirtualPCIPassthrough
                       {
                           backing =
                               virtualPCIPassthrough.backing == null ? null : virtualPCIPassthrough.backing.ConvertTo50(),
                           deviceInfo =
                               virtualPCIPassthrough.deviceInfo == null
                                   ? null
                                   : virtualPCIPassthrough.deviceInfo.ConvertTo50(),
                           connectable =
                               virtualPCIPassthrough.connectable == null
                                   ? null
                                   : virtualPCIPassthrough.connectable.ConvertTo50(),
                           controllerKey = virtualPCIPassthrough.controllerKey,
                           controllerKeySpecified = virtualPCIPassthrough.controllerKeySpecified,
                           dynamicProperty =
                               virtualPCIPassthrough.dynamicProperty == null
                                   ? null
                                   : virtualPCIPassthrough.dynamicProperty.ConvertTo50(),
                           dynamicType = virtualPCIPassthrough.dynamicType,
                           key = virtualPCIPassthrough.key,
                           unitNumber = virtualPCIPassthrough.unitNumber,
                           unitNumberSpecified = virtualPCIPassthrough.unitNumberSpecified
                       };
        }

        /// <summary>
        /// Maps a Vim40 SCSI passthrough device down to Vim20. SCSI passthrough conversions in this
        /// file go downward to Vim20 and Vim40 targets.
        /// </summary>
        public static Zalvitec.Vmware.Vim20.VirtualSCSIPassthrough ConvertTo20(this Zalvitec.Vmware.Vim40.VirtualSCSIPassthrough virtualScsiPassthrough)
        {
            // The null check on each nested member comes before the call. A null backing therefore
            // yields a null target backing instead of an attempt to convert it, while a present
            // deviceInfo is converted by its own ConvertTo20 overload.
            return new Zalvitec.Vmware.Vim20.VirtualSCSIPassthrough
                       {
                           backing =
                               virtualScsiPassthrough.backing == null
                                   ? null
                                   : virtualScsiPassthrough.backing.ConvertTo20(),
                           deviceInfo =
                               virtualScsiPassthrough.deviceInfo == null
                                   ? null
                                   : virtualScsiPassthrough.deviceInfo.ConvertTo20(),
                           connectable =
                               virtualScsiPassthrough.connectable == null
                                   ? null
                                   : virtualScsiPassthrough.connectable.ConvertTo20(),
                           controllerKey = virtualScsiPassthrough.controllerKey,
                           controllerKeySpecified = virtualScsiPassthrough.controllerKeySpecified,
                           dynamicProperty =
                               virtualScsiPassthrough.dynamicProperty == null
                                   ? null
                                   : virtualScsiPassthrough.dynamicProperty.ConvertTo20(),
                           dynamicType = virtualScsiPassthrough.dynamicType,
                           key = virtualScsiPassthrough.key,
                           unitNumber = virtualScsiPassthrough.unitNumber,
                           unitNumberSpecified = virtualScsiPassthrough.unitNumberSpecified
                       };
        }

        /// <summary>
        /// Maps a Vim50 SCSI passthrough device directly to Vim20, skipping Vim40. It matches the
        /// Vim40 overload above member for member.
        /// </summary>
        public static Zalvitec.Vmware.Vim20.VirtualSCSIPassthrough ConvertTo20(this Zalvitec.Vmware.Vim50.VirtualSCSIPassthrough virtualScsiPassthrough)
        {
            // unitNumberSpecified and controllerKeySpecified travel with their values. A source
            // with controllerKey 1000 and controllerKeySpecified false yields the same two values
            // in the target, with no attempt to infer the flag from the key.
            return new Zalvitec.Vmware.Vim20.VirtualSCSIPassthrough
                       {
                           backing =
                               virtualScsiPassthrough.backing == null
                                   ? null
                                   : virtualScsiPassthrough.backing.ConvertTo20(),
                           deviceInfo =
                               virtualScsiPassthrough.deviceInfo == null
                                   ? null
                                   : virtualScsiPassthrough.deviceInfo.ConvertTo20(),
                           connectable =
                               virtualScsiPassthrough.connectable == null
                                   ? null
                                   : virtualScsiPassthrough.connectable.ConvertTo20(),
                           controllerKey = virtualScsiPassthrough.controllerKey,
                           controllerKeySpecified = virtualScsiPassthrough.controllerKeySpecified,
                           dynamicProperty =
                               virtualScsiPassthrough.dynamicProperty == null
                                   ? null
                                   : virtualScsiPassthrough.dynamicProperty.ConvertTo20(),
                           dynamicType = virtualScsiPassthrough.dynamicType,
                           key = virtualScsiPassthrough.key,
                           unitNumber = virtualScsiPassthrough.unitNumber,
                           unitNumberSpecified = virtualScsiPassthrough.unitNumberSpecified
                       };
        }

        /// <summary>
        /// Raises a Vim20 SCSI passthrough device to Vim40. This is the inverse of the first SCSI
        /// overload, so a round trip through both keeps every member named in these initializers.
        /// </summary>
        public static Zalvitec.Vmware.Vim40.VirtualSCSIPassthrough ConvertTo40(this Zalvitec.Vmware.Vim20.VirtualSCSIPassthrough virtualScsiPassthrough)
        {
            // The result is a new Vim40 object, so later edits to it do not reach the Vim20
            // source's own fields. Nested members, however, are whatever the nested ConvertTo40
            // calls return.
            return new Zalvitec.Vmware.Vim40.VirtualSCSIPassthrough
                       {
                           backing =
                               virtualScsiPassthrough.backing == null
                                   ? null
                                   : virtualScsiPassthrough.backing.ConvertTo40(),
                           deviceInfo =
                               virtualScsiPassthrough.deviceInfo == null
                                   ? null
                                   : virtualScsiPassthrough.deviceInfo.ConvertTo40(),
                           connectable =
                               virtualScsiPassthrough.connectable == null
                                   ? null
                                   : virtualScsiPassthrough.connectable.ConvertTo40(),
                           controllerKey = virtualScsiPassthrough.controllerKey,
                           controllerKeySpecified = virtualScsiPassthrough.controllerKeySpecified,
                           dynamicProperty =
                               virtualScsiPassthrough.dynamicProperty == null
                                   ? null
                                   : virtualScsiPassthrough.dynamicProperty.ConvertTo40(),
                           dynamicType = virtualScsiPassthrough.dynamicType,
                           key = virtualScsiPassthrough.key,
                           unitNumber = virtualScsiPassthrough.unitNumber,
                           unitNumberSpecified = virtualScsiPassthrough.unitNumberSpecified
                       };
        }
        /// <summary>
        /// Maps a Vim50 SCSI passthrough device to Vim40. As with every overload here, a null
        /// argument throws on the first member access and is not converted to a null result.
        /// </summary>
        public static Zalvitec.Vmware.Vim40.VirtualSCSIPassthrough ConvertTo40(this Zalvitec.Vmware.Vim50.VirtualSCSIPassthrough virtualScsiPassthrough)
        {
            // Nested members use their Vim50-to-Vim40 overloads when present, while scalars are
            // assigned directly. For example, a source with unitNumber 3, unitNumberSpecified true
            // and deviceInfo null produces a target with unitNumber 3, flag true and deviceInfo
            // null.
            return new Zalvitec.Vmware.Vim40.VirtualSCSIPassthrough
                       {
                           backing =
                               virtualScsiPassthrough.backing == null
                                   ? null
                                   : virtualScsiPassthrough.backing.ConvertTo40(),
                           deviceInfo =
                               virtualScsiPassthrough.deviceInfo == null
                                   ? null
                                   : virtualScsiPassthrough.deviceInfo.ConvertTo40(),
                           connectable =
                               virtualScsiPassthrough.connectable == null
                                   ? null
                                   : virtualScsiPassthrough.connectable.ConvertTo40(),
                           controllerKey = virtualScsiPassthrough.controllerKey,
                           controllerKeySpecified = virtualScsiPassthrough.controllerKeySpecified,
                           dynamicProperty =
                               virtualScsiPassthrough.dynamicProperty == null
                                   ? null
                                   : virtualScsiPassthrough.dynamicProperty.ConvertTo40(),
                           dynamicType = virtualScsiPassthrough.dynamicType,
                           key = virtualScsiPassthrough.key,
                           unitNumber = virtualScsiPassthrough.unitNumber,
                           unitNumberSpecified = virtualScsiPassthrough.unitNumberSpecified
                       };
        }
    }
}
