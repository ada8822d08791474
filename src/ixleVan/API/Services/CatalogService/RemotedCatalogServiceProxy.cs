using System;
using System.Collections.Generic;
using Zalvitec.Common;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Gurock.SmartInspect;

using ICatalogProvider = Zalvitec.ixleVan.Facade.Interfaces.Providers.ICatalogProvider;
using CatalogSearchDTO = Zalvitec.ixleVan.Facade.DTO.CatalogSearchDTO;
using SearchCriteriaDTO = Zalvitec.ixleVan.Facade.DTO.SearchCriteriaDTO;
using CatalogDTO = Zalvitec.ixleVan.Facade.DTO.CatalogDTO;

namespace ixleVan.API.Services.CatalogService {
    public class RemotedCatalogServiceProxy : ICatalogProvider {
        private readonly ICatalogProvider remoteService;

        public RemotedCatalogServiceProxy() {
            try {
                SiAuto.Main.EnterMethod("RemotedCatalogServiceProxy");
                SiAuto.Main.LogDebug("Getting Remote Catalog Service Instance.");
                Type type = typeof(ICatalogProvider);
                // The endpoint is LocalSettings.ServiceLocation followed by the URI that
                // URICreator builds from the interface type. Activator.GetObject only creates the
                // proxy, so an unreachable service shows up as an exception on the first forwarded
                // call rather than here.
                remoteService = (ICatalogProvider)Activator.GetObject(type, LocalSettings.ServiceLocation + URICreator.GetURI(type));
                SiAuto.Main.LogDebug("OK.");
            } finally {
                SiAuto.Main.LeaveMethod("RemotedCatalogServiceProxy");
            }
        }
        #region ICatalogProvider Members

        public IList<CatalogSearchDTO> CatalogSearch(SearchCriteriaDTO searchCriteria, out string message) {
            return remoteService.CatalogSearch(searchCriteria, out message);
        }

        public CatalogDTO GetCatalogInfoById(Guid catalogId) {
            return remoteService.GetCatalogInfoById(catalogId);
        }

        public List<CatalogDTO> GetCatalogIdsBySavepointIds(Guid[] savepointIds) {
            return remoteService.GetCatalogIdsBySavepointIds(savepointIds);
        }

        public IEnumerable<string> GetServiceQueueContent() {
            return remoteService.GetServiceQueueContent();
        }

        public bool ServiceAvailable() {
            return remoteService.ServiceAvailable();
        }
        public IDictionary<Guid, bool> GetCatalogStatus(Guid[] catalogIds)
        {
        	return remoteService.GetCatalogStatus(catalogIds);
        }
        #endregion
    }
}
