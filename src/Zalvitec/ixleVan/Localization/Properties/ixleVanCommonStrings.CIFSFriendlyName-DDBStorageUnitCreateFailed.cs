/*
 * Serves a block of localized text entries as static read-only string properties on
 * ixleVanCommonStrings, with one property per resource key. Each getter passes its own name as the
 * lookup key to the class's ResourceManager, along with resourceCulture. The text a caller
 * receives therefore depends on the culture value held in that field at the moment of the read.
 * These properties keep no state and cache nothing, so every read repeats the lookup. No property
 * depends on another, so callers may read them in any order and combine the results as they
 * choose.
 */
namespace Zalvitec.ixleVan.Localization.Properties {
    public partial class ixleVanCommonStrings {
        
        /// <summary>
        /// A getter with no setter: callers can fetch the text stored under the key but cannot
        /// replace it at run time. Every property below has this same shape.
        /// </summary>
        public static string CIFSFriendlyName {
            get {
                // The key literal is spelled exactly like the property name, and this holds for
                // every property here. The lookup matches on the literal, not on the property
                // name. Renaming the property in code leaves the key unchanged, while editing the
                // literal changes which resource entry is read.
                return ResourceManager.GetString("CIFSFriendlyName", resourceCulture);
            }
        }
        
        public static string CIFSNPDescription {
            get {
                // The value from GetString is returned exactly as received, with no trimming,
                // formatting or default text added. A caller that wants a fallback for an absent
                // entry has to supply it.
                return ResourceManager.GetString("CIFSNPDescription", resourceCulture);
            }
        }
        
        public static string CIFSNPFriendlyName {
            get {
                // GetString runs again on every read and the earlier result is not kept. If
                // resourceCulture changes between two reads, the second read sends the new culture
                // value with the same key.
                return ResourceManager.GetString("CIFSNPFriendlyName", resourceCulture);
            }
        }
        
        public static string CIFSRepoAlternativeTitle {
            get {
                return ResourceManager.GetString("CIFSRepoAlternativeTitle", resourceCulture);
            }
        }
        
        public static string CIFSRepoDescription {
            get {
                return ResourceManager.GetString("CIFSRepoDescription", resourceCulture);
            }
        }
        
        public static string CIFSRepoNetworkPath {
            get {
                return ResourceManager.GetString("CIFSRepoNetworkPath", resourceCulture);
            }
        }
        
        public static string CIFSRepoTitle {
            get {
                return ResourceManager.GetString("CIFSRepoTitle", resourceCulture);
            }
        }
        
        public static string CleaningThingsUp {
            get {
                return ResourceManager.GetString("CleaningThingsUp", resourceCulture);
            }
        }
        
        public static string Clear {
            get {
                return ResourceManager.GetString("Clear", resourceCulture);
            }
        }
        
        public static string ClearAll {
            get {
                return ResourceManager.GetString("ClearAll", resourceCulture);
            }
        }
        
        public static string ClearColumn {
            get {
                return ResourceManager.GetString("ClearColumn", resourceCulture);
            }
        }
        
        public static string ClickbelowtobeginsetupofyourixleVan {
            get {
                return ResourceManager.GetString("ClickbelowtobeginsetupofyourixleVan", resourceCulture);
            }
        }
        
        public static string ClickHereToFilterData {
            get {
                return ResourceManager.GetString("ClickHereToFilterData", resourceCulture);
            }
        }
        
        public static string ClickToResetStatus {
            get {
                return ResourceManager.GetString("ClickToResetStatus", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Description and Key entries for one connection state are stored under separate keys.
        /// Each is looked up on its own, so editing the text of one leaves the other as it was.
        /// </summary>
        public static string ClientConnectionStateConnectedDescription {
            get {
                return ResourceManager.GetString("ClientConnectionStateConnectedDescription", resourceCulture);
            }
        }
        
        public static string ClientConnectionStateConnectedKey {
            get {
                return ResourceManager.GetString("ClientConnectionStateConnectedKey", resourceCulture);
            }
        }
        
        public static string ClientConnectionStateConnectedWithWarningDescription {
            get {
                return ResourceManager.GetString("ClientConnectionStateConnectedWithWarningDescription", resourceCulture);
            }
        }
        
        public static string ClientConnectionStateConnectedWithWarningKey {
            get {
                return ResourceManager.GetString("ClientConnectionStateConnectedWithWarningKey", resourceCulture);
            }
        }
        
        public static string ClientConnectionStateDisconnectedDescription {
            get {
                return ResourceManager.GetString("ClientConnectionStateDisconnectedDescription", resourceCulture);
            }
        }
        
        public static string ClientConnectionStateDisconnectedKey {
            get {
                return ResourceManager.GetString("ClientConnectionStateDisconnectedKey", resourceCulture);
            }
        }
        
        public static string ClientConnectionStateUnknownDescription {
            get {
                return ResourceManager.GetString("ClientConnectionStateUnknownDescription", resourceCulture);
            }
        }
        
        /// <summary>
        /// With the Connected, ConnectedWithWarning and Disconnected pairs above, this makes four
        /// Key properties and four Description properties. Each of the eight reads its own literal,
        /// and none is built from another.
        /// </summary>
        public static string ClientConnectionStateUnknownKey {
            get {
                return ResourceManager.GetString("ClientConnectionStateUnknownKey", resourceCulture);
            }
        }
        
        public static string ClientDetectedAndSvcStarted {
            get {
                return ResourceManager.GetString("ClientDetectedAndSvcStarted", resourceCulture);
            }
        }
        
        public static string ClientSupportLogging {
            get {
                return ResourceManager.GetString("ClientSupportLogging", resourceCulture);
            }
        }
        
        public static string Close {
            get {
                return ResourceManager.GetString("Close", resourceCulture);
            }
        }

        public static string ClosedFirewallPorts {
            get {
                return ResourceManager.GetString("ClosedFirewallPorts", resourceCulture);
            }
        }
        
        /// <summary>
        /// Close and CloseDialog are separate entries, and the longer name is not built from the
        /// shorter one. Each string is stored, fetched and edited on its own.
        /// </summary>
        public static string CloseDialog {
            get {
                return ResourceManager.GetString("CloseDialog", resourceCulture);
            }
        }
        
        public static string CloseReport {
            get {
                return ResourceManager.GetString("CloseReport", resourceCulture);
            }
        }
        
        public static string CloseThisWindowToContinueInTheBackground {
            get {
                return ResourceManager.GetString("CloseThisWindowToContinueInTheBackground", resourceCulture);
            }
        }
        
        public static string ClusterSharedVaTooltip {
            get {
                return ResourceManager.GetString("ClusterSharedVaTooltip", resourceCulture);
            }
        }
        
        public static string CodeBase {
            get {
                return ResourceManager.GetString("CodeBase", resourceCulture);
            }
        }
        
        public static string CollapseAll {
            get {
                return ResourceManager.GetString("CollapseAll", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key starts with a lower-case letter, like the property name. Because the lookup uses
        /// this literal, the casing written here is the casing sent to GetString.
        /// </summary>
        public static string colonMark {
            get {
                return ResourceManager.GetString("colonMark", resourceCulture);
            }
        }
        
        public static string ColumnPickerDescription {
            get {
                return ResourceManager.GetString("ColumnPickerDescription", resourceCulture);
            }
        }
        
        public static string ColumnPickerException {
            get {
                return ResourceManager.GetString("ColumnPickerException", resourceCulture);
            }
        }
        
        public static string ColumnPickerName {
            get {
                return ResourceManager.GetString("ColumnPickerName", resourceCulture);
            }
        }
        
        public static string CommandLine {
            get {
                return ResourceManager.GetString("CommandLine", resourceCulture);
            }
        }
        
        /// <summary>
        /// These four entries have their own keys, separate from the CIFS-prefixed ones near the
        /// top. Both sets are fetched independently, and changing one set's text leaves the other
        /// unchanged.
        /// </summary>
        public static string CommonInternetFileSystemDescription {
            get {
                return ResourceManager.GetString("CommonInternetFileSystemDescription", resourceCulture);
            }
        }
        
        public static string CommonInternetFileSystemFriendlyName {
            get {
                return ResourceManager.GetString("CommonInternetFileSystemFriendlyName", resourceCulture);
            }
        }
        
        public static string CommonInternetFileSystemNonPersistentDescription {
            get {
                return ResourceManager.GetString("CommonInternetFileSystemNonPersistentDescription", resourceCulture);
            }
        }
        
        public static string CommonInternetFileSystemNonPersistentFriendlyName {
            get {
                return ResourceManager.GetString("CommonInternetFileSystemNonPersistentFriendlyName", resourceCulture);
            }
        }
        
        public static string CommunicationException {
            get {
                return ResourceManager.GetString("CommunicationException", resourceCulture);
            }
        }
        
        public static string CompanyName {
            get {
                return ResourceManager.GetString("CompanyName", resourceCulture);
            }
        }
        
        public static string Complete {
            get {
                return ResourceManager.GetString("Complete", resourceCulture);
            }
        }
        
        public static string Completed {
            get {
                return ResourceManager.GetString("Completed", resourceCulture);
            }
        }
        
        public static string Completedcreatingtasksforthe {
            get {
                return ResourceManager.GetString("Completedcreatingtasksforthe", resourceCulture);
            }
        }
        
        public static string Completedretrievingphysicalmachinesand {
            get {
                return ResourceManager.GetString("Completedretrievingphysicalmachinesand", resourceCulture);
            }
        }
        
        public static string Completedretrievingvirtualmachinesand {
            get {
                return ResourceManager.GetString("Completedretrievingvirtualmachinesand", resourceCulture);
            }
        }
        
        public static string CompletedTasks {
            get {
                return ResourceManager.GetString("CompletedTasks", resourceCulture);
            }
        }
        
        public static string CompressBackups {
            get {
                return ResourceManager.GetString("CompressBackups", resourceCulture);
            }
        }
        
        public static string Configuration {
            get {
                return ResourceManager.GetString("Configuration", resourceCulture);
            }
        }
        
        public static string ConfigurationOptions {
            get {
                return ResourceManager.GetString("ConfigurationOptions", resourceCulture);
            }
        }
        
        public static string Configure {
            get {
                return ResourceManager.GetString("Configure", resourceCulture);
            }
        }
        
        public static string ConfigureVA {
            get {
                return ResourceManager.GetString("ConfigureVA", resourceCulture);
            }
        }
        
        public static string ConfigureVAsNow {
            get {
                return ResourceManager.GetString("ConfigureVAsNow", resourceCulture);
            }
        }
        
        public static string ConfigureVSSContextMenu {
            get {
                return ResourceManager.GetString("ConfigureVSSContextMenu", resourceCulture);
            }
        }
        
        public static string ConfiguringVA {
            get {
                return ResourceManager.GetString("ConfiguringVA", resourceCulture);
            }
        }
        
        public static string Confirm {
            get {
                return ResourceManager.GetString("Confirm", resourceCulture);
            }
        }
        
        public static string ConfirmDelete {
            get {
                return ResourceManager.GetString("ConfirmDelete", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each confirmation message for jobs and replication jobs has its own key. The enable,
        /// disable, remove and run variants share only the common getter shape, so changing one
        /// message's text affects only that key.
        /// </summary>
        public static string ConfirmDisableAllJobsMessage {
            get {
                return ResourceManager.GetString("ConfirmDisableAllJobsMessage", resourceCulture);
            }
        }
        
        public static string ConfirmDisableAllReplicationJobsMessage {
            get {
                return ResourceManager.GetString("ConfirmDisableAllReplicationJobsMessage", resourceCulture);
            }
        }
        
        public static string ConfirmDisableJob {
            get {
                return ResourceManager.GetString("ConfirmDisableJob", resourceCulture);
            }
        }
        
        public static string ConfirmDisableJobMessage {
            get {
                return ResourceManager.GetString("ConfirmDisableJobMessage", resourceCulture);
            }
        }
        
        public static string ConfirmDisableReplicationJobMessage {
            get {
                return ResourceManager.GetString("ConfirmDisableReplicationJobMessage", resourceCulture);
            }
        }
        
        public static string ConfirmEnableAllJobsMessage {
            get {
                return ResourceManager.GetString("ConfirmEnableAllJobsMessage", resourceCulture);
            }
        }
        
        public static string ConfirmEnableJob {
            get {
                return ResourceManager.GetString("ConfirmEnableJob", resourceCulture);
            }
        }
        
        public static string ConfirmEnableJobMessage {
            get {
                return ResourceManager.GetString("ConfirmEnableJobMessage", resourceCulture);
            }
        }
        
        public static string ConfirmPassword {
            get {
                return ResourceManager.GetString("ConfirmPassword", resourceCulture);
            }
        }
        
        /// <summary>
        /// ConfirmPasswordColon is its own key rather than ConfirmPassword joined with colonMark.
        /// Nothing here combines the two, so each form is read exactly as stored.
        /// </summary>
        public static string ConfirmPasswordColon {
            get {
                return ResourceManager.GetString("ConfirmPasswordColon", resourceCulture);
            }
        }
        
        public static string ConfirmPurgeData {
            get {
                return ResourceManager.GetString("ConfirmPurgeData", resourceCulture);
            }
        }
        
        public static string ConfirmRemoveAllJobsMessage {
            get {
                return ResourceManager.GetString("ConfirmRemoveAllJobsMessage", resourceCulture);
            }
        }
        
        public static string ConfirmRemoveAllReplicationJobsMessage {
            get {
                return ResourceManager.GetString("ConfirmRemoveAllReplicationJobsMessage", resourceCulture);
            }
        }
        
        public static string ConfirmRemoveJob {
            get {
                return ResourceManager.GetString("ConfirmRemoveJob", resourceCulture);
            }
        }
        
        public static string ConfirmRemoveJobMessage {
            get {
                return ResourceManager.GetString("ConfirmRemoveJobMessage", resourceCulture);
            }
        }
        
        public static string ConfirmRemoveReplicationJobMessage {
            get {
                return ResourceManager.GetString("ConfirmRemoveReplicationJobMessage", resourceCulture);
            }
        }
        
        public static string ConfirmRemoveReport {
            get {
                return ResourceManager.GetString("ConfirmRemoveReport", resourceCulture);
            }
        }
        
        public static string ConfirmRunAllJobsMessage {
            get {
                return ResourceManager.GetString("ConfirmRunAllJobsMessage", resourceCulture);
            }
        }
        
        public static string ConfirmRunJob {
            get {
                return ResourceManager.GetString("ConfirmRunJob", resourceCulture);
            }
        }
        
        public static string ConfirmRunJobMessage {
            get {
                return ResourceManager.GetString("ConfirmRunJobMessage", resourceCulture);
            }
        }
        
        public static string Connected {
            get {
                return ResourceManager.GetString("Connected", resourceCulture);
            }
        }
        
        public static string ConnectedToService {
            get {
                return ResourceManager.GetString("ConnectedToService", resourceCulture);
            }
        }
        
        public static string Connecting {
            get {
                return ResourceManager.GetString("Connecting", resourceCulture);
            }
        }
        
        public static string Connectingtodatabaseserver {
            get {
                return ResourceManager.GetString("Connectingtodatabaseserver", resourceCulture);
            }
        }
        
        public static string ConnectionAlreadyExists {
            get {
                return ResourceManager.GetString("ConnectionAlreadyExists", resourceCulture);
            }
        }
        
        public static string ConnectionAttemptsFailed {
            get {
                return ResourceManager.GetString("ConnectionAttemptsFailed", resourceCulture);
            }
        }
        
        public static string ConnectionDnsOrIP {
            get {
                return ResourceManager.GetString("ConnectionDnsOrIP", resourceCulture);
            }
        }
        
        public static string ConnectionFailed {
            get {
                return ResourceManager.GetString("ConnectionFailed", resourceCulture);
            }
        }
        
        public static string ConnectionFailedCouldnotfindtheselectedinstance {
            get {
                return ResourceManager.GetString("ConnectionFailedCouldnotfindtheselectedinstance", resourceCulture);
            }
        }
        
        public static string ConnectionFailedHostFailedToRespond {
            get {
                return ResourceManager.GetString("ConnectionFailedHostFailedToRespond", resourceCulture);
            }
        }
        
        public static string ConnectionFailedInstanceNotFound {
            get {
                return ResourceManager.GetString("ConnectionFailedInstanceNotFound", resourceCulture);
            }
        }
        
        public static string ConnectionFailures {
            get {
                return ResourceManager.GetString("ConnectionFailures", resourceCulture);
            }
        }
        
        public static string ConnectionInfoNoJobs {
            get {
                return ResourceManager.GetString("ConnectionInfoNoJobs", resourceCulture);
            }
        }
        
        public static string ConnectionPortNumber {
            get {
                return ResourceManager.GetString("ConnectionPortNumber", resourceCulture);
            }
        }
        
        public static string ConnectionRootPassword {
            get {
                return ResourceManager.GetString("ConnectionRootPassword", resourceCulture);
            }
        }
        
        public static string ConnectionSaved {
            get {
                return ResourceManager.GetString("ConnectionSaved", resourceCulture);
            }
        }
        
        public static string ConnectionsLoading {
            get {
                return ResourceManager.GetString("ConnectionsLoading", resourceCulture);
            }
        }
        
        public static string ConnectionSuccessful {
            get {
                return ResourceManager.GetString("ConnectionSuccessful", resourceCulture);
            }
        }
        
        public static string Connectiontonotfound {
            get {
                return ResourceManager.GetString("Connectiontonotfound", resourceCulture);
            }
        }
        
        public static string ConnectionToServiceLost {
            get {
                return ResourceManager.GetString("ConnectionToServiceLost", resourceCulture);
            }
        }
        
        public static string Connectiontowasproperly {
            get {
                return ResourceManager.GetString("Connectiontowasproperly", resourceCulture);
            }
        }
        
        public static string ConnectionTypeHostDescription {
            get {
                return ResourceManager.GetString("ConnectionTypeHostDescription", resourceCulture);
            }
        }
        
        public static string ConnectionTypeHostFriendlyName {
            get {
                return ResourceManager.GetString("ConnectionTypeHostFriendlyName", resourceCulture);
            }
        }
        
        public static string ConnectionTypePhysicalMachineDescription {
            get {
                return ResourceManager.GetString("ConnectionTypePhysicalMachineDescription", resourceCulture);
            }
        }
        
        public static string ConnectionTypePhysicalMachineFriendlyName {
            get {
                return ResourceManager.GetString("ConnectionTypePhysicalMachineFriendlyName", resourceCulture);
            }
        }
        
        public static string ConnectionTypeVirtualCenterDescription {
            get {
                return ResourceManager.GetString("ConnectionTypeVirtualCenterDescription", resourceCulture);
            }
        }
        
        public static string ConnectionTypeVirtualCenterFriendlyName {
            get {
                return ResourceManager.GetString("ConnectionTypeVirtualCenterFriendlyName", resourceCulture);
            }
        }
        
        public static string ConnectionUserName {
            get {
                return ResourceManager.GetString("ConnectionUserName", resourceCulture);
            }
        }
        
        public static string ConnectionUserPassword {
            get {
                return ResourceManager.GetString("ConnectionUserPassword", resourceCulture);
            }
        }
        
        public static string ConnectionVerification {
            get {
                return ResourceManager.GetString("ConnectionVerification", resourceCulture);
            }
        }
        
        public static string ConnToServiceFailed {
            get {
                return ResourceManager.GetString("ConnToServiceFailed", resourceCulture);
            }
        }
        
        public static string ContinueQuestion {
            get {
                return ResourceManager.GetString("ContinueQuestion", resourceCulture);
            }
        }
        
        public static string CopyRight {
            get {
                return ResourceManager.GetString("CopyRight", resourceCulture);
            }
        }
        
        public static string CouldnotcleanupCBT {
            get {
                return ResourceManager.GetString("CouldnotcleanupCBT", resourceCulture);
            }
        }
        
        public static string Couldnotclosehelpersnapshot {
            get {
                return ResourceManager.GetString("Couldnotclosehelpersnapshot", resourceCulture);
            }
        }
        
        public static string Couldnotclosesnapshotin {
            get {
                return ResourceManager.GetString("Couldnotclosesnapshotin", resourceCulture);
            }
        }
        
        public static string CouldNotConnectToVMwareAPI {
            get {
                return ResourceManager.GetString("CouldNotConnectToVMwareAPI", resourceCulture);
            }
        }
        
        public static string CouldnotConnToService {
            get {
                return ResourceManager.GetString("CouldnotConnToService", resourceCulture);
            }
        }
        
        public static string CouldNotDetermineClientVersion {
            get {
                return ResourceManager.GetString("CouldNotDetermineClientVersion", resourceCulture);
            }
        }
        
        public static string CouldnotFindPathforMSSystemTool {
            get {
                return ResourceManager.GetString("CouldnotFindPathforMSSystemTool", resourceCulture);
            }
        }
        
        public static string Couldnotfindtargetvirtual {
            get {
                return ResourceManager.GetString("Couldnotfindtargetvirtual", resourceCulture);
            }
        }
        
        public static string CouldnotLauch {
            get {
                return ResourceManager.GetString("CouldnotLauch", resourceCulture);
            }
        }
        
        /// <summary>
        /// The underscore suffix is part of the key. To this code, this entry and CouldnotLauch
        /// above are two independent lookups, and nothing here joins their results.
        /// </summary>
        public static string CouldnotLauch_end {
            get {
                return ResourceManager.GetString("CouldnotLauch_end", resourceCulture);
            }
        }
        
        public static string CouldNotLoadDisks {
            get {
                return ResourceManager.GetString("CouldNotLoadDisks", resourceCulture);
            }
        }
        
        public static string CouldNotLoadNetworks {
            get {
                return ResourceManager.GetString("CouldNotLoadNetworks", resourceCulture);
            }
        }
        
        public static string CouldNotResolveHostAddress {
            get {
                return ResourceManager.GetString("CouldNotResolveHostAddress", resourceCulture);
            }
        }
        
        public static string Count {
            get {
                return ResourceManager.GetString("Count", resourceCulture);
            }
        }
        
        public static string CPUInfo {
            get {
                return ResourceManager.GetString("CPUInfo", resourceCulture);
            }
        }
        
        public static string CPUs {
            get {
                return ResourceManager.GetString("CPUs", resourceCulture);
            }
        }
        
        public static string CpusAllowed {
            get {
                return ResourceManager.GetString("CpusAllowed", resourceCulture);
            }
        }
        
        /// <summary>
        /// CPUs and CPUsNoparen are separate entries with separate keys. The getter does not strip
        /// or add anything to turn one into the other; each returns its own stored text.
        /// </summary>
        public static string CPUsNoparen {
            get {
                return ResourceManager.GetString("CPUsNoparen", resourceCulture);
            }
        }
        
        public static string CpusUsed {
            get {
                return ResourceManager.GetString("CpusUsed", resourceCulture);
            }
        }
        
        public static string Created {
            get {
                return ResourceManager.GetString("Created", resourceCulture);
            }
        }
        
        public static string CreatedOn {
            get {
                return ResourceManager.GetString("CreatedOn", resourceCulture);
            }
        }
        
        public static string CreateNewFolder {
            get {
                return ResourceManager.GetString("CreateNewFolder", resourceCulture);
            }
        }
        
        public static string Creatingdatabase {
            get {
                return ResourceManager.GetString("Creatingdatabase", resourceCulture);
            }
        }
        
        public static string CreatingRepository {
            get {
                return ResourceManager.GetString("CreatingRepository", resourceCulture);
            }
        }
        
        public static string CreatingUser {
            get {
                return ResourceManager.GetString("CreatingUser", resourceCulture);
            }
        }
        
        public static string CreatingixleVanBgReport {
            get {
                return ResourceManager.GetString("CreatingixleVanBgReport", resourceCulture);
            }
        }
        
        public static string Credential {
            get {
                return ResourceManager.GetString("Credential", resourceCulture);
            }
        }
        
        public static string Credentialed {
            get {
                return ResourceManager.GetString("Credentialed", resourceCulture);
            }
        }
        
        public static string CredentialOrPathError {
            get {
                return ResourceManager.GetString("CredentialOrPathError", resourceCulture);
            }
        }
        
        public static string CredentialProperties {
            get {
                return ResourceManager.GetString("CredentialProperties", resourceCulture);
            }
        }
        
        public static string Credentials {
            get {
                return ResourceManager.GetString("Credentials", resourceCulture);
            }
        }
        
        public static string Credentialsfornotfound {
            get {
                return ResourceManager.GetString("Credentialsfornotfound", resourceCulture);
            }
        }
        
        public static string CredentialsInvalid {
            get {
                return ResourceManager.GetString("CredentialsInvalid", resourceCulture);
            }
        }
        
        public static string CurrenPMs {
            get {
                return ResourceManager.GetString("CurrenPMs", resourceCulture);
            }
        }
        
        public static string CurrentActivityDescription {
            get {
                return ResourceManager.GetString("CurrentActivityDescription", resourceCulture);
            }
        }
        
        public static string CurrentActivityRootFriendlyName {
            get {
                return ResourceManager.GetString("CurrentActivityRootFriendlyName", resourceCulture);
            }
        }
        
        public static string CurrentJobActivity {
            get {
                return ResourceManager.GetString("CurrentJobActivity", resourceCulture);
            }
        }
        
        public static string CurrentJobCancel {
            get {
                return ResourceManager.GetString("CurrentJobCancel", resourceCulture);
            }
        }
        
        public static string CurrentJobs {
            get {
                return ResourceManager.GetString("CurrentJobs", resourceCulture);
            }
        }
        
        public static string CurrentLicenseInfo {
            get {
                return ResourceManager.GetString("CurrentLicenseInfo", resourceCulture);
            }
        }
        
        public static string CurrentTasks {
            get {
                return ResourceManager.GetString("CurrentTasks", resourceCulture);
            }
        }
        
        public static string CurrentVMs {
            get {
                return ResourceManager.GetString("CurrentVMs", resourceCulture);
            }
        }
        
        public static string Custom {
            get {
                return ResourceManager.GetString("Custom", resourceCulture);
            }
        }
        
        public static string CustomerCertifiedVm {
            get {
                return ResourceManager.GetString("CustomerCertifiedVm", resourceCulture);
            }
        }
        
        public static string DAmpay {
            get {
                return ResourceManager.GetString("DAmpay", resourceCulture);
            }
        }
        
        public static string Data {
            get {
                return ResourceManager.GetString("Data", resourceCulture);
            }
        }
        
        public static string Database {
            get {
                return ResourceManager.GetString("Database", resourceCulture);
            }
        }
        
        public static string DatabaseConfiguration {
            get {
                return ResourceManager.GetString("DatabaseConfiguration", resourceCulture);
            }
        }
        
        public static string DatabaseDescription {
            get {
                return ResourceManager.GetString("DatabaseDescription", resourceCulture);
            }
        }
        
        public static string DatabaseInformation {
            get {
                return ResourceManager.GetString("DatabaseInformation", resourceCulture);
            }
        }
        
        public static string Databaseinstallationcomplete {
            get {
                return ResourceManager.GetString("Databaseinstallationcomplete", resourceCulture);
            }
        }
        
        public static string Databaseinstallationfailed {
            get {
                return ResourceManager.GetString("Databaseinstallationfailed", resourceCulture);
            }
        }
        
        public static string Databaseinstalledsuccessfully {
            get {
                return ResourceManager.GetString("Databaseinstalledsuccessfully", resourceCulture);
            }
        }
        
        public static string DatabaseInstallHeaderTitle {
            get {
                return ResourceManager.GetString("DatabaseInstallHeaderTitle", resourceCulture);
            }
        }
        
        public static string Databaseinstallupgradefailed {
            get {
                return ResourceManager.GetString("Databaseinstallupgradefailed", resourceCulture);
            }
        }
        
        public static string DatabaseServer {
            get {
                return ResourceManager.GetString("DatabaseServer", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Colon variant is a separate entry from DatabaseServer above. Any punctuation in it
        /// comes from the stored text, not from this code.
        /// </summary>
        public static string DatabaseServerColon {
            get {
                return ResourceManager.GetString("DatabaseServerColon", resourceCulture);
            }
        }
        
        public static string DatabaseSuccessfullySetup {
            get {
                return ResourceManager.GetString("DatabaseSuccessfullySetup", resourceCulture);
            }
        }
        
        public static string DatabaseSuccessfullySwitched {
            get {
                return ResourceManager.GetString("DatabaseSuccessfullySwitched", resourceCulture);
            }
        }
        
        public static string DatabaseSwitchFailed {
            get {
                return ResourceManager.GetString("DatabaseSwitchFailed", resourceCulture);
            }
        }
        
        public static string DatabaseUpgradeHeaderTitle {
            get {
                return ResourceManager.GetString("DatabaseUpgradeHeaderTitle", resourceCulture);
            }
        }
        
        public static string DatabaseUser {
            get {
                return ResourceManager.GetString("DatabaseUser", resourceCulture);
            }
        }
        
        public static string DatabaseUserCredentials {
            get {
                return ResourceManager.GetString("DatabaseUserCredentials", resourceCulture);
            }
        }
        
        /// <summary>
        /// The getter returns the stored text unchanged and fills in no values. Any placeholders in
        /// that text are left for the caller to supply.
        /// </summary>
        public static string DatastoreDescriptionTemplate {
            get {
                return ResourceManager.GetString("DatastoreDescriptionTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        /// The trailing digit is part of the key, so DatastoreMonitorFail1, DatastoreMonitorFail2
        /// and DatastoreMonitorFail3 are three separate entries. Adding a fourth needs both a new
        /// property and a matching resource entry.
        /// </summary>
        public static string DatastoreMonitorFail1 {
            get {
                return ResourceManager.GetString("DatastoreMonitorFail1", resourceCulture);
            }
        }

        public static string DatastoreMonitorFail2 {
            get {
                return ResourceManager.GetString("DatastoreMonitorFail2", resourceCulture);
            }
        }
        
        public static string DatastoreMonitorFail3 {
            get {
                return ResourceManager.GetString("DatastoreMonitorFail3", resourceCulture);
            }
        }
        
        public static string DatastoreMonitorGeneralRecovery {
            get {
                return ResourceManager.GetString("DatastoreMonitorGeneralRecovery", resourceCulture);
            }
        }
        
        public static string DatastoreMonitoringUnknownFailure {
            get {
                return ResourceManager.GetString("DatastoreMonitoringUnknownFailure", resourceCulture);
            }
        }
        
        public static string DatastoreMonitorRecovered {
            get {
                return ResourceManager.GetString("DatastoreMonitorRecovered", resourceCulture);
            }
        }
        
        public static string DatastoreName {
            get {
                return ResourceManager.GetString("DatastoreName", resourceCulture);
            }
        }
        
        public static string DataWritten {
            get {
                return ResourceManager.GetString("DataWritten", resourceCulture);
            }
        }
        
        public static string Date {
            get {
                return ResourceManager.GetString("Date", resourceCulture);
            }
        }
        
        public static string DateCreated {
            get {
                return ResourceManager.GetString("DateCreated", resourceCulture);
            }
        }
        
        public static string DateModified {
            get {
                return ResourceManager.GetString("DateModified", resourceCulture);
            }
        }
        
        public static string DateRange {
            get {
                return ResourceManager.GetString("DateRange", resourceCulture);
            }
        }
        
        public static string Day {
            get {
                return ResourceManager.GetString("Day", resourceCulture);
            }
        }
        
        public static string DayCommaEveryInterval {
            get {
                return ResourceManager.GetString("DayCommaEveryInterval", resourceCulture);
            }
        }
        
        public static string DayLower {
            get {
                return ResourceManager.GetString("DayLower", resourceCulture);
            }
        }
        
        public static string DayOf {
            get {
                return ResourceManager.GetString("DayOf", resourceCulture);
            }
        }
        
        public static string DayOn {
            get {
                return ResourceManager.GetString("DayOn", resourceCulture);
            }
        }
        
        public static string DayOnEveryNumberMonth {
            get {
                return ResourceManager.GetString("DayOnEveryNumberMonth", resourceCulture);
            }
        }
        
        public static string DayPars {
            get {
                return ResourceManager.GetString("DayPars", resourceCulture);
            }
        }
        
        public static string Days {
            get {
                return ResourceManager.GetString("Days", resourceCulture);
            }
        }
        
        /// <summary>
        /// Days30, Days60 and Days90 carry their numbers only in the key names. The getter computes
        /// nothing from those numbers and returns whatever text is stored under that exact key.
        /// </summary>
        public static string Days30 {
            get {
                return ResourceManager.GetString("Days30", resourceCulture);
            }
        }
        
        public static string Days60 {
            get {
                return ResourceManager.GetString("Days60", resourceCulture);
            }
        }
        
        public static string Days90 {
            get {
                return ResourceManager.GetString("Days90", resourceCulture);
            }
        }
        
        public static string DaysLower {
            get {
                return ResourceManager.GetString("DaysLower", resourceCulture);
            }
        }
        
        public static string DBDropFailure {
            get {
                return ResourceManager.GetString("DBDropFailure", resourceCulture);
            }
        }
        
        public static string DBInstaller {
            get {
                return ResourceManager.GetString("DBInstaller", resourceCulture);
            }
        }
        
        public static string DBInstallerCannotEstablish {
            get {
                return ResourceManager.GetString("DBInstallerCannotEstablish", resourceCulture);
            }
        }
        
        public static string DBInstallerInfopageDesc {
            get {
                return ResourceManager.GetString("DBInstallerInfopageDesc", resourceCulture);
            }
        }
        
        public static string DBInstallerTitle {
            get {
                return ResourceManager.GetString("DBInstallerTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// From here to the end, the entries share the DDB prefix only in their names. The code
        /// does not group them, and each is a separate lookup.
        /// </summary>
        public static string DDB {
            get {
                return ResourceManager.GetString("DDB", resourceCulture);
            }
        }
        
        public static string DDBAddFail {
            get {
                return ResourceManager.GetString("DDBAddFail", resourceCulture);
            }
        }
        
        public static string DDBConnectFail {
            get {
                return ResourceManager.GetString("DDBConnectFail", resourceCulture);
            }
        }
        
        public static string DDBDedupRatio {
            get {
                return ResourceManager.GetString("DDBDedupRatio", resourceCulture);
            }
        }
        
        public static string DDBJobFailureWarning {
            get {
                return ResourceManager.GetString("DDBJobFailureWarning", resourceCulture);
            }
        }
        
        public static string DDBNullPassword {
            get {
                return ResourceManager.GetString("DDBNullPassword", resourceCulture);
            }
        }
        
        public static string DDBNullUserName {
            get {
                return ResourceManager.GetString("DDBNullUserName", resourceCulture);
            }
        }
        
        public static string DDBRepoAdd {
            get {
                return ResourceManager.GetString("DDBRepoAdd", resourceCulture);
            }
        }
        
        public static string DDBRepoDescription {
            get {
                return ResourceManager.GetString("DDBRepoDescription", resourceCulture);
            }
        }
        
        public static string DDBRepoDirectory {
            get {
                return ResourceManager.GetString("DDBRepoDirectory", resourceCulture);
            }
        }
        
        public static string DDBRepoLocation {
            get {
                return ResourceManager.GetString("DDBRepoLocation", resourceCulture);
            }
        }
        
        public static string DDBRepoTitle {
            get {
                return ResourceManager.GetString("DDBRepoTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// DDBRepoTypeNotSuppoted and the Warning variant below are two keys. The longer key is
        /// written out in full rather than built from the shorter one, so each must exist on its
        /// own as a resource entry.
        /// </summary>
        public static string DDBRepoTypeNotSuppoted {
            get {
                return ResourceManager.GetString("DDBRepoTypeNotSuppoted", resourceCulture);
            }
        }
        
        public static string DDBRepoTypeNotSuppotedWarning {
            get {
                return ResourceManager.GetString("DDBRepoTypeNotSuppotedWarning", resourceCulture);
            }
        }
        
        public static string DDBRepoUserName {
            get {
                return ResourceManager.GetString("DDBRepoUserName", resourceCulture);
            }
        }
        
        public static string DDBStorageUnit {
            get {
                return ResourceManager.GetString("DDBStorageUnit", resourceCulture);
            }
        }
        
        /// <summary>
        /// The confirmation text and its title are stored under separate keys. Changing one does
        /// not change the other, and a caller needs both reads to get both strings.
        /// </summary>
        public static string DDBStorageUnitCreateConfirm {
            get {
                return ResourceManager.GetString("DDBStorageUnitCreateConfirm", resourceCulture);
            }
        }
        
        public static string DDBStorageUnitCreateConfirmTitle {
            get {
                return ResourceManager.GetString("DDBStorageUnitCreateConfirmTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the last property in this part of the class. A new entry added here follows the
        /// same pattern: a getter that passes its own name and resourceCulture to
        /// ResourceManager.GetString.
        /// </summary>
        public static string DDBStorageUnitCreateFailed {
            get {
                return ResourceManager.GetString("DDBStorageUnitCreateFailed", resourceCulture);
            }
        }
    }
}
