namespace Zalvitec.ixleVan.Localization.Properties {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class ixleVanCommonStrings {

        /// <summary>
        ///   Looks up a localized string similar to EMC Data Domain Boost..
        /// </summary>
        public static string RepositoryTypeEMCDataDomainBoostFriendlyName {
            get {
                // The key string has to match the entry name in the resource file exactly. It is
                // an ordinary string, so a mismatch compiles and GetString returns null at run
                // time. Renaming this property therefore means changing the key and the resource
                // entry together.
                return ResourceManager.GetString("RepositoryTypeEMCDataDomainBoostFriendlyName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Add a FTP repository..
        /// </summary>
        public static string RepositoryTypeFileTransferProtocolDescription {
            get {
                // Each read of these properties performs a fresh lookup through ResourceManager
                // using resourceCulture. The same pattern holds for every getter here, and none of
                // them keeps its result in a field.
                return ResourceManager.GetString("RepositoryTypeFileTransferProtocolDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to FTP.
        /// </summary>
        public static string RepositoryTypeFileTransferProtocolFriendlyName {
            get {
                // If the resource set for the neutral culture cannot be found at all, GetString
                // throws MissingManifestResourceException rather than returning null. That applies
                // to every property in this class.
                return ResourceManager.GetString("RepositoryTypeFileTransferProtocolFriendlyName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to NetVault Smart Disk..
        /// </summary>
        public static string RepositoryTypeNetVaultSmartDiskDescription {
            get {
                // If the entry under this key holds something other than a string, GetString
                // throws InvalidOperationException. Storing a non-string value under any of these
                // names breaks its getter.
                return ResourceManager.GetString("RepositoryTypeNetVaultSmartDiskDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to NetVault Smart Disk.
        /// </summary>
        public static string RepositoryTypeNetVaultSmartDiskFriendlyName {
            get {
                return ResourceManager.GetString("RepositoryTypeNetVaultSmartDiskFriendlyName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Add a NFS repository..
        /// </summary>
        public static string RepositoryTypeNetworkFileSystemDescription {
            get {
                return ResourceManager.GetString("RepositoryTypeNetworkFileSystemDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to NFS.
        /// </summary>
        public static string RepositoryTypeNetworkFileSystemFriendlyName {
            get {
                return ResourceManager.GetString("RepositoryTypeNetworkFileSystemFriendlyName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Add a SFTP repository..
        /// </summary>
        public static string RepositoryTypeSshFileTransferProtocolDescription {
            get {
                return ResourceManager.GetString("RepositoryTypeSshFileTransferProtocolDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SFTP.
        /// </summary>
        public static string RepositoryTypeSshFileTransferProtocolFriendlyName {
            get {
                return ResourceManager.GetString("RepositoryTypeSshFileTransferProtocolFriendlyName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unknown.
        /// </summary>
        public static string RepositoryUnknown {
            get {
                // The returned text depends on the culture. Code should test the repository state
                // itself, not compare this result with the English word shown in the summary.
                return ResourceManager.GetString("RepositoryUnknown", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Repository Type not supported.
        /// </summary>
        public static string RepoTypeNotSuppoted {
            get {
                // Any lookup that passes this key as a literal string must copy the property name
                // character for character. The compiler does not check string keys against the
                // resource file.
                return ResourceManager.GetString("RepoTypeNotSuppoted", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to ixleVan for vSphere 5.1 EA does not support the selected repository type.
        /// </summary>
        public static string RepoTypeNotSuppotedWarning {
            get {
                return ResourceManager.GetString("RepoTypeNotSuppotedWarning", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to For better performance and stability backup targets should be dedicated repositories..
        /// </summary>
        public static string RepoUserDescription {
            get {
                return ResourceManager.GetString("RepoUserDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Reset layout.
        /// </summary>
        public static string ResetLayout {
            get {
                return ResourceManager.GetString("ResetLayout", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Resolving API.
        /// </summary>
        public static string ResolvingAPI {
            get {
                return ResourceManager.GetString("ResolvingAPI", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Resolving DNS.
        /// </summary>
        public static string ResolvingDNS {
            get {
                return ResourceManager.GetString("ResolvingDNS", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Resolving Ports.
        /// </summary>
        public static string ResolvingPorts {
            get {
                return ResourceManager.GetString("ResolvingPorts", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Resolving Shell.
        /// </summary>
        public static string ResolvingShell {
            get {
                return ResourceManager.GetString("ResolvingShell", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Restore Lower.
        /// </summary>
        public static string ResoreLower {
            get {
                return ResourceManager.GetString("ResoreLower", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Resource Information.
        /// </summary>
        public static string ResourceInformation {
            get {
                return ResourceManager.GetString("ResourceInformation", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to This resource is currently in use.
        /// </summary>
        public static string ResourceInUse {
            get {
                return ResourceManager.GetString("ResourceInUse", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Resource Management.
        /// </summary>
        public static string ResourceManagement {
            get {
                return ResourceManager.GetString("ResourceManagement", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Restart.
        /// </summary>
        public static string Restart {
            get {
                return ResourceManager.GetString("Restart", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Service was restarted successfully.
        /// </summary>
        public static string RestartedService {
            get {
                return ResourceManager.GetString("RestartedService", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Restart ixleVan.
        /// </summary>
        public static string RestartixleVan {
            get {
                return ResourceManager.GetString("RestartixleVan", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Restore.
        /// </summary>
        public static string Restore {
            get {
                return ResourceManager.GetString("Restore", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Restore a&amp;s....
        /// </summary>
        public static string RestoreAs {
            get {
                // The XML summary escapes the ampersand, so the stored value contains a single '&'
                // character. Whatever displays this text decides how that character is rendered.
                return ResourceManager.GetString("RestoreAs", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Specify a new name for the virtual machine..
        /// </summary>
        public static string RestoreAsInfo {
            get {
                return ResourceManager.GetString("RestoreAsInfo", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Restore Completed.
        /// </summary>
        public static string RestoreCompleted {
            get {
                return ResourceManager.GetString("RestoreCompleted", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Creates full virtual machines and reports that can be used for restoring back to the source or to a new virtual machine.
        /// </summary>
        public static string RestoreDescription {
            get {
                return ResourceManager.GetString("RestoreDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Restore disk is empty.
        /// </summary>
        public static string RestoreDiskIsEmpty {
            get {
                return ResourceManager.GetString("RestoreDiskIsEmpty", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Restored VMware BIOS UUID does not match the original virtual machine. Registering restored virtual machine might clear stored NVRAM..
        /// </summary>
        public static string RestoredUUIDDiffferent {
            get {
                return ResourceManager.GetString("RestoredUUIDDiffferent", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Force restore on product mismatch, skip validation and remove unusable shared disks.
        /// </summary>
        public static string RestoreFlagTypesAllFlagsDescription {
            get {
                return ResourceManager.GetString("RestoreFlagTypesAllFlagsDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Force Restore on product mismatch skip validation and remove unusable disks.
        /// </summary>
        public static string RestoreFlagTypesAllFlagsFriendlyName {
            get {
                return ResourceManager.GetString("RestoreFlagTypesAllFlagsFriendlyName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Overwrite existing data as part of the recovery if it exists..
        /// </summary>
        public static string RestoreFlagTypesForceOverwriteDescription {
            get {
                return ResourceManager.GetString("RestoreFlagTypesForceOverwriteDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Overwrite existing data.
        /// </summary>
        public static string RestoreFlagTypesForceOverwriteFriendlyName {
            get {
                return ResourceManager.GetString("RestoreFlagTypesForceOverwriteFriendlyName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Select to power on the virtual machine after it is attached..
        /// </summary>
        public static string RestoreFlagTypesForcePowerOnDescription {
            get {
                return ResourceManager.GetString("RestoreFlagTypesForcePowerOnDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Force new virtual machines to power on.
        /// </summary>
        public static string RestoreFlagTypesForcePowerOnFriendlyName {
            get {
                return ResourceManager.GetString("RestoreFlagTypesForcePowerOnFriendlyName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No Restore Flags.
        /// </summary>
        public static string RestoreFlagTypesNoFlagsDescription {
            get {
                return ResourceManager.GetString("RestoreFlagTypesNoFlagsDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Restore Standard.
        /// </summary>
        public static string RestoreFlagTypesNoFlagsFriendlyName {
            get {
                return ResourceManager.GetString("RestoreFlagTypesNoFlagsFriendlyName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Fall back to a network write destination to complete the restore..
        /// </summary>
        public static string RestoreFlagTypesPerformNetworkRestoreOnFailureDescription {
            get {
                return ResourceManager.GetString("RestoreFlagTypesPerformNetworkRestoreOnFailureDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Perform network restore on primary transport failure.
        /// </summary>
        public static string RestoreFlagTypesPerformNetworkRestoreOnFailureFriendlyName {
            get {
                return ResourceManager.GetString("RestoreFlagTypesPerformNetworkRestoreOnFailureFriendlyName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to VAXPress software will automatically select the Fast Write Destination technique for Win/Win and Linux/Linux operating system operations..
        /// </summary>
        public static string RestoreFlagTypesUserFiberDescription {
            get {
                return ResourceManager.GetString("RestoreFlagTypesUserFiberDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Use VAXPress technology.
        /// </summary>
        public static string RestoreFlagTypesUserFiberFriendlyName {
            get {
                return ResourceManager.GetString("RestoreFlagTypesUserFiberFriendlyName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Restore.
        /// </summary>
        public static string RestoreFriendlyName {
            get {
                // RestoreFriendlyName and Restore share the same English value under different
                // keys. A caller should read the property that matches its context so that later
                // wording changes stay local.
                return ResourceManager.GetString("RestoreFriendlyName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Select target physical machine.
        /// </summary>
        public static string RestorefromPhysicalManifest {
            get {
                return ResourceManager.GetString("RestorefromPhysicalManifest", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Select target host for restored virtual machine.
        /// </summary>
        public static string RestorefromVirtualManifest {
            get {
                return ResourceManager.GetString("RestorefromVirtualManifest", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Restore to IP.
        /// </summary>
        public static string RestoreIP {
            get {
                return ResourceManager.GetString("RestoreIP", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Restore Job.
        /// </summary>
        public static string RestoreJob {
            get {
                return ResourceManager.GetString("RestoreJob", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Restore job failed, all tasks in the job encountered errors.
        /// </summary>
        public static string RestoreJobAllTasksFailed {
            get {
                return ResourceManager.GetString("RestoreJobAllTasksFailed", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Restore job has no savepoints.
        /// </summary>
        public static string RestoreJobSavepointsNull {
            get {
                return ResourceManager.GetString("RestoreJobSavepointsNull", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The summary report for the restore job includes information collected from each restore task included in the job..
        /// </summary>
        public static string RestoreJobSummaryReport {
            get {
                return ResourceManager.GetString("RestoreJobSummaryReport", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Restore NOVRAM Configuration.
        /// </summary>
        public static string RestoreNovramConfigTask {
            get {
                return ResourceManager.GetString("RestoreNovramConfigTask", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Restore Status.
        /// </summary>
        public static string RestoreStatus {
            get {
                return ResourceManager.GetString("RestoreStatus", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Restore task created.
        /// </summary>
        public static string RestoreTaskCreated {
            get {
                return ResourceManager.GetString("RestoreTaskCreated", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Restore task failed because virtual machine disk number calculation error occurred..
        /// </summary>
        public static string Restoretaskfailed {
            get {
                return ResourceManager.GetString("Restoretaskfailed", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The restore task report includes virtual machine configuration information, an application data summary for each disk of the virtual machine and any warnings or errors that occurred during the restore task execution..
        /// </summary>
        public static string RestoreTaskReport {
            get {
                return ResourceManager.GetString("RestoreTaskReport", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Restore task using VA/VDDK Hot Add data transports.
        /// </summary>
        public static string RestoretaskusingVAVDDKHotAdd {
            get {
                return ResourceManager.GetString("RestoretaskusingVAVDDKHotAdd", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Restore task using VDDK/Hot Add transports.
        /// </summary>
        public static string RestoretaskusingVDDKHot {
            get {
                return ResourceManager.GetString("RestoretaskusingVDDKHot", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Restore task using VDDK/SAN transports.
        /// </summary>
        public static string RestoretaskusingVDDKSAN {
            get {
                return ResourceManager.GetString("RestoretaskusingVDDKSAN", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Restore task will attempt in FILE mode.
        /// </summary>
        public static string Restoretaskwillattemptin {
            get {
                return ResourceManager.GetString("Restoretaskwillattemptin", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Restore task will attempt using Hot Add mode.
        /// </summary>
        public static string Restoretaskwillattemptusing {
            get {
                return ResourceManager.GetString("Restoretaskwillattemptusing", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Restore task will attempt using VA/LAN transport.
        /// </summary>
        public static string RestoretaskwillattemptusingVaLan {
            get {
                return ResourceManager.GetString("RestoretaskwillattemptusingVaLan", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Restore task will attempt using VDDK/Hot Add transport.
        /// </summary>
        public static string RestoretaskwillattemptusingVDDKHotadd {
            get {
                // This key and RestoretaskwillattempusingVDDKHotaddTransport currently resolve to
                // the same English text, but they are separate entries. Editing one resource value
                // does not change the other.
                return ResourceManager.GetString("RestoretaskwillattemptusingVDDKHotadd", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Restore task will attempt using VDDK/SAN transport.
        /// </summary>
        public static string RestoretaskwillattemptusingVDDKSan {
            get {
                return ResourceManager.GetString("RestoretaskwillattemptusingVDDKSan", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Restore task will attempt using VA/VDDK Hot Add transport.
        /// </summary>
        public static string RestoretaskwillattempusingVaVDDKHotaddTransport {
            get {
                return ResourceManager.GetString("RestoretaskwillattempusingVaVDDKHotaddTransport", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Restore task will attempt using VDDK/Hot Add transport.
        /// </summary>
        public static string RestoretaskwillattempusingVDDKHotaddTransport {
            get {
                return ResourceManager.GetString("RestoretaskwillattempusingVDDKHotaddTransport", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Restore task will be attempted in FILE mode.
        /// </summary>
        public static string Restoretaskwillbeattempted {
            get {
                return ResourceManager.GetString("Restoretaskwillbeattempted", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Restore task will be attempted using COS transport.
        /// </summary>
        public static string RestoretaskwillbeattemptedCOS {
            get {
                return ResourceManager.GetString("RestoretaskwillbeattemptedCOS", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Restore task will be attempted using Hot Add transport.
        /// </summary>
        public static string RestoretaskwillbeattemptedHotAdd {
            get {
                return ResourceManager.GetString("RestoretaskwillbeattemptedHotAdd", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Restore task will be re-.
        /// </summary>
        public static string Restoretaskwillbere {
            get {
                // The stored value ends with a hyphen. It only reads as a sentence once more text
                // is appended after it.
                return ResourceManager.GetString("Restoretaskwillbere", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Restore task will be re-attempted in FILE mode.
        /// </summary>
        public static string Restoretaskwillbereattempted {
            get {
                return ResourceManager.GetString("Restoretaskwillbereattempted", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Restore task will be re-attempted using COS transport.
        /// </summary>
        public static string RestoretaskwillbereattemptedCOS {
            get {
                return ResourceManager.GetString("RestoretaskwillbereattemptedCOS", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Restore to Datastore.
        /// </summary>
        public static string RestoreToDatastore {
            get {
                return ResourceManager.GetString("RestoreToDatastore", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Restore to Disk.
        /// </summary>
        public static string RestoreToDisk {
            get {
                return ResourceManager.GetString("RestoreToDisk", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Restore to Host.
        /// </summary>
        public static string RestoreToHost {
            get {
                return ResourceManager.GetString("RestoreToHost", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Restore to Network.
        /// </summary>
        public static string RestoreToNetwork {
            get {
                return ResourceManager.GetString("RestoreToNetwork", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Restore Type.
        /// </summary>
        public static string RestoreType {
            get {
                return ResourceManager.GetString("RestoreType", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Restore Wizard.
        /// </summary>
        public static string RestoreWizard {
            get {
                return ResourceManager.GetString("RestoreWizard", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Advanced.
        /// </summary>
        public static string RestoreWizardAdvanced {
            get {
                return ResourceManager.GetString("RestoreWizardAdvanced", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Express.
        /// </summary>
        public static string RestoreWizardExpress {
            get {
                return ResourceManager.GetString("RestoreWizardExpress", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Express mode provides you a quick way to restore a virtual machine back to its original host or a different host..
        /// </summary>
        public static string RestoreWizardModeDescription {
            get {
                return ResourceManager.GetString("RestoreWizardModeDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Result.
        /// </summary>
        public static string Result {
            get {
                return ResourceManager.GetString("Result", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Resume from test failover request.
        /// </summary>
        public static string Resumefromtestfailoverrequest {
            get {
                return ResourceManager.GetString("Resumefromtestfailoverrequest", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Retain.
        /// </summary>
        public static string Retain {
            get {
                return ResourceManager.GetString("Retain", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to rate savepoints to keep on your destination repository, purging one only after a new one has been successfully stored..
        /// </summary>
        public static string RetentionDescription {
            get {
                return ResourceManager.GetString("RetentionDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Minimum Savepoints.
        /// </summary>
        public static string RetentionMinSavepoints {
            get {
                return ResourceManager.GetString("RetentionMinSavepoints", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Retention Policy.
        /// </summary>
        public static string RetentionName {
            get {
                // RetentionName and RetentionPolicy hold the same English text. Changing the
                // resource entry behind one leaves the other as it was.
                return ResourceManager.GetString("RetentionName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Number of Savepoints to Keep.
        /// </summary>
        public static string RetentionNumberOfSavepoints {
            get {
                return ResourceManager.GetString("RetentionNumberOfSavepoints", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Perform full backup every.
        /// </summary>
        public static string RetentionPerformDifferential {
            get {
                return ResourceManager.GetString("RetentionPerformDifferential", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Perform full backup every.
        /// </summary>
        public static string RetentionPerformFull {
            get {
                return ResourceManager.GetString("RetentionPerformFull", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Perform Incremental Backup.
        /// </summary>
        public static string RetentionPerformIncremental {
            get {
                return ResourceManager.GetString("RetentionPerformIncremental", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Retention Policy.
        /// </summary>
        public static string RetentionPolicy {
            get {
                return ResourceManager.GetString("RetentionPolicy", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Savepoint Count.
        /// </summary>
        public static string RetentionPolicySavePointCount {
            get {
                return ResourceManager.GetString("RetentionPolicySavePointCount", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Threshold Count.
        /// </summary>
        public static string RetentionPolicyThresholdCount {
            get {
                return ResourceManager.GetString("RetentionPolicyThresholdCount", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Threshold Percentage.
        /// </summary>
        public static string RetentionPolicyThresholdPercentage {
            get {
                return ResourceManager.GetString("RetentionPolicyThresholdPercentage", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Do not keep savepoints if they consume more space on the repository than the original virtual machines disk(s)..
        /// </summary>
        public static string RetentionSizePercentage {
            get {
                return ResourceManager.GetString("RetentionSizePercentage", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Retrieve BIOS Configuration.
        /// </summary>
        public static string RetrieveBIOSConfigTask {
            get {
                return ResourceManager.GetString("RetrieveBIOSConfigTask", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Retrieving data from API.....
        /// </summary>
        public static string RetrieveDataFromAPI {
            get {
                return ResourceManager.GetString("RetrieveDataFromAPI", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Retrieve Service Support Log.
        /// </summary>
        public static string RetrieveServiceSupportLog {
            get {
                return ResourceManager.GetString("RetrieveServiceSupportLog", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Retrieving inventory node for the selected job : .
        /// </summary>
        public static string Retrievinginventorynodeforthe {
            get {
                // The value ends with a colon and a space, so the job name can be appended
                // directly. Trimming the stored text would join the label and the name.
                return ResourceManager.GetString("Retrievinginventorynodeforthe", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Retrieving inventory nodes for Replication jobs.
        /// </summary>
        public static string RetrievinginventorynodesforReplication {
            get {
                return ResourceManager.GetString("RetrievinginventorynodesforReplication", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Retrieving inventory nodes for the selected jobs.
        /// </summary>
        public static string Retrievinginventorynodesforthe {
            get {
                return ResourceManager.GetString("Retrievinginventorynodesforthe", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Retrieving savepoints for any target associated with the selected job(s).
        /// </summary>
        public static string Retrievingsavepointsforany {
            get {
                return ResourceManager.GetString("Retrievingsavepointsforany", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Retrieving the tasks parent information.
        /// </summary>
        public static string Retrievingthetasksparentinformation {
            get {
                return ResourceManager.GetString("Retrievingthetasksparentinformation", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Retrieving virtual machines for group....
        /// </summary>
        public static string Retrievingvirtualmachinesforgroup {
            get {
                return ResourceManager.GetString("Retrievingvirtualmachinesforgroup", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Retrieving virtual machines for the selected group : .
        /// </summary>
        public static string Retrievingvirtualmachinesforthe {
            get {
                // Like the job variant, this text ends with a colon and a space so that a group
                // name can follow it. That trailing space must survive any edit or translation.
                return ResourceManager.GetString("Retrievingvirtualmachinesforthe", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Rolled back database changes.
        /// </summary>
        public static string Rolledbackdatabasechanges {
            get {
                return ResourceManager.GetString("Rolledbackdatabasechanges", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Root Password.
        /// </summary>
        public static string RootPassword {
            get {
                return ResourceManager.GetString("RootPassword", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Root Savepoint ID.
        /// </summary>
        public static string RootSavepointID {
            get {
                return ResourceManager.GetString("RootSavepointID", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Run.
        /// </summary>
        public static string Run {
            get {
                return ResourceManager.GetString("Run", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Run database install method failed due to.
        /// </summary>
        public static string RunDatabaseInstallmethodfaileddueto {
            get {
                // The text stops after "due to" with no trailing space or colon. The caller must
                // supply a separator before appending the failure reason.
                return ResourceManager.GetString("RunDatabaseInstallmethodfaileddueto", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Running.
        /// </summary>
        public static string Running {
            get {
                return ResourceManager.GetString("Running", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Running....
        /// </summary>
        public static string RunningDots {
            get {
                // RunningDots differs from Running only by the trailing periods in the English
                // value. Callers choose between them rather than appending dots to Running.
                return ResourceManager.GetString("RunningDots", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Running Job Now.
        /// </summary>
        public static string RunningJobNow {
            get {
                return ResourceManager.GetString("RunningJobNow", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Running Tasks.
        /// </summary>
        public static string RunningTasks {
            get {
                return ResourceManager.GetString("RunningTasks", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to View active ixleVan tasks in chart form..
        /// </summary>
        public static string RunningTasksDescription {
            get {
                return ResourceManager.GetString("RunningTasksDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Running Tasks.
        /// </summary>
        public static string RunningTasksFriendlyName {
            get {
                // RunningTasksFriendlyName and RunningTasks share the same English text under
                // separate keys. Each one resolves independently of the other.
                return ResourceManager.GetString("RunningTasksFriendlyName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Run Now.
        /// </summary>
        public static string RunNow {
            get {
                return ResourceManager.GetString("RunNow", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Run the following scripts in the order shown:.
        /// </summary>
        public static string Runthefollowingscriptsintheordershown {
            get {
                return ResourceManager.GetString("Runthefollowingscriptsintheordershown", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Amazon S3.
        /// </summary>
        public static string S3Description {
            get {
                return ResourceManager.GetString("S3Description", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to S3.
        /// </summary>
        public static string S3FriendlyName {
            get {
                return ResourceManager.GetString("S3FriendlyName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Access ID.
        /// </summary>
        public static string S3RepoAccessID {
            get {
                return ResourceManager.GetString("S3RepoAccessID", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to S3 repository.
        /// </summary>
        public static string S3RepoAdd {
            get {
                return ResourceManager.GetString("S3RepoAdd", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Amazon Web Service Secret.
        /// </summary>
        public static string S3RepoAmazonWebServiceSecret {
            get {
                return ResourceManager.GetString("S3RepoAmazonWebServiceSecret", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Adding Amazon S3 as a repository..
        /// </summary>
        public static string S3RepoDescription {
            get {
                return ResourceManager.GetString("S3RepoDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Bucket Location.
        /// </summary>
        public static string S3RepoLocation {
            get {
                return ResourceManager.GetString("S3RepoLocation", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Secret Access Key.
        /// </summary>
        public static string S3RepoSecretAccessKey {
            get {
                return ResourceManager.GetString("S3RepoSecretAccessKey", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Amazon S3 Repository.
        /// </summary>
        public static string S3RepoTitle {
            get {
                return ResourceManager.GetString("S3RepoTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sample Rate.
        /// </summary>
        public static string SampleRate {
            get {
                return ResourceManager.GetString("SampleRate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Saturday.
        /// </summary>
        public static string Saturday {
            get {
                return ResourceManager.GetString("Saturday", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Save.
        /// </summary>
        public static string Save {
            get {
                return ResourceManager.GetString("Save", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Save OVF Location.
        /// </summary>
        public static string SaveOvfLocation {
            get {
                return ResourceManager.GetString("SaveOvfLocation", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to savepoint absent. Will be removed from Selections..
        /// </summary>
        public static string savepointabsentwillberemoved {
            get {
                return ResourceManager.GetString("savepointabsentwillberemoved", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to All available savepoints between the selected dates will be available for restore..
        /// </summary>
        public static string SavePointDateRangeDescription {
            get {
                return ResourceManager.GetString("SavePointDateRangeDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Savepoint contains no files..
        /// </summary>
        public static string SavepointDoesntHaveAnyFiles {
            get {
                return ResourceManager.GetString("SavepointDoesntHaveAnyFiles", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Savepoint contains no manifest..
        /// </summary>
        public static string SavepointDoesntHaveManifest {
            get {
                return ResourceManager.GetString("SavepointDoesntHaveManifest", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Savepoint Files.
        /// </summary>
        public static string SavepointFiles {
            get {
                return ResourceManager.GetString("SavepointFiles", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Savepoint ID is dismissing from domain.
        /// </summary>
        public static string SavepointIDismissingfrom {
            get {
                return ResourceManager.GetString("SavepointIDismissingfrom", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Location and type of savepoint available for this backup job..
        /// </summary>
        public static string SavepointListViewDescription {
            get {
                return ResourceManager.GetString("SavepointListViewDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Savepoint Name.
        /// </summary>
        public static string SavepointName {
            get {
                return ResourceManager.GetString("SavepointName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Savepoint(s).
        /// </summary>
        public static string SavepointPars {
            get {
                return ResourceManager.GetString("SavepointPars", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Savepoints.
        /// </summary>
        public static string Savepoints {
            get {
                return ResourceManager.GetString("Savepoints", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to savepoints.
        /// </summary>
        public static string SavepointsLower {
            get {
                return ResourceManager.GetString("SavepointsLower", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Savepoints must be refreshed to the correct disk settings.
        /// </summary>
        public static string SavepointsToRefresh {
            get {
                return ResourceManager.GetString("SavepointsToRefresh", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Savepoints you wish to restore should all be the same type 2 and contain the same virtual machines..
        /// </summary>
        public static string SavepointsToRestore {
            get {
                return ResourceManager.GetString("SavepointsToRestore", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Use this option to restore savepoints from ixleVan for vsphere 4.2..
        /// </summary>
        public static string SavePointTypeLegacySavePointDescription {
            get {
                return ResourceManager.GetString("SavePointTypeLegacySavePointDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to ixleVan 4.2 Legacy Savepoints..
        /// </summary>
        public static string SavePointTypeLegacySavePointFriendlyName {
            get {
                return ResourceManager.GetString("SavePointTypeLegacySavePointFriendlyName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Manifest savepoints are use new file backup and image level recovery capabilities to minimize restore times and improve restore the ability to restore individual files..
        /// </summary>
        public static string SavePointTypeManifestSavePointDescription {
            get {
                return ResourceManager.GetString("SavePointTypeManifestSavePointDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Virtual Full Savepoints.
        /// </summary>
        public static string SavePointTypeManifestSavePointFriendlyName {
            get {
                return ResourceManager.GetString("SavePointTypeManifestSavePointFriendlyName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Use this option to restore savepoints from ixleVan for vsphere 4.2 and newer for repositories that are not NFS..
        /// </summary>
        public static string SavePointTypeNativeSavePointDescription {
            get {
                return ResourceManager.GetString("SavePointTypeNativeSavePointDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to ixleVan 4.2+ Native Savepoints.
        /// </summary>
        public static string SavePointTypeNativeSavePointFriendlyName {
            get {
                return ResourceManager.GetString("SavePointTypeNativeSavePointFriendlyName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Save search as....
        /// </summary>
        public static string SaveSearchAs {
            get {
                return ResourceManager.GetString("SaveSearchAs", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Saving connection.
        /// </summary>
        public static string SavingConnection {
            get {
                return ResourceManager.GetString("SavingConnection", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Saving repository to database.
        /// </summary>
        public static string SavingRepositoryToDatabase {
            get {
                return ResourceManager.GetString("SavingRepositoryToDatabase", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Schedule.
        /// </summary>
        public static string Schedule {
            get {
                return ResourceManager.GetString("Schedule", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Scheduled.
        /// </summary>
        public static string Scheduled {
            get {
                return ResourceManager.GetString("Scheduled", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Scheduled Jobs.
        /// </summary>
        public static string ScheduledJobs {
            get {
                return ResourceManager.GetString("ScheduledJobs", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Scheduled Jobs On.
        /// </summary>
        public static string ScheduledJobsOn {
            get {
                return ResourceManager.GetString("ScheduledJobsOn", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SCSI ID.
        /// </summary>
        public static string SCSIID {
            get {
                return ResourceManager.GetString("SCSIID", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Search.
        /// </summary>
        public static string Search {
            get {
                return ResourceManager.GetString("Search", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Search Catalog.
        /// </summary>
        public static string SearchCatalog {
            get {
                return ResourceManager.GetString("SearchCatalog", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Search Error.
        /// </summary>
        public static string SearchError {
            get {
                return ResourceManager.GetString("SearchError", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Searching for available SQL Servers.
        /// </summary>
        public static string SearchingforSQLServers {
            get {
                return ResourceManager.GetString("SearchingforSQLServers", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Searching host for virtual machine.
        /// </summary>
        public static string Searchinghostforvirtualmachine {
            get {
                return ResourceManager.GetString("Searchinghostforvirtualmachine", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Searching source host for virtual..
        /// </summary>
        public static string Searchingsourcehostforvirtual {
            get {
                return ResourceManager.GetString("Searchingsourcehostforvirtual", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Searching target host for virtual..
        /// </summary>
        public static string Searchingtargethostforvirtual {
            get {
                return ResourceManager.GetString("Searchingtargethostforvirtual", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Search Name is required.
        /// </summary>
        public static string SearchNameRequired {
            get {
                return ResourceManager.GetString("SearchNameRequired", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Search Results.
        /// </summary>
        public static string SearchResults {
            get {
                return ResourceManager.GetString("SearchResults", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Search template already exists (do you want to overwrite?).
        /// </summary>
        public static string SearchTemplateAlreadyExistsError {
            get {
                return ResourceManager.GetString("SearchTemplateAlreadyExistsError", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Search Type.
        /// </summary>
        public static string SearchType {
            get {
                return ResourceManager.GetString("SearchType", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Second.
        /// </summary>
        public static string Second {
            get {
                return ResourceManager.GetString("Second", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Select a Datastore.
        /// </summary>
        public static string SelectaDatastore {
            get {
                return ResourceManager.GetString("SelectaDatastore", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Select a Disk.
        /// </summary>
        public static string SelectaDisk {
            get {
                return ResourceManager.GetString("SelectaDisk", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Select a file.
        /// </summary>
        public static string SelectAFile {
            get {
                return ResourceManager.GetString("SelectAFile", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Select a Host.
        /// </summary>
        public static string SelectaHost {
            get {
                return ResourceManager.GetString("SelectaHost", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Select All.
        /// </summary>
        public static string SelectAll {
            get {
                return ResourceManager.GetString("SelectAll", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Select all VMs.
        /// </summary>
        public static string SelectAllVMs {
            get {
                return ResourceManager.GetString("SelectAllVMs", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Select a ixleVan physical manifest file.
        /// </summary>
        public static string SelectAManifestFile {
            get {
                return ResourceManager.GetString("SelectAManifestFile", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Select a Network.
        /// </summary>
        public static string SelectANetwork {
            get {
                return ResourceManager.GetString("SelectANetwork", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Selected.
        /// </summary>
        public static string Selected {
            get {
                return ResourceManager.GetString("Selected", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Selected Columns.
        /// </summary>
        public static string SelectedColumns {
            get {
                return ResourceManager.GetString("SelectedColumns", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Selected Email(s).
        /// </summary>
        public static string SelectedEmails {
            get {
                return ResourceManager.GetString("SelectedEmails", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Selected License Info.
        /// </summary>
        public static string SelectedLicenseInfo {
            get {
                return ResourceManager.GetString("SelectedLicenseInfo", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Selected Options.
        /// </summary>
        public static string SelectedOptions {
            get {
                return ResourceManager.GetString("SelectedOptions", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Selected: {0} Replication Technology Type.
        /// </summary>
        public static string SelectedOptionsReplicationTechnologyType {
            get {
                // The value contains a {0} placeholder, so it is meant to go through string.Format
                // with at least one argument. A translation that uses {1} throws FormatException
                // when only one argument is supplied.
                return ResourceManager.GetString("SelectedOptionsReplicationTechnologyType", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Selected: {0}. You may change this any time..
        /// </summary>
        public static string SelectedOptionsSelected {
            get {
                // The value also carries a {0} placeholder. Printing it without formatting leaves
                // the literal braces in the text, and translations must keep the same index.
                return ResourceManager.GetString("SelectedOptionsSelected", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Selected Repository.
        /// </summary>
        public static string SelectedRepository {
            get {
                return ResourceManager.GetString("SelectedRepository", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Selected Savepoint(s).
        /// </summary>
        public static string SelectedSavepoints {
            get {
                return ResourceManager.GetString("SelectedSavepoints", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Selected VM(s).
        /// </summary>
        public static string SelectedVMs {
            get {
                return ResourceManager.GetString("SelectedVMs", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Select Email Recipients.
        /// </summary>
        public static string SelectEmailRecipients {
            get {
                return ResourceManager.GetString("SelectEmailRecipients", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Select existing search.
        /// </summary>
        public static string SelectExistingSearchTemplate {
            get {
                return ResourceManager.GetString("SelectExistingSearchTemplate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Select more than 1 savepoint to be able to Compare..
        /// </summary>
        public static string SelectMoreThanOneSavepoint {
            get {
                return ResourceManager.GetString("SelectMoreThanOneSavepoint", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Select Repo Location.
        /// </summary>
        public static string SelectRepoLocation {
            get {
                return ResourceManager.GetString("SelectRepoLocation", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Select the type of installation to proceed with:.
        /// </summary>
        public static string Selectthetypeofinstallationtoproceedwith {
            get {
                return ResourceManager.GetString("Selectthetypeofinstallationtoproceedwith", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Select VA.
        /// </summary>
        public static string SelectVA {
            get {
                return ResourceManager.GetString("SelectVA", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Send As.
        /// </summary>
        public static string SendAs {
            get {
                return ResourceManager.GetString("SendAs", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Send To.
        /// </summary>
        public static string SendTo {
            get {
                return ResourceManager.GetString("SendTo", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Server Authentication.
        /// </summary>
        public static string ServerAuthentication {
            get {
                return ResourceManager.GetString("ServerAuthentication", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Service.
        /// </summary>
        public static string Service {
            get {
                return ResourceManager.GetString("Service", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Service Console.
        /// </summary>
        public static string ServiceConsole {
            get {
                return ResourceManager.GetString("ServiceConsole", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Service is already registered.
        /// </summary>
        public static string ServiceIsAlreadyRegistered {
            get {
                return ResourceManager.GetString("ServiceIsAlreadyRegistered", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Service is not registered.
        /// </summary>
        public static string ServiceIsNotRegistered {
            get {
                return ResourceManager.GetString("ServiceIsNotRegistered", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Services.
        /// </summary>
        public static string Services {
            get {
                return ResourceManager.GetString("Services", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Service status.
        /// </summary>
        public static string Servicestatus {
            get {
                return ResourceManager.GetString("Servicestatus", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Service is Stopped.
        /// </summary>
        public static string ServiceStopped {
            get {
                return ResourceManager.GetString("ServiceStopped", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Setting current database.
        /// </summary>
        public static string Settingcurrentdatabase {
            get {
                return ResourceManager.GetString("Settingcurrentdatabase", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Setup / Instructions.
        /// </summary>
        public static string SetupInstructions {
            get {
                return ResourceManager.GetString("SetupInstructions", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Service Support Logging.
        /// </summary>
        public static string SeviceSupportLogging {
            get {
                return ResourceManager.GetString("SeviceSupportLogging", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SFTP.
        /// </summary>
        public static string SFTP {
            get {
                // SFTP, SFTPDescription, SFTPFriendlyName and
                // RepositoryTypeSshFileTransferProtocolFriendlyName all hold the same English text
                // today. Because they are separate keys, each can be translated or changed
                // independently, and merging them would couple those uses.
                return ResourceManager.GetString("SFTP", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SFTP.
        /// </summary>
        public static string SFTPDescription {
            get {
                return ResourceManager.GetString("SFTPDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SFTP.
        /// </summary>
        public static string SFTPFriendlyName {
            get {
                return ResourceManager.GetString("SFTPFriendlyName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SFTP repository.
        /// </summary>
        public static string SFTPRepoAdd {
            get {
                return ResourceManager.GetString("SFTPRepoAdd", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Adding SFTP as a repository..
        /// </summary>
        public static string SFTPRepoDescription {
            get {
                return ResourceManager.GetString("SFTPRepoDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Directory.
        /// </summary>
        public static string SFTPRepoDirectory {
            get {
                return ResourceManager.GetString("SFTPRepoDirectory", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Location:.
        /// </summary>
        public static string SFTPRepoLocation {
            get {
                return ResourceManager.GetString("SFTPRepoLocation", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Adding SFTP as a repository.
        /// </summary>
        public static string SFTPRepoTitle {
            get {
                return ResourceManager.GetString("SFTPRepoTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to User Name.
        /// </summary>
        public static string SFTPRepoUserName {
            get {
                return ResourceManager.GetString("SFTPRepoUserName", resourceCulture);
            }
        }
    }
}
