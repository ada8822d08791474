/*
 * Forwards restore-disk operations to the remote IRestoreDiskProvider through a .NET Remoting
 * proxy created once in the constructor. Connect returns a RestoreDiskConnectionDTO for an IP
 * address, which is the argument type GetDiskMap and InjectPackages take. Remote exceptions pass
 * through to the caller unchanged.
 */
using System;
using Gurock.SmartInspect;
using Zalvitec.Common;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;

namespace ixleVan.API.Services.Restore
{
    internal class RemotedRestoreDiskServiceProxy : IRestoreDiskProvider
    {
        private readonly IRestoreDiskProvider remoteService;

        public RemotedRestoreDiskServiceProxy()
        {
            // try/finally keeps the SmartInspect enter and leave calls paired if the proxy lookup
            // or cast throws.
            try
            {
                SiAuto.Main.EnterMethod("RemotedRestoreDiskServiceProxy");

                SiAuto.Main.LogDebug("Getting Remote Disk Provider Service Instance.");
                var type = typeof(IRestoreDiskProvider);
                remoteService = (IRestoreDiskProvider)Activator.GetObject(type, LocalSettings.ServiceLocation + URICreator.GetURI(type));
                SiAuto.Main.LogDebug("OK.");
            }
            finally
            {
                SiAuto.Main.LeaveMethod("RemotedRestoreDiskServiceProxy");
            }
        }
        public RestoreDiskConnectionDTO Connect(string ipAddress)
        {
            return remoteService.Connect(ipAddress);
        }

        public PhysicalDiskMapDTO GetDiskMap(RestoreDiskConnectionDTO connection)
        {
            return remoteService.GetDiskMap(connection);
        }

        public void InjectPackages(RestoreDiskConnectionDTO connection)
        {
            remoteService.InjectPackages(connection);
        }
    }
}
