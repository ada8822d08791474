using System;
using System.Diagnostics;
using System.Threading;
using Zalvitec.BET.vzlock;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Logging;
using Zalvitec.Shell.Arguments;
using Zalvitec.Shell.Interfaces;
using Zalvitec.TaskFramework;
using Zalvitec.Vmware;

namespace Zalvitec.ixleVan.Locks.Mutex
{
    /// <summary>
    /// Mutex that ages over time and maintains itself throughout the life of the object.
    /// The procedure for obtaining the lock is as follows:
    /// *  By default, the lock will acquire itself void of consideration regarding its current count if the lock is not busy with another operation.
    /// *  If the lock is busy, the AgeableMutex will acquire itself when the busy count is tied to the last
    /// acquired lock. The conditional to whether the AgeableMutex will acquire itself is based on whether the
    /// BusyCount matches the last AgeableMutex's LastAccurateBusyCount value.
    /// </summary>
    public class AgeableLock : Lock, IProgressable
    {
        public class LostLockEventArgs : EventArgs
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="LostLockEventArgs" /> class.
            /// </summary>
            /// <param name="e">The e.</param>
            public LostLockEventArgs(Exception e)
            {
                Exception = e;
            }

            /// <summary>
            /// Gets or sets the exception.
            /// </summary>
            /// <value>
            /// The exception.
            /// </value>
            public Exception Exception
            {
                get;
                set;
            }
        }

        public static readonly TimeSpan DefaultForce = TimeSpan.FromSeconds(60);
        public static readonly TimeSpan DefaultSpeed = TimeSpan.FromSeconds(20);


        private readonly string _appName;
        private Ager _ager;
        private TimeSpan _retryWaitPeriod = TimeSpan.FromSeconds(20);
        private readonly int _maxRetries = 3; // 1 original attempt + 2 retries
        private TimeSpan _speed;
        private TimeSpan _force;
        private bool _isAcquired;
        private readonly Guid _id;

        /// <summary>
        /// Initializes a new instance of the <see cref="AgeableLock" /> class.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="appName">Name of the app.</param>
        /// <param name="adapterFactory">The adapter factory.</param>
        /// <exception cref="System.ArgumentNullException">host</exception>
        public AgeableLock(string path, string appName, IAdapterFactory adapterFactory, IHostSshCredentials host)
            : base(path, host, adapterFactory)
        {
            if (host == null)
                throw new ArgumentNullException("host");

            _id = Guid.NewGuid();
            _appName = appName;
            Initialize();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AgeableLock"/> class.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="appName">Name of the app.</param>
        /// <param name="adapterFactory">The swallow factory.</param>
        /// <param name="host">The host.</param>
        /// <param name="maxRetries">The max retries.</param>
        /// <param name="retryWaitPeriod">The retry wait period.</param>
        /// <exception cref="System.ArgumentNullException"></exception>
        public AgeableLock(string path, string appName, IAdapterFactory adapterFactory, IHostSshCredentials host, int maxRetries,
            int retryWaitPeriod)
            : base(path, host, adapterFactory)
        {
            if (host == null)
                throw new ArgumentNullException("host");

            _id = Guid.NewGuid();
            _appName = appName;
            Initialize();
            if (maxRetries > 0)
            {
                _maxRetries = maxRetries;
            }

            if (retryWaitPeriod > 0)
            {
                _retryWaitPeriod = TimeSpan.FromSeconds(retryWaitPeriod);
            }
        }

        /// <summary>
        /// Inits this instance.
        /// </summary>
        private void Initialize()
        {
            _speed = DefaultSpeed;
            _force = DefaultForce;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is acquired.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is acquired; otherwise, <c>false</c>.
        /// </value>
        public bool IsAcquired
        {
            get
            {
                return _isAcquired;
            }
            protected set
            {
                _isAcquired = value;
            }
        }

        /// <summary>
        /// Gets or sets the speed that remote lock updates itself.
        /// </summary>
        /// <value>
        /// The speed.
        /// </value>
        public TimeSpan Speed
        {
            get
            {
                return _speed;
            }
            set
            {
                _speed = value;
            }
        }

        /// <summary>
        /// Gets or sets the force.
        /// </summary>
        /// <value>
        /// The force.
        /// </value>
        public TimeSpan Force
        {
            get
            {
                return _force;
            }
            set
            {
                _force = value;
            }
        }

        /// <summary>
        /// Gets the name of the app.
        /// </summary>
        /// <value>
        /// The name of the app.
        /// </value>
        public string AppName
        {
            get
            {
                return _appName;
            }
        }

        /// <summary>
        /// Gets the max retries.
        /// </summary>
        /// <value>
        /// The max retries.
        /// </value>
        public int MaxRetries
        {
            get
            {
                return _maxRetries;
            }
        }

        /// <summary>
        /// Gets or sets the retry wait period.
        /// </summary>
        /// <value>
        /// The retry wait period.
        /// </value>
        public int RetryWaitPeriod
        {
            get
            {
                return (int)_retryWaitPeriod.TotalSeconds;
            }
            set
            {
                _retryWaitPeriod = TimeSpan.FromSeconds(value);
            }
        }

        #region Implementation of IProgressable

        bool IProgressable.Asynchronous { get; set; }

        /// <summary>
        /// Unique identifier.
        /// </summary>
        public Guid Id
        {
            get
            {
                return _id;
            }
        }

        /// <summary>
        /// Fires to notify something has changed in our task
        /// </summary>
        public event EventHandler<TaskProgressChangedEventArgs> TaskProgressChanged;

        /// <summary>
        /// Fires when execution is completed.
        /// </summary>
        public event EventHandler<TaskEventArgs> TaskCompleted;

        /// <summary>
        /// Fires when we're aborting
        /// </summary>
        public event EventHandler<TaskEventArgs> TaskAborted;

        /// <summary>
        /// Fires if execution fails.
        /// </summary>
        public event EventHandler<TaskFailedEventArgs> TaskFailed;

        /// <summary>
        /// Fires just before execution of TaskDelegate happens.
        /// </summary>
        public event EventHandler<TaskExecutingEventArgs> TaskExecuting;

        /// <summary>
        /// Attach handlers.
        /// </summary>
        /// <param name="target">The target.</param>
        void IProgressable.AttachHandlers(IProgressable target)
        {
            Progressable.AttachTaskAborted(TaskAborted, target);
            Progressable.AttachTaskCompleted(TaskCompleted, target);
            Progressable.AttachTaskExecuting(TaskExecuting, target);
            Progressable.AttachTaskFailed(TaskFailed, target);
            Progressable.AttachTaskProgressChanged(TaskProgressChanged, target);
        }

        /// <summary>
        /// Detach handlers.
        /// </summary>
        /// <param name="target">The target.</param>
        void IProgressable.DetachHandlers(IProgressable target)
        {
            Progressable.DetachTaskAborted(TaskAborted, target);
            Progressable.DetachTaskCompleted(TaskCompleted, target);
            Progressable.DetachTaskExecuting(TaskExecuting, target);
            Progressable.DetachTaskFailed(TaskFailed, target);
            Progressable.DetachTaskProgressChanged(TaskProgressChanged, target);
        }
        #endregion

        /// <summary>
        /// Raised when [lock lost].
        /// </summary>
        public event EventHandler<LostLockEventArgs> LockLost;

        /// <summary>
        /// Gets a AgeableMutex for the given path. When this method returns, the lock will have been acquired.
        /// </summary>
        /// <param name="path">The path on the host to the lock file.</param>
        /// <param name="appName">Name of the application that is using the mut.</param>
        /// <param name="adapterFactory">The adapter factory.</param>
        /// <param name="host">The host where the mutex lock file will be located.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">
        /// </exception>
        public static AgeableLock Get(string path, string appName, IAdapterFactory adapterFactory, IHostSshCredentials host)
        {
            return Get(path, appName, adapterFactory, host, null);
        }

        /// <summary>
        /// Gets a AgeableMutex with an hour for the given path. When this method returns, the lock will have been acquired.
        /// </summary>
        /// <param name="path">The path on the host to the lock file.</param>
        /// <param name="appName">Name of the application that is using the mutex lock.</param>
        /// <param name="adapterFactory">The adapter factory.</param>
        /// <param name="host">The host where the mutex lock file will be located.</param>
        /// <param name="lostLockHandler">The lost lock handler called when lock is lost during processing.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">
        /// </exception>
        public static AgeableLock Get(string path, string appName, IAdapterFactory adapterFactory, IHostSshCredentials host,
                                           EventHandler<LostLockEventArgs> lostLockHandler)
        {
            var mut = new AgeableLock(path, appName, adapterFactory, host);
            if (lostLockHandler != null)
            {
                mut.LockLost += lostLockHandler;
            }

            mut.Acquire();
            if (!mut.IsAcquired)
            {
                throw new TimeoutException("Lock could not be acquired.");
            }
            return mut;
        }


        /// <summary>
        /// Releases unmanaged resources and performs other cleanup operations before the
        /// <see cref="AgeableLock"/> is reclaimed by garbage collection.
        /// </summary>
        ~AgeableLock()
        {
            Dispose(false);
        }

        #region Error Handler Events

        /// <summary>
        /// Occurs when [acquire lock error].
        /// </summary>
        public event EventHandler<ChannelErrorEventArgs> AcquireLockError;

        /// <summary>
        /// Occurs when [acquire lock finished].
        /// </summary>
        public event EventHandler AcquireLockFinished;

        /// <summary>
        /// Locks the open error handler.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Zalvitec.Shell.Arguments.ChannelErrorEventArgs"/> instance containing the event data.</param>
        private void LockOpenErrorHandler(object sender, ChannelErrorEventArgs e)
        {
            var handler = AcquireLockError;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        /// <summary>
        /// Locks the open finished handler.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void LockOpenFinishedHandler(object sender, EventArgs e)
        {
            var handler = AcquireLockFinished;
            if (handler != null)
            {
                handler(sender, e);
            }
        }
        #endregion

        /// <summary>
        /// Acquire Implementation of the lock, hides the method in the Lock base class
        /// </summary>
        public void Acquire()
        {
            try
            {
                using (new Tracer())
                {
                    if (IsAcquired == false || _ager == null)
                    {
                        using (var lockOpen = new AcquireLockAction(this))
                        {
                            lockOpen.LockOpenError += LockOpenErrorHandler;
                            for (int retryCount = 0; retryCount < _maxRetries; retryCount++)
                            {
                                lockOpen.Apply(_force);

                                if (IsAcquired)
                                {
                                    _ager = new Ager(this, _retryWaitPeriod, _force, TimeSpan.FromMilliseconds((int)_retryWaitPeriod.TotalMilliseconds * 10), _id.ToString(), AdapterFactory);
                                    _ager.Disconnected += OnLockAgerDisconnected;
                                    _ager.Start(60000);
                                    break;
                                }

                                Thread.Sleep(_retryWaitPeriod);
                            }
                            lockOpen.LockOpenError -= LockOpenErrorHandler;
                        }
                    }
                }
            }
            catch (ThreadAbortException)
            {
                if (_ager != null)
                {
                    _ager.Disconnected -= OnLockAgerDisconnected;
                    _ager.Dispose();
                    _ager = null;
                    IsAcquired = false;
                }
            }
            catch (Exception e)
            {
                LockOpenErrorHandler(this, new ChannelErrorEventArgs(e));
            }
            finally
            {
                LockOpenFinishedHandler(this, new EventArgs());
            }
        }

        /// <summary>
        /// Guarantees the lock is released and does not change the count.
        /// </summary>
        public void Release()
        {
            using (new Tracer())
            {
                if (!IsAcquired)
                {
                    throw new InvalidOperationException("Lock has not been acquired or was lost.");
                }

                try
                {
                    using (var lockClose = new ReleaseLockAction(this))
                    {
                        lockClose.Apply(_force);
                    }
                }
                catch (Exception ex)
                {
                    Debug.WriteLine("Exception in release." + ex.Message);
                }
                finally
                {
                    if (_ager != null)
                    {
                        _ager.Disconnected -= OnLockAgerDisconnected;
                        _ager.Dispose();
                        _ager = null;
                    }
                }
            }
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            using (new Tracer())
            {
                base.Dispose(disposing);

                if (disposing)
                {
                    if (IsAcquired)
                    {
                        Release();
                    }

                    if (_ager != null)
                    {
                        _ager.Disconnected -= OnLockAgerDisconnected;
                        _ager.Dispose();
                        _ager = null;
                    }

                    try
                    {
                        if (IsAcquired)
                        {
                            EsxHostFileManager esxhost = new EsxHostFileManager(AdapterFactory, Host);
                            esxhost.RemoveFile(Name);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Get().WriteError("Errror removing mutex file:" + ex.Message);
                        throw ex;
                    }
                    finally
                    {
                        IsAcquired = false;
                    }
                }
            }
        }

        /// <summary>
        /// Raises the <see cref="AgeableLock.LockLost"/> event when [lock ager disconnected].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Zalvitec.ixleVan.Locks.Mutex.Ager.DisconnectedEventArgs"/> instance containing the event data.</param>
        private void OnLockAgerDisconnected(object sender, Ager.DisconnectedEventArgs e)
        {
            if (LockLost == null)
                return;

            // notify consumer that we lost the lock
            foreach (var eh in LockLost.GetInvocationList())
            {
                var handler = eh as EventHandler<LostLockEventArgs>;
                if (handler != null) handler.BeginInvoke(this, new LostLockEventArgs(e.Error), null, null);
            }
        }

        private LockInfo CreateLockInfo()
        {
            var holder = new AgingLockHolder
            {
                ID = _id,
                Host = Environment.MachineName,
                Application = _appName,
                ProcessID = Process.GetCurrentProcess().Id,
                AgingSpeed = (int)_retryWaitPeriod.TotalSeconds
            };

            var policy = new AgingMutexPolicy
            {
                Busy = true,
                Holder = holder
            };

            var info = new LockInfo
            {
                Policy = policy
            };
            return info;
        }

        private class AcquireLockAction : LockAction
        {
            private readonly AgeableLock _ageableLock;
            private LockInfo _last;

            public AcquireLockAction(AgeableLock ageableLock)
                : base(ageableLock)
            {
                _ageableLock = ageableLock;
            }

            protected override void InternalApply(LockInfo current)
            {
                if (current == null || !current.Policy.Busy ||
                    _last != null && current.Policy is AgingMutexPolicy && _last.Policy is AgingMutexPolicy &&
                    ((AgingMutexPolicy)current.Policy).Holder.Equals(((AgingMutexPolicy)_last.Policy).Holder))
                {
                    // Lock is open for business, start ageing the lock
                    _ageableLock.Write(_ageableLock.CreateLockInfo().ToXml());
                    _ageableLock.IsAcquired = true;
                }
                else
                {
                    // Lock is busy, need to cage ourselves
                    _last = current;
                    var holder = (AgingMutexPolicy)current.Policy;
                    _ageableLock.RetryWaitPeriod = holder.Holder.AgingSpeed;
                }
            }
        }

        private class ReleaseLockAction : LockAction
        {
            private readonly AgeableLock _ageableLock;

            public ReleaseLockAction(AgeableLock _ageableLock)
                : base(_ageableLock)
            {
                this._ageableLock = _ageableLock;
            }

            protected override void InternalApply(LockInfo info)
            {
                if (info == null)
                    info = _ageableLock.CreateLockInfo();

                info.Policy.Busy = false;
                _ageableLock.Write(info.ToXml());
            }
        }
    }
}
