/*
 * Produces the ILockImplementation objects that descriptors delegate to: exclusive locks, counted
 * semaphores, resettable value locks, virtual machine locks and drive letter locks, each
 * optionally carrying a data object. It also wraps a descriptor in an IDisposableLock and builds
 * an ILockShareResponse.
 */
using System;
using Zalvitec.Common.DTO.Authorization.Vmware;

namespace Zalvitec.ixleVan.Locks.Interfaces
{
    public interface ILockFactory
    {
        ILockImplementation GetExclusiveLock();
        ILockImplementation GetExclusiveLock(object data);

        ILockImplementation GetSemaphoreLock();
        ILockImplementation GetSemaphoreLock(int maxCount);
        ILockImplementation GetSemaphoreLock(object data);
        ILockImplementation GetSemaphoreLock(int maxCount, object data);
        ILockImplementation GetSemaphoreLock(int maxCount, bool waitTillAcquired);

        /// <summary>
        /// Takes a maximum value and a reset value rather than a count.
        /// </summary>
        ILockImplementation GetResetableValueLock(int maxValue, int resetValue);
        ILockImplementation GetResetableValueLock(int maxValue, int resetValue, object data);

        ILockImplementation GetVirtualMachineLock(HostConnectionDTO connection, string vmConfigPath, string name);

        ILockImplementation GetDriveLetterLock(string name, Guid id);

        IDisposableLock BuildDisposableLock(ILockDescriptor lockDescriptor);
        ILockShareResponse BuildLockShareResponse();
    }
}
