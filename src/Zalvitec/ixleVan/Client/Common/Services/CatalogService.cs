using System;
using System.Collections.Generic;
using Zalvitec.Common;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;

namespace Zalvitec.ixleVan.Client.Common.Services
{
    /// <summary>
    /// The client's proxy for the service's catalog provider.
    /// </summary>
    public class CatalogService : ICatalogProvider, IDisposable
    {
        private ICatalogProvider _remoteCatalogService;

        public CatalogService()
        {
            Type provider = typeof(ICatalogProvider);
            _remoteCatalogService = (ICatalogProvider)Activator.GetObject(provider, LocalSettings.ServiceLocation + URICreator.GetURI(provider));
        }

        public void Dispose()
        {
            _remoteCatalogService = null;
        }

        public IList<CatalogSearchDTO> CatalogSearch(SearchCriteriaDTO searchCriteria, out string message)
        {
            return _remoteCatalogService.CatalogSearch(searchCriteria, out message);
        }

        public CatalogDTO GetCatalogInfoById(Guid catalogId)
        {
            return _remoteCatalogService.GetCatalogInfoById(catalogId);
        }

        public List<CatalogDTO> GetCatalogIdsBySavepointIds(Guid[] savepointIds)
        {
            return _remoteCatalogService.GetCatalogIdsBySavepointIds(savepointIds);
        }

        public IDictionary<Guid, bool> GetCatalogStatus(Guid[] catalogIds)
        {
            return _remoteCatalogService.GetCatalogStatus(catalogIds);
        }

        public bool ServiceAvailable()
        {
            return _remoteCatalogService.ServiceAvailable();
        }

        public IEnumerable<string> GetServiceQueueContent()
        {
            return _remoteCatalogService.GetServiceQueueContent();
        }
    }
}
