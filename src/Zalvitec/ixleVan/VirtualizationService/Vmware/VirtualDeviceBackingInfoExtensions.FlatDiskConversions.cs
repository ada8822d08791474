/*
 * Translates virtual disk backing descriptors between three parallel generated VIM type families,
 * Vim20, Vim40 and Vim50. Each method builds a new target object and copies the source's members
 * into it one by one. Flat Ver1 and flat Ver2 backings get all six directions between the
 * families, while the partitioned raw Ver2 backing is only converted into Vim20. The nested
 * dynamicProperty and datastore members have their own per-family types, so they are passed to
 * ConvertTo20, ConvertTo40 or ConvertTo50 overloads chosen by their static type, and a null stays
 * null. The methods share no state and need no call order.
 */
namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
	using System.Web.Services;
	using System.Web.Services.Protocols;
	using System.Xml.Serialization;
	using Zalvitec.Vmware.Vim20;
	using Zalvitec.Vmware.Vim40;
	using Zalvitec.Vmware.Vim50;

    /// <summary>
    /// Operations used to virtual disk backing info
    /// </summary>
	public static partial class VirtualDeviceBackingInfoExtensions
	{
	    /// <summary>
	    /// Extension overload picked by the static type of the argument: a Vim40 flat Ver1 backing
	    /// yields a new Vim20 one, and the source is only read. C# lets an extension method be
	    /// called on a null reference, but the first member read here then throws
	    /// NullReferenceException, so callers must test for null first.
	    /// </summary>
	    public static Zalvitec.Vmware.Vim20.VirtualDiskFlatVer1BackingInfo ConvertTo20(this Zalvitec.Vmware.Vim40.VirtualDiskFlatVer1BackingInfo virtualDiskFlatVer1BackingInfo)
	    {
	        // The object initializer runs the target's parameterless constructor, then assigns the
	        // listed members in order, so any member not listed keeps its constructor default.
	        // Each value is copied together with its Specified flag because XmlSerializer writes
	        // an optional value only when that flag is true. For example, split=false with
	        // splitSpecified=false stays absent on the wire rather than becoming an explicit
	        // false.
	        return new Zalvitec.Vmware.Vim20.VirtualDiskFlatVer1BackingInfo()
	                   {
                           dynamicProperty = virtualDiskFlatVer1BackingInfo.dynamicProperty == null ? null : virtualDiskFlatVer1BackingInfo.dynamicProperty.ConvertTo20(),
                           dynamicType = virtualDiskFlatVer1BackingInfo.dynamicType,
                           datastore = virtualDiskFlatVer1BackingInfo.datastore == null ? null : virtualDiskFlatVer1BackingInfo.datastore.ConvertTo20(),
                           diskMode = virtualDiskFlatVer1BackingInfo.diskMode,
                           fileName = virtualDiskFlatVer1BackingInfo.fileName,
                           split = virtualDiskFlatVer1BackingInfo.split,
                           splitSpecified = virtualDiskFlatVer1BackingInfo.splitSpecified,
                           writeThrough = virtualDiskFlatVer1BackingInfo.writeThrough,
                           writeThroughSpecified = virtualDiskFlatVer1BackingInfo.writeThroughSpecified
	                   };
	    }

	    /// <summary>
	    /// Same mapping as the Vim40 overload above, but the source is a Vim50 flat Ver1 backing.
	    /// The two bodies must change together, because a member added to one and missed in the
	    /// other silently keeps its default in the Vim20 result.
	    /// </summary>
	    public static Zalvitec.Vmware.Vim20.VirtualDiskFlatVer1BackingInfo ConvertTo20(this Zalvitec.Vmware.Vim50.VirtualDiskFlatVer1BackingInfo virtualDiskFlatVer1BackingInfo)
	    {
	        // Testing for null before each nested ConvertTo20 call keeps a missing dynamicProperty
	        // or datastore as null without ever passing null to the nested converter. Members such
	        // as fileName and diskMode are assigned without conversion, which compiles only
	        // because their types match across the two families.
	        return new Zalvitec.Vmware.Vim20.VirtualDiskFlatVer1BackingInfo()
	        {
	            dynamicProperty = virtualDiskFlatVer1BackingInfo.dynamicProperty == null ? null : virtualDiskFlatVer1BackingInfo.dynamicProperty.ConvertTo20(),
	            dynamicType = virtualDiskFlatVer1BackingInfo.dynamicType,
	            datastore = virtualDiskFlatVer1BackingInfo.datastore == null ? null : virtualDiskFlatVer1BackingInfo.datastore.ConvertTo20(),
	            diskMode = virtualDiskFlatVer1BackingInfo.diskMode,
	            fileName = virtualDiskFlatVer1BackingInfo.fileName,
	            split = virtualDiskFlatVer1BackingInfo.split,
	            splitSpecified = virtualDiskFlatVer1BackingInfo.splitSpecified,
	            writeThrough = virtualDiskFlatVer1BackingInfo.writeThrough,
	            writeThroughSpecified = virtualDiskFlatVer1BackingInfo.writeThroughSpecified
	        };
	    }

	    /// <summary>
	    /// Upward conversion from a Vim20 flat Ver1 backing to Vim40. The nested members go through
	    /// their ConvertTo40 overloads, so the result holds Vim40 types all the way down and never
	    /// mixes families.
	    /// </summary>
	    public static Zalvitec.Vmware.Vim40.VirtualDiskFlatVer1BackingInfo ConvertTo40(this Zalvitec.Vmware.Vim20.VirtualDiskFlatVer1BackingInfo virtualDiskFlatVer1BackingInfo)
	    {
            // Only the nine members listed are set. If the Vim40 type declares anything beyond
            // them, it comes out at its default and cannot be filled in from a Vim20 source here.
            return new Zalvitec.Vmware.Vim40.VirtualDiskFlatVer1BackingInfo()
                {
                    dynamicProperty = virtualDiskFlatVer1BackingInfo.dynamicProperty == null ? null : virtualDiskFlatVer1BackingInfo.dynamicProperty.ConvertTo40(),
                    dynamicType = virtualDiskFlatVer1BackingInfo.dynamicType,
                    datastore = virtualDiskFlatVer1BackingInfo.datastore == null ? null : virtualDiskFlatVer1BackingInfo.datastore.ConvertTo40(),
                    diskMode = virtualDiskFlatVer1BackingInfo.diskMode,
                    fileName = virtualDiskFlatVer1BackingInfo.fileName,
                    split = virtualDiskFlatVer1BackingInfo.split,
                    splitSpecified = virtualDiskFlatVer1BackingInfo.splitSpecified,
                    writeThrough = virtualDiskFlatVer1BackingInfo.writeThrough,
                    writeThroughSpecified = virtualDiskFlatVer1BackingInfo.writeThroughSpecified
                };
        }

	    /// <summary>
	    /// Converts a Vim50 flat Ver1 backing down to Vim40 by the same member-by-member copy.
	    /// Overload resolution depends only on the source's static type, so a Vim50 instance held
	    /// in a variable of another type would not reach this method.
	    /// </summary>
	    public static Zalvitec.Vmware.Vim40.VirtualDiskFlatVer1BackingInfo ConvertTo40(this Zalvitec.Vmware.Vim50.VirtualDiskFlatVer1BackingInfo virtualDiskFlatVer1BackingInfo)
	    {
            // Every Specified flag comes straight from the source, so an unset writeThrough in
            // Vim50 stays unset in Vim40 instead of being reported as false.
            return new Zalvitec.Vmware.Vim40.VirtualDiskFlatVer1BackingInfo()
                {
                    dynamicProperty = virtualDiskFlatVer1BackingInfo.dynamicProperty == null ? null : virtualDiskFlatVer1BackingInfo.dynamicProperty.ConvertTo40(),
                    dynamicType = virtualDiskFlatVer1BackingInfo.dynamicType,
                    datastore = virtualDiskFlatVer1BackingInfo.datastore == null ? null : virtualDiskFlatVer1BackingInfo.datastore.ConvertTo40(),
                    diskMode = virtualDiskFlatVer1BackingInfo.diskMode,
                    fileName = virtualDiskFlatVer1BackingInfo.fileName,
                    split = virtualDiskFlatVer1BackingInfo.split,
                    splitSpecified = virtualDiskFlatVer1BackingInfo.splitSpecified,
                    writeThrough = virtualDiskFlatVer1BackingInfo.writeThrough,
                    writeThroughSpecified = virtualDiskFlatVer1BackingInfo.writeThroughSpecified
                };
        }

	    /// <summary>
	    /// Upward conversion from a Vim20 flat Ver1 backing to Vim50. Together with the Vim40
	    /// overload below, it covers both routes into Vim50 without passing through an intermediate
	    /// family.
	    /// </summary>
	    public static Zalvitec.Vmware.Vim50.VirtualDiskFlatVer1BackingInfo ConvertTo50(this Zalvitec.Vmware.Vim20.VirtualDiskFlatVer1BackingInfo virtualDiskFlatVer1BackingInfo)
	    {
	        // dynamicProperty and datastore take the ConvertTo50 overloads for their own types. A
	        // non-null source member always yields a converted member, and a null one stays null.
	        return new Zalvitec.Vmware.Vim50.VirtualDiskFlatVer1BackingInfo()
	        {
	            dynamicProperty = virtualDiskFlatVer1BackingInfo.dynamicProperty == null ? null : virtualDiskFlatVer1BackingInfo.dynamicProperty.ConvertTo50(),
	            dynamicType = virtualDiskFlatVer1BackingInfo.dynamicType,
	            datastore = virtualDiskFlatVer1BackingInfo.datastore == null ? null : virtualDiskFlatVer1BackingInfo.datastore.ConvertTo50(),
	            diskMode = virtualDiskFlatVer1BackingInfo.diskMode,
	            fileName = virtualDiskFlatVer1BackingInfo.fileName,
	            split = virtualDiskFlatVer1BackingInfo.split,
	            splitSpecified = virtualDiskFlatVer1BackingInfo.splitSpecified,
	            writeThrough = virtualDiskFlatVer1BackingInfo.writeThrough,
	            writeThroughSpecified = virtualDiskFlatVer1BackingInfo.writeThroughSpecified
	        };
	    }

	    /// <summary>
	    /// Converts a Vim40 flat Ver1 backing to Vim50. It is the direct counterpart of the
	    /// ConvertTo40 overload taking a Vim50 source, so a round trip goes through two independent
	    /// copy lists that must name the same members.
	    /// </summary>
	    public static Zalvitec.Vmware.Vim50.VirtualDiskFlatVer1BackingInfo ConvertTo50(this Zalvitec.Vmware.Vim40.VirtualDiskFlatVer1BackingInfo virtualDiskFlatVer1BackingInfo)
	    {
	        // The result is a fresh object, so later assignments to its members do not change the
	        // source object's members.
	        return new Zalvitec.Vmware.Vim50.VirtualDiskFlatVer1BackingInfo()
	        {
	            dynamicProperty = virtualDiskFlatVer1BackingInfo.dynamicProperty == null ? null : virtualDiskFlatVer1BackingInfo.dynamicProperty.ConvertTo50(),
	            dynamicType = virtualDiskFlatVer1BackingInfo.dynamicType,
	            datastore = virtualDiskFlatVer1BackingInfo.datastore == null ? null : virtualDiskFlatVer1BackingInfo.datastore.ConvertTo50(),
	            diskMode = virtualDiskFlatVer1BackingInfo.diskMode,
	            fileName = virtualDiskFlatVer1BackingInfo.fileName,
	            split = virtualDiskFlatVer1BackingInfo.split,
	            splitSpecified = virtualDiskFlatVer1BackingInfo.splitSpecified,
	            writeThrough = virtualDiskFlatVer1BackingInfo.writeThrough,
	            writeThroughSpecified = virtualDiskFlatVer1BackingInfo.writeThroughSpecified
	        };
	    }

        /// <summary>
        /// Flat Ver2 counterpart of the Vim40-to-Vim20 conversion. On top of the Ver1 members it
        /// copies thinProvisioned and thinProvisionedSpecified, and the source is only read.
        /// </summary>
        public static Zalvitec.Vmware.Vim20.VirtualDiskFlatVer2BackingInfo ConvertTo20(this Zalvitec.Vmware.Vim40.VirtualDiskFlatVer2BackingInfo virtualDiskFlatVer2BackingInfo)
        {
            // thinProvisioned travels with its Specified flag for the same XmlSerializer reason as
            // split and writeThrough. A source with thinProvisioned=true and
            // thinProvisionedSpecified=false produces a Vim20 object whose true value is not
            // serialized.
            return new Zalvitec.Vmware.Vim20.VirtualDiskFlatVer2BackingInfo()
                       {
                           dynamicProperty = virtualDiskFlatVer2BackingInfo.dynamicProperty == null ? null : virtualDiskFlatVer2BackingInfo.dynamicProperty.ConvertTo20(),
                           dynamicType = virtualDiskFlatVer2BackingInfo.dynamicType,
                           datastore = virtualDiskFlatVer2BackingInfo.datastore == null ? null : virtualDiskFlatVer2BackingInfo.datastore.ConvertTo20(),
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
        /// Converts a Vim50 flat Ver2 backing to Vim20, with the same eleven assignments as the
        /// Vim40 overload. Keep both lists identical when a member is added.
        /// </summary>
        public static Zalvitec.Vmware.Vim20.VirtualDiskFlatVer2BackingInfo ConvertTo20(this Zalvitec.Vmware.Vim50.VirtualDiskFlatVer2BackingInfo virtualDiskFlatVer2BackingInfo)
        {
            // As in every method here, only dynamicProperty and datastore are converted. All other
            // members are assigned across directly, which the compiler accepts only when the types
            // on both sides agree.
            return new Zalvitec.Vmware.Vim20.VirtualDiskFlatVer2BackingInfo()
                       {
                           dynamicProperty = virtualDiskFlatVer2BackingInfo.dynamicProperty == null ? null : virtualDiskFlatVer2BackingInfo.dynamicProperty.ConvertTo20(),
                           dynamicType = virtualDiskFlatVer2BackingInfo.dynamicType,
                           datastore = virtualDiskFlatVer2BackingInfo.datastore == null ? null : virtualDiskFlatVer2BackingInfo.datastore.ConvertTo20(),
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
        /// Upward conversion of a flat Ver2 backing from Vim20 to Vim40, mirroring the Ver1 method
        /// but adding the thin-provisioning pair.
        /// </summary>
        public static Zalvitec.Vmware.Vim40.VirtualDiskFlatVer2BackingInfo ConvertTo40(this Zalvitec.Vmware.Vim20.VirtualDiskFlatVer2BackingInfo virtualDiskFlatVer2BackingInfo)
        {
            // dynamicType is assigned unchanged, so the Vim40 result reports the same value as the
            // Vim20 source.
            return new Zalvitec.Vmware.Vim40.VirtualDiskFlatVer2BackingInfo()
                       {
                           dynamicProperty = virtualDiskFlatVer2BackingInfo.dynamicProperty == null ? null : virtualDiskFlatVer2BackingInfo.dynamicProperty.ConvertTo40(),
                           dynamicType = virtualDiskFlatVer2BackingInfo.dynamicType,
                           datastore = virtualDiskFlatVer2BackingInfo.datastore == null ? null : virtualDiskFlatVer2BackingInfo.datastore.ConvertTo40(),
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
        /// Converts a Vim50 flat Ver2 backing down to Vim40. As with the other ConvertTo40
        /// overloads, the nested members are converted to Vim40 as well.
        /// </summary>
        public static Zalvitec.Vmware.Vim40.VirtualDiskFlatVer2BackingInfo ConvertTo40(this Zalvitec.Vmware.Vim50.VirtualDiskFlatVer2BackingInfo virtualDiskFlatVer2BackingInfo)
        {
            // Any member the Vim50 source holds that is not in this list is dropped. Only what is
            // assigned here survives the conversion.
            return new Zalvitec.Vmware.Vim40.VirtualDiskFlatVer2BackingInfo()
                       {
                           dynamicProperty = virtualDiskFlatVer2BackingInfo.dynamicProperty == null ? null : virtualDiskFlatVer2BackingInfo.dynamicProperty.ConvertTo40(),
                           dynamicType = virtualDiskFlatVer2BackingInfo.dynamicType,
                           datastore = virtualDiskFlatVer2BackingInfo.datastore == null ? null : virtualDiskFlatVer2BackingInfo.datastore.ConvertTo40(),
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
        /// Upward conversion of a flat Ver2 backing from Vim20 to Vim50, using the ConvertTo50
        /// overloads for the nested members.
        /// </summary>
        public static Zalvitec.Vmware.Vim50.VirtualDiskFlatVer2BackingInfo ConvertTo50(this Zalvitec.Vmware.Vim20.VirtualDiskFlatVer2BackingInfo virtualDiskFlatVer2BackingInfo)
        {
            // A source with datastore null but fileName set gives a Vim50 result with the same
            // fileName and a null datastore. No member is inferred from another.
            return new Zalvitec.Vmware.Vim50.VirtualDiskFlatVer2BackingInfo()
                       {
                           dynamicProperty = virtualDiskFlatVer2BackingInfo.dynamicProperty == null ? null : virtualDiskFlatVer2BackingInfo.dynamicProperty.ConvertTo50(),
                           dynamicType = virtualDiskFlatVer2BackingInfo.dynamicType,
                           datastore = virtualDiskFlatVer2BackingInfo.datastore == null ? null : virtualDiskFlatVer2BackingInfo.datastore.ConvertTo50(),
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
        /// Converts a Vim40 flat Ver2 backing to Vim50. Together with the method above, it
        /// completes the six flat Ver2 directions among the three families.
        /// </summary>
        public static Zalvitec.Vmware.Vim50.VirtualDiskFlatVer2BackingInfo ConvertTo50(this Zalvitec.Vmware.Vim40.VirtualDiskFlatVer2BackingInfo virtualDiskFlatVer2BackingInfo)
        {
            // The member order matches every other flat Ver2 method, so the copy lists can be
            // compared line by line when they are edited.
            return new Zalvitec.Vmware.Vim50.VirtualDiskFlatVer2BackingInfo()
                       {
                           dynamicProperty = virtualDiskFlatVer2BackingInfo.dynamicProperty == null ? null : virtualDiskFlatVer2BackingInfo.dynamicProperty.ConvertTo50(),
                           dynamicType = virtualDiskFlatVer2BackingInfo.dynamicType,
                           datastore = virtualDiskFlatVer2BackingInfo.datastore == null ? null : virtualDiskFlatVer2BackingInfo.datastore.ConvertTo50(),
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
        /// Converts a Vim40 partitioned raw Ver2 backing to Vim20. Its member set differs from the
        /// flat backings: there is no datastore, diskMode, split or writeThrough, and no Specified
        /// flags.
        /// </summary>
        public static Zalvitec.Vmware.Vim20.VirtualDiskPartitionedRawDiskVer2BackingInfo ConvertTo20(this Zalvitec.Vmware.Vim40.VirtualDiskPartitionedRawDiskVer2BackingInfo virtualDiskPartitionedRawDiskVer2BackingInfo)
        {
            // Only dynamicProperty goes through a nested converter. descriptorFileName, deviceName
            // and partition are assigned as they are, so their types must match between Vim40 and
            // Vim20 for this to compile.
            return new Zalvitec.Vmware.Vim20.VirtualDiskPartitionedRawDiskVer2BackingInfo()
                       {
                           dynamicProperty = virtualDiskPartitionedRawDiskVer2BackingInfo.dynamicProperty == null ? null : virtualDiskPartitionedRawDiskVer2BackingInfo.dynamicProperty.ConvertTo20(),
                           dynamicType = virtualDiskPartitionedRawDiskVer2BackingInfo.dynamicType,
                           descriptorFileName = virtualDiskPartitionedRawDiskVer2BackingInfo.descriptorFileName,
                           deviceName = virtualDiskPartitionedRawDiskVer2BackingInfo.deviceName,
                           partition = virtualDiskPartitionedRawDiskVer2BackingInfo.partition
                       };
        }

        /// <summary>
        /// Converts a Vim50 partitioned raw Ver2 backing to Vim20. There are no overloads for this
        /// backing toward Vim40 or Vim50, so Vim20 is its only target.
        /// </summary>
        public static Zalvitec.Vmware.Vim20.VirtualDiskPartitionedRawDiskVer2BackingInfo ConvertTo20(this Zalvitec.Vmware.Vim50.VirtualDiskPartitionedRawDiskVer2BackingInfo virtualDiskPartitionedRawDiskVer2BackingInfo)
        {
            // As in the Vim40 overload, a null dynamicProperty stays null, and the three raw disk
            // members are copied from the Vim50 source unchanged.
            return new Zalvitec.Vmware.Vim20.VirtualDiskPartitionedRawDiskVer2BackingInfo()
                       {
                           dynamicProperty = virtualDiskPartitionedRawDiskVer2BackingInfo.dynamicProperty == null ? null : virtualDiskPartitionedRawDiskVer2BackingInfo.dynamicProperty.ConvertTo20(),
                           dynamicType = virtualDiskPartitionedRawDiskVer2BackingInfo.dynamicType,
                           descriptorFileName = virtualDiskPartitionedRawDiskVer2BackingInfo.descriptorFileName,
                           deviceName = virtualDiskPartitionedRawDiskVer2BackingInfo.deviceName,
                           partition = virtualDiskPartitionedRawDiskVer2BackingInfo.partition
                       };
        }
    }
}
