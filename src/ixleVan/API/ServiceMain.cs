using System.ComponentModel;
using System.ServiceModel;
using System.ServiceProcess;
using ixleVan.API.Services;
using Gurock.SmartInspect;

namespace ixleVan.API
{
    public class ServiceMain : System.ServiceProcess.ServiceBase
    {
        /// <summary>
        /// Static, so each process holds one reference per host; a second call to startServiceHost
        /// replaces them.
        /// </summary>
        private static ServiceHost serviceHost;
        private static ServiceHost apiHost;

        public ServiceMain()
        {
            // This call is required by the Windows.Forms Component Designer.
            InitializeComponent();
        }

        private IContainer components = null;

        /// <summary>
        /// When implemented in a derived class, executes when a Start command is sent to the service by the Service Control Manager (SCM) or when the operating system starts (for a service that starts automatically). Specifies actions to take when the service starts.
        /// </summary>
        /// <param name="args">Data passed by the start command.</param>
        protected override void OnStart(string[] args)
        {
            SiAuto.Main.LogMessage("Starting Service Host.");
            startServiceHost();
        }

        protected override void OnStop()
        {
            SiAuto.Main.LogMessage("Stopping Services.");
        }

        /// <summary>
        /// Both hosts take their endpoints from the application configuration, since no base
        /// addresses are passed. If either Open throws, the exception leaves OnStart and the SCM
        /// marks the start as failed; a host opened earlier stays open.
        /// </summary>
        private static void startServiceHost()
        {
            serviceHost = new ServiceHost(typeof(VAPIHost));
            serviceHost.Open();

            apiHost = new ServiceHost(typeof(VApiService));
            apiHost.Open();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ServiceName = "vAPIService";
        }
        #endregion

    }
}
