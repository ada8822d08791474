/*
 * Converts CD-ROM backing objects between the Vim20, Vim40 and Vim50 type families using
 * overloaded extension methods, one for each source and target pair, covering ISO image,
 * passthrough, remote ATAPI and remote passthrough backings. Each method creates a new target
 * object and assigns plain fields such as dynamicType, fileName, deviceName and exclusive as they
 * are. Nested dynamicProperty and datastore values go to their own ConvertTo20, ConvertTo40 or
 * ConvertTo50 extensions, and a null nested value stays null. The methods keep no state, so calls
 * need no particular order.
 */
namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
    public static partial class VirtualDeviceBackingInfoExtensions
    {
        /// <summary>
        /// Builds a Vim40 ISO backing from a Vim50 one. Nothing checks the receiver, so a null
        /// source throws NullReferenceException at the first member read. The result is a new
        /// object, so assigning to its fields never changes the source's fields, though values
        /// passed through unchanged may still be shared.
        /// </summary>
        public static Zalvitec.Vmware.Vim40.VirtualCdromIsoBackingInfo ConvertTo40(this Zalvitec.Vmware.Vim50.VirtualCdromIsoBackingInfo virtualCdromIsoBackingInfo)
        {
            var retVal = new Zalvitec.Vmware.Vim40.VirtualCdromIsoBackingInfo();
            // The null test means ConvertTo40 runs only on a value that is present. A source with
            // no dynamicProperty gives a result with none, and does not reach the nested
            // converter.
            retVal.dynamicProperty = virtualCdromIsoBackingInfo.dynamicProperty == null ? null : virtualCdromIsoBackingInfo.dynamicProperty.ConvertTo40();
            retVal.dynamicType = virtualCdromIsoBackingInfo.dynamicType;
            // datastore is converted through its own ConvertTo40 rather than assigned, with the
            // same null pass-through as dynamicProperty.
            retVal.datastore = virtualCdromIsoBackingInfo.datastore == null ? null : virtualCdromIsoBackingInfo.datastore.ConvertTo40();
            // fileName is assigned as it is, so null, empty or any path text in the source reaches
            // the result unchanged.
            retVal.fileName = virtualCdromIsoBackingInfo.fileName;

            return retVal;
        }



        /// <summary>
        /// Upgrades a Vim20 ISO backing to Vim50. The ConvertTo50 calls on the nested members are
        /// bound at compile time from their declared Vim20 types, so they reach different overloads
        /// than the same calls in the Vim40 version below.
        /// </summary>
        public static Zalvitec.Vmware.Vim50.VirtualCdromIsoBackingInfo ConvertTo50(this Zalvitec.Vmware.Vim20.VirtualCdromIsoBackingInfo virtualCdromIsoBackingInfo)
        {
            var retVal = new Zalvitec.Vmware.Vim50.VirtualCdromIsoBackingInfo();
            retVal.dynamicProperty = virtualCdromIsoBackingInfo.dynamicProperty == null? null : virtualCdromIsoBackingInfo.dynamicProperty.ConvertTo50();
            retVal.dynamicType = virtualCdromIsoBackingInfo.dynamicType;
            retVal.datastore = virtualCdromIsoBackingInfo.datastore == null? null : virtualCdromIsoBackingInfo.datastore.ConvertTo50();
            retVal.fileName = virtualCdromIsoBackingInfo.fileName;

            return retVal;
        }



        /// <summary>
        /// Applies the same field mapping as the Vim20 overload above but reads a Vim40 source.
        /// Which of the two runs depends on the static type of the receiver at the call site.
        /// </summary>
        public static Zalvitec.Vmware.Vim50.VirtualCdromIsoBackingInfo ConvertTo50(this Zalvitec.Vmware.Vim40.VirtualCdromIsoBackingInfo virtualCdromIsoBackingInfo)
        {
            var retVal = new Zalvitec.Vmware.Vim50.VirtualCdromIsoBackingInfo();
            retVal.dynamicProperty = virtualCdromIsoBackingInfo.dynamicProperty == null? null : virtualCdromIsoBackingInfo.dynamicProperty.ConvertTo50();
            retVal.dynamicType = virtualCdromIsoBackingInfo.dynamicType;
            retVal.datastore = virtualCdromIsoBackingInfo.datastore == null? null : virtualCdromIsoBackingInfo.datastore.ConvertTo50();
            retVal.fileName = virtualCdromIsoBackingInfo.fileName;

            return retVal;
        }



        /// <summary>
        /// Downgrades a Vim40 passthrough backing to Vim20. Only dynamicProperty, dynamicType,
        /// deviceName and exclusive are read, so any other Vim40 member has no place in the result
        /// and is left behind.
        /// </summary>
        public static Zalvitec.Vmware.Vim20.VirtualCdromPassthroughBackingInfo ConvertTo20(this Zalvitec.Vmware.Vim40.VirtualCdromPassthroughBackingInfo virtualCdromPassthroughBackingInfo)
        {
            var retVal = new Zalvitec.Vmware.Vim20.VirtualCdromPassthroughBackingInfo();
            retVal.dynamicProperty = virtualCdromPassthroughBackingInfo.dynamicProperty == null ? null : virtualCdromPassthroughBackingInfo.dynamicProperty.ConvertTo20();
            retVal.dynamicType = virtualCdromPassthroughBackingInfo.dynamicType;
            retVal.deviceName = virtualCdromPassthroughBackingInfo.deviceName;
            // exclusive is copied as a plain value, so the result keeps whatever setting the
            // source holds.
            retVal.exclusive = virtualCdromPassthroughBackingInfo.exclusive;

            return retVal;
        }



        /// <summary>
        /// Goes from Vim50 to Vim20 in one step instead of chaining through Vim40. As a result, the
        /// nested dynamicProperty needs its own direct ConvertTo20 overload for the Vim50 type.
        /// </summary>
        public static Zalvitec.Vmware.Vim20.VirtualCdromPassthroughBackingInfo ConvertTo20(this Zalvitec.Vmware.Vim50.VirtualCdromPassthroughBackingInfo virtualCdromPassthroughBackingInfo)
        {
            var retVal = new Zalvitec.Vmware.Vim20.VirtualCdromPassthroughBackingInfo();
            // As in the other methods, a null dynamicProperty stays null. The target field's prior
            // value does not matter because retVal was just created.
            retVal.dynamicProperty = virtualCdromPassthroughBackingInfo.dynamicProperty == null? null : virtualCdromPassthroughBackingInfo.dynamicProperty.ConvertTo20();
            retVal.dynamicType = virtualCdromPassthroughBackingInfo.dynamicType;
            retVal.deviceName = virtualCdromPassthroughBackingInfo.deviceName;
            retVal.exclusive = virtualCdromPassthroughBackingInfo.exclusive;

            return retVal;
        }



        /// <summary>
        /// Upgrades a Vim20 passthrough backing to Vim40 with the same four fields as the downgrade
        /// above. Converting Vim40 to Vim20 and back therefore keeps deviceName and exclusive, as
        /// long as the nested conversions keep their data.
        /// </summary>
        public static Zalvitec.Vmware.Vim40.VirtualCdromPassthroughBackingInfo ConvertTo40(this Zalvitec.Vmware.Vim20.VirtualCdromPassthroughBackingInfo virtualCdromPassthroughBackingInfo)
        {
            var retVal = new Zalvitec.Vmware.Vim40.VirtualCdromPassthroughBackingInfo();
            retVal.dynamicProperty = virtualCdromPassthroughBackingInfo.dynamicProperty == null ? null : virtualCdromPassthroughBackingInfo.dynamicProperty.ConvertTo40();
            retVal.dynamicType = virtualCdromPassthroughBackingInfo.dynamicType;
            retVal.deviceName = virtualCdromPassthroughBackingInfo.deviceName;
            retVal.exclusive = virtualCdromPassthroughBackingInfo.exclusive;

            return retVal;
        }



        /// <summary>
        /// Converts a Vim50 passthrough backing to Vim40 field by field. Only deviceName and
        /// exclusive are copied directly, and dynamicProperty goes through ConvertTo40 when it is
        /// present.
        /// </summary>
        public static Zalvitec.Vmware.Vim40.VirtualCdromPassthroughBackingInfo ConvertTo40(this Zalvitec.Vmware.Vim50.VirtualCdromPassthroughBackingInfo virtualCdromPassthroughBackingInfo)
        {
            var retVal = new Zalvitec.Vmware.Vim40.VirtualCdromPassthroughBackingInfo();
            retVal.dynamicProperty = virtualCdromPassthroughBackingInfo.dynamicProperty == null? null : virtualCdromPassthroughBackingInfo.dynamicProperty.ConvertTo40();
            retVal.dynamicType = virtualCdromPassthroughBackingInfo.dynamicType;
            retVal.deviceName = virtualCdromPassthroughBackingInfo.deviceName;
            retVal.exclusive = virtualCdromPassthroughBackingInfo.exclusive;

            return retVal;
        }



        /// <summary>
        /// Upgrades Vim20 directly to Vim50 without an intermediate Vim40 object. This gives the
        /// same field mapping as chaining the two single-step upgrades would.
        /// </summary>
        public static Zalvitec.Vmware.Vim50.VirtualCdromPassthroughBackingInfo ConvertTo50(this Zalvitec.Vmware.Vim20.VirtualCdromPassthroughBackingInfo virtualCdromPassthroughBackingInfo)
        {
            var retVal = new Zalvitec.Vmware.Vim50.VirtualCdromPassthroughBackingInfo();
            retVal.dynamicProperty = virtualCdromPassthroughBackingInfo.dynamicProperty == null? null : virtualCdromPassthroughBackingInfo.dynamicProperty.ConvertTo50();
            retVal.dynamicType = virtualCdromPassthroughBackingInfo.dynamicType;
            retVal.deviceName = virtualCdromPassthroughBackingInfo.deviceName;
            retVal.exclusive = virtualCdromPassthroughBackingInfo.exclusive;

            return retVal;
        }



        /// <summary>
        /// Upgrades a Vim40 passthrough backing to Vim50. With the five methods above, it gives the
        /// passthrough type a conversion from each family to each other family.
        /// </summary>
        public static Zalvitec.Vmware.Vim50.VirtualCdromPassthroughBackingInfo ConvertTo50(this Zalvitec.Vmware.Vim40.VirtualCdromPassthroughBackingInfo virtualCdromPassthroughBackingInfo)
        {
            var retVal = new Zalvitec.Vmware.Vim50.VirtualCdromPassthroughBackingInfo();
            retVal.dynamicProperty = virtualCdromPassthroughBackingInfo.dynamicProperty == null? null : virtualCdromPassthroughBackingInfo.dynamicProperty.ConvertTo50();
            retVal.dynamicType = virtualCdromPassthroughBackingInfo.dynamicType;
            retVal.deviceName = virtualCdromPassthroughBackingInfo.deviceName;
            retVal.exclusive = virtualCdromPassthroughBackingInfo.exclusive;

            return retVal;
        }



        /// <summary>
        /// Downgrades a Vim40 remote ATAPI backing to Vim20. Unlike the passthrough backings, this
        /// type carries no exclusive flag, so only dynamicProperty, dynamicType and deviceName are
        /// mapped.
        /// </summary>
        public static Zalvitec.Vmware.Vim20.VirtualCdromRemoteAtapiBackingInfo ConvertTo20(this Zalvitec.Vmware.Vim40.VirtualCdromRemoteAtapiBackingInfo virtualCdromRemoteAtapiBackingInfo)
        {
            var retVal = new Zalvitec.Vmware.Vim20.VirtualCdromRemoteAtapiBackingInfo();
            retVal.dynamicProperty = virtualCdromRemoteAtapiBackingInfo.dynamicProperty == null ? null : virtualCdromRemoteAtapiBackingInfo.dynamicProperty.ConvertTo20();
            retVal.dynamicType = virtualCdromRemoteAtapiBackingInfo.dynamicType;
            // deviceName is passed through without checks. A null or empty name in the source
            // appears the same way in the result.
            retVal.deviceName = virtualCdromRemoteAtapiBackingInfo.deviceName;

            return retVal;
        }



        /// <summary>
        /// Converts a Vim50 remote ATAPI backing directly to Vim20, using the same three-field
        /// mapping as the Vim40 version above.
        /// </summary>
        public static Zalvitec.Vmware.Vim20.VirtualCdromRemoteAtapiBackingInfo ConvertTo20(this Zalvitec.Vmware.Vim50.VirtualCdromRemoteAtapiBackingInfo virtualCdromRemoteAtapiBackingInfo)
        {
            var retVal = new Zalvitec.Vmware.Vim20.VirtualCdromRemoteAtapiBackingInfo();
            retVal.dynamicProperty = virtualCdromRemoteAtapiBackingInfo.dynamicProperty == null? null : virtualCdromRemoteAtapiBackingInfo.dynamicProperty.ConvertTo20();
            retVal.dynamicType = virtualCdromRemoteAtapiBackingInfo.dynamicType;
            retVal.deviceName = virtualCdromRemoteAtapiBackingInfo.deviceName;

            return retVal;
        }



        /// <summary>
        /// Upgrades a Vim20 remote ATAPI backing to Vim40. The nested dynamicProperty is converted
        /// through ConvertTo40 only when present.
        /// </summary>
        public static Zalvitec.Vmware.Vim40.VirtualCdromRemoteAtapiBackingInfo ConvertTo40(this Zalvitec.Vmware.Vim20.VirtualCdromRemoteAtapiBackingInfo virtualCdromRemoteAtapiBackingInfo)
        {
            var retVal = new Zalvitec.Vmware.Vim40.VirtualCdromRemoteAtapiBackingInfo();
            retVal.dynamicProperty = virtualCdromRemoteAtapiBackingInfo.dynamicProperty == null ? null : virtualCdromRemoteAtapiBackingInfo.dynamicProperty.ConvertTo40();
            retVal.dynamicType = virtualCdromRemoteAtapiBackingInfo.dynamicType;
            retVal.deviceName = virtualCdromRemoteAtapiBackingInfo.deviceName;

            return retVal;
        }



        /// <summary>
        /// Converts Vim50 to Vim40 for remote ATAPI backings. A null receiver throws
        /// NullReferenceException here, as in every other method, because the source is read
        /// without a check.
        /// </summary>
        public static Zalvitec.Vmware.Vim40.VirtualCdromRemoteAtapiBackingInfo ConvertTo40(this Zalvitec.Vmware.Vim50.VirtualCdromRemoteAtapiBackingInfo virtualCdromRemoteAtapiBackingInfo)
        {
            var retVal = new Zalvitec.Vmware.Vim40.VirtualCdromRemoteAtapiBackingInfo();
            retVal.dynamicProperty = virtualCdromRemoteAtapiBackingInfo.dynamicProperty == null? null : virtualCdromRemoteAtapiBackingInfo.dynamicProperty.ConvertTo40();
            retVal.dynamicType = virtualCdromRemoteAtapiBackingInfo.dynamicType;
            retVal.deviceName = virtualCdromRemoteAtapiBackingInfo.deviceName;

            return retVal;
        }



        /// <summary>
        /// Upgrades a Vim20 remote ATAPI backing to Vim50 in one step.
        /// </summary>
        public static Zalvitec.Vmware.Vim50.VirtualCdromRemoteAtapiBackingInfo ConvertTo50(this Zalvitec.Vmware.Vim20.VirtualCdromRemoteAtapiBackingInfo virtualCdromRemoteAtapiBackingInfo)
        {
            var retVal = new Zalvitec.Vmware.Vim50.VirtualCdromRemoteAtapiBackingInfo();
            retVal.dynamicProperty = virtualCdromRemoteAtapiBackingInfo.dynamicProperty == null? null : virtualCdromRemoteAtapiBackingInfo.dynamicProperty.ConvertTo50();
            retVal.dynamicType = virtualCdromRemoteAtapiBackingInfo.dynamicType;
            retVal.deviceName = virtualCdromRemoteAtapiBackingInfo.deviceName;

            return retVal;
        }



        /// <summary>
        /// Upgrades a Vim40 remote ATAPI backing to Vim50. It mirrors the Vim50-to-Vim40 method
        /// above, so a round trip keeps deviceName and dynamicType.
        /// </summary>
        public static Zalvitec.Vmware.Vim50.VirtualCdromRemoteAtapiBackingInfo ConvertTo50(this Zalvitec.Vmware.Vim40.VirtualCdromRemoteAtapiBackingInfo virtualCdromRemoteAtapiBackingInfo)
        {
            var retVal = new Zalvitec.Vmware.Vim50.VirtualCdromRemoteAtapiBackingInfo();
            retVal.dynamicProperty = virtualCdromRemoteAtapiBackingInfo.dynamicProperty == null? null : virtualCdromRemoteAtapiBackingInfo.dynamicProperty.ConvertTo50();
            retVal.dynamicType = virtualCdromRemoteAtapiBackingInfo.dynamicType;
            retVal.deviceName = virtualCdromRemoteAtapiBackingInfo.deviceName;

            return retVal;
        }



        /// <summary>
        /// Downgrades a Vim40 remote passthrough backing to Vim20. The mapping matches the local
        /// passthrough backings: dynamicProperty is converted, while dynamicType, deviceName and
        /// exclusive are assigned directly.
        /// </summary>
        public static Zalvitec.Vmware.Vim20.VirtualCdromRemotePassthroughBackingInfo ConvertTo20(this Zalvitec.Vmware.Vim40.VirtualCdromRemotePassthroughBackingInfo virtualCdromRemotePassthroughBackingInfo)
        {
            var retVal = new Zalvitec.Vmware.Vim20.VirtualCdromRemotePassthroughBackingInfo();
            retVal.dynamicProperty = virtualCdromRemotePassthroughBackingInfo.dynamicProperty == null ? null : virtualCdromRemotePassthroughBackingInfo.dynamicProperty.ConvertTo20();
            retVal.dynamicType = virtualCdromRemotePassthroughBackingInfo.dynamicType;
            retVal.deviceName = virtualCdromRemotePassthroughBackingInfo.deviceName;
            // exclusive is copied just as for local passthrough, so the remote variant keeps the
            // source's setting across families.
            retVal.exclusive = virtualCdromRemotePassthroughBackingInfo.exclusive;

            return retVal;
        }



        /// <summary>
        /// Converts a Vim50 remote passthrough backing straight to Vim20, with no Vim40 object in
        /// between.
        /// </summary>
        public static Zalvitec.Vmware.Vim20.VirtualCdromRemotePassthroughBackingInfo ConvertTo20(this Zalvitec.Vmware.Vim50.VirtualCdromRemotePassthroughBackingInfo virtualCdromRemotePassthroughBackingInfo)
        {
            var retVal = new Zalvitec.Vmware.Vim20.VirtualCdromRemotePassthroughBackingInfo();
            retVal.dynamicProperty = virtualCdromRemotePassthroughBackingInfo.dynamicProperty == null? null : virtualCdromRemotePassthroughBackingInfo.dynamicProperty.ConvertTo20();
            retVal.dynamicType = virtualCdromRemotePassthroughBackingInfo.dynamicType;
            retVal.deviceName = virtualCdromRemotePassthroughBackingInfo.deviceName;
            retVal.exclusive = virtualCdromRemotePassthroughBackingInfo.exclusive;

            return retVal;
        }



        /// <summary>
        /// Upgrades a Vim20 remote passthrough backing to Vim40. The nested ConvertTo40 is bound
        /// from the Vim20 type of dynamicProperty.
        /// </summary>
        public static Zalvitec.Vmware.Vim40.VirtualCdromRemotePassthroughBackingInfo ConvertTo40(this Zalvitec.Vmware.Vim20.VirtualCdromRemotePassthroughBackingInfo virtualCdromRemotePassthroughBackingInfo)
        {
            var retVal = new Zalvitec.Vmware.Vim40.VirtualCdromRemotePassthroughBackingInfo();
            retVal.dynamicProperty = virtualCdromRemotePassthroughBackingInfo.dynamicProperty == null ? null : virtualCdromRemotePassthroughBackingInfo.dynamicProperty.ConvertTo40();
            retVal.dynamicType = virtualCdromRemotePassthroughBackingInfo.dynamicType;
            retVal.deviceName = virtualCdromRemotePassthroughBackingInfo.deviceName;
            retVal.exclusive = virtualCdromRemotePassthroughBackingInfo.exclusive;

            return retVal;
        }



        /// <summary>
        /// Converts a Vim50 remote passthrough backing to Vim40. It assigns the same four members
        /// as the other remote passthrough conversions.
        /// </summary>
        public static Zalvitec.Vmware.Vim40.VirtualCdromRemotePassthroughBackingInfo ConvertTo40(this Zalvitec.Vmware.Vim50.VirtualCdromRemotePassthroughBackingInfo virtualCdromRemotePassthroughBackingInfo)
        {
            var retVal = new Zalvitec.Vmware.Vim40.VirtualCdromRemotePassthroughBackingInfo();
            retVal.dynamicProperty = virtualCdromRemotePassthroughBackingInfo.dynamicProperty == null? null : virtualCdromRemotePassthroughBackingInfo.dynamicProperty.ConvertTo40();
            retVal.dynamicType = virtualCdromRemotePassthroughBackingInfo.dynamicType;
            retVal.deviceName = virtualCdromRemotePassthroughBackingInfo.deviceName;
            retVal.exclusive = virtualCdromRemotePassthroughBackingInfo.exclusive;

            return retVal;
        }



        /// <summary>
        /// Upgrades Vim20 directly to Vim50 for remote passthrough backings. A null dynamicProperty
        /// stays null and is never handed to ConvertTo50.
        /// </summary>
        public static Zalvitec.Vmware.Vim50.VirtualCdromRemotePassthroughBackingInfo ConvertTo50(this Zalvitec.Vmware.Vim20.VirtualCdromRemotePassthroughBackingInfo virtualCdromRemotePassthroughBackingInfo)
        {
            var retVal = new Zalvitec.Vmware.Vim50.VirtualCdromRemotePassthroughBackingInfo();
            retVal.dynamicProperty = virtualCdromRemotePassthroughBackingInfo.dynamicProperty == null? null : virtualCdromRemotePassthroughBackingInfo.dynamicProperty.ConvertTo50();
            retVal.dynamicType = virtualCdromRemotePassthroughBackingInfo.dynamicType;
            retVal.deviceName = virtualCdromRemotePassthroughBackingInfo.deviceName;
            retVal.exclusive = virtualCdromRemotePassthroughBackingInfo.exclusive;

            return retVal;
        }



        /// <summary>
        /// Upgrades a Vim40 remote passthrough backing to Vim50, completing the set of six
        /// conversions for this type between the three families.
        /// </summary>
        public static Zalvitec.Vmware.Vim50.VirtualCdromRemotePassthroughBackingInfo ConvertTo50(this Zalvitec.Vmware.Vim40.VirtualCdromRemotePassthroughBackingInfo virtualCdromRemotePassthroughBackingInfo)
        {
            var retVal = new Zalvitec.Vmware.Vim50.VirtualCdromRemotePassthroughBackingInfo();
            retVal.dynamicProperty = virtualCdromRemotePassthroughBackingInfo.dynamicProperty == null? null : virtualCdromRemotePassthroughBackingInfo.dynamicProperty.ConvertTo50();
            retVal.dynamicType = virtualCdromRemotePassthroughBackingInfo.dynamicType;
            retVal.deviceName = virtualCdromRemotePassthroughBackingInfo.deviceName;
            retVal.exclusive = virtualCdromRemotePassthroughBackingInfo.exclusive;

            // The caller owns the returned object, and later changes to the source's own fields do
            // not show up in it.
            return retVal;
        }
    }
}
