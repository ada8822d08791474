/*
 * Deploys a virtual appliance through an HttpNfcLease. Start first waits on a property-collector
 * filter until the lease is ready or fails, then uploads the appliance disk stream to the lease's
 * first device URL and completes the lease. During the wait, progress comes from the lease's
 * initializeProgress property; during the upload it comes from the PutFile callback. Both are
 * raised through OnProgressChanged. WaitForLeaseReady must run before UploadDiskFile, because the
 * upload reads Result, which is set only when the lease reports its info. Any failure is caught in
 * Start, stored in Error and the error state, and reported through OnError instead of being
 * rethrown.
 */
using System;
using System.IO;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Vmware;
using VimManagedObjectReference = Zalvitec.Vmware.Vim40.ManagedObjectReference;
using Zalvitec.Vmware.Vim40;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Vim
{
    /// <summary>
    /// Exposes the lease info as Result and the lease reference as ManagedObject; the connector is
    /// disposed by Start, not by Dispose.
    /// </summary>
    class DeployOVA : IProgressMonitor<HttpNfcLeaseInfo, VimManagedObjectReference>, IDisposable
    {
        /// <summary>
        /// Starts as the lease passed in, is replaced by the lease inside Result once it is ready,
        /// and is set to null when the lease errors.
        /// </summary>
        VimManagedObjectReference _lease;
        VimConnector _connector;
        /// <summary>
        /// Last percentage reported, taken from initializeProgress while waiting and forced to 100
        /// once the lease info arrives.
        /// </summary>
        int _progress;
        WebServiceConnectionDTO _connection;
        OVAWrapper _ovf;
        /// <summary>
        /// Written only in Start's catch block; State exposes its enum name.
        /// </summary>
        TaskInfoState _state;

        /// <summary>
        /// Stays null until an "info" update arrives, and is set back to null on lease error;
        /// UploadDiskFile reads its device URLs.
        /// </summary>
        public HttpNfcLeaseInfo Result
        {
            get;
            private set;
        }

        internal DeployOVA(VimConnector connector, VimManagedObjectReference lease, WebServiceConnectionDTO connection, OVAWrapper ovf)
        {
            _lease = lease;
            _connector = connector;
            _connection = connection;
            _ovf = ovf;
            // UploadDiskFile later switches this label, so OnCompleted and OnError name the step
            // that was reached.
            TaskName = ixleVanCommonStrings.VADCreateVA;
        }

        void WaitForLeaseReady()
        {
            // Watches only the four lease properties the loop below reacts to.
            PropertySpec propertySpec = new PropertySpec
            {
                all = false,
                type = "HttpNfcLease",
                pathSet = new string[] { "error", "state", "initializeProgress", "info" }
            };
            ObjectSpec objectSpec = new ObjectSpec
            {
                obj = _lease
            };
            PropertyFilterSpec propertyFilterSpec = new PropertyFilterSpec
            {
                objectSet = new ObjectSpec[] { objectSpec },
                propSet = new PropertySpec[] { propertySpec }
            };

            try
            {
                TaskInfoState state = TaskInfoState.queued;
                // Registers the filter so WaitForUpdates reports changes to this lease; it is
                // destroyed once the wait loop ends.
                var oFilter = VimServiceFacade.CreateFilter(_connector, propertyFilterSpec, true);

                UpdateSet resUpdateSet = new UpdateSet();
                // Passed to each WaitForUpdates call and replaced by the returned version, so each
                // wait resumes after the changes already seen.
                string version = string.Empty;
                bool isNotified = false;
                // Set when the lease state turns to error without an error property in the same
                // pass; it also ends the loop.
                bool exceptionPreserved = false;
                do
                {
                    //blocked method until the lease has got statu(error, initializing, ready) changed or specified time spent(wait and retry in the method) 
                    VimServiceFacade.WaitForUpdates(_connector, version, out resUpdateSet);
                    // Keeps the returned version for the next call.
                    version = resUpdateSet.version;

                    if (resUpdateSet.filterSet != null)
                    {
                        foreach (PropertyFilterUpdate filterUpdate in resUpdateSet.filterSet)
                        {
                            foreach (var objUpdate in filterUpdate.objectSet)
                            {
                                // Modify, enter and leave updates are all handled alike.
                                if (objUpdate.kind == ObjectUpdateKind.modify || objUpdate.kind == ObjectUpdateKind.enter || objUpdate.kind == ObjectUpdateKind.leave)
                                {
                                    foreach (var prop in objUpdate.changeSet)
                                    {
                                        // Null values are skipped, so a cleared property leaves
                                        // the earlier state in place.
                                        if (prop.val != null)//for leases
                                        {
                                            switch (prop.name)
                                            {
                                                case "error":
                                                    {
                                                        // An error fault clears the flag, because the
                                                        // message is now captured; non-fault values still
                                                        // force the error state.
                                                        exceptionPreserved = false;
                                                        LocalizedMethodFault fault = prop.val as LocalizedMethodFault;
                                                        if (fault != null)
                                                        {
                                                            Error = fault.localizedMessage;
                                                        }
                                                        state = TaskInfoState.error;
                                                        break;
                                                    }
                                                case "state":
                                                    {
                                                        //The HttpNfcLeaseState enum in .NET are treated different from xml SOAP(initializing|ready|done|error)
                                                        string leaseState = string.Empty;
                                                        // The state arrives as an XmlNode array of type name
                                                        // then value, e.g. "HttpNfcLeaseState","ready" gives
                                                        // "ready" and success; any other shape leaves
                                                        // leaseState empty and state unchanged, as does
                                                        // "done".
                                                        if (prop.val is System.Xml.XmlNode[] && (prop.val as System.Xml.XmlNode[])[0].Value == "HttpNfcLeaseState")
                                                            leaseState = (prop.val as System.Xml.XmlNode[])[1].Value;

                                                        if (leaseState == "initializing")
                                                            state = TaskInfoState.running;
                                                        else if (leaseState == "ready")
                                                            state = TaskInfoState.success;
                                                        else if (leaseState == "error")
                                                        {
                                                            // Marks the flag only if no error property was
                                                            // already seen in this update.
                                                            if (state != TaskInfoState.error)
                                                                exceptionPreserved = true;
                                                            state = TaskInfoState.error;
                                                        }
                                                        break;
                                                    }
                                                case "initializeProgress":
                                                    {
                                                        isNotified = true;
                                                        // The value is cast to int, so it must arrive as a
                                                        // boxed integer.
                                                        _progress = (int)prop.val;

                                                        break;
                                                    }
                                                case "info":
                                                    {
                                                        // A non-null value also ends the loop through its
                                                        // condition.
                                                        Result = prop.val as HttpNfcLeaseInfo;
                                                        //the result.info will be available only when the lease gets "ready".
                                                        //the total progress will be added to the returned lease info. So there is no need to send out the delta progress here.
                                                        break;
                                                    }
                                                default: break;

                                            }
                                        } //not interested in other properies.      
                                    }//for foreach
                                }//for if
                            }//for foreach
                        }//for foreach

                        // Raises at most one progress event per update set, with the last
                        // initializeProgress value, e.g. 40 then 60 in one set reports only 60.
                        if (OnProgressChanged != null)
                        {
                            if (isNotified)//fire only when required to notify.
                            {
                                OnProgressChanged(this, new ProgressEventArgs(TaskName, _progress));
                                isNotified = false;
                            }
                        }
                    }//for if

                    //If the lease is not ready yet, wait for further update.
                    if (state != TaskInfoState.running && state != TaskInfoState.queued)
                        break;

                } while (Result == null && !exceptionPreserved);

                // Reached once the state is neither queued nor running, or info arrived; an
                // initializing lease keeps looping, while a ready or errored one stops.
                _connector.Service40.DestroyPropertyFilter(oFilter);

                //If the lease is in an error state, exposed the fault and terminate with exception.
                if (state == TaskInfoState.error)
                {
                    // A failed abort is ignored so the error below is still thrown.
                    try
                    {
                        _connector.Service40.HttpNfcLeaseAbort(_lease, null);
                    }
                    catch
                    {

                    }
                    finally
                    {
                        Result = null;
                        _lease = null;
                        // Thrown from finally after clearing Result and _lease; the outer catch
                        // logs it and rethrows it to Start.
                        throw new Exception(Error);
                    }
                      
                }

                //Get the manage object reference for the lease if it is ready for proceeding.
                if (Result != null)
                {
                    // Switches to the lease reference carried in the info, which the upload and
                    // completion use.
                    _lease = Result.lease;
                    // Sends a final 100 only if that value was not already reported.
                    if (OnProgressChanged != null && _progress != 100)
                    {
                        _progress = 100;
                        OnProgressChanged(this, new ProgressEventArgs(TaskName, _progress));
                    }
                }

            }
            catch (Exception ex)
            {
                // Logs once with the task name and once alone, then rethrows so Start can report
                // the failure.
                Logger.Get().WriteError(TaskName + ":", ex);
                Logger.Get().WriteError(ex);
                throw;
            }
        }

        void UploadDiskFile()
        {
            TaskName = ixleVanCommonStrings.VADUploadDiskFile;
            // The disk stream is closed before the lease is completed.
            using (Stream inFileStream = _ovf.GetVirtualDiskStream())
            {
                // Only the first device URL is used; its "*" host placeholder is replaced by the
                // connection's host.
                string url = Result.deviceUrl[0].url.Replace("*", _connection.Host);

                // PutFile reports upload progress through the callback below.
                VimDatastoreManager.PutFile(inFileStream, _connector, _connection, url, _lease, DownLoadDiskFileProgress);
            }
            VimServiceFacade.CompleteLease(_connector, _lease);
        }
        /// <summary>
        /// Labels progress with the upload step name, matching TaskName after the switch.
        /// </summary>
        void DownLoadDiskFileProgress(int progress)
        {
            if (OnProgressChanged != null)
            {
                OnProgressChanged(this, new ProgressEventArgs(ixleVanCommonStrings.VADUploadDiskFile, progress));
            }
        }
        /// <summary>
        /// Raises OnCancel with a fixed task name and swallows any handler exception.
        /// </summary>
        void Cancel()
        {
            try
            {
                if (OnCancel != null)
                {
                    OnCancel(this, new TaskCancelEventArgs("Create VA"));
                }
            }
            catch
            { }
        }

        public event EventHandler<ProgressEventArgs> OnProgressChanged;
        public event EventHandler<ProgressEventArgs> OnCompleted;
        public event EventHandler<TaskErrorEventArgs> OnError;
        public event EventHandler<TaskCancelEventArgs> OnCancel;
        /// <summary>
        /// Runs the wait and the upload in order; any exception is turned into an OnError event
        /// rather than propagated.
        /// </summary>
        public void Start()
        {
            try
            {
                //finally will disconnect the connections on the connector
                using (_connector)
                {
                    // Both steps run inside the using on the connector, so it is disposed after
                    // the upload or on any exception, before either event fires.
                    WaitForLeaseReady();
                    UploadDiskFile();
                }
                if (OnCompleted != null)
                {
                    OnCompleted(this, new ProgressEventArgs(TaskName, 100));
                }
            }
            catch (Exception ex)
            {
                _state = TaskInfoState.error;
                // Keeps a lease fault message already captured; otherwise it falls back to the
                // full exception text.
                if (string.IsNullOrEmpty(Error))
                {
                    Error = ex.ToString();
                }
                // Exceptions from OnError handlers are swallowed.
                try
                {
                    if (OnError != null)
                    {
                        OnError(this, new TaskErrorEventArgs(TaskName, Error));
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Null after a lease error, otherwise the latest lease reference.
        /// </summary>
        public VimManagedObjectReference ManagedObject
        {
            get { return _lease; }
        }

        #region IProgressMonitor Members

        public string State
        {
            get { return Enum.GetName(typeof(TaskInfoState), _state); }
        }

        public string TaskName { get; private set; }

        public string Error { get; private set; }

        #endregion

        public string ResultMoRefId
        {
            // Always throws; callers use ManagedObject instead.
            get { throw new NotSupportedException(); }
        }

        #region IDisposable Members

        /// <summary>
        /// Empty; the connector is released by the using block in Start.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion
    }
}
