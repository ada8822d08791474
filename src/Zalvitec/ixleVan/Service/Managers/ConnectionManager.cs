/*
 * Exposes connection operations through IConnectionManager: saving, validating and removing
 * connections, getting an adapter factory, listing or fetching web-service connections by kind or
 * id, and searching for credentials. Every method forwards its arguments to the IConnectionService
 * given to the constructor and held by the Manager base class. It returns that service's result
 * unchanged, with no state, checks or exception handling of its own.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Service.Managers.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.Shell.Interfaces;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;

namespace Zalvitec.ixleVan.Service.Managers
{
    class ConnectionManager : Manager<IConnectionService, IConnectionProvider>, IConnectionManager
    {
        /// <summary>
        /// The constructor is internal, so only code in this assembly can create the manager. The
        /// service passed in goes to the base class, and every later call here reads it back
        /// through Service.
        /// </summary>
        internal ConnectionManager(IConnectionService connectionService) 
            : base(connectionService)
        {
        }

        /// <summary>
        /// Returns no value or task, so a caller cannot await the outcome through this method; it
        /// returns as soon as the service call returns.
        /// </summary>
        public void SaveAsync(ConnectionDTOEventArgs e)
        {
            this.Service.SaveAsync(e);
        }

        public void ValidateAsync(ConnectionDTOEventArgs e)
        {
            this.Service.ValidateAsync(e);
        }

        /// <summary>
        /// The shorter overload does not call this one with default flags. Each overload reaches
        /// its own service overload, so whatever the shorter form assumes for resolveShellAccount
        /// and openPorts is decided in the service.
        /// </summary>
        public void ValidateAsync(ConnectionDTOEventArgs e, bool resolveShellAccount, bool openPorts)
        {
            this.Service.ValidateAsync(e, resolveShellAccount, openPorts);
        }

        public IAdapterFactory GetAdapterFactory()
        {
            return this.Service.GetAdapterFactory();
        }

        public void Remove(ConnectionDTOEventArgs args)
        {
            this.Service.Remove(args);
        }

        public WebServiceConnectionDTO[] GetAllVirtualConnections()
        {
            return this.Service.GetAllVirtualConnections();
        }

        public WebServiceConnectionDTO[] GetVirtualCenterConnections()
        {
            return this.Service.GetVirtualCenterConnections();
        }

        public WebServiceConnectionDTO[] GetHostConnections()
        {
            return this.Service.GetHostConnections();
        }

        public WebServiceConnectionDTO[] GetPhysicalConnections()
        {
            return this.Service.GetPhysicalConnections();
        }

        public WebServiceConnectionDTO GetConnection(Guid connectionId)
        {
            return this.Service.GetConnection(connectionId);
        }

        public WebServiceConnectionDTO GetVirtualCenterConnection(Guid connectionId)
        {
            return this.Service.GetVirtualCenterConnection(connectionId);
        }

        public WebServiceConnectionDTO GetHostConnection(Guid connectionId)
        {
            return this.Service.GetHostConnection(connectionId);
        }

        /// <summary>
        /// The search string is passed on unchanged; any matching, trimming or case rules belong to
        /// the service, as do the same rules for the other credential searches below.
        /// </summary>
        public WebServiceConnectionDTO SearchForCredentials(string s)
        {
            return this.Service.SearchForCredentials(s);
        }

        public VcConnectionDTO SearchForVcCredentials(string s)
        {
            return this.Service.SearchForVcCredentials(s);
        }

        public HostConnectionDTO SearchForHostCredentials(string s)
        {
            return this.Service.SearchForHostCredentials(s);
        }

        public HostConnectionDTO SearchForHostCredentialsByHostName(string hostName)
        {
            return this.Service.SearchForHostCredentialsByHostName(hostName);
        }

        public PhysicalMachineConnectionDTO SearchForPhysicalCredentials(string s)
        {
            return this.Service.SearchForPhysicalCredentials(s);
        }
    }
}
