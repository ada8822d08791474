/*
 * Serializable view modes 0 to 3. Alarms is pinned to 2, since after Default (0) it would
 * otherwise become 1.
 */
using System;

namespace Zalvitec.ixleVan.Facade.Enumerations
{
    [Serializable]
    public enum InventoryViewModeType
    {
        HostsAndClusters,

        VirtualMachinesAndTemplates,
        HostAndClusters = HostsAndClusters,
        VmAndTemplates = VirtualMachinesAndTemplates,
        Default = HostsAndClusters,
        Alarms = 2,
        VirtualMachineList = 3
    }
}
