/*
 * Contract to run, abort or roll back a workflow; Run and Rollback take a manifest and return a
 * bool.
 */
using Zalvitec.CatalogManager.Workflow.Manifest;
using Zalvitec.CatalogManager.Workflow.Modules;

namespace Zalvitec.CatalogManager.Workflow.Workflows
{
    public interface IWorkflow
    {
        bool Run(WorkflowManifest manifest);
        void Abort();
        bool Rollback(WorkflowManifest manifest);
    }
}
