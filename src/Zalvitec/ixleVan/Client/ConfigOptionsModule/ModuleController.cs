/*
 * Adds a Tools popup with an Options command to the shell's main menu and then starts the options
 * work item. When the AddConfigOptionsWorkItem event arrives, it adds the general options work
 * item under the event's parent. It then publishes AddNodesToOptionsTree globally with the options
 * tree site name, so that subscribers can add their nodes there.
 */
using System;
using System.Windows.Forms;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;

using Infragistics.Practices.CompositeUI.WinForms;

using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.EventArguments;
using Zalvitec.ixleVan.Client.ConfigOptionsModule.Constants;
using Zalvitec.ixleVan.Client.ConfigOptionsModule.WorkItems;
using Infragistics.Win.UltraWinToolbars;

namespace Zalvitec.ixleVan.Client.ConfigOptionsModule
{
    class ModuleController : WorkItemController
    {
        #region Module Specific Overrides
        public override void Run()
        {
            ExtendUI();
            // Adds a child work item, driven by OptionsWorkItemController, under this module's
            // work item, after the menu has been extended.
            WorkItem.WorkItems.AddNew<ControlledWorkItem<OptionsWorkItemController>>();
        }
        #endregion
        
        private void ExtendUI()
        {
            PopupMenuTool ToolsPopUpMenu = new PopupMenuTool("ToolsPopUpMenu");
            ToolsPopUpMenu.SharedProps.Caption = ixleVanCommonStrings.Tools;
            ToolsPopUpMenu.SharedProps.Shortcut = Shortcut.None;

            UltraToolbarsManagerWorkspace workspace = WorkItem.RootWorkItem.Workspaces[WorkspaceNames.ToolbarMainWorkspace] as UltraToolbarsManagerWorkspace;

            // If the main menu site already reports this popup, the Options button goes into the
            // new popup's Tools collection without adding the popup to the site. Otherwise the
            // popup is added to the site first.
            if (WorkItem.RootWorkItem.UIExtensionSites[UIExtensionSiteNames.MAIN_MENU].Contains(ToolsPopUpMenu))
            {
                // When the toolbar workspace is missing or is not an
                // UltraToolbarsManagerWorkspace, the popup still exists but gets no Options
                // button.
                if (workspace != null)
                {
                    UIHelper.AddPopupButtonTool(workspace.Tools, ToolsPopUpMenu.Tools, WorkItem.RootWorkItem, ixleVanCommonStrings.AmpOptions,
                        CommandNames.SHOW_CONFIG_OPTIONS_DIALOG, Shortcut.None, null, 100);
                }
            }
            else
            {
                // The popup instance returned by Add is the one used from here on, so the button
                // is attached to that instance.
                ToolsPopUpMenu = WorkItem.RootWorkItem.UIExtensionSites[UIExtensionSiteNames.MAIN_MENU].Add(ToolsPopUpMenu);

                if (workspace != null)
                {
                    UIHelper.AddPopupButtonTool(workspace.Tools, ToolsPopUpMenu.Tools, WorkItem.RootWorkItem, ixleVanCommonStrings.AmpOptions,
                        CommandNames.SHOW_CONFIG_OPTIONS_DIALOG, Shortcut.None, null, 100);
                }
            }
        }

        /// <summary>
        /// Adds options work item controller (options tree)
        /// </summary>
        [EventSubscription("AddConfigOptionsWorkItem")]
        public void OnAddingOptionsWorkItem(object sender, WorkItemEventArgs e)
        {
            // The general options work item is created before the event is raised, so it is
            // already in the parent when subscribers respond.
            e.ParentWorkItem.WorkItems.AddNew<ControlledWorkItem<GeneralWorkItemController>>();

            // The null check skips raising the event when there are no subscribers. The payload is
            // the site name where handlers should add their tree nodes.
            if (AddNodesToOptionsTree != null)
                AddNodesToOptionsTree(this, new DataEventArgs<string>(UIExtensionSiteNames.CONFIG_OPTIONS_TREE));
        }

        /// <summary>
        /// With global scope, subscribers in any work item receive this event.
        /// </summary>
        [EventPublication("AddNodesToOptionsTree", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<string>> AddNodesToOptionsTree;
    }
}
