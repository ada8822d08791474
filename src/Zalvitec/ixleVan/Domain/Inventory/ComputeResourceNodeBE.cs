/*
 * Models a plain compute resource node; apart from its constructors, it only supplies the
 * "ComputeResource" managed object reference that the inventory base class declares abstract.
 */
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim;
using ManagedObjectReference = Zalvitec.Vmware.Vim20.ManagedObjectReference;

namespace Zalvitec.ixleVan.Domain.Inventory
{
    public partial class ComputeResourceNodeBE : InventoryNodeBE
    {
        protected internal ComputeResourceNodeBE() : base(new ComputeResourceNodeDTO()) {}
        protected internal ComputeResourceNodeBE(ComputeResourceNodeDTO dto, WebServiceConnectionDTO connectionInfo) : base(dto, connectionInfo){}
        /// <summary>
        /// Passing false for recursivelyCreate leaves Children empty instead of building one node
        /// per child DTO; the two-argument overload always passes true and builds the whole
        /// subtree.
        /// </summary>
        protected internal ComputeResourceNodeBE(ComputeResourceNodeDTO dto, WebServiceConnectionDTO connectionInfo, bool recursivelyCreate) : base(dto, connectionInfo, recursivelyCreate){}

        public override ManagedObjectReference ManagedObjectReference
        {
            get
            {
                var managedObjectReference = VimServiceFacade.GetObjectRef20("ComputeResource",
                                                                         DTO.VirtualizationObjectRefID);
                return managedObjectReference;
            }
        }
    }
}
