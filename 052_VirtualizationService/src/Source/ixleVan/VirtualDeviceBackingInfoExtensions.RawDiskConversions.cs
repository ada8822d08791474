namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
    using Vim20 = Zalvitec.Vmware.Vim20;
    using Vim40 = Zalvitec.Vmware.Vim40;
    using Vim50 = Zalvitec.Vmware.Vim50;

    public static partial class VirtualDeviceBackingInfoExtensions
    {
        public static Vim40.VirtualDiskPartitionedRawDiskVer2BackingInfo ConvertTo40(
            this Vim20.VirtualDiskPartitionedRawDiskVer2BackingInfo virtualDiskPartitionedRawDiskVer2BackingInfo)
        {
            Vim40.VirtualDiskPartitionedRawDiskVer2BackingInfo info =
                new Vim40.VirtualDiskPartitionedRawDiskVer2BackingInfo();

            ((Vim40.DynamicData)info).dynamicProperty =
                (virtualDiskPartitionedRawDiskVer2BackingInfo as Vim20.DynamicData) == null ?
                    null : ((Vim20.DynamicData)virtualDiskPartitionedRawDiskVer2BackingInfo).dynamicProperty == null ?
                        null : ((Vim20.DynamicData)virtualDiskPartitionedRawDiskVer2BackingInfo).dynamicProperty.ConvertTo40();

            ((Vim40.DynamicData)info).dynamicType =
                (virtualDiskPartitionedRawDiskVer2BackingInfo as Vim20.DynamicData) == null ?
                    null : ((Vim20.DynamicData)virtualDiskPartitionedRawDiskVer2BackingInfo).dynamicType;

            ((Vim40.VirtualDiskRawDiskVer2BackingInfo)info).descriptorFileName =
                (virtualDiskPartitionedRawDiskVer2BackingInfo as Vim20.VirtualDiskRawDiskVer2BackingInfo) == null ?
                    null : ((Vim20.VirtualDiskRawDiskVer2BackingInfo)virtualDiskPartitionedRawDiskVer2BackingInfo).descriptorFileName;

            ((Vim40.VirtualDeviceDeviceBackingInfo)info).deviceName =
                (virtualDiskPartitionedRawDiskVer2BackingInfo as Vim20.VirtualDeviceDeviceBackingInfo) == null ?
                    null : ((Vim20.VirtualDeviceDeviceBackingInfo)virtualDiskPartitionedRawDiskVer2BackingInfo).deviceName;

            info.partition = virtualDiskPartitionedRawDiskVer2BackingInfo.partition;

            return info;
        }

        public static Vim40.VirtualDiskPartitionedRawDiskVer2BackingInfo ConvertTo40(
            this Vim50.VirtualDiskPartitionedRawDiskVer2BackingInfo virtualDiskPartitionedRawDiskVer2BackingInfo)
        {
            Vim40.VirtualDiskPartitionedRawDiskVer2BackingInfo info =
                new Vim40.VirtualDiskPartitionedRawDiskVer2BackingInfo();

            ((Vim40.DynamicData)info).dynamicProperty =
                (virtualDiskPartitionedRawDiskVer2BackingInfo as Vim50.DynamicData) == null ?
                    null : ((Vim50.DynamicData)virtualDiskPartitionedRawDiskVer2BackingInfo).dynamicProperty == null ?
                        null : ((Vim50.DynamicData)virtualDiskPartitionedRawDiskVer2BackingInfo).dynamicProperty.ConvertTo40();

            ((Vim40.DynamicData)info).dynamicType =
                (virtualDiskPartitionedRawDiskVer2BackingInfo as Vim50.DynamicData) == null ?
                    null : ((Vim50.DynamicData)virtualDiskPartitionedRawDiskVer2BackingInfo).dynamicType;

            ((Vim40.VirtualDiskRawDiskVer2BackingInfo)info).descriptorFileName =
                (virtualDiskPartitionedRawDiskVer2BackingInfo as Vim50.VirtualDiskRawDiskVer2BackingInfo) == null ?
                    null : ((Vim50.VirtualDiskRawDiskVer2BackingInfo)virtualDiskPartitionedRawDiskVer2BackingInfo).descriptorFileName;

            ((Vim40.VirtualDeviceDeviceBackingInfo)info).deviceName =
                (virtualDiskPartitionedRawDiskVer2BackingInfo as Vim50.VirtualDeviceDeviceBackingInfo) == null ?
                    null : ((Vim50.VirtualDeviceDeviceBackingInfo)virtualDiskPartitionedRawDiskVer2BackingInfo).deviceName;

            info.partition = virtualDiskPartitionedRawDiskVer2BackingInfo.partition;

            return info;
        }

        public static Vim50.VirtualDiskPartitionedRawDiskVer2BackingInfo ConvertTo50(
            this Vim20.VirtualDiskPartitionedRawDiskVer2BackingInfo virtualDiskPartitionedRawDiskVer2BackingInfo)
        {
            Vim50.VirtualDiskPartitionedRawDiskVer2BackingInfo info =
                new Vim50.VirtualDiskPartitionedRawDiskVer2BackingInfo();

            ((Vim50.DynamicData)info).dynamicProperty =
                (virtualDiskPartitionedRawDiskVer2BackingInfo as Vim20.DynamicData) == null ?
                    null : ((Vim20.DynamicData)virtualDiskPartitionedRawDiskVer2BackingInfo).dynamicProperty == null ?
                        null : ((Vim20.DynamicData)virtualDiskPartitionedRawDiskVer2BackingInfo).dynamicProperty.ConvertTo50();

            ((Vim50.DynamicData)info).dynamicType =
                (virtualDiskPartitionedRawDiskVer2BackingInfo as Vim20.DynamicData) == null ?
                    null : ((Vim20.DynamicData)virtualDiskPartitionedRawDiskVer2BackingInfo).dynamicType;

            ((Vim50.VirtualDiskRawDiskVer2BackingInfo)info).descriptorFileName =
                (virtualDiskPartitionedRawDiskVer2BackingInfo as Vim20.VirtualDiskRawDiskVer2BackingInfo) == null ?
                    null : ((Vim20.VirtualDiskRawDiskVer2BackingInfo)virtualDiskPartitionedRawDiskVer2BackingInfo).descriptorFileName;

            ((Vim50.VirtualDeviceDeviceBackingInfo)info).deviceName =
                (virtualDiskPartitionedRawDiskVer2BackingInfo as Vim20.VirtualDeviceDeviceBackingInfo) == null ?
                    null : ((Vim20.VirtualDeviceDeviceBackingInfo)virtualDiskPartitionedRawDiskVer2BackingInfo).deviceName;

            info.partition = virtualDiskPartitionedRawDiskVer2BackingInfo.partition;

            return info;
        }

        public static Vim50.VirtualDiskPartitionedRawDiskVer2BackingInfo ConvertTo50(
            this Vim40.VirtualDiskPartitionedRawDiskVer2BackingInfo virtualDiskPartitionedRawDiskVer2BackingInfo)
        {
            Vim50.VirtualDiskPartitionedRawDiskVer2BackingInfo info =
                new Vim50.VirtualDiskPartitionedRawDiskVer2BackingInfo();

            ((Vim50.DynamicData)info).dynamicProperty =
                (virtualDiskPartitionedRawDiskVer2BackingInfo as Vim40.DynamicData) == null ?
                    null : ((Vim40.DynamicData)virtualDiskPartitionedRawDiskVer2BackingInfo).dynamicProperty == null ?
                        null : ((Vim40.DynamicData)virtualDiskPartitionedRawDiskVer2BackingInfo).dynamicProperty.ConvertTo50();

            ((Vim50.DynamicData)info).dynamicType =
                (virtualDiskPartitionedRawDiskVer2BackingInfo as Vim40.DynamicData) == null ?
                    null : ((Vim40.DynamicData)virtualDiskPartitionedRawDiskVer2BackingInfo).dynamicType;

            ((Vim50.VirtualDiskRawDiskVer2BackingInfo)info).descriptorFileName =
                (virtualDiskPartitionedRawDiskVer2BackingInfo as Vim40.VirtualDiskRawDiskVer2BackingInfo) == null ?
                    null : ((Vim40.VirtualDiskRawDiskVer2BackingInfo)virtualDiskPartitionedRawDiskVer2BackingInfo).descriptorFileName;

            ((Vim50.VirtualDeviceDeviceBackingInfo)info).deviceName =
                (virtualDiskPartitionedRawDiskVer2BackingInfo as Vim40.VirtualDeviceDeviceBackingInfo) == null ?
                    null : ((Vim40.VirtualDeviceDeviceBackingInfo)virtualDiskPartitionedRawDiskVer2BackingInfo).deviceName;

            info.partition = virtualDiskPartitionedRawDiskVer2BackingInfo.partition;

            return info;
        }

        public static Vim20.VirtualDiskRawDiskMappingVer1BackingInfo ConvertTo20(
            this Vim40.VirtualDiskRawDiskMappingVer1BackingInfo virtualDiskRawDiskMappingVer1BackingInfo)
        {
            Vim20.VirtualDiskRawDiskMappingVer1BackingInfo info =
                new Vim20.VirtualDiskRawDiskMappingVer1BackingInfo();

            ((Vim20.DynamicData)info).dynamicProperty =
                (virtualDiskRawDiskMappingVer1BackingInfo as Vim40.DynamicData) == null ?
                    null : ((Vim40.DynamicData)virtualDiskRawDiskMappingVer1BackingInfo).dynamicProperty == null ?
                        null : ((Vim40.DynamicData)virtualDiskRawDiskMappingVer1BackingInfo).dynamicProperty.ConvertTo20();

            ((Vim20.DynamicData)info).dynamicType =
                (virtualDiskRawDiskMappingVer1BackingInfo as Vim40.DynamicData) == null ?
                    null : ((Vim40.DynamicData)virtualDiskRawDiskMappingVer1BackingInfo).dynamicType;

            info.deviceName = virtualDiskRawDiskMappingVer1BackingInfo.deviceName;

            info.compatibilityMode = virtualDiskRawDiskMappingVer1BackingInfo.compatibilityMode;

            ((Vim20.VirtualDeviceFileBackingInfo)info).datastore =
                ((Vim40.VirtualDeviceFileBackingInfo)virtualDiskRawDiskMappingVer1BackingInfo).datastore == null ?
                null : ((Vim40.VirtualDeviceFileBackingInfo)virtualDiskRawDiskMappingVer1BackingInfo).datastore.ConvertTo20();

            info.diskMode = virtualDiskRawDiskMappingVer1BackingInfo.diskMode;

            ((Vim20.VirtualDeviceFileBackingInfo)info).fileName =
                (virtualDiskRawDiskMappingVer1BackingInfo as Vim40.VirtualDeviceFileBackingInfo) == null ?
                    null : ((Vim40.VirtualDeviceFileBackingInfo)virtualDiskRawDiskMappingVer1BackingInfo).fileName;

            info.lunUuid = virtualDiskRawDiskMappingVer1BackingInfo.lunUuid;

            return info;
        }

        public static Vim20.VirtualDiskRawDiskMappingVer1BackingInfo ConvertTo20(
            this Vim50.VirtualDiskRawDiskMappingVer1BackingInfo virtualDiskRawDiskMappingVer1BackingInfo)
        {
            Vim20.VirtualDiskRawDiskMappingVer1BackingInfo info =
                new Vim20.VirtualDiskRawDiskMappingVer1BackingInfo();

            ((Vim20.DynamicData)info).dynamicProperty =
                (virtualDiskRawDiskMappingVer1BackingInfo as Vim50.DynamicData) == null ?
                    null : ((Vim50.DynamicData)virtualDiskRawDiskMappingVer1BackingInfo).dynamicProperty == null ?
                        null : ((Vim50.DynamicData)virtualDiskRawDiskMappingVer1BackingInfo).dynamicProperty.ConvertTo20();

            ((Vim20.DynamicData)info).dynamicType =
                (virtualDiskRawDiskMappingVer1BackingInfo as Vim50.DynamicData) == null ?
                    null : ((Vim50.DynamicData)virtualDiskRawDiskMappingVer1BackingInfo).dynamicType;

            info.deviceName = virtualDiskRawDiskMappingVer1BackingInfo.deviceName;

            info.compatibilityMode = virtualDiskRawDiskMappingVer1BackingInfo.compatibilityMode;

            ((Vim20.VirtualDeviceFileBackingInfo)info).datastore =
                ((Vim50.VirtualDeviceFileBackingInfo)virtualDiskRawDiskMappingVer1BackingInfo).datastore == null ?
                null : ((Vim50.VirtualDeviceFileBackingInfo)virtualDiskRawDiskMappingVer1BackingInfo).datastore.ConvertTo20();

            info.diskMode = virtualDiskRawDiskMappingVer1BackingInfo.diskMode;

            ((Vim20.VirtualDeviceFileBackingInfo)info).fileName =
                (virtualDiskRawDiskMappingVer1BackingInfo as Vim50.VirtualDeviceFileBackingInfo) == null ?
                    null : ((Vim50.VirtualDeviceFileBackingInfo)virtualDiskRawDiskMappingVer1BackingInfo).fileName;

            info.lunUuid = virtualDiskRawDiskMappingVer1BackingInfo.lunUuid;

            return info;
        }

        public static Vim40.VirtualDiskRawDiskMappingVer1BackingInfo ConvertTo40(
            this Vim20.VirtualDiskRawDiskMappingVer1BackingInfo virtualDiskRawDiskMappingVer1BackingInfo)
        {
            Vim40.VirtualDiskRawDiskMappingVer1BackingInfo info =
                new Vim40.VirtualDiskRawDiskMappingVer1BackingInfo();

            ((Vim40.DynamicData)info).dynamicProperty =
                (virtualDiskRawDiskMappingVer1BackingInfo as Vim20.DynamicData) == null ?
                    null : ((Vim20.DynamicData)virtualDiskRawDiskMappingVer1BackingInfo).dynamicProperty == null ?
                        null : ((Vim20.DynamicData)virtualDiskRawDiskMappingVer1BackingInfo).dynamicProperty.ConvertTo40();

            ((Vim40.DynamicData)info).dynamicType =
                (virtualDiskRawDiskMappingVer1BackingInfo as Vim20.DynamicData) == null ?
                    null : ((Vim20.DynamicData)virtualDiskRawDiskMappingVer1BackingInfo).dynamicType;

            info.deviceName = virtualDiskRawDiskMappingVer1BackingInfo.deviceName;

            info.compatibilityMode = virtualDiskRawDiskMappingVer1BackingInfo.compatibilityMode;

            ((Vim40.VirtualDeviceFileBackingInfo)info).datastore =
                ((Vim20.VirtualDeviceFileBackingInfo)virtualDiskRawDiskMappingVer1BackingInfo).datastore == null ?
                null : ((Vim20.VirtualDeviceFileBackingInfo)virtualDiskRawDiskMappingVer1BackingInfo).datastore.ConvertTo40();

            info.diskMode = virtualDiskRawDiskMappingVer1BackingInfo.diskMode;

            ((Vim40.VirtualDeviceFileBackingInfo)info).fileName =
                (virtualDiskRawDiskMappingVer1BackingInfo as Vim20.VirtualDeviceFileBackingInfo) == null ?
                    null : ((Vim20.VirtualDeviceFileBackingInfo)virtualDiskRawDiskMappingVer1BackingInfo).fileName;

            info.lunUuid = virtualDiskRawDiskMappingVer1BackingInfo.lunUuid;

            return info;
        }

        public static Vim40.VirtualDiskRawDiskMappingVer1BackingInfo ConvertTo40(
            this Vim50.VirtualDiskRawDiskMappingVer1BackingInfo virtualDiskRawDiskMappingVer1BackingInfo)
        {
            Vim40.VirtualDiskRawDiskMappingVer1BackingInfo info =
                new Vim40.VirtualDiskRawDiskMappingVer1BackingInfo();

            ((Vim40.DynamicData)info).dynamicProperty =
                (virtualDiskRawDiskMappingVer1BackingInfo as Vim50.DynamicData) == null ?
                    null : ((Vim50.DynamicData)virtualDiskRawDiskMappingVer1BackingInfo).dynamicProperty == null ?
                        null : ((Vim50.DynamicData)virtualDiskRawDiskMappingVer1BackingInfo).dynamicProperty.ConvertTo40();

            ((Vim40.DynamicData)info).dynamicType =
                (virtualDiskRawDiskMappingVer1BackingInfo as Vim50.DynamicData) == null ?
                    null : ((Vim50.DynamicData)virtualDiskRawDiskMappingVer1BackingInfo).dynamicType;

            info.deviceName = virtualDiskRawDiskMappingVer1BackingInfo.deviceName;

            info.compatibilityMode = virtualDiskRawDiskMappingVer1BackingInfo.compatibilityMode;

            ((Vim40.VirtualDeviceFileBackingInfo)info).datastore =
                ((Vim50.VirtualDeviceFileBackingInfo)virtualDiskRawDiskMappingVer1BackingInfo).datastore == null ?
                null : ((Vim50.VirtualDeviceFileBackingInfo)virtualDiskRawDiskMappingVer1BackingInfo).datastore.ConvertTo40();

            info.diskMode = virtualDiskRawDiskMappingVer1BackingInfo.diskMode;

            ((Vim40.VirtualDeviceFileBackingInfo)info).fileName =
                (virtualDiskRawDiskMappingVer1BackingInfo as Vim50.VirtualDeviceFileBackingInfo) == null ?
                    null : ((Vim50.VirtualDeviceFileBackingInfo)virtualDiskRawDiskMappingVer1BackingInfo).fileName;

            info.lunUuid = virtualDiskRawDiskMappingVer1BackingInfo.lunUuid;

            return info;
        }

        public static Vim50.VirtualDiskRawDiskMappingVer1BackingInfo ConvertTo50(
            this Vim20.VirtualDiskRawDiskMappingVer1BackingInfo virtualDiskRawDiskMappingVer1BackingInfo)
        {
            Vim50.VirtualDiskRawDiskMappingVer1BackingInfo info =
                new Vim50.VirtualDiskRawDiskMappingVer1BackingInfo();

            ((Vim50.DynamicData)info).dynamicProperty =
                (virtualDiskRawDiskMappingVer1BackingInfo as Vim20.DynamicData) == null ?
                    null : ((Vim20.DynamicData)virtualDiskRawDiskMappingVer1BackingInfo).dynamicProperty == null ?
                        null : ((Vim20.DynamicData)virtualDiskRawDiskMappingVer1BackingInfo).dynamicProperty.ConvertTo50();

            ((Vim50.DynamicData)info).dynamicType =
                (virtualDiskRawDiskMappingVer1BackingInfo as Vim20.DynamicData) == null ?
                    null : ((Vim20.DynamicData)virtualDiskRawDiskMappingVer1BackingInfo).dynamicType;

            info.deviceName = virtualDiskRawDiskMappingVer1BackingInfo.deviceName;

            info.compatibilityMode = virtualDiskRawDiskMappingVer1BackingInfo.compatibilityMode;

            ((Vim50.VirtualDeviceFileBackingInfo)info).datastore =
                (virtualDiskRawDiskMappingVer1BackingInfo as Vim20.VirtualDeviceFileBackingInfo) == null ?
                    null : ((Vim20.VirtualDeviceFileBackingInfo)virtualDiskRawDiskMappingVer1BackingInfo).datastore == null ?
                        null : ((Vim20.VirtualDeviceFileBackingInfo)virtualDiskRawDiskMappingVer1BackingInfo).datastore.ConvertTo50();

            info.diskMode = virtualDiskRawDiskMappingVer1BackingInfo.diskMode;

            ((Vim50.VirtualDeviceFileBackingInfo)info).fileName =
                (virtualDiskRawDiskMappingVer1BackingInfo as Vim20.VirtualDeviceFileBackingInfo) == null ?
                    null : ((Vim20.VirtualDeviceFileBackingInfo)virtualDiskRawDiskMappingVer1BackingInfo).fileName;

            info.lunUuid = virtualDiskRawDiskMappingVer1BackingInfo.lunUuid;

            return info;
        }

        public static Vim50.VirtualDiskRawDiskMappingVer1BackingInfo ConvertTo50(
            this Vim40.VirtualDiskRawDiskMappingVer1BackingInfo virtualDiskRawDiskMappingVer1BackingInfo)
        {
            Vim50.VirtualDiskRawDiskMappingVer1BackingInfo info =
                new Vim50.VirtualDiskRawDiskMappingVer1BackingInfo();

            ((Vim50.DynamicData)info).dynamicProperty =
                (virtualDiskRawDiskMappingVer1BackingInfo as Vim40.DynamicData) == null ?
                    null : ((Vim40.DynamicData)virtualDiskRawDiskMappingVer1BackingInfo).dynamicProperty == null ?
                        null : ((Vim40.DynamicData)virtualDiskRawDiskMappingVer1BackingInfo).dynamicProperty.ConvertTo50();

            ((Vim50.DynamicData)info).dynamicType =
                (virtualDiskRawDiskMappingVer1BackingInfo as Vim40.DynamicData) == null ?
                    null : ((Vim40.DynamicData)virtualDiskRawDiskMappingVer1BackingInfo).dynamicType;

            info.deviceName = virtualDiskRawDiskMappingVer1BackingInfo.deviceName;

            info.compatibilityMode = virtualDiskRawDiskMappingVer1BackingInfo.compatibilityMode;

            ((Vim50.VirtualDeviceFileBackingInfo)info).datastore =
                (virtualDiskRawDiskMappingVer1BackingInfo as Vim40.VirtualDeviceFileBackingInfo) == null ?
                    null : ((Vim40.VirtualDeviceFileBackingInfo)virtualDiskRawDiskMappingVer1BackingInfo).datastore == null ?
                        null : ((Vim40.VirtualDeviceFileBackingInfo)virtualDiskRawDiskMappingVer1BackingInfo).datastore.ConvertTo50();

            info.diskMode = virtualDiskRawDiskMappingVer1BackingInfo.diskMode;

            ((Vim50.VirtualDeviceFileBackingInfo)info).fileName =
                (virtualDiskRawDiskMappingVer1BackingInfo as Vim40.VirtualDeviceFileBackingInfo) == null ?
                    null : ((Vim40.VirtualDeviceFileBackingInfo)virtualDiskRawDiskMappingVer1BackingInfo).fileName;

            info.lunUuid = virtualDiskRawDiskMappingVer1BackingInfo.lunUuid;

            return info;
        }

        public static Vim20.VirtualDiskRawDiskVer2BackingInfo ConvertTo20(
            this Vim40.VirtualDiskRawDiskVer2BackingInfo virtualDiskRawDiskVer2BackingInfo)
        {
            Vim20.VirtualDiskRawDiskVer2BackingInfo info =
                new Vim20.VirtualDiskRawDiskVer2BackingInfo();

            ((Vim20.DynamicData)info).dynamicProperty =
                (virtualDiskRawDiskVer2BackingInfo as Vim40.DynamicData) == null ?
                    null : ((Vim40.DynamicData)virtualDiskRawDiskVer2BackingInfo).dynamicProperty == null ?
                        null : ((Vim40.DynamicData)virtualDiskRawDiskVer2BackingInfo).dynamicProperty.ConvertTo20();

            ((Vim20.DynamicData)info).dynamicType =
                (virtualDiskRawDiskVer2BackingInfo as Vim40.DynamicData) == null ?
                    null : ((Vim40.DynamicData)virtualDiskRawDiskVer2BackingInfo).dynamicType;

            ((Vim20.VirtualDeviceDeviceBackingInfo)info).deviceName =
                (virtualDiskRawDiskVer2BackingInfo as Vim40.VirtualDeviceDeviceBackingInfo) == null ?
                    null : ((Vim40.VirtualDeviceDeviceBackingInfo)virtualDiskRawDiskVer2BackingInfo).deviceName;

            info.descriptorFileName = virtualDiskRawDiskVer2BackingInfo.descriptorFileName;

            return info;
        }

        public static Vim20.VirtualDiskRawDiskVer2BackingInfo ConvertTo20(
            this Vim50.VirtualDiskRawDiskVer2BackingInfo virtualDiskRawDiskVer2BackingInfo)
        {
            Vim20.VirtualDiskRawDiskVer2BackingInfo info =
                new Vim20.VirtualDiskRawDiskVer2BackingInfo();

            ((Vim20.DynamicData)info).dynamicProperty =
                (virtualDiskRawDiskVer2BackingInfo as Vim50.DynamicData) == null ?
                    null : ((Vim50.DynamicData)virtualDiskRawDiskVer2BackingInfo).dynamicProperty == null ?
                        null : ((Vim50.DynamicData)virtualDiskRawDiskVer2BackingInfo).dynamicProperty.ConvertTo20();

            ((Vim20.DynamicData)info).dynamicType =
                (virtualDiskRawDiskVer2BackingInfo as Vim50.DynamicData) == null ?
                    null : ((Vim50.DynamicData)virtualDiskRawDiskVer2BackingInfo).dynamicType;

            ((Vim20.VirtualDeviceDeviceBackingInfo)info).deviceName =
                (virtualDiskRawDiskVer2BackingInfo as Vim50.VirtualDeviceDeviceBackingInfo) == null ?
                    null : ((Vim50.VirtualDeviceDeviceBackingInfo)virtualDiskRawDiskVer2BackingInfo).deviceName;

            info.descriptorFileName = virtualDiskRawDiskVer2BackingInfo.descriptorFileName;

            return info;
        }

        public static Vim40.VirtualDiskRawDiskVer2BackingInfo ConvertTo40(
            this Vim20.VirtualDiskRawDiskVer2BackingInfo virtualDiskRawDiskVer2BackingInfo)
        {
            Vim40.VirtualDiskRawDiskVer2BackingInfo info =
                new Vim40.VirtualDiskRawDiskVer2BackingInfo();

            ((Vim40.DynamicData)info).dynamicProperty =
                (virtualDiskRawDiskVer2BackingInfo as Vim20.DynamicData) == null ?
                    null : ((Vim20.DynamicData)virtualDiskRawDiskVer2BackingInfo).dynamicProperty == null ?
                        null : ((Vim20.DynamicData)virtualDiskRawDiskVer2BackingInfo).dynamicProperty.ConvertTo40();

            ((Vim40.DynamicData)info).dynamicType =
                (virtualDiskRawDiskVer2BackingInfo as Vim20.DynamicData) == null ?
                    null : ((Vim20.DynamicData)virtualDiskRawDiskVer2BackingInfo).dynamicType;

            ((Vim40.VirtualDeviceDeviceBackingInfo)info).deviceName =
                (virtualDiskRawDiskVer2BackingInfo as Vim20.VirtualDeviceDeviceBackingInfo) == null ?
                    null : ((Vim20.VirtualDeviceDeviceBackingInfo)virtualDiskRawDiskVer2BackingInfo).deviceName;

            info.descriptorFileName = virtualDiskRawDiskVer2BackingInfo.descriptorFileName;

            return info;
        }

        public static Vim40.VirtualDiskRawDiskVer2BackingInfo ConvertTo40(
            this Vim50.VirtualDiskRawDiskVer2BackingInfo virtualDiskRawDiskVer2BackingInfo)
        {
            Vim40.VirtualDiskRawDiskVer2BackingInfo info =
                new Vim40.VirtualDiskRawDiskVer2BackingInfo();

            ((Vim40.DynamicData)info).dynamicProperty =
                (virtualDiskRawDiskVer2BackingInfo as Vim50.DynamicData) == null ?
                    null : ((Vim50.DynamicData)virtualDiskRawDiskVer2BackingInfo).dynamicProperty == null ?
                        null : ((Vim50.DynamicData)virtualDiskRawDiskVer2BackingInfo).dynamicProperty.ConvertTo40();

            ((Vim40.DynamicData)info).dynamicType =
                (virtualDiskRawDiskVer2BackingInfo as Vim50.DynamicData) == null ?
                    null : ((Vim50.DynamicData)virtualDiskRawDiskVer2BackingInfo).dynamicType;

            ((Vim40.VirtualDeviceDeviceBackingInfo)info).deviceName =
                (virtualDiskRawDiskVer2BackingInfo as Vim50.VirtualDeviceDeviceBackingInfo) == null ?
                    null : ((Vim50.VirtualDeviceDeviceBackingInfo)virtualDiskRawDiskVer2BackingInfo).deviceName;

            info.descriptorFileName = virtualDiskRawDiskVer2BackingInfo.descriptorFileName;

            return info;
        }

        public static Vim50.VirtualDiskRawDiskVer2BackingInfo ConvertTo50(
            this Vim20.VirtualDiskRawDiskVer2BackingInfo virtualDiskRawDiskVer2BackingInfo)
        {
            Vim50.VirtualDiskRawDiskVer2BackingInfo info =
                new Vim50.VirtualDiskRawDiskVer2BackingInfo();

            ((Vim50.DynamicData)info).dynamicProperty =
                (virtualDiskRawDiskVer2BackingInfo as Vim20.DynamicData) == null ?
                    null : ((Vim20.DynamicData)virtualDiskRawDiskVer2BackingInfo).dynamicProperty == null ?
                        null : ((Vim20.DynamicData)virtualDiskRawDiskVer2BackingInfo).dynamicProperty.ConvertTo50();

            ((Vim50.DynamicData)info).dynamicType =
                (virtualDiskRawDiskVer2BackingInfo as Vim20.DynamicData) == null ?
                    null : ((Vim20.DynamicData)virtualDiskRawDiskVer2BackingInfo).dynamicType;

            ((Vim50.VirtualDeviceDeviceBackingInfo)info).deviceName =
                (virtualDiskRawDiskVer2BackingInfo as Vim20.VirtualDeviceDeviceBackingInfo) == null ?
                    null : ((Vim20.VirtualDeviceDeviceBackingInfo)virtualDiskRawDiskVer2BackingInfo).deviceName;

            info.descriptorFileName = virtualDiskRawDiskVer2BackingInfo.descriptorFileName;

            return info;
        }

        public static Vim50.VirtualDiskRawDiskVer2BackingInfo ConvertTo50(
            this Vim40.VirtualDiskRawDiskVer2BackingInfo virtualDiskRawDiskVer2BackingInfo)
        {
            Vim50.VirtualDiskRawDiskVer2BackingInfo info =
                new Vim50.VirtualDiskRawDiskVer2BackingInfo();

            ((Vim50.DynamicData)info).dynamicProperty =
                (virtualDiskRawDiskVer2BackingInfo as Vim40.DynamicData) == null ?
                    null : ((Vim40.DynamicData)virtualDiskRawDiskVer2BackingInfo).dynamicProperty == null ?
                        null : ((Vim40.DynamicData)virtualDiskRawDiskVer2BackingInfo).dynamicProperty.ConvertTo50();

            ((Vim50.DynamicData)info).dynamicType =
                (virtualDiskRawDiskVer2BackingInfo as Vim40.DynamicData) == null ?
                    null : ((Vim40.DynamicData)virtualDiskRawDiskVer2BackingInfo).dynamicType;

            ((Vim50.VirtualDeviceDeviceBackingInfo)info).deviceName =
                (virtualDiskRawDiskVer2BackingInfo as Vim40.VirtualDeviceDeviceBackingInfo) == null ?
                    null : ((Vim40.VirtualDeviceDeviceBackingInfo)virtualDiskRawDiskVer2BackingInfo).deviceName;

            info.descriptorFileName = virtualDiskRawDiskVer2BackingInfo.descriptorFileName;

            return info;
        }
    }
}
