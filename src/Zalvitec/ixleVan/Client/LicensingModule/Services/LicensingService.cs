/*
 * Client-side ILicensingProvider that holds a .NET Remoting proxy to the licensing service and
 * forwards each interface call to it unchanged, returning the remote result as it comes back. The
 * constructor builds the proxy from the configured service location plus a URI derived from the
 * interface type. Dispose drops the proxy, so the instance must not be used afterwards. No call
 * catches anything, so exceptions from the remote side or the channel reach the caller.
 */
#region Using Directives

using System;
using System.Collections.Generic;

using Zalvitec.Common;
using ixleVanLocalizedCommon = Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.Licensing.CoreLibrary;
using Zalvitec.Licensing.CoreLibrary.WCF;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Licensing;

#endregion

namespace Zalvitec.ixleVan.Client.LicensingModule.Services
{
    public class LicensingService : ILicensingProvider, IDisposable
    {
        /// <summary>
        /// Transparent proxy created in the constructor. It is null after Dispose, and from then on
        /// any forwarded call throws NullReferenceException.
        /// </summary>
        private ILicensingProvider _remoteLicensingService;

        #region Constructor & Dispose

        public LicensingService()
        {
            // The same interface type serves as the cast target and, through URICreator.GetURI,
            // supplies the path appended to LocalSettings.ServiceLocation. Activator.GetObject
            // builds the proxy without contacting the server, so a bad location or a stopped
            // service only shows up on the first method call.
            Type serviceType = typeof(ILicensingProvider);
            _remoteLicensingService = (ILicensingProvider)
                Activator.GetObject(serviceType, LocalSettings.ServiceLocation + URICreator.GetURI(serviceType));
        }

        /// <summary>
        /// Only clears the proxy reference and sends nothing to the server.
        /// </summary>
        public void Dispose()
        {
            _remoteLicensingService = null;
        }

        #endregion

        #region ILicensingProvider Members

        public Dictionary<string, string> GetLicenseInformation()
        {
            return _remoteLicensingService.GetLicenseInformation();
        }

        public bool IsLicensePro()
        {
            return _remoteLicensingService.IsLicensePro();
        }

        public void UnlicenseHostForFeature(string hostFQDN, string hostConnectionName, FeatureTypes feature)
        {
            _remoteLicensingService.UnlicenseHostForFeature(hostFQDN, hostConnectionName, feature);
        }

        public void UnlicenseHostForAllFeatures(string hostFQDN, string hostConnectionName)
        {
            _remoteLicensingService.UnlicenseHostForAllFeatures(hostFQDN, hostConnectionName);
        }

        public bool CanRunFeatureForMachine(FeatureTypes feature, string hostFqdn, string hostConnectionName)
        {
            return _remoteLicensingService.CanRunFeatureForMachine(feature, hostFqdn, hostConnectionName);
        }

        public bool IsHostLicensedForFeature(string hostFQDN, string hostConnectionName, FeatureTypes feature)
        {
            return _remoteLicensingService.IsHostLicensedForFeature(hostFQDN, hostConnectionName, feature);
        }

        public List<LicenseFeature> GetAllLicenseFeatures()
        {
            return _remoteLicensingService.GetAllLicenseFeatures();
        }

        /// <summary>
        /// Overload that passes the caller's calendar to the remote service along with the request.
        /// </summary>
        public List<LicenseFeature> GetAllLicenseFeatures(System.Globalization.Calendar calendar)
        {
            return _remoteLicensingService.GetAllLicenseFeatures(calendar);
        }

        /// <summary>
        /// ValidateLicenseFile and ImportLicenseFile both take the same licenseContent string but
        /// return different shapes: validation returns license features, while import returns a
        /// list of strings.
        /// </summary>
        public List<LicenseFeature> ValidateLicenseFile(string licenseContent)
        {
            return _remoteLicensingService.ValidateLicenseFile(licenseContent);
        }

        public List<string> ImportLicenseFile(string licenseContent)
        {
            return _remoteLicensingService.ImportLicenseFile(licenseContent);
        }

        public List<string> GetHostsLicensedForFeature(FeatureTypes feature)
        {
            return _remoteLicensingService.GetHostsLicensedForFeature(feature);
        }

        public List<LicenseFeature> GetFeaturesHostIsLicensedFor(string hostFQDN, string hostConnectionName)
        {
            return _remoteLicensingService.GetFeaturesHostIsLicensedFor(hostFQDN, hostConnectionName);
        }

        /// <summary>
        /// The nullable version lets callers pass null. The one-argument overload below makes its
        /// own remote call rather than calling this one.
        /// </summary>
        public string GetFullFriendlyFeatureName(FeatureTypes feature, VersionTypes? version)
        {
            return _remoteLicensingService.GetFullFriendlyFeatureName(feature, version);
        }

        public string GetFullFriendlyFeatureName(FeatureTypes feature)
        {
            return _remoteLicensingService.GetFullFriendlyFeatureName(feature);
        }

        public VersionTypes? GetVersionType()
        {
            return _remoteLicensingService.GetVersionType();
        }

        public int GetCpuSocketsUsedOnHostForFeature(string host, string hostConnectionName, FeatureTypes feature)
        {
            return _remoteLicensingService.GetCpuSocketsUsedOnHostForFeature(host, hostConnectionName, feature);
        }

        #endregion
    }
}
