/*
 * Lists the job kinds a job search can filter on, each tagged with resource keys for a friendly
 * name and a description.
 */
using Zalvitec.ixleVan.Localization;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.MyJobsModule.Constants
{
    public enum JobSearchJobTypes
    {
        /// <summary>
        /// All takes -1, so it cannot collide with the 0 to 2 job kinds.
        /// </summary>
        [ReadableDescription("JobSearchJobTypeAllFriendlyName", "JobSearchJobTypeAllDescription")]
        All = -1,
        [ReadableDescription("JobSearchJobTypeBackupFriendlyName", "JobSearchJobTypeBackupDescription")]
        Backup = 0,
        [ReadableDescription("JobSearchJobTypeReplicationFriendlyName", "JobSearchJobTypeReplicationDescription")]
        Replication = 1,
        [ReadableDescription("JobSearchJobTypeRestoreFriendlyName", "JobSearchJobTypeRestoreDescription")]
        Restore = 2,
    }
}
