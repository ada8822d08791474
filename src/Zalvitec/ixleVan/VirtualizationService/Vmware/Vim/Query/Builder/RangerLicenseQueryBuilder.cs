/*
 * Walks from folders and datacenters through compute resources and clusters down to hosts. It
 * returns each host's name and CPU package and core counts as host nodes stamped with the
 * connection's host name.
 */
using System.Collections.Generic;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query.Builder
{
    internal class RangerLicenseQueryBuilder : QueryBuilder
    {
        const string QUERY_NAME = "Query for licensing resources for ixleVan.";

        /// <summary>
        /// Only the four paths that lead to hosts, so the walk never enters VM folders, resource
        /// pools or VMs.
        /// </summary>
        readonly string[] universalSelectSetNames = new[] { 
                                                                "Datacenter_hostFolder",
                                                                "Folder_childEntity",
                                                                "ComputeResource_host",
                                                                "ClusterComputeResource_host"
                                                          };

        /// <summary>
        /// No version is passed, so the base constructor that takes none is used.
        /// </summary>
        internal RangerLicenseQueryBuilder(WebServiceConnectionDTO connectionInfo) : base(QUERY_NAME, connectionInfo)
        {
        }

        internal override void BuildTraversalSpec()
        {
            AddTraversalSpec("Folder", "childEntity", universalSelectSetNames);
            AddTraversalSpec("Datacenter", "hostFolder", universalSelectSetNames);
            AddTraversalSpec("ComputeResource", "host", universalSelectSetNames);
            AddTraversalSpec("ClusterComputeResource", "host", universalSelectSetNames);
        }

        internal override void BuildPropertySpec()
        {
            AddPropertySpec("HostSystem", "name", "hardware.cpuInfo.numCpuPackages", "hardware.cpuInfo.numCpuCores");
        }

        internal override VirtualizationDTO[] BuildResult(object[] content)
        {
            var host = new List<HostSystemNodeDTO>();

            foreach (var oc in content)
            {
                var result = ObjectContentTranslator.
                    TranslateToVirtualizationDTO(oc);
                
                // Stamps each inventory node with the connection's host so callers can see which
                // server it came from.
                if (result is InventoryNodeDTO)
                {
                    ((InventoryNodeDTO)result)
                    .ConnectionName = _connectionInfo.Host;
                }

                host.Add(result as HostSystemNodeDTO);
            }

            // One entry per returned object, in content order.
            return host.ToArray();
        }
    }
}
