/*
 * Wraps a license DTO as a business entity and exposes the DTO's license object and its
 * host-to-count map, with writes to Hosts going straight to the DTO. It forwards the explicitly
 * implemented ILicenseBE members to the matching base-class members. It also holds the static pass
 * phrase, initialisation vector and entropy that LicenseFactory hands to the decryptor when it
 * reads a license blob.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Zalvitec.Cryptography;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Facade.Interfaces.Licensing;
using Zalvitec.ixleVan.Facade.Legacy.Licensing;
using Zalvitec.ixleVan.Facade.Licensing;
using Zalvitec.Common.Domain;
using Zalvitec.Licensing;
using Zalvitec.Logging;

namespace Zalvitec.ixleVan.Domain.Licensing
{
    public class LicenseBE : BusinessEntity<LicenseDTO>, ILicenseBE
    {
        #region Fields

        private readonly LicenseDTO _baseConvertedDTO;
        private readonly ILicenseDataManager _licensingData;

        /// <summary>
        /// LicenseFactory passes these three values to EncrypterDecrypter.Decrypt, so changing any
        /// of them stops blobs made with the current values from decrypting.
        /// </summary>
        internal static readonly string PassPhrase = @"PASSPHRASE_PLACEHOLDER";
        internal static readonly string InitVector = @"IV_PLACEHOLDER00";
        internal static readonly byte[] Entropy = Encoding.UTF8.GetBytes("ENTROPY_PLACEHOLDER");

        #endregion Fields

        #region Constructors

        protected internal LicenseBE(LicenseDTO baseDTO, ILicenseDataManager licensingData)
            : base(baseDTO)
        {
            // The DTO is captured once at construction, and License and Hosts always read or write
            // this same instance.
            _baseConvertedDTO = base.DTO;
            _licensingData = licensingData;
        }

        #endregion Constructors

        #region Properties

        public ZalvitecixleVanLicense License
        {
            get { return _baseConvertedDTO.License; }
        }

        public Dictionary<string, int> Hosts
        {
            get { return _baseConvertedDTO.Hosts; }
            set { _baseConvertedDTO.Hosts = value; }
        }

        #endregion Properties

        #region ILicense Members

        /// <summary>
        /// These explicit members let callers that hold only ILicenseBE reach the base-class
        /// DTOType, IsEmpty and SyncRoot.
        /// </summary>
        Type ILicenseBE.DTOType
        {
            get
            {
                return this.DTOType;
            }
        }

        bool ILicenseBE.IsEmpty
        {
            get
            {
                return this.IsEmpty;
            }
        }

        object ILicenseBE.SyncRoot
        {
            get
            {
                return this.SyncRoot;
            }
        }

        #endregion
    }
}
