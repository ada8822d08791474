/*
 * Contract for capturing catalogs and reporting outcomes as CatalogCommandResult items.
 */
using System.Collections.Generic;

using Zalvitec.BET.ReturnTypes;

namespace Zalvitec.CatalogManager.Consumable.Capture
{
	public interface ICatalogCapturer
	{
		List<CatalogCommandResult> CaptureCatalogs();
	}
}
