/*
 * Holds the command name strings of the job module. Each value starts with "jobmodule." and they
 * are exposed as public constants.
 */
namespace Zalvitec.ixleVan.Client.JobModule.Constants
{
    public class CommandNames
    {
        public const string VIEW_JOB_LISTING = "jobmodule.View";
        public const string VIEW_JOB_DETAIL = "jobmodule.ViewJobDetail";
        public const string VIEW_TASKS = "jobmodule.ViewTasks";
        public const string JOB_LISTING_REMOVE = "jobmodule.jobListingRemove";
        public const string JOB_LISTING_ADD = "jobmodule.jobListingAdd";
        public const string JOB_LISTING_ENABLEDISABLE = "jobmodule.jobListingEnableDisable";
        public const string JOB_LISTING_RUNNOW = "jobmodule.jobListingRunNow";
        public const string JOB_LISTING_RESTORE = "jobmodule.jobListingRestore";
        public const string JOB_LISTING_CONFIGURE = "jobmodule.jobListingConfigure";
        public const string JOB_LISTING_CANCEL = "jobmodule.jobListingCancel";
        public const string JOB_LISTING_EDIT = "jobmodule.jobListingEdit";
        public const string REPLICATION_JOB_LISTING_FAILOVER = "jobmodule.replicationJobListingFailover";
        public const string REPLICATION_JOB_LISTING_TEST_FAILOVER = "jobmodule.replicationJobListingTestFailover";
    }
}
