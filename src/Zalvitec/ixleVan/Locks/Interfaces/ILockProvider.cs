/*
 * Contract for the store that acquires and tracks locks: Lock takes a descriptor, while Unlock,
 * GetLock, RemoveLock and IsLocked look a lock up by an Object id, the same type as
 * ILockDescriptor.Id. The query methods filter the held descriptors by type, status or time
 * window.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Locks.Enumerations;

namespace Zalvitec.ixleVan.Locks.Interfaces
{
    public interface ILockProvider
    {
        ILockResponseMessage Lock(ILockDescriptor descriptor);
        /// <summary>
        /// Locks a list of descriptors as one share and returns a single response, and AppendLocks
        /// adds more descriptors to an existing share by its id.
        /// </summary>
        ILockShareResponse LockShare(List<ILockDescriptor> descriptors);

        LockResponse Unlock(Object id);

        ILockDescriptor GetLock(Object id);
        LockResponse RemoveLock(Object id);
        LockResponse UpdateLock(ILockDescriptor refershDescriptor);

        IEnumerable<ILockDescriptor> GetLocks();
        List<ILockDescriptor> GetLocksByType(string type);
        List<ILockDescriptor> GetLocksByStatus(LockStatus status);
        List<ILockDescriptor> GetLocksInRange(DateTime start, DateTime end);
        List<ILockDescriptor> GetLocksAfterStart(DateTime start);
        List<ILockDescriptor> GetLocksBeforeEnd(DateTime end);

        LockResponse IsAlive(string type);
        IIsLockedResponse IsLocked(Object id);

        ILockShareResponse AppendLocks(object sharedLockId, List<ILockDescriptor> locksToAppend);
    }
}
