/*
 * Holds the string key naming the address-book workspace.
 */
namespace Zalvitec.ixleVan.Client.ReportWizardModule.Common.Constants
{
    public class WorkspaceNames
    {
        public static readonly string WORKSPACE_ID_ADDRESS_BOOK = "addressBookWorkspace";

    }
}
