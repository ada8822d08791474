/*
 * Converts a VirtualApplianceDTO into an API VirtualAppliance. It copies the identity, shell
 * login, UUID, deleted flag and cluster-default flag, and converts each connection DTO to a
 * VirtualApplianceConnection through DescriptorMapper. The thin argument is accepted, but
 * connections are always requested with thin set to false.
 */
using System;
using System.Collections.Generic;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Facade.DTO;
using VirtualApplianceService = ixleVan.API.Services.VirtualApplianceService;

namespace ixleVan.API.Services.Mapping
{
    public class VirtualApplianceDTOMapper: DescriptorDTOMapper
    {
        public override T FromDTO<T>(DTOBase dto, bool thin)
        {
            VirtualApplianceDTO virtualApplianceDTO = dto as VirtualApplianceDTO;
            VirtualApplianceService.VirtualAppliance descriptor = GetReturnObject<T>() as VirtualApplianceService.VirtualAppliance;


            if (virtualApplianceDTO == null)
                throw new ArgumentException("Can only convert from VirtualApplianceDTO.");
            if (descriptor == null)
                throw new InvalidOperationException("Unable to create an instance of type VirtualAppliance.");


            // The appliance ID is stored on the descriptor in its string form.
            descriptor.Id = virtualApplianceDTO.VirtualApplianceId.ToString();
            descriptor.Name = virtualApplianceDTO.Name;
            descriptor.ShellUser = virtualApplianceDTO.ShellUser;
            descriptor.ShellPassword = virtualApplianceDTO.ShellPassword;
            // A new list is built on each call. VAConnections must not be null, and every element
            // must be a VirtualApplianceConnectionDTO, or the cast in the foreach throws
            // InvalidCastException.
            List<VirtualApplianceService.VirtualApplianceConnection> vaConnections = new List<VirtualApplianceService.VirtualApplianceConnection>();
            foreach (VirtualApplianceConnectionDTO vacDTO in virtualApplianceDTO.VAConnections)
            {
                vaConnections.Add(DescriptorMapper.FromDTO<VirtualApplianceService.VirtualApplianceConnection>(vacDTO,false));
            }
            descriptor.VAConnections = vaConnections;
            descriptor.VirtualApplianceUUID = virtualApplianceDTO.VirtualApplianceUUID;
            descriptor.IsDeleted = virtualApplianceDTO.IsDeleted;
            descriptor.ClusterDefault = virtualApplianceDTO.ClusterDefault;

            return descriptor as T;
        }
    }
}
