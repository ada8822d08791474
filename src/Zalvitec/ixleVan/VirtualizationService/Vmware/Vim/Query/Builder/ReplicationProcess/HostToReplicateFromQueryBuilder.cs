/*
 * Builds a query that walks the inventory tree from folders down through datacenters, compute
 * resources, clusters and resource pools to hosts. It reads only host identity and management
 * properties, then returns the translated hosts. Each traversal spec reuses the same list of
 * select-set names, which keeps every link reachable from every other.
 */
using System;
using System.Collections.Generic;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query.Builder.ReplicationProcess
{
    internal class HostToReplicateFromQueryBuilder : QueryBuilder
    {
        private const string QUERY_NAME = "Host to Replicate from Query";
        /// <summary>
        /// Each name pairs a type with a property, in the "Type_property" form, and matches one
        /// AddTraversalSpec call below; the two lists have to stay in step.
        /// </summary>
        private readonly string[] universalSelectSetNames = new[] { "Folder_childEntity", "Datacenter_hostFolder", "Datacenter_vmFolder", "Datacenter_datastore", "ComputeResource_resourcePool", "ComputeResource_host", "ClusterComputeResource_resourcePool", "ClusterComputeResource_host", "ResourcePool_resourcePool", "ResourcePool_vm", "HostSystem_vm" };

        internal HostToReplicateFromQueryBuilder(WebServiceConnectionDTO connectionInfo, VimVersion version)
            : base(QUERY_NAME, connectionInfo, version)
        {
            
        }
        
        internal override void BuildTraversalSpec()
        {
            AddTraversalSpec("Folder", "childEntity", universalSelectSetNames);
            AddTraversalSpec("Datacenter", "hostFolder", universalSelectSetNames);
            AddTraversalSpec("Datacenter", "vmFolder", universalSelectSetNames);
            AddTraversalSpec("Datacenter", "datastore", universalSelectSetNames);
            AddTraversalSpec("ComputeResource", "resourcePool", universalSelectSetNames);
            AddTraversalSpec("ComputeResource", "host", universalSelectSetNames);
            AddTraversalSpec("ClusterComputeResource", "resourcePool", universalSelectSetNames);
            AddTraversalSpec("ClusterComputeResource", "host", universalSelectSetNames);
            AddTraversalSpec("ResourcePool", "resourcePool", universalSelectSetNames);
            AddTraversalSpec("ResourcePool", "vm", universalSelectSetNames);
            AddTraversalSpec("HostSystem", "vm", universalSelectSetNames);
        }
        internal override void BuildPropertySpec()
        {
            AddPropertySpec("HostSystem", new[] { "name", "parent", "summary.config.product.version", 
                                                  "summary.managementServerIp", "config.network.consoleVnic", "config.product.productLineId" });
        }
        /// <summary>
        /// Only host nodes come back; every other object is translated and then dropped.
        /// </summary>
        internal override VirtualizationDTO[] BuildResult(object[] content)
        {
            Dictionary<string, HostSystemNodeDTO> hostSystemDict = new Dictionary<string, HostSystemNodeDTO>();
            
            foreach(object oc in content)
            {
                VirtualizationDTO virtualization = ObjectContentTranslator.TranslateToVirtualizationDTO(oc);
                // Objects without a reference ID are skipped before any connection name is set.
                if (virtualization.VirtualizationObjectRefID != null)
                {
                    if (virtualization is InventoryNodeDTO)
                        ((InventoryNodeDTO)virtualization).ConnectionName = _connectionInfo.Host;
                    // The host's reference ID is the dictionary key, and Dictionary.Add throws
                    // ArgumentException if two hosts share one.
                    if (virtualization is HostSystemNodeDTO && virtualization.VirtualizationObjectRefID != null)
                        hostSystemDict.Add(virtualization.VirtualizationObjectRefID, virtualization as HostSystemNodeDTO);
                }
            }
            // The returned order follows the dictionary's value enumeration.
            HostSystemNodeDTO[] hosts = new HostSystemNodeDTO[hostSystemDict.Count];
            hostSystemDict.Values.CopyTo(hosts, 0);
            return hosts;
        }
    }
}
