/*
 * Builds a query that walks the inventory tree from folders down to virtual machines and fetches
 * only each machine's configuration file path, then returns one DTO per returned object. The
 * traversal steps match the other virtual machine builders but add no datastore step, so the walk
 * stops at virtual machines. BuildResult does no linking between objects: it only translates each
 * object and stamps it with the connection host.
 */
using System.Collections.Generic;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.Vmware.Vim20;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query.Builder
{
    internal class VirtualMachinePathBuilder : QueryBuilder
    {
        private const string QUERY_NAME = "Virtual Machine Path";
        /// <summary>
        /// Names follow the Type_path form of the traversal specs added below, so each step can
        /// continue into any of them.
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
        /// VirtualMachine SelectVMPathQuery construction.
        /// </summary>
        /// <param name="connectionInfo">Connection information (Host, User, etc).</param>
        internal VirtualMachinePathBuilder(WebServiceConnectionDTO connectionInfo)
            : base(VirtualMachinePathBuilder.QUERY_NAME, connectionInfo)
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
        }

        /// <summary>
        /// Build the property spec.
        /// </summary>
        internal override void BuildPropertySpec()
        {
            this.AddPropertySpec("VirtualMachine", "config.files.vmPathName");
        }

        /// <summary>
        /// Build the results.
        /// </summary>
        /// <param name="content">The ObjectContent collection that was returned by the query.</param>
        /// <returns>An VirtualMachine[].</returns>
        internal override VirtualizationDTO[] BuildResult(object[] content)
        {
            List<VirtualMachineNodeDTO> virtualMachines = new List<VirtualMachineNodeDTO>();
            VirtualizationDTO tempVirtDto;
            foreach (var obj in content)
            {
                tempVirtDto = ObjectContentTranslator.TranslateToVirtualizationDTO(obj);
                // The stamp is set before the add, so each node in the array already carries the
                // connection host.
                if (tempVirtDto is InventoryNodeDTO)
                    ((InventoryNodeDTO)tempVirtDto).ConnectionName = this._connectionInfo.Host;

                // The as cast yields null for anything that is not a VirtualMachineNodeDTO,
                // including a null translation, and that null is still added; the returned array
                // therefore has one slot per content object and can hold null entries.
                virtualMachines.Add(tempVirtDto as VirtualMachineNodeDTO);
            }

            return virtualMachines.ToArray();
        }

        #endregion
    }
}
