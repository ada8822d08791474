/*
 * Extension methods that convert between API descriptors and DTOBase DTOs by asking
 * DescriptorDTOMapperFactory for a mapper matching the operand's runtime type and delegating to
 * it. Both directions return null when no mapper matches, including for a null operand; FromDTO
 * without a thin flag passes false.
 */
using System;
using Zalvitec.Common.DTO;

namespace ixleVan.API.Services.Mapping
{

    public static class DescriptorMapper
    {

        public static T ToDTO<T>(this Object descriptor) where T : DTOBase
        {

            IDescriptorDTOMapper mapper =
                DescriptorDTOMapperFactory.Create(descriptor);

            if (mapper == null)
                return null;
            
            T dto = (T)mapper.ToDTO<T>(descriptor);

            return dto;

        }

        public static T FromDTO<T>(this DTOBase dto) where T : class
        {
            return FromDTO<T>(dto, false);
        }

        public static T FromDTO<T>(this DTOBase dto, bool thin) where T : class
        {

            IDescriptorDTOMapper mapper =
                DescriptorDTOMapperFactory.Create(dto);

            if (mapper == null)
                return null;

            return (T)mapper.FromDTO<T>(dto, thin);

        }

    }

}
