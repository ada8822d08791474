using System;

namespace Zalvitec.ixleVan.Facade.DTO
{
    [Serializable]
    public class FolderNodeDTO : InventoryNodeDTO
    {
        public FolderNodeDTO()
        {
            _sortValue = 1;
        }
    }
}
