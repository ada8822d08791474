/*
 * Builds manifest business entities and looks them up in an Enterprise Library cache. Each lookup
 * copies every cache item into a list of ManifestFileBE and keeps those with the given job
 * template ID and virtual machine identifier. It returns either all matches ordered by set index
 * or the newest match by DateTimeStamp, and null when the cache or the match is empty. The create
 * methods stamp a format version and the executing assembly's version, and a global manifest can
 * also be read back from XML through its DTO.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Practices.EnterpriseLibrary.Caching;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Facade.Jobs;
using System.Reflection;
using System.Linq;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.Logging;
using System.Xml.Serialization;
using System.Xml;

namespace Zalvitec.ixleVan.Domain.Repositories
{
    public class ManifestFactory
    {
        internal static IOrderedEnumerable<ManifestFileBE> GetAllManifestsForIncrementalRetentionCheck(Guid jobTemplateID, string vmIdentifier)
        {
            // The foreach below casts every cache item to ManifestFileBE, so anything else stored
            // under this cache makes the call throw InvalidCastException.
            var cacheManager = CacheFactory.GetCacheManager("//ManifestTempDBStorage");
            var cacheInfo = cacheManager.GetAllData();
            if (cacheInfo == null || cacheInfo.Count() == 0)
                return null;
            var manifestInfo = new List<ManifestFileBE>();
            foreach (ManifestFileBE manifestInformation in cacheInfo)
            {
                manifestInfo.Add(manifestInformation);
            }

            // The result is lazy over the local copy, so later cache changes do not alter it;
            // Count() runs the query once and the caller runs it again. Example: set indexes 3, 1,
            // 2 come back as 1, 2, 3.
            var matchingManifests = manifestInfo.Where(m => m.JobTemplateID == jobTemplateID && m.VirtualMachineIdentifier == vmIdentifier).OrderBy(m => m.SetIndex);
            if (matchingManifests.Count() <= 0)
                return null;
            return matchingManifests;
        }

        internal static ManifestFileBE GetLastManifestForIncremental(Guid jobTemplateID, string vmIdentifier)
        {
            var cacheManager = CacheFactory.GetCacheManager("//ManifestTempDBStorage");
            var cacheInfo = cacheManager.GetAllData();
            if (cacheInfo == null || cacheInfo.Count() == 0)
                return null;
            var manifestInfo = new List<ManifestFileBE>();
            foreach (ManifestFileBE manifestInformation in cacheInfo)
            {
                manifestInfo.Add(manifestInformation);
            }

            // Newest first, so FirstOrDefault gives the latest manifest for this template and
            // machine, or null.
            var matchingManifests = manifestInfo.Where(m => m.JobTemplateID == jobTemplateID && m.VirtualMachineIdentifier == vmIdentifier).OrderByDescending(m => m.DateTimeStamp);
            return matchingManifests.FirstOrDefault();
        }

        internal static ManifestFileBE GetLastManifestSaved(Guid jobTemplateID, string vmIdentifier)
        {
            var cacheManager = CacheFactory.GetCacheManager("//ManifestTempDBStorage");
            var cacheInfo = cacheManager.GetAllData();
            if (cacheInfo == null || cacheInfo.Count() == 0)
                return null;
            var manifestInfo = new List<ManifestFileBE>();
            foreach (ManifestFileBE manifestInformation in cacheInfo)
            {
                manifestInfo.Add(manifestInformation);
            }

            // The same selection as GetLastManifestForIncremental: the entry with the latest
            // DateTimeStamp.
            var matchingManifests = manifestInfo.Where(m => m.JobTemplateID == jobTemplateID && m.VirtualMachineIdentifier == vmIdentifier)
                                                    .OrderByDescending(m => m.DateTimeStamp);
            return matchingManifests.FirstOrDefault();
        }

        internal static ManifestFileBE GetManifestForDifferential(Guid jobTemplateID, string vmIdentifier)
        {
            var cacheManager = CacheFactory.GetCacheManager("//ManifestTempDBStorage");
            var cacheInfo = cacheManager.GetAllData();
            if (cacheInfo == null || cacheInfo.Count() == 0)
                return null;
            var manifestInfo = new List<ManifestFileBE>();
            foreach (ManifestFileBE manifestInformation in cacheInfo)
            {
                manifestInfo.Add(manifestInformation);
            }

            // Only manifests whose SpaceSavingTechnologyType is None qualify, so the newest such
            // manifest is returned even when later manifests of another type exist.
            var matchingManifests = manifestInfo.Where(m => m.JobTemplateID == jobTemplateID 
                            && m.VirtualMachineIdentifier == vmIdentifier 
                                && m.SpaceSavingTechnologyType == SpaceSavingTechnologyTypes.None).OrderByDescending(m => m.DateTimeStamp);
            return matchingManifests.FirstOrDefault();
        }

        internal static ManifestFileBE CreateNewManifest(Guid jobID, Guid jobTaskID, string vmUuid, InventorySourceTypes inventoryType)
        {
            // JobTemplateID, DateTimeStamp, SetIndex and the counters keep whatever a new
            // ManifestFileDTO holds until the caller sets them.
            return new ManifestFileBE
            {
                Version = "1.1",
                ixleVanVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString(),
                JobID = jobID,
                JobTaskID = jobTaskID,
                VirtualMachineIdentifier = vmUuid,
                InventorySourceType = inventoryType
            };
        }

        internal static ManifestFileBE CreateNewManifest(ManifestFileDTO dto)
        {
            return new ManifestFileBE(dto);
        }

        internal static GlobalManifestFileBE CreateNewGlobalManifest(Guid repoID, string encryptionKey)
        {
            // A null key is stored as an empty string rather than null.
            if (encryptionKey == null) encryptionKey = String.Empty;

            // DateCreated is local time from DateTime.Now, and the version string here is 2.0,
            // against 1.1 for per-job manifests.
            return new GlobalManifestFileBE
            {
                Version = "2.0",
                ixleVanVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString(),
                DateCreated = DateTime.Now,
                RepositoryUUID = repoID,
                EncryptionKey = encryptionKey
            };
        }

        internal static GlobalManifestFileBE CreateNewGlobalManifest(GlobalManifestFileDTO globalManifestFileDTO)
        {
            return new GlobalManifestFileBE(globalManifestFileDTO);
        }

        public static GlobalManifestFileBE DeserializeGlobalManifestFromXml(string xmlGlobalManifest)
        {
            StringReader sr = new StringReader(xmlGlobalManifest);
            XmlTextReader xr = new XmlTextReader(sr);
            // With no resolver set, external DTDs and entities named in the XML are not fetched.
            xr.XmlResolver = null;

            XmlSerializer xs = new XmlSerializer(typeof(GlobalManifestFileDTO));
            GlobalManifestFileDTO dto = xs.Deserialize(xr) as GlobalManifestFileDTO;

            return ManifestFactory.CreateNewGlobalManifest(dto);
        }
    }
}
