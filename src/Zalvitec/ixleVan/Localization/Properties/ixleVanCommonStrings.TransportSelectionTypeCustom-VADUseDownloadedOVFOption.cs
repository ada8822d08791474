/*
 * Exposes localized interface and error text as static read-only string properties. Each getter
 * passes a string literal that matches its own property name as the key to
 * ResourceManager.GetString, together with the shared resourceCulture value. Nothing is cached in
 * these getters, so each read runs a fresh lookup. The result therefore follows whatever
 * resourceCulture holds at the moment of the call. The getters are static, so ResourceManager and
 * resourceCulture are static members of this partial class and are shared by all callers. The
 * properties do not depend on one another and need no particular call order.
 */
namespace Zalvitec.ixleVan.Localization.Properties {
    public partial class ixleVanCommonStrings {
        
        public static string TransportSelectionTypeCustom {
            get {
                // The key is a plain string literal, not nameof. Renaming the property with a
                // refactoring tool leaves the literal unchanged, so the lookup keeps using the old
                // key until the literal is edited to match the resource entry.
                return ResourceManager.GetString("TransportSelectionTypeCustom", resourceCulture);
            }
        }
        
        public static string TransportTypeCOSDescription {
            get {
                return ResourceManager.GetString("TransportTypeCOSDescription", resourceCulture);
            }
        }
        
        /// <summary>
        /// The MachineBased HotAdd, LAN and SAN entries have no Description suffix, while the
        /// ProxyBased and VaBased entries below do. Callers must use the exact property name,
        /// because no key is derived from another.
        /// </summary>
        public static string TransportTypeMachineBasedHotAdd {
            get {
                return ResourceManager.GetString("TransportTypeMachineBasedHotAdd", resourceCulture);
            }
        }
        
        public static string TransportTypeMachineBasedLAN {
            get {
                return ResourceManager.GetString("TransportTypeMachineBasedLAN", resourceCulture);
            }
        }
        
        public static string TransportTypeMachineBasedSAN {
            get {
                return ResourceManager.GetString("TransportTypeMachineBasedSAN", resourceCulture);
            }
        }
        
        public static string TransportTypeNoneDescription {
            get {
                return ResourceManager.GetString("TransportTypeNoneDescription", resourceCulture);
            }
        }
        
        public static string TransportTypeProxyBasedHotAddDescription {
            get {
                return ResourceManager.GetString("TransportTypeProxyBasedHotAddDescription", resourceCulture);
            }
        }
        
        public static string TransportTypeProxyBasedNetworkDescription {
            get {
                return ResourceManager.GetString("TransportTypeProxyBasedNetworkDescription", resourceCulture);
            }
        }
        
        public static string TransportTypeProxyBasedSanDescription {
            get {
                return ResourceManager.GetString("TransportTypeProxyBasedSanDescription", resourceCulture);
            }
        }
        
        public static string TransportTypeVaBasedHotAttDescription {
            get {
                return ResourceManager.GetString("TransportTypeVaBasedHotAttDescription", resourceCulture);
            }
        }
        
        /// <summary>
        /// Both TransportTypeVaBasedLAN and TransportTypeVaBasedNetworkDescription exist as
        /// separate keys. Editing the text behind one has no effect on the other.
        /// </summary>
        public static string TransportTypeVaBasedLAN {
            get {
                return ResourceManager.GetString("TransportTypeVaBasedLAN", resourceCulture);
            }
        }
        
        public static string TransportTypeVaBasedNetworkDescription {
            get {
                return ResourceManager.GetString("TransportTypeVaBasedNetworkDescription", resourceCulture);
            }
        }
        
        /// <summary>
        /// The wizard name and description texts come in separate Name and Desc keys, such as
        /// TransportWizAutoName and TransportWizAutoDesc. A screen that shows both reads two
        /// independent resources.
        /// </summary>
        public static string TransportWizAutoDesc {
            get {
                return ResourceManager.GetString("TransportWizAutoDesc", resourceCulture);
            }
        }
        
        public static string TransportWizAutoName {
            get {
                return ResourceManager.GetString("TransportWizAutoName", resourceCulture);
            }
        }
        
        public static string TransportWizConfigVaButton {
            get {
                return ResourceManager.GetString("TransportWizConfigVaButton", resourceCulture);
            }
        }
        
        public static string TransportWizCustomDesc {
            get {
                return ResourceManager.GetString("TransportWizCustomDesc", resourceCulture);
            }
        }
        
        public static string TransportWizCustomName {
            get {
                return ResourceManager.GetString("TransportWizCustomName", resourceCulture);
            }
        }
        
        public static string TransportWizHostNeedVa {
            get {
                return ResourceManager.GetString("TransportWizHostNeedVa", resourceCulture);
            }
        }
        
        public static string TransportWizLocationLocal {
            get {
                return ResourceManager.GetString("TransportWizLocationLocal", resourceCulture);
            }
        }
        
        public static string TransportWizLocationName {
            get {
                return ResourceManager.GetString("TransportWizLocationName", resourceCulture);
            }
        }
        
        public static string TransportWizLocationVA {
            get {
                return ResourceManager.GetString("TransportWizLocationVA", resourceCulture);
            }
        }
        
        public static string TransportWizNoVaMessage {
            get {
                return ResourceManager.GetString("TransportWizNoVaMessage", resourceCulture);
            }
        }
        
        public static string TransportWizSelectionMessage {
            get {
                return ResourceManager.GetString("TransportWizSelectionMessage", resourceCulture);
            }
        }
        
        public static string TransportWizTransportSslLan {
            get {
                return ResourceManager.GetString("TransportWizTransportSslLan", resourceCulture);
            }
        }
        
        public static string TransportWizTransportUseName {
            get {
                return ResourceManager.GetString("TransportWizTransportUseName", resourceCulture);
            }
        }
        
        /// <summary>
        /// The underscore in TransportWizTT_HostsNeedVa is part of the key, so the literal must
        /// keep it to match the resource entry.
        /// </summary>
        public static string TransportWizTT_HostsNeedVa {
            get {
                return ResourceManager.GetString("TransportWizTT_HostsNeedVa", resourceCulture);
            }
        }
        
        public static string Trial {
            get {
                return ResourceManager.GetString("Trial", resourceCulture);
            }
        }
        
        public static string TrialDays {
            get {
                return ResourceManager.GetString("TrialDays", resourceCulture);
            }
        }
        
        /// <summary>
        /// The property is named True, which differs from the lowercase keyword true and is
        /// therefore a legal identifier. It returns localized text, not a bool, so callers that
        /// need a boolean must not compare against it.
        /// </summary>
        public static string True {
            get {
                return ResourceManager.GetString("True", resourceCulture);
            }
        }
        
        /// <summary>
        /// Day-name text is read from this resource set rather than from a CultureInfo date format.
        /// It follows resourceCulture and not the formatting culture of the thread.
        /// </summary>
        public static string Tuesday {
            get {
                return ResourceManager.GetString("Tuesday", resourceCulture);
            }
        }
        
        public static string TwoKeysDoNotMatch {
            get {
                return ResourceManager.GetString("TwoKeysDoNotMatch", resourceCulture);
            }
        }
        
        public static string Twoormoreofyour {
            get {
                return ResourceManager.GetString("Twoormoreofyour", resourceCulture);
            }
        }
        
        public static string TwoormoreofyourVC {
            get {
                return ResourceManager.GetString("TwoormoreofyourVC", resourceCulture);
            }
        }
        
        /// <summary>
        /// Inside this class and its other parts, the simple name Type binds to this string
        /// property before System.Type. Code added to the class must write System.Type explicitly
        /// to reach the framework type.
        /// </summary>
        public static string Type {
            get {
                return ResourceManager.GetString("Type", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is spelled exactly as the property name, with UableToRestoreWkSpace taken as
        /// written. A lookup under any other spelling targets a different resource entry.
        /// </summary>
        public static string UableToRestoreWkSpace {
            get {
                return ResourceManager.GetString("UableToRestoreWkSpace", resourceCulture);
            }
        }
        
        public static string Unabletoconnect {
            get {
                return ResourceManager.GetString("Unabletoconnect", resourceCulture);
            }
        }
        
        public static string Unabletoconnecttorepository {
            get {
                return ResourceManager.GetString("Unabletoconnecttorepository", resourceCulture);
            }
        }
        
        public static string UnabletoconnecttorepositoryValidation {
            get {
                return ResourceManager.GetString("UnabletoconnecttorepositoryValidation", resourceCulture);
            }
        }
        
        public static string Unabletoconnecttoserver {
            get {
                return ResourceManager.GetString("Unabletoconnecttoserver", resourceCulture);
            }
        }
        
        /// <summary>
        /// The digit in Unabletocontinue0backup belongs to the key itself. No formatting is applied
        /// here, so any placeholders in the stored text reach the caller unfilled.
        /// </summary>
        public static string Unabletocontinue0backup {
            get {
                return ResourceManager.GetString("Unabletocontinue0backup", resourceCulture);
            }
        }
        
        public static string UnableToCreatePathInformationForManifest {
            get {
                return ResourceManager.GetString("UnableToCreatePathInformationForManifest", resourceCulture);
            }
        }
        
        public static string UnableToCreateWkSpaceDir {
            get {
                return ResourceManager.GetString("UnableToCreateWkSpaceDir", resourceCulture);
            }
        }
        
        public static string UnableToEnumerateVMsOnHostErrorMessage {
            get {
                return ResourceManager.GetString("UnableToEnumerateVMsOnHostErrorMessage", resourceCulture);
            }
        }
        
        public static string Unabletoinstall {
            get {
                return ResourceManager.GetString("Unabletoinstall", resourceCulture);
            }
        }
        
        public static string UnableToLoadLayout {
            get {
                return ResourceManager.GetString("UnableToLoadLayout", resourceCulture);
            }
        }
        
        public static string UnableToMatchSavepointDiskToExistingVMDisk {
            get {
                return ResourceManager.GetString("UnableToMatchSavepointDiskToExistingVMDisk", resourceCulture);
            }
        }
        
        public static string UnableToSaveLayout {
            get {
                return ResourceManager.GetString("UnableToSaveLayout", resourceCulture);
            }
        }
        
        public static string UnabletouninstalltheixleVanPro {
            get {
                return ResourceManager.GetString("UnabletouninstalltheixleVanPro", resourceCulture);
            }
        }
        
        public static string Unabletouseserviceconsole {
            get {
                return ResourceManager.GetString("Unabletouseserviceconsole", resourceCulture);
            }
        }
        
        public static string Unabletousethesource {
            get {
                return ResourceManager.GetString("Unabletousethesource", resourceCulture);
            }
        }
        
        public static string Unabletousethetarget {
            get {
                return ResourceManager.GetString("Unabletousethetarget", resourceCulture);
            }
        }
        
        public static string UnabletousetransportServiceConsole {
            get {
                return ResourceManager.GetString("UnabletousetransportServiceConsole", resourceCulture);
            }
        }
        
        public static string UnableToUseVDDKHotAdd_IDE {
            get {
                return ResourceManager.GetString("UnableToUseVDDKHotAdd_IDE", resourceCulture);
            }
        }
        
        public static string Unavailable {
            get {
                return ResourceManager.GetString("Unavailable", resourceCulture);
            }
        }
        
        /// <summary>
        /// Both the Clearing and Retreiving search-result error texts are separate entries. The
        /// literal reproduces the property name character for character, including Retreiving.
        /// </summary>
        public static string UnexpectedErrorClearingSearchResults {
            get {
                return ResourceManager.GetString("UnexpectedErrorClearingSearchResults", resourceCulture);
            }
        }
        
        public static string UnexpectedErrorRetreivingSearchResults {
            get {
                return ResourceManager.GetString("UnexpectedErrorRetreivingSearchResults", resourceCulture);
            }
        }
        
        public static string UninstallAgent {
            get {
                return ResourceManager.GetString("UninstallAgent", resourceCulture);
            }
        }
        
        public static string UninstallAgentConfirm {
            get {
                return ResourceManager.GetString("UninstallAgentConfirm", resourceCulture);
            }
        }
        
        public static string Uninstalling {
            get {
                return ResourceManager.GetString("Uninstalling", resourceCulture);
            }
        }
        
        /// <summary>
        /// Unknowerrorremovingsavepoint is used as written for both the property and the key, so
        /// the two must change together.
        /// </summary>
        public static string Unknowerrorremovingsavepoint {
            get {
                return ResourceManager.GetString("Unknowerrorremovingsavepoint", resourceCulture);
            }
        }
        
        public static string Unknown {
            get {
                return ResourceManager.GetString("Unknown", resourceCulture);
            }
        }
        
        public static string UnknownDiskConfig {
            get {
                return ResourceManager.GetString("UnknownDiskConfig", resourceCulture);
            }
        }
        
        /// <summary>
        /// Several general Unknown texts sit side by side: Unknown, UnknownError and
        /// Unknownerrorduringbackup differ only in case and suffix. Because each getter passes its
        /// own literal, choosing the wrong property silently shows different text.
        /// </summary>
        public static string UnknownError {
            get {
                return ResourceManager.GetString("UnknownError", resourceCulture);
            }
        }
        
        public static string Unknownerrorduringbackup {
            get {
                return ResourceManager.GetString("Unknownerrorduringbackup", resourceCulture);
            }
        }
        
        public static string UnknownNetwork {
            get {
                return ResourceManager.GetString("UnknownNetwork", resourceCulture);
            }
        }
        
        public static string UnknownOriginHost {
            get {
                return ResourceManager.GetString("UnknownOriginHost", resourceCulture);
            }
        }
        
        public static string UnknownOriginMachine {
            get {
                return ResourceManager.GetString("UnknownOriginMachine", resourceCulture);
            }
        }
        
        public static string UnknownRepository {
            get {
                return ResourceManager.GetString("UnknownRepository", resourceCulture);
            }
        }
        
        public static string UnknownRestoreTargetHost {
            get {
                return ResourceManager.GetString("UnknownRestoreTargetHost", resourceCulture);
            }
        }
        
        public static string UnknownValueScheduleEngine {
            get {
                return ResourceManager.GetString("UnknownValueScheduleEngine", resourceCulture);
            }
        }
        
        public static string UnknownVMConfig {
            get {
                return ResourceManager.GetString("UnknownVMConfig", resourceCulture);
            }
        }
        
        public static string UnselectAll {
            get {
                return ResourceManager.GetString("UnselectAll", resourceCulture);
            }
        }
        
        public static string UnsupportedRepositoryType {
            get {
                return ResourceManager.GetString("UnsupportedRepositoryType", resourceCulture);
            }
        }
        
        public static string Until {
            get {
                return ResourceManager.GetString("Until", resourceCulture);
            }
        }
        
        /// <summary>
        /// Until and UntilDate are independent keys. The getter returns the raw resource text and
        /// does not insert a date, so any substitution is up to the caller.
        /// </summary>
        public static string UntilDate {
            get {
                return ResourceManager.GetString("UntilDate", resourceCulture);
            }
        }
        
        public static string UntilNoLimitSpecified {
            get {
                return ResourceManager.GetString("UntilNoLimitSpecified", resourceCulture);
            }
        }
        
        public static string UntitledBackupName {
            get {
                return ResourceManager.GetString("UntitledBackupName", resourceCulture);
            }
        }
        
        public static string UpcomingJobs {
            get {
                return ResourceManager.GetString("UpcomingJobs", resourceCulture);
            }
        }
        
        public static string Update {
            get {
                return ResourceManager.GetString("Update", resourceCulture);
            }
        }
        
        public static string UpdateDBDots {
            get {
                return ResourceManager.GetString("UpdateDBDots", resourceCulture);
            }
        }
        
        public static string UpdateLicenses {
            get {
                return ResourceManager.GetString("UpdateLicenses", resourceCulture);
            }
        }
        
        public static string UpdateLicensesConfirm {
            get {
                return ResourceManager.GetString("UpdateLicensesConfirm", resourceCulture);
            }
        }
        
        public static string UpdateNotes {
            get {
                return ResourceManager.GetString("UpdateNotes", resourceCulture);
            }
        }
        
        public static string UpdateNotesDescription {
            get {
                return ResourceManager.GetString("UpdateNotesDescription", resourceCulture);
            }
        }
        
        public static string UpdateNotesFriendlyName {
            get {
                return ResourceManager.GetString("UpdateNotesFriendlyName", resourceCulture);
            }
        }
        
        public static string UpdatePhysClient {
            get {
                return ResourceManager.GetString("UpdatePhysClient", resourceCulture);
            }
        }
        
        public static string UpdatePhysClientConfirm {
            get {
                return ResourceManager.GetString("UpdatePhysClientConfirm", resourceCulture);
            }
        }
        
        public static string Upgradescriptversion {
            get {
                return ResourceManager.GetString("Upgradescriptversion", resourceCulture);
            }
        }
        
        public static string UseCompression {
            get {
                return ResourceManager.GetString("UseCompression", resourceCulture);
            }
        }
        
        public static string UseCompressionDescription {
            get {
                return ResourceManager.GetString("UseCompressionDescription", resourceCulture);
            }
        }
        
        public static string UseCompressionFriendlyName {
            get {
                return ResourceManager.GetString("UseCompressionFriendlyName", resourceCulture);
            }
        }
        
        public static string UseFiberDescription {
            get {
                return ResourceManager.GetString("UseFiberDescription", resourceCulture);
            }
        }
        
        public static string UseFiberFriendlyName {
            get {
                return ResourceManager.GetString("UseFiberFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        /// UserAuthenticaton is both the property name and the lookup key, spelled as shown.
        /// </summary>
        public static string UserAuthenticaton {
            get {
                return ResourceManager.GetString("UserAuthenticaton", resourceCulture);
            }
        }
        
        public static string UserchoosenottorestartixleVanProService {
            get {
                return ResourceManager.GetString("UserchoosenottorestartixleVanProService", resourceCulture);
            }
        }
        
        public static string UserLogHeader {
            get {
                return ResourceManager.GetString("UserLogHeader", resourceCulture);
            }
        }
        
        /// <summary>
        /// UserLogLine1 and UserLogLine1WithLineBreak are separate resources. Any line break lives
        /// in the stored text, not in code, so the two can drift apart if only one is edited.
        /// </summary>
        public static string UserLogLine1 {
            get {
                return ResourceManager.GetString("UserLogLine1", resourceCulture);
            }
        }
        
        public static string UserLogLine1WithLineBreak {
            get {
                return ResourceManager.GetString("UserLogLine1WithLineBreak", resourceCulture);
            }
        }
        
        public static string UserLogLine2 {
            get {
                return ResourceManager.GetString("UserLogLine2", resourceCulture);
            }
        }
        
        public static string UserLogLine3 {
            get {
                return ResourceManager.GetString("UserLogLine3", resourceCulture);
            }
        }
        
        public static string UserLogReplicationTask {
            get {
                return ResourceManager.GetString("UserLogReplicationTask", resourceCulture);
            }
        }
        
        public static string UserLogRestoreJobTask {
            get {
                return ResourceManager.GetString("UserLogRestoreJobTask", resourceCulture);
            }
        }
        
        public static string UserName {
            get {
                return ResourceManager.GetString("UserName", resourceCulture);
            }
        }
        
        /// <summary>
        /// UserName and UserNameColon are two separate entries. Punctuation comes from the resource
        /// text rather than being appended here, so translators control it per culture.
        /// </summary>
        public static string UserNameColon {
            get {
                return ResourceManager.GetString("UserNameColon", resourceCulture);
            }
        }
        
        public static string UserNameOrPasswordHasAnInvalidFormat {
            get {
                return ResourceManager.GetString("UserNameOrPasswordHasAnInvalidFormat", resourceCulture);
            }
        }
        
        public static string UserNameToAccessManifestFile {
            get {
                return ResourceManager.GetString("UserNameToAccessManifestFile", resourceCulture);
            }
        }
        
        public static string UserPassword {
            get {
                return ResourceManager.GetString("UserPassword", resourceCulture);
            }
        }
        
        public static string Usethisscreentomonitor {
            get {
                return ResourceManager.GetString("Usethisscreentomonitor", resourceCulture);
            }
        }
        
        public static string Usingfiltertype {
            get {
                return ResourceManager.GetString("Usingfiltertype", resourceCulture);
            }
        }
        
        public static string UsingFQDNRecommended {
            get {
                return ResourceManager.GetString("UsingFQDNRecommended", resourceCulture);
            }
        }
        
        public static string VAAddView {
            get {
                return ResourceManager.GetString("VAAddView", resourceCulture);
            }
        }
        
        public static string VACannotBeFound {
            get {
                return ResourceManager.GetString("VACannotBeFound", resourceCulture);
            }
        }
        
        public static string VAConfigureDeployVA {
            get {
                return ResourceManager.GetString("VAConfigureDeployVA", resourceCulture);
            }
        }
        
        public static string VAConfigureEdit {
            get {
                return ResourceManager.GetString("VAConfigureEdit", resourceCulture);
            }
        }
        
        /// <summary>
        /// The two VaConnectionFailed keys differ only by the word Must. Each has its own
        /// underscore-containing literal that must match the resource file exactly.
        /// </summary>
        public static string VaConnectionFailed_MustUnmountDisks {
            get {
                return ResourceManager.GetString("VaConnectionFailed_MustUnmountDisks", resourceCulture);
            }
        }
        
        public static string VaConnectionFailed_UnmountDisks {
            get {
                return ResourceManager.GetString("VaConnectionFailed_UnmountDisks", resourceCulture);
            }
        }
        
        public static string VAControl {
            get {
                return ResourceManager.GetString("VAControl", resourceCulture);
            }
        }
        
        /// <summary>
        /// The VAD-prefixed entries from here on serve the appliance deployment screens. Each is
        /// still an independent lookup with no shared prefix logic, so adding one needs both a
        /// resource entry and a matching getter.
        /// </summary>
        public static string VADAssignDS {
            get {
                return ResourceManager.GetString("VADAssignDS", resourceCulture);
            }
        }
        
        public static string VADAssignNetwork {
            get {
                return ResourceManager.GetString("VADAssignNetwork", resourceCulture);
            }
        }
        
        public static string VADAutoDNS {
            get {
                return ResourceManager.GetString("VADAutoDNS", resourceCulture);
            }
        }
        
        public static string VADClusterCheckHelp {
            get {
                return ResourceManager.GetString("VADClusterCheckHelp", resourceCulture);
            }
        }
        
        public static string VADCompleted {
            get {
                return ResourceManager.GetString("VADCompleted", resourceCulture);
            }
        }
        
        public static string VADConfigurationType {
            get {
                return ResourceManager.GetString("VADConfigurationType", resourceCulture);
            }
        }
        
        public static string VADConfirmationDescription {
            get {
                return ResourceManager.GetString("VADConfirmationDescription", resourceCulture);
            }
        }
        
        public static string VADConfirmationTitle {
            get {
                return ResourceManager.GetString("VADConfirmationTitle", resourceCulture);
            }
        }
        
        public static string VADConfirmHeaderDesc {
            get {
                return ResourceManager.GetString("VADConfirmHeaderDesc", resourceCulture);
            }
        }
        
        public static string VADConfirmOVAHeader {
            get {
                return ResourceManager.GetString("VADConfirmOVAHeader", resourceCulture);
            }
        }
        
        public static string VADConfirmPassword {
            get {
                return ResourceManager.GetString("VADConfirmPassword", resourceCulture);
            }
        }
        
        public static string VADCPUAllocation {
            get {
                return ResourceManager.GetString("VADCPUAllocation", resourceCulture);
            }
        }
        
        public static string VADCreateVA {
            get {
                return ResourceManager.GetString("VADCreateVA", resourceCulture);
            }
        }
        
        public static string VADCustomFriendlyName {
            get {
                return ResourceManager.GetString("VADCustomFriendlyName", resourceCulture);
            }
        }
        
        public static string VADDatastoreConfiguration {
            get {
                return ResourceManager.GetString("VADDatastoreConfiguration", resourceCulture);
            }
        }
        
        public static string VADDefaultVAName {
            get {
                return ResourceManager.GetString("VADDefaultVAName", resourceCulture);
            }
        }
        
        public static string VADDLDesc2 {
            get {
                return ResourceManager.GetString("VADDLDesc2", resourceCulture);
            }
        }
        
        public static string VADDLFileDesc1 {
            get {
                return ResourceManager.GetString("VADDLFileDesc1", resourceCulture);
            }
        }
        
        public static string VADDomainSearch {
            get {
                return ResourceManager.GetString("VADDomainSearch", resourceCulture);
            }
        }
        
        public static string VADDownloadLocation {
            get {
                return ResourceManager.GetString("VADDownloadLocation", resourceCulture);
            }
        }
        
        public static string VADDownloadOVA {
            get {
                return ResourceManager.GetString("VADDownloadOVA", resourceCulture);
            }
        }
        
        public static string VADDSDescription {
            get {
                return ResourceManager.GetString("VADDSDescription", resourceCulture);
            }
        }
        
        public static string VADDSTitle {
            get {
                return ResourceManager.GetString("VADDSTitle", resourceCulture);
            }
        }
        
        public static string VADEnterPassword {
            get {
                return ResourceManager.GetString("VADEnterPassword", resourceCulture);
            }
        }
        
        /// <summary>
        /// VADeploymentProgress and its Description and Title variants start with VADeployment, not
        /// VAD plus a word. Searches for the VAD prefix still match them, but their keys follow
        /// their own full names.
        /// </summary>
        public static string VADeploymentProgress {
            get {
                return ResourceManager.GetString("VADeploymentProgress", resourceCulture);
            }
        }
        
        public static string VADeploymentProgressDescription {
            get {
                return ResourceManager.GetString("VADeploymentProgressDescription", resourceCulture);
            }
        }
        
        public static string VADeploymentProgressTitle {
            get {
                return ResourceManager.GetString("VADeploymentProgressTitle", resourceCulture);
            }
        }
        
        public static string VADeploymentWizard {
            get {
                return ResourceManager.GetString("VADeploymentWizard", resourceCulture);
            }
        }
        
        public static string VADErrorCreating {
            get {
                return ResourceManager.GetString("VADErrorCreating", resourceCulture);
            }
        }
        
        public static string VADErrorInstallTools {
            get {
                return ResourceManager.GetString("VADErrorInstallTools", resourceCulture);
            }
        }
        
        public static string VADErrorLeaseTimeout {
            get {
                return ResourceManager.GetString("VADErrorLeaseTimeout", resourceCulture);
            }
        }
        
        public static string VADErrorPowerOn {
            get {
                return ResourceManager.GetString("VADErrorPowerOn", resourceCulture);
            }
        }
        
        public static string VADErrorReconfigTimeout {
            get {
                return ResourceManager.GetString("VADErrorReconfigTimeout", resourceCulture);
            }
        }
        
        public static string VADErrorTimeoutPowerOff {
            get {
                return ResourceManager.GetString("VADErrorTimeoutPowerOff", resourceCulture);
            }
        }
        
        public static string VADErrorTimeoutRemoveVA {
            get {
                return ResourceManager.GetString("VADErrorTimeoutRemoveVA", resourceCulture);
            }
        }
        
        public static string VADFailed {
            get {
                return ResourceManager.GetString("VADFailed", resourceCulture);
            }
        }
        
        public static string VADFileIsNotValidOrDoesNotExist {
            get {
                return ResourceManager.GetString("VADFileIsNotValidOrDoesNotExist", resourceCulture);
            }
        }
        
        public static string VADFileLocationDesc {
            get {
                return ResourceManager.GetString("VADFileLocationDesc", resourceCulture);
            }
        }
        
        public static string VADGateway {
            get {
                return ResourceManager.GetString("VADGateway", resourceCulture);
            }
        }
        
        /// <summary>
        /// Unit labels such as gigabyte, megabyte and VADKB are fetched as text. Any numeric
        /// conversion between units happens elsewhere, not in these getters.
        /// </summary>
        public static string VADGigabyteFriendlyName {
            get {
                return ResourceManager.GetString("VADGigabyteFriendlyName", resourceCulture);
            }
        }
        
        public static string VADHostCheckedHelp {
            get {
                return ResourceManager.GetString("VADHostCheckedHelp", resourceCulture);
            }
        }
        
        public static string VADHostHasExistingVA {
            get {
                return ResourceManager.GetString("VADHostHasExistingVA", resourceCulture);
            }
        }
        
        public static string VADHostInMaintenanceMode {
            get {
                return ResourceManager.GetString("VADHostInMaintenanceMode", resourceCulture);
            }
        }
        
        public static string VADHostInUnknownState {
            get {
                return ResourceManager.GetString("VADHostInUnknownState", resourceCulture);
            }
        }
        
        public static string VADHostIsInDisconnectedState {
            get {
                return ResourceManager.GetString("VADHostIsInDisconnectedState", resourceCulture);
            }
        }
        
        public static string VADHostIsNotResponding {
            get {
                return ResourceManager.GetString("VADHostIsNotResponding", resourceCulture);
            }
        }
        
        public static string VADHostIsUnderCluster {
            get {
                return ResourceManager.GetString("VADHostIsUnderCluster", resourceCulture);
            }
        }
        
        public static string VADHostNotUnderCluster {
            get {
                return ResourceManager.GetString("VADHostNotUnderCluster", resourceCulture);
            }
        }
        
        public static string VADHostNotUnderClusterInfoMessage {
            get {
                return ResourceManager.GetString("VADHostNotUnderClusterInfoMessage", resourceCulture);
            }
        }
        
        public static string VADHostSelectionDescription {
            get {
                return ResourceManager.GetString("VADHostSelectionDescription", resourceCulture);
            }
        }
        
        public static string VADHostSelectionTitle {
            get {
                return ResourceManager.GetString("VADHostSelectionTitle", resourceCulture);
            }
        }
        
        public static string VADHostUnderClusterName {
            get {
                return ResourceManager.GetString("VADHostUnderClusterName", resourceCulture);
            }
        }
        
        public static string VADInstallTools {
            get {
                return ResourceManager.GetString("VADInstallTools", resourceCulture);
            }
        }
        
        public static string VADIntroContent {
            get {
                return ResourceManager.GetString("VADIntroContent", resourceCulture);
            }
        }
        
        public static string VADIntroFooter {
            get {
                return ResourceManager.GetString("VADIntroFooter", resourceCulture);
            }
        }
        
        public static string VADIntroHeader {
            get {
                return ResourceManager.GetString("VADIntroHeader", resourceCulture);
            }
        }
        
        public static string VADInvalidDirectory {
            get {
                return ResourceManager.GetString("VADInvalidDirectory", resourceCulture);
            }
        }
        
        public static string VADInvalidIP {
            get {
                return ResourceManager.GetString("VADInvalidIP", resourceCulture);
            }
        }
        
        public static string VADInvalidOVAFile {
            get {
                return ResourceManager.GetString("VADInvalidOVAFile", resourceCulture);
            }
        }
        
        public static string VADIPConfig {
            get {
                return ResourceManager.GetString("VADIPConfig", resourceCulture);
            }
        }
        
        public static string VADIPConfigDescription {
            get {
                return ResourceManager.GetString("VADIPConfigDescription", resourceCulture);
            }
        }
        
        public static string VADIPConfigTitle {
            get {
                return ResourceManager.GetString("VADIPConfigTitle", resourceCulture);
            }
        }
        
        public static string VADKB {
            get {
                return ResourceManager.GetString("VADKB", resourceCulture);
            }
        }
        
        public static string VADLocalLocation {
            get {
                return ResourceManager.GetString("VADLocalLocation", resourceCulture);
            }
        }
        
        public static string VADMegabyteFriendlyName {
            get {
                return ResourceManager.GetString("VADMegabyteFriendlyName", resourceCulture);
            }
        }
        
        public static string VADMemory {
            get {
                return ResourceManager.GetString("VADMemory", resourceCulture);
            }
        }
        
        public static string VADMinPasswordLength {
            get {
                return ResourceManager.GetString("VADMinPasswordLength", resourceCulture);
            }
        }
        
        public static string VADMinRecommendedFriendlyName {
            get {
                return ResourceManager.GetString("VADMinRecommendedFriendlyName", resourceCulture);
            }
        }
        
        public static string VADMoveScratchError {
            get {
                return ResourceManager.GetString("VADMoveScratchError", resourceCulture);
            }
        }
        
        public static string VADNoVAForReplication {
            get {
                return ResourceManager.GetString("VADNoVAForReplication", resourceCulture);
            }
        }
        
        public static string VADOptionsDescription {
            get {
                return ResourceManager.GetString("VADOptionsDescription", resourceCulture);
            }
        }
        
        public static string VADOptionTitle {
            get {
                return ResourceManager.GetString("VADOptionTitle", resourceCulture);
            }
        }
        
        public static string VADOVAVersionInfo {
            get {
                return ResourceManager.GetString("VADOVAVersionInfo", resourceCulture);
            }
        }
        
        public static string VADOVFInformation {
            get {
                return ResourceManager.GetString("VADOVFInformation", resourceCulture);
            }
        }
        
        public static string VADOVFOptionSelected {
            get {
                return ResourceManager.GetString("VADOVFOptionSelected", resourceCulture);
            }
        }
        
        public static string VADPassword {
            get {
                return ResourceManager.GetString("VADPassword", resourceCulture);
            }
        }
        
        public static string VADPasswordsNotMatching {
            get {
                return ResourceManager.GetString("VADPasswordsNotMatching", resourceCulture);
            }
        }
        
        public static string VADPowerOff {
            get {
                return ResourceManager.GetString("VADPowerOff", resourceCulture);
            }
        }
        
        public static string VADPowerOn {
            get {
                return ResourceManager.GetString("VADPowerOn", resourceCulture);
            }
        }
        
        public static string VADPowerOnAfterDeployment {
            get {
                return ResourceManager.GetString("VADPowerOnAfterDeployment", resourceCulture);
            }
        }
        
        /// <summary>
        /// VADPrefferedDNS is the key exactly as spelled. A resource entry under a different
        /// spelling would not be found by this getter.
        /// </summary>
        public static string VADPrefferedDNS {
            get {
                return ResourceManager.GetString("VADPrefferedDNS", resourceCulture);
            }
        }
        
        public static string VADProgressHostVAName {
            get {
                return ResourceManager.GetString("VADProgressHostVAName", resourceCulture);
            }
        }
        
        public static string VADQuestRecommendedFriendlyName {
            get {
                return ResourceManager.GetString("VADQuestRecommendedFriendlyName", resourceCulture);
            }
        }
        
        public static string VADRecommendations {
            get {
                return ResourceManager.GetString("VADRecommendations", resourceCulture);
            }
        }
        
        public static string VADReconfigureScratchDisk {
            get {
                return ResourceManager.GetString("VADReconfigureScratchDisk", resourceCulture);
            }
        }
        
        public static string VADReconfigureVM {
            get {
                return ResourceManager.GetString("VADReconfigureVM", resourceCulture);
            }
        }
        
        public static string VADSaveDialogBoxTitle {
            get {
                return ResourceManager.GetString("VADSaveDialogBoxTitle", resourceCulture);
            }
        }
        
        public static string VADSavingConfig {
            get {
                return ResourceManager.GetString("VADSavingConfig", resourceCulture);
            }
        }
        
        public static string VADScratchDisk {
            get {
                return ResourceManager.GetString("VADScratchDisk", resourceCulture);
            }
        }
        
        public static string VADScratchDiskDS {
            get {
                return ResourceManager.GetString("VADScratchDiskDS", resourceCulture);
            }
        }
        
        public static string VADScratchDiskDSNotSpecified {
            get {
                return ResourceManager.GetString("VADScratchDiskDSNotSpecified", resourceCulture);
            }
        }
        
        public static string VADScratchDiskForReplication {
            get {
                return ResourceManager.GetString("VADScratchDiskForReplication", resourceCulture);
            }
        }
        
        public static string VADSecondaryDNS {
            get {
                return ResourceManager.GetString("VADSecondaryDNS", resourceCulture);
            }
        }
        
        public static string VADSelectaHostEntity {
            get {
                return ResourceManager.GetString("VADSelectaHostEntity", resourceCulture);
            }
        }
        
        public static string VADSelectANetwork {
            get {
                return ResourceManager.GetString("VADSelectANetwork", resourceCulture);
            }
        }
        
        public static string VADSelectARecommendation {
            get {
                return ResourceManager.GetString("VADSelectARecommendation", resourceCulture);
            }
        }
        
        public static string VADSelectHostUnderCluster {
            get {
                return ResourceManager.GetString("VADSelectHostUnderCluster", resourceCulture);
            }
        }
        
        public static string VADSetupPassword {
            get {
                return ResourceManager.GetString("VADSetupPassword", resourceCulture);
            }
        }
        
        public static string VADStaticDNS {
            get {
                return ResourceManager.GetString("VADStaticDNS", resourceCulture);
            }
        }
        
        public static string VADSubnetMask {
            get {
                return ResourceManager.GetString("VADSubnetMask", resourceCulture);
            }
        }
        
        public static string VADTimeoutWaitingForDownload {
            get {
                return ResourceManager.GetString("VADTimeoutWaitingForDownload", resourceCulture);
            }
        }
        
        /// <summary>
        /// VADUnlicendedHostDescription keeps the same spelling in both the property and the
        /// literal, which keeps the lookup aligned with the stored entry.
        /// </summary>
        public static string VADUnlicendedHostDescription {
            get {
                return ResourceManager.GetString("VADUnlicendedHostDescription", resourceCulture);
            }
        }
        
        public static string VADUploadDiskFile {
            get {
                return ResourceManager.GetString("VADUploadDiskFile", resourceCulture);
            }
        }
        
        public static string VADUseDHCP {
            get {
                return ResourceManager.GetString("VADUseDHCP", resourceCulture);
            }
        }
        
        /// <summary>
        /// This getter follows the same pattern as the rest, passing its own name and
        /// resourceCulture to ResourceManager.GetString on each read.
        /// </summary>
        public static string VADUseDownloadedOVFOption {
            get {
                return ResourceManager.GetString("VADUseDownloadedOVFOption", resourceCulture);
            }
        }
    }
}
