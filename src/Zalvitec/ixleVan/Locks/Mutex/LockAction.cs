using System;
using Zalvitec.BET.vzlock;
using Zalvitec.Logging;
using Zalvitec.Server.VzLock;
using Zalvitec.Shell.Arguments;

namespace Zalvitec.ixleVan.Locks.Mutex
{
    /// <summary>
    /// Base for work on a Lock's contents: it opens the lock, parses its XML, passes the result to
    /// InternalApply and closes the lock once it has been opened.
    /// </summary>
    public abstract class LockAction : IDisposable
    {
        public delegate void LockOpenErrorEvent(object sender, ChannelErrorEventArgs e);

        private readonly Lock _lock;
        /// <summary>
        /// Occurs when [lock open error].
        /// </summary>
        public event LockOpenErrorEvent LockOpenError;

        /// <summary>
        /// Does the actual work of applying the action to the specified lock
        /// </summary>
        /// <param name="info">
        /// The information.
        /// </param>
        protected abstract void InternalApply(LockInfo info);

        /// <summary>
        /// LockErrorHandler.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Error Arguments.</param>
        private void LockErrorHandler(object sender, ChannelErrorEventArgs e)
        {
            // The handler is copied to a local so that an unsubscribe between the null check and
            // the call cannot leave a null delegate to invoke.
            var handler = LockOpenError;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LockAction"/> class.
        /// </summary>
        /// <param name="lockIn">The lock.</param>
        protected LockAction(Lock lockIn)
        {
            if (lockIn == null)
                throw new ArgumentNullException("lockIn");

            _lock = lockIn;
        }

        /// <summary>
        /// Opens the lock and applies the action to its current information
        /// </summary>
        /// <param name="force">
        /// The force.
        /// </param>
        public void Apply(TimeSpan force)
        {
            using (new Tracer())
            {
                try
                {
                    bool opened;
                    // The handler is attached before Open so that errors raised while opening are
                    // forwarded to LockOpenError.
                    _lock.LockError += LockErrorHandler;
                    _lock.Open(force, out opened);

                    try
                    {
                        // This stays null when the lock did not open or holds no content, so
                        // InternalApply must accept null.
                        LockInfo info = null;
                        if (opened)
                        {
                            var content = _lock.Read();
                            if (String.IsNullOrEmpty(content) == false)
                            {
                                info = LockInfo.CreateInstanceFromXml(content);
                            }
                        }

                        InternalApply(info);
                    }
                    finally
                    {
                        // Close runs before the handler is detached, so errors raised while
                        // closing still reach listeners.
                        _lock.Close();
                        _lock.LockError -= LockErrorHandler;
                    }
                }
                catch (LockBusyException e)
                {
                    Logger.Get().WriteMessage(string.Format("Failed to acquire lock because it is busy for {0} seconds", e.SecondsBusy));
                    // Open can throw before the inner finally is entered, so the handler is
                    // detached here as well; removing a handler that is not attached does nothing.
                    _lock.LockError -= LockErrorHandler;
                }

            }
        }


        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {

        }

        /// <summary>
        /// Disposes this instance.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
            Dispose(true);
        }

        ///<summary>
        ///Releases unmanaged resources and performs other cleanup operations before the
        ///<see cref="LockAction"/> is reclaimed by garbage collection.
        ///</summary>
        ~LockAction()
        {
            Dispose(false);
        }
    }
}
