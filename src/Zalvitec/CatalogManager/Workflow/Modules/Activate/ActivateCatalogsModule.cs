/*
 * Activates every catalog in each cabinet named by an ActivateManifest. DoWork walks the cabinets,
 * looks up each cabinet's catalog IDs through the reader, and sets each catalog active through the
 * updater. Each success is recorded in the manifest's ActivatedCatalogs. Each level of this chain
 * is virtual, so a subclass can replace any one of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zalvitec.CatalogManager.DataAccess;
using Zalvitec.CatalogManager.CoreLibrary.Results;
using Zalvitec.Logging;

namespace Zalvitec.CatalogManager.Workflow.Modules.Activate
{
    internal class ActivateCatalogsModule : ActivateModule
    {
		readonly IReadCatalogData _catalogReader;
		readonly IUpsertCatalogData _catalogUpdater;

		public ActivateCatalogsModule(IReadCatalogData catalogReader, IUpsertCatalogData catalogUpdater)
		{
			this._catalogReader = catalogReader;
			this._catalogUpdater = catalogUpdater;
		}

        public override bool DoWork()
        {
            // Aggregate pulls every element, so each cabinet is processed even after a failure.
            // The flag turns false as soon as any result is false and stays false.
            bool success = this.Manifest.CatalogCabinetIDs.Select(id => ActivateCatalogCabinet(id))
                .Aggregate(true, (runner, result) => runner ? result : false);

            if (success)
                Logger.Get().WriteMessage("Status:  Success");
            else
                Logger.Get().WriteError("Status:  Failed");

            return success;
        }

        protected virtual bool ActivateCatalogCabinet(Guid catalogCabinetID)
        {
            Logger.Get().WriteMessage("Activate Catalog Job for Savepoint ID:  {0} - Running", catalogCabinetID);
            IEnumerable<int> catalogIDsForCatalogCabinetID = GetCatalogIDsInCabinet(catalogCabinetID);
            bool result = ActivateCatalogs(catalogIDsForCatalogCabinetID);
            Logger.Get().WriteMessage("Activate Catalog Job for Savepoint ID:  {0} - Completed", catalogCabinetID);

            return result;
        }

        protected virtual IEnumerable<int> GetCatalogIDsInCabinet(Guid catalogCabinetID)
        {
            Logger.Get().WriteDebug("Locating CatalogIDs for CatalogCabinetID {0}", catalogCabinetID);
            return _catalogReader.GetCatalogForCabinet(catalogCabinetID);
        }

        protected virtual bool ActivateCatalogs(IEnumerable<int> catalogIDs)
        {
            // Uses the same pattern per catalog: all catalogs are attempted, and one failure makes
            // the cabinet's result false. A cabinet with no catalogs counts as a success.
            return catalogIDs.Select(id => ActivateCatalog(id))
                .Aggregate(true, (runner, result) => runner ? result : false);
        }

        protected virtual bool ActivateCatalog(int catalogID)
        {
            Logger.Get().WriteDebug("Activating CatalogID {0}", catalogID);
            ActionResult result = this._catalogUpdater.SetCatalogActive(catalogID, true);
            // Only successful activations are listed on the manifest.
            if (result.Success)
                this.Manifest.ActivatedCatalogs.Add(catalogID);
            return result.Success;
        }
    }
}
