/*
 * Tracks disk mounts in a static dictionary keyed by DeviceCommandParameter, which is shared by
 * every instance and guarded by locking on the dictionary itself. GetDiskMount registers a mount
 * or refreshes its AliveTime. Once StartMonitoring is called, two timers run. The keep-alive timer
 * invokes each KeepAlive subscriber asynchronously, and its callback copies the AliveTime values
 * those subscribers report back onto the stored mounts. The audit timer raises DiskOrphaned
 * synchronously for each mount whose AliveTime is older than one audit interval, and drops the
 * entry when the handler reports that the disk was unmounted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Timers;
using Zalvitec.BET.TargetDevice;
using Zalvitec.Common;
using Zalvitec.Common.Utilities;
using Zalvitec.Logging;
using Zalvitec.Shell.DependencyManagement;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces;

namespace Zalvitec.ixleVan.Domain.Jobs
{
    public class DiskMountWatcher : IDiskMountWatcher
    {
        //########################################################################################
        #region private/protected declarations and constructors
        private const int DEFAULT_AUDIT_INTERVAL = 300000;
        /// <summary>
        /// Intervals are in milliseconds: the keep-alive default is one minute and the audit
        /// default is five minutes, and the property setters also use these values as minimums.
        /// </summary>
        private const int DEFAULT_KEEPALIVE_INTERVAL = 60000;
        /// <summary>
        /// Static, so every watcher instance reads and writes the same set of mounts; every access
        /// that changes or queries it takes a lock on this object.
        /// </summary>
        private static readonly Dictionary<string, DiskMountDTO> Mounts = new Dictionary<string, DiskMountDTO>();

        //Watcher timer that tell if a mounted disk is orphaned.
        private Timer _auditLocksTimer;
        private Timer _keepAliveTimer;
        /// <summary>
        /// These are read from configuration when the type is initialised and assigned straight to
        /// the fields, so a configured value bypasses the minimums that the property setters
        /// enforce.
        /// </summary>
        private static int _keepAliveInterval = AppConfigHelper.GetValue("DiskMountKeepAliveInterval", DEFAULT_KEEPALIVE_INTERVAL);
        private static int _auditTimerInterval = AppConfigHelper.GetValue("DiskMountAuditInterval", DEFAULT_AUDIT_INTERVAL);
        private EventHandler<DiskMountEventArgs> _keepAlive;
        public static readonly string LogPrefix = "DiskMountWatcher: ";


        /// <summary>
        /// The constructor creates a DiskMountWatcher object but does not start it running.
        /// </summary>
        public DiskMountWatcher()
        {
            // The timers are created with the current intervals but stay disabled, and have no
            // Elapsed handler, until StartMonitoring runs.
            _keepAliveTimer = new Timer(KeepAliveInterval);
            _auditLocksTimer = new Timer(AuditTimerInterval);
        }

        #endregion private/protected declarations and constructors

        //#########################################################################################
        #region Events

        /// <summary>
        /// This event is raised on the specified interval. The metro nodes listen for this event
        /// to keep mounts alive.
        /// </summary>
        public event EventHandler<DiskMountEventArgs> KeepAlive
        {
            add
            {
                // Adds a handler only if an equal delegate (same target and method) is not already
                // subscribed, so repeated subscription does not cause double keep-alive calls.
                if (_keepAlive == null || !_keepAlive.GetInvocationList().Contains(value))
                    _keepAlive += value;
            }
            remove { _keepAlive -= value; }
        }

        /// <summary>
        /// Raised synchronously from the audit for each stale mount; the handler reports success by
        /// setting DiskWasUnmounted on the arguments it receives.
        /// </summary>
        public event EventHandler<DiskMountEventArgs> DiskOrphaned;

        #endregion Events

        //#########################################################################################
        #region Public Methods

        /// <summary>
        /// This method intializes the timers.
        /// </summary>
        /// <param name="initialMountsToMonitor"></param>
        public void StartMonitoring(List<DiskMountDTO> initialMountsToMonitor)
        {
            lock (Mounts)
            {
                foreach (DiskMountDTO mount in initialMountsToMonitor)
                {
                    // Dictionary.Add throws if a key is already present, either as a duplicate
                    // within this list or as a mount registered earlier.
                    Mounts.Add(mount.DeviceCommandParameter, mount);
                }
            }
            StartMonitoring();
        }

        /// <summary>
        /// This method intialise the timers.
        /// </summary>
        public void StartMonitoring()
        {
            //Start the timers that keeps the mounted disks alive.
            _keepAliveTimer.Elapsed += KeepAliveTimerElapsed;
            _keepAliveTimer.Enabled = true;

            //Start the timers that watches the mounted disks.
            _auditLocksTimer.Elapsed += AuditTimerElapsed;
            _auditLocksTimer.Enabled = true;
        }

        /// <summary>
        /// This method disable the timers.
        /// </summary>
        public void StopMonitoring()
        {
            //Stop the timers that keeps the mounted disks alive.
            _keepAliveTimer.Elapsed -= KeepAliveTimerElapsed;
            _keepAliveTimer.Enabled = false;

            //Stop the timers that watches the mounted disks.
            _auditLocksTimer.Elapsed -= AuditTimerElapsed;
            _auditLocksTimer.Enabled = false;
        }


        /// <summary>
        /// A value below 60000 is raised to 60000; for example, setting 30000 stores and applies
        /// 60000 to the running timer.
        /// </summary>
        public int KeepAliveInterval
        {
            get { return _keepAliveInterval; }
            set
            {
                _keepAliveInterval = (value < DEFAULT_KEEPALIVE_INTERVAL) ? DEFAULT_KEEPALIVE_INTERVAL : value;
                _keepAliveTimer.Interval = _keepAliveInterval;
            }
        }

        public int AuditTimerInterval
        {
            get { return _auditTimerInterval; }
            set
            {
                // Keeps the audit interval at or above 300000 and above the keep-alive interval.
                // Example: with keep-alive at 500000, setting 350000 stores 501000, while setting
                // 400000 with keep-alive at 60000 stores 400000.
                if (value < DEFAULT_AUDIT_INTERVAL)
                    _auditTimerInterval = DEFAULT_AUDIT_INTERVAL;
                else if (value < _keepAliveInterval)
                    _auditTimerInterval = _keepAliveInterval + 1000;
                else
                    _auditTimerInterval = value;
                _auditLocksTimer.Interval = _auditTimerInterval;
            }
        }

        /// <summary>
        /// Tells weather or not the watcher is watching the specified diskmount/drive depending on
        /// if your matching is explict or not.
        /// </summary>
        /// <param name="targetDevice"></param>
        /// <param name="performExplicitMatch"></param>
        /// <returns></returns>
        public bool IsWatchingDiskMount(string targetDevice, bool performExplicitMatch)
        {
            lock (Mounts)
            {
                // A non-explicit match is a substring test on the keys, so "disk1" matches any key
                // containing it. The nested call locks again on the same object, which is fine
                // because Monitor locks are re-entrant.
                return performExplicitMatch
                           ? IsWatchingDiskMount(targetDevice)
                           : Mounts.Keys.Any(key => key.Contains(targetDevice));
            }
        }

        /// <summary>
        /// Tells weather or not the watcher is watching the diskmount and is expecting the string
        /// to be an exact match for a disk mount DeviceCommandParameter.
        /// </summary>
        /// <param name="deviceCommandParameter"></param>
        /// <returns></returns>
        public bool IsWatchingDiskMount(string deviceCommandParameter)
        {
            lock (Mounts)
            {
                return Mounts.ContainsKey(deviceCommandParameter);
            }
        }

        public DiskMountDTO GetDiskMount(IVddkTargetDevice targetDevice)
        {
            DiskMountDTO disk;
            // The key is built from the target device, so the same device always maps to the same
            // entry.
            string deviceCommandParameter = targetDevice.BuildCommandParameter();
            lock (Mounts)
            {
                // An existing entry gets a fresh AliveTime and is returned as the same stored
                // instance. Otherwise a new DTO is built with decrypted credentials and stored.
                if (Mounts.TryGetValue(deviceCommandParameter, out disk))
                {
                    disk.AliveTime = DateTime.Now;
                    return disk;
                }
                disk = new DiskMountDTO
                {
                    AliveTime = DateTime.Now,
                    Address = targetDevice.Address,
                    BaseFlatFileName = targetDevice.BaseFlatFileName,
                    ConnectionVersion = targetDevice.ConnectionVersion,
                    MoRef = targetDevice.MoRef,
                    Username = StringFactory.DecryptSecureString(targetDevice.UserName),
                    Password = StringFactory.DecryptSecureString(targetDevice.Password),
                    Port = targetDevice.Port,
                    SnapshotName = targetDevice.SnapshotName,
                    StubFileName = targetDevice.StubFileName,
                    TransportMethod = targetDevice.TransportMethod,
                    VixTmpDir = targetDevice.VixTmpDir,
                    DeviceCommandParameter = deviceCommandParameter,
                    TargetType = MapContext(targetDevice.Context),
                    VirtualApplianceUuid = targetDevice.VirtualApplianceUuid
                };
                Mounts.Add(deviceCommandParameter, disk);
            }
            return disk;
        }

        /// <summary>
        /// Unknown keys are only logged, so removing a mount twice is harmless.
        /// </summary>
        public void RemoveDiskMountDTO(string deviceCommandParameter)
        {
            lock (Mounts)
            {
                if (Mounts.ContainsKey(deviceCommandParameter))
                {
                    Logger.Get().WriteDebug("{0}Removing disk mount {1}; Remove record from dictionary.", LogPrefix,
                                            deviceCommandParameter);
                    Mounts.Remove(deviceCommandParameter);
                }
                else
                {
                    Logger.Get().WriteDebug("{0}Unable to remove {1}; Record not found in dictionary.", LogPrefix,
                                            deviceCommandParameter);
                }
            }
        }
        #endregion Public Methods

        //#########################################################################################
        #region Private Methods

        /// <summary>
        /// This method is used to audit the <see cref="DiskMountDTO"/>s to see if they are orphaned
        /// which by definition means that the client that mounted them did not return their lock,
        /// failed to return their lock or they have yet to return their lock. If it is determined
        /// that a <see cref="DiskMountDTO"/> is orphaned then it is cleaned-up appropriately.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="elapsedEventArgs"></param>
        private void AuditTimerElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            if (Mounts.Count > 0)
            {
                Logger.Get().WriteDebug("{0}Auditing {1} disk mounts.", LogPrefix, Mounts.Count);
            }
            // The event is copied to a local before the null check, and when nobody subscribes the
            // audit does nothing beyond logging.
            EventHandler<DiskMountEventArgs> orphaned = DiskOrphaned;
            if (orphaned != null)
            {
                try
                {
                    // Both timers are paused while handlers run so that neither can fire during a
                    // slow unmount. The finally block turns them back on even if a handler throws.
                    _keepAliveTimer.Enabled = false;
                    _auditLocksTimer.Enabled = false;

                    // Auditing works on a snapshot taken under the lock, so handlers can remove
                    // entries through RemoveDiskMountDTO without changing the dictionary during
                    // enumeration.
                    var mounts = new List<DiskMountDTO>();
                    lock (Mounts)
                    {
                        mounts.AddRange(Mounts.Values);
                    }
                    foreach (var mount in mounts)
                    {
                        // The interval is truncated to whole seconds, and the cutoff is now minus
                        // that span. Example: with 300000 ms, a mount alive at 10:00:00 audited at
                        // 10:06:00 compares below the 10:01:00 cutoff and is treated as orphaned.
                        var interval = new TimeSpan(0, 0, AuditTimerInterval / 1000);
                        DateTime now = DateTime.Now - interval;
                        int comparison = DateTime.Compare(mount.AliveTime, now);

                        Logger.Get().WriteDebug("{0}Performing audit check on {1}. Interval:{2}, Comparitive:{3}, Compared:{4}", LogPrefix, mount.StubFileName, interval, now, comparison);
                        if (comparison < 0)
                        {
                            Logger.Get().WriteDebug(LogPrefix + "Attempting to cleanup {0} during audit.", mount.StubFileName);
                            var e = new DiskMountEventArgs
                                        {
                                            MountedDisk = mount,
                                        };
                            // The sender is null. The entry is removed only if the handler sets
                            // DiskWasUnmounted and leaves a mount with a key on the arguments.
                            orphaned(null, e);

                            if (e.DiskWasUnmounted && e.MountedDisk != null && e.MountedDisk.DeviceCommandParameter != null)
                            {
                                Logger.Get().WriteDebug(LogPrefix + "AuditTimerElapsed, event handler has fired and disk was unmounted.");
                                RemoveDiskMountDTO(e.MountedDisk.DeviceCommandParameter);
                            }
                            else
                            {
                                Logger.Get().WriteDebug(LogPrefix + "AuditTimerElapsed, event handler has fired and disk was NOT unmounted.");
                            }
                        }
                    }
                }
                finally
                {
                    _keepAliveTimer.Enabled = true;
                    _auditLocksTimer.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Completion callback for an asynchronously invoked DiskMountEventArgs handler: it drops
        /// the mount if the handler reports it unmounted, then recovers the delegate from the
        /// AsyncResult to call EndInvoke.
        /// </summary>
        private void RemoveMountCallback(IAsyncResult result)
        {
            var state = result.AsyncState as DiskMountEventArgs;
            if (state != null && state.DiskWasUnmounted && state.MountedDisk != null && state.MountedDisk.DeviceCommandParameter != null)
            {
                RemoveDiskMountDTO(state.MountedDisk.DeviceCommandParameter);
            }
            var asyncResult = (AsyncResult)result;
            var caller = (EventHandler<DiskMountEventArgs>)asyncResult.AsyncDelegate;
            caller.EndInvoke(result);
        }

        private void KeepAliveTimerElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            // The arguments start with an empty DiskMountDTO; subscribers fill in MountedDisk or
            // Mounts with the mounts they are keeping alive.
            var args = new DiskMountEventArgs
                         {
                             MountedDisk = new DiskMountDTO(),
                         };
            EventHandler<DiskMountEventArgs> invokableHandler = _keepAlive;
            if (invokableHandler != null)
            {
                Logger.Get().WriteDebug("{0}KeepAliveTimerElapsed, Processing event handlers.", LogPrefix);
                // Each subscriber is started separately with BeginInvoke, so one slow handler does
                // not delay the others. The shared args object is passed as state so that the
                // callback sees what the handler wrote.
                foreach (var eventHandler in invokableHandler.GetInvocationList())
                {
                    var handler = (EventHandler<DiskMountEventArgs>)eventHandler;
                    handler.BeginInvoke(null, args, KeepAliveCallback, args);
                }
            }
        }

        /// <summary>
        /// This method is the <see cref="IAsyncResult"/> callback which is passed to the control
        /// metro node. It expects to receive a <see cref="DiskMountEventArgs"/> result which
        /// containts the list of Mounts that this process knows about, and the AliveTime of each
        /// is extended by the callback.
        /// </summary>
        /// <param name="result">AsyncResult from the control metro node.</param>
        private static void KeepAliveCallback(IAsyncResult result)
        {
            // The state object is the same DiskMountEventArgs the handler received, now carrying
            // the handler's reported mounts and AliveTime values.
            var args = result.AsyncState as DiskMountEventArgs;
            if (args != null)
            {
                // When several mounts are reported, only those with a key are applied; otherwise
                // the single MountedDisk is used if it has a key.
                if (args.HasMultipleMounts)
                {
                    foreach (DiskMountDTO t in args.Mounts.Where(t => t.DeviceCommandParameter != null))
                    {
                        FindAndAssignKeepAlive(t);
                    }
                }
                else if (args.MountedDisk != null && args.MountedDisk.DeviceCommandParameter != null)
                {
                    FindAndAssignKeepAlive(args.MountedDisk);
                }
            }
            // EndInvoke must be called to complete the asynchronous invocation. Any exception the
            // handler threw surfaces here and is logged rather than propagated from the callback
            // thread.
            var asyncResult = (AsyncResult)result;
            var caller = (EventHandler<DiskMountEventArgs>)asyncResult.AsyncDelegate;
            try
            {
                caller.EndInvoke(result);
            }
            catch (Exception ex)
            {
                Logger.Get().WriteDebug("{0}KeepAliveCallback, Event handler failed: {1}.", LogPrefix, ex.Message);
            }
        }

        /// <summary>
        /// Copies the reported AliveTime onto the stored entry with the same key; a mount the
        /// watcher does not know about is only logged, not added.
        /// </summary>
        private static void FindAndAssignKeepAlive(DiskMountDTO mount)
        {
            DiskMountDTO original;
            lock (Mounts)
            {
                if (Mounts.TryGetValue(mount.DeviceCommandParameter, out original))
                {
                    original.AliveTime = mount.AliveTime;
                    Logger.Get().WriteDebug("{0}KeepAliveCallback, AliveTime set: {1}.", LogPrefix, original.AliveTime);
                }
                else
                {
                    Logger.Get().WriteDebug("{0}KeepAliveCallback, Unable to find mount {1}.", LogPrefix, mount.DeviceCommandParameter);
                }
            }
        }

        /// <summary>
        /// Any context other than Service, Client or Console maps to TargetTypes.Unknown.
        /// </summary>
        private static TargetTypes MapContext(ExecutionContext type)
        {
            switch (type)
            {
                case ExecutionContext.Service:
                    return TargetTypes.Service;
                case ExecutionContext.Client:
                    return TargetTypes.Client;
                case ExecutionContext.Console:
                    return TargetTypes.Console;
                default:
                    return TargetTypes.Unknown;
            }
        }
        #endregion Private Methods
    }
}
