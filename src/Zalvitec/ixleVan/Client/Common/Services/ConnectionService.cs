using System;
using Zalvitec.Common;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.Shell.Interfaces;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.ixleVan.Localization;

namespace Zalvitec.ixleVan.Client.Common.Services
{
    public class ConnectionService : IConnectionProvider, IDisposable
    {
        private IConnectionProvider _remoteConnectionService;

        public ConnectionService()
        {
            Type requestedType = typeof(IConnectionProvider);
            string serviceLocation = LocalSettings.ServiceLocation + URICreator.GetURI(requestedType);
            _remoteConnectionService = (IConnectionProvider)(Activator.GetObject(requestedType, serviceLocation));
        }

        public void Dispose()
        {
            _remoteConnectionService = null;
        }

        #region IConnectionsService Members

        public void SaveAsync(ConnectionDTOEventArgs e)
        {
            _remoteConnectionService.SaveAsync(e);

        }

        public void ValidateAsync(ConnectionDTOEventArgs e)
        {
            ValidateAsync(e, false, false);
        }

        public void ValidateAsync(ConnectionDTOEventArgs e, bool resolveShellAccount, bool openPorts)
        {
            _remoteConnectionService.ValidateAsync(e, resolveShellAccount, openPorts);
        }

        public IAdapterFactory GetAdapterFactory()
        {
            return _remoteConnectionService.GetAdapterFactory();
        }

        public void Remove(ConnectionDTOEventArgs e)
        {
            _remoteConnectionService.Remove(e);
        }


        #region Public Accessors

        /// <summary>
        /// Gets all virtual center connections in the system.
        /// </summary>
        /// <returns>Virtual center connections in the <see cref="WebServiceConnectionDTO"/>.</returns>
        public WebServiceConnectionDTO[] GetVirtualCenterConnections()
        {
            return _remoteConnectionService.GetVirtualCenterConnections();
        }

        /// <summary>
        /// Get's the host connections for the credentials.
        /// </summary>
        /// <returns></returns>
        public WebServiceConnectionDTO[] GetHostConnections()
        {
            return _remoteConnectionService.GetHostConnections();
        }

        /// <summary>
        /// Gets all physical machine connections in the system.
        /// </summary>
        /// <returns>Physical connections in the <see cref="WebServiceConnectionDTO"/> format.</returns>
        public WebServiceConnectionDTO[] GetPhysicalConnections()
        {
            return _remoteConnectionService.GetPhysicalConnections();
        }

        /// <summary>
        /// Gets all virtual connections in the system.
        /// </summary>
        /// <returns>Virtual connections in the <see cref="WebServiceConnectionDTO"/> format.</returns>
        public WebServiceConnectionDTO[] GetAllVirtualConnections()
        {
            return _remoteConnectionService.GetAllVirtualConnections();

        }

        /// <summary>
        /// Returns a virtual center connection in the <see cref="WebServiceConnectionDTO"/> format based on the unique id.
        /// </summary>
        /// <param name="connectionId">Unique id of the virtual center to return.</param>
        /// <returns>Virtual center connection in the <see cref="WebServiceConnectionDTO"/> format.</returns>
        public WebServiceConnectionDTO GetVirtualCenterConnection(Guid connectionId)
        {
            return _remoteConnectionService.GetVirtualCenterConnection(connectionId);
        }

        /// <summary>
        /// Returns a host connection based on the given unique identifier.
        /// </summary>
        /// <param name="connectionId">Unique identifier of the host to return.</param>
        /// <returns>Host connection in the <see cref="WebServiceConnectionDTO"/> format.</returns>
        public WebServiceConnectionDTO GetHostConnection(Guid connectionId)
        {
            return _remoteConnectionService.GetHostConnection(connectionId);
        }

        /// <summary>
        /// Gets a connection in the system based on the given unique identifier.
        /// </summary>
        /// <param name="connectionId">Unique identifier of the connection to return.</param>
        /// <returns>Connection in the <see cref="WebServiceConnectionDTO"/> format.</returns>
        public WebServiceConnectionDTO GetConnection(Guid connectionId)
        {
            return _remoteConnectionService.GetConnection(connectionId);
        }

        /// <summary>
        /// Returns credentials in the system based on the hostname.
        /// </summary>
        /// <param name="hostName">Hostname to search for.</param>
        /// <returns>Credentials for given hostname.</returns>
        public WebServiceConnectionDTO SearchForCredentials(string hostName)
        {
            return _remoteConnectionService.SearchForCredentials(hostName);
        }

        public HostConnectionDTO SearchForHostCredentials(string hostName)
        {
            return _remoteConnectionService.SearchForHostCredentials(hostName);
        }

        public VcConnectionDTO SearchForVcCredentials(string s)
        {
            return _remoteConnectionService.SearchForVcCredentials(s);
        }

        public HostConnectionDTO SearchForHostCredentialsByHostName(string hostName)
        {
            return _remoteConnectionService.SearchForHostCredentialsByHostName(hostName);
        }

        public PhysicalMachineConnectionDTO SearchForPhysicalCredentials(string s)
        {
            return _remoteConnectionService.SearchForPhysicalCredentials(s);
        }

        #endregion
        #endregion
    }
}
