/*
 * Holds workspace name strings for the main shell, the inventory list and dialogs, kept as static
 * read-only fields rather than constants.
 */
namespace Zalvitec.ixleVan.Client.VirtualAppliance.Common
{
    internal class WorkSpaceNames
    {
        public WorkSpaceNames() { }

        public static readonly string MAIN_SHELL_WORKSPACE = "mainWorkspace";

        public static readonly string WORKSPACE_ID_INVENTORY_LIST = "inventoryListWorkspace";

        public static readonly string DIALOG_WORKSPACE = "dialogWorkspace";
    }
}
