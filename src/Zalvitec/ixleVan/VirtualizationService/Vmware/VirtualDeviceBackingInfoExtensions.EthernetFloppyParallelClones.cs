/*
 * Produces field-by-field copies of the Vim20, Vim40 and Vim50 backing-information objects for
 * virtual disks, network cards, floppy drives and parallel ports, with one Clone extension
 * overload per type and API generation. Every overload builds a fresh instance of exactly the
 * receiver's type, assigns the receiver's fields to it, and returns it, leaving the receiver
 * unchanged. The overloads share no state and call nothing but each type's parameterless
 * constructor, so they can be invoked in any order. C# picks an extension overload from the
 * declared type of the receiver at compile time, so callers must hold the object as the concrete
 * backing type to reach the matching Clone.
 */
namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
    using Vim20 = Zalvitec.Vmware.Vim20;
    using Vim40 = Zalvitec.Vmware.Vim40;
    using Vim50 = Zalvitec.Vmware.Vim50;

    public static partial class VirtualDeviceBackingInfoExtensions
    {
        /// <summary>
        /// Copies a Vim20 sparse version 2 disk backing by creating the new object first and then
        /// assigning eleven fields in sequence. Each assignment copies the stored value only; if a
        /// field such as datastore or dynamicProperty holds a reference, the original and the clone
        /// then point at the same target, and nothing nested is duplicated here.
        /// </summary>
        public static Vim20.VirtualDiskSparseVer2BackingInfo Clone(this Vim20.VirtualDiskSparseVer2BackingInfo virtualDiskSparseVer2BackingInfo)
        {
            // A null receiver is not checked: the constructor runs first, and the
            // NullReferenceException comes from the next line's read of dynamicProperty.
            var cloned = new Vim20.VirtualDiskSparseVer2BackingInfo();
            cloned.dynamicProperty = virtualDiskSparseVer2BackingInfo.dynamicProperty;
            cloned.dynamicType = virtualDiskSparseVer2BackingInfo.dynamicType;
            cloned.datastore = virtualDiskSparseVer2BackingInfo.datastore;
            cloned.diskMode = virtualDiskSparseVer2BackingInfo.diskMode;
            cloned.fileName = virtualDiskSparseVer2BackingInfo.fileName;
            // split, writeThrough and spaceUsedInKB are each copied together with their Specified
            // flag, so the clone records the same set or unset state as the source; for example a
            // source with spaceUsedInKB 0 and spaceUsedInKBSpecified false yields a clone holding
            // 0 and false.
            cloned.split = virtualDiskSparseVer2BackingInfo.split;
            cloned.splitSpecified = virtualDiskSparseVer2BackingInfo.splitSpecified;
            cloned.writeThrough = virtualDiskSparseVer2BackingInfo.writeThrough;
            cloned.writeThroughSpecified = virtualDiskSparseVer2BackingInfo.writeThroughSpecified;
            cloned.spaceUsedInKB = virtualDiskSparseVer2BackingInfo.spaceUsedInKB;
            cloned.spaceUsedInKBSpecified = virtualDiskSparseVer2BackingInfo.spaceUsedInKBSpecified;
            return cloned;
        }

        /// <summary>
        /// Copies the same eleven fields as the Vim20 overload but as an object initializer; the
        /// initializer assigns members in the listed order after the constructor runs, so the
        /// result matches the statement-by-statement form.
        /// </summary>
        public static Vim40.VirtualDiskSparseVer2BackingInfo Clone(this Vim40.VirtualDiskSparseVer2BackingInfo virtualDiskSparseVer2BackingInfo)
        {
            // With a null receiver the exception is thrown while the initializer reads its first
            // member, and no partly filled object reaches the caller, because the new instance is
            // returned only after every assignment has finished.
            return new Vim40.VirtualDiskSparseVer2BackingInfo
                {
                    dynamicProperty = virtualDiskSparseVer2BackingInfo.dynamicProperty,
                    dynamicType = virtualDiskSparseVer2BackingInfo.dynamicType,
                    datastore = virtualDiskSparseVer2BackingInfo.datastore,
                    diskMode = virtualDiskSparseVer2BackingInfo.diskMode,
                    fileName = virtualDiskSparseVer2BackingInfo.fileName,
                    split = virtualDiskSparseVer2BackingInfo.split,
                    splitSpecified = virtualDiskSparseVer2BackingInfo.splitSpecified,
                    writeThrough = virtualDiskSparseVer2BackingInfo.writeThrough,
                    writeThroughSpecified = virtualDiskSparseVer2BackingInfo.writeThroughSpecified,
                    spaceUsedInKB = virtualDiskSparseVer2BackingInfo.spaceUsedInKB,
                    spaceUsedInKBSpecified = virtualDiskSparseVer2BackingInfo.spaceUsedInKBSpecified                    
                };
        }

        /// <summary>
        /// Vim50 counterpart with the identical field list; any field of the type that is not
        /// listed here keeps the value its parameterless constructor gives it, so a field has to
        /// appear in this list to be carried into the clone.
        /// </summary>
        public static Vim50.VirtualDiskSparseVer2BackingInfo Clone(this Vim50.VirtualDiskSparseVer2BackingInfo virtualDiskSparseVer2BackingInfo)
        {
            return new Vim50.VirtualDiskSparseVer2BackingInfo
            {
                dynamicProperty = virtualDiskSparseVer2BackingInfo.dynamicProperty,
                dynamicType = virtualDiskSparseVer2BackingInfo.dynamicType,
                datastore = virtualDiskSparseVer2BackingInfo.datastore,
                diskMode = virtualDiskSparseVer2BackingInfo.diskMode,
                fileName = virtualDiskSparseVer2BackingInfo.fileName,
                split = virtualDiskSparseVer2BackingInfo.split,
                splitSpecified = virtualDiskSparseVer2BackingInfo.splitSpecified,
                writeThrough = virtualDiskSparseVer2BackingInfo.writeThrough,
                writeThroughSpecified = virtualDiskSparseVer2BackingInfo.writeThroughSpecified,
                spaceUsedInKB = virtualDiskSparseVer2BackingInfo.spaceUsedInKB,
                spaceUsedInKBSpecified = virtualDiskSparseVer2BackingInfo.spaceUsedInKBSpecified
            };
        }

        /// <summary>
        /// Copies a Vim20 legacy network backing for an Ethernet card: the device name plus the two
        /// dynamic members, with any other field of the type left at its constructor default.
        /// </summary>
        public static Vim20.VirtualEthernetCardLegacyNetworkBackingInfo Clone(this Vim20.VirtualEthernetCardLegacyNetworkBackingInfo virtualEthernetCardLegacyNetworkBackingInfo)
        {
            var cloned = new Vim20.VirtualEthernetCardLegacyNetworkBackingInfo();
            cloned.deviceName = virtualEthernetCardLegacyNetworkBackingInfo.deviceName;
            cloned.dynamicProperty = virtualEthernetCardLegacyNetworkBackingInfo.dynamicProperty;
            cloned.dynamicType = virtualEthernetCardLegacyNetworkBackingInfo.dynamicType;
            return cloned;
        }

        /// <summary>
        /// Vim40 version of the legacy network copy; the three assignments are independent of one
        /// another, so their order has no effect on the result.
        /// </summary>
        public static Vim40.VirtualEthernetCardLegacyNetworkBackingInfo Clone(this Vim40.VirtualEthernetCardLegacyNetworkBackingInfo virtualEthernetCardLegacyNetworkBackingInfo)
        {
            var cloned = new Vim40.VirtualEthernetCardLegacyNetworkBackingInfo();
            cloned.deviceName = virtualEthernetCardLegacyNetworkBackingInfo.deviceName;
            cloned.dynamicProperty = virtualEthernetCardLegacyNetworkBackingInfo.dynamicProperty;
            cloned.dynamicType = virtualEthernetCardLegacyNetworkBackingInfo.dynamicType;
            return cloned;
        }

        /// <summary>
        /// Vim50 version with the same three fields as the Vim20 and Vim40 overloads; unlike
        /// several other Vim50 types here, this one gets no extra Specified pair.
        /// </summary>
        public static Vim50.VirtualEthernetCardLegacyNetworkBackingInfo Clone(this Vim50.VirtualEthernetCardLegacyNetworkBackingInfo virtualEthernetCardLegacyNetworkBackingInfo)
        {
            var cloned = new Vim50.VirtualEthernetCardLegacyNetworkBackingInfo();
            cloned.deviceName = virtualEthernetCardLegacyNetworkBackingInfo.deviceName;
            cloned.dynamicProperty = virtualEthernetCardLegacyNetworkBackingInfo.dynamicProperty;
            cloned.dynamicType = virtualEthernetCardLegacyNetworkBackingInfo.dynamicType;
            return cloned;
        }

        /// <summary>
        /// Copies network in addition to the fields taken for the legacy variant, so the clone
        /// names the same network value as the source.
        /// </summary>
        public static Vim20.VirtualEthernetCardNetworkBackingInfo Clone(this Vim20.VirtualEthernetCardNetworkBackingInfo virtualEthernetCardNetworkBackingInfo)
        {
            var cloned = new Vim20.VirtualEthernetCardNetworkBackingInfo();
            cloned.deviceName = virtualEthernetCardNetworkBackingInfo.deviceName;
            cloned.dynamicProperty = virtualEthernetCardNetworkBackingInfo.dynamicProperty;
            cloned.dynamicType = virtualEthernetCardNetworkBackingInfo.dynamicType;
            cloned.network = virtualEthernetCardNetworkBackingInfo.network;
            return cloned;
        }

        /// <summary>
        /// Vim40 network backing copy, field for field the same as the Vim20 overload above it.
        /// </summary>
        public static Vim40.VirtualEthernetCardNetworkBackingInfo Clone(this Vim40.VirtualEthernetCardNetworkBackingInfo virtualEthernetCardNetworkBackingInfo)
        {
            var cloned = new Vim40.VirtualEthernetCardNetworkBackingInfo();
            cloned.deviceName = virtualEthernetCardNetworkBackingInfo.deviceName;
            cloned.dynamicProperty = virtualEthernetCardNetworkBackingInfo.dynamicProperty;
            cloned.dynamicType = virtualEthernetCardNetworkBackingInfo.dynamicType;
            cloned.network = virtualEthernetCardNetworkBackingInfo.network;
            return cloned;
        }

        /// <summary>
        /// The Vim50 network backing copy adds inPassthroughMode and its Specified flag to the four
        /// fields the earlier generations copy.
        /// </summary>
        public static Vim50.VirtualEthernetCardNetworkBackingInfo Clone(this Vim50.VirtualEthernetCardNetworkBackingInfo virtualEthernetCardNetworkBackingInfo)
        {
            var cloned = new Vim50.VirtualEthernetCardNetworkBackingInfo();
            cloned.deviceName = virtualEthernetCardNetworkBackingInfo.deviceName;
            cloned.dynamicProperty = virtualEthernetCardNetworkBackingInfo.dynamicProperty;
            cloned.dynamicType = virtualEthernetCardNetworkBackingInfo.dynamicType;
            cloned.network = virtualEthernetCardNetworkBackingInfo.network;
            // Value and flag travel together: a source with inPassthroughMode true but
            // inPassthroughModeSpecified false gives a clone with exactly that combination.
            cloned.inPassthroughMode = virtualEthernetCardNetworkBackingInfo.inPassthroughMode;
            cloned.inPassthroughModeSpecified = virtualEthernetCardNetworkBackingInfo.inPassthroughModeSpecified;
            return cloned;
        }

        /// <summary>
        /// Copies a Vim40 distributed virtual port backing, whose only type-specific member copied
        /// here is port, alongside the two dynamic members.
        /// </summary>
        public static Vim40.VirtualEthernetCardDistributedVirtualPortBackingInfo Clone(this Vim40.VirtualEthernetCardDistributedVirtualPortBackingInfo virtualEthernetCardDistributedVirtualPortBackingInfo)
        {
            var cloned = new Vim40.VirtualEthernetCardDistributedVirtualPortBackingInfo();
            cloned.dynamicProperty = virtualEthernetCardDistributedVirtualPortBackingInfo.dynamicProperty;
            cloned.dynamicType = virtualEthernetCardDistributedVirtualPortBackingInfo.dynamicType;
            cloned.port = virtualEthernetCardDistributedVirtualPortBackingInfo.port;
            return cloned;
        }

        /// <summary>
        /// Vim50 distributed port copy; like the Vim40 overload it assigns port directly rather
        /// than rebuilding it, so if port is an object both backings refer to the same one.
        /// </summary>
        public static Vim50.VirtualEthernetCardDistributedVirtualPortBackingInfo Clone(this Vim50.VirtualEthernetCardDistributedVirtualPortBackingInfo virtualEthernetCardDistributedVirtualPortBackingInfo)
        {
            var cloned = new Vim50.VirtualEthernetCardDistributedVirtualPortBackingInfo();
            cloned.dynamicProperty = virtualEthernetCardDistributedVirtualPortBackingInfo.dynamicProperty;
            cloned.dynamicType = virtualEthernetCardDistributedVirtualPortBackingInfo.dynamicType;
            cloned.port = virtualEthernetCardDistributedVirtualPortBackingInfo.port;
            return cloned;
        }

        /// <summary>
        /// Copies a Vim20 floppy backing that uses a host device, taking the device name and the
        /// two dynamic members.
        /// </summary>
        public static Vim20.VirtualFloppyDeviceBackingInfo Clone(this Vim20.VirtualFloppyDeviceBackingInfo virtualFloppyDeviceBackingInfo)
        {
            var cloned = new Vim20.VirtualFloppyDeviceBackingInfo();
            cloned.deviceName = virtualFloppyDeviceBackingInfo.deviceName;
            cloned.dynamicProperty = virtualFloppyDeviceBackingInfo.dynamicProperty;
            cloned.dynamicType = virtualFloppyDeviceBackingInfo.dynamicType;
            return cloned;
        }

        /// <summary>
        /// Vim40 floppy device copy, with the same three fields as the Vim20 one.
        /// </summary>
        public static Vim40.VirtualFloppyDeviceBackingInfo Clone(this Vim40.VirtualFloppyDeviceBackingInfo virtualFloppyDeviceBackingInfo)
        {
            var cloned = new Vim40.VirtualFloppyDeviceBackingInfo();
            cloned.deviceName = virtualFloppyDeviceBackingInfo.deviceName;
            cloned.dynamicProperty = virtualFloppyDeviceBackingInfo.dynamicProperty;
            cloned.dynamicType = virtualFloppyDeviceBackingInfo.dynamicType;
            return cloned;
        }

        /// <summary>
        /// The Vim50 floppy device copy additionally carries useAutoDetect beyond the fields of the
        /// earlier generations.
        /// </summary>
        public static Vim50.VirtualFloppyDeviceBackingInfo Clone(this Vim50.VirtualFloppyDeviceBackingInfo virtualFloppyDeviceBackingInfo)
        {
            var cloned = new Vim50.VirtualFloppyDeviceBackingInfo();
            cloned.deviceName = virtualFloppyDeviceBackingInfo.deviceName;
            cloned.dynamicProperty = virtualFloppyDeviceBackingInfo.dynamicProperty;
            cloned.dynamicType = virtualFloppyDeviceBackingInfo.dynamicType;
            // useAutoDetect and useAutoDetectSpecified are assigned as a pair; a source with both
            // true yields a clone with both true, and a source with the flag false keeps it false.
            cloned.useAutoDetect = virtualFloppyDeviceBackingInfo.useAutoDetect;
            cloned.useAutoDetectSpecified = virtualFloppyDeviceBackingInfo.useAutoDetectSpecified;
            return cloned;
        }

        /// <summary>
        /// Copies a Vim20 floppy image backing, which is file-based here: it takes datastore and
        /// fileName rather than a device name.
        /// </summary>
        public static Vim20.VirtualFloppyImageBackingInfo Clone(this Vim20.VirtualFloppyImageBackingInfo virtualFloppyImageBackingInfo)
        {
            var cloned = new Vim20.VirtualFloppyImageBackingInfo();
            cloned.dynamicProperty = virtualFloppyImageBackingInfo.dynamicProperty;
            cloned.dynamicType = virtualFloppyImageBackingInfo.dynamicType;
            cloned.datastore = virtualFloppyImageBackingInfo.datastore;
            cloned.fileName = virtualFloppyImageBackingInfo.fileName;
            return cloned;
        }

        /// <summary>
        /// Vim40 floppy image copy with the same four fields as the Vim20 overload.
        /// </summary>
        public static Vim40.VirtualFloppyImageBackingInfo Clone(this Vim40.VirtualFloppyImageBackingInfo virtualFloppyImageBackingInfo)
        {
            var cloned = new Vim40.VirtualFloppyImageBackingInfo();
            cloned.dynamicProperty = virtualFloppyImageBackingInfo.dynamicProperty;
            cloned.dynamicType = virtualFloppyImageBackingInfo.dynamicType;
            cloned.datastore = virtualFloppyImageBackingInfo.datastore;
            cloned.fileName = virtualFloppyImageBackingInfo.fileName;
            return cloned;
        }

        /// <summary>
        /// Vim50 floppy image copy; unlike the Vim50 floppy device overload, it copies nothing
        /// beyond the four file and dynamic fields.
        /// </summary>
        public static Vim50.VirtualFloppyImageBackingInfo Clone(this Vim50.VirtualFloppyImageBackingInfo virtualFloppyImageBackingInfo)
        {
            var cloned = new Vim50.VirtualFloppyImageBackingInfo();
            cloned.dynamicProperty = virtualFloppyImageBackingInfo.dynamicProperty;
            cloned.dynamicType = virtualFloppyImageBackingInfo.dynamicType;
            cloned.datastore = virtualFloppyImageBackingInfo.datastore;
            cloned.fileName = virtualFloppyImageBackingInfo.fileName;
            return cloned;
        }

        /// <summary>
        /// Copies a Vim20 remote floppy backing, taking the device name and the two dynamic
        /// members, the same shape as the local floppy device copy.
        /// </summary>
        public static Vim20.VirtualFloppyRemoteDeviceBackingInfo Clone(this Vim20.VirtualFloppyRemoteDeviceBackingInfo virtualFloppyDeviceBackingInfo)
        {
            var cloned = new Vim20.VirtualFloppyRemoteDeviceBackingInfo();
            cloned.deviceName = virtualFloppyDeviceBackingInfo.deviceName;
            cloned.dynamicProperty = virtualFloppyDeviceBackingInfo.dynamicProperty;
            cloned.dynamicType = virtualFloppyDeviceBackingInfo.dynamicType;
            return cloned;
        }

        /// <summary>
        /// Vim40 remote floppy copy with the same three fields as the Vim20 overload.
        /// </summary>
        public static Vim40.VirtualFloppyRemoteDeviceBackingInfo Clone(this Vim40.VirtualFloppyRemoteDeviceBackingInfo virtualFloppyDeviceBackingInfo)
        {
            var cloned = new Vim40.VirtualFloppyRemoteDeviceBackingInfo();
            cloned.deviceName = virtualFloppyDeviceBackingInfo.deviceName;
            cloned.dynamicProperty = virtualFloppyDeviceBackingInfo.dynamicProperty;
            cloned.dynamicType = virtualFloppyDeviceBackingInfo.dynamicType;
            return cloned;
        }

        /// <summary>
        /// The Vim50 remote floppy copy mirrors the Vim50 floppy device overload by adding
        /// useAutoDetect with its Specified flag.
        /// </summary>
        public static Vim50.VirtualFloppyRemoteDeviceBackingInfo Clone(this Vim50.VirtualFloppyRemoteDeviceBackingInfo virtualFloppyDeviceBackingInfo)
        {
            var cloned = new Vim50.VirtualFloppyRemoteDeviceBackingInfo();
            cloned.deviceName = virtualFloppyDeviceBackingInfo.deviceName;
            cloned.dynamicProperty = virtualFloppyDeviceBackingInfo.dynamicProperty;
            cloned.dynamicType = virtualFloppyDeviceBackingInfo.dynamicType;
            cloned.useAutoDetect = virtualFloppyDeviceBackingInfo.useAutoDetect;
            cloned.useAutoDetectSpecified = virtualFloppyDeviceBackingInfo.useAutoDetectSpecified;
            return cloned;
        }

        /// <summary>
        /// Copies a Vim20 parallel port backing that uses a host device: the device name and the
        /// two dynamic members only.
        /// </summary>
        public static Vim20.VirtualParallelPortDeviceBackingInfo Clone(this Vim20.VirtualParallelPortDeviceBackingInfo virtualParallelPortDeviceBackingInfo)
        {
            var cloned = new Vim20.VirtualParallelPortDeviceBackingInfo();
            cloned.deviceName = virtualParallelPortDeviceBackingInfo.deviceName;
            cloned.dynamicProperty = virtualParallelPortDeviceBackingInfo.dynamicProperty;
            cloned.dynamicType = virtualParallelPortDeviceBackingInfo.dynamicType;
            return cloned;
        }

        /// <summary>
        /// Vim40 parallel port device copy, identical in fields to the Vim20 overload.
        /// </summary>
        public static Vim40.VirtualParallelPortDeviceBackingInfo Clone(this Vim40.VirtualParallelPortDeviceBackingInfo virtualParallelPortDeviceBackingInfo)
        {
            var cloned = new Vim40.VirtualParallelPortDeviceBackingInfo();
            cloned.deviceName = virtualParallelPortDeviceBackingInfo.deviceName;
            cloned.dynamicProperty = virtualParallelPortDeviceBackingInfo.dynamicProperty;
            cloned.dynamicType = virtualParallelPortDeviceBackingInfo.dynamicType;
            return cloned;
        }

        /// <summary>
        /// The Vim50 parallel port device copy again adds the useAutoDetect pair on top of the
        /// three fields copied for earlier generations.
        /// </summary>
        public static Vim50.VirtualParallelPortDeviceBackingInfo Clone(this Vim50.VirtualParallelPortDeviceBackingInfo virtualParallelPortDeviceBackingInfo)
        {
            var cloned = new Vim50.VirtualParallelPortDeviceBackingInfo();
            cloned.deviceName = virtualParallelPortDeviceBackingInfo.deviceName;
            cloned.dynamicProperty = virtualParallelPortDeviceBackingInfo.dynamicProperty;
            cloned.dynamicType = virtualParallelPortDeviceBackingInfo.dynamicType;
            cloned.useAutoDetect = virtualParallelPortDeviceBackingInfo.useAutoDetect;
            cloned.useAutoDetectSpecified = virtualParallelPortDeviceBackingInfo.useAutoDetectSpecified;
            return cloned;
        }

        /// <summary>
        /// Copies a Vim20 file-based parallel port backing, taking datastore and fileName alongside
        /// the dynamic members, in the same shape as the floppy image overloads.
        /// </summary>
        public static Vim20.VirtualParallelPortFileBackingInfo Clone(this Vim20.VirtualParallelPortFileBackingInfo virtualParallelPortFileBackingInfo)
        {
            var cloned = new Vim20.VirtualParallelPortFileBackingInfo();
            cloned.dynamicProperty = virtualParallelPortFileBackingInfo.dynamicProperty;
            cloned.dynamicType = virtualParallelPortFileBackingInfo.dynamicType;
            cloned.datastore = virtualParallelPortFileBackingInfo.datastore;
            cloned.fileName = virtualParallelPortFileBackingInfo.fileName;
            return cloned;
        }
    }
}
