/*
 * Holds the string identifiers for the startup wizard's work items, one per repository list,
 * detail, inventory, e-mail and appliance configuration context. Code that creates a work item and
 * code that later finds it by identifier both read these fields. Any change to a value must reach
 * both sides.
 */
namespace Zalvitec.ixleVan.Client.StartupWizardModule.Common.Constants
{
    class WorkItemNames
    {
        public static readonly string WORKITEM_ID_REPOSITORY_LIST = "StartupWizardRepositoryListWorkItem";
        public static readonly string WORKITEM_ID_REPOSITORY_DETAIL = "StartupWizardRepositoryDetailWorkItem";
        /// <summary>
        /// These five entries are variants of the repository detail identifier, each with the
        /// repository kind's short name inserted before WorkItem.
        /// </summary>
        public static readonly string WORKITEM_ID_REPOSITORY_SFTP = "StartupWizardRepositoryDetailSFTPWorkItem";
        public static readonly string WORKITEM_ID_REPOSITORY_FTP = "StartupWizardRepositoryDetailFTPWorkItem";
        public static readonly string WORKITEM_ID_REPOSITORY_NVSD = "StartupWizardRepositoryDetailNVSDWorkItem";
        public static readonly string WORKITEM_ID_REPOSITORY_NFS = "StartupWizardRepositoryDetailNFSWorkItem";
        public static readonly string WORKITEM_ID_REPOSITORY_DDB = "StartupWizardRepositoryDetailDDBWorkItem";
        public static readonly string WORKITEM_ID_INVENTORY_DIR_VC = "StartupWizardInventoryVCWorkItem";
        public static readonly string WORKITEM_ID_EMAIL_ADDRESS_MANAGER = "StartupWizardEmailAddressManagerWorkItem";
        public static readonly string WORKITEM_ID_VA_CONFIG = "StartupWizardVirtualApplianceWorkItem";
        public static readonly string WORKITEM_ID_INVENTORY_DIR_HOST = "StartupWizardInventoryHostWorkItem";
    }
}
