/*
 * Implements a single-holder lock whose held state is _count: Lock sets it to 1 and Unlock sets it
 * to 0, both under the base class's SyncRoot. When WaitTillAcquired is true, a Lock call that
 * finds the lock held calls WaitLock and tries again, and Unlock calls WaitUnlock. Otherwise a
 * held lock makes Lock return FailedLocked at once. Name, Data and WaitTillAcquired are guarded by
 * a separate _syncRoot.
 */
using System;
using System.Text;
using System.Threading;
using Zalvitec.ixleVan.Locks.Enumerations;
using Zalvitec.ixleVan.Locks.Interfaces;


namespace Zalvitec.ixleVan.Locks.Implementations
{
	internal class ExclusiveLock : LockBase, ILockImplementation
	{
		object _data;
		string _name;
		readonly object _lockObj = new object();
		readonly object _syncRoot = new object();
		bool _waitTillAcquired;
		/// <summary>
		/// Holds 0 when the lock is free and 1 when it is held; no other value is ever assigned.
		/// </summary>
		int _count;

		public ExclusiveLock()
		{
		}

		public ExclusiveLock(bool waitTillAcquired)
		{
			_waitTillAcquired = waitTillAcquired;
		}

		public string Name
		{
			get
			{
				lock (_syncRoot)
				{
					return (_name);
				}
			}
			set
			{
				// A null or empty name is ignored, so the previous name is kept.
				if (!string.IsNullOrEmpty(value))
				{
					_name = value;
				}
			}
		}

		public object Data
		{
			get
			{
				lock (_syncRoot)
				{
					return _data;
				}
			}
			set
			{
				lock (_syncRoot)
				{
					// Assigning null leaves the current data unchanged.
					if (value != null)
					{
						_data = value;
					}
				}
			}
		}

		public bool WaitTillAcquired
		{
			get
			{
				lock (_syncRoot)
				{
					return _waitTillAcquired;
				}
			}
			set
			{
				lock (_syncRoot)
				{
					_waitTillAcquired = value;
				}
			}
		}

		public bool CanDestroy
		{
			get
			{
				return (true);
			}
		}

		public bool IsLocked
		{
			get
			{
				// caculations of locks must be thread safe
				lock (SyncRoot)
				{
					return _count == 1;
				}
			}
		}

		public bool IsUnlocked { get { return !IsLocked; } }


		#region ILockImplementation Members

		public ILockImplementationResult Lock()
		{
			var res = new LockImplementationResult(LockResponse.Failed)
			{
				Message = string.Empty,
				Result = 0
			};

			var lockObtained = false;
			// Each pass tests and sets _count inside one SyncRoot section, then waits outside it.
			// After waking, the thread tests again, so it may find the lock taken and wait once
			// more.
			while (!lockObtained)
			{
				var shouldWait = false;
				lock (SyncRoot)
				{
					if (_count == 1)
					{
						shouldWait = true;
					}
					else
					{
						_count = 1;
						res.Response = LockResponse.Ok;
						lockObtained = true;
					}
				}

				if (shouldWait && WaitTillAcquired)
				{
					WaitLock();
				}
				else if (shouldWait)
				{
					// Without waiting, a held lock ends the loop with FailedLocked rather than
					// Failed.
					res.Response = LockResponse.FailedLocked;
					lockObtained = true;
				}
			}
			return res;
		}

        public ILockImplementationResult Unlock()
        {
            var res = new LockImplementationResult(LockResponse.Failed)
            {
                Message = string.Empty,
                Result = 0
            };

			lock (SyncRoot)
			{
				// The flag is cleared no matter which caller set it, and the result is always Ok.
				_count = 0;
				res.Response = LockResponse.Ok;

				if (_count == 0 && WaitTillAcquired)
				{
					WaitUnlock();
				}
			}

            Thread.Sleep(25);

            return res;
        }

		public object GetProperty(string name)
		{
			return null;
		}

		public void SetProperty(string name, object value)
		{
		}

		public void Update(ILockImplementation lockImpl)
		{
		}

		public ILockImplementation Clone()
		{
			// The clone starts unlocked with default settings; name, data and WaitTillAcquired are
			// not copied.
			return new ExclusiveLock();
		}
		#endregion

		public override string ToString()
		{
			var sb = new StringBuilder(String.Empty);
			sb.Append(" ExclusiveLock ");
			sb.Append("(" + IsLocked + ", " + _lockObj.GetHashCode() + ") ");
			return sb.ToString();
		}
	}
}
