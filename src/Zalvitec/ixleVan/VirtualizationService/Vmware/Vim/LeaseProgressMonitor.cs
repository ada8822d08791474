/*
 * Watches a vSphere HttpNfcLease through a property collector filter until the lease is ready,
 * fails or publishes its info, and raises progress, completion and error events along the way.
 * Start runs the whole wait on the calling thread and turns any escaping exception into error
 * state plus OnError. WaitForLeaseReady opens its own connector, filters four lease properties,
 * loops on WaitForUpdates while passing back the returned version, then destroys the filter and
 * either aborts the lease or adopts the lease reference from the info. Result, State, Error and
 * ManagedObject reflect the outcome only after Start returns.
 */
using System;
using System.Xml;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query;
using Zalvitec.Vmware.Vim40;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Vim
{
    /// <summary>
    /// Each event is raised synchronously on the thread that called Start, and only after a null
    /// check on its handler list.
    /// </summary>
    internal class LeaseProgressMonitor : IProgressMonitor<HttpNfcLeaseInfo, ManagedObjectReference>, IDisposable
    {
        public event EventHandler<ProgressEventArgs> OnProgressChanged;
        public event EventHandler<ProgressEventArgs> OnCompleted;
        public event EventHandler<TaskErrorEventArgs> OnError;
        public event EventHandler<TaskCancelEventArgs> OnCancel;

        private ManagedObjectReference _lease;
        private WebServiceConnectionDTO _connectionInfo;
        /// <summary>
        /// Last initializeProgress percentage seen, forced to 100 when the lease succeeds with
        /// info.
        /// </summary>
        private int _progress;
        /// <summary>
        /// Keeps its default value until WaitForLeaseReady finishes its loop or Start catches an
        /// exception.
        /// </summary>
        private TaskInfoState _state;

        public HttpNfcLeaseInfo Result { get; private set; }
        public ManagedObjectReference ManagedObject { get { return _lease; } }
        /// <summary>
        /// Returns the enum member's name, for example "success" or "error".
        /// </summary>
        public string State { get { return Enum.GetName(typeof(TaskInfoState), _state); } }
        public string TaskName { get; private set; }
        public string Error { get; private set; }
        /// <summary>
        /// Always throws NotSupportedException, so callers must use ManagedObject or Result
        /// instead.
        /// </summary>
        public string ResultMoRefId { get { throw new NotSupportedException(); } }

        internal LeaseProgressMonitor(ManagedObjectReference lease, WebServiceConnectionDTO connectionInfo)
        {
            _lease = lease;
            _connectionInfo = connectionInfo;
            // For host "esx01" this gives "esx01:LeaseProgressMonitor", which prefixes every event
            // argument and log line.
            TaskName = connectionInfo.Host + ":LeaseProgressMonitor";
        }

        /// <summary>
        /// A property collector object listens for change on the lease 
        /// object and reports the change back to this client.
        /// Waits until the lease is ready or has failed.
        /// </summary>
        private void WaitForLeaseReady()
        {
            // Build a property collector filter spec:
            //   Only needs property data for the lease
            PropertySpec propSpec = new PropertySpec();
            // With all set to false, only the properties in pathSet are reported.
            propSpec.all = false;
            propSpec.@type = "HttpNfcLease";
            propSpec.pathSet = new String[] {"error", "state", "initializeProgress", "info"};


            ObjectSpec objectSpec = new ObjectSpec();
            objectSpec.obj = _lease;


            PropertyFilterSpec spec = new PropertyFilterSpec();
            spec.objectSet = new ObjectSpec[] { objectSpec };
            spec.propSet = new PropertySpec[] { propSpec };

            try
            {
                using (VimConnector connector = new VimConnector(_connectionInfo, VimVersion.Vim40))
                {

                    // Starting at queued keeps the loop condition true for the first pass.
                    TaskInfoState taskInfo = TaskInfoState.queued;
                    ManagedObjectReference filterSpecRef = VimServiceFacade.CreateFilter(connector, spec, true);


                    UpdateSet update = new UpdateSet();
                    // An empty version requests the full current state; each later call passes the
                    // version from the previous response, so only changes made since then come
                    // back.
                    string version = string.Empty;
                    bool progressReported = false;
                    bool faultReported = false;
                    do
                    {
                        VimServiceFacade.WaitForUpdates(connector, version, out update);
                        version = update.version;

                        // Make sure the stream of data is valid
                        if (update.filterSet != null)
                        {
                            foreach (PropertyFilterUpdate filterUpdate in update.filterSet)
                            {
                                foreach (ObjectUpdate objUpdate in filterUpdate.objectSet)
                                {
                                    // Update kinds other than modify, enter and leave are skipped
                                    // without reading their changes.
                                    if (objUpdate.kind != ObjectUpdateKind.modify
                                        && objUpdate.kind != ObjectUpdateKind.enter
                                        && objUpdate.kind != ObjectUpdateKind.leave)
                                    {
                                        continue;
                                    }
                                    foreach (PropertyChange propChange in objUpdate.changeSet)
                                    {
                                        // Null values are ignored, so a property that becomes
                                        // unset never changes taskInfo or Result.
                                        if (propChange.val == null)
                                        {
                                            continue;
                                        }

                                        switch (propChange.name)
                                        {
                                            case "error":
                                                faultReported = false;
                                                var error = propChange.val as LocalizedMethodFault;
                                                if (error != null)
                                                    Error = error.localizedMessage;
                                                // An error state ends the loop after this batch,
                                                // because the loop only repeats while the state is
                                                // queued or running.
                                                taskInfo = TaskInfoState.error;
                                                break;
                                            case "state":
                                                // {"_typeName":"HttpNfcLeaseState","Text":"initializing"}
                                                // {"_typeName":"HttpNfcLeaseState","Text":"ready"}
                                                // {"_typeName":"HttpNfcLeaseState","Text":"error"}
                                                string state = string.Empty;
                                                // The lease state arrives as raw XML nodes rather
                                                // than a typed enum: nodes ["HttpNfcLeaseState",
                                                // "ready"] give state "ready" and map to success.
                                                // Any other shape leaves state empty and taskInfo
                                                // unchanged.
                                                var changeVal = propChange.val as XmlNode[];
                                                if (changeVal != null && changeVal[0].Value == "HttpNfcLeaseState")
                                                {
                                                    state = changeVal[1].Value;
                                                }

                                                if (state == "initializing")
                                                    taskInfo = TaskInfoState.running;
                                                else if (state == "ready")
                                                    taskInfo = TaskInfoState.success;
                                                else if (state == "error")
                                                {
                                                    // faultReported is set only when the error state
                                                    // arrives before any error property has set taskInfo
                                                    // to error.
                                                    if (taskInfo != TaskInfoState.error)
                                                    {
                                                        faultReported = true;
                                                    }
                                                    taskInfo = TaskInfoState.error;
                                                }
                                                break;
                                            case "initializeProgress":
                                                progressReported = true;
                                                _progress = (int)propChange.val;
                                                break;
                                            case "info":
                                                // A non-null info ends the loop after this batch
                                                // even if the state still reads initializing.
                                                Result = propChange.val as HttpNfcLeaseInfo;
                                                break;
                                            default:
                                                break;
                                        }
                                    }
                                }
                            }
                            // At most one progress event is raised per update batch, carrying the
                            // latest value: a batch with 30 and then 45 raises a single event with
                            // 45.
                            if (OnProgressChanged != null)
                            {
                                if (progressReported)
                                {
                                    OnProgressChanged(this, new ProgressEventArgs(TaskName, _progress));
                                    progressReported = false;
                                }
                            }
                        }
                    } while ((taskInfo == TaskInfoState.running || taskInfo == TaskInfoState.queued) && Result == null && faultReported == false);
                    // Records the final state that the State property exposes.
                    _state = taskInfo;

                    // The filter is destroyed before the abort and before any completion or error
                    // event.
                    connector.Service40.DestroyPropertyFilter(filterSpecRef);
                    if (taskInfo == TaskInfoState.error)
                    {
                        // if there was an error reported, abort the lease
                        try
                        {
                            // Failures from the abort call are swallowed. The finally block then
                            // clears Result and _lease, so ManagedObject returns null after an
                            // error, and raises OnError with Error, which stays unset if only the
                            // state reported the error.
                            connector.Service40.HttpNfcLeaseAbort(_lease, null);
                        }
                        catch { }
                        finally
                        {
                            Result = null;
                            _lease = null;

                            if (OnError != null)
                            {
                                OnError(this, new TaskErrorEventArgs(TaskName, Error));
                            }
                        }
                        return;
                    }
                    // Reached with taskInfo either success or still running, since the info alone
                    // ends the loop.
                    if (Result != null)
                    {
                        // Pick up the lease reference from the lease info, report 100%
                        // progress if not yet reported, and signal completion.
                        _lease = Result.lease;

                        // The 100% event is skipped when the last reported progress was already
                        // 100.
                        if (OnProgressChanged != null && _progress != 100)
                        {
                            _progress = 100;
                            OnProgressChanged(this, new ProgressEventArgs(TaskName, _progress));
                        }

                        if (OnCompleted != null)
                        {
                            OnCompleted(this, new ProgressEventArgs(TaskName, 100));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged twice, once with the task prefix, and then rethrown for
                // Start to handle.
                Logger.Get().WriteError(TaskName + ":", ex);
                Logger.Get().WriteError(ex);
                throw;
            }
        }

        /// <summary>
        /// Raises OnCancel with the fixed name "Create VA" and swallows any exception a handler
        /// throws.
        /// </summary>
        private void Cancel()
        {
            try
            {
                if (OnCancel != null)
                {
                    OnCancel(this, new TaskCancelEventArgs("Create VA"));
                }
            }
            catch { }
        }

        /// <summary>
        /// Starts watching the lease object
        /// </summary>
        public void Start()
        {
            try
            {
                WaitForLeaseReady();
            }
            catch (Exception ex)
            {
                // An exception thrown by an OnError or OnCompleted handler inside
                // WaitForLeaseReady also lands here, so OnError can fire a second time, this time
                // with the message prefixed "UnhandledException:". Handler exceptions at this
                // point are swallowed, so Start never throws.
                _state = TaskInfoState.error;
                Error = ex.ToString();
                try
                {
                    if (OnError != null)
                    {
                        OnError(this, new TaskErrorEventArgs(TaskName, string.Format("UnhandledException:{0}", ex))); 
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Holds nothing to release, because the connector is created and disposed inside
        /// WaitForLeaseReady.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
