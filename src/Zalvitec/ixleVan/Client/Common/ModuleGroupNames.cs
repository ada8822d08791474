/*
 * Holds string keys naming the repositories, jobs, inventory and reports module groups.
 */
namespace Zalvitec.ixleVan.Client.Common
{
    public class ModuleGroupNames
    {
        public const string GROUP_KEY_REPOSITORIES = "Repositories";
        public const string GROUP_KEY_MYJOBS = "MyJobs";
        public const string GROUP_INVENTORY = "Inventory";

        public const string GROUP_REPORT_VIEW = "My Reports";

        
    }
}
