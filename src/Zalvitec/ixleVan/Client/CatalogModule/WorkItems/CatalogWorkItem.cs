/*
 * Adds two ways to open catalog search to the shell: a button in the "Repositories" toolbar group,
 * and an entry under a Tools popup on the main menu. When the work item starts running, ExtendUI
 * places the Tools popup on the main menu and adds the entry through the toolbar manager
 * workspace. The toolbar and menu names match the two command handlers. Each handler looks up the
 * search view by key and creates it only on first use.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Client.Common;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.Commands;
using Zalvitec.ixleVan.Client.CatalogModule.Views;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI;
using Infragistics.Win.UltraWinToolbars;
using Zalvitec.ixleVan.Client.CatalogModule.Properties;
using Infragistics.Practices.CompositeUI.WinForms;
using Zalvitec.ixleVan.Client.Common.ServiceInterfaces;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.CatalogModule.WorkItems
{
    using Resources = Zalvitec.ixleVan.Client.CatalogModule.Properties.Resources;
    public class CatalogWorkItem : WorkItem, IToolbarController
    {
        public List<TbButton> GetToolbarButtons(string group)
        {
            List<TbButton> buttons = new List<TbButton>();

            // Any other group name gets an empty list, never null.
            if (group == "Repositories")
            {
                TbButton catalogSearchButton = new TbButton(ixleVanCommonStrings.CatalogSearch, "CatalogSearchBrowseToolBar", Shortcut.None, Resources.Catalog16x16, true, TbButton.ButtonType.Button, 10);

                buttons.Add(catalogSearchButton);
            }

            return buttons;
        }

        protected override void OnRunStarted()
        {
            base.OnRunStarted();

            ExtendUI();
        }

        private void ExtendUI()
        {
            PopupMenuTool tool = new PopupMenuTool("ToolsPopUpMenu");
            tool.SharedProps.Caption = ixleVanCommonStrings.Tools;
            tool.SharedProps.Shortcut = Shortcut.None;

            UltraToolbarsManagerWorkspace ultraToolbarsManager = RootWorkItem.Workspaces[ixleVan.Client.Common.WorkspaceNames.ToolbarMainWorkspace] as UltraToolbarsManagerWorkspace;

            // The Tools popup is added only if the site does not already hold it. The tool
            // variable is then reassigned to what Add returns, so the menu entry goes into that
            // instance's Tools collection.
            if (!RootWorkItem.UIExtensionSites[UIExtensionSiteNames.MAIN_MENU].Contains(tool))
            {
                tool = RootWorkItem.UIExtensionSites[UIExtensionSiteNames.MAIN_MENU].Add<PopupMenuTool>(tool);
            }

            // If the workspace is missing or is not an UltraToolbarsManagerWorkspace, the as cast
            // gives null and the menu entry is never added.
            if (ultraToolbarsManager != null)
            {
                UIHelper.AddPopupButtonTool(ultraToolbarsManager.Tools, tool.Tools, this, ixleVanCommonStrings.AmpCatalogSearch, "CatalogSearchBrowseMenu", Shortcut.None, null, 10);
            }
        }

        [CommandHandler("CatalogSearchBrowseMenu")]
        public void LaunchCatalogDialogHandler(object sender, EventArgs e)
        {
            // Both entry points fetch the view stored under the same workspace key, so they show
            // one shared dialog instance. AddNew registers it under that key the first time.
            SearchBrowseView searchBrowseView = Items.Get<SearchBrowseView>(WorkspaceNames.CATALOG_SEARCH_WORKSPACE);
            
            if (searchBrowseView == null)
            {
                searchBrowseView = Items.AddNew<SearchBrowseView>(WorkspaceNames.CATALOG_SEARCH_WORKSPACE);
            }

            searchBrowseView.ShowDialog();
        }

        [CommandHandler("CatalogSearchBrowseToolBar")]
        public void LaunchCatalogDialogFromToolBarHandler(object sender, EventArgs e)
        {
            // This is the same lookup-or-create as the menu handler. Keep the two in step so both
            // open the same instance.
            SearchBrowseView searchBrowseView = Items.Get<SearchBrowseView>(WorkspaceNames.CATALOG_SEARCH_WORKSPACE);

            if (searchBrowseView == null)
            {
                searchBrowseView = Items.AddNew<SearchBrowseView>(WorkspaceNames.CATALOG_SEARCH_WORKSPACE);
            }

            searchBrowseView.ShowDialog();
        }
    }
}
