/*
 * Converts a BackupGroupMemberEntity into its DTO by passing it to DescriptorMapper.ToDTO. Create
 * is static and calls nothing it inherits from EntityDTOMapper.
 */
using Zalvitec.ixleVan.Facade.Jobs;
using ixleVan.API.Services.Mapping;
using ixleVan.API.Types.Inventory;

namespace ixleVan.API.Services.InventoryService
{
    public class BackupGroupMemberDTOFactory : EntityDTOMapper
    {
        public static BackupGroupMemberDTO Create( BackupGroupMemberEntity descriptor )
        {
            BackupGroupMemberDTO dto = null;

            dto = DescriptorMapper.ToDTO<BackupGroupMemberDTO>( descriptor );

            return dto;
        }
    }
}
