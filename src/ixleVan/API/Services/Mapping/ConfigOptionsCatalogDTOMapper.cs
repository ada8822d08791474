/*
 * Maps the cataloging option in both directions. Apart from the kind tag the base sets on the way
 * in, only CatalogEnabled is carried.
 */
using System;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Facade.DTO;
using ixleVan.API.Services.Common;

namespace ixleVan.API.Services.Mapping
{
    public class ConfigOptionsCatalogDTOMapper : ConfigOptionsBaseDTOMapper
    {
        public override T ToDTO<T>(object descriptor)
        {
            ConfigOptionsCatalog desc = descriptor as ConfigOptionsCatalog;

            if (desc == null)
                throw new ArgumentException("Can only convert from ConfigOptionsCatalog.");

            // A fresh DTO is returned, so every property other than CatalogEnabled keeps the DTO's
            // default value.
            ConfigOptionsCatalogDTO dto = new ConfigOptionsCatalogDTO();
            dto.CatalogEnabled = desc.CatalogEnabled;

            return (dto as T);
        }

        public override T FromDTO<T>(DTOBase dto, bool thin)
        {
            ConfigOptionsCatalogDTO foreignDTO = dto as ConfigOptionsCatalogDTO;
            // The base runs before the type check. A non-configuration DTO fails inside it, while
            // a configuration DTO of another kind passes the base and is rejected just below.
            ConfigOptionsCatalog desc = base.FromDTO<ConfigOptionsCatalog>(dto, thin);

            if (foreignDTO == null)
                throw new ArgumentException("Can only convert from ConfigOptionsCatalogDTO.");
            if (desc == null)
                throw new InvalidOperationException("Unable to create an instance of type ConfigOptionsCatalog.");

            desc.CatalogEnabled = foreignDTO.CatalogEnabled;

            return (desc as T);
        }
    }
}
