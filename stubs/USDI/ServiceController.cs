// Stand-in for this machine's service list as the file-level restore window reads it (System.ServiceProcess's
// ServiceController, which Mono does not implement here): it lists the USDI disk image service stand-in, running.
using System.ServiceProcess;

namespace Zalvitec.ixleVan.Client.FileLevelRestoreModule.WorkItems
{
    internal class ServiceController
    {
        public string ServiceName { get; private set; }

        public ServiceControllerStatus Status { get; private set; }

        public static ServiceController[] GetServices()
        {
            return new[] { new ServiceController { ServiceName = Usdi.DiskImageService.ServiceName, Status = ServiceControllerStatus.Running } };
        }
    }
}
