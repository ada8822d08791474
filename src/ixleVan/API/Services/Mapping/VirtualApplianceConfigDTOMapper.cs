/*
 * Fills a VirtualApplianceConfig descriptor from a VirtualApplianceConfigDTO. The appliance name,
 * host name and type, IP address and cluster-default flag are copied directly. The appliance ID
 * and UUID are taken from the nested appliance DTO when one is attached.
 */
using System;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Facade.DTO;
using ixleVan.API.Services.VirtualApplianceService;

namespace ixleVan.API.Services.Mapping
{
    public class VirtualApplianceConfigDTOMapper : DescriptorDTOMapper
    {
        public override T FromDTO<T>(DTOBase dto, bool thin)
        {
            VirtualApplianceConfigDTO virtualApplianceConfigTO = dto as VirtualApplianceConfigDTO;
            VirtualApplianceConfig descriptor = GetReturnObject<T>() as VirtualApplianceConfig;


            // A wrong input type throws ArgumentException, while a return object of the wrong type
            // throws InvalidOperationException.
            if (virtualApplianceConfigTO == null)
                throw new ArgumentException("Can only convert from VirtualApplianceConfigDTO.");
            if (descriptor == null)
                throw new InvalidOperationException("Unable to create an instance of type VirtualApplianceConfig.");

            descriptor.VAName = virtualApplianceConfigTO.VAName;
            descriptor.HostName = virtualApplianceConfigTO.HostName;
            descriptor.HostType = virtualApplianceConfigTO.HostType;
            descriptor.IPAdress = virtualApplianceConfigTO.IPAdress;
            // Without a nested appliance DTO, VirtualApplianceID and VirtualMachineUUID keep
            // whatever values the return object already had.
            if (virtualApplianceConfigTO.VirtualApplianceDTO != null)
            {
                descriptor.VirtualApplianceID = virtualApplianceConfigTO.VirtualApplianceDTO.VirtualApplianceId; 
                descriptor.VirtualMachineUUID = virtualApplianceConfigTO.VirtualApplianceDTO.VirtualApplianceUUID;
            }
            descriptor.ClusterDefault = virtualApplianceConfigTO.ClusterDefault;
            

            return descriptor as T;
        }

    }
}
