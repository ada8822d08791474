/*
 * Applies optional overrides to a restore job template and sends it, with restore-target settings,
 * to the service's UpdateRestoreJob. Template fields change only when their parameter was
 * supplied. Flags and RunJobNow are nullable so that "not given" differs from a zero value or
 * false. Target settings that are passed as separate arguments are defaulted to empty strings or
 * empty lists first. The savepoint comes from the parameter or from the template's only entry.
 * Argument problems are reported as non-terminating errors so a pipeline of templates keeps going,
 * while any other exception stops it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.IO;
using ixleVan.API.PowerShell.vAPIService;
using System.ServiceModel;
using Zalvitec.Logging;
using JobActionType = ixleVan.API.Types.Job.JobActionType;
using RestoreFlags = ixleVan.API.Types.Job.RestoreFlags;

namespace ixleVan.API.PowerShell.JobShell
{
    /// <summary>
    /// The Update-RestoreJobTemplate cmdlet updates a restore job template with additional settings
    /// </summary>
    [Cmdlet(VerbsData.Update, "RestoreJobTemplate", SupportsShouldProcess = true)]
    public class UpdateRestoreJobTemplate : Cmdlet
    {
        /// <summary>
        /// Gets and sets the JobTemplate parameter for this cmdlet
        /// </summary>
        [Parameter(Position = 0, Mandatory = true, ValueFromPipeline=true,
             HelpMessage = "Restore job template to update")]
        [ValidateNotNullOrEmpty]
        public RestoreJobTemplate JobTemplate{ get; set; }

        /// <summary>
        /// Gets and sets the JobName parameter for this cmdlet.  This is the name of the job that will appear in the ixleVan Administration Console.
        /// </summary>
        [Parameter(Position = 1, Mandatory = false,
            HelpMessage = "Job name")]
        [ValidateNotNullOrEmpty]
        public string JobName { get; set; }

        /// <summary>
        /// Gets and sets the Description parameter for this cmdlet
        /// </summary>
        [Parameter(Position = 2, Mandatory = false,
            HelpMessage = "Job description")]
        [ValidateNotNullOrEmpty]
        public string JobDescription { get; set; }

        /// <summary>
        /// savepoint to restore.  If not set, application will use the Savepoint in the save point template.
        /// </summary>
        [Parameter(Position = 3, Mandatory = false, ValueFromPipeline = true,
            HelpMessage = "Savepoint to restore.  This parameter is not required if the restore job template contains only one savepoint")]
        [ValidateNotNullOrEmpty]
        public SavePoint SavePoint { get; set; }

        /// <summary>
        /// Gets and sets the Schedule parameter for this job
        /// </summary>
        [Parameter(Position = 4, Mandatory = false,
            HelpMessage = "Schedule on which the job will be run.  If not set, the job will be ondemand.")]
        public Schedule JobSchedule{ get; set; }

        /// <summary>
        /// Restore flags
        /// </summary>
        [Parameter(Position = 5, Mandatory = false,
            HelpMessage = "Restore flags.  If not set, the job will have no flags. ")]
        [ValidateNotNullOrEmpty]
        public RestoreFlags? Flags{ get; set; }

        /// <summary>
        /// Gets and sets the NotificationList parameter for this cmdlet
        /// </summary>

        [Parameter(Position = 6, Mandatory = false,
            HelpMessage = "Email addresses seperated by comma.")]
        public List<string> NotificationList{ get; set; }

        /// <summary>
        /// Gets and sets RunJobNow parameter for this job
        /// </summary>
        [Parameter(Position = 7, Mandatory = false,
            HelpMessage = "Whether to run the job now. If not set, the job will not be run immediately after creation of the template.")]
        public bool? RunJobNow{ get; set; }

        /// <summary>
        /// gets or sets the VMName
        /// </summary> 
        [Parameter(Position = 8, Mandatory = false,
            HelpMessage = "Name of the restored VM.  If not set, the VM name in the savepiont will be used")]
        public string VMName { get; set; }

        /// <summary>
        /// gets or sets the TargetHost 
        /// </summary> 
        [Parameter(Position = 9, Mandatory = false,
            HelpMessage = "Fully qualified domain name or IP address of the target host.")]
        public string TargetHost{get;set;}

        /// <summary>
        /// gets or sets the PrimaryDatastore
        /// </summary>
        [Parameter(Position = 10, Mandatory = false,
            HelpMessage = "Datastore on target host where the restored VM is located.  If not set, the original primary datastore will be used when restoring to the original VM; otherwise the application will randomly choose a datastore attached to the target host.")]
        public string PrimaryDatastore{get;set;}

        /// <summary>
        /// gets or sets the SkipDisks
        /// </summary>
        [Parameter(Position = 11, Mandatory = false,
            HelpMessage = "Sequence number (base 0) of the disks to skip from the savepoint.  Disks in savepiont are order by their SCSI controller number and disk number.  Multiple numbers are seperated by comma.")]
        public List<string> SkipDisks{ get; set;}

        /// <summary>
        /// gets or sets the TargetDatastores
        /// </summary>
        [Parameter(Position = 12, Mandatory = false,
            HelpMessage = "Datastores to use on the target host.  Multiple values are seperated by comma. If only one is supplied, it will be used for all disks on the VM.   If not set, the original datastores will be used when restoring to the original VM; otherwise the application will randomly choose a datastore attached to the target host.")]
        public List<string> TargetDatastores{get; set;}

        /// <summary>
        /// gets or sets the TargetNetworks
        /// </summary>
        [Parameter(Position = 13, Mandatory = false,
            HelpMessage = "Networks to use on the target host.  Multiple values are seperated by comma.  If only one network name is provided, it will be used for all adapters on the VM.  If not set, the original networks will be used when restoring to the original VM; otherwise the application will randomly choose a network attached to the target host.")]
        public List<string> TargetNetworks{ get; set;}

        /// <summary>
        /// gets or sets the SkipAdapters
        /// </summary>
        [Parameter(Position =14, Mandatory=false, 
            HelpMessage="Sequence number (base 0) of the adapters to skip in the restore job.  Multiple numbers are seperated by comma.")]
        public List<string> SkipAdapters { get; set; }

        /// <summary>
        /// Gets or sets the transport configuration options
        /// </summary>
        [Parameter(Position = 15, Mandatory=false,
            HelpMessage="The transport configuration options to use for this job.")]
        public TransportConfiguration TransportConfiguration { get; set; }

        /// <summary>
        /// Runs once per JobTemplate received from the pipeline, and otherwise once. It mutates the
        /// template object in place before sending it.
        /// </summary>
        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("RestoreJobTemplate::ProcessRecord");

                // The client is created before any validation, so even a rejected template passes
                // through the finally block that disposes it.
                IVAPIHost repository = VAPIHostClientFactory.Create();

                // A template holding several savepoints needs an explicit -SavePoint. For example,
                // three entries and no parameter throw an ArgumentException whose message says
                // "contains 3 Savepoints", which the ArgumentException handler reports as a
                // non-terminating error.
                if (JobTemplate.SavePointList.Length > 1 && SavePoint == null)
                {
                    throw new ArgumentException(String.Format("A savepoint is required since the JobTemplate contains {0} Savepoints", JobTemplate.SavePointList.Length));
                }

                // Works on a local copy, so the fallback choice does not overwrite the bound
                // SavePoint property.
                SavePoint savePoint = SavePoint;
                if (savePoint == null)
                {
                    // With no parameter and exactly one entry, that entry's savepoint is used. An
                    // empty list makes this index throw IndexOutOfRangeException, which is not an
                    // ArgumentException and so becomes a terminating error.
                    savePoint = JobTemplate.SavePointList[0].SavePoint;
                }

                // Each override below is applied only when non-null, so omitted parameters keep
                // the template's existing values.
                if (JobName != null)
                {
                    JobTemplate.JobName = JobName;
                }
                if (JobDescription != null)
                {
                    JobTemplate.Description = JobDescription;
                }
                if (JobSchedule != null)
                {
                    JobTemplate.Schedule = JobSchedule;
                }
                // Nullable, so an omitted -Flags leaves JobTemplate.RestoreFlags unchanged, while
                // an explicitly passed value is copied even if no bits are set. The cast unwraps
                // the nullable.
                if (Flags != null)
                {
                    JobTemplate.RestoreFlags = (RestoreFlags)Flags;
                }
                if (NotificationList != null)
                {
                    JobTemplate.NotificationList = NotificationList.ToArray();
                }
                // Three-way: omitted keeps the current JobAction, $true sets RunNow, and $false
                // sets None.
                if (RunJobNow != null)
                {
                    JobTemplate.JobAction = (bool)RunJobNow ? JobActionType.RunNow : JobActionType.None;
                }

                PSLogger.Instance.Logger.WriteDebug("Issuing AddRestoreJob call.");

                // Null targets become empty values so the ToArray calls and the service call below
                // receive non-null arguments. The bound properties themselves are reassigned to
                // these defaults.
                VMName = VMName ?? string.Empty;
                TargetHost = TargetHost ?? string.Empty;
                PrimaryDatastore = PrimaryDatastore ?? string.Empty;
                TargetDatastores = TargetDatastores ?? new List<string>();
                TargetNetworks = TargetNetworks ?? new List<string>();
                SkipDisks = SkipDisks ?? new List<string>();
                SkipAdapters = SkipAdapters ?? new List<string>();
                // Precedence is the parameter, then the template's existing configuration, then a
                // new configuration with AutoSelectTransport true. For example, if both are null,
                // auto-select is used. The chosen value is stored on the template and also passed
                // as the last argument.
                JobTemplate.TransportConfiguration = TransportConfiguration ?? JobTemplate.TransportConfiguration ?? new TransportConfiguration { AutoSelectTransport = true };

                // The confirmation target is the template's name after any -JobName override.
                // Under -WhatIf the service is not called.
                if (ShouldProcess(JobTemplate.JobName, "Update restore job template"))
                    repository.UpdateRestoreJob(JobTemplate, savePoint, VMName, TargetHost, PrimaryDatastore, TargetDatastores.ToArray(), SkipDisks.ToArray(), TargetNetworks.ToArray(), SkipAdapters.ToArray(), JobTemplate.TransportConfiguration);

            }
            catch (ArgumentException ex)
            {
                PSLogger.Instance.Logger.WriteDebug(ex.Message);
                // Catches ArgumentException and its subclasses, such as ArgumentNullException,
                // before the general handler. WriteError lets processing continue with the next
                // piped template, and JobSchedule is attached as the target object.
                WriteError(new ErrorRecord(ex, "0", ErrorCategory.InvalidArgument, JobSchedule));
            }
            catch (Exception ex)
            {
                PSLogger.Instance.Logger.WriteDebug(ex.Message);
                // Any other exception, including service faults, is logged and then stops the
                // pipeline with error id "2".
                ThrowTerminatingError(new ErrorRecord(ex, "2", ErrorCategory.InvalidOperation, JobName));
            }
            finally
            {
                // Disposes the factory's client after every record, whether it succeeded, was
                // skipped by ShouldProcess, or failed.
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("RestoreJobTemplate::ProcessRecord");
            }
        }
    }
}
