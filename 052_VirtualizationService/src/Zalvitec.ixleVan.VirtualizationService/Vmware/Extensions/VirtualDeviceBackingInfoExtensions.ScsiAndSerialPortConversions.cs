using View = Zalvitec.Vmware.Vim40;
using PreviousView = Zalvitec.Vmware.Vim20;
using NextView = Zalvitec.Vmware.Vim50;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
    public static partial class VirtualDeviceBackingInfoExtensions
    {
        #region Pointing Device

        public static NextView.VirtualPointingDeviceDeviceBackingInfo ConvertTo50(this View.VirtualPointingDeviceDeviceBackingInfo virtualPointingDeviceDeviceBackingInfo)
        {
            return new NextView.VirtualPointingDeviceDeviceBackingInfo
            {
                deviceName = virtualPointingDeviceDeviceBackingInfo.deviceName,
                dynamicProperty = (virtualPointingDeviceDeviceBackingInfo.dynamicProperty == null ? null : virtualPointingDeviceDeviceBackingInfo.dynamicProperty.ConvertTo50()),
                dynamicType = virtualPointingDeviceDeviceBackingInfo.dynamicType,
                hostPointingDevice = virtualPointingDeviceDeviceBackingInfo.hostPointingDevice
            };
        }

        #endregion
        #region Scsi Passthrough Device

        public static PreviousView.VirtualSCSIPassthroughDeviceBackingInfo ConvertTo20(this View.VirtualSCSIPassthroughDeviceBackingInfo virtualSCSIPassthroughDeviceBackingInfo)
        {
            return new PreviousView.VirtualSCSIPassthroughDeviceBackingInfo
            {
                deviceName = virtualSCSIPassthroughDeviceBackingInfo.deviceName,
                dynamicProperty = (virtualSCSIPassthroughDeviceBackingInfo.dynamicProperty == null ? null : virtualSCSIPassthroughDeviceBackingInfo.dynamicProperty.ConvertTo20()),
                dynamicType = virtualSCSIPassthroughDeviceBackingInfo.dynamicType
            };
        }

        public static PreviousView.VirtualSCSIPassthroughDeviceBackingInfo ConvertTo20(this NextView.VirtualSCSIPassthroughDeviceBackingInfo virtualSCSIPassthroughDeviceBackingInfo)
        {
            return new PreviousView.VirtualSCSIPassthroughDeviceBackingInfo
            {
                deviceName = virtualSCSIPassthroughDeviceBackingInfo.deviceName,
                dynamicProperty = (virtualSCSIPassthroughDeviceBackingInfo.dynamicProperty == null ? null : virtualSCSIPassthroughDeviceBackingInfo.dynamicProperty.ConvertTo20()),
                dynamicType = virtualSCSIPassthroughDeviceBackingInfo.dynamicType
            };
        }

        public static View.VirtualSCSIPassthroughDeviceBackingInfo ConvertTo40(this PreviousView.VirtualSCSIPassthroughDeviceBackingInfo virtualSCSIPassthroughDeviceBackingInfo)
        {
            return new View.VirtualSCSIPassthroughDeviceBackingInfo
            {
                deviceName = virtualSCSIPassthroughDeviceBackingInfo.deviceName,
                dynamicProperty = (virtualSCSIPassthroughDeviceBackingInfo.dynamicProperty == null ? null : virtualSCSIPassthroughDeviceBackingInfo.dynamicProperty.ConvertTo40()),
                dynamicType = virtualSCSIPassthroughDeviceBackingInfo.dynamicType
            };
        }

        public static View.VirtualSCSIPassthroughDeviceBackingInfo ConvertTo40(this NextView.VirtualSCSIPassthroughDeviceBackingInfo virtualSCSIPassthroughDeviceBackingInfo)
        {
            return new View.VirtualSCSIPassthroughDeviceBackingInfo
            {
                deviceName = virtualSCSIPassthroughDeviceBackingInfo.deviceName,
                dynamicProperty = (virtualSCSIPassthroughDeviceBackingInfo.dynamicProperty == null ? null : virtualSCSIPassthroughDeviceBackingInfo.dynamicProperty.ConvertTo40()),
                dynamicType = virtualSCSIPassthroughDeviceBackingInfo.dynamicType
            };
        }

        public static NextView.VirtualSCSIPassthroughDeviceBackingInfo ConvertTo50(this PreviousView.VirtualSCSIPassthroughDeviceBackingInfo virtualSCSIPassthroughDeviceBackingInfo)
        {
            return new NextView.VirtualSCSIPassthroughDeviceBackingInfo
            {
                deviceName = virtualSCSIPassthroughDeviceBackingInfo.deviceName,
                dynamicProperty = (virtualSCSIPassthroughDeviceBackingInfo.dynamicProperty == null ? null : virtualSCSIPassthroughDeviceBackingInfo.dynamicProperty.ConvertTo50()),
                dynamicType = virtualSCSIPassthroughDeviceBackingInfo.dynamicType
            };
        }

        public static NextView.VirtualSCSIPassthroughDeviceBackingInfo ConvertTo50(this View.VirtualSCSIPassthroughDeviceBackingInfo virtualSCSIPassthroughDeviceBackingInfo)
        {
            return new NextView.VirtualSCSIPassthroughDeviceBackingInfo
            {
                deviceName = virtualSCSIPassthroughDeviceBackingInfo.deviceName,
                dynamicProperty = (virtualSCSIPassthroughDeviceBackingInfo.dynamicProperty == null ? null : virtualSCSIPassthroughDeviceBackingInfo.dynamicProperty.ConvertTo50()),
                dynamicType = virtualSCSIPassthroughDeviceBackingInfo.dynamicType
            };
        }

        #endregion
        #region Serial Port Device

        public static PreviousView.VirtualSerialPortDeviceBackingInfo ConvertTo20(this View.VirtualSerialPortDeviceBackingInfo virtualSerialPortDeviceBackingInfo)
        {
            return new PreviousView.VirtualSerialPortDeviceBackingInfo
            {
                deviceName = virtualSerialPortDeviceBackingInfo.deviceName,
                dynamicProperty = virtualSerialPortDeviceBackingInfo.dynamicProperty == null ? null : virtualSerialPortDeviceBackingInfo.dynamicProperty.ConvertTo20(),
                dynamicType = virtualSerialPortDeviceBackingInfo.dynamicType
            };
        }

        public static PreviousView.VirtualSerialPortDeviceBackingInfo ConvertTo20(this NextView.VirtualSerialPortDeviceBackingInfo virtualSerialPortDeviceBackingInfo)
        {
            return new PreviousView.VirtualSerialPortDeviceBackingInfo
            {
                deviceName = virtualSerialPortDeviceBackingInfo.deviceName,
                dynamicProperty = virtualSerialPortDeviceBackingInfo.dynamicProperty == null ? null : virtualSerialPortDeviceBackingInfo.dynamicProperty.ConvertTo20(),
                dynamicType = virtualSerialPortDeviceBackingInfo.dynamicType
            };
        }

        public static View.VirtualSerialPortDeviceBackingInfo ConvertTo40(this PreviousView.VirtualSerialPortDeviceBackingInfo virtualSerialPortDeviceBackingInfo)
        {
            return new View.VirtualSerialPortDeviceBackingInfo
            {
                deviceName = virtualSerialPortDeviceBackingInfo.deviceName,
                dynamicProperty = virtualSerialPortDeviceBackingInfo.dynamicProperty == null ? null : virtualSerialPortDeviceBackingInfo.dynamicProperty.ConvertTo40(),
                dynamicType = virtualSerialPortDeviceBackingInfo.dynamicType,
            };
        }

        public static View.VirtualSerialPortDeviceBackingInfo ConvertTo40(this NextView.VirtualSerialPortDeviceBackingInfo virtualSerialPortDeviceBackingInfo)
        {
            return new View.VirtualSerialPortDeviceBackingInfo
            {
                deviceName = virtualSerialPortDeviceBackingInfo.deviceName,
                dynamicProperty = virtualSerialPortDeviceBackingInfo.dynamicProperty == null ? null : virtualSerialPortDeviceBackingInfo.dynamicProperty.ConvertTo40(),
                dynamicType = virtualSerialPortDeviceBackingInfo.dynamicType
            };
        }

        public static NextView.VirtualSerialPortDeviceBackingInfo ConvertTo50(this PreviousView.VirtualSerialPortDeviceBackingInfo virtualSerialPortDeviceBackingInfo)
        {
            return new NextView.VirtualSerialPortDeviceBackingInfo
            {
                deviceName = virtualSerialPortDeviceBackingInfo.deviceName,
                dynamicProperty = virtualSerialPortDeviceBackingInfo.dynamicProperty == null ? null : virtualSerialPortDeviceBackingInfo.dynamicProperty.ConvertTo50(),
                dynamicType = virtualSerialPortDeviceBackingInfo.dynamicType
            };
        }

        public static NextView.VirtualSerialPortDeviceBackingInfo ConvertTo50(this View.VirtualSerialPortDeviceBackingInfo virtualSerialPortDeviceBackingInfo)
        {
            return new NextView.VirtualSerialPortDeviceBackingInfo
            {
                deviceName = virtualSerialPortDeviceBackingInfo.deviceName,
                dynamicProperty = virtualSerialPortDeviceBackingInfo.dynamicProperty == null ? null : virtualSerialPortDeviceBackingInfo.dynamicProperty.ConvertTo50(),
                dynamicType = virtualSerialPortDeviceBackingInfo.dynamicType
            };
        }

        #endregion
        #region Serial Port File Device

        public static PreviousView.VirtualSerialPortFileBackingInfo ConvertTo20(this View.VirtualSerialPortFileBackingInfo virtualSerialPortFileBackingInfo)
        {
            return new PreviousView.VirtualSerialPortFileBackingInfo
            {
                fileName = virtualSerialPortFileBackingInfo.fileName,
                dynamicProperty = (virtualSerialPortFileBackingInfo.dynamicProperty == null ? null : virtualSerialPortFileBackingInfo.dynamicProperty.ConvertTo20()),
                dynamicType = virtualSerialPortFileBackingInfo.dynamicType
            };
        }

        public static PreviousView.VirtualSerialPortFileBackingInfo ConvertTo20(this NextView.VirtualSerialPortFileBackingInfo virtualSerialPortFileBackingInfo)
        {
            return new PreviousView.VirtualSerialPortFileBackingInfo
            {
                fileName = virtualSerialPortFileBackingInfo.fileName,
                dynamicProperty = (virtualSerialPortFileBackingInfo.dynamicProperty == null ? null : virtualSerialPortFileBackingInfo.dynamicProperty.ConvertTo20()),
                dynamicType = virtualSerialPortFileBackingInfo.dynamicType
            };
        }

        public static View.VirtualSerialPortFileBackingInfo ConvertTo40(this PreviousView.VirtualSerialPortFileBackingInfo virtualSerialPortFileBackingInfo)
        {
            return new View.VirtualSerialPortFileBackingInfo
            {
                fileName = virtualSerialPortFileBackingInfo.fileName,
                dynamicProperty = (virtualSerialPortFileBackingInfo.dynamicProperty == null ? null : virtualSerialPortFileBackingInfo.dynamicProperty.ConvertTo40()),
                dynamicType = virtualSerialPortFileBackingInfo.dynamicType
            };
        }

        public static View.VirtualSerialPortFileBackingInfo ConvertTo40(this NextView.VirtualSerialPortFileBackingInfo virtualSerialPortFileBackingInfo)
        {
            return new View.VirtualSerialPortFileBackingInfo
            {
                fileName = virtualSerialPortFileBackingInfo.fileName,
                dynamicProperty = (virtualSerialPortFileBackingInfo.dynamicProperty == null ? null : virtualSerialPortFileBackingInfo.dynamicProperty.ConvertTo40()),
                dynamicType = virtualSerialPortFileBackingInfo.dynamicType
            };
        }

        public static NextView.VirtualSerialPortFileBackingInfo ConvertTo50(this PreviousView.VirtualSerialPortFileBackingInfo virtualSerialPortFileBackingInfo)
        {
            return new NextView.VirtualSerialPortFileBackingInfo
            {
                fileName = virtualSerialPortFileBackingInfo.fileName,
                dynamicProperty = (virtualSerialPortFileBackingInfo.dynamicProperty == null ? null : virtualSerialPortFileBackingInfo.dynamicProperty.ConvertTo50()),
                dynamicType = virtualSerialPortFileBackingInfo.dynamicType
            };
        }

        public static NextView.VirtualSerialPortFileBackingInfo ConvertTo50(this View.VirtualSerialPortFileBackingInfo virtualSerialPortFileBackingInfo)
        {
            return new NextView.VirtualSerialPortFileBackingInfo
            {
                fileName = virtualSerialPortFileBackingInfo.fileName,
                dynamicProperty = (virtualSerialPortFileBackingInfo.dynamicProperty == null ? null : virtualSerialPortFileBackingInfo.dynamicProperty.ConvertTo50()),
                dynamicType = virtualSerialPortFileBackingInfo.dynamicType
            };
        }

        #endregion
        #region Serial Port Pipe Device

        public static PreviousView.VirtualSerialPortPipeBackingInfo ConvertTo20(this View.VirtualSerialPortPipeBackingInfo virtualSerialPortPipeBackingInfo)
        {
            return new PreviousView.VirtualSerialPortPipeBackingInfo
            {
                dynamicProperty = (virtualSerialPortPipeBackingInfo.dynamicProperty == null ? null : virtualSerialPortPipeBackingInfo.dynamicProperty.ConvertTo20()),
                dynamicType = virtualSerialPortPipeBackingInfo.dynamicType,
                endpoint = virtualSerialPortPipeBackingInfo.endpoint,
                noRxLoss = virtualSerialPortPipeBackingInfo.noRxLoss,
                noRxLossSpecified = virtualSerialPortPipeBackingInfo.noRxLossSpecified,
                pipeName = virtualSerialPortPipeBackingInfo.pipeName,
            };
        }

        public static PreviousView.VirtualSerialPortPipeBackingInfo ConvertTo20(this NextView.VirtualSerialPortPipeBackingInfo virtualSerialPortPipeBackingInfo)
        {
            return new PreviousView.VirtualSerialPortPipeBackingInfo
            {
                dynamicProperty = (virtualSerialPortPipeBackingInfo.dynamicProperty == null ? null : virtualSerialPortPipeBackingInfo.dynamicProperty.ConvertTo20()),
                dynamicType = virtualSerialPortPipeBackingInfo.dynamicType,
                endpoint = virtualSerialPortPipeBackingInfo.endpoint,
                noRxLoss = virtualSerialPortPipeBackingInfo.noRxLoss,
                noRxLossSpecified = virtualSerialPortPipeBackingInfo.noRxLossSpecified,
                pipeName = virtualSerialPortPipeBackingInfo.pipeName,
            };
        }

        public static View.VirtualSerialPortPipeBackingInfo ConvertTo40(this PreviousView.VirtualSerialPortPipeBackingInfo virtualSerialPortPipeBackingInfo)
        {
            return new View.VirtualSerialPortPipeBackingInfo
            {
                dynamicProperty = (virtualSerialPortPipeBackingInfo.dynamicProperty == null ? null : virtualSerialPortPipeBackingInfo.dynamicProperty.ConvertTo40()),
                dynamicType = virtualSerialPortPipeBackingInfo.dynamicType,
                endpoint = virtualSerialPortPipeBackingInfo.endpoint,
                noRxLoss = virtualSerialPortPipeBackingInfo.noRxLoss,
                noRxLossSpecified = virtualSerialPortPipeBackingInfo.noRxLossSpecified,
                pipeName = virtualSerialPortPipeBackingInfo.pipeName,
            };
        }

        public static View.VirtualSerialPortPipeBackingInfo ConvertTo40(this NextView.VirtualSerialPortPipeBackingInfo virtualSerialPortPipeBackingInfo)
        {
            return new View.VirtualSerialPortPipeBackingInfo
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
