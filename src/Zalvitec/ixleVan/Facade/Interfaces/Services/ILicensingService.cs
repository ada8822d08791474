/*
 * Declares the licensing service. It licenses hosts and physical machines for features, checks
 * socket use and feature state, and raises events when a license is found valid or invalid.
 * BeginNoCommit and EndNoCommit are called as a pair, and EndNoCommit's flag chooses whether to
 * commit.
 */
namespace Zalvitec.ixleVan.Facade.Interfaces.Services
{
    using System;
    using System.Collections.Generic;

    using Zalvitec.Licensing.CoreLibrary.WCF;
    using Zalvitec.Interfaces;
    using Zalvitec.ixleVan.Facade.Arguments;
    using Zalvitec.ixleVan.Facade.Enumerations;
    using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.Licensing.CoreLibrary;

    public interface ILicensingService : ILicensingProvider, IService
    {
        /// <summary>
        /// Because of params, callers may pass zero or more string-and-int pairs in one call; the
        /// int result comes from the implementation.
        /// </summary>
        int LicenseHostsForFeature(FeatureTypes feature, params KeyValuePair<string, int>[] hostFQDNsAndCpuSockets);

        void LicenseHostForAvailableFeatures(KeyValuePair<string, int> hostFQDNsAndCpuSockets);

        void LicensePhysicalMachineForAvailableFeatures(KeyValuePair<string, int> machineFQDNsAndMachineCount);

        bool IsHostLicensedForAnyFeatures(string host, string hostConnectionName);

        bool ValidateCpuSocketsUsedForFeature(FeatureTypes feature);

        void BeginNoCommit();

        void EndNoCommit(bool commit);

        int AvailableCpuSocketsForFeature(FeatureTypes feature);

        LicenseValidationType CheckFeatureState(FeatureTypes feature);

        event EventHandler<LicenseValidEventArgs> LicenseValidEvent;
       
        event EventHandler<LicenseInvalidEventArgs> LicenseInvalidEvent;

        List<FeatureTypes> AvailableFeatures { get; }

        void LoadLicenses();
    }
}
