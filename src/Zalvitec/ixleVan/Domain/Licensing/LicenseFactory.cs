/*
 * Builds ILicenseBE instances either from a license DTO or from an encrypted license blob, and
 * resolves a fresh ILicenseDataManager from the Autofac context for each entity. The blob path
 * decrypts into a DTO and then goes through the DTO path; on any failure it logs the error and
 * returns null.
 */
using System;
using Autofac;
using System.Collections.Generic;
using Zalvitec.Cryptography;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Facade.Interfaces.Licensing;
using Zalvitec.ixleVan.Facade.Legacy.Licensing;
using Zalvitec.ixleVan.Facade.Licensing;

namespace Zalvitec.ixleVan.Domain.Licensing
{
    public class LicenseFactory : ILicenseFactory
    {
        private readonly IComponentContext _ctx;

        public LicenseFactory(IComponentContext ctx)
        {
            _ctx = ctx;
        }

        #region ILicenseFactory Members

        public ILicenseBE CreateNewLicenseBE(LicenseDTO licenseDTO)
        {
            // A missing host map is replaced with an empty one, so LicenseBE.Hosts is non-null for
            // DTOs that pass through here.
            if(licenseDTO.Hosts == null)
                licenseDTO.Hosts = new Dictionary<string, int>();

            return new LicenseBE(licenseDTO, _ctx.Resolve<ILicenseDataManager>());
        }

        public ILicenseBE CreateNewLicenseBE(byte[] licenseBlob)
        {
            try
            {
                // If the decrypted object is not a LicenseDTO, the cast gives null and the call
                // below throws, which the catch turns into a null result.
                LicenseDTO licenseDTO = EncrypterDecrypter.Decrypt<LegacyDeserializationBinder>(licenseBlob, LicenseBE.PassPhrase, LicenseBE.InitVector, LicenseBE.Entropy, true) as LicenseDTO;
                return CreateNewLicenseBE(licenseDTO); 
            } catch(Exception ex)
            {
                Logger.Get().WriteError("Decryption of the license failed ({0}). Loading trial license.", ex.Message);
                Logger.Get().WriteError(ex);

                // Null is the failure signal; callers must check for it rather than expect an
                // exception.
                return null;
            }
        }

        #endregion
    }
}
