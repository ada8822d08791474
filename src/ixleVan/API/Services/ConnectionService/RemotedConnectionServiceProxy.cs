/*
 * Client-side connection provider that forwards calls to a remote IConnectionProvider, reached
 * through .NET Remoting at LocalSettings.ServiceLocation plus the type's URI. Most members are
 * plain pass-throughs. SaveAsync instead turns the remote asynchronous save into a blocking call.
 * It registers ClientCallBack with the service manager, wires the EndAddAsync handler and starts
 * the remote save. It then waits on an AutoResetEvent, which the handler sets after storing the
 * result in asyncResults; a failed result becomes a ConnectionException.
 */
using System;
using System.Threading;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.Shell.Interfaces;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Service;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.Common;
using Gurock.SmartInspect;
using Ve = Zalvitec.ixleVan.Facade.Arguments;

namespace ixleVan.API.Services.ConnectionService
{
    internal class RemotedConnectionServiceProxy : IConnectionProvider
    {
        private readonly IConnectionProvider remoteService;
        /// <summary>
        /// Starts unsignalled; being auto-reset, each Set releases one WaitOne and resets, so one
        /// completion wakes one waiting save.
        /// </summary>
        private readonly AutoResetEvent asyncCompleted = new AutoResetEvent( false );

        /// <summary>
        /// Written by the completion handler just before the event is set; SaveAsync reads it right
        /// after its wait returns.
        /// </summary>
        private Ve.AsyncResultArgs asyncResults;

        public RemotedConnectionServiceProxy()
        {
            try
            {
                SiAuto.Main.EnterMethod( "RemotedConnectionServiceProxy" );
                SiAuto.Main.LogDebug( "Getting Remote Connection Service Instance." );

                Type connectionType = typeof( IConnectionProvider );

                // Activator.GetObject only builds a proxy for the URL; the service is first
                // contacted when a method is called, so an unreachable service shows up on a later
                // call, not here.
                remoteService = ( IConnectionProvider ) Activator.GetObject( connectionType,
                    LocalSettings.ServiceLocation + URICreator.GetURI( connectionType ) );

                SiAuto.Main.LogDebug( "OK." );
            }
            finally
            {
                SiAuto.Main.LeaveMethod( "RemotedConnectionServiceProxy" );
            }
        }

        private void RemotedConnectionServiceProxy_EndAddAsync( object sender, Ve.AsyncResultArgs e )
        {
            try
            {
                SiAuto.Main.EnterMethod( "RemotedConnectionServiceProxy_EndAddAsync" );
                // Stored before Set, so the thread released from WaitOne sees this result.
                asyncResults = e;
                SiAuto.Main.LogDebug( "Asynchronous operation completed. Releasing lock on this." );
                asyncCompleted.Set();
            }
            finally
            {
                SiAuto.Main.LeaveMethod( "RemotedConnectionServiceProxy_EndAddAsync" );
            }
        }

        #region IConnectionProvider Implementation

        public WebServiceConnectionDTO SearchForCredentials( string s )
        {
            return remoteService.SearchForCredentials( s );
        }

        public void SaveAsync( Ve.ConnectionDTOEventArgs args )
        {
            // Locking the instance lets one save at a time own the handler, the event and
            // asyncResults; a second caller waits until the first has its result.
            lock ( this )
            {
                try
                {
                    SiAuto.Main.LogDebug( "Adding connection to exs host, don't care about result..." );
                    // the service answers the client whose identifier the args carry: ClientCallBack's
                    ServiceManager.Get().RegisterClient( ClientCallBack.Get() );
                    // Subscribed before the remote call, so a completion that arrives quickly
                    // still reaches the handler.
                    ClientCallBack.Get().EndAddAsync +=
                        RemotedConnectionServiceProxy_EndAddAsync;

                    remoteService.SaveAsync( args );

                    // WaitOne with no timeout blocks until the handler runs and then returns true.
                    if ( asyncCompleted.WaitOne() )
                    {
                        SiAuto.Main.LogDebug( "By now we should have the result of the AddAsync operation, let's access it." );
                        // Only the Failed state throws, with the remote exception's message folded
                        // into the text; any other state returns normally.
                        if ( asyncResults.ResultState == Ve.AsyncResultArgs.ResultStates.Failed )
                        {
                            throw new ConnectionException( "Unable to add connection. Error: " + asyncResults.ResultException.Message );
                        }
                    }
                }
                finally
                {
                    SiAuto.Main.LogDebug( "Unwiring Operation Complete Event." );
                    // Removed in finally, even when a failure was thrown, so repeated saves don't
                    // leave extra handlers on ClientCallBack's event.
                    ClientCallBack.Get().EndAddAsync -=
                        RemotedConnectionServiceProxy_EndAddAsync;
                }
            }
        }

        public IAdapterFactory GetAdapterFactory()
        {
            return remoteService.GetAdapterFactory();
        }

        public void Remove( Ve.ConnectionDTOEventArgs args )
        {
            remoteService.Remove( args );
        }

        public WebServiceConnectionDTO[] GetAllVirtualConnections()
        {
            return remoteService.GetAllVirtualConnections();
        }

        public WebServiceConnectionDTO[] GetVirtualCenterConnections()
        {
            return remoteService.GetVirtualCenterConnections();
        }

        public WebServiceConnectionDTO[] GetHostConnections()
        {
            return remoteService.GetHostConnections();
        }

        public WebServiceConnectionDTO[] GetPhysicalConnections()
        {
            return remoteService.GetPhysicalConnections();
        }

        public WebServiceConnectionDTO GetConnection( Guid connectionId )
        {
            return remoteService.GetConnection( connectionId );
        }

        public WebServiceConnectionDTO GetVirtualCenterConnection( Guid connectionId )
        {
            return remoteService.GetVirtualCenterConnection( connectionId );
        }

        public WebServiceConnectionDTO GetHostConnection( Guid connectionId )
        {
            return remoteService.GetHostConnection( connectionId );
        }

        public HostConnectionDTO SearchForHostCredentials( string s )
        {
            return remoteService.SearchForHostCredentials( s );
        }

        public VcConnectionDTO SearchForVcCredentials( string s )
        {
            return remoteService.SearchForVcCredentials( s );
        }

        public HostConnectionDTO SearchForHostCredentialsByHostName( string hostName )
        {
            return remoteService.SearchForHostCredentialsByHostName( hostName );
        }

        public PhysicalMachineConnectionDTO SearchForPhysicalCredentials( string s )
        {
            return remoteService.SearchForPhysicalCredentials( s );
        }

        public void ValidateAsync( Ve.ConnectionDTOEventArgs args )
        {
            // This overload forwards with resolveShellAccount and openPorts both false.
            remoteService.ValidateAsync( args, false, false );
        }

        public void ValidateAsync( Ve.ConnectionDTOEventArgs args, bool resolveShellAccount, bool openPorts )
        {
            remoteService.ValidateAsync( args, resolveShellAccount, openPorts );
        }
        #endregion
    }
}
