using System;
using System.IO;
using System.Reflection;
using System.Security;
using Zalvitec.BET.Interfaces;
using Zalvitec.Core.Replication.Interfaces;

namespace Zalvitec.Core.Replication
{
    [Serializable]
    internal sealed class ReplicationInNewDomain : IReplicate, IDisposable
    {
        private AppDomain _replicaDomain;
        private IReplicate _replicator;

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        private void Dispose(bool disposing)
        {
            if (disposing && _replicaDomain != null)
            {
                AppDomain.Unload(_replicaDomain);
            }

            _replicaDomain = null;
        }

        ~ReplicationInNewDomain()
        {
            Dispose(false);
        }


        #region IReplicate Members

        public void ResumeTestFailover()
        {
            if (_replicator != null)
            {
                _replicator.ResumeTestFailover();
            }
        }

        public void Cancel()
        {
            // Try to cancel the in-process replicate anyway.  This will
            // do the best it can to cleanup what it has already done.
            if (_replicator != null)
            {
                _replicator.Cancel();
            }
        }

        public void Execute(
            IReplicationConfiguration config,
            IReplicationProgressNotifier notifier,
            IDependencyManagers dependencyManagers)
        {
            try
            {
                // Create remote domain for this thread.
                var domainInfo = new AppDomainSetup { ApplicationBase = AssemblyDirectory };
                _replicaDomain = AppDomain.CreateDomain(config.TaskName, null, domainInfo);

                // Obtain full assembly name and class name from type of this object.
                var assemblyStrongName = typeof(Replicate).Assembly.FullName;
                var agentProxyTypeName = typeof(Replicate).FullName;

                // Sanity check, this can't really happen.
                if (string.IsNullOrEmpty(assemblyStrongName))
                {
                    throw new NullReferenceException("Unable to retrieve the replication assemblies full name.");
                }

                // Create the agent object from the assembly location and class name.
                _replicator = (IReplicate)_replicaDomain.CreateInstanceAndUnwrap(assemblyStrongName, agentProxyTypeName);

                // And now just wrap our method call by forwarding to the newly created remote AppDomain.
                _replicator.Execute(config, notifier, dependencyManagers);
            }
            finally
            {
                config = null;
                if (_replicator != null)
                {
                    _replicator.Dispose();
                    _replicator = null;
                }
                if (notifier != null)
                {
                    notifier = null;
                }
            }
        }

        #endregion

        private static string AssemblyDirectory
        {
            get
            {
                var uri = Assembly.GetExecutingAssembly().CodeBase;
                var builder = new UriBuilder(uri);
                var path = Uri.UnescapeDataString(builder.Path);
                return Path.GetDirectoryName(path) + Path.DirectorySeparatorChar;
            }
        }

        public bool PerformFailover
        {
            get;
            set;
        }

        public bool SynchronizeBeforeFailover
        {
            get;
            set;
        }
    }
}
