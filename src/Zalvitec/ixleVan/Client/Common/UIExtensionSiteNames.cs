/*
 * Gives shared string keys for UI extension sites and registered UI items, so the code that
 * registers an item and the code that looks it up use the same text. For example,
 * SwitchSelectedGroup fetches the explorer bar by MAIN_EXPLORER_BAR.
 */
namespace Zalvitec.ixleVan.Client.Common
{
    public class UIExtensionSiteNames
    {
        /// <summary>
        /// These are static readonly rather than const, so other assemblies read the value at run
        /// time instead of compiling in a copy.
        /// </summary>
        public static readonly string MAIN_MENU = "MainMenu";
        public static readonly string MAIN_TOOLSTRIP = "MainToolStrip";

        public static readonly string MAIN_TOOLBAR_MANAGER = "MainToolBarManager";
        public static readonly string MAIN_TOOL_BAR = "MainToolbar";

        public static readonly string MAIN_MENU_VIEW = "MainMenuView";

        public static readonly string JOB_ADVANCED_WIZARD_REPOSITORY_BUTTON_PANEL = "JobWizardRepositoryButtonPanel";

        public static readonly string INVENTORY_DIRECTORY_TREE = "InventoryDirectoryTree";

        public static readonly string MAIN_EXPLORER_BAR = "MainExplorerBar";

        public static readonly string CONFIG_OPTIONS_TREE = "ConfigOptionsTree";
    }
}
