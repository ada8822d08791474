/*
 * Exposes a lock provider as a service and adds drive letter locks, which are added and released
 * per task id.
 */
using System;
using Zalvitec.Interfaces;

namespace Zalvitec.ixleVan.Locks.Interfaces
{
    public interface ILockService : ILockProvider, IService
    {
        string[] GetDriveLetterLocks();
        string AddDriveLetterLock(Guid taskId, string driveLetter);
        bool ReleaseDriveLetterLock(Guid taskId, string driveLetter);
    }
}
