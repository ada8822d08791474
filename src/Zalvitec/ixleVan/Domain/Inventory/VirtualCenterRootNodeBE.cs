/*
 * Represents the root of a virtualization environment as an entity, addressed as a "Folder"
 * managed object, and exposes its local client connection state for IInventoryClientConnection.
 * Each constructor supplies a VirtualCenterRootNodeDTO, which the connection-state property relies
 * on when it casts DTO.
 */
using System;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.TaskFramework;
using Zalvitec.Vmware.Vim20;
using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim;
using Zalvitec.Vmware;
using Zalvitec.ixleVan.VirtualizationService.Vmware;
using Zalvitec.ixleVan.VirtualizationService;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Domain.Inventory
{
	/// <summary>
	/// Represents the root for a virtualization environments (vCenter, ESX)
	/// </summary>
	public class VirtualCenterRootNodeBE : InventoryNodeBE, IInventoryClientConnection
	{
		#region constructors
		protected internal VirtualCenterRootNodeBE() : base(new VirtualCenterRootNodeDTO())
		{ }

		protected internal VirtualCenterRootNodeBE(VirtualCenterRootNodeDTO dto, WebServiceConnectionDTO connectionInfo)
			: base((VirtualCenterRootNodeDTO)dto, connectionInfo)
		{ }

        protected internal VirtualCenterRootNodeBE(VirtualCenterRootNodeDTO dto, WebServiceConnectionDTO connectionInfo, bool recursivelyCreate)
            : base((VirtualCenterRootNodeDTO)dto, connectionInfo, recursivelyCreate)
        { }
		#endregion

		#region VAO attributes

		public override ManagedObjectReference ManagedObjectReference
		{
			get
			{
                // The root is addressed with the managed object type "Folder" and the DTO's ref
                // ID, with a new reference on every get.
                ManagedObjectReference moRef = VimServiceFacade.GetObjectRef20("Folder", DTO.VirtualizationObjectRefID);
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

		/// <summary>
		/// Reads and writes go through the DTO cast to VirtualCenterRootNodeDTO.
		/// </summary>
		public ClientConnectionState LocalConnectionState
		{
			get { return ((VirtualCenterRootNodeDTO)DTO).LocalConnectionState; }
			set 
			{
				// Assigning the current value does nothing. SetProperty is called only when the
				// state actually changes.
				if (((VirtualCenterRootNodeDTO)DTO).LocalConnectionState != value)
				{
					SetProperty("LocalConnectionState", value);
				}
			}
		}
	}
}
