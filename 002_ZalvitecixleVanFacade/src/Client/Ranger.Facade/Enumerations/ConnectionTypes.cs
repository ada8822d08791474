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
    }
}
