/*
 * Builds a VMware property-collector query that walks Folder childEntity links and reads each
 * managed entity's name and parent, then turns the returned contents into one inventory tree.
 * BuildResult works in two passes. The first pass translates every content object, stamps
 * inventory nodes with the connection host and records each node's parent ID,
 * resource-pool-to-host pairs and VM IDs. The second pass can only run after the first has
 * finished, because it looks up parents and VMs across all nodes; it attaches each non-VM node
 * under its parent or host. The root node is returned in a one-element array.
 */
using System;
using System.Collections.Generic;
using Vim25Api;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query;
using Zalvitec.Common.DTO.Authorization;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query.Builder
{
    internal class DatacenterQueryBuilder:QueryBuilder
    {
        private const string QUERY_NAME = "Datacenter Query";
        /// <summary>
        /// Select-set names for the single traversal spec; converted to an array each time the spec
        /// is built.
        /// </summary>
        private readonly List<string> universalSelectSetNames = new List<string>() { "Folder_childEntity" };

        internal DatacenterQueryBuilder(WebServiceConnectionDTO connectionInfo) : base( QUERY_NAME, connectionInfo)
        {
        }

        /// <summary>
        /// Same as the other constructor, but also passes a version through to the base query
        /// builder.
        /// </summary>
        internal DatacenterQueryBuilder(WebServiceConnectionDTO connectionInfo, string version)
            : base(QUERY_NAME, connectionInfo, version)
        {
        }

        /// <summary>
        /// Registers one traversal from Folder through its childEntity property, naming
        /// "Folder_childEntity" as its select set.
        /// </summary>
        internal override void BuildTraversalSpec()
        {
            AddTraversalSpec("Folder", "childEntity", universalSelectSetNames.ToArray());
        }

        /// <summary>
        /// Only name and parent are requested, and they are requested for every ManagedEntity that
        /// the traversal reaches.
        /// </summary>
        internal override void BuildPropertySpec()
        {
            AddPropertySpec("ManagedEntity", new string[] { "name", "parent" });
        }


        internal override VirtualizationDTO[] BuildResult(object[] content)
        {
            // Each entry pairs a node with a list of VM IDs that the second pass attaches under
            // that node.
            List<KeyValuePair<InventoryNodeDTO, List<string>>> vcObjTrees = new List<KeyValuePair<InventoryNodeDTO, List<string>>>();
            Dictionary<string, VirtualMachineNodeDTO> vcObjVirtualMachineMap = new Dictionary<string, VirtualMachineNodeDTO>();
            List<string> vmStandAloneTemplateIDs = new List<string>();
            // Maps each node ID to its parent ID; the second pass reads it with the indexer, so
            // every node in vcObjTrees needs an entry.
            Dictionary<string, string> parentRelationMap = new Dictionary<string, string>();
            // Maps a compute resource's resource pool ID to its host ID, so that pool is placed
            // under the host instead of under its real parent.
            Dictionary<string, string> resourcePoolHostRelation = new Dictionary<string, string>();
            List<DatastoreDTO> datastores = new List<DatastoreDTO>();
            List<NetworkDTO> networks = new List<NetworkDTO>();
            List<VmwareDistributedVirtualSwitchDTO> dvSwitches = new List<VmwareDistributedVirtualSwitchDTO>();
            List<DatacenterNodeDTO> datacenters = new List<DatacenterNodeDTO>();
            List<FolderNodeDTO> folders = new List<FolderNodeDTO>();
            foreach (object oc in content)
            {
                VirtualizationDTO objVirtualization = ObjectContentTranslator.TranslateToVirtualizationDTO(oc);
                if (objVirtualization is InventoryNodeDTO)
                    ((InventoryNodeDTO)objVirtualization).ConnectionName = this._connectionInfo.Host;

                if (objVirtualization is FolderNodeDTO)
                {
                    folders.Add(objVirtualization as FolderNodeDTO);
                }
                if (objVirtualization is DatacenterNodeDTO)
                {
                    datacenters.Add(objVirtualization as DatacenterNodeDTO);
                }
                if (objVirtualization is InventoryNodeDTO)
                {
                    #region InventoryNodeDTO
                    InventoryNodeDTO dc = objVirtualization as InventoryNodeDTO;
                    // Visibility is computed here because it decides below whether a resource
                    // pool's or vApp's VMs are collected.
                    dc.IsDrawnVisible = InventoryNodeDTO.CheckDrawVisibility(dc);

                    KeyValuePair<InventoryNodeDTO, List<string>> kvp = new KeyValuePair<InventoryNodeDTO, List<string>>(dc, new List<string>());
                    // Dictionary.Add throws ArgumentException if two content objects share a ref
                    // ID.
                    parentRelationMap.Add(objVirtualization.VirtualizationObjectRefID, dc.ParentVirtualizationObjectRefID);
                    if (dc is ComputeResourceNodeDTO)
                    {
                        // Only compute resources whose IDs start with these prefixes get a
                        // pool-to-host pair, e.g. pool "resgroup-8" paired with host "host-20".
                        if (dc.VirtualizationObjectRefID.StartsWith("domain-s") || dc.VirtualizationObjectRefID.StartsWith("ha-compute-res"))
                        {
                            resourcePoolHostRelation.Add(((ComputeResourceNodeDTO)dc).ResourcePoolVirtualizationObjectRefID, ((ComputeResourceNodeDTO)dc).HostSystemVirtualizationObjectRefID);
                        }
                    }

                    // VM IDs from visible resource pools and visible vApps are gathered so that
                    // those VMs are not attached under a host node later.
                    if (dc is ResourcePoolNodeDTO && kvp.Key.IsDrawnVisible)
                    {
                        vmStandAloneTemplateIDs.AddRange(((ResourcePoolNodeDTO)dc).VirtualMachineVirtualizationObjectRefIDs);
                    }
                    if (dc is VirtualAppNodeDTO && kvp.Key.IsDrawnVisible)
                    {
                        vmStandAloneTemplateIDs.AddRange(((VirtualAppNodeDTO)dc).VirtualMachineVirtualizationObjectRefIDs);
                    }
                    if (dc is VirtualMachineNodeDTO)
                    {
                        // Lets the host pass find a VM node by ID without searching the list.
                        vcObjVirtualMachineMap[dc.VirtualizationObjectRefID] = (VirtualMachineNodeDTO)dc;
                    }
                    vcObjTrees.Add(kvp);
                    #endregion
                }
            }

            foreach (KeyValuePair<InventoryNodeDTO, List<string>> pair in vcObjTrees)
            {
                if (pair.Key is HostSystemNodeDTO)
                {
                    #region HostSystemNodeDTO
                    HostSystemNodeDTO hostSystemNode=pair.Key as HostSystemNodeDTO;
                    foreach (DatastoreDTO datastoreNodeDTO in datastores)
                    {
                        if (datastoreNodeDTO.HostSystemVirtualizationObjectRefIDs.Contains(hostSystemNode.VirtualizationObjectRefID))
                        {
                            hostSystemNode.Datastores.Add(datastoreNodeDTO);
                        }
                    }
                    foreach (string vmID in hostSystemNode.VirtualMachineVirtualizationObjectRefIDs)
                    {
                        // The indexer throws KeyNotFoundException if a host lists a VM ID that did
                        // not come back in the content.
                        vcObjVirtualMachineMap[vmID].ParentHostSystemNodeDTO = hostSystemNode;
                    }

                    foreach (NetworkDTO networkDTO in networks)
                    {
                        if (networkDTO.HostSystemVirtualizationObjectRefIDs.Contains(hostSystemNode.VirtualizationObjectRefID))
                        {
                            hostSystemNode.Networks.Add(networkDTO);
                        }
                    }
                    #endregion
                }
                // Never missing, since the first pass adds every inventory node to both vcObjTrees
                // and parentRelationMap.
                string parentVirtualizationObjectRefID = parentRelationMap[pair.Key.VirtualizationObjectRefID];

                // Nodes with a null or empty parent ID, such as the root, are left unattached.
                if (!string.IsNullOrEmpty(parentVirtualizationObjectRefID))
                {
                    // VM nodes are never placed through the parent map; they are attached only
                    // from a node's VM ID list below.
                    if (!(pair.Key is VirtualMachineNodeDTO))
                    {
                        // A resource pool recorded in resourcePoolHostRelation is looked up by its
                        // host ID; any other node is looked up by its parent ID. For example, pool
                        // "resgroup-8" goes under "host-20". The search is linear over all nodes.
                        KeyValuePair<InventoryNodeDTO, List<string>> fParent = !resourcePoolHostRelation.ContainsKey(pair.Key.VirtualizationObjectRefID) ?
                            vcObjTrees.Find(delegate(KeyValuePair<InventoryNodeDTO, List<string>> kvp) { return kvp.Key.VirtualizationObjectRefID.Equals(parentVirtualizationObjectRefID); }) :
                            vcObjTrees.Find(delegate(KeyValuePair<InventoryNodeDTO, List<string>> kvp) { return kvp.Key.VirtualizationObjectRefID.Equals(resourcePoolHostRelation[pair.Key.VirtualizationObjectRefID]); });

                        // Find returns a default pair with a null Key when nothing matches, so an
                        // orphan node is skipped.
                        if (fParent.Key != null)
                        {
                            fParent.Key.AddChildNode(pair.Key);
                            // A node named "Resources" does not get its VMs attached here.
                            if (pair.Value.Count > 0 && pair.Key.Name != "Resources")
                            {
                                foreach (string vmID in pair.Value)
                                {
                                    KeyValuePair<InventoryNodeDTO, List<string>> vmKVP = vcObjTrees.Find((kvp) => { return kvp.Key.VirtualizationObjectRefID.Equals(vmID); });
                                    if (pair.Key is HostSystemNodeDTO && vmKVP.Key is VirtualMachineNodeDTO)
                                    {
                                        ((VirtualMachineNodeDTO)vmKVP.Key).ParentHostSystemNodeDTO = pair.Key as HostSystemNodeDTO;
                                    }
                                    // Finds the node that the VM names as its parent, so that a
                                    // folder parent can be recorded on the VM.
                                    KeyValuePair<InventoryNodeDTO, List<string>> vmFolder = vcObjTrees.Find((kvp) => { return kvp.Key.VirtualizationObjectRefID.Equals(vmKVP.Key.ParentVirtualizationObjectRefID); });
                                    if (vmFolder.Key is FolderNodeDTO && vmKVP.Key is VirtualMachineNodeDTO)
                                    {
                                        ((VirtualMachineNodeDTO)vmKVP.Key).ParentFolderNodeDTO = vmFolder.Key as FolderNodeDTO;
                                    }
                                    
                                    // Collected pool and vApp VM IDs are skipped only under hosts;
                                    // the other links set above still apply.
                                    if (vmStandAloneTemplateIDs.Contains(vmID) && pair.Key is HostSystemNodeDTO)
                                    {
                                        continue;
                                    }
                                    // When the node's parent ID starts with "domain-c", the VM is
                                    // attached one level up, to the node's own Parent, instead of
                                    // to the node.
                                    if (parentVirtualizationObjectRefID.StartsWith("domain-c"))
                                    {
                                        pair.Key.Parent.AddChildNode(vmKVP.Key);
                                    }
                                    else
                                    {
                                        pair.Key.AddChildNode(vmKVP.Key);
                                    }
                                }
                                // Re-sorts once after all of this node's VMs have been added.
                                pair.Key.SortChildren();
                            }
                            // The parent is re-sorted after each child is attached, so its order
                            // is correct at every step.
                            fParent.Key.SortChildren();
                        }
                    }
                }


            }
            // Only the first node marked IsRoot is returned; if there is none, Key is null and the
            // array holds null.
            KeyValuePair<InventoryNodeDTO, List<string>> pairResult = vcObjTrees.Find((kvp) => { return kvp.Key.IsRoot; });
            return new VirtualizationDTO[] { pairResult.Key };
        }
    }
}
