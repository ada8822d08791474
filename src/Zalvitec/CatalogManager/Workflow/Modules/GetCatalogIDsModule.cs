/*
 * Fills the manifest's CatalogIDs from each cabinet's catalogs, which the delete modules then
 * iterate. It accepts any UpdateManifest, so it works for both activate and delete manifests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zalvitec.CatalogManager.DataAccess;
using Zalvitec.Logging;

namespace Zalvitec.CatalogManager.Workflow.Modules
{
	internal class GetCatalogIDsModule : UpdateModule
	{
		IReadCatalogData _catalogDataReader;

		public GetCatalogIDsModule(IReadCatalogData catalogDataReader)
		{
			this._catalogDataReader = catalogDataReader;
		}

		public override bool DoWork()
		{
			bool result = true;
			List<int> catalogIDs;

			foreach (Guid id in this.Manifest.CatalogCabinetIDs)
			{
				try
				{
					catalogIDs = this._catalogDataReader.GetCatalogForCabinet(id);
					Logger.Get().WriteDebug("Adding the following catalog IDs for cabinet ID {0}: {1}", id, String.Join(", ", catalogIDs.Select(x => x.ToString()).ToArray()));
					// A cabinet with no catalogs fails the step, yet the loop goes on and IDs from
					// the other cabinets are still added.
					result &= catalogIDs.Count > 0;
					this.Manifest.AddCatalogIDs(catalogIDs);
				}
				catch (Exception ex)
				{
					Logger.Get().WriteError("Error occurred when trying to retrieve catalog IDs for cabinet ID {0}", ex, id);
					result = false;
				}
			}

			return result;
		}
	}
}
