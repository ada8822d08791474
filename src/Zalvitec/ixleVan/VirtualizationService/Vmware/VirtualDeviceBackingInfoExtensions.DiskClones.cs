/*
 * Makes member-by-member copies of virtual disk backing descriptions for three parallel sets of
 * Vim proxy types, aliased here as Vim20, Vim40 and Vim50. Every method is a Clone extension that
 * takes one source object and returns a newly constructed object of the same declared type. Each
 * one fills the new object with an object initializer that reads the source's members one at a
 * time. The methods share no state and none calls another, so they can be used in any order. The
 * compiler picks the overload from the argument's static type, and any member left out of an
 * initializer keeps the value the parameterless constructor gives it.
 */
using Vim20 = Zalvitec.Vmware.Vim20;
using Vim40 = Zalvitec.Vmware.Vim40;
using Vim50 = Zalvitec.Vmware.Vim50;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
    /// <summary>
    /// Extention methods for VirtualDeviceBackingInfo
    /// </summary>
    public static partial class VirtualDeviceBackingInfoExtensions
    {
        #region 5.0 Spec

        /// <summary>
        /// Clones the specified virtualDiskFlatVer1BackingInfo
        /// </summary>
        /// <param name="virtualDiskFlatVer1BackingInfo">The virtualDiskFlatVer1BackingInfo to clone</param>
        /// <returns>A Clone of the virtualDiskFlatVer1BackingInfo</returns>
        public static Vim50.VirtualDiskFlatVer1BackingInfo Clone(this Vim50.VirtualDiskFlatVer1BackingInfo virtualDiskFlatVer1BackingInfo)
        {
            // Builds the copy in one expression: a new instance is created with the parameterless
            // constructor, then each listed member is assigned from the source. The assignments
            // are direct, with no nested Clone call. If a member such as datastore or
            // dynamicProperty holds a class instance, source and copy refer to the same object, so
            // a change made through one is seen through the other. The split and writeThrough
            // values travel with their Specified flags, so the copy keeps whether each one was
            // marked as set.
            return new Vim50.VirtualDiskFlatVer1BackingInfo()
                       {
                           dynamicProperty = virtualDiskFlatVer1BackingInfo.dynamicProperty,
                           dynamicType = virtualDiskFlatVer1BackingInfo.dynamicType,
                           datastore = virtualDiskFlatVer1BackingInfo.datastore,
                           diskMode = virtualDiskFlatVer1BackingInfo.diskMode,
                           fileName = virtualDiskFlatVer1BackingInfo.fileName,
                           split = virtualDiskFlatVer1BackingInfo.split,
                           splitSpecified = virtualDiskFlatVer1BackingInfo.splitSpecified,
                           writeThrough = virtualDiskFlatVer1BackingInfo.writeThrough,
                           writeThroughSpecified = virtualDiskFlatVer1BackingInfo.writeThroughSpecified,
                       };
        }

        /// <summary>
        /// Clones the specified virtual disk flat ver2 backing info.
        /// </summary>
        /// <param name="virtualDiskFlatVer2BackingInfo">The virtual disk flat ver2 backing info.</param>
        /// <returns>VirtualDiskFlatVer2BackingInfo</returns>
        public static Vim20.VirtualDiskFlatVer2BackingInfo Clone(this Vim20.VirtualDiskFlatVer2BackingInfo virtualDiskFlatVer2BackingInfo)
        {
            // Follows the same pattern for the Vim20 flat version-2 type, adding thinProvisioned
            // and its Specified flag to the members copied for the flat version-1 type. The
            // compiler picks the overload from the argument's static type, so a Vim20 reference
            // lands here. If the runtime argument is a subclass, the result is still a plain Vim20
            // instance, and members that exist only on the subclass are not carried over.
            return new Vim20.VirtualDiskFlatVer2BackingInfo()
            {
                dynamicProperty = virtualDiskFlatVer2BackingInfo.dynamicProperty,
                dynamicType = virtualDiskFlatVer2BackingInfo.dynamicType,
                datastore = virtualDiskFlatVer2BackingInfo.datastore,
                diskMode = virtualDiskFlatVer2BackingInfo.diskMode,
                fileName = virtualDiskFlatVer2BackingInfo.fileName,
                split = virtualDiskFlatVer2BackingInfo.split,
                splitSpecified = virtualDiskFlatVer2BackingInfo.splitSpecified,
                writeThrough = virtualDiskFlatVer2BackingInfo.writeThrough,
                writeThroughSpecified = virtualDiskFlatVer2BackingInfo.writeThroughSpecified,
                thinProvisioned = virtualDiskFlatVer2BackingInfo.thinProvisioned,
                thinProvisionedSpecified = virtualDiskFlatVer2BackingInfo.thinProvisionedSpecified
            };
        }

        /// <summary>
        /// Clones the specified virtualDiskFlatVer2BackingInfo
        /// </summary>
        /// <param name="virtualDiskFlatVer2BackingInfo">The virtualDiskFlatVer2BackingInfo to clone</param>
        /// <returns>A Clone of the virtualDiskFlatVer2BackingInfo</returns>
        public static Vim40.VirtualDiskFlatVer2BackingInfo Clone(this Vim40.VirtualDiskFlatVer2BackingInfo virtualDiskFlatVer2BackingInfo)
        {
            // Copies the same eleven members as the Vim20 flat version-2 overload, member for
            // member; only the namespace of the constructed type differs. The two lists have to
            // stay aligned. A member added to one list but not the other leaves copies of that
            // generation holding whatever the parameterless constructor assigns, rather than the
            // source's value.
            return new Vim40.VirtualDiskFlatVer2BackingInfo()
            {
                dynamicProperty = virtualDiskFlatVer2BackingInfo.dynamicProperty,
                dynamicType = virtualDiskFlatVer2BackingInfo.dynamicType,
                datastore = virtualDiskFlatVer2BackingInfo.datastore,
                diskMode = virtualDiskFlatVer2BackingInfo.diskMode,
                fileName = virtualDiskFlatVer2BackingInfo.fileName,
                split = virtualDiskFlatVer2BackingInfo.split,
                splitSpecified = virtualDiskFlatVer2BackingInfo.splitSpecified,
                writeThrough = virtualDiskFlatVer2BackingInfo.writeThrough,
                writeThroughSpecified = virtualDiskFlatVer2BackingInfo.writeThroughSpecified,
                thinProvisioned = virtualDiskFlatVer2BackingInfo.thinProvisioned,
                thinProvisionedSpecified = virtualDiskFlatVer2BackingInfo.thinProvisionedSpecified
            };
        }

        /// <summary>
        /// Clones the specified virtualDiskFlatVer2BackingInfo
        /// </summary>
        /// <param name="virtualDiskFlatVer2BackingInfo">The virtualDiskFlatVer2BackingInfo to clone</param>
        /// <returns>A Clone of the virtualDiskFlatVer2BackingInfo</returns>
        public static Vim50.VirtualDiskFlatVer2BackingInfo Clone(this Vim50.VirtualDiskFlatVer2BackingInfo virtualDiskFlatVer2BackingInfo)
        {
            // Extends the Vim40 member list with deltaDiskFormat, digestEnabled and eagerlyScrub,
            // for sixteen copied members in all. digestEnabled and eagerlyScrub are each paired
            // with a Specified flag, while deltaDiskFormat has none here and is copied as it
            // stands. As in every overload in this class, a member reaches the copy only if it is
            // listed. Any member of the Vim50 type not named here stays at its constructor value.
            return new Vim50.VirtualDiskFlatVer2BackingInfo()
            {
                dynamicProperty = virtualDiskFlatVer2BackingInfo.dynamicProperty,
                dynamicType = virtualDiskFlatVer2BackingInfo.dynamicType,
                datastore = virtualDiskFlatVer2BackingInfo.datastore,
                diskMode = virtualDiskFlatVer2BackingInfo.diskMode,
                fileName = virtualDiskFlatVer2BackingInfo.fileName,
                split = virtualDiskFlatVer2BackingInfo.split,
                splitSpecified = virtualDiskFlatVer2BackingInfo.splitSpecified,
                writeThrough = virtualDiskFlatVer2BackingInfo.writeThrough,
                writeThroughSpecified = virtualDiskFlatVer2BackingInfo.writeThroughSpecified,
                thinProvisioned = virtualDiskFlatVer2BackingInfo.thinProvisioned,
                thinProvisionedSpecified = virtualDiskFlatVer2BackingInfo.thinProvisionedSpecified,
                deltaDiskFormat = virtualDiskFlatVer2BackingInfo.deltaDiskFormat,
                digestEnabled = virtualDiskFlatVer2BackingInfo.digestEnabled,
                digestEnabledSpecified = virtualDiskFlatVer2BackingInfo.digestEnabledSpecified,
                eagerlyScrub = virtualDiskFlatVer2BackingInfo.eagerlyScrub,
                eagerlyScrubSpecified = virtualDiskFlatVer2BackingInfo.eagerlyScrubSpecified
            };
        }

        /// <summary>
        /// Clones the specified virtualDiskPartitionedRawDiskVer2BackingInfo
        /// </summary>
        /// <param name="virtualDiskPartitionedRawDiskVer2BackingInfo">The virtualDiskPartitionedRawDiskVer2BackingInfo to clone</param>
        /// <returns>A Clone of the virtualDiskPartitionedRawDiskVer2BackingInfo</returns>
        public static Vim20.VirtualDiskPartitionedRawDiskVer2BackingInfo Clone(this Vim20.VirtualDiskPartitionedRawDiskVer2BackingInfo virtualDiskPartitionedRawDiskVer2BackingInfo)
        {
            // Copies the five members of the partitioned raw disk backing: the dynamic pair,
            // descriptorFileName, deviceName and partition. The partition member is assigned
            // directly. If it holds an array or another reference, the copy shares it with the
            // source, and editing an element through the copy also changes the source. A caller
            // that wants to alter it on the copy alone has to replace it rather than modify it in
            // place.
            return new Vim20.VirtualDiskPartitionedRawDiskVer2BackingInfo()
            {
                dynamicProperty = virtualDiskPartitionedRawDiskVer2BackingInfo.dynamicProperty,
                dynamicType = virtualDiskPartitionedRawDiskVer2BackingInfo.dynamicType,
                descriptorFileName = virtualDiskPartitionedRawDiskVer2BackingInfo.descriptorFileName,
                deviceName = virtualDiskPartitionedRawDiskVer2BackingInfo.deviceName,
                partition = virtualDiskPartitionedRawDiskVer2BackingInfo.partition,
            };
        }

        /// <summary>
        /// Clones the specified virtualDiskPartitionedRawDiskVer2BackingInfo
        /// </summary>
        /// <param name="virtualDiskPartitionedRawDiskVer2BackingInfo">The virtualDiskPartitionedRawDiskVer2BackingInfo to clone</param>
        /// <returns>A Clone of the virtualDiskPartitionedRawDiskVer2BackingInfo</returns>
        public static Vim40.VirtualDiskPartitionedRawDiskVer2BackingInfo Clone(this Vim40.VirtualDiskPartitionedRawDiskVer2BackingInfo virtualDiskPartitionedRawDiskVer2BackingInfo)
        {
            // Uses the same member list as the Vim20 overload but constructs a Vim40 instance. No
            // Specified flags are involved, because none of the five copied members is paired with
            // one here. A null source throws NullReferenceException when dynamicProperty is read,
            // so a caller that may hold no backing must check before calling.
            return new Vim40.VirtualDiskPartitionedRawDiskVer2BackingInfo()
            {
                dynamicProperty = virtualDiskPartitionedRawDiskVer2BackingInfo.dynamicProperty,
                dynamicType = virtualDiskPartitionedRawDiskVer2BackingInfo.dynamicType,
                descriptorFileName = virtualDiskPartitionedRawDiskVer2BackingInfo.descriptorFileName,
                deviceName = virtualDiskPartitionedRawDiskVer2BackingInfo.deviceName,
                partition = virtualDiskPartitionedRawDiskVer2BackingInfo.partition,
            };
        }

        /// <summary>
        /// Clones the specified virtualDiskPartitionedRawDiskVer2BackingInfo
        /// </summary>
        /// <param name="virtualDiskPartitionedRawDiskVer2BackingInfo">The virtualDiskPartitionedRawDiskVer2BackingInfo to clone</param>
        /// <returns>A Clone of the virtualDiskPartitionedRawDiskVer2BackingInfo</returns>
        public static Vim50.VirtualDiskPartitionedRawDiskVer2BackingInfo Clone(this Vim50.VirtualDiskPartitionedRawDiskVer2BackingInfo virtualDiskPartitionedRawDiskVer2BackingInfo)
        {
            // Adds useAutoDetect and its Specified flag to the five members copied by the other
            // generations, seven in all. The value and the flag are copied as a pair. Copying
            // useAutoDetect alone would leave the copy's flag at its constructor value, so a
            // source whose flag marks the value as set could yield a copy whose flag does not.
            return new Vim50.VirtualDiskPartitionedRawDiskVer2BackingInfo()
            {
                dynamicProperty = virtualDiskPartitionedRawDiskVer2BackingInfo.dynamicProperty,
                dynamicType = virtualDiskPartitionedRawDiskVer2BackingInfo.dynamicType,
                descriptorFileName = virtualDiskPartitionedRawDiskVer2BackingInfo.descriptorFileName,
                deviceName = virtualDiskPartitionedRawDiskVer2BackingInfo.deviceName,
                partition = virtualDiskPartitionedRawDiskVer2BackingInfo.partition,
                useAutoDetect = virtualDiskPartitionedRawDiskVer2BackingInfo.useAutoDetect,
                useAutoDetectSpecified = virtualDiskPartitionedRawDiskVer2BackingInfo.useAutoDetectSpecified,
            };
        }

        /// <summary>
        /// Clones the specified virtualDiskRawDiskMappingVer1BackingInfo
        /// </summary>
        /// <param name="virtualDiskRawDiskMappingVer1BackingInfo">The virtualDiskRawDiskMappingVer1BackingInfo to clone</param>
        /// <returns>A Clone of the virtualDiskRawDiskMappingVer1BackingInfo</returns>
        public static Vim20.VirtualDiskRawDiskMappingVer1BackingInfo Clone(this Vim20.VirtualDiskRawDiskMappingVer1BackingInfo virtualDiskRawDiskMappingVer1BackingInfo)
        {
            // Copies eight members of the raw disk mapping backing: the dynamic pair, deviceName,
            // compatibilityMode, datastore, diskMode, fileName and lunUuid. None of them has a
            // Specified companion in this list, so each is taken exactly as stored on the source.
            // That includes null for any reference-typed member the source leaves unset.
            return new Vim20.VirtualDiskRawDiskMappingVer1BackingInfo()
                       {
                           dynamicProperty = virtualDiskRawDiskMappingVer1BackingInfo.dynamicProperty,
                           dynamicType = virtualDiskRawDiskMappingVer1BackingInfo.dynamicType,
                           deviceName = virtualDiskRawDiskMappingVer1BackingInfo.deviceName,
                           compatibilityMode = virtualDiskRawDiskMappingVer1BackingInfo.compatibilityMode,
                           datastore = virtualDiskRawDiskMappingVer1BackingInfo.datastore,
                           diskMode = virtualDiskRawDiskMappingVer1BackingInfo.diskMode,
                           fileName = virtualDiskRawDiskMappingVer1BackingInfo.fileName,
                           lunUuid = virtualDiskRawDiskMappingVer1BackingInfo.lunUuid,
                       };
        }


        /// <summary>
        /// Clones the specified virtualDiskRawDiskMappingVer1BackingInfo
        /// </summary>
        /// <param name="virtualDiskRawDiskMappingVer1BackingInfo">The virtualDiskRawDiskMappingVer1BackingInfo to clone</param>
        /// <returns>A Clone of the virtualDiskRawDiskMappingVer1BackingInfo</returns>
        public static Vim40.VirtualDiskRawDiskMappingVer1BackingInfo Clone(this Vim40.VirtualDiskRawDiskMappingVer1BackingInfo virtualDiskRawDiskMappingVer1BackingInfo)
        {
            // Mirrors the Vim20 raw disk mapping overload line for line, with the same eight
            // members. The result is a separate instance, so reassigning fileName or diskMode on
            // it leaves the source unchanged. If datastore holds a class instance, however,
            // changing that instance's contents affects both objects.
            return new Vim40.VirtualDiskRawDiskMappingVer1BackingInfo()
            {
                dynamicProperty = virtualDiskRawDiskMappingVer1BackingInfo.dynamicProperty,
                dynamicType = virtualDiskRawDiskMappingVer1BackingInfo.dynamicType,
                deviceName = virtualDiskRawDiskMappingVer1BackingInfo.deviceName,
                compatibilityMode = virtualDiskRawDiskMappingVer1BackingInfo.compatibilityMode,
                datastore = virtualDiskRawDiskMappingVer1BackingInfo.datastore,
                diskMode = virtualDiskRawDiskMappingVer1BackingInfo.diskMode,
                fileName = virtualDiskRawDiskMappingVer1BackingInfo.fileName,
                lunUuid = virtualDiskRawDiskMappingVer1BackingInfo.lunUuid,
            };
        }

        /// <summary>
        /// Clones the specified virtualDiskRawDiskMappingVer1BackingInfo
        /// </summary>
        /// <param name="virtualDiskRawDiskMappingVer1BackingInfo">The virtualDiskRawDiskMappingVer1BackingInfo to clone</param>
        /// <returns>A Clone of the virtualDiskRawDiskMappingVer1BackingInfo</returns>
        public static Vim50.VirtualDiskRawDiskMappingVer1BackingInfo Clone(this Vim50.VirtualDiskRawDiskMappingVer1BackingInfo virtualDiskRawDiskMappingVer1BackingInfo)
        {
            // Unlike the flat and raw disk types, this Vim50 raw disk mapping clone adds no
            // members over Vim40; it copies the same eight. Any further member the Vim50 type
            // defines is left as the parameterless constructor sets it. A caller that relies on
            // such a member must copy it separately after calling Clone.
            return new Vim50.VirtualDiskRawDiskMappingVer1BackingInfo()
            {
                dynamicProperty = virtualDiskRawDiskMappingVer1BackingInfo.dynamicProperty,
                dynamicType = virtualDiskRawDiskMappingVer1BackingInfo.dynamicType,
                deviceName = virtualDiskRawDiskMappingVer1BackingInfo.deviceName,
                compatibilityMode = virtualDiskRawDiskMappingVer1BackingInfo.compatibilityMode,
                datastore = virtualDiskRawDiskMappingVer1BackingInfo.datastore,
                diskMode = virtualDiskRawDiskMappingVer1BackingInfo.diskMode,
                fileName = virtualDiskRawDiskMappingVer1BackingInfo.fileName,
                lunUuid = virtualDiskRawDiskMappingVer1BackingInfo.lunUuid,
            };
        }

        /// <summary>
        /// Clones the specified virtualDiskRawDiskVer2BackingInfo
        /// </summary>
        /// <param name="virtualDiskRawDiskVer2BackingInfo">The virtualDiskRawDiskVer2BackingInfo to clone</param>
        /// <returns>A Clone of the virtualDiskRawDiskVer2BackingInfo</returns>
        public static Vim20.VirtualDiskRawDiskVer2BackingInfo Clone(this Vim20.VirtualDiskRawDiskVer2BackingInfo virtualDiskRawDiskVer2BackingInfo)
        {
            // Has the shortest member list in this class: the dynamic pair plus deviceName and
            // descriptorFileName, four members in all. The result is always a newly constructed
            // object, never the source itself. Reference equality between source and copy is
            // therefore false even when every copied value matches.
            return new Vim20.VirtualDiskRawDiskVer2BackingInfo()
                       {
                           dynamicProperty = virtualDiskRawDiskVer2BackingInfo.dynamicProperty,
                           dynamicType = virtualDiskRawDiskVer2BackingInfo.dynamicType,
                           deviceName = virtualDiskRawDiskVer2BackingInfo.deviceName,
                           descriptorFileName = virtualDiskRawDiskVer2BackingInfo.descriptorFileName,
                       };
        }

        /// <summary>
        /// Clones the specified virtualDiskRawDiskVer2BackingInfo
        /// </summary>
        /// <param name="virtualDiskRawDiskVer2BackingInfo">The virtualDiskRawDiskVer2BackingInfo to clone</param>
        /// <returns>A Clone of the virtualDiskRawDiskVer2BackingInfo</returns>
        public static Vim40.VirtualDiskRawDiskVer2BackingInfo Clone(this Vim40.VirtualDiskRawDiskVer2BackingInfo virtualDiskRawDiskVer2BackingInfo)
        {
            // Copies the same four members as the Vim20 raw disk overload. When called with
            // extension syntax, as in backing.Clone(), a null backing still enters the method,
            // because an extension method is a static call. It fails only at the first member
            // read, with NullReferenceException.
            return new Vim40.VirtualDiskRawDiskVer2BackingInfo()
            {
                dynamicProperty = virtualDiskRawDiskVer2BackingInfo.dynamicProperty,
                dynamicType = virtualDiskRawDiskVer2BackingInfo.dynamicType,
                deviceName = virtualDiskRawDiskVer2BackingInfo.deviceName,
                descriptorFileName = virtualDiskRawDiskVer2BackingInfo.descriptorFileName,
            };
        }

        /// <summary>
        /// Clones the specified virtualDiskRawDiskVer2BackingInfo
        /// </summary>
        /// <param name="virtualDiskRawDiskVer2BackingInfo">The virtualDiskRawDiskVer2BackingInfo to clone</param>
        /// <returns>A Clone of the virtualDiskRawDiskVer2BackingInfo</returns>
        public static Vim50.VirtualDiskRawDiskVer2BackingInfo Clone(this Vim50.VirtualDiskRawDiskVer2BackingInfo virtualDiskRawDiskVer2BackingInfo)
        {
            // Adds the useAutoDetect pair to the four raw disk members, six in all, matching what
            // the Vim50 partitioned raw disk overload adds. Because the flag travels with the
            // value, a source whose useAutoDetectSpecified is unset gives a copy where it is also
            // unset, whatever useAutoDetect itself holds.
            return new Vim50.VirtualDiskRawDiskVer2BackingInfo()
            {
                dynamicProperty = virtualDiskRawDiskVer2BackingInfo.dynamicProperty,
                dynamicType = virtualDiskRawDiskVer2BackingInfo.dynamicType,
                deviceName = virtualDiskRawDiskVer2BackingInfo.deviceName,
                descriptorFileName = virtualDiskRawDiskVer2BackingInfo.descriptorFileName,
                useAutoDetect = virtualDiskRawDiskVer2BackingInfo.useAutoDetect,
                useAutoDetectSpecified = virtualDiskRawDiskVer2BackingInfo.useAutoDetectSpecified,
            };
        }

        /// <summary>
        /// Clones the specified virtualDiskSparseVer1BackingInfo
        /// </summary>
        /// <param name="virtualDiskSparseVer1BackingInfo">The virtualDiskSparseVer1BackingInfo to clone</param>
        /// <returns>A Clone of the virtualDiskSparseVer1BackingInfo</returns>
        public static Vim20.VirtualDiskSparseVer1BackingInfo Clone(this Vim20.VirtualDiskSparseVer1BackingInfo virtualDiskSparseVer1BackingInfo)
        {
            // Copies eleven members of the sparse version-1 backing: the dynamic pair, datastore,
            // diskMode, fileName, the split and writeThrough pairs, and spaceUsedInKB with its
            // Specified flag. spaceUsedInKB is copied as a snapshot of the number stored on the
            // source when Clone runs, not recomputed. For example, a source holding 1024 gives a
            // copy holding 1024, and later changes to the source's value do not reach the copy.
            return new Vim20.VirtualDiskSparseVer1BackingInfo()
                       {
                           dynamicProperty = virtualDiskSparseVer1BackingInfo.dynamicProperty,
                           dynamicType = virtualDiskSparseVer1BackingInfo.dynamicType,
                           datastore = virtualDiskSparseVer1BackingInfo.datastore,
                           diskMode = virtualDiskSparseVer1BackingInfo.diskMode,
                           fileName = virtualDiskSparseVer1BackingInfo.fileName,
                           split = virtualDiskSparseVer1BackingInfo.split,
                           splitSpecified = virtualDiskSparseVer1BackingInfo.splitSpecified,
                           writeThrough = virtualDiskSparseVer1BackingInfo.writeThrough,
                           writeThroughSpecified = virtualDiskSparseVer1BackingInfo.writeThroughSpecified,
                           spaceUsedInKB = virtualDiskSparseVer1BackingInfo.spaceUsedInKB,
                           spaceUsedInKBSpecified = virtualDiskSparseVer1BackingInfo.spaceUsedInKBSpecified,
                       };
        }
        
        /// <summary>
        /// Clones the specified virtualDiskSparseVer1BackingInfo
        /// </summary>
        /// <param name="virtualDiskSparseVer1BackingInfo">The virtualDiskSparseVer1BackingInfo to clone</param>
        /// <returns>A Clone of the virtualDiskSparseVer1BackingInfo</returns>
        public static Vim40.VirtualDiskSparseVer1BackingInfo Clone(this Vim40.VirtualDiskSparseVer1BackingInfo virtualDiskSparseVer1BackingInfo)
        {
            // Copies the same eleven members as the Vim20 sparse overload. Every Specified flag in
            // this list is copied alongside its value, so the copy marks the split, writeThrough
            // and spaceUsedInKB values as set exactly where the source does.
            return new Vim40.VirtualDiskSparseVer1BackingInfo()
            {
                dynamicProperty = virtualDiskSparseVer1BackingInfo.dynamicProperty,
                dynamicType = virtualDiskSparseVer1BackingInfo.dynamicType,
                datastore = virtualDiskSparseVer1BackingInfo.datastore,
                diskMode = virtualDiskSparseVer1BackingInfo.diskMode,
                fileName = virtualDiskSparseVer1BackingInfo.fileName,
                split = virtualDiskSparseVer1BackingInfo.split,
                splitSpecified = virtualDiskSparseVer1BackingInfo.splitSpecified,
                writeThrough = virtualDiskSparseVer1BackingInfo.writeThrough,
                writeThroughSpecified = virtualDiskSparseVer1BackingInfo.writeThroughSpecified,
                spaceUsedInKB = virtualDiskSparseVer1BackingInfo.spaceUsedInKB,
                spaceUsedInKBSpecified = virtualDiskSparseVer1BackingInfo.spaceUsedInKBSpecified,
            };
        }


        /// <summary>
        /// Clones the specified virtualDiskSparseVer1BackingInfo
        /// </summary>
        /// <param name="virtualDiskSparseVer1BackingInfo">The virtualDiskSparseVer1BackingInfo to clone</param>
        /// <returns>A Clone of the virtualDiskSparseVer1BackingInfo</returns>
        public static Vim50.VirtualDiskSparseVer1BackingInfo Clone(this Vim50.VirtualDiskSparseVer1BackingInfo virtualDiskSparseVer1BackingInfo)
        {
            // Copies the same eleven members as the Vim20 and Vim40 sparse overloads; unlike the
            // Vim50 flat version-2 and raw disk overloads, it adds nothing. A change to one sparse
            // overload's member list keeps the three generations matching only if the same change
            // is made to the other two.
            return new Vim50.VirtualDiskSparseVer1BackingInfo()
            {
                dynamicProperty = virtualDiskSparseVer1BackingInfo.dynamicProperty,
                dynamicType = virtualDiskSparseVer1BackingInfo.dynamicType,
                datastore = virtualDiskSparseVer1BackingInfo.datastore,
                diskMode = virtualDiskSparseVer1BackingInfo.diskMode,
                fileName = virtualDiskSparseVer1BackingInfo.fileName,
                split = virtualDiskSparseVer1BackingInfo.split,
                splitSpecified = virtualDiskSparseVer1BackingInfo.splitSpecified,
                writeThrough = virtualDiskSparseVer1BackingInfo.writeThrough,
                writeThroughSpecified = virtualDiskSparseVer1BackingInfo.writeThroughSpecified,
                spaceUsedInKB = virtualDiskSparseVer1BackingInfo.spaceUsedInKB,
                spaceUsedInKBSpecified = virtualDiskSparseVer1BackingInfo.spaceUsedInKBSpecified,
            };
        }
        #endregion
    }
}
