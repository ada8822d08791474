/*
 * Exposes license queries, host licensing and unlicensing, and license validation and import
 * through ILicensingManager. Each call is forwarded, with its arguments, to the ILicensingService
 * reached through the Manager base. Start is the only member that adds behavior: it runs the base
 * start and then has the service load licenses. Stop simply defers to the base.
 */
using Zalvitec.ixleVan.Service.Managers.Interfaces;
using Zalvitec.ixleVan.Service.Services;
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.Licensing.CoreLibrary.WCF;
using Zalvitec.ixleVan.Facade.Licensing;
using System.Globalization;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;

namespace Zalvitec.ixleVan.Service.Managers
{
    /// <summary>
    /// This class is internal by default even though its constructor is public, so code outside the
    /// assembly cannot name this type.
    /// </summary>
    class LicensingManager : Manager<ILicensingService, ILicensingProvider>, ILicensingManager
    {
        #region Constructor
        public LicensingManager(ILicensingService service)
            : base(service)
        {
        }

        /// <summary>
        /// Licenses are loaded only after base.Start returns. If base.Start throws, LoadLicenses is
        /// never reached.
        /// </summary>
        public override void Start()
        {
            base.Start();
            Service.LoadLicenses();
        }

        #endregion

        /// <summary>
        /// This override only calls the base, so stopping behaves exactly like the base Stop.
        /// Nothing here undoes LoadLicenses.
        /// </summary>
        public override void Stop()
        {
            base.Stop();
        }

        public Dictionary<string, string> GetLicenseInformation()
        {
            return Service.GetLicenseInformation();
        }

        public bool IsLicensePro()
        {
            return Service.IsLicensePro();
        }

        /// <summary>
        /// The host and socket pairs reach the service as one array. With no pairs, params supplies
        /// an empty array, and the int result is returned unchanged.
        /// </summary>
        public int LicenseHostsForFeature(FeatureTypes feature, params KeyValuePair<string, int>[] hostFQDNsAndCpuSockets)
        {
            return Service.LicenseHostsForFeature(feature, hostFQDNsAndCpuSockets);
        }

        public void UnlicenseHostForFeature(string hostFQDN, string hostConnectionName, FeatureTypes feature)
        {
            Service.UnlicenseHostForFeature(hostFQDN, hostConnectionName, feature);
        }

        public void UnlicenseHostForAllFeatures(string hostFQDN, string hostConnectionName)
        {
            Service.UnlicenseHostForAllFeatures(hostFQDN, hostConnectionName);
        }

        public bool IsHostLicensedForAnyFeatures(string hostFQDN, string hostConnectionName)
        {
            return Service.IsHostLicensedForAnyFeatures(hostFQDN, hostConnectionName);
        }

        public bool CanRunFeatureForMachine(FeatureTypes feature, string hostFqdn, string hostConnectionName)
        {
            return Service.CanRunFeatureForMachine(feature, hostFqdn, hostConnectionName);
        }

        public bool IsHostLicensedForFeature(string hostFQDN, string hostConnectionName, FeatureTypes feature)
        {
            return Service.IsHostLicensedForFeature(hostFQDN, hostConnectionName, feature);
        }

        public List<LicenseFeature> GetAllLicenseFeatures()
        {
            return Service.GetAllLicenseFeatures();
        }

        /// <summary>
        /// This overload lets the caller supply the System.Globalization calendar, while the
        /// parameterless overload leaves that choice to the service.
        /// </summary>
        public List<LicenseFeature> GetAllLicenseFeatures(Calendar calendar)
        {
            return Service.GetAllLicenseFeatures(calendar);
        }

        /// <summary>
        /// Both validation and import take the license content as a string. This layer reads no
        /// file and does not require validation before import.
        /// </summary>
        public List<LicenseFeature> ValidateLicenseFile(string licenseContent)
        {
            return Service.ValidateLicenseFile(licenseContent);
        }

        public List<string> ImportLicenseFile(string licenseContent)
        {
            return Service.ImportLicenseFile(licenseContent);
        }

        public List<string> GetHostsLicensedForFeature(FeatureTypes feature)
        {
            return Service.GetHostsLicensedForFeature(feature);
        }

        public List<LicenseFeature> GetFeaturesHostIsLicensedFor(string hostFQDN, string hostConnectionName)
        {
            return Service.GetFeaturesHostIsLicensedFor(hostFQDN, hostConnectionName);
        }

        /// <summary>
        /// A call with only a feature binds to the one-argument overload below, not to this one
        /// with a null version. An explicit null here is still allowed by the nullable type.
        /// </summary>
        public string GetFullFriendlyFeatureName(FeatureTypes feature, VersionTypes? version)
        {
            return Service.GetFullFriendlyFeatureName(feature, version);
        }

        public string GetFullFriendlyFeatureName(FeatureTypes feature)
        {
            return Service.GetFullFriendlyFeatureName(feature);
        }

        public VersionTypes? GetVersionType()
        {
            return Service.GetVersionType();
        }

        public int GetCpuSocketsUsedOnHostForFeature(string host, string hostConnectionName, FeatureTypes feature)
        {
            return Service.GetCpuSocketsUsedOnHostForFeature(host, hostConnectionName, feature);
        }
    }
}
