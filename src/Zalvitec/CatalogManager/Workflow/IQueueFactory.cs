/*
 * Declares a factory that creates a named queue whose items are workflow manifests of a chosen
 * type.
 */
using Autofac;
using Zalvitec.CatalogManager.CoreLibrary.Collections;
using Zalvitec.CatalogManager.Workflow.Manifest;

namespace Zalvitec.CatalogManager.Workflow
{
    public interface IQueueFactory
    {
        IQueue<ManifestType> CreateWorkflowQueue<ManifestType>(string queueName)
                  where ManifestType : WorkflowManifest;
    }
}
