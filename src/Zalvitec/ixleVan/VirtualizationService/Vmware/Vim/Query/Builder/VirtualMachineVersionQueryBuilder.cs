/*
 * Builds a query that walks folders, datacenters, compute resources, clusters, pools and hosts
 * down to virtual machines. It reads each VM's identity, hardware version and power and connection
 * state. BuildResult translates each returned object, sets the connection name and returns the
 * results in content order.
 */
using System.Collections.Generic;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query.Builder
{
    internal class VirtualMachineVersionQueryBuilder : QueryBuilder
    {
        private const string QUERY_NAME = "Virtual Machine Change Block";
        private readonly string[] universalSelectSetNames = new[] { "Folder_childEntity", "Datacenter_hostFolder", "Datacenter_vmFolder", 
                                                            "ComputeResource_host", "ComputeResource_resourcePool", "HostSystem_vm", 
                                                            "ClusterComputeResource_host", "ClusterComputeResource_resourcePool", "ResourcePool_resourcePool", "ResourcePool_vm" };

        /// <summary>
        /// Only the connection is passed on, so Version keeps whatever value the base constructor
        /// gives it.
        /// </summary>
        internal VirtualMachineVersionQueryBuilder(WebServiceConnectionDTO connectionInfo)
            : base(QUERY_NAME, connectionInfo)
        {
            
        }

        internal override void BuildTraversalSpec()
        {
            AddTraversalSpec("Folder", "childEntity", universalSelectSetNames);
            AddTraversalSpec("Datacenter", "hostFolder", universalSelectSetNames);
            // The vmFolder link gets an empty select set, so nothing reached through it is
            // followed any further.
            AddTraversalSpec("Datacenter", "vmFolder", new string[0]);
            AddTraversalSpec("ComputeResource", "host", universalSelectSetNames);
            AddTraversalSpec("ComputeResource", "resourcePool", universalSelectSetNames);
            AddTraversalSpec("HostSystem", "vm", universalSelectSetNames);
            AddTraversalSpec("ClusterComputeResource", "host", universalSelectSetNames);
            AddTraversalSpec("ClusterComputeResource", "resourcePool", universalSelectSetNames);
            AddTraversalSpec("ResourcePool", "resourcePool", universalSelectSetNames);
            AddTraversalSpec("ResourcePool", "vm", universalSelectSetNames);
        }
        internal override void BuildPropertySpec()
        {
            AddPropertySpec("VirtualMachine", new string[] { "name", "parent", "config.uuid", "config.version", "runtime.powerState", "runtime.connectionState", "runtime.host" });
        }

        internal override VirtualizationDTO[] BuildResult(object[] content)
        {
            List<VirtualMachineNodeDTO> virtualMachines = new List<VirtualMachineNodeDTO>();
            foreach (object oc in content)
            {
                VirtualizationDTO virtualization = ObjectContentTranslator.TranslateToVirtualizationDTO(oc);
                if (virtualization is InventoryNodeDTO)
                    ((InventoryNodeDTO)virtualization).ConnectionName = _connectionInfo.Host;

                // The "as" cast stores null for any object that is not a VirtualMachineNodeDTO, so
                // the array can hold null entries.
                virtualMachines.Add(virtualization as VirtualMachineNodeDTO);
            }
            
            return virtualMachines.ToArray();
        }
    }
}
