using System;
using System.Collections.Generic;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Facade.Jobs;
using ixleVan.API.Types.Inventory;

namespace ixleVan.API.Services.Mapping
{
    /// <summary>
    /// Maps a <see cref="Zalvitec.ixleVan.Facade.Jobs.BackupGroupDTO"/> to <see cref="ixleVan.API.Types.Inventory.BackupGroupEntity"/>
    /// </summary>
    public class BackupGroupEntityDTOMapper : EntityDTOMapper
    {
        /// <summary>
        /// Converts from <see cref="DTOBase"/> to <typeparamref name="T"/> where T is <see cref="BackupGroupEntity"/>
        /// </summary>
        /// <param name="dto">The dto it's going from</param>
        /// <param name="thin">whether it's retrieving all the info or not</param>
        /// <typeparam name="T">The <see cref="ixleVan.API.Services.Mapping.Mapper"/> type</typeparam>
        /// <returns>An instnace of <see cref="BackupGroupEntity"/></returns>
        /// <exception cref="ArgumentException">When the passed in dto is not of type <see cref="Zalvitec.ixleVan.Facade.Jobs.BackupGroupDTO"/> or
        /// the return type is not of type <see cref="ixleVan.API.Types.Inventory.BackupGroupEntity"/></exception>
        public override T FromDTO<T>(DTOBase dto, bool thin)
        {
            // A null dto yields null here rather than an exception.
            if (dto == null) return null;
            T result = GetReturnObject<T>();
            BackupGroupEntity bge = result as BackupGroupEntity;
            BackupGroupDTO bgDTO = dto as BackupGroupDTO;

            // Both sides must match: a DTO that is not a BackupGroupDTO, or a T that is not a
            // BackupGroupEntity, throws ArgumentException.
            if (bgDTO == null || bge == null)
                throw new ArgumentException("Could not convert DTOBase passed to BackupGroupDTO for Mapping.");

            bge.Name = bgDTO.BackupGroupName;
            bge.EntityId = bgDTO.ID.ToString();

            // Starts from the Members the new entity already holds, so mapped members are appended
            // after them rather than replacing them.
            List<BackupGroupMemberEntity> bgmEntitys = new List<BackupGroupMemberEntity>(bge.Members);
            
            foreach (BackupGroupMemberDTO bgmDTO in bgDTO.Members)
            {
                // Each member is mapped with the same thin flag as the group, so member detail
                // follows the group's.
                BackupGroupMemberEntity bgmEnity = DescriptorMapper.FromDTO<BackupGroupMemberEntity>(bgmDTO,thin);
                bgmEntitys.Add(bgmEnity);
            }

            bge.Members = bgmEntitys.ToArray();

            bge.EntityType = EntityType.BackupGroup;
            bge.UserVisible = true;

            return (result as T);
        }
    }
}
