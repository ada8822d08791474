/*
 * Builds a PhysicalMachineEntity from a PhysicalMachineInventoryNodeDTO, copying its name and
 * connection name and marking it physical; mapping the other way falls back to the base ToDTO,
 * which throws.
 */
#region Using Directives

using System;
using ixleVan.API.Types.Inventory;
using Zalvitec.ixleVan.Facade.DTO;

#endregion

namespace ixleVan.API.Services.Mapping {
    /// <summary>
    /// Maps a physical machine inventory node DTO onto an entity.
    /// </summary>
    public class PhysicalMachineInventoryNodeDTOMapper : DescriptorDTOMapper {
        #region Overrides of DescriptorDTOMapper

        public override T FromDTO<T>(Zalvitec.Common.DTO.DTOBase dto, bool thin) {
            // The target is always a PhysicalMachineEntity whatever T is, so the final conversion
            // yields null when T is not a type it can be cast to.
            PhysicalMachineEntity entity = GetReturnObject<PhysicalMachineEntity>();

            PhysicalMachineInventoryNodeDTO treeNodeDTO = dto as PhysicalMachineInventoryNodeDTO;

            if (entity == null || treeNodeDTO == null) {
                throw new ArgumentException("Mapper only work on types NetworkNodeDTO or Network");
            }

            entity.Name = treeNodeDTO.Name;
            entity.OriginatingConnection = treeNodeDTO.ConnectionName;
            entity.EntityType = EntityType.Physical;
            return entity as T;
        }

        #endregion
    }
}
