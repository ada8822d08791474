/*
 * Base for long-running virtual appliance jobs that report progress through events and run child
 * tasks one at a time. RunTask starts a child IProgressMonitor, maps its progress into a slice of
 * this task's range, and blocks on the shared _waitForReady event until the child completes,
 * errors or times out. WaitForToolsInstallation powers the machine on if needed, can mount the
 * tools disk, then polls until a guest IP address appears or a configured number of minutes
 * passes. Every progress report goes through ProgrssEvent, which also records currentProgress, and
 * RunTask uses that value as the starting point for the next child.
 */
using System;
using Zalvitec.ixleVan.Facade;
using System.Threading;
using Zalvitec.Vmware.Vim40;
using Zalvitec.Common;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.BET.Interfaces;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Domain.Inventory;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.VirtualizationService;

namespace Zalvitec.ixleVan.Domain.Jobs
{
    /// <summary>
    /// Derived jobs override Start and, where they produce one, Result and ResultMoRefId.
    /// </summary>
    public abstract class VaTaskBase<T> : IProgressMonitor<T>, IDisposable
    {
        public event EventHandler<Facade.Arguments.ProgressEventArgs> OnProgressChanged;

        public event EventHandler<Facade.Arguments.ProgressEventArgs> OnCompleted;

        public event EventHandler<Facade.Arguments.TaskErrorEventArgs> OnError;

        public event EventHandler<Facade.Arguments.TaskCancelEventArgs> OnCancel;

        /// <summary>
        /// Set to the error state by RunTask and WaitForToolsInstallation on failure; RunTask also
        /// reads it to tell a new failure from an earlier one.
        /// </summary>
        protected TaskInfoState _state;
        protected string _error = string.Empty;
        protected readonly object _SyncRoot = new object();
        protected WebServiceConnectionDTO _connection;

        protected VADeploymentDTO _deploymentDTO;

        public Guid TaskID { get; protected set; }

        /// <summary>
        /// Last value sent through ProgrssEvent, on a 0 to 100 scale.
        /// </summary>
        protected int currentProgress;

        protected VirtualMachineNodeBE VaBe;
        protected VirtualMachineNodeDTO Va;

        protected bool toolsStarted;

        protected VaTaskBase()
        {
        }

        /// <summary>
        /// Does nothing here; derived jobs supply the work.
        /// </summary>
        public virtual void Start()
        {
        }

        #region Tools


        protected void WaitForToolsInstallation(bool mountDisk)
        {
            TaskName = ixleVanCommonStrings.VADInstallTools;
            // The local PowerState is set by hand after power-on so later checks on VaBe see the
            // machine as running.
            if (VaBe.PowerState == PowerStateTypes.PoweredOff)
            {
                RunTask(VaBe.PowerOn(), 5, ixleVanCommonStrings.VADErrorTimeoutPowerOff);
                VaBe.PowerState = PowerStateTypes.PoweredOn;
            }
            if (mountDisk)
            {
                VirtualizationAccess.VirtualMachineManager(_connection).MountToolsDisk(Va.VirtualizationObjectRefID);
            }
            // The first 15 points cover power-on and mounting; polling fills the remaining 85.
            ProgrssEvent(15);
            DateTime ToolsStart = DateTime.Now;
            int waitTime = AppConfigHelper.GetValue("vmWareToolsStartTime", 4);
            TimeSpan timeout = new TimeSpan(0, waitTime, 0);
            toolsStarted = false;
            // Each minute holds six 10-second sleeps, so 85 points are spread over 6 × waitTime
            // polls; with the default of 4 minutes each poll adds 85/24 ≈ 3.54, reaching about 100
            // after 24 polls.
            double progressIncreament = ((double)85 / ((double)6 * waitTime));
            int progCounter = 1;
            while ((DateTime.Now - ToolsStart) < timeout && toolsStarted == false)
            {
                VirtualMachineNodeDTO vm = VirtualizationAccess.VirtualMachineManager(_connection).GetVirtualMachineByRefID(Va.VirtualizationObjectRefID, "4.0");
                if (vm != null)
                {
                    // A failed lookup keeps the previous Va, so the reference ID stays usable for
                    // the next poll.
                    Va = vm;
                }
                if (vm == null || string.IsNullOrEmpty(vm.GuestIpAddress))
                {
                    System.Threading.Thread.Sleep(10000);
                    ProgrssEvent((int)((progressIncreament * progCounter) + 15));
                    progCounter++;
                }
                else
                {
                    toolsStarted = true;
                }
            }
            // Without the RemoveVAOnToolTimeout setting, a timeout still falls through to 100% and
            // completion.
            if (toolsStarted == false && AppConfigHelper.GetValue("RemoveVAOnToolTimeout", false))
            {
                this._state = TaskInfoState.TaskInfoStateError;
                _error = ixleVanCommonStrings.VADErrorInstallTools;
                throw new Exception(_error);
            }
            ProgrssEvent(100);
            TaskComplete();
        }


        #endregion

        #region VAD Events and support Functions

        /// <summary>
        /// currentProgress is updated even when nobody is subscribed, because RunTask depends on
        /// it.
        /// </summary>
        protected void ProgrssEvent(int progress)
        {
            currentProgress = progress;
            if (OnProgressChanged != null)
            {
                OnProgressChanged(this, new Facade.Arguments.ProgressEventArgs(TaskName, progress));
            }
        }

        /// <summary>
        /// Goes through the virtual Completed, so a derived override is used here too.
        /// </summary>
        protected void TaskComplete()
        {
            this.Completed(new Facade.Arguments.ProgressEventArgs(TaskName, 100));
        }

        /// <summary>
        /// Runs the given progress monitor tasks and waits for it to finish
        /// </summary>
        protected void RunTask(IProgressMonitor monitor, int taskWeight, string timeoutError)
        {
            RunTask(monitor, taskWeight, timeoutError, 1);
        }

        /// <summary>
        /// Blocks the caller until the child signals or minuteTimeout minutes pass; the monitor is
        /// disposed on every exit path, including the exceptions thrown below.
        /// </summary>
        protected void RunTask(IProgressMonitor monitor, int taskWeight, string timeoutError, int minuteTimeout)
        {
            Logger.Get().WriteMessage("VAD:Starting Task: " + (monitor == null ? "Null Task--Not Good" : monitor.TaskName));
            // If the task was already in error when called, as during cleanup, that earlier error
            // alone does not make this call throw; a new error from the child clears the flag so
            // it does.
            bool runFromErrorCleanup = (_state == TaskInfoState.TaskInfoStateError);
            int taskProgress = currentProgress;
            using (monitor)
            {
                monitor.OnProgressChanged += delegate(object sender, Facade.Arguments.ProgressEventArgs e)
                {
                    // The child's 0 to 100 is scaled into taskWeight points above the starting
                    // value: starting at 15 with weight 5, a child report of 50 gives 15 + 2 = 17.
                    // Lower values are dropped so progress never moves backward.
                    int monTask = taskProgress + (int)(((double)e.Value) * ((double)taskWeight / 100));
                    if (monTask > currentProgress)
                    {
                        ProgrssEvent(monTask);
                    }
                };
                monitor.OnCompleted += delegate(object sender, Facade.Arguments.ProgressEventArgs e)
                {
                    _waitForReady.Set();
                };
                monitor.OnError += delegate(object sender, Facade.Arguments.TaskErrorEventArgs e)
                {
                    this.Error = e.Message;
                    this._state = TaskInfoState.TaskInfoStateError;
                    runFromErrorCleanup = false;
                    _waitForReady.Set();

                };
                // Reset before Start so a signal left from an earlier child does not release the
                // wait, and so a child that finishes inside Start is still seen.
                _waitForReady.Reset();
                monitor.Start();
                // On timeout this class raises OnError itself with timeoutError, because the child
                // never reported.
                if (_waitForReady.WaitOne(new TimeSpan(0, minuteTimeout, 0)) == false)
                {
                    this._state = TaskInfoState.TaskInfoStateError;
                    _error = timeoutError;
                    if (OnError != null)
                    {
                        OnError(this, new Facade.Arguments.TaskErrorEventArgs(TaskName, Error));
                    }
                    throw new Exception();
                }
                if (runFromErrorCleanup == false && this._state == TaskInfoState.TaskInfoStateError)
                {
                    throw new Exception();
                }
                else
                {
                    // On success the full slice is reported; in WaitForToolsInstallation power-on
                    // starts from 0 with weight 5 and ends at 5.
                    ProgrssEvent(taskProgress + taskWeight);
                }
            }
        }

        /// <summary>
        /// Unlike ProgrssEvent, this does not update currentProgress.
        /// </summary>
        protected virtual void ProgressChanged(Facade.Arguments.ProgressEventArgs e)
        {
            if (OnProgressChanged != null)
            {
                OnProgressChanged(this, e);
            }
        }

        protected virtual void Completed(Facade.Arguments.ProgressEventArgs e)
        {
            if (OnCompleted != null)
            {
                OnCompleted(this, e);
            }
        }

        protected virtual void Errored(Facade.Arguments.TaskErrorEventArgs e)
        {
            if (OnError != null)
            {
                OnError(this, e);
            }
        }

        protected virtual void Cancelled(Facade.Arguments.TaskCancelEventArgs e)
        {
            if (OnCancel != null)
            {
                OnCancel(this, e);
            }
        }
        #endregion

        /// <summary>
        /// Returns default(T) and ignores assignments unless a derived class overrides it.
        /// </summary>
        public virtual T Result
        {
            get { return default(T); }
            protected set { }
        }

        private string _taskName = string.Empty;
        /// <summary>
        /// Returns the enum member name of _state, read under _SyncRoot.
        /// </summary>
        public string State
        {
            get
            {
                string _statestring;
                lock (_SyncRoot)
                {
                    _statestring = Enum.GetName(typeof(TaskInfoState), _state);
                }
                return _statestring;

            }
        }

        protected IDependencyManagers DependencyManagers;
        /// <summary>
        /// Shared by every RunTask call on this instance, so child tasks have to run one after
        /// another.
        /// </summary>
        protected ManualResetEvent _waitForReady = new ManualResetEvent(false);

        public string TaskName
        {
            get
            {
                string _and;
                lock (_SyncRoot)
                {
                    _and = _taskName;
                }
                return _and;
            }
            // Setting a non-empty name reports 0 and resets currentProgress, so a following
            // RunTask scales from 0.
            protected set
            {
                _taskName = value;
                if (!string.IsNullOrEmpty(_taskName))
                {
                    ProgrssEvent(0);
                }
            }
        }
        public string Error
        {
            get
            {
                string _anderror;
                lock (_SyncRoot)
                {
                    _anderror = _error;
                }
                return _anderror;
            }
            protected set
            {
                lock (_SyncRoot)
                {
                    _error = value;
                }
            }
        }


        /// <summary>
        /// Empty unless a derived job overrides it.
        /// </summary>
        public virtual string ResultMoRefId
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Closes the wait handle, so RunTask cannot be used after disposal.
        /// </summary>
        public virtual void Dispose()
        {
            _waitForReady.Close();
        }
    }
}
