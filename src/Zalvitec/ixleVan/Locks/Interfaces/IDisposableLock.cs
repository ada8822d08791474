/*
 * A disposable lock handle that exposes its lock descriptor.
 */
using System;

namespace Zalvitec.ixleVan.Locks.Interfaces
{
	public interface IDisposableLock : IDisposable
	{
		ILockDescriptor LockDescriptor { get; }
	}
}
