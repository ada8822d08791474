/*
 * Stores licensing data, each piece through its own short-lived DAO opened in a using block: raw
 * license XML files with an import time, one license blob per product name, and per-feature host
 * CPU usage rows. No state is kept between calls, so methods can be called in any order. Saving
 * feature hosts syncs the stored rows with the given list: matched hosts are updated, new ones
 * inserted and stored ones absent from the list deleted.
 */
using System;
using System.Collections.Generic;
using Zalvitec.DataAccess;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Database.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Facade.Interfaces.Licensing;
using Zalvitec.ixleVan.Facade.Licensing;
using LicenseDTO = Zalvitec.ixleVan.Database.DataFacade.LicenseDTO;

namespace Zalvitec.ixleVan.Database.DataManager.DataManagers
{
	internal class LicenseDataManager : DataManager, ILicenseDataManager
	{

        #region Constructors

        public LicenseDataManager(SqlDatabase ixleVanMainDatabase)
            : base(ixleVanMainDatabase)
		{ }

        #endregion

        #region ILicenseDataManager Methods

        public void AddNewLicenseFile(string xmlLicense)
        {
            using (var licenseFileDao = new LicenseFileSqlDAO())
            {
                // Each import gets a new Guid and the local time; that ImportedOn value later
                // decides ordering when files are read back.
                var licenseFile = new LicenseFileDTO(Guid.NewGuid(), xmlLicense, DateTime.Now);
                licenseFileDao.Insert(licenseFile);
            }
        }

        public void SaveHostsForFeature(string featureName, List<ILicenseFeatureHost> featureHosts)
        {
            List<LicenseFeatureHostDTO> dbFeatureHosts;
            using (var dao = new LicenseFeatureHostSqlDAO())
            {
                dbFeatureHosts = dao.SelectAll();
            }
            // All host rows are loaded and filtered in memory to this feature; the filtered copy
            // is what gets trimmed below, leaving dbFeatureHosts untouched.
            List<LicenseFeatureHostDTO> currentHosts = new List<LicenseFeatureHostDTO>(dbFeatureHosts.FindAll(f => f.FeatureName == featureName));

            using (var dao = new LicenseFeatureHostSqlDAO())
            {
                foreach (ILicenseFeatureHost fh in featureHosts)
                {
                    // Hosts match by Host only, within this feature. Example: stored {A, B}, input
                    // {A, C} gives A updated, C inserted, B deleted.
                    LicenseFeatureHostDTO dbFeatureHost = currentHosts.Find(f => f.Host == fh.Host);
                    if (dbFeatureHost == null)
                    {
                        // A new row is written with the feature name taken from the input item,
                        // not from the featureName argument.
                        dao.Insert(new LicenseFeatureHostDTO(-1, fh.FeatureName, fh.Host, fh.CpusUsed));
                    }
                    else
                    {
                        dbFeatureHost.CpusUsed = fh.CpusUsed;
                        dao.Update(dbFeatureHost);
                        // Dropping the matched row means that whatever is left in currentHosts
                        // after the loop was not in the input.
                        currentHosts.Remove(dbFeatureHost);
                    }
                }
                // The remaining stale hosts are deleted; an empty featureHosts list deletes every
                // stored host of this feature.
                currentHosts.ForEach(dao.Delete);
            }
        }

        public void Save(string productName, byte[] licenseInfo)
        {
            using (var dao = new LicenseSqlDAO())
            {
                var dto = new LicenseDTO() { ProductName = productName, LicenseInfo = licenseInfo };
                // An existence check by product name picks insert or update, so one row per
                // product is kept.
                LicenseDTO dbDto = dao.SelectByProductName(productName);
                if (dbDto == null)
                {
                    dao.Insert(dto);
                }
                else
                {
                    dao.Update(dto);
                }
            }
        }

        public void DeleteLegacy(string productName)
        {
            using (var dao = new LicenseSqlDAO())
            {
                // Only the product name is filled in; the license info is passed as null.
                var dto = new LicenseDTO(productName, null);
                dao.Delete(dto);
            }
        }

        public byte[] GetByProductName(string productName)
        {
            using (var dao = new LicenseSqlDAO())
            {
                var dto = dao.SelectByProductName(productName);

                // Returns null when no row exists for the product.
                return dto == null ? null : dto.LicenseInfo;
            }
        }

        /// <summary>
        /// Sorts by file ImportedOn in ascending order. The first element will be the oldest
        /// </summary>
        /// <returns></returns>
        public List<string> GetAllLicenseFilesOrderedByDateImported()
        {
            using (LicenseFileSqlDAO dao = new LicenseFileSqlDAO())
            {
                // Sorting happens in memory on ImportedOn, oldest first; an empty table yields an
                // empty list.
                List<LicenseFileDTO> dtos = dao.SelectAll();
                // sort ascending order
                dtos.Sort(delegate(LicenseFileDTO a, LicenseFileDTO b) { return a.ImportedOn.CompareTo(b.ImportedOn); });

                List<string> files = new List<string>();
                foreach (LicenseFileDTO dto in dtos)
                {
                    files.Add(dto.LicenseFile);
                }
                return files;
            }
        }

        public void DeleteAllLicenseFiles()
        {
            using (LicenseFileSqlDAO dao = new LicenseFileSqlDAO())
            {
                // Rows are deleted one at a time through the same DAO.
                List<LicenseFileDTO> dtos = dao.SelectAll();
                foreach (LicenseFileDTO dto in dtos)
                {
                    dao.Delete(dto);
                }
            }
        }

        public List<ILicenseFeatureHost> GetAllLicenseFeatureHosts()
        {
            using (var dao = new LicenseFeatureHostSqlDAO())
            {
                List<LicenseFeatureHostDTO> dbFeatureHosts = dao.SelectAll();

                List<ILicenseFeatureHost> features = new List<ILicenseFeatureHost>();
                foreach (LicenseFeatureHostDTO feature in dbFeatureHosts)
                {
                    // Each row is mapped to the facade type, keeping its database id.
                    features.Add(new LicenseFeatureHost()
                                     {
                                         CpusUsed = feature.CpusUsed,
                                         FeatureName = feature.FeatureName,
                                         Host = feature.Host,
                                         LicenseFeatureHostId = feature.LicenseFeatureHostId
                                     });
                }
                return features;
            }
            
        }

        #endregion
	}
}
