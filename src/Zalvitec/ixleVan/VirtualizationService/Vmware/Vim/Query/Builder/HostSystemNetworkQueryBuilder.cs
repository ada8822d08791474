/*
 * Builds a query for the networks that hosts see, walking from folders and datacenters down to
 * each host's network property. It returns network DTOs, with distributed portgroups enriched with
 * their switch's identity. The VIM version given at construction decides whether the datacenter
 * network folder is traversed and whether distributed portgroups and VMware distributed switches
 * are fetched. The constructor and both build methods test the same versions, so keep these checks
 * in step. BuildResult first gathers all networks and switches and only then copies switch details
 * onto portgroups.
 */
using System.Collections.Generic;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade.DTO;
using Vmware.Vim;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query.Builder
{
    class HostSystemNetworkQueryBuilder : QueryBuilder
    {
        /// <summary>
        /// This is a list rather than an array because the constructor may append one more name.
        /// Each spec gets its own ToArray snapshot of it.
        /// </summary>
        private readonly List<string> universalSelectSetNames = new List<string>
                                                                    {
                                                                        "Datacenter_hostFolder",
                                                                        "Folder_childEntity",
                                                                        "Datacenter_datastore",
                                                                        "ComputeResource_host",
                                                                        "ClusterComputeResource_host",
                                                                        "HostSystem_network"
                                                                    };

        private const string QUERY_NAME = "Host Network Query";

        /// <summary>
        /// Without an explicit version the builder runs as Vim20, which skips every
        /// distributed-switch step.
        /// </summary>
        internal HostSystemNetworkQueryBuilder(WebServiceConnectionDTO connectionInfo)
            : this(connectionInfo, VimVersion.Vim20) { }

        internal HostSystemNetworkQueryBuilder(WebServiceConnectionDTO connectionInfo, VimVersion version)
            : base(QUERY_NAME, connectionInfo, version)
        {
            // Only Vim40 and Vim50 add the network folder select set. Any other version, including
            // the Vim20 default, leaves the list at its six initial names.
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
            AddTraversalSpec("HostSystem", "network", universalSelectSetNames.ToArray());
        }

        internal override void BuildPropertySpec()
        {
            AddPropertySpec("Network", "host",
                                               "summary.name",
                                               "summary.accessible");
            // Distributed portgroups and VMware distributed switches are requested only for Vim40
            // and Vim50. The switch's name and uuid are what BuildResult later copies onto each
            // portgroup.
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
        /// Works in two passes. The first sorts translated objects into networks and switches
        /// whatever their order in content. The second links portgroups to switches; doing this in
        /// one pass would miss any switch listed after its portgroup. Only networks are returned,
        /// and switches serve only to enrich them.
        /// </summary>
        internal override VirtualizationDTO[] BuildResult(object[] content)
        {
            List<NetworkDTO> networks = new List<NetworkDTO>();
            List<VmwareDistributedVirtualSwitchDTO> dvSwitches = new List<VmwareDistributedVirtualSwitchDTO>();

            foreach (object o in content)
            {
                VirtualizationDTO dto = ObjectContentTranslator.TranslateToVirtualizationDTO(o);
                if (dto is InventoryNodeDTO)
                {
                    (dto as InventoryNodeDTO).ConnectionName = _connectionInfo.Host;
                }

                if (dto is NetworkDTO)
                {
                    networks.Add(dto as NetworkDTO);
                }

                if (dto is VmwareDistributedVirtualSwitchDTO)
                {
                    dvSwitches.Add(dto as VmwareDistributedVirtualSwitchDTO);
                }
            }

            foreach (NetworkDTO networkDTO in networks)
            {
                DistributedVirtualPortgroupNetworkDTO dvp = networkDTO as DistributedVirtualPortgroupNetworkDTO;

                if (dvp != null)
                {
                    // Find returns the first switch whose ref ID equals the portgroup's switch
                    // reference, or null. With no match, for example when the switch was absent
                    // from content, the portgroup's switch uuid and name stay unchanged.
                    VmwareDistributedVirtualSwitchDTO dvs = dvSwitches.Find(x => x.VirtualizationObjectRefID == dvp.DvsVirtualizationObjectRefID);
                    if (dvs != null)
                    {
                        dvp.DvsUuid = dvs.Uuid;
                        dvp.DvsSwitchName = dvs.Name;
                    }
                }
            }

            return networks.ToArray();
        }
    }
}
