namespace Zalvitec.ixleVan.Client.Common
{
    /// <summary>
    /// Event broker topics by the names the modules use (the topics themselves are GlobalEventConstants').
    /// </summary>
    public class EventTopicNames
    {
        public const string ShowLicenseInfo = GlobalEventConstants.ShowLicenseInfoEvent;
        public const string LicenseInvalid = GlobalEventConstants.LicenseInvalid;
        public const string LicensesChanged = GlobalEventConstants.LicensesChanged;
        public const string ShowFLRSavePoint = GlobalEventConstants.ShowFLRForSelectedSavePointEvent;
        public const string ShowRestoreSavePoint = GlobalEventConstants.ShowRestoreWizardForSelectedSavePointEvent;
        public const string BrowseWindowsShare = "Global::ixleVan//BrowseWindowsShare";
        public const string BrowseNvsdServer = "Global::ixleVan//BrowseNvsdServer";
        public const string BrowseDDBServer = "Global::ixleVan//BrowseDDBServer";
    }
}
