/*
 * Holds the names of the job module's main toolbar and job list view extension sites.
 */
namespace Zalvitec.ixleVan.Client.JobModule.Constants
{
    public abstract class UIExtensionSites
    {
        public const string JOB_MODULE_MAIN_TOOLBAR = "JobModule.MainToolbar";
        public const string JOB_MODULE_JOB_LIST_VIEW = "JobModule.JobListView";
    }
}
