/*
 * Extends the counting semaphore so that each successful Lock also hands out a free drive letter
 * between F: and Z:. A letter counts as free when it is neither a logical drive on this machine
 * nor already recorded by the lock service. The chosen letter is registered with the service under
 * this lock's task id and kept in _driveLetter until Unlock releases it through the same service.
 * The count is capped at the 21 candidate letters, and waiting and wake-up use the LockBase queue
 * shared with the base class.
 */
using System;
using System.Linq;
using System.Threading;
using Zalvitec.ixleVan.Locks.Enumerations;
using Zalvitec.ixleVan.Locks.Interfaces;


namespace Zalvitec.ixleVan.Locks.Implementations
{
	internal class DriveLetterLock : SemaphoreLock
	{
		/// <summary>
		/// Identifies this lock's owner to the lock service when a letter is added or released.
		/// </summary>
		private Guid _taskId;
		private readonly ILockService _lockService;
		/// <summary>
		/// Letter claimed by the last successful Lock, such as "F:\\"; Unlock hands it back to the
		/// service.
		/// </summary>
		private string _driveLetter;
		private string _name = string.Empty;

		public string Name
		{
			get
			{
				lock (SyncRoot)
				{
					return _name;
				}
			}
			set
			{
				lock (SyncRoot)
				{
					_name = value;
				}
			}
		}
		/// <summary>
		/// Returned in the Guid's default hyphenated text form.
		/// </summary>
		public string TaskId { get { lock (SyncRoot) { return _taskId.ToString(); } } }

		/// <summary>
		/// Candidate letters in the order they are tried; Lock takes the first one not excluded, so
		/// F: is picked whenever it is free.
		/// </summary>
		private readonly string[] _allPossibleDriveLetters = new[]
		    {
		        "F:\\", "G:\\", "H:\\", "I:\\", "J:\\", "K:\\", "L:\\", "M:\\", "N:\\", "O:\\", "P:\\", "Q:\\", "R:\\", "S:\\",
		        "T:\\", "U:\\", "V:\\", "W:\\", "X:\\", "Y:\\", "Z:\\"
		    };

		public DriveLetterLock(string name, Guid id, ILockService lockService)
		{
			_name = name;
			_taskId = id;
			_lockService = lockService;
            // Set the maximum count of drive letter locks. (maximumCount - allPreviouslyLockedDriveLetters.Count) = count of drive letter locks that we can handle.
		    _maxcount = _allPossibleDriveLetters.Count();
		}

        public override ILockImplementationResult Lock()
        {
            var res = new LockImplementationResult(LockResponse.Failed)
            {
                Message = string.Empty,
                Result = 0
            };

            var lockAcquired = false;
            // Loops until a letter is claimed, or gives up when WaitTillAcquired is false, which
            // is the base default and is not changed by this constructor.
            while (!lockAcquired)
            {
                var shouldWait = false;
                // The count check, the drive scan and the registration all run under SyncRoot, so
                // two threads using this instance cannot pick the same letter.
                lock (SyncRoot)
                {
                    LogIt("Enter semaphore lock " + ToString());
                    if (_count < _maxcount)
                    {
                        _count++;
                        //Get all Logical Drives (mapped drives, usbsticks, etc) 
                        var allLogicalDrives = System.Environment.GetLogicalDrives();
                        //Get all previously locked Logical Drives
                        var allPreviouslyLockedDriveLetters = allLogicalDrives.Union(_lockService.GetDriveLetterLocks());
                        //Get all Logical Drives excluding previously locked drives locked
                        var availableDriveLetters = _allPossibleDriveLetters.Except(allPreviouslyLockedDriveLetters);

                        if (availableDriveLetters.Count() > 0)
                        {
                            res.Response = LockResponse.Ok;
                            res.Result = _count;
                            //Get first available drive letter and create a drive lock, the other process will wait until that process releases the drive letter lock
                            _driveLetter = availableDriveLetters.First();
                            // The message is the start of the string returned by
                            // AddDriveLetterLock, cut at the backslash position in the chosen
                            // letter: for "F:\\" IndexOf gives 2, so the first two characters are
                            // kept.
                            res.Message = _lockService.AddDriveLetterLock(_taskId, _driveLetter).Substring(0, _driveLetter.IndexOf("\\"));
                            lockAcquired = true;    
                        }
                        
                    }
                    else
                    {
                        shouldWait = true;
                    }
                    LogIt("Exit semaphore lock " + ToString());
                }
                // Waiting happens outside SyncRoot so that Unlock can take it and wake this
                // thread; afterwards the loop retries from the count check.
                if (shouldWait && WaitTillAcquired)
                {
                    LogIt("Enter call wait lock");
                    WaitLock();
                    LogIt("Leave call wait lock");

                }
                else if (!WaitTillAcquired && res.Response != LockResponse.Ok)
                {
                    // Without waiting, a pass that did not yield Ok ends the loop and reports
                    // FailedLocked.
                    lockAcquired = true;
                    res.Response = LockResponse.FailedLocked;
                }
            }
            return res;
        }

        public override ILockImplementationResult Unlock()
        {
            var res = new LockImplementationResult(LockResponse.Failed)
            {
                Message = string.Empty,
                Result = 0
            };

            lock (SyncRoot)
            {
                LogIt("Enter semaphore unlock " + ToString());
                // With nothing held, the result stays Failed and the service is not called.
                if (_count > 0)
                {
                    //Release drive letter lock, only the proccess that locked the drive can release it
                    if (_lockService.ReleaseDriveLetterLock(_taskId, _driveLetter))
                    {
                        // The count drops only after the service confirms the release for this
                        // task id and letter.
                        _count--;
                        res.Response = LockResponse.Ok;
                        res.Result = _count;
                        // Wakes the oldest queued waiter, if any; WaitUnlock re-enters SyncRoot,
                        // which Monitor allows for the thread already holding it.
                        if (_count < _maxcount && WaitTillAcquired)
                        {

                            WaitUnlock();
                        }
                    }
                    else
                    {
                        // The service refused the release, so the count and any waiters are left
                        // as they were.
                        res.Response = LockResponse.Failed;
                    }
                }
                LogIt("Exit semaphore unlock " + ToString());
            }

            // Every call, failed ones included, pauses 25 milliseconds after leaving SyncRoot
            // before returning.
            Thread.Sleep(25);

            return res;
        }
	}
}
