/*
 * Holds the name under which the startup common work item is registered.
 */
namespace Zalvitec.ixleVan.Client.ReportWizardModule.Startup.Constants
{
    class WorkItemNames
    {
        public const string STARTUP_COMMON_WORK_ITEMS = "startupCommonWorkItem";
    }
}
