/*
 * Holds the state and helpers shared by restore engines. The first constructor copies the
 * overwrite and power-on flags, the save point, the target host and the source repository ID out
 * of the restore job task, and Dispose releases the running restore sub-task and drops those
 * references. ExecuteTask runs one step against a task and then advances its percentage by a fixed
 * weight. RunTask connects a progress monitor's events to a sub-task, starts the monitor, and
 * turns a reported error into a TaskFailedException once the monitor has been disposed.
 */
using System;
using Zalvitec.TaskFramework;
using Zalvitec.BET;
using Zalvitec.BET.ESXHost.Commands;
using Zalvitec.BET.Interfaces;
using Zalvitec.BET.TargetDevice;
using Zalvitec.Common;
using Zalvitec.Common.Domain;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Exceptions;
using Zalvitec.ixleVan.Facade;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.Facade.Interfaces.Jobs;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Locks;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Logging;
using Zalvitec.Loggers;
using Zalvitec.Shell;
using Zalvitec.Shell.Interfaces;
using Exception = System.Exception;
using ApplicationException = System.ApplicationException;
using InvalidOperationException = System.InvalidOperationException;
using Zalvitec.ixleVan.Facade.VirtualMachine;

using Zalvitec.Vmware.Exceptions;
using Zalvitec.ixleVan.Exceptions.Domain;
using Zalvitec.Vmware;

namespace Zalvitec.ixleVan.Domain.Engine
{
    internal abstract class RestoreEngineBase : EngineBase
    {
        #region delegates

        /// <summary>
        /// Step run by ExecuteTask; it receives the task whose percentage is advanced afterwards.
        /// </summary>
        protected delegate void TaskActionHandler(Zalvitec.TaskFramework.Task task);

        /// <summary>
        /// Completion callback for RunTask; it gets the monitor's Result and the parent task passed
        /// to RunTask.
        /// </summary>
        protected delegate void ProgressMonitorHandler(Object result, IProgressable task);

        #endregion

        #region private members

        private IRestoreJobTaskBE _restoreJobTask;

        /// <summary>
        /// Read once in the constructor and readonly, so the flags keep their values after Dispose
        /// clears _restoreJobTask.
        /// </summary>
        private readonly bool _shouldPowerOn;
        private readonly bool _shouldOverwrite;

        /// <summary>
        /// Sub-task currently running; Dispose disposes it only on an explicit dispose, and clears
        /// the reference in every case.
        /// </summary>
        protected TaskFramework.Task _currentRestoreTask;

        protected readonly Guid _sourceRepositoryID;

        #endregion

        #region protected members

        /// <summary>
        /// Cast from the job task's save point, so a save point of another type fails at
        /// construction with an InvalidCastException.
        /// </summary>
        protected RestoreSavePointDTO _targetVmSavePoint;

        protected IHostSystemNodeBE _targetHostBE;

        protected bool IsRestoreHostEsxi { get; set; }

        #endregion

        #region ctor

        /// <summary>
        /// Chains to the protected constructor first so UserLogger is set, then assigns
        /// _restoreJobTask before the lines below, which read through the RestoreJobTaskBE
        /// property; moving that assignment later would make them dereference null.
        /// </summary>
        internal RestoreEngineBase(IRestoreJobTaskBE restoreJobTaskBE, IUserLogger taskUserLogger, IAdapterFactory adapterFactory, 
            IDependencyManagers dependencyManagers)
            : this(taskUserLogger, adapterFactory, dependencyManagers)
        {
            _restoreJobTask = restoreJobTaskBE;
            _shouldOverwrite = _restoreJobTask.OverwriteFlag;
            _shouldPowerOn = _restoreJobTask.PowerOnFlag;
            _targetVmSavePoint = (RestoreSavePointDTO)RestoreJobTaskBE.RestoreSavePoint;
            _targetHostBE = RestoreJobTaskBE.TargetHost;
            _sourceRepositoryID = RestoreJobTaskBE.Repository.ID;

        }

        /// <summary>
        /// Leaves the job task, save point and host null, both flags false and _sourceRepositoryID
        /// as Guid.Empty.
        /// </summary>
        protected RestoreEngineBase(IUserLogger taskUserLogger, IAdapterFactory adapterFactory, 
            IDependencyManagers dependencyManagers)
            : base(adapterFactory, dependencyManagers)
        {
            UserLogger = taskUserLogger;
        }

        #endregion

        #region Overriden Methods

        /// <summary>
        /// Releases all unmanaged resources used by this instance.
        /// </summary>
        /// <remarks>
        /// If overriden, do not forget to call base class implementation.
        /// </remarks>
        /// <param name="disposing">Indicates if explicit dispose been called</param>
        protected override void Dispose(bool disposing)
        {
            // The sub-task is disposed only when disposing is true; the references below are
            // cleared on either path.
            if (disposing)
            {
                if (_currentRestoreTask != null)
                    _currentRestoreTask.Dispose();
            }

            _restoreJobTask = null;
            _targetHostBE = null;
            _targetVmSavePoint = null;
            _currentRestoreTask = null;

            base.Dispose(disposing);
        }

        #endregion

        #region internal protected properties

        /// <summary>
        /// Gets the restore job task business entity.
        /// </summary>
        /// <value>The restore job task business entity.</value>
        internal IRestoreJobTaskBE RestoreJobTaskBE
        {
            // Returns null once Dispose has run.
            get { return _restoreJobTask; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance should power on.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance should power on; otherwise, <c>false</c>.
        /// </value>
        protected bool ShouldPowerOn
        {
            get { return _shouldPowerOn; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance should overwrite.
        /// </summary>
        /// <value><c>true</c> if this instance should overwrite; otherwise, <c>false</c>.</value>
        protected bool ShouldOverwrite
        {
            get { return _shouldOverwrite; }
        }

        #endregion

        #region utility methods

        /// <summary>
        /// The weight is added to whatever percentage the handler leaves, e.g. a task at 40 with
        /// weight 20 ends at 60; if the handler throws, the status is not advanced.
        /// </summary>
        protected static void ExecuteTask(TaskActionHandler handler, TaskFramework.Task task, int weight)
        {
            handler(task);
            task.SetStatus(task.PercentCompleted + weight);
        }

        /// <summary>
        /// Both subTask and monitor are disposed here, so callers must not reuse them after this
        /// returns or throws.
        /// </summary>
        protected static void RunTask(IProgressable task, TaskFramework.Task subTask, IProgressMonitor monitor, ProgressMonitorHandler OnCompleteHandler)
        {
            using (subTask)
            {
                bool taskFailed = false;
                TaskErrorEventArgs errorArgs = null;
                using (monitor)
                {
                    monitor.OnProgressChanged += (sender, e) => subTask.SetStatus(e.Value);
                    // The error is only recorded inside the event; the throw below happens after
                    // the monitor's using block ends, so only errors raised before Start returns
                    // cause a failure.
                    monitor.OnError += (sender, e) => { taskFailed = true; errorArgs = e; };
                    if (OnCompleteHandler != null)
                        monitor.OnCompleted +=
                            (a, c) =>
                            {
                                // The handler runs before the sub-task is set to 100, so if it
                                // throws the sub-task is not marked complete.
                                OnCompleteHandler(monitor.Result, task);
                                subTask.SetStatus(100);
                            };
                    else
                        monitor.OnCompleted +=
                            (a, c) => subTask.SetStatus(100);

                    monitor.Start();
                }
                // see VMNERWS-983 for this added condition
                if (taskFailed)
                {
                    // errorArgs is set together with taskFailed, so it is not null here.
                    throw new TaskFailedException(errorArgs.Message);
                }
            }
        }

        #endregion
    }
}
