/*
 * Switches on the runtime type of backing objects from three API namespaces, aliased Vim20, Vim40
 * and Vim50. Each CreateNew overload checks the concrete type of a backing object and returns a
 * newly built, empty object of that same type in the same namespace, so a caller gets a blank
 * instance of the right subclass without knowing it at compile time. ConvertTo20 takes a Vim40
 * backing object and passes it, by its concrete type, to a type-specific ConvertTo20 overload that
 * yields a Vim20 backing object. The methods share no state and only differ in which types they
 * list. A type no chain recognizes ends in a VirtualDeviceBackingInfoException carrying the type's
 * full name, while ConvertTo20 throws a separate not-supported exception for Vim40 types it
 * recognizes but rejects.
 */
namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
    #region Namespaces

    using Vim20 = Zalvitec.Vmware.Vim20;
    using Vim40 = Zalvitec.Vmware.Vim40;
    using Vim50 = Zalvitec.Vmware.Vim50;
    using Zalvitec.ixleVan.Exceptions.Facade;

    #endregion

    #region VirtualDeviceBackingInfoExtensions

    public static partial class VirtualDeviceBackingInfoExtensions
    {
        #region Methods

        /// <summary>
        /// Walks a chain of 25 type tests and returns a default-constructed object of the first
        /// listed Vim20 type the argument is an instance of. Nothing is copied from the argument,
        /// so the caller must fill in the new object. Unlike the Vim40 and Vim50 chains, this one
        /// has no branch named for distributed virtual port Ethernet, PCI passthrough or USB
        /// backings.
        /// </summary>
        public static Vim20.VirtualDeviceBackingInfo CreateNew(this Vim20.VirtualDeviceBackingInfo virtualDeviceBackingInfo)
        {
            // Each test uses 'is', which also holds for subclasses of the tested type, so the
            // first matching branch wins. If one listed type ever derives from another, the
            // derived type must be tested first or it will be recreated as its base type. A null
            // argument passes none of the tests.
            if (virtualDeviceBackingInfo is Vim20.VirtualCdromAtapiBackingInfo)
            {
                return new Vim20.VirtualCdromAtapiBackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim20.VirtualCdromIsoBackingInfo)
            {
                return new Vim20.VirtualCdromIsoBackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim20.VirtualCdromPassthroughBackingInfo)
            {
                return new Vim20.VirtualCdromPassthroughBackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim20.VirtualCdromRemoteAtapiBackingInfo)
            {
                return new Vim20.VirtualCdromRemoteAtapiBackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim20.VirtualCdromRemotePassthroughBackingInfo)
            {
                return new Vim20.VirtualCdromRemotePassthroughBackingInfo();
            }

            // Disk backings are listed per format and version, flat, partitioned raw, raw mapping,
            // raw and sparse. A Ver1 input is caught by its own branch and recreated as Ver1
            // rather than as the Ver2 type tested later.
            if (virtualDeviceBackingInfo is Vim20.VirtualDiskFlatVer1BackingInfo)
            {
                return new Vim20.VirtualDiskFlatVer1BackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim20.VirtualDiskFlatVer2BackingInfo)
            {
                return new Vim20.VirtualDiskFlatVer2BackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim20.VirtualDiskPartitionedRawDiskVer2BackingInfo)
            {
                return new Vim20.VirtualDiskPartitionedRawDiskVer2BackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim20.VirtualDiskRawDiskMappingVer1BackingInfo)
            {
                return new Vim20.VirtualDiskRawDiskMappingVer1BackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim20.VirtualDiskRawDiskVer2BackingInfo)
            {
                return new Vim20.VirtualDiskRawDiskVer2BackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim20.VirtualDiskSparseVer1BackingInfo)
            {
                return new Vim20.VirtualDiskSparseVer1BackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim20.VirtualDiskSparseVer2BackingInfo)
            {
                return new Vim20.VirtualDiskSparseVer2BackingInfo();
            }

            // Only the legacy and plain network Ethernet branches appear in the Vim20 chain; the
            // Vim40 and Vim50 chains add a distributed virtual port branch just ahead of these
            // two.
            if (virtualDeviceBackingInfo is Vim20.VirtualEthernetCardLegacyNetworkBackingInfo)
            {
                return new Vim20.VirtualEthernetCardLegacyNetworkBackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim20.VirtualEthernetCardNetworkBackingInfo)
            {
                return new Vim20.VirtualEthernetCardNetworkBackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim20.VirtualFloppyDeviceBackingInfo)
            {
                return new Vim20.VirtualFloppyDeviceBackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim20.VirtualFloppyImageBackingInfo)
            {
                return new Vim20.VirtualFloppyImageBackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim20.VirtualFloppyRemoteDeviceBackingInfo)
            {
                return new Vim20.VirtualFloppyRemoteDeviceBackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim20.VirtualParallelPortDeviceBackingInfo)
            {
                return new Vim20.VirtualParallelPortDeviceBackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim20.VirtualParallelPortFileBackingInfo)
            {
                return new Vim20.VirtualParallelPortFileBackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim20.VirtualPointingDeviceDeviceBackingInfo)
            {
                return new Vim20.VirtualPointingDeviceDeviceBackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim20.VirtualSCSIPassthroughDeviceBackingInfo)
            {
                return new Vim20.VirtualSCSIPassthroughDeviceBackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim20.VirtualSerialPortDeviceBackingInfo)
            {
                return new Vim20.VirtualSerialPortDeviceBackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim20.VirtualSerialPortFileBackingInfo)
            {
                return new Vim20.VirtualSerialPortFileBackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim20.VirtualSerialPortPipeBackingInfo)
            {
                return new Vim20.VirtualSerialPortPipeBackingInfo();
            }

            // Sound card is the last Vim20 branch; any runtime type that gets past it is handled
            // as unknown.
            if (virtualDeviceBackingInfo is Vim20.VirtualSoundCardDeviceBackingInfo)
            {
                return new Vim20.VirtualSoundCardDeviceBackingInfo();
            }

            // Reached for any runtime type with no branch above, and the exception gets that
            // type's namespace-qualified full name. For a null argument, GetType() is called on
            // null, so a NullReferenceException is thrown here instead of
            // VirtualDeviceBackingInfoException.
            throw new VirtualDeviceBackingInfoException(virtualDeviceBackingInfo.GetType().FullName);
        }

        /// <summary>
        /// Same pattern as the Vim20 overload but over 28 Vim40 types: the 25 Vim20 names plus
        /// distributed virtual port Ethernet, PCI passthrough and USB backings. The result is again
        /// a blank object of the input's concrete type and stays in the Vim40 namespace.
        /// </summary>
        public static Vim40.VirtualDeviceBackingInfo CreateNew(this Vim40.VirtualDeviceBackingInfo virtualDeviceBackingInfo)
        {
            if (virtualDeviceBackingInfo is Vim40.VirtualCdromAtapiBackingInfo)
            {
                return new Vim40.VirtualCdromAtapiBackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim40.VirtualCdromIsoBackingInfo)
            {
                return new Vim40.VirtualCdromIsoBackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim40.VirtualCdromPassthroughBackingInfo)
            {
                return new Vim40.VirtualCdromPassthroughBackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim40.VirtualCdromRemoteAtapiBackingInfo)
            {
                return new Vim40.VirtualCdromRemoteAtapiBackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim40.VirtualCdromRemotePassthroughBackingInfo)
            {
                return new Vim40.VirtualCdromRemotePassthroughBackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim40.VirtualDiskFlatVer1BackingInfo)
            {
                return new Vim40.VirtualDiskFlatVer1BackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim40.VirtualDiskFlatVer2BackingInfo)
            {
                return new Vim40.VirtualDiskFlatVer2BackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim40.VirtualDiskPartitionedRawDiskVer2BackingInfo)
            {
                return new Vim40.VirtualDiskPartitionedRawDiskVer2BackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim40.VirtualDiskRawDiskMappingVer1BackingInfo)
            {
                return new Vim40.VirtualDiskRawDiskMappingVer1BackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim40.VirtualDiskRawDiskVer2BackingInfo)
            {
                return new Vim40.VirtualDiskRawDiskVer2BackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim40.VirtualDiskSparseVer1BackingInfo)
            {
                return new Vim40.VirtualDiskSparseVer1BackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim40.VirtualDiskSparseVer2BackingInfo)
            {
                return new Vim40.VirtualDiskSparseVer2BackingInfo();
            }

            // This branch precedes the legacy and plain network branches; that order only matters
            // if one of these Ethernet backing types derives from another.
            if (virtualDeviceBackingInfo is Vim40.VirtualEthernetCardDistributedVirtualPortBackingInfo)
            {
                return new Vim40.VirtualEthernetCardDistributedVirtualPortBackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim40.VirtualEthernetCardLegacyNetworkBackingInfo)
            {
                return new Vim40.VirtualEthernetCardLegacyNetworkBackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim40.VirtualEthernetCardNetworkBackingInfo)
            {
                return new Vim40.VirtualEthernetCardNetworkBackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim40.VirtualFloppyDeviceBackingInfo)
            {
                return new Vim40.VirtualFloppyDeviceBackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim40.VirtualFloppyImageBackingInfo)
            {
                return new Vim40.VirtualFloppyImageBackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim40.VirtualFloppyRemoteDeviceBackingInfo)
            {
                return new Vim40.VirtualFloppyRemoteDeviceBackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim40.VirtualParallelPortDeviceBackingInfo)
            {
                return new Vim40.VirtualParallelPortDeviceBackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim40.VirtualParallelPortFileBackingInfo)
            {
                return new Vim40.VirtualParallelPortFileBackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim40.VirtualPointingDeviceDeviceBackingInfo)
            {
                return new Vim40.VirtualPointingDeviceDeviceBackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim40.VirtualSCSIPassthroughDeviceBackingInfo)
            {
                return new Vim40.VirtualSCSIPassthroughDeviceBackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim40.VirtualSerialPortDeviceBackingInfo)
            {
                return new Vim40.VirtualSerialPortDeviceBackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim40.VirtualSerialPortFileBackingInfo)
            {
                return new Vim40.VirtualSerialPortFileBackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim40.VirtualSerialPortPipeBackingInfo)
            {
                return new Vim40.VirtualSerialPortPipeBackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim40.VirtualSoundCardDeviceBackingInfo)
            {
                return new Vim40.VirtualSoundCardDeviceBackingInfo();
            }

            // PCI passthrough and USB have no counterpart in the Vim20 chain above; ConvertTo20
            // below rejects these same two types with the not-supported exception.
            if (virtualDeviceBackingInfo is Vim40.VirtualPCIPassthroughDeviceBackingInfo)
            {
                return new Vim40.VirtualPCIPassthroughDeviceBackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim40.VirtualUSBUSBBackingInfo)
            {
                return new Vim40.VirtualUSBUSBBackingInfo();
            }

            // Unlisted Vim40 runtime types end here with their full type name in the exception; a
            // null argument also reaches this line and fails on GetType().
            throw new VirtualDeviceBackingInfoException(virtualDeviceBackingInfo.GetType().FullName);
        }

        /// <summary>
        /// Identical in order and coverage to the Vim40 overload, but every test and constructor
        /// uses the Vim50 types. A new backing type added to one namespace's chain has to be added
        /// separately to each overload that should handle it.
        /// </summary>
        public static Vim50.VirtualDeviceBackingInfo CreateNew(this Vim50.VirtualDeviceBackingInfo virtualDeviceBackingInfo)
        {
            if (virtualDeviceBackingInfo is Vim50.VirtualCdromAtapiBackingInfo)
            {
                return new Vim50.VirtualCdromAtapiBackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim50.VirtualCdromIsoBackingInfo)
            {
                return new Vim50.VirtualCdromIsoBackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim50.VirtualCdromPassthroughBackingInfo)
            {
                return new Vim50.VirtualCdromPassthroughBackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim50.VirtualCdromRemoteAtapiBackingInfo)
            {
                return new Vim50.VirtualCdromRemoteAtapiBackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim50.VirtualCdromRemotePassthroughBackingInfo)
            {
                return new Vim50.VirtualCdromRemotePassthroughBackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim50.VirtualDiskFlatVer1BackingInfo)
            {
                return new Vim50.VirtualDiskFlatVer1BackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim50.VirtualDiskFlatVer2BackingInfo)
            {
                return new Vim50.VirtualDiskFlatVer2BackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim50.VirtualDiskPartitionedRawDiskVer2BackingInfo)
            {
                return new Vim50.VirtualDiskPartitionedRawDiskVer2BackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim50.VirtualDiskRawDiskMappingVer1BackingInfo)
            {
                return new Vim50.VirtualDiskRawDiskMappingVer1BackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim50.VirtualDiskRawDiskVer2BackingInfo)
            {
                return new Vim50.VirtualDiskRawDiskVer2BackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim50.VirtualDiskSparseVer1BackingInfo)
            {
                return new Vim50.VirtualDiskSparseVer1BackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim50.VirtualDiskSparseVer2BackingInfo)
            {
                return new Vim50.VirtualDiskSparseVer2BackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim50.VirtualEthernetCardDistributedVirtualPortBackingInfo)
            {
                return new Vim50.VirtualEthernetCardDistributedVirtualPortBackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim50.VirtualEthernetCardLegacyNetworkBackingInfo)
            {
                return new Vim50.VirtualEthernetCardLegacyNetworkBackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim50.VirtualEthernetCardNetworkBackingInfo)
            {
                return new Vim50.VirtualEthernetCardNetworkBackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim50.VirtualFloppyDeviceBackingInfo)
            {
                return new Vim50.VirtualFloppyDeviceBackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim50.VirtualFloppyImageBackingInfo)
            {
                return new Vim50.VirtualFloppyImageBackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim50.VirtualFloppyRemoteDeviceBackingInfo)
            {
                return new Vim50.VirtualFloppyRemoteDeviceBackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim50.VirtualParallelPortDeviceBackingInfo)
            {
                return new Vim50.VirtualParallelPortDeviceBackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim50.VirtualParallelPortFileBackingInfo)
            {
                return new Vim50.VirtualParallelPortFileBackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim50.VirtualPointingDeviceDeviceBackingInfo)
            {
                return new Vim50.VirtualPointingDeviceDeviceBackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim50.VirtualSCSIPassthroughDeviceBackingInfo)
            {
                return new Vim50.VirtualSCSIPassthroughDeviceBackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim50.VirtualSerialPortDeviceBackingInfo)
            {
                return new Vim50.VirtualSerialPortDeviceBackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim50.VirtualSerialPortFileBackingInfo)
            {
                return new Vim50.VirtualSerialPortFileBackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim50.VirtualSerialPortPipeBackingInfo)
            {
                return new Vim50.VirtualSerialPortPipeBackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim50.VirtualSoundCardDeviceBackingInfo)
            {
                return new Vim50.VirtualSoundCardDeviceBackingInfo();
            }

            // PCI passthrough and USB close the Vim50 chain in the same order as in Vim40.
            if (virtualDeviceBackingInfo is Vim50.VirtualPCIPassthroughDeviceBackingInfo)
            {
                return new Vim50.VirtualPCIPassthroughDeviceBackingInfo();
            }

            if (virtualDeviceBackingInfo is Vim50.VirtualUSBUSBBackingInfo)
            {
                return new Vim50.VirtualUSBUSBBackingInfo();
            }

            // As in the other two overloads, the fallback reports the unmatched runtime type by
            // full name.
            throw new VirtualDeviceBackingInfoException(virtualDeviceBackingInfo.GetType().FullName);
        }

        /// <summary>
        /// Converts a Vim40 backing object to a Vim20 one by testing its runtime type against the
        /// same 28 types as the Vim40 CreateNew, in the same order. Twenty-five of them are handed
        /// to a ConvertTo20 overload for that concrete type, and three are rejected. For example, a
        /// Vim40.VirtualCdromIsoBackingInfo fails the first test and passes the second. It then
        /// returns whatever the ISO-specific overload produces, typed as the Vim20 base.
        /// </summary>
        public static Vim20.VirtualDeviceBackingInfo ConvertTo20(this Vim40.VirtualDeviceBackingInfo virtualDeviceBackingInfo)
        {
            if (virtualDeviceBackingInfo is Vim40.VirtualCdromAtapiBackingInfo)
            {
                // The cast cannot fail because the 'is' test just passed. The cast is what lets
                // overload resolution bind to a ConvertTo20 taking the concrete type. Calling
                // ConvertTo20 with the uncast base-typed variable would bind to this method again
                // and recurse until the stack overflows.
                return ConvertTo20((Vim40.VirtualCdromAtapiBackingInfo)virtualDeviceBackingInfo);
            }

            if (virtualDeviceBackingInfo is Vim40.VirtualCdromIsoBackingInfo)
            {
                return ConvertTo20((Vim40.VirtualCdromIsoBackingInfo)virtualDeviceBackingInfo);
            }

            if (virtualDeviceBackingInfo is Vim40.VirtualCdromPassthroughBackingInfo)
            {
                return ConvertTo20((Vim40.VirtualCdromPassthroughBackingInfo)virtualDeviceBackingInfo);
            }

            if (virtualDeviceBackingInfo is Vim40.VirtualCdromRemoteAtapiBackingInfo)
            {
                return ConvertTo20((Vim40.VirtualCdromRemoteAtapiBackingInfo)virtualDeviceBackingInfo);
            }

            if (virtualDeviceBackingInfo is Vim40.VirtualCdromRemotePassthroughBackingInfo)
            {
                return ConvertTo20((Vim40.VirtualCdromRemotePassthroughBackingInfo)virtualDeviceBackingInfo);
            }

            if (virtualDeviceBackingInfo is Vim40.VirtualDiskFlatVer1BackingInfo)
            {
                return ConvertTo20((Vim40.VirtualDiskFlatVer1BackingInfo)virtualDeviceBackingInfo);
            }

            if (virtualDeviceBackingInfo is Vim40.VirtualDiskFlatVer2BackingInfo)
            {
                return ConvertTo20((Vim40.VirtualDiskFlatVer2BackingInfo)virtualDeviceBackingInfo);
            }

            if (virtualDeviceBackingInfo is Vim40.VirtualDiskPartitionedRawDiskVer2BackingInfo)
            {
                return ConvertTo20((Vim40.VirtualDiskPartitionedRawDiskVer2BackingInfo)virtualDeviceBackingInfo);
            }

            if (virtualDeviceBackingInfo is Vim40.VirtualDiskRawDiskMappingVer1BackingInfo)
            {
                return ConvertTo20((Vim40.VirtualDiskRawDiskMappingVer1BackingInfo)virtualDeviceBackingInfo);
            }

            if (virtualDeviceBackingInfo is Vim40.VirtualDiskRawDiskVer2BackingInfo)
            {
                return ConvertTo20((Vim40.VirtualDiskRawDiskVer2BackingInfo)virtualDeviceBackingInfo);
            }

            if (virtualDeviceBackingInfo is Vim40.VirtualDiskSparseVer1BackingInfo)
            {
                return ConvertTo20((Vim40.VirtualDiskSparseVer1BackingInfo)virtualDeviceBackingInfo);
            }

            if (virtualDeviceBackingInfo is Vim40.VirtualDiskSparseVer2BackingInfo)
            {
                return ConvertTo20((Vim40.VirtualDiskSparseVer2BackingInfo)virtualDeviceBackingInfo);
            }

            // A distributed virtual port Ethernet backing is recognized but has no Vim20 branch in
            // this file. It throws VirtualDeviceBackingInfoNotSupportedException rather than the
            // generic exception, so callers can tell a known but unconvertible type from an
            // unknown one.
            if (virtualDeviceBackingInfo is Vim40.VirtualEthernetCardDistributedVirtualPortBackingInfo)
            {
                throw new VirtualDeviceBackingInfoNotSupportedException(virtualDeviceBackingInfo.GetType().FullName);
            }

            // The legacy and plain network backings do have Vim20 branches and convert normally,
            // unlike the distributed port case just above.
            if (virtualDeviceBackingInfo is Vim40.VirtualEthernetCardLegacyNetworkBackingInfo)
            {
                return ConvertTo20((Vim40.VirtualEthernetCardLegacyNetworkBackingInfo)virtualDeviceBackingInfo);
            }

            if (virtualDeviceBackingInfo is Vim40.VirtualEthernetCardNetworkBackingInfo)
            {
                return ConvertTo20((Vim40.VirtualEthernetCardNetworkBackingInfo)virtualDeviceBackingInfo);
            }

            if (virtualDeviceBackingInfo is Vim40.VirtualFloppyDeviceBackingInfo)
            {
                return ConvertTo20((Vim40.VirtualFloppyDeviceBackingInfo)virtualDeviceBackingInfo);
            }

            if (virtualDeviceBackingInfo is Vim40.VirtualFloppyImageBackingInfo)
            {
                return ConvertTo20((Vim40.VirtualFloppyImageBackingInfo)virtualDeviceBackingInfo);
            }

            if (virtualDeviceBackingInfo is Vim40.VirtualFloppyRemoteDeviceBackingInfo)
            {
                return ConvertTo20((Vim40.VirtualFloppyRemoteDeviceBackingInfo)virtualDeviceBackingInfo);
            }

            if (virtualDeviceBackingInfo is Vim40.VirtualParallelPortDeviceBackingInfo)
            {
                return ConvertTo20((Vim40.VirtualParallelPortDeviceBackingInfo)virtualDeviceBackingInfo);
            }

            if (virtualDeviceBackingInfo is Vim40.VirtualParallelPortFileBackingInfo)
            {
                return ConvertTo20((Vim40.VirtualParallelPortFileBackingInfo)virtualDeviceBackingInfo);
            }

            if (virtualDeviceBackingInfo is Vim40.VirtualPointingDeviceDeviceBackingInfo)
            {
                return ConvertTo20((Vim40.VirtualPointingDeviceDeviceBackingInfo)virtualDeviceBackingInfo);
            }

            // SCSI passthrough, serial port and sound card backings follow the same
            // cast-and-dispatch step as the CD-ROM and disk branches.
            if (virtualDeviceBackingInfo is Vim40.VirtualSCSIPassthroughDeviceBackingInfo)
            {
                return ConvertTo20((Vim40.VirtualSCSIPassthroughDeviceBackingInfo)virtualDeviceBackingInfo);
            }

            if (virtualDeviceBackingInfo is Vim40.VirtualSerialPortDeviceBackingInfo)
            {
                return ConvertTo20((Vim40.VirtualSerialPortDeviceBackingInfo)virtualDeviceBackingInfo);
            }

            if (virtualDeviceBackingInfo is Vim40.VirtualSerialPortFileBackingInfo)
            {
                return ConvertTo20((Vim40.VirtualSerialPortFileBackingInfo)virtualDeviceBackingInfo);
            }

            if (virtualDeviceBackingInfo is Vim40.VirtualSerialPortPipeBackingInfo)
            {
                return ConvertTo20((Vim40.VirtualSerialPortPipeBackingInfo)virtualDeviceBackingInfo);
            }

            if (virtualDeviceBackingInfo is Vim40.VirtualSoundCardDeviceBackingInfo)
            {
                return ConvertTo20((Vim40.VirtualSoundCardDeviceBackingInfo)virtualDeviceBackingInfo);
            }

            // PCI passthrough, and USB just after it, are rejected the same way. Together with the
            // distributed port case, these are exactly the three Vim40 types with no branch in the
            // Vim20 CreateNew chain.
            if (virtualDeviceBackingInfo is Vim40.VirtualPCIPassthroughDeviceBackingInfo)
            {
                throw new VirtualDeviceBackingInfoNotSupportedException(virtualDeviceBackingInfo.GetType().FullName);
            }

            if (virtualDeviceBackingInfo is Vim40.VirtualUSBUSBBackingInfo)
            {
                throw new VirtualDeviceBackingInfoNotSupportedException(virtualDeviceBackingInfo.GetType().FullName);
            }

            // Only Vim40 runtime types outside all 28 branches, or a null argument, which fails on
            // GetType(), get here. The exception again carries the full type name.
            throw new VirtualDeviceBackingInfoException(virtualDeviceBackingInfo.GetType().FullName);
        }

        #endregion Methods 
    }

    #endregion VirtualDeviceBackingInfoExtensions
}
