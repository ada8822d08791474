/*
 * Builds the inventory query for replication target hosts. It walks folders, datacenters, compute
 * resources, clusters, pools, hosts, datastores and networks, with extra network-folder and
 * distributed-switch coverage for Vim40 and Vim50. BuildResult translates every object in one pass
 * and sorts each one into lookup tables by type. It then links distributed portgroups to their
 * switches. For each host it attaches the resource pool, the datacenter's VM folder, child VMs,
 * datastores and networks. The select-set list gets its last entry in the constructor, so the
 * constructor must finish before BuildTraversalSpec reads the list.
 */
using System;
using System.Collections.Generic;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query.Builder.ReplicationProcess
{
    internal class HostToReplicateToQueryBuilder : QueryBuilder
    {
        private const string QUERY_NAME = "Host To Replicate Query";

        /// <summary>
        /// Names follow "Type_property" and match the AddTraversalSpec calls below; the constructor
        /// can append one more name.
        /// </summary>
        private readonly List<string> universalSelectSetNames = new List<string>() {
            "Folder_childEntity", "Datacenter_hostFolder", "Datacenter_vmFolder", "Datacenter_datastore", "Datacenter_network", 
            "ComputeResource_resourcePool", "ComputeResource_host", "ClusterComputeResource_resourcePool", "ClusterComputeResource_host",
            "ResourcePool_resourcePool", "ResourcePool_vm", "HostSystem_vm", "HostSystem_datastore", "HostSystem_network" };

        internal HostToReplicateToQueryBuilder(WebServiceConnectionDTO connectionInfo, VimVersion version)
            : base(QUERY_NAME, connectionInfo, version)
        {
            // Version is read after the base constructor runs, so the extra name is in the list
            // before any traversal spec is built.
            if (Version == VimVersion.Vim40 || Version == VimVersion.Vim50)
            {
                universalSelectSetNames.Add("Datacenter_networkFolder");
            }
        }
        
        internal override void BuildTraversalSpec()
        {
            // List.ToArray makes a fresh array on each call, so no two specs share one array
            // instance.
            AddTraversalSpec("Folder", "childEntity", universalSelectSetNames.ToArray());
            AddTraversalSpec("Datacenter", "hostFolder", universalSelectSetNames.ToArray());
            AddTraversalSpec("Datacenter", "vmFolder", universalSelectSetNames.ToArray());
            AddTraversalSpec("Datacenter", "datastore", universalSelectSetNames.ToArray());
            // The networkFolder link is guarded by the same version test that added its select-set
            // name in the constructor.
            if (Version == VimVersion.Vim40 || Version == VimVersion.Vim50)
            {
                AddTraversalSpec("Datacenter", "networkFolder", universalSelectSetNames.ToArray());
            }
            AddTraversalSpec("Datacenter", "network", universalSelectSetNames.ToArray());
            AddTraversalSpec("ComputeResource", "resourcePool", universalSelectSetNames.ToArray());
            AddTraversalSpec("ComputeResource", "host", universalSelectSetNames.ToArray());
            AddTraversalSpec("ClusterComputeResource", "resourcePool", universalSelectSetNames.ToArray());
            AddTraversalSpec("ClusterComputeResource", "host", universalSelectSetNames.ToArray());
            AddTraversalSpec("ResourcePool", "resourcePool", universalSelectSetNames.ToArray());
            AddTraversalSpec("ResourcePool", "vm", universalSelectSetNames.ToArray());
            AddTraversalSpec("HostSystem", "vm", universalSelectSetNames.ToArray());
            AddTraversalSpec("HostSystem", "datastore", universalSelectSetNames.ToArray());
            AddTraversalSpec("HostSystem", "network", universalSelectSetNames.ToArray());
        }

        internal override void BuildPropertySpec()
        {
            AddPropertySpec("Folder", new[] { "name", "parent" });
            AddPropertySpec("Datacenter", new[] { "name", "parent", "vmFolder", "hostFolder" });
            AddPropertySpec("ComputeResource", new[] { "name", "parent", "host", "resourcePool" });
            AddPropertySpec("ClusterComputeResource", new[] { "name", "parent", "host", "resourcePool" });
            AddPropertySpec("ResourcePool", new[] { "name", "parent", "owner", "vm" });
            // The DNS host and domain names and the CPU core count are requested here but not by
            // the other host queries in this document.
            AddPropertySpec("HostSystem", new[] { "name", "parent", "vm", "runtime.connectionState", "runtime.inMaintenanceMode", "summary.config.product.version", 
                                                        "summary.managementServerIp", "config.product.productLineId", "network", "datastore",
                                                        "config.network.consoleVnic", "config.network.dnsConfig.hostName", "config.network.dnsConfig.domainName",
                                                        "hardware.cpuInfo.numCpuPackages", "hardware.cpuInfo.numCpuCores"});
            List<string> virtualMachineProperties = new List<string>() { "name", "parent", "config.uuid", "config.files.vmPathName", "config.version", "runtime.powerState", "runtime.connectionState", "runtime.host", "resourcePool" };
            // The change-tracking and disk-UUID flags are appended to the VM paths only for Vim40
            // and Vim50.
            if (Version == VimVersion.Vim40 || Version == VimVersion.Vim50)
            {
                virtualMachineProperties.AddRange(new[] { "config.changeTrackingEnabled", "config.flags.diskUuidEnabled", "capability.changeTrackingSupported" });
            }
            AddPropertySpec("VirtualMachine", virtualMachineProperties.ToArray());            
            AddPropertySpec("Datastore", new[] { "host", "info", "summary.name", "summary.capacity", "summary.freeSpace", "summary.datastore", "summary.type", "summary.url" });
            AddPropertySpec("Network", new[] { "host", "summary.name", "summary.accessible" });
            if (Version == VimVersion.Vim40 || Version == VimVersion.Vim50)
            {
                // Portgroups expose their switch reference through
                // config.distributedVirtualSwitch; BuildResult later uses it to copy the switch's
                // uuid and name onto each portgroup.
                AddPropertySpec("DistributedVirtualPortgroup", new[] { "host", "name", "key", "config.defaultPortConfig.blocked.inherited", "config.distributedVirtualSwitch", "summary.accessible" });
                AddPropertySpec("VmwareDistributedVirtualSwitch", new[] { "name", "uuid" });
            }  
        }

        /// <summary>
        /// Works in three passes: classify every object, enrich portgroups from switches, then
        /// build each host's links from the lookup tables.
        /// </summary>
        internal override VirtualizationDTO[] BuildResult(object[] content)
        {
            // Maps each inventory node's reference ID to its parent's ID, with String.Empty where
            // there is no parent; the host loop below walks these links upward.
            Dictionary<string, string> parentReff = new Dictionary<string, string>();
            Dictionary<string, HostSystemNodeDTO> hostSystemDict = new Dictionary<string, HostSystemNodeDTO>();
            List<DatastoreDTO> datastores = new List<DatastoreDTO>();
            List<NetworkDTO> networks = new List<NetworkDTO>();
            List<VmwareDistributedVirtualSwitchDTO> dvsList = new List<VmwareDistributedVirtualSwitchDTO>();
            List<VirtualMachineNodeDTO> virtualMachines = new List<VirtualMachineNodeDTO>();
            // Keyed by host reference ID, each value is the cluster or standalone compute resource
            // that owns that host.
            Dictionary<string, IResoucePoolContainer> clusterHostMapping = new Dictionary<string, IResoucePoolContainer>();
            Dictionary<string, ResourcePoolNodeDTO> resourcePoolDictionary = new Dictionary<string, ResourcePoolNodeDTO>();
            // Keyed by the parent datacenter's reference ID, each value is that datacenter's VM
            // root folder.
            Dictionary<string, FolderNodeDTO> folders = new Dictionary<string, FolderNodeDTO>();

            foreach(object oc in content)
            {
                VirtualizationDTO virtualization = ObjectContentTranslator.TranslateToVirtualizationDTO(oc);
                if (virtualization.VirtualizationObjectRefID != null)
                {
                    if (virtualization is InventoryNodeDTO)
                    {
                        ((InventoryNodeDTO)virtualization).ConnectionName = _connectionInfo.Host;
                        // Dictionary.Add throws ArgumentException if a reference ID repeats in
                        // content.
                        parentReff.Add(virtualization.VirtualizationObjectRefID, ((InventoryNodeDTO)virtualization).ParentVirtualizationObjectRefID ?? String.Empty);
                    }
                    // The else-if chain puts each object in one table only, and the cluster test
                    // comes before the compute-resource test, so an object matching both takes the
                    // cluster branch.
                    if (virtualization is HostSystemNodeDTO && virtualization.VirtualizationObjectRefID != null)
                        hostSystemDict.Add(virtualization.VirtualizationObjectRefID, virtualization as HostSystemNodeDTO);
                    else if (virtualization is DatastoreDTO)
                        datastores.Add(virtualization as DatastoreDTO);
                    else if (virtualization is NetworkDTO)
                        networks.Add(virtualization as NetworkDTO);
                    else if (virtualization is VirtualMachineNodeDTO)
                        virtualMachines.Add(virtualization as VirtualMachineNodeDTO);
                    else if (virtualization is VmwareDistributedVirtualSwitchDTO)
                        dvsList.Add(virtualization as VmwareDistributedVirtualSwitchDTO);
                    else if (virtualization is ClusterComputeResourceNodeDTO)
                    {
                        // Each host of a cluster maps to the cluster itself; a host listed under
                        // two owners makes Add throw ArgumentException.
                        foreach(string hostRefId in ((ClusterComputeResourceNodeDTO)virtualization).HostSystemVirtualizationObjectRefIDs)
                            clusterHostMapping.Add(hostRefId, virtualization as IResoucePoolContainer);
                    }
                    else if (virtualization is ComputeResourceNodeDTO)
                    {
                        clusterHostMapping.Add(((ComputeResourceNodeDTO)virtualization).HostSystemVirtualizationObjectRefID, virtualization as IResoucePoolContainer);
                    }
                    else if (virtualization is ResourcePoolNodeDTO)
                    {
                        resourcePoolDictionary.Add(virtualization.VirtualizationObjectRefID, virtualization as ResourcePoolNodeDTO);
                    }
                    else if (virtualization is FolderNodeDTO)
                    {
                        // Only VM root folders are kept, either "ha-folder-vm" or a "group-v"
                        // folder whose parent ID contains "datacenter-"; other folders remain only
                        // in parentReff.
                        if(virtualization.VirtualizationObjectRefID == "ha-folder-vm" || (virtualization.VirtualizationObjectRefID.Contains("group-v") && ((InventoryNodeDTO)virtualization).ParentVirtualizationObjectRefID.Contains("datacenter-")))
                            folders.Add(((InventoryNodeDTO)virtualization).ParentVirtualizationObjectRefID, virtualization as FolderNodeDTO);
                    }
                }
            }

            // Portgroups are matched to their switch by reference ID; a portgroup with no matching
            // switch keeps its DvsUuid and DvsSwitchName unchanged.
            foreach(NetworkDTO network in networks)
            {
                if (network is DistributedVirtualPortgroupNetworkDTO)
                {
                    VmwareDistributedVirtualSwitchDTO dvs = dvsList.Find(x => x.VirtualizationObjectRefID == ((DistributedVirtualPortgroupNetworkDTO)network).DvsVirtualizationObjectRefID);
                    if (dvs != null)
                    {
                        ((DistributedVirtualPortgroupNetworkDTO)network).DvsUuid = dvs.Uuid;
                        ((DistributedVirtualPortgroupNetworkDTO)network).DvsSwitchName = dvs.Name;
                    }
                }
            }

            foreach (KeyValuePair<string, HostSystemNodeDTO> hostSystem in hostSystemDict)
            {
                // The resource pool link is tried only when content held at least one pool; it
                // goes host ID to owner, owner to ResourcePoolVirtualizationObjectRefID, then pool
                // ID to pool.
                if(resourcePoolDictionary.Count > 0)
                    hostSystem.Value.ResourcePool = resourcePoolDictionary[clusterHostMapping[hostSystem.Value.VirtualizationObjectRefID].ResourcePoolVirtualizationObjectRefID];

                // Climbs parent links until an ID names a datacenter. For example, host-10 leads
                // to domain-c7, then group-h4, then datacenter-2, and VMFolder becomes
                // folders["datacenter-2"].
                string parentId = parentReff[hostSystem.Value.VirtualizationObjectRefID];
                while (parentId != null)
                {
                    if (parentId.Contains("datacenter-") || parentId.Contains("ha-datacenter"))
                    {
                        hostSystem.Value.VMFolder = folders[parentId];
                        break;
                    }
                    parentId = parentReff[parentId];
                }

                // A VM is attached when its ID is in the host's VM reference list; the VM also
                // points back to the host.
                foreach (VirtualMachineNodeDTO virtualMachine in virtualMachines)
                {
                    if (hostSystem.Value.VirtualMachineVirtualizationObjectRefIDs.Contains(virtualMachine.VirtualizationObjectRefID))
                    {
                        virtualMachine.ParentHostSystemNodeDTO = hostSystem.Value;
                        hostSystem.Value.AddChildNode(virtualMachine);
                    }
                }

                // A datastore listed for several hosts is added to each of those hosts.
                foreach (DatastoreDTO datastore in datastores)
                {
                    if (datastore.HostSystemVirtualizationObjectRefIDs.Contains(hostSystem.Key))
                    {
                        hostSystem.Value.Datastores.Add(datastore);
                    }
                }

                foreach (NetworkDTO network in networks)
                {
                    if (network.HostSystemVirtualizationObjectRefIDs.Contains(hostSystem.Key))
                    {
                        hostSystem.Value.Networks.Add(network);
                    }
                }

            }
            HostSystemNodeDTO[] hosts = new HostSystemNodeDTO[hostSystemDict.Count];
            hostSystemDict.Values.CopyTo(hosts, 0);
            return hosts;
        }
    }
}
