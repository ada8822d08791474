using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.ServiceModel;
using ixleVan.API.PowerShell.vAPIService;
using Zalvitec.Logging;
using JobActionType = ixleVan.API.Types.Job.JobActionType;
using ReplicationFlags = ixleVan.API.Types.Job.ReplicationFlags;
using ReplicationTypes = ixleVan.API.Types.Job.ReplicationTypes;

namespace ixleVan.API.PowerShell.JobShell
{
    /// <summary>
    /// The Update-ReplicationJobTemplate cmdlet updates a replication job template with additional settings
    /// </summary>
    [Cmdlet(VerbsData.Update, "ReplicationJobTemplate", SupportsShouldProcess = true)]
    public class UpdateReplicationJobTemplate : Cmdlet
    {
        private ReplicationTypes type;
        private int[] incDisks;
        private ReplicationFlags flags;
        private bool flagsSet;

        /// <summary>
        /// A job template to update
        /// </summary>
        [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true,
            HelpMessage = "Replication job template to update")]
        [ValidateNotNullOrEmpty]
        public ReplicationJobTemplate JobTemplate { get; set; }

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
        public string JobDescription { get; set; }

        /// <summary>
        /// Target Host FQDN or the IP Address
        /// </summary>
        [Parameter(Position = 3, Mandatory = false,
            HelpMessage = "Target Host where the VM will be replicated")]
        public HostEntity TargetHost { get; set; }

        /// <summary>
        /// VM Name on the target host.  The VM will appear with this name after replication
        /// </summary>
        [Parameter(Position = 4, Mandatory = false,
            HelpMessage = "Replicated VM Name")]
        public string ReplicateName { get; set; }
        /// <summary>
        /// Type of replication.  This can be Differential or Hybrid
        /// </summary>
        [Parameter(Position = 5, Mandatory = false,
            HelpMessage = "Replication type. Valid types are Differential and Hybrid")]
        public string Type { get; set; }
        /// <summary>
        /// List of networks to be used by the replicated VMs.  If more then one replica is to be created as part of this job, the nextwork specifications are seperated by comma in the order of the replicas.
        /// </summary>
        [Parameter(Position = 6, Mandatory = false,
            HelpMessage = "Networks to use on the target host.  Multiple values are seperated by comma. ")]
        public List<string> TargetNetworks { get; set;}
        /// <summary>
        /// Primary Datastore where the replicated VM will be located
        /// </summary>
        [Parameter(Position = 7, Mandatory = false,
            HelpMessage = "Primary Datastore on target host where the replicated VM will be located.")]
        public string PrimaryDatastore { get; set; }
        /// <summary>
        /// List of datastores to be used by the replicated VM.  This is not the location of the VM directory.  VM directory is what is specified by the PrimaryDatastore parameter.  If more than one
        /// datastore is specified in this list, they are seperated by comma in the order of the replicas.
        /// </summary>
        [Parameter(Position = 8, Mandatory = false,
            HelpMessage = "Datastores to use on the target host.  Multiple values are seperated by comma. ")]
        public List<string> TargetDatastores   { get; set;}
        /// <summary>
        /// Gets and sets the JobSchedule parameter for this cmdlet
        /// </summary>
        [Parameter(Position = 9, Mandatory = false,
            HelpMessage = "Schedule on which the job will be run")]
        public Schedule JobSchedule { get; set; }

        /// <summary>
        /// Transport failover settings to use for this job
        /// </summary>
        [Parameter(Position = 10, Mandatory = false,
            ValueFromPipelineByPropertyName = true,
            HelpMessage = "Schedule on which the job will be run")]
        public List<string> TransportFailover { get; set; }
        /// <summary>
        /// Gets and sets the NotificationList parameter for this cmdlet
        /// </summary>

        [Parameter(Position = 11, Mandatory = false,
            HelpMessage = "Email notification list for the job.")]
        public List<string> NotificationList { get; set; }

        /// <summary>
        /// Gets and sets all the job flags associated with a Replication Job
        /// </summary>
        [Parameter(Position = 12, Mandatory = false,
           HelpMessage = "Replication flags")]
        [ValidateNotNullOrEmpty]
        public ReplicationFlags Flags
        {
            get { return flags; }
            set { flags = value; flagsSet = true; }
        }

        /// <summary>
        /// Gets and sets RunJobNow parameter for this job
        /// </summary>
        [Parameter(Position = 13, Mandatory = false,
            HelpMessage = "Whether to run the job now")]
        public bool RunJobNow { get; set; }

        /// <summary>
        /// List of virtaul disks to include.
        /// </summary>
        [Parameter(Position=14, Mandatory=false, ValueFromPipelineByPropertyName=true, HelpMessage="List of virtual disks to include in this job")]
        public List<int> IncludedDisk { get; set; }

        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("UpdateReplicationJobTemplate::ProcessRecord");

                IVAPIHost repository = VAPIHostClientFactory.Create();

                if (JobName != null)
                {
                    JobTemplate.JobName = JobName;
                }
                if (JobDescription != null)
                {
                    JobTemplate.Description = JobDescription;
                }
                 
                if(ReplicateName != null)
                {
                    JobTemplate.ReplicaTemplateName = ReplicateName;
                }
                if(Type != null)
                {
                    JobTemplate.ReplicationTechnologyType = getRepType();
                }
                if (JobSchedule != null)
                {
                    JobTemplate.Schedule = getRepSchedule();
                }
                if (flagsSet)
                {
                    JobTemplate.Flags = Flags;
                }
                JobTemplate.JobAction =  RunJobNow ? JobActionType.RunNow : JobActionType.None;

                if(NotificationList != null )
                {
                    JobTemplate.NotificationList = NotificationList.ToArray();
                }

                if(PrimaryDatastore == null)
                {
                    PrimaryDatastore = string.Empty;
                }

                if(TargetDatastores == null)
                {
                    TargetDatastores = new List<string>();
                }

                if(TargetNetworks == null)
                {
                    TargetNetworks = new List<string>();
                }

                if(TargetHost == null)
                {
                    TargetHost = new HostEntity();
                }   

                TransportType tt = new TransportType();
                List<TransportType> tts = new List<TransportType>(); 

                if(TransportFailover == null)
                {
                    tts.AddRange(repository.GetGlobalTransportFailover());
                }
                else
                {
                    for (int i = 0; i < TransportFailover.Count; i++)
                    {
                        tt = new TransportType();
                        tt.Rank = i;

                        switch (TransportFailover[i].ToUpper())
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
                                throw new ArgumentException(String.Format("{0} type is not supported.  Valid types are VA-HotAdd, VA-Network, COS", TransportFailover[i]));
                        }

                        tts.Add(tt);
                    }
                }
            
                if(IncludedDisk == null)
                {
                    IncludedDisk = new List<int>();
                    for (int i = 0; i < 64; i++)
                    {
                        IncludedDisk.Add(i);
                    }
                }

                incDisks = new int[IncludedDisk.Count];

                IncludedDisk.CopyTo(incDisks);

                PSLogger.Instance.Logger.WriteDebug("Issuing UpdateReplicationJob call.");

                if (ShouldProcess(JobTemplate.JobName, "Update replication job template"))
                    repository.UpdateReplicationJob(JobTemplate, TargetHost, TargetNetworks.ToArray(), PrimaryDatastore, TargetDatastores.ToArray(), IncludedDisk.ToArray(), tts.ToArray());
            }
            catch (ArgumentException ex)
            {
                PSLogger.Instance.Logger.WriteDebug(ex.Message);
                
                WriteError(new ErrorRecord(ex, "0", ErrorCategory.InvalidArgument, JobSchedule));
            }
            catch (Exception ex)
            {
                PSLogger.Instance.Logger.WriteDebug(ex.Message);

                ThrowTerminatingError(new ErrorRecord(ex, "2", ErrorCategory.InvalidOperation, JobName));
            }
            finally
            {
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("UpdateReplicationJobTemplate::ProcessRecord");
            }
        }

        private ReplicationTypes getRepType()
        {
            switch (Type.ToUpper())
            {
                case "DIFFERENTIAL":
                    type = ReplicationTypes.Differential;
                    break;

                case "HYBRID":
                    type = ReplicationTypes.SnapshotRotation;
                    break;

                default:
                    throw new ArgumentException(String.Format("Replication type {0} is not valid.  Valid types are Differential or Hybrid", Type));
            }

            return type;
        }

        private Schedule getRepSchedule()
        {
            if (JobSchedule.RangeStartDate == DateTime.MinValue || JobSchedule.StartTime == DateTime.MinValue)
            {
                throw new ArgumentException("Schedule is not valid.  Please use one of the helper cmd-lets (Get-DailySchedule, Get-WeeklySchedule etc.) to create a schedule.  ");
            }

            return JobSchedule;
        }
    }

}
