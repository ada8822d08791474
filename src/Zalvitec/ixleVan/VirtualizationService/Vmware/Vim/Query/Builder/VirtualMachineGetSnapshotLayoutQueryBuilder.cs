/*
 * Walks the inventory down to every virtual machine and fetches its configuration, snapshot layout
 * and snapshot tree. It returns one VM node per returned object, each stamped with the
 * connection's host name. The two constructors differ only in whether a VimVersion reaches the
 * base. BuildTraversalSpec does not test the version and adds no VirtualApp paths.
 */
using System.Collections.Generic;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query.Builder
{
    internal class VirtualMachineGetSnapshotLayoutQueryBuilder : QueryBuilder
    {
        const string QUERY_NAME = "Virtual Machine Select Snapshot Layout";

        /// <summary>
        /// The ten shared paths, each in the "Type_path" form of a spec added below.
        /// </summary>
        readonly string[] universalSelectSetNames = new[] { 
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
        /// Uses the base constructor that takes no version.
        /// </summary>
        internal VirtualMachineGetSnapshotLayoutQueryBuilder(WebServiceConnectionDTO connectionInfo)
            :
                base(QUERY_NAME, connectionInfo)
        {
        }


        /// <summary>
        /// Passes an explicit VimVersion to the base.
        /// </summary>
        internal VirtualMachineGetSnapshotLayoutQueryBuilder(WebServiceConnectionDTO connectionInfo, VimVersion version): 
            base(
                QUERY_NAME, 
                connectionInfo,
                version
            )
        {
        }

        internal override void BuildTraversalSpec()
        {
            AddTraversalSpec("Folder", "childEntity", universalSelectSetNames);
            AddTraversalSpec("Datacenter", "hostFolder", universalSelectSetNames);
            // Unlike the other specs, vmFolder is given no follow-on select set names here.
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
            // VirtualMachine is the only type with a property spec, so folders, hosts and pools
            // are walked through but contribute no requested properties.
            AddPropertySpec("VirtualMachine", "config", "config.template", "layout.snapshot", "layoutEx", "snapshot.currentSnapshot", "snapshot.rootSnapshotList");
        }

        internal override VirtualizationDTO[] BuildResult(object[] content)
        {
            var results = new List<VirtualMachineNodeDTO>();

            foreach (var item in content)
            {
                var result = ObjectContentTranslator.
                    TranslateToVirtualizationDTO(item);

                // Stamps each inventory node with the connection's host name.
                if (result is InventoryNodeDTO)
                {
                    ((InventoryNodeDTO) result)
                        .ConnectionName = _connectionInfo.Host;
                }

                // Every translated object is appended through an as cast to VirtualMachineNodeDTO,
                // in content order.
                results.Add(result as VirtualMachineNodeDTO);
            }

            return results.ToArray();
        }

    }
}
