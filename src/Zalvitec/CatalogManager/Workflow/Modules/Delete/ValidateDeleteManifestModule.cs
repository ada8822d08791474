/*
 * Checks that each cabinet in the delete manifest holds at least one catalog, without storing the
 * IDs it finds.
 */
using System;
using System.Collections.Generic;
using Zalvitec.CatalogManager.DataAccess;
using Zalvitec.Logging;

namespace Zalvitec.CatalogManager.Workflow.Modules.Delete
{
	class ValidateDeleteManifestModule : DeleteModule
	{
		IReadCatalogData _catalogDataReader;

		public ValidateDeleteManifestModule(IReadCatalogData catalogDataReader)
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
					Logger.Get().WriteDebug("Found {0} catalogs for cabinet ID {1}", catalogIDs.Count, id);
                    // For example, cabinet A with 2 catalogs and cabinet B with none give false. A
                    // lookup that throws also gives false, and later cabinets are still checked.
                    result &= catalogIDs.Count > 0;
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
