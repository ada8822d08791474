/*
 * Implements the consumable ICatalogManager without any catalog backend: activate and delete
 * return empty result objects, Search fabricates a fixed list of items, and status, saving,
 * queueing and cancelling throw NotSupportedException. Dispose holds nothing to release.
 */
using System;
using System.Collections.Generic;
using Zalvitec.CatalogManager.Consumable;
using Zalvitec.CatalogManager.Consumable.Capture;
using Zalvitec.CatalogManager.Consumable.Results;

namespace Zalvitec.ixleVan.Service.Services
{
    class TestConsumableCatalogService : ICatalogManager
    {
        #region ICatalogManager Members

        public ActivateResult ActivateCatalog(IEnumerable<Guid> catalogCabinetIDs)
        {
            return new ActivateResult();
        }

        public DeleteResult DeleteCatalog(IEnumerable<Guid> catalogCabinetIDs)
        {
            return new DeleteResult();
        }

        public StatusResult GetCatalogStatus(IEnumerable<Guid> catalogCabinetIDs)
        {
            // Callers asking for status get an exception rather than an empty result, unlike
            // activate and delete.
            throw new NotSupportedException();
        }

        public IEnumerable<SaveResult> SaveCatalog(IEnumerable<CatalogDescriptor> catalog, VDDKDiskMountInfo diskInfo)
        {
            throw new NotSupportedException();
        }
        public IEnumerable<SaveResult> SaveCatalog(IEnumerable<CatalogDescriptor> catalog, SavePointInfo diskInfo)
        {
            throw new NotSupportedException();
        }

        public SearchResult Search(SearchCriteria criteria)
        {
            var result = new SearchResult();

            // Ignores the criteria and returns 100 items, each with a new Guid, the current time
            // and the same numeric and boolean values; i runs 0 to 99, so the eighth item reads
            // EntityName7, OutputFolderName7 and c:\SomeFolder\SomeSubFolder7.
            for(var i = 0; i < 100; i++)
            {
                var item = new SearchResultItem(
                        Guid.NewGuid(),
                        false,
                        60000000L,
                        System.DateTime.Now,
                        string.Empty,
                        string.Format("EntityName{0}", i),
                        string.Format("OutputFolderName{0}", i),
                        string.Format("c:\\SomeFolder\\SomeSubFolder{0}", i));
                result.AddSearchResult(item);
            }

            return result;
        }

        public QueueContentResult QueueContent()
        {
            throw new NotSupportedException();
        }

        public void CancelCatalog(string targetPath)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            
        }

        #endregion
    }
}
