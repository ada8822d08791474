/*
 * Contract that builds a workflow either from a given manifest or directly as a save, activate or
 * delete workflow.
 */
using Zalvitec.CatalogManager.Workflow.Manifest;

namespace Zalvitec.CatalogManager.Workflow.Workflows
{
    public interface IWorkflowFactory
    {
        IWorkflow CreateWorkflowFromManifest(WorkflowManifest manifest);
        IWorkflow CreateSaveWorkflow();
        IWorkflow CreateActivateWorkflow();
        IWorkflow CreateDeleteWorkflow();
    }
}
