/*
 * Copies VMware SDK data objects from one generated API-version namespace into another, or into a
 * fresh instance of the same type. Each method builds a new target object and assigns it the
 * source's fields one by one, because same-shaped classes from different namespaces are distinct
 * types and cannot be cast to each other. The methods hold no state and can be called in any
 * order.
 */
namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
    public static partial class VirtualDeviceBackingInfoExtensions
    {
        /// <summary>
        /// Makes a field-by-field copy of the five members. dynamicProperty is assigned as is, so
        /// if it is an array or another reference type, the clone and the source share that same
        /// object. A null receiver throws NullReferenceException at the first field read.
        /// </summary>
        public static Zalvitec.Vmware.Vim50.VirtualUSBUSBBackingInfo Clone(this Zalvitec.Vmware.Vim50.VirtualUSBUSBBackingInfo virtualUSBUSBBackingInfo)
        {
            Zalvitec.Vmware.Vim50.VirtualUSBUSBBackingInfo info = new Zalvitec.Vmware.Vim50.VirtualUSBUSBBackingInfo();
            info.dynamicProperty = virtualUSBUSBBackingInfo.dynamicProperty;
            info.dynamicType = virtualUSBUSBBackingInfo.dynamicType;
            info.deviceName = virtualUSBUSBBackingInfo.deviceName;
            info.useAutoDetect = virtualUSBUSBBackingInfo.useAutoDetect;
            // The Specified flag follows the XmlSerializer pattern, where it decides whether
            // useAutoDetect is written out at all. Without this line the clone's flag would keep
            // its default of false, and a true useAutoDetect would be dropped when serialized.
            info.useAutoDetectSpecified = virtualUSBUSBBackingInfo.useAutoDetectSpecified;
            return info;
        }

        /// <summary>
        /// Builds a new Vim20 reference from the source's type and Value, which together identify
        /// the server-side object. A null source throws.
        /// </summary>
        public static Zalvitec.Vmware.Vim20.ManagedObjectReference ConvertTo20(this Zalvitec.Vmware.Vim40.ManagedObjectReference managedObjectReference)
        {
            Zalvitec.Vmware.Vim20.ManagedObjectReference result = new Zalvitec.Vmware.Vim20.ManagedObjectReference();
            result.type = managedObjectReference.type;
            result.Value = managedObjectReference.Value;
            return result;
        }

        public static Zalvitec.Vmware.Vim20.ManagedObjectReference ConvertTo20(this Zalvitec.Vmware.Vim50.ManagedObjectReference managedObjectReference)
        {
            Zalvitec.Vmware.Vim20.ManagedObjectReference result = new Zalvitec.Vmware.Vim20.ManagedObjectReference();
            result.type = managedObjectReference.type;
            result.Value = managedObjectReference.Value;
            return result;
        }

        /// <summary>
        /// This is the only conversion into Vim25, and it takes only Vim20. A Vim40 or Vim50
        /// reference gets there through two steps, for example
        /// reference.ConvertTo20().ConvertTo25().
        /// </summary>
        public static Zalvitec.Vmware.Vim25.ManagedObjectReference ConvertTo25(this Zalvitec.Vmware.Vim20.ManagedObjectReference managedObjectReference)
        {
            Zalvitec.Vmware.Vim25.ManagedObjectReference result = new Zalvitec.Vmware.Vim25.ManagedObjectReference();
            result.type = managedObjectReference.type;
            result.Value = managedObjectReference.Value;
            return result;
        }

        public static Zalvitec.Vmware.Vim40.ManagedObjectReference ConvertTo40(this Zalvitec.Vmware.Vim20.ManagedObjectReference managedObjectReference)
        {
            Zalvitec.Vmware.Vim40.ManagedObjectReference result = new Zalvitec.Vmware.Vim40.ManagedObjectReference();
            result.type = managedObjectReference.type;
            result.Value = managedObjectReference.Value;
            return result;
        }

        public static Zalvitec.Vmware.Vim40.ManagedObjectReference ConvertTo40(this Zalvitec.Vmware.Vim50.ManagedObjectReference managedObjectReference)
        {
            Zalvitec.Vmware.Vim40.ManagedObjectReference result = new Zalvitec.Vmware.Vim40.ManagedObjectReference();
            result.type = managedObjectReference.type;
            result.Value = managedObjectReference.Value;
            return result;
        }

        /// <summary>
        /// Like the other conversions, this copies only type and Value, so the result is a separate
        /// object from its source.
        /// </summary>
        public static Zalvitec.Vmware.Vim50.ManagedObjectReference ConvertTo50(this Zalvitec.Vmware.Vim20.ManagedObjectReference managedObjectReference)
        {
            Zalvitec.Vmware.Vim50.ManagedObjectReference result = new Zalvitec.Vmware.Vim50.ManagedObjectReference();
            result.type = managedObjectReference.type;
            result.Value = managedObjectReference.Value;
            return result;
        }

        public static Zalvitec.Vmware.Vim50.ManagedObjectReference ConvertTo50(this Zalvitec.Vmware.Vim40.ManagedObjectReference managedObjectReference)
        {
            Zalvitec.Vmware.Vim50.ManagedObjectReference result = new Zalvitec.Vmware.Vim50.ManagedObjectReference();
            result.type = managedObjectReference.type;
            result.Value = managedObjectReference.Value;
            return result;
        }
    }
}
