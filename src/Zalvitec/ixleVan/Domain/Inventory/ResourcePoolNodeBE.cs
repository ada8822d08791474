/*
 * Wraps a resource-pool inventory DTO as a business entity, maps it to a "ResourcePool" managed
 * object reference and gathers the virtual machines beneath it. FindAllVirtualMachines first
 * climbs upward from a copy of the node to find a host. It then pulls the latest inventory
 * starting from this node's DTO and collects every VirtualMachineNodeDTO in it. Finally it gives
 * each of those VMs a parent host: the one found on the climb, or, if the climb found none, one
 * looked up per VM in the inventory cache.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.VirtualizationService;
using Zalvitec.Vmware.Vim20;
using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim;
using Zalvitec.ixleVan.VirtualizationService.Vmware;
using Zalvitec.ixleVan.Exceptions.Domain;

namespace Zalvitec.ixleVan.Domain.Inventory
{
	/// <summary>
	/// Represents a distributed resource pool for managing or the VMs and fulfilling all it's resource requirements  in a computer resource
	/// </summary>
	public class ResourcePoolNodeBE : InventoryNodeBE
	{
		#region constructors
		
		protected internal ResourcePoolNodeBE()
			: base(new ResourcePoolNodeDTO())
		{ }

		protected internal ResourcePoolNodeBE(ResourcePoolNodeDTO dto, WebServiceConnectionDTO connectionInfo)
			: base(dto, connectionInfo)
		{ }

        protected internal ResourcePoolNodeBE(ResourcePoolNodeDTO dto, WebServiceConnectionDTO connectionInfo, bool recursivelyCreate)
            : base(dto, connectionInfo, recursivelyCreate)
        { }

		#endregion

		#region VAO attributes
		
		public override ManagedObjectReference ManagedObjectReference
		{
			get
			{
                // A new reference is built on each get from the type name and the DTO's
                // VirtualizationObjectRefID; nothing is cached.
                ManagedObjectReference moRef = VimServiceFacade.GetObjectRef20("ResourcePool", DTO.VirtualizationObjectRefID);
                return moRef;
			}
		}

		public override void RetrieveFullProperties(IProgressable task)
		{
			throw new NotImplementedException();
		}

		public override void RetrieveConnectionInfos(IProgressable task)
		{
			throw new NotImplementedException();
		}

		public override void RetrieveSnapshotInfos(IProgressable task)
		{
			throw new NotImplementedException();
		}

		#endregion


        public override List<VirtualMachineNodeDTO> FindAllVirtualMachines()
        {
            // The climb reassigns a local variable starting from a clone. If Clone yields
            // something other than an InventoryNodeDTO, an InventoryException naming the node is
            // thrown.
            InventoryNodeDTO node = DTO.Clone() as InventoryNodeDTO;
            if (node == null) throw new InventoryException(string.Format("Could not clone inventory node: {0} [{1}]", Name, VirtualizationObjectRefID));

            // The loop stops at the first HostSystemNodeDTO, or when a lookup returns null. For
            // example, resource pool goes to its parent cluster, then jumps to that cluster's
            // host.
            while (node != null && !(node is HostSystemNodeDTO))
            {
                if (node is ComputeResourceNodeDTO)
                {
                    // A compute resource skips the parent chain and fetches its host directly by
                    // HostSystemVirtualizationObjectRefID.
                    node = VirtualizationAccess.InventoryVao(PreferredConnection).GetInventoryNodeNonRecursive(((ComputeResourceNodeDTO)node).HostSystemVirtualizationObjectRefID);
                }
                else
                {
                    node = InventoryNodeBE.GetParentDTO(PreferredConnection, node);
                }
            }

            // Null here means the climb ran out of nodes without reaching a host.
            HostSystemNodeDTO hostnode = node as HostSystemNodeDTO;

            InventoryNodeDTO originalInventory = PullAllLatestInventoryFromRoot(base.DTO);
            List<VirtualMachineNodeDTO> visitedVms = FindChildNodesByType<VirtualMachineNodeDTO>(originalInventory);

            if (hostnode == null)
            {
                // The variable hostnode is reused per VM. A VM whose UUID the cache cannot match
                // keeps whatever ParentHostSystemNodeDTO it already had.
                foreach (VirtualMachineNodeDTO possibleVmParent in visitedVms)
                {
                    hostnode = InventoryCache.Get().FindHostForVMByVMIdentifier(possibleVmParent.UUID, true);
                    if (hostnode != null)
                        possibleVmParent.ParentHostSystemNodeDTO = hostnode;
                }
            }
            else
            {
                // Every collected VM gets the single host found on the climb.
                foreach (VirtualMachineNodeDTO possibleVmParent in visitedVms)
                {
                    possibleVmParent.ParentHostSystemNodeDTO = hostnode;
                }
            }

            return visitedVms;
        }
        
	}
}
