/*
 * Implements Add-RestorefromManifestJobTemplate, which creates a restore job template from a
 * manifest file through the service client and writes the service's result to the pipeline.
 * ProcessRecord first normalises the optional inputs. Null strings become empty, and null lists
 * become empty lists that are copied into the private arrays the service call takes. A missing
 * transport configuration becomes one with automatic selection. A schedule without a start date or
 * time is reported as a non-terminating argument error, while any other failure stops the
 * pipeline; the client is created per record and released in the finally block.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using ixleVan.API.PowerShell.vAPIService;
using Zalvitec.Logging;
using System.IO;
using System.ServiceModel;
using RestoreFlags = ixleVan.API.Types.Job.RestoreFlags;

namespace ixleVan.API.PowerShell.JobShell
{
    [Cmdlet(VerbsCommon.Add, "RestorefromManifestJobTemplate", SupportsShouldProcess = true)]
	public class AddManifestRestoreJobTemplate : Cmdlet
	{
		#region Inputs

        [Parameter(Position = 0, Mandatory = true, ValueFromPipelineByPropertyName = true
            , HelpMessage = "Job name")]
        [ValidateNotNullOrEmpty]
		public string JobName{ get; set; }

        [Parameter(Position = 1, Mandatory = false, ValueFromPipelineByPropertyName = true
            , HelpMessage = "Job description")]
        [ValidateNotNullOrEmpty]
        public string JobDescription { get; set; }

        [Parameter(Position = 2, Mandatory = true, ValueFromPipelineByPropertyName = true
            , HelpMessage = "Username")]
        [ValidateNotNullOrEmpty]
		public string Username { get; set; }

        [Parameter(Position = 3, Mandatory = true, ValueFromPipelineByPropertyName = true
            , HelpMessage = "Password")]
        [ValidateNotNullOrEmpty]
		public string Password { get; set; }

        /// <summary>
        /// Backing field for ManifestPath; it starts empty, so the getter returns an empty string
        /// rather than null until a value is bound.
        /// </summary>
        private string manifestPath = String.Empty;

        [Parameter(Position = 4, Mandatory = true, ValueFromPipelineByPropertyName = true
            , HelpMessage = "Path for the manifest file")]
        [ValidateNotNullOrEmpty]
        public string ManifestPath
        {
            get
            {
                return manifestPath;
            }
            set
            {
                // Collapses doubled slashes and strips leading and trailing ones: '//share//dir/'
                // becomes '/share/dir/' after Replace and 'share/dir' after Trim. Replace makes a
                // single pass, so '///a' becomes '//a' and only then trims to 'a'.
                manifestPath = value.Replace(@"//",@"/").Trim('/');
            }
        }

        /// <summary>
        /// Optional. When it is omitted the property stays null and null is passed to the service
        /// call, since ProcessRecord gives it no default.
        /// </summary>
        [Parameter(Position = 5, Mandatory = false, ValueFromPipelineByPropertyName = true
            , HelpMessage = "Encryption Password")]
        [ValidateNotNullOrEmpty]
        public string EncryptionPassword
        {
            get;
            set;

        }

        /// <summary>
        /// When left null the job is on demand. ProcessRecord rejects a schedule whose
        /// RangeStartDate or StartTime is still DateTime.MinValue.
        /// </summary>
        [Parameter(Position = 6, Mandatory = false, ValueFromPipelineByPropertyName = true
            , HelpMessage = "Schedule on which the job will be run.  If not set, the job will be ondemand.")]
        public Schedule JobSchedule{ get; set; }

        [Parameter(Position = 7, Mandatory = false, ValueFromPipelineByPropertyName = true
            , HelpMessage = "Restore flags.  If not set, the job will have no flags. ")]
        [ValidateNotNullOrEmpty]
        public RestoreFlags Flags { get; set; }

        /// <summary>
        /// Array form of NotificationList, rebuilt on each ProcessRecord call and passed to the
        /// service.
        /// </summary>
        private string[] notificationList;
        [Parameter(Position = 8, Mandatory = false, ValueFromPipelineByPropertyName = true
            , HelpMessage = "Email addresses seperated by comma.")]
        public List<string> NotificationList { get; set; }

        [Parameter(Position = 9, Mandatory = false, ValueFromPipelineByPropertyName = true
            , HelpMessage = "Whether to run the job now. If not set, the job will not be run immediately after creation of the template.")]
        public bool RunJobNow { get; set; }

        [Parameter(Position = 10, Mandatory = false, ValueFromPipelineByPropertyName = true
            , HelpMessage = "Name of the restored VM.  If not set, the VM name in the savepiont will be used")]
        public string VMName { get; set; }

        [Parameter(Position = 11, Mandatory = false, ValueFromPipelineByPropertyName = true
            , HelpMessage = "Fully qualified domain name or IP address of the target host.")]
        public string TargetHost { get; set; }

        [Parameter(Position = 12, Mandatory = false, ValueFromPipelineByPropertyName = true
            , HelpMessage = "Datastore on target host where the restored VM is located.  If not set, the original primary datastore will be used when restoring to the original VM; otherwise the application will randomly choose a datastore attached to the target host.")]
        public string PrimaryDatastore { get; set; }

        /// <summary>
        /// Array form of TargetDatastores. Each private array here is filled in ProcessRecord from
        /// the list whose name it shares, whichever parameter it is declared next to.
        /// </summary>
        private string[] targetdatastore;
        [Parameter(Position = 13, Mandatory = false, ValueFromPipelineByPropertyName = true
            , HelpMessage = "Sequence number (base 0) of the disks to skip from the savepoint.  Disks in savepiont are order by their SCSI controller number and disk number.  Multiple numbers are seperated by comma.")]
        public List<string> SkipDisks { get; set; }

        private string[] skipdisks;
        [Parameter(Position = 14, Mandatory = false, ValueFromPipelineByPropertyName = true
            , HelpMessage = "Datastores to use on the target host.  Multiple values are seperated by comma. If only one is supplied, it will be used for all disks on the VM.   If not set, the original datastores will be used when restoring to the original VM; otherwise the application will randomly choose a datastore attached to the target host.")]
        public List<string> TargetDatastores { get; set; }

        private string[] targetnetwork;
        [Parameter(Position = 15, Mandatory = false, ValueFromPipelineByPropertyName = true
            , HelpMessage = "Networks to use on the target host.  Multiple values are seperated by comma.  If only one network name is provided, it will be used for all adapters on the VM.  If not set, the original networks will be used when restoring to the original VM; otherwise the application will randomly choose a network attached to the target host.")]
        public List<string> TargetNetworks { get; set; }

        private string[] skipadpaters;
        [Parameter(Position = 16, Mandatory = false, ValueFromPipelineByPropertyName = true
            , HelpMessage = "Sequence number (base 0) of the adapters to skip in the restore job.  Multiple numbers are seperated by comma.")]
        public List<string> SkipAdapters { get; set; }

        [Parameter(Position = 17, Mandatory = false, ValueFromPipelineByPropertyName = true
            , HelpMessage = "The transport configuration options to use for this job.")]
        public TransportConfiguration TransportConfiguration { get; set; }

		#endregion

        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("RestorefromManifestJobTemplate::ProcessRecord");

                // Created before the input checks, so a rejected schedule still reaches the
                // finally block that disposes of it.
                IVAPIHost client = VAPIHostClientFactory.Create();

                if (JobDescription == null)
                {
                    JobDescription = string.Empty;
                }

                if (JobSchedule != null)
                {
                    // DateTime.MinValue is the default of an unset DateTime, so either field left
                    // unset makes the schedule invalid.
                    if (JobSchedule.RangeStartDate == DateTime.MinValue || JobSchedule.StartTime == DateTime.MinValue)
                    {
                        // Caught by the ArgumentException handler below, which writes a
                        // non-terminating error with the schedule as its target.
                        throw new ArgumentException("Schedule is not valid.  Please use one of the helper cmd-lets (Get-DailySchedule, Get-WeeklySchedule etc.) to create a schedule.  ");
                    }
                }


                if (NotificationList == null)
                {
                    NotificationList = new List<string>();
                }

                // CopyTo into an array sized to Count gives an exact copy; an omitted list yields
                // a zero-length array rather than null.
                notificationList = new string[NotificationList.Count];
                NotificationList.CopyTo(notificationList);

                // An omitted primary datastore is passed to the service as an empty string rather
                // than null.
                if (PrimaryDatastore == null)
                {
                    PrimaryDatastore = String.Empty;
                }

                if (TargetDatastores == null)
                {
                    TargetDatastores = new List<string>();
                }

                targetdatastore = new string[TargetDatastores.Count];
                TargetDatastores.CopyTo(targetdatastore);

                if (SkipDisks == null)
                {
                    SkipDisks = new List<string>();
                }

                skipdisks = new string[SkipDisks.Count];
                SkipDisks.CopyTo(skipdisks);

                if (TargetNetworks == null)
                {
                    TargetNetworks = new List<string>();
                }

                targetnetwork = new string[TargetNetworks.Count];
                TargetNetworks.CopyTo(targetnetwork);

                if (SkipAdapters == null)
                {
                    SkipAdapters = new List<string>();
                }

                skipadpaters = new string[SkipAdapters.Count];
                SkipAdapters.CopyTo(skipadpaters);

                // An omitted configuration defaults to automatic transport selection, with its
                // other settings left at their defaults.
                if (TransportConfiguration == null)
                {
                    TransportConfiguration = new TransportConfiguration { AutoSelectTransport = true };
                }

                // Checked after all normalisation, so -WhatIf or a declined -Confirm still reports
                // a bad schedule but sends nothing to the service.
                if (!ShouldProcess(JobName, "Add restore job template"))
                    return;
                PSLogger.Instance.Logger.WriteDebug("Issuing AddRestoreJob call.");
                // The private arrays, not the lists, carry the multi-value inputs, while VMName
                // and TargetHost may still be null at this point.
                WriteObject(client.AddRestorefromManifestJob(ManifestPath, Username, Password, EncryptionPassword,
                                JobName, JobDescription,
                                VMName, TargetHost, PrimaryDatastore,
                                targetdatastore, skipdisks, targetnetwork, skipadpaters,
                                JobSchedule, Flags,
                                notificationList, RunJobNow, TransportConfiguration
                                ));

            }
            catch (ArgumentException ae)
            {
                PSLogger.Instance.Logger.WriteDebug(ae.Message);
                WriteError(new ErrorRecord(ae, "0", ErrorCategory.InvalidArgument, JobSchedule));
            }
            catch (Exception ex)
            {
                PSLogger.Instance.Logger.WriteDebug(ex.Message);
                // Unlike the argument path, this stops the pipeline; the finally block still runs
                // before the error propagates.
                ThrowTerminatingError(new ErrorRecord(ex, "2", ErrorCategory.InvalidOperation, JobName));              
            }
            finally
            {
                // Releases the client created at the top of the try block for this record.
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("RestorefromManifestJobTemplate::ProcessRecord");
            }
            
        }
    }
}
