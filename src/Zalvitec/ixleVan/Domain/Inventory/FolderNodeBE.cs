/*
 * Represents an inventory folder node. For folders whose reference ID starts with "group-v", the
 * virtual machine search climbs to the datacenter and reloads its inventory. It then keeps only
 * the VMs that the backup process manager lists for this folder, and other folders use the base
 * search.
 */
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.VirtualizationService;

namespace Zalvitec.ixleVan.Domain.Inventory
{
	public partial class FolderNodeBE : InventoryNodeBE
	{
		protected internal FolderNodeBE() : base(new FolderNodeDTO())
		{
		}

		protected internal FolderNodeBE(FolderNodeDTO dto, Zalvitec.Common.DTO.Authorization.WebServiceConnectionDTO connectionInfo) : base(dto, connectionInfo)
		{
		}

		protected internal FolderNodeBE(FolderNodeDTO dto, Zalvitec.Common.DTO.Authorization.WebServiceConnectionDTO connectionInfo, bool recursivelyCreate) : base(dto, connectionInfo, recursivelyCreate)
		{
		}
		

		public override Zalvitec.Vmware.Vim20.ManagedObjectReference ManagedObjectReference
		{
			get
			{
				Zalvitec.Vmware.Vim20.ManagedObjectReference managedObjectReference = VirtualizationService.Vmware.Vim.VimServiceFacade.GetObjectRef20("Folder", DTO.VirtualizationObjectRefID);
				return managedObjectReference;
			}
        }

		public override System.Collections.Generic.List<Zalvitec.ixleVan.Facade.DTO.VirtualMachineNodeDTO> FindAllVirtualMachines()
		{
			//Fix for VV-188.  If this is not a real subfolder, just default
			//to standard behavior.
			if(!this.VirtualizationObjectRefID.StartsWith("group-v"))
			{
				return base.FindAllVirtualMachines();
			}
			else
			{
				InventoryNodeDTO dto = this.DTO.Clone() as InventoryNodeDTO;

				if (dto == null)
				{
					throw new Zalvitec.ixleVan.Exceptions.Domain.InventoryException(string.Format("Could not clone inventory node: {0} [{1}]", this.Name, this.VirtualizationObjectRefID));
				}

				// Each pass climbs one level until a datacenter or no parent is reached. The first
				// pass always runs, so the starting node itself is never tested.
				do
				{
					// A compute resource is left through its host system's node, fetched without
					// children, rather than through the generic parent lookup.
					if (dto is ComputeResourceNodeDTO)
					{
						dto = VirtualizationService.VirtualizationAccess.InventoryVao(this.PreferredConnection).GetInventoryNodeNonRecursive(((ComputeResourceNodeDTO)dto).HostSystemVirtualizationObjectRefID);
					}
					else
					{
						dto = InventoryNodeBE.GetParentDTO(this.PreferredConnection, dto);
					}

				} while (dto != null && !(dto is DatacenterNodeDTO));

				InventoryNodeDTO root = this.PullAllLatestInventoryFromRoot(dto);

				// This gathers every VM in the datacenter's refreshed tree, not just this
				// folder's, and the loop below narrows them.
				List<VirtualMachineNodeDTO> vms = this.FindChildNodesByType<VirtualMachineNodeDTO>(root);

				List<string> validVmsIds = VirtualizationService.VirtualizationAccess.BackupProcessManager(this.PreferredConnection).GetVmIdsByVirtualFolderToBackupList(this.DTO as FolderNodeDTO);

				// The loop runs backwards so RemoveAt does not shift indices still to be visited.
				// For example, with 3 VMs and only the middle one unlisted, index 1 is removed and
				// index 0 is still checked.
				for (int i = (vms.Count - 1); i >= 0; i--)
				{
					if (!validVmsIds.Contains(vms[i].VirtualizationObjectRefID))
					{
						vms.RemoveAt(i);
						//Remove this row
					}
				}

				return vms;
			}
		}
	}
}
