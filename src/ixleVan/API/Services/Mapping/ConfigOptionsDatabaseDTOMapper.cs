/*
 * Fills a ConfigOptionsDatabase from its DTO: the base mapper creates it and tags it Database,
 * then the server and user are copied.
 */
using System;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Facade.DTO;
using ixleVan.API.Services.Common;

namespace ixleVan.API.Services.Mapping
{
    public class ConfigOptionsDatabaseDTOMapper : ConfigOptionsBaseDTOMapper
    {
        public override T FromDTO<T>(DTOBase dto, bool thin)
        {
            ConfigOptionsDatabaseDTO foreignDTO = dto as ConfigOptionsDatabaseDTO;
            // Runs before the checks below, so a non-configuration DTO produces the base's
            // ArgumentException.
            ConfigOptionsDatabase desc = base.FromDTO<ConfigOptionsDatabase>(dto, thin);

            if (foreignDTO == null)
                throw new ArgumentException("Can only convert from ConfigOptionsDatabaseDTO.");
            if (desc == null)
                throw new InvalidOperationException("Unable to create an instance of type ConfigOptionsDatabase.");

            desc.Server = foreignDTO.Server;
            desc.User = foreignDTO.User;

            return (desc as T);
        }
    }
}
