/*
 * Passes IRestoreDiskProvider calls through a Remoting proxy built from the configured service
 * location and the provider's URI, returning remote results unchanged.
 */
using System;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.Common;
using Zalvitec.ixleVan.Facade;

namespace Zalvitec.ixleVan.Client.Common.Services
{
    public class RestoreDiskService : IRestoreDiskProvider, IDisposable
    {
        private IRestoreDiskProvider _remoteRestoreDiskService;

        public RestoreDiskService()
        {
            Type provider = typeof(IRestoreDiskProvider);           

            _remoteRestoreDiskService = (IRestoreDiskProvider) Activator.GetObject(provider,
                LocalSettings.ServiceLocation + URICreator.GetURI(provider)); 
        }

        public void Dispose()
        {
            //ensure we clear the connection gracefully
            _remoteRestoreDiskService = null;
        }

        public RestoreDiskConnectionDTO Connect(string ipAddres)
        {
            return _remoteRestoreDiskService.Connect(ipAddres);
        }

        /// <summary>
        /// Takes a RestoreDiskConnectionDTO like the one Connect returns; InjectPackages accepts
        /// the same object.
        /// </summary>
        public PhysicalDiskMapDTO GetDiskMap(RestoreDiskConnectionDTO connection)
        {
            return _remoteRestoreDiskService.GetDiskMap(connection);
        }
       
        public void InjectPackages(RestoreDiskConnectionDTO connection)
        {
            _remoteRestoreDiskService.InjectPackages(connection);
        }
   }
}
