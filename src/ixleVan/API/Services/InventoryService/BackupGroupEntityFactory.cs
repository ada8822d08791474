/*
 * Converts a backup group DTO into a BackupGroupEntity through DescriptorMapper, passing false for
 * the thin flag.
 */
using Zalvitec.ixleVan.Facade.Jobs;
using ixleVan.API.Services.Mapping;
using ixleVan.API.Types.Inventory;

namespace ixleVan.API.Services.InventoryService
{
    public class BackupGroupEntityFactory
    {
        public static BackupGroupEntity Create( BackupGroupDTO dto )
        {
            return DescriptorMapper.FromDTO<BackupGroupEntity>( dto, false );
        }
    }
}
