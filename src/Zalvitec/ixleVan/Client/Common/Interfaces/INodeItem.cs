/*
 * The contract for an inventory node item: the node DTO and licensed features are settable, while
 * the preferred connection and image are read-only.
 */
using System.Collections.Generic;
using System.Drawing;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.Facade.Licensing;

namespace Zalvitec.ixleVan.Client.Common.Interfaces
{
	public interface INodeItem
	{
		IInventoryNode NodeDTO { get; set; }

		WebServiceConnectionDTO PreferredConnection { get; }

		Image Images { get; }

		List<LicenseFeature> LicensedFeatures { get; set; }
	}
}
