/*
 * Takes the writer side of a ReaderWriterLock for the scope of a using block and undoes on Dispose
 * exactly what it did. A writer lock the thread already holds is left alone; a held reader lock is
 * upgraded and later downgraded back; otherwise a new writer lock is acquired and later released.
 * Dispose must run on the thread that built the instance, because ReaderWriterLock ownership is
 * per thread.
 */
using System;
using System.Threading;

namespace Zalvitec.Threading
{
    /// <summary>
    /// Helper class to exclusively block for writing
    /// </summary>
    public class WriterAutoLocker : IDisposable
    {
        /// <summary>
        /// Milliseconds, used for both the upgrade and the acquire.
        /// </summary>
        public const int DEFAULT_LOCK_TIMEOUT = 30000;

        private bool _wasFreed;
        /// <summary>
        /// False only when the writer lock was already held on entry; in that case Dispose releases
        /// nothing, and the outer holder keeps its lock.
        /// </summary>
        private bool _wasHeld;
        private bool _upgraded;
        private LockCookie _lockCookie;
        private readonly ReaderWriterLock _locker;
        private readonly int _lockTimeout;

        public WriterAutoLocker(ReaderWriterLock locker) : this(locker, DEFAULT_LOCK_TIMEOUT) {}

        public WriterAutoLocker(ReaderWriterLock locker, int lockTimeout)
        {
            _wasFreed = false;
            _locker = locker;
            _wasHeld = true;
            _upgraded = false;
            _lockCookie = new LockCookie();
            _lockTimeout = lockTimeout;

            if (_locker.IsWriterLockHeld)
            {
                _wasHeld = false;
                return;
            }

            if (_locker.IsReaderLockHeld)
            {
                _upgraded = true;
                // The cookie records the reader state given up, and DowngradeFromWriterLock uses
                // it to restore that reader lock.
                _lockCookie = locker.UpgradeToWriterLock(_lockTimeout);
            }
            else
            {
                _locker.AcquireWriterLock(_lockTimeout);
            }

            if (!_locker.IsWriterLockHeld)
                throw new ApplicationException("Can't acquire writer rights. Server overloaded or deadlock.");
        }

        public void Dispose()
        {
            // Stops a second Dispose from releasing or downgrading a second time.
            if (_wasFreed) return;

            if (_wasHeld)
            {
                if (_upgraded)
                {
                    _locker.DowngradeFromWriterLock(ref _lockCookie);
                }
                else 
                {
                    _locker.ReleaseWriterLock();
                }
                _wasFreed = true;
            }
        }
    }
}
