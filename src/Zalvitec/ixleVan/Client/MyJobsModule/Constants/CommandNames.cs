/*
 * Command identifier strings for the jobs module, each value carrying the myjobs. prefix.
 */
namespace Zalvitec.ixleVan.Client.MyJobsModule.Constants
{
    /// <summary>
    /// Class that is used to store module command names.
    /// </summary>
    public class CommandNames
    {
        public const string CANCEL = "myjobs.Cancel";

        /// <summary>
        /// Running a template and running a job are separate commands with distinct values.
        /// </summary>
        public const string RUN_TEMPLATE = "myjobs.RunJobTemplate";
        public const string RUN_JOB = "myjobs.RunJob";

        /// <summary>
        /// The constants named for jobs carry JobTemplate in their values. Code that compares
        /// commands sees only the values, never these names.
        /// </summary>
        public const string ADD_JOB = "myjobs.AddJobTemplate";
        public const string REMOVE_JOB = "myjobs.RemoveJobTemplate";
        public const string EDIT_JOB = "myjobs.EditJobTemplate";
        public const string ENABLE_JOB = "myjobs.EnableJobTemplate";
        public const string DISABLE_JOB = "myjobs.DisableJobTemplate";
        public const string FAILOVER_JOB = "myjobs.FailoverJobTemplate";
        public const string TEST_FAILOVER_JOB = "myjobs.TestFailoverJobTemplate";
        public const string RESUME_TEST_FAILOVER_JOB = "myjobs.ResumeTestFailoverJobTemplate";

        /// <summary>
        /// These three values switch to lower camel case after the prefix.
        /// </summary>
        public const string JOB_REPLICATE_ADD = "myjobs.jobReplicateAdd";
        public const string JOB_RESTORE_ADD = "myjobs.jobRestoreAdd";
        public const string JOB_BACKUP_ADD = "myjobs.jobBackupAdd";
    }
}
