/*
 * Converts a device backing object from one Vim namespace to the matching type in another: Vim50
 * down to Vim20, Vim20 up to Vim40, and Vim50 straight to Vim40. Each public extension method is a
 * dispatcher. It tests the runtime type against a chain of concrete backing classes and passes the
 * cast object to the type-specific overload of the same name, which builds the target object.
 * Backing kinds that a dispatcher recognises but will not map raise
 * VirtualDeviceBackingInfoNotSupportedException, and any other type raises
 * VirtualDeviceBackingInfoException. The methods keep no state and can be called in any order.
 */
using Zalvitec.ixleVan.Exceptions.Facade;
using Vim20 = Zalvitec.Vmware.Vim20;
using Vim40 = Zalvitec.Vmware.Vim40;
using Vim50 = Zalvitec.Vmware.Vim50;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
    public static partial class VirtualDeviceBackingInfoExtensions
    {
        /// <summary>
        /// Converts a Vim50 backing to its Vim20 counterpart. The result is typed as the Vim20 base
        /// class, so callers that need a concrete backing must cast it. Each branch casts before
        /// the call so that overload resolution chooses, at compile time, the overload that takes
        /// the concrete type; the runtime test only guards that cast. A branch whose cast had no
        /// matching overload would bind back to this method and recurse without end.
        /// </summary>
        public static Vim20.VirtualDeviceBackingInfo ConvertTo20(this Vim50.VirtualDeviceBackingInfo virtualDeviceBackingInfo)
        {
            // The checks run from top to bottom, and `is` also matches derived classes, so the
            // first matching check decides. If a listed backing class derived from one listed
            // earlier, its own branch would never run, so a new branch must go above any base
            // class it extends. A null argument fails every check and reaches the final throw,
            // where GetType() raises a NullReferenceException instead of the conversion exception.
            if (virtualDeviceBackingInfo is Vim50.VirtualCdromAtapiBackingInfo)
            {
                // This explicit cast cannot fail, because the `is` test just above has already
                // confirmed the runtime type; the cast exists only to steer overload resolution.
                return ConvertTo20((Vim50.VirtualCdromAtapiBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim50.VirtualCdromIsoBackingInfo)
            {
                return ConvertTo20((Vim50.VirtualCdromIsoBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim50.VirtualCdromPassthroughBackingInfo)
            {
                return ConvertTo20((Vim50.VirtualCdromPassthroughBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim50.VirtualCdromRemoteAtapiBackingInfo)
            {
                return ConvertTo20((Vim50.VirtualCdromRemoteAtapiBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim50.VirtualCdromRemotePassthroughBackingInfo)
            {
                return ConvertTo20((Vim50.VirtualCdromRemotePassthroughBackingInfo)virtualDeviceBackingInfo);
            }
            // The disk backings come next. The flat, raw and sparse variants are separate classes,
            // and each has its own overload, so each variant needs its own branch.
            if (virtualDeviceBackingInfo is Vim50.VirtualDiskFlatVer1BackingInfo)
            {
                return ConvertTo20((Vim50.VirtualDiskFlatVer1BackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim50.VirtualDiskFlatVer2BackingInfo)
            {
                return ConvertTo20((Vim50.VirtualDiskFlatVer2BackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim50.VirtualDiskPartitionedRawDiskVer2BackingInfo)
            {
                return ConvertTo20((Vim50.VirtualDiskPartitionedRawDiskVer2BackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim50.VirtualDiskRawDiskMappingVer1BackingInfo)
            {
                return ConvertTo20((Vim50.VirtualDiskRawDiskMappingVer1BackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim50.VirtualDiskRawDiskVer2BackingInfo)
            {
                return ConvertTo20((Vim50.VirtualDiskRawDiskVer2BackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim50.VirtualDiskSparseVer1BackingInfo)
            {
                return ConvertTo20((Vim50.VirtualDiskSparseVer1BackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim50.VirtualDiskSparseVer2BackingInfo)
            {
                return ConvertTo20((Vim50.VirtualDiskSparseVer2BackingInfo)virtualDeviceBackingInfo);
            }
            // Distributed virtual port network backings get no Vim20 mapping here and are rejected
            // with the not-supported exception, which carries the full type name. ConvertTo40 for
            // Vim50 does convert them.
            if (virtualDeviceBackingInfo is Vim50.VirtualEthernetCardDistributedVirtualPortBackingInfo)
            {
                throw new VirtualDeviceBackingInfoNotSupportedException(virtualDeviceBackingInfo.GetType().FullName);
            }
            // The legacy network backing is tested before the plain network backing. This order
            // matters only if one of these classes derives from the other.
            if (virtualDeviceBackingInfo is Vim50.VirtualEthernetCardLegacyNetworkBackingInfo)
            {
                return ConvertTo20((Vim50.VirtualEthernetCardLegacyNetworkBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim50.VirtualEthernetCardNetworkBackingInfo)
            {
                return ConvertTo20((Vim50.VirtualEthernetCardNetworkBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim50.VirtualFloppyDeviceBackingInfo)
            {
                return ConvertTo20((Vim50.VirtualFloppyDeviceBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim50.VirtualFloppyImageBackingInfo)
            {
                return ConvertTo20((Vim50.VirtualFloppyImageBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim50.VirtualFloppyRemoteDeviceBackingInfo)
            {
                return ConvertTo20((Vim50.VirtualFloppyRemoteDeviceBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim50.VirtualParallelPortDeviceBackingInfo)
            {
                return ConvertTo20((Vim50.VirtualParallelPortDeviceBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim50.VirtualParallelPortFileBackingInfo)
            {
                return ConvertTo20((Vim50.VirtualParallelPortFileBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim50.VirtualPointingDeviceDeviceBackingInfo)
            {
                return ConvertTo20((Vim50.VirtualPointingDeviceDeviceBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim50.VirtualSCSIPassthroughDeviceBackingInfo)
            {
                return ConvertTo20((Vim50.VirtualSCSIPassthroughDeviceBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim50.VirtualSerialPortDeviceBackingInfo)
            {
                return ConvertTo20((Vim50.VirtualSerialPortDeviceBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim50.VirtualSerialPortFileBackingInfo)
            {
                return ConvertTo20((Vim50.VirtualSerialPortFileBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim50.VirtualSerialPortPipeBackingInfo)
            {
                return ConvertTo20((Vim50.VirtualSerialPortPipeBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim50.VirtualSoundCardDeviceBackingInfo)
            {
                return ConvertTo20((Vim50.VirtualSoundCardDeviceBackingInfo)virtualDeviceBackingInfo);
            }
            // PCI passthrough and USB backings are rejected in the same way as the distributed
            // port backing. A caller can therefore tell a known but unmappable kind
            // (VirtualDeviceBackingInfoNotSupportedException) from an unrecognised one
            // (VirtualDeviceBackingInfoException).
            if (virtualDeviceBackingInfo is Vim50.VirtualPCIPassthroughDeviceBackingInfo)
            {
                throw new VirtualDeviceBackingInfoNotSupportedException(virtualDeviceBackingInfo.GetType().FullName);
            }
            if (virtualDeviceBackingInfo is Vim50.VirtualUSBUSBBackingInfo)
            {
                throw new VirtualDeviceBackingInfoNotSupportedException(virtualDeviceBackingInfo.GetType().FullName);
            }
            // Any runtime type that matched none of the checks ends here. The exception receives
            // the type's full name, so the message names the concrete class rather than the
            // declared base type.
            throw new VirtualDeviceBackingInfoException(virtualDeviceBackingInfo.GetType().FullName);
        }

        /// <summary>
        /// Converts a Vim20 backing up to Vim40. Its chain lists the same kinds the Vim50-to-Vim20
        /// dispatcher converts, but it has no checks for distributed port, PCI or USB backings. The
        /// only failure this method raises itself is therefore the general
        /// VirtualDeviceBackingInfoException.
        /// </summary>
        public static Vim40.VirtualDeviceBackingInfo ConvertTo40(this Vim20.VirtualDeviceBackingInfo virtualDeviceBackingInfo)
        {
            // As in ConvertTo20, the first match wins, and each cast selects an overload that
            // takes a Vim20 parameter. This method shares the name ConvertTo40 with the Vim50
            // dispatcher below, so the namespace of the cast decides which family of overloads the
            // call binds to.
            if (virtualDeviceBackingInfo is Vim20.VirtualCdromAtapiBackingInfo)
            {
                return ConvertTo40((Vim20.VirtualCdromAtapiBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim20.VirtualCdromIsoBackingInfo)
            {
                return ConvertTo40((Vim20.VirtualCdromIsoBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim20.VirtualCdromPassthroughBackingInfo)
            {
                return ConvertTo40((Vim20.VirtualCdromPassthroughBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim20.VirtualCdromRemoteAtapiBackingInfo)
            {
                return ConvertTo40((Vim20.VirtualCdromRemoteAtapiBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim20.VirtualCdromRemotePassthroughBackingInfo)
            {
                return ConvertTo40((Vim20.VirtualCdromRemotePassthroughBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim20.VirtualDiskFlatVer1BackingInfo)
            {
                return ConvertTo40((Vim20.VirtualDiskFlatVer1BackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim20.VirtualDiskFlatVer2BackingInfo)
            {
                return ConvertTo40((Vim20.VirtualDiskFlatVer2BackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim20.VirtualDiskPartitionedRawDiskVer2BackingInfo)
            {
                return ConvertTo40((Vim20.VirtualDiskPartitionedRawDiskVer2BackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim20.VirtualDiskRawDiskMappingVer1BackingInfo)
            {
                return ConvertTo40((Vim20.VirtualDiskRawDiskMappingVer1BackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim20.VirtualDiskRawDiskVer2BackingInfo)
            {
                return ConvertTo40((Vim20.VirtualDiskRawDiskVer2BackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim20.VirtualDiskSparseVer1BackingInfo)
            {
                return ConvertTo40((Vim20.VirtualDiskSparseVer1BackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim20.VirtualDiskSparseVer2BackingInfo)
            {
                return ConvertTo40((Vim20.VirtualDiskSparseVer2BackingInfo)virtualDeviceBackingInfo);
            }
            // Two network backing kinds are handled here. Any other network backing reaches the
            // final throw unless it derives from one of these two.
            if (virtualDeviceBackingInfo is Vim20.VirtualEthernetCardLegacyNetworkBackingInfo)
            {
                return ConvertTo40((Vim20.VirtualEthernetCardLegacyNetworkBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim20.VirtualEthernetCardNetworkBackingInfo)
            {
                return ConvertTo40((Vim20.VirtualEthernetCardNetworkBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim20.VirtualFloppyDeviceBackingInfo)
            {
                return ConvertTo40((Vim20.VirtualFloppyDeviceBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim20.VirtualFloppyImageBackingInfo)
            {
                return ConvertTo40((Vim20.VirtualFloppyImageBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim20.VirtualFloppyRemoteDeviceBackingInfo)
            {
                return ConvertTo40((Vim20.VirtualFloppyRemoteDeviceBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim20.VirtualParallelPortDeviceBackingInfo)
            {
                return ConvertTo40((Vim20.VirtualParallelPortDeviceBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim20.VirtualParallelPortFileBackingInfo)
            {
                return ConvertTo40((Vim20.VirtualParallelPortFileBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim20.VirtualPointingDeviceDeviceBackingInfo)
            {
                return ConvertTo40((Vim20.VirtualPointingDeviceDeviceBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim20.VirtualSCSIPassthroughDeviceBackingInfo)
            {
                return ConvertTo40((Vim20.VirtualSCSIPassthroughDeviceBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim20.VirtualSerialPortDeviceBackingInfo)
            {
                return ConvertTo40((Vim20.VirtualSerialPortDeviceBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim20.VirtualSerialPortFileBackingInfo)
            {
                return ConvertTo40((Vim20.VirtualSerialPortFileBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim20.VirtualSerialPortPipeBackingInfo)
            {
                return ConvertTo40((Vim20.VirtualSerialPortPipeBackingInfo)virtualDeviceBackingInfo);
            }
            // Sound card is the last recognised kind and only the throw follows it, so any new
            // kind must be added above this point.
            if (virtualDeviceBackingInfo is Vim20.VirtualSoundCardDeviceBackingInfo)
            {
                return ConvertTo40((Vim20.VirtualSoundCardDeviceBackingInfo)virtualDeviceBackingInfo);
            }
            // Null input takes the same path as in ConvertTo20: every `is` test fails, and
            // GetType() throws a NullReferenceException before the exception object is built.
            throw new VirtualDeviceBackingInfoException(virtualDeviceBackingInfo.GetType().FullName);
        }

        /// <summary>
        /// Converts a Vim50 backing directly to Vim40, without going through Vim20. It converts one
        /// kind that ConvertTo20 rejects, the distributed virtual port network backing. It has no
        /// checks for PCI passthrough or USB backings, so those reach the general exception rather
        /// than the not-supported one, unless they match an earlier check.
        /// </summary>
        public static Vim40.VirtualDeviceBackingInfo ConvertTo40(this Vim50.VirtualDeviceBackingInfo virtualDeviceBackingInfo)
        {
            // The same first-match rule applies here. Each test is paired with a cast whose static
            // type picks the overload that takes a Vim50 parameter and returns a Vim40 backing.
            if (virtualDeviceBackingInfo is Vim50.VirtualCdromAtapiBackingInfo)
            {
                return ConvertTo40((Vim50.VirtualCdromAtapiBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim50.VirtualCdromIsoBackingInfo)
            {
                return ConvertTo40((Vim50.VirtualCdromIsoBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim50.VirtualCdromPassthroughBackingInfo)
            {
                return ConvertTo40((Vim50.VirtualCdromPassthroughBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim50.VirtualCdromRemoteAtapiBackingInfo)
            {
                return ConvertTo40((Vim50.VirtualCdromRemoteAtapiBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim50.VirtualCdromRemotePassthroughBackingInfo)
            {
                return ConvertTo40((Vim50.VirtualCdromRemotePassthroughBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim50.VirtualDiskFlatVer1BackingInfo)
            {
                return ConvertTo40((Vim50.VirtualDiskFlatVer1BackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim50.VirtualDiskFlatVer2BackingInfo)
            {
                return ConvertTo40((Vim50.VirtualDiskFlatVer2BackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim50.VirtualDiskPartitionedRawDiskVer2BackingInfo)
            {
                return ConvertTo40((Vim50.VirtualDiskPartitionedRawDiskVer2BackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim50.VirtualDiskRawDiskMappingVer1BackingInfo)
            {
                return ConvertTo40((Vim50.VirtualDiskRawDiskMappingVer1BackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim50.VirtualDiskRawDiskVer2BackingInfo)
            {
                return ConvertTo40((Vim50.VirtualDiskRawDiskVer2BackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim50.VirtualDiskSparseVer1BackingInfo)
            {
                return ConvertTo40((Vim50.VirtualDiskSparseVer1BackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim50.VirtualDiskSparseVer2BackingInfo)
            {
                return ConvertTo40((Vim50.VirtualDiskSparseVer2BackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim50.VirtualEthernetCardLegacyNetworkBackingInfo)
            {
                return ConvertTo40((Vim50.VirtualEthernetCardLegacyNetworkBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim50.VirtualEthernetCardNetworkBackingInfo)
            {
                return ConvertTo40((Vim50.VirtualEthernetCardNetworkBackingInfo)virtualDeviceBackingInfo);
            }
            // Here the distributed port check comes after the other two network checks, whereas
            // ConvertTo20 tests it before them. The outcome is the same unless one of these
            // classes derives from another.
            if (virtualDeviceBackingInfo is Vim50.VirtualEthernetCardDistributedVirtualPortBackingInfo)
            {
                // This branch converts the distributed port backing, so a Vim50 object of this
                // kind can reach Vim40 even though the Vim20 route throws for it.
                return ConvertTo40((Vim50.VirtualEthernetCardDistributedVirtualPortBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim50.VirtualFloppyDeviceBackingInfo)
            {
                return ConvertTo40((Vim50.VirtualFloppyDeviceBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim50.VirtualFloppyImageBackingInfo)
            {
                return ConvertTo40((Vim50.VirtualFloppyImageBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim50.VirtualFloppyRemoteDeviceBackingInfo)
            {
                return ConvertTo40((Vim50.VirtualFloppyRemoteDeviceBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim50.VirtualParallelPortDeviceBackingInfo)
            {
                return ConvertTo40((Vim50.VirtualParallelPortDeviceBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim50.VirtualParallelPortFileBackingInfo)
            {
                return ConvertTo40((Vim50.VirtualParallelPortFileBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim50.VirtualPointingDeviceDeviceBackingInfo)
            {
                return ConvertTo40((Vim50.VirtualPointingDeviceDeviceBackingInfo)virtualDeviceBackingInfo);
            }
            // SCSI passthrough is converted here as in the other two dispatchers. PCI passthrough
            // has no branch in this chain at all.
            if (virtualDeviceBackingInfo is Vim50.VirtualSCSIPassthroughDeviceBackingInfo)
            {
                return ConvertTo40((Vim50.VirtualSCSIPassthroughDeviceBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim50.VirtualSerialPortDeviceBackingInfo)
            {
                return ConvertTo40((Vim50.VirtualSerialPortDeviceBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim50.VirtualSerialPortFileBackingInfo)
            {
                return ConvertTo40((Vim50.VirtualSerialPortFileBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Vim50.VirtualSerialPortPipeBackingInfo)
            {
                return ConvertTo40((Vim50.VirtualSerialPortPipeBackingInfo)virtualDeviceBackingInfo);
            }
            // Sound card is again the last recognised kind, so any new Vim50 kind belongs above
            // this branch and above any base class it extends.
            if (virtualDeviceBackingInfo is Vim50.VirtualSoundCardDeviceBackingInfo)
            {
                return ConvertTo40((Vim50.VirtualSoundCardDeviceBackingInfo)virtualDeviceBackingInfo);
            }
            // Unmatched non-null types end here with the full runtime type name. This throw must
            // stay last so that every recognised branch is tried first.
            throw new VirtualDeviceBackingInfoException(virtualDeviceBackingInfo.GetType().FullName);
        }
    }
}
