/*
 * Copies resource, affinity, flag and console settings from a virtual machine's configuration, as
 * read through a newer VIM API binding, into a configuration spec of an older binding. The source
 * is Vim40 or Vim50 and the target is Vim20 or Vim40, always older than the source. The compiler
 * picks each private static overload from the pair of source and target types. Each overload
 * replaces one section of the spec with a freshly built object and leaves the rest of the spec
 * untouched. Nested dynamicProperty arrays and shares objects are converted with ConvertTo20 or
 * ConvertTo40, and only when present. Every other field is copied as is.
 */
using Zalvitec.ixleVan.Facade.Interfaces;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
    public partial class VMwareVirtualMachineDeviceManager : IVirtualMachineDeviceManager
    {
        /// <summary>
        /// Builds the Vim40 memory allocation from the Vim50 one.
        /// sourceVmConfigInfo.memoryAllocation must be non-null, because it is dereferenced with no
        /// check and would throw NullReferenceException.
        /// </summary>
        private static void ConvertMemoryAllocation(Zalvitec.Vmware.Vim50.VirtualMachineConfigInfo sourceVmConfigInfo, Zalvitec.Vmware.Vim40.VirtualMachineConfigSpec spec)
        {
            // Each value is copied together with its Specified flag. Under the .NET XML
            // serialization convention for xxxSpecified fields, a value whose flag is false is
            // left out of the request, so copying both keeps an unset value unset. For example,
            // reservation 1024 with reservationSpecified true is sent as 1024, while a limit with
            // limitSpecified false is still omitted.
            spec.memoryAllocation = new Zalvitec.Vmware.Vim40.ResourceAllocationInfo
            {
                dynamicProperty = sourceVmConfigInfo.memoryAllocation.dynamicProperty == null ? null : sourceVmConfigInfo.memoryAllocation.dynamicProperty.ConvertTo40(),
                dynamicType = sourceVmConfigInfo.memoryAllocation.dynamicType,
                expandableReservation = sourceVmConfigInfo.memoryAllocation.expandableReservation,
                expandableReservationSpecified = sourceVmConfigInfo.memoryAllocation.expandableReservationSpecified,
                limit = sourceVmConfigInfo.memoryAllocation.limit,
                limitSpecified = sourceVmConfigInfo.memoryAllocation.limitSpecified,
                reservation = sourceVmConfigInfo.memoryAllocation.reservation,
                reservationSpecified = sourceVmConfigInfo.memoryAllocation.reservationSpecified
            };
            // Shares is a nested object of another binding, so it needs its own conversion. When
            // the source has none, the new allocation keeps whatever its constructor left there,
            // and ConvertTo40 is not called on null.
            if (sourceVmConfigInfo.memoryAllocation.shares != null)
            {
                spec.memoryAllocation.shares = sourceVmConfigInfo.memoryAllocation.shares.ConvertTo40();
            }
        }
        /// <summary>
        /// Builds a Vim20 affinity from a Vim40 one. affinitySet is assigned without conversion,
        /// and sourceVmConfigInfo.memoryAffinity must be non-null.
        /// </summary>
        private static void ConvertMemoryAffinity(Zalvitec.Vmware.Vim40.VirtualMachineConfigInfo sourceVmConfigInfo, Zalvitec.Vmware.Vim20.VirtualMachineConfigSpec spec)
        {
            // dynamicProperty stays null when the source has none, instead of ConvertTo20 being
            // called on a null value.
            spec.memoryAffinity = new Zalvitec.Vmware.Vim20.VirtualMachineAffinityInfo
            {
                affinitySet = sourceVmConfigInfo.memoryAffinity.affinitySet,
                dynamicProperty = sourceVmConfigInfo.memoryAffinity.dynamicProperty == null ? null : sourceVmConfigInfo.memoryAffinity.dynamicProperty.ConvertTo20(),
                dynamicType = sourceVmConfigInfo.memoryAffinity.dynamicType
            };
        }
        /// <summary>
        /// Same mapping as the overload above, taking a Vim50 source. Only dynamicProperty goes
        /// through ConvertTo20.
        /// </summary>
        private static void ConvertMemoryAffinity(Zalvitec.Vmware.Vim50.VirtualMachineConfigInfo sourceVmConfigInfo, Zalvitec.Vmware.Vim20.VirtualMachineConfigSpec spec)
        {
            spec.memoryAffinity = new Zalvitec.Vmware.Vim20.VirtualMachineAffinityInfo
            {
                affinitySet = sourceVmConfigInfo.memoryAffinity.affinitySet,
                dynamicProperty = sourceVmConfigInfo.memoryAffinity.dynamicProperty == null ? null : sourceVmConfigInfo.memoryAffinity.dynamicProperty.ConvertTo20(),
                dynamicType = sourceVmConfigInfo.memoryAffinity.dynamicType
            };
        }
        /// <summary>
        /// The target here is Vim40, so dynamicProperty goes through ConvertTo40 rather than
        /// ConvertTo20.
        /// </summary>
        private static void ConvertMemoryAffinity(Zalvitec.Vmware.Vim50.VirtualMachineConfigInfo sourceVmConfigInfo, Zalvitec.Vmware.Vim40.VirtualMachineConfigSpec spec)
        {
            spec.memoryAffinity = new Zalvitec.Vmware.Vim40.VirtualMachineAffinityInfo
            {
                affinitySet = sourceVmConfigInfo.memoryAffinity.affinitySet,
                dynamicProperty = sourceVmConfigInfo.memoryAffinity.dynamicProperty == null ? null : sourceVmConfigInfo.memoryAffinity.dynamicProperty.ConvertTo40(),
                dynamicType = sourceVmConfigInfo.memoryAffinity.dynamicType
            };
        }
        /// <summary>
        /// Copies each flag setting paired with its Specified marker, so unset flags stay unset in
        /// the target. htSharing has no Specified partner in this mapping and is copied alone.
        /// sourceVmConfigInfo.flags must be non-null.
        /// </summary>
        private static void ConvertFlags(Zalvitec.Vmware.Vim40.VirtualMachineConfigInfo sourceVmConfigInfo, Zalvitec.Vmware.Vim20.VirtualMachineConfigSpec spec)
        {
            spec.flags = new Zalvitec.Vmware.Vim20.VirtualMachineFlagInfo
            {
                disableAcceleration = sourceVmConfigInfo.flags.disableAcceleration,
                disableAccelerationSpecified = sourceVmConfigInfo.flags.disableAccelerationSpecified,
                dynamicProperty = sourceVmConfigInfo.flags.dynamicProperty == null ? null : sourceVmConfigInfo.flags.dynamicProperty.ConvertTo20(),
                dynamicType = sourceVmConfigInfo.flags.dynamicType,
                enableLogging = sourceVmConfigInfo.flags.enableLogging,
                enableLoggingSpecified = sourceVmConfigInfo.flags.enableLoggingSpecified,
                htSharing = sourceVmConfigInfo.flags.htSharing,
                runWithDebugInfo = sourceVmConfigInfo.flags.runWithDebugInfo,
                runWithDebugInfoSpecified = sourceVmConfigInfo.flags.runWithDebugInfoSpecified,
                useToe = sourceVmConfigInfo.flags.useToe,
                useToeSpecified = sourceVmConfigInfo.flags.useToeSpecified
            };
        }
        /// <summary>
        /// Apart from the source type, this matches the Vim40-source overload above, including the
        /// ConvertTo20 call on dynamicProperty.
        /// </summary>
        private static void ConvertFlags(Zalvitec.Vmware.Vim50.VirtualMachineConfigInfo sourceVmConfigInfo, Zalvitec.Vmware.Vim20.VirtualMachineConfigSpec spec)
        {
            //this crops out diskuuid enabled since vi20 does not have it
            spec.flags = new Zalvitec.Vmware.Vim20.VirtualMachineFlagInfo
            {
                disableAcceleration = sourceVmConfigInfo.flags.disableAcceleration,
                disableAccelerationSpecified = sourceVmConfigInfo.flags.disableAccelerationSpecified,
                dynamicProperty = sourceVmConfigInfo.flags.dynamicProperty == null ? null : sourceVmConfigInfo.flags.dynamicProperty.ConvertTo20(),
                dynamicType = sourceVmConfigInfo.flags.dynamicType,
                enableLogging = sourceVmConfigInfo.flags.enableLogging,
                enableLoggingSpecified = sourceVmConfigInfo.flags.enableLoggingSpecified,
                htSharing = sourceVmConfigInfo.flags.htSharing,
                runWithDebugInfo = sourceVmConfigInfo.flags.runWithDebugInfo,
                runWithDebugInfoSpecified = sourceVmConfigInfo.flags.runWithDebugInfoSpecified,
                useToe = sourceVmConfigInfo.flags.useToe,
                useToeSpecified = sourceVmConfigInfo.flags.useToeSpecified
            };
        }
        /// <summary>
        /// Unlike the Vim20 flag info, the Vim40 flag info carries diskUuidEnabled, so it and its
        /// Specified marker are copied along with the rest.
        /// </summary>
        private static void ConvertFlags(Zalvitec.Vmware.Vim50.VirtualMachineConfigInfo sourceVmConfigInfo, Zalvitec.Vmware.Vim40.VirtualMachineConfigSpec spec)
        {
            spec.flags = new Zalvitec.Vmware.Vim40.VirtualMachineFlagInfo
            {
                disableAcceleration = sourceVmConfigInfo.flags.disableAcceleration,
                disableAccelerationSpecified = sourceVmConfigInfo.flags.disableAccelerationSpecified,
                diskUuidEnabled = sourceVmConfigInfo.flags.diskUuidEnabled,
                diskUuidEnabledSpecified = sourceVmConfigInfo.flags.diskUuidEnabledSpecified,
                dynamicProperty = sourceVmConfigInfo.flags.dynamicProperty == null ? null : sourceVmConfigInfo.flags.dynamicProperty.ConvertTo40(),
                dynamicType = sourceVmConfigInfo.flags.dynamicType,
                enableLogging = sourceVmConfigInfo.flags.enableLogging,
                enableLoggingSpecified = sourceVmConfigInfo.flags.enableLoggingSpecified,
                htSharing = sourceVmConfigInfo.flags.htSharing,
                runWithDebugInfo = sourceVmConfigInfo.flags.runWithDebugInfo,
                runWithDebugInfoSpecified = sourceVmConfigInfo.flags.runWithDebugInfoSpecified,
                useToe = sourceVmConfigInfo.flags.useToe,
                useToeSpecified = sourceVmConfigInfo.flags.useToeSpecified
            };
        }

        /// <summary>
        /// Follows the same field-by-field pattern as the memory allocation conversion, applied to
        /// CPU and targeting Vim20. sourceVmConfigInfo.cpuAllocation must be non-null.
        /// </summary>
        private static void ConvertCpuAllocation(Zalvitec.Vmware.Vim40.VirtualMachineConfigInfo sourceVmConfigInfo, Zalvitec.Vmware.Vim20.VirtualMachineConfigSpec spec)
        {
            spec.cpuAllocation = new Zalvitec.Vmware.Vim20.ResourceAllocationInfo
            {
                dynamicProperty = sourceVmConfigInfo.cpuAllocation.dynamicProperty == null ? null : sourceVmConfigInfo.cpuAllocation.dynamicProperty.ConvertTo20(),
                dynamicType = sourceVmConfigInfo.cpuAllocation.dynamicType,
                expandableReservation = sourceVmConfigInfo.cpuAllocation.expandableReservation,
                expandableReservationSpecified = sourceVmConfigInfo.cpuAllocation.expandableReservationSpecified,
                limit = sourceVmConfigInfo.cpuAllocation.limit,
                limitSpecified = sourceVmConfigInfo.cpuAllocation.limitSpecified,
                reservation = sourceVmConfigInfo.cpuAllocation.reservation,
                reservationSpecified = sourceVmConfigInfo.cpuAllocation.reservationSpecified
            };
            // Null shares are skipped rather than passed to ConvertTo20, so the new allocation
            // keeps its default shares.
            if (sourceVmConfigInfo.cpuAllocation.shares != null)
            {
                spec.cpuAllocation.shares = sourceVmConfigInfo.cpuAllocation.shares.ConvertTo20();
            }
        }
       
        /// <summary>
        /// Vim50 source with a Vim20 target: dynamicProperty and shares both go through
        /// ConvertTo20.
        /// </summary>
        private static void ConvertCpuAllocation(Zalvitec.Vmware.Vim50.VirtualMachineConfigInfo sourceVmConfigInfo, Zalvitec.Vmware.Vim20.VirtualMachineConfigSpec spec)
        {
            spec.cpuAllocation = new Zalvitec.Vmware.Vim20.ResourceAllocationInfo
            {
                dynamicProperty = sourceVmConfigInfo.cpuAllocation.dynamicProperty == null ? null : sourceVmConfigInfo.cpuAllocation.dynamicProperty.ConvertTo20(),
                dynamicType = sourceVmConfigInfo.cpuAllocation.dynamicType,
                expandableReservation = sourceVmConfigInfo.cpuAllocation.expandableReservation,
                expandableReservationSpecified = sourceVmConfigInfo.cpuAllocation.expandableReservationSpecified,
                limit = sourceVmConfigInfo.cpuAllocation.limit,
                limitSpecified = sourceVmConfigInfo.cpuAllocation.limitSpecified,
                reservation = sourceVmConfigInfo.cpuAllocation.reservation,
                reservationSpecified = sourceVmConfigInfo.cpuAllocation.reservationSpecified
            };
            if (sourceVmConfigInfo.cpuAllocation.shares != null)
            {
                spec.cpuAllocation.shares = sourceVmConfigInfo.cpuAllocation.shares.ConvertTo20();
            }
        }

        /// <summary>
        /// Vim50-to-Vim40 counterpart, where the nested dynamicProperty and shares conversions use
        /// ConvertTo40.
        /// </summary>
        private static void ConvertCpuAllocation(Zalvitec.Vmware.Vim50.VirtualMachineConfigInfo sourceVmConfigInfo, Zalvitec.Vmware.Vim40.VirtualMachineConfigSpec spec)
        {
            spec.cpuAllocation = new Zalvitec.Vmware.Vim40.ResourceAllocationInfo
            {
                dynamicProperty = sourceVmConfigInfo.cpuAllocation.dynamicProperty == null ? null : sourceVmConfigInfo.cpuAllocation.dynamicProperty.ConvertTo40(),
                dynamicType = sourceVmConfigInfo.cpuAllocation.dynamicType,
                expandableReservation = sourceVmConfigInfo.cpuAllocation.expandableReservation,
                expandableReservationSpecified = sourceVmConfigInfo.cpuAllocation.expandableReservationSpecified,
                limit = sourceVmConfigInfo.cpuAllocation.limit,
                limitSpecified = sourceVmConfigInfo.cpuAllocation.limitSpecified,
                reservation = sourceVmConfigInfo.cpuAllocation.reservation,
                reservationSpecified = sourceVmConfigInfo.cpuAllocation.reservationSpecified
            };
            if (sourceVmConfigInfo.cpuAllocation.shares != null)
            {
                spec.cpuAllocation.shares = sourceVmConfigInfo.cpuAllocation.shares.ConvertTo40();
            }
        }

        /// <summary>
        /// Replaces spec.consolePreferences outright with a new object, so any console settings
        /// already on spec are overwritten. sourceVmConfigInfo.consolePreferences must be non-null.
        /// </summary>
        private static void ConvertConsolePreferences(Zalvitec.Vmware.Vim40.VirtualMachineConfigInfo sourceVmConfigInfo, Zalvitec.Vmware.Vim20.VirtualMachineConfigSpec spec)
        {
            spec.consolePreferences = new Zalvitec.Vmware.Vim20.VirtualMachineConsolePreferences
            {
                closeOnPowerOffOrSuspend = sourceVmConfigInfo.consolePreferences.closeOnPowerOffOrSuspend,
                closeOnPowerOffOrSuspendSpecified = sourceVmConfigInfo.consolePreferences.closeOnPowerOffOrSuspendSpecified,
                dynamicProperty = sourceVmConfigInfo.consolePreferences.dynamicProperty == null ? null : sourceVmConfigInfo.consolePreferences.dynamicProperty.ConvertTo20(),
                dynamicType = sourceVmConfigInfo.consolePreferences.dynamicType,
                enterFullScreenOnPowerOn = sourceVmConfigInfo.consolePreferences.enterFullScreenOnPowerOn,
                enterFullScreenOnPowerOnSpecified = sourceVmConfigInfo.consolePreferences.enterFullScreenOnPowerOnSpecified,
                powerOnWhenOpened = sourceVmConfigInfo.consolePreferences.powerOnWhenOpened,
                powerOnWhenOpenedSpecified = sourceVmConfigInfo.consolePreferences.powerOnWhenOpenedSpecified
            };
        }
        /// <summary>
        /// Vim50-source counterpart of the method above, producing the same Vim20 object with the
        /// same Specified pairing.
        /// </summary>
        private static void ConvertConsolePreferences(Zalvitec.Vmware.Vim50.VirtualMachineConfigInfo sourceVmConfigInfo, Zalvitec.Vmware.Vim20.VirtualMachineConfigSpec spec)
        {
            spec.consolePreferences = new Zalvitec.Vmware.Vim20.VirtualMachineConsolePreferences
            {
                closeOnPowerOffOrSuspend = sourceVmConfigInfo.consolePreferences.closeOnPowerOffOrSuspend,
                closeOnPowerOffOrSuspendSpecified = sourceVmConfigInfo.consolePreferences.closeOnPowerOffOrSuspendSpecified,
                dynamicProperty = sourceVmConfigInfo.consolePreferences.dynamicProperty == null ? null : sourceVmConfigInfo.consolePreferences.dynamicProperty.ConvertTo20(),
                dynamicType = sourceVmConfigInfo.consolePreferences.dynamicType,
                enterFullScreenOnPowerOn = sourceVmConfigInfo.consolePreferences.enterFullScreenOnPowerOn,
                enterFullScreenOnPowerOnSpecified = sourceVmConfigInfo.consolePreferences.enterFullScreenOnPowerOnSpecified,
                powerOnWhenOpened = sourceVmConfigInfo.consolePreferences.powerOnWhenOpened,
                powerOnWhenOpenedSpecified = sourceVmConfigInfo.consolePreferences.powerOnWhenOpenedSpecified
            };
        }
    }
}
