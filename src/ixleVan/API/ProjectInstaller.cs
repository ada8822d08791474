/*
 * Registers the process with the service control manager as the vAPIService service, running under
 * LocalSystem.
 */
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace ixleVan.API
{
    /// <summary>
    /// RunInstaller(true) lets install tools find and run this installer.
    /// </summary>
    [RunInstaller(true)]
    public class ProjectInstaller : Installer
    {
        private IContainer components;
        private ServiceProcessInstaller spiMain;
        private ServiceInstaller siMain;

        public ProjectInstaller()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// ServiceName matches the name ServiceMain gives itself; LocalSystem needs no credentials,
        /// hence the null username and password.
        /// </summary>
        private void InitializeComponent()
        {
            spiMain = new System.ServiceProcess.ServiceProcessInstaller();
            siMain = new System.ServiceProcess.ServiceInstaller();
            // 
            // spiMain
            // 
            spiMain.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
            spiMain.Password = null;
            spiMain.Username = null;
            // 
            // siMain
            // 
            siMain.Description = "Northwind vAPI Service";
            siMain.DisplayName = "Northwind vAPI Service";
            siMain.ServiceName = "vAPIService";
            // 
            // ProjectInstaller
            // 
            Installers.AddRange(new System.Configuration.Install.Installer[] {
            this.spiMain,
            this.siMain});
        }
    }
}
