namespace Zalvitec.ixleVan.Localization.Properties {
    using System;
    
    
    public partial class ixleVanCommonStrings {
        
        /// <summary>
        ///   Looks up a localized string similar to 2. Install/upgrade manually..
        /// </summary>
        public static string InstallUpgrademanually {
            get {
                // The string literal, not the property name, is the key that is looked up. The two
                // match here. Renaming the property alone leaves the lookup unchanged. Editing the
                // literal alone makes this getter read a different entry, or none.
                return ResourceManager.GetString("InstallUpgrademanually", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 1. Install/upgrade on anexisting VM.
        /// </summary>
        public static string InstallUpgradeonanexisting {
            get {
                // The "1." here and the "2." in InstallUpgrademanually are part of the stored
                // text. Reordering or adding options means editing both entries in every culture.
                return ResourceManager.GetString("InstallUpgradeonanexisting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Intermittent.
        /// </summary>
        public static string Intermittent {
            get {
                return ResourceManager.GetString("Intermittent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Internalcorruptionofsavepointinformation.
        /// </summary>
        public static string Internalcorruptionofsavepointinformation {
            get {
                // The stored text is one run-together word with no spaces. It is shown exactly as
                // stored, so changing what users see means editing the resource entry, not this
                // key.
                return ResourceManager.GetString("Internalcorruptionofsavepointinformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Internal Error.
        /// </summary>
        public static string InternalError {
            get {
                return ResourceManager.GetString("InternalError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Interval must be greater than 1 minute..
        /// </summary>
        public static string IntervalMustBeGreater {
            get {
                // The one-minute limit exists only as words in this text; nothing in this getter
                // ties it to a check. If the enforced interval changes, this entry needs updating
                // in every culture.
                return ResourceManager.GetString("IntervalMustBeGreater", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to In Use.
        /// </summary>
        public static string InUse {
            get {
                return ResourceManager.GetString("InUse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid client version detected.
        /// </summary>
        public static string InvalidClientVersionDetected {
            get {
                return ResourceManager.GetString("InvalidClientVersionDetected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid database.
        /// </summary>
        public static string InvalidDatabase {
            get {
                return ResourceManager.GetString("InvalidDatabase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Repository is not empty  - contains invalid DDB version information..
        /// </summary>
        public static string InvalidDDBVersion {
            get {
                // This entry and InvalidNVSDVersion differ in a single token. They are separate
                // keys, so each must be kept and translated on its own.
                return ResourceManager.GetString("InvalidDDBVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid email address..
        /// </summary>
        public static string InvalidEmailAddress {
            get {
                return ResourceManager.GetString("InvalidEmailAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid FLR savepoint.
        /// </summary>
        public static string InvalidFLRSavepoint {
            get {
                return ResourceManager.GetString("InvalidFLRSavepoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please enter a valid folder name..
        /// </summary>
        public static string InvalidFolderNameErrorMessage {
            get {
                return ResourceManager.GetString("InvalidFolderNameErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid Format.
        /// </summary>
        public static string InvalidFormat {
            get {
                return ResourceManager.GetString("InvalidFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid manifest location.
        /// </summary>
        public static string InvalidManifestLocation {
            get {
                return ResourceManager.GetString("InvalidManifestLocation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid network configuration.
        /// </summary>
        public static string InvalidNetworkConfiguration {
            get {
                return ResourceManager.GetString("InvalidNetworkConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Repository is not empty  - contains invalid NVSD version information..
        /// </summary>
        public static string InvalidNVSDVersion {
            get {
                return ResourceManager.GetString("InvalidNVSDVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid physical manifest location.
        /// </summary>
        public static string InvalidPhysicalManifestLocation {
            get {
                return ResourceManager.GetString("InvalidPhysicalManifestLocation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid restore savepoint.
        /// </summary>
        public static string InvalidRestoreSavepoint {
            get {
                return ResourceManager.GetString("InvalidRestoreSavepoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid virtual manifest location.
        /// </summary>
        public static string InvalidVirtualManifestLocation {
            get {
                return ResourceManager.GetString("InvalidVirtualManifestLocation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inventory.
        /// </summary>
        public static string Inventory {
            get {
                return ResourceManager.GetString("Inventory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Duplicate entry in Inventory Backup Group Registry, please delete existing one..
        /// </summary>
        public static string InventoryBackupGroupNameDuplicated {
            get {
                // Each getter returns only the text. Finding and rejecting a duplicate group name
                // is up to the caller.
                return ResourceManager.GetString("InventoryBackupGroupNameDuplicated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid Inventory Backup Group specified, please use alphanumeric characters, dot, underscore, dash and spaces..
        /// </summary>
        public static string InventoryBackupGroupNameInvalid {
            get {
                // The allowed characters are listed only in the message. It has to be edited
                // together with whatever validation enforces them, in every culture.
                return ResourceManager.GetString("InventoryBackupGroupNameInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Length of Backup Group Name cannot exceed 50 characters.
        /// </summary>
        public static string InventoryBackupGroupNameTooLong {
            get {
                // The limit of 50 is written into the text and is not derived from any value here.
                // Changing the enforced length means editing this entry in each culture.
                return ResourceManager.GetString("InventoryBackupGroupNameTooLong", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Check Credentials.
        /// </summary>
        public static string InventoryCheckCredentials {
            get {
                return ResourceManager.GetString("InventoryCheckCredentials", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Below is the list of known hosts..
        /// </summary>
        public static string InventoryDescription {
            get {
                return ResourceManager.GetString("InventoryDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Host Disconnected.
        /// </summary>
        public static string InventoryDisconnected {
            get {
                return ResourceManager.GetString("InventoryDisconnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed adding a new esx host.
        /// </summary>
        public static string InventoryFailedAddingNewHost {
            get {
                return ResourceManager.GetString("InventoryFailedAddingNewHost", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This operation will delete the selected Inventory item &apos;{0}&apos;. Link this item to another virtual center if you do not want to lose history..
        /// </summary>
        public static string InventoryGridViewConfirmDelete {
            get {
                // The text holds one {0} placeholder, so callers fill it through string
                // formatting. Every translation must keep exactly that placeholder, or formatting
                // fails or drops the item name. The &apos; in the summary above is XML escaping;
                // the stored text holds plain apostrophes around {0}.
                return ResourceManager.GetString("InventoryGridViewConfirmDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete virtual center.
        /// </summary>
        public static string InventoryGridViewDeleteVC {
            get {
                return ResourceManager.GetString("InventoryGridViewDeleteVC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Host already exits in the database.
        /// </summary>
        public static string InventoryHostAlreadyExists {
            get {
                return ResourceManager.GetString("InventoryHostAlreadyExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ixleVan Pro collects information about your vSphere infrastructure. It discovers your workloads and hosts, whether they are standalone or managed by VMware vCenter..
        /// </summary>
        public static string InventoryInfo {
            get {
                return ResourceManager.GetString("InventoryInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inventory is refreshing....
        /// </summary>
        public static string Inventoryisrefreshing {
            get {
                return ResourceManager.GetString("Inventoryisrefreshing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Item Not Found.
        /// </summary>
        public static string InventoryItemNotFound {
            get {
                return ResourceManager.GetString("InventoryItemNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The item that you are trying to update or remove is not found in the repository..
        /// </summary>
        public static string InventoryItemWasNotFound {
            get {
                return ResourceManager.GetString("InventoryItemWasNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This removal will affect any backup or replication jobs that currently exist for this inventory item..
        /// </summary>
        public static string InventoryJobsWillFail {
            get {
                return ResourceManager.GetString("InventoryJobsWillFail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This host is currently in maintenance mode..
        /// </summary>
        public static string InventoryMaintenanceMode {
            get {
                return ResourceManager.GetString("InventoryMaintenanceMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Multiple ESX Hosts Selected.
        /// </summary>
        public static string InventoryMultipleHostsSelected {
            get {
                return ResourceManager.GetString("InventoryMultipleHostsSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        public static string InventoryName {
            get {
                // InventoryName, JobName, JobNameName and JobWizardBasicsName all hold "Name" but
                // are separate keys. A culture may word each one differently, so they must not be
                // merged into one.
                return ResourceManager.GetString("InventoryName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inventory Node.
        /// </summary>
        public static string InventoryNode {
            get {
                return ResourceManager.GetString("InventoryNode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inventory Node Select.
        /// </summary>
        public static string InventoryNodeSelectViewDescription {
            get {
                return ResourceManager.GetString("InventoryNodeSelectViewDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inventory Node Select Page.
        /// </summary>
        public static string InventoryNodeSelectViewName {
            get {
                return ResourceManager.GetString("InventoryNodeSelectViewName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This host is orphaned..
        /// </summary>
        public static string InventoryOrphaned {
            get {
                return ResourceManager.GetString("InventoryOrphaned", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inventory Backup Group is a user-defined name that exists as an attribute of every Virtual Machine. The name is a grouping mechanism that can be used to assign a job, e.g. a job that performs a &apos;full backup, by Inventory Backup Group&apos;. This allows new and existing VMs to be added to the job without any user intervention..
        /// </summary>
        public static string InventorySourceTypesBackupGroupDescription {
            get {
                return ResourceManager.GetString("InventorySourceTypesBackupGroupDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inventory Backup Group.
        /// </summary>
        public static string InventorySourceTypesBackupGroupFriendlyName {
            get {
                return ResourceManager.GetString("InventorySourceTypesBackupGroupFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An ESXHost is a physical ESX server that runs ESXi or ESX. A host may be managed by a VirtualCenter or VirtualCenter may not be present..
        /// </summary>
        public static string InventorySourceTypesESXHostDescription {
            get {
                return ResourceManager.GetString("InventorySourceTypesESXHostDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Host (without Virtual Center).
        /// </summary>
        public static string InventorySourceTypesESXHostFriendlyName {
            get {
                return ResourceManager.GetString("InventorySourceTypesESXHostFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A physical host is a machine that hosts the operating system, i.e. the one running Recovery Manager for VMware. With Recovery Manager for VMware, you can backup and restore the virtual machines for the operating system..
        /// </summary>
        public static string InventorySourceTypesPhysicalMachineDescription {
            get {
                return ResourceManager.GetString("InventorySourceTypesPhysicalMachineDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Physical Machine.
        /// </summary>
        public static string InventorySourceTypesPhysicalMachineFriendlyName {
            get {
                return ResourceManager.GetString("InventorySourceTypesPhysicalMachineFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A Virtual Center is the centralized component of the VMware Virtual Infrastructure software suite. The Virtual Center allows you to manage and organize your virtual hosts..
        /// </summary>
        public static string InventorySourceTypesVirtualCenterDescription {
            get {
                return ResourceManager.GetString("InventorySourceTypesVirtualCenterDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Virtual Center.
        /// </summary>
        public static string InventorySourceTypesVirtualCenterFriendlyName {
            get {
                return ResourceManager.GetString("InventorySourceTypesVirtualCenterFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inventory.
        /// </summary>
        public static string InventoryTitle {
            get {
                return ResourceManager.GetString("InventoryTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to IP Address.
        /// </summary>
        public static string IPAddress {
            get {
                return ResourceManager.GetString("IPAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please enter a valid IP address in the format xxx.xxx.xxx.xxx..
        /// </summary>
        public static string IPValidatorError {
            get {
                return ResourceManager.GetString("IPValidatorError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Checked.
        /// </summary>
        public static string IsChecked {
            get {
                return ResourceManager.GetString("IsChecked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to is not properlly.
        /// </summary>
        public static string isnotaproperly {
            get {
                // The property and key keep this exact spelling. The lookup works only while the
                // literal matches the entry name character for character.
                return ResourceManager.GetString("isnotaproperly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to is not licensed.
        /// </summary>
        public static string isnotlicensedfor {
            get {
                // This text, isnotaproperly and isproperlylicensed start in lower case and have no
                // subject, so they read as the middle of a sentence. A translation must still make
                // sense as such a fragment.
                return ResourceManager.GetString("isnotlicensedfor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to is not licensed for this feature!.
        /// </summary>
        public static string IsNotLicensedForFeature {
            get {
                // This entry differs from isnotlicensedfor by its longer wording and closing "!".
                // The two are separate keys and not interchangeable.
                return ResourceManager.GetString("IsNotLicensedForFeature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to is properly licensed.
        /// </summary>
        public static string isproperlylicensed {
            get {
                return ResourceManager.GetString("isproperlylicensed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Is This Bug Reproducible?.
        /// </summary>
        public static string IsThisBugReproducible {
            get {
                return ResourceManager.GetString("IsThisBugReproducible", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Trial.
        /// </summary>
        public static string IsTrial {
            get {
                return ResourceManager.GetString("IsTrial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job.
        /// </summary>
        public static string job {
            get {
                // The property and its key are all lower case, unlike the other members here. Both
                // the literal and the entry name must keep that form for the lookup to match.
                return ResourceManager.GetString("job", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job aborted.
        /// </summary>
        public static string Jobaborted {
            get {
                return ResourceManager.GetString("Jobaborted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To set up and schedule a job maintained in the job template list.
        /// </summary>
        public static string JobActionTypeRunNowAndOnScheduleDescription {
            get {
                // The three JobActionType description and friendly-name pairs are separate
                // entries. Editing the text for one action leaves the others as they are.
                return ResourceManager.GetString("JobActionTypeRunNowAndOnScheduleDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Run Now and On Schedule.
        /// </summary>
        public static string JobActionTypeRunNowAndOnScheduleFriendlyName {
            get {
                return ResourceManager.GetString("JobActionTypeRunNowAndOnScheduleFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To start a job maintained in the job template list right way.
        /// </summary>
        public static string JobActionTypeRunNowDescription {
            get {
                return ResourceManager.GetString("JobActionTypeRunNowDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Run Now.
        /// </summary>
        public static string JobActionTypeRunNowFriendlyName {
            get {
                return ResourceManager.GetString("JobActionTypeRunNowFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To set up and schedule a job maintained in the job template list, so that it can run periodically.
        /// </summary>
        public static string JobActionTypeRunOnScheduleDescription {
            get {
                return ResourceManager.GetString("JobActionTypeRunOnScheduleDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Run On Schedule.
        /// </summary>
        public static string JobActionTypeRunOnScheduleFriendlyName {
            get {
                return ResourceManager.GetString("JobActionTypeRunOnScheduleFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set to enable Advanced Mode, which will enable replications with one of the destination types, and enable some less-common options..
        /// </summary>
        public static string JobAmpDescription {
            get {
                return ResourceManager.GetString("JobAmpDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job completed.
        /// </summary>
        public static string Jobcompleted {
            get {
                return ResourceManager.GetString("Jobcompleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Options for this job..
        /// </summary>
        public static string JobConfigDescription {
            get {
                return ResourceManager.GetString("JobConfigDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Additional Job Options.
        /// </summary>
        public static string JobConfigInformation {
            get {
                return ResourceManager.GetString("JobConfigInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximum number of concurrent tasks to run locally.
        /// </summary>
        public static string JobConfigMaxTasksLocally {
            get {
                return ResourceManager.GetString("JobConfigMaxTasksLocally", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximum number of concurrent tasks on each host.
        /// </summary>
        public static string JobConfigMaxTasksOnHost {
            get {
                return ResourceManager.GetString("JobConfigMaxTasksOnHost", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximum number of concurrent tasks on each LUN.
        /// </summary>
        public static string JobConfigMaxTasksOnLUN {
            get {
                return ResourceManager.GetString("JobConfigMaxTasksOnLUN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximum number of concurrent tasks on each repository.
        /// </summary>
        public static string JobConfigMaxTasksOnRepo {
            get {
                return ResourceManager.GetString("JobConfigMaxTasksOnRepo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximum number of concurrent tasks on each ixleVan Pro server.
        /// </summary>
        public static string JobConfigMaxTasksOnixleVan {
            get {
                return ResourceManager.GetString("JobConfigMaxTasksOnixleVan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximum number of concurrent tasks on each Virtual Appliance.
        /// </summary>
        public static string JobConfigMaxTasksVA {
            get {
                return ResourceManager.GetString("JobConfigMaxTasksVA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Minimum space required on repository.
        /// </summary>
        public static string JobConfigMinSpace {
            get {
                return ResourceManager.GetString("JobConfigMinSpace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Space needed during backup.
        /// </summary>
        public static string JobConfigSpaceNeeded {
            get {
                return ResourceManager.GetString("JobConfigSpaceNeeded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Timeout for each task.
        /// </summary>
        public static string JobConfigTaskTimeout {
            get {
                return ResourceManager.GetString("JobConfigTaskTimeout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job Configuration.
        /// </summary>
        public static string JobConfiguration {
            get {
                return ResourceManager.GetString("JobConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Choose jobs to back up..
        /// </summary>
        public static string JobDescription {
            get {
                return ResourceManager.GetString("JobDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job Detail Tabs.
        /// </summary>
        public static string JobDetail {
            get {
                return ResourceManager.GetString("JobDetail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job failed.
        /// </summary>
        public static string Jobfailed {
            get {
                return ResourceManager.GetString("Jobfailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job has been marked to:.
        /// </summary>
        public static string Jobhasbeenmarkedto {
            get {
                return ResourceManager.GetString("Jobhasbeenmarkedto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job has been reenabled.
        /// </summary>
        public static string Jobhasbeenreenabled {
            get {
                return ResourceManager.GetString("Jobhasbeenreenabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job History.
        /// </summary>
        public static string JobHistory {
            get {
                return ResourceManager.GetString("JobHistory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job History for: {0}.
        /// </summary>
        public static string JobHistoryFor {
            get {
                // The text holds one {0} placeholder for the job name. A translation without it
                // loses the name, and one with an extra index fails to format.
                return ResourceManager.GetString("JobHistoryFor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job history shown: {0}.
        /// </summary>
        public static string JobHistoryShown {
            get {
                // The text holds one {0} placeholder that callers fill by formatting. Translations
                // must keep it exactly once.
                return ResourceManager.GetString("JobHistoryShown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job Exporter XML Files.
        /// </summary>
        public static string JobImporterXMLfiles {
            get {
                return ResourceManager.GetString("JobImporterXMLfiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job Information.
        /// </summary>
        public static string JobInfo {
            get {
                return ResourceManager.GetString("JobInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job Listing.
        /// </summary>
        public static string JobListing {
            get {
                return ResourceManager.GetString("JobListing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        public static string JobName {
            get {
                return ResourceManager.GetString("JobName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter job name and any description..
        /// </summary>
        public static string JobNameDescription {
            get {
                return ResourceManager.GetString("JobNameDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        public static string JobNameName {
            get {
                return ResourceManager.GetString("JobNameName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job Progress.
        /// </summary>
        public static string JobProgress {
            get {
                return ResourceManager.GetString("JobProgress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job Recurrence.
        /// </summary>
        public static string JobRecurrence {
            get {
                return ResourceManager.GetString("JobRecurrence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job Search.
        /// </summary>
        public static string JobSearch {
            get {
                return ResourceManager.GetString("JobSearch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job was stopped before completion..
        /// </summary>
        public static string JobSearchJobStatusTypeAbortedDescription {
            get {
                // JobSearchTaskStatusTypeAbortedDescription and JobStatusTypeAbortedDescription
                // have the same text but are different keys. Changing one entry leaves the other
                // two unchanged.
                return ResourceManager.GetString("JobSearchJobStatusTypeAbortedDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Aborted.
        /// </summary>
        public static string JobSearchJobStatusTypeAbortedFriendlyName {
            get {
                return ResourceManager.GetString("JobSearchJobStatusTypeAbortedFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All Job Current Status Types..
        /// </summary>
        public static string JobSearchJobStatusTypeAllDescription {
            get {
                return ResourceManager.GetString("JobSearchJobStatusTypeAllDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All.
        /// </summary>
        public static string JobSearchJobStatusTypeAllFriendlyName {
            get {
                return ResourceManager.GetString("JobSearchJobStatusTypeAllFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A job was stopped by user.
        /// </summary>
        public static string JobSearchJobStatusTypeCanceledDescription {
            get {
                return ResourceManager.GetString("JobSearchJobStatusTypeCanceledDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Canceled.
        /// </summary>
        public static string JobSearchJobStatusTypeCanceledFriendlyName {
            get {
                return ResourceManager.GetString("JobSearchJobStatusTypeCanceledFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job completed was unsuccessful..
        /// </summary>
        public static string JobSearchJobStatusTypeFailedDescription {
            get {
                return ResourceManager.GetString("JobSearchJobStatusTypeFailedDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Completed With Error.
        /// </summary>
        public static string JobSearchJobStatusTypeFailedFriendlyName {
            get {
                // The friendly name "Completed With Error" sits under a Failed key. The key is
                // what is looked up, so relabelling the status means editing this entry, not
                // renaming the key.
                return ResourceManager.GetString("JobSearchJobStatusTypeFailedFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job completed successfully.
        /// </summary>
        public static string JobSearchJobStatusTypeSuccessfulDescription {
            get {
                return ResourceManager.GetString("JobSearchJobStatusTypeSuccessfulDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Successful.
        /// </summary>
        public static string JobSearchJobStatusTypeSuccessfulFriendlyName {
            get {
                return ResourceManager.GetString("JobSearchJobStatusTypeSuccessfulFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All Types are Included..
        /// </summary>
        public static string JobSearchJobTypeAllDescription {
            get {
                return ResourceManager.GetString("JobSearchJobTypeAllDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All.
        /// </summary>
        public static string JobSearchJobTypeAllFriendlyName {
            get {
                return ResourceManager.GetString("JobSearchJobTypeAllFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job backup type.
        /// </summary>
        public static string JobSearchJobTypeBackupDescription {
            get {
                return ResourceManager.GetString("JobSearchJobTypeBackupDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Backup.
        /// </summary>
        public static string JobSearchJobTypeBackupFriendlyName {
            get {
                return ResourceManager.GetString("JobSearchJobTypeBackupFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job replication type.
        /// </summary>
        public static string JobSearchJobTypeReplicationDescription {
            get {
                return ResourceManager.GetString("JobSearchJobTypeReplicationDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Replication.
        /// </summary>
        public static string JobSearchJobTypeReplicationFriendlyName {
            get {
                return ResourceManager.GetString("JobSearchJobTypeReplicationFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job restore type.
        /// </summary>
        public static string JobSearchJobTypeRestoreDescription {
            get {
                return ResourceManager.GetString("JobSearchJobTypeRestoreDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restore.
        /// </summary>
        public static string JobSearchJobTypeRestoreFriendlyName {
            get {
                return ResourceManager.GetString("JobSearchJobTypeRestoreFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job was stopped before completion..
        /// </summary>
        public static string JobSearchTaskStatusTypeAbortedDescription {
            get {
                return ResourceManager.GetString("JobSearchTaskStatusTypeAbortedDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Aborted.
        /// </summary>
        public static string JobSearchTaskStatusTypeAbortedFriendlyName {
            get {
                return ResourceManager.GetString("JobSearchTaskStatusTypeAbortedFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All Job Task Current Status Types..
        /// </summary>
        public static string JobSearchTaskStatusTypeAllDescription {
            get {
                return ResourceManager.GetString("JobSearchTaskStatusTypeAllDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All.
        /// </summary>
        public static string JobSearchTaskStatusTypeAllFriendlyName {
            get {
                return ResourceManager.GetString("JobSearchTaskStatusTypeAllFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job was stopped by user..
        /// </summary>
        public static string JobSearchTaskStatusTypeCanceledDescription {
            get {
                return ResourceManager.GetString("JobSearchTaskStatusTypeCanceledDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Canceled.
        /// </summary>
        public static string JobSearchTaskStatusTypeCanceledFriendlyName {
            get {
                return ResourceManager.GetString("JobSearchTaskStatusTypeCanceledFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job failed without completing.
        /// </summary>
        public static string JobSearchTaskStatusTypeFailedDescription {
            get {
                return ResourceManager.GetString("JobSearchTaskStatusTypeFailedDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Completed With Error.
        /// </summary>
        public static string JobSearchTaskStatusTypeFailedFriendlyName {
            get {
                return ResourceManager.GetString("JobSearchTaskStatusTypeFailedFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job was completed successfully.
        /// </summary>
        public static string JobSearchTaskStatusTypeSuccessfulDescription {
            get {
                return ResourceManager.GetString("JobSearchTaskStatusTypeSuccessfulDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Successful.
        /// </summary>
        public static string JobSearchTaskStatusTypeSuccessfulFriendlyName {
            get {
                return ResourceManager.GetString("JobSearchTaskStatusTypeSuccessfulFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job must be disabled and cannot run..
        /// </summary>
        public static string JobSearchTemplateTypeDisabledDescription {
            get {
                return ResourceManager.GetString("JobSearchTemplateTypeDisabledDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disabled.
        /// </summary>
        public static string JobSearchTemplateTypeDisabledFriendlyName {
            get {
                return ResourceManager.GetString("JobSearchTemplateTypeDisabledFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Historic jobs.
        /// </summary>
        public static string JobSearchTemplateTypeHistoricDescription {
            get {
                return ResourceManager.GetString("JobSearchTemplateTypeHistoricDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Deleted.
        /// </summary>
        public static string JobSearchTemplateTypeHistoricFriendlyName {
            get {
                // The key says Historic while the shown text is "Deleted". Callers find it by the
                // key, so changing the label stays inside the resource entry.
                return ResourceManager.GetString("JobSearchTemplateTypeHistoricFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Jobs on demand.
        /// </summary>
        public static string JobSearchTemplateTypeOnDemandDescription {
            get {
                return ResourceManager.GetString("JobSearchTemplateTypeOnDemandDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to +On Demand.
        /// </summary>
        public static string JobSearchTemplateTypeOnDemandFriendlyName {
            get {
                // The leading "+" is part of the stored text and is shown with it. Only an edit to
                // the entry removes it.
                return ResourceManager.GetString("JobSearchTemplateTypeOnDemandFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Jobs that are scheduled.
        /// </summary>
        public static string JobSearchTemplateTypeScheduledDescription {
            get {
                return ResourceManager.GetString("JobSearchTemplateTypeScheduledDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scheduled.
        /// </summary>
        public static string JobSearchTemplateTypeScheduledFriendlyName {
            get {
                return ResourceManager.GetString("JobSearchTemplateTypeScheduledFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job completed successfully.
        /// </summary>
        public static string JobStateTypeCompletedDescription {
            get {
                return ResourceManager.GetString("JobStateTypeCompletedDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Completed.
        /// </summary>
        public static string JobStateTypeCompletedFriendlyName {
            get {
                return ResourceManager.GetString("JobStateTypeCompletedFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job completed during cleanup.
        /// </summary>
        public static string JobStateTypeCompletedWithWarningDescription {
            get {
                return ResourceManager.GetString("JobStateTypeCompletedWithWarningDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CompletedWithWarning.
        /// </summary>
        public static string JobStateTypeCompletedWithWarningFriendlyName {
            get {
                // The text is the run-together word "CompletedWithWarning" with no spaces, unlike
                // the other state names. It is displayed exactly as stored.
                return ResourceManager.GetString("JobStateTypeCompletedWithWarningFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job is scheduled to wait until started.
        /// </summary>
        public static string JobStateTypeQueuedDescription {
            get {
                return ResourceManager.GetString("JobStateTypeQueuedDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Queued.
        /// </summary>
        public static string JobStateTypeQueuedFriendlyName {
            get {
                return ResourceManager.GetString("JobStateTypeQueuedFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job is runing.
        /// </summary>
        public static string JobStateTypeRunningDescription {
            get {
                return ResourceManager.GetString("JobStateTypeRunningDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Running.
        /// </summary>
        public static string JobStateTypeRunningFriendlyName {
            get {
                return ResourceManager.GetString("JobStateTypeRunningFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job Status.
        /// </summary>
        public static string JobStatus {
            get {
                return ResourceManager.GetString("JobStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job was stopped before completion..
        /// </summary>
        public static string JobStatusTypeAbortedDescription {
            get {
                return ResourceManager.GetString("JobStatusTypeAbortedDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Abort.
        /// </summary>
        public static string JobStatusTypeAbortedFriendlyName {
            get {
                // "Abort" and "Cancel" under the JobStatusType keys are separate entries from the
                // "Aborted" and "Canceled" search labels. Each pair can be reworded without
                // affecting the other.
                return ResourceManager.GetString("JobStatusTypeAbortedFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job was stopped by user..
        /// </summary>
        public static string JobStatusTypeCanceledDescription {
            get {
                return ResourceManager.GetString("JobStatusTypeCanceledDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string JobStatusTypeCanceledFriendlyName {
            get {
                return ResourceManager.GetString("JobStatusTypeCanceledFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job failed without completing.
        /// </summary>
        public static string JobStatusTypeFailedDescription {
            get {
                return ResourceManager.GetString("JobStatusTypeFailedDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed.
        /// </summary>
        public static string JobStatusTypeFailedFriendlyName {
            get {
                return ResourceManager.GetString("JobStatusTypeFailedFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to None.
        /// </summary>
        public static string JobStatusTypeNoneDescription {
            get {
                return ResourceManager.GetString("JobStatusTypeNoneDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to None.
        /// </summary>
        public static string JobStatusTypeNoneFriendlyName {
            get {
                return ResourceManager.GetString("JobStatusTypeNoneFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job was completed successfully.
        /// </summary>
        public static string JobStatusTypeSuccessDescription {
            get {
                return ResourceManager.GetString("JobStatusTypeSuccessDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Completed.
        /// </summary>
        public static string JobStatusTypeSuccessFriendlyName {
            get {
                // This "Completed" is a separate entry from JobStateTypeCompletedFriendlyName.
                // Both must be translated even though the English text is the same.
                return ResourceManager.GetString("JobStatusTypeSuccessFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can&apos;t Get Job Status.
        /// </summary>
        public static string JobStatusTypeUnknownDescription {
            get {
                // The &apos; in the summary is XML escaping; the stored text has a plain
                // apostrophe. The summary comment and the resource entry are edited separately, so
                // changing one does not change the other.
                return ResourceManager.GetString("JobStatusTypeUnknownDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unknown.
        /// </summary>
        public static string JobStatusTypeUnknownFriendlyName {
            get {
                return ResourceManager.GetString("JobStatusTypeUnknownFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job Tasks.
        /// </summary>
        public static string JobTasks {
            get {
                return ResourceManager.GetString("JobTasks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unsupported for class access write.
        /// </summary>
        public static string JobTaskTransportTypeCOSDescription {
            get {
                // Several transport-type descriptions store the same sentence under different
                // keys. Each key needs its own entry in every culture, or the lookup for that key
                // finds nothing there.
                return ResourceManager.GetString("JobTaskTransportTypeCOSDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to COS.
        /// </summary>
        public static string JobTaskTransportTypeCOSFriendlyName {
            get {
                return ResourceManager.GetString("JobTaskTransportTypeCOSFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unsupported for class access write.
        /// </summary>
        public static string JobTaskTransportTypeFiberToNetworkVDDKDescription {
            get {
                return ResourceManager.GetString("JobTaskTransportTypeFiberToNetworkVDDKDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FiberToNetworkVDDK.
        /// </summary>
        public static string JobTaskTransportTypeFiberToNetworkVDDKFriendlyName {
            get {
                return ResourceManager.GetString("JobTaskTransportTypeFiberToNetworkVDDKFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unsupported for class access write.
        /// </summary>
        public static string JobTaskTransportTypeFiberVDDKDescription {
            get {
                return ResourceManager.GetString("JobTaskTransportTypeFiberVDDKDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ESX SAN (FiberVDDK).
        /// </summary>
        public static string JobTaskTransportTypeFiberVDDKFriendlyName {
            get {
                return ResourceManager.GetString("JobTaskTransportTypeFiberVDDKFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unsupported for class access write.
        /// </summary>
        public static string JobTaskTransportTypeHotAddDescription {
            get {
                return ResourceManager.GetString("JobTaskTransportTypeHotAddDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to VA (HotAdd).
        /// </summary>
        public static string JobTaskTransportTypeHotAddFriendlyName {
            get {
                return ResourceManager.GetString("JobTaskTransportTypeHotAddFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not available in trial.
        /// </summary>
        public static string JobTaskTransportTypeNbdOnlyDescription {
            get {
                // This description key spells "NbdOnly" while the friendly-name key spells
                // "NbdONLY". Each literal has to match its own entry name exactly, so the casing
                // of the two cannot be aligned in code alone.
                return ResourceManager.GetString("JobTaskTransportTypeNbdOnlyDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to NBD ONLY (Legacy).
        /// </summary>
        public static string JobTaskTransportTypeNbdONLYFriendlyName {
            get {
                // The parenthesised tag is part of the display text. Nothing here matches on it,
                // so rewording it changes only what is shown.
                return ResourceManager.GetString("JobTaskTransportTypeNbdONLYFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unsupported for class access write.
        /// </summary>
        public static string JobTaskTransportTypeNetworkVDDKDescription {
            get {
                return ResourceManager.GetString("JobTaskTransportTypeNetworkVDDKDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to vSphere Network (NetworkVDDK) with NBD Failover.
        /// </summary>
        public static string JobTaskTransportTypeNetworkVDDKFriendlyName {
            get {
                // This friendly name differs from the others by naming a fallback in its text.
                // That wording lives only in the resource and is not reflected in any value here.
                return ResourceManager.GetString("JobTaskTransportTypeNetworkVDDKFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unsupported for class access write.
        /// </summary>
        public static string JobTaskTransportTypeSslONLYDescription {
            get {
                return ResourceManager.GetString("JobTaskTransportTypeSslONLYDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SSL ONLY.
        /// </summary>
        public static string JobTaskTransportTypeSslONLYFriendlyName {
            get {
                return ResourceManager.GetString("JobTaskTransportTypeSslONLYFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job Template Tabs.
        /// </summary>
        public static string JobTemplateDetail {
            get {
                return ResourceManager.GetString("JobTemplateDetail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Type.
        /// </summary>
        public static string JobType {
            get {
                return ResourceManager.GetString("JobType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The type of job can be either backup, replication or restore..
        /// </summary>
        public static string JobTypeBackupDescription {
            get {
                // The backup, replication and restore descriptions carry nearly the same sentence,
                // with a comma differing in the restore one. They are three entries, so a
                // rewording has to be made in all three.
                return ResourceManager.GetString("JobTypeBackupDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Backup.
        /// </summary>
        public static string JobTypeBackupFriendlyName {
            get {
                return ResourceManager.GetString("JobTypeBackupFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The type of job can be either backup, replication or restore..
        /// </summary>
        public static string JobTypeReplicationDescription {
            get {
                return ResourceManager.GetString("JobTypeReplicationDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Replication.
        /// </summary>
        public static string JobTypeReplicationFriendlyName {
            get {
                return ResourceManager.GetString("JobTypeReplicationFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The type of job can be either backup, replication, or restore..
        /// </summary>
        public static string JobTypeRestoreDescription {
            get {
                return ResourceManager.GetString("JobTypeRestoreDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restore.
        /// </summary>
        public static string JobTypeRestoreFriendlyName {
            get {
                return ResourceManager.GetString("JobTypeRestoreFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please select one job..
        /// </summary>
        public static string JobViewListMoreThanOne {
            get {
                return ResourceManager.GetString("JobViewListMoreThanOne", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job will also run on finish.
        /// </summary>
        public static string JobWillAlsoRunOnFinish {
            get {
                return ResourceManager.GetString("JobWillAlsoRunOnFinish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter job name and any description..
        /// </summary>
        public static string JobWizardBasicsDescription {
            get {
                return ResourceManager.GetString("JobWizardBasicsDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        public static string JobWizardBasicsName {
            get {
                return ResourceManager.GetString("JobWizardBasicsName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Destination drive is not included for backup..
        /// </summary>
        public static string JobWizardDestinationDiskIsNotIncluded {
            get {
                // The text is a validation message only. The check that a destination drive is
                // part of the backup is not made by this getter.
                return ResourceManager.GetString("JobWizardDestinationDiskIsNotIncluded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select path to the location where .vmdk files will be created..
        /// </summary>
        public static string JobWizardDestiniationDescription {
            get {
                // The key and property share this spelling. The entry is found only under exactly
                // this text, so correcting the spelling in one place without the other breaks the
                // lookup.
                return ResourceManager.GetString("JobWizardDestiniationDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Destination.
        /// </summary>
        public static string JobWizardDestiniationName {
            get {
                return ResourceManager.GetString("JobWizardDestiniationName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select the disk mapping to create on destination..
        /// </summary>
        public static string JobWizardDiskMappingDescription {
            get {
                return ResourceManager.GetString("JobWizardDiskMappingDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disk Mapping.
        /// </summary>
        public static string JobWizardDiskMappingName {
            get {
                return ResourceManager.GetString("JobWizardDiskMappingName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Specify details of backup mode and transport type.
        /// </summary>
        public static string JobWizardModeDescription {
            get {
                return ResourceManager.GetString("JobWizardModeDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Specify network options for virual machine on destination..
        /// </summary>
        public static string JobWizardNetworkSelectionDescription {
            get {
                return ResourceManager.GetString("JobWizardNetworkSelectionDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Send job notification.
        /// </summary>
        public static string JobWizardNotificationCheckboxText {
            get {
                return ResourceManager.GetString("JobWizardNotificationCheckboxText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select if you want to receive job status notification via email..
        /// </summary>
        public static string JobWizardNotificationDescription {
            get {
                return ResourceManager.GetString("JobWizardNotificationDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Notification.
        /// </summary>
        public static string JobWizardNotificationName {
            get {
                return ResourceManager.GetString("JobWizardNotificationName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Basic backup options.
        /// </summary>
        public static string JobWizardOptionsSelectDescription {
            get {
                return ResourceManager.GetString("JobWizardOptionsSelectDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Basic Options.
        /// </summary>
        public static string JobWizardOptionsSelectName {
            get {
                return ResourceManager.GetString("JobWizardOptionsSelectName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select recurrence of backup..
        /// </summary>
        public static string JobWizardRecurrenceScheduleDescription {
            get {
                // Like every member here, this getter only fetches text and caches nothing. Each
                // read performs a fresh lookup with the culture current at that moment.
                return ResourceManager.GetString("JobWizardRecurrenceScheduleDescription", resourceCulture);
            }
        }
    }
}
