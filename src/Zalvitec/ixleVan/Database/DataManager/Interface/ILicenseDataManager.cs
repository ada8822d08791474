/*
 * Stores license data in three forms: license files as XML strings, host lists per feature name,
 * and binary license info keyed by product name.
 */
using System.Collections.Generic;
using Zalvitec.ixleVan.Database.DataFacade;
using Zalvitec.ixleVan.Facade.Interfaces.Licensing;

namespace Zalvitec.ixleVan.Database.DataManager.Interface
{
    public interface ILicenseDataManager
    {
        void DeleteAllLicenseFiles();

        void AddNewLicenseFile(string xmlLicense);

        void SaveHostsForFeature(string featureName, List<ILicenseFeatureHost> featureHosts);

        void DeleteLegacy(string productName);

        /// <summary>
        /// Returns the files as strings, the same form AddNewLicenseFile accepts, ordered by import
        /// date.
        /// </summary>
        List<string> GetAllLicenseFilesOrderedByDateImported();

        List<ILicenseFeatureHost> GetAllLicenseFeatureHosts();

        void Save(string productName, byte[] licenseInfo);

        /// <summary>
        /// Returns the same byte array form that Save takes for a product name.
        /// </summary>
        byte[] GetByProductName(string productName);
    }
}
