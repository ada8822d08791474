/*
 * Six report kinds: backup, restore and replicate, each also as a job summary.
 */
namespace Zalvitec.ixleVan.Client.ReportWizardModule.Common.Constants
{
    public enum ReportType
    {
        Backup = 0,
        Restore = 1,
        Replicate = 2,
        BackupJobSummary = 3,
        RestoreJobSummary = 4,
        ReplicateJobSummary = 5
    }
}
