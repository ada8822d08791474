/*
 * Turns inventory DTOs into business entities, resolving a connection for each. The
 * CreateNewInventory overloads taking an InventoryNodeDTO check the DTO for null and look up a
 * connection through the provider stored by Initialize when none is supplied: vCenter credentials
 * first, then host credentials. They then pass everything to CreateBE, which picks the entity
 * class from the DTO's runtime type and attaches an optional parent. Lookup errors are logged and
 * swallowed, so an entity can end up with a null connection.
 */
namespace Zalvitec.ixleVan.Domain.Inventory
{
	using System;
    using System.Linq;

	using Zalvitec.Common.DTO.Authorization;
	using Zalvitec.Logging;
	using Zalvitec.ixleVan.Facade.DTO;
	using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
	using Zalvitec.ixleVan.Facade.Interfaces.Providers;

	public static class InventoryFactory
	{
		/// <summary>
		/// Shared by every caller. If Initialize has not run, each lookup throws inside its try
		/// block, is logged, and leaves the connection null.
		/// </summary>
		private static IConnectionProvider _connectionService;

		public static void Initialize(IConnectionProvider connectionService)
		{
			_connectionService = connectionService;
		}

        public static InventoryNodeBE CreateNewInventory(InventoryNodeDTO dto)
        {
            return CreateNewInventory(dto, true);
        }

        /// <summary>
        /// Unlike the overloads that accept a connection, this one never copies the found
        /// connection's Host into an empty ConnectionName.
        /// </summary>
        public static InventoryNodeBE CreateNewInventory(InventoryNodeDTO dto, bool recursivelyCreate)
        {
            if (dto == null) throw new ArgumentNullException("dto");

            WebServiceConnectionDTO connection = null;
            try
            {
                // Host credentials are searched only when the vCenter search returns null.
                connection = (WebServiceConnectionDTO)_connectionService.SearchForVcCredentials(dto.ConnectionName) ??
                             _connectionService.SearchForHostCredentials(dto.ConnectionName);
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("IF create new1 exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
            }

            // Builds a root entity: no parent is attached.
            return CreateBE(null, dto, connection, recursivelyCreate);
        }

		internal static InventoryNodeBE CreateNewInventory(InventoryNodeDTO dto, WebServiceConnectionDTO connection)
        {
            return CreateNewInventory(dto, connection, true);
        }

        internal static InventoryNodeBE CreateNewInventory(InventoryNodeDTO dto, WebServiceConnectionDTO connection, bool recursivelyCreate)
        {
            if (dto == null) throw new ArgumentNullException("dto");

            if (connection == null)
            {
                try
                {
                    connection = (WebServiceConnectionDTO)_connectionService.SearchForVcCredentials(dto.ConnectionName) ?? _connectionService.SearchForHostCredentials(dto.ConnectionName);
                }
                catch (Exception ex)
                {
                    Logger.Get().WriteError("IF create new2 exception: {0}", ex.Message);
                    Logger.Get().WriteError(ex);
                }
            }

            // Fills a missing name from the connection, so an empty ConnectionName with Host
            // "esx01" becomes "esx01". It writes to the caller's dto before CreateBE takes its
            // Clone.
            if (connection != null && string.IsNullOrEmpty(dto.ConnectionName))
            {
                dto.ConnectionName = connection.Host;
            }

            return CreateBE(null, dto, connection, recursivelyCreate);
        }

        public static InventoryNodeBE CreateNewInventory(InventoryNodeBE parent, InventoryNodeDTO dto)
        {
            return CreateNewInventory(parent, dto, null, true);
        }

		internal static InventoryNodeBE CreateNewInventory(InventoryNodeBE parent, InventoryNodeDTO dto, WebServiceConnectionDTO connection)
        {
            return CreateNewInventory(parent, dto, connection, true);
        }

        public static InventoryNodeBE CreateNewInventory(InventoryNodeBE parent, InventoryNodeDTO dto, WebServiceConnectionDTO connection, bool recursivelyCreate)
        {
            if (dto == null) throw new ArgumentNullException("dto");

            if (connection == null)
            {
                try
                {
                    connection = (WebServiceConnectionDTO)_connectionService.SearchForVcCredentials(dto.ConnectionName) ?? _connectionService.SearchForHostCredentials(dto.ConnectionName);
                }
                catch (Exception ex)
                {
                    Logger.Get().WriteError("IF create new3 exception: {0}", ex.Message);
                    Logger.Get().WriteError(ex);
                }
            }

            if (connection != null && string.IsNullOrEmpty(dto.ConnectionName))
            {
                dto.ConnectionName = connection.Host;
            }

            return CreateBE(parent, dto, connection, recursivelyCreate);
        }

        /// <summary>
        /// Copies UUID, ConnectionId and Name straight onto a new entity, with no connection lookup
        /// and no null check, so a null dto throws NullReferenceException.
        /// </summary>
        public static PhysicalMachineNodeBE CreateNewInventory(PhysicalMachineInventoryNodeDTO dto)
		{
			PhysicalMachineNodeBE be = new PhysicalMachineNodeBE() {
				UUID = dto.UUID,
				ConnectionId = dto.ConnectionId,
				Name = dto.Name
			};		
			return be;
		}

        /// <summary>
        /// The type tests are separate ifs, not else-if, so a DTO that passes several tests ends up
        /// with the last matching entity class. Each entity is built from dto.Clone(), not from dto
        /// itself.
        /// </summary>
        private static InventoryNodeBE CreateBE(InventoryNodeBE parent, InventoryNodeDTO dto, WebServiceConnectionDTO connection, bool recursivelyCreate)
        {
            InventoryNodeBE be = null;

            if (dto is ClusterComputeResourceNodeDTO)
            {
                be = new ClusterComputeResourceNodeBE(dto.Clone() as ClusterComputeResourceNodeDTO, connection, recursivelyCreate);
            }
            if (dto is ComputeResourceNodeDTO)
            {
                be = new ComputeResourceNodeBE(dto.Clone() as ComputeResourceNodeDTO, connection, recursivelyCreate);
            }
            if (dto is DatacenterNodeDTO)
            {
                be = new DatacenterNodeBE(dto.Clone() as DatacenterNodeDTO, connection, recursivelyCreate);
            }
            if (dto is ResourcePoolNodeDTO)
            {
                be = new ResourcePoolNodeBE(dto.Clone() as ResourcePoolNodeDTO, connection, recursivelyCreate);
            }
            if (dto is VirtualAppNodeDTO)
            {
                be = new VirtualAppNodeBE(dto.Clone() as VirtualAppNodeDTO, connection, recursivelyCreate);
            }
            if (dto is FolderNodeDTO)
            {
                be = new FolderNodeBE(dto.Clone() as FolderNodeDTO, connection, recursivelyCreate);
            }
            if (dto is HostSystemNodeDTO)
            {
                be = new HostSystemNodeBE(dto.Clone() as HostSystemNodeDTO, connection, recursivelyCreate);
            }
            if (dto is VirtualCenterRootNodeDTO)
            {
                be = new VirtualCenterRootNodeBE(dto.Clone() as VirtualCenterRootNodeDTO, connection, recursivelyCreate);
            }
            if (dto is VirtualMachineNodeDTO)
            {
                be = new VirtualMachineNodeBE(dto.Clone() as VirtualMachineNodeDTO, connection, recursivelyCreate);
            }

            if (be != null)
            {
                if (parent != null)
                {
                    be.Parent = parent;

                    // Looks through the parent's nodes for the one whose VirtualizationObjectRefID
                    // matches the DTO's parent host. If there is no match, or the match is not a
                    // HostSystemNodeBE, the reference is left null.
                    if (be is VirtualMachineNodeBE && ((VirtualMachineNodeDTO)dto).ParentHostSystemNodeDTO != null)
                    {
                        ((VirtualMachineNodeBE)be).ParentHostSystemNodeBE = parent.Where(host => host.VirtualizationObjectRefID == ((VirtualMachineNodeDTO)dto).ParentHostSystemNodeDTO.VirtualizationObjectRefID).FirstOrDefault() as HostSystemNodeBE;
                    }
                    if (be is HostSystemNodeBE)
                    {
                        // When there are no VMs, DefaultIfEmpty leaves a single null in the list,
                        // and the null check below skips it.
                        var vms = be.Where(node => node is VirtualMachineNodeBE).DefaultIfEmpty(null).ToList();
                        foreach (VirtualMachineNodeBE vm in vms)
                        {
                            // Only VMs that have no host reference yet get linked to this host, so
                            // existing links are kept.
                            if (vm != null && vm.ParentHostSystemNodeBE == null)
                            {
                                vm.ParentHostSystemNodeBE = be as HostSystemNodeBE;
                            }
                        }
                    }
                }

                return be;
            }

            // Reached when the DTO matches none of the known node types.
            return null;
        }
	}
}
