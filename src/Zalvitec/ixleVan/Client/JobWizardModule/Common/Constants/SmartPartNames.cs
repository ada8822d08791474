/*
 * Holds the string names under which the job wizard's views, or smart parts, are registered and
 * looked up. The names mix lower camel case and Pascal case, and lookups that match names exactly
 * need these spellings. The class is internal, so these names are used only inside this assembly.
 */
namespace Zalvitec.ixleVan.Client.JobWizardModule.Common.Constants
{
    internal class SmartPartNames
    {
        /// <summary>
        /// Every member is static, so an instance carries no state.
        /// </summary>
        public SmartPartNames()
        {
        }

        public static readonly string WELCOME_VIEW = "welcomeView";
        public static readonly string INVENTORY_VIEW = "inventoryView";
        public static readonly string INVENTORY_DIRECTORY_VIEW = "inventoryDirectoryView";
        public static readonly string JOB_TYPE_VIEW = "jobTypeView";
        public static readonly string RECURRENCE_SCHEDULE_VIEW = "RecurrenceSchedSelView";
        public static readonly string SUMMARY_VIEW = "SummaryView";
        public static readonly string OPTIONS_VIEW = "OptionsView";
        public static readonly string TRANSPORTCONFIG_VIEW = "TransportConfigurationView";

        /// <summary>
        /// This is the same name the notification presenter passes to the address book controller
        /// to read the chosen entries.
        /// </summary>
        public static readonly string NOTIFICATION_VIEW = "notificationSelView";
        public static readonly string VIEW_ID_REPOSITORY_LIST = "JobWizardRepositoryListView";
        public static readonly string VIEW_ID_ADDRESS_BOOK = "JobWizardAddressBookView";
        public static readonly string TASK_FAILOVER_SHELL_VIEW = "TaskFailoverShellView";
        public static readonly string FAILOVER_SETTINGS_VIEW = "FailoverSettingsView";
    }
}
