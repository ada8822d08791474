/*
 * Deletes path data for each catalog ID collected on the delete manifest, continuing past failures
 * and returning false if any deletion failed or threw. Unsuccessful results are logged at debug
 * level with their exception text, while exceptions are logged as errors.
 */
using System;
using Zalvitec.CatalogManager.DataAccess;
using Zalvitec.Logging;
using Zalvitec.CatalogManager.CoreLibrary.Results;

namespace Zalvitec.CatalogManager.Workflow.Modules.Delete
{
	internal class DeletePathDataModule : DeleteModule
	{
		IDeleteCatalogData _catalogDataDeleter;

		public DeletePathDataModule(IDeleteCatalogData catalogDataDeleter)
		{
			this._catalogDataDeleter = catalogDataDeleter;
		}

		public override bool DoWork()
		{
			bool result = true;
			ActionResult deleteResult;
			foreach (int catalogID in this.Manifest.CatalogIDs)
			{
				try
				{
                    deleteResult = this._catalogDataDeleter.DeleteCatalogPathData(catalogID);
                    // As in the other delete modules, an empty CatalogIDs list leaves the result
                    // true.
                    result &= deleteResult.Success;

                    if (deleteResult.Success)
                    {
                        Logger.Get().WriteDebug("Deleting catalog path data for catalog ID {0} successful", catalogID);
                    }
                    else
                    {
                        Logger.Get().WriteDebug("Deleting catalog path data for catalog ID {0} failed:  {1}", catalogID, deleteResult.ExceptionText);
                    }
				}
				catch (Exception ex)
				{
					Logger.Get().WriteError("Failed to delete catalog ID {0}", ex, catalogID);
					result = false;
				}
			}

			return result;
		}
	}
}
