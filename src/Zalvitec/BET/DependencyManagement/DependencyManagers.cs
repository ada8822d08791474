/*
 * Caches dependency managers so callers share one per target instead of rebuilding them. The local
 * and physical managers are created lazily on first request and then reused. Remote managers are
 * kept in a dictionary keyed by host name. Every read and write of that dictionary holds
 * _managerLock. The general SSH lookup replaces a cached entry when the user, password or root
 * password differ from the request. The appliance lookup reuses whatever is cached for the host.
 * Construction is delegated to the injected factory.
 */
using System;
using System.Collections.Generic;
using Zalvitec.BET.DependencyManagement;
using Zalvitec.BET.Interfaces;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Logging;
using Zalvitec.Shell.Commands.Unix;
using Zalvitec.Shell.DependencyManagement;

namespace Zalvitec.BET.DependencyManagement
{
    public class DependencyManagers : MarshalByRefObject, IDependencyManagers
    {
        private IDependencyManager _localManager;
        private IDependencyManager _physicalManager;
        /// <summary>
        /// Keyed only by host, so the general and appliance lookups share entries: whichever path
        /// caches a host first decides the manager type the other path gets back.
        /// </summary>
        private readonly IDictionary<string, IDependencyManager> _managers;
        private readonly IDependencyManagerFactory _factory;
        private readonly object _managerLock = new object();

        public DependencyManagers(IDependencyManagerFactory factory)
        {
            _managers = new Dictionary<string, IDependencyManager>();
            _factory = factory;
        }

        public IDependencyManager GetLocalDependencyManager()
        {
            if (_localManager == null)
                _localManager = _factory.CreateDependencyManager();

            return _localManager;
        }

        public IDependencyManager GetPhysicalDependencyManager()
        {
            if (_physicalManager == null)
                _physicalManager = _factory.CreatePhysicalDependencyManager();

            return _physicalManager;
        }

        public IDependencyManager GetDependencyManager(IHostSshCredentials credentials)
        {
            SshShellCommandContext ctx = new SshShellCommandContext(credentials.Host,
                                                                    credentials.SshCredentials.User,
                                                                    credentials.SshCredentials.Password,
                                                                    credentials.SshCredentials.RootPassword,
                                                                    credentials.SshCredentials.Port );
            // Copies host, user, password, root password and port out of the credentials, then
            // defers to the context overload so caching works the same for both entry points.
            return GetDependencyManager( ctx );
        }

        public IDependencyManager GetDependencyManager(SshShellCommandContext ctx)
        {
            IDependencyManager manager;
            bool tryGetValue;
            lock (_managerLock)
            {
                tryGetValue = _managers.TryGetValue(ctx.Host, out manager);
                // PasswordHasChanged removes the stale entry itself, so the Add below does not
                // throw for a key that already exists. A changed port alone does not trigger a
                // rebuild, because only user and both passwords are compared.
                if ( !tryGetValue || PasswordHasChanged( manager, ctx ) )
                {
                    manager = _factory.CreateDependencyManager(ctx);
                    _managers.Add(ctx.Host, manager);
                }
            }

            return manager;
        }

        private bool PasswordHasChanged( IDependencyManager depMgr, SshShellCommandContext ctx )
        {
            bool result = false;
            // Compares against the context held by the cached manager, so the cached value is
            // expected to be a UnixHostDependencyManager.
            UnixHostDependencyManager umgr = (UnixHostDependencyManager)depMgr;
            if( umgr.Context.RootPassword != ctx.RootPassword
                || umgr.Context.User != ctx.User
                || umgr.Context.Password != ctx.Password )
            {
                // remove the stale entry so we do not hit a password not found issue
                result = true;
                // Called from inside the lock already held by GetDependencyManager; C# locks are
                // re-entrant on the same thread, so this nested lock does not deadlock.
                lock( _managerLock )
                {
                    _managers.Remove( ctx.Host );
                }
            }

            return result;
        }

        public IDependencyManager GetVirtualApplianceDependencyManager(IHostSshCredentials credentials)
        {
            SshShellCommandContext ctx = new SshShellCommandContext(credentials.Host,
                                                                    credentials.SshCredentials.User,
                                                                    credentials.SshCredentials.Password,
                                                                    credentials.SshCredentials.RootPassword,
                                                                    credentials.SshCredentials.Port);
            IDependencyManager manager;
            lock (_managerLock)
            {
                // No credential comparison here: a cached entry for the host is returned as-is
                // even if its passwords are out of date.
                if (!_managers.TryGetValue(ctx.Host, out manager))
                {
                    manager = _factory.CreateVirtualApplianceDependencyManager(ctx);
                    _managers.Add(ctx.Host, manager);
                }
            }

            return manager;
        }

        /// <summary>
        /// Returning null gives this remoting object an infinite lease, so the cache is not
        /// collected while remote callers still hold it.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
