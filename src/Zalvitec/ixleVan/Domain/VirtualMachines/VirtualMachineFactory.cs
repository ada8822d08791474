/*
 * Turns virtual machine node DTOs into VirtualMachineNodeBE objects, each carrying its host, the
 * host credentials and the vCenter credentials. Both Initialize overloads must run first, because
 * CreateVirtualMachines reads the two static providers they set. The providers are shared by every
 * caller in the process, and a later Initialize call replaces the earlier one.
 */
using System.Collections.Generic;

using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Domain.Inventory;
using Zalvitec.ixleVan.Exceptions.Domain;

namespace Zalvitec.ixleVan.Domain.VirtualMachines
{
    public static class VirtualMachineFactory
    {
        private static IInventoryProvider _inventoryService;
        private static IConnectionProvider _connectionService;

        public static void Initialize(IConnectionProvider connectionService)
        {
            VirtualMachineFactory._connectionService = connectionService;
        }

        public static void Initialize(IInventoryProvider inventoryService)
        {
            VirtualMachineFactory._inventoryService = inventoryService;
        }

        /// <summary>
        /// For each DTO, finds the host and vCenter by the VM's UUID, then looks up credentials by
        /// host name and vCenter connection name. The result keeps input order. No arguments gives
        /// an empty list. If any VM has no host, the method throws and returns nothing, even for
        /// VMs already built.
        /// </summary>
        public static List<VirtualMachineNodeBE> CreateVirtualMachines(params VirtualMachineNodeDTO[] dtos)
        {
            List<VirtualMachineNodeBE> vmBEs = new List<VirtualMachineNodeBE>();
            foreach (VirtualMachineNodeDTO vmDTO in dtos)
            {
                HostSystemNodeDTO hostDTO = _inventoryService.FindHostForVmByVmIdentifier(vmDTO.UUID);
                VirtualCenterRootNodeDTO vcDTO = _inventoryService.FindVcForVmByVmIdentifier(vmDTO.UUID, null);
                if (hostDTO == null)
                {
                    throw new HostForVirtualMachineNotFoundException(vmDTO.Name);
                }
                Zalvitec.Common.DTO.Authorization.Vmware.HostConnectionDTO hostCredentials = _connectionService.SearchForHostCredentials(hostDTO.Name);
                Zalvitec.Common.DTO.Authorization.Vmware.VcConnectionDTO vcCredentials = _connectionService.SearchForVcCredentials(vcDTO.ConnectionName);

                VirtualMachineNodeBE vmNode = new VirtualMachineNodeBE(vmDTO, hostDTO, hostCredentials, vcCredentials);
                vmBEs.Add(vmNode);
            }
            return vmBEs;
        }
    }
}
