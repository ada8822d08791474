/*
 * Common base for the configuration-option mappers. FromDTO creates the instance for T, checks
 * that the input is a configuration DTO and records which kind of configuration it is. Derived
 * mappers call base.FromDTO with their concrete type first and then copy their own fields, so
 * every result they return carries the kind tag.
 */
using System;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Facade.DTO;
using ixleVan.API.Services.Common;

namespace ixleVan.API.Services.Mapping
{
    public class ConfigOptionsBaseDTOMapper : DescriptorDTOMapper
    {
        public override T FromDTO<T>(DTOBase dto, bool thin)
        {
            ConfigOptionsBaseDTO foreignDTO = dto as ConfigOptionsBaseDTO;
            ConfigOptionsBase desc = GetReturnObject<T>() as ConfigOptionsBase;

            if (foreignDTO == null)
                throw new ArgumentException("Can only convert from ConfigOptionsBaseDTO.");
            if (desc == null)
                throw new InvalidOperationException("Unable to create an instance of type ConfigOptionsBase.");

            AssignConfigOptionType(foreignDTO, desc);

            return (desc as T);
        }

        /// <summary>
        /// The checks are separate ifs, not else-ifs, so a DTO matching more than one listed type
        /// ends with the last match. A type matching none leaves ConfigOptionsType at the value it
        /// already had. Example: a ConfigOptionsTimeoutDTO sets Timeout.
        /// </summary>
        private static void AssignConfigOptionType(ConfigOptionsBaseDTO dto, ConfigOptionsBase desc)
        {
            if (dto is ConfigOptionsDatabaseDTO)
                desc.ConfigOptionsType = Common.Enumerations.ConfigOptionsTypes.Database;

            if (dto is ConfigOptionsEmailDTO)
                desc.ConfigOptionsType = Common.Enumerations.ConfigOptionsTypes.Email;

            if (dto is ConfigOptionsResourcesDTO)
                desc.ConfigOptionsType = Common.Enumerations.ConfigOptionsTypes.Resources;

            if (dto is ConfigOptionsTimeoutDTO)
                desc.ConfigOptionsType = Common.Enumerations.ConfigOptionsTypes.Timeout;

            if (dto is ConfigOptionsGeneralDTO)
                desc.ConfigOptionsType = Common.Enumerations.ConfigOptionsTypes.General;

            if (dto is ConfigOptionsLicenseDTO)
                desc.ConfigOptionsType = Common.Enumerations.ConfigOptionsTypes.License;

            if (dto is ConfigOptionsCatalogDTO)
                desc.ConfigOptionsType = Common.Enumerations.ConfigOptionsTypes.Cataloging;

            if (dto is ConfigOptionsLinuxFLRDTO)
                desc.ConfigOptionsType = Common.Enumerations.ConfigOptionsTypes.LinuxFileLevelRestore;
        }
    }
}
