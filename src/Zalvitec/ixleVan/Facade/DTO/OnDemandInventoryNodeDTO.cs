/*
 * Concrete inventory node with no members of its own, built only with the parameterless base
 * constructor, which assigns neither ID nor name.
 */
namespace Zalvitec.ixleVan.Facade.DTO
{
    public class OnDemandInventoryNodeDTO : InventoryNodeDTO
    {
        public OnDemandInventoryNodeDTO() : base()
        {            
        }
    }
}
