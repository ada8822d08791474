/*
 * Inventory node contract with a settable name, connection name, visibility flag and reference id.
 * It also offers an unescaped form of the name.
 */
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Facade.Interfaces.Inventory
{
    public interface IInventoryNode
    {
        string ConnectionName { get; set; }

        bool IsDrawnVisible { get; set; }

        string Name { get; set; }
        string UnEscapedName();


        string VirtualizationObjectRefID { get; set; }
    }
}
