/*
 * Static converter between the job's TransportConfiguration and TransportConfigurationDTO, copying
 * the same five transport flags in each direction; it stands apart from DescriptorDTOMapper and
 * needs no instance.
 */
#region Using Directives

using System;
using Zalvitec.ixleVan.Facade.Jobs;

#endregion

namespace ixleVan.API.Services.Mapping {
    public class TransportConfigurationDTOMapper {
        public static TransportConfigurationDTO ToDTO(Types.Job.TransportConfiguration descriptor) {
            TransportConfigurationDTO returnDTO = new TransportConfigurationDTO();

            // A null descriptor is rejected with ArgumentException instead of surfacing as a
            // NullReferenceException on the first copy.
            if (returnDTO == null || descriptor == null) {
                throw new ArgumentException("Can only convert from TransportConfiguration to TransportConfigurationDTO.");
            }

            returnDTO.AutoSelectTransport = descriptor.AutoSelectTransport;
            returnDTO.RunLocal = descriptor.RunLocal;
            returnDTO.UseAdvancedTransport = descriptor.UseAdvancedTransport;
            // Property names differ only in casing between the two types, for example
            // UseLANTransport on the DTO and UseLanTransport on the job type; FromDTO pairs them
            // the same way.
            returnDTO.UseLANTransport = descriptor.UseLanTransport;
            returnDTO.UseSSLforLAN = descriptor.UseSsLforLan;

            return returnDTO;
        }

        public static Types.Job.TransportConfiguration FromDTO(TransportConfigurationDTO DTO) {
            Types.Job.TransportConfiguration returnObject = new Types.Job.TransportConfiguration();

            if (DTO == null || returnObject == null) {
                throw new ArgumentException("Can only convert TransportConfigurationDTO from  to TransportConfiguration.");
            }

            returnObject.AutoSelectTransport = DTO.AutoSelectTransport;
            returnObject.RunLocal = DTO.RunLocal;
            returnObject.UseAdvancedTransport = DTO.UseAdvancedTransport;
            returnObject.UseLanTransport = DTO.UseLANTransport;
            returnObject.UseSsLforLan = DTO.UseSSLforLAN;

            return returnObject;
        }
    }
}
