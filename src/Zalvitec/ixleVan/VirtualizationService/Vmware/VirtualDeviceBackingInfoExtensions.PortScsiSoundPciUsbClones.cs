/*
 * Makes member-by-member copies of device backing objects from three VMware API namespaces: Vim20,
 * Vim50, and Vim40, which the using directive imports so its types appear unqualified. Each Clone
 * overload creates a new object of exactly the argument's type and fills it in one object
 * initializer from the same-named members of the argument. The compiler picks the overload from
 * the receiver's compile-time type, so a Vim20 object gets a Vim20 copy and a Vim50 object a Vim50
 * copy. No overload shares state with another, none calls another, and call order does not matter.
 */
using Zalvitec.Vmware.Vim40;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
    public static partial class VirtualDeviceBackingInfoExtensions
    {
        /// <summary>
        /// Copies the parallel-port file backing from the imported namespace: the two dynamic
        /// members plus fileName. The source is dereferenced without a null check, so calling this
        /// on a null reference throws NullReferenceException instead of returning null.
        /// </summary>
        public static VirtualParallelPortFileBackingInfo Clone(this VirtualParallelPortFileBackingInfo virtualParallelPortFileBackingInfo)
        {
            // Any member not named in this initializer keeps the value the new object starts with,
            // so a member added to the type later will not be carried over until it is listed
            // here.
            return new VirtualParallelPortFileBackingInfo
                       {
                           dynamicProperty = virtualParallelPortFileBackingInfo.dynamicProperty,
                           dynamicType = virtualParallelPortFileBackingInfo.dynamicType,
                           fileName = virtualParallelPortFileBackingInfo.fileName
                       };
        }

        /// <summary>
        /// Fully qualified so it overloads the Vim40 version above; without the namespace the
        /// signature would resolve to the imported type and clash with it. It copies the same three
        /// members.
        /// </summary>
        public static Zalvitec.Vmware.Vim50.VirtualParallelPortFileBackingInfo Clone(this Zalvitec.Vmware.Vim50.VirtualParallelPortFileBackingInfo virtualParallelPortFileBackingInfo)
        {
            return new Zalvitec.Vmware.Vim50.VirtualParallelPortFileBackingInfo
                       {
                           dynamicProperty = virtualParallelPortFileBackingInfo.dynamicProperty,
                           dynamicType = virtualParallelPortFileBackingInfo.dynamicType,
                           fileName = virtualParallelPortFileBackingInfo.fileName
                       };
        }

        /// <summary>
        /// The Vim20 pointing-device copy lists deviceName, the dynamic members and
        /// hostPointingDevice, but no auto-detect pair.
        /// </summary>
        public static Zalvitec.Vmware.Vim20.VirtualPointingDeviceDeviceBackingInfo Clone(this Zalvitec.Vmware.Vim20.VirtualPointingDeviceDeviceBackingInfo virtualPointingDeviceDeviceBackingInfo)
        {
            // With no useAutoDetect pair in this initializer, the copy carries only the four
            // members named here.
            return new Zalvitec.Vmware.Vim20.VirtualPointingDeviceDeviceBackingInfo
                       {
                           deviceName = virtualPointingDeviceDeviceBackingInfo.deviceName,
                           dynamicProperty = virtualPointingDeviceDeviceBackingInfo.dynamicProperty,
                           dynamicType = virtualPointingDeviceDeviceBackingInfo.dynamicType,
                           hostPointingDevice = virtualPointingDeviceDeviceBackingInfo.hostPointingDevice
                       };
        }

        /// <summary>
        /// For the imported pointing-device type the copy also carries the auto-detect flag and its
        /// Specified companion, on top of the four members copied for Vim20.
        /// </summary>
        public static VirtualPointingDeviceDeviceBackingInfo Clone(this VirtualPointingDeviceDeviceBackingInfo virtualPointingDeviceDeviceBackingInfo)
        {
            // useAutoDetect and useAutoDetectSpecified are copied as a pair. For example, a source
            // with useAutoDetect false and useAutoDetectSpecified true yields a clone reporting
            // both the same values; copying only the value would leave the Specified flag at the
            // new object's starting value, so the clone could state its setting differently from
            // the source.
            return new VirtualPointingDeviceDeviceBackingInfo
                       {
                           deviceName = virtualPointingDeviceDeviceBackingInfo.deviceName,
                           dynamicProperty = virtualPointingDeviceDeviceBackingInfo.dynamicProperty,
                           dynamicType = virtualPointingDeviceDeviceBackingInfo.dynamicType,
                           hostPointingDevice = virtualPointingDeviceDeviceBackingInfo.hostPointingDevice,
                           useAutoDetect = virtualPointingDeviceDeviceBackingInfo.useAutoDetect,
                           useAutoDetectSpecified = virtualPointingDeviceDeviceBackingInfo.useAutoDetectSpecified
                       };
        }

        /// <summary>
        /// Same member set as the imported pointing-device copy, applied to the Vim50 type, so both
        /// the value and its Specified flag reach the clone.
        /// </summary>
        public static Zalvitec.Vmware.Vim50.VirtualPointingDeviceDeviceBackingInfo Clone(this Zalvitec.Vmware.Vim50.VirtualPointingDeviceDeviceBackingInfo virtualPointingDeviceDeviceBackingInfo)
        {
            return new Zalvitec.Vmware.Vim50.VirtualPointingDeviceDeviceBackingInfo
                       {
                           deviceName = virtualPointingDeviceDeviceBackingInfo.deviceName,
                           dynamicProperty = virtualPointingDeviceDeviceBackingInfo.dynamicProperty,
                           dynamicType = virtualPointingDeviceDeviceBackingInfo.dynamicType,
                           hostPointingDevice = virtualPointingDeviceDeviceBackingInfo.hostPointingDevice,
                           useAutoDetect = virtualPointingDeviceDeviceBackingInfo.useAutoDetect,
                           useAutoDetectSpecified = virtualPointingDeviceDeviceBackingInfo.useAutoDetectSpecified
                       };
        }

        /// <summary>
        /// SCSI passthrough copy for Vim20: deviceName and the two dynamic members only, with no
        /// auto-detect members in the initializer.
        /// </summary>
        public static Zalvitec.Vmware.Vim20.VirtualSCSIPassthroughDeviceBackingInfo Clone(this Zalvitec.Vmware.Vim20.VirtualSCSIPassthroughDeviceBackingInfo virtualSCSIPassthroughDeviceBackingInfo)
        {
            return new Zalvitec.Vmware.Vim20.VirtualSCSIPassthroughDeviceBackingInfo
                       {
                           deviceName = virtualSCSIPassthroughDeviceBackingInfo.deviceName,
                           dynamicProperty = virtualSCSIPassthroughDeviceBackingInfo.dynamicProperty,
                           dynamicType = virtualSCSIPassthroughDeviceBackingInfo.dynamicType
                       };
        }

        /// <summary>
        /// SCSI passthrough copy for the imported type; it adds the useAutoDetect pair to the three
        /// members copied for Vim20.
        /// </summary>
        public static VirtualSCSIPassthroughDeviceBackingInfo Clone(this VirtualSCSIPassthroughDeviceBackingInfo virtualSCSIPassthroughDeviceBackingInfo)
        {
            return new VirtualSCSIPassthroughDeviceBackingInfo
                       {
                           deviceName = virtualSCSIPassthroughDeviceBackingInfo.deviceName,
                           dynamicProperty = virtualSCSIPassthroughDeviceBackingInfo.dynamicProperty,
                           dynamicType = virtualSCSIPassthroughDeviceBackingInfo.dynamicType,
                           useAutoDetect = virtualSCSIPassthroughDeviceBackingInfo.useAutoDetect,
                           useAutoDetectSpecified = virtualSCSIPassthroughDeviceBackingInfo.useAutoDetectSpecified
                       };
        }

        /// <summary>
        /// Vim50 SCSI passthrough copy with the same five members as the imported-type overload,
        /// auto-detect pair included.
        /// </summary>
        public static Zalvitec.Vmware.Vim50.VirtualSCSIPassthroughDeviceBackingInfo Clone(this Zalvitec.Vmware.Vim50.VirtualSCSIPassthroughDeviceBackingInfo virtualSCSIPassthroughDeviceBackingInfo)
        {
            return new Zalvitec.Vmware.Vim50.VirtualSCSIPassthroughDeviceBackingInfo
                       {
                           deviceName = virtualSCSIPassthroughDeviceBackingInfo.deviceName,
                           dynamicProperty = virtualSCSIPassthroughDeviceBackingInfo.dynamicProperty,
                           dynamicType = virtualSCSIPassthroughDeviceBackingInfo.dynamicType,
                           useAutoDetect = virtualSCSIPassthroughDeviceBackingInfo.useAutoDetect,
                           useAutoDetectSpecified = virtualSCSIPassthroughDeviceBackingInfo.useAutoDetectSpecified
                       };
        }

        /// <summary>
        /// Serial-port device backing for Vim20: deviceName and the dynamic members, matching the
        /// shape of the Vim20 SCSI and sound-card copies.
        /// </summary>
        public static Zalvitec.Vmware.Vim20.VirtualSerialPortDeviceBackingInfo Clone(this Zalvitec.Vmware.Vim20.VirtualSerialPortDeviceBackingInfo virtualSerialPortDeviceBackingInfo)
        {
            return new Zalvitec.Vmware.Vim20.VirtualSerialPortDeviceBackingInfo
                       {
                           deviceName = virtualSerialPortDeviceBackingInfo.deviceName,
                           dynamicProperty = virtualSerialPortDeviceBackingInfo.dynamicProperty,
                           dynamicType = virtualSerialPortDeviceBackingInfo.dynamicType
                       };
        }

        /// <summary>
        /// Serial-port device backing for the imported type, which also carries useAutoDetect
        /// together with its Specified flag so the clone reports the same choice as its source.
        /// </summary>
        public static VirtualSerialPortDeviceBackingInfo Clone(this VirtualSerialPortDeviceBackingInfo virtualSerialPortDeviceBackingInfo)
        {
            return new VirtualSerialPortDeviceBackingInfo
                       {
                           deviceName = virtualSerialPortDeviceBackingInfo.deviceName,
                           dynamicProperty = virtualSerialPortDeviceBackingInfo.dynamicProperty,
                           dynamicType = virtualSerialPortDeviceBackingInfo.dynamicType,
                           useAutoDetect = virtualSerialPortDeviceBackingInfo.useAutoDetect,
                           useAutoDetectSpecified = virtualSerialPortDeviceBackingInfo.useAutoDetectSpecified
                       };
        }

        /// <summary>
        /// Vim50 serial-port device copy; the same five members as the imported-type overload.
        /// </summary>
        public static Zalvitec.Vmware.Vim50.VirtualSerialPortDeviceBackingInfo Clone(this Zalvitec.Vmware.Vim50.VirtualSerialPortDeviceBackingInfo virtualSerialPortDeviceBackingInfo)
        {
            return new Zalvitec.Vmware.Vim50.VirtualSerialPortDeviceBackingInfo
                       {
                           deviceName = virtualSerialPortDeviceBackingInfo.deviceName,
                           dynamicProperty = virtualSerialPortDeviceBackingInfo.dynamicProperty,
                           dynamicType = virtualSerialPortDeviceBackingInfo.dynamicType,
                           useAutoDetect = virtualSerialPortDeviceBackingInfo.useAutoDetect,
                           useAutoDetectSpecified = virtualSerialPortDeviceBackingInfo.useAutoDetectSpecified
                       };
        }

        /// <summary>
        /// Serial-port file backing for Vim20: datastore, fileName and the dynamic members are
        /// assigned from the source.
        /// </summary>
        public static Zalvitec.Vmware.Vim20.VirtualSerialPortFileBackingInfo Clone(this Zalvitec.Vmware.Vim20.VirtualSerialPortFileBackingInfo virtualSerialPortFileBackingInfo)
        {
            return new Zalvitec.Vmware.Vim20.VirtualSerialPortFileBackingInfo
                       {
                           datastore = virtualSerialPortFileBackingInfo.datastore,
                           dynamicProperty = virtualSerialPortFileBackingInfo.dynamicProperty,
                           dynamicType = virtualSerialPortFileBackingInfo.dynamicType,
                           fileName = virtualSerialPortFileBackingInfo.fileName
                       };
        }

        /// <summary>
        /// Copies the same four members as the Vim20 overload, datastore included, for the imported
        /// type.
        /// </summary>
        public static VirtualSerialPortFileBackingInfo Clone(this VirtualSerialPortFileBackingInfo virtualSerialPortFileBackingInfo)
        {
            return new VirtualSerialPortFileBackingInfo
                       {
                           datastore = virtualSerialPortFileBackingInfo.datastore,
                           dynamicProperty = virtualSerialPortFileBackingInfo.dynamicProperty,
                           dynamicType = virtualSerialPortFileBackingInfo.dynamicType,
                           fileName = virtualSerialPortFileBackingInfo.fileName
                       };
        }

        /// <summary>
        /// The Vim50 serial-port file copy lists only the dynamic members and fileName; any other
        /// member of the new object keeps the value it starts with.
        /// </summary>
        public static Zalvitec.Vmware.Vim50.VirtualSerialPortFileBackingInfo Clone(this Zalvitec.Vmware.Vim50.VirtualSerialPortFileBackingInfo virtualSerialPortFileBackingInfo)
        {
            return new Zalvitec.Vmware.Vim50.VirtualSerialPortFileBackingInfo
                       {
                           dynamicProperty = virtualSerialPortFileBackingInfo.dynamicProperty,
                           dynamicType = virtualSerialPortFileBackingInfo.dynamicType,
                           fileName = virtualSerialPortFileBackingInfo.fileName
                       };
        }

        /// <summary>
        /// Serial-port pipe backing for Vim20: endpoint, pipeName and the noRxLoss pair are copied
        /// alongside the dynamic members. For example, noRxLoss true with noRxLossSpecified true
        /// comes through unchanged, so the clone reports the same setting.
        /// </summary>
        public static Zalvitec.Vmware.Vim20.VirtualSerialPortPipeBackingInfo Clone(this Zalvitec.Vmware.Vim20.VirtualSerialPortPipeBackingInfo virtualSerialPortPipeBackingInfo)
        {
            return new Zalvitec.Vmware.Vim20.VirtualSerialPortPipeBackingInfo
                       {
                           dynamicProperty = virtualSerialPortPipeBackingInfo.dynamicProperty,
                           dynamicType = virtualSerialPortPipeBackingInfo.dynamicType,
                           endpoint = virtualSerialPortPipeBackingInfo.endpoint,
                           noRxLoss = virtualSerialPortPipeBackingInfo.noRxLoss,
                           noRxLossSpecified = virtualSerialPortPipeBackingInfo.noRxLossSpecified,
                           pipeName = virtualSerialPortPipeBackingInfo.pipeName
                       };
        }

        /// <summary>
        /// The pipe copy for the imported type lists the same six members as the Vim20 overload,
        /// noRxLoss and its Specified flag included.
        /// </summary>
        public static VirtualSerialPortPipeBackingInfo Clone(this VirtualSerialPortPipeBackingInfo virtualSerialPortPipeBackingInfo)
        {
            return new VirtualSerialPortPipeBackingInfo
                       {
                           dynamicProperty = virtualSerialPortPipeBackingInfo.dynamicProperty,
                           dynamicType = virtualSerialPortPipeBackingInfo.dynamicType,
                           endpoint = virtualSerialPortPipeBackingInfo.endpoint,
                           noRxLoss = virtualSerialPortPipeBackingInfo.noRxLoss,
                           noRxLossSpecified = virtualSerialPortPipeBackingInfo.noRxLossSpecified,
                           pipeName = virtualSerialPortPipeBackingInfo.pipeName
                       };
        }

        /// <summary>
        /// Vim50 pipe copy with the same six members, so the three pipe overloads differ only in
        /// the types they take and return.
        /// </summary>
        public static Zalvitec.Vmware.Vim50.VirtualSerialPortPipeBackingInfo Clone(this Zalvitec.Vmware.Vim50.VirtualSerialPortPipeBackingInfo virtualSerialPortPipeBackingInfo)
        {
            return new Zalvitec.Vmware.Vim50.VirtualSerialPortPipeBackingInfo
                       {
                           dynamicProperty = virtualSerialPortPipeBackingInfo.dynamicProperty,
                           dynamicType = virtualSerialPortPipeBackingInfo.dynamicType,
                           endpoint = virtualSerialPortPipeBackingInfo.endpoint,
                           noRxLoss = virtualSerialPortPipeBackingInfo.noRxLoss,
                           noRxLossSpecified = virtualSerialPortPipeBackingInfo.noRxLossSpecified,
                           pipeName = virtualSerialPortPipeBackingInfo.pipeName
                       };
        }

        /// <summary>
        /// Sound-card backing for Vim20: deviceName and the dynamic members, without the
        /// auto-detect pair.
        /// </summary>
        public static Zalvitec.Vmware.Vim20.VirtualSoundCardDeviceBackingInfo Clone(this Zalvitec.Vmware.Vim20.VirtualSoundCardDeviceBackingInfo virtualSoundCardDeviceBackingInfo)
        {
            return new Zalvitec.Vmware.Vim20.VirtualSoundCardDeviceBackingInfo
                       {
                           deviceName = virtualSoundCardDeviceBackingInfo.deviceName,
                           dynamicProperty = virtualSoundCardDeviceBackingInfo.dynamicProperty,
                           dynamicType = virtualSoundCardDeviceBackingInfo.dynamicType
                       };
        }

        /// <summary>
        /// Sound-card backing for the imported type; the auto-detect flag and its Specified
        /// companion are copied together with the three members copied for Vim20.
        /// </summary>
        public static VirtualSoundCardDeviceBackingInfo Clone(this VirtualSoundCardDeviceBackingInfo virtualSoundCardDeviceBackingInfo)
        {
            return new VirtualSoundCardDeviceBackingInfo
                       {
                           deviceName = virtualSoundCardDeviceBackingInfo.deviceName,
                           dynamicProperty = virtualSoundCardDeviceBackingInfo.dynamicProperty,
                           dynamicType = virtualSoundCardDeviceBackingInfo.dynamicType,
                           useAutoDetect = virtualSoundCardDeviceBackingInfo.useAutoDetect,
                           useAutoDetectSpecified = virtualSoundCardDeviceBackingInfo.useAutoDetectSpecified
                       };
        }

        /// <summary>
        /// Vim50 sound-card copy matching the imported-type overload member for member.
        /// </summary>
        public static Zalvitec.Vmware.Vim50.VirtualSoundCardDeviceBackingInfo Clone(this Zalvitec.Vmware.Vim50.VirtualSoundCardDeviceBackingInfo virtualSoundCardDeviceBackingInfo)
        {
            return new Zalvitec.Vmware.Vim50.VirtualSoundCardDeviceBackingInfo
                       {
                           deviceName = virtualSoundCardDeviceBackingInfo.deviceName,
                           dynamicProperty = virtualSoundCardDeviceBackingInfo.dynamicProperty,
                           dynamicType = virtualSoundCardDeviceBackingInfo.dynamicType,
                           useAutoDetect = virtualSoundCardDeviceBackingInfo.useAutoDetect,
                           useAutoDetectSpecified = virtualSoundCardDeviceBackingInfo.useAutoDetectSpecified
                       };
        }

        /// <summary>
        /// PCI passthrough backing for the imported type carries the widest member set here: the
        /// id, deviceId, vendorId and systemId members, deviceName, the dynamic members and the
        /// auto-detect pair, each taken from the same-named member of the source.
        /// </summary>
        public static VirtualPCIPassthroughDeviceBackingInfo Clone(this VirtualPCIPassthroughDeviceBackingInfo virtualPCIPassthroughDeviceBackingInfo)
        {
            return new VirtualPCIPassthroughDeviceBackingInfo
                       {
                           deviceId = virtualPCIPassthroughDeviceBackingInfo.deviceId,
                           deviceName = virtualPCIPassthroughDeviceBackingInfo.deviceName,
                           dynamicProperty = virtualPCIPassthroughDeviceBackingInfo.dynamicProperty,
                           dynamicType = virtualPCIPassthroughDeviceBackingInfo.dynamicType,
                           id = virtualPCIPassthroughDeviceBackingInfo.id,
                           systemId = virtualPCIPassthroughDeviceBackingInfo.systemId,
                           useAutoDetect = virtualPCIPassthroughDeviceBackingInfo.useAutoDetect,
                           useAutoDetectSpecified = virtualPCIPassthroughDeviceBackingInfo.useAutoDetectSpecified,
                           vendorId = virtualPCIPassthroughDeviceBackingInfo.vendorId
                       };
        }

        /// <summary>
        /// Vim50 PCI passthrough copy with the same nine members as the overload above, so a clone
        /// of either version keeps its identifying members and device name.
        /// </summary>
        public static Zalvitec.Vmware.Vim50.VirtualPCIPassthroughDeviceBackingInfo Clone(this Zalvitec.Vmware.Vim50.VirtualPCIPassthroughDeviceBackingInfo virtualPCIPassthroughDeviceBackingInfo)
        {
            return new Zalvitec.Vmware.Vim50.VirtualPCIPassthroughDeviceBackingInfo
                       {
                           deviceId = virtualPCIPassthroughDeviceBackingInfo.deviceId,
                           deviceName = virtualPCIPassthroughDeviceBackingInfo.deviceName,
                           dynamicProperty = virtualPCIPassthroughDeviceBackingInfo.dynamicProperty,
                           dynamicType = virtualPCIPassthroughDeviceBackingInfo.dynamicType,
                           id = virtualPCIPassthroughDeviceBackingInfo.id,
                           systemId = virtualPCIPassthroughDeviceBackingInfo.systemId,
                           useAutoDetect = virtualPCIPassthroughDeviceBackingInfo.useAutoDetect,
                           useAutoDetectSpecified = virtualPCIPassthroughDeviceBackingInfo.useAutoDetectSpecified,
                           vendorId = virtualPCIPassthroughDeviceBackingInfo.vendorId
                       };
        }

        /// <summary>
        /// USB backing is cloned only for the imported type; it copies deviceName, the dynamic
        /// members and the auto-detect pair, and like every overload here it throws
        /// NullReferenceException on a null receiver.
        /// </summary>
        public static VirtualUSBUSBBackingInfo Clone(this VirtualUSBUSBBackingInfo virtualUSBUSBBackingInfo)
        {
            return new VirtualUSBUSBBackingInfo
                       {
                           dynamicProperty = virtualUSBUSBBackingInfo.dynamicProperty,
                           dynamicType = virtualUSBUSBBackingInfo.dynamicType,
                           deviceName = virtualUSBUSBBackingInfo.deviceName,
                           useAutoDetect = virtualUSBUSBBackingInfo.useAutoDetect,
                           useAutoDetectSpecified = virtualUSBUSBBackingInfo.useAutoDetectSpecified
                       };
        }
    }
}
