using System;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Facade.DTO
{
    [Serializable]
    public class VirtualCenterRootNodeDTO : InventoryNodeDTO, Zalvitec.ixleVan.Facade.Interfaces.IInventoryClientConnection
    {
        public VirtualCenterRootNodeDTO()
        {
            _sortValue = 0;
        }

        public ClientConnectionState LocalConnectionState { get; set; }
    }
}
