/*
 * Base for the counting locks, giving them one SyncRoot monitor and a first-in, first-out queue of
 * per-waiter objects. WaitLock enqueues a fresh object and parks the calling thread on it, and
 * WaitUnlock dequeues the oldest such object and pulses it, so waiters are woken one at a time in
 * arrival order. Disposing pulses every object still queued.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Zalvitec.Logging;

namespace Zalvitec.ixleVan.Locks.Implementations
{
	internal class LockBase : IDisposable
	{
		public const string WAIT_THREAD = "WaitThread";
		private readonly object _syncRoot = new object();
		private bool _isDisposed;
		private Queue<object> _instanceQueue;

		#region IDisposable implementation

		/// <summary>
		/// The finalizer passes false, so queued waiters are not pulsed from the finalizer thread.
		/// </summary>
		~LockBase()
		{
			Dispose(false);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (!_isDisposed)
			{
				if (disposing && _instanceQueue != null)
				{
					foreach (var q in _instanceQueue)
					{
						Monitor.Enter(q);
						try
						{
							Monitor.Pulse(q);
						}
						finally
						{
							Monitor.Exit(q);
						}
					}
				}
			}
			_isDisposed = true;
		}

		#endregion

		/// <summary>
		/// Created on first use under SyncRoot, so Dispose finds null when no thread ever waited.
		/// </summary>
		private Queue<object> InstanceQueue
		{
			get
			{
				lock (SyncRoot)
				{
					if (_instanceQueue == null)
					{
						_instanceQueue = new Queue<object>();
					}
					return _instanceQueue;
				}
			}
		}

		protected object SyncRoot
		{
			get { return _syncRoot; }
		}

		/// <summary>
		/// Returns a new object on each read, giving every waiter its own monitor that can be
		/// pulsed on its own.
		/// </summary>
		private static object WaitObject
		{
			get { return new object(); }
		}

		protected void WaitLock()
		{
			var dataToWait = WaitObject;
			if (dataToWait == null)
			{
				return;
			}
			lock (SyncRoot)
			{
				InstanceQueue.Enqueue(dataToWait);
			}
			// Monitor.Wait releases this object's monitor while blocked and takes it back before
			// returning, once WaitUnlock or Dispose pulses it.
			Monitor.Enter(dataToWait);
			try
			{
				LogIt("Enter wait lock" + ToString());
				Monitor.Wait(dataToWait);
				LogIt("Leave wait lock" + ToString());
			}
			finally
			{
				Monitor.Exit(dataToWait);
			}
		}

		protected void WaitUnlock()
		{
			if (InstanceQueue.Count() == 0)
			{
				return;
			}
			object dataToPop;
			lock (SyncRoot)
			{
				dataToPop = InstanceQueue.Dequeue();
			}
			if (dataToPop == null)
			{
				return;
			}
			Monitor.Enter(dataToPop);
			try
			{
				LogIt("Enter signal to unlock" + ToString());
				Monitor.Pulse(dataToPop);
				LogIt("Leave signal to unlock " + ToString());
			}
			finally
			{
				Monitor.Exit(dataToPop);
			}
		}

		protected static void LogIt(string txt)
		{
			if (String.IsNullOrEmpty(txt) == false)
				Logger.Get().WriteDebug(txt);
		}
	}
}
