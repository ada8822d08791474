/*
 * Serialises work on one virtual appliance across processes with a named system mutex keyed by the
 * appliance UUID. Lock builds an instance, waits for the mutex, runs the caller's action, and then
 * disposes the instance. Dispose closes the mutex, releasing it first unless the wait timed out;
 * this also happens when the action throws.
 */
using System;
using System.Threading;
using Zalvitec.Logging;

namespace Zalvitec.Threading
{
    public class VaMountLock : IDisposable
    {

        /// <summary>
        /// The Global\ prefix places the mutex in the global namespace, so it is shared across all
        /// sessions on the machine.
        /// </summary>
        private const string MUTEX_NAME = @"Global\QuestixleVanVirtualApplianceMount";
        private const int DEFAULT_LOCK_TIME_OUT_IN_SECONDS = 900;

        private Mutex _mutex;
        private bool _timedOut;
        private readonly string _virtualApplianceUuid = string.Empty;

        private VaMountLock(string virtualApplianceUuid)
        {
            _virtualApplianceUuid = virtualApplianceUuid;
            _mutex = new Mutex(false, GetMutexName());
        }

        public static void Lock(string virtualApplianceUuid, Action codeToRun)
        {
            Lock(virtualApplianceUuid, DEFAULT_LOCK_TIME_OUT_IN_SECONDS, codeToRun);
        }

        public static void Lock(string virtualApplianceUuid, int timeOutInSeconds, Action codeToRun)
        {
            // Secure, codeToRun and Dispose all run on the calling thread, which ReleaseMutex
            // requires because only the owning thread may release a mutex.
            using (var r = new VaMountLock(virtualApplianceUuid))
            {
                r.Secure(timeOutInSeconds);
                codeToRun();
            }
        }

        private void Secure(int timeOutInSeconds)
        {
            try
            {
                if (_mutex.WaitOne(TimeSpan.FromSeconds(timeOutInSeconds)) == false)
                {
                    // Records that this instance does not own the mutex, so Unlock skips
                    // ReleaseMutex, which would throw for a non-owner.
                    _timedOut = true;
                    throw new TimeoutException(string.Format("Unable to aquire lock on virtual appliance {0}", _virtualApplianceUuid));
                }
            }
            catch (AbandonedMutexException)
            {
                // AbandonedMutexException means an earlier owner ended without releasing the
                // mutex; the wait still grants ownership, so the action runs with the mutex held.
                Logger.Get().WriteDebug("VaMountLock::Secure-> AbandonedMutexException occurred.");
            }
        }

        private void Unlock()
        {
            if (_mutex == null) return;
 
            if (_timedOut == false)
                _mutex.ReleaseMutex();
            
            _mutex.Close();
            _mutex = null;
        }

        private string GetMutexName()
        {
            // A UUID u gives the name MUTEX_NAME followed by a dot and u.
            return string.Format("{0}.{1}", MUTEX_NAME, _virtualApplianceUuid);
        }

        public void Dispose()
        {
            Unlock();
        }

    }
}
