/*
 * Converts several VMware device backing-info objects between the Vim20, Vim40 and Vim50 type
 * sets, with one static extension method for each source and target pair. Each method builds a new
 * target object in an object initializer and copies the shared members by plain assignment.
 * dynamicProperty is the only member passed through a further conversion, and only when it is not
 * null. The methods keep no state and never call one another, so they can be used in any order.
 * The pointing-device section has only a Vim40-to-Vim50 method, the SCSI passthrough, serial port
 * device and serial port file sections cover all six directions, and the pipe section has four
 * directions, none of which targets Vim50.
 */
using Vim40 = Zalvitec.Vmware.Vim40;
using Vim20 = Zalvitec.Vmware.Vim20;
using Vim50 = Zalvitec.Vmware.Vim50;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
    public static partial class VirtualDeviceBackingInfoExtensions
    {
        #region Pointing Device

        /// <summary>
        /// Copies four members of a Vim40 pointing-device backing into a new Vim50 object,
        /// including hostPointingDevice, which no other section here carries. An extension method
        /// can be called on a null reference, so a null receiver throws NullReferenceException at
        /// the first member read. A null dynamicProperty becomes null in the result rather than
        /// being converted. Any Vim50 member not assigned here keeps its default.
        /// </summary>
        public static Vim50.VirtualPointingDeviceDeviceBackingInfo ConvertTo50(this Vim40.VirtualPointingDeviceDeviceBackingInfo virtualPointingDeviceDeviceBackingInfo)
        {
            return new Vim50.VirtualPointingDeviceDeviceBackingInfo
            {
                deviceName = virtualPointingDeviceDeviceBackingInfo.deviceName,
                dynamicProperty = (virtualPointingDeviceDeviceBackingInfo.dynamicProperty == null ? null : virtualPointingDeviceDeviceBackingInfo.dynamicProperty.ConvertTo50()),
                dynamicType = virtualPointingDeviceDeviceBackingInfo.dynamicType,
                hostPointingDevice = virtualPointingDeviceDeviceBackingInfo.hostPointingDevice
            };
        }

        #endregion
        #region Scsi Passthrough Device

        /// <summary>
        /// Converts a Vim40 SCSI passthrough backing down to Vim20. deviceName and dynamicType are
        /// assigned as they are, and dynamicProperty goes through its own ConvertTo20 only when it
        /// is non-null, so a missing value stays missing instead of being converted from null. Only
        /// these three members reach the result, and any other data on the source is not carried
        /// over.
        /// </summary>
        public static Vim20.VirtualSCSIPassthroughDeviceBackingInfo ConvertTo20(this Vim40.VirtualSCSIPassthroughDeviceBackingInfo virtualSCSIPassthroughDeviceBackingInfo)
        {
            return new Vim20.VirtualSCSIPassthroughDeviceBackingInfo
            {
                deviceName = virtualSCSIPassthroughDeviceBackingInfo.deviceName,
                dynamicProperty = (virtualSCSIPassthroughDeviceBackingInfo.dynamicProperty == null ? null : virtualSCSIPassthroughDeviceBackingInfo.dynamicProperty.ConvertTo20()),
                dynamicType = virtualSCSIPassthroughDeviceBackingInfo.dynamicType
            };
        }

        /// <summary>
        /// Uses the same three-member mapping as the Vim40 overload, but starts from Vim50. The
        /// compiler picks the overload from the static type of the receiver, so a Vim50 object
        /// never goes through the Vim40 path.
        /// </summary>
        public static Vim20.VirtualSCSIPassthroughDeviceBackingInfo ConvertTo20(this Vim50.VirtualSCSIPassthroughDeviceBackingInfo virtualSCSIPassthroughDeviceBackingInfo)
        {
            return new Vim20.VirtualSCSIPassthroughDeviceBackingInfo
            {
                deviceName = virtualSCSIPassthroughDeviceBackingInfo.deviceName,
                dynamicProperty = (virtualSCSIPassthroughDeviceBackingInfo.dynamicProperty == null ? null : virtualSCSIPassthroughDeviceBackingInfo.dynamicProperty.ConvertTo20()),
                dynamicType = virtualSCSIPassthroughDeviceBackingInfo.dynamicType
            };
        }

        /// <summary>
        /// Converts a Vim20 SCSI passthrough backing up to Vim40. For example, a source with
        /// deviceName "dev0", dynamicType null and dynamicProperty null gives a new Vim40 object
        /// with deviceName "dev0" and the other two members null.
        /// </summary>
        public static Vim40.VirtualSCSIPassthroughDeviceBackingInfo ConvertTo40(this Vim20.VirtualSCSIPassthroughDeviceBackingInfo virtualSCSIPassthroughDeviceBackingInfo)
        {
            return new Vim40.VirtualSCSIPassthroughDeviceBackingInfo
            {
                deviceName = virtualSCSIPassthroughDeviceBackingInfo.deviceName,
                dynamicProperty = (virtualSCSIPassthroughDeviceBackingInfo.dynamicProperty == null ? null : virtualSCSIPassthroughDeviceBackingInfo.dynamicProperty.ConvertTo40()),
                dynamicType = virtualSCSIPassthroughDeviceBackingInfo.dynamicType
            };
        }

        /// <summary>
        /// Converts from Vim50 to Vim40. The null test and the nested ConvertTo40 run while the
        /// initializer is evaluated, before anything is returned. If the nested conversion throws,
        /// the caller gets the exception and no partly filled object.
        /// </summary>
        public static Vim40.VirtualSCSIPassthroughDeviceBackingInfo ConvertTo40(this Vim50.VirtualSCSIPassthroughDeviceBackingInfo virtualSCSIPassthroughDeviceBackingInfo)
        {
            return new Vim40.VirtualSCSIPassthroughDeviceBackingInfo
            {
                deviceName = virtualSCSIPassthroughDeviceBackingInfo.deviceName,
                dynamicProperty = (virtualSCSIPassthroughDeviceBackingInfo.dynamicProperty == null ? null : virtualSCSIPassthroughDeviceBackingInfo.dynamicProperty.ConvertTo40()),
                dynamicType = virtualSCSIPassthroughDeviceBackingInfo.dynamicType
            };
        }

        /// <summary>
        /// Goes straight from Vim20 to Vim50 without chaining through ConvertTo40. A route through
        /// Vim40 and this direct route give equal results only while every overload in the region
        /// copies the same members.
        /// </summary>
        public static Vim50.VirtualSCSIPassthroughDeviceBackingInfo ConvertTo50(this Vim20.VirtualSCSIPassthroughDeviceBackingInfo virtualSCSIPassthroughDeviceBackingInfo)
        {
            return new Vim50.VirtualSCSIPassthroughDeviceBackingInfo
            {
                deviceName = virtualSCSIPassthroughDeviceBackingInfo.deviceName,
                dynamicProperty = (virtualSCSIPassthroughDeviceBackingInfo.dynamicProperty == null ? null : virtualSCSIPassthroughDeviceBackingInfo.dynamicProperty.ConvertTo50()),
                dynamicType = virtualSCSIPassthroughDeviceBackingInfo.dynamicType
            };
        }

        /// <summary>
        /// This is the last of the six SCSI passthrough directions. A member added to one overload
        /// in this region must be added to all six, or round trips such as Vim20 to Vim50 and back
        /// will lose it.
        /// </summary>
        public static Vim50.VirtualSCSIPassthroughDeviceBackingInfo ConvertTo50(this Vim40.VirtualSCSIPassthroughDeviceBackingInfo virtualSCSIPassthroughDeviceBackingInfo)
        {
            return new Vim50.VirtualSCSIPassthroughDeviceBackingInfo
            {
                deviceName = virtualSCSIPassthroughDeviceBackingInfo.deviceName,
                dynamicProperty = (virtualSCSIPassthroughDeviceBackingInfo.dynamicProperty == null ? null : virtualSCSIPassthroughDeviceBackingInfo.dynamicProperty.ConvertTo50()),
                dynamicType = virtualSCSIPassthroughDeviceBackingInfo.dynamicType
            };
        }

        #endregion
        #region Serial Port Device

        /// <summary>
        /// Converts a Vim40 serial port device backing to Vim20 by copying deviceName and
        /// dynamicType. dynamicProperty is converted only when present and otherwise set to null.
        /// </summary>
        public static Vim20.VirtualSerialPortDeviceBackingInfo ConvertTo20(this Vim40.VirtualSerialPortDeviceBackingInfo virtualSerialPortDeviceBackingInfo)
        {
            return new Vim20.VirtualSerialPortDeviceBackingInfo
            {
                deviceName = virtualSerialPortDeviceBackingInfo.deviceName,
                dynamicProperty = virtualSerialPortDeviceBackingInfo.dynamicProperty == null ? null : virtualSerialPortDeviceBackingInfo.dynamicProperty.ConvertTo20(),
                dynamicType = virtualSerialPortDeviceBackingInfo.dynamicType
            };
        }

        /// <summary>
        /// Converts Vim50 to Vim20 with the same three members. For example, a Vim50 backing with
        /// deviceName "port-a" converted here and back through ConvertTo50 keeps deviceName and
        /// dynamicType unchanged. dynamicProperty either becomes the result of two nested
        /// conversions or stays null both times if it started null.
        /// </summary>
        public static Vim20.VirtualSerialPortDeviceBackingInfo ConvertTo20(this Vim50.VirtualSerialPortDeviceBackingInfo virtualSerialPortDeviceBackingInfo)
        {
            return new Vim20.VirtualSerialPortDeviceBackingInfo
            {
                deviceName = virtualSerialPortDeviceBackingInfo.deviceName,
                dynamicProperty = virtualSerialPortDeviceBackingInfo.dynamicProperty == null ? null : virtualSerialPortDeviceBackingInfo.dynamicProperty.ConvertTo20(),
                dynamicType = virtualSerialPortDeviceBackingInfo.dynamicType
            };
        }

        /// <summary>
        /// Converts Vim20 up to Vim40. The trailing comma after dynamicType is legal in a C# object
        /// initializer and changes nothing.
        /// </summary>
        public static Vim40.VirtualSerialPortDeviceBackingInfo ConvertTo40(this Vim20.VirtualSerialPortDeviceBackingInfo virtualSerialPortDeviceBackingInfo)
        {
            return new Vim40.VirtualSerialPortDeviceBackingInfo
            {
                deviceName = virtualSerialPortDeviceBackingInfo.deviceName,
                dynamicProperty = virtualSerialPortDeviceBackingInfo.dynamicProperty == null ? null : virtualSerialPortDeviceBackingInfo.dynamicProperty.ConvertTo40(),
                dynamicType = virtualSerialPortDeviceBackingInfo.dynamicType,
            };
        }

        /// <summary>
        /// Converts Vim50 to Vim40. The result is a separate new object, so later assignments to
        /// its members do not change the source object's members.
        /// </summary>
        public static Vim40.VirtualSerialPortDeviceBackingInfo ConvertTo40(this Vim50.VirtualSerialPortDeviceBackingInfo virtualSerialPortDeviceBackingInfo)
        {
            return new Vim40.VirtualSerialPortDeviceBackingInfo
            {
                deviceName = virtualSerialPortDeviceBackingInfo.deviceName,
                dynamicProperty = virtualSerialPortDeviceBackingInfo.dynamicProperty == null ? null : virtualSerialPortDeviceBackingInfo.dynamicProperty.ConvertTo40(),
                dynamicType = virtualSerialPortDeviceBackingInfo.dynamicType
            };
        }

        /// <summary>
        /// Converts directly from Vim20 to Vim50, with the same member set as the other serial port
        /// device overloads.
        /// </summary>
        public static Vim50.VirtualSerialPortDeviceBackingInfo ConvertTo50(this Vim20.VirtualSerialPortDeviceBackingInfo virtualSerialPortDeviceBackingInfo)
        {
            return new Vim50.VirtualSerialPortDeviceBackingInfo
            {
                deviceName = virtualSerialPortDeviceBackingInfo.deviceName,
                dynamicProperty = virtualSerialPortDeviceBackingInfo.dynamicProperty == null ? null : virtualSerialPortDeviceBackingInfo.dynamicProperty.ConvertTo50(),
                dynamicType = virtualSerialPortDeviceBackingInfo.dynamicType
            };
        }

        /// <summary>
        /// Converts Vim40 to Vim50, completing the six serial port device directions. A member
        /// added here needs the same change in the other five overloads.
        /// </summary>
        public static Vim50.VirtualSerialPortDeviceBackingInfo ConvertTo50(this Vim40.VirtualSerialPortDeviceBackingInfo virtualSerialPortDeviceBackingInfo)
        {
            return new Vim50.VirtualSerialPortDeviceBackingInfo
            {
                deviceName = virtualSerialPortDeviceBackingInfo.deviceName,
                dynamicProperty = virtualSerialPortDeviceBackingInfo.dynamicProperty == null ? null : virtualSerialPortDeviceBackingInfo.dynamicProperty.ConvertTo50(),
                dynamicType = virtualSerialPortDeviceBackingInfo.dynamicType
            };
        }

        #endregion
        #region Serial Port File Device

        /// <summary>
        /// In this serial port file backing region, fileName takes the place of deviceName, and
        /// dynamicProperty and dynamicType follow the same pattern as above. This overload converts
        /// Vim40 down to Vim20, and a null fileName is copied through as null.
        /// </summary>
        public static Vim20.VirtualSerialPortFileBackingInfo ConvertTo20(this Vim40.VirtualSerialPortFileBackingInfo virtualSerialPortFileBackingInfo)
        {
            return new Vim20.VirtualSerialPortFileBackingInfo
            {
                fileName = virtualSerialPortFileBackingInfo.fileName,
                dynamicProperty = (virtualSerialPortFileBackingInfo.dynamicProperty == null ? null : virtualSerialPortFileBackingInfo.dynamicProperty.ConvertTo20()),
                dynamicType = virtualSerialPortFileBackingInfo.dynamicType
            };
        }

        /// <summary>
        /// Converts a Vim50 file backing to Vim20. It reads only fileName, dynamicProperty and
        /// dynamicType, so any other member of the source is not carried over.
        /// </summary>
        public static Vim20.VirtualSerialPortFileBackingInfo ConvertTo20(this Vim50.VirtualSerialPortFileBackingInfo virtualSerialPortFileBackingInfo)
        {
            return new Vim20.VirtualSerialPortFileBackingInfo
            {
                fileName = virtualSerialPortFileBackingInfo.fileName,
                dynamicProperty = (virtualSerialPortFileBackingInfo.dynamicProperty == null ? null : virtualSerialPortFileBackingInfo.dynamicProperty.ConvertTo20()),
                dynamicType = virtualSerialPortFileBackingInfo.dynamicType
            };
        }

        /// <summary>
        /// Converts Vim20 up to Vim40. For example, a source with fileName "log1" and a null
        /// dynamicProperty gives a Vim40 object with fileName "log1", a null dynamicProperty and
        /// the same dynamicType.
        /// </summary>
        public static Vim40.VirtualSerialPortFileBackingInfo ConvertTo40(this Vim20.VirtualSerialPortFileBackingInfo virtualSerialPortFileBackingInfo)
        {
            return new Vim40.VirtualSerialPortFileBackingInfo
            {
                fileName = virtualSerialPortFileBackingInfo.fileName,
                dynamicProperty = (virtualSerialPortFileBackingInfo.dynamicProperty == null ? null : virtualSerialPortFileBackingInfo.dynamicProperty.ConvertTo40()),
                dynamicType = virtualSerialPortFileBackingInfo.dynamicType
            };
        }

        /// <summary>
        /// Converts Vim50 to Vim40. The nested ConvertTo40 on dynamicProperty is chosen by overload
        /// from that member's own type.
        /// </summary>
        public static Vim40.VirtualSerialPortFileBackingInfo ConvertTo40(this Vim50.VirtualSerialPortFileBackingInfo virtualSerialPortFileBackingInfo)
        {
            return new Vim40.VirtualSerialPortFileBackingInfo
            {
                fileName = virtualSerialPortFileBackingInfo.fileName,
                dynamicProperty = (virtualSerialPortFileBackingInfo.dynamicProperty == null ? null : virtualSerialPortFileBackingInfo.dynamicProperty.ConvertTo40()),
                dynamicType = virtualSerialPortFileBackingInfo.dynamicType
            };
        }

        /// <summary>
        /// Converts a Vim20 file backing directly to Vim50, with no intermediate Vim40 object.
        /// </summary>
        public static Vim50.VirtualSerialPortFileBackingInfo ConvertTo50(this Vim20.VirtualSerialPortFileBackingInfo virtualSerialPortFileBackingInfo)
        {
            return new Vim50.VirtualSerialPortFileBackingInfo
            {
                fileName = virtualSerialPortFileBackingInfo.fileName,
                dynamicProperty = (virtualSerialPortFileBackingInfo.dynamicProperty == null ? null : virtualSerialPortFileBackingInfo.dynamicProperty.ConvertTo50()),
                dynamicType = virtualSerialPortFileBackingInfo.dynamicType
            };
        }

        /// <summary>
        /// Converts Vim40 to Vim50, the last of the six file-backing directions. Any change to the
        /// member list has to be matched in the other five.
        /// </summary>
        public static Vim50.VirtualSerialPortFileBackingInfo ConvertTo50(this Vim40.VirtualSerialPortFileBackingInfo virtualSerialPortFileBackingInfo)
        {
            return new Vim50.VirtualSerialPortFileBackingInfo
            {
                fileName = virtualSerialPortFileBackingInfo.fileName,
                dynamicProperty = (virtualSerialPortFileBackingInfo.dynamicProperty == null ? null : virtualSerialPortFileBackingInfo.dynamicProperty.ConvertTo50()),
                dynamicType = virtualSerialPortFileBackingInfo.dynamicType
            };
        }

        #endregion
        #region Serial Port Pipe Device

        /// <summary>
        /// Converts a Vim40 serial port pipe backing to Vim20 by copying endpoint, pipeName,
        /// noRxLoss and noRxLossSpecified alongside the usual two members. noRxLoss and
        /// noRxLossSpecified are copied as a pair, so the target keeps both the value and the flag
        /// that marks it as set. For example, noRxLoss true with noRxLossSpecified false comes out
        /// as the same true/false pair, not as a set true.
        /// </summary>
        public static Vim20.VirtualSerialPortPipeBackingInfo ConvertTo20(this Vim40.VirtualSerialPortPipeBackingInfo virtualSerialPortPipeBackingInfo)
        {
            return new Vim20.VirtualSerialPortPipeBackingInfo
            {
                dynamicProperty = (virtualSerialPortPipeBackingInfo.dynamicProperty == null ? null : virtualSerialPortPipeBackingInfo.dynamicProperty.ConvertTo20()),
                dynamicType = virtualSerialPortPipeBackingInfo.dynamicType,
                endpoint = virtualSerialPortPipeBackingInfo.endpoint,
                noRxLoss = virtualSerialPortPipeBackingInfo.noRxLoss,
                noRxLossSpecified = virtualSerialPortPipeBackingInfo.noRxLossSpecified,
                pipeName = virtualSerialPortPipeBackingInfo.pipeName,
            };
        }

        /// <summary>
        /// Converts a Vim50 pipe backing to Vim20 with the same six members as the Vim40 overload.
        /// noRxLoss is copied even when noRxLossSpecified is false.
        /// </summary>
        public static Vim20.VirtualSerialPortPipeBackingInfo ConvertTo20(this Vim50.VirtualSerialPortPipeBackingInfo virtualSerialPortPipeBackingInfo)
        {
            return new Vim20.VirtualSerialPortPipeBackingInfo
            {
                dynamicProperty = (virtualSerialPortPipeBackingInfo.dynamicProperty == null ? null : virtualSerialPortPipeBackingInfo.dynamicProperty.ConvertTo20()),
                dynamicType = virtualSerialPortPipeBackingInfo.dynamicType,
                endpoint = virtualSerialPortPipeBackingInfo.endpoint,
                noRxLoss = virtualSerialPortPipeBackingInfo.noRxLoss,
                noRxLossSpecified = virtualSerialPortPipeBackingInfo.noRxLossSpecified,
                pipeName = virtualSerialPortPipeBackingInfo.pipeName,
            };
        }

        /// <summary>
        /// Converts a Vim20 pipe backing up to Vim40. pipeName and endpoint are copied without any
        /// check, so null or empty values pass through as they are.
        /// </summary>
        public static Vim40.VirtualSerialPortPipeBackingInfo ConvertTo40(this Vim20.VirtualSerialPortPipeBackingInfo virtualSerialPortPipeBackingInfo)
        {
            return new Vim40.VirtualSerialPortPipeBackingInfo
            {
                dynamicProperty = (virtualSerialPortPipeBackingInfo.dynamicProperty == null ? null : virtualSerialPortPipeBackingInfo.dynamicProperty.ConvertTo40()),
                dynamicType = virtualSerialPortPipeBackingInfo.dynamicType,
                endpoint = virtualSerialPortPipeBackingInfo.endpoint,
                noRxLoss = virtualSerialPortPipeBackingInfo.noRxLoss,
                noRxLossSpecified = virtualSerialPortPipeBackingInfo.noRxLossSpecified,
                pipeName = virtualSerialPortPipeBackingInfo.pipeName,
            };
        }

        /// <summary>
        /// Converts Vim50 to Vim40. This is the last pipe direction here; nothing in the region
        /// produces a Vim50 pipe backing, so a caller needing one cannot use this class for it.
        /// </summary>
        public static Vim40.VirtualSerialPortPipeBackingInfo ConvertTo40(this Vim50.VirtualSerialPortPipeBackingInfo virtualSerialPortPipeBackingInfo)
        {
            return new Vim40.VirtualSerialPortPipeBackingInfo
            {
                dynamicProperty = (virtualSerialPortPipeBackingInfo.dynamicProperty == null ? null : virtualSerialPortPipeBackingInfo.dynamicProperty.ConvertTo40()),
                dynamicType = virtualSerialPortPipeBackingInfo.dynamicType,
                endpoint = virtualSerialPortPipeBackingInfo.endpoint,
                noRxLoss = virtualSerialPortPipeBackingInfo.noRxLoss,
                noRxLossSpecified = virtualSerialPortPipeBackingInfo.noRxLossSpecified,
                pipeName = virtualSerialPortPipeBackingInfo.pipeName,
            };
        }

        #endregion
    }
}
