/*
 * Converts device objects between the Vim20, Vim40 and Vim50 namespaces through extension methods
 * that each build a new target-version object and copy the source's members into it. Every method
 * follows the same pattern: nested members (backing, deviceInfo, connectable, dynamicProperty) go
 * through the ConvertTo20, ConvertTo40 or ConvertTo50 overload for that member's type, while plain
 * members and their paired Specified flags are assigned unchanged. All three namespaces are
 * imported without qualification, so a type name defined in more than one of them is ambiguous
 * unless it is qualified. That is why the VirtualKeyboard alias pins the bare name to Vim20, and
 * why the other signatures spell out the version.
 */
using Zalvitec.Vmware.Vim20;
using Zalvitec.Vmware.Vim40;
using Zalvitec.Vmware.Vim50;
using Vim20 = Zalvitec.Vmware.Vim20;
using Vim40 = Zalvitec.Vmware.Vim40;
using Vim50 = Zalvitec.Vmware.Vim50;
using VirtualKeyboard=Zalvitec.Vmware.Vim20.VirtualKeyboard;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
    public static partial class VirtualDeviceExtensions
    {
        /// <summary>
        /// Takes the bare VirtualKeyboard, which the alias above resolves to Vim20.VirtualKeyboard,
        /// and returns a Vim50 copy. Changing or removing that alias changes which overload this
        /// signature declares, or makes it fail to compile. The input itself is not null-checked,
        /// so calling this on a null reference throws a NullReferenceException as soon as its
        /// backing member is read.
        /// </summary>
        public static Vim50.VirtualKeyboard ConvertTo50(this VirtualKeyboard virtualKeyboard)
        {
            // Each nested member is tested for null before it is converted, because converting a
            // null member would dereference null; a missing backing, deviceInfo, connectable or
            // dynamicProperty therefore stays null in the copy instead of becoming a default
            // object. Values such as controllerKey and unitNumber are copied together with their
            // Specified flags, so the pair keeps its meaning. For example, a source with
            // unitNumber 3 and unitNumberSpecified false gives a target holding 3 but still marked
            // unspecified. If only the value were copied, the new object's flag would keep its
            // default.
            return new Vim50.VirtualKeyboard
                {
                    backing = virtualKeyboard.backing == null ? null : virtualKeyboard.backing.ConvertTo50(),
                    deviceInfo =
                        virtualKeyboard.deviceInfo == null ? null :
                        virtualKeyboard.deviceInfo.ConvertTo50(),
                    connectable =
                        virtualKeyboard.connectable == null ? null :
                        virtualKeyboard.connectable.ConvertTo50(),
                    controllerKey = virtualKeyboard.controllerKey,
                    controllerKeySpecified = virtualKeyboard.controllerKeySpecified,
                    dynamicProperty =
                        virtualKeyboard.dynamicProperty == null ? null :
                        virtualKeyboard.dynamicProperty.ConvertTo50(),
                    dynamicType = virtualKeyboard.dynamicType,
                    key = virtualKeyboard.key,
                    unitNumber = virtualKeyboard.unitNumber,
                    unitNumberSpecified = virtualKeyboard.unitNumberSpecified
                };
        }

        /// <summary>
        /// Same conversion as the Vim20 overload, but its source is Vim40.VirtualKeyboard. The body
        /// must stay in step with the Vim20 version: a member added to one and not the other would
        /// be dropped only for that source version.
        /// </summary>
        public static Vim50.VirtualKeyboard ConvertTo50(this Vim40.VirtualKeyboard virtualKeyboard)
        {
            // The result is always a new Vim50 object, and the source is never modified.
            // dynamicType is assigned as-is, not converted, so the target holds the same value the
            // source held.
            return new Vim50.VirtualKeyboard
                {
                    backing = virtualKeyboard.backing == null ? null : virtualKeyboard.backing.ConvertTo50(),
                    deviceInfo =
                        virtualKeyboard.deviceInfo == null ? null :
                        virtualKeyboard.deviceInfo.ConvertTo50(),
                    connectable =
                        virtualKeyboard.connectable == null ? null :
                        virtualKeyboard.connectable.ConvertTo50(),
                    controllerKey = virtualKeyboard.controllerKey,
                    controllerKeySpecified = virtualKeyboard.controllerKeySpecified,
                    dynamicProperty =
                        virtualKeyboard.dynamicProperty == null ? null :
                        virtualKeyboard.dynamicProperty.ConvertTo50(),
                    dynamicType = virtualKeyboard.dynamicType,
                    key = virtualKeyboard.key,
                    unitNumber = virtualKeyboard.unitNumber,
                    unitNumberSpecified = virtualKeyboard.unitNumberSpecified
                };
        }

        /// <summary>
        /// Downgrades a Vim40 video card to Vim20 by building a new Vim20 object and copying member
        /// by member. Like every method here, it dereferences the input directly, so a null source
        /// throws.
        /// </summary>
        public static Vim20.VirtualMachineVideoCard ConvertTo20(this Vim40.VirtualMachineVideoCard virtualMachineVideoCard)
        {
            // Besides the shared device members, a video card carries videoRamSizeInKB and its
            // flag, and both are copied verbatim with no unit change. For example, 8192 with
            // videoRamSizeInKBSpecified true arrives as 8192 and true. The nested members are
            // converted with ConvertTo20, so each nested object in the result is of its Vim20
            // type.
            return new Vim20.VirtualMachineVideoCard
                {
                    backing = virtualMachineVideoCard.backing == null ? null : virtualMachineVideoCard.backing.ConvertTo20(),
                    deviceInfo =
                        virtualMachineVideoCard.deviceInfo == null ? null :
                        virtualMachineVideoCard.deviceInfo.ConvertTo20(),
                    connectable =
                        virtualMachineVideoCard.connectable == null ? null :
                        virtualMachineVideoCard.connectable.ConvertTo20(),
                    controllerKey = virtualMachineVideoCard.controllerKey,
                    controllerKeySpecified = virtualMachineVideoCard.controllerKeySpecified,
                    dynamicProperty =
                        virtualMachineVideoCard.dynamicProperty == null ? null :
                        virtualMachineVideoCard.dynamicProperty.ConvertTo20(),
                    dynamicType = virtualMachineVideoCard.dynamicType,
                    key = virtualMachineVideoCard.key,
                    unitNumber = virtualMachineVideoCard.unitNumber,
                    unitNumberSpecified = virtualMachineVideoCard.unitNumberSpecified,
                    videoRamSizeInKB = virtualMachineVideoCard.videoRamSizeInKB,
                    videoRamSizeInKBSpecified = virtualMachineVideoCard.videoRamSizeInKBSpecified
                };
        }

        /// <summary>
        /// Downgrades a Vim50 video card to Vim20. The initializer lists only the members named
        /// here, so any member the Vim50 source has beyond these is not carried into the result.
        /// </summary>
        public static Vim20.VirtualMachineVideoCard ConvertTo20(this Vim50.VirtualMachineVideoCard virtualMachineVideoCard)
        {
            return new Vim20.VirtualMachineVideoCard
                {
                    backing = virtualMachineVideoCard.backing == null ? null : virtualMachineVideoCard.backing.ConvertTo20(),
                    deviceInfo =
                        virtualMachineVideoCard.deviceInfo == null ? null :
                        virtualMachineVideoCard.deviceInfo.ConvertTo20(),
                    connectable =
                        virtualMachineVideoCard.connectable == null ? null :
                        virtualMachineVideoCard.connectable.ConvertTo20(),
                    controllerKey = virtualMachineVideoCard.controllerKey,
                    controllerKeySpecified = virtualMachineVideoCard.controllerKeySpecified,
                    dynamicProperty =
                        virtualMachineVideoCard.dynamicProperty == null ? null :
                        virtualMachineVideoCard.dynamicProperty.ConvertTo20(),
                    dynamicType = virtualMachineVideoCard.dynamicType,
                    key = virtualMachineVideoCard.key,
                    unitNumber = virtualMachineVideoCard.unitNumber,
                    unitNumberSpecified = virtualMachineVideoCard.unitNumberSpecified,
                    videoRamSizeInKB = virtualMachineVideoCard.videoRamSizeInKB,
                    videoRamSizeInKBSpecified = virtualMachineVideoCard.videoRamSizeInKBSpecified
                };
        }

        /// <summary>
        /// Upgrades a Vim20 video card to Vim40. Nested members go through ConvertTo40 when they
        /// are non-null, and scalar members are assigned directly. Members of the Vim40 type that
        /// are not set here keep whatever value a newly constructed Vim40 object gives them.
        /// </summary>
        public static Vim40.VirtualMachineVideoCard ConvertTo40(this Vim20.VirtualMachineVideoCard virtualMachineVideoCard)
        {
            return new Vim40.VirtualMachineVideoCard
                {
                    backing = virtualMachineVideoCard.backing == null ? null : virtualMachineVideoCard.backing.ConvertTo40(),
                    deviceInfo =
                        virtualMachineVideoCard.deviceInfo == null ? null :
                        virtualMachineVideoCard.deviceInfo.ConvertTo40(),
                    connectable =
                        virtualMachineVideoCard.connectable == null ? null :
                        virtualMachineVideoCard.connectable.ConvertTo40(),
                    controllerKey = virtualMachineVideoCard.controllerKey,
                    controllerKeySpecified = virtualMachineVideoCard.controllerKeySpecified,
                    dynamicProperty =
                        virtualMachineVideoCard.dynamicProperty == null ? null :
                        virtualMachineVideoCard.dynamicProperty.ConvertTo40(),
                    dynamicType = virtualMachineVideoCard.dynamicType,
                    key = virtualMachineVideoCard.key,
                    unitNumber = virtualMachineVideoCard.unitNumber,
                    unitNumberSpecified = virtualMachineVideoCard.unitNumberSpecified,
                    videoRamSizeInKB = virtualMachineVideoCard.videoRamSizeInKB,
                    videoRamSizeInKBSpecified = virtualMachineVideoCard.videoRamSizeInKBSpecified
                };
        }

        /// <summary>
        /// Converts a Vim50 video card down to Vim40, copying the same set of members as the other
        /// video card overloads. key and controllerKey are passed through unchanged, so device and
        /// controller references stay identical across versions only if the caller converts the
        /// controller with the same keys.
        /// </summary>
        public static Vim40.VirtualMachineVideoCard ConvertTo40(this Vim50.VirtualMachineVideoCard virtualMachineVideoCard)
        {
            return new Vim40.VirtualMachineVideoCard
                {
                    backing = virtualMachineVideoCard.backing == null ? null : virtualMachineVideoCard.backing.ConvertTo40(),
                    deviceInfo =
                        virtualMachineVideoCard.deviceInfo == null ? null :
                        virtualMachineVideoCard.deviceInfo.ConvertTo40(),
                    connectable =
                        virtualMachineVideoCard.connectable == null ? null :
                        virtualMachineVideoCard.connectable.ConvertTo40(),
                    controllerKey = virtualMachineVideoCard.controllerKey,
                    controllerKeySpecified = virtualMachineVideoCard.controllerKeySpecified,
                    dynamicProperty =
                        virtualMachineVideoCard.dynamicProperty == null ? null :
                        virtualMachineVideoCard.dynamicProperty.ConvertTo40(),
                    dynamicType = virtualMachineVideoCard.dynamicType,
                    key = virtualMachineVideoCard.key,
                    unitNumber = virtualMachineVideoCard.unitNumber,
                    unitNumberSpecified = virtualMachineVideoCard.unitNumberSpecified,
                    videoRamSizeInKB = virtualMachineVideoCard.videoRamSizeInKB,
                    videoRamSizeInKBSpecified = virtualMachineVideoCard.videoRamSizeInKBSpecified
                };
        }

        /// <summary>
        /// Upgrades a Vim20 video card to Vim50. This is one of two sources, Vim20 and Vim40, that
        /// produce a Vim50 video card. Together with the other video card overloads, it lets a card
        /// be converted between any two of the three versions.
        /// </summary>
        public static Vim50.VirtualMachineVideoCard ConvertTo50(this Vim20.VirtualMachineVideoCard virtualMachineVideoCard)
        {
            return new Vim50.VirtualMachineVideoCard
                {
                    backing = virtualMachineVideoCard.backing == null ? null : virtualMachineVideoCard.backing.ConvertTo50(),
                    deviceInfo =
                        virtualMachineVideoCard.deviceInfo == null ? null :
                        virtualMachineVideoCard.deviceInfo.ConvertTo50(),
                    connectable =
                        virtualMachineVideoCard.connectable == null ? null :
                        virtualMachineVideoCard.connectable.ConvertTo50(),
                    controllerKey = virtualMachineVideoCard.controllerKey,
                    controllerKeySpecified = virtualMachineVideoCard.controllerKeySpecified,
                    dynamicProperty =
                        virtualMachineVideoCard.dynamicProperty == null ? null :
                        virtualMachineVideoCard.dynamicProperty.ConvertTo50(),
                    dynamicType = virtualMachineVideoCard.dynamicType,
                    key = virtualMachineVideoCard.key,
                    unitNumber = virtualMachineVideoCard.unitNumber,
                    unitNumberSpecified = virtualMachineVideoCard.unitNumberSpecified,
                    videoRamSizeInKB = virtualMachineVideoCard.videoRamSizeInKB,
                    videoRamSizeInKBSpecified = virtualMachineVideoCard.videoRamSizeInKBSpecified
                };
        }

        /// <summary>
        /// Upgrades a Vim40 video card to Vim50. The member list matches the other video card
        /// conversions one for one, including both videoRamSizeInKB and videoRamSizeInKBSpecified.
        /// A change to that list should be made in all six video card methods so conversions in
        /// every direction behave the same.
        /// </summary>
        public static Vim50.VirtualMachineVideoCard ConvertTo50(this Vim40.VirtualMachineVideoCard virtualMachineVideoCard)
        {
            return new Vim50.VirtualMachineVideoCard
                {
                    backing = virtualMachineVideoCard.backing == null ? null : virtualMachineVideoCard.backing.ConvertTo50(),
                    deviceInfo =
                        virtualMachineVideoCard.deviceInfo == null ? null :
                        virtualMachineVideoCard.deviceInfo.ConvertTo50(),
                    connectable =
                        virtualMachineVideoCard.connectable == null ? null :
                        virtualMachineVideoCard.connectable.ConvertTo50(),
                    controllerKey = virtualMachineVideoCard.controllerKey,
                    controllerKeySpecified = virtualMachineVideoCard.controllerKeySpecified,
                    dynamicProperty =
                        virtualMachineVideoCard.dynamicProperty == null ? null :
                        virtualMachineVideoCard.dynamicProperty.ConvertTo50(),
                    dynamicType = virtualMachineVideoCard.dynamicType,
                    key = virtualMachineVideoCard.key,
                    unitNumber = virtualMachineVideoCard.unitNumber,
                    unitNumberSpecified = virtualMachineVideoCard.unitNumberSpecified,
                    videoRamSizeInKB = virtualMachineVideoCard.videoRamSizeInKB,
                    videoRamSizeInKBSpecified = virtualMachineVideoCard.videoRamSizeInKBSpecified
                };
        }

        /// <summary>
        /// Downgrades a Vim40 parallel port to Vim20. Like the keyboard, it copies only the shared
        /// device members: backing, deviceInfo, connectable and dynamicProperty are converted when
        /// non-null, and key, controllerKey, unitNumber, dynamicType and the Specified flags are
        /// assigned directly.
        /// </summary>
        public static Vim20.VirtualParallelPort ConvertTo20(this Vim40.VirtualParallelPort virtualParallelPort)
        {
            return new Vim20.VirtualParallelPort
                {
                    backing = virtualParallelPort.backing == null ? null : virtualParallelPort.backing.ConvertTo20(),
                    deviceInfo =
                        virtualParallelPort.deviceInfo == null ? null :
                        virtualParallelPort.deviceInfo.ConvertTo20(),
                    connectable =
                        virtualParallelPort.connectable == null ? null :
                        virtualParallelPort.connectable.ConvertTo20(),
                    controllerKey = virtualParallelPort.controllerKey,
                    controllerKeySpecified = virtualParallelPort.controllerKeySpecified,
                    dynamicProperty =
                        virtualParallelPort.dynamicProperty == null ? null :
                        virtualParallelPort.dynamicProperty.ConvertTo20(),
                    dynamicType = virtualParallelPort.dynamicType,
                    key = virtualParallelPort.key,
                    unitNumber = virtualParallelPort.unitNumber,
                    unitNumberSpecified = virtualParallelPort.unitNumberSpecified
                };
        }

        /// <summary>
        /// Downgrades a Vim50 parallel port to Vim20 with the same member list as the Vim40
        /// overload above. Its backing is converted through ConvertTo20 for the backing's own type,
        /// so whatever that overload does with a given backing decides what port backing the Vim20
        /// result ends up with.
        /// </summary>
        public static Vim20.VirtualParallelPort ConvertTo20(this Vim50.VirtualParallelPort virtualParallelPort)
        {
            return new Vim20.VirtualParallelPort
                {
                    backing = virtualParallelPort.backing == null ? null : virtualParallelPort.backing.ConvertTo20(),
                    deviceInfo =
                        virtualParallelPort.deviceInfo == null ? null :
                        virtualParallelPort.deviceInfo.ConvertTo20(),
                    connectable =
                        virtualParallelPort.connectable == null ? null :
                        virtualParallelPort.connectable.ConvertTo20(),
                    controllerKey = virtualParallelPort.controllerKey,
                    controllerKeySpecified = virtualParallelPort.controllerKeySpecified,
                    dynamicProperty =
                        virtualParallelPort.dynamicProperty == null ? null :
                        virtualParallelPort.dynamicProperty.ConvertTo20(),
                    dynamicType = virtualParallelPort.dynamicType,
                    key = virtualParallelPort.key,
                    unitNumber = virtualParallelPort.unitNumber,
                    unitNumberSpecified = virtualParallelPort.unitNumberSpecified
                };
        }
    }
}
