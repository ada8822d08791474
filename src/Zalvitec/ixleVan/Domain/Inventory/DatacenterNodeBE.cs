/*
 * A datacenter node in the inventory tree: it keeps the base node's tree, connection and
 * enumeration logic and only maps itself to a "Datacenter" managed object reference.
 */
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim;
using ManagedObjectReference = Zalvitec.Vmware.Vim20.ManagedObjectReference;

namespace Zalvitec.ixleVan.Domain.Inventory
{
    public partial class DatacenterNodeBE : InventoryNodeBE
    {
        protected internal DatacenterNodeBE() : base(new DatacenterNodeDTO()) {}
        /// <summary>
        /// Builds the whole subtree below the DTO, since the base overload that takes one
        /// connection always creates children recursively.
        /// </summary>
        protected internal DatacenterNodeBE(DatacenterNodeDTO dto, WebServiceConnectionDTO connectionInfo) : base(dto, connectionInfo){}
        protected internal DatacenterNodeBE(DatacenterNodeDTO dto, WebServiceConnectionDTO connectionInfo, bool recursivelyCreate) : base(dto, connectionInfo, recursivelyCreate){}


        public override ManagedObjectReference ManagedObjectReference
        {
            get
            {
                var managedObjectReference = VimServiceFacade.GetObjectRef20("Datacenter", DTO.VirtualizationObjectRefID);
                return managedObjectReference;
            }
        }
    }
}
