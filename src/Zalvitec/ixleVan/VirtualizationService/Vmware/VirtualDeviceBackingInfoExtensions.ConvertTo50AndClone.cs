/*
 * Maps a backing-info object, known only by its base type, to the handler written for its concrete
 * type. It does this for two jobs: converting the Vim20 or Vim40 object model into the Vim50 one,
 * and copying a Vim20 object within its own model. Each of the three entry points is an extension
 * method that walks a fixed chain of `is` tests, casts on the first match, and returns unchanged
 * the result of the same-named overload that takes that concrete type. The methods hold no state
 * and need no call order. An object matching none of the tests ends in a
 * VirtualDeviceBackingInfoException carrying its type's full name, so supporting a new backing
 * type means adding both a test here and an overload for it.
 */
namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
    public static partial class VirtualDeviceBackingInfoExtensions
    {
        /// <summary>
        /// Entry point for Vim20 objects. The declared result is the Vim50 base class, so whatever
        /// the concrete overload builds comes back as that base type, and callers must test or cast
        /// it to reach subtype members.
        /// </summary>
        public static Zalvitec.Vmware.Vim50.VirtualDeviceBackingInfo ConvertTo50(this Zalvitec.Vmware.Vim20.VirtualDeviceBackingInfo virtualDeviceBackingInfo)
        {
            // Tests run top to bottom, and `is` also succeeds for subclasses, so the first listed
            // type that an object is or derives from picks the handler. If a listed type inherited
            // from one tested earlier, its own branch would never run, so new checks must be
            // placed with that in mind.
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim20.VirtualCdromAtapiBackingInfo)
            {
                // The cast is what makes the compiler bind to the concrete-type overload. Passing
                // the argument as the base type would bind back to this very method and recurse
                // until the stack overflows. The same holds for every branch in all three methods.
                return ConvertTo50((Zalvitec.Vmware.Vim20.VirtualCdromAtapiBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim20.VirtualCdromIsoBackingInfo)
            {
                return ConvertTo50((Zalvitec.Vmware.Vim20.VirtualCdromIsoBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim20.VirtualCdromPassthroughBackingInfo)
            {
                return ConvertTo50((Zalvitec.Vmware.Vim20.VirtualCdromPassthroughBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim20.VirtualCdromRemoteAtapiBackingInfo)
            {
                return ConvertTo50((Zalvitec.Vmware.Vim20.VirtualCdromRemoteAtapiBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim20.VirtualCdromRemotePassthroughBackingInfo)
            {
                return ConvertTo50((Zalvitec.Vmware.Vim20.VirtualCdromRemotePassthroughBackingInfo)virtualDeviceBackingInfo);
            }
            // Disk backings begin here. The flat, partitioned raw, raw-disk mapping, raw and
            // sparse variants each get their own branch, even where two names differ only in a
            // version suffix, because each has its own overload.
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim20.VirtualDiskFlatVer1BackingInfo)
            {
                return ConvertTo50((Zalvitec.Vmware.Vim20.VirtualDiskFlatVer1BackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim20.VirtualDiskFlatVer2BackingInfo)
            {
                return ConvertTo50((Zalvitec.Vmware.Vim20.VirtualDiskFlatVer2BackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim20.VirtualDiskPartitionedRawDiskVer2BackingInfo)
            {
                return ConvertTo50((Zalvitec.Vmware.Vim20.VirtualDiskPartitionedRawDiskVer2BackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim20.VirtualDiskRawDiskMappingVer1BackingInfo)
            {
                return ConvertTo50((Zalvitec.Vmware.Vim20.VirtualDiskRawDiskMappingVer1BackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim20.VirtualDiskRawDiskVer2BackingInfo)
            {
                return ConvertTo50((Zalvitec.Vmware.Vim20.VirtualDiskRawDiskVer2BackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim20.VirtualDiskSparseVer1BackingInfo)
            {
                return ConvertTo50((Zalvitec.Vmware.Vim20.VirtualDiskSparseVer1BackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim20.VirtualDiskSparseVer2BackingInfo)
            {
                return ConvertTo50((Zalvitec.Vmware.Vim20.VirtualDiskSparseVer2BackingInfo)virtualDeviceBackingInfo);
            }
            // Two network backing types are handled for Vim20 input; the Vim40 chain below tests
            // for one more.
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim20.VirtualEthernetCardLegacyNetworkBackingInfo)
            {
                return ConvertTo50((Zalvitec.Vmware.Vim20.VirtualEthernetCardLegacyNetworkBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim20.VirtualEthernetCardNetworkBackingInfo)
            {
                return ConvertTo50((Zalvitec.Vmware.Vim20.VirtualEthernetCardNetworkBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim20.VirtualFloppyDeviceBackingInfo)
            {
                return ConvertTo50((Zalvitec.Vmware.Vim20.VirtualFloppyDeviceBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim20.VirtualFloppyImageBackingInfo)
            {
                return ConvertTo50((Zalvitec.Vmware.Vim20.VirtualFloppyImageBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim20.VirtualFloppyRemoteDeviceBackingInfo)
            {
                return ConvertTo50((Zalvitec.Vmware.Vim20.VirtualFloppyRemoteDeviceBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim20.VirtualParallelPortDeviceBackingInfo)
            {
                return ConvertTo50((Zalvitec.Vmware.Vim20.VirtualParallelPortDeviceBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim20.VirtualParallelPortFileBackingInfo)
            {
                return ConvertTo50((Zalvitec.Vmware.Vim20.VirtualParallelPortFileBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim20.VirtualPointingDeviceDeviceBackingInfo)
            {
                return ConvertTo50((Zalvitec.Vmware.Vim20.VirtualPointingDeviceDeviceBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim20.VirtualSCSIPassthroughDeviceBackingInfo)
            {
                return ConvertTo50((Zalvitec.Vmware.Vim20.VirtualSCSIPassthroughDeviceBackingInfo)virtualDeviceBackingInfo);
            }
            // Serial port backings come in three forms here: device, file and pipe, each sent to
            // its own overload. The floppy and parallel port groups above follow the same pattern
            // with their own device, image, file or remote variants.
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim20.VirtualSerialPortDeviceBackingInfo)
            {
                return ConvertTo50((Zalvitec.Vmware.Vim20.VirtualSerialPortDeviceBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim20.VirtualSerialPortFileBackingInfo)
            {
                return ConvertTo50((Zalvitec.Vmware.Vim20.VirtualSerialPortFileBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim20.VirtualSerialPortPipeBackingInfo)
            {
                return ConvertTo50((Zalvitec.Vmware.Vim20.VirtualSerialPortPipeBackingInfo)virtualDeviceBackingInfo);
            }
            // The sound card test is the last one; any object not matched by this point goes to
            // the exception below.
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim20.VirtualSoundCardDeviceBackingInfo)
            {
                return ConvertTo50((Zalvitec.Vmware.Vim20.VirtualSoundCardDeviceBackingInfo)virtualDeviceBackingInfo);
            }
            // Reached when no test matched, and also for a null argument. Because `is` is false
            // for null, a null argument falls through every branch, and the GetType call here
            // throws NullReferenceException instead of the facade exception. For an unlisted
            // subtype, the exception receives the runtime type's full name, which identifies the
            // concrete type that had no branch.
            throw new Zalvitec.ixleVan.Exceptions.Facade.VirtualDeviceBackingInfoException(virtualDeviceBackingInfo.GetType().FullName);
        }

        /// <summary>
        /// Same dispatch for Vim40 objects, also producing the Vim50 base type. The chain lists the
        /// same types in the same order as the Vim20 converter plus one more, so the first-match
        /// ordering rule applies here too.
        /// </summary>
        public static Zalvitec.Vmware.Vim50.VirtualDeviceBackingInfo ConvertTo50(this Zalvitec.Vmware.Vim40.VirtualDeviceBackingInfo virtualDeviceBackingInfo)
        {
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim40.VirtualCdromAtapiBackingInfo)
            {
                return ConvertTo50((Zalvitec.Vmware.Vim40.VirtualCdromAtapiBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim40.VirtualCdromIsoBackingInfo)
            {
                return ConvertTo50((Zalvitec.Vmware.Vim40.VirtualCdromIsoBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim40.VirtualCdromPassthroughBackingInfo)
            {
                return ConvertTo50((Zalvitec.Vmware.Vim40.VirtualCdromPassthroughBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim40.VirtualCdromRemoteAtapiBackingInfo)
            {
                return ConvertTo50((Zalvitec.Vmware.Vim40.VirtualCdromRemoteAtapiBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim40.VirtualCdromRemotePassthroughBackingInfo)
            {
                return ConvertTo50((Zalvitec.Vmware.Vim40.VirtualCdromRemotePassthroughBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim40.VirtualDiskFlatVer1BackingInfo)
            {
                return ConvertTo50((Zalvitec.Vmware.Vim40.VirtualDiskFlatVer1BackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim40.VirtualDiskFlatVer2BackingInfo)
            {
                return ConvertTo50((Zalvitec.Vmware.Vim40.VirtualDiskFlatVer2BackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim40.VirtualDiskPartitionedRawDiskVer2BackingInfo)
            {
                return ConvertTo50((Zalvitec.Vmware.Vim40.VirtualDiskPartitionedRawDiskVer2BackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim40.VirtualDiskRawDiskMappingVer1BackingInfo)
            {
                return ConvertTo50((Zalvitec.Vmware.Vim40.VirtualDiskRawDiskMappingVer1BackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim40.VirtualDiskRawDiskVer2BackingInfo)
            {
                return ConvertTo50((Zalvitec.Vmware.Vim40.VirtualDiskRawDiskVer2BackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim40.VirtualDiskSparseVer1BackingInfo)
            {
                return ConvertTo50((Zalvitec.Vmware.Vim40.VirtualDiskSparseVer1BackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim40.VirtualDiskSparseVer2BackingInfo)
            {
                return ConvertTo50((Zalvitec.Vmware.Vim40.VirtualDiskSparseVer2BackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim40.VirtualEthernetCardLegacyNetworkBackingInfo)
            {
                return ConvertTo50((Zalvitec.Vmware.Vim40.VirtualEthernetCardLegacyNetworkBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim40.VirtualEthernetCardNetworkBackingInfo)
            {
                return ConvertTo50((Zalvitec.Vmware.Vim40.VirtualEthernetCardNetworkBackingInfo)virtualDeviceBackingInfo);
            }
            // This test appears only in this chain. Neither Vim20 method tests for a distributed
            // virtual port backing, so in this file it is the one kind handled for Vim40 input
            // alone.
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim40.VirtualEthernetCardDistributedVirtualPortBackingInfo)
            {
                return ConvertTo50((Zalvitec.Vmware.Vim40.VirtualEthernetCardDistributedVirtualPortBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim40.VirtualFloppyDeviceBackingInfo)
            {
                return ConvertTo50((Zalvitec.Vmware.Vim40.VirtualFloppyDeviceBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim40.VirtualFloppyImageBackingInfo)
            {
                return ConvertTo50((Zalvitec.Vmware.Vim40.VirtualFloppyImageBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim40.VirtualFloppyRemoteDeviceBackingInfo)
            {
                return ConvertTo50((Zalvitec.Vmware.Vim40.VirtualFloppyRemoteDeviceBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim40.VirtualParallelPortDeviceBackingInfo)
            {
                return ConvertTo50((Zalvitec.Vmware.Vim40.VirtualParallelPortDeviceBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim40.VirtualParallelPortFileBackingInfo)
            {
                return ConvertTo50((Zalvitec.Vmware.Vim40.VirtualParallelPortFileBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim40.VirtualPointingDeviceDeviceBackingInfo)
            {
                return ConvertTo50((Zalvitec.Vmware.Vim40.VirtualPointingDeviceDeviceBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim40.VirtualSCSIPassthroughDeviceBackingInfo)
            {
                return ConvertTo50((Zalvitec.Vmware.Vim40.VirtualSCSIPassthroughDeviceBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim40.VirtualSerialPortDeviceBackingInfo)
            {
                return ConvertTo50((Zalvitec.Vmware.Vim40.VirtualSerialPortDeviceBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim40.VirtualSerialPortFileBackingInfo)
            {
                return ConvertTo50((Zalvitec.Vmware.Vim40.VirtualSerialPortFileBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim40.VirtualSerialPortPipeBackingInfo)
            {
                return ConvertTo50((Zalvitec.Vmware.Vim40.VirtualSerialPortPipeBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim40.VirtualSoundCardDeviceBackingInfo)
            {
                return ConvertTo50((Zalvitec.Vmware.Vim40.VirtualSoundCardDeviceBackingInfo)virtualDeviceBackingInfo);
            }
            // As in the Vim20 converter, a null argument reaches this line and fails in GetType
            // with a NullReferenceException; an unlisted Vim40 subtype gets the facade exception
            // naming its full type.
            throw new Zalvitec.ixleVan.Exceptions.Facade.VirtualDeviceBackingInfoException(virtualDeviceBackingInfo.GetType().FullName);
        }

        /// <summary>
        /// Copies a Vim20 backing by dispatching to the concrete Clone overload. Unlike the
        /// converters, the declared result stays in the Vim20 model as its base type. Whether the
        /// copy is deep or shallow is decided by each concrete overload, not here.
        /// </summary>
        public static Zalvitec.Vmware.Vim20.VirtualDeviceBackingInfo Clone(this Zalvitec.Vmware.Vim20.VirtualDeviceBackingInfo virtualDeviceBackingInfo)
        {
            // The type list and order match the Vim20 converter branch for branch. A type added to
            // one chain but not the other would convert but not clone, or the reverse, so the two
            // lists need to be kept in step.
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim20.VirtualCdromAtapiBackingInfo)
            {
                return Clone((Zalvitec.Vmware.Vim20.VirtualCdromAtapiBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim20.VirtualCdromIsoBackingInfo)
            {
                return Clone((Zalvitec.Vmware.Vim20.VirtualCdromIsoBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim20.VirtualCdromPassthroughBackingInfo)
            {
                return Clone((Zalvitec.Vmware.Vim20.VirtualCdromPassthroughBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim20.VirtualCdromRemoteAtapiBackingInfo)
            {
                return Clone((Zalvitec.Vmware.Vim20.VirtualCdromRemoteAtapiBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim20.VirtualCdromRemotePassthroughBackingInfo)
            {
                return Clone((Zalvitec.Vmware.Vim20.VirtualCdromRemotePassthroughBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim20.VirtualDiskFlatVer1BackingInfo)
            {
                return Clone((Zalvitec.Vmware.Vim20.VirtualDiskFlatVer1BackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim20.VirtualDiskFlatVer2BackingInfo)
            {
                return Clone((Zalvitec.Vmware.Vim20.VirtualDiskFlatVer2BackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim20.VirtualDiskPartitionedRawDiskVer2BackingInfo)
            {
                return Clone((Zalvitec.Vmware.Vim20.VirtualDiskPartitionedRawDiskVer2BackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim20.VirtualDiskRawDiskMappingVer1BackingInfo)
            {
                return Clone((Zalvitec.Vmware.Vim20.VirtualDiskRawDiskMappingVer1BackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim20.VirtualDiskRawDiskVer2BackingInfo)
            {
                return Clone((Zalvitec.Vmware.Vim20.VirtualDiskRawDiskVer2BackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim20.VirtualDiskSparseVer1BackingInfo)
            {
                return Clone((Zalvitec.Vmware.Vim20.VirtualDiskSparseVer1BackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim20.VirtualDiskSparseVer2BackingInfo)
            {
                return Clone((Zalvitec.Vmware.Vim20.VirtualDiskSparseVer2BackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim20.VirtualEthernetCardLegacyNetworkBackingInfo)
            {
                return Clone((Zalvitec.Vmware.Vim20.VirtualEthernetCardLegacyNetworkBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim20.VirtualEthernetCardNetworkBackingInfo)
            {
                return Clone((Zalvitec.Vmware.Vim20.VirtualEthernetCardNetworkBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim20.VirtualFloppyDeviceBackingInfo)
            {
                return Clone((Zalvitec.Vmware.Vim20.VirtualFloppyDeviceBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim20.VirtualFloppyImageBackingInfo)
            {
                return Clone((Zalvitec.Vmware.Vim20.VirtualFloppyImageBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim20.VirtualFloppyRemoteDeviceBackingInfo)
            {
                return Clone((Zalvitec.Vmware.Vim20.VirtualFloppyRemoteDeviceBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim20.VirtualParallelPortDeviceBackingInfo)
            {
                return Clone((Zalvitec.Vmware.Vim20.VirtualParallelPortDeviceBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim20.VirtualParallelPortFileBackingInfo)
            {
                return Clone((Zalvitec.Vmware.Vim20.VirtualParallelPortFileBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim20.VirtualPointingDeviceDeviceBackingInfo)
            {
                return Clone((Zalvitec.Vmware.Vim20.VirtualPointingDeviceDeviceBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim20.VirtualSCSIPassthroughDeviceBackingInfo)
            {
                return Clone((Zalvitec.Vmware.Vim20.VirtualSCSIPassthroughDeviceBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim20.VirtualSerialPortDeviceBackingInfo)
            {
                return Clone((Zalvitec.Vmware.Vim20.VirtualSerialPortDeviceBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim20.VirtualSerialPortFileBackingInfo)
            {
                return Clone((Zalvitec.Vmware.Vim20.VirtualSerialPortFileBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim20.VirtualSerialPortPipeBackingInfo)
            {
                return Clone((Zalvitec.Vmware.Vim20.VirtualSerialPortPipeBackingInfo)virtualDeviceBackingInfo);
            }
            if (virtualDeviceBackingInfo is Zalvitec.Vmware.Vim20.VirtualSoundCardDeviceBackingInfo)
            {
                return Clone((Zalvitec.Vmware.Vim20.VirtualSoundCardDeviceBackingInfo)virtualDeviceBackingInfo);
            }
            // Null handling matches the converters: a null argument falls through every test, and
            // GetType throws NullReferenceException. An unlisted concrete type gets the facade
            // exception with its full type name, and no partial copy is returned.
            throw new Zalvitec.ixleVan.Exceptions.Facade.VirtualDeviceBackingInfoException(virtualDeviceBackingInfo.GetType().FullName);

        }
    }
}
