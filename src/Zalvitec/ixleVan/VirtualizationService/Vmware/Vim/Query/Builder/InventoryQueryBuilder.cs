/*
 * Builds one VMware inventory query and turns its flat results into a single tree of inventory
 * nodes. The two Build*Spec methods declare which managed object types to walk and which
 * properties to fetch from each; some additions depend on whether the version is Vim40 or Vim50.
 * BuildResult then translates every returned object and sorts it into lists and maps. It then runs
 * linking passes over those collections: it resolves port groups to switches and datacenters to
 * folders, attaches datastores, networks and VMs to hosts, and hangs each node under its parent.
 * It returns only the root node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query.Builder
{
    internal class InventoryQueryBuilder : QueryBuilder
    {
        private const String QUERY_NAME = "Inventory Query";

        /// <summary>
        /// Select set names shared by every traversal spec. Each entry has the same Type_path form
        /// as the type and path pairs passed to AddTraversalSpec below, so each traversal may
        /// continue through any other.
        /// </summary>
        private readonly List<String> universalSelectSetNames = new List<String>()
			{
				"Folder_childEntity",
				"Datacenter_hostFolder",
				"Datacenter_vmFolder",
				"ComputeResource_host",
				"ComputeResource_resourcePool",
				"HostSystem_vm",
				"ClusterComputeResource_host",
				"ClusterComputeResource_resourcePool",
				"ResourcePool_resourcePool",
				"ResourcePool_vm",
				"HostSystem_datastore",
				"HostSystem_network"
			};

        internal InventoryQueryBuilder(WebServiceConnectionDTO connectionInfo)
            : base(QUERY_NAME, connectionInfo)
        {

        }

        internal InventoryQueryBuilder(WebServiceConnectionDTO connectionInfo, string version)
            : base(QUERY_NAME, connectionInfo, version)
        {
            // The field initializer has already run here, so for Vim40 or Vim50 this appends a
            // thirteenth name to the twelve above.
            if (Version == VimVersion.Vim40 || Version == VimVersion.Vim50)
            { 
                universalSelectSetNames.Add("Datacenter_networkFolder");
            }
            
        }

        /// <summary>
        /// Every spec gets the same select set list. ToArray hands each call its own copy, so a
        /// later change to the field cannot alter specs that were already added.
        /// </summary>
        internal override void BuildTraversalSpec()
        {
            AddTraversalSpec("Folder", "childEntity", universalSelectSetNames.ToArray());
            AddTraversalSpec("Datacenter", "hostFolder", universalSelectSetNames.ToArray());
            AddTraversalSpec("Datacenter", "vmFolder", universalSelectSetNames.ToArray());

            // Mirrors the constructor check, so the networkFolder spec is only added in the case
            // where its select set name was also appended.
            if(Version == VimVersion.Vim40 || Version == VimVersion.Vim50)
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
            AddTraversalSpec("HostSystem", "datastore", universalSelectSetNames.ToArray());
            AddTraversalSpec("HostSystem", "network", universalSelectSetNames.ToArray());
        }

        /// <summary>
        /// Lists the properties fetched per managed object type. The names are property paths, and
        /// many are dotted into nested data.
        /// </summary>
        internal override void BuildPropertySpec()
        {
            AddPropertySpec("Folder", new[] { "name", "parent" });
            AddPropertySpec("Datacenter", new[] { "name", "parent", "vmFolder", "hostFolder" });
            AddPropertySpec("ComputeResource", new[] { "name", "parent", "host", "resourcePool" });
            AddPropertySpec("HostSystem", new[] { "name", "parent", "config.network.consoleVnic", "hardware.cpuInfo.numCpuPackages", "runtime.connectionState", "runtime.inMaintenanceMode", "vm", "network", "datastore", "summary.config.product.version", "summary.managementServerIp", "config.product.productLineId" });
            AddPropertySpec("ClusterComputeResource", new[] { "name", "parent" });
            AddPropertySpec("ResourcePool", new[] { "name", "parent", "owner", "vm" });

            // Base property set for virtual machines. The change-tracking properties are appended
            // below only for Vim40 and Vim50.
            var list = new List<string> { 
                                "name", "parent", "config", "guest.guestId", "config.files.vmPathName", "config.guestFullName", "config.guestId", 
                                "config.uuid", "config.version", "config.template", "runtime.powerState", "runtime.connectionState", "runtime.host",
                                "layout.disk", "layout.snapshot", "snapshot.rootSnapshotList", "resourcePool", "guest.ipAddress"
                            };

            if (Version == VimVersion.Vim40 || Version == VimVersion.Vim50)
                list.AddRange(new[] { "config.changeTrackingEnabled", "capability.changeTrackingSupported" });

            AddPropertySpec("VirtualMachine", list);

            AddPropertySpec("Datastore", new[] { "host", "info", "summary.name", "summary.capacity", "summary.freeSpace", "summary.datastore", "summary.type", "summary.url" });
            AddPropertySpec("Network", new[] { "host", "summary.name", "summary.accessible" });

            // Distributed port groups and switches are only requested for these two versions. On
            // other versions the vdswitches list in BuildResult stays empty and no port group gets
            // switch details.
            if (Version == VimVersion.Vim40 || Version == VimVersion.Vim50)
            {
                AddPropertySpec("DistributedVirtualPortgroup", new[] { "host", "name", "key", "config.defaultPortConfig.blocked.inherited", "config.distributedVirtualSwitch", "summary.accessible" });
                AddPropertySpec("VmwareDistributedVirtualSwitch", new[] { "name", "uuid" });
            }
        }

        internal override VirtualizationDTO[] BuildResult(Object[] content)
        {
            // The first pass only fills these collections. The later passes link nodes by looking
            // up reference IDs in them, so they must be complete before any linking starts.
            var resultNodeList = new List<KeyValuePair<InventoryNodeDTO, List<String>>>();
            var vmMap = new Dictionary<String, VirtualMachineNodeDTO>();
            var vmIDs = new List<String>();
            var nodeParentDictionary = new Dictionary<String, String>();
            // Maps a standalone compute resource's root resource pool ID to that resource's host
            // ID. The linking pass uses it to place the pool under the host instead of under its
            // real parent.
            var resourcePoolHostRelation = new Dictionary<String, String>();

            var datastores = new List<DatastoreDTO>();
            var networks = new List<NetworkDTO>();
            var vdswitches = new List<VmwareDistributedVirtualSwitchDTO>();

            var datacenters = new List<DatacenterNodeDTO>();
            var folders = new List<FolderNodeDTO>();


            // First pass: translate, classify and index each returned object. Dictionary.Add
            // throws on a duplicate reference ID, both in vmMap and in nodeParentDictionary.
            foreach (object o in content)
            {
                var vdto = ObjectContentTranslator.TranslateToVirtualizationDTO(o);

                if (vdto is InventoryNodeDTO)
                    (vdto as InventoryNodeDTO).ConnectionName = _connectionInfo.Host;

                // VMs with a null reference ID are left out of vmMap. A host that lists such a VM
                // would then fail the vmMap lookup later.
                if (vdto is VirtualMachineNodeDTO)
                    if (vdto.VirtualizationObjectRefID != null)
                        vmMap.Add(vdto.VirtualizationObjectRefID, vdto as VirtualMachineNodeDTO);

                var hostNode = vdto as HostSystemNodeDTO;
                if (hostNode != null)
                    if (vdto.Name == String.Empty)
                    {
                        if (_connectionInfo is HostConnectionDTO)
                            vdto.Name = _connectionInfo.Host;
                    }
                    else
                    {
                        vdto.Name = hostNode.FormattedName();
                    }

                // Folders and datacenters fall through to become tree nodes as well. They are also
                // kept here for the datacenter folder resolution later.
                if (vdto is FolderNodeDTO)
                    folders.Add(vdto as FolderNodeDTO);

                if (vdto is DatacenterNodeDTO)
                    datacenters.Add(vdto as DatacenterNodeDTO);

                // Datastores, networks and switches stop here, so they never enter resultNodeList
                // or the tree. They are only attached to hosts and port groups in the later
                // passes.
                if (vdto is DatastoreDTO)
                {
                    datastores.Add(vdto as DatastoreDTO);
                    continue;
                }

                if (vdto is NetworkDTO)
                {
                    networks.Add(vdto as NetworkDTO);
                    continue;
                }

                if (vdto is VmwareDistributedVirtualSwitchDTO)
                {
                    vdswitches.Add(vdto as VmwareDistributedVirtualSwitchDTO);
                    continue;
                }

                var inventoryNode = vdto as InventoryNodeDTO;
                if (inventoryNode != null)
                {
                    inventoryNode.IsDrawnVisible = InventoryNodeDTO.CheckDrawVisibility(inventoryNode);

                    KeyValuePair<InventoryNodeDTO, List<String>> pair;

                    // Only containers carry VM IDs in their pair. Every other node gets an empty
                    // list, so the VM placement step later is skipped for it.
                    if (vdto is IVirtualMachineContainer)
                        pair = new KeyValuePair<InventoryNodeDTO, List<string>>(
                            inventoryNode,
                            ((IVirtualMachineContainer)vdto).VirtualMachineVirtualizationObjectRefIDs
                        );
                    else
                        pair = new KeyValuePair<InventoryNodeDTO, List<string>>(inventoryNode, new List<string>());

                    // Each node in resultNodeList gets an entry here. This is why the later
                    // nodeParentDictionary indexer cannot miss.
                    nodeParentDictionary.Add(vdto.VirtualizationObjectRefID, inventoryNode.ParentVirtualizationObjectRefID);

                    var chNode = inventoryNode as ComputeResourceNodeDTO;
                    if (chNode != null)
                    {
                        // Only compute resources with IDs starting "domain-s" or "ha-compute-res"
                        // are recorded. Example: such a resource with root pool P and host H adds
                        // P → H, so P is later parented to H.
                        if (chNode.VirtualizationObjectRefID.StartsWith("domain-s")
                            || chNode.VirtualizationObjectRefID.StartsWith("ha-compute-res"))
                        {
                            resourcePoolHostRelation.Add(chNode.ResourcePoolVirtualizationObjectRefID, chNode.HostSystemVirtualizationObjectRefID);
                        }
                    }

                    // VMs held by a visible resource pool or vApp are collected in vmIDs. A host
                    // that also lists such a VM will not add it as its own child.
                    var rpNode = inventoryNode as ResourcePoolNodeDTO;
                    if (rpNode != null)
                        if (pair.Key.IsDrawnVisible)
                            vmIDs.AddRange((rpNode).VirtualMachineVirtualizationObjectRefIDs);

                    var vaNode = inventoryNode as VirtualAppNodeDTO;
                    if (vaNode != null)
                        if (pair.Key.IsDrawnVisible)
                            vmIDs.AddRange((vaNode).VirtualMachineVirtualizationObjectRefIDs);

                    resultNodeList.Add(pair);
                }
            }

            // Port groups copy the UUID and name of the switch whose reference ID matches theirs.
            // Without a match, both stay unset.
            foreach (var network in networks)
            {
                var dvPortGroup = network as DistributedVirtualPortgroupNetworkDTO;
                if (dvPortGroup != null)
                {
                    var vSwitch = vdswitches.Find(x => x.VirtualizationObjectRefID == dvPortGroup.DvsVirtualizationObjectRefID);
                    if (vSwitch != null)
                    {
                        dvPortGroup.DvsUuid = vSwitch.Uuid;
                        dvPortGroup.DvsSwitchName = vSwitch.Name;
                    }
                }
            }

            // Replaces the datacenter's folder reference IDs with the matching folder nodes, where
            // they were returned.
            foreach (var folder in datacenters)
            {
                var vmFolder = folders.Find(f => f.VirtualizationObjectRefID == folder.VmFolderVirtualizationObjectRefID);
                if (vmFolder != null)
                    folder.VmFolder = vmFolder;

                var hostFolder = folders.Find(f => f.VirtualizationObjectRefID == folder.HostFolderVirtualizationObjectRefID);
                if (hostFolder != null)
                    folder.HostFolder = hostFolder;
            }

            // Linking pass. List.Find returns a default pair with a null Key when nothing matches,
            // which is why the lookups below test Key for null.
            foreach (var pair in resultNodeList)
            {
                var hostNode = pair.Key as HostSystemNodeDTO;
                // For a host, datastores and networks whose host ID lists contain this host are
                // attached. Every VM ID the host lists must also be present in vmMap, or the
                // indexer throws KeyNotFoundException.
                if (hostNode != null)
                {
                    //----------------------------------
                    // Assign datastores to HostSystems
                    //----------------------------------
                    foreach(var datastore in datastores)
                    {
                        if (datastore.HostSystemVirtualizationObjectRefIDs.Contains(hostNode.VirtualizationObjectRefID))
                        {
                            hostNode.Datastores.Add(datastore);
                        }
                    }

                    //------------------------------------------
                    // Assign HostSystemNodeDTO to VirutalMachine
                    //------------------------------------------
                    foreach (string id in hostNode.VirtualMachineVirtualizationObjectRefIDs)
                        vmMap[id].ParentHostSystemNodeDTO = hostNode;

                    //-------------------------------------
                    // Assign Networks to HostSystems
                    //-------------------------------------
                    foreach (var network in networks)
                    {
                        if (network.HostSystemVirtualizationObjectRefIDs.Contains(hostNode.VirtualizationObjectRefID))
                        {
                            hostNode.Networks.Add(network);
                        }
                    }
                }

                //---------------------------------------------------
                // Lookup the parent node in the map, 
                // if we find it then lets see if we have that parent
                // add this to its child list.
                //---------------------------------------------------
                String parentVirtualizationObjectRefID = nodeParentDictionary[pair.Key.VirtualizationObjectRefID];
                // Nodes with no parent ID are not linked here. VM nodes are skipped entirely, so
                // they only enter the tree through a container's VM list.
                if (!String.IsNullOrEmpty(parentVirtualizationObjectRefID))
                {
                    if (!(pair.Key is VirtualMachineNodeDTO))
                    {
                        KeyValuePair<InventoryNodeDTO, List<String>> temp;

                        // A root pool recorded above is looked up under its host ID instead of its
                        // own parent. The host is found in resultNodeList like any other node.
                        if (!resourcePoolHostRelation.ContainsKey(pair.Key.VirtualizationObjectRefID))
                        {
                            temp = resultNodeList.Find(kvp => kvp.Key.VirtualizationObjectRefID.Equals(parentVirtualizationObjectRefID));
                        }
                        else
                        {
                            temp = resultNodeList.Find(
                                kvp => kvp.Key.VirtualizationObjectRefID.Equals(resourcePoolHostRelation[pair.Key.VirtualizationObjectRefID])
                            );
                        }
                        var parentPair = temp;

                        if (parentPair.Key != null)
                        {
                            parentPair.Key.AddChildNode(pair.Key);

                            // Containers named "Resources" do not place their VMs directly. Those
                            // VMs can still be placed through their host.
                            if (pair.Value.Count > 0 && pair.Key.Name != "Resources")
                            {
                                foreach (String vmID in pair.Value)
                                {
                                    var tempPair = resultNodeList.Find(kvp => kvp.Key.VirtualizationObjectRefID.Equals(vmID));
                                    if (tempPair.Key == null)
                                        continue;
                                    // Each VM found is given its host (when this container is a
                                    // host) and its folder (when its own parent is a folder). This
                                    // happens even when the VM is not added as a child below.
                                    if (pair.Key is HostSystemNodeDTO && tempPair.Key is VirtualMachineNodeDTO)
                                        (tempPair.Key as VirtualMachineNodeDTO).ParentHostSystemNodeDTO
                                            = pair.Key as HostSystemNodeDTO;

                                    var pairFolder = resultNodeList.Find(kvp => kvp.Key.VirtualizationObjectRefID.Equals(tempPair.Key.ParentVirtualizationObjectRefID));
                                    if (pairFolder.Key is FolderNodeDTO && tempPair.Key is VirtualMachineNodeDTO)
                                        (tempPair.Key as VirtualMachineNodeDTO).ParentFolderNodeDTO
                                            = pairFolder.Key as FolderNodeDTO;

                                    // A VM already claimed by a visible pool or vApp is not added
                                    // under the host, so it appears in the tree only under that
                                    // pool.
                                    if (vmIDs.Contains(vmID) && pair.Key is HostSystemNodeDTO == true)
                                        continue;

                                    // When the container's parent ID starts with "domain-c", the
                                    // VM goes one level up to the container's Parent, next to the
                                    // container rather than inside it. For example, a host in such
                                    // a parent shows its VMs beside it.
                                    if (parentVirtualizationObjectRefID.StartsWith("domain-c"))
                                        pair.Key.Parent.AddChildNode(tempPair.Key);
                                    else
                                        pair.Key.AddChildNode(tempPair.Key);
                                }

                                pair.Key.SortChildren();
                            }

                            // The parent is re-sorted after each child is added. It stays ordered
                            // however the content was arranged.
                            parentPair.Key.SortChildren();
                        }
                    }
                }
            }

            // Only the first node flagged IsRoot is returned. If none is flagged, the array holds
            // a single null.
            var rootPair = resultNodeList.Find(kvp => kvp.Key.IsRoot);
            return new VirtualizationDTO[] { rootPair.Key };
        }
    }
}
