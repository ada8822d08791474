/*
 * Implements the Update-BackupJobTemplate cmdlet, which edits an existing backup job template
 * passed in and saves it through the host service. Each optional parameter overwrites the matching
 * template field only when it was supplied, so omitted parameters keep the template's current
 * values. Numeric parameters are range-checked as they are applied, and the template object is
 * changed in place before the save. The save is wrapped in ShouldProcess, keyed on the job name.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using ixleVan.API.PowerShell.vAPIService;
using System.Security;
using JobActionType = ixleVan.API.Types.Job.JobActionType;
using SpaceSavingTechnologyType = ixleVan.API.Types.Common.SpaceSavingTechnologyType;

namespace ixleVan.API.PowerShell.JobShell
{
    [Cmdlet(VerbsData.Update, "BackupJobTemplate", SupportsShouldProcess = true)]
    public class UpdateBackupJobTemplate : Cmdlet
    {
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true, HelpMessage = "Existing job template")]
        public BackupJobTemplate JobTemplate { get; set; }

        /// <summary>
        /// ValidateNotNullOrEmpty rejects an empty name when one is given; leaving the parameter
        /// out keeps the existing name.
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 1, Mandatory = false, HelpMessage = "Job name")]
        public string JobName { get; set; }

        [Parameter(Position = 2, Mandatory = false, HelpMessage = "Job description")]
        public string JobDescription { get; set; }

        [Parameter(Position = 3, Mandatory = false, HelpMessage = "List of virtual machines to exclude from this job")]
        public List<String> ExcludedVMList { get; set; }

        [Parameter(Position = 4, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "List of virtual disks to include in this job")]
        public List<int> IncludedDiskList { get; set; }

        [ValidateNotNullOrEmpty]
        [Parameter(Position = 5, Mandatory = false, HelpMessage = "Repository where the backups will be stored")]
        public Repository TargetRepository { get; set; }

        [Parameter(Position = 6, Mandatory = false, HelpMessage = "Schedule on which the job will be run")]
        public Schedule JobSchedule { get; set; }

        [Parameter(Position = 7, Mandatory = false, HelpMessage = "Backup flags")]
        [ValidateNotNullOrEmpty]
        public BackupFlags? Flags { get; set; }

        [Parameter(Position = 8, Mandatory = false, HelpMessage = "Max number of savepoints to store before older ones are removed.")]
        [ValidateNotNullOrEmpty]
        public int? NumberOfSavePoints { get; set; }

        [Parameter(Position = 9, Mandatory = false, HelpMessage = "Spacesaving technology to use: differential, incremental or none.")]
        [ValidateNotNullOrEmpty]
        public SpaceSavingTechnologyType? SpaceSavingTechnologyTypeFlag { get; set; }

        [Parameter(Position = 10, Mandatory = false, HelpMessage = "The number to save before performing a full backup.")]
        public int? SpaceSavingCountThreshold { get; set; }

        [Parameter(Position = 11, Mandatory = false, HelpMessage = "The size to allow as a % of the virtual machine hard disk file before performaning a differential backup.")]
        public int? SpaceSavingPercentSizeThreshold { get; set; }

        [Parameter(Position = 12, Mandatory = false, HelpMessage = "Email notification list for the job.")]
        public List<String> NotificationList { get; set; }

        [Parameter(Position = 13, Mandatory = false, HelpMessage = "Whether to run the job now")]
        public bool? RunJobNow { get; set; }

        [Parameter(Position = 14, Mandatory = false, HelpMessage = "The transport configuration options to use for this job.")]
        public TransportConfiguration TransportConfiguration { get; set; }
        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("UpdateBackupJobTemplate::ProcessRecord");
                IVAPIHost _iVAPIHost = VAPIHostClientFactory.Create();

                if (JobName != null)
                {
                    JobTemplate.JobName = JobName;
                }

                if (JobDescription != null)
                {
                    JobTemplate.Description = JobDescription;
                }

                if (ExcludedVMList != null)
                {
                    JobTemplate.ExcludedVMs = ExcludedVMList.ToArray();
                }

                if (IncludedDiskList != null)
                {
                    JobTemplate.IncludedDisks = IncludedDiskList.ToArray();
                }

                // Only the first target repository slot is replaced; a template with no
                // repositories cannot take a new one and raises an ArgumentException instead.
                if (TargetRepository != null)
                {
                    if (JobTemplate.TargetRepositories.Length >= 1)
                    {
                        JobTemplate.TargetRepositories[0] = TargetRepository; 
                    }
                    else
                    {
                        throw new ArgumentException(String.Format("A TargetRepository is required since the JobTemplate contains {0} TargetRepository", JobTemplate.TargetRepositories.Length));
                    }
                }

                if (JobSchedule != null)
                {
                    JobTemplate.Schedule = JobSchedule;
                }

                if (Flags != null) JobTemplate.Flags = Flags.GetValueOrDefault();
                // Comparisons on a null int? are false, so an omitted count falls through both
                // branches and leaves the template unchanged; zero or more is stored, for example
                // 7 is stored as 7, and a negative value is rejected.
                if (NumberOfSavePoints != null && NumberOfSavePoints >= 0)
                {
                    JobTemplate.RetentionPolicySavePoints = NumberOfSavePoints.GetValueOrDefault();
                }
                else if (NumberOfSavePoints < 0)
                {
                    // An ArgumentException here or below comes after earlier fields were already
                    // written to the template object, which is then not saved.
                    throw new ArgumentException(String.Format("NumberOfSavePoints {0} not valid", NumberOfSavePoints));
                }

                if (SpaceSavingTechnologyTypeFlag != null) JobTemplate.SpaceSavingTechnologyType = SpaceSavingTechnologyTypeFlag.GetValueOrDefault();

                // Same pattern as the savepoint count: null leaves the field, a non-negative value
                // is copied to SpaceSavingCountThreshhold, and a negative value raises an
                // ArgumentException.
                if (SpaceSavingCountThreshold != null && SpaceSavingCountThreshold >= 0)
                {
                    JobTemplate.SpaceSavingCountThreshhold = SpaceSavingCountThreshold.GetValueOrDefault();
                }
                else if (SpaceSavingCountThreshold < 0)
                {
                    throw new ArgumentException(String.Format("SpaceSavingCountThreshold {0} not valid", SpaceSavingCountThreshold));
                }

                // A supplied non-negative percentage is copied to the template's
                // SpaceSavingPercentSizeThreshhold.
                if (SpaceSavingPercentSizeThreshold != null && SpaceSavingPercentSizeThreshold >= 0)
                {
                    JobTemplate.SpaceSavingPercentSizeThreshhold = SpaceSavingPercentSizeThreshold.GetValueOrDefault();
                }
                else if (JobTemplate.SpaceSavingPercentSizeThreshhold < 0)
                {
                    throw new ArgumentException(String.Format("SpaceSavingPercentSizeThreshhold {0} not valid", SpaceSavingPercentSizeThreshold));
                }
                
                if (NotificationList != null) JobTemplate.NotificationList = NotificationList.ToArray();
                // True sets the action to RunNow and false to None, so passing false clears an
                // immediate run already on the template; omitting it leaves the action as is.
                if (RunJobNow != null) JobTemplate.JobAction = RunJobNow.GetValueOrDefault() ? JobActionType.RunNow : JobActionType.None;
                // Transport settings fall back in order: the parameter, then the template's
                // existing value, then a new configuration with AutoSelectTransport on, so the
                // saved template never carries a null transport configuration.
                JobTemplate.TransportConfiguration = TransportConfiguration ?? JobTemplate.TransportConfiguration ?? new TransportConfiguration { AutoSelectTransport = true };
                // SaveJobTemplates takes an array, so the single template is wrapped in a
                // one-element array.
                JobTemplate[] iResults = new JobTemplate[1];
                iResults[0] = JobTemplate;
                // Under -WhatIf or a declined confirmation the edits stay on the in-memory object
                // but nothing is saved.
                if (ShouldProcess(JobTemplate.JobName)) _iVAPIHost.SaveJobTemplates(iResults);
            }
            catch (ArgumentException argEx)
            {
                PSLogger.Instance.Logger.WriteDebug(argEx.Message);
                // Range and repository errors are non-terminating, so other templates in the
                // pipeline are still processed.
                WriteError(new ErrorRecord(argEx, "0", ErrorCategory.InvalidArgument, this.JobSchedule));
            }
            catch (Exception ex)
            {
                PSLogger.Instance.Logger.WriteDebug(ex.Message);
                ThrowTerminatingError(
                        new ErrorRecord(ex,
                                        "2",
                                        ErrorCategory.InvalidOperation, this.JobName)
                 );
            }
            finally
            {
                // Disposes the per-record host client whether the save succeeded, was skipped or
                // failed.
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("UpdateBackupJobTemplate::ProcessRecord");
            }
        }
    }
}
