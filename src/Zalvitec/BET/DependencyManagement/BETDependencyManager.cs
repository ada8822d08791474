/*
 * Base for per-host managers that make sure a package's files are on a target before a command
 * runs. VerifyReadyToRunCommand holds one lock per instance, so concurrent callers for the same
 * host run one at a time. It injects tools only when the subclass reports them missing, then
 * injects utilities every time.
 */
using System;
using Zalvitec.BET.Interfaces;
using Zalvitec.Shell.DependencyManagement;

namespace Zalvitec.BET.DependencyManagement
{
    public abstract class BETDependencyManager : MarshalByRefObject, IDependencyManager
    {
        private readonly object _hostLock;

        protected BETDependencyManager(ExecutionContext executionContext)
        {
            ExecutionContext = executionContext;
            _hostLock = new object();
        }

        protected abstract void InjectTools(Package package);

        protected abstract bool FilesAlreadyPresent(Package package);

        protected abstract void InjectUtilities(Package package);

        public void VerifyReadyToRunCommand(Package package)
        {
            lock (_hostLock)
            {
                if (!FilesAlreadyPresent(package))
                {
                    InjectTools(package);
                }

                InjectUtilities(package);
            }
        }

        public ExecutionContext ExecutionContext { get; private set; }

        /// <summary>
        /// Returning null gives the remoting proxy an unlimited lease, so this object is not
        /// collected between calls from another application domain.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
