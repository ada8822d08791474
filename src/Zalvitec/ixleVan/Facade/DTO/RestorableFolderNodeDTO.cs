/*
 * A serializable InventoryNodeDTO subtype that adds no members of its own.
 */
using System;

namespace Zalvitec.ixleVan.Facade.DTO
{
    [Serializable]
    public class RestorableFolderNodeDTO : InventoryNodeDTO
    {
    }
}
