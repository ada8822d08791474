/*
 * Exposes lock acquisition, shared locking, release, refresh, append and lookup through
 * ILockManager. Each call is handed unchanged to the ILockService reached through the Manager
 * base. It keeps no lock state of its own, so results, statuses and conflicts all come from the
 * service.
 */
using System.Collections.Generic;
using Zalvitec.ixleVan.Locks.Enumerations;
using Zalvitec.ixleVan.Locks.Interfaces;
using Zalvitec.ixleVan.Service.Managers.Interfaces;
using Zalvitec.ixleVan.Service.Services;
using System;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;

namespace Zalvitec.ixleVan.Service.Managers
{
    class LockManager : Manager<ILockService, ILockProvider>, ILockManager
    {
        public LockManager(ILockService lockService)
            : base(lockService)
        {

        }


        public ILockResponseMessage Lock(ILockDescriptor descriptor)
        {
            return Service.Lock(descriptor);
        }

        public ILockShareResponse LockShare(List<ILockDescriptor> descriptors)
        {
            return Service.LockShare(descriptors);
        }

        /// <summary>
        /// Lock IDs are typed object, so any value compiles here. Whether it matches a lock is
        /// decided only by the service.
        /// </summary>
        public LockResponse Unlock(object id)
        {
            return Service.Unlock(id);
        }

        public LockResponse RemoveLock(object id)
        {
            return Service.RemoveLock(id);
        }

        public LockResponse UpdateLock(ILockDescriptor refershDescriptor)
        {
            return Service.UpdateLock(refershDescriptor);
        }

        public ILockDescriptor GetLock(object id)
        {
            return Service.GetLock(id);
        }

        /// <summary>
        /// The service's IEnumerable is returned as is, without being copied into a list, unlike
        /// the other lookups here.
        /// </summary>
        public IEnumerable<ILockDescriptor> GetLocks()
        {
            return Service.GetLocks();
        }

        public List<ILockDescriptor> GetLocksByType(string type)
        {
            return Service.GetLocksByType(type);
        }

        public List<ILockDescriptor> GetLocksByStatus(LockStatus status)
        {
            return Service.GetLocksByStatus(status);
        }

        public List<ILockDescriptor> GetLocksInRange(DateTime start, DateTime end)
        {
            return Service.GetLocksInRange(start, end);
        }

        public List<ILockDescriptor> GetLocksAfterStart(DateTime start)
        {
            return Service.GetLocksAfterStart(start);
        }

        public List<ILockDescriptor> GetLocksBeforeEnd(DateTime end)
        {
            return Service.GetLocksBeforeEnd(end);
        }

        public LockResponse IsAlive(string type)
        {
            return Service.IsAlive(type);
        }

        public IIsLockedResponse IsLocked(object id)
        {
            return Service.IsLocked(id);
        }

        /// <summary>
        /// The shared lock ID and the locks to append travel together in one call, so this layer
        /// adds no ordering between them.
        /// </summary>
        public ILockShareResponse AppendLocks(object sharedLockId, List<ILockDescriptor> locksToAppend)
        {
            return Service.AppendLocks(sharedLockId, locksToAppend);
        }
    }
}
