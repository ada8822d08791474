/*
 * Holds the string identifiers of the workspaces that host the job wizard's repository list,
 * inventory list, address book and failover settings views.
 */
namespace Zalvitec.ixleVan.Client.JobWizardModule.Common.Constants
{
    public class WorkspaceNames
    {
        public WorkspaceNames()
        {
        }

        public static readonly string WORKSPACE_ID_REPOSITORY_LIST = "repositoryListWorkspace";
        public static readonly string WORKSPACE_ID_INVENTORY_LIST = "inventoryListWorkspace";
        public static readonly string WORKSPACE_ID_ADDRESS_BOOK = "addressBookWorkspace";
        public static readonly string WORKSPACE_ID_FAILOVER_SETTINGS = "failoverSettingsWorkspace";
    }
}
