/*
 * String identifiers for the jobs module's views, grid selection events, and navigation and
 * toolbar actions. The class is internal, so only this assembly sees them.
 */
namespace Zalvitec.ixleVan.Client.MyJobsModule.Constants
{
	internal class Constants
	{
        /// <summary>
        /// Manage Views identifiers
        /// </summary>
        public const string VIEW_ID_RECENT_ACTIVITY = "RecentActivity";
        /// <summary>
        /// Each activity view id has a partner id with a View suffix, such as UpcomingActivity and
        /// UpcomingActivityView.
        /// </summary>
        public const string VIEW_ID_UPCOMING_ACTIVITY = "UpcomingActivity";
        public const string VIEW_ID_CURRENT_ACTIVITY = "CurrentActivity";
        public const string VIEW_ID_RECENT_ACTIVITY_VIEW = "RecentActivityView";
        public const string VIEW_ID_UPCOMING_ACTIVITY_VIEW = "UpcomingActivityView";
        public const string VIEW_ID_CURRENT_ACTIVITY_VIEW = "CurrentActivityView";

        public const string RECENT_ACTIVITY_AFTER_SELECT_CHANGE = "AfterSelectChange";
        public const string RECENT_ACTIVITY_BEFORE_SELECT_CHANGE = "BeforeSelectChange";
        /// <summary>
        /// This has the same value as RECENT_ACTIVITY_BEFORE_SELECT_CHANGE, so a comparison on the
        /// string alone can't tell the recent and search cases apart.
        /// </summary>
        public const string SEARCH_ACTIVITY_BEFORE_SELECT_CHANGE = "BeforeSelectChange";

        public const string JOB_ACTIVITY_VIEW = "JobActivityView";
        public const string GOTO_INVENTORY_VIEW = "Goto Inventory View";
        public const string GOTO_ON_DEMAND = "Goto On Demand Activity";
        public const string GOTO_SCHEDULED_ACTIVITY = "Goto Scheduled Activity";
        public const string GOTO_DISABLED_ACTIVITY = "Goto Disabled Activity";
        public const string GOTO_CURRENT_ACTIVITY = "Goto Current Activity";
        public const string GOTO_REPOSITORY_SAVE_POINT = "Goto Repository SavePoint";
        public const string FIND_PREVIOUS_JOBS = "Find Previous Jobs";
        /// <summary>
        /// RUN_TEMPLATE here is "Run", which differs from the CommandNames constant of the same
        /// name.
        /// </summary>
        public const string RUN_TEMPLATE = "Run";
        public const string EDIT_TEMPLATE = "Edit";
        public const string RUN_FAILOVER = "Failover";
        public const string FAILBACK = "Failback";
        public const string RUN_TEST_FAILOVER = "Test Failover";
        public const string TB_CANCEL = "Cancel";
	}

}
