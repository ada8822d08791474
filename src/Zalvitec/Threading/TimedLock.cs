using System;
using System.Threading;

namespace Zalvitec.Threading
{
    //Purpose:  To automatically wrap a lock in the "using" scope.  A typical usage would be:
    //using (TimedLock.Lock(_lockObj))
    //{
    //    // critical section
    //}
    //This applies a proper locking timeout mechanism and will throw a LockTimeoutException if the lock cannot be gained in the alotted time

    /// <summary>  This struct is used as a base to acquire locks.
    /// TimedLock is an IDisposable (use with 'using') that is easy to use with 'using'  </summary>
    public struct TimedLock : IDisposable
    {
        private object _target;

        /// <summary> Lock the target object, optionally specifying lock timeout </summary>
        public static TimedLock Lock(object o)
        {
            return Lock(o, TimeSpan.FromSeconds(60));
        }

        public static TimedLock Lock(object o, TimeSpan timeout)
        {
            // If TryEnter fails, the exception leaves no lock held and no TimedLock is returned.
            TimedLock tl = new TimedLock(o);

            if (!Monitor.TryEnter(o, timeout))
                throw new LockTimeoutException();

            return tl;
        }

        private TimedLock(object o)
        {
            _target = o;
        }

        /// <summary>
        /// Exits unconditionally, so dispose exactly once, on the locking thread. Copies of this
        /// struct share the target. A default instance has a null target, and Monitor.Exit throws
        /// on null.
        /// </summary>
        public void Dispose()
        {
            Monitor.Exit(_target);
        }
    }
}
