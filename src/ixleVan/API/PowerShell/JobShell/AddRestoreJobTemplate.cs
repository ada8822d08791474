/*
 * Turns the cmdlet's parameters into one AddRestoreJob call on the vAPIHost service and writes the
 * service's result to the pipeline. SavePoint can arrive from the pipeline, so ProcessRecord may
 * run several times, once per savepoint. Each run checks the schedule, fills every unset optional
 * parameter with a default, copies the list parameters into the private arrays the service call
 * takes, and only then asks ShouldProcess. The VM name and target host defaults come from the
 * savepoint; the others are empty strings, empty arrays or automatic transport selection. Argument
 * errors are reported without stopping the pipeline, other failures stop it, and
 * VAPIHostClientFactory.Dispose runs on every exit path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Security.Principal;
using System.IO;
using ixleVan.API.PowerShell.JobShell;
using ixleVan.API.PowerShell.vAPIService;
using ixleVan.API.PowerShell.vAPIService;
using System.Security.Cryptography.X509Certificates;
using RestoreFlags = ixleVan.API.Types.Job.RestoreFlags;

namespace ixleVan.API.PowerShell.JobShell
{
    /// <summary>
    /// Creates a new restore job template
    /// </summary>
    [Cmdlet(VerbsCommon.Add, "RestoreJobTemplate", SupportsShouldProcess = true)]
    public class AddRestoreJobTemplate : Cmdlet
    {
        #region Private Members

        /// <summary>
        /// Array copies of NotificationList, TargetDatastores, TargetNetworks, SkipDisks and
        /// SkipAdapters, rebuilt on every ProcessRecord call because AddRestoreJob takes string
        /// arrays. They are zero-length, never null, when the matching parameter was not given.
        /// </summary>
        string[] notificationList;
        string[] targetdatastore;
        string[] targetnetwork;
        string[] skipdisks;
        string[] skipadpaters;

        #endregion

        #region Parameters

        /// <summary>
        /// Mandatory and first by position. The same name is the ShouldProcess target and the
        /// target object of the terminating error record.
        /// </summary>
        [Parameter(Position = 0, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "Job name")]
        [ValidateNotNullOrEmpty]
        public string JobName
        {
            get;
            set;
        }

        /// <summary>
        /// Left null when omitted and turned into an empty string in ProcessRecord. An explicitly
        /// empty value is rejected by the validation attribute before ProcessRecord runs.
        /// </summary>
        [Parameter(Position = 1, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Job description")]
        [ValidateNotNullOrEmpty]
        public string JobDescription
        {
            get;
            set;
        }

        /// <summary>
        /// The only parameter bound from the pipeline by value, so piping several savepoints
        /// creates one template per savepoint. Its VmName and InventorySourceName supply the
        /// defaults for VMName and TargetHost.
        /// </summary>
        [Parameter(Position = 2, Mandatory = true, ValueFromPipeline = true, HelpMessage = "Savepoint to restore")]
        [ValidateNotNullOrEmpty]
        public SavePoint SavePoint
        {
            get;
            set;
        }

        /// <summary>
        /// A null schedule is forwarded to the service unchanged. A non-null schedule must have
        /// both RangeStartDate and StartTime set, or ProcessRecord rejects it.
        /// </summary>
        [Parameter(Position = 3, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Schedule on which the job will be run.  If not set, the job will be ondemand.")]
        public Schedule JobSchedule
        {
            get;
            set;
        }

        [Parameter(Position = 4, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Restore flags.  If not set, the job will have no flags. ")]
        [ValidateNotNullOrEmpty]
        public RestoreFlags Flags
        {
            get;
            set;
        }

        [Parameter(Position = 5, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Email addresses seperated by comma.")]
        public System.Collections.Generic.List<string> NotificationList
        {
            get;
            set;
        }

        /// <summary>
        /// A plain bool rather than a switch, so it is false unless given and is forwarded
        /// unchanged.
        /// </summary>
        [Parameter(Position = 6, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Whether to run the job now. If not set, the job will not be run immediately after creation of the template.")]
        public bool RunJobNow
        {
            get;
            set;
        }

        /// <summary>
        /// Only null triggers the savepoint's VmName as default. An empty string is not validated
        /// here and is forwarded as given.
        /// </summary>
        [Parameter(Position = 7, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Name of the restored VM.  If not set, the VM name in the savepiont will be used")]
        public string VMName
        {
            get;
            set;
        }

        /// <summary>
        /// When null, SavePoint.InventorySourceName is used as the target host for this record.
        /// </summary>
        [Parameter(Position = 8, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Fully qualified domain name or IP address of the target host.")]
        public string TargetHost
        {
            get;
            set;
        }

        /// <summary>
        /// Null becomes an empty string before the call; nothing in this cmdlet picks a datastore.
        /// </summary>
        [Parameter(Position = 9, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Datastore on target host where the restored VM is located.  If not set, the original primary datastore will be used when restoring to the original VM; otherwise the application will randomly choose a datastore attached to the target host.")]
        public string PrimaryDatastore
        {
            get;
            set;
        }

        /// <summary>
        /// Entries stay strings: they are neither parsed nor range-checked in this cmdlet and are
        /// forwarded in list order.
        /// </summary>
        [Parameter(Position = 10, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Sequence number (base 0) of the disks to skip from the savepoint.  Disks in savepiont are order by their SCSI controller number and disk number.  Multiple numbers are seperated by comma.")]
        public System.Collections.Generic.List<string> SkipDisks
        {
            get;
            set;
        }

        [Parameter(Position = 11, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Datastores to use on the target host.  Multiple values are seperated by comma. If only one is supplied, it will be used for all disks on the VM.   If not set, the original datastores will be used when restoring to the original VM; otherwise the application will randomly choose a datastore attached to the target host.")]
        public System.Collections.Generic.List<string> TargetDatastores
        {
            get;
            set;
        }

        [Parameter(Position = 12, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Networks to use on the target host.  Multiple values are seperated by comma.  If only one network name is provided, it will be used for all adapters on the VM.  If not set, the original networks will be used when restoring to the original VM; otherwise the application will randomly choose a network attached to the target host.")]
        public System.Collections.Generic.List<string> TargetNetworks
        {
            get;
            set;
        }

        [Parameter(Position = 13, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Sequence number (base 0) of the adapters to skip in the restore job.  Multiple numbers are seperated by comma.")]
        public System.Collections.Generic.List<string> SkipAdapters
        {
            get;
            set;
        }

        /// <summary>
        /// When omitted, ProcessRecord substitutes a new configuration with AutoSelectTransport set
        /// to true.
        /// </summary>
        [Parameter(Position = 14, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "The transport configuration options to use for this job.")]
        public TransportConfiguration TransportConfiguration
        {
            get;
            set;
        }

        #endregion

        #region Cmdlet Members

        /// <summary>
        /// Process the parameters for the restore job, fill in the defaults if needed
        /// and then call the vAPIHost service to add the restore job.  
        /// </summary>
        protected override void ProcessRecord()
        {
            // Client creation sits inside the try so that a failure to create it takes the same
            // error paths, and the finally block still disposes the factory and logs the method
            // exit.
            try
            {
                PSLogger.Instance.Logger.EnterMethod("RestoreJobTemplate::ProcessRecord");
                //get a client to the vAPIHost service
                ixleVan.API.PowerShell.vAPIService.IVAPIHost client = VAPIHostClientFactory.Create();

                // check cmdlet specific parameters
                if (JobDescription == null)
                {
                    // The property itself is overwritten, so the service never receives a null
                    // description.
                    JobDescription = String.Empty;
                }

                if (JobSchedule != null)
                {
                    // DateTime.MinValue is the value of a DateTime that was never set, so either
                    // field at MinValue marks a schedule not built by a helper cmdlet. The
                    // ArgumentException is caught below as a non-terminating error, and no job is
                    // added for this record.
                    if (JobSchedule.RangeStartDate == DateTime.MinValue || JobSchedule.StartTime == DateTime.MinValue)
                    {
                        throw new ArgumentException("Schedule is not valid.  Please use one of the helper cmd-lets (Get-DailySchedule, Get-WeeklySchedule etc.) to create a schedule.  ");
                    }
                }
                
                // check if VM name is defined
                string vmName = VMName;
                // The VM name and target host defaults go into locals rather than back into the
                // properties. Each piped savepoint therefore gets its own VmName and
                // InventorySourceName instead of the first record's values.
                if (vmName == null)
                {
                    vmName = SavePoint.VmName;
                }

                // check target host
                string targetHost = TargetHost;
                if (targetHost == null)
                {
                    targetHost = SavePoint.InventorySourceName;
                }
              
                // check if the notification list is defined
                if (NotificationList == null)
                {
                    NotificationList = new System.Collections.Generic.List<string>();
                }
                // CopyTo needs a destination at least as large as the list, so the array is sized
                // to Count; an empty list yields a zero-length array.
                notificationList = new string[NotificationList.Count];
                NotificationList.CopyTo(notificationList);
              
                // check primary datastore
                if (PrimaryDatastore == null)
                {
                    // An empty string rather than null is forwarded when no primary datastore was
                    // given.
                    PrimaryDatastore = String.Empty;
                }

                // conver the list of target datastores to an array
                if (TargetDatastores == null)
                {
                    TargetDatastores = new System.Collections.Generic.List<string>();
                }
                // The same null-to-empty-list default and sized copy apply to the datastores,
                // skipped disks, networks and skipped adapters below, each keeping its list order.
                targetdatastore = new string[TargetDatastores.Count];
                TargetDatastores.CopyTo(targetdatastore);

                // convert list of disks to skip to array 
                if (SkipDisks == null)
                {
                    SkipDisks = new System.Collections.Generic.List<string>();
                }
                skipdisks = new string[SkipDisks.Count];
                SkipDisks.CopyTo(skipdisks);

                // convert list of target networks to array
                if (TargetNetworks == null)
                {
                    TargetNetworks = new System.Collections.Generic.List<string>();
                }
                targetnetwork = new string[TargetNetworks.Count];
                TargetNetworks.CopyTo(targetnetwork);

                // convert list of adapters ot skip to array
                if (SkipAdapters == null)
                {
                    SkipAdapters = new System.Collections.Generic.List<string>();
                }
                skipadpaters = new string[SkipAdapters.Count];
                SkipAdapters.CopyTo(skipadpaters);

                // check transport configuration
                if (TransportConfiguration == null)
                {
                    // Used when no transport options are given: a new configuration with automatic
                    // transport selection and its other settings left at their defaults.
                    TransportConfiguration = new TransportConfiguration() { AutoSelectTransport = true };
                }

                // call the vAPIHost service
                if (!ShouldProcess(JobName, "Add restore job template"))
                    return;
                // Reached only after ShouldProcess approves. With -WhatIf, all the validation and
                // defaulting above still runs, but the service is never called.
                PSLogger.Instance.Logger.WriteDebug("Issuing AddRestoreJob call.");
                // Arguments are passed by position, so their order must match the AddRestoreJob
                // signature. The defaulted locals and arrays stand in for the raw nullable and
                // list parameters, and the service's return value is written to the pipeline.
                WriteObject(client.AddRestoreJob(JobName,
                                        JobDescription,
                                        SavePoint,
                                        vmName,
                                        targetHost,
                                        PrimaryDatastore,
                                        targetdatastore,
                                        skipdisks,
                                        targetnetwork,
                                        skipadpaters,
                                        JobSchedule,
                                        Flags,
                                        notificationList,
                                        RunJobNow,
                                        TransportConfiguration));
            }
            catch (ArgumentException ex)
            {
                // An ArgumentException from the schedule check or from the client call becomes a
                // non-terminating error, so later piped savepoints are still processed. The error
                // record names the schedule as its target object.
                PSLogger.Instance.Logger.WriteDebug(ex.Message);
                WriteError(new ErrorRecord(ex, "0", ErrorCategory.InvalidArgument, JobSchedule));
            }
            catch (Exception ex)
            {
                // Any other exception stops the whole pipeline through ThrowTerminatingError, with
                // the job name as the target object.
                PSLogger.Instance.Logger.WriteDebug(ex.Message);
                ThrowTerminatingError(new ErrorRecord(ex, "2", ErrorCategory.InvalidOperation, JobName));
            }
            finally
            {
                // Runs on success, on a declined ShouldProcess and on both error paths, so
                // VAPIHostClientFactory.Dispose is called once per record.
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("RestoreJobTemplate::ProcessRecord");
            }

        }
        #endregion
    }    
}
