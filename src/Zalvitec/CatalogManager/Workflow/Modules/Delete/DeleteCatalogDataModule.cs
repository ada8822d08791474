/*
 * Deletes search data for each catalog ID already collected on the delete manifest. A false result
 * or an exception for one catalog makes the step fail but does not stop the remaining deletions.
 * If no IDs were collected, the step succeeds without doing anything.
 */
using System;
using Zalvitec.CatalogManager.DataAccess;
using Zalvitec.Logging;
using Zalvitec.CatalogManager.CoreLibrary.Results;

namespace Zalvitec.CatalogManager.Workflow.Modules.Delete
{
	class DeleteCatalogDataModule : DeleteModule
	{
		IDeleteCatalogData _catalogDataDeleter;

		public DeleteCatalogDataModule(IDeleteCatalogData catalogDataDeleter)
		{
			this._catalogDataDeleter = catalogDataDeleter;
		}

        public override bool DoWork()
        {
            bool isSuccess = true;
            ActionResult deleteResult;

            foreach (int catalogID in this.Manifest.CatalogIDs)
            {
                try
                {
                    deleteResult = this._catalogDataDeleter.DeleteCatalogSearchData(catalogID);
                    isSuccess &= deleteResult.Success;
                }
                catch (Exception ex)
                {
                    // Only exceptions are logged here; unsuccessful results just clear the flag.
                    Logger.Get().WriteError("Error occurred when deleting search data for cabinet ID {0}", ex, catalogID);
                    isSuccess = false;
                }
            }

            return isSuccess;
        }
    }
}
