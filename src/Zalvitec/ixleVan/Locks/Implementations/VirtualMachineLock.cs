/*
 * Wraps an AgeableLock, built lazily from the path, name, host connection and retry settings held
 * here, behind the ILockImplementation interface. Lock runs AgeableLock.Acquire on a background
 * thread and waits on an AutoResetEvent that the lock's finished and error events signal, then
 * maps the outcome to a LockResponse and a localized message. A thread that neither finishes nor
 * reports in time is aborted, and if it still never signals, the instance is marked corrupt so
 * later acquires fail at once. Unlock and Dispose release and dispose the wrapped lock, while
 * Update, Clone and the copy constructor move settings between instances. Most state is read and
 * written under the single _syncRoot monitor.
 */
using System;
using System.Configuration;
using System.Threading;
using Zalvitec.BET.vzlock;
using Zalvitec.Common;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.Common.Utilities;
using Zalvitec.Logging;
using Zalvitec.Shell.Arguments;
using Zalvitec.Shell.Interfaces;
using Zalvitec.ixleVan.Locks.Enumerations;
using Zalvitec.ixleVan.Locks.Interfaces;
using Zalvitec.ixleVan.Locks.Mutex;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Locks.Implementations
{
    internal class VirtualMachineLock : ILockImplementation, IDisposable
    {
        /// <summary>
        /// App setting keys read by DefaultMaxRetries and DefaultRetryWaitPeriod; the two int
        /// constants are the fallbacks when a key is absent or not numeric.
        /// </summary>
        public const string AGEABLE_LOCK_RETRIES = "AgeableLockRetries";
        public const string AGEABLE_LOCK_TIMEOUT = "AgeableLockTimeout";
        public const int DEFAULT_MAX_RETRIES = 3;
        public const int DEFAULT_RETRY_WAIT_PERIOD = 20;
        public const string VZ_MUTEX_EXT = ".vzmutex";

        private object _data;
        private HostConnectionDTO _hostConnection;
        private bool _isDisposed;
        /// <summary>
        /// Seeded from app settings each time an instance is built, because DefaultMaxRetries reads
        /// configuration on every call; the same holds for _retryWaitPeriod.
        /// </summary>
        private int _maxRetries = VirtualMachineLock.DefaultMaxRetries;
        private string _name;
        private string _path;
        private int _retryWaitPeriod = VirtualMachineLock.DefaultRetryWaitPeriod;
        /// <summary>
        /// Guards the wrapped lock and most settings; Monitor is reentrant, so properties that lock
        /// it can be called from code already holding it, as Lock does through Data.
        /// </summary>
        private readonly object _syncRoot = new object();
        private bool _waitTillAcquired;

        /// <summary>
        /// _lockResponse is written by the error event handler on the acquiring thread and read by
        /// PollAsyncAcquireDelegate after the event is signalled. _corruptLock becomes true when an
        /// aborted acquire never signalled; nothing in this class sets it back, so from then on
        /// every acquire on this instance fails.
        /// </summary>
        private LockResponse _lockResponse;
        private bool _corruptLock;

        private IAdapterFactory _adapterFactory = null;

        /// <summary>
        /// Recreated on every poll; the event handlers signal whichever instance the field points
        /// at when they run.
        /// </summary>
        private AutoResetEvent pollSync;

        #region Constructor

        public VirtualMachineLock(IAdapterFactory adapterFactory)
        {
            _adapterFactory = adapterFactory;
        }

        public VirtualMachineLock(IAdapterFactory adapterFactory, HostConnectionDTO connection) : this(adapterFactory)
        {
            _hostConnection = connection;
        }

        public VirtualMachineLock(IAdapterFactory adapterFactory, HostConnectionDTO connection, int maxRetries, int retryWaitPeriod)
            : this(adapterFactory, connection)
        {
            // The setters ignore values of zero or below, so passing 0 keeps the configured
            // defaults.
            MaxRetries = maxRetries;
            RetryWaitPeriod = retryWaitPeriod;
        }

        /// <summary>
        /// Copies factory, connection and retry settings but not Path, Name or the wrapped lock, so
        /// the copy builds its own AgeableLock on first use. With a null argument every field keeps
        /// its initializer value.
        /// </summary>
        public VirtualMachineLock(VirtualMachineLock vmLock)
        {
            if (vmLock != null)
            {
                _adapterFactory = vmLock._adapterFactory;
                HostConnection = vmLock.HostConnection;
                MaxRetries = vmLock.MaxRetries;
                RetryWaitPeriod = vmLock.RetryWaitPeriod;
            }
        }

        #endregion

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~VirtualMachineLock()
        {
            Dispose(false);
        }

        /// <summary>
        /// Only an explicit Dispose releases the wrapped lock; the finalizer path just sets the
        /// flag. Because the Data getter builds an AgeableLock when none exists, disposing an
        /// instance that never locked still constructs one and releases it.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_isDisposed)
            {
                if (disposing)
                {
                    if (Data is AgeableLock)
                    {
                        var mutex = Data as AgeableLock;
                        mutex.Release();
                        mutex.Dispose();
                    }
                }
            }
            _isDisposed = true;
        }

        #endregion

        /// <summary>
        /// Lazily constructs the AgeableLock from the current Path, Name, connection and retry
        /// settings on first read, so later changes to those don't reach it until _data is cleared,
        /// as Update does. The setter ignores null, so assigning null cannot clear it.
        /// </summary>
        public object Data
        {
            get
            {
                lock (_syncRoot)
                {
                    if (_data == null)
                    {
                        _data = new AgeableLock(Path, Name, _adapterFactory, HostConnection, MaxRetries, RetryWaitPeriod);
                    }
                    return _data;
                }
            }
            set
            {
                lock (_syncRoot)
                {
                    if (value != null)
                    {
                        _data = value;
                    }
                }
            }
        }

        public bool WaitTillAcquired
        {
            get
            {
                lock (_syncRoot)
                {
                    return _waitTillAcquired;
                }
            }
            set
            {
                lock (_syncRoot)
                {
                    _waitTillAcquired = value;
                }
            }
        }

        /// <summary>
        /// True when the wrapped lock is not held; like IsLocked, reading it creates the
        /// AgeableLock if none exists yet.
        /// </summary>
        public bool CanDestroy
        {
            get
            {
                bool wasDestroyed = true;
                lock (_syncRoot)
                {
                    var data = Data as AgeableLock;
                    if (data != null)
                    {
                        wasDestroyed = !(data.IsAcquired);
                    }
                    return wasDestroyed;
                }
            }
        }

        public bool IsLocked
        {
            get
            {
                bool locked = false;
                lock (_syncRoot)
                {
                    var data = Data as AgeableLock;
                    if (data != null)
                    {
                        locked = data.IsAcquired;
                    }
                    return locked;
                }
            }
        }

        public bool IsUnlocked
        {
            get { return !(IsLocked); }
        }

        /// <summary>
        /// Uses TryEnter rather than lock so a second caller doesn't block: if another thread holds
        /// _syncRoot, isLocked stays false and the finally block reports FailedLocked with the
        /// in-use message. The monitor is held for the whole acquire, which can take several
        /// minutes when the poll times out.
        /// </summary>
        public ILockImplementationResult Lock()
        {
            bool isLocked = false;
            LockImplementationResult result = new LockImplementationResult(LockResponse.Failed);

            try
            {
                isLocked = Monitor.TryEnter(_syncRoot);
                if (isLocked)
                {
                    var data = Data as AgeableLock;
                    if (data != null)
                    {
                        // A Failed result from the poll, which AbortLock returns, falls to the
                        // default branch and keeps the Failed response set at the start.
                        switch (PollAsyncAcquireDelegate(data))
                        {
                            case LockResponse.Ok:
                                // The poll only returns Ok after its own IsAcquired check, and
                                // success is claimed here only if the lock still reports acquired.
                                if (data.IsAcquired)
                                {
                                    result.Response = LockResponse.Ok;
                                    result.Message = ixleVanCommonStrings.Successfullyacquiredvmlock + data.Name;
                                }
                                else
                                {
                                    result.Response = LockResponse.Failed;
                                    result.Message = String.Format(ixleVanCommonStrings.Failedtoacquirevmlock, data.Name);
                                }
                                break;
                            case LockResponse.FailedException:
                                result.Response = LockResponse.FailedException;
                                result.Message = String.Format(ixleVanCommonStrings.FailedtoacquirevmlockException, data.Name);
                                break;
                            case LockResponse.FailedTimeout:
                                result.Response = LockResponse.FailedTimeout;
                                result.Message = string.Format(ixleVanCommonStrings.FailedtoacquirevmlockTimeout, data.Name);
                                break;
                            case LockResponse.FailedLockSshException:
                                result.Response = LockResponse.FailedLockSshException;
                                result.Message = string.Format(ixleVanCommonStrings.FailedtoacquirevmlockSSH, data.Name);
                                break;
                            case LockResponse.FailedLocked:
                                result.Response = LockResponse.FailedLocked;
                                result.Message = string.Format(ixleVanCommonStrings.FailedtoacquirevmlockRetryExceeded, data.Name);
                                break;
                            case LockResponse.FailedNoSuchFileOrDirectory:
                                result.Response = LockResponse.FailedNoSuchFileOrDirectory;
                                result.Message = string.Format(ixleVanCommonStrings.FailedtoacquirevmlockNoSuchFile, data.Name);
                                break;
                            default:
                                break;
                        }

                    }
                    else
                    {
                        result.Response = LockResponse.Failed;
                        result.Message = ixleVanCommonStrings.Failedtoacquirevmlock;
                    }
                    Logger.Get().WriteMessage(result.Message);
                }
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("[TaskLog] - VirtualMachineLock.Lock: exception during lock - " + ex.Message);
                Logger.Get().WriteError(ex);
                // Logs and rethrows; the finally block still runs and releases the monitor.
                throw;
            }
            finally
            {
                // isLocked is false only when TryEnter failed, so Exit is called exactly when this
                // thread owns the monitor.
                if (!isLocked)
                {
                    result.Response = LockResponse.FailedLocked;
                    result.Message = ixleVanCommonStrings.FailedtoacquirevmlockInUse;
                    Logger.Get().WriteMessage(result.Message);
                }
                else
                {
                    Monitor.Exit(_syncRoot);
                }
            }
            return result;
        }

        /// <summary>
        /// Runs vmLock.Acquire on a background thread and waits for it to signal. With
        /// SSHChannelWaitTime unset (60), each wait below is 60 * 3 = 180 seconds. Signalled with
        /// an error: wait up to 180 s more for the thread to end and return the error, else abort.
        /// Signalled without error: Ok if acquired, otherwise FailedLocked. No signal: abort. The
        /// configured value is read again at each use.
        /// </summary>
        public LockResponse PollAsyncAcquireDelegate(AgeableLock vmLock)
        {
            if (_corruptLock)
            {
                Logger.Get().WriteDebug("[TaskLog] - VirtualMachineLock.PollAsyncAcquireDelegate: Exiting... lock is corrupt.");
                return LockResponse.FailedException;
            }

            // Reset to Ok before the thread starts; only the error handler changes it.
            _lockResponse = LockResponse.Ok;
            pollSync = new AutoResetEvent(false);
            Thread async = new Thread(vmLock.Acquire)
                                    {
                                        Name = "VMLock Aquire " + vmLock.Host.Host,
                                        IsBackground = true
                                    };

            // Handlers are attached before Start so an event raised early in Acquire is not
            // missed, and detached in the finally block so repeated polls don't stack them on the
            // same lock.
            vmLock.AcquireLockError += vmLock_AcquireLockError;
            vmLock.AcquireLockFinished += vmLock_AcquireLockFinished;

            async.Start();

            Logger.Get().WriteDebug("[TaskLog] - VirtualMachineLock.PollAsyncAcquireDelegate: waiting for vmLock.Acquire.. ");

            try
            {
                if (pollSync.WaitOne(TimeSpan.FromSeconds(AppConfigHelper.GetValue("SSHChannelWaitTime", 60) * 3)))
                {
                    if (_lockResponse != LockResponse.Ok)
                    {
                        Logger.Get().WriteError("[TaskLog] - VirtualMachineLock.PollAsyncAcquireDelegate: vmLock.Acquire error during poll.. ");
                        if (async.Join(TimeSpan.FromSeconds(AppConfigHelper.GetValue("SSHChannelWaitTime", 60) * 3)))
                        {
                            Logger.Get().WriteError("[TaskLog] - VirtualMachineLock.PollAsyncAcquireDelegate: vmLock.Acquire Thread ended with error.. ");
                            return _lockResponse;
                        }

                        return AbortLock(vmLock, async);
                    }
                        if (vmLock.IsAcquired)
                        {
                            Logger.Get().WriteDebug("[TaskLog] - VirtualMachineLock.PollAsyncAcquireDelegate: vmLock.Acquire SUCCESS");
                            return LockResponse.Ok;
                        }

                        Logger.Get().WriteDebug("[TaskLog] - VirtualMachineLock.PollAsyncAcquireDelegate: vmLock.Acquire FailLock");
                        return LockResponse.FailedLocked;

                }
                
                return AbortLock(vmLock, async);
            }
            finally
            {
                vmLock.AcquireLockError -= vmLock_AcquireLockError;
                vmLock.AcquireLockFinished -= vmLock_AcquireLockFinished;
            }
        }

        /// <summary>
        /// Aborts the acquiring thread, then waits up to 2 * SSHChannelWaitTime seconds (120 by
        /// default) for a late finished or error signal. A signal means the thread got far enough
        /// to report and is logged as a possible open channel; no signal marks the instance
        /// corrupt. Either way the result is Failed.
        /// </summary>
        private LockResponse AbortLock(Lock vmLock, Thread async)
        {
            Logger.Get().WriteError("[TaskLog] - VirtualMachineLock.PollAsyncAcquireDelegate: vmLock.Acquire timed out");
            async.Abort();
            if (pollSync.WaitOne(TimeSpan.FromSeconds(AppConfigHelper.GetValue("SSHChannelWaitTime", 60) * 2)))
            {
                Logger.Get().WriteError("[TaskLog] - VirtualMachineLock.PollAsyncAcquireDelegate: Possible left open SSH channel");
            }
            else
            {
                Logger.Get().WriteError("[TaskLog] - VirtualMachineLock.PollAsyncAcquireDelegate: Aborting thread to release lock failed on " + vmLock.Host.Host);
                _corruptLock = true;
            }
            return LockResponse.Failed;
        }

        public void vmLock_AcquireLockFinished(object sender, EventArgs e)
        {
            pollSync.Set();
        }

        private void vmLock_AcquireLockError(object sender, ChannelErrorEventArgs e)
        {
            Logger.Get().WriteError("[TaskLog] - ERROR!! VirtualMachineLock.vmLock_AcquireLockError: error bubbled up - " + e.ChannelErrorMessage);
            // The match is case-insensitive through ToLower: a message containing "No Such File or
            // Directory" yields FailedNoSuchFileOrDirectory, anything else FailedException. The
            // response is stored before Set so the waiting thread sees it after waking.
            _lockResponse = e.Error.Message.ToLower().Contains("no such file or directory") ? LockResponse.FailedNoSuchFileOrDirectory : LockResponse.FailedException;
            pollSync.Set();
        }

        /// <summary>
        /// Releases and disposes the wrapped lock, then reports Ok only if it no longer shows as
        /// acquired. Exceptions are logged and swallowed, leaving the Failed result.
        /// </summary>
        public ILockImplementationResult Unlock()
        {
            LockImplementationResult result = new LockImplementationResult(LockResponse.Failed);
            try
            {
                lock (_syncRoot)
                {
                    // Data builds a new AgeableLock when none exists, so this path also releases a
                    // lock that was never acquired.
                    var data = Data as AgeableLock;
                    if (data != null)
                    {
                        data.Release();
                        data.Dispose();

                        if (!data.IsAcquired)
                        {
                            result.Response = LockResponse.Ok;
                        }
                    }
                    else
                    {
                        // Reached only when Data was set to an object that is not an AgeableLock.
                        Logger.Get().WriteMessage(Thread.CurrentThread.Name +  ": virtual machine failed to release lock ");
                    }
                }
            }
            catch (Exception exc)
            {
                Logger.Get().WriteError("VML unlock exception: {0}", exc.Message);
                Logger.Get().WriteError(exc);
            }
            return result;
        }

        /// <summary>
        /// Casts the argument to VirtualMachineLock, so any other ILockImplementation throws
        /// InvalidCastException. A different path drops the wrapped lock so the next read of Data
        /// rebuilds it; since the Path setter ignores null or empty, an empty incoming path still
        /// drops the lock but keeps the old path.
        /// </summary>
        public void Update(ILockImplementation lockImpl)
        {
            if (Path != ((VirtualMachineLock)lockImpl).Path)
            {
                Path = ((VirtualMachineLock)lockImpl).Path;
                _data = null;
            }

            HostConnection = ((VirtualMachineLock)lockImpl).HostConnection;

            // IsLocked reads Data, so when _data was just cleared a fresh AgeableLock is built
            // here; if it is not held it is disposed and cleared again, leaving the next Lock to
            // construct one with the updated connection.
            if (!IsLocked)
            {
                if (_data is IDisposable)
                {
                    (_data as IDisposable).Dispose();
                }
                _data = null;
            }
        }

        #region AgeableVMLock Props from ARLockMgrImpl

        /// <summary>
        /// Only "MaxRetries" and "RetryWaitPeriod" are recognised; other names, and null or empty
        /// ones, yield null.
        /// </summary>
        public object GetProperty(string name)
        {
            object retVal = null;
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            switch (name)
            {
                case "MaxRetries":
                    retVal = MaxRetries;
                    break;

                case "RetryWaitPeriod":
                    retVal = RetryWaitPeriod;
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// The value must be a boxed int: the cast throws for null or other numeric types. Unknown
        /// names are ignored, and the property setters skip values of zero or below.
        /// </summary>
        public void SetProperty(string name, object value)
        {
            if (string.IsNullOrEmpty(name))
            {
                return;
            }
            switch (name)
            {
                case "MaxRetries":
                    MaxRetries = (int)value;
                    break;

                case "RetryWaitPeriod":
                    RetryWaitPeriod = (int)value;
                    break;
            }
        }

        /// <summary>
        /// Copies the same settings as the copy constructor, so the clone has no path, name or
        /// wrapped lock of its own yet.
        /// </summary>
        public ILockImplementation Clone()
        {
            var temp = new VirtualMachineLock(_adapterFactory) { HostConnection = HostConnection };
            temp.MaxRetries = MaxRetries;
            temp.RetryWaitPeriod = RetryWaitPeriod;

            return temp;
        }

        #endregion

        public string Name
        {
            get
            {
                lock (_syncRoot)
                {
                    return _name;
                }
            }
            set
            {
                lock (_syncRoot)
                {
                    _name = value;
                }
            }
        }

        /// <summary>
        /// The setter ignores null and empty strings, so a path once set can't be cleared this way.
        /// </summary>
        public string Path
        {
            get
            {
                lock (_syncRoot)
                {
                    return _path;
                }
            }
            set
            {
                lock (_syncRoot)
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        _path = value;
                    }
                }
            }
        }

        public HostConnectionDTO HostConnection
        {
            get { return _hostConnection; }
            set { _hostConnection = value; }
        }

        public bool HasHostConnection
        {
            get
            {
                lock (_syncRoot)
                {
                    return (_hostConnection != null);
                }
            }
        }

        /// <summary>
        /// Values of zero or below are ignored, keeping the configured or previous count.
        /// </summary>
        public int MaxRetries
        {
            get
            {
                lock (_syncRoot)
                {
                    return _maxRetries;
                }
            }
            set
            {
                if (value > 0)
                {
                    _maxRetries = value;
                }
            }
        }

        public int RetryWaitPeriod
        {
            get
            {
                lock (_syncRoot)
                {
                    return _retryWaitPeriod;
                }
            }
            set
            {
                lock (_syncRoot)
                {
                    if (value > 0)
                    {
                        _retryWaitPeriod = value;
                    }
                }
            }
        }

        public static string VzMutexExt
        {
            get { return VZ_MUTEX_EXT; }
        }

        /// <summary>
        /// Reads the AgeableLockRetries setting on every call: a value that RegexLibrary.Number
        /// matches, such as "5", is converted and returned; a missing or non-matching one gives 3.
        /// </summary>
        public static int DefaultMaxRetries
        {
            get
            {
                string temp = ConfigurationManager.AppSettings.Get(AGEABLE_LOCK_RETRIES);
                int maxRetries = (temp != null) && RegexLibrary.Number.IsMatch(temp) ? Convert.ToInt32(temp) : DEFAULT_MAX_RETRIES;

                return maxRetries;
            }
        }

        /// <summary>
        /// Same rule for the AgeableLockTimeout setting, falling back to 20.
        /// </summary>
        public static int DefaultRetryWaitPeriod
        {
            get
            {
                string temp = ConfigurationManager.AppSettings.Get(AGEABLE_LOCK_TIMEOUT);
                int retryWaitPeriod = (temp != null) && RegexLibrary.Number.IsMatch(temp) ? Convert.ToInt32(temp) : DEFAULT_RETRY_WAIT_PERIOD;

                return retryWaitPeriod;
            }
        }

        /// <summary>
        /// Produces text such as " VirtualMachineLock (True) "; reading IsLocked may construct the
        /// wrapped lock.
        /// </summary>
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder();
            builder.Append(" VirtualMachineLock ");
            builder.Append("(" + IsLocked + ") ");

            return builder.ToString();
        }

        public delegate void AsyncLockAcquire();
    }
}
