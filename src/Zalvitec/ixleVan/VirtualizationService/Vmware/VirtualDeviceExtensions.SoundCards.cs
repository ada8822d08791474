/*
 * Converts sound card device descriptions between the Vim20, Vim40 and Vim50 object models with
 * extension methods that all follow one pattern. Each method creates a fresh target-model device
 * and passes the nested backing, deviceInfo, connectable and dynamicProperty values to the
 * matching ConvertTo20, ConvertTo40 or ConvertTo50 extension for their own types. It then copies
 * the scalar fields key, controllerKey, unitNumber and dynamicType, along with their Specified
 * flags. A null nested value stays null instead of being converted, and the methods share no
 * state, so they can be called in any order. Ensoniq 1371 devices are converted here only to Vim40
 * and Vim50, while SoundBlaster 16 devices go to all three models.
 */
using Vim20 = Zalvitec.Vmware.Vim20;
using Vim40 = Zalvitec.Vmware.Vim40;
using Vim50 = Zalvitec.Vmware.Vim50;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
    public static partial class VirtualDeviceExtensions
    {
        #region Conversion from 20 and 50 to 40

        /// <summary>
        /// Builds a Vim40 Ensoniq device from a Vim20 one. The receiver itself is not null-checked,
        /// so calling this on a null reference throws NullReferenceException at the first field
        /// read, unlike the nested values below, which are tested first.
        /// </summary>
        public static Vim40.VirtualEnsoniq1371 ConvertTo40(this Vim20.VirtualEnsoniq1371 virtualEnsoniq1371)
        {
            Vim40.VirtualEnsoniq1371 newVirtualMachineConfigInfo = new Zalvitec.Vmware.Vim40.VirtualEnsoniq1371();
            // The null test keeps an absent backing absent in the result and avoids handing null
            // to the nested converter. Without it, a device with no backing would depend on how
            // that converter treats a null receiver.
            newVirtualMachineConfigInfo.backing = virtualEnsoniq1371.backing == null ? null : virtualEnsoniq1371.backing.ConvertTo40();
            newVirtualMachineConfigInfo.deviceInfo = virtualEnsoniq1371.deviceInfo == null ? null : virtualEnsoniq1371.deviceInfo.ConvertTo40();
            newVirtualMachineConfigInfo.connectable = virtualEnsoniq1371.connectable == null ? null : virtualEnsoniq1371.connectable.ConvertTo40();
            // controllerKey and its Specified flag are copied as a pair. For example, 100 with
            // true becomes 100 with true, and 100 with false still copies the 100 but leaves it
            // flagged as not set, exactly as in the source.
            newVirtualMachineConfigInfo.controllerKey = virtualEnsoniq1371.controllerKey;
            newVirtualMachineConfigInfo.controllerKeySpecified = virtualEnsoniq1371.controllerKeySpecified;
            newVirtualMachineConfigInfo.dynamicProperty = virtualEnsoniq1371.dynamicProperty == null ? null : virtualEnsoniq1371.dynamicProperty.ConvertTo40();
            newVirtualMachineConfigInfo.dynamicType = virtualEnsoniq1371.dynamicType;
            // key is copied verbatim, so 3000 in the source is 3000 in the result. No renumbering
            // or conflict check happens here, so a caller merging devices into another model must
            // handle duplicate keys itself.
            newVirtualMachineConfigInfo.key = virtualEnsoniq1371.key;
            newVirtualMachineConfigInfo.unitNumber = virtualEnsoniq1371.unitNumber;
            // unitNumber follows the same pair rule as controllerKey. A source with unitNumber 0
            // and unitNumberSpecified false yields 0 and false, so a zero here does not by itself
            // mean unit zero was chosen.
            newVirtualMachineConfigInfo.unitNumberSpecified = virtualEnsoniq1371.unitNumberSpecified;

            return newVirtualMachineConfigInfo;
        }

        /// <summary>
        /// Produces the same Vim40 result shape as the Vim20 overload, but reads from a Vim50
        /// device. Only the fields assigned below reach the result, and anything else on the Vim50
        /// object is not carried over.
        /// </summary>
        public static Vim40.VirtualEnsoniq1371 ConvertTo40(this Vim50.VirtualEnsoniq1371 virtualEnsoniq1371)
        {
            Vim40.VirtualEnsoniq1371 newVirtualMachineConfigInfo = new Zalvitec.Vmware.Vim40.VirtualEnsoniq1371();
            newVirtualMachineConfigInfo.backing = virtualEnsoniq1371.backing == null ? null : virtualEnsoniq1371.backing.ConvertTo40();
            newVirtualMachineConfigInfo.deviceInfo = virtualEnsoniq1371.deviceInfo == null ? null : virtualEnsoniq1371.deviceInfo.ConvertTo40();
            newVirtualMachineConfigInfo.connectable = virtualEnsoniq1371.connectable == null ? null : virtualEnsoniq1371.connectable.ConvertTo40();
            newVirtualMachineConfigInfo.controllerKey = virtualEnsoniq1371.controllerKey;
            newVirtualMachineConfigInfo.controllerKeySpecified = virtualEnsoniq1371.controllerKeySpecified;
            // dynamicProperty goes through its own ConvertTo40 overload rather than being assigned
            // directly, because the Vim50 and Vim40 property types differ. A null value is passed
            // on as null.
            newVirtualMachineConfigInfo.dynamicProperty = virtualEnsoniq1371.dynamicProperty == null ? null : virtualEnsoniq1371.dynamicProperty.ConvertTo40();
            // dynamicType is a plain value assigned across unchanged, with no Specified flag to
            // keep in step.
            newVirtualMachineConfigInfo.dynamicType = virtualEnsoniq1371.dynamicType;
            newVirtualMachineConfigInfo.key = virtualEnsoniq1371.key;
            newVirtualMachineConfigInfo.unitNumber = virtualEnsoniq1371.unitNumber;
            newVirtualMachineConfigInfo.unitNumberSpecified = virtualEnsoniq1371.unitNumberSpecified;

            return newVirtualMachineConfigInfo;
        }
        #endregion
        #region Conversion from 20 to 50
        /// <summary>
        /// Converts a Vim20 Ensoniq device straight to Vim50 without passing through Vim40. Each
        /// nested value uses its ConvertTo50 overload, so the result holds only Vim50 types.
        /// </summary>
        public static Vim50.VirtualEnsoniq1371 ConvertTo50(this Vim20.VirtualEnsoniq1371 virtualEnsoniq1371)
        {
            Vim50.VirtualEnsoniq1371 newVirtualMachineConfigInfo = new Zalvitec.Vmware.Vim50.VirtualEnsoniq1371();
            newVirtualMachineConfigInfo.backing = virtualEnsoniq1371.backing == null ? null : virtualEnsoniq1371.backing.ConvertTo50();
            newVirtualMachineConfigInfo.deviceInfo = virtualEnsoniq1371.deviceInfo == null ? null : virtualEnsoniq1371.deviceInfo.ConvertTo50();
            newVirtualMachineConfigInfo.connectable = virtualEnsoniq1371.connectable == null ? null : virtualEnsoniq1371.connectable.ConvertTo50();
            // Copying controllerKeySpecified right after controllerKey keeps the pair consistent.
            // Setting only one of them would leave the result claiming a value is set when it is
            // not, or the reverse.
            newVirtualMachineConfigInfo.controllerKey = virtualEnsoniq1371.controllerKey;
            newVirtualMachineConfigInfo.controllerKeySpecified = virtualEnsoniq1371.controllerKeySpecified;
            newVirtualMachineConfigInfo.dynamicProperty = virtualEnsoniq1371.dynamicProperty == null ? null : virtualEnsoniq1371.dynamicProperty.ConvertTo50();
            newVirtualMachineConfigInfo.dynamicType = virtualEnsoniq1371.dynamicType;
            newVirtualMachineConfigInfo.key = virtualEnsoniq1371.key;
            newVirtualMachineConfigInfo.unitNumber = virtualEnsoniq1371.unitNumber;
            newVirtualMachineConfigInfo.unitNumberSpecified = virtualEnsoniq1371.unitNumberSpecified;

            return newVirtualMachineConfigInfo;
        }
        #endregion
        #region Conversion from 40 to 50
        /// <summary>
        /// Converts a Vim40 Ensoniq device to Vim50 using the same field list as the Vim20-to-Vim50
        /// overload. A field added to this device type must be added to all four Ensoniq methods to
        /// stay symmetric.
        /// </summary>
        public static Vim50.VirtualEnsoniq1371 ConvertTo50(this Vim40.VirtualEnsoniq1371 virtualEnsoniq1371)
        {
            Vim50.VirtualEnsoniq1371 newVirtualMachineConfigInfo = new Zalvitec.Vmware.Vim50.VirtualEnsoniq1371();
            newVirtualMachineConfigInfo.backing = virtualEnsoniq1371.backing == null ? null : virtualEnsoniq1371.backing.ConvertTo50();
            newVirtualMachineConfigInfo.deviceInfo = virtualEnsoniq1371.deviceInfo == null ? null : virtualEnsoniq1371.deviceInfo.ConvertTo50();
            newVirtualMachineConfigInfo.connectable = virtualEnsoniq1371.connectable == null ? null : virtualEnsoniq1371.connectable.ConvertTo50();
            // controllerKey is a scalar, so it crosses model versions unchanged. For example, 200
            // stays 200, and its meaning in the target model depends on the controller that
            // carries that key there.
            newVirtualMachineConfigInfo.controllerKey = virtualEnsoniq1371.controllerKey;
            newVirtualMachineConfigInfo.controllerKeySpecified = virtualEnsoniq1371.controllerKeySpecified;
            newVirtualMachineConfigInfo.dynamicProperty = virtualEnsoniq1371.dynamicProperty == null ? null : virtualEnsoniq1371.dynamicProperty.ConvertTo50();
            newVirtualMachineConfigInfo.dynamicType = virtualEnsoniq1371.dynamicType;
            newVirtualMachineConfigInfo.key = virtualEnsoniq1371.key;
            newVirtualMachineConfigInfo.unitNumber = virtualEnsoniq1371.unitNumber;
            newVirtualMachineConfigInfo.unitNumberSpecified = virtualEnsoniq1371.unitNumberSpecified;

            return newVirtualMachineConfigInfo;
        }
        #endregion
        #region Conversion from 40 to 20
        /// <summary>
        /// Converts a SoundBlaster 16 device from Vim40 down to Vim20. The assignments are
        /// independent of each other, so their order carries no meaning. The only nested work is
        /// the four ConvertTo20 calls on backing, deviceInfo, connectable and dynamicProperty.
        /// </summary>
        public static Vim20.VirtualSoundBlaster16 ConvertTo20(this Vim40.VirtualSoundBlaster16 virtualSoundBlaster16)
        {
            Vim20.VirtualSoundBlaster16 newVirtualMachineConfigInfo = new Zalvitec.Vmware.Vim20.VirtualSoundBlaster16();
            newVirtualMachineConfigInfo.backing = virtualSoundBlaster16.backing == null ? null : virtualSoundBlaster16.backing.ConvertTo20();
            newVirtualMachineConfigInfo.deviceInfo = virtualSoundBlaster16.deviceInfo == null ? null : virtualSoundBlaster16.deviceInfo.ConvertTo20();
            // connectable is null-tested like the other nested values, so a device without one
            // yields a Vim20 device whose connectable is null.
            newVirtualMachineConfigInfo.connectable = virtualSoundBlaster16.connectable == null ? null : virtualSoundBlaster16.connectable.ConvertTo20();
            newVirtualMachineConfigInfo.controllerKey = virtualSoundBlaster16.controllerKey;
            newVirtualMachineConfigInfo.controllerKeySpecified = virtualSoundBlaster16.controllerKeySpecified;
            newVirtualMachineConfigInfo.dynamicProperty = virtualSoundBlaster16.dynamicProperty == null ? null : virtualSoundBlaster16.dynamicProperty.ConvertTo20();
            newVirtualMachineConfigInfo.dynamicType = virtualSoundBlaster16.dynamicType;
            newVirtualMachineConfigInfo.key = virtualSoundBlaster16.key;
            newVirtualMachineConfigInfo.unitNumber = virtualSoundBlaster16.unitNumber;
            // unitNumberSpecified travels with unitNumber so the Vim20 device reports the same
            // set-or-not state as the source.
            newVirtualMachineConfigInfo.unitNumberSpecified = virtualSoundBlaster16.unitNumberSpecified;

            return newVirtualMachineConfigInfo;
        }
        #endregion
        #region Conversion from 50 to 20
        /// <summary>
        /// Converts a Vim50 SoundBlaster 16 down to Vim20 in one step. Fields outside the assigned
        /// list are dropped, so any Vim50-only data on the source is lost when going down to Vim20.
        /// </summary>
        public static Vim20.VirtualSoundBlaster16 ConvertTo20(this Vim50.VirtualSoundBlaster16 virtualSoundBlaster16)
        {
            Vim20.VirtualSoundBlaster16 newVirtualMachineConfigInfo = new Zalvitec.Vmware.Vim20.VirtualSoundBlaster16();
            // Each nested converter returns a new Vim20 object for backing, deviceInfo and
            // connectable, so the result does not share these nested objects with the source.
            newVirtualMachineConfigInfo.backing = virtualSoundBlaster16.backing == null ? null : virtualSoundBlaster16.backing.ConvertTo20();
            newVirtualMachineConfigInfo.deviceInfo = virtualSoundBlaster16.deviceInfo == null ? null : virtualSoundBlaster16.deviceInfo.ConvertTo20();
            newVirtualMachineConfigInfo.connectable = virtualSoundBlaster16.connectable == null ? null : virtualSoundBlaster16.connectable.ConvertTo20();
            newVirtualMachineConfigInfo.controllerKey = virtualSoundBlaster16.controllerKey;
            newVirtualMachineConfigInfo.controllerKeySpecified = virtualSoundBlaster16.controllerKeySpecified;
            newVirtualMachineConfigInfo.dynamicProperty = virtualSoundBlaster16.dynamicProperty == null ? null : virtualSoundBlaster16.dynamicProperty.ConvertTo20();
            newVirtualMachineConfigInfo.dynamicType = virtualSoundBlaster16.dynamicType;
            newVirtualMachineConfigInfo.key = virtualSoundBlaster16.key;
            newVirtualMachineConfigInfo.unitNumber = virtualSoundBlaster16.unitNumber;
            newVirtualMachineConfigInfo.unitNumberSpecified = virtualSoundBlaster16.unitNumberSpecified;

            return newVirtualMachineConfigInfo;
        }
        #endregion
        #region Conversion from 20 to 40
        /// <summary>
        /// Converts a Vim20 SoundBlaster 16 up to Vim40. Any Vim40 field not listed below is left
        /// as the freshly created object has it.
        /// </summary>
        public static Vim40.VirtualSoundBlaster16 ConvertTo40(this Vim20.VirtualSoundBlaster16 virtualSoundBlaster16)
        {
            Vim40.VirtualSoundBlaster16 newVirtualMachineConfigInfo = new Zalvitec.Vmware.Vim40.VirtualSoundBlaster16();
            newVirtualMachineConfigInfo.backing = virtualSoundBlaster16.backing == null ? null : virtualSoundBlaster16.backing.ConvertTo40();
            newVirtualMachineConfigInfo.deviceInfo = virtualSoundBlaster16.deviceInfo == null ? null : virtualSoundBlaster16.deviceInfo.ConvertTo40();
            newVirtualMachineConfigInfo.connectable = virtualSoundBlaster16.connectable == null ? null : virtualSoundBlaster16.connectable.ConvertTo40();
            newVirtualMachineConfigInfo.controllerKey = virtualSoundBlaster16.controllerKey;
            newVirtualMachineConfigInfo.controllerKeySpecified = virtualSoundBlaster16.controllerKeySpecified;
            // A null dynamicProperty in the source stays null in the result rather than becoming
            // an empty collection.
            newVirtualMachineConfigInfo.dynamicProperty = virtualSoundBlaster16.dynamicProperty == null ? null : virtualSoundBlaster16.dynamicProperty.ConvertTo40();
            newVirtualMachineConfigInfo.dynamicType = virtualSoundBlaster16.dynamicType;
            newVirtualMachineConfigInfo.key = virtualSoundBlaster16.key;
            newVirtualMachineConfigInfo.unitNumber = virtualSoundBlaster16.unitNumber;
            newVirtualMachineConfigInfo.unitNumberSpecified = virtualSoundBlaster16.unitNumberSpecified;

            return newVirtualMachineConfigInfo;
        }
        #endregion
        #region Conversion from 50 to 40
        /// <summary>
        /// Converts a Vim50 SoundBlaster 16 to Vim40 with the same null and Specified handling as
        /// the other overloads. The receiver must not be null.
        /// </summary>
        public static Vim40.VirtualSoundBlaster16 ConvertTo40(this Vim50.VirtualSoundBlaster16 virtualSoundBlaster16)
        {
            Vim40.VirtualSoundBlaster16 newVirtualMachineConfigInfo = new Zalvitec.Vmware.Vim40.VirtualSoundBlaster16();
            newVirtualMachineConfigInfo.backing = virtualSoundBlaster16.backing == null ? null : virtualSoundBlaster16.backing.ConvertTo40();
            newVirtualMachineConfigInfo.deviceInfo = virtualSoundBlaster16.deviceInfo == null ? null : virtualSoundBlaster16.deviceInfo.ConvertTo40();
            newVirtualMachineConfigInfo.connectable = virtualSoundBlaster16.connectable == null ? null : virtualSoundBlaster16.connectable.ConvertTo40();
            newVirtualMachineConfigInfo.controllerKey = virtualSoundBlaster16.controllerKey;
            newVirtualMachineConfigInfo.controllerKeySpecified = virtualSoundBlaster16.controllerKeySpecified;
            // dynamicProperty is converted last among the nested values, but the placement has no
            // effect because no step reads another step's output.
            newVirtualMachineConfigInfo.dynamicProperty = virtualSoundBlaster16.dynamicProperty == null ? null : virtualSoundBlaster16.dynamicProperty.ConvertTo40();
            newVirtualMachineConfigInfo.dynamicType = virtualSoundBlaster16.dynamicType;
            newVirtualMachineConfigInfo.key = virtualSoundBlaster16.key;
            newVirtualMachineConfigInfo.unitNumber = virtualSoundBlaster16.unitNumber;
            newVirtualMachineConfigInfo.unitNumberSpecified = virtualSoundBlaster16.unitNumberSpecified;

            return newVirtualMachineConfigInfo;
        }
        #endregion
        #region Conversion from 20 to 50
        /// <summary>
        /// Converts a Vim20 SoundBlaster 16 directly to Vim50, which covers the one version pair
        /// the Vim40 path would otherwise need two calls for.
        /// </summary>
        public static Vim50.VirtualSoundBlaster16 ConvertTo50(this Vim20.VirtualSoundBlaster16 virtualSoundBlaster16)
        {
            Vim50.VirtualSoundBlaster16 newVirtualMachineConfigInfo = new Zalvitec.Vmware.Vim50.VirtualSoundBlaster16();
            newVirtualMachineConfigInfo.backing = virtualSoundBlaster16.backing == null ? null : virtualSoundBlaster16.backing.ConvertTo50();
            newVirtualMachineConfigInfo.deviceInfo = virtualSoundBlaster16.deviceInfo == null ? null : virtualSoundBlaster16.deviceInfo.ConvertTo50();
            newVirtualMachineConfigInfo.connectable = virtualSoundBlaster16.connectable == null ? null : virtualSoundBlaster16.connectable.ConvertTo50();
            // controllerKey 0 with controllerKeySpecified true stays 0 and true, so a zero key is
            // kept as an explicit value rather than treated as missing.
            newVirtualMachineConfigInfo.controllerKey = virtualSoundBlaster16.controllerKey;
            newVirtualMachineConfigInfo.controllerKeySpecified = virtualSoundBlaster16.controllerKeySpecified;
            newVirtualMachineConfigInfo.dynamicProperty = virtualSoundBlaster16.dynamicProperty == null ? null : virtualSoundBlaster16.dynamicProperty.ConvertTo50();
            newVirtualMachineConfigInfo.dynamicType = virtualSoundBlaster16.dynamicType;
            newVirtualMachineConfigInfo.key = virtualSoundBlaster16.key;
            newVirtualMachineConfigInfo.unitNumber = virtualSoundBlaster16.unitNumber;
            newVirtualMachineConfigInfo.unitNumberSpecified = virtualSoundBlaster16.unitNumberSpecified;

            return newVirtualMachineConfigInfo;
        }
        #endregion
        #region Conversion from 40 to 50
        /// <summary>
        /// Converts a Vim40 SoundBlaster 16 to Vim50. It completes the set, so every SoundBlaster
        /// 16 version pair here has a direct converter.
        /// </summary>
        public static Vim50.VirtualSoundBlaster16 ConvertTo50(this Vim40.VirtualSoundBlaster16 virtualSoundBlaster16)
        {
            Vim50.VirtualSoundBlaster16 newVirtualMachineConfigInfo = new Zalvitec.Vmware.Vim50.VirtualSoundBlaster16();
            newVirtualMachineConfigInfo.backing = virtualSoundBlaster16.backing == null ? null : virtualSoundBlaster16.backing.ConvertTo50();
            newVirtualMachineConfigInfo.deviceInfo = virtualSoundBlaster16.deviceInfo == null ? null : virtualSoundBlaster16.deviceInfo.ConvertTo50();
            newVirtualMachineConfigInfo.connectable = virtualSoundBlaster16.connectable == null ? null : virtualSoundBlaster16.connectable.ConvertTo50();
            newVirtualMachineConfigInfo.controllerKey = virtualSoundBlaster16.controllerKey;
            newVirtualMachineConfigInfo.controllerKeySpecified = virtualSoundBlaster16.controllerKeySpecified;
            newVirtualMachineConfigInfo.dynamicProperty = virtualSoundBlaster16.dynamicProperty == null ? null : virtualSoundBlaster16.dynamicProperty.ConvertTo50();
            newVirtualMachineConfigInfo.dynamicType = virtualSoundBlaster16.dynamicType;
            // key is copied as-is, with no check that it is unique in the target model.
            newVirtualMachineConfigInfo.key = virtualSoundBlaster16.key;
            newVirtualMachineConfigInfo.unitNumber = virtualSoundBlaster16.unitNumber;
            newVirtualMachineConfigInfo.unitNumberSpecified = virtualSoundBlaster16.unitNumberSpecified;

            return newVirtualMachineConfigInfo;
        }
        #endregion
    }
}
