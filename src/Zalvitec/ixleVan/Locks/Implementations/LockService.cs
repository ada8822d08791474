/*
 * Keeps an in-memory cache of lock descriptors, keyed by the string form of their Id, and drives
 * each descriptor's implementation to lock and unlock it. Lock adds or refreshes a cached
 * descriptor and then calls its implementation. LockShare locks a list of descriptors one after
 * another and records them as children of one shared descriptor, rolling back the ones already
 * taken if any fails. Unlock on that shared descriptor releases the children in reverse order.
 * RemoveLock, UpdateLock and IsLocked take a monitor on the cached descriptor object itself, while
 * cache and drive-letter edits go through _syncRoot. A separate table tracks one drive letter per
 * task id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Locks.Enumerations;
using Zalvitec.ixleVan.Locks.Interfaces;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Locks.Implementations
{
    internal class LockService : ILockService
    {
        /// <summary>
        /// Cache of descriptors keyed by Id.ToString(), so ids of different types with the same
        /// string form map to the same entry. Shared descriptors are stored here too, and so are
        /// their children once each is locked through Lock.
        /// </summary>
        private readonly IDictionary<string, ILockDescriptor> _lockDescriptors;
        /// <summary>
        /// Guards both dictionaries for adds, removes and lookups. Lock re-enters it through
        /// GetDescriptor and AddDescriptor, which works because a C# lock is reentrant on the same
        /// thread.
        /// </summary>
        private readonly object _syncRoot = new object();
        private bool _isDisposed;
        /// <summary>
        /// Maps each task id to at most one drive letter; nothing stops two tasks from recording
        /// the same letter.
        /// </summary>
        private readonly IDictionary<Guid, string> _driveLetterLocks;

        public LockService()
        {
            _lockDescriptors = new Dictionary<string, ILockDescriptor>();
            _driveLetterLocks = new Dictionary<Guid, string>();
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(true);
        }

        #endregion

        /// <summary>
        /// Reset runs at most once, and only on an explicit Dispose. _isDisposed is set on every
        /// call, so later calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_isDisposed)
            {
                if (disposing)
                {
                    Reset();
                }
            }
            _isDisposed = true;
        }

        /// <summary>
        /// Returns a copy of the recorded letters taken under _syncRoot, so callers can enumerate
        /// it while other threads change the table. The array can hold the same letter more than
        /// once if several tasks recorded it.
        /// </summary>
        public string[] GetDriveLetterLocks()
        {
            string[] response;
            lock (_syncRoot)
            {
                response = _driveLetterLocks.Values.ToArray();
            }
            return response;
        }

        /// <summary>
        /// Removes the task's entry only when its recorded letter equals driveLetter under
        /// string.Equals, which is ordinal and case-sensitive. With task T holding "E", releasing
        /// "E" returns true, while "e" or "F" returns false and the entry stays.
        /// </summary>
        public bool ReleaseDriveLetterLock(Guid taskId, string driveLetter)
        {
            lock (_syncRoot)
            {
                if (_driveLetterLocks.ContainsKey(taskId))
                {
                    string lockedLetter;
                    _driveLetterLocks.TryGetValue(taskId, out lockedLetter);

                    if (lockedLetter.Equals(driveLetter))
                    {
                        return _driveLetterLocks.Remove(taskId);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the letter the task already holds instead of replacing it. If task T added "E"
        /// and later asks for "F", the result is "E" and the table is unchanged, so comparing the
        /// result with the requested letter tells whether the request was recorded.
        /// </summary>
        public string AddDriveLetterLock(Guid taskId, string driveLetter)
        {
            string firstlockedLetter;
            lock (_syncRoot)
            {
                if (_driveLetterLocks.TryGetValue(taskId, out firstlockedLetter))
                {
                    return firstlockedLetter;
                }
                _driveLetterLocks.Add(taskId, driveLetter);
                return driveLetter;
            }
        }

        /// <summary>
        /// Clears only the descriptor cache. Drive-letter entries stay, and the implementations of
        /// cached descriptors are not unlocked.
        /// </summary>
        public void Reset()
        {
            _lockDescriptors.Clear();
        }

        /// <summary>
        /// Orders by Start, earliest first, returning 1, -1 or 0 in the form List.Sort expects.
        /// </summary>
        private static Comparison<ILockDescriptor> ByStartAscending
        {
            get
            {
                return delegate(ILockDescriptor descriptor1, ILockDescriptor descriptor2)
                    { return descriptor1.Start > descriptor2.Start ? 1 : descriptor1.Start < descriptor2.Start ? -1 : 0; };
            }
        }

        /// <summary>
        /// Orders by Status, comparing the values with &lt; and &gt;, lowest first.
        /// </summary>
        private static Comparison<ILockDescriptor> ByStatusAscending
        {
            get
            {
                return delegate(ILockDescriptor descriptor1, ILockDescriptor descriptor2)
                    { return descriptor1.Status > descriptor2.Status ? 1 : descriptor1.Status < descriptor2.Status ? -1 : 0; };
            }
        }

        /// <summary>
        /// Sorts the given list in place and returns that same list, so callers get no copy.
        /// </summary>
        private static List<ILockDescriptor> OrderLocks(List<ILockDescriptor> locks, Comparison<ILockDescriptor> sorter)
        {
            locks.Sort(sorter);
            return locks;
        }

        /// <summary>
        /// Locks the given descriptors and adds them as children of an already cached shared
        /// descriptor. An empty list or an unknown sharedLockId returns the initialized response
        /// with only a message set. A null list throws at Count before any lock is taken.
        /// </summary>
        public ILockShareResponse AppendLocks(object sharedLockId, List<ILockDescriptor> locksToAppend)
        {
            var response = new LockShareResponse();
            response.Initialize();

            if (locksToAppend.Count == 0)
            {
                response.FailedDescriptorMessage = "There were no locks to append.";
                return response;
            }

            ILockDescriptor sharedLockDescriptor = GetDescriptor(sharedLockId);

            if (sharedLockDescriptor == null)
            {
                response.FailedDescriptorMessage = "Unable to retrieve shared lock descriptor.";
                return response;
            }

            return LockShare(locksToAppend, sharedLockDescriptor);
        }

        /// <summary>
        /// Starts a new shared lock rather than extending one; on success the new shared descriptor
        /// is cached and its Id returned.
        /// </summary>
        public ILockShareResponse LockShare(List<ILockDescriptor> descriptors)
        {
            return LockShare(descriptors, null);
        }

        private ILockShareResponse LockShare(List<ILockDescriptor> descriptors, ILockDescriptor sharedDescriptorToAppendTo)
        {
            var response = new LockShareResponse();
            response.Initialize();
            // A fresh shared descriptor collects each child as it is locked. If the factory gives
            // none, the initialized response is returned untouched.
            ILockDescriptor descriptor = LockDescriptorFactory.GetSharedLockDescriptor();
            if (descriptor == null) return response;
            // A null or empty list counts as success, but the shared descriptor is not cached, and
            // the response is not given its Descriptor or Id here.
            if (descriptors == null || descriptors.Count == 0)
            {
                response.Response = LockResponse.Ok;
                response.FailedDescriptorResponse.Response = LockResponse.Ok;
                return response;
            }

            LogIt("Enter LockShare on " + Thread.CurrentThread.Name);

            response.FailedDescriptorResponse.Response = LockResponse.Ok;
            foreach (ILockDescriptor lockDescriptor in descriptors)
            {
                // Starts as Failed so that, if Lock throws, there is still a message object to
                // mark FailedException.
                ILockResponseMessage status = new LockResponseMessage(LockResponse.Failed);
                Logger.Get().WriteDebug(Thread.CurrentThread.Name + ": Attempt Lock shared lock " + lockDescriptor);
                try
                {
                    // Lock caches each child under its own Id, so the children can later be
                    // released through Unlock by id.
                    status = Lock(lockDescriptor);
                }
                catch (Exception ex)
                {
                    Logger.Get().WriteWarning("ResourceManager acquire - failing task  due to shared lock exception: " + ex.Message);
                    Logger.Get().WriteWarning(ex);
                    status.Response = LockResponse.FailedException;
                    response.FailedDescriptorMessage = ex.Message;
                }

                // The first failure stops the loop. The failed descriptor is never added as a
                // child, so only the ones locked before it are rolled back below.
                if (status.Response != LockResponse.Ok)
                {
                    Logger.Get().WriteDebug(Thread.CurrentThread.Name + ": Lock shared lock failed " + lockDescriptor + " failed on " + Thread.CurrentThread.Name);
                    response.FailedDescriptorResponse = status;
                    response.FailedDescriptorResponse.Message = string.Format(ixleVanCommonStrings.lockfailed, lockDescriptor.Name, status.Message);
                    response.FailedDescriptorId = lockDescriptor.Id;
                    break;
                }
               
                // Only descriptors whose Lock returned Ok reach this line, in the order they were
                // locked.
                descriptor.Add(new ChildDescriptor(lockDescriptor.Id, lockDescriptor.Type));
            }
            // FailedDescriptorResponse stays Ok only when every descriptor locked.
            if (response.FailedDescriptorResponse.Response == LockResponse.Ok)
            {
                Logger.Get().WriteDebug(Thread.CurrentThread.Name + ": Saving shared lock " + descriptor);
                response.Descriptor = descriptor;
                response.Id = descriptor.Id;
                response.Response = LockResponse.Ok;
                // With no target, the new shared descriptor itself goes into the cache, without
                // cloning, under its own Id. When appending, its children are copied onto the
                // existing shared descriptor and the new one is left uncached.
                if (sharedDescriptorToAppendTo == null)
                {
                    AddDescriptor(descriptor, false);}
                else
                {
                    foreach (IChildDescriptor descriptorChild in descriptor.Children)
                    {
                        sharedDescriptorToAppendTo.Add(descriptorChild);
                    }
                }
            }
            else
            {
                Logger.Get().WriteDebug(Thread.CurrentThread.Name + ": Cleanup after shared lock failure " + descriptor);
                // Rollback example: for A, B and C where B fails, the children hold only A. A is
                // unlocked, the list is cleared and FailedDescriptorId is B's Id. The unlocked
                // children stay in the cache.
                foreach (IChildDescriptor childDescriptor in descriptor.Children)
                {
                    Unlock(childDescriptor.Id);
                }
                descriptor.Clear();
            }
            Logger.Get().WriteDebug(Thread.CurrentThread.Name + ": Exit LockShare on " + Thread.CurrentThread.Name);
            return response;
        }

        /// <summary>
        /// Releases every child of a cached shared descriptor and drops the descriptor from the
        /// cache. Any id that is not of SharedLockType returns the initialized response unchanged.
        /// </summary>
        private LockShareResponse UnlockShare(object sharedId)
        {
            var response = new LockShareResponse();
            ILockDescriptor descriptor = GetDescriptor(sharedId);
            response.Initialize();
            if (descriptor == null) return response;
            if (string.IsNullOrEmpty(descriptor.Type)) return response;
            if (descriptor.Type != "SharedLockType") return response;
            Logger.Get().WriteDebug(Thread.CurrentThread.Name + ": Enter UnlockShare for " + descriptor + "on " + Thread.CurrentThread.Name);

            response.FailedDescriptorResponse.Response = LockResponse.Ok;
            // Children are released in reverse of the order they were locked. A failure does not
            // stop the loop, so every child gets an Unlock call and FailedDescriptorId ends up
            // naming the last one that failed.
            foreach (ChildDescriptor descriptorChild in Enumerable.Reverse(descriptor.Children))
            {
                Logger.Get().WriteDebug(Thread.CurrentThread.Name + ": Unlock shared lock " + descriptorChild.Id);
                LockResponse status = Unlock(descriptorChild.Id);
                if (status != LockResponse.Ok)
                {
                    Logger.Get().WriteDebug(Thread.CurrentThread.Name + ": Unlock shared lock " + descriptorChild.Id + " failed on " + Thread.CurrentThread.Name);
                    response.FailedDescriptorResponse.Response = status;
                    response.FailedDescriptorId = descriptorChild.Id;
                }
            }
            // The shared descriptor is cleared and uncached even when some children failed, so it
            // cannot be retried through this id.
            descriptor.Clear();
            RemoveDescriptor(sharedId);
            if (response.FailedDescriptorResponse.Response == LockResponse.Ok)
            {
                response.Response = LockResponse.Ok;
            }
            Logger.Get().WriteDebug(Thread.CurrentThread.Name + ": Exit UnlockShare on " + Thread.CurrentThread.Name);
            return response;
        }

        private ILockDescriptor AddDescriptor(ILockDescriptor descriptorIn)
        {
            return AddDescriptor(descriptorIn, true);
        }

        /// <summary>
        /// With clone true, the cache stores descriptorIn.Clone() and returns that object, which is
        /// the one later calls work on. Dictionary.Add throws ArgumentException if the Id string is
        /// already cached, so callers look it up first.
        /// </summary>
        private ILockDescriptor AddDescriptor(ILockDescriptor descriptorIn, bool clone)
        {
            ILockDescriptor descriptor = null;
            if (descriptorIn != null)
            {
                descriptor = clone ? descriptorIn.Clone() : descriptorIn;
                lock (_syncRoot)
                {
                    _lockDescriptors.Add(descriptor.Id.ToString(), descriptor);
                }
                Logger.Get().WriteDebug(Thread.CurrentThread.Name + ": LockService.AddDescriptor added descriptor to cache for " + descriptor);
            }

            return descriptor;
        }

        /// <summary>
        /// Removing an unknown id changes nothing; the log line is written either way.
        /// </summary>
        private void RemoveDescriptor(object id)
        {
            lock (_syncRoot)
            {
                if (_lockDescriptors.ContainsKey(id.ToString()))
                {
                    _lockDescriptors.Remove(id.ToString());
                }
            }
            Logger.Get().WriteDebug(Thread.CurrentThread.Name + ": LockService.RemoveDescriptor removed descriptor cache for " + id);
        }

        /// <summary>
        /// Returns null for a null id or one not in the cache. The key is id.ToString(), so a Guid
        /// and its string form find the same entry.
        /// </summary>
        private ILockDescriptor GetDescriptor(object id)
        {
            if (id == null) return null;
            ILockDescriptor ld;
            lock (_syncRoot)
            {
                _lockDescriptors.TryGetValue(id.ToString(), out ld);
            }
            return ld;
        }

        /// <summary>
        /// Stamps Start before and End after the implementation's Lock call, so End minus Start
        /// covers the call including any wait. With no implementation the result is Failed and the
        /// times are left as they were.
        /// </summary>
        private static ILockResponseMessage LockInternal(ILockDescriptor descriptor)
        {
            ILockImplementation implementation = descriptor.Implementation;
            ILockImplementationResult status = new LockImplementationResult(LockResponse.Failed);
            if (implementation != null)
            {
                descriptor.Start = DateTime.Now;
                status = implementation.Lock();
                descriptor.End = DateTime.Now;
            }
            return status;
        }

        /// <summary>
        /// Shared descriptors can't be locked here; they are made only through LockShare.
        /// </summary>
        public ILockResponseMessage Lock(ILockDescriptor descriptorIn)
        {
            ILockResponseMessage response = new LockResponseMessage(LockResponse.Failed);
            if (descriptorIn == null || string.IsNullOrEmpty(descriptorIn.Type)) return response;
            if (descriptorIn.Type == "SharedLockType") return response;

            ILockDescriptor descriptor;
            // Lookup and insert happen under one hold of _syncRoot, so two callers with the same
            // Id can't both add it, which would make Dictionary.Add throw.
            lock (_syncRoot)
            {
                descriptor = GetDescriptor(descriptorIn.Id);
                if (descriptor == null)
                {
                    // New ids are cached as a clone. Known ids have their cached descriptor
                    // refreshed from descriptorIn, and that cached object is the one locked.
                    descriptor = AddDescriptor(descriptorIn);
                }
                else
                {
                    descriptor.Update(descriptorIn);
                }
            }

            // A descriptor that is already locked is tried again only if it is set to wait.
            // Otherwise the call returns FailedLocked at once without touching the implementation.
            if (descriptor.WaitTillAcquired || !descriptor.IsLocked)
            {
                response = LockInternal(descriptor);
            }
            else
            {
                response.Response = LockResponse.FailedLocked;
            }
            return response;
        }

        /// <summary>
        /// Releases the implementation but leaves the descriptor cached; RemoveLock takes it out. A
        /// SharedLockType id is handed to UnlockShare, which does remove the shared descriptor.
        /// </summary>
        public LockResponse Unlock(object id)
        {
            LockResponse response = LockResponse.Failed;
            ILockDescriptor descriptor = GetDescriptor(id);
            if (descriptor == null) return response;
            if (string.IsNullOrEmpty(descriptor.Type)) return response;
            if (descriptor.Type == "SharedLockType")
            {
                LockShareResponse lsr = UnlockShare(id);
                return lsr.Response;
            }
            Logger.Get().WriteDebug(Thread.CurrentThread.Name + ": Enter LockService.Unlock code " + descriptor);
            int timeout = -1;
            if (descriptor.TimeOut > 0)
            {
                timeout = descriptor.TimeOut;
            }
            if (timeout != -1)
            {
                Logger.Get().WriteDebug(Thread.CurrentThread.Name + ": Timeout is  " + timeout);
            }
            ILockImplementation implementation = descriptor.Implementation;
            if (implementation != null)
            {
                // Start and End are stamped again around the unlock, overwriting the times from
                // the lock. Ok is returned only when the implementation reports Ok.
                descriptor.Start = DateTime.Now;
                ILockImplementationResult ilir = implementation.Unlock();
                if (ilir.Response == LockResponse.Ok)
                {
                    response = LockResponse.Ok;
                }
                descriptor.End = DateTime.Now;
            }
            Logger.Get().WriteDebug(Thread.CurrentThread.Name + ": Exit LockService.Unlock code " + descriptor);
            return response;
        }

        /// <summary>
        /// Removes a cached descriptor only if its CanDestroy is true; otherwise the result stays
        /// Failed and the entry remains.
        /// </summary>
        public LockResponse RemoveLock(object id)
        {
            LockResponse response = LockResponse.Failed;
            ILockDescriptor descriptor = GetDescriptor(id);
            if (descriptor == null) return response;
            Logger.Get().WriteDebug(Thread.CurrentThread.Name + ": Attempting to enter LockService.RemoveLock code " + descriptor);
            // A TimeOut of zero or less becomes -1, which Monitor.TryEnter treats as waiting
            // without limit. A TimeOut of 500 waits at most 500 ms and then returns FailedTimeout.
            int timeout = -1;
            if (descriptor.TimeOut > 0)
            {
                timeout = descriptor.TimeOut;
            }
            Logger.Get().WriteDebug(Thread.CurrentThread.Name + ": Timeout is  " + timeout);
            // The monitor is taken on the cached descriptor object, the same object UpdateLock and
            // IsLocked lock on, so these three calls on one descriptor run one at a time.
            if (Monitor.TryEnter(descriptor, timeout))
            {
                Logger.Get().WriteDebug(Thread.CurrentThread.Name + ": Enter LockService.RemoveLock code " + descriptor);
                if (descriptor.CanDestroy)
                {
                    response = LockResponse.Ok;
                    RemoveDescriptor(id);
                }
                Monitor.Exit(descriptor);
                Logger.Get().WriteDebug(Thread.CurrentThread.Name + ": Exit LockService.RemoveLock code " + descriptor);
            }
            else
            {
                response = LockResponse.FailedTimeout;
                Logger.Get().WriteDebug(Thread.CurrentThread.Name + ": Acquire descriptor failed for " + descriptor);
            }
            return response;
        }

        /// <summary>
        /// Refreshes a cached descriptor from refreshDescriptor when both have the same non-empty
        /// Type. A missing id or a Type mismatch returns Failed without waiting.
        /// </summary>
        public LockResponse UpdateLock(ILockDescriptor refreshDescriptor)
        {
            LockResponse response = LockResponse.Failed;
            if (refreshDescriptor == null || string.IsNullOrEmpty(refreshDescriptor.Type)) return response;
            ILockDescriptor descriptor = GetDescriptor(refreshDescriptor.Id);
            if (descriptor == null || string.IsNullOrEmpty(descriptor.Type) || descriptor.Type != refreshDescriptor.Type)
            {
                return response;
            }
            int timeout = -1;
            if (descriptor.TimeOut > 0)
            {
                timeout = descriptor.TimeOut;
            }
            // Same timeout rule as RemoveLock; the update runs while holding the descriptor's
            // monitor.
            if (Monitor.TryEnter(descriptor, timeout))
            {
                Logger.Get().WriteDebug(Thread.CurrentThread.Name + ": Enter LockService.UpdateLock code " + descriptor);
                descriptor.Update(refreshDescriptor);
                Monitor.Exit(descriptor);
                response = LockResponse.Ok;
                Logger.Get().WriteDebug(Thread.CurrentThread.Name + ": Exit LockService.UpdateLock code " + descriptor);
            }
            else
            {
                response = LockResponse.FailedTimeout;
                Logger.Get().WriteDebug(Thread.CurrentThread.Name + ": Acquire descriptor failed for " + descriptor);
            }
            return response;
        }

        public ILockDescriptor GetLock(object id)
        {
            return GetDescriptor(id);
        }

        /// <summary>
        /// Returns a new list of the descriptors cached at the time of the call.
        /// </summary>
        public IEnumerable<ILockDescriptor> GetLocks()
        {
            return _lockDescriptors.Values.ToList();
        }

        /// <summary>
        /// Filters the cached values by exact Type match and returns them sorted by Start. An empty
        /// cache gives a new empty list.
        /// </summary>
        public List<ILockDescriptor> GetLocksByType(string type)
        {
            ICollection<ILockDescriptor> locks = _lockDescriptors.Values;
            if (locks != null && locks.Count > 0)
            {
                IEnumerable<ILockDescriptor> descriptorList = locks.Where(descriptor => descriptor.Type == type);
                return OrderLocks(descriptorList.ToList(), ByStartAscending);
            }
            return new List<ILockDescriptor>();
        }

        /// <summary>
        /// Every matched descriptor has the same Status, so ByStatusAscending returns 0 for each
        /// pair and the order is whatever List.Sort leaves.
        /// </summary>
        public List<ILockDescriptor> GetLocksByStatus(LockStatus status)
        {
            ICollection<ILockDescriptor> locks = _lockDescriptors.Values;
            if (locks != null && locks.Count > 0)
            {
                IEnumerable<ILockDescriptor> descriptorList = locks.Where(descriptor => descriptor.Status == status);
                return OrderLocks(descriptorList.ToList(), ByStatusAscending);
            }
            return new List<ILockDescriptor>();
        }

        /// <summary>
        /// Keeps only descriptors that both started at or after start and ended at or before end.
        /// One that started inside the range but ended after end is left out.
        /// </summary>
        public List<ILockDescriptor> GetLocksInRange(DateTime start, DateTime end)
        {
            ICollection<ILockDescriptor> locks = _lockDescriptors.Values;
            if (locks != null && locks.Count > 0)
            {
                IEnumerable<ILockDescriptor> descriptorList =
                    locks.Where(descriptor => descriptor.Start >= start && descriptor.End <= end);
                return OrderLocks(descriptorList.ToList(), ByStartAscending);
            }
            return new List<ILockDescriptor>();
        }

        public List<ILockDescriptor> GetLocksAfterStart(DateTime start)
        {
            ICollection<ILockDescriptor> locks = _lockDescriptors.Values;
            if (locks != null && locks.Count > 0)
            {
                IEnumerable<ILockDescriptor> descriptorList = locks.Where(descriptor => descriptor.Start >= start);
                return OrderLocks(descriptorList.ToList(), ByStartAscending);
            }
            return new List<ILockDescriptor>();
        }

        /// <summary>
        /// Filters on End, but the result is still ordered by Start.
        /// </summary>
        public List<ILockDescriptor> GetLocksBeforeEnd(DateTime end)
        {
            ICollection<ILockDescriptor> locks = _lockDescriptors.Values;
            if (locks != null && locks.Count > 0)
            {
                IEnumerable<ILockDescriptor> descriptorList = locks.Where(descriptor => descriptor.End <= end);
                return OrderLocks(descriptorList.ToList(), ByStartAscending);
            }
            return new List<ILockDescriptor>();
        }

        /// <summary>
        /// Reports Ok for any type without checking anything.
        /// </summary>
        public LockResponse IsAlive(string type)
        {
            return LockResponse.Ok;
        }

        /// <summary>
        /// Response tells whether the descriptor's monitor was taken in time, while Locked carries
        /// the answer. Locked stays false for an unknown id or a timeout.
        /// </summary>
        public IIsLockedResponse IsLocked(object id)
        {
            IsLockedResponse response = new IsLockedResponse {Response = LockResponse.Failed, Locked = false};
            ILockDescriptor descriptor = GetDescriptor(id);
            if (descriptor == null) return response;
            Logger.Get().WriteDebug(Thread.CurrentThread.Name + ": Attempting to enter LockService.IsLocked code " + descriptor);
            // Same rule as RemoveLock: a zero or negative TimeOut waits without limit.
            int timeout = descriptor.TimeOut > 0 ? descriptor.TimeOut : -1;
            Logger.Get().WriteDebug(Thread.CurrentThread.Name + ": Timeout is  " + timeout);
            if (Monitor.TryEnter(descriptor, timeout))
            {
                response.Response = LockResponse.Ok;
                if (descriptor.IsLocked)
                {
                    response.Locked = true;
                }
                Monitor.Exit(descriptor);
            }
            else
            {
                response.Response = LockResponse.FailedTimeout;
                Logger.Get().WriteDebug(Thread.CurrentThread.Name + ": Acquire descriptor failed for " + descriptor);
            }
            return response;
        }

        /// <summary>
        /// Writes nothing for null or empty text.
        /// </summary>
        protected static void LogIt(string txt)
        {
            if (!string.IsNullOrEmpty(txt))
            {
                Logger.Get().WriteDebug(Thread.CurrentThread.Name + ": " + txt);
            }
        }


        #region ILockService Members


        /// <summary>
        /// Does nothing; the constructor already creates both tables.
        /// </summary>
        public void Initialize()
        {
        }

        #endregion
    }
}
