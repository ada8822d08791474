/*
 * Contract for catalog database upkeep: shrinking the catalog and stage databases, defragmenting
 * search and path data under a command timeout, and truncating the stage database.
 */
using Zalvitec.CatalogManager.CoreLibrary;
using Zalvitec.CatalogManager.CoreLibrary.Results;

namespace Zalvitec.CatalogManager.DataAccess {
	public interface IMaintainCatalogData {
		ActionResult ShrinkCatalogDatabase();

		ActionResult DefragCatalogSearchData(int commandTimeout);

		/// <param name="commandTimeout">Timeout in seconds</param>
		ActionResult DefragCatalogPathData(int commandTimeout);

		ActionResult TruncateStageDatabase();
		ActionResult ShrinkStageDatabase();
	}
}
