/*
 * Lets callers search catalogs, fetch a catalog by id or by save point ids, and check status for
 * several catalog ids at once. It can also ask whether the catalog service is available and read
 * what is in its queue.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Facade.Interfaces.Providers
{
    public interface ICatalogProvider
    {
        /// <summary>
        /// Returns the matching entries and passes any accompanying text back through the out
        /// message parameter.
        /// </summary>
        IList<CatalogSearchDTO> CatalogSearch(SearchCriteriaDTO searchCriteria, out string message);
        CatalogDTO GetCatalogInfoById(Guid catalogId);
        List<CatalogDTO> GetCatalogIdsBySavepointIds(Guid[] savepointIds);
        IDictionary<Guid, bool> GetCatalogStatus(Guid[] catalogIds);
        bool ServiceAvailable();
        IEnumerable<string> GetServiceQueueContent();
    }
}
