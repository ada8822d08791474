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

        /// <summary>
        /// Each call returns a fresh TestConsumableCatalogService, so callers never share one
        /// instance between calls.
        /// </summary>
        public Zalvitec.CatalogManager.Consumable.ICatalogManager CreateCatalogService()
        {
            return new TestConsumableCatalogService();
        }

        #endregion
    }
}
