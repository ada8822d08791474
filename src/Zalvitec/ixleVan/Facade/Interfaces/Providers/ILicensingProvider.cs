/*
 * Answers and changes which hosts are licensed for which features. Hosts are identified by FQDN
 * plus connection name, and licensing can be removed for one feature or for all. It also validates
 * and imports license files passed as XML strings and lists license features. It reports friendly
 * feature names, the version type, CPU sockets used per host and feature, and general license
 * information as string pairs.
 */
using System.Collections.Generic;
using System.Globalization;
using Zalvitec.Licensing.CoreLibrary.WCF;
using Zalvitec.ixleVan.Facade.Licensing;

namespace Zalvitec.ixleVan.Facade.Interfaces.Providers
{
    public interface ILicensingProvider
    {
        void UnlicenseHostForFeature(string hostFQDN, string hostConnectionName, FeatureTypes feature);

        void UnlicenseHostForAllFeatures(string hostFQDN, string hostConnectionName);

        bool CanRunFeatureForMachine(FeatureTypes feature, string hostFqdn, string hostConnectionName);

        bool IsHostLicensedForFeature(string hostFQDN, string hostConnectionName, FeatureTypes feature);

        List<LicenseFeature> GetAllLicenseFeatures();
        /// <summary>
        /// This overload takes a Calendar; the one above takes none.
        /// </summary>
        List<LicenseFeature> GetAllLicenseFeatures(Calendar calendar);

        /// <summary>
        /// Validation returns the license features found in the XML, while ImportLicenseFile
        /// returns a list of strings.
        /// </summary>
        List<LicenseFeature> ValidateLicenseFile(string xmlLicense);

        List<string> ImportLicenseFile(string xmlLicense);

        List<string> GetHostsLicensedForFeature(FeatureTypes feature);

        List<LicenseFeature> GetFeaturesHostIsLicensedFor(string hostFQDN, string hostConnectionName);

        /// <summary>
        /// The version is nullable; the overload below takes only the feature.
        /// </summary>
        string GetFullFriendlyFeatureName(FeatureTypes feature, VersionTypes? version);

        string GetFullFriendlyFeatureName(FeatureTypes feature);

        VersionTypes? GetVersionType();

        /// <summary>
        /// Takes a host and connection name like the other host calls, but names its first
        /// parameter host rather than hostFQDN.
        /// </summary>
        int GetCpuSocketsUsedOnHostForFeature(string host, string hostConnectionName, FeatureTypes feature);

        Dictionary<string, string> GetLicenseInformation();
	
        bool IsLicensePro();
    }
}
