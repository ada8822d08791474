/*
 * Builds a vSphere inventory query and turns its results into one tree of inventory nodes, rooted
 * at the node flagged IsRoot. BuildTraversalSpec and BuildPropertySpec register with the
 * QueryBuilder base which object paths to walk and which properties to fetch for each type, and
 * they add VirtualApp entries only for the Vim40 and Vim50 versions. BuildResult works in two
 * passes. The first pass translates every returned object and records each node's parent ID,
 * resource-pool-to-host pairs, and the VMs claimed by visible pools or vApps. The second pass uses
 * those records to hang each non-VM node under its parent and to attach VMs to their containers.
 */
using System.Collections.Generic;
using System.Security.Policy;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces;
using System.Linq;
using System;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query.Builder.BackupProcess
{
    internal class InventoryNodeToBackupQueryBuilder : QueryBuilder
    {
        const string QUERY_NAME = "Inventory Query";

        /// <summary>
        /// Select set names shared by every traversal spec below. Each name has the "Type_path"
        /// form of one of the ten specs added unconditionally, so the walk can move from any of
        /// those paths into the others.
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

        internal InventoryNodeToBackupQueryBuilder(WebServiceConnectionDTO connectionInfo, string version)
            :
                base(QUERY_NAME, connectionInfo, version)
        {
        }

        internal override void BuildTraversalSpec()
        {
            AddTraversalSpec("Folder", "childEntity", universalSelectSetNames); // Folder -> childEntity
            AddTraversalSpec("Datacenter", "hostFolder", universalSelectSetNames); // Datacenter -> hostFolder
            AddTraversalSpec("Datacenter", "vmFolder", universalSelectSetNames); // Datacenter -> vmFolder
            AddTraversalSpec("ComputeResource", "host", universalSelectSetNames); // ComputeResource -> host
            AddTraversalSpec("ComputeResource", "resourcePool", universalSelectSetNames); // ComputeResource -> resourcePool
            AddTraversalSpec("HostSystem", "vm", universalSelectSetNames); // HostSystem -> vm
            AddTraversalSpec("ClusterComputeResource", "host", universalSelectSetNames); // ClusterComputeResource -> (host)
            AddTraversalSpec("ClusterComputeResource", "resourcePool", universalSelectSetNames); // ClusterComputeResource -> resourcePool
            AddTraversalSpec("ResourcePool", "resourcePool", universalSelectSetNames); // ResourcePool -> resourcePool
            AddTraversalSpec("ResourcePool", "vm", universalSelectSetNames); // ResourcePool -> VirtualMachines

            // For any version other than these two, no VirtualApp traversal specs are added.
            if (Version == VimVersion.Vim40 || Version == VimVersion.Vim50)
            {
                AddTraversalSpec("VirtualApp", "resourcePool", universalSelectSetNames);
                AddTraversalSpec("VirtualApp", "vm", universalSelectSetNames);
            }
        }

        internal override void BuildPropertySpec()
        {
            AddPropertySpec("Folder", "name", "parent");

            AddPropertySpec("Datacenter", "name", "parent");

            AddPropertySpec("ComputeResource", "name", "parent", "host", "resourcePool");

            AddPropertySpec("HostSystem", "name", "parent", "config.network.consoleVnic", "hardware.cpuInfo.numCpuPackages",
                                                "runtime.connectionState", "runtime.inMaintenanceMode", "summary.config.product.version",
                                                "summary.managementServerIp", "config.product.productLineId", "vm", "network");

            AddPropertySpec("ClusterComputeResource", "name", "parent");

            AddPropertySpec("ResourcePool", "name", "parent", "owner", "vm");

            AddPropertySpec("VirtualMachine", "name", "parent", "config.uuid", "runtime.powerState", "runtime.connectionState", "runtime.host", "resourcePool");

            // The VirtualApp property spec uses the same version test as the VirtualApp traversal
            // specs, so vApp properties are requested only when vApps are walked.
            if (Version == VimVersion.Vim40 || Version == VimVersion.Vim50)
            {
                AddPropertySpec("VirtualApp", "name", "parent", "owner", "vm");
            }
        }


        /// <summary>
        /// Always returns a one-element array holding the root node, with the rest of the tree
        /// reachable through its children.
        /// </summary>
        internal override VirtualizationDTO[] BuildResult(object[] content)
        {
            //reference to nodes and children (can already have the parent included)
            var nodeTuples = new List<KeyValuePair<InventoryNodeDTO, List<string>>>();            

            //array with nodes that can have children
            var nodeMembersTupleRelation = new List<string>();

            //type of node dictionary
            var nodeType = new Dictionary<String, String>();

            // Maps a resource pool ID to the host ID of the compute resource that owns it. It is
            // filled only for compute resources whose ID starts with "domain-s" or
            // "ha-compute-res". The second pass uses it to hang such a pool under that host
            // instead of under its own parent.
            var resourcePoolHostRelation = new Dictionary<string, string>();

            foreach (object node in content)
            {
                //create and cast el dato de entrada
                var tmpTuple = ObjectContentTranslator.TranslateToVirtualizationDTO(node);

                //insert in one tupple array
                var currentNode = tmpTuple as InventoryNodeDTO;
                // Objects that do not translate to an inventory node are dropped and never enter
                // the tree.
                if (currentNode == null) continue;

                currentNode.ConnectionName = _connectionInfo.Host;
                // Visibility is set here because the pool and vApp checks below read it to decide
                // whether a container claims its VMs.
                currentNode.IsDrawnVisible = InventoryNodeDTO.CheckDrawVisibility(currentNode);

                KeyValuePair<InventoryNodeDTO, List<string>> newNodeTuple;

                //create  tupple with children
                if (currentNode is IVirtualMachineContainer)
                {
                    // A container keeps its VM ID list as the tuple value, and the second pass
                    // walks that list to attach VMs. Other nodes get an empty list, so the VM loop
                    // never runs for them.
                    newNodeTuple = new KeyValuePair<InventoryNodeDTO, List<string>>(currentNode,
                                                                               ((IVirtualMachineContainer) currentNode).VirtualMachineVirtualizationObjectRefIDs);
                }
                else //create tuple without children
                {
                    newNodeTuple =  new KeyValuePair<InventoryNodeDTO, List<string>>(currentNode, new List<string>());
                }

                //build diccionary whit parents
                nodeType.Add(currentNode.VirtualizationObjectRefID,
                             currentNode.ParentVirtualizationObjectRefID);

                //build host - resourcepool relation dictionary
                if (currentNode is ComputeResourceNodeDTO)
                {
                    // Example: compute resource "domain-s5" with pool "resgroup-6" and host
                    // "host-7" adds the pair resgroup-6 → host-7. A second compute resource naming
                    // the same pool ID would make Add throw.
                    if (currentNode.VirtualizationObjectRefID.StartsWith("domain-s") || currentNode.VirtualizationObjectRefID.StartsWith("ha-compute-res"))
                    {
                        resourcePoolHostRelation.Add(((ComputeResourceNodeDTO) currentNode).ResourcePoolVirtualizationObjectRefID,
                                                 ((ComputeResourceNodeDTO) currentNode).HostSystemVirtualizationObjectRefID);
                    }
                }

                //put in a list vms que pueden tener hijoos  
                //build dictionary of vm pisible children to verify later if you can add
                //this node to you children
                if (currentNode is ResourcePoolNodeDTO)
                {
                    // Only visible pools register their VMs. A VM listed here is skipped later
                    // when it is attached from a host, so it is drawn under its pool or vApp
                    // rather than under the host.
                    if(newNodeTuple.Key.IsDrawnVisible)
                        nodeMembersTupleRelation.AddRange(((ResourcePoolNodeDTO) currentNode).VirtualMachineVirtualizationObjectRefIDs);
                }

                if (currentNode is VirtualAppNodeDTO)
                {
                    if(newNodeTuple.Key.IsDrawnVisible)
                        nodeMembersTupleRelation.AddRange(((VirtualAppNodeDTO) currentNode).VirtualMachineVirtualizationObjectRefIDs);
                }

                nodeTuples.Add(newNodeTuple);
            }

            // Second pass. Nodes are visited in content order, and every lookup is a linear Find
            // over all tuples.
            foreach (KeyValuePair<InventoryNodeDTO, List<string>> tuple in nodeTuples)
            {
                //find parent and my parent is not "null" 
                string parentalId = nodeType[tuple.Key.VirtualizationObjectRefID];
                // A node with no parent ID, such as the root, is not attached anywhere, and its VM
                // list is not processed either.
                if (string.IsNullOrEmpty(parentalId)) continue;

                // VMs are never placed by their own parent ID. They are attached from their
                // containers' lists further down.
                if (tuple.Key is VirtualMachineNodeDTO) continue;

                KeyValuePair<InventoryNodeDTO, List<string>> searched;

                //if I vm going to resource pool
                if (resourcePoolHostRelation.ContainsKey(tuple.Key.VirtualizationObjectRefID))
                {
                    // Continuing the example, resgroup-6 is a key in the relation, so it is
                    // attached under host-7 rather than under domain-s5.
                    searched =
                        nodeTuples.Find(kvp => kvp.Key.VirtualizationObjectRefID.Equals(
                                                   resourcePoolHostRelation[tuple.Key.VirtualizationObjectRefID]));
                }

                else
                {
                    searched =
                        nodeTuples.Find(kvp => kvp.Key.VirtualizationObjectRefID.Equals(parentalId));
                }

                // Find returns a default pair with a null Key when no tuple has the ID, so a node
                // whose parent is missing from the results stays unattached.
                if (searched.Key != null) 
                    searched.Key.AddChildNode(tuple.Key);

                //if a virtual machine I have to connect them to the ui tree
                if (tuple.Value.Count > 0 && tuple.Key.Name != "Resources")
                {
                    // This loop runs only for containers that list VMs and whose Name is not
                    // "Resources".
                    foreach (string vmID in tuple.Value)
                    {
                        //find a child
                        var vmKVP = nodeTuples.Find(kvp => kvp.Key.VirtualizationObjectRefID.Equals(vmID));
                        // VM IDs that have no matching node in the results are ignored.
                        if (vmKVP.Key == null) continue;

                        //fill the parent host system virtual machine instance of the ui
                        if (tuple.Key is HostSystemNodeDTO)
                        {
                            ((VirtualMachineNodeDTO) vmKVP.Key).ParentHostSystemNodeDTO = tuple.Key as HostSystemNodeDTO;
                        }

                        // Looks up the VM's own parent node so a Folder parent can be recorded,
                        // whichever node the VM ends up drawn under.
                        var res =
                            nodeTuples.Find(kvp => kvp.Key.VirtualizationObjectRefID.Equals(vmKVP.Key.ParentVirtualizationObjectRefID));
                        if(res.Key is FolderNodeDTO)
                            ((VirtualMachineNodeDTO)vmKVP.Key).ParentFolderNodeDTO = res.Key as FolderNodeDTO;


                        //if node VM node has children vmware has selected
                        //them and the computersystem node has not been selected
                        if (nodeMembersTupleRelation.Contains(vmID) && tuple.Key is HostSystemNodeDTO) continue;

                        // Reached only after the skip above has dropped host-level entries that a
                        // visible pool or vApp claims. Example: host "host-9" with parent ID
                        // "domain-c3" adds its VMs to its Parent node, beside itself, instead of
                        // to host-9.
                        if (parentalId.StartsWith("domain-c"))
                        {
                          tuple.Key.Parent.AddChildNode(vmKVP.Key);  
                        }
                        else
                        {
                            tuple.Key.AddChildNode(vmKVP.Key);
                        }
                    }
                    // Children are sorted once all of this container's VMs have been added.
                    tuple.Key.SortChildren();

                 
                }
                // The parent is re-sorted after each child is attached, so siblings stay ordered
                // as children accumulate across iterations.
                if (searched.Key != null) searched.Key.SortChildren();
            }

            // Takes the first node with IsRoot. If there is none, for example on empty content,
            // Key is null and the returned array holds a single null entry.
            var nodeRoot = nodeTuples.Find(kvp => kvp.Key.IsRoot);

            return new VirtualizationDTO[] {nodeRoot.Key};
        }
    }
}
