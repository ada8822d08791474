/*
 * String keys naming the client's docking, wizard, inventory and other workspaces, gathered in one
 * class so every user refers to the same text.
 */
using System;
namespace Zalvitec.ixleVan.Client.Common
{
    /// <summary>
    /// The class is not static but holds only static members, so no instance is needed.
    /// </summary>
    public class WorkspaceNames
    {

        public static readonly String DockMainWorkSpace = "dockMainWorkspace";
        public static readonly String InventoryDockMainWorkSpace = "inventoryDockMainWorkspace";
        public static readonly String DockMainWorkspaceManagementGroup = "dockMainWorkspaceLeftGroup";
        public static readonly String DockMainWorkspaceRightGroup = "dockMainWorkspaceRightGroup";
        public static readonly String ToolbarMainWorkspace = "toolbarMainWorkSpace";

        /// <summary>
        /// This and the other two const fields are compiled into the assemblies that use them,
        /// unlike the static readonly fields, which are read at run time. Changing a const value
        /// therefore needs those assemblies rebuilt.
        /// </summary>
        public const String CONFIG_OPTIONS_DETAIL_WORKSPACE = "detailsWorkspace";
        public static readonly String JobWizardModuleWorkSpace = "JobWizardModuleWorkSpace";
        public static readonly String StartupWizardModuleWorkSpace = "StartupWizardModuleWorkSpace";
        public static readonly String VADeploymentWizardModuleSpace = "VADeplyoymentWizardModuleSpace";
        public static readonly String ReportWizardModuleWorkSpace = "ReportWizardModuleWorkSpace";
        public static readonly String LegacyScheduledJobImportWizardModule = "LegacyScheduledJobImportWizardModule";
        public static readonly String BACKUPGROUP_INVENTORY_VIEW = "workspaceBackupGroupInventory";
        public static readonly String INVENTORY_TREE = "WSBackupGroupInvTree";
        public static readonly String CATALOG_SEARCH_WORKSPACE = "CatalogSearchWorkSpace";
        public static readonly string TEST_FAILOVER_VIEW = "TestFailoverWorkSpace";
        public const String ADDRESS_BOOK_WORKSPACE = "addressBookWorkspace";
        public const String REPOSITORY_WIZARD_VIEW = "SWrepositoryDetailWorkspace";
    }
}
