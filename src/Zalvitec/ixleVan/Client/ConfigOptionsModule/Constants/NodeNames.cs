/*
 * Display names for the options tree nodes, read from the localized common strings resource. The
 * fields are static but not const, so each value is read once, when the class is first
 * initialized, and is not read again after that.
 */
#region Using


using Zalvitec.ixleVan.Localization.Properties;

#endregion

namespace Zalvitec.ixleVan.Client.ConfigOptionsModule.Constants
{
    public static class NodeNames
    {
        public static string GENERAL = ixleVanCommonStrings.General;
        public static string DATABASE = ixleVanCommonStrings.Database;
        public static string EMAIL_SERVER = ixleVanCommonStrings.EmailServer;
        public static string EMAIL_ADDRESS_BOOK = ixleVanCommonStrings.EmailAddressBook;
        public static string FILE_LEVEL_RESTORE = ixleVanCommonStrings.FileLevelRestore;
        public static string LINUX_FILE_LEVEL_RESTORE = ixleVanCommonStrings.LinuxFileLevelRestore;

        public static string JOB_MANAGEMENT = ixleVanCommonStrings.MyJobs;
        public static string JOB_CONFIGURATION = ixleVanCommonStrings.Configuration;

        // Standalone Configuration items
        public static string CATALOG = ixleVanCommonStrings.Catalog;
        public static string VA_CONFIGURATION = ixleVanCommonStrings.VirtualApplianceConfiguration;
        /// <summary>
        /// CONFIGURATION and JOB_CONFIGURATION read the same resource entry, so they hold the same
        /// text and their names alone cannot tell the two nodes apart.
        /// </summary>
        public static string CONFIGURATION = ixleVanCommonStrings.Configuration;
        public static string TASK_FAILOVER = ixleVanCommonStrings.TransportFailover;
        public static string EMAIL_CONFIGURATION = ixleVanCommonStrings.EmailConfiguration;
    }
}
