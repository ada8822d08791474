namespace Zalvitec.ixleVan.Client.Common
{
    /// <summary>
    /// The IDs under which the modules add their work items to the root work item.
    /// </summary>
    public class ModuleNames
    {
        public const string CONFIG_MODULE = "ConfigOptionsModule";
        public const string FILELEVELRESTORE_MODULE = "FileLevelRestoreModule";
        public const string INVENTORY_MODULE = "InventoryModule";
        public const string JOBVIEW_MODULE = "JobViewModule";
        public const string JOB_MODULE = "JobModule";
        public const string LICENSING_MODULE = "LicensingModule";
        public const string REPORTVIEW_MODULE = "ReportViewModule";
        public const string REPORT_MODULE = "ReportWizardModule";
        public const string REPOSITORY_MODULE = "RepositoryModule";
        public const string STARTUPWIZARD_MODULE = "StartupWizardModule";
        public const string VADEPLOYMENT_MODULE = "VADeploymentModule";
        public const string VIRTUALAPPLIANCE_MODULE = "VirtualApplianceModule";
    }
}
