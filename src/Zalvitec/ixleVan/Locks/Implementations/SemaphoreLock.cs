/*
 * Counting semaphore: Lock raises the count while it is below the maximum, default 1, and Unlock
 * lowers it while it is above zero. When the count is full, Lock either parks the thread through
 * the LockBase queue and retries after being woken, or returns FailedLocked if WaitTillAcquired is
 * false, which is the default. Lock and Unlock work under the base SyncRoot, and the count and
 * maximum can also be read or set by name through GetProperty and SetProperty.
 */
using System;
using System.Text;
using System.Threading;
using Zalvitec.ixleVan.Locks.Enumerations;
using Zalvitec.ixleVan.Locks.Interfaces;

namespace Zalvitec.ixleVan.Locks.Implementations
{
	internal class SemaphoreLock : LockBase, ILockImplementation
	{
		public const int DEFAULT_MAX_COUNT = 1;
		object _data;
		protected int _count;
		/// <summary>
		/// Protected so that subclasses can change the limit, as the drive letter lock does.
		/// </summary>
		protected int _maxcount = DEFAULT_MAX_COUNT;
		bool _waitTillAcquired;

		public SemaphoreLock()
		{
		}

		public SemaphoreLock(int maxcount)
		{
			_maxcount = maxcount;
		}

		public object Data
		{
			get
			{
				lock (SyncRoot)
				{
					return _data;
				}
			}
			set
			{
				lock (SyncRoot)
				{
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
				lock (SyncRoot)
				{
					return _waitTillAcquired;
				}
			}
			set
			{
				lock (SyncRoot)
				{
					_waitTillAcquired = value;
				}
			}
		}

		public bool CanDestroy
		{
			get
			{
				bool res = true;

				lock (SyncRoot)
				{
					// A lock that is still held by anyone cannot be destroyed.
					if (Count > 0)
					{
						res = false;
					}
				}

				return res;
			}
		}

		public bool IsLocked
		{
			get
			{
				lock (SyncRoot)
				{
					return (_count >= _maxcount ? true : false);
				}
			}
		}

		public bool IsUnlocked { get { return !IsLocked; } }
		#region ILockImplementation Members

		public virtual ILockImplementationResult Lock()
		{
			var res = new LockImplementationResult(LockResponse.Failed)
			{
				Message = string.Empty,
				Result = 0
			};

			var lockAcquired = false;
			while (!lockAcquired)
			{
				var shouldWait = false;
				lock (SyncRoot)
				{
					LogIt("Enter semaphore lock " + ToString());
					if (_count < _maxcount)
					{
						_count++;
						res.Response = LockResponse.Ok;
						res.Result = _count;
						lockAcquired = true;
					}
					else
					{
						shouldWait = true;
					}
					LogIt("Exit semaphore lock " + ToString());
				}
				// WaitLock is called outside SyncRoot, so Unlock can enter it and wake this
				// thread; the loop then checks the count again.
				if (shouldWait && WaitTillAcquired)
				{
					LogIt("Enter call wait lock");
					WaitLock();
					LogIt("Leave call wait lock");

				}
				else if (!WaitTillAcquired && res.Response != LockResponse.Ok)
				{
					// Exits with FailedLocked when waiting is off and no slot was free.
					lockAcquired = true;
					res.Response = LockResponse.FailedLocked;
				}
			}
			return res;
		}

		public virtual ILockImplementationResult Unlock()
		{
			var res = new LockImplementationResult(LockResponse.Failed)
			{
				Message = string.Empty,
				Result = 0
			};

			lock (SyncRoot)
			{
				LogIt("Enter semaphore unlock " + ToString());
				if (_count > 0)
				{
					_count--;
					res.Response = LockResponse.Ok;
					res.Result = _count;
					// With waiting enabled, one queued waiter is woken; WaitUnlock re-enters
					// SyncRoot, which Monitor allows for the thread that holds it.
					if (_count < _maxcount && WaitTillAcquired)
					{

						WaitUnlock();
					}
				}
				LogIt("Exit semaphore unlock " + ToString());
			}

			Thread.Sleep(25);

			return res;
		}

		public void Update(ILockImplementation lockImpl)
		{
			var sl = lockImpl as SemaphoreLock;
			if (sl != null)
			{
				MaxCount = sl.MaxCount;
			}
		}

		public object GetProperty(string name)
		{
			object result = null;
			if (string.IsNullOrEmpty(name))
			{
				return null;
			}
			switch (name)
			{
				case "MaxCount":
					result = MaxCount;
					break;
				// Names are matched exactly, so "count" is lowercase while "MaxCount" is not;
				// unknown names give null.
				case "count":
					result = Count;
					break;
			}

			return result;
		}

		public void SetProperty(string name, object value)
		{
			if (string.IsNullOrEmpty(name))
			{
				return;
			}
			switch (name)
			{
				case "count":
					// Count ignores values of zero or less, so setting "count" to 0 leaves the
					// count unchanged; a value that is not an int throws InvalidCastException.
					Count = (int)value;
					break;
				case "MaxCount":
					MaxCount = (int)value;
					break;
			}
		}

		public ILockImplementation Clone()
		{
			// Only the maximum is copied; the clone starts at count 0 with no Data and with
			// waiting off.
			var sl = new SemaphoreLock { MaxCount = MaxCount };
			return sl;
		}

		#endregion

		public int Count
		{
			get
			{
				lock (SyncRoot)
				{
					return _count;
				}
			}
			private set
			{
				if (value > 0)
				{
					_count = value;
				}
			}
		}

		public int MaxCount
		{
			get
			{
				lock (SyncRoot)
				{
					return _maxcount;
				}
			}
			set
			{
				// Values of zero or less are ignored and keep the current maximum.
				if (value > 0)
				{
					_maxcount = value;
				}
			}
		}

		public static int DefaultMaxCount { get { return DEFAULT_MAX_COUNT; } }

		public override string ToString()
		{
			var sb = new StringBuilder(String.Empty);
			sb.Append(" SemaphoreLock ");
			// Reads Count, MaxCount and IsLocked, each of which locks SyncRoot; this works when
			// called from inside Lock or Unlock because the monitor is reentrant.
			sb.Append("(" + Count + ", " + MaxCount + ", " + IsLocked + ") ");
			return sb.ToString();
		}
	}
}
