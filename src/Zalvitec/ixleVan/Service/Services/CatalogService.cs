/*
 * Adapts the application's catalog interfaces to two back ends: a catalog manager that builds,
 * activates, searches and deletes catalogs, and a data manager that holds catalog and save point
 * records. Saving, cancelling, activation, status, search and queue checks go to the catalog
 * manager, translating DTOs in and out. Save point and catalog lookups go to the data manager.
 * Deletion touches both: the application records go first and are undeleted if the manager side
 * fails. Most manager calls catch EndpointNotFoundException, log it, and return an empty list,
 * null or false instead of throwing.
 */
namespace Zalvitec.ixleVan.Service.Services
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.ServiceModel;
    using System.Web.Services;

    using Zalvitec.CatalogManager.Consumable;
    using Zalvitec.CatalogManager.Consumable.Capture;
    using Zalvitec.CatalogManager.Consumable.Results;
    using Zalvitec.Logging;
    using Zalvitec.ixleVan.Database.DataManager.Interface;
    using Zalvitec.ixleVan.Facade.DTO;
    using Zalvitec.ixleVan.Facade.Enumerations;
    using Zalvitec.ixleVan.Facade.Interfaces.Cataloging;
    using Zalvitec.ixleVan.Localization.Properties;

    using CatalogDescriptor = Zalvitec.CatalogManager.Consumable.CatalogDescriptor;
    using ICatalogManager = Zalvitec.CatalogManager.Consumable.ICatalogManager;

    using Zalvitec.Common;

    internal class CatalogService : Zalvitec.ixleVan.Facade.Interfaces.Cataloging.ICatalogService, Zalvitec.ixleVan.Facade.Interfaces.Providers.ICatalogProvider, Zalvitec.ixleVan.Facade.Interfaces.Cataloging.ICatalog, Zalvitec.Interfaces.IService
    {
        /// <summary>
        /// Disposed by Reset, so after that call every method that uses it works against a disposed
        /// manager.
        /// </summary>
        private readonly ICatalogManager _catalogManager;
        /// <summary>
        /// GetCatalogDataForSavePoints and GetCatalogIdsBySavePoint check this for null and return
        /// null. The other data manager calls use it without a check.
        /// </summary>
        private readonly ICatalogDataManager _catalogDataManager;

        public CatalogService(ICatalogManager catalogManager, ICatalogDataManager catalogDataManager)
        {
            _catalogManager = catalogManager;
            _catalogDataManager = catalogDataManager;
        }

        #region Zalvitec.ixleVan.Facade.Interfaces.Cataloging.ICatalogService Members

        /// <summary>
        /// Saves catalogs for a disk reached through the virtual disk mount info. It returns one
        /// result per SaveResult the manager yields, not one per descriptor passed in.
        /// </summary>
        public List<CatalogSaveResultsDTO> SaveCatalog(List<CatalogDescriptorDTO> descriptorDTOs, CatalogDiskInfoDTO diskInfoDTO)
        {   
            List<CatalogSaveResultsDTO> results = new List<CatalogSaveResultsDTO>();
            List<CatalogDescriptor> descriptors = new List<CatalogDescriptor>();
            try
            {
                foreach (CatalogDescriptorDTO descriptor in descriptorDTOs)
                {
                    // Each DTO becomes one descriptor in input order, carrying its baseline
                    // catalog ids as an array plus its partition index.
                    descriptors.Add(new CatalogDescriptor(descriptor.BaselineCatalogIds.ToArray(), descriptor.PartitionIndex));
                }

                // A fresh, uniquely named temp directory is made for every call, so concurrent
                // saves never share one.
                string vixTempDir = SetupVixTempDir();

                // The cleanup timeout is read from the VddkCleanupTimeoutInSeconds setting. The
                // last argument is a literal passed through unchanged to the mount info.
                VDDKDiskMountInfo mountInfo = new VDDKDiskMountInfo(diskInfoDTO.TargetPath, diskInfoDTO.User, diskInfoDTO.Password, diskInfoDTO.VixLibDir, vixTempDir, AppConfigHelper.GetValue("VddkCleanupTimeoutInSeconds", 300), "mbr:ntfs");

                IEnumerable<Zalvitec.CatalogManager.Consumable.Results.SaveResult> saveResult = _catalogManager.SaveCatalog(descriptors, mountInfo);

                // Every result is tagged with the disk's stub file name, so callers can tie each
                // catalog id and partition back to the stub file.
                results = saveResult.Select<Zalvitec.CatalogManager.Consumable.Results.SaveResult, CatalogSaveResultsDTO>(r => new CatalogSaveResultsDTO(r.CatalogID, r.PartitionIndex, r.ErrorMessage, diskInfoDTO.StubFileName)).ToList();

                // Cleanup runs only on the success path. Errors inside it are logged rather than
                // thrown, so the results are still returned.
                CleanupVixTempDir(vixTempDir);

                return results;
            }
            catch (EndpointNotFoundException ex)
            {
                Logger.Get().WriteError("CS save exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
                // If the endpoint failure happened before the mapping step, this is the empty list
                // created at the top.
                return results;
            }

        }

        /// <summary>
        /// Same flow as the disk overload, but the source is a save point in a repository. No temp
        /// directory is needed, and results are tagged with the save point's stub file UUID instead
        /// of a stub file name.
        /// </summary>
        public List<CatalogSaveResultsDTO> SaveCatalog(List<CatalogDescriptorDTO> descriptorDTOs, CatalogSavePointInfoDTO savePointInfoDTO)
        {
            List<CatalogSaveResultsDTO> results = new List<CatalogSaveResultsDTO>();
            List<CatalogDescriptor> descriptors = new List<CatalogDescriptor>();
            try
            {
                foreach (CatalogDescriptorDTO descriptor in descriptorDTOs)
                {
                    descriptors.Add(new CatalogDescriptor(descriptor.BaselineCatalogIds.ToArray(), descriptor.PartitionIndex));
                }

                // The format literal differs from the one in the disk overload and is passed
                // through as-is.
                SavePointInfo spInfo = new SavePointInfo(savePointInfoDTO.RepoLocation, savePointInfoDTO.RepoEnvVariables, savePointInfoDTO.RelativePath, savePointInfoDTO.StubFileUUID, "mbr:gpt:ntfs");

                IEnumerable<Zalvitec.CatalogManager.Consumable.Results.SaveResult> saveResult = _catalogManager.SaveCatalog(descriptors, spInfo);

                results = saveResult.Select<Zalvitec.CatalogManager.Consumable.Results.SaveResult, CatalogSaveResultsDTO>(r => new CatalogSaveResultsDTO(r.CatalogID, r.PartitionIndex, r.ErrorMessage, spInfo.StubFileUUID)).ToList();

                return results;
            }
            catch (EndpointNotFoundException ex)
            {
                Logger.Get().WriteError("CS save exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
                return results;
            }

        }

        public void CancelCatalog(CatalogDiskInfoDTO diskInfoDTO)
        {
            // Cancellation is keyed by TargetPath, the same value the disk overload of SaveCatalog
            // puts into the mount info.
            _catalogManager.CancelCatalog(diskInfoDTO.TargetPath);
        }


        /// <summary>
        /// We need to return the data manager type to the UI so we get all of its data...
        /// </summary>
        /// <param name="savePointIds"></param>
        /// <returns></returns>
        public Dictionary<Guid, List<CatalogDTO>> GetCatalogDataForSavePoints(List<Guid> savePointIds)
        {
            // Stays null, not an empty dictionary, when there is no data manager or the id list is
            // empty. A null list throws on Count.
            Dictionary<Guid, List<CatalogDTO>> result = null;
            if (_catalogDataManager != null)
            {
                if (savePointIds.Count > 0)
                {
                    result = _catalogDataManager.GetCatalogDataForSavePoints(savePointIds);
                }
            }
            return result;
        }

        /// <summary>
        /// Gets a list of catalog ids based on a single save point from the database
        /// </summary>
        /// <param name="savePointId"></param>
        /// <returns></returns>
        public List<CatalogDTO> GetCatalogIdsBySavePoint(Guid savePointId)
        {
            List<CatalogDTO> retVal = null;
            if (_catalogDataManager != null)
            {
                // Guid.Empty is treated as "no save point" and yields null rather than a lookup.
                if (!savePointId.Equals(Guid.Empty))
                {
                    retVal = _catalogDataManager.GetCatalogIdBySavePoint(savePointId);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Activates a catalog(s) based on the catalog id.  Returns whether the activation was successfull as well as 
        /// an error message if there was an issue.
        /// </summary>
        /// <param name="catalogIds"></param>
        /// <returns></returns>
        public CatalogActivationResultDTO ActivateCatalog(Guid[] catalogIds)
        {
            try
            {
                // A failed activation is not an exception. It is logged and still returned as a
                // DTO with Success false and the manager's message.
                ActivateResult activateResult = _catalogManager.ActivateCatalog(catalogIds);
                if (!activateResult.Success)
                {
                    Logger.Get().WriteError(activateResult.ErrorMessage);
                }
                return new CatalogActivationResultDTO(activateResult.Success, activateResult.ErrorMessage);
            }
            catch (EndpointNotFoundException ex)
            {
                Logger.Get().WriteError("CS activate exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
                // Null only when the endpoint is unreachable, so callers must handle both a null
                // DTO and a DTO with Success false.
                return null;
            }
        }

        /// <summary>
        /// For an arry of catalog ids, for each one, find out if it is activated or deactivated.  Just uses one Service/proxy so it is efficient.
        /// Used in the Catalog Search UI.
        /// </summary>
        /// <param name="catalogIds"></param>
        /// <returns></returns>
        public IDictionary<Guid, bool> GetCatalogStatus(Guid[] catalogIds)
        {
            try
            {
                StatusResult statusResult = _catalogManager.GetCatalogStatus(catalogIds);
                if (!statusResult.Success)
                {
                    Logger.Get().WriteError(statusResult.ErrorMessage);
                }
                // Status is returned even when Success is false, after the error is logged. A null
                // return means the endpoint was not found.
                return statusResult.Status;
            }
            catch (EndpointNotFoundException ex)
            {
                Logger.Get().WriteError("CS get status exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
                return null;
            }
        }

        /// <summary>
        /// This method will delete CatalogData from CatalogManager by catalog ids
        /// </summary>
        /// <param name="catalogIds">catalog ids which will be deleted in CatalogManager</param>
        /// <returns>Returns whether the deletion was successful</returns>
        public bool DeleteCatalogManagerDataByCatalogIds(Guid[] catalogIds)
        {
            // Touches only the catalog manager. The data manager's records for these ids are left
            // as they are, unlike DeleteCatalog.
            return DeleteCatalogFromManager(catalogIds);
        }

        /// <summary>
        /// Deletes catalog(s) based on a catalog id.  Deletes from the data manager as well as the 
        /// catalog manager.
        /// </summary>
        /// <param name="catalogIds"></param>
        /// <returns>Returns whether the deletion was successful.</returns>
        public bool DeleteCatalog(Guid[] catalogIds)
        {
            // Each id's record is fetched before anything is deleted so the same DTOs can be
            // undeleted on rollback. This lookup sits outside the try, so its errors reach the
            // caller without a rollback.
            List<CatalogDTO> dtos = new List<Guid>(catalogIds).ConvertAll<CatalogDTO>(delegate(Guid catId) { return _catalogDataManager.GetCatalogById(catId); });
            try
            {
                // Application records are deleted first. The catalog manager delete runs only if
                // that succeeded, and a manager failure undeletes the records so both sides stay
                // consistent.
                if (DeleteCatalogFromixleVan(dtos))
                {
                    if (!DeleteCatalogFromManager(catalogIds))
                    {
                        RollBackCatalogDeletion(dtos);
                        return false;
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Any exception from either delete, for example a non-endpoint error in the data
                // manager, also triggers the undelete before false is returned.
                RollBackCatalogDeletion(dtos);
                Logger.Get().WriteError("CS delete exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
            }
            // Also reached when the data manager delete returns false; nothing was removed there,
            // so no rollback is attempted.
            return false;
        }

        private string SetupVixTempDir()
        {
            // The directory goes under the process temp path, named Zalvitec.CatalogManager.<new
            // guid>, for example Zalvitec.CatalogManager.3f2a...; the GUID keeps each call's
            // directory distinct.
            string vixTempDir = Path.Combine(Path.GetTempPath(), String.Format("Zalvitec.CatalogManager.{0}", Guid.NewGuid()));
            Directory.CreateDirectory(vixTempDir);
            // The short-path conversion runs after the directory exists. The converted form is
            // what is handed to the mount info and later to CleanupVixTempDir.
            vixTempDir = VDDKDiskMountInfo.ShortPath(vixTempDir);
            return vixTempDir;
        }

        private void CleanupVixTempDir(string vixTmpDir)
        {
            try
            {
                if (Directory.Exists(vixTmpDir))
                {
                    // Recursive delete removes whatever was left inside the directory, not just
                    // the directory itself.
                    Directory.Delete(vixTmpDir, true);
                }
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("CS cleanup temp exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
                Logger.Get().WriteWarning("Unable to delete temporary directory {0}", vixTmpDir);
            }
        }

        private bool DeleteCatalogFromManager(IEnumerable<Guid> catalogIds)
        {
            try
            {
                // The whole id set is sent in one call. The result's Success flag alone decides
                // the outcome, and the error message is only logged.
                DeleteResult result = _catalogManager.DeleteCatalog(catalogIds);
                if (!result.Success)
                {
                    Logger.Get().WriteError(result.ErrorMessage);
                }
                return result.Success;
            }
            catch (EndpointNotFoundException ex)
            {
                Logger.Get().WriteError("CS delete from db exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
                return false;
            }
        }

        private bool DeleteCatalogFromixleVan(List<CatalogDTO> catalogDTOs)
        {
            try
            {
                // Only endpoint failures are turned into false here. Other exceptions escape to
                // DeleteCatalog, which rolls back.
                return _catalogDataManager.Delete(catalogDTOs);
            }
            catch (EndpointNotFoundException ex)
            {
                Logger.Get().WriteError("CS delete from app exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
                return false;
            }
        }

        /// <summary>
        /// in the case that the manager fails we want to undelete the catalog.
        /// </summary>
        /// <param name="catalogDTOs"></param>
        private void RollBackCatalogDeletion(List<CatalogDTO> catalogDTOs)
        {
            // An empty list skips the undelete call entirely.
            if (catalogDTOs.Count > 0)
            {
                _catalogDataManager.Undelete(catalogDTOs);
            }
        }

        #endregion

        #region ICatalogService Members

        /// <summary>
        /// Performs the catalog search and returns the results.
        /// </summary>
        /// <param name="searchCriteriaDTO">The search criteria DTO.</param>
        /// <returns></returns>
        public IList<CatalogSearchDTO> CatalogSearch(SearchCriteriaDTO searchCriteriaDTO, out string message)
        {
            try
            {
                // Assigned first so the out parameter is set on every path that returns normally.
                message = string.Empty;
                SearchResult searchResults = this._catalogManager.Search(MapSearchCriteriaFromDto(searchCriteriaDTO));

                if (searchResults != null)
                {
                    // An empty Found set is not treated as an error by itself. The message is
                    // filled only when the manager also supplied an error text.
                    if (searchResults.Found.Count() > 0)
                    {
                        return this.MapCatalogDtoFromSearchResults(searchResults);
                    }

                    else
                    {
                        if (searchResults.ErrorMessage != null)
                        {
                            // Error texts containing the endpoint binding marker are replaced with
                            // the generic communication message; any other text is passed through
                            // unchanged.
                            message = searchResults.ErrorMessage.Contains(ixleVanCommonStrings.EndPointBinding)
                                          ? ixleVanCommonStrings.CommunicationException
                                          : searchResults.ErrorMessage;
                        }  
                    }
                }

                // Reached both for a null search result and for no matches, so callers always get
                // a list and never null.
                return new List<CatalogSearchDTO>();
            }
            catch (EndpointNotFoundException ex)
            {
                Logger.Get().WriteError("CS search1 exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
                message = ixleVanCommonStrings.EndpointNotFoundException;
                return new List<CatalogSearchDTO>();
            }
            catch (CommunicationException ex)
            {
                // EndpointNotFoundException derives from CommunicationException, so it must be
                // caught in the clause above. This clause gets all other communication failures.
                Logger.Get().WriteError("CS search2 exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
                message = ixleVanCommonStrings.CommunicationException;
                return new List<CatalogSearchDTO>();
            }
        }

        /// <summary>
        /// Maps the search criteria DTO to the search criteria CatalogManager object.
        /// </summary>
        /// <param name="searchCriteriaDTO">The search criteria DTO.</param>
        /// <returns></returns>
        public static SearchCriteria MapSearchCriteriaFromDto(SearchCriteriaDTO searchCriteriaDTO)
        {
            // A direct field-for-field copy with no validation or defaulting.
            return new SearchCriteria(searchCriteriaDTO.SearchText, searchCriteriaDTO.EntityCabinetNames,
                                      searchCriteriaDTO.EntityCabinetItemNames, searchCriteriaDTO.CatalogIds);
        }

        /// <summary>
        /// Maps the catalog DTO from search results.
        /// </summary>
        /// <param name="searchResults">The search results.</param>
        /// <returns></returns>
        public List<CatalogSearchDTO> MapCatalogDtoFromSearchResults(SearchResult searchResults)
        {
            List<CatalogSearchDTO> retVal = new List<CatalogSearchDTO>();

            // Grouping by CatalogID yields each distinct catalog id once, so save point details
            // for all matches come back in a single data manager call.
            var catIdList = searchResults.Found.GroupBy(found => found.CatalogID)
                                               .Select(catalogId => catalogId.Key)
                                               .ToArray();

            var catDict = this._catalogDataManager.GetSavePointStartTime(catIdList);

            foreach (SearchResultItem found in searchResults.Found)
            {
                // Integer division truncates. DataSize 500 gives 0, then Size becomes 1 so a
                // non-empty file never shows as 0 KB. DataSize 0 stays 0, and 3000 gives 2.
                long kiloByte = found.DataSize / 1024;
                // Need to round up any that only span in bytes
                long kiloByteRoundUp = Convert.ToInt64(Math.Ceiling(Convert.ToDouble(kiloByte)));
                
                CatalogDTO cat;
                // Ids missing from the dictionary leave cat null, and the DTO then gets
                // DateTime.MinValue, partition -1 and empty repository and machine names.
                catDict.TryGetValue(found.CatalogID, out cat);
                CatalogSearchDTO searchDto = new CatalogSearchDTO
                    {
                        CatalogId = found.CatalogID,
                        Location = found.FileFolderPath,
                        Match = found.FileFolderName,
                        MatchType = found.IsDir ? CatalogMatchTypes.Folder : CatalogMatchTypes.File,
                        Modified = found.LastWriteTime,
                        Size = kiloByteRoundUp == 0 ? found.DataSize == 0 ? 0 : 1 : kiloByteRoundUp,
                        BackupDate = cat == null ? DateTime.MinValue : cat.BackupTime,
                        PartitionIndex = cat == null ? -1 : cat.PartitionIndex,
                        Repo = cat == null ? string.Empty : cat.RepositoryName,
                        Machine = cat == null ? string.Empty : cat.VmName
                    };

                retVal.Add(searchDto);
            }

            return retVal;
        }

        /// <summary>
        /// Gets the info for a catalog given a catalog Id.
        /// </summary>
        /// <param name="catalogId">The catalog id.</param>
        /// <returns></returns>
        public CatalogDTO GetCatalogInfoById(Guid catalogId)
        {
            // No null check on the data manager here, unlike the save point lookups.
            return this._catalogDataManager.GetCatalogById(catalogId);
        }

        public List<CatalogDTO> GetCatalogIdsBySavepointIds(Guid[] savepointIds)
        {
            List<CatalogDTO> retVal = new List<CatalogDTO>();
            foreach (Guid id in savepointIds)
            {
                // One data manager call per save point id. Results are concatenated in id order,
                // and duplicates across save points are kept.
                retVal.AddRange(_catalogDataManager.GetCatalogIdBySavePoint(id));
            }
            return retVal;
        }

        /// <summary>
        /// Pings the catalog service to see if it is actually up and running
        /// </summary>
        /// <returns></returns>
        public bool ServiceAvailable()
        {
            // A queue content request doubles as a liveness probe. Failures are logged and
            // reported as false, but exceptions from the call are not caught.
            QueueContentResult result = this._catalogManager.QueueContent();
            if (!result.Success)
            {
                Logger.Get().WriteError(result.ErrorMessage);
            }

            return result.Success;
        }

        public IEnumerable<string> GetServiceQueueContent()
        {
            QueueContentResult result = this._catalogManager.QueueContent();
            if (!result.Success)
            {
                Logger.Get().WriteError(result.ErrorMessage);
            }
            // Content is returned even when Success is false, after the error is logged.
            return result.Content;
        }

        #endregion



        #region ICatalog Members


        public void Initialize()
        {
        }

        #endregion

        #region IDisposable Members

        public void Reset()
        {
            // Disposes the catalog manager supplied at construction, so Reset should be the last
            // call made on this service.
            _catalogManager.Dispose();
        }

        #endregion
    }
}
