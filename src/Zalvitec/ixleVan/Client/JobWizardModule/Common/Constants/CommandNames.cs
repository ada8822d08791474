/*
 * Holds the string identifiers for the job wizard's restore, backup and replicate add commands.
 */
namespace Zalvitec.ixleVan.Client.JobWizardModule.Common.Constants
{
    public class CommandNames
    {
        public const string JOB_RESTORE_ADD = "jobwizardmodule.jobRestoreAdd";
        public const string JOB_BACKUP_ADD = "jobwizardmodule.jobBackupAdd";
        public const string JOB_REPLICATE_ADD = "jobwizardmodule.jobReplicateAdd";
    }
}
