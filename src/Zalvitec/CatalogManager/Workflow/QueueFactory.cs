/*
 * Creates persistent workflow queues. Each call resolves the catalog database connection string
 * from the Autofac component context, builds a QueueBacking for the named queue, and wraps it in a
 * PersistentQueue typed to the requested manifest type.
 */
using Autofac;
using Zalvitec.CatalogManager.CoreLibrary.Collections;
using Zalvitec.CatalogManager.DataAccess;
using Zalvitec.CatalogManager.DataAccess.ConnectionStrings;
using Zalvitec.CatalogManager.Workflow.Manifest;

namespace Zalvitec.CatalogManager.Workflow
{
    public class QueueFactory : IQueueFactory
    {
        IComponentContext _ctx;
        public QueueFactory(IComponentContext ctx)
        {
            this._ctx = ctx;
        }
        public IQueue<ManifestType> CreateWorkflowQueue<ManifestType>(string queueName) where ManifestType : WorkflowManifest
        {
            
            var cstr = this._ctx.Resolve<CatalogDatabaseConnectionString>();
            var backing = new QueueBacking<ManifestType>(cstr, queueName);

            return new PersistentQueue<ManifestType>(backing);
        }
    }
}
