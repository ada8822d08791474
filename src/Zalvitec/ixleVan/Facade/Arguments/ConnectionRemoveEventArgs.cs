/*
 * Extends connection notification args with the inventory node tied to the removed connection; the
 * base constructor still derives the connection type from the DTO's runtime type.
 */
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;

namespace Zalvitec.ixleVan.Facade.Arguments
{
    public class ConnectionRemoveEventArgs : ConnectionDTOEventArgs
    {
        private readonly IInventoryNode _inventoryNodeDTO;

        public ConnectionRemoveEventArgs(NotificationTypes changeType, WebServiceConnectionDTO webServiceConnectionDTO, IInventoryNode inventoryNodeDTO)
            : base(changeType, webServiceConnectionDTO)
        {
            _inventoryNodeDTO = inventoryNodeDTO;
        }

        public IInventoryNode InventoryNodeDTO
        {
            get { return _inventoryNodeDTO; }
        }
    }
}
