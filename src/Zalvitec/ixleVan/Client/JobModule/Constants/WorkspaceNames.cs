/*
 * Holds the identifiers of the task list and task detail workspaces.
 */
namespace Zalvitec.ixleVan.Client.JobModule.Constants
{
    internal class WorkspaceNames
    {
        public const string TASK_LIST_VIEW_ID = "TaskListWorkspace";
        public const string TASK_DETAIL_VIEW_ID = "TaskDetailWorkspace";
    }
}
