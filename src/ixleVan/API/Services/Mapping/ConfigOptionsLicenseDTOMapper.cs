/*
 * Reads license counts into a ConfigOptionsLicense. The base mapper creates it and tags it
 * License, then the total licenses, CPU sockets and available licenses are copied from the DTO.
 */
using System;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Facade.DTO;
using ixleVan.API.Services.Common;

namespace ixleVan.API.Services.Mapping
{
    public class ConfigOptionsLicenseDTOMapper : ConfigOptionsBaseDTOMapper
    {
        public override T FromDTO<T>(DTOBase dto, bool thin)
        {
            ConfigOptionsLicenseDTO foreignDTO = dto as ConfigOptionsLicenseDTO;
            // Runs before the checks, so any exception from the base surfaces first.
            ConfigOptionsLicense desc = base.FromDTO<ConfigOptionsLicense>(dto, thin);

            if (foreignDTO == null)
                throw new ArgumentException("Can only convert from ConfigOptionsLicenseDTO.");
            if (desc == null)
                throw new InvalidOperationException("Unable to create an instance of type ConfigOptionsLicense.");

            desc.NumberLicenses = foreignDTO.NumberLicenses;
            desc.NumberCPUSockets = foreignDTO.NumberCPUSockets;
            desc.NumberLicensesAvailable = foreignDTO.NumberLicensesAvailable;

            return (desc as T);
        }
    }
}
