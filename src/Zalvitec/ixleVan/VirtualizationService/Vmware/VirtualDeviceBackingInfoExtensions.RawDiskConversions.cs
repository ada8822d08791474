/*
 * Translates three kinds of raw-disk backing descriptions for virtual disks between the Vim20,
 * Vim40 and Vim50 object models, so a value obtained through one model can be used by code written
 * against another. Each extension method allocates a fresh target object and fills it field by
 * field from the source. Fields whose type is the same across the models are assigned directly.
 * Nested objects whose type differs per model are handed to the matching ConvertTo20, ConvertTo40
 * or ConvertTo50 overload. The methods share no fields and need no particular call order.
 */
namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
    using Vim20 = Zalvitec.Vmware.Vim20;
    using Vim40 = Zalvitec.Vmware.Vim40;
    using Vim50 = Zalvitec.Vmware.Vim50;

    public static partial class VirtualDeviceBackingInfoExtensions
    {
        /// <summary>
        /// Builds a Vim40 partitioned raw-disk backing from its Vim20 counterpart by reading the
        /// source's fields; the source object itself is never written to.
        /// </summary>
        public static Vim40.VirtualDiskPartitionedRawDiskVer2BackingInfo ConvertTo40(
            this Vim20.VirtualDiskPartitionedRawDiskVer2BackingInfo virtualDiskPartitionedRawDiskVer2BackingInfo)
        {
            // The target is a separate Vim40 instance, so setting fields on the returned object
            // does not touch the source object's own fields.
            Vim40.VirtualDiskPartitionedRawDiskVer2BackingInfo info =
                new Vim40.VirtualDiskPartitionedRawDiskVer2BackingInfo();

            // dynamicProperty has a model-specific type, so it goes through ConvertTo40 instead of
            // a plain assignment; when the source has no dynamicProperty, the result keeps null
            // instead of invoking the conversion.
            info.dynamicProperty =
                virtualDiskPartitionedRawDiskVer2BackingInfo == null ?
                    null : virtualDiskPartitionedRawDiskVer2BackingInfo.dynamicProperty == null ?
                        null : virtualDiskPartitionedRawDiskVer2BackingInfo.dynamicProperty.ConvertTo40();

            // dynamicType is assigned without conversion, which compiles only because its type is
            // assignment-compatible between the Vim20 and Vim40 models.
            info.dynamicType =
                virtualDiskPartitionedRawDiskVer2BackingInfo == null ?
                    null : virtualDiskPartitionedRawDiskVer2BackingInfo.dynamicType;

            // The descriptor file name passes through unchanged; no path rewriting happens between
            // models.
            info.descriptorFileName =
                virtualDiskPartitionedRawDiskVer2BackingInfo == null ?
                    null : virtualDiskPartitionedRawDiskVer2BackingInfo.descriptorFileName;

            info.deviceName =
                virtualDiskPartitionedRawDiskVer2BackingInfo == null ?
                    null : virtualDiskPartitionedRawDiskVer2BackingInfo.deviceName;

            // partition is taken over as is, with no per-model conversion, because both models use
            // a compatible type for it.
            info.partition = virtualDiskPartitionedRawDiskVer2BackingInfo.partition;

            return info;
        }

        /// <summary>
        /// Same field mapping as the Vim20-to-Vim40 overload; only the static type of the parameter
        /// differs, and that type is what makes the compiler pick this overload at a call site.
        /// </summary>
        public static Vim40.VirtualDiskPartitionedRawDiskVer2BackingInfo ConvertTo40(
            this Vim50.VirtualDiskPartitionedRawDiskVer2BackingInfo virtualDiskPartitionedRawDiskVer2BackingInfo)
        {
            Vim40.VirtualDiskPartitionedRawDiskVer2BackingInfo info =
                new Vim40.VirtualDiskPartitionedRawDiskVer2BackingInfo();

            // Although the text matches the Vim20 overload, ConvertTo40 here is resolved against
            // the Vim50 dynamicProperty type, so a different nested converter runs.
            info.dynamicProperty =
                virtualDiskPartitionedRawDiskVer2BackingInfo == null ?
                    null : virtualDiskPartitionedRawDiskVer2BackingInfo.dynamicProperty == null ?
                        null : virtualDiskPartitionedRawDiskVer2BackingInfo.dynamicProperty.ConvertTo40();

            // Copied as is from the Vim50 source; the Vim40 field accepts the same type.
            info.dynamicType =
                virtualDiskPartitionedRawDiskVer2BackingInfo == null ?
                    null : virtualDiskPartitionedRawDiskVer2BackingInfo.dynamicType;

            info.descriptorFileName =
                virtualDiskPartitionedRawDiskVer2BackingInfo == null ?
                    null : virtualDiskPartitionedRawDiskVer2BackingInfo.descriptorFileName;

            info.deviceName =
                virtualDiskPartitionedRawDiskVer2BackingInfo == null ?
                    null : virtualDiskPartitionedRawDiskVer2BackingInfo.deviceName;

            // partition moves from the Vim50 to the Vim40 object without any reshaping of its
            // contents.
            info.partition = virtualDiskPartitionedRawDiskVer2BackingInfo.partition;

            return info;
        }

        /// <summary>
        /// Produces a Vim50 partitioned raw-disk backing from a Vim20 one; every field set below is
        /// either copied or passed to a nested converter, and none is computed. Any Vim50 field not
        /// assigned here keeps whatever value the Vim50 constructor gives it.
        /// </summary>
        public static Vim50.VirtualDiskPartitionedRawDiskVer2BackingInfo ConvertTo50(
            this Vim20.VirtualDiskPartitionedRawDiskVer2BackingInfo virtualDiskPartitionedRawDiskVer2BackingInfo)
        {
            Vim50.VirtualDiskPartitionedRawDiskVer2BackingInfo info =
                new Vim50.VirtualDiskPartitionedRawDiskVer2BackingInfo();

            // The Vim50 overload of ConvertTo50 for the dynamicProperty type is chosen from the
            // Vim20 source's static field type; an absent value stays null.
            info.dynamicProperty =
                virtualDiskPartitionedRawDiskVer2BackingInfo == null ?
                    null : virtualDiskPartitionedRawDiskVer2BackingInfo.dynamicProperty == null ?
                        null : virtualDiskPartitionedRawDiskVer2BackingInfo.dynamicProperty.ConvertTo50();

            info.dynamicType =
                virtualDiskPartitionedRawDiskVer2BackingInfo == null ?
                    null : virtualDiskPartitionedRawDiskVer2BackingInfo.dynamicType;

            info.descriptorFileName =
                virtualDiskPartitionedRawDiskVer2BackingInfo == null ?
                    null : virtualDiskPartitionedRawDiskVer2BackingInfo.descriptorFileName;

            info.deviceName =
                virtualDiskPartitionedRawDiskVer2BackingInfo == null ?
                    null : virtualDiskPartitionedRawDiskVer2BackingInfo.deviceName;

            // partition is carried over unchanged from the Vim20 source.
            info.partition = virtualDiskPartitionedRawDiskVer2BackingInfo.partition;

            return info;
        }

        /// <summary>
        /// Upgrades a Vim40 partitioned raw-disk backing to the Vim50 model using the same
        /// field-by-field copy as the Vim20 overload above.
        /// </summary>
        public static Vim50.VirtualDiskPartitionedRawDiskVer2BackingInfo ConvertTo50(
            this Vim40.VirtualDiskPartitionedRawDiskVer2BackingInfo virtualDiskPartitionedRawDiskVer2BackingInfo)
        {
            Vim50.VirtualDiskPartitionedRawDiskVer2BackingInfo info =
                new Vim50.VirtualDiskPartitionedRawDiskVer2BackingInfo();

            // Converted through ConvertTo50 because the property type differs between Vim40 and
            // Vim50; null stays null.
            info.dynamicProperty =
                virtualDiskPartitionedRawDiskVer2BackingInfo == null ?
                    null : virtualDiskPartitionedRawDiskVer2BackingInfo.dynamicProperty == null ?
                        null : virtualDiskPartitionedRawDiskVer2BackingInfo.dynamicProperty.ConvertTo50();

            info.dynamicType =
                virtualDiskPartitionedRawDiskVer2BackingInfo == null ?
                    null : virtualDiskPartitionedRawDiskVer2BackingInfo.dynamicType;

            info.descriptorFileName =
                virtualDiskPartitionedRawDiskVer2BackingInfo == null ?
                    null : virtualDiskPartitionedRawDiskVer2BackingInfo.descriptorFileName;

            info.deviceName =
                virtualDiskPartitionedRawDiskVer2BackingInfo == null ?
                    null : virtualDiskPartitionedRawDiskVer2BackingInfo.deviceName;

            // partition keeps its value unchanged in the Vim50 result.
            info.partition = virtualDiskPartitionedRawDiskVer2BackingInfo.partition;

            return info;
        }

        /// <summary>
        /// Converts a Vim40 raw disk mapping backing down to the Vim20 model. Only the fields
        /// assigned below reach the Vim20 object; anything else the Vim40 source carries is not
        /// read and does not appear in the result.
        /// </summary>
        public static Vim20.VirtualDiskRawDiskMappingVer1BackingInfo ConvertTo20(
            this Vim40.VirtualDiskRawDiskMappingVer1BackingInfo virtualDiskRawDiskMappingVer1BackingInfo)
        {
            Vim20.VirtualDiskRawDiskMappingVer1BackingInfo info =
                new Vim20.VirtualDiskRawDiskMappingVer1BackingInfo();

            // dynamicProperty needs its own ConvertTo20 step because its type is model-specific;
            // when it is absent, null is stored.
            info.dynamicProperty =
                virtualDiskRawDiskMappingVer1BackingInfo == null ?
                    null : virtualDiskRawDiskMappingVer1BackingInfo.dynamicProperty == null ?
                        null : virtualDiskRawDiskMappingVer1BackingInfo.dynamicProperty.ConvertTo20();

            info.dynamicType =
                virtualDiskRawDiskMappingVer1BackingInfo == null ?
                    null : virtualDiskRawDiskMappingVer1BackingInfo.dynamicType;

            // deviceName is copied directly, so the Vim20 result names the same device as the
            // source.
            info.deviceName = virtualDiskRawDiskMappingVer1BackingInfo.deviceName;

            // The compatibility mode value passes through untouched; no translation between the
            // models' mode values is applied here.
            info.compatibilityMode = virtualDiskRawDiskMappingVer1BackingInfo.compatibilityMode;

            // datastore is a nested, model-specific object, so it is converted with ConvertTo20
            // when set and left null otherwise.
            info.datastore =
                virtualDiskRawDiskMappingVer1BackingInfo.datastore == null ?
                null : virtualDiskRawDiskMappingVer1BackingInfo.datastore.ConvertTo20();

            // diskMode is copied unchanged, like compatibilityMode, with no mapping of its values.
            info.diskMode = virtualDiskRawDiskMappingVer1BackingInfo.diskMode;

            // The file name is copied as is, so the Vim20 mapping points at the same backing file
            // as the Vim40 source.
            info.fileName =
                virtualDiskRawDiskMappingVer1BackingInfo == null ?
                    null : virtualDiskRawDiskMappingVer1BackingInfo.fileName;

            // lunUuid is carried over directly, keeping the link to the same logical unit.
            info.lunUuid = virtualDiskRawDiskMappingVer1BackingInfo.lunUuid;

            return info;
        }

        /// <summary>
        /// Vim50-to-Vim20 counterpart of the previous method; overload resolution on the
        /// parameter's static type decides which of the two runs.
        /// </summary>
        public static Vim20.VirtualDiskRawDiskMappingVer1BackingInfo ConvertTo20(
            this Vim50.VirtualDiskRawDiskMappingVer1BackingInfo virtualDiskRawDiskMappingVer1BackingInfo)
        {
            Vim20.VirtualDiskRawDiskMappingVer1BackingInfo info =
                new Vim20.VirtualDiskRawDiskMappingVer1BackingInfo();

            // The nested dynamicProperty is converted by the ConvertTo20 overload that accepts the
            // Vim50 type.
            info.dynamicProperty =
                virtualDiskRawDiskMappingVer1BackingInfo == null ?
                    null : virtualDiskRawDiskMappingVer1BackingInfo.dynamicProperty == null ?
                        null : virtualDiskRawDiskMappingVer1BackingInfo.dynamicProperty.ConvertTo20();

            info.dynamicType =
                virtualDiskRawDiskMappingVer1BackingInfo == null ?
                    null : virtualDiskRawDiskMappingVer1BackingInfo.dynamicType;

            info.deviceName = virtualDiskRawDiskMappingVer1BackingInfo.deviceName;

            info.compatibilityMode = virtualDiskRawDiskMappingVer1BackingInfo.compatibilityMode;

            // datastore uses the Vim50-to-Vim20 datastore converter when present; null remains
            // null.
            info.datastore =
                virtualDiskRawDiskMappingVer1BackingInfo.datastore == null ?
                null : virtualDiskRawDiskMappingVer1BackingInfo.datastore.ConvertTo20();

            info.diskMode = virtualDiskRawDiskMappingVer1BackingInfo.diskMode;

            info.fileName =
                virtualDiskRawDiskMappingVer1BackingInfo == null ?
                    null : virtualDiskRawDiskMappingVer1BackingInfo.fileName;

            // lunUuid passes from Vim50 to Vim20 unchanged.
            info.lunUuid = virtualDiskRawDiskMappingVer1BackingInfo.lunUuid;

            return info;
        }

        /// <summary>
        /// Upgrades a Vim20 raw disk mapping backing to Vim40, copying the same seven fields the
        /// downgrade methods copy.
        /// </summary>
        public static Vim40.VirtualDiskRawDiskMappingVer1BackingInfo ConvertTo40(
            this Vim20.VirtualDiskRawDiskMappingVer1BackingInfo virtualDiskRawDiskMappingVer1BackingInfo)
        {
            Vim40.VirtualDiskRawDiskMappingVer1BackingInfo info =
                new Vim40.VirtualDiskRawDiskMappingVer1BackingInfo();

            // dynamicProperty goes through ConvertTo40 for its Vim20 type, or stays null when the
            // source has none.
            info.dynamicProperty =
                virtualDiskRawDiskMappingVer1BackingInfo == null ?
                    null : virtualDiskRawDiskMappingVer1BackingInfo.dynamicProperty == null ?
                        null : virtualDiskRawDiskMappingVer1BackingInfo.dynamicProperty.ConvertTo40();

            info.dynamicType =
                virtualDiskRawDiskMappingVer1BackingInfo == null ?
                    null : virtualDiskRawDiskMappingVer1BackingInfo.dynamicType;

            info.deviceName = virtualDiskRawDiskMappingVer1BackingInfo.deviceName;

            info.compatibilityMode = virtualDiskRawDiskMappingVer1BackingInfo.compatibilityMode;

            // The Vim20 datastore object is converted to its Vim40 form when set; otherwise the
            // Vim40 field stays null.
            info.datastore =
                virtualDiskRawDiskMappingVer1BackingInfo.datastore == null ?
                null : virtualDiskRawDiskMappingVer1BackingInfo.datastore.ConvertTo40();

            info.diskMode = virtualDiskRawDiskMappingVer1BackingInfo.diskMode;

            info.fileName =
                virtualDiskRawDiskMappingVer1BackingInfo == null ?
                    null : virtualDiskRawDiskMappingVer1BackingInfo.fileName;

            // lunUuid is moved without change.
            info.lunUuid = virtualDiskRawDiskMappingVer1BackingInfo.lunUuid;

            return info;
        }

        /// <summary>
        /// Converts a Vim50 raw disk mapping backing to Vim40 with the same mapping as the Vim20
        /// overload; only the nested converters called differ.
        /// </summary>
        public static Vim40.VirtualDiskRawDiskMappingVer1BackingInfo ConvertTo40(
            this Vim50.VirtualDiskRawDiskMappingVer1BackingInfo virtualDiskRawDiskMappingVer1BackingInfo)
        {
            Vim40.VirtualDiskRawDiskMappingVer1BackingInfo info =
                new Vim40.VirtualDiskRawDiskMappingVer1BackingInfo();

            info.dynamicProperty =
                virtualDiskRawDiskMappingVer1BackingInfo == null ?
                    null : virtualDiskRawDiskMappingVer1BackingInfo.dynamicProperty == null ?
                        null : virtualDiskRawDiskMappingVer1BackingInfo.dynamicProperty.ConvertTo40();

            info.dynamicType =
                virtualDiskRawDiskMappingVer1BackingInfo == null ?
                    null : virtualDiskRawDiskMappingVer1BackingInfo.dynamicType;

            info.deviceName = virtualDiskRawDiskMappingVer1BackingInfo.deviceName;

            info.compatibilityMode = virtualDiskRawDiskMappingVer1BackingInfo.compatibilityMode;

            // datastore is converted with the Vim50-to-Vim40 datastore overload when present.
            info.datastore =
                virtualDiskRawDiskMappingVer1BackingInfo.datastore == null ?
                null : virtualDiskRawDiskMappingVer1BackingInfo.datastore.ConvertTo40();

            info.diskMode = virtualDiskRawDiskMappingVer1BackingInfo.diskMode;

            info.fileName =
                virtualDiskRawDiskMappingVer1BackingInfo == null ?
                    null : virtualDiskRawDiskMappingVer1BackingInfo.fileName;

            info.lunUuid = virtualDiskRawDiskMappingVer1BackingInfo.lunUuid;

            return info;
        }

        /// <summary>
        /// Upgrades a Vim20 raw disk mapping backing to Vim50; any Vim50 field not assigned below
        /// keeps the value the Vim50 constructor leaves in it.
        /// </summary>
        public static Vim50.VirtualDiskRawDiskMappingVer1BackingInfo ConvertTo50(
            this Vim20.VirtualDiskRawDiskMappingVer1BackingInfo virtualDiskRawDiskMappingVer1BackingInfo)
        {
            Vim50.VirtualDiskRawDiskMappingVer1BackingInfo info =
                new Vim50.VirtualDiskRawDiskMappingVer1BackingInfo();

            // Nested dynamicProperty is converted with ConvertTo50, or null is kept when the
            // source has none.
            info.dynamicProperty =
                virtualDiskRawDiskMappingVer1BackingInfo == null ?
                    null : virtualDiskRawDiskMappingVer1BackingInfo.dynamicProperty == null ?
                        null : virtualDiskRawDiskMappingVer1BackingInfo.dynamicProperty.ConvertTo50();

            info.dynamicType =
                virtualDiskRawDiskMappingVer1BackingInfo == null ?
                    null : virtualDiskRawDiskMappingVer1BackingInfo.dynamicType;

            info.deviceName = virtualDiskRawDiskMappingVer1BackingInfo.deviceName;

            info.compatibilityMode = virtualDiskRawDiskMappingVer1BackingInfo.compatibilityMode;

            // Checks the source first, then the datastore field, and converts with ConvertTo50
            // only when both are present; otherwise null is stored.
            info.datastore =
                virtualDiskRawDiskMappingVer1BackingInfo == null ?
                    null : virtualDiskRawDiskMappingVer1BackingInfo.datastore == null ?
                        null : virtualDiskRawDiskMappingVer1BackingInfo.datastore.ConvertTo50();

            info.diskMode = virtualDiskRawDiskMappingVer1BackingInfo.diskMode;

            info.fileName =
                virtualDiskRawDiskMappingVer1BackingInfo == null ?
                    null : virtualDiskRawDiskMappingVer1BackingInfo.fileName;

            // lunUuid passes straight into the Vim50 object.
            info.lunUuid = virtualDiskRawDiskMappingVer1BackingInfo.lunUuid;

            return info;
        }

        /// <summary>
        /// Vim40-to-Vim50 version of the raw disk mapping upgrade; the field order and treatment
        /// match the Vim20 overload above.
        /// </summary>
        public static Vim50.VirtualDiskRawDiskMappingVer1BackingInfo ConvertTo50(
            this Vim40.VirtualDiskRawDiskMappingVer1BackingInfo virtualDiskRawDiskMappingVer1BackingInfo)
        {
            Vim50.VirtualDiskRawDiskMappingVer1BackingInfo info =
                new Vim50.VirtualDiskRawDiskMappingVer1BackingInfo();

            info.dynamicProperty =
                virtualDiskRawDiskMappingVer1BackingInfo == null ?
                    null : virtualDiskRawDiskMappingVer1BackingInfo.dynamicProperty == null ?
                        null : virtualDiskRawDiskMappingVer1BackingInfo.dynamicProperty.ConvertTo50();

            info.dynamicType =
                virtualDiskRawDiskMappingVer1BackingInfo == null ?
                    null : virtualDiskRawDiskMappingVer1BackingInfo.dynamicType;

            info.deviceName = virtualDiskRawDiskMappingVer1BackingInfo.deviceName;

            info.compatibilityMode = virtualDiskRawDiskMappingVer1BackingInfo.compatibilityMode;

            // Same two-level check as in the Vim20 overload: datastore is converted to the Vim50
            // type only when it is set.
            info.datastore =
                virtualDiskRawDiskMappingVer1BackingInfo == null ?
                    null : virtualDiskRawDiskMappingVer1BackingInfo.datastore == null ?
                        null : virtualDiskRawDiskMappingVer1BackingInfo.datastore.ConvertTo50();

            info.diskMode = virtualDiskRawDiskMappingVer1BackingInfo.diskMode;

            info.fileName =
                virtualDiskRawDiskMappingVer1BackingInfo == null ?
                    null : virtualDiskRawDiskMappingVer1BackingInfo.fileName;

            info.lunUuid = virtualDiskRawDiskMappingVer1BackingInfo.lunUuid;

            return info;
        }

        /// <summary>
        /// Converts a Vim40 raw-disk backing to Vim20: four fields are moved, and only
        /// dynamicProperty needs a nested conversion.
        /// </summary>
        public static Vim20.VirtualDiskRawDiskVer2BackingInfo ConvertTo20(
            this Vim40.VirtualDiskRawDiskVer2BackingInfo virtualDiskRawDiskVer2BackingInfo)
        {
            Vim20.VirtualDiskRawDiskVer2BackingInfo info =
                new Vim20.VirtualDiskRawDiskVer2BackingInfo();

            // dynamicProperty is the only model-specific member here, so it is the only one passed
            // to a converter; null stays null.
            info.dynamicProperty =
                virtualDiskRawDiskVer2BackingInfo == null ?
                    null : virtualDiskRawDiskVer2BackingInfo.dynamicProperty == null ?
                        null : virtualDiskRawDiskVer2BackingInfo.dynamicProperty.ConvertTo20();

            info.dynamicType =
                virtualDiskRawDiskVer2BackingInfo == null ?
                    null : virtualDiskRawDiskVer2BackingInfo.dynamicType;

            // deviceName is copied as is into the Vim20 object.
            info.deviceName =
                virtualDiskRawDiskVer2BackingInfo == null ?
                    null : virtualDiskRawDiskVer2BackingInfo.deviceName;

            // descriptorFileName needs no conversion between these models and is assigned
            // directly.
            info.descriptorFileName = virtualDiskRawDiskVer2BackingInfo.descriptorFileName;

            return info;
        }

        /// <summary>
        /// Vim50 source variant of the previous method; the compiler selects it from the argument's
        /// static type.
        /// </summary>
        public static Vim20.VirtualDiskRawDiskVer2BackingInfo ConvertTo20(
            this Vim50.VirtualDiskRawDiskVer2BackingInfo virtualDiskRawDiskVer2BackingInfo)
        {
            Vim20.VirtualDiskRawDiskVer2BackingInfo info =
                new Vim20.VirtualDiskRawDiskVer2BackingInfo();

            // Resolves to the ConvertTo20 overload that takes the Vim50 dynamicProperty type.
            info.dynamicProperty =
                virtualDiskRawDiskVer2BackingInfo == null ?
                    null : virtualDiskRawDiskVer2BackingInfo.dynamicProperty == null ?
                        null : virtualDiskRawDiskVer2BackingInfo.dynamicProperty.ConvertTo20();

            info.dynamicType =
                virtualDiskRawDiskVer2BackingInfo == null ?
                    null : virtualDiskRawDiskVer2BackingInfo.dynamicType;

            info.deviceName =
                virtualDiskRawDiskVer2BackingInfo == null ?
                    null : virtualDiskRawDiskVer2BackingInfo.deviceName;

            // descriptorFileName is carried from Vim50 to Vim20 unchanged.
            info.descriptorFileName = virtualDiskRawDiskVer2BackingInfo.descriptorFileName;

            return info;
        }

        /// <summary>
        /// Upgrades a Vim20 raw-disk backing to Vim40 by copying the same four fields as the
        /// downgrade methods.
        /// </summary>
        public static Vim40.VirtualDiskRawDiskVer2BackingInfo ConvertTo40(
            this Vim20.VirtualDiskRawDiskVer2BackingInfo virtualDiskRawDiskVer2BackingInfo)
        {
            Vim40.VirtualDiskRawDiskVer2BackingInfo info =
                new Vim40.VirtualDiskRawDiskVer2BackingInfo();

            // The Vim20 dynamicProperty is converted with ConvertTo40 when present.
            info.dynamicProperty =
                virtualDiskRawDiskVer2BackingInfo == null ?
                    null : virtualDiskRawDiskVer2BackingInfo.dynamicProperty == null ?
                        null : virtualDiskRawDiskVer2BackingInfo.dynamicProperty.ConvertTo40();

            info.dynamicType =
                virtualDiskRawDiskVer2BackingInfo == null ?
                    null : virtualDiskRawDiskVer2BackingInfo.dynamicType;

            info.deviceName =
                virtualDiskRawDiskVer2BackingInfo == null ?
                    null : virtualDiskRawDiskVer2BackingInfo.deviceName;

            // descriptorFileName keeps its value in the Vim40 result.
            info.descriptorFileName = virtualDiskRawDiskVer2BackingInfo.descriptorFileName;

            return info;
        }

        /// <summary>
        /// Converts a Vim50 raw-disk backing to Vim40; apart from the nested converter chosen, it
        /// matches the Vim20 overload.
        /// </summary>
        public static Vim40.VirtualDiskRawDiskVer2BackingInfo ConvertTo40(
            this Vim50.VirtualDiskRawDiskVer2BackingInfo virtualDiskRawDiskVer2BackingInfo)
        {
            Vim40.VirtualDiskRawDiskVer2BackingInfo info =
                new Vim40.VirtualDiskRawDiskVer2BackingInfo();

            // The ConvertTo40 overload for the Vim50 property type runs here.
            info.dynamicProperty =
                virtualDiskRawDiskVer2BackingInfo == null ?
                    null : virtualDiskRawDiskVer2BackingInfo.dynamicProperty == null ?
                        null : virtualDiskRawDiskVer2BackingInfo.dynamicProperty.ConvertTo40();

            info.dynamicType =
                virtualDiskRawDiskVer2BackingInfo == null ?
                    null : virtualDiskRawDiskVer2BackingInfo.dynamicType;

            info.deviceName =
                virtualDiskRawDiskVer2BackingInfo == null ?
                    null : virtualDiskRawDiskVer2BackingInfo.deviceName;

            info.descriptorFileName = virtualDiskRawDiskVer2BackingInfo.descriptorFileName;

            return info;
        }

        /// <summary>
        /// Upgrades a Vim20 raw-disk backing to Vim50; fields not set below keep the defaults the
        /// Vim50 constructor gives them.
        /// </summary>
        public static Vim50.VirtualDiskRawDiskVer2BackingInfo ConvertTo50(
            this Vim20.VirtualDiskRawDiskVer2BackingInfo virtualDiskRawDiskVer2BackingInfo)
        {
            Vim50.VirtualDiskRawDiskVer2BackingInfo info =
                new Vim50.VirtualDiskRawDiskVer2BackingInfo();

            // dynamicProperty becomes its Vim50 form through ConvertTo50, or stays null when
            // absent.
            info.dynamicProperty =
                virtualDiskRawDiskVer2BackingInfo == null ?
                    null : virtualDiskRawDiskVer2BackingInfo.dynamicProperty == null ?
                        null : virtualDiskRawDiskVer2BackingInfo.dynamicProperty.ConvertTo50();

            info.dynamicType =
                virtualDiskRawDiskVer2BackingInfo == null ?
                    null : virtualDiskRawDiskVer2BackingInfo.dynamicType;

            info.deviceName =
                virtualDiskRawDiskVer2BackingInfo == null ?
                    null : virtualDiskRawDiskVer2BackingInfo.deviceName;

            info.descriptorFileName = virtualDiskRawDiskVer2BackingInfo.descriptorFileName;

            return info;
        }

        /// <summary>
        /// Vim40-to-Vim50 form of the raw-disk backing upgrade, using the same four-field copy.
        /// </summary>
        public static Vim50.VirtualDiskRawDiskVer2BackingInfo ConvertTo50(
            this Vim40.VirtualDiskRawDiskVer2BackingInfo virtualDiskRawDiskVer2BackingInfo)
        {
            Vim50.VirtualDiskRawDiskVer2BackingInfo info =
                new Vim50.VirtualDiskRawDiskVer2BackingInfo();

            // The Vim40 dynamicProperty is converted to the Vim50 type when it is set.
            info.dynamicProperty =
                virtualDiskRawDiskVer2BackingInfo == null ?
                    null : virtualDiskRawDiskVer2BackingInfo.dynamicProperty == null ?
                        null : virtualDiskRawDiskVer2BackingInfo.dynamicProperty.ConvertTo50();

            info.dynamicType =
                virtualDiskRawDiskVer2BackingInfo == null ?
                    null : virtualDiskRawDiskVer2BackingInfo.dynamicType;

            info.deviceName =
                virtualDiskRawDiskVer2BackingInfo == null ?
                    null : virtualDiskRawDiskVer2BackingInfo.deviceName;

            // descriptorFileName is the last field copied; it passes into the Vim50 object
            // unchanged.
            info.descriptorFileName = virtualDiskRawDiskVer2BackingInfo.descriptorFileName;

            return info;
        }
    }
}
