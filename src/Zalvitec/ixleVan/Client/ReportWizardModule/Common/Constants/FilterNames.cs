/*
 * Maps report filter fields to the SQL text each one filters on. Most values are bare or
 * alias-qualified column names, using aliases such as j, t, r, isc, isc2, va and va1. The two
 * duration entries are MySQL-style expressions instead.
 */
namespace Zalvitec.ixleVan.Client.ReportWizardModule.Common.Constants
{
    public static class FilterNames
    {
        public static readonly string FILTER_START_TIME = "j.StartTime";
        public static readonly string FILTER_END_TIME = "EndTime";
        public static readonly string FILTER_HOST_NAME = "Address";
        public static readonly string FILTER_REPLICATION_SOURCE_HOST_NAME = "isc.Address";
        public static readonly string FILTER_REPLICATION_TARGET_HOST_NAME = "isc2.Address";
        public static readonly string FILTER_REPOSITORY_NAME = "DisplayName";
        public static readonly string FILTER_REPOSITORY_ID = "r.RepositoryID";
        /// <summary>
        /// TIMESTAMPDIFF(minute, ...) counts whole minutes between start and end. For example,
        /// 10:00 to 10:59:50 gives 59, not 60.
        /// </summary>
        public static readonly string FILTER_DURATION_MINUTES_TASK = "IFNULL(t.StartTime, 0)=0 or TIMESTAMPDIFF(minute, t.StartTime, t.EndTime)";
        public static readonly string FILTER_DURATION_MINUTES_JOB = "IFNULL(j.EndTime, 0)=0 or TIMESTAMPDIFF(minute, j.StartTime, j.EndTime)";
        public static readonly string FILTER_JOB_STATUS = "JobStatusId";
        public static readonly string FILTER_TASK_STATUS = "t.TaskStatusId";
        public static readonly string FILTER_VM_NAME = "t.VmName";
        public static readonly string FILTER_PM_NAME = "t.VmName  ";
        public static readonly string FILTER_REPLICATION_TASK_SOURCE_VA_NAME = "va.Name";
        public static readonly string FILTER_REPLICATION_TASK_TARGET_VA_NAME = "va1.Name";
    }
}
