/*
 * Enumerates activity categories as integers: -1 marks no selection, and every other member counts
 * up from 0 in declaration order, so each member's position fixes its value.
 */
namespace Zalvitec.ixleVan.Client.Common.UIItems
{
    /// <summary>
    /// Types of Activities displayed in the Activity window.
    /// </summary>
    public enum ActivityTypes
    {
        /// <summary>
        /// Sits below the 0-based run, so this sentinel cannot collide with any real category.
        /// </summary>
        NoSelection = -1,

        /// <summary>
        /// Only the first three members carry localization attributes, each pairing a friendly-name
        /// key with a description key.
        /// </summary>
        [Localization.ReadableDescription("ActivityTypeCurrentActivityRootFriendlyName",
            "ActivityTypeCurrentActivityRootDescription")]
        CurrentActivityRoot = 0,

        [Localization.ReadableDescription("ActivityTypeRunningTasksFriendlyName",
            "ActivityTypeRunningTasksDescription")]
        RunningTasks = 1,

        /// <summary>
        /// From here values are implicit: QueuedTasks is 2, RecentActivityRoot 3, SuccessfulTasks
        /// 4, and so on up to MyActivities at 16.
        /// </summary>
        [Localization.ReadableDescription("ActivityTypeQueuedTasksFriendlyName",
            "ActivityTypeQueuedTasksDescription")]
        QueuedTasks,

        RecentActivityRoot,

        SuccessfulTasks,

        FailedTasks,

        AbortedTasks,

        CanceledTasks,

        Scheduled,

        OnDemand,

        Disabled,

        Search,

        ALL,

        Backup,

        BackupGroup,

        Historical,

        MyActivities,
        /// <summary>
        /// Inserting or reordering any member renumbers every later one, changing any integer
        /// already taken from these values.
        /// </summary>
        ActiveJob,
        Completed,
        CompletedWithErrors,
        CurrentActivityFilterByAll,
        CurrentActivityFilterByBackup,
        CurrentActivityFilterByReplication,
        CurrentJobsAll,
        CurrentJobsMine,
        CurrentJobsOtherUsers,
        DisabledJob,
        Exceptions,
        Failed,
        HistoricalActivity,
        Job,
        JobSearch,
        LaunchSearch,
        MyDisabledJobs,
        MyJobs,
        MyNextJobs,
        None,
        NotDefined,
        QueuedActivity,
        RecentActivityFilterByAll,
        RecentActivityFilterByBackup,
        RecentActivityFilterByFailed,
        RecentActivityFilterByReplication,
        RecentActivityFilterBySuccess,
        RecentJobs,
        Recently,
        RunningActivity,
        SearchActivity,
        SelectionRestore,
        Templates,
        Unknown,
        Upcoming,
        UpcomingActivityFilterByAll,
        UpcomingActivityFilterByBackup,
        UpcomingActivityFilterByReplication
    }
}
