/*
 * Holds the string identifiers of the wizard's workspaces, where views are shown for repository
 * lists, repository details, e-mail addresses and mail servers.
 */
namespace Zalvitec.ixleVan.Client.StartupWizardModule.Common.Constants
{
    class WorkspaceNames
    {
        public static readonly string WORKSPACE_ID_REPOSITORY_LIST = "repositoryListWorkspace";
        public static readonly string WORKSPACE_ID_REPOSITORY_DETAILS = "SWrepositoryDetailWorkspace";
        public static readonly string WORKSPACE_ID_EMAIL_ADDRESS = "emailAddressWorkspace";
        public static readonly string WORKSPACE_ID_MAIL_SERVER = "mailServerWorkspace";
    }
}
