/*
 * Receives replication engine callbacks as a remotable object and applies them to one
 * ReplicationJobTaskBE given at construction. A progress callback copies timing, transport, byte
 * counts and change-tracking mappings onto the task, merges the reported progress tree into the
 * task's status tree, then fires the task's status change event. Disk-mount callbacks build a
 * VddkTargetDevice from their connection details and pass it to the task to start or stop watching
 * a mount, or run a cleanup through an SSH command adapter. Dispose drops the task reference, and
 * after that the start and stop watch calls return without doing anything.
 */
using System;
using System.Runtime.Remoting;
using Zalvitec.Core.Replication.Interfaces;
using Zalvitec.Core.Replication;
using Zalvitec.ixleVan.Domain.Jobs;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.Core.Domain.Vmware;
using Zalvitec.ixleVan.Domain;
using Zalvitec.Logging;
using Zalvitec.Shell.DependencyManagement;
using Zalvitec.BET.TargetDevice;
using Zalvitec.Common.DTO.Authorization;

namespace Zalvitec.ixleVan.Domain.Replication
{
    [Serializable]
    public class ReplicationProgressNotifier :
        MarshalByRefObject,
        IReplicationProgressNotifier,
        IDiskMountWatcher,
        IDisposable
    {
        /// <summary>
        /// The task that every callback updates; it is set by the constructor and cleared by
        /// Dispose.
        /// </summary>
        private ReplicationJobTaskBE _task = null;

        /// <summary>
        /// Let's the ReplicationEngine tell us what Task to update.
        /// </summary>
        internal ReplicationProgressNotifier(ReplicationJobTaskBE taskToUpdate)
        {
            _task = taskToUpdate;
        }

        #region IDisposable Members

        public void Dispose()
        {
            _task = null;
        }

        #endregion

        #region IReplicationProgressNotifier Members

        public void OnVmTargetCreated(VmTargetCreatedEventArgs args)
        {
            _task.OnVmTargetCreated(args);
        }

        public void OnFailoverToLan()
        {
            _task.SetFailoverToLan();
        }

        public void ReplicationUserLogUpdate()
        {
            _task.UserLogMessageChangeEvent();
        }

        public void ReplicationProgressChanged(ReplicationProgressChangedEventArgs args)
        {
            // Any exception in this update, including a null task after Dispose, is logged as a
            // warning and not rethrown, so it does not propagate back to the caller of this
            // callback.
            try
            {
                Logger.Get().WriteDebug(string.Format("ReplicationProgressNotifier received callback, Status: {0} % Complete: {1} State: {2}",
                    args.Progress.Status, args.Progress.PercentCompleted, args.Progress.State));

                // A canceled task is left untouched, so a progress report arriving after
                // cancellation cannot overwrite its status.
                if (_task.IsCanceled == false)
                {
                    // Merges the progress tree into the task's existing status object in place;
                    // the status object itself is not replaced.
                    MapProgressToStatus(args.Progress, _task.Status);
                    _task.StartedOn = args.StartedOn;
                    _task.FinishedOn = args.FinishedOn;
                    _task.TargetVirtualMachineUuid = args.TargetVirtualMachineUuid;
                    // A missing transport value, or one other than NBDSSL, NBD or SAN, is stored
                    // as null.
                    _task.TransportTypeUsedSuccessfully = MapTransportTypeUsed(args.TransportTypeUsedSuccessfully);
                    _task.BytesRead = args.Progress.BytesRead;
                    _task.BytesWritten = args.Progress.BytesWritten;

                    // The change block tracking and content ID XML are rewritten only when the
                    // callback carries a mapping; otherwise the XML from an earlier callback is
                    // kept.
                    if (args.CbtMapping != null)
                    {
                        _task.CbtXml = new ChangeBlockTrackingMapping(args.CbtMapping).ToString();
                    }

                    if (args.CidMapping != null)
                    {
                        _task.CidXml = new ContentIdMapping(args.CidMapping).ToString();
                    }

                    Logger.Get().WriteDebug("ReplicationProgressNotifier task state before FireStatusChangedEvent: {0}", _task.Status.State.ToString());
                    // Fired only after every field above has been assigned, so listeners see the
                    // whole update.
                    _task.FireStatusChangeEvent();
                    Logger.Get().WriteDebug("ReplicationProgressNotifier task state after FireStatusChangedEvent: {0}", _task.Status.State.ToString());
                }
                else
                {
                    Logger.Get().WriteDebug("Task was canceled, so ReplicationProgressNotifier is not updating task status.");
                }
            }
            catch (Exception ex)
            {
                Logger.Get().WriteWarning(ex);
            }
        }

        /// <summary>
        /// Returning null gives this remoted object a lease that never expires, so the engine's
        /// proxy to it does not lapse between calls.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        #endregion

        #region IDiskMountWatcher Members

        public void StartWatchingMountedDisk(
            string stubPath,
            string host,
            string user,
            string password,
            int currentTransportType,
            string vmMoRefId,
            string snapshotMoRefId,
            string vmParentHostVersion,
            string vixTmpDir,
            IHostSshCredentials credentials,
            string virtualApplianceUuid)
        {
            // After Dispose there is no task, and the request is ignored.
            if (_task == null)
            {
                return;
            }

            VddkTargetDevice device =
                CreateTargetDevice(stubPath, host, user, password,
                     currentTransportType, vmMoRefId, snapshotMoRefId, vmParentHostVersion, vixTmpDir, virtualApplianceUuid);
            _task.StartWatchingMountedDisk(device);
        }

        public void StopWatchingMountedDisk(
            bool diskWasUnmounted,
            string stubPath,
            string host,
            string user,
            string password,
            int currentTransportType,
            string vmMoRefId,
            string snapshotMoRefId,
            string vmParentHostVersion,
            string vixTmpDir)
        {
            if (_task == null)
            {
                return;
            }

            // The stop callback receives no appliance identifier, so this device is built with a
            // null VirtualApplianceUuid.
            VddkTargetDevice device =
                CreateTargetDevice(stubPath, host, user, password,
                     currentTransportType, vmMoRefId, snapshotMoRefId, vmParentHostVersion, vixTmpDir, null);
            _task.StopWatchingMountedDisk(device, diskWasUnmounted);
        }

        public bool DiskMountCleanup(string stubPath, string host, string user, string password,
                                     int currentTransportType, string vmMoRefId, string snapshotMoRefId,
                                     string vmParentHostVersion, string vixTmpDir, IHostSshCredentials sshCredentials,
            string virtualApplianceUuid)
        {
            VddkTargetDevice device =
                CreateTargetDevice(
                stubPath,
                host,
                user,
                password,
                currentTransportType,
                vmMoRefId,
                snapshotMoRefId,
                vmParentHostVersion,
                vixTmpDir, 
                virtualApplianceUuid);

            // The adapter is built from the supplied SSH credentials and is disposed as soon as
            // the cleanup returns its result.
            using (var commandAdapter = _task.AdapterFactory.CreateInstance(sshCredentials))
            {
                return JobTaskBE<ReplicationJobTaskDTO>.DiskMountCleanup(commandAdapter, device);
            }
        }

        /// <summary>
        /// Every watch and cleanup call builds its device here, always with the proxy appliance
        /// execution context. It then sets the VIX temporary directory and the appliance
        /// identifier, which the constructor does not take.
        /// </summary>
        private static VddkTargetDevice CreateTargetDevice(string stubPath, string host, string user, string password, int currentTransportType, string vmMoRefId, string snapshotMoRefId, string vmParentHostVersion, string vixTmpDir, string virtualApplianceUuid)
        {
            VddkTargetDevice device = new VddkTargetDevice(
                stubPath,
                host,
                user,
                password,
                currentTransportType,
                vmMoRefId,
                snapshotMoRefId,
                vmParentHostVersion,
                false,
                ExecutionContext.ProxyVa);

            device.VixTmpDir = vixTmpDir;
            device.VirtualApplianceUuid = virtualApplianceUuid;

            return device;
        }

        #endregion

        /// <summary>
        /// Recursively merges a progress tree into a status tree, and does nothing if either one is
        /// null. Each progress child is matched to an existing status child by Name and Started. A
        /// match is updated recursively; otherwise a new status is created, filled, appended and
        /// then descended into. For example, if the status holds child "A" started at 10:00 and the
        /// progress reports "A" at 10:00 and "A" at 10:05, the first is updated in place and the
        /// second is appended, leaving two children named "A".
        /// </summary>
        private static void MapProgressToStatus(IReplicationProgress p, JobTaskStatusDTO s)
        {
            if (p != null && s != null)
            {
                SwapProgressToStatus(p, s);

                if (p.Children.Count > 0)
                {
                    foreach (IReplicationProgress imp in p.Children)
                    {
                        JobTaskStatusDTO jtsDTO = TryGetChildTask(imp.Name, imp.Started, s);
                        if (jtsDTO != null)
                        {
                            MapProgressToStatus(imp, jtsDTO);
                        }
                        else
                        {
                            // Create a new child and map the progress
                            JobTaskStatusDTO jts = new JobTaskStatusDTO((TaskStateTypes)imp.State);
                            SwapProgressToStatus(imp, jts);
                            s.AppendChild(jts);

                            if (imp.Children.Count > 0)
                            {
                                MapProgressToStatus(imp, jts);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Searches the status children in order and returns the first one whose name and start
        /// time both match the given values, or null if none does.
        /// </summary>
        private static JobTaskStatusDTO TryGetChildTask(string name, DateTime start, JobTaskStatusDTO s)
        {
            foreach (JobTaskStatusDTO child in s.ChildTasks)
            {
                if (child.Name == name && child.Started == start)
                {
                    return child;
                }
            }

            return null;
        }

        /// <summary>
        /// Copies every progress field onto the status. Status and State are converted by numeric
        /// value, so the status enumerations must keep the same values as the engine's.
        /// </summary>
        private static void SwapProgressToStatus(IReplicationProgress p, JobTaskStatusDTO s)
        {
            s.Name = p.Name;
            s.Status = (TaskStatusTypes)p.Status;
            s.State = (TaskStateTypes)p.State;
            s.Error = p.Error;
            s.PercentCompleted = p.PercentCompleted;
            s.BytesRead = p.BytesRead;
            s.BytesWritten = p.BytesWritten;
            s.BytesReadPerSecond = p.BytesReadPerSecond;
            s.BytesWrittenPerSecond = p.BytesWrittenPerSecond;
            s.SampleRate = p.SampleRate;
            s.Started = p.Started;
            s.Completed = p.Completed;
            s.Duration = p.Duration;
        }

        /// <summary>
        /// Maps the engine transport enumeration to the facade one case by case; null, and any
        /// value without a case, gives null.
        /// </summary>
        private static Facade.Enumerations.TransportTypes? MapTransportTypeUsed(Zalvitec.Core.Replication.TransportTypes? type)
        {
            if (type == null)
            {
                return null;
            }

            switch (type)
            {
                case Zalvitec.Core.Replication.TransportTypes.NBDSSL:
                    return Facade.Enumerations.TransportTypes.NBDSSl;
                case Zalvitec.Core.Replication.TransportTypes.NBD:
                    return Facade.Enumerations.TransportTypes.NBD;
                case Zalvitec.Core.Replication.TransportTypes.SAN:
                    return Facade.Enumerations.TransportTypes.SAN;
            }

            return null;
        }
   }
}
