/*
 * Ties a lock to an object's lifetime: the constructor asks the provider to lock the descriptor at
 * once, and Dispose unlocks it by the descriptor's Id, so a using block brackets the held region.
 */
using System;
using Zalvitec.ixleVan.Locks.Interfaces;

namespace Zalvitec.ixleVan.Locks.Implementations
{
	internal class DisposableLock : IDisposableLock
	{
		private readonly ILockProvider _lockService;

		public ILockDescriptor LockDescriptor { get; private set; }

		public DisposableLock(ILockDescriptor lockDescriptor, ILockProvider lockService)
		{
			LockDescriptor = lockDescriptor;
			_lockService = lockService;
			_lockService.Lock(LockDescriptor);
		}

		#region IDisposable Members

		public void Dispose()
		{
			_lockService.Unlock(LockDescriptor.Id);
		}

		#endregion
	}
}
