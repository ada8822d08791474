/*
 * Copies the appliance ID, host name and deleted flag from a VirtualApplianceConnectionDTO onto a
 * VirtualApplianceConnection. VirtualApplianceDTOMapper requests this descriptor type for each of
 * an appliance's connections.
 */
using System;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Facade.DTO;
using ixleVan.API.Services.VirtualApplianceService;

namespace ixleVan.API.Services.Mapping
{
    public class VirtualApplianceConnectionDTOMapper : DescriptorDTOMapper
    {
        public override T FromDTO<T>(DTOBase dto, bool thin)
        {
            VirtualApplianceConnectionDTO vCDTO = dto as VirtualApplianceConnectionDTO;
            VirtualApplianceConnection descriptor = GetReturnObject<T>() as VirtualApplianceConnection;


            // A wrong input type throws ArgumentException, while a return object of the wrong type
            // throws InvalidOperationException.
            if (vCDTO == null)
                throw new ArgumentException("Can only convert from VirtualApplianceConnectionDTO.");
            if (descriptor == null)
                throw new InvalidOperationException("Unable to create an instance of type VirtualApplianceConnection.");


            descriptor.VirtualApplianceId = vCDTO.VirtualApplianceId;
            descriptor.HostName = vCDTO.HostName;
            descriptor.IsDeleted = vCDTO.IsDeleted;

            return descriptor as T;
        }
    }
}
