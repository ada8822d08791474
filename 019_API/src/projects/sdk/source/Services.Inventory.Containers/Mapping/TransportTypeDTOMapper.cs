using System;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Facade.DTO;
using ixleVan.API.Types.Job;

namespace ixleVan.API.Services.Mapping
{
    public class TransportTypeDTOMapper : DescriptorDTOMapper
    {
        public override T FromDTO<T>(DTOBase dto, bool thin)
        {
            var returnValue = GetReturnObject<T>();

            var transportTypeDto = dto as TransportTypeDTO;
            var descriptor = returnValue as TransportType;


            if (transportTypeDto == null)
                throw new ArgumentException("Can only convert from TransportTypeDTO.");
            if (descriptor == null)
                throw new InvalidOperationException("Unable to create an instance of type TransportType.");

            descriptor.Name = transportTypeDto.Name;
            descriptor.TransportTypeId = transportTypeDto.TransportTypeId;
            descriptor.Rank = transportTypeDto.Rank;

            return descriptor as T;
        }
    }
}
