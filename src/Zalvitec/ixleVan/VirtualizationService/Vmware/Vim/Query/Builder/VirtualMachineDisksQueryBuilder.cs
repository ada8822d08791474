/*
 * Builds a property-collector query that walks the inventory from folders through datacenters,
 * compute resources, hosts and resource pools down to virtual machines and their datastores. It
 * then turns the returned object contents into virtual machine DTOs, each linked to its parent
 * host and its datastores. The base class takes the query name and the connection.
 * BuildTraversalSpec says what to walk, BuildPropertySpec says what to fetch, and BuildResult
 * assembles the reply. BuildResult works in two passes: it first sorts translated objects into
 * virtual machines, hosts and datastores, then links them by reference ID, so every object is
 * collected before any link is made.
 */
using System;
using System.Collections.Generic;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.Vmware.Vim20;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query.Builder
{
    internal class VirtualMachineDisksQueryBuilder : QueryBuilder
    {
        private const string QUERY_NAME = "Virtual Machine Select Disks";
        /// <summary>
        /// Each name follows the Type_path form of a traversal spec added in BuildTraversalSpec, so
        /// every step can chain into any of these steps; VirtualMachine_datastore is not in the
        /// list, so no step is chained after it.
        /// </summary>
        private readonly string[] universalSelectSetNames = new string[] { 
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
        /// VirtualMachine SelectDisksQuery construction.
        /// </summary>
        /// <param name="connectionInfo">Connection information (Host, User, etc).</param>
        internal VirtualMachineDisksQueryBuilder(WebServiceConnectionDTO connectionInfo)
            : base(VirtualMachineDisksQueryBuilder.QUERY_NAME, connectionInfo)
        { }

        #region IInventoryQueryBuilder Members

        /// <summary>
        /// Build the traversal spec.
        /// </summary>
        internal override void BuildTraversalSpec()
        {
            this.AddTraversalSpec("Folder", "childEntity", universalSelectSetNames);
            this.AddTraversalSpec("Datacenter", "hostFolder", universalSelectSetNames);
            this.AddTraversalSpec("Datacenter", "vmFolder");

            this.AddTraversalSpec("ComputeResource", "host", universalSelectSetNames);
            this.AddTraversalSpec("ComputeResource", "resourcePool", universalSelectSetNames);

            this.AddTraversalSpec("HostSystem", "vm", universalSelectSetNames);

            this.AddTraversalSpec("ClusterComputeResource", "host", universalSelectSetNames);
            this.AddTraversalSpec("ClusterComputeResource", "resourcePool", universalSelectSetNames);

            this.AddTraversalSpec("ResourcePool", "resourcePool", universalSelectSetNames);
            this.AddTraversalSpec("ResourcePool", "vm", universalSelectSetNames);
            // Reaching datastores through each virtual machine is what brings Datastore objects
            // into the reply, which the Datastore property spec below relies on.
            this.AddTraversalSpec("VirtualMachine", "datastore", universalSelectSetNames);
        }

        /// <summary>
        /// Build the property spec.
        /// </summary>
        internal override void BuildPropertySpec()
        {
            this.AddPropertySpec("VirtualMachine", "name", "config", "config.uuid", "config.template", "datastore", "runtime");
            this.AddPropertySpec("HostSystem", "name", "vm");
            this.AddPropertySpec("Datastore", "summary.name", "summary.capacity", "summary.freeSpace", "summary.datastore", "summary.type", "summary.url", "vm");
        }

        /// <summary>
        /// Build the results.
        /// </summary>
        /// <param name="content">The ObjectContent collection that was returned by the query.</param>
        /// <returns>An VirtualMachine[].</returns>
        internal override VirtualizationDTO[] BuildResult(object[] content)
        {
            Dictionary<string, VirtualMachineNodeDTO> virtualMachines = new Dictionary<string, VirtualMachineNodeDTO>();
            List<HostSystemNodeDTO> hostSystems = new List<HostSystemNodeDTO>();
            List<DatastoreDTO> datastores = new List<DatastoreDTO>();
            VirtualizationDTO tempVirtDto;
            foreach (var obj in content)
            {
                tempVirtDto = ObjectContentTranslator.TranslateToVirtualizationDTO(obj);
                // Every inventory node, whatever its kind, is stamped with the connection's host
                // name before it is sorted.
                if (tempVirtDto is InventoryNodeDTO)
                    ((InventoryNodeDTO)tempVirtDto).ConnectionName = this._connectionInfo.Host;

                // Populate virtual machines
                if (tempVirtDto is VirtualMachineNodeDTO && tempVirtDto.VirtualizationObjectRefID != null)
                {
                    // Dictionary.Add throws if two objects share a reference ID, and virtual
                    // machines whose ID is null are never added, so they drop out of the result.
                    virtualMachines.Add(tempVirtDto.VirtualizationObjectRefID, tempVirtDto as VirtualMachineNodeDTO);
                }

                // Find our host systems.
                if (tempVirtDto is HostSystemNodeDTO)
                {
                    hostSystems.Add(tempVirtDto as HostSystemNodeDTO);
                }

                // Find our datastores.
                if (tempVirtDto is DatastoreDTO)
                {
                    datastores.Add(tempVirtDto as DatastoreDTO);
                }
            }

            // Fix Host System associations.
            foreach (var hostSystem in hostSystems)
            {
                // Linking is by ID only. A host listing IDs a and b, where only a came back as a
                // virtual machine, sets a's parent and skips b. If two hosts list the same
                // machine, the host later in the list wins.
                foreach (var vmRefID in hostSystem.VirtualMachineVirtualizationObjectRefIDs)
                {
                    if (virtualMachines.ContainsKey(vmRefID))
                    {
                        virtualMachines[vmRefID].ParentHostSystemNodeDTO = hostSystem;
                    }
                }
            }

            // Fix datastores
            foreach (var vm in virtualMachines)
            {
                foreach (var ds in datastores)
                {
                    // Every virtual machine is compared with every datastore, so the cost grows
                    // with their product; a machine listed by two datastores gets two entries,
                    // keyed by datastore reference ID.
                    if (ds.VirtualMachineVirtualizationObjectRefIDs.Contains(vm.Key))
                    {
                        vm.Value.Datastores.Add(ds.VirtualizationObjectRefID, ds);
                    }
                }
            }

            // Only virtual machines are returned; hosts and datastores reach the caller solely
            // through the links set above.
            VirtualMachineNodeDTO[] retval = new VirtualMachineNodeDTO[virtualMachines.Count];
            virtualMachines.Values.CopyTo(retval, 0);

            return retval;
        }

        #endregion
    }
}
