/*
 * Represents a cluster compute resource in the inventory tree and reuses all of InventoryNodeBE's
 * tree, connection and enumeration behavior, adding only the managed object reference that
 * identifies the cluster on the virtualization service.
 */
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim;
using ManagedObjectReference = Zalvitec.Vmware.Vim20.ManagedObjectReference;

namespace Zalvitec.ixleVan.Domain.Inventory
{
    public partial class ClusterComputeResourceNodeBE : InventoryNodeBE
    {
        /// <summary>
        /// Starts from a new empty DTO with no connection set and no child nodes.
        /// </summary>
        protected internal ClusterComputeResourceNodeBE() : base(new ClusterComputeResourceNodeDTO()) {}
        protected internal ClusterComputeResourceNodeBE(ClusterComputeResourceNodeDTO dto, WebServiceConnectionDTO connectionInfo) : base(dto, connectionInfo){}
        protected internal ClusterComputeResourceNodeBE(ClusterComputeResourceNodeDTO dto, WebServiceConnectionDTO connectionInfo, bool recursivelyCreate) : base(dto, connectionInfo, recursivelyCreate){}

        public override ManagedObjectReference ManagedObjectReference
        {
            get
            {
                // A new reference is built on every read from the fixed type name and the DTO's
                // ref ID, so it follows any change to that ID.
                var managedObjectReference = VimServiceFacade.GetObjectRef20("ClusterComputeResource",
                                                                         DTO.VirtualizationObjectRefID);
                return managedObjectReference;
            }
        }
    }
}
