/*
 * Implements Add-ReplicationJobTemplate. It validates and normalises its inputs, asks the service
 * client to create a replication job from a VM entity to a target host, and writes the result to
 * the pipeline. The text for the replication type and the transport names is translated into
 * service types, and list parameters are copied into arrays. Omitted values get defaults: empty
 * strings and lists, the service's global transport failover order, and disk indexes 0 to 63.
 * Argument problems, including a Datastore or Network object passed where a name string is
 * expected, become non-terminating errors; other failures end the pipeline.
 */
using System;
using System.Management.Automation;
using System.Collections.Generic;
using ixleVan.API.PowerShell.vAPIService;
using Zalvitec.Logging;
using ReplicationFlags = ixleVan.API.Types.Job.ReplicationFlags;
using ReplicationTypes = ixleVan.API.Types.Job.ReplicationTypes;

namespace ixleVan.API.PowerShell.JobShell
{
    [Cmdlet(VerbsCommon.Add, "ReplicationJobTemplate", SupportsShouldProcess = true)]
    public class AddReplicationJobTemplate : Cmdlet
    {
        #region Inputs
        [Parameter(Position = 0, Mandatory = true, ValueFromPipelineByPropertyName = true
            , HelpMessage = "Job name")]
        [ValidateNotNullOrEmpty]
        public string JobName { get; set; }

        [Parameter(Position = 1, Mandatory = false, ValueFromPipelineByPropertyName = true
            , HelpMessage = "Job description")]
        public string JobDescription { get; set; }

        [Parameter(Position = 2, Mandatory = true, ValueFromPipelineByPropertyName = true
            , HelpMessage = "VM entity on which the job will be run on.")]
        [ValidateNotNullOrEmpty]
        public VMEntity JobEntity { get; set; }

        [Parameter(Position = 3, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "Target Host where the VM will be replicated")]
        [ValidateNotNullOrEmpty]
        public HostEntity TargetHost { get; set; }

        [Parameter(Position = 4, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "Replicated VM Name")]
        [ValidateNotNullOrEmpty]
        public string ReplicateName { get; set; }

        /// <summary>
        /// Compared after ToUpper: 'Differential' selects Differential and 'Hybrid' selects
        /// SnapshotRotation.
        /// </summary>
        [Parameter(Position = 5, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "Replication type. Valid types are Differential and Hybrid")]
        [ValidateNotNullOrEmpty]
        public string Type { get; set; }
        /// <summary>
        /// Set in ProcessRecord from Type; the switch there has cases only for the two names given
        /// in the help text.
        /// </summary>
        private ReplicationTypes type;

        private string[] targetnetwork;
        [Parameter(Position = 6, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Networks to use on the target host.  Multiple values are seperated by comma. ")]
        public List<string> TargetNetworks { get; set; }

        [Parameter(Position = 7, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Primary Datastore on target host where the replicated VM will be located.")]
        public string PrimaryDatastore { get; set; }

        private string[] targetdatastore;
        [Parameter(Position = 8, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Datastores to use on the target host.  Multiple values are seperated by comma. ")]
        public List<string> TargetDatastores { get; set; }

        [Parameter(Position = 9, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Schedule on which the job will be run")]
        public Schedule JobSchedule { get; set; }

        /// <summary>
        /// Ordered transport names (VA-HotAdd, VA-Network, COS); each name's position in the list
        /// becomes its rank.
        /// </summary>
        [Parameter(Position = 10, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Schedule on which the job will be run")]
        public List<string> TransportFailover { get; set; }

        [Parameter(Position = 11, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Email notification list for the job.")]
        public List<string> NotificationList { get; set; }
        private string[] notificationList;

        [Parameter(Position = 12, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "Replication flags")]
        [ValidateNotNullOrEmpty]
        public ReplicationFlags Flags { get; set; }

        [Parameter(Position = 13, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Whether to run the job now")]
        public bool RunJobNow { get; set; }

        /// <summary>
        /// Disk indexes to include; when omitted, indexes 0 through 63 are used.
        /// </summary>
        [Parameter(Position = 14, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "List of virtual disks to include in this job")]
        public List<int> IncludedDisk { get; set; }
        private int[] incDisks;

        #endregion

        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("RestoreJobTemplate::ProcessRecord");

                vAPIService.IVAPIHost client = VAPIHostClientFactory.Create();

                if (JobDescription == null)
                {
                    JobDescription = string.Empty;
                }

                // Type is mandatory and validated as non-empty, so ToUpper is not reached with
                // null here.
                switch (Type.ToUpper())
                {
                    case "DIFFERENTIAL":
                        type = ReplicationTypes.Differential;
                        break;

                    case "HYBRID":
                        type = ReplicationTypes.SnapshotRotation;
                        break;
                }

                if (JobSchedule != null)
                {
                    if (JobSchedule.RangeStartDate == DateTime.MinValue || JobSchedule.StartTime == DateTime.MinValue)
                    {
                        throw new ArgumentException("Schedule is not valid.  Please use one of the helper cmd-lets (Get-DailySchedule, Get-WeeklySchedule etc.) to create a schedule.  ");
                    }
                }

                if (NotificationList == null)
                {
                    NotificationList = new List<string>();
                }

                notificationList = new string[NotificationList.Count];
                NotificationList.CopyTo(notificationList);

                // A string equal to the full name of the Datastore type is treated as a Datastore
                // object passed where a name string is expected, and is rejected.
                if (PrimaryDatastore == null)
                {
                    PrimaryDatastore = string.Empty;
                }
                else if (PrimaryDatastore == typeof(Datastore).ToString())
                {
                    // Throws, so the rest of ProcessRecord is skipped and the error goes to the
                    // ArgumentException handler.
                    throwExpectString("PrimaryDatastore");
                }

                if (TargetDatastores == null)
                {
                    TargetDatastores = new List<string>();
                }
                else
                {
                    foreach (string ds in TargetDatastores)
                    {
                        // The same check is made per entry; the first match throws, so later
                        // entries are not examined.
                        if (ds == typeof(Datastore).ToString())
                        {
                            throwExpectString("TargetDatastores");
                        }
                    }
                }

                targetdatastore = new string[TargetDatastores.Count];
                TargetDatastores.CopyTo(targetdatastore);

                if (TargetNetworks == null)
                {
                    TargetNetworks = new List<string>();
                }
                else
                {
                    foreach (string network in TargetNetworks)
                    {
                        // The same check, this time against the full name of the Network type.
                        if (network == typeof(Network).ToString())
                        {
                            throwExpectString("TargetNetworks");
                        }
                    }
                }

                targetnetwork = new string[TargetNetworks.Count];
                TargetNetworks.CopyTo(targetnetwork);

                List<TransportType> transportTypes = new List<TransportType>();

                // With no list given, the service's global failover order is used as it is.
                if (TransportFailover == null)
                {
                    transportTypes.AddRange(client.GetGlobalTransportFailover());
                }
                else
                {
                    // i is the zero-based rank and also indexes TransportFailover for the error
                    // message. For example, ['COS','VA-HotAdd'] yields rank 0 with id 2, then rank
                    // 1 with id 0.
                    int i = 0;
                    foreach (string method in TransportFailover)
                    {

                        TransportType tt = new TransportType();
                        tt.Rank = i;
                        switch (method.ToUpper())
                        {
                            case "VA-HOTADD":
                                tt.TransportTypeId = 0;
                                break;
                            case "VA-NETWORK":
                                tt.TransportTypeId = 1;
                                break;
                            case "COS":
                                tt.TransportTypeId = 2;
                                break;
                            default:
                                // An unknown name aborts the whole command. Names are matched
                                // without regard to case, and the message reports the name as the
                                // caller spelled it.
                                throw new ArgumentException(string.Format("{0} type is not supported.  Valid types are VA-HotAdd, VA-Network, COS", TransportFailover[i]), TransportFailover[i]);
                        }
                        transportTypes.Add(tt);
                        i++;
                    }
                }

                if (IncludedDisk == null)
                {
                    IncludedDisk = new List<int>();
                    // The increment sits in the body, so indexes 0 through 63 are added, which
                    // makes 64 entries.
                    for (int i = 0; i < 64; )
                    {
                        IncludedDisk.Add(i++);
                    }
                }

                incDisks = new int[IncludedDisk.Count];
                IncludedDisk.CopyTo(incDisks);


                // Placed after all checks and the failover lookup, so -WhatIf still asks the
                // service for the global failover order when none is given, but creates no job.
                if (!ShouldProcess(JobName, "Add replication job template"))
                    return;
                PSLogger.Instance.Logger.WriteDebug("Issuing AddRestoreJob call.");

                // TargetHost supplies both its object reference ID and its originating connection.
                // The disk indexes are passed straight from IncludedDisk.
                WriteObject(
                    client.AddReplicationJob(JobName, JobDescription, JobEntity, type, TargetHost.VirtualizationObjectRefID, TargetHost.OriginatingConnection, ReplicateName, targetnetwork, PrimaryDatastore,
                                targetdatastore, IncludedDisk.ToArray(), transportTypes.ToArray(), JobSchedule, notificationList, Flags, RunJobNow)
                    );
            }
            catch (ArgumentException ae)
            {
                PSLogger.Instance.Logger.WriteDebug(ae.Message);
                // The target is the schedule even when the failure came from a datastore, network
                // or transport argument.
                WriteError(new ErrorRecord(ae, "0", ErrorCategory.InvalidArgument, JobSchedule));
            }
            catch (Exception ex)
            {
                PSLogger.Instance.Logger.WriteDebug(ex.Message);
                ThrowTerminatingError(new ErrorRecord(ex, "2", ErrorCategory.InvalidOperation, JobName));
            }
            finally
            {
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("RestoreJobTemplate::ProcessRecord");
            }

        }

        /// <summary>
        /// Throws and never returns; callers rely on this to leave ProcessRecord.
        /// </summary>
        private void throwExpectString(string param)
        {
            throw new ArgumentException(string.Format("Expecting String for parameter '{0}'", param));
        }
    }
}
