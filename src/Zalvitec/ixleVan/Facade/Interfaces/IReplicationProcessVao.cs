/*
 * Lookups used around replication. It finds the source VM and its replica by reference value and
 * name, or a VM by UUID. It also returns the source host, the candidate target hosts and a VM's
 * power state.
 */
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Facade.Interfaces
{
    public interface IReplicationProcessVao
    {
        VirtualMachineNodeDTO GetVirtualMachineToReplicate(string morValue, string name);

        VirtualMachineNodeDTO GetReplicaVirtualMachine(string morValue, string name);

        HostSystemNodeDTO GetSourceHost(string morValue);

        HostSystemNodeDTO[] GetHostsToReplicateTo();

        PowerStateTypes GetVirtualMachinePowerState(string morValue, string name);

        VirtualMachineNodeDTO GetVirtualMachineToReplicateByUuid(string vmUuid);
    }
}
