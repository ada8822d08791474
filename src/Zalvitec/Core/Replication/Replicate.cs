/*
 * Runs one replication or test failover from start to end. Execute stores the caller's
 * configuration and notifier, opens the support and user logs, and builds an EngineConfiguration
 * by loading hosts, VMs and virtual appliances from the mapped credentials. It then prunes or
 * rejects transports, swaps source and target for reverse replication, picks an engine, wires its
 * events and starts it. Engine tasks report through the handlers that Hookup attaches; these keep
 * a per-Task progress tree and push serialized snapshots of the top-level Progress to the
 * notifier, either on a background thread or synchronously. _progressor is shared across threads
 * under _progressorLock and the cancel flag under _cancelLocker. Execute's finally block sends a
 * final synchronous status, then disposes the engine and releases the configuration and notifier.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using Zalvitec.Common;
using Zalvitec.Common.Types;
using Zalvitec.Core.Domain.Vmware;
using Zalvitec.Core.Domain.Vmware.FilterFile;
using Zalvitec.Core.Replication.Enums;
using Zalvitec.Core.Replication.Interfaces;
using Zalvitec.Shell.Interfaces;
using Zalvitec.Shell.SSH;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Exceptions.Domain;
using Zalvitec.ixleVan.Exceptions.Facade;
using Zalvitec.ixleVan.Localization;
using Zalvitec.Logging;
using System.Text;
using System.Reflection;
using Zalvitec.ixleVan.Localization.Properties;
using System.Threading;
using System.Runtime.Serialization;
using Zalvitec.BET.Interfaces;
using Zalvitec.BET;
using System.IO;
using Zalvitec.Common.ErrorHandler;
using Zalvitec.Loggers;
using HostConnection = Zalvitec.Core.Domain.Vmware.HostConnection;

namespace Zalvitec.Core.Replication
{
	
    #region Engine

    /// <summary>
    /// Our main ringmaster. This class stages the steps needed to replicate and failover virtual
    /// machines in all their various flavors.
    /// </summary>
    internal class Replicate : MarshalByRefObject, IProgressRelayer, IProgressable, IReplicate, IDisposable
    {

        #region Events

        /// <summary>
        /// Raised as an activity involved in a task begins.
        /// </summary>
        public event EventHandler<TaskProgressChangedEventArgs> TaskProgressChanged;

        /// <summary>
        /// Raised when a task completes successfully.
        /// </summary>
        public event EventHandler<TaskEventArgs> TaskCompleted;

        /// <summary>
        /// Raised when a task is aborted due to user's request. <para/>
        /// This technically is a completion event, so after a task is terminated, it fires the {TaskCompleted} event as well.
        /// </summary>
        public event EventHandler<TaskEventArgs> TaskAborted;

        /// <summary>
        /// Raised when a task fails by some exception.
        /// </summary>
        public event EventHandler<TaskFailedEventArgs> TaskFailed;

        /// <summary>
        /// Raised when a task is submitted to be executed and the progress control 
        /// is not attached to a progressable.
        /// </summary>
        public event EventHandler<TaskExecutingEventArgs> TaskExecuting;

        #endregion

        #region Private Members

        /// <summary>
        /// Set only by Cancel and read only through IsCanceled, both under _cancelLocker. It is
        /// never reset to false, so once this instance is canceled, any later Execute skips
        /// starting its engine.
        /// </summary>
        private bool _isCanceled;
        /// <summary>
        /// Assigned in Execute to the engine it selects. Cancel forwards to it, and
        /// ResumeTestFailover casts it to TestFailoverEngine.
        /// </summary>
        private EngineBase _engine;
        /// <summary>
        /// Created by InitializeUserLog during Execute and set to null by DisposeLogs and Dispose.
        /// Several handlers check it for null because task events can arrive outside that window.
        /// </summary>
        private IUserLogger _userLog;
        private readonly object _cancelLocker = new object();
        /// <summary>
        /// Built by GatherAndValidateRequiredData, then changed in place by the Validate* methods
        /// and by ReverseReplicationConfiguration. FireStatusChangeEvent reads it to report the
        /// transport that worked, the CBT and CID mappings and the target VM uuid.
        /// </summary>
        private EngineConfiguration _engineConfig;
        /// <summary>
        /// The caller's settings, kept only for the length of Execute. Execute sets it to null only
        /// after the final FireStatusChangeEvent, because that method reads ReverseReplication from
        /// it whenever _engineConfig is set.
        /// </summary>
        private IReplicationConfiguration _configuration;
        private readonly object _progressorLock = new object(); //protects access to the _progressor object
        /// <summary>
        /// The notifier passed to Execute. It also becomes the user logger's sink and the engine
        /// configuration's DiskWatcher. Execute and Dispose set it to null, and the handlers that
        /// take _progressorLock check for null before calling it.
        /// </summary>
        private IReplicationProgressNotifier _progressor;
        /// <summary>
        /// Serializes edits to the top-level Progress and to the per-task progress nodes across
        /// task event handlers, which may fire on different threads.
        /// </summary>
        private readonly object _taskProgressSyncRoot = new object();
        /// <summary>
        /// Maps each Task seen by the handlers to its progress node. GetTaskStatusObject fills it
        /// lazily while holding a lock on the dictionary itself, which is separate from
        /// _taskProgressSyncRoot. Dispose clears it.
        /// </summary>
        private readonly Dictionary<Task, IReplicationProgress> _task2Status = new Dictionary<Task, IReplicationProgress>();
        /// <summary>
        /// Adds the replication engine's maps to the one AutoMapper configuration (see DtoMapper.CreateMaps).
        /// </summary>
        public static void CreateMaps(IMapperConfigurationExpression cfg) {
            // Host credentials map their generic User, Password and Port onto the API members of
            // HostConnection, and copy the SSH fields by name. OpenPorts, Id and
            // ResolveShellAccount are ignored, so AutoMapper neither fills them nor requires a
            // source for them.
            cfg.CreateMap<IHostCredentials, HostConnection>()
                .ForMember(tgt => tgt.OpenPorts, opt => opt.Ignore())
                .ForMember(tgt => tgt.Id, opt => opt.Ignore())
                .ForMember(tgt => tgt.ResolveShellAccount, opt => opt.Ignore())
                .ForMember(tgt => tgt.ApiUser, opt => opt.MapFrom(src => src.User))
                .ForMember(tgt => tgt.ApiPassword, opt => opt.MapFrom(src => src.Password))
                .ForMember(tgt => tgt.ApiPort, opt => opt.MapFrom(src => src.Port))
                .ForMember(tgt => tgt.SshUser, opt => opt.MapFrom(src => src.SshUser))
                .ForMember(tgt => tgt.SshPassword, opt => opt.MapFrom(src => src.SshPassword))
                .ForMember(tgt => tgt.SshRootPassword, opt => opt.MapFrom(src => src.SshRootPassword))
                .ForMember(tgt => tgt.SshPort, opt => opt.MapFrom(src => src.SshPort));
            // vCenter credentials get the same User/Password/Port to Api* mapping, with Id left
            // unmapped.
            cfg.CreateMap<IApiCredentials, VcConnection>()
                .ForMember(tgt => tgt.Id, opt => opt.Ignore())
                .ForMember(tgt => tgt.ApiUser, opt => opt.MapFrom(src => src.User))
                .ForMember(tgt => tgt.ApiPassword, opt => opt.MapFrom(src => src.Password))
                .ForMember(tgt => tgt.ApiPort, opt => opt.MapFrom(src => src.Port));
            // Disk mappings copy by member name, except OriginalDiskSize, which is left unmapped.
            cfg.CreateMap<IDiskMapping, DiskMapping>()
                .ForMember(tgt => tgt.OriginalDiskSize, opt => opt.Ignore());
            // Network mappings rely entirely on AutoMapper's name matching.
            cfg.CreateMap<INetworkMapping, NetworkMapping>();
        }

        /// <summary>
        /// Pulls the time that the replication went active.
        /// </summary>
        private DateTime StartedOn { get; set; }

        /// <summary>
        /// Pulls the time that the replication knocked off.
        /// </summary>
        private DateTime FinishedOn { get; set; }

        /// <summary>
        /// Pulls the TOP LEVEL status of the replication.
        /// </summary>
        private IReplicationProgress Progress { get; set; }

        /// <summary>
        /// Pulls whether the current execution has been canceled.
        /// </summary>
        private bool IsCanceled
        {
            get
            {
                bool returnValue;
                // Reads under the same lock that Cancel writes under, so a cancel issued from
                // another thread is seen before the next engine step.
                lock (_cancelLocker)
                {
                    returnValue = _isCanceled;
                }
                return returnValue;
            }
        }

        #endregion

        #region Public Methods

        public Replicate()
        {
            // Starts with a fresh top-level progress node. OnTaskExecuting swaps in the
            // RunReplicationTask's node only while this node's State is Queued.
            Progress = new ReplicationProgress();
        }

        /// <summary>
        /// Called when a replication is being disposed. Makes sure the support logs are closed.
        /// </summary>
        public void Dispose()
        {
            // Runs the managed cleanup path. The finalizer is then suppressed because everything
            // it would do has already been done.
            Dispose(true);
            //object is now safely disposed and should not be in the finalize queue. so suppress finalize
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes of resources
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Shells, logs and the task map are touched only on the explicit Dispose path. The
            // finalizer path (disposing false) only drops references.
            if (disposing)
            {
                // An ObjectDisposedException from the shell pool is logged rather than rethrown,
                // so the logs below are still closed.
                try
                {
                    // Clean up any open shell sessions we have. Specifically I'm
                    // talking about all of the expect sessions to the ESX hosts.
                    PooledShell.DisposeAllShells();
                }
                catch (ObjectDisposedException left)
                {
                    _userLog.WriteError(left);
                }

                // Closes the user log and disposes the shared Logger.Get() instance, which
                // InitializeSupportLogs configured for this run.
                DisposeLogs();

                _task2Status.Clear();
            }

            // These references are released on both the Dispose and the finalizer paths.
            _userLog = null;
            _engineConfig = null;
            _configuration = null;

            // Taken under the lock because background notifier threads from FireStatusChangeEvent
            // may still be reading _progressor.
            lock (_progressorLock)
            {
                _progressor = null;
            }
        }

        #endregion

        #region Finalizers

        /// <summary>
        /// Finalizes an instance of the <see cref="Replicate"/> class.
        /// </summary>
        ~Replicate()
        {
            // Passes false so the finalizer thread does not touch other managed objects, which may
            // already have been finalized.
            Dispose(false);
        }

        #endregion

        #region IReplicate Overrides

        /// <summary>
        /// Resumes the test failover that is paused.
        /// </summary>
        public void ResumeTestFailover()
        {
            // Logs the request before acting on it. The cast below throws InvalidCastException
            // unless the running engine is a TestFailoverEngine, so resuming only applies to a
            // test-failover run.
            if (_userLog != null)
            {
                _userLog.WriteMessage(ixleVanCommonStrings.Resumefromtestfailoverrequest);
            }
            if (_engine != null)
            {
                ((TestFailoverEngine)_engine).Resume();
            }
        }

        /// <summary>
        /// Cancel the replication.
        /// </summary>
        public void Cancel()
        {
            // The flag is set before the engine is told. If Cancel arrives before Execute has
            // created the engine, Execute sees IsCanceled and never calls Start.
            if (_userLog != null)
            {
                _userLog.WriteMessage(ixleVanCommonStrings.CancelrequestreceivedCancelingreplication);
            }
            lock (_cancelLocker)
            {
                _isCanceled = true;
            }
            if (_engine != null)
            {
                _engine.Cancel();
            }
        }

        /// <summary>
        /// Executes the settings provided by the <paramref name="configuration"/>.
        /// </summary>
        /// <param name="configuration">A <see cref="IReplicationConfiguration"/>.</param>
        /// <param name="progressor">A <see cref="IReplicationProgressNotifier"/>.</param>
        /// <param name="dependencyManagers"></param>
        public void Execute(IReplicationConfiguration configuration, IReplicationProgressNotifier progressor, IDependencyManagers dependencyManagers)
        {
            // One adapter factory serves both the host loading in GatherAndValidateRequiredData
            // and the engine that is constructed below.
            var adapterFactory = new BETAdapterFactory(dependencyManagers);
            if (adapterFactory == null)
            {
                throw new NullReferenceException("The data required for replication is invalid.");
            }
            // Null configuration or progressor is rejected before any logs are opened or state is
            // stored.
            if (configuration == null)
            {
                throw new NullReferenceException("The data required for replication is invalid.");
            }
            if (progressor == null)
            {
                throw new NullReferenceException("No progress notification has been provided.");
            }
            // Both values must be stored before InitializeLogs: the log names come from
            // _configuration.TaskName, and the user logger is bound to _progressor.
            _configuration = configuration;
            lock (_progressorLock)
            {
                _progressor = progressor;
            }

            // Every Enter/Write call here is paired with the Leave/Separator calls in the outer
            // finally, so the support log stays balanced even when the run fails.
            InitializeLogs();
            Logger.Get().WriteSeparator();
            Logger.Get().EnterThread();
            Logger.Get().EnterMethod("Replicate::Run");
            try
            {
                // Recorded before any work, so that every status event, including those raised on
                // failure, carries a start time.
                StartedOn = DateTime.Now;
                try
                {
                    // Builds the AutoMapper configuration, which according to CreateMaps includes
                    // this class's maps. It must run before GatherAndValidateRequiredData calls
                    // Mapper.Map.
                    Domain.Vmware.DtoMapper.CreateMaps();
                    /*
                     * Initiate the replication process, whether the desired operation is
                     * a replication or a test-failover
                     */

                    _engineConfig = _configuration.TestFailover
                                        ? GatherAndValidateRequiredData(adapterFactory, true)
                                        : GatherAndValidateRequiredData(adapterFactory, false);

                    // Test failovers skip validation. Otherwise this may remove ServiceConsole
                    // from the transport list, force the list to ServiceConsole only, null out a
                    // powered-off appliance, or throw ReplicationException, which the catch below
                    // turns into a Failed status.
                    ValidateEngineConfiguration();

                    // Copied here, after the configuration has been built, so the engine sees the
                    // caller's free-space threshold.
                    _engineConfig.MinimumFreeSpaceFromConfigurationOptions = _configuration.MinimumFreeSpaceFromConfigurationOptions;

                    // The swap happens after validation, so the validation rules were checked
                    // against the source and target as configured, not as swapped.
                    if (_configuration.ReverseReplication)
                    {
                        ReverseReplicationConfiguration(_engineConfig);
                    }

                    // The pause and resume handlers send asynchronous updates. A Paused state
                    // always passes the notifier thread's filter, even when the percentage has not
                    // risen.
                    if (_configuration.TestFailover)
                    {
                        _engine = new TestFailoverEngine(_engineConfig, this, adapterFactory, dependencyManagers);
                        ((TestFailoverEngine)_engine).OnPaused += (sender, args) =>
                                                                      {
                                                                          Progress.State = ReplicationStateTypes.Paused;
                                                                          FireStatusChangeEvent(true);
                                                                      };
                        ((TestFailoverEngine)_engine).OnResumed += (sender, args) =>
                                                                       {
                                                                           Progress.State = ReplicationStateTypes.Running;
                                                                           FireStatusChangeEvent(true);
                                                                       };
                    }
                    else
                    {
                        // The UseCustomTransport app setting (default false) overrides
                        // TechnologyToUse for every non-test run.
                        if (AppConfigHelper.GetValue("UseCustomTransport", false))
                        {
                            _engine = new CustomTransportEngine(_engineConfig, this, adapterFactory, dependencyManagers);
                        }
                        else
                        {
                            // A TechnologyToUse value other than Differential or SnapshotRotation
                            // leaves _engine unassigned by this switch.
                            switch (_configuration.TechnologyToUse)
                            {
                                case TechnologyTypes.Differential:
                                    _engine = new ChangeBlockTrackingEngine(_engineConfig, this, adapterFactory, dependencyManagers);
                                    break;
                                case TechnologyTypes.SnapshotRotation:
                                    _engine = new SnapshotRotationEngine(_engineConfig, this, adapterFactory, dependencyManagers);
                                    break;
                                default:
                                    break;
                            }
                        }
                        // The localized text is looked up by e.IsUsed.ToString() (for a bool,
                        // "True" or "False"). When the resource table has no such entry, the
                        // filter type name is logged instead.
                        _engine.OnBlockFilterRan += (sender, e) =>
                                                        {
                                                            _userLog.WriteMessage(string.Format(ixleVanCommonStrings.filtercreated, e.FilterType,
                                                                                                (ixleVanCommonStrings.ResourceManager.GetString(
                                                                                                    e.IsUsed.ToString()) != null)
                                                                                                    ? ixleVanCommonStrings.ResourceManager.GetString(
                                                                                                        e.IsUsed.ToString())
                                                                                                    : e.FilterType.ToString()));
                                                        };
                    }

                    // Engine creation is required; without an engine, the catch below reports the
                    // run as Failed.
                    if (_engine == null)
                    {
                        throw new NullReferenceException("There was a problem in creating the replication engine.");
                    }

                    // Failover flags apply only to engines that implement IFailoverable.
                    // FailoverConfiguration is read only when Failover is true.
                    if(_engine is IFailoverable)
                    {
                        Logger.Get().WriteDebug("Are we set to failover? {0}", _configuration.Failover);
                        ((IFailoverable) _engine).Failover = _configuration.Failover;

                        if(_configuration.Failover)
                        {
                            ((IFailoverable) _engine).SynchronizeBeforeFailover =
                                _configuration.FailoverConfiguration.SynchronizeBeforeFailover;
                        }
                    }
                    // Both handlers are removed in the finally block before the engine is
                    // disposed.
                    _engine.OnTargetVmCreation += TargetVm_Created;
                    _engine.OnFailoverToLan += FailoverToLan;

                    Logger.Get().WriteDebug("The replication engine is ready to start.");
                    // Checked again just before Start, so a Cancel that arrives during data
                    // gathering and validation still prevents the engine from starting.
                    if (!IsCanceled) 
                    {
                        _engine.Start();
                    }

                    // A cancel during Start leaves Status unset here, and the run is logged as
                    // cancelled instead of successful.
                    if (!IsCanceled)
                    {
                        Progress.Status = ReplicationStatusTypes.Success;
                    }
                    else
                    {
                        _userLog.WriteMessage(ixleVanCommonStrings.Thisreplicationwascancelledand);
                    }
                }
                catch (Exception ex)
                {
                    // Any failure, including validation and engine errors, ends here and is not
                    // rethrown. Execute returns normally and reports Failed with the user-facing
                    // text through Progress.Error and the monitor.
                    Logger.Get().WriteError("RepEx: {0}", ex.Message);
                    Logger.Get().WriteError(ex);
                    string errorAsUserString = ErrorHandlerBase.ToUserString(ex);
                    _userLog.WriteMessage(errorAsUserString);
                    Progress.Status = ReplicationStatusTypes.Failed;
                    Progress.Error = errorAsUserString;
                    NotifyReplicationMonitor(ex);
                }
                finally
                {
                    // Runs on success, cancel and failure alike. The final status is sent
                    // synchronously, so the notifier receives Completed together with the byte
                    // totals before _progressor is cleared below.
                    FinishedOn = DateTime.Now;
                    Progress.State = ReplicationStateTypes.Completed;
                    FireStatusChangeEvent(false);
                    // Cleanup applies only if an engine was created. DiskWatcher is set to null
                    // because it holds the notifier that is released just after.
                    if (_engine != null)
                    {
                        _engineConfig.DiskWatcher = null;
                        _engine.OnTargetVmCreation -= TargetVm_Created;
                        _engine.OnFailoverToLan -= FailoverToLan;
                        _engine.Dispose();
                    }
                    // Cleared only after the synchronous status event, which still reads
                    // _configuration.
                    _configuration = null;
                    lock (_progressorLock)
                    {
                        _progressor = null;
                    }
                }
            }
            finally
            {
                // Closes the logging frame opened before the outer try, whether the inner block
                // returned or threw.
                Logger.Get().LeaveMethod("Replicate::Run");
                Logger.Get().LeaveThread();
                Logger.Get().WriteSeparator();
            }
        }

        private void NotifyReplicationMonitor(Exception ex)
        {
            // Does nothing unless the ReplicationFailureWriteEventLog app setting is true (default
            // false). Any error inside is logged at debug level and swallowed, so it cannot mask
            // the original failure.
            try
            {
                if (!AppConfigHelper.GetValue("ReplicationFailureWriteEventLog", false))
                {
                    return;
                }
                // Each name falls back to a placeholder when _engineConfig, or the object it
                // refers to, has not been built yet. For example, a failure during host loading
                // reports the source VM as "Unknown" and the target VM as "Not created yet".
                string sourceVmName = (_engineConfig == null || _engineConfig.SourceVm == null) ? "Unknown" : _engineConfig.SourceVm.Name;
                string targetVmName = (_engineConfig == null || _engineConfig.TargetVm == null) ? "Not created yet" : _engineConfig.TargetVm.Name;
                string sourceVaName = (_engineConfig == null || _engineConfig.SourceVa == null) ? "Unknown" : _engineConfig.SourceVa.Name;
                string targetVaName = (_engineConfig == null || _engineConfig.TargetVa == null) ? "Unknown" : _engineConfig.TargetVa.Name;
                // A host whose name is "ha-folder-root" is reported as "Unknown", the same as a
                // missing host.
                string sourceHostName = (_engineConfig == null || _engineConfig.SourceHost == null) || (_engineConfig.SourceHost.Name == "ha-folder-root")
                                    ? "Unknown" 
                                    : _engineConfig.SourceHost.Name;
                string sourceVirtualCenterName = (_configuration.SourceVcCredentials == null)
                                    ? "Unknown" 
                                    : _configuration.SourceVcCredentials.Host;
                string targetHostName = (_engineConfig == null || _engineConfig.TargetHost == null) || (_engineConfig.TargetHost.Name == "ha-folder-root")
                                    ? "Unknown" 
                                    : _engineConfig.TargetHost.Name;
                string targetVirtualCenterName = (_configuration.TargetVcCredentials == null)
                                    ? "Unknown" 
                                    : _configuration.TargetVcCredentials.Host;
                string errorMessage = ex.Message;
                
                // The event id defaults to 10001, becomes 10003 for DiskMountException and 10002
                // for DiskUnmountException. Only the exact exception reaching Execute's catch is
                // tested, not its inner exceptions.
                int eventId = 10001;
                
                if (ex is DiskMountException)
                {
                    eventId = 10003;
                }
                else if (ex is DiskUnmountException)
                {
                    eventId = 10002;
                }
                
                ReplicationMonitoring.ReplicationTaskFailure(
                    _configuration.ReplicaDisplayName,
                    sourceVmName,
                    targetVmName,
                    sourceVaName,
                    targetVaName,
                    sourceHostName,
                    targetHostName,
                    sourceVirtualCenterName,
                    targetVirtualCenterName,
                    errorMessage,
                    eventId);
            }
            catch(Exception e)
            {
                Logger.Get().WriteDebug("Failed to notify Replication Monitor, Reason: {0}", e.Message);
            }
        }

        private void ValidateEngineConfiguration()
        {
            // Test failovers need no transport or appliance checks, so this returns before any
            // validation.
            if (_configuration.TestFailover)
            {
                return;
            }
            // An empty transport list is rejected before source and target are examined. Both
            // validators then edit this same list, so a transport removed for the source is also
            // gone for the target.
            if (_engineConfig.TransportFailOverPriority.Count == 0)
            {
                throw new ReplicationException("No transports selected.");
            }

            ValidateSource();
            ValidateTarget();
        }

        private void ValidateSource()
        {
            // With no source host loaded (no source credentials were supplied), there is nothing
            // to check.
            if (_engineConfig.SourceHost == null)
            {
                return;
            }

            // ServiceConsole cannot be used with a standalone host. For example, a list of
            // [ServiceConsole, X] on a standalone source becomes [X], with a message in the user
            // log.
            if (_engineConfig.TransportFailOverPriority.Contains(TransportTypes.ServiceConsole) 
                && _engineConfig.SourceHost.HostType == HostTypes.Standalone)
            {
                _userLog.WriteMessage(ixleVanCommonStrings.UnabletousetransportServiceConsole);
                _engineConfig.TransportFailOverPriority.Remove(TransportTypes.ServiceConsole);
            }

            // Reached when ServiceConsole was the only transport and was just removed.
            if (_engineConfig.TransportFailOverPriority.Count == 0)
            {
                throw new ReplicationException("Unable to replicate as no valid transport protocols are available.");
            }
            // A list that is exactly [ServiceConsole] needs SSH host credentials on the source
            // host.
            if (_engineConfig.TransportFailOverPriority.Count == 1
                && _engineConfig.TransportFailOverPriority[0] == TransportTypes.ServiceConsole 
                && _engineConfig.SourceHost.HostConnection == null)
            {
                _userLog.WriteMessage(ixleVanCommonStrings.Unabletouseserviceconsole, _engineConfig.SourceHost.Name);
                throw new ReplicationException("Unable to replicate due to no host credentials being available for the source.");
            }
            // An appliance that fails version or cache validation throws. One that is powered off
            // is dropped, and the run continues only if host credentials exist.
            if (_engineConfig.SourceVa != null)
            {
                ValidateVirtualAppliance(_engineConfig.SourceVa);
                if (!_engineConfig.SourceVa.IsPoweredOn)
                {
                    _userLog.WriteMessage(ixleVanCommonStrings.Unabletousethesource, _engineConfig.SourceVa.Name);
                    _engineConfig.SourceVa = null;
                    if (_engineConfig.SourceHost.HostConnection == null)
                    {
                        _userLog.WriteMessage(ixleVanCommonStrings.Unabletouseserviceconsole, _engineConfig.SourceHost.Name);
                        throw new ReplicationException("Unable to replicate due to no virtual appliance or host credentials being available for the source.");
                    }
                }
            }
            else
            {
                // Without a source appliance, the transport list is replaced with [ServiceConsole]
                // only. That requires a non-standalone host that also has host credentials;
                // otherwise the run fails.
                _userLog.WriteMessage(ixleVanCommonStrings.Novirtualapplianceisavailable, _engineConfig.SourceHost.Name);
                _engineConfig.TransportFailOverPriority = new List<TransportTypes> { TransportTypes.ServiceConsole };
                if (_engineConfig.SourceHost.HostType == HostTypes.Standalone)
                {
                    throw new ReplicationException("Unable to replicate due to no virtual appliance being available for the source.");
                }
                if (_engineConfig.SourceHost.HostConnection == null)
                {
                    _userLog.WriteMessage(ixleVanCommonStrings.Unabletouseserviceconsole, _engineConfig.SourceHost.Name);
                    throw new ReplicationException("Unable to replicate due to no virtual appliance or host credentials being available for the source.");
                }
            }
        }

        private void ValidateTarget()
        {
            // With no target host loaded, target validation is skipped.
            if (_engineConfig.TargetHost == null)
            {
                return;
            }

            // Same standalone rule as ValidateSource, applied to the list that ValidateSource may
            // already have shortened.
            if (_engineConfig.TransportFailOverPriority.Contains(TransportTypes.ServiceConsole) 
                && _engineConfig.TargetHost.HostType == HostTypes.Standalone)
            {
                _userLog.WriteMessage(ixleVanCommonStrings.UnabletousetransportServiceConsole);
                _engineConfig.TransportFailOverPriority.Remove(TransportTypes.ServiceConsole);
            }

            if (_engineConfig.TransportFailOverPriority.Count == 0)
            {
                throw new ReplicationException("Unable to replicate as no valid transport protocols are available.");
            }

            // A list that is exactly [ServiceConsole] needs host credentials on the target host.
            if (_engineConfig.TransportFailOverPriority.Count == 1 
                && _engineConfig.TransportFailOverPriority[0] == TransportTypes.ServiceConsole 
                && _engineConfig.TargetHost.HostConnection == null)
            {
                _userLog.WriteMessage(ixleVanCommonStrings.Unabletouseserviceconsole, _engineConfig.TargetHost.Name);
                throw new ReplicationException("Unable to replicate due to no host credentials being available for the target.");
            }

            // The appliance is validated only when the transport list is not exactly
            // [ServiceConsole]. In that case the return below skips the standalone and credential
            // checks that follow. With [ServiceConsole] and an appliance present, execution falls
            // through to those checks instead.
            if (_engineConfig.TargetVa != null)
            {
                if (_engineConfig.TransportFailOverPriority.Count != 1 
                    || _engineConfig.TransportFailOverPriority[0] != TransportTypes.ServiceConsole)
                {
                    ValidateVirtualAppliance(_engineConfig.TargetVa);
                    if (!_engineConfig.TargetVa.IsPoweredOn)
                    {
                        _userLog.WriteMessage(ixleVanCommonStrings.Unabletousethetarget, _engineConfig.TargetVa.Name);
                        _engineConfig.TargetVa = null;
                        if (_engineConfig.TargetHost.HostConnection == null)
                        {
                            _userLog.WriteMessage(ixleVanCommonStrings.Unabletouseserviceconsole, _engineConfig.TargetHost.Name);
                            throw new ReplicationException("Unable to replicate due to no virtual appliance or host credentials being available for the target.");
                        }
                    }
                    return;
                }
            }

            // No target appliance (none configured, or dropped above while host credentials exist)
            // forces the list to [ServiceConsole]. This list object replaces whatever
            // ValidateSource left.
            if (_engineConfig.TargetVa == null)
            {
                _userLog.WriteMessage(ixleVanCommonStrings.NovirtualapplianceisavailableTargetHost, _engineConfig.TargetHost.Name);
                _engineConfig.TransportFailOverPriority = new List<TransportTypes> { TransportTypes.ServiceConsole };
            }

            // Reached whenever the appliance path did not return, so a standalone target always
            // fails here.
            if (_engineConfig.TargetHost.HostType == HostTypes.Standalone)
            {
                throw new ReplicationException("Unable to replicate due to no virtual appliance being available for the target.");
            }

            // The service-console path needs host credentials; without them the run fails.
            if (_engineConfig.TargetHost.HostConnection == null)
            {
                _userLog.WriteMessage(ixleVanCommonStrings.Unabletouseserviceconsole, _engineConfig.TargetHost.Name);
                throw new ReplicationException("Unable to replicate due to no virtual appliance or host credentials being available for the target.");
            }
        }

        private void ValidateVirtualAppliance(VirtualAppliance va)
        {
            // Each failing status becomes a ReplicationException with a localized message naming
            // the appliance. OK, or any status not listed in the switch, lets validation continue.
            switch (va.ValidateVirtualAppliance(_configuration.RequiredVzvaVersion, true)) {
                case (ixleVan.Facade.Interfaces.Providers.VaValidationStatus.IncorrectVersion):
                    throw new ReplicationException(string.Format(ixleVanCommonStrings.VirtualApplianceValidationIncompatibleVersion, va.Name));
                case (ixleVan.Facade.Interfaces.Providers.VaValidationStatus.NoReplicationCacheExists):
                    throw new ReplicationException(string.Format(ixleVanCommonStrings.VirtualApplianceValidationMissingDataDisk, va.Name));
                case (ixleVan.Facade.Interfaces.Providers.VaValidationStatus.OperationFailed):
                    throw new ReplicationException(string.Format(ixleVanCommonStrings.VirtualApplianceValidationFailed, va.Name));
                case (ixleVan.Facade.Interfaces.Providers.VaValidationStatus.OK):
                    break;
            }
        }

        private void TargetVm_Created(object sender, VmTargetCreatedEventArgs args)
        {
            // Forwarded under the lock. Once Execute or Dispose has cleared _progressor, the event
            // is dropped silently.
            lock (_progressorLock)
            {
                if (_progressor != null)
                    _progressor.OnVmTargetCreated(args);
            }
        }

        private void FailoverToLan(object sender, EventArgs args)
        {
            // Same locking and drop rule as TargetVm_Created.
            lock (_progressorLock)
            {
                if (_progressor != null)
                    _progressor.OnFailoverToLan();
            }
        }

        private void ReverseReplicationConfiguration(EngineConfiguration engineConfiguration)
        {
            // Only for a real replication: before the swap, the replica name, the datastore and
            // each disk and network mapping are pointed at where the current source VM lives,
            // matched by device key. The old source can then be written as the new target.
            if (!_configuration.TestFailover)
            {
                // Refreshed first so the name, path, disks and adapters used below are current.
                engineConfiguration.SourceVm.Refresh();
                engineConfiguration.ReplicaDisplayName = engineConfiguration.SourceVm.Name;
                engineConfiguration.TargetDatastoreUuid = engineConfiguration.SourceVm.Path.UUID;
                foreach (var diskMapping in engineConfiguration.DiskMappings)
                {
                    diskMapping.TargetDatastoreUuid = engineConfiguration.SourceVm.Disks.Find(x => x.DeviceKey == diskMapping.Key).DatastoreId;
                }
                foreach (var networkMapping in engineConfiguration.NetworkMappings)
                {
                    networkMapping.TargetNetworkName = engineConfiguration.SourceVm.Adapters.Find(x => x.DeviceKey == networkMapping.Key).Name;
                }
            }
            // The swap of hosts, VMs and appliances runs for test failover too, so every later
            // reader sees the reversed roles.
            HostSystem tempVmHost = engineConfiguration.SourceHost;
            engineConfiguration.SourceHost = engineConfiguration.TargetHost;
            engineConfiguration.TargetHost = tempVmHost;

                VirtualMachine tempVm = engineConfiguration.SourceVm;
                engineConfiguration.SourceVm = engineConfiguration.TargetVm;
                engineConfiguration.TargetVm = tempVm;

                VirtualAppliance tempVa = engineConfiguration.SourceVa;
                engineConfiguration.SourceVa = engineConfiguration.TargetVa;
                engineConfiguration.TargetVa = tempVa;
        }

        private void InitializeLogs()
        {
            // TaskName is stripped of invalid characters and used for both the support log file
            // names and the user log.
            string logName = Logger.RemoveInvalidChars(_configuration.TaskName);

            // Support logs are configured first, so the debug lines below already go to this run's
            // files.
            InitializeSupportLogs(logName);
            InitializeUserLog(logName);

            Logger.Get().WriteDebug("The instance of the replication has been properly initialized.");
            Logger.Get().LogSystem();
            Logger.Get().LogAppDomain("App Domain for replication: " + logName, AppDomain.CurrentDomain);
            Logger.Get().WriteDebug("Current thread Id {0}  Name {1}", Thread.CurrentThread.ManagedThreadId, Thread.CurrentThread.Name);
            Logger.Get().WriteDebug("Current Domain [{0}]", Environment.UserDomainName);
            Logger.Get().WriteDebug("Current User [{0}]", Environment.UserName);
            Logger.Get().WriteDebug("Current Machine [{0}]", Environment.MachineName);
            Logger.Get().WriteDebug("Current OS [{0}]", Environment.OSVersion);
            Logger.Get().WriteDebug("Current Directory [{0}]", Environment.CurrentDirectory);
        }

        private EngineConfiguration GatherAndValidateRequiredData(IAdapterFactory adapterFactory, bool forTesting)
        {
            // Paired with the LeaveMethod in the finally block, so the trace frame closes even
            // when a lookup throws.
            Logger.Get().EnterMethod("Replicate::GatherAndValidateRequiredData");
            try
            {
                #region Common Data Checks

                /*
                 * Make sure that we actually have the required 
                 * configuration data to start the replication.
                 */
                if (_configuration == null)
                {
                    throw new NullReferenceException("The data required for replication is invalid.");
                }
                // Source credentials are mandatory only for a reverse failover, and target
                // credentials only for a forward failover. In other cases missing credentials are
                // allowed at this point.
                if (_configuration.SourceHostCredentials == null && _configuration.SourceVcCredentials == null && _configuration.ReverseReplication && _configuration.Failover)
                {
                    throw new NullReferenceException("Source host credentials are missing.");
                }
                if (_configuration.TargetHostCredentials == null && _configuration.TargetVcCredentials == null && !_configuration.ReverseReplication && _configuration.Failover)
                {
                    throw new NullReferenceException("Target host credentials are missing.");
                }

                HostSystem sourceHostSystem = null;
                HostSystem targetHostSystem = null;
                VirtualMachine sourceVirtualMachine = null;
                VirtualMachine targetVirtualMachine = null;
                VirtualAppliance sourceVirtualAppliance = null;
                VirtualAppliance targetVirtualAppliance = null;

                // With AutoMapper's default settings a null credentials object maps to null, and
                // the null checks below and in GetHostSystem rely on that.
                var sourceVcApiConnection = Mapper.Map<IApiCredentials, Domain.Vmware.VcConnection>(_configuration.SourceVcCredentials);
                var sourceHostConnection = Mapper.Map<IHostCredentials, HostConnection>(_configuration.SourceHostCredentials);

                // The source side is loaded only when some source credentials exist. The VM must
                // then be found on that host, or VirtualMachineNotFoundException is thrown.
                if ((sourceVcApiConnection != null) || sourceHostConnection != null)
                {
                    GetHostSystem(adapterFactory, sourceVcApiConnection, sourceHostConnection, _configuration.SourceHostMoRefId, out sourceHostSystem);
                    GetVirtualMachine(_configuration.SourceVirtualMachineUuid, sourceHostSystem, out sourceVirtualMachine);
                }

                var targetVcApiConnection = Mapper.Map<IApiCredentials, Domain.Vmware.VcConnection>(_configuration.TargetVcCredentials);
                var targetHostConnection = Mapper.Map<IHostCredentials, HostConnection>(_configuration.TargetHostCredentials);
                // The target host is loaded unconditionally, unlike the source.
                GetHostSystem(adapterFactory, targetVcApiConnection, targetHostConnection, _configuration.TargetHostMoRefId, out targetHostSystem);

                // A test failover runs against the existing replica, so the target VM must already
                // be on the target host.
                if (forTesting)
                {
                    GetVirtualMachine(_configuration.TargetVirtualMachineUuid, targetHostSystem, out targetVirtualMachine);
                    if (targetVirtualMachine == null)
                    {
                        throw new VirtualMachineNotFoundException(_configuration.TargetVirtualMachineUuid,
                                                                  targetHostSystem.Name);
                    }
                }

                // Appliance hosts get their own host credentials and MoRef id, but share the
                // vCenter connection of their side.
                var sourceVaHostConnection = Mapper.Map<IHostCredentials, HostConnection>(_configuration.SourceVaHostCredentials);
                if (_configuration.SourceVirtualApplianceCredentials != null)
                {
                    HostSystem sourceVaHostSystem;
                    GetHostSystem(adapterFactory, sourceVcApiConnection, sourceVaHostConnection, _configuration.SourceVaHostMoRefId, out sourceVaHostSystem);
                    GetVirtualAppliance(_configuration.SourceVirtualApplianceCredentials, _configuration.SourceVirtualApplianceUuid, sourceVaHostSystem, out sourceVirtualAppliance);
                }

                var targetVaHostConnection = Mapper.Map<IHostCredentials, HostConnection>(_configuration.TargetVaHostCredentials);
                if (_configuration.TargetVirtualApplianceCredentials != null)
                {
                    HostSystem targetVaHostSystem;
                    GetHostSystem(adapterFactory, targetVcApiConnection, targetVaHostConnection, _configuration.TargetVaHostMoRefId, out targetVaHostSystem);
                    GetVirtualAppliance(_configuration.TargetVirtualApplianceCredentials, _configuration.TargetVirtualApplianceUuid, targetVaHostSystem, out targetVirtualAppliance);
                }

                // For a real replication with a target uuid, the code looks for the existing
                // replica. The VM uuid must match and its VmPathName must contain the primary
                // datastore name in brackets. For example, datastore "ds1" matches a path that
                // begins "[ds1] ".
                if (!forTesting && !string.IsNullOrEmpty(_configuration.TargetVirtualMachineUuid.Trim()))
                {
                    const string emptyGuid = "00000000-0000-0000-0000-000000000000";
                    // The lookup runs only when the target host is loaded, the source uuid differs
                    // from the emptyGuid constant, and the target uuid parses to a non-default
                    // Guid.
                    if (_configuration.SourceVirtualMachineUuid != emptyGuid.ToString() && targetHostSystem != null && new Guid() != new Guid(_configuration.TargetVirtualMachineUuid))
                    {
                        Datastore targetPrimaryDatastore = targetHostSystem.Datastores.Find(d => d.Uuid == _configuration.PrimaryTargetDatastoreUuid);
                        if (targetPrimaryDatastore == null)
                        {
                            throw new DatastoreNotFoundException(_configuration.PrimaryTargetDatastoreUuid, targetHostSystem.Name);
                        }
                        string targetPrimaryDatastoreName = targetPrimaryDatastore.Name;
                        targetVirtualMachine = targetHostSystem.VirtualMachines.Find(vm => vm.Uuid == _configuration.TargetVirtualMachineUuid
                                                                                    && vm.VmPathName.Contains(string.Format("[{0}]", targetPrimaryDatastoreName)));
                        if (targetVirtualMachine != null)
                        {
                            _userLog.WriteMessage(ixleVanCommonStrings.Foundtargetvirtualmachinedata0, targetVirtualMachine.Name);
                            _userLog.WriteMessage(ixleVanCommonStrings.VirtualMachine0Uuid1Vc,
                                                  targetVirtualMachine.Name,
                                                  targetVirtualMachine.Uuid,
                                                  (targetVirtualMachine.VcConnection != null)
                                                      ? targetVirtualMachine.VcConnection.UnicodeHost()
                                                      : ixleVanCommonStrings.NA,
                                                  (targetVirtualMachine.HostConnection != null)
                                                      ? targetVirtualMachine.HostConnection.UnicodeHost()
                                                      : ixleVanCommonStrings.NA);
                        }
                        else
                        {
                            // When no replica is found, the configured target uuid is cleared and
                            // TargetVm stays null.
                            _userLog.WriteMessage(ixleVanCommonStrings.Couldnotfindtargetvirtual, _configuration.TargetVirtualMachineUuid);
                            _configuration.TargetVirtualMachineUuid = string.Empty;
                        }
                    }
                }

                // All loaded objects and the mapped disk and network lists go into one
                // EngineConfiguration. It shares this run's user log and uses the notifier as
                // DiskWatcher.
                var result = new EngineConfiguration
                {
                    SourceVa = sourceVirtualAppliance,
                    TargetVa = targetVirtualAppliance,
                    SourceHost = sourceHostSystem,
                    SourceVm = sourceVirtualMachine,
                    TargetHost = targetHostSystem,
                    TargetVm = targetVirtualMachine,
                    TargetDatastoreUuid = _configuration.PrimaryTargetDatastoreUuid,
                    DiskMappings = Mapper.Map<List<IDiskMapping>, List<DiskMapping>>(_configuration.DiskMappings),
                    NetworkMappings = Mapper.Map<List<INetworkMapping>, List<NetworkMapping>>(_configuration.NetworkMappings),
                    ReplicaDisplayName = _configuration.ReplicaDisplayName,
                    CidsMapping = _configuration.Cids,
                    CbtMapping = _configuration.Cbt,
                    FlagType = _configuration.Flags,
                    TechnologyType = _configuration.TechnologyToUse,
                    UserLog = _userLog,
                    TransportFailOverPriority = _configuration.TransportFailOverPriority,
                    DiskWatcher = _progressor,
                    IsPreseed = _configuration.IsPreseed,
                    TestFailoverNetwork = _configuration.TestFailoverNetwork
                };

                /*
                 * Compile the set of required configuration data.
                 */
                return result;

                #endregion
                
            }
            finally
            {
                Logger.Get().LeaveMethod("GatherAndValidateRequiredData");
            }
        }

        private void GetHostSystem(IAdapterFactory adapterFactory,
                                          Domain.Vmware.VcConnection vcConnection,
                                          HostConnection hostConnection,
                                          string hostMoRefId,
                                          out HostSystem vmHost)
        {
            // Host credentials win. The host is loaded directly, and also through vCenter when a
            // vCenter connection exists. Without host credentials, the host is looked up on
            // vCenter by its MoRef id.
            vmHost = null;
            if (hostConnection != null)
            {
                // The adapter factory is attached before HostSystem.Load, which uses this
                // connection.
                hostConnection.SetAdapterFactory(adapterFactory);
                _userLog.WriteMessage(ixleVanCommonStrings.Loadinglatestdataforvirtual, hostConnection.UnicodeHost());
                if (vcConnection == null)
                {
                    vmHost = HostSystem.Load(hostConnection);
                }
                else
                {
                    vmHost = HostSystem.Load(hostConnection, vcConnection);
                }
                _userLog.WriteMessage(string.Format(ixleVanCommonStrings.Host0foundVersion1, hostConnection.UnicodeHost(), vmHost.Version));
            }
            else
            {
                vmHost = HostSystem.Load(vcConnection, hostMoRefId);
                _userLog.WriteMessage(string.Format(ixleVanCommonStrings.Host0foundonVirtualCenter, hostMoRefId, vcConnection.UnicodeHost(), vmHost.Version));
            }
        }

        private void GetVirtualMachine(string vmUuid, HostSystem vmHost, out VirtualMachine virtualMachine)
        {
            _userLog.WriteMessage(ixleVanCommonStrings.Searchinghostforvirtualmachine, vmUuid);
            // A linear search by exact Uuid among the host's VMs. A missing VM throws instead of
            // returning null, so callers never see a null result.
            virtualMachine = vmHost.VirtualMachines.Find(vm => vm.Uuid == vmUuid);
            if (virtualMachine == null)
            {
                throw new VirtualMachineNotFoundException(vmUuid, vmHost.Name);
            }
            _userLog.WriteMessage(ixleVanCommonStrings.Foundvirtualmachinedatafor, virtualMachine.Name, virtualMachine.Version);
            _userLog.WriteMessage(ixleVanCommonStrings.VirtualMachine0Uuid1Vc, virtualMachine.Name, virtualMachine.Uuid,
                                 (virtualMachine.VcConnection != null) ? virtualMachine.VcConnection.UnicodeHost() : ixleVanCommonStrings.NA,
                                 (virtualMachine.HostConnection != null) ? virtualMachine.HostConnection.UnicodeHost() : ixleVanCommonStrings.NA);
        }

        private void GetVirtualAppliance(IVirtualApplianceCredentials vaCreds,
                                                string vmUuid,
                                                HostSystem vmHost,
                                                out VirtualAppliance virtualAppliance)
        {
            // The appliance is first located as an ordinary VM on its configured host. A not-found
            // error is replaced by a VirtualApplianceException that names the uuid and the host.
            VirtualMachine vm;
            try
            {
                GetVirtualMachine(vmUuid, vmHost, out vm);
            }
            catch (VirtualMachineNotFoundException)
            {
                //use a friendlier error message!
                throw new VirtualApplianceException(String.Format(ixleVanCommonStrings.VirtualApplianceNotOnConfiguredHost, vmUuid, vmHost.Name));
            }
            // SSH account, root password, port and optional IP override come from the appliance
            // credentials, not from the host credentials.
            var sshConection = new VirtualApplianceConnection()
            {
                SshUser = vaCreds.ShellUserName,
                SshPassword = vaCreds.ShellPassword,
                SshRootPassword = vaCreds.RootPassword,
                SshPort = vaCreds.ShellPort,
                IpAddress = vaCreds.IPAddressOverride
            };
            virtualAppliance = VirtualAppliance.CreateNew(vm, sshConection);
        }

        /// <summary>
        /// Initializes the support logs. This will do nothing if the logs are already initialized.
        /// </summary>
        private static void InitializeSupportLogs(string logName)
        {
            // Replaces the shared logger's settings outright with two encrypted destinations under
            // LoggerSupportServicePath\Replication. For a task named "Nightly", these are
            // Nightly_Debug.vzl at debug level and Nightly_Error.vzl at error level.
            var settings = new LoggerSettings() { Name = logName };

            var traceDest = new EncryptedFileTraceDestination(LogLevel.Debug,
                string.Format("{0}\\Replication\\{1}_Debug.vzl", Logger.LoggerSupportServicePath, logName), 10, 20);
            settings.AddTraceDestination(traceDest);

            var errorDest = new EncryptedFileTraceDestination(LogLevel.Error,
                string.Format("{0}\\Replication\\{1}_Error.vzl", Logger.LoggerSupportServicePath, logName), 10, 20);
            settings.AddTraceDestination(errorDest);

            Logger.Get().Settings = settings;
        }

        private void InitializeUserLog(string logName)
        {
            // The user logger is bound to the notifier and to the task id, which is why Execute
            // stores _progressor before calling InitializeLogs.
            _userLog = new ReplicationUserLogger(_progressor, "Tasks", "Replication", Logger.RemoveInvalidChars(logName), _configuration.TaskId, null);

            // The executing assembly's version appears in the user log header.
            Assembly currentAssembly = Assembly.GetExecutingAssembly();
            Version version = currentAssembly.GetName().Version;

            //Build Networks Mapping String
            var logNetString = new StringBuilder(ixleVanCommonStrings.Mappednetworks);
            // Each mapping adds one localized entry. A null list leaves only the heading, and the
            // closing "]" is appended in every case.
            if (_configuration.NetworkMappings != null)
            {
                foreach (INetworkMapping nm in _configuration.NetworkMappings)
                {
                    logNetString.Append(String.Format(ixleVanCommonStrings.SourceKey0NetworkName,
                                                                 nm.Key, nm.TargetNetworkName));
                }
            }
            logNetString.Append("]");
        
        
            var logDiskString = new StringBuilder(String.Format(ixleVanCommonStrings.Mappeddisks, new object[]{}));
            if (_configuration.DiskMappings != null)
            {
                foreach (IDiskMapping dm in _configuration.DiskMappings)
                {
                    logDiskString.Append(String.Format(ixleVanCommonStrings.SourceKey0DatastoreUuid,
                                                                   dm.Key, dm.TargetDatastoreUuid));
                }
            }
            logDiskString.Append("]");

            // The header block is written between separators: product name and version, then the
            // friendly names of Flags and TechnologyToUse, then both mapping lists.
            _userLog.WriteSeparator();
            _userLog.WriteMessage(
                String.Format(ixleVanCommonStrings.UserLogHeader,
                              ixleVanCommonStrings.ixleVanLongName, version));

            _userLog.WriteMessage(ixleVanCommonStrings.SelectedOptionsSelected,
                                  ReadableDescriptionAttribute.GetFriendlyName(_configuration.Flags),
                                  ReadableDescriptionAttribute.GetFriendlyName(_configuration.TechnologyToUse),
                                  logNetString.ToString(), logDiskString.ToString());
           
            _userLog.WriteSeparator();
        }

        private void DisposeLogs()
        {
            // Safe to call more than once, because _userLog is set to null after the first
            // dispose.
            if (_userLog != null)
            {
                _userLog.Dispose();
                _userLog = null;
            }

            // Disposes the shared logger instance configured by InitializeSupportLogs.
            Logger.Get().Dispose();
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Faster method of copying an object. Performs a serialization, than deserialization to
        /// copy the object.
        /// </summary>
        private static object ObjectCopy(object obj)
        {
            // Makes a deep copy through binary serialization with a Clone streaming context, so
            // the object graph must be serializable. FireStatusChangeEvent uses it to hand
            // notifier threads a snapshot that later progress edits cannot change. Null returns
            // null.
            if (obj == null)
            {
                return null;
            }
            MemoryStream memoryStream = null;
            try
            {
                memoryStream = new MemoryStream();
                var binaryFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter(null, new StreamingContext(StreamingContextStates.Clone));
                binaryFormatter.Serialize(memoryStream, obj);
                memoryStream.Seek(0, SeekOrigin.Begin);
                return binaryFormatter.Deserialize(memoryStream);
            }
            finally
            {
                if (memoryStream != null)
                {
                    memoryStream.Close();
                    memoryStream.Dispose();
                }
            }
        }
        /// <summary>
        /// Returning null gives this remoted object an unlimited lease, so its proxy does not
        /// expire during a long replication.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        #endregion

        #region IProgressRelayer

        #region Members

        #endregion

        #region Hookup & Unhookup Methods

        /// <summary>
        /// Subscribes to a target's events.
        /// </summary>
        /// <param name="task">A <see cref="Task"/>.</param>
        public void Hookup(IProgressable task)
        {
            // Routes all five task events into this object's progress tracking. UnHook removes
            // exactly these handlers and should be kept in step with this list.
            task.TaskAborted += OnTaskAborted;
            task.TaskCompleted += OnTaskCompleted;
            task.TaskExecuting += OnTaskExecuting;
            task.TaskFailed += OnTaskFailed;
            task.TaskProgressChanged += OnTaskProgressChanged;
        }

        /// <summary>
        /// Unsubscribes the current progress control's event listeners from a specified target.
        /// </summary>
        /// <param name="task">A <see cref="Task"/>.</param>
        public void UnHook(IProgressable task)
        {
            task.TaskAborted -= OnTaskAborted;
            task.TaskCompleted -= OnTaskCompleted;
            task.TaskExecuting -= OnTaskExecuting;
            task.TaskFailed -= OnTaskFailed;
            task.TaskProgressChanged -= OnTaskProgressChanged;
        }

        #endregion

        #region Methods

        /// <summary>
        /// This will search for a corresponding ReplicationTaskProgress object based on the Task object passed in.
        ///
        /// This attempts to eliminate the need to have the engines track this object.
        /// 
        /// </summary>
        /// <param name="task"></param>
        /// <returns></returns>
        private IReplicationProgress GetTaskStatusObject(Task task)
        {
            // Returns the same node for every event of a task and creates it on first sight. For
            // example, the first event from task T adds T's node, and later events for T update
            // that node. A null task yields null.
            if (task != null)
            {
                lock (_task2Status)
                {
                    IReplicationProgress progObj;
                    if (!_task2Status.TryGetValue(task, out progObj))
                    {
                        _task2Status[task] = progObj = new ReplicationProgress();
                    }
                    return progObj;
                }
            }
            return null;
        }

        #endregion

        #region Task Event Handlers

        /// <summary>
        /// Called as a task is submitted to be executed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args">A <see cref="TaskExecutingEventArgs"/>.</param>
        private void OnTaskExecuting(object sender, TaskExecutingEventArgs args)
        {
            // Both nodes are resolved before taking _taskProgressSyncRoot, because
            // GetTaskStatusObject takes its own lock.
            var execStatus = GetTaskStatusObject(args.Task);
            var senderStatus = GetTaskStatusObject(sender as Task);

            lock (_taskProgressSyncRoot)
            {
                // The first RunReplicationTask to begin while the top level is still Queued
                // becomes the top-level Progress, reset to 0 percent and Running. Later executing
                // events leave the top level alone.
                if ((sender is RunReplicationTask) && (Progress.State == ReplicationStateTypes.Queued))
                {
                    Progress = senderStatus;
                    Progress.PercentCompleted = 0;
                    Progress.Started = DateTime.Now;
                    Progress.Completed = DateTime.MinValue;
                    Progress.Error = string.Empty;
                    Progress.Name = ((Task)sender).TaskName;
                    Progress.State = ReplicationStateTypes.Running;
                }

                // The executing task's node is added as a child of the sender's node and reset.
                // The change in child count lets the notifier's filter send the update.
                senderStatus.AppendChild(execStatus);
                execStatus.Name = args.TaskName;
                execStatus.PercentCompleted = 0;
                execStatus.Started = DateTime.Now;
                execStatus.Completed = DateTime.MinValue;
                execStatus.Error = string.Empty;
                execStatus.State = ReplicationStateTypes.Running;
            }
            FireStatusChangeEvent();
        }

        /// <summary>
        /// Called as a task makes progress.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args">A <see cref="TaskProgressChangedEventArgs"/>.</param>
        private void OnTaskProgressChanged(object sender, TaskProgressChangedEventArgs args)
        {
            // Only the reporting task's node changes; the top-level node is not updated here.
            var execStatus = GetTaskStatusObject(args.Task);
            lock (_taskProgressSyncRoot)
            {
                execStatus.PercentCompleted = args.PercentCompleted;
                execStatus.BytesRead = args.BytesRead;
                execStatus.BytesWritten = args.BytesWritten;
                execStatus.BytesReadPerSecond = args.BytesReadPerSecond;
                execStatus.BytesWrittenPerSecond = args.BytesWrittenPerSecond;
                execStatus.Duration = args.Duration;
                execStatus.SampleRate = args.SampleRate;
            }
            FireStatusChangeEvent();
        }

        /// <summary>
        /// Called as a task has completed execution.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args">A <see cref="TaskEventArgs"/>.</param>
        private void OnTaskCompleted(object sender, TaskEventArgs args)
        {
            if (_userLog != null)
                _userLog.WriteMessage(string.Format(ixleVanCommonStrings.Taskcompleted, args.Task.TaskName));
            // Marks the task's node Completed and timestamps it.
            var execStatus = GetTaskStatusObject(args.Task);
            lock (_taskProgressSyncRoot)
            {
                execStatus.State = ReplicationStateTypes.Completed;
                execStatus.Completed = DateTime.Now;

                // When the completed task is a ReplicationTask, its byte counts are kept. Only the
                // final synchronous status report carries them.
                var runRep = args.Task as ReplicationTask;
                if (runRep != null)
                {
                    BytesRead = runRep.BytesRead;
                    BytesWritten = runRep.BytesWritten;
                }
            }
            FireStatusChangeEvent();
        }

        /// <summary>
        /// Called as a task fails.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args">A <see cref="TaskFailedEventArgs"/>.</param>
        private void OnTaskFailed(object sender, TaskFailedEventArgs args)
        {
            // Records the exception message and a Failed status. The node's State is not changed
            // here.
            if (_userLog != null)
                _userLog.WriteMessage(string.Format(ixleVanCommonStrings.Taskfailed, args.Task.TaskName));
            Logger.Get().WriteError("Replication Task [{0}] - OnTaskFailed, Reason: {1}", args.Task.TaskName, args.Exception.Message);
            var execStatus = GetTaskStatusObject(args.Task);
            lock (_taskProgressSyncRoot)
            {
                execStatus.Error = args.Exception.Message;
                execStatus.Status = ReplicationStatusTypes.Failed;
                execStatus.Completed = DateTime.Now;
            }
            FireStatusChangeEvent();
        }

        /// <summary>
        /// Called as a task aborts.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args">A <see cref="TaskEventArgs"/>.</param>
        private void OnTaskAborted(object sender, TaskEventArgs args)
        {
            if (_userLog != null)
                _userLog.WriteMessage(string.Format(ixleVanCommonStrings.Taskaborted, args.Task.TaskName));
            // Marks the node Aborted with a completion time; State is not changed.
            var execStatus = GetTaskStatusObject(args.Task);
            lock (_taskProgressSyncRoot)
            {
                execStatus.Status = ReplicationStatusTypes.Aborted;
                execStatus.Completed = DateTime.Now;
            }
            FireStatusChangeEvent();
        }

        #endregion

        #endregion

        #region Events

        private void FireStatusChangeEvent()
        {
            // Status updates from task events are sent asynchronously unless a caller asks
            // otherwise.
            FireStatusChangeEvent(true);
        }

        //Track last sent values
        private decimal LastSentPercentComplete { get; set; }
        /// <summary>
        /// Values of the last asynchronous send, used to drop updates that add nothing. They are
        /// only touched under _progressorLock.
        /// </summary>
        private int LastSentProgressCount { get; set; }


        /// <summary>
        /// Captured in OnTaskCompleted and stamped onto the progress copy only on the synchronous
        /// path.
        /// </summary>
        private decimal BytesRead { get; set; }

        private decimal BytesWritten { get; set; }

        private void FireUserLogUpdate()
        {
            // Any exception thrown by the notifier is swallowed.
            try
            {
                _progressor.ReplicationUserLogUpdate();
            }
            catch
            {
            }
        }

        private void FireStatusChangeEvent(bool fireAndForget)
        {
            // The snapshot is taken on the calling thread, so a background send reports the state
            // as it was at call time.
            var progressCopy = (IReplicationProgress)ObjectCopy(Progress);
            ICbtMapping cbtMapping = null;
            ICidsMapping cidsMapping = null;
            string targetVmUuid = null;
            TransportTypes? transportUsed = null;
            // Without an engine configuration, because gathering failed or had not run, the event
            // carries null for the transport, mappings and target uuid.
            if (_engineConfig != null)
            {
                transportUsed = _engineConfig.TransportTypeUsedSuccessfully;
                if (_engineConfig.CidsMapping != null)
                {
                    cidsMapping = _engineConfig.CidsMapping;
                }
                if (_engineConfig.CbtMapping != null)
                {
                    cbtMapping = _engineConfig.CbtMapping;
                }
                // After ReverseReplicationConfiguration has run, SourceVm holds the VM that the
                // caller's configuration calls the target. Reporting it keeps the uuid in the
                // caller's terms.
                if (_configuration.ReverseReplication)
                {
                    if (_engineConfig.SourceVm != null)
                    {
                        targetVmUuid = _engineConfig.SourceVm.Uuid;
                    }
                }
                else if (_engineConfig.TargetVm != null)
                {
                    targetVmUuid = _engineConfig.TargetVm.Uuid;
                }
            }

            var arg = new ReplicationProgressChangedEventArgs(progressCopy, StartedOn, FinishedOn, targetVmUuid, transportUsed, cbtMapping, cidsMapping);
            if (fireAndForget)
            {
                // Each asynchronous update runs on its own background thread, so it cannot block
                // the engine and cannot keep the process alive.
                var notifier = new Thread(() =>
                {
                    try
                    {
                        lock (_progressorLock)
                        {
                            // A copy is sent only if its top-level percentage rose, it is Paused,
                            // or its child count changed. For example, after a send at 40% with 3
                            // children, a copy at 40% Running with 3 children is dropped, while
                            // 45% is sent and recorded. A stale copy from a thread that runs late
                            // is dropped the same way.
                            if (arg.Progress.PercentCompleted > LastSentPercentComplete
                                || arg.Progress.State == ReplicationStateTypes.Paused
                                || arg.Progress.Children.Count != LastSentProgressCount)
                            {
                                if (_progressor != null)
                                {
                                    _progressor.ReplicationProgressChanged(arg);
                                }
                                LastSentPercentComplete = arg.Progress.PercentCompleted;
                                LastSentProgressCount = arg.Progress.Children.Count;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Get().WriteWarning(ex);
                    }
                }) { Name = "ReplicationProgressChangedNotifier", IsBackground = true };
                notifier.Start();
                return;
            }

            // The synchronous path skips the filter and adds the byte totals. It updates only the
            // last percentage, not the child count.
            try
            {
                Logger.Get().WriteDebug("About to call ReplicationProgressChanged synchronously, the current state is: {0}", arg.Progress.State.ToString());
                lock (_progressorLock)
                {
                    if (_progressor != null)
                    {
                        arg.Progress.BytesRead = BytesRead;
                        arg.Progress.BytesWritten = BytesWritten;
                        _progressor.ReplicationProgressChanged(arg);
                    }
                    LastSentPercentComplete = arg.Progress.PercentCompleted;
                }
            }
            catch (Exception ex)
            {
                Logger.Get().WriteWarning(ex);
            }
        }

        #endregion

        #region IProgressable Members

        void IProgressable.AttachHandlers(IProgressable target)
        {
            // Passes this object's own five task events to the Progressable helpers together with
            // the target.
            Progressable.AttachTaskAborted(TaskAborted, target);
            Progressable.AttachTaskCompleted(TaskCompleted, target);
            Progressable.AttachTaskExecuting(TaskExecuting, target);
            Progressable.AttachTaskFailed(TaskFailed, target);
            Progressable.AttachTaskProgressChanged(TaskProgressChanged, target);
        }

        void IProgressable.DetachHandlers(IProgressable target)
        {
            // Mirrors AttachHandlers for the same five events.
            Progressable.DetachTaskAborted(TaskAborted, target);
            Progressable.DetachTaskCompleted(TaskCompleted, target);
            Progressable.DetachTaskExecuting(TaskExecuting, target);
            Progressable.DetachTaskFailed(TaskFailed, target);
            Progressable.DetachTaskProgressChanged(TaskProgressChanged, target);
        }

        public void Relay(IProgressable target)
        {
            ((IProgressable)this).AttachHandlers(target);

            target.TaskExecuting += (sender, args) =>
            {
                if (ReferenceEquals(sender, target))
                {
                    Progressable.Broadcast(this, TaskExecuting, args, ((IProgressable)this).Asynchronous);
                }
            };

            //Any other relays (TaskProgressChanged, TaskFailed, TaskAborted) should be kept for the replication engine, not the UI.
        }

        /// <summary>
        /// Tells Relay whether Progressable.Broadcast should send asynchronously; as an
        /// auto-property it defaults to false.
        /// </summary>
        bool IProgressable.Asynchronous { get; set; }

        #endregion
    }

    #endregion

}
