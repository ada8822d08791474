/*
 * Autofac module for catalog data access. Load stores the builder in a field and registers two
 * things. The first is a connection string, loaded once while the module loads and registered as a
 * fixed instance. The second is one shared CatalogDataManager exposed under the delete, maintain,
 * read and upsert interfaces. The manager's factory resolves the connection string from the
 * container, so that registration has to exist.
 */
using Autofac;
using Zalvitec.CatalogManager.DataAccess.ConnectionStrings;

namespace Zalvitec.CatalogManager.DataAccess
{
    public class DataAccessModule : Module
    {
        private const string CatalogDB = "Catalog";
        private const string StageDB = "CatalogStage";
        
        private ContainerBuilder _builder;

        protected override void Load(ContainerBuilder builder)
        {
            // The helpers below read the builder from this field, so it must be set before they
            // run.
            _builder = builder;

            RegisterCatalogConnectionString();
            RegisterDataManager();
        }

        private void RegisterDataManager()
        {
            // The factory runs on first resolve; SingleInstance then hands that same manager to
            // every resolve of any of the four interfaces.
            _builder.Register<CatalogDataManager>((ctx) =>
            {
                CatalogDatabaseConnectionString connectionString = ctx.Resolve<CatalogDatabaseConnectionString>();
                return new CatalogDataManager(connectionString);
            })
                .As<IDeleteCatalogData>()
                .As<IMaintainCatalogData>()
                .As<IReadCatalogData>()
                .As<IUpsertCatalogData>()
                .SingleInstance();
        }

        private void RegisterCatalogConnectionString()
        {
            CatalogDatabaseConnectionString connString = new CatalogDatabaseConnectionString();
            // Load runs here, during module load rather than per resolve, so the registered
            // instance keeps whatever state Load left for the container's lifetime.
            connString.Load();
            _builder.RegisterInstance<CatalogDatabaseConnectionString>(connString);
        }
    }
}
