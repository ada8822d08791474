using System;
using System.Collections.Generic;

using Zalvitec.CatalogManager.CoreLibrary.Results;

namespace Zalvitec.CatalogManager.DataAccess
{
    /// <summary>
    /// Staged flow: import the file into stage, filter and deduplicate it, then upload Search and
    /// Path data to production.
    /// </summary>
    public interface IUpsertCatalogData
    {
        CreateCatalogResult CreateCatalog(Guid cabinetID);
        /// <summary>
        /// Uploads the staged Search data to the production
        /// </summary>
        /// <param name="commandTimeout">Command timeout in seconds</param>
        ActionResult UploadStageSearchData(int commandTimeout);

		/// <summary>
		/// Uploads the staged Path data to production
		/// </summary>
		/// <param name="commandTimeout">Command timeout in seconds</param>
		ActionResult UploadStagePathData(int commandTimeout);

        ActionResult SetCatalogActive(int catalogID, bool isActive);

        /// <summary>
        /// Imports a flat file to the stage Search data.
        /// </summary>
        ActionResult ImportCatalogFromFile(string catalogFilePath, string formatFilePath, int commandTimeout);
        /// <summary>
        /// Sets the catalog ID on the staged data.
        /// </summary>
        ActionResult SetCatalogID(int catalogID);

        /// <summary>
        /// Scrolls the production Path data until an entry that has a parent that doesn't exist is reached
        /// This path is constructed and saved, then the iteration is restarted until no orphans are found.
        /// </summary>
        /// <param name="loopLimit">the maximum number of times the recusion will continue. 
		/// This is here to prevent locked Catalogs in the event the catalog is missing parents we will never find</param>
        PathResult CreatePath(int parentFRN, int loopLimit);

        /// <summary>
        /// Saves the path data to the stage Path data table.
        /// </summary>
        SavePathResult SavePath(int catalogID, int parentFRN, string path);

        /// <summary>
        /// Cabinet IDs choose which staged rows are kept.
        /// </summary>
        ActionResult FilterStageDataForIncrementalnDifferential(List<Guid> CatalogCabinetIDs);
        ActionResult RemoveStageDuplicates();
    }
}
