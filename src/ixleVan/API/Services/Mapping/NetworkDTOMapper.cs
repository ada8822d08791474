/*
 * Copies a network's accessible flag, tag, virtualization reference, ZalvitecID and name between
 * the facade NetworkDTO and the API Network descriptor, in both directions. FromDTO fills the
 * object handed back by the base class's GetReturnObject, while ToDTO constructs a new NetworkDTO
 * itself.
 */
using System;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Facade.DTO;
using NetworkDTO = Zalvitec.ixleVan.Facade.DTO.NetworkDTO;
using NetworkDescriptor = ixleVan.API.Types.Common.Network;

namespace ixleVan.API.Services.Mapping
{
    /// <summary>
    /// Mapper for Network-types
    /// </summary>
    public class NetworkDTOMapper : DescriptorDTOMapper
    {
        /// <summary>
        /// The thin flag has no effect, so thin and full conversions copy the same five fields. The
        /// return object is requested as a Network whatever T is, so when T is not compatible with
        /// Network the final as-cast gives null rather than throwing.
        /// </summary>
        public override T FromDTO<T>(DTOBase dto, bool thin)
        {
            NetworkDescriptor networkDescriptor = GetReturnObject<NetworkDescriptor>();
            NetworkDTO networkDTO = dto as NetworkDTO;

            // A null return object, or a dto that is not a NetworkDTO (null included), raises
            // ArgumentException before any field is written.
            if (networkDescriptor == null || networkDTO == null)
                throw new ArgumentException("Mapper only work on types NetworkNodeDTO or Network");

            networkDescriptor.Accessible = networkDTO.Accessible;
            networkDescriptor.Tag = networkDTO.Tag;
            networkDescriptor.VirtualizationObjectRefID = networkDTO.VirtualizationObjectRefID;
            networkDescriptor.ZalvitecID = networkDTO.ZalvitecID;
            networkDescriptor.Name = networkDTO.Name;
            return networkDescriptor as T;
        }

        /// <summary>
        /// A descriptor that is not a Network, null included, is rejected. The result is null when
        /// T cannot hold a NetworkDTO.
        /// </summary>
        public override T ToDTO<T>(object descriptor)
        {
            NetworkDescriptor networkDescriptor = descriptor as NetworkDescriptor;

            if (networkDescriptor == null)
                throw new ArgumentException("Mapper only work on types NetworkNodeDTO or Network");

            NetworkDTO networkDTO = new NetworkDTO();
            networkDTO.Accessible = networkDescriptor.Accessible;
            networkDTO.Tag = networkDescriptor.Tag;
            networkDTO.VirtualizationObjectRefID = networkDescriptor.VirtualizationObjectRefID;
            networkDTO.ZalvitecID = networkDescriptor.ZalvitecID;
            networkDTO.Name = networkDescriptor.Name;
            return networkDTO as T;
        }
    }
}
