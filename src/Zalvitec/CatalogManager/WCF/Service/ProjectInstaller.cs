/*
 * Registers the catalog service with Windows at install time; RunInstaller lets install tools find
 * this class, whose constructor adds a process installer and an automatically started service
 * installer.
 */
using System.Configuration.Install;

namespace Zalvitec.CatalogManager.WCF.Service
{
    using System.ComponentModel;
    using System.ServiceProcess;

    [RunInstaller(true)]
    public class ProjectInstaller : Installer
    {
        // Private Components
        private ServiceProcessInstaller process = null;
        private ServiceInstaller service = null;

        public ProjectInstaller()
        {
            process = new ServiceProcessInstaller();
            process.Account = ServiceAccount.LocalSystem;

            service = new ServiceInstaller();
            service.StartType = ServiceStartMode.Automatic;
            // Same name the CatalogWindowsService constructor assigns to ServiceName.
            service.ServiceName = "Fabrikam Catalog Service";

            this.Installers.Add(process);
            this.Installers.Add(service);
        }
    }
}
