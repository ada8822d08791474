namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
	public static partial class VirtualDeviceExtensions
	{
        public static Zalvitec.Vmware.Vim20.VirtualIDEController ConvertTo20(this Zalvitec.Vmware.Vim50.VirtualIDEController virtualIDEController)
        {
            Zalvitec.Vmware.Vim20.VirtualIDEController val = new Zalvitec.Vmware.Vim20.VirtualIDEController();
            ((Zalvitec.Vmware.Vim20.VirtualDevice)val).backing = ((Zalvitec.Vmware.Vim50.VirtualDevice)virtualIDEController).backing == null ? (Zalvitec.Vmware.Vim20.VirtualDeviceBackingInfo)null : VirtualDeviceBackingInfoExtensions.ConvertTo20((Zalvitec.Vmware.Vim50.VirtualDeviceBackingInfo)((Zalvitec.Vmware.Vim50.VirtualDevice)virtualIDEController).backing);
            ((Zalvitec.Vmware.Vim20.VirtualDevice)val).deviceInfo = ((Zalvitec.Vmware.Vim50.VirtualDevice)virtualIDEController).deviceInfo == null ? (Zalvitec.Vmware.Vim20.Description)null : ConvertTo20((Zalvitec.Vmware.Vim50.Description)((Zalvitec.Vmware.Vim50.VirtualDevice)virtualIDEController).deviceInfo);
            ((Zalvitec.Vmware.Vim20.VirtualDevice)val).connectable = ((Zalvitec.Vmware.Vim50.VirtualDevice)virtualIDEController).connectable == null ? (Zalvitec.Vmware.Vim20.VirtualDeviceConnectInfo)null : ConvertTo20((Zalvitec.Vmware.Vim50.VirtualDeviceConnectInfo)((Zalvitec.Vmware.Vim50.VirtualDevice)virtualIDEController).connectable);
            ((Zalvitec.Vmware.Vim20.VirtualDevice)val).controllerKey = ((Zalvitec.Vmware.Vim50.VirtualDevice)virtualIDEController).controllerKey;
            ((Zalvitec.Vmware.Vim20.VirtualDevice)val).controllerKeySpecified = ((Zalvitec.Vmware.Vim50.VirtualDevice)virtualIDEController).controllerKeySpecified;
            ((Zalvitec.Vmware.Vim20.DynamicData)val).dynamicProperty = ((Zalvitec.Vmware.Vim50.DynamicData)virtualIDEController).dynamicProperty == null ? (Zalvitec.Vmware.Vim20.DynamicProperty[])null : DynamicPropertyArrayExtensions.ConvertTo20((Zalvitec.Vmware.Vim50.DynamicProperty[])((Zalvitec.Vmware.Vim50.DynamicData)virtualIDEController).dynamicProperty);
            ((Zalvitec.Vmware.Vim20.DynamicData)val).dynamicType = ((Zalvitec.Vmware.Vim50.DynamicData)virtualIDEController).dynamicType;
            ((Zalvitec.Vmware.Vim20.VirtualDevice)val).key = ((Zalvitec.Vmware.Vim50.VirtualDevice)virtualIDEController).key;
            ((Zalvitec.Vmware.Vim20.VirtualDevice)val).unitNumber = ((Zalvitec.Vmware.Vim50.VirtualDevice)virtualIDEController).unitNumber;
            ((Zalvitec.Vmware.Vim20.VirtualDevice)val).unitNumberSpecified = ((Zalvitec.Vmware.Vim50.VirtualDevice)virtualIDEController).unitNumberSpecified;
            ((Zalvitec.Vmware.Vim20.VirtualController)val).busNumber = ((Zalvitec.Vmware.Vim50.VirtualController)virtualIDEController).busNumber;
            ((Zalvitec.Vmware.Vim20.VirtualController)val).device = ((Zalvitec.Vmware.Vim50.VirtualController)virtualIDEController).device;
            return val;
        }

        public static Zalvitec.Vmware.Vim40.VirtualIDEController ConvertTo40(this Zalvitec.Vmware.Vim20.VirtualIDEController virtualIDEController)
        {
            Zalvitec.Vmware.Vim40.VirtualIDEController val = new Zalvitec.Vmware.Vim40.VirtualIDEController();
            ((Zalvitec.Vmware.Vim40.VirtualDevice)val).backing = ((Zalvitec.Vmware.Vim20.VirtualDevice)virtualIDEController).backing == null ? (Zalvitec.Vmware.Vim40.VirtualDeviceBackingInfo)null : VirtualDeviceBackingInfoExtensions.ConvertTo40((Zalvitec.Vmware.Vim20.VirtualDeviceBackingInfo)((Zalvitec.Vmware.Vim20.VirtualDevice)virtualIDEController).backing);
            ((Zalvitec.Vmware.Vim40.VirtualDevice)val).deviceInfo = ((Zalvitec.Vmware.Vim20.VirtualDevice)virtualIDEController).deviceInfo == null ? (Zalvitec.Vmware.Vim40.Description)null : ConvertTo40((Zalvitec.Vmware.Vim20.Description)((Zalvitec.Vmware.Vim20.VirtualDevice)virtualIDEController).deviceInfo);
            ((Zalvitec.Vmware.Vim40.VirtualDevice)val).connectable = ((Zalvitec.Vmware.Vim20.VirtualDevice)virtualIDEController).connectable == null ? (Zalvitec.Vmware.Vim40.VirtualDeviceConnectInfo)null : ConvertTo40((Zalvitec.Vmware.Vim20.VirtualDeviceConnectInfo)((Zalvitec.Vmware.Vim20.VirtualDevice)virtualIDEController).connectable);
            ((Zalvitec.Vmware.Vim40.VirtualDevice)val).controllerKey = ((Zalvitec.Vmware.Vim20.VirtualDevice)virtualIDEController).controllerKey;
            ((Zalvitec.Vmware.Vim40.VirtualDevice)val).controllerKeySpecified = ((Zalvitec.Vmware.Vim20.VirtualDevice)virtualIDEController).controllerKeySpecified;
            ((Zalvitec.Vmware.Vim40.DynamicData)val).dynamicProperty = ((Zalvitec.Vmware.Vim20.DynamicData)virtualIDEController).dynamicProperty == null ? (Zalvitec.Vmware.Vim40.DynamicProperty[])null : DynamicPropertyArrayExtensions.ConvertTo40((Zalvitec.Vmware.Vim20.DynamicProperty[])((Zalvitec.Vmware.Vim20.DynamicData)virtualIDEController).dynamicProperty);
            ((Zalvitec.Vmware.Vim40.DynamicData)val).dynamicType = ((Zalvitec.Vmware.Vim20.DynamicData)virtualIDEController).dynamicType;
            ((Zalvitec.Vmware.Vim40.VirtualDevice)val).key = ((Zalvitec.Vmware.Vim20.VirtualDevice)virtualIDEController).key;
            ((Zalvitec.Vmware.Vim40.VirtualDevice)val).unitNumber = ((Zalvitec.Vmware.Vim20.VirtualDevice)virtualIDEController).unitNumber;
            ((Zalvitec.Vmware.Vim40.VirtualDevice)val).unitNumberSpecified = ((Zalvitec.Vmware.Vim20.VirtualDevice)virtualIDEController).unitNumberSpecified;
            ((Zalvitec.Vmware.Vim40.VirtualController)val).busNumber = ((Zalvitec.Vmware.Vim20.VirtualController)virtualIDEController).busNumber;
            ((Zalvitec.Vmware.Vim40.VirtualController)val).device = ((Zalvitec.Vmware.Vim20.VirtualController)virtualIDEController).device;
            return val;
        }

        public static Zalvitec.Vmware.Vim40.VirtualIDEController ConvertTo40(this Zalvitec.Vmware.Vim50.VirtualIDEController virtualIDEController)
        {
            Zalvitec.Vmware.Vim40.VirtualIDEController val = new Zalvitec.Vmware.Vim40.VirtualIDEController();
            ((Zalvitec.Vmware.Vim40.VirtualDevice)val).backing = ((Zalvitec.Vmware.Vim50.VirtualDevice)virtualIDEController).backing == null ? (Zalvitec.Vmware.Vim40.VirtualDeviceBackingInfo)null : VirtualDeviceBackingInfoExtensions.ConvertTo40((Zalvitec.Vmware.Vim50.VirtualDeviceBackingInfo)((Zalvitec.Vmware.Vim50.VirtualDevice)virtualIDEController).backing);
            ((Zalvitec.Vmware.Vim40.VirtualDevice)val).deviceInfo = ((Zalvitec.Vmware.Vim50.VirtualDevice)virtualIDEController).deviceInfo == null ? (Zalvitec.Vmware.Vim40.Description)null : ConvertTo40((Zalvitec.Vmware.Vim50.Description)((Zalvitec.Vmware.Vim50.VirtualDevice)virtualIDEController).deviceInfo);
            ((Zalvitec.Vmware.Vim40.VirtualDevice)val).connectable = ((Zalvitec.Vmware.Vim50.VirtualDevice)virtualIDEController).connectable == null ? (Zalvitec.Vmware.Vim40.VirtualDeviceConnectInfo)null : ConvertTo40((Zalvitec.Vmware.Vim50.VirtualDeviceConnectInfo)((Zalvitec.Vmware.Vim50.VirtualDevice)virtualIDEController).connectable);
            ((Zalvitec.Vmware.Vim40.VirtualDevice)val).controllerKey = ((Zalvitec.Vmware.Vim50.VirtualDevice)virtualIDEController).controllerKey;
            ((Zalvitec.Vmware.Vim40.VirtualDevice)val).controllerKeySpecified = ((Zalvitec.Vmware.Vim50.VirtualDevice)virtualIDEController).controllerKeySpecified;
            ((Zalvitec.Vmware.Vim40.DynamicData)val).dynamicProperty = ((Zalvitec.Vmware.Vim50.DynamicData)virtualIDEController).dynamicProperty == null ? (Zalvitec.Vmware.Vim40.DynamicProperty[])null : DynamicPropertyArrayExtensions.ConvertTo40((Zalvitec.Vmware.Vim50.DynamicProperty[])((Zalvitec.Vmware.Vim50.DynamicData)virtualIDEController).dynamicProperty);
            ((Zalvitec.Vmware.Vim40.DynamicData)val).dynamicType = ((Zalvitec.Vmware.Vim50.DynamicData)virtualIDEController).dynamicType;
            ((Zalvitec.Vmware.Vim40.VirtualDevice)val).key = ((Zalvitec.Vmware.Vim50.VirtualDevice)virtualIDEController).key;
            ((Zalvitec.Vmware.Vim40.VirtualDevice)val).unitNumber = ((Zalvitec.Vmware.Vim50.VirtualDevice)virtualIDEController).unitNumber;
            ((Zalvitec.Vmware.Vim40.VirtualDevice)val).unitNumberSpecified = ((Zalvitec.Vmware.Vim50.VirtualDevice)virtualIDEController).unitNumberSpecified;
            ((Zalvitec.Vmware.Vim40.VirtualController)val).busNumber = ((Zalvitec.Vmware.Vim50.VirtualController)virtualIDEController).busNumber;
            ((Zalvitec.Vmware.Vim40.VirtualController)val).device = ((Zalvitec.Vmware.Vim50.VirtualController)virtualIDEController).device;
            return val;
        }

        public static Zalvitec.Vmware.Vim50.VirtualIDEController ConvertTo50(this Zalvitec.Vmware.Vim20.VirtualIDEController virtualIDEController)
        {
            Zalvitec.Vmware.Vim50.VirtualIDEController val = new Zalvitec.Vmware.Vim50.VirtualIDEController();
            ((Zalvitec.Vmware.Vim50.VirtualDevice)val).backing = ((Zalvitec.Vmware.Vim20.VirtualDevice)virtualIDEController).backing == null ? (Zalvitec.Vmware.Vim50.VirtualDeviceBackingInfo)null : VirtualDeviceBackingInfoExtensions.ConvertTo50((Zalvitec.Vmware.Vim20.VirtualDeviceBackingInfo)((Zalvitec.Vmware.Vim20.VirtualDevice)virtualIDEController).backing);
            ((Zalvitec.Vmware.Vim50.VirtualDevice)val).deviceInfo = ((Zalvitec.Vmware.Vim20.VirtualDevice)virtualIDEController).deviceInfo == null ? (Zalvitec.Vmware.Vim50.Description)null : ConvertTo50((Zalvitec.Vmware.Vim20.Description)((Zalvitec.Vmware.Vim20.VirtualDevice)virtualIDEController).deviceInfo);
            ((Zalvitec.Vmware.Vim50.VirtualDevice)val).connectable = ((Zalvitec.Vmware.Vim20.VirtualDevice)virtualIDEController).connectable == null ? (Zalvitec.Vmware.Vim50.VirtualDeviceConnectInfo)null : ConvertTo50((Zalvitec.Vmware.Vim20.VirtualDeviceConnectInfo)((Zalvitec.Vmware.Vim20.VirtualDevice)virtualIDEController).connectable);
            ((Zalvitec.Vmware.Vim50.VirtualDevice)val).controllerKey = ((Zalvitec.Vmware.Vim20.VirtualDevice)virtualIDEController).controllerKey;
            ((Zalvitec.Vmware.Vim50.VirtualDevice)val).controllerKeySpecified = ((Zalvitec.Vmware.Vim20.VirtualDevice)virtualIDEController).controllerKeySpecified;
            ((Zalvitec.Vmware.Vim50.DynamicData)val).dynamicProperty = ((Zalvitec.Vmware.Vim20.DynamicData)virtualIDEController).dynamicProperty == null ? (Zalvitec.Vmware.Vim50.DynamicProperty[])null : DynamicPropertyArrayExtensions.ConvertTo50((Zalvitec.Vmware.Vim20.DynamicProperty[])((Zalvitec.Vmware.Vim20.DynamicData)virtualIDEController).dynamicProperty);
            ((Zalvitec.Vmware.Vim50.DynamicData)val).dynamicType = ((Zalvitec.Vmware.Vim20.DynamicData)virtualIDEController).dynamicType;
            ((Zalvitec.Vmware.Vim50.VirtualDevice)val).key = ((Zalvitec.Vmware.Vim20.VirtualDevice)virtualIDEController).key;
            ((Zalvitec.Vmware.Vim50.VirtualDevice)val).unitNumber = ((Zalvitec.Vmware.Vim20.VirtualDevice)virtualIDEController).unitNumber;
            ((Zalvitec.Vmware.Vim50.VirtualDevice)val).unitNumberSpecified = ((Zalvitec.Vmware.Vim20.VirtualDevice)virtualIDEController).unitNumberSpecified;
            ((Zalvitec.Vmware.Vim50.VirtualController)val).busNumber = ((Zalvitec.Vmware.Vim20.VirtualController)virtualIDEController).busNumber;
            ((Zalvitec.Vmware.Vim50.VirtualController)val).device = ((Zalvitec.Vmware.Vim20.VirtualController)virtualIDEController).device;
            return val;
        }

        public static Zalvitec.Vmware.Vim50.VirtualIDEController ConvertTo50(this Zalvitec.Vmware.Vim40.VirtualIDEController virtualIDEController)
        {
            Zalvitec.Vmware.Vim50.VirtualIDEController val = new Zalvitec.Vmware.Vim50.VirtualIDEController();
            ((Zalvitec.Vmware.Vim50.VirtualDevice)val).backing = ((Zalvitec.Vmware.Vim40.VirtualDevice)virtualIDEController).backing == null ? (Zalvitec.Vmware.Vim50.VirtualDeviceBackingInfo)null : VirtualDeviceBackingInfoExtensions.ConvertTo50((Zalvitec.Vmware.Vim40.VirtualDeviceBackingInfo)((Zalvitec.Vmware.Vim40.VirtualDevice)virtualIDEController).backing);
            ((Zalvitec.Vmware.Vim50.VirtualDevice)val).deviceInfo = ((Zalvitec.Vmware.Vim40.VirtualDevice)virtualIDEController).deviceInfo == null ? (Zalvitec.Vmware.Vim50.Description)null : ConvertTo50((Zalvitec.Vmware.Vim40.Description)((Zalvitec.Vmware.Vim40.VirtualDevice)virtualIDEController).deviceInfo);
            ((Zalvitec.Vmware.Vim50.VirtualDevice)val).connectable = ((Zalvitec.Vmware.Vim40.VirtualDevice)virtualIDEController).connectable == null ? (Zalvitec.Vmware.Vim50.VirtualDeviceConnectInfo)null : ConvertTo50((Zalvitec.Vmware.Vim40.VirtualDeviceConnectInfo)((Zalvitec.Vmware.Vim40.VirtualDevice)virtualIDEController).connectable);
            ((Zalvitec.Vmware.Vim50.VirtualDevice)val).controllerKey = ((Zalvitec.Vmware.Vim40.VirtualDevice)virtualIDEController).controllerKey;
            ((Zalvitec.Vmware.Vim50.VirtualDevice)val).controllerKeySpecified = ((Zalvitec.Vmware.Vim40.VirtualDevice)virtualIDEController).controllerKeySpecified;
            ((Zalvitec.Vmware.Vim50.DynamicData)val).dynamicProperty = ((Zalvitec.Vmware.Vim40.DynamicData)virtualIDEController).dynamicProperty == null ? (Zalvitec.Vmware.Vim50.DynamicProperty[])null : DynamicPropertyArrayExtensions.ConvertTo50((Zalvitec.Vmware.Vim40.DynamicProperty[])((Zalvitec.Vmware.Vim40.DynamicData)virtualIDEController).dynamicProperty);
            ((Zalvitec.Vmware.Vim50.DynamicData)val).dynamicType = ((Zalvitec.Vmware.Vim40.DynamicData)virtualIDEController).dynamicType;
            ((Zalvitec.Vmware.Vim50.VirtualDevice)val).key = ((Zalvitec.Vmware.Vim40.VirtualDevice)virtualIDEController).key;
            ((Zalvitec.Vmware.Vim50.VirtualDevice)val).unitNumber = ((Zalvitec.Vmware.Vim40.VirtualDevice)virtualIDEController).unitNumber;
            ((Zalvitec.Vmware.Vim50.VirtualDevice)val).unitNumberSpecified = ((Zalvitec.Vmware.Vim40.VirtualDevice)virtualIDEController).unitNumberSpecified;
            ((Zalvitec.Vmware.Vim50.VirtualController)val).busNumber = ((Zalvitec.Vmware.Vim40.VirtualController)virtualIDEController).busNumber;
            ((Zalvitec.Vmware.Vim50.VirtualController)val).device = ((Zalvitec.Vmware.Vim40.VirtualController)virtualIDEController).device;
            return val;
        }

        public static Zalvitec.Vmware.Vim20.VirtualLsiLogicController ConvertTo20(this Zalvitec.Vmware.Vim40.VirtualLsiLogicController virtualLsiLogicController)
        {
            Zalvitec.Vmware.Vim20.VirtualLsiLogicController val = new Zalvitec.Vmware.Vim20.VirtualLsiLogicController();
            ((Zalvitec.Vmware.Vim20.VirtualDevice)val).backing = ((Zalvitec.Vmware.Vim40.VirtualDevice)virtualLsiLogicController).backing == null ? (Zalvitec.Vmware.Vim20.VirtualDeviceBackingInfo)null : VirtualDeviceBackingInfoExtensions.ConvertTo20((Zalvitec.Vmware.Vim40.VirtualDeviceBackingInfo)((Zalvitec.Vmware.Vim40.VirtualDevice)virtualLsiLogicController).backing);
            ((Zalvitec.Vmware.Vim20.VirtualDevice)val).deviceInfo = ((Zalvitec.Vmware.Vim40.VirtualDevice)virtualLsiLogicController).deviceInfo == null ? (Zalvitec.Vmware.Vim20.Description)null : ConvertTo20((Zalvitec.Vmware.Vim40.Description)((Zalvitec.Vmware.Vim40.VirtualDevice)virtualLsiLogicController).deviceInfo);
            ((Zalvitec.Vmware.Vim20.VirtualDevice)val).connectable = ((Zalvitec.Vmware.Vim40.VirtualDevice)virtualLsiLogicController).connectable == null ? (Zalvitec.Vmware.Vim20.VirtualDeviceConnectInfo)null : ConvertTo20((Zalvitec.Vmware.Vim40.VirtualDeviceConnectInfo)((Zalvitec.Vmware.Vim40.VirtualDevice)virtualLsiLogicController).connectable);
            ((Zalvitec.Vmware.Vim20.VirtualDevice)val).controllerKey = ((Zalvitec.Vmware.Vim40.VirtualDevice)virtualLsiLogicController).controllerKey;
            ((Zalvitec.Vmware.Vim20.VirtualDevice)val).controllerKeySpecified = ((Zalvitec.Vmware.Vim40.VirtualDevice)virtualLsiLogicController).controllerKeySpecified;
            ((Zalvitec.Vmware.Vim20.DynamicData)val).dynamicProperty = ((Zalvitec.Vmware.Vim40.DynamicData)virtualLsiLogicController).dynamicProperty == null ? (Zalvitec.Vmware.Vim20.DynamicProperty[])null : DynamicPropertyArrayExtensions.ConvertTo20((Zalvitec.Vmware.Vim40.DynamicProperty[])((Zalvitec.Vmware.Vim40.DynamicData)virtualLsiLogicController).dynamicProperty);
            ((Zalvitec.Vmware.Vim20.DynamicData)val).dynamicType = ((Zalvitec.Vmware.Vim40.DynamicData)virtualLsiLogicController).dynamicType;
            ((Zalvitec.Vmware.Vim20.VirtualDevice)val).key = ((Zalvitec.Vmware.Vim40.VirtualDevice)virtualLsiLogicController).key;
            ((Zalvitec.Vmware.Vim20.VirtualDevice)val).unitNumber = ((Zalvitec.Vmware.Vim40.VirtualDevice)virtualLsiLogicController).unitNumber;
            ((Zalvitec.Vmware.Vim20.VirtualDevice)val).unitNumberSpecified = ((Zalvitec.Vmware.Vim40.VirtualDevice)virtualLsiLogicController).unitNumberSpecified;
            ((Zalvitec.Vmware.Vim20.VirtualController)val).busNumber = ((Zalvitec.Vmware.Vim40.VirtualController)virtualLsiLogicController).busNumber;
            ((Zalvitec.Vmware.Vim20.VirtualController)val).device = ((Zalvitec.Vmware.Vim40.VirtualController)virtualLsiLogicController).device;
            ((Zalvitec.Vmware.Vim20.VirtualSCSIController)val).hotAddRemove = ((Zalvitec.Vmware.Vim40.VirtualSCSIController)virtualLsiLogicController).hotAddRemove;
            ((Zalvitec.Vmware.Vim20.VirtualSCSIController)val).hotAddRemoveSpecified = ((Zalvitec.Vmware.Vim40.VirtualSCSIController)virtualLsiLogicController).hotAddRemoveSpecified;
            ((Zalvitec.Vmware.Vim20.VirtualSCSIController)val).scsiCtlrUnitNumber = ((Zalvitec.Vmware.Vim40.VirtualSCSIController)virtualLsiLogicController).scsiCtlrUnitNumber;
            ((Zalvitec.Vmware.Vim20.VirtualSCSIController)val).scsiCtlrUnitNumberSpecified = ((Zalvitec.Vmware.Vim40.VirtualSCSIController)virtualLsiLogicController).scsiCtlrUnitNumberSpecified;
            ((Zalvitec.Vmware.Vim20.VirtualSCSIController)val).sharedBus = ConvertTo20((Zalvitec.Vmware.Vim40.VirtualSCSISharing)((Zalvitec.Vmware.Vim40.VirtualSCSIController)virtualLsiLogicController).sharedBus);
            return val;
        }

        public static Zalvitec.Vmware.Vim20.VirtualLsiLogicController ConvertTo20(this Zalvitec.Vmware.Vim50.VirtualLsiLogicController virtualLsiLogicController)
        {
            Zalvitec.Vmware.Vim20.VirtualLsiLogicController val = new Zalvitec.Vmware.Vim20.VirtualLsiLogicController();
            ((Zalvitec.Vmware.Vim20.VirtualDevice)val).backing = ((Zalvitec.Vmware.Vim50.VirtualDevice)virtualLsiLogicController).backing == null ? (Zalvitec.Vmware.Vim20.VirtualDeviceBackingInfo)null : VirtualDeviceBackingInfoExtensions.ConvertTo20((Zalvitec.Vmware.Vim50.VirtualDeviceBackingInfo)((Zalvitec.Vmware.Vim50.VirtualDevice)virtualLsiLogicController).backing);
            ((Zalvitec.Vmware.Vim20.VirtualDevice)val).deviceInfo = ((Zalvitec.Vmware.Vim50.VirtualDevice)virtualLsiLogicController).deviceInfo == null ? (Zalvitec.Vmware.Vim20.Description)null : ConvertTo20((Zalvitec.Vmware.Vim50.Description)((Zalvitec.Vmware.Vim50.VirtualDevice)virtualLsiLogicController).deviceInfo);
            ((Zalvitec.Vmware.Vim20.VirtualDevice)val).connectable = ((Zalvitec.Vmware.Vim50.VirtualDevice)virtualLsiLogicController).connectable == null ? (Zalvitec.Vmware.Vim20.VirtualDeviceConnectInfo)null : ConvertTo20((Zalvitec.Vmware.Vim50.VirtualDeviceConnectInfo)((Zalvitec.Vmware.Vim50.VirtualDevice)virtualLsiLogicController).connectable);
            ((Zalvitec.Vmware.Vim20.VirtualDevice)val).controllerKey = ((Zalvitec.Vmware.Vim50.VirtualDevice)virtualLsiLogicController).controllerKey;
            ((Zalvitec.Vmware.Vim20.VirtualDevice)val).controllerKeySpecified = ((Zalvitec.Vmware.Vim50.VirtualDevice)virtualLsiLogicController).controllerKeySpecified;
            ((Zalvitec.Vmware.Vim20.DynamicData)val).dynamicProperty = ((Zalvitec.Vmware.Vim50.DynamicData)virtualLsiLogicController).dynamicProperty == null ? (Zalvitec.Vmware.Vim20.DynamicProperty[])null : DynamicPropertyArrayExtensions.ConvertTo20((Zalvitec.Vmware.Vim50.DynamicProperty[])((Zalvitec.Vmware.Vim50.DynamicData)virtualLsiLogicController).dynamicProperty);
            ((Zalvitec.Vmware.Vim20.DynamicData)val).dynamicType = ((Zalvitec.Vmware.Vim50.DynamicData)virtualLsiLogicController).dynamicType;
            ((Zalvitec.Vmware.Vim20.VirtualDevice)val).key = ((Zalvitec.Vmware.Vim50.VirtualDevice)virtualLsiLogicController).key;
            ((Zalvitec.Vmware.Vim20.VirtualDevice)val).unitNumber = ((Zalvitec.Vmware.Vim50.VirtualDevice)virtualLsiLogicController).unitNumber;
            ((Zalvitec.Vmware.Vim20.VirtualDevice)val).unitNumberSpecified = ((Zalvitec.Vmware.Vim50.VirtualDevice)virtualLsiLogicController).unitNumberSpecified;
            ((Zalvitec.Vmware.Vim20.VirtualController)val).busNumber = ((Zalvitec.Vmware.Vim50.VirtualController)virtualLsiLogicController).busNumber;
            ((Zalvitec.Vmware.Vim20.VirtualController)val).device = ((Zalvitec.Vmware.Vim50.VirtualController)virtualLsiLogicController).device;
            ((Zalvitec.Vmware.Vim20.VirtualSCSIController)val).hotAddRemove = ((Zalvitec.Vmware.Vim50.VirtualSCSIController)virtualLsiLogicController).hotAddRemove;
            ((Zalvitec.Vmware.Vim20.VirtualSCSIController)val).hotAddRemoveSpecified = ((Zalvitec.Vmware.Vim50.VirtualSCSIController)virtualLsiLogicController).hotAddRemoveSpecified;
            ((Zalvitec.Vmware.Vim20.VirtualSCSIController)val).scsiCtlrUnitNumber = ((Zalvitec.Vmware.Vim50.VirtualSCSIController)virtualLsiLogicController).scsiCtlrUnitNumber;
            ((Zalvitec.Vmware.Vim20.VirtualSCSIController)val).scsiCtlrUnitNumberSpecified = ((Zalvitec.Vmware.Vim50.VirtualSCSIController)virtualLsiLogicController).scsiCtlrUnitNumberSpecified;
            ((Zalvitec.Vmware.Vim20.VirtualSCSIController)val).sharedBus = ConvertTo20((Zalvitec.Vmware.Vim50.VirtualSCSISharing)((Zalvitec.Vmware.Vim50.VirtualSCSIController)virtualLsiLogicController).sharedBus);
            return val;
        }

        public static Zalvitec.Vmware.Vim40.VirtualLsiLogicController ConvertTo40(this Zalvitec.Vmware.Vim20.VirtualLsiLogicController virtualLsiLogicController)
        {
            Zalvitec.Vmware.Vim40.VirtualLsiLogicController val = new Zalvitec.Vmware.Vim40.VirtualLsiLogicController();
            ((Zalvitec.Vmware.Vim40.VirtualDevice)val).backing = ((Zalvitec.Vmware.Vim20.VirtualDevice)virtualLsiLogicController).backing == null ? (Zalvitec.Vmware.Vim40.VirtualDeviceBackingInfo)null : VirtualDeviceBackingInfoExtensions.ConvertTo40((Zalvitec.Vmware.Vim20.VirtualDeviceBackingInfo)((Zalvitec.Vmware.Vim20.VirtualDevice)virtualLsiLogicController).backing);
            ((Zalvitec.Vmware.Vim40.VirtualDevice)val).deviceInfo = ((Zalvitec.Vmware.Vim20.VirtualDevice)virtualLsiLogicController).deviceInfo == null ? (Zalvitec.Vmware.Vim40.Description)null : ConvertTo40((Zalvitec.Vmware.Vim20.Description)((Zalvitec.Vmware.Vim20.VirtualDevice)virtualLsiLogicController).deviceInfo);
            ((Zalvitec.Vmware.Vim40.VirtualDevice)val).connectable = ((Zalvitec.Vmware.Vim20.VirtualDevice)virtualLsiLogicController).connectable == null ? (Zalvitec.Vmware.Vim40.VirtualDeviceConnectInfo)null : ConvertTo40((Zalvitec.Vmware.Vim20.VirtualDeviceConnectInfo)((Zalvitec.Vmware.Vim20.VirtualDevice)virtualLsiLogicController).connectable);
            ((Zalvitec.Vmware.Vim40.VirtualDevice)val).controllerKey = ((Zalvitec.Vmware.Vim20.VirtualDevice)virtualLsiLogicController).controllerKey;
            ((Zalvitec.Vmware.Vim40.VirtualDevice)val).controllerKeySpecified = ((Zalvitec.Vmware.Vim20.VirtualDevice)virtualLsiLogicController).controllerKeySpecified;
            ((Zalvitec.Vmware.Vim40.DynamicData)val).dynamicProperty = ((Zalvitec.Vmware.Vim20.DynamicData)virtualLsiLogicController).dynamicProperty == null ? (Zalvitec.Vmware.Vim40.DynamicProperty[])null : DynamicPropertyArrayExtensions.ConvertTo40((Zalvitec.Vmware.Vim20.DynamicProperty[])((Zalvitec.Vmware.Vim20.DynamicData)virtualLsiLogicController).dynamicProperty);
            ((Zalvitec.Vmware.Vim40.DynamicData)val).dynamicType = ((Zalvitec.Vmware.Vim20.DynamicData)virtualLsiLogicController).dynamicType;
            ((Zalvitec.Vmware.Vim40.VirtualDevice)val).key = ((Zalvitec.Vmware.Vim20.VirtualDevice)virtualLsiLogicController).key;
            ((Zalvitec.Vmware.Vim40.VirtualDevice)val).unitNumber = ((Zalvitec.Vmware.Vim20.VirtualDevice)virtualLsiLogicController).unitNumber;
            ((Zalvitec.Vmware.Vim40.VirtualDevice)val).unitNumberSpecified = ((Zalvitec.Vmware.Vim20.VirtualDevice)virtualLsiLogicController).unitNumberSpecified;
            ((Zalvitec.Vmware.Vim40.VirtualController)val).busNumber = ((Zalvitec.Vmware.Vim20.VirtualController)virtualLsiLogicController).busNumber;
            ((Zalvitec.Vmware.Vim40.VirtualController)val).device = ((Zalvitec.Vmware.Vim20.VirtualController)virtualLsiLogicController).device;
            ((Zalvitec.Vmware.Vim40.VirtualSCSIController)val).hotAddRemove = ((Zalvitec.Vmware.Vim20.VirtualSCSIController)virtualLsiLogicController).hotAddRemove;
            ((Zalvitec.Vmware.Vim40.VirtualSCSIController)val).hotAddRemoveSpecified = ((Zalvitec.Vmware.Vim20.VirtualSCSIController)virtualLsiLogicController).hotAddRemoveSpecified;
            ((Zalvitec.Vmware.Vim40.VirtualSCSIController)val).scsiCtlrUnitNumber = ((Zalvitec.Vmware.Vim20.VirtualSCSIController)virtualLsiLogicController).scsiCtlrUnitNumber;
            ((Zalvitec.Vmware.Vim40.VirtualSCSIController)val).scsiCtlrUnitNumberSpecified = ((Zalvitec.Vmware.Vim20.VirtualSCSIController)virtualLsiLogicController).scsiCtlrUnitNumberSpecified;
            ((Zalvitec.Vmware.Vim40.VirtualSCSIController)val).sharedBus = ConvertTo40((Zalvitec.Vmware.Vim20.VirtualSCSISharing)((Zalvitec.Vmware.Vim20.VirtualSCSIController)virtualLsiLogicController).sharedBus);
            return val;
        }
	}
}
