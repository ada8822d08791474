/*
 * Turns the raw results of a VMware property query into a single inventory tree and returns its
 * root node. BuildTraversalSpec and BuildPropertySpec describe which objects to walk and which
 * properties to fetch. BuildResult then runs in passes. The first pass translates each result and
 * sorts it into lookup tables. Later passes link port groups to their switches, give datacenters
 * their folder objects, attach datastores, networks and VMs to hosts, and hang each node and its
 * VMs under their parent. The order matters, because the linking passes only read the tables the
 * first pass fills.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Vmware.Vim25;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query.Builder
{
    internal class InventoryFilterQueryBuilder : QueryBuilder
    {
        #region Fields
        const string QUERY_NAME = "Inventory View Query";
        /// <summary>
        /// The names follow the Type_property pattern of the traversal specs registered in
        /// BuildTraversalSpec, so each spec can hand off to the others. The list is mutable because
        /// the version-aware constructor may append to it.
        /// </summary>
        readonly List<string> universalSelectSetNames = new List<string>
        {    
            "Folder_childEntity"
            , "Datacenter_hostFolder"
            , "Datacenter_vmFolder"
            , "ComputeResource_host"
            , "ComputeResource_resourcePool"
            , "HostSystem_vm"
            , "ClusterComputeResource_host"
            , "ClusterComputeResource_resourcePool"
            , "ResourcePool_resourcePool"
            , "ResourcePool_vm"
        };
        #endregion

        #region Properties

        #endregion

        #region Constructors
        internal InventoryFilterQueryBuilder(WebServiceConnectionDTO connectionInfo)
            : base(QUERY_NAME, connectionInfo)
        {
        }

        internal InventoryFilterQueryBuilder(WebServiceConnectionDTO connectionInfo, string version)
            : base(QUERY_NAME, connectionInfo, version)
        {
            // The network folder select set is added only for these two API versions. This matches
            // the version check that registers the Datacenter networkFolder spec in
            // BuildTraversalSpec.
            if (Version == VimVersion.Vim40 || Version == VimVersion.Vim50)
            {
                universalSelectSetNames.Add("Datacenter_networkFolder");
            }
        }
        #endregion

        #region Methods
        internal override void BuildTraversalSpec()
        {
            // Each call passes a fresh array copy of the select set names.
            AddTraversalSpec("Folder", "childEntity", universalSelectSetNames.ToArray());
            AddTraversalSpec("Datacenter", "hostFolder", universalSelectSetNames.ToArray());
            // This spec alone gets an empty select set, so traversal through it does not continue
            // into further specs.
            AddTraversalSpec("Datacenter", "vmFolder", new string[] { });
            if (Version == VimVersion.Vim40 || Version == VimVersion.Vim50)
            {
                AddTraversalSpec("Datacenter", "networkFolder", universalSelectSetNames.ToArray());
            }
            AddTraversalSpec("ComputeResource", "host", universalSelectSetNames.ToArray());
            AddTraversalSpec("ComputeResource", "resourcePool", universalSelectSetNames.ToArray());
            AddTraversalSpec("HostSystem", "vm", universalSelectSetNames.ToArray());
            AddTraversalSpec("ClusterComputeResource", "host", universalSelectSetNames.ToArray());
            AddTraversalSpec("ClusterComputeResource", "resourcePool", universalSelectSetNames.ToArray());
            AddTraversalSpec("ResourcePool", "resourcePool", universalSelectSetNames.ToArray());
            AddTraversalSpec("ResourcePool", "vm", universalSelectSetNames.ToArray());
        }

        internal override void BuildPropertySpec()
        {
            // Name and parent come from the common ManagedEntity type. BuildResult's parent
            // linking depends on them.
            AddPropertySpec("ManagedEntity", new string[] { "name", "parent" });
            AddPropertySpec("HostSystem", new string[] { "runtime.connectionState", "vm" });
            AddPropertySpec("VirtualMachine", new string[] { "config.uuid", "runtime.powerState", "runtime.connectionState", "runtime.host", "resourcePool", "config.changeTrackingEnabled" });
        }

        internal override VirtualizationDTO[] BuildResult(object[] content)
        {
            // Each tree node is paired with the VM ref IDs it contains; nodes that hold no VMs get
            // an empty list.
            List<KeyValuePair<InventoryNodeDTO, List<string>>> dtoList = new List<KeyValuePair<InventoryNodeDTO, List<string>>>();
            Dictionary<string, VirtualMachineNodeDTO> vmList = new Dictionary<string, VirtualMachineNodeDTO>();
            List<string> vAppVMs = new List<string>();
            // Maps each node's ref ID to its parent's ref ID. The linking pass reads it for every
            // node in dtoList.
            Dictionary<string, string> inventoryRelationship = new Dictionary<string, string>();
            // Keyed by resource pool ref ID, with the owning host's ref ID as the value.
            Dictionary<string, string> resourcePoolHostRelation = new Dictionary<string, string>();
            List<DatastoreDTO> datastores = new List<DatastoreDTO>();
            List<NetworkDTO> networks = new List<NetworkDTO>();
            List<VmwareDistributedVirtualSwitchDTO> dvSwitches = new List<VmwareDistributedVirtualSwitchDTO>();
            List<DatacenterNodeDTO> datacenters = new List<DatacenterNodeDTO>();
            List<FolderNodeDTO> folders = new List<FolderNodeDTO>();

            foreach (var item in content)
            {
                VirtualizationDTO dto = 
                    ObjectContentTranslator.TranslateToVirtualizationDTO(item);

                if (dto is InventoryNodeDTO)
                {
                    ((InventoryNodeDTO)dto).ConnectionName = _connectionInfo.Host;
                }

                if (dto is VirtualMachineNodeDTO && dto.VirtualizationObjectRefID != null)
                {
                    // Dictionary.Add throws if two VM results share a ref ID.
                    vmList.Add(dto.VirtualizationObjectRefID, dto as VirtualMachineNodeDTO);
                }

                // On a direct host connection, a host that comes back with an empty name takes the
                // connection's host name instead.
                if (dto is HostSystemNodeDTO && dto.Name == string.Empty && _connectionInfo is Zalvitec.Common.DTO.Authorization.Vmware.HostConnectionDTO)
                {
                    dto.Name = _connectionInfo.Host;
                }

                if (dto is FolderNodeDTO)
                {
                    folders.Add(dto as FolderNodeDTO);
                }

                if (dto is DatacenterNodeDTO)
                {
                    datacenters.Add(dto as DatacenterNodeDTO);
                }

                // Because this is an else-if chain, datastores, networks and switches are
                // collected only for linking and never enter dtoList or the tree.
                if (dto is DatastoreDTO)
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
                else if (dto is InventoryNodeDTO)
                {
                    InventoryNodeDTO node = dto as InventoryNodeDTO;
                    // Visibility is computed here, before the checks below that only collect VMs
                    // from visible pools and vApps.
                    node.IsDrawnVisible = InventoryNodeDTO.CheckDrawVisibility(node);

                    KeyValuePair<InventoryNodeDTO, List<string>> nodeKvp;

                    if (dto is IVirtualMachineContainer)
                    {
                        nodeKvp = new KeyValuePair<InventoryNodeDTO, List<string>>(node, ((IVirtualMachineContainer)dto).VirtualMachineVirtualizationObjectRefIDs);
                    }
                    else
                    {
                        nodeKvp = new KeyValuePair<InventoryNodeDTO, List<string>>(node, new List<string>());
                    }

                    // Add throws on a duplicate ref ID. Every node placed in dtoList gets an entry
                    // here, so the indexer in the linking pass finds each one.
                    inventoryRelationship.Add(dto.VirtualizationObjectRefID, node.ParentVirtualizationObjectRefID);

                    if (node is ComputeResourceNodeDTO)
                    {
                        // Only compute resources whose ref IDs start with these prefixes record
                        // their resource pool against their host. The later pass hangs that pool
                        // under the host instead of under its own parent, as the comment there
                        // describes.
                        if (node.VirtualizationObjectRefID.StartsWith("domain-s") ||
                            node.VirtualizationObjectRefID.StartsWith("ha-compute-res"))
                        {
                            resourcePoolHostRelation.Add(
                                    ((ComputeResourceNodeDTO)node).ResourcePoolVirtualizationObjectRefID,
                                    ((ComputeResourceNodeDTO)node).HostSystemVirtualizationObjectRefID);
                        }
                    }

                    if (node is ResourcePoolNodeDTO && nodeKvp.Key.IsDrawnVisible)
                    {
                        // VMs of visible resource pools and vApps are remembered so they are not
                        // also listed under their host; the check further down skips them for host
                        // nodes.
                        vAppVMs.AddRange(((ResourcePoolNodeDTO)node).VirtualMachineVirtualizationObjectRefIDs);
                    }

                    if (node is VirtualAppNodeDTO && nodeKvp.Key.IsDrawnVisible)
                    {
                        vAppVMs.AddRange(((VirtualAppNodeDTO)node).VirtualMachineVirtualizationObjectRefIDs);
                    }

                    dtoList.Add(nodeKvp);
                }
            }

            // Link distributed virtual switches with standard name and uuid into dvPorts
            foreach (NetworkDTO n in networks)
            {
                // Port groups copy the uuid and name of the switch whose ref ID they reference. A
                // port group with no matching switch keeps its values unchanged.
                DistributedVirtualPortgroupNetworkDTO netDvp = n as DistributedVirtualPortgroupNetworkDTO;
                if (netDvp != null)
                {
                    VmwareDistributedVirtualSwitchDTO vds = dvSwitches.Find(x => x.VirtualizationObjectRefID == netDvp.DvsVirtualizationObjectRefID);
                    if (vds != null)
                    {
                        netDvp.DvsUuid = vds.Uuid;
                        netDvp.DvsSwitchName = vds.Name;
                    }
                }
            }

            foreach (DatacenterNodeDTO dc in datacenters)
            {
                // Datacenters receive the folder objects for their VM and host folder IDs. A
                // folder missing from the results leaves that property unset.
                FolderNodeDTO folder = folders.Find(f => f.VirtualizationObjectRefID == dc.VmFolderVirtualizationObjectRefID);
                if (folder != null)
                {
                    dc.VmFolder = folder;
                }
                folder = folders.Find(f => f.VirtualizationObjectRefID == dc.HostFolderVirtualizationObjectRefID);
                if (folder != null)
                {
                    dc.HostFolder = folder;
                }
            }

            foreach (KeyValuePair<InventoryNodeDTO, List<string>> pair in dtoList)
            {
                if (pair.Key is HostSystemNodeDTO)
                {
                    HostSystemNodeDTO host = pair.Key as HostSystemNodeDTO;
                    foreach (DatastoreDTO ds in datastores)
                    {
                        // A datastore is attached to every host whose ref ID it lists, so one
                        // datastore can appear under several hosts. Networks are handled the same
                        // way below.
                        if (ds.HostSystemVirtualizationObjectRefIDs.Contains(host.VirtualizationObjectRefID))
                        {
                            host.Datastores.Add(ds);
                        }
                    }

                    foreach (string vmID in host.VirtualMachineVirtualizationObjectRefIDs)
                    {
                        // The indexer requires each VM ID the host lists to be present in vmList,
                        // which was filled from VM results with a ref ID.
                        vmList[vmID].ParentHostSystemNodeDTO = host;
                    }

                    foreach (NetworkDTO ds in networks)
                    {
                        if (ds.HostSystemVirtualizationObjectRefIDs.Contains(host.VirtualizationObjectRefID))
                        {
                            host.Networks.Add(ds);
                        }
                    }
                }

                // Nodes with an empty or null parent ID, such as the root, are not linked under
                // anything.
                string parentVirtualizationObjectRefID = inventoryRelationship[pair.Key.VirtualizationObjectRefID];
                if (!String.IsNullOrEmpty(parentVirtualizationObjectRefID))
                {
                    // if the item isn't a VM
                    if (!(pair.Key is VirtualMachineNodeDTO))
                    {
                        KeyValuePair<InventoryNodeDTO, List<string>> parent;

                        // the resource pool of a single host hangs under that host
                        if (!resourcePoolHostRelation.ContainsKey(pair.Key.VirtualizationObjectRefID))
                        {
                            parent = dtoList.Find(delegate(KeyValuePair<InventoryNodeDTO, List<string>> kvp)
                            {
                                return kvp.Key.VirtualizationObjectRefID.Equals(parentVirtualizationObjectRefID);
                            });
                        }
                        else
                        {
                            string hostVirtualizationObjectRefID = resourcePoolHostRelation[pair.Key.VirtualizationObjectRefID];
                            parent = dtoList.Find(delegate(KeyValuePair<InventoryNodeDTO, List<string>> kvp)
                            {
                                return kvp.Key.VirtualizationObjectRefID.Equals(hostVirtualizationObjectRefID);
                            });
                        }

                        // When Find matches nothing it returns the default pair, whose Key is
                        // null, so a node whose parent is not in the results stays unattached.
                        if (parent.Key != null)
                        {
                            parent.Key.AddChildNode(pair.Key);

                            // Only nodes that carry VM IDs attach VMs here. A node named Resources
                            // is linked to its parent but does not take its VMs.
                            if (pair.Value.Count > 0 && pair.Key.Name != "Resources")
                            {
                                foreach (string vmID in pair.Value)
                                {
                                    KeyValuePair<InventoryNodeDTO, List<string>> vmKVP = dtoList.Find(delegate(KeyValuePair<InventoryNodeDTO, List<string>> kvp)
                                    {
                                        return kvp.Key.VirtualizationObjectRefID.Equals(vmID);
                                    });
                                    if (pair.Key is HostSystemNodeDTO && vmKVP.Key is VirtualMachineNodeDTO)
                                    {
                                        VirtualMachineNodeDTO virtualMachine = (VirtualMachineNodeDTO)vmKVP.Key;
                                        virtualMachine.ParentHostSystemNodeDTO = pair.Key as HostSystemNodeDTO;
                                    }

                                    KeyValuePair<InventoryNodeDTO, List<string>> kvpParent;
                                    kvpParent = dtoList.Find(delegate(KeyValuePair<InventoryNodeDTO, List<string>> kvp)
                                    {
                                        return kvp.Key.VirtualizationObjectRefID.Equals(vmKVP.Key.ParentVirtualizationObjectRefID);
                                    });

                                    // A VM whose own parent is a folder also records that folder.
                                    if (kvpParent.Key is FolderNodeDTO && vmKVP.Key is VirtualMachineNodeDTO)
                                    {
                                        ((VirtualMachineNodeDTO)vmKVP.Key).ParentFolderNodeDTO = kvpParent.Key as FolderNodeDTO;
                                    }

                                    // VMs of visible pools and vApps are skipped under host nodes,
                                    // so each appears only under its pool or vApp.
                                    if (vAppVMs.Contains(vmID))
                                    {
                                        if (pair.Key is HostSystemNodeDTO)
                                        {
                                            continue;
                                        }
                                    }

                                    // When the node's parent ID starts with domain-c, its VMs go
                                    // one level up onto the node's Parent instead of the node
                                    // itself. For example, a resource pool whose parent has that
                                    // prefix passes its VMs up to that parent.
                                    if (parentVirtualizationObjectRefID.StartsWith("domain-c"))
                                        pair.Key.Parent.AddChildNode(vmKVP.Key);
                                    else
                                        pair.Key.AddChildNode(vmKVP.Key);
                                }
                                // Children are sorted after all VMs are added. The parent is
                                // sorted again after each child is attached.
                                pair.Key.SortChildren();
                            }

                            parent.Key.SortChildren();
                        }
                    }
                }
            }

            // The result holds only the node marked IsRoot. If none is marked, Find returns the
            // default pair and the array contains a single null.
            KeyValuePair<InventoryNodeDTO, List<string>> kvpRoot = dtoList.Find(delegate(KeyValuePair<InventoryNodeDTO, List<string>> kvp)
            {
                return kvp.Key.IsRoot;
            });

            return new VirtualizationDTO[] { kvpRoot.Key };
        }

        #endregion
    }
}
