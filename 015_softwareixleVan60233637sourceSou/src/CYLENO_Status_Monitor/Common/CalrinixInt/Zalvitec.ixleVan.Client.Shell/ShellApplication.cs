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
