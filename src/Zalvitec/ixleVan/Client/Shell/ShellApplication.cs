using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.CompositeUI.WinForms;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Service;

namespace Zalvitec.ixleVan.Client.Shell
{
    /// <summary>
    /// The client's CAB application: the root work item, the connection to the ixleVan service, the shell (ShellForm)
    /// with its services, and the modules.
    /// </summary>
    public class ShellApplication : FormShellApplication<WorkItem, ShellForm>
    {
        /// <summary>
        /// The modules the client loads (their ModuleInit classes), in the order given (dependencies first).
        /// </summary>
        public static readonly Type[] Modules = new Type[]
        {
            typeof(Zalvitec.ixleVan.Client.RepositoryModule.RepositoryModuleInit),
            typeof(Zalvitec.ixleVan.Client.InventoryModule.InventoryDirectoryInit),
            typeof(Zalvitec.ixleVan.Client.VirtualAppliance.VirtualApplianceModuleInit),
            typeof(Zalvitec.ixleVan.Client.LicensingModule.LicensingModuleInit),
            typeof(Zalvitec.ixleVan.Client.StartupWizardModule.StartupWizardModuleInit),
            typeof(Zalvitec.ixleVan.Client.MyJobsModule.JobViewModuleInit),
            typeof(Zalvitec.ixleVan.Client.JobModule.JobModuleInit),
            typeof(Zalvitec.ixleVan.Client.CatalogModule.CatalogModuleInit),
            typeof(Zalvitec.ixleVan.Client.FileLevelRestoreModule.FileLevelRestoreModuleInit),
            typeof(Zalvitec.ixleVan.Client.ReportViewModule.ReportViewModuleInit),
            typeof(Zalvitec.ixleVan.Client.JobWizardModule.JobWizardModuleInit),
            typeof(Zalvitec.ixleVan.Client.ConfigOptionsModule.OptionsInit)
        };

        protected override void AddServices()
        {
            base.AddServices();
            RootWorkItem.Services.Add<IModuleEnumerator>(new TypeListModuleEnumerator(Modules));

            // The service's notifications come in through the callback and go out as global events.
            RootWorkItem.Services.Add<ClientCallBack>(ClientCallBack.Get());
            ServiceManager.Get().Start();
            try
            {
                ServiceManager.Get().RegisterClient(ClientCallBack.Get());
            }
            catch (Exception ex)
            {
                // The shell still opens; its calls to the service fail until the service runs.
                Logger.Get().WriteError("Unable to register the client with the ixleVan service at {0}: {1}", LocalSettings.ServiceLocation, ex.Message);
            }
        }

        protected override void AfterShellCreated()
        {
            base.AfterShellCreated();
            Shell.AddServices();
            // the modules add their groups (views) to the shell's explorer bar through this site
            RootWorkItem.UIExtensionSites.RegisterSite(UIExtensionSiteNames.MAIN_EXPLORER_BAR,
                new Zalvitec.ixleVan.Client.Common.CustomUIExtentionSites.OutlookExplorerBarUIAdapter(Shell.MainExplorerBar));
            // and their menus (Tools) to the shell's main menu bar
            RootWorkItem.UIExtensionSites.RegisterSite(UIExtensionSiteNames.MAIN_MENU, new MainMenuUIAdapter(Shell.MainToolBarManager, Shell.MainMenu));
        }

        /// <summary>Adds a menu (tool) to the main menu bar; a menu whose key is there already is shared.</summary>
        private class MainMenuUIAdapter : Microsoft.Practices.CompositeUI.UIElements.UIElementAdapter<Infragistics.Win.UltraWinToolbars.ToolBase>
        {
            private readonly Infragistics.Win.UltraWinToolbars.UltraToolbarsManager _manager;
            private readonly Infragistics.Win.UltraWinToolbars.UltraToolbar _menu;

            public MainMenuUIAdapter(Infragistics.Win.UltraWinToolbars.UltraToolbarsManager manager, Infragistics.Win.UltraWinToolbars.UltraToolbar menu)
            {
                _manager = manager;
                _menu = menu;
            }

            protected override Infragistics.Win.UltraWinToolbars.ToolBase Add(Infragistics.Win.UltraWinToolbars.ToolBase tool)
            {
                if (_manager.Tools.Exists(tool.Key))
                    return _manager.Tools[tool.Key];
                _manager.Tools.Add(tool);
                _menu.Tools.AddTool(tool.Key);
                return tool;
            }

            protected override void Remove(Infragistics.Win.UltraWinToolbars.ToolBase tool)
            {
                _menu.Tools.Remove(tool.Key);
            }
        }

        protected override void Start()
        {
            // The modules' work items are in: the shell finishes its start when it loads.
            Shell.Load += Shell.AllWorkItemsLoaded;

            // The shell is shown from the message loop (as .NET raises Shown), so that an error in its Load or Shown
            // handlers (a call to a service that is not running) goes to Application.ThreadException and the shell
            // stays open; Mono raises them inside Show itself.
            IntPtr handle = Shell.Handle;
            Shell.FormClosed += delegate { Application.ExitThread(); };
            Shell.BeginInvoke(new MethodInvoker(Shell.Show));
            Application.Run();
        }
    }
}
