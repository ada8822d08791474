/*
 * Builds a property-collector query that walks folders, datacenters, compute resources, clusters,
 * hosts and resource pools to reach virtual machines, and returns those VMs as a flat array with
 * their configuration, datastore and runtime properties. No hierarchy is built: the other types
 * serve only as steps of the walk.
 */
using System.Collections.Generic;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query.Builder.BackupProcess
{
    internal class VirtualFolderToBackupQueryBuilder : QueryBuilder
    {
        //Specifications used in this query
        private const string QUERY_NAME = "Virtual Machine Select Disks";
        /// <summary>
        /// Each name pairs a type with a property, in the same form as the AddTraversalSpec calls
        /// below.
        /// </summary>
        private readonly string[] universalSelectSetNames = new[]
            {
                "Folder_childEntity",
                "Datacenter_hostFolder",
                "Datacenter_vmFolder",
                "ComputeResource_host",
                "ComputeResource_resourcePool",
                "HostSystem_vm",
                "ClusterComputeResource_host",
                "ClusterComputeResource_resourcePool",
                "ResourcePool_resourcePool",
                "ResourcePool_vm"
            };

        /// <summary>
        /// Create a backup query specific to our purposes.
        /// </summary>
        /// <param name="connectionInfo"></param>
        internal VirtualFolderToBackupQueryBuilder(WebServiceConnectionDTO connectionInfo)
            : base(QUERY_NAME, connectionInfo)
        {
        }

        /// <summary>
        /// Prepare the traversal spec for the backup query.
        /// </summary>
        internal override void BuildTraversalSpec()
        {
            AddTraversalSpec("Folder", "childEntity", universalSelectSetNames);
            AddTraversalSpec("Datacenter", "hostFolder", universalSelectSetNames);
            AddTraversalSpec("Datacenter", "vmFolder");
            AddTraversalSpec("ComputeResource", "host", universalSelectSetNames);
            AddTraversalSpec("ComputeResource", "resourcePool", universalSelectSetNames);
            AddTraversalSpec("HostSystem", "vm", universalSelectSetNames);
            AddTraversalSpec("ClusterComputeResource", "host", universalSelectSetNames);
            AddTraversalSpec("ClusterComputeResource", "resourcePool", universalSelectSetNames);
            // Pools inside pools are followed through ResourcePool_resourcePool, and
            // ResourcePool_vm picks up the VMs at each level.
            AddTraversalSpec("ResourcePool", "resourcePool", universalSelectSetNames);
            AddTraversalSpec("ResourcePool", "vm", universalSelectSetNames);
        }

        /// <summary>
        /// Prepare the requests for attributes to be returned by the server
        /// </summary>
        internal override void BuildPropertySpec()
        {
            AddPropertySpec("VirtualMachine", new[] { "name", "config", "config.uuid", "config.template", "datastore", "runtime", "runtime.connectionState" });
        }

        /// <summary>
        /// Keeps only VM nodes, keyed by reference id; a VM with a null id is dropped, a repeated
        /// id makes Dictionary.Add throw ArgumentException, and every other translated type is
        /// discarded.
        /// </summary>
        internal override VirtualizationDTO[] BuildResult(object[] content)
        {
            Dictionary<string, VirtualMachineNodeDTO> vms = new Dictionary<string, VirtualMachineNodeDTO>();
            foreach(object objectContent in content)
            {
                VirtualizationDTO dto = ObjectContentTranslator.TranslateToVirtualizationDTO(objectContent);
                // The connection name is stamped on any inventory node before filtering, so each
                // returned VM carries the connected server's host.
                if (dto is InventoryNodeDTO)
                {
                    ((InventoryNodeDTO)dto).ConnectionName = _connectionInfo.Host;
                }
                if (dto is VirtualMachineNodeDTO && dto.VirtualizationObjectRefID != null)
                {
                    vms.Add(dto.VirtualizationObjectRefID, dto as VirtualMachineNodeDTO);
                }
            }
            VirtualMachineNodeDTO[] vmsChild = new VirtualMachineNodeDTO[vms.Count];
            vms.Values.CopyTo(vmsChild, 0);
            return vmsChild;
        }
    }
}
