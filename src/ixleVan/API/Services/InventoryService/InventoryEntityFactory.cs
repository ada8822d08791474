/*
 * Maps an inventory node DTO to an entity, choosing the entity subclass from the DTO's runtime
 * type. VM nodes become VMEntity, host nodes become HostEntity, and anything else becomes a plain
 * Entity.
 */
using Zalvitec.ixleVan.Facade.DTO;
using ixleVan.API.Services.Mapping;
using ixleVan.API.Types.Inventory;

namespace ixleVan.API.Services.InventoryService
{
    public class InventoryEntityFactory
    {
        /// <summary>
        /// thin goes to DescriptorMapper.FromDTO unchanged; this method never reads it.
        /// </summary>
        public static Entity Create( InventoryNodeDTO dto, bool thin )
        {
            if ( dto is VirtualMachineNodeDTO )
            {
                return DescriptorMapper.FromDTO<VMEntity>( dto, thin );
            }
            if ( dto is HostSystemNodeDTO )
            {
                return DescriptorMapper.FromDTO<HostEntity>( dto, thin );
            }
            else
            {
                // A null dto fails both type tests and ends up here.
                return DescriptorMapper.FromDTO<Entity>( dto, thin );
            }
        }
    }
}
