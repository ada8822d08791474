/*
 * Translates sparse-disk backing descriptions of the Ver1 and Ver2 shapes between the Vim20, Vim40
 * and Vim50 type families, in all six directions among the three, plus one Vim40-to-Vim20
 * translation for the legacy Ethernet network backing. Each extension method allocates a new
 * object of the target family and fills it in a single object initializer. Plain values and
 * strings are assigned directly. The nested dynamicProperty and datastore members go to the
 * matching ConvertTo20, ConvertTo40 or ConvertTo50 overload, so the nested values also end up in
 * the target family. The methods share no state, need no call order, and each reads only its own
 * argument.
 */
namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
    public static partial class VirtualDeviceBackingInfoExtensions
    {
        /// <summary>
        /// Converts a Vim40 Ver1 sparse-disk backing to its Vim20 form. The argument is not
        /// null-checked, so calling this on a null reference throws NullReferenceException at the
        /// first member read in the initializer. The same eleven assignments appear in all twelve
        /// sparse-disk overloads here, so a member added to one of them has to be added to the
        /// others to keep every direction in step.
        /// </summary>
        public static global::Zalvitec.Vmware.Vim20.VirtualDiskSparseVer1BackingInfo ConvertTo20(this global::Zalvitec.Vmware.Vim40.VirtualDiskSparseVer1BackingInfo virtualDiskSparseVer1BackingInfo)
        {
            // The result is a fresh object, so changing its value-type members later leaves the
            // source untouched; string members such as fileName and diskMode share the same
            // immutable string instance.
            var vdsv1bi = new global::Zalvitec.Vmware.Vim20.VirtualDiskSparseVer1BackingInfo()
            {
                // The null test means the nested converter only ever sees a non-null value, and a
                // missing dynamicProperty stays null instead of turning into an empty target
                // object. Because overloads are chosen from the static type, this call binds to
                // the Vim40-to-Vim20 converter for the dynamicProperty type.
                dynamicProperty = virtualDiskSparseVer1BackingInfo.dynamicProperty == null ? null : virtualDiskSparseVer1BackingInfo.dynamicProperty.ConvertTo20(),
                dynamicType = virtualDiskSparseVer1BackingInfo.dynamicType,
                datastore = virtualDiskSparseVer1BackingInfo.datastore == null ? null : virtualDiskSparseVer1BackingInfo.datastore.ConvertTo20(),
                diskMode = virtualDiskSparseVer1BackingInfo.diskMode,
                fileName = virtualDiskSparseVer1BackingInfo.fileName,
                split = virtualDiskSparseVer1BackingInfo.split,
                splitSpecified = virtualDiskSparseVer1BackingInfo.splitSpecified,
                writeThrough = virtualDiskSparseVer1BackingInfo.writeThrough,
                writeThroughSpecified = virtualDiskSparseVer1BackingInfo.writeThroughSpecified,
                spaceUsedInKB = virtualDiskSparseVer1BackingInfo.spaceUsedInKB,
                spaceUsedInKBSpecified = virtualDiskSparseVer1BackingInfo.spaceUsedInKBSpecified
            };
            // For any non-null argument the method returns the new object and never null.
            return vdsv1bi;
        }
        /// <summary>
        /// Same body as the Vim40-source overload above. Only the parameter type differs, and it
        /// decides at compile time that dynamicProperty and datastore bind to their Vim50-to-Vim20
        /// converters.
        /// </summary>
        public static global::Zalvitec.Vmware.Vim20.VirtualDiskSparseVer1BackingInfo ConvertTo20(this global::Zalvitec.Vmware.Vim50.VirtualDiskSparseVer1BackingInfo virtualDiskSparseVer1BackingInfo)
        {
            var vdsv1bi = new global::Zalvitec.Vmware.Vim20.VirtualDiskSparseVer1BackingInfo()
            {
                // Null is kept as null here too, so the Vim50 dynamicProperty converter is called
                // only on a real value.
                dynamicProperty = virtualDiskSparseVer1BackingInfo.dynamicProperty == null ? null : virtualDiskSparseVer1BackingInfo.dynamicProperty.ConvertTo20(),
                dynamicType = virtualDiskSparseVer1BackingInfo.dynamicType,
                datastore = virtualDiskSparseVer1BackingInfo.datastore == null ? null : virtualDiskSparseVer1BackingInfo.datastore.ConvertTo20(),
                diskMode = virtualDiskSparseVer1BackingInfo.diskMode,
                fileName = virtualDiskSparseVer1BackingInfo.fileName,
                split = virtualDiskSparseVer1BackingInfo.split,
                splitSpecified = virtualDiskSparseVer1BackingInfo.splitSpecified,
                writeThrough = virtualDiskSparseVer1BackingInfo.writeThrough,
                writeThroughSpecified = virtualDiskSparseVer1BackingInfo.writeThroughSpecified,
                spaceUsedInKB = virtualDiskSparseVer1BackingInfo.spaceUsedInKB,
                spaceUsedInKBSpecified = virtualDiskSparseVer1BackingInfo.spaceUsedInKBSpecified
            };
            // Returns the new Vim20 object; the source is neither changed nor kept.
            return vdsv1bi;
        }
        /// <summary>
        /// Converts a Vim20 Ver1 sparse-disk backing upward to the Vim40 family. The eleven copied
        /// members are the same ones the downward overloads copy, so a Vim40-to-Vim20-to-Vim40
        /// round trip through these methods carries exactly those eleven values.
        /// </summary>
        public static global::Zalvitec.Vmware.Vim40.VirtualDiskSparseVer1BackingInfo ConvertTo40(this global::Zalvitec.Vmware.Vim20.VirtualDiskSparseVer1BackingInfo virtualDiskSparseVer1BackingInfo)
        {
            var vdsv1bi = new global::Zalvitec.Vmware.Vim40.VirtualDiskSparseVer1BackingInfo()
            {
                // The nested value is rebuilt through the ConvertTo40 overload for the Vim20
                // dynamicProperty type; assigning the Vim20 object directly would not match the
                // Vim40 member type.
                dynamicProperty = virtualDiskSparseVer1BackingInfo.dynamicProperty == null ? null : virtualDiskSparseVer1BackingInfo.dynamicProperty.ConvertTo40(),
                dynamicType = virtualDiskSparseVer1BackingInfo.dynamicType,
                datastore = virtualDiskSparseVer1BackingInfo.datastore == null ? null : virtualDiskSparseVer1BackingInfo.datastore.ConvertTo40(),
                diskMode = virtualDiskSparseVer1BackingInfo.diskMode,
                fileName = virtualDiskSparseVer1BackingInfo.fileName,
                split = virtualDiskSparseVer1BackingInfo.split,
                splitSpecified = virtualDiskSparseVer1BackingInfo.splitSpecified,
                writeThrough = virtualDiskSparseVer1BackingInfo.writeThrough,
                writeThroughSpecified = virtualDiskSparseVer1BackingInfo.writeThroughSpecified,
                spaceUsedInKB = virtualDiskSparseVer1BackingInfo.spaceUsedInKB,
                spaceUsedInKBSpecified = virtualDiskSparseVer1BackingInfo.spaceUsedInKBSpecified
            };
            // Returns the new Vim40 object built above.
            return vdsv1bi;
        }
        /// <summary>
        /// Converts between the two newer families, Vim50 down to Vim40, with the same
        /// field-by-field copy as every other sparse-disk overload here.
        /// </summary>
        public static global::Zalvitec.Vmware.Vim40.VirtualDiskSparseVer1BackingInfo ConvertTo40(this global::Zalvitec.Vmware.Vim50.VirtualDiskSparseVer1BackingInfo virtualDiskSparseVer1BackingInfo)
        {
            var vdsv1bi = new global::Zalvitec.Vmware.Vim40.VirtualDiskSparseVer1BackingInfo()
            {
                // A null dynamicProperty stays null, and otherwise the Vim50-to-Vim40 converter
                // for that type produces the nested value.
                dynamicProperty = virtualDiskSparseVer1BackingInfo.dynamicProperty == null ? null : virtualDiskSparseVer1BackingInfo.dynamicProperty.ConvertTo40(),
                dynamicType = virtualDiskSparseVer1BackingInfo.dynamicType,
                datastore = virtualDiskSparseVer1BackingInfo.datastore == null ? null : virtualDiskSparseVer1BackingInfo.datastore.ConvertTo40(),
                diskMode = virtualDiskSparseVer1BackingInfo.diskMode,
                fileName = virtualDiskSparseVer1BackingInfo.fileName,
                split = virtualDiskSparseVer1BackingInfo.split,
                splitSpecified = virtualDiskSparseVer1BackingInfo.splitSpecified,
                writeThrough = virtualDiskSparseVer1BackingInfo.writeThrough,
                writeThroughSpecified = virtualDiskSparseVer1BackingInfo.writeThroughSpecified,
                spaceUsedInKB = virtualDiskSparseVer1BackingInfo.spaceUsedInKB,
                spaceUsedInKBSpecified = virtualDiskSparseVer1BackingInfo.spaceUsedInKBSpecified
            };
            // Returns the new Vim40 object; nothing here validates fileName or diskMode.
            return vdsv1bi;
        }
        /// <summary>
        /// Converts a Vim20 Ver1 sparse-disk backing to the Vim50 family, skipping Vim40 entirely
        /// rather than going through ConvertTo40 first.
        /// </summary>
        public static global::Zalvitec.Vmware.Vim50.VirtualDiskSparseVer1BackingInfo ConvertTo50(this global::Zalvitec.Vmware.Vim20.VirtualDiskSparseVer1BackingInfo virtualDiskSparseVer1BackingInfo)
        {
            var vdsv1bi = new global::Zalvitec.Vmware.Vim50.VirtualDiskSparseVer1BackingInfo()
            {
                // The nested converter called here is the Vim20-to-Vim50 one, matching the jump
                // this method makes.
                dynamicProperty = virtualDiskSparseVer1BackingInfo.dynamicProperty == null ? null : virtualDiskSparseVer1BackingInfo.dynamicProperty.ConvertTo50(),
                dynamicType = virtualDiskSparseVer1BackingInfo.dynamicType,
                datastore = virtualDiskSparseVer1BackingInfo.datastore == null ? null : virtualDiskSparseVer1BackingInfo.datastore.ConvertTo50(),
                diskMode = virtualDiskSparseVer1BackingInfo.diskMode,
                fileName = virtualDiskSparseVer1BackingInfo.fileName,
                split = virtualDiskSparseVer1BackingInfo.split,
                splitSpecified = virtualDiskSparseVer1BackingInfo.splitSpecified,
                writeThrough = virtualDiskSparseVer1BackingInfo.writeThrough,
                writeThroughSpecified = virtualDiskSparseVer1BackingInfo.writeThroughSpecified,
                spaceUsedInKB = virtualDiskSparseVer1BackingInfo.spaceUsedInKB,
                spaceUsedInKBSpecified = virtualDiskSparseVer1BackingInfo.spaceUsedInKBSpecified
            };
            // Returns the new Vim50 object built above.
            return vdsv1bi;
        }
        /// <summary>
        /// Converts a Vim40 Ver1 sparse-disk backing to the Vim50 family; together with the five
        /// overloads above it covers every pair of the three families for Ver1.
        /// </summary>
        public static global::Zalvitec.Vmware.Vim50.VirtualDiskSparseVer1BackingInfo ConvertTo50(this global::Zalvitec.Vmware.Vim40.VirtualDiskSparseVer1BackingInfo virtualDiskSparseVer1BackingInfo)
        {
            var vdsv1bi = new global::Zalvitec.Vmware.Vim50.VirtualDiskSparseVer1BackingInfo()
            {
                // The null guard keeps an absent dynamicProperty absent, and the ConvertTo50
                // overload for the Vim40 type builds the nested value otherwise.
                dynamicProperty = virtualDiskSparseVer1BackingInfo.dynamicProperty == null ? null : virtualDiskSparseVer1BackingInfo.dynamicProperty.ConvertTo50(),
                dynamicType = virtualDiskSparseVer1BackingInfo.dynamicType,
                datastore = virtualDiskSparseVer1BackingInfo.datastore == null ? null : virtualDiskSparseVer1BackingInfo.datastore.ConvertTo50(),
                diskMode = virtualDiskSparseVer1BackingInfo.diskMode,
                fileName = virtualDiskSparseVer1BackingInfo.fileName,
                split = virtualDiskSparseVer1BackingInfo.split,
                splitSpecified = virtualDiskSparseVer1BackingInfo.splitSpecified,
                writeThrough = virtualDiskSparseVer1BackingInfo.writeThrough,
                writeThroughSpecified = virtualDiskSparseVer1BackingInfo.writeThroughSpecified,
                spaceUsedInKB = virtualDiskSparseVer1BackingInfo.spaceUsedInKB,
                spaceUsedInKBSpecified = virtualDiskSparseVer1BackingInfo.spaceUsedInKBSpecified
            };
            // Returns the new Vim50 object.
            return vdsv1bi;
        }
        /// <summary>
        /// Starts the Ver2 set, six overloads mirroring the Ver1 set with the same eleven members.
        /// This one goes from Vim40 to Vim20; only the class names differ from the Ver1 version.
        /// </summary>
        public static global::Zalvitec.Vmware.Vim20.VirtualDiskSparseVer2BackingInfo ConvertTo20(this global::Zalvitec.Vmware.Vim40.VirtualDiskSparseVer2BackingInfo virtualDiskSparseVer2BackingInfo)
        {
            // A fresh Vim20 Ver2 object is built. Each value travels with its Specified flag: for
            // example, spaceUsedInKB 2048 with spaceUsedInKBSpecified false arrives as 2048 and
            // false, so the target still marks the size as not set.
            var vdsv2bi = new global::Zalvitec.Vmware.Vim20.VirtualDiskSparseVer2BackingInfo()
            {
                // Null stays null; otherwise the Vim40-to-Vim20 converter for the dynamicProperty
                // type builds the nested value, exactly as in the Ver1 overloads.
                dynamicProperty = virtualDiskSparseVer2BackingInfo.dynamicProperty == null ? null : virtualDiskSparseVer2BackingInfo.dynamicProperty.ConvertTo20(),
                dynamicType = virtualDiskSparseVer2BackingInfo.dynamicType,
                datastore = virtualDiskSparseVer2BackingInfo.datastore == null ? null : virtualDiskSparseVer2BackingInfo.datastore.ConvertTo20(),
                diskMode = virtualDiskSparseVer2BackingInfo.diskMode,
                fileName = virtualDiskSparseVer2BackingInfo.fileName,
                split = virtualDiskSparseVer2BackingInfo.split,
                splitSpecified = virtualDiskSparseVer2BackingInfo.splitSpecified,
                writeThrough = virtualDiskSparseVer2BackingInfo.writeThrough,
                writeThroughSpecified = virtualDiskSparseVer2BackingInfo.writeThroughSpecified,
                spaceUsedInKB = virtualDiskSparseVer2BackingInfo.spaceUsedInKB,
                spaceUsedInKBSpecified = virtualDiskSparseVer2BackingInfo.spaceUsedInKBSpecified
            };
            // Returns the new Vim20 Ver2 object.
            return vdsv2bi;
        }
        /// <summary>
        /// Converts a Vim50 Ver2 sparse-disk backing to Vim20. The static parameter type selects
        /// the Vim50-source converters for the two nested members.
        /// </summary>
        public static global::Zalvitec.Vmware.Vim20.VirtualDiskSparseVer2BackingInfo ConvertTo20(this global::Zalvitec.Vmware.Vim50.VirtualDiskSparseVer2BackingInfo virtualDiskSparseVer2BackingInfo)
        {
            var vdsv2bi = new global::Zalvitec.Vmware.Vim20.VirtualDiskSparseVer2BackingInfo()
            {
                // Only a non-null dynamicProperty is passed on to ConvertTo20; null is copied as
                // null.
                dynamicProperty = virtualDiskSparseVer2BackingInfo.dynamicProperty == null ? null : virtualDiskSparseVer2BackingInfo.dynamicProperty.ConvertTo20(),
                dynamicType = virtualDiskSparseVer2BackingInfo.dynamicType,
                datastore = virtualDiskSparseVer2BackingInfo.datastore == null ? null : virtualDiskSparseVer2BackingInfo.datastore.ConvertTo20(),
                diskMode = virtualDiskSparseVer2BackingInfo.diskMode,
                fileName = virtualDiskSparseVer2BackingInfo.fileName,
                split = virtualDiskSparseVer2BackingInfo.split,
                splitSpecified = virtualDiskSparseVer2BackingInfo.splitSpecified,
                writeThrough = virtualDiskSparseVer2BackingInfo.writeThrough,
                writeThroughSpecified = virtualDiskSparseVer2BackingInfo.writeThroughSpecified,
                spaceUsedInKB = virtualDiskSparseVer2BackingInfo.spaceUsedInKB,
                spaceUsedInKBSpecified = virtualDiskSparseVer2BackingInfo.spaceUsedInKBSpecified
            };
            // Returns the new Vim20 Ver2 object built above.
            return vdsv2bi;
        }
        /// <summary>
        /// Converts a Vim20 Ver2 sparse-disk backing upward to the Vim40 family with the same
        /// eleven-member copy.
        /// </summary>
        public static global::Zalvitec.Vmware.Vim40.VirtualDiskSparseVer2BackingInfo ConvertTo40(this global::Zalvitec.Vmware.Vim20.VirtualDiskSparseVer2BackingInfo virtualDiskSparseVer2BackingInfo)
        {
            var vdsv2bi = new global::Zalvitec.Vmware.Vim40.VirtualDiskSparseVer2BackingInfo()
            {
                // The nested dynamicProperty goes through its Vim20-to-Vim40 converter, guarded
                // against null like every nested member in this class.
                dynamicProperty = virtualDiskSparseVer2BackingInfo.dynamicProperty == null ? null : virtualDiskSparseVer2BackingInfo.dynamicProperty.ConvertTo40(),
                dynamicType = virtualDiskSparseVer2BackingInfo.dynamicType,
                datastore = virtualDiskSparseVer2BackingInfo.datastore == null ? null : virtualDiskSparseVer2BackingInfo.datastore.ConvertTo40(),
                diskMode = virtualDiskSparseVer2BackingInfo.diskMode,
                fileName = virtualDiskSparseVer2BackingInfo.fileName,
                split = virtualDiskSparseVer2BackingInfo.split,
                splitSpecified = virtualDiskSparseVer2BackingInfo.splitSpecified,
                writeThrough = virtualDiskSparseVer2BackingInfo.writeThrough,
                writeThroughSpecified = virtualDiskSparseVer2BackingInfo.writeThroughSpecified,
                spaceUsedInKB = virtualDiskSparseVer2BackingInfo.spaceUsedInKB,
                spaceUsedInKBSpecified = virtualDiskSparseVer2BackingInfo.spaceUsedInKBSpecified
            };
            // Returns the new Vim40 Ver2 object.
            return vdsv2bi;
        }
        /// <summary>
        /// Converts a Vim50 Ver2 sparse-disk backing down to the Vim40 family.
        /// </summary>
        public static global::Zalvitec.Vmware.Vim40.VirtualDiskSparseVer2BackingInfo ConvertTo40(this global::Zalvitec.Vmware.Vim50.VirtualDiskSparseVer2BackingInfo virtualDiskSparseVer2BackingInfo)
        {
            var vdsv2bi = new global::Zalvitec.Vmware.Vim40.VirtualDiskSparseVer2BackingInfo()
            {
                // Null is kept; a real value is rebuilt by the Vim50-to-Vim40 converter for its
                // type.
                dynamicProperty = virtualDiskSparseVer2BackingInfo.dynamicProperty == null ? null : virtualDiskSparseVer2BackingInfo.dynamicProperty.ConvertTo40(),
                dynamicType = virtualDiskSparseVer2BackingInfo.dynamicType,
                datastore = virtualDiskSparseVer2BackingInfo.datastore == null ? null : virtualDiskSparseVer2BackingInfo.datastore.ConvertTo40(),
                diskMode = virtualDiskSparseVer2BackingInfo.diskMode,
                fileName = virtualDiskSparseVer2BackingInfo.fileName,
                split = virtualDiskSparseVer2BackingInfo.split,
                splitSpecified = virtualDiskSparseVer2BackingInfo.splitSpecified,
                writeThrough = virtualDiskSparseVer2BackingInfo.writeThrough,
                writeThroughSpecified = virtualDiskSparseVer2BackingInfo.writeThroughSpecified,
                spaceUsedInKB = virtualDiskSparseVer2BackingInfo.spaceUsedInKB,
                spaceUsedInKBSpecified = virtualDiskSparseVer2BackingInfo.spaceUsedInKBSpecified
            };
            // Returns the new Vim40 Ver2 object built above.
            return vdsv2bi;
        }
        /// <summary>
        /// Converts a Vim20 Ver2 sparse-disk backing straight to the Vim50 family.
        /// </summary>
        public static global::Zalvitec.Vmware.Vim50.VirtualDiskSparseVer2BackingInfo ConvertTo50(this global::Zalvitec.Vmware.Vim20.VirtualDiskSparseVer2BackingInfo virtualDiskSparseVer2BackingInfo)
        {
            var vdsv2bi = new global::Zalvitec.Vmware.Vim50.VirtualDiskSparseVer2BackingInfo()
            {
                // The Vim20-to-Vim50 converter builds the nested dynamicProperty only when one is
                // present.
                dynamicProperty = virtualDiskSparseVer2BackingInfo.dynamicProperty == null ? null : virtualDiskSparseVer2BackingInfo.dynamicProperty.ConvertTo50(),
                dynamicType = virtualDiskSparseVer2BackingInfo.dynamicType,
                datastore = virtualDiskSparseVer2BackingInfo.datastore == null ? null : virtualDiskSparseVer2BackingInfo.datastore.ConvertTo50(),
                diskMode = virtualDiskSparseVer2BackingInfo.diskMode,
                fileName = virtualDiskSparseVer2BackingInfo.fileName,
                split = virtualDiskSparseVer2BackingInfo.split,
                splitSpecified = virtualDiskSparseVer2BackingInfo.splitSpecified,
                writeThrough = virtualDiskSparseVer2BackingInfo.writeThrough,
                writeThroughSpecified = virtualDiskSparseVer2BackingInfo.writeThroughSpecified,
                spaceUsedInKB = virtualDiskSparseVer2BackingInfo.spaceUsedInKB,
                spaceUsedInKBSpecified = virtualDiskSparseVer2BackingInfo.spaceUsedInKBSpecified
            };
            // Returns the new Vim50 Ver2 object.
            return vdsv2bi;
        }
        /// <summary>
        /// Converts a Vim40 Ver2 sparse-disk backing to the Vim50 family, the last of the six Ver2
        /// directions.
        /// </summary>
        public static global::Zalvitec.Vmware.Vim50.VirtualDiskSparseVer2BackingInfo ConvertTo50(this global::Zalvitec.Vmware.Vim40.VirtualDiskSparseVer2BackingInfo virtualDiskSparseVer2BackingInfo)
        {
            var vdsv2bi = new global::Zalvitec.Vmware.Vim50.VirtualDiskSparseVer2BackingInfo()
            {
                // As in every other overload, a null dynamicProperty is copied as null rather than
                // passed to the nested converter.
                dynamicProperty = virtualDiskSparseVer2BackingInfo.dynamicProperty == null ? null : virtualDiskSparseVer2BackingInfo.dynamicProperty.ConvertTo50(),
                dynamicType = virtualDiskSparseVer2BackingInfo.dynamicType,
                datastore = virtualDiskSparseVer2BackingInfo.datastore == null ? null : virtualDiskSparseVer2BackingInfo.datastore.ConvertTo50(),
                diskMode = virtualDiskSparseVer2BackingInfo.diskMode,
                fileName = virtualDiskSparseVer2BackingInfo.fileName,
                split = virtualDiskSparseVer2BackingInfo.split,
                splitSpecified = virtualDiskSparseVer2BackingInfo.splitSpecified,
                writeThrough = virtualDiskSparseVer2BackingInfo.writeThrough,
                writeThroughSpecified = virtualDiskSparseVer2BackingInfo.writeThroughSpecified,
                spaceUsedInKB = virtualDiskSparseVer2BackingInfo.spaceUsedInKB,
                spaceUsedInKBSpecified = virtualDiskSparseVer2BackingInfo.spaceUsedInKBSpecified
            };
            // Returns the new Vim50 Ver2 object built above.
            return vdsv2bi;
        }
        /// <summary>
        /// Converts a Vim40 legacy Ethernet network backing to the Vim20 family. It copies only
        /// three members: deviceName, dynamicProperty and dynamicType. It is the only direction
        /// given for this type, and like the disk methods it does not check its argument for null.
        /// </summary>
        public static global::Zalvitec.Vmware.Vim20.VirtualEthernetCardLegacyNetworkBackingInfo ConvertTo20(this global::Zalvitec.Vmware.Vim40.VirtualEthernetCardLegacyNetworkBackingInfo virtualEthernetCardLegacyNetworkBackingInfo)
        {
            // Only the three members set here are filled on the new object; any other members of
            // the target class keep their defaults.
            var velcnbi = new global::Zalvitec.Vmware.Vim20.VirtualEthernetCardLegacyNetworkBackingInfo()
            {
                // deviceName is copied as the same string instance; a null name stays null.
                deviceName = virtualEthernetCardLegacyNetworkBackingInfo.deviceName,
                dynamicProperty = virtualEthernetCardLegacyNetworkBackingInfo.dynamicProperty == null ? null : virtualEthernetCardLegacyNetworkBackingInfo.dynamicProperty.ConvertTo20(),
                dynamicType = virtualEthernetCardLegacyNetworkBackingInfo.dynamicType
            };

            // Returns the new Vim20 legacy network backing object.
            return velcnbi;
        }
    }
}
