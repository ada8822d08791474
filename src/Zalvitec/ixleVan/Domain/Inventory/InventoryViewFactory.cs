using System;
using System.Collections.Generic;
using System.Linq;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Exceptions.Facade;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Domain.Inventory
{
	/// <summary>
	/// Helper class to return a specifc view of the inventory
	/// </summary>
	public class InventoryViewFactory
	{
		/// <summary>
		/// Main method for rendering a view of the inventory
		/// </summary>
		/// <param name="root">The root of the view</param>
		/// <param name="viewType">The type of view</param>
        public static InventoryNodeDTO GetView(InventoryNodeDTO root, InventoryViewModeType viewType)
        {
            // When the ref ID is null or empty the caller's own instance is returned, uncloned and
            // unfiltered. A null root throws here.
            if (string.IsNullOrEmpty(root.VirtualizationObjectRefID))
            {
                return root;
            }

            // Every later branch hides, removes or moves nodes, so it works on the clone rather
            // than on the instance that was passed in.
            root = root.Clone() as InventoryNodeDTO;

            // The HA root folder is hidden. GetDrawnNodesOnly then takes the root branch and
            // promotes its first child to be the new root.
            if (root is FolderNodeDTO && root.VirtualizationObjectRefID == "ha-folder-root")
            {
                root.IsDrawnVisible = false;
                return GetDrawnNodesOnly(root);
            }

            if (root is VirtualCenterRootNodeDTO)
            {
                switch (viewType)
                {
                    case InventoryViewModeType.VmAndTemplates:
                        return GetDrawnNodesOnly(GetViewAsVirtualMachinesAndTemplates(root));
                    case InventoryViewModeType.HostAndClusters:
                    // Any view type without its own case renders as Hosts and Clusters.
                    default:
                        return GetDrawnNodesOnly(GetViewAsHostsAndClusters(root));
                }
            }

            // Only FolderNodeDTO "ha-folder-root" and VirtualCenterRootNodeDTO roots with a ref ID
            // can be rendered. Any other node type throws.
            throw new InvalidNodeTypeExcpetion("Could not render node into a view.");
        }

		/// <summary>
		/// Return all drawn nodes currently in a specific branch of the tree
		/// </summary>
		/// <param name="root">Specific branch to return visible nodes from</param>
		/// <returns>Tree of visible nodes</returns>
		private static InventoryNodeDTO GetDrawnNodesOnly(InventoryNodeDTO root)
		{
			if (null == root)
				return null;

			// The hidden nodes are copied into a list first, because the loop below changes the
			// tree that this query enumerates.
			List<InventoryNodeDTO> nodesToRemove = (from x in root
													where x.IsDrawnVisible == false
													select x).ToList();

			// The list is walked from the end, so nodes enumerated later are spliced out before
			// nodes enumerated earlier.
			for (int nodeIndex = nodesToRemove.Count - 1; nodeIndex >= 0; nodeIndex--)
			{
				if (nodesToRemove[nodeIndex].IsRoot)
				{
					// A hidden root is replaced by a clone of its first child. Any other children
					// of the old root are not in the result, and a root with no children cannot be
					// replaced this way.
					root = root.Children[0].Clone() as InventoryNodeDTO;
					root.Parent = null;
				}
				else
				{
					SwapChildrensParents(nodesToRemove[nodeIndex]);
				}
			}

			// The result is always detached from any parent, even when the root was kept.
			root.Parent = null;


			return root;
		}


		/// <summary>
		/// Swap the children of a node to its parent
		/// </summary>
		/// <param name="node">The node to perform the swap on</param>
		private static void SwapChildrensParents(InventoryNodeDTO node)
		{
			// The children are copied first because the loop below removes them from
			// node.Children.
			List<InventoryNodeDTO> children = new List<InventoryNodeDTO>();
			foreach (InventoryNodeDTO child in node.Children)
			{
				children.Add(child);
			}

			children.ForEach(child =>
			{
				if (!child.IsRoot)
				{
					child.Remove();
				}

				// This assumes node has a parent. A root child is not removed before it is added.
				node.Parent.AddChildNode(child);
			});
			
			//We need to resort because we changed where the child items are using the add method vs. the default one in DTO.
			node.Parent.SortChildren();

			// The node is removed only after its children have moved up, so they stay in the tree.
			node.Remove();
		}

		/// <summary>
		/// Render view as Hosts and Clusters. This view shows the root, clusters, and hosts.
		/// </summary>
		/// <param name="root">The root starting point</param>
		/// <returns>Branch of the tree</returns>
        internal static InventoryNodeDTO GetViewAsHostsAndClusters(InventoryNodeDTO root)
        {
            // The node lists are built before removing anything, so the tree is not changed while
            // it is being enumerated.
            List<InventoryNodeDTO> vmtemplates = (from x in root
                                                  where x is VirtualMachineNodeDTO && ((VirtualMachineNodeDTO)x).IsTemplate
                                                  select x).ToList();

            vmtemplates.ForEach(template =>
            {
                template.Remove();
            });


            // This throws if any folder has a null ref ID.
            List<InventoryNodeDTO> vmFolders = (from x in root
                                                where x is FolderNodeDTO && ((FolderNodeDTO)x).VirtualizationObjectRefID.StartsWith("group-v")
                                                select x).ToList();

            vmFolders.ForEach(folder =>
            {
                folder.Remove();
            });

			return root;
		}

		/// <summary>
		/// Render view as VM's and Templates. This view shows the root, vm folders, templates, and vm's.
		/// </summary>
		/// <param name="root">The root starting point</param>
		/// <returns>Branch of the tree</returns>
        internal static InventoryNodeDTO GetViewAsVirtualMachinesAndTemplates(InventoryNodeDTO root)
        {
            List<VirtualMachineNodeDTO> vms = (from x in root
                                                where x is VirtualMachineNodeDTO
                                                select x as VirtualMachineNodeDTO).ToList();

            // A VM goes under its folder when that folder will be drawn, otherwise under the
            // folder's parent. VMs with no parent folder stay where they are.
            vms.ForEach(vm =>
            {
                if (vm.ParentFolderNodeDTO != null)
                {
                    if (InventoryNodeDTO.CheckDrawVisibility(vm.ParentFolderNodeDTO))
                    {
                        vm.MoveNode(vm.ParentFolderNodeDTO);
                    }
                    else
                    {
                        vm.MoveNode(vm.ParentFolderNodeDTO.Parent);
                    }
                }
            });

            List<InventoryNodeDTO> hostfolders = (from x in root
                                                  where x is FolderNodeDTO && ((FolderNodeDTO)x).VirtualizationObjectRefID.StartsWith("group-h")
                                                  select x).ToList();

            // Host folders, hosts, clusters and resource pools are only marked hidden here.
            // GetDrawnNodesOnly later splices them out and lifts their children up.
            hostfolders.ForEach(folder =>
            {
                folder.IsDrawnVisible = false;
            });

            List<HostSystemNodeDTO> hosts = (from x in root
                                             where x is HostSystemNodeDTO
                                             select x as HostSystemNodeDTO).ToList();

            hosts.ForEach(host =>
            {
                // A host with no parent is the root, and it stays drawn.
                if (host.Parent != null)
                {
                    host.IsDrawnVisible = false;
                }
            });

            List<ClusterComputeResourceNodeDTO> clusters = (from x in root
                                                            where x is ClusterComputeResourceNodeDTO
                                                            select x as ClusterComputeResourceNodeDTO).ToList();

            clusters.ForEach(cluster =>
            {
                cluster.IsDrawnVisible = false;
            });

            List<ResourcePoolNodeDTO> resourcePools = (from x in root
                                                       where x is ResourcePoolNodeDTO
                                                       select x as ResourcePoolNodeDTO).ToList();

            resourcePools.ForEach(resourcePool =>
            {
                resourcePool.IsDrawnVisible = false;
            });

            return root;
        }

	}
}
