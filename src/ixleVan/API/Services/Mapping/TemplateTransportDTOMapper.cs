/*
 * Copies the template version ID, transport type ID and rank from a TemplateTransportDTO onto the
 * TemplateTransport returned by GetReturnObject. The thin flag is not used, and there is no
 * reverse direction.
 */
using System;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Facade.DTO;
using ixleVan.API.Services.VirtualApplianceService;
using TemplateTransportDTO = Zalvitec.ixleVan.Facade.DTO.TemplateTransportDTO;

namespace ixleVan.API.Services.Mapping
{
    public class TemplateTransportDTOMapper : DescriptorDTOMapper
    {
        public override T FromDTO<T>(DTOBase dto, bool thin)
        {
            var returnValue = GetReturnObject<T>();

            var templateTransportDto = dto as TemplateTransportDTO;
            var descriptor = returnValue as TemplateTransport;


            // A wrong input type throws ArgumentException. A return object of the wrong type
            // throws InvalidOperationException.
            if (templateTransportDto == null)
                throw new ArgumentException("Can only convert from TemplateTransportDTO.");
            if (descriptor == null)
                throw new InvalidOperationException("Unable to create an instance of type TemplateTransport.");

            descriptor.TemplateVersionId = templateTransportDto.TemplateVersionId;
            descriptor.TransportTypeId = templateTransportDto.TransportTypeId;
            descriptor.Rank = templateTransportDto.Rank;

            return descriptor as T;
        }
    }
}
