namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
    public static partial class VirtualDeviceBackingInfoExtensions
    {
        /// <summary>
        /// Creates a ibject "Vim50.VirtualSerialPortPipeBackingInfo" from the object "Vim20.VirtualSerialPortPipeBackingInfo".
        /// </summary>
        /// <param name="virtualSerialPortPipeBackingInfo">The object "Vim20.VirtualSerialPortPipeBackingInfo"</param>
        /// <returns>The new object "Vim50.VirtualSerialPortPipeBackingInfo"</returns>
        public static Zalvitec.Vmware.Vim50.VirtualSerialPortPipeBackingInfo ConvertTo50(this Zalvitec.Vmware.Vim20.VirtualSerialPortPipeBackingInfo virtualSerialPortPipeBackingInfo)
        {
            Zalvitec.Vmware.Vim50.VirtualSerialPortPipeBackingInfo virtualSerialPortPipeBackingInfo2 = new Zalvitec.Vmware.Vim50.VirtualSerialPortPipeBackingInfo();
            virtualSerialPortPipeBackingInfo2.dynamicProperty = virtualSerialPortPipeBackingInfo.dynamicProperty == null ? null : virtualSerialPortPipeBackingInfo.dynamicProperty.ConvertTo50();
            virtualSerialPortPipeBackingInfo2.dynamicType = virtualSerialPortPipeBackingInfo.dynamicType;
            virtualSerialPortPipeBackingInfo2.endpoint = virtualSerialPortPipeBackingInfo.endpoint;
            virtualSerialPortPipeBackingInfo2.noRxLoss = virtualSerialPortPipeBackingInfo.noRxLoss;
            virtualSerialPortPipeBackingInfo2.noRxLossSpecified = virtualSerialPortPipeBackingInfo.noRxLossSpecified;
            virtualSerialPortPipeBackingInfo2.pipeName = virtualSerialPortPipeBackingInfo.pipeName;
            return virtualSerialPortPipeBackingInfo2;
        }

        /// <summary>
        /// Creates a ibject "Vim50.VirtualSerialPortPipeBackingInfo" from the object "Vim40.VirtualSerialPortPipeBackingInfo".
        /// </summary>
        /// <param name="virtualSerialPortPipeBackingInfo">The object "Vim40.VirtualSerialPortPipeBackingInfo"</param>
        /// <returns>The new object "Vim50.VirtualSerialPortPipeBackingInfo"</returns>
        public static Zalvitec.Vmware.Vim50.VirtualSerialPortPipeBackingInfo ConvertTo50(this Zalvitec.Vmware.Vim40.VirtualSerialPortPipeBackingInfo virtualSerialPortPipeBackingInfo)
        {
            Zalvitec.Vmware.Vim50.VirtualSerialPortPipeBackingInfo virtualSerialPortPipeBackingInfo2 = new Zalvitec.Vmware.Vim50.VirtualSerialPortPipeBackingInfo();
            virtualSerialPortPipeBackingInfo2.dynamicProperty = virtualSerialPortPipeBackingInfo.dynamicProperty == null ? null : virtualSerialPortPipeBackingInfo.dynamicProperty.ConvertTo50();
            virtualSerialPortPipeBackingInfo2.dynamicType = virtualSerialPortPipeBackingInfo.dynamicType;
            virtualSerialPortPipeBackingInfo2.endpoint = virtualSerialPortPipeBackingInfo.endpoint;
            virtualSerialPortPipeBackingInfo2.noRxLoss = virtualSerialPortPipeBackingInfo.noRxLoss;
            virtualSerialPortPipeBackingInfo2.noRxLossSpecified = virtualSerialPortPipeBackingInfo.noRxLossSpecified;
            virtualSerialPortPipeBackingInfo2.pipeName = virtualSerialPortPipeBackingInfo.pipeName;
            return virtualSerialPortPipeBackingInfo2;
        }

        /// <summary>
        /// Creates a ibject "Vim20.VirtualSoundCardDeviceBackingInfo" from the object "Vim40.VirtualSoundCardDeviceBackingInfo".
        /// </summary>
        /// <param name="virtualSoundCardDeviceBackingInfo">The object "Vim40.VirtualSoundCardDeviceBackingInfo"</param>
        /// <returns>The new object "Vim20.VirtualSoundCardDeviceBackingInfo"</returns>
        public static Zalvitec.Vmware.Vim20.VirtualSoundCardDeviceBackingInfo ConvertTo20(this Zalvitec.Vmware.Vim40.VirtualSoundCardDeviceBackingInfo virtualSoundCardDeviceBackingInfo)
        {
            Zalvitec.Vmware.Vim20.VirtualSoundCardDeviceBackingInfo virtualSoundCardDeviceBackingInfo2 = new Zalvitec.Vmware.Vim20.VirtualSoundCardDeviceBackingInfo();
            virtualSoundCardDeviceBackingInfo2.deviceName = virtualSoundCardDeviceBackingInfo.deviceName;
            virtualSoundCardDeviceBackingInfo2.dynamicProperty = virtualSoundCardDeviceBackingInfo.dynamicProperty == null ? null : virtualSoundCardDeviceBackingInfo.dynamicProperty.ConvertTo20();
            virtualSoundCardDeviceBackingInfo2.dynamicType = virtualSoundCardDeviceBackingInfo.dynamicType;
            return virtualSoundCardDeviceBackingInfo2;
        }

        /// <summary>
        /// Creates a ibject "Vim20.VirtualSoundCardDeviceBackingInfo" from the object "Vim50.VirtualSoundCardDeviceBackingInfo".
        /// </summary>
        /// <param name="virtualSoundCardDeviceBackingInfo">The object "Vim50.VirtualSoundCardDeviceBackingInfo"</param>
        /// <returns>The new object "Vim20.VirtualSoundCardDeviceBackingInfo"</returns>
        public static Zalvitec.Vmware.Vim20.VirtualSoundCardDeviceBackingInfo ConvertTo20(this Zalvitec.Vmware.Vim50.VirtualSoundCardDeviceBackingInfo virtualSoundCardDeviceBackingInfo)
        {
            Zalvitec.Vmware.Vim20.VirtualSoundCardDeviceBackingInfo virtualSoundCardDeviceBackingInfo2 = new Zalvitec.Vmware.Vim20.VirtualSoundCardDeviceBackingInfo();
            virtualSoundCardDeviceBackingInfo2.deviceName = virtualSoundCardDeviceBackingInfo.deviceName;
            virtualSoundCardDeviceBackingInfo2.dynamicProperty = virtualSoundCardDeviceBackingInfo.dynamicProperty == null ? null : virtualSoundCardDeviceBackingInfo.dynamicProperty.ConvertTo20();
            virtualSoundCardDeviceBackingInfo2.dynamicType = virtualSoundCardDeviceBackingInfo.dynamicType;
            return virtualSoundCardDeviceBackingInfo2;
        }

        /// <summary>
        /// Creates a ibject "Vim40.VirtualSoundCardDeviceBackingInfo" from the object "Vim20.VirtualSoundCardDeviceBackingInfo".
        /// </summary>
        /// <param name="virtualSoundCardDeviceBackingInfo">The object "Vim20.VirtualSoundCardDeviceBackingInfo"</param>
        /// <returns>The new object "Vim40.VirtualSoundCardDeviceBackingInfo"</returns>
        public static Zalvitec.Vmware.Vim40.VirtualSoundCardDeviceBackingInfo ConvertTo40(this Zalvitec.Vmware.Vim20.VirtualSoundCardDeviceBackingInfo virtualSoundCardDeviceBackingInfo)
        {
            Zalvitec.Vmware.Vim40.VirtualSoundCardDeviceBackingInfo virtualSoundCardDeviceBackingInfo2 = new Zalvitec.Vmware.Vim40.VirtualSoundCardDeviceBackingInfo();
            virtualSoundCardDeviceBackingInfo2.deviceName = virtualSoundCardDeviceBackingInfo.deviceName;
            virtualSoundCardDeviceBackingInfo2.dynamicProperty = virtualSoundCardDeviceBackingInfo.dynamicProperty == null ? null : virtualSoundCardDeviceBackingInfo.dynamicProperty.ConvertTo40();
            virtualSoundCardDeviceBackingInfo2.dynamicType = virtualSoundCardDeviceBackingInfo.dynamicType;
            return virtualSoundCardDeviceBackingInfo2;
        }

        /// <summary>
        /// Creates a ibject "Vim40.VirtualSoundCardDeviceBackingInfo" from the object "Vim50.VirtualSoundCardDeviceBackingInfo".
        /// </summary>
        /// <param name="virtualSoundCardDeviceBackingInfo">The object "Vim50.VirtualSoundCardDeviceBackingInfo"</param>
        /// <returns>The new object "Vim40.VirtualSoundCardDeviceBackingInfo"</returns>
        public static Zalvitec.Vmware.Vim40.VirtualSoundCardDeviceBackingInfo ConvertTo40(this Zalvitec.Vmware.Vim50.VirtualSoundCardDeviceBackingInfo virtualSoundCardDeviceBackingInfo)
        {
            Zalvitec.Vmware.Vim40.VirtualSoundCardDeviceBackingInfo virtualSoundCardDeviceBackingInfo2 = new Zalvitec.Vmware.Vim40.VirtualSoundCardDeviceBackingInfo();
            virtualSoundCardDeviceBackingInfo2.deviceName = virtualSoundCardDeviceBackingInfo.deviceName;
            virtualSoundCardDeviceBackingInfo2.dynamicProperty = virtualSoundCardDeviceBackingInfo.dynamicProperty == null ? null : virtualSoundCardDeviceBackingInfo.dynamicProperty.ConvertTo40();
            virtualSoundCardDeviceBackingInfo2.dynamicType = virtualSoundCardDeviceBackingInfo.dynamicType;
            return virtualSoundCardDeviceBackingInfo2;
        }

        /// <summary>
        /// Creates a ibject "Vim50.VirtualSoundCardDeviceBackingInfo" from the object "Vim20.VirtualSoundCardDeviceBackingInfo".
        /// </summary>
        /// <param name="virtualSoundCardDeviceBackingInfo">The object "Vim20.VirtualSoundCardDeviceBackingInfo"</param>
        /// <returns>The new object "Vim50.VirtualSoundCardDeviceBackingInfo"</returns>
        public static Zalvitec.Vmware.Vim50.VirtualSoundCardDeviceBackingInfo ConvertTo50(this Zalvitec.Vmware.Vim20.VirtualSoundCardDeviceBackingInfo virtualSoundCardDeviceBackingInfo)
        {
            Zalvitec.Vmware.Vim50.VirtualSoundCardDeviceBackingInfo virtualSoundCardDeviceBackingInfo2 = new Zalvitec.Vmware.Vim50.VirtualSoundCardDeviceBackingInfo();
            virtualSoundCardDeviceBackingInfo2.deviceName = virtualSoundCardDeviceBackingInfo.deviceName;
            virtualSoundCardDeviceBackingInfo2.dynamicProperty = virtualSoundCardDeviceBackingInfo.dynamicProperty == null ? null : virtualSoundCardDeviceBackingInfo.dynamicProperty.ConvertTo50();
            virtualSoundCardDeviceBackingInfo2.dynamicType = virtualSoundCardDeviceBackingInfo.dynamicType;
            return virtualSoundCardDeviceBackingInfo2;
        }

        /// <summary>
        /// Creates a ibject "Vim50.VirtualSoundCardDeviceBackingInfo" from the object "Vim40.VirtualSoundCardDeviceBackingInfo".
        /// </summary>
        /// <param name="virtualSoundCardDeviceBackingInfo">The object "Vim40.VirtualSoundCardDeviceBackingInfo"</param>
        /// <returns>The new object "Vim50.VirtualSoundCardDeviceBackingInfo"</returns>
        public static Zalvitec.Vmware.Vim50.VirtualSoundCardDeviceBackingInfo ConvertTo50(this Zalvitec.Vmware.Vim40.VirtualSoundCardDeviceBackingInfo virtualSoundCardDeviceBackingInfo)
        {
            Zalvitec.Vmware.Vim50.VirtualSoundCardDeviceBackingInfo virtualSoundCardDeviceBackingInfo2 = new Zalvitec.Vmware.Vim50.VirtualSoundCardDeviceBackingInfo();
            virtualSoundCardDeviceBackingInfo2.deviceName = virtualSoundCardDeviceBackingInfo.deviceName;
            virtualSoundCardDeviceBackingInfo2.dynamicProperty = virtualSoundCardDeviceBackingInfo.dynamicProperty == null ? null : virtualSoundCardDeviceBackingInfo.dynamicProperty.ConvertTo50();
            virtualSoundCardDeviceBackingInfo2.dynamicType = virtualSoundCardDeviceBackingInfo.dynamicType;
            return virtualSoundCardDeviceBackingInfo2;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <param name="virtualCdromAtapiBackingInfo">The object "Vim20.VirtualCdromAtapiBackingInfo"</param>
        /// <returns>A new object that is a copy of this instance.</returns>
        public static Zalvitec.Vmware.Vim20.VirtualCdromAtapiBackingInfo Clone(this Zalvitec.Vmware.Vim20.VirtualCdromAtapiBackingInfo virtualCdromAtapiBackingInfo)
        {
            Zalvitec.Vmware.Vim20.VirtualCdromAtapiBackingInfo virtualCdromAtapiBackingInfo2 = new Zalvitec.Vmware.Vim20.VirtualCdromAtapiBackingInfo();
            virtualCdromAtapiBackingInfo2.deviceName = virtualCdromAtapiBackingInfo.deviceName;
            virtualCdromAtapiBackingInfo2.dynamicProperty = virtualCdromAtapiBackingInfo.dynamicProperty;
            virtualCdromAtapiBackingInfo2.dynamicType = virtualCdromAtapiBackingInfo.dynamicType;
            return virtualCdromAtapiBackingInfo2;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <param name="virtualCdromAtapiBackingInfo">The object "Vim40.VirtualCdromAtapiBackingInfo"</param>
        /// <returns>A new object that is a copy of this instance.</returns>
        public static Zalvitec.Vmware.Vim40.VirtualCdromAtapiBackingInfo Clone(this Zalvitec.Vmware.Vim40.VirtualCdromAtapiBackingInfo virtualCdromAtapiBackingInfo)
        {
            Zalvitec.Vmware.Vim40.VirtualCdromAtapiBackingInfo virtualCdromAtapiBackingInfo2 = new Zalvitec.Vmware.Vim40.VirtualCdromAtapiBackingInfo();
            virtualCdromAtapiBackingInfo2.deviceName = virtualCdromAtapiBackingInfo.deviceName;
            virtualCdromAtapiBackingInfo2.dynamicProperty = virtualCdromAtapiBackingInfo.dynamicProperty;
            virtualCdromAtapiBackingInfo2.dynamicType = virtualCdromAtapiBackingInfo.dynamicType;
            return virtualCdromAtapiBackingInfo2;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <param name="virtualCdromAtapiBackingInfo">The object "Vim50.VirtualCdromAtapiBackingInfo"</param>
        /// <returns>A new object that is a copy of this instance.</returns>
        public static Zalvitec.Vmware.Vim50.VirtualCdromAtapiBackingInfo Clone(this Zalvitec.Vmware.Vim50.VirtualCdromAtapiBackingInfo virtualCdromAtapiBackingInfo)
        {
            Zalvitec.Vmware.Vim50.VirtualCdromAtapiBackingInfo virtualCdromAtapiBackingInfo2 = new Zalvitec.Vmware.Vim50.VirtualCdromAtapiBackingInfo();
            virtualCdromAtapiBackingInfo2.deviceName = virtualCdromAtapiBackingInfo.deviceName;
            virtualCdromAtapiBackingInfo2.dynamicProperty = virtualCdromAtapiBackingInfo.dynamicProperty;
            virtualCdromAtapiBackingInfo2.dynamicType = virtualCdromAtapiBackingInfo.dynamicType;
            return virtualCdromAtapiBackingInfo2;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <param name="virtualCdromIsoBackingInfo">The object "Vim20.VirtualCdromIsoBackingInfo"</param>
        /// <returns>A new object that is a copy of this instance.</returns>
        public static Zalvitec.Vmware.Vim20.VirtualCdromIsoBackingInfo Clone(this Zalvitec.Vmware.Vim20.VirtualCdromIsoBackingInfo virtualCdromIsoBackingInfo)
        {
            Zalvitec.Vmware.Vim20.VirtualCdromIsoBackingInfo virtualCdromIsoBackingInfo2 = new Zalvitec.Vmware.Vim20.VirtualCdromIsoBackingInfo();
            virtualCdromIsoBackingInfo2.datastore = virtualCdromIsoBackingInfo.datastore;
            virtualCdromIsoBackingInfo2.fileName = virtualCdromIsoBackingInfo.fileName;
            virtualCdromIsoBackingInfo2.dynamicProperty = virtualCdromIsoBackingInfo.dynamicProperty;
            virtualCdromIsoBackingInfo2.dynamicType = virtualCdromIsoBackingInfo.dynamicType;
            return virtualCdromIsoBackingInfo2;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <param name="virtualCdromIsoBackingInfo">The object "Vim40.VirtualCdromIsoBackingInfo"</param>
        /// <returns>A new object that is a copy of this instance.</returns>
        public static Zalvitec.Vmware.Vim40.VirtualCdromIsoBackingInfo Clone(this Zalvitec.Vmware.Vim40.VirtualCdromIsoBackingInfo virtualCdromIsoBackingInfo)
        {
            Zalvitec.Vmware.Vim40.VirtualCdromIsoBackingInfo virtualCdromIsoBackingInfo2 = new Zalvitec.Vmware.Vim40.VirtualCdromIsoBackingInfo();
            virtualCdromIsoBackingInfo2.datastore = virtualCdromIsoBackingInfo.datastore;
            virtualCdromIsoBackingInfo2.fileName = virtualCdromIsoBackingInfo.fileName;
            virtualCdromIsoBackingInfo2.dynamicProperty = virtualCdromIsoBackingInfo.dynamicProperty;
            virtualCdromIsoBackingInfo2.dynamicType = virtualCdromIsoBackingInfo.dynamicType;
            return virtualCdromIsoBackingInfo2;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <param name="virtualCdromIsoBackingInfo">The object "Vim50.VirtualCdromIsoBackingInfo"</param>
        /// <returns>A new object that is a copy of this instance.</returns>
        public static Zalvitec.Vmware.Vim50.VirtualCdromIsoBackingInfo Clone(this Zalvitec.Vmware.Vim50.VirtualCdromIsoBackingInfo virtualCdromIsoBackingInfo)
        {
            Zalvitec.Vmware.Vim50.VirtualCdromIsoBackingInfo virtualCdromIsoBackingInfo2 = new Zalvitec.Vmware.Vim50.VirtualCdromIsoBackingInfo();
            virtualCdromIsoBackingInfo2.datastore = virtualCdromIsoBackingInfo.datastore;
            virtualCdromIsoBackingInfo2.fileName = virtualCdromIsoBackingInfo.fileName;
            virtualCdromIsoBackingInfo2.dynamicProperty = virtualCdromIsoBackingInfo.dynamicProperty;
            virtualCdromIsoBackingInfo2.dynamicType = virtualCdromIsoBackingInfo.dynamicType;
            return virtualCdromIsoBackingInfo2;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <param name="virtualCdromPassthroughBackingInfo">The object "Vim20.VirtualCdromPassthroughBackingInfo"</param>
        /// <returns>A new object that is a copy of this instance.</returns>
        public static Zalvitec.Vmware.Vim20.VirtualCdromPassthroughBackingInfo Clone(this Zalvitec.Vmware.Vim20.VirtualCdromPassthroughBackingInfo virtualCdromPassthroughBackingInfo)
        {
            Zalvitec.Vmware.Vim20.VirtualCdromPassthroughBackingInfo virtualCdromPassthroughBackingInfo2 = new Zalvitec.Vmware.Vim20.VirtualCdromPassthroughBackingInfo();
            virtualCdromPassthroughBackingInfo2.dynamicProperty = virtualCdromPassthroughBackingInfo.dynamicProperty;
            virtualCdromPassthroughBackingInfo2.dynamicType = virtualCdromPassthroughBackingInfo.dynamicType;
            virtualCdromPassthroughBackingInfo2.deviceName = virtualCdromPassthroughBackingInfo.deviceName;
            virtualCdromPassthroughBackingInfo2.exclusive = virtualCdromPassthroughBackingInfo.exclusive;
            return virtualCdromPassthroughBackingInfo2;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <param name="virtualCdromPassthroughBackingInfo">The object "Vim40.VirtualCdromPassthroughBackingInfo"</param>
        /// <returns>A new object that is a copy of this instance.</returns>
        public static Zalvitec.Vmware.Vim40.VirtualCdromPassthroughBackingInfo Clone(this Zalvitec.Vmware.Vim40.VirtualCdromPassthroughBackingInfo virtualCdromPassthroughBackingInfo)
        {
            Zalvitec.Vmware.Vim40.VirtualCdromPassthroughBackingInfo virtualCdromPassthroughBackingInfo2 = new Zalvitec.Vmware.Vim40.VirtualCdromPassthroughBackingInfo();
            virtualCdromPassthroughBackingInfo2.dynamicProperty = virtualCdromPassthroughBackingInfo.dynamicProperty;
            virtualCdromPassthroughBackingInfo2.dynamicType = virtualCdromPassthroughBackingInfo.dynamicType;
            virtualCdromPassthroughBackingInfo2.deviceName = virtualCdromPassthroughBackingInfo.deviceName;
            virtualCdromPassthroughBackingInfo2.exclusive = virtualCdromPassthroughBackingInfo.exclusive;
            return virtualCdromPassthroughBackingInfo2;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <param name="virtualCdromPassthroughBackingInfo">The object "Vim50.VirtualCdromPassthroughBackingInfo"</param>
        /// <returns>A new object that is a copy of this instance.</returns>
        public static Zalvitec.Vmware.Vim50.VirtualCdromPassthroughBackingInfo Clone(this Zalvitec.Vmware.Vim50.VirtualCdromPassthroughBackingInfo virtualCdromPassthroughBackingInfo)
        {
            Zalvitec.Vmware.Vim50.VirtualCdromPassthroughBackingInfo virtualCdromPassthroughBackingInfo2 = new Zalvitec.Vmware.Vim50.VirtualCdromPassthroughBackingInfo();
            virtualCdromPassthroughBackingInfo2.dynamicProperty = virtualCdromPassthroughBackingInfo.dynamicProperty;
            virtualCdromPassthroughBackingInfo2.dynamicType = virtualCdromPassthroughBackingInfo.dynamicType;
            virtualCdromPassthroughBackingInfo2.deviceName = virtualCdromPassthroughBackingInfo.deviceName;
            virtualCdromPassthroughBackingInfo2.exclusive = virtualCdromPassthroughBackingInfo.exclusive;
            return virtualCdromPassthroughBackingInfo2;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <param name="virtualCdromRemoteAtapiBackingInfo">The object "Vim20.VirtualCdromRemoteAtapiBackingInfo"</param>
        /// <returns>A new object that is a copy of this instance.</returns>
        public static Zalvitec.Vmware.Vim20.VirtualCdromRemoteAtapiBackingInfo Clone(this Zalvitec.Vmware.Vim20.VirtualCdromRemoteAtapiBackingInfo virtualCdromRemoteAtapiBackingInfo)
        {
            Zalvitec.Vmware.Vim20.VirtualCdromRemoteAtapiBackingInfo virtualCdromRemoteAtapiBackingInfo2 = new Zalvitec.Vmware.Vim20.VirtualCdromRemoteAtapiBackingInfo();
            virtualCdromRemoteAtapiBackingInfo2.dynamicProperty = virtualCdromRemoteAtapiBackingInfo.dynamicProperty;
            virtualCdromRemoteAtapiBackingInfo2.dynamicType = virtualCdromRemoteAtapiBackingInfo.dynamicType;
            virtualCdromRemoteAtapiBackingInfo2.deviceName = virtualCdromRemoteAtapiBackingInfo.deviceName;
            return virtualCdromRemoteAtapiBackingInfo2;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <param name="virtualCdromRemoteAtapiBackingInfo">The object "Vim40.VirtualCdromRemoteAtapiBackingInfo"</param>
        /// <returns>A new object that is a copy of this instance.</returns>
        public static Zalvitec.Vmware.Vim40.VirtualCdromRemoteAtapiBackingInfo Clone(this Zalvitec.Vmware.Vim40.VirtualCdromRemoteAtapiBackingInfo virtualCdromRemoteAtapiBackingInfo)
        {
            Zalvitec.Vmware.Vim40.VirtualCdromRemoteAtapiBackingInfo virtualCdromRemoteAtapiBackingInfo2 = new Zalvitec.Vmware.Vim40.VirtualCdromRemoteAtapiBackingInfo();
            virtualCdromRemoteAtapiBackingInfo2.dynamicProperty = virtualCdromRemoteAtapiBackingInfo.dynamicProperty;
            virtualCdromRemoteAtapiBackingInfo2.dynamicType = virtualCdromRemoteAtapiBackingInfo.dynamicType;
            virtualCdromRemoteAtapiBackingInfo2.deviceName = virtualCdromRemoteAtapiBackingInfo.deviceName;
            return virtualCdromRemoteAtapiBackingInfo2;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <param name="virtualCdromRemoteAtapiBackingInfo">The object "Vim50.VirtualCdromRemoteAtapiBackingInfo"</param>
        /// <returns>A new object that is a copy of this instance.</returns>
        public static Zalvitec.Vmware.Vim50.VirtualCdromRemoteAtapiBackingInfo Clone(this Zalvitec.Vmware.Vim50.VirtualCdromRemoteAtapiBackingInfo virtualCdromRemoteAtapiBackingInfo)
        {
            Zalvitec.Vmware.Vim50.VirtualCdromRemoteAtapiBackingInfo virtualCdromRemoteAtapiBackingInfo2 = new Zalvitec.Vmware.Vim50.VirtualCdromRemoteAtapiBackingInfo();
            virtualCdromRemoteAtapiBackingInfo2.dynamicProperty = virtualCdromRemoteAtapiBackingInfo.dynamicProperty;
            virtualCdromRemoteAtapiBackingInfo2.dynamicType = virtualCdromRemoteAtapiBackingInfo.dynamicType;
            virtualCdromRemoteAtapiBackingInfo2.deviceName = virtualCdromRemoteAtapiBackingInfo.deviceName;
            return virtualCdromRemoteAtapiBackingInfo2;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <param name="virtualCdromRemotePassthroughBackingInfo">The object "Vim20.VirtualCdromRemotePassthroughBackingInfo"</param>
        /// <returns>A new object that is a copy of this instance.</returns>
        public static Zalvitec.Vmware.Vim20.VirtualCdromRemotePassthroughBackingInfo Clone(this Zalvitec.Vmware.Vim20.VirtualCdromRemotePassthroughBackingInfo virtualCdromRemotePassthroughBackingInfo)
        {
            Zalvitec.Vmware.Vim20.VirtualCdromRemotePassthroughBackingInfo virtualCdromRemotePassthroughBackingInfo2 = new Zalvitec.Vmware.Vim20.VirtualCdromRemotePassthroughBackingInfo();
            virtualCdromRemotePassthroughBackingInfo2.dynamicProperty = virtualCdromRemotePassthroughBackingInfo.dynamicProperty;
            virtualCdromRemotePassthroughBackingInfo2.dynamicType = virtualCdromRemotePassthroughBackingInfo.dynamicType;
            virtualCdromRemotePassthroughBackingInfo2.deviceName = virtualCdromRemotePassthroughBackingInfo.deviceName;
            virtualCdromRemotePassthroughBackingInfo2.exclusive = virtualCdromRemotePassthroughBackingInfo.exclusive;
            return virtualCdromRemotePassthroughBackingInfo2;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <param name="virtualCdromRemotePassthroughBackingInfo">The object "Vim40.VirtualCdromRemotePassthroughBackingInfo"</param>
        /// <returns>A new object that is a copy of this instance.</returns>
        public static Zalvitec.Vmware.Vim40.VirtualCdromRemotePassthroughBackingInfo Clone(this Zalvitec.Vmware.Vim40.VirtualCdromRemotePassthroughBackingInfo virtualCdromRemotePassthroughBackingInfo)
        {
            Zalvitec.Vmware.Vim40.VirtualCdromRemotePassthroughBackingInfo virtualCdromRemotePassthroughBackingInfo2 = new Zalvitec.Vmware.Vim40.VirtualCdromRemotePassthroughBackingInfo();
            virtualCdromRemotePassthroughBackingInfo2.dynamicProperty = virtualCdromRemotePassthroughBackingInfo.dynamicProperty;
            virtualCdromRemotePassthroughBackingInfo2.dynamicType = virtualCdromRemotePassthroughBackingInfo.dynamicType;
            virtualCdromRemotePassthroughBackingInfo2.deviceName = virtualCdromRemotePassthroughBackingInfo.deviceName;
            virtualCdromRemotePassthroughBackingInfo2.exclusive = virtualCdromRemotePassthroughBackingInfo.exclusive;
            return virtualCdromRemotePassthroughBackingInfo2;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <param name="virtualCdromRemotePassthroughBackingInfo">The object "Vim50.VirtualCdromRemotePassthroughBackingInfo"</param>
        /// <returns>A new object that is a copy of this instance.</returns>
        public static Zalvitec.Vmware.Vim50.VirtualCdromRemotePassthroughBackingInfo Clone(this Zalvitec.Vmware.Vim50.VirtualCdromRemotePassthroughBackingInfo virtualCdromRemotePassthroughBackingInfo)
        {
            Zalvitec.Vmware.Vim50.VirtualCdromRemotePassthroughBackingInfo virtualCdromRemotePassthroughBackingInfo2 = new Zalvitec.Vmware.Vim50.VirtualCdromRemotePassthroughBackingInfo();
            virtualCdromRemotePassthroughBackingInfo2.dynamicProperty = virtualCdromRemotePassthroughBackingInfo.dynamicProperty;
            virtualCdromRemotePassthroughBackingInfo2.dynamicType = virtualCdromRemotePassthroughBackingInfo.dynamicType;
            virtualCdromRemotePassthroughBackingInfo2.deviceName = virtualCdromRemotePassthroughBackingInfo.deviceName;
            virtualCdromRemotePassthroughBackingInfo2.exclusive = virtualCdromRemotePassthroughBackingInfo.exclusive;
            return virtualCdromRemotePassthroughBackingInfo2;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <param name="virtualDiskFlatVer1BackingInfo">The object "Vim20.VirtualDiskFlatVer1BackingInfo"</param>
        /// <returns>A new object that is a copy of this instance.</returns>
        public static Zalvitec.Vmware.Vim20.VirtualDiskFlatVer1BackingInfo Clone(this Zalvitec.Vmware.Vim20.VirtualDiskFlatVer1BackingInfo virtualDiskFlatVer1BackingInfo)
        {
            Zalvitec.Vmware.Vim20.VirtualDiskFlatVer1BackingInfo virtualDiskFlatVer1BackingInfo2 = new Zalvitec.Vmware.Vim20.VirtualDiskFlatVer1BackingInfo();
            virtualDiskFlatVer1BackingInfo2.dynamicProperty = virtualDiskFlatVer1BackingInfo.dynamicProperty;
            virtualDiskFlatVer1BackingInfo2.dynamicType = virtualDiskFlatVer1BackingInfo.dynamicType;
            virtualDiskFlatVer1BackingInfo2.datastore = virtualDiskFlatVer1BackingInfo.datastore;
            virtualDiskFlatVer1BackingInfo2.diskMode = virtualDiskFlatVer1BackingInfo.diskMode;
            virtualDiskFlatVer1BackingInfo2.fileName = virtualDiskFlatVer1BackingInfo.fileName;
            virtualDiskFlatVer1BackingInfo2.split = virtualDiskFlatVer1BackingInfo.split;
            virtualDiskFlatVer1BackingInfo2.splitSpecified = virtualDiskFlatVer1BackingInfo.splitSpecified;
            virtualDiskFlatVer1BackingInfo2.writeThrough = virtualDiskFlatVer1BackingInfo.writeThrough;
            virtualDiskFlatVer1BackingInfo2.writeThroughSpecified = virtualDiskFlatVer1BackingInfo.writeThroughSpecified;
            return virtualDiskFlatVer1BackingInfo2;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <param name="virtualDiskFlatVer1BackingInfo">The object "Vim40.VirtualDiskFlatVer1BackingInfo"</param>
        /// <returns>A new object that is a copy of this instance.</returns>
        public static Zalvitec.Vmware.Vim40.VirtualDiskFlatVer1BackingInfo Clone(this Zalvitec.Vmware.Vim40.VirtualDiskFlatVer1BackingInfo virtualDiskFlatVer1BackingInfo)
        {
            Zalvitec.Vmware.Vim40.VirtualDiskFlatVer1BackingInfo virtualDiskFlatVer2BackingInfo = new Zalvitec.Vmware.Vim40.VirtualDiskFlatVer1BackingInfo();
            virtualDiskFlatVer2BackingInfo.dynamicProperty = virtualDiskFlatVer1BackingInfo.dynamicProperty;
            virtualDiskFlatVer2BackingInfo.dynamicType = virtualDiskFlatVer1BackingInfo.dynamicType;
            virtualDiskFlatVer2BackingInfo.datastore = virtualDiskFlatVer1BackingInfo.datastore;
            virtualDiskFlatVer2BackingInfo.diskMode = virtualDiskFlatVer1BackingInfo.diskMode;
            virtualDiskFlatVer2BackingInfo.fileName = virtualDiskFlatVer1BackingInfo.fileName;
            virtualDiskFlatVer2BackingInfo.split = virtualDiskFlatVer1BackingInfo.split;
            virtualDiskFlatVer2BackingInfo.splitSpecified = virtualDiskFlatVer1BackingInfo.splitSpecified;
            virtualDiskFlatVer2BackingInfo.writeThrough = virtualDiskFlatVer1BackingInfo.writeThrough;
            virtualDiskFlatVer2BackingInfo.writeThroughSpecified = virtualDiskFlatVer1BackingInfo.writeThroughSpecified;
            return virtualDiskFlatVer2BackingInfo;
        }
    }
}
