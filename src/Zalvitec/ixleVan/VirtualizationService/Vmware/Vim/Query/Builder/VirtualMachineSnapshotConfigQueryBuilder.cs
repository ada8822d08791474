/*
 * Fetches the configuration and hardware device list of snapshot objects and returns the results
 * that translate to VM nodes, stamped with the connection's host name. No traversal specs are
 * added, so the query rests on its single property spec. Results that translate to any other type
 * are dropped.
 */
using System.Collections.Generic;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query.Builder
{

    internal class VirtualMachineSnapshotConfigQueryBuilder : QueryBuilder
    {
        const string QUERY_NAME = "Virtual Machine Snapshot Config";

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

        internal VirtualMachineSnapshotConfigQueryBuilder(WebServiceConnectionDTO connectionInfo)
            :
                base(QUERY_NAME, connectionInfo)
        {
        }


        internal VirtualMachineSnapshotConfigQueryBuilder(WebServiceConnectionDTO connectionInfo, VimVersion version)
            :
                base(QUERY_NAME, connectionInfo, version)
        {
        }

        /// <summary>
        /// Adds no traversal specs. Unlike the other builders, this one walks no inventory paths
        /// from here.
        /// </summary>
        internal override void BuildTraversalSpec()
        {
        }

        internal override void BuildPropertySpec()
        {
            // The device list is requested alongside the full config.
            AddPropertySpec("VirtualMachineSnapshot", "config", "config.hardware.device");
        }


        internal override VirtualizationDTO[] BuildResult(object[] content)
        {
            var results = new List<VirtualMachineNodeDTO>();

            foreach (object oc in content)
            {
                VirtualizationDTO result = ObjectContentTranslator.TranslateToVirtualizationDTO(oc);

                // The connection host is set on any inventory node, including nodes the VM filter
                // below then drops.
                if (result is InventoryNodeDTO)
                {
                    ((InventoryNodeDTO) result).ConnectionName = _connectionInfo.Host;
                }

                // Only results that translate to VirtualMachineNodeDTO are kept, so snapshot data
                // reaches callers in that form.
                if (result is VirtualMachineNodeDTO)
                {
                    results.Add(result as VirtualMachineNodeDTO);
                }
            }

            // The array is sized to the filtered count and keeps content order.
            var arrayRes = new VirtualMachineNodeDTO[results.Count];

            results.CopyTo(arrayRes, 0);

            return arrayRes;
        }
    }
}
