/*
 * Holds a named list of SmartInspect trace destinations behind a reader-writer lock, so
 * destinations can be added or removed while other threads read them.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Zalvitec.Logging
{
    /// <summary>
    /// Value Object for Logging 
    /// </summary>
    public class LoggerSettings
    {
        public SmartInspectTraceDestination[] LoggerDestinations
        {
            get 
            {
                try
                {
                    _rw.EnterReadLock();
                    // ToArray copies the list while the read lock is held, so callers can iterate
                    // the copy without a later add or remove changing it.
                    return _loggerDestinations.ToArray();
                }
                finally
                {
                    _rw.ExitReadLock();
                }
            }
        }

        public string Name { get; set; }

        readonly List<SmartInspectTraceDestination> _loggerDestinations = new List<SmartInspectTraceDestination>();
        readonly ReaderWriterLockSlim _rw = new ReaderWriterLockSlim();

        public void AddTraceDestination(SmartInspectTraceDestination td)
        {
            try
            {
                _rw.EnterWriteLock();
                _loggerDestinations.Add(td);
            }
            finally
            {
                _rw.ExitWriteLock();
            }
        }

        public void RemoveTraceDestination(SmartInspectTraceDestination td)
        {
            try
            {
                _rw.EnterWriteLock();
                // A destination that is not in the list is ignored; if it was added twice, only
                // the first occurrence is removed.
                _loggerDestinations.Remove(td);
            }
            finally
            {
                _rw.ExitWriteLock();
            }
        }
    }
}
