/*
 * Six task and job-summary reports take implicit values 0–5, a set of aliases folds extra names
 * onto them, and four further reports have explicit values 6–9.
 */
using Zalvitec.ixleVan.Localization;

namespace Zalvitec.ixleVan.Facade.Enumerations
{
	public enum ReportType
	{
		 [ReadableDescription("BackupTaskReport", "BackupTaskReport")]
		 BackupReport,
		 [ReadableDescription("RestoreTaskReport", "RestoreTaskReport")]
		 RestoreReport,
		 [ReadableDescription("ReplicateTaskReport", "ReplicateTaskReport")]
		 ReplicateReport,
		 [ReadableDescription("BackupJobSummaryReport", "BackupJobSummaryReport")]
		 BackupJobSummaryReport,
		 [ReadableDescription("RestoreJobSummaryReport", "RestoreJobSummaryReport")]
		 RestoreJobSummaryReport,
		 [ReadableDescription("ReplicateJobSummaryReport", "ReplicateJobSummaryReport")]
		 ReplicateJobSummaryReport,
		 // names that other versions of the callers use for the same values
		 [ReadableDescription("BackupTaskReport", "BackupTaskReport")]
		 Backup = BackupReport,
		 [ReadableDescription("RestoreTaskReport", "RestoreTaskReport")]
		 Restore = RestoreReport,
		 [ReadableDescription("ReplicateTaskReport", "ReplicateTaskReport")]
		 Replicate = ReplicateReport,
		 [ReadableDescription("BackupJobSummaryReport", "BackupJobSummaryReport")]
		 BackupJobSummary = BackupJobSummaryReport,
		 [ReadableDescription("RestoreJobSummaryReport", "RestoreJobSummaryReport")]
		 RestoreJobSummary = RestoreJobSummaryReport,
		 [ReadableDescription("ReplicateJobSummaryReport", "ReplicateJobSummaryReport")]
		 ReplicateJobSummary = ReplicateJobSummaryReport,
		 /// <summary>
		 /// BackupStatus, ReplicationTask, ReplicationJobTask, ReplicationJob and BackupSummary are
		 /// further aliases, not new reports; for example ReplicationTask and ReplicationJobTask
		 /// both equal ReplicateReport (2), so code comparing values cannot tell them apart.
		 /// </summary>
		 [ReadableDescription("BackupTaskReport", "BackupTaskReport")]
		 BackupStatus = BackupReport,
		 [ReadableDescription("ReplicateTaskReport", "ReplicateTaskReport")]
		 ReplicationTask = ReplicateReport,
		 [ReadableDescription("ReplicateTaskReport", "ReplicateTaskReport")]
		 ReplicationJobTask = ReplicateReport,
		 [ReadableDescription("ReplicateJobSummaryReport", "ReplicateJobSummaryReport")]
		 ReplicationJob = ReplicateJobSummaryReport,
		 /// <summary>
		 /// JobReport starts at 6, directly after ReplicateJobSummaryReport (5); these four carry
		 /// no ReadableDescription, so reading that attribute from their fields finds none.
		 /// </summary>
		 JobReport = 6,
		 VmActivity = 7,
		 UsageTracking = 8,
		 ReplicationJobTaskDetails = 9,
		 [ReadableDescription("BackupJobSummaryReport", "BackupJobSummaryReport")]
		 BackupSummary = BackupJobSummaryReport
	}
}
