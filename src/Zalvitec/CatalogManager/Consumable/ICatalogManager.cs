/*
 * Disposable contract for managing catalogs through their cabinet Guids. Activate, delete and
 * status checks take a batch of IDs and return one result object for the whole batch. The two
 * SaveCatalog overloads differ only in the source they take, mounted disk info or a save point,
 * which matches the two CreateCatalogCapturer overloads of the capturer factory. CancelCatalog is
 * keyed by a target path, as GetCatalogCapture is.
 */
using System;
using System.Collections.Generic;

using Zalvitec.BET;
using Zalvitec.CatalogManager.Consumable.Capture;
using Zalvitec.CatalogManager.Consumable.Results;

namespace Zalvitec.CatalogManager.Consumable
{
	public interface ICatalogManager : IDisposable
	{
		ActivateResult ActivateCatalog(IEnumerable<Guid> catalogCabinetIDs);

		DeleteResult DeleteCatalog(IEnumerable<Guid> catalogCabinetIDs);

		StatusResult GetCatalogStatus(IEnumerable<Guid> catalogCabinetIDs);

		System.Collections.Generic.IEnumerable<SaveResult> SaveCatalog(System.Collections.Generic.IEnumerable<CatalogDescriptor> catalog, VDDKDiskMountInfo diskInfo);

		System.Collections.Generic.IEnumerable<SaveResult> SaveCatalog(System.Collections.Generic.IEnumerable<CatalogDescriptor> catalog, SavePointInfo diskInfo);

		SearchResult Search(SearchCriteria criteria);

		QueueContentResult QueueContent();

		void CancelCatalog(string targetPath);
	}
}
