/*
 * Maps a transport type's name, ID and rank in both directions between TransportType and
 * TransportTypeDTO. ToDTO builds a new DTO itself, while FromDTO fills the object returned by
 * GetReturnObject. The thin flag does not change the result.
 */
using System;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Facade.DTO;
using ixleVan.API.Types.Job;

namespace ixleVan.API.Services.Mapping
{
    public class TransportTypeDTOMapper : DescriptorDTOMapper
    {
        public override T ToDTO<T>(object descriptor)
        {
            var transportType = descriptor as TransportType;
            if (transportType == null)
                throw new ArgumentException("Can only convert from TransportType.");

            // If T cannot hold a TransportTypeDTO, the as-cast returns null instead of throwing.
            var returnValue = new TransportTypeDTO { TransportTypeId = transportType.TransportTypeId, Name = transportType.Name, Rank = transportType.Rank };
            return returnValue as T;
        }

        public override T FromDTO<T>(DTOBase dto, bool thin)
        {
            var returnValue = GetReturnObject<T>();

            var transportTypeDto = dto as TransportTypeDTO;
            var descriptor = returnValue as TransportType;


            // A wrong input type raises ArgumentException. A return object that is not a
            // TransportType raises InvalidOperationException.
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
