/*
 * Builds a host inventory query that walks folders, datacenters and compute resources to each host
 * and on to its datastores and networks. It returns one DTO per host with that host's datastores
 * and networks attached. The VIM version chosen at construction adds the datacenter network folder
 * traversal and the distributed portgroup and switch properties only for Vim40 and Vim50.
 * BuildResult first sorts translated objects into a host pool and per-type lists. It then fills in
 * switch details on portgroups, and finally links datastores and networks to hosts by matching
 * their host reference IDs against each host's key.
 */
using System.Collections.Generic;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade.DTO;
using Vmware.Vim;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query.Builder
{
    class HostSystemSelectAllQueryBuilder : QueryBuilder
    {
        /// <summary>
        /// The constructor extends this list for newer versions before any spec is built. Each spec
        /// receives its own ToArray copy, so later changes to the list would not reach specs that
        /// were already added.
        /// </summary>
        private readonly List<string> universalSelectSetNames = new List<string>
                                                                    {
                                                                        "Datacenter_hostFolder",
                                                                        "Folder_childEntity",                                                                        
                                                                        "ComputeResource_host",
                                                                        "ClusterComputeResource_host",
                                                                        "HostSystem_datastore",
                                                                        "HostSystem_network"
                                                                    };

        private const string QUERY_NAME = "Host List Query";

        /// <summary>
        /// Defaults to Vim20, which leaves out the network folder traversal and all
        /// distributed-switch properties.
        /// </summary>
        internal HostSystemSelectAllQueryBuilder(WebServiceConnectionDTO connectionInfo)
            : this(connectionInfo, VimVersion.Vim20)
        {
        }

        internal HostSystemSelectAllQueryBuilder(WebServiceConnectionDTO connectionInfo, VimVersion version)
            : base(QUERY_NAME, connectionInfo, version)
        {
            // Only Vim40 and Vim50 append the network folder name. Other versions keep the initial
            // six names.
            if (Version == VimVersion.Vim40 || Version == VimVersion.Vim50)
            {
                universalSelectSetNames.Add("Datacenter_networkFolder");
            }
        }

        internal override void BuildTraversalSpec()
        {
            AddTraversalSpec("Folder", "childEntity", universalSelectSetNames.ToArray());
            AddTraversalSpec("Datacenter", "hostFolder", universalSelectSetNames.ToArray());
            AddTraversalSpec("Datacenter", "datastore", universalSelectSetNames.ToArray());
            if (Version == VimVersion.Vim40 || Version == VimVersion.Vim50)
            {
                AddTraversalSpec("Datacenter", "networkFolder", universalSelectSetNames.ToArray());
            }
            AddTraversalSpec("ComputeResource", "host", universalSelectSetNames.ToArray());
            AddTraversalSpec("ClusterComputeResource", "host", universalSelectSetNames.ToArray());
            AddTraversalSpec("HostSystem", "datastore", universalSelectSetNames.ToArray());
            AddTraversalSpec("HostSystem", "network", universalSelectSetNames.ToArray());
        }

        /// <summary>
        /// The HostSystem properties describe each host itself. Datastore and Network both request
        /// host, and BuildResult attaches them to hosts through each DTO's host reference IDs.
        /// </summary>
        internal override void BuildPropertySpec()
        {
            AddPropertySpec("HostSystem", "name",
                                               "parent",
                                               "vm",
                                               "runtime.connectionState",
                                               "runtime.inMaintenanceMode",
                                               "summary.config.product.version",
                                               "config.product.productLineId",
                                               "network",
                                               "datastore",
                                               "config.firewall.ruleset",
                                               "config.network.consoleVnic",
                                               "config.network.dnsConfig.hostName",
                                               "config.network.dnsConfig.domainName",
                                                "hardware.cpuInfo.numCpuPackages",
                                                "hardware.cpuInfo.numCpuCores");
            AddPropertySpec("Datastore", "host",
                                               "info",
                                               "summary.name",
                                               "summary.capacity",
                                               "summary.freeSpace",
                                               "summary.datastore",
                                               "summary.type",
                                               "summary.url");
            AddPropertySpec("Network", "host",
                                               "summary.name",
                                               "summary.accessible");
            // Only Vim40 and Vim50 fetch portgroups and switches. BuildResult copies the switch's
            // name and uuid onto matching portgroups.
            if (Version == VimVersion.Vim40 || Version == VimVersion.Vim50)
            {
                AddPropertySpec("DistributedVirtualPortgroup",
                                                   "host",
                                                   "name",
                                                   "key",
                                                   "config.defaultPortConfig.blocked.inherited",
                                                   "config.distributedVirtualSwitch",
                                                   "summary.accessible");
                AddPropertySpec("VmwareDistributedVirtualSwitch",
                                                   "name",
                                                   "uuid");
            }
        }

        /// <summary>
        /// The pool is keyed by each host's ref ID, and Dictionary.Add throws if the same ID is
        /// translated twice. A host whose ref ID is null is never pooled and so never returned.
        /// </summary>
        internal override VirtualizationDTO[] BuildResult(object[] content)
        {
            Dictionary<string, HostSystemNodeDTO> hostSystemPool = new Dictionary<string, HostSystemNodeDTO>();
            List<DatastoreDTO> datastores = new List<DatastoreDTO>();
            List<NetworkDTO> networks = new List<NetworkDTO>();
            List<VmwareDistributedVirtualSwitchDTO> dvSwitches = new List<VmwareDistributedVirtualSwitchDTO>();

            foreach (object o in content)
            {
                VirtualizationDTO dto = ObjectContentTranslator.TranslateToVirtualizationDTO(o);
                if (dto is InventoryNodeDTO)
                {
                    (dto as InventoryNodeDTO).ConnectionName = _connectionInfo.Host;
                }

                // The else-if chain tests these types in this order and puts each DTO into at most
                // one collection. Any other translated object is discarded, and a null translation
                // matches none of the checks.
                if (dto is HostSystemNodeDTO && dto.VirtualizationObjectRefID != null)
                {
                    hostSystemPool.Add(dto.VirtualizationObjectRefID, dto as HostSystemNodeDTO);
                }
                else if (dto is DatastoreDTO)
                {
                    datastores.Add(dto as DatastoreDTO);
                }
                else if (dto is NetworkDTO)
                {
                    networks.Add(dto as NetworkDTO);
                }
                else if (dto is VmwareDistributedVirtualSwitchDTO)
                {
                    dvSwitches.Add(dto as VmwareDistributedVirtualSwitchDTO);
                }
            }

            // Portgroups are enriched before the hosts are linked. The hosts hold these same DTO
            // instances, so they see the switch details either way.
            foreach (NetworkDTO networkDTO in networks)
            {
                DistributedVirtualPortgroupNetworkDTO dvp = networkDTO as DistributedVirtualPortgroupNetworkDTO;
                if (dvp != null)
                {
                    // Returns the first matching switch, or null. With no match, the portgroup's
                    // switch fields are left as they were.
                    VmwareDistributedVirtualSwitchDTO dvs = dvSwitches.Find(x => x.VirtualizationObjectRefID == dvp.DvsVirtualizationObjectRefID);
                    if (dvs != null)
                    {
                        dvp.DvsUuid = dvs.Uuid;
                        dvp.DvsSwitchName = dvs.Name;
                    }
                }
            }

            // Each host scans every datastore and network, so the cost is hosts times (datastores
            // plus networks). An object listing several hosts is added to each of them as one
            // shared instance. For example, a datastore seen by hosts A and B appears in both
            // hosts' Datastores.
            foreach (KeyValuePair<string, HostSystemNodeDTO> hostKVP in hostSystemPool)
            {
                //Link Datastore 
                foreach (DatastoreDTO ds in datastores)
                {
                    if (ds.HostSystemVirtualizationObjectRefIDs.Contains(hostKVP.Key))
                    {
                        hostKVP.Value.Datastores.Add(ds);
                    }
                }

                //Link Network
                foreach (NetworkDTO net in networks)
                {
                    if (net.HostSystemVirtualizationObjectRefIDs.Contains(hostKVP.Key))
                    {
                        hostKVP.Value.Networks.Add(net);
                    }
                }
            }

            // The result holds only hosts, in the dictionary's enumeration order. Datastores and
            // networks reach the caller only through the hosts they were linked to, so one that no
            // pooled host lists is lost.
            HostSystemNodeDTO[] result = new HostSystemNodeDTO[hostSystemPool.Count];
            hostSystemPool.Values.CopyTo(result, 0);
            return result;
        }
    }
}
