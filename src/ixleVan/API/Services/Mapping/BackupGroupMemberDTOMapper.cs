using System;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Facade.Jobs;
using ixleVan.API.Types.Inventory;

namespace ixleVan.API.Services.Mapping
{
    /// <summary>
    /// Maps a <see cref="Zalvitec.ixleVan.Facade.Jobs.BackupGroupMemberDTO"/> to <see cref="ixleVan.API.Types.Inventory.BackupGroupMemberEntity"/>
    /// </summary>
    public class BackupGroupMemberDTOMapper : DescriptorDTOMapper
    {
        /// <summary>
        /// Converts from <see cref="DTOBase"/> to <typeparamref name="T"/> where T is <see cref="BackupGroupMemberEntity"/>
        /// </summary>
        /// <param name="dto">The dto it's going from</param>
        /// <param name="thin">whether it's retrieving all the info or not</param>
        /// <typeparam name="T">The <see cref="ixleVan.API.Services.Mapping.Mapper"/> type</typeparam>
        /// <returns>An instnace of <see cref="BackupGroupMemberEntity"/></returns>
        /// <exception cref="ArgumentException">When the passed in dto is not of type <see cref="Zalvitec.ixleVan.Facade.Jobs.BackupGroupMemberDTO"/> or
        /// the return type is not of type <see cref="ixleVan.API.Types.Inventory.BackupGroupMemberEntity"/></exception>
        public override T FromDTO<T>(DTOBase dto, bool thin)
        {
            // The return object is created before the checks. A null dto fails the type check
            // below and throws ArgumentException.
            T result = GetReturnObject<T>();
            BackupGroupMemberEntity desc = result as BackupGroupMemberEntity;
            BackupGroupMemberDTO foreignDTO = dto as BackupGroupMemberDTO;

            if (desc == null || foreignDTO == null)
                throw new ArgumentException("Can only return BackupGroupMemberEntity from BackupGroupMemberDTO.");

            desc.NodeName = foreignDTO.NodeName;
            // The DTO's ID is exposed as its string form, e.g. an ID of 42 becomes "42".
            desc.BackupGroupMemberEntityId = foreignDTO.ID.ToString();
            // The inventory node and source connection references are copied unchanged from the
            // DTO.
            desc.InvNodeRefID = foreignDTO.InvNodeRefID;
            desc.InvSrcConnID = foreignDTO.InvSrcConnID;

            return (result as T);
        }
    }
}
