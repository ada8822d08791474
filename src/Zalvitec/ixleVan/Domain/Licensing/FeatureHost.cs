/*
 * Wraps a license feature host record whose CPU-used count is stored encrypted: the getter
 * decrypts it with LicenseBE's key material and parses an int, and the setter encrypts it. The
 * other members pass through, and FeatureType parses the feature name into FeatureTypes.
 */
using System;
using Zalvitec.Cryptography;
using Zalvitec.Licensing.CoreLibrary.WCF;
using Zalvitec.ixleVan.Facade.Interfaces.Licensing;
using Zalvitec.Logging;

namespace Zalvitec.ixleVan.Domain.Licensing
{
    public class FeatureHost
    {

        private readonly ILicenseFeatureHost _featureHost;

        public FeatureHost(ILicenseFeatureHost featureHost)
        {
            _featureHost = featureHost;
        }

        public int CpusUsed
        {
            get
            {
                try
                {
                    // A CryptographicException is logged and the count reads as 0; other failures,
                    // such as a decrypted value that does not parse, propagate.
                    object cpusUsed = EncrypterDecrypter.Decrypt(_featureHost.CpusUsed, LicenseBE.PassPhrase, LicenseBE.InitVector, LicenseBE.Entropy, EncrypterDecrypter.DataType.Integer);
                    return int.Parse(cpusUsed.ToString());
                }
                catch (System.Security.Cryptography.CryptographicException ex)
                {
                    
                    Logger.Get().WriteError("Decryption of the license failed ({0}).", ex.Message);
                    Logger.Get().WriteError(ex);

                }
                return 0;
            }
            set
            {
                _featureHost.CpusUsed = EncrypterDecrypter.Encrypt(value, LicenseBE.PassPhrase, LicenseBE.InitVector, LicenseBE.Entropy);
            }
        }

        public string Host { get { return _featureHost.Host; } }

        public string FeatureName { get { return _featureHost.FeatureName; } }

        public FeatureTypes FeatureType
        {
            get
            {
                // Enum.Parse is case-sensitive and throws ArgumentException for a name not in
                // FeatureTypes.
                return (FeatureTypes)Enum.Parse(typeof(FeatureTypes), _featureHost.FeatureName);
            }
        }

        public ILicenseFeatureHost Value { get { return _featureHost; } }
    }
}
