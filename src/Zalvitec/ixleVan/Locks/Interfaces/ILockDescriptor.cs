/*
 * Defines the record a lock carries through the locking system: identity and classification, start
 * and end times, owner, wait, timeout and retry settings, and the ILockImplementation that
 * performs the locking itself. Descriptors are disposable, can hold child descriptors, and can be
 * cloned or refreshed from another descriptor through Update.
 */
using System;
using System.Collections.Generic;

using Zalvitec.Common.DTO.Authorization.Vmware;

namespace Zalvitec.ixleVan.Locks.Interfaces
{
    public interface ILockDescriptor : IDisposable
    {
        Object Id { get; set; }
        String Name { get; set; }
        String Type { get; set; }
        String Category { get; set; }
        string Description { get; set; }
        DateTime Start { get; set; }
        DateTime End { get; set; }
        TimeSpan LockHeld { get; }
        String Data { get; set; }
        Object Owner { get; set; }
        Boolean WaitTillAcquired { get; set; }
        LockStatus Status { get; }
        int TimeOut { get; set; }
        /// <summary>
        /// Status, IsLocked, IsUnlocked, Count and LockHeld are read-only here, so callers cannot
        /// set lock state through this interface.
        /// </summary>
        Boolean IsLocked { get; }
        Boolean IsUnlocked { get; } 
        int MaxCount { get; set; }
        int Count { get; }
        int MaxRetries { get; set; }
        int RetryWaitPeriod { get; set; }
        ILockImplementation Implementation { get; set; }
        bool CanDestroy { get; }
        object LockObj { get; }
        List<IChildDescriptor> Children { get; set; }

        void Add(IChildDescriptor child);
        void Clear();

        Object GetProperty(string name);
        void SetProperty(string name, object value);

        void Update(ILockDescriptor descriptor);
        ILockDescriptor Clone();
    }
}
