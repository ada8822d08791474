using System;
using System.Collections.Generic;

namespace Zalvitec.ixleVan.Facade.DTO
{
    [Serializable]
    public class ResourcePoolNodeDTO : InventoryNodeDTO, Zalvitec.ixleVan.Facade.Interfaces.IVirtualMachineContainer
    {
        private List<string> _virtualMachineVirtualizationObjectRefIDs = new List<string>();

        public ResourcePoolNodeDTO()
        {
            _sortValue = 2;
        }

        public List<string> VirtualMachineVirtualizationObjectRefIDs
        {
            get { return _virtualMachineVirtualizationObjectRefIDs; }
            set { _virtualMachineVirtualizationObjectRefIDs = value; }
        }
    }
}
