using System;

namespace Zalvitec.ixleVan.Facade.Enumerations
{
    [Serializable]
    public enum InventoryViewModeType
    {
        HostsAndClusters,

        VirtualMachinesAndTemplates,
        HostAndClusters = HostsAndClusters,
        VmAndTemplates = VirtualMachinesAndTemplates
    }
}
