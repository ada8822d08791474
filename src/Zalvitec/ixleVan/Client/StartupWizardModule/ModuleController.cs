/*
 * Adds a Startup Wizard entry to the shell and runs the wizard on request. Run calls ExtendUI,
 * which puts a Tools popup on the main menu and, when the toolbar workspace exists, adds a button
 * bound to the RUN_STARTUP_WIZARD command. That command and the FirstTimeRun event both call
 * RunStartupWizard. It builds and runs the wizard module work item and makes sure its
 * initialization service exists with the welcome screen turned off. It then shows the wizard form
 * modally and disposes the work item when the dialog closes.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.ServiceInterfaces;
using Zalvitec.ixleVan.Client.StartupWizardModule.Services;
using Zalvitec.ixleVan.Localization.Properties;
using Infragistics.Practices.CompositeUI.WinForms;

namespace  Zalvitec.ixleVan.Client.StartupWizardModule
{
    internal class ModuleController : WorkItemController
    {
        #region < WorkItemController Members > 

        public override void Run()
        {
            ExtendUI();
        }
        #endregion < WorkItemController Members > 

        #region < Private Methods > 

        private void RunStartupWizard(object owner)
        {
            // The key is looked up in this controller's own child work items, separate from the
            // root-level item that StartupWizardModuleInit keeps under the same name.
            StartupWizardModuleWorkItem item = WorkItem.WorkItems.Get<StartupWizardModuleWorkItem>(ModuleNames.STARTUPWIZARD_MODULE);

            if (item == null)
            {
                item = WorkItem.WorkItems.AddNew<StartupWizardModuleWorkItem>(ModuleNames.STARTUPWIZARD_MODULE);
            }

            //First of all run the module wich contains all dependencies needed to start the shell.
            item.Run();

            // Null if nothing is registered under that name or the item is not a Form; then no
            // dialog appears, but the work item is still disposed.
            Form mw = item.Items[WorkspaceNames.StartupWizardModuleWorkSpace] as Form;

            IStartupWizardInitializationService startupWizardInitializationService =
                item.Services.Get<IStartupWizardInitializationService>();

            if (startupWizardInitializationService == null)
            {
                startupWizardInitializationService = item.Services.AddNew<StartupWizardInitializationService, IStartupWizardInitializationService>();
            }

            // Cleared before the dialog opens; the shell form's Shown handler also clears it.
            startupWizardInitializationService.ShowWelcomeScreen = false;

            if (mw != null)
            {
                // ShowDialog blocks until the wizard closes, so the Dispose below runs only after
                // the user is done.
                mw.ShowDialog();
            }

            item.Dispose();
        }

        private void ExtendUI()
        {
            //Create a new Popup menu.
            PopupMenuTool popupMenu = new PopupMenuTool("ToolsPopUpMenu");
            popupMenu.SharedProps.Caption = ixleVanCommonStrings.Tools;
            popupMenu.SharedProps.Shortcut = Shortcut.None;

            // Null when the root work item has no toolbars-manager workspace under that name, in
            // which case only the empty Tools popup is added.
            UltraToolbarsManagerWorkspace tbw = WorkItem.RootWorkItem.Workspaces[WorkspaceNames.ToolbarMainWorkspace]
                                            as UltraToolbarsManagerWorkspace;

            if (!WorkItem.RootWorkItem.UIExtensionSites[UIExtensionSiteNames.MAIN_MENU].Contains(popupMenu))
            {
                // Uses the instance returned by the extension site, so the button below is added
                // to the popup the site holds.
                popupMenu = WorkItem.RootWorkItem.UIExtensionSites[UIExtensionSiteNames.MAIN_MENU].Add(popupMenu);
            }

            if (tbw != null)
            {
                // The command name ties the button to the CommandHandler below, so clicking it
                // runs RunStartupWizard.
                UIHelper.AddPopupButtonTool(tbw.Tools,
                                                popupMenu.Tools,
                                                WorkItem,
                                                ixleVanCommonStrings.StartupWizard,
                                                Constants.CommandNames.RUN_STARTUP_WIZARD,
                                                Shortcut.None,
                                                null,
                                                20);
            }
        }
        #endregion < Private Methods > 

        #region < Commands Handlers > 

        [CommandHandler(Constants.CommandNames.RUN_STARTUP_WIZARD)]
        public void OpenStartupWizardTestCommandHandler(object sender, EventArgs e)
        {
            RunStartupWizard(null);
        }

        #endregion < Commands Handlers > 

        #region < Event Subscription > 

        /// <summary>
        /// ThreadOption.UserInterface makes the broker run this on the UI thread, which ShowDialog
        /// needs; the publisher is passed as the owner argument.
        /// </summary>
        [EventSubscription("Global::ixleVan//FirstTimeRun", ThreadOption.UserInterface)]
        public void OpenStartupWizardEventHandler(object sender, EventArgs e)
        {
            RunStartupWizard(sender);
        }

        #endregion < Event Subscription > 
    }
}
