/*
 * Holds the string identifiers that the startup wizard uses to name its views, so the code that
 * registers a view and the code that looks it up share one spelling. The fields are static
 * readonly strings rather than constants. Renaming a value changes every lookup that reads it,
 * while an existing string literal elsewhere would no longer match.
 */
namespace Zalvitec.ixleVan.Client.StartupWizardModule.Common.Constants
{
    class SmartPartNames
    {
        public static readonly string STARTUPWELCOME_VIEW = "startupWelcomeView";
        public static readonly string LICENSE_VIEW = "licenseView";
        public static readonly string EMAILADDRESS_VIEW = "emailAddressView";
        public static readonly string REPOSITORY_VIEW = "repositoryView";
        public static readonly string HOSTLICENSING_VIEW = "hostLicensingView";
        public static readonly string PHYSICALLICESNING_VIEW = "physicalLicensingView";
        /// <summary>
        /// The three VIEW_ID_ entries use a PascalCase string form, unlike the camelCase view names
        /// above.
        /// </summary>
        public static readonly string VIEW_ID_REPOSITORY_LIST = "StartupWizardRepositoryListView";
        public static readonly string VIEW_ID_REPOSITORY_DETAIL = "StartupWizardRepositoryDetailView";
        public static readonly string VIEW_ID_MAIL_DETAIL = "StartupWizardMailDetailView";
        public static readonly string HOSTANDVCINFORMATION_VIEW = "hostAndVcInformationView";
        public static readonly string VIRTUALAPPLIANCE_VIEW = "virtualApplianceView";
    }
}
