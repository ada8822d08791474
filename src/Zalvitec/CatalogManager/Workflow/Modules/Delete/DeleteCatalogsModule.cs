/*
 * Deletes each catalog whose ID was collected on the delete manifest and records each successful
 * deletion through AddDeletedCatalogID. Every catalog is attempted even after a failure. The step
 * returns false if any deletion failed or threw.
 */
using System;
using Zalvitec.CatalogManager.DataAccess;
using Zalvitec.Logging;
using Zalvitec.CatalogManager.CoreLibrary.Results;

namespace Zalvitec.CatalogManager.Workflow.Modules.Delete
{
    class DeleteCatalogsModule : DeleteModule
    {
		IDeleteCatalogData _catalogDataDeleter;

		public DeleteCatalogsModule(IDeleteCatalogData catalogDataDeleter)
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
                    deleteResult = this._catalogDataDeleter.DeleteCatalog(catalogID);
                    // The &= keeps the flag false once any catalog fails, so results true, false,
                    // true give false.
                    isSuccess &= deleteResult.Success;

                    if (deleteResult.Success)
                    {
                        // Only successfully deleted catalogs reach DeletedCatalogIDs, so comparing
                        // it with CatalogIDs shows which deletions failed.
                        this.Manifest.AddDeletedCatalogID(catalogID);
                        Logger.Get().WriteDebug("Deleted catalog ID {0} succeeded", catalogID);
                    }
                    else
                    {
                        Logger.Get().WriteError("Deleted catalog ID {0} failed:  {1}", catalogID, deleteResult.ExceptionText);
                    }
                }
                catch (Exception ex)
                {
                    isSuccess = false;
                    Logger.Get().WriteError("Deleted catalog ID {0} failed", ex, catalogID);
                }
            }

            return isSuccess;
        }
	}
}
