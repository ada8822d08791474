/*
 * Connection kinds VirtualCenter (0), Host (1) and PhysicalMachine (2), each with display-text
 * keys. Every member after those three except Agent is an alias that repeats the keys of the value
 * it shares.
 */
using Zalvitec.ixleVan.Localization;

namespace Zalvitec.ixleVan.Facade.Enumerations
{
    public enum ConnectionTypes
    {
        [ReadableDescription("ConnectionTypeVirtualCenterFriendlyName", "ConnectionTypeVirtualCenterDescription")]
        VirtualCenter,

        [ReadableDescription("ConnectionTypeHostFriendlyName", "ConnectionTypeHostDescription")]
        Host,

        [ReadableDescription("ConnectionTypePhysicalMachineFriendlyName", "ConnectionTypePhysicalMachineDescription")]
        PhysicalMachine,
        // names that other versions of the callers use for the same values
        [ReadableDescription("ConnectionTypeVirtualCenterFriendlyName", "ConnectionTypeVirtualCenterDescription")]
        VC = VirtualCenter,
        [ReadableDescription("ConnectionTypeHostFriendlyName", "ConnectionTypeHostDescription")]
        HOST = Host,
        [ReadableDescription("ConnectionTypePhysicalMachineFriendlyName", "ConnectionTypePhysicalMachineDescription")]
        PHYSICALMACHINE = PhysicalMachine,
        [ReadableDescription("ConnectionTypePhysicalMachineFriendlyName", "ConnectionTypePhysicalMachineDescription")]
        Physical = PhysicalMachine,
        [ReadableDescription("ConnectionTypeVirtualCenterFriendlyName", "ConnectionTypeVirtualCenterDescription")]
        VirtualConnection = VirtualCenter,
        [ReadableDescription("ConnectionTypeHostFriendlyName", "ConnectionTypeHostDescription")]
        HostConnection = Host,
        [ReadableDescription("ConnectionTypePhysicalMachineFriendlyName", "ConnectionTypePhysicalMachineDescription")]
        PhysicalConnection = PhysicalMachine,
        /// <summary>
        /// VirtualCenter, VC, VirtualConnection and VMware all equal 0, so Enum.ToString on 0 may
        /// return any of them. Compare by value, not by name.
        /// </summary>
        [ReadableDescription("ConnectionTypeVirtualCenterFriendlyName", "ConnectionTypeVirtualCenterDescription")]
        VMware = VirtualCenter,
        /// <summary>
        /// Agent is pinned to 3. Left implicit after VMware (0), it would take 1 and become one
        /// more alias of Host. It has no description attribute.
        /// </summary>
        Agent = 3
    }
}
