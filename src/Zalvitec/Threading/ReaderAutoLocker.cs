using System;
using System.Threading;

namespace Zalvitec.Threading
{
	/// <summary>
	/// A SINGLE-ThreadReader-to-SINGLE-ThreadEXECUTING automatic lock wrapper.  Once created, it will guarantee that it holds a 
	/// reader lock until it is disposed.  Calls ReleaseReaderLock upon dispose.  
	/// </summary>
	public class ReaderAutoLocker : IDisposable
	{
        /// <summary>
        /// In milliseconds; used when no timeout is given.
        /// </summary>
        public const int DEFAULT_LOCK_TIMEOUT = 30000; //30 seconds
		private bool _wasFreed = false;
        private bool _wasHeld;
        private ReaderWriterLock _locker;
        private int _lockTimeout;

        /// <summary>
        /// Creates a ReaderAutoLock.  This creates a automatic-locker that will guarantee that this thread holds the lock until
        /// it is disposed.  If this thread already holds either the reader lock or the writer lock, then this ReadLocker will do nothing.
        /// This allows the creation of functions that are "Lock agnostics"  For example you could write a function A that requires read access
        /// and another function B that requires write access.  Function A could then call function B (if it wanted) because whenever
        /// function B created its WriterLocker it would see that locking was already done and would not try to reacquire the lock.
        /// A function that is lock agnostic should always require the strongest lock it will need during its execution.  For example,
        /// if A will only need read-access then A should only use ReaderAutoLockers.  However, if it only some-times needs to have write 
        /// access it should always be a writer locker.  A function that always requires write access and calls another function that
        /// requires read access should use WriterLockers.
        /// </summary>
        /// <param name="locker"></param>
        public ReaderAutoLocker(ReaderWriterLock locker) : this (locker, DEFAULT_LOCK_TIMEOUT) {}

        /// <param name="locker"></param>
        /// <param name="lockTimeout">Timeout in miliseconds.  Negative values should be avoided, but are allowed if absolutly necessary.</param>
		public ReaderAutoLocker(ReaderWriterLock locker, int lockTimeout)
		{
			_locker = locker;
			// True means this instance takes the lock and must release it. It is cleared below
			// when the thread already holds a reader or writer lock.
			_wasHeld = true;
			_lockTimeout = lockTimeout;

			//Do nothing if they already have the locker - this allows structuring of agnostic locking functions.  I.E. Function A can call B without either knowing whether either should acquire locks
			if (locker.IsReaderLockHeld || locker.IsWriterLockHeld)
			{
				_wasHeld = false; //don'tReleaselock, they acquired it
				return;
			}

			//Otherwise, hold the lock
			locker.AcquireReaderLock(_lockTimeout);
			if (!_locker.IsReaderLockHeld)
			{
				throw new ApplicationException("Can't acquire reader rights. CPU is overloaded or deadlock.");
			}
		}
        #region Dispose Pattern Implementation

		/// <summary>
		/// Releases at most once, and only a lock this instance acquired, so nested lockers leave
		/// the outer lock alone. ReaderWriterLock locks belong to a thread, so dispose on the
		/// thread that constructed this.
		/// </summary>
		public void Dispose()
		{
			// Check for free request
			if (_wasFreed == true)
			{
				return;
			}

			// Check if we acquired the reader lock
			if (_wasHeld == true)
			{
                //Release the lock since we acquired it
                _locker.ReleaseReaderLock();

				// Set free status
				_wasFreed = true;
			}
		}

        #endregion
    }
}
