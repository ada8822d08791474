/*
 * Name strings for the module's views, kept as constants so that the code that registers a view
 * and the code that looks it up use identical text.
 */
#region Using


#endregion

namespace Zalvitec.ixleVan.Client.ConfigOptionsModule.Constants
{
    public class ViewNames
    {
        public const string DATABASE_VIEW = "DatabaseView";
        public const string CONFIGURATION_VIEW = "JobConfigurationView";
        public const string LICENSE_VIEW = "LicenseView";

        /// <summary>
        /// Lookups match these exact strings, spelling included, so callers should refer to the
        /// constants instead of retyping the literals.
        /// </summary>
        public const string ADDRESSBOOK_VIEW = "AddrssBookView";
        public const string ADDRESSBOOKSELECT_VIEW = "AddrssBookSelectView";
        public const string EMAILADDRESSMANAGER_VIEW = "EmailAddrssManagerView";
        public const string EMAILSERVER_VIEW = "EmailServerView";
        public const string LINUXFILELEVELRESTORE_VIEW = "LinuxFileLevelRestoreView";

        public const string CATALOG_VIEW = "CatalogView";
        public const string VIRTUALAPPLIANCE_VIEW = "VirtualApplianceView";
        public const string TASKFAILOVER_VIEW = "TaskFailoverView";
        public const string EMAILCONFIGURATION_VIEW = "EmailConfigurationView";
    }
}
