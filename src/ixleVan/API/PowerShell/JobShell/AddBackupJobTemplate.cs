/*
 * Implements the Add-BackupJobTemplate cmdlet. It fills in defaults for the optional parameters,
 * checks any supplied schedule and then creates a backup job through the client returned by
 * VAPIHostClientFactory.Create. ProcessRecord copies the optional lists into the private arrays,
 * supplies a default transport configuration and asks ShouldProcess for confirmation. It then
 * calls AddBackupGroupBackupJob when the entity's exact type is BackupGroupEntity, or AddBackupJob
 * otherwise, and writes only AddBackupJob's result to the pipeline. Argument errors are reported
 * as non-terminating, other errors end the command, and the factory is disposed on every path,
 * including a declined confirmation.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using ixleVan.API.PowerShell.vAPIService;
using SpaceSavingTechnologyType = ixleVan.API.Types.Common.SpaceSavingTechnologyType;

namespace ixleVan.API.PowerShell.JobShell
{
    [Cmdlet("Add", "BackupJobTemplate", SupportsShouldProcess = true)]
    public class AddBackupJobTemplate: Cmdlet
    {
        #region Members

        /// <summary>
        /// Array copy of ExcludedVMList built in ProcessRecord, because the service calls take
        /// arrays rather than lists; it is rebuilt for each record.
        /// </summary>
        private string[] exVMs;
        /// <summary>
        /// Array copy of NotificationList, rebuilt for each record in the same way as exVMs.
        /// </summary>
        private string[] notificationList;
        /// <summary>
        /// Array copy of IncludedDiskList, holding disks 0 through 63 when the caller gives no
        /// list.
        /// </summary>
        private int[] incDisks;

        #endregion

        #region Parameters

        [ValidateNotNullOrEmpty]
        [Parameter(
            Position = 0,
            Mandatory = true,
            ValueFromPipelineByPropertyName = true,
            HelpMessage = "Job name")]
        public string JobName { get; set; }

        [Parameter(
            Position = 1,
            Mandatory = false,
            ValueFromPipelineByPropertyName = true,
            HelpMessage =
                "Job description")]
        public string JobDescription { get; set; }

        /// <summary>
        /// The runtime type of this object decides which service call ProcessRecord makes.
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter(
            Position = 2,
            Mandatory = true,
            ValueFromPipelineByPropertyName = true,
            HelpMessage =
                "Inventory  entity on which the job will be run on, ESX host, VirtualCenter etc.")]
        public Entity JobEntity { get; set; }

        [Parameter(
            Position = 3,
            Mandatory = false,
            ValueFromPipelineByPropertyName = true,
            HelpMessage =
                "List of virtual machine UUIDs to exclude from this job")]
        public List<string> ExcludedVMList { get; set; }

        /// <summary>
        /// When this is omitted, ProcessRecord fills in disk numbers 0 through 63.
        /// </summary>
        [Parameter(
            Position = 4,
            Mandatory = false,
            ValueFromPipelineByPropertyName = true,
            HelpMessage =
                "List of virtual disks to include in this job")]
        public List<int> IncludedDiskList { get; set; }

        [ValidateNotNullOrEmpty]
        [Parameter(
            Position = 5,
            Mandatory = true,
            ValueFromPipelineByPropertyName = true,
            HelpMessage =
                "Repository where the backups will be stored")]
        public Repository TargetRepository { get; set; }

        /// <summary>
        /// Optional, but when it is given its RangeStartDate and StartTime must both be set, as the
        /// New-*Schedule cmdlets in this folder do.
        /// </summary>
        [Parameter(
            Position = 6,
            Mandatory = false,
            ValueFromPipelineByPropertyName = true,
            HelpMessage =
                "Schedule on which the job will be run")]
        public Schedule JobSchedule { get; set; }

        [ValidateNotNullOrEmpty]
        [Parameter(
            Position = 7,
            Mandatory = true,
            ValueFromPipelineByPropertyName = true,
            HelpMessage =
                "Backup flags")]
        public BackupFlags Flags { get; set; }

        [ValidateNotNullOrEmpty]
        [Parameter(
            Position = 8,
            Mandatory = true,
            ValueFromPipelineByPropertyName = true,
            HelpMessage =
                "Max number of savepoints to store before older ones are removed.")]
        public int NumberOfSavePoints { get; set; }

        [ValidateNotNullOrEmpty]
        [Parameter(
            Position = 9,
            Mandatory = true,
            ValueFromPipelineByPropertyName = true,
            HelpMessage =
                "Spacesaving technology to use: differential, incremental or none.")]
        public SpaceSavingTechnologyType SpaceSavingTechnologyTypeFlag { get; set; }

        [Parameter(
            Position = 10,
            Mandatory = false,
            ValueFromPipelineByPropertyName = true,
            HelpMessage =
                "The number to save before performing a full backup.")]
        public int SpaceSavingCountThreshold { get; set; }

        [Parameter(
            Position = 11,
            Mandatory = false,
            ValueFromPipelineByPropertyName = true,
            HelpMessage =
                "The size to allow as a % of the virtual machine hard disk file before performaning a differential backup.")]
        public int SpaceSavingPercentSizeThreshold { get; set; }

        [Parameter(
            Position = 12,
            Mandatory = false,
            ValueFromPipelineByPropertyName = true,
            HelpMessage =
                "Email notification list for the job.")]
        public List<string> NotificationList { get; set; }

        [Parameter(
            Position = 13,
            Mandatory = false,
            ValueFromPipelineByPropertyName = true,
            HelpMessage =
                "Whether to run the job now")]
        public bool RunJobNow { get; set; }

        /// <summary>
        /// When this is omitted, a new TransportConfiguration with AutoSelectTransport set to true
        /// is used.
        /// </summary>
        [Parameter(
            Position = 14,
            Mandatory = false,
            ValueFromPipelineByPropertyName = true,
            HelpMessage =
                "The transport configuration options to use for this job.")]
        public TransportConfiguration TransportConfiguration { get; set; }

        #endregion

        #region Overrides

        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("AddBackupJobTemplate::ProcessRecord");

                // The client is created before any check, so every exit path, including the early
                // ShouldProcess return, must reach the finally block that disposes the factory.
                IVAPIHost service = VAPIHostClientFactory.Create();
                
                // Defaults are written back into the bound parameter properties themselves, not
                // into locals.
                if(JobDescription == null)
                {
                    JobDescription = string.Empty;
                }

                if(ExcludedVMList == null)
                {
                    ExcludedVMList = new List<string>();
                }
                // Sizing the array by Count gives CopyTo an exact fit, and an empty list yields a
                // zero-length array rather than null.
                exVMs = new string[ExcludedVMList.Count];
                ExcludedVMList.CopyTo(exVMs);

                if (IncludedDiskList == null)
                {
                    IncludedDiskList = new List<int>();
                    // The counter advances inside the Add call, so the list receives 0, 1, …, 63,
                    // which is 64 entries in all.
                    for (int i = 0; i < 64; )
                    {
                        IncludedDiskList.Add(i++);
                    }
                }
                incDisks = new int[IncludedDiskList.Count];
                IncludedDiskList.CopyTo(incDisks);

                if (NotificationList == null)
                {
                    NotificationList = new List<string>();
                }
                notificationList = new string[NotificationList.Count];
                NotificationList.CopyTo(notificationList);

                //validate the schedule.
                if(JobSchedule != null)
                {
                    // DateTime.MinValue is the value of an unset DateTime, so leaving either field
                    // unset rejects the schedule. The ArgumentException is caught below and
                    // reported as a non-terminating error.
                    if(JobSchedule.RangeStartDate == DateTime.MinValue || JobSchedule.StartTime == DateTime.MinValue)
                    {
                        throw new ArgumentException(
                            "Schedule is not valid.  Please use one of the helper cmd-lets (Get-DailySchedule, Get-WeeklySchedule etc.) to create a schedule.  ");
                    }
                }

                if (TransportConfiguration == null)
                {
                    TransportConfiguration = new TransportConfiguration();
                    // With no configuration supplied, the choice of transport is left to the
                    // service.
                    TransportConfiguration.AutoSelectTransport = true;

                }

                // Confirmation is asked only after all defaults and checks above, so an invalid
                // schedule is still reported under -WhatIf. Declining returns without calling the
                // service, although the finally block still runs.
                if (!ShouldProcess(JobName, "Add backup job template"))
                    return;
                PSLogger.Instance.Logger.WriteDebug("Issuing AddBackupJob call.");

                // Comparing with GetType matches the exact type only, so a class derived from
                // BackupGroupEntity takes the else branch.
                if (JobEntity.GetType() == typeof(BackupGroupEntity))
                {
                    // Group jobs also pass the entity id as a separate argument, and this call's
                    // result is not written to the pipeline.
                    service.AddBackupGroupBackupJob(
                        JobName,
                        JobDescription,
                        JobEntity,
                        JobEntity.EntityId,
                        exVMs,
                        incDisks,
                        TargetRepository,
                        JobSchedule,
                        Flags,
                        NumberOfSavePoints,
                        SpaceSavingTechnologyTypeFlag,
                        SpaceSavingCountThreshold,
                        SpaceSavingPercentSizeThreshold,
                        notificationList,
                        RunJobNow,
                        TransportConfiguration);
                }
                else
                {
                    // The value returned by AddBackupJob becomes the cmdlet's output for this
                    // record.
                    WriteObject(
                        service.AddBackupJob(
                        JobName,
                        JobDescription,
                        JobEntity,
                        exVMs,
                        incDisks,
                        TargetRepository,
                        JobSchedule,
                        Flags,
                        NumberOfSavePoints,
                        SpaceSavingTechnologyTypeFlag,
                        SpaceSavingCountThreshold,
                        SpaceSavingPercentSizeThreshold,
                        notificationList,
                        RunJobNow,
                        TransportConfiguration));
                }
            }
            catch (ArgumentException argEx)
            {
                PSLogger.Instance.Logger.WriteDebug(argEx.Message);
                // ArgumentException and its subclasses end only this record, with an
                // InvalidArgument error whose target object is the schedule, so later pipeline
                // input is still processed.
                WriteError(new ErrorRecord(argEx, "0", ErrorCategory.InvalidArgument, JobSchedule));
            }

            catch (Exception ex)
            {
                PSLogger.Instance.Logger.WriteDebug(ex.Message);
                // Any other exception stops the whole command. ThrowTerminatingError throws, but
                // the finally block below still disposes the factory and logs the exit.
                ThrowTerminatingError(new ErrorRecord(ex, "2", ErrorCategory.InvalidOperation, JobName));
            }
            finally
            {
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("AddBackupJobTemplate::ProcessRecord");
            }
        }

        #endregion
    }
}
