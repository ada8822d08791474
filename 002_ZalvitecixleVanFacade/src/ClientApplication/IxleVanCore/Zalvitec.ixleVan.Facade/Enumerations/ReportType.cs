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
		 ReplicateJobSummaryReport
	}
}
