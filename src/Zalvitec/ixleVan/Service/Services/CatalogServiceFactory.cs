/*
 * Supplies the catalog manager used by the catalog service: a TestConsumableCatalogService when
 * built with the test flag, otherwise a real client created through a client factory wired with
 * adapter and dependency manager factories.
 */
namespace Zalvitec.ixleVan.Service.Services
{
    public class CatalogServiceFactory : Zalvitec.CatalogManager.Consumable.ICatalogManagerFactory
    {
        private readonly bool _testConsumableService = false;

        public CatalogServiceFactory(bool testConsumableService)
        {
            _testConsumableService = testConsumableService;
        }

        #region ICatalogManagerFactory Members

        public Zalvitec.CatalogManager.Consumable.ICatalogManager CreateCatalogService()
        {
            if (_testConsumableService)
            {
                return new TestConsumableCatalogService();
            }
            // The whole factory chain is rebuilt on every call; nothing is cached between calls.
            return new Zalvitec.CatalogManager.Consumable.ClientFactory(new Zalvitec.BET.BETAdapterFactory(
                new Zalvitec.BET.DependencyManagement.DependencyManagers(new Zalvitec.BET.DependencyManagement.DependencyManagerFactory()))).CreateCatalogService();
        }

        #endregion
    }
}
