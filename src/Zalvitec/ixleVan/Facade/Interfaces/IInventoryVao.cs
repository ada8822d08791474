/*
 * Reads inventory nodes in several ways. It can return the whole tree, or a single node found by
 * an existing node, by a name, or by a type and name. A non-recursive lookup and a parent
 * datacenter name lookup are also provided.
 */
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Facade.Interfaces
{
    public interface IInventoryVao
    {
        InventoryNodeDTO GetAllInventory();
        InventoryNodeDTO GetInventoryNode(InventoryNodeDTO inventoryNodeDTO);
        InventoryNodeDTO GetInventoryNode(string name);
        InventoryNodeDTO GetInventoryNode(string type, string name);
        InventoryNodeDTO GetInventoryNodeNonRecursive(string name);
        string GetParentDatacenterName(string virtualizationObjectRefId);
    }
}
