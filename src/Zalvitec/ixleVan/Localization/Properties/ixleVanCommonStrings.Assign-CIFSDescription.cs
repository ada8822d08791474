/*
 * Exposes localized text as static string properties, each of which reads one named entry from a
 * resource table at the moment it is read. Every getter passes a fixed key and the class's shared
 * resourceCulture to ResourceManager.GetString. The result therefore depends on that culture
 * value, or on the thread's UI culture when it is null, and on which resource sets can be found.
 * No getter here stores or changes any state: ResourceManager and resourceCulture are only read,
 * so the properties can be read in any order and as often as needed.
 */
namespace Zalvitec.ixleVan.Localization.Properties {
    public partial class ixleVanCommonStrings {
        
        /// <summary>
        /// Each getter repeats the lookup on every read instead of keeping the string. If
        /// resourceCulture changes between two reads of Assign, the second read returns text for
        /// the new culture. The properties are static, so all callers in the process share the same
        /// culture setting and the same manager.
        /// </summary>
        public static string Assign {
            get {
                // When resourceCulture is null, GetString uses CultureInfo.CurrentUICulture of the
                // calling thread. Two threads with different UI cultures can therefore get
                // different text from this same property at the same moment.
                return ResourceManager.GetString("Assign", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is a string literal and is not taken from the property name. Renaming
        /// AtScheduler alone still looks up "AtScheduler". Renaming only the resource entry makes
        /// this getter return null.
        /// </summary>
        public static string AtScheduler {
            get {
                // Worked fallback: with the culture set to fr-CA, GetString searches the fr-CA
                // resources, then fr, then the neutral resources. The first of these sets that
                // holds "AtScheduler" supplies the text.
                return ResourceManager.GetString("AtScheduler", resourceCulture);
            }
        }
        
        /// <summary>
        /// If no culture in the fallback chain holds this key, GetString returns null, not an empty
        /// string or the key name. Code that concatenates, measures or formats the result must
        /// allow for null.
        /// </summary>
        public static string Attemptingtoreplicatefileswith {
            get {
                // If not even the neutral resources can be located, GetString throws
                // MissingManifestResourceException instead of returning null. The getter has no
                // try block, so that exception reaches whoever read the property.
                return ResourceManager.GetString("Attemptingtoreplicatefileswith", resourceCulture);
            }
        }
        
        /// <summary>
        /// The first read for a culture loads that culture's resource set, and ResourceManager
        /// keeps loaded sets. Later reads of this property and of every other property here, in the
        /// same culture, are lookups in memory rather than new loads.
        /// </summary>
        public static string AttemptServiceConnect {
            get {
                // The returned value is an immutable string. A caller cannot change what later
                // reads of AttemptServiceConnect return by modifying the result.
                return ResourceManager.GetString("AttemptServiceConnect", resourceCulture);
            }
        }
        
        public static string AuthenticatingUser {
            get {
                return ResourceManager.GetString("AuthenticatingUser", resourceCulture);
            }
        }
        
        /// <summary>
        /// AutomaticInstall, AutomaticSetup and AutomaticUpgrade are three separate keys. A
        /// translation may supply any subset of them, and each missing one falls back on its own. A
        /// screen that shows all three can therefore mix a translated string with neutral text.
        /// </summary>
        public static string AutomaticInstall {
            get {
                return ResourceManager.GetString("AutomaticInstall", resourceCulture);
            }
        }
        
        public static string AutomaticSetup {
            get {
                return ResourceManager.GetString("AutomaticSetup", resourceCulture);
            }
        }
        
        public static string AutomaticUpgrade {
            get {
                return ResourceManager.GetString("AutomaticUpgrade", resourceCulture);
            }
        }
        
        public static string AvailableColumns {
            get {
                return ResourceManager.GetString("AvailableColumns", resourceCulture);
            }
        }
        
        public static string AvailableSavepoints {
            get {
                return ResourceManager.GetString("AvailableSavepoints", resourceCulture);
            }
        }
        
        public static string BackArrow {
            get {
                return ResourceManager.GetString("BackArrow", resourceCulture);
            }
        }
        
        public static string Backup {
            get {
                return ResourceManager.GetString("Backup", resourceCulture);
            }
        }
        
        /// <summary>
        /// The underscore is part of the key, and GetString matches keys exactly. An entry named
        /// "BackupErrorCreatingSnapshot" would not satisfy this lookup, and the result would be
        /// null.
        /// </summary>
        public static string Backup_ErrorCreatingSnapshot {
            get {
                return ResourceManager.GetString("Backup_ErrorCreatingSnapshot", resourceCulture);
            }
        }
        
        public static string BackupDate {
            get {
                return ResourceManager.GetString("BackupDate", resourceCulture);
            }
        }
        
        public static string BackupDescription {
            get {
                return ResourceManager.GetString("BackupDescription", resourceCulture);
            }
        }
        
        public static string Backupfailed {
            get {
                return ResourceManager.GetString("Backupfailed", resourceCulture);
            }
        }
        
        /// <summary>
        /// This property starts a run of Description and FriendlyName pairs for backup flag types.
        /// Each half of a pair is its own key and is looked up alone. If a resource set drops one
        /// key, that half falls back or returns null while its partner still shows normally.
        /// </summary>
        public static string BackupFlagTypeAllFlagsDescription {
            get {
                return ResourceManager.GetString("BackupFlagTypeAllFlagsDescription", resourceCulture);
            }
        }
        
        public static string BackupFlagTypeAllFlagsFriendlyName {
            get {
                return ResourceManager.GetString("BackupFlagTypeAllFlagsFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        /// This pair uses keys separate from BackupPoweredOnOnlyDescription and
        /// BackupPoweredOnOnlyFriendlyName further down. Editing the text of one pair in the
        /// resources leaves the other pair unchanged.
        /// </summary>
        public static string BackupFlagTypeBackupPoweredOnOnlyDescription {
            get {
                return ResourceManager.GetString("BackupFlagTypeBackupPoweredOnOnlyDescription", resourceCulture);
            }
        }
        
        public static string BackupFlagTypeBackupPoweredOnOnlyFriendlyName {
            get {
                return ResourceManager.GetString("BackupFlagTypeBackupPoweredOnOnlyFriendlyName", resourceCulture);
            }
        }
        
        public static string BackupFlagTypeCheckDestinationFreeSpaceDescription {
            get {
                return ResourceManager.GetString("BackupFlagTypeCheckDestinationFreeSpaceDescription", resourceCulture);
            }
        }
        
        public static string BackupFlagTypeCheckDestinationFreeSpaceFriendlyName {
            get {
                return ResourceManager.GetString("BackupFlagTypeCheckDestinationFreeSpaceFriendlyName", resourceCulture);
            }
        }
        
        public static string BackupFlagTypeEnableABMDescription {
            get {
                return ResourceManager.GetString("BackupFlagTypeEnableABMDescription", resourceCulture);
            }
        }
        
        public static string BackupFlagTypeEnableABMFriendlyName {
            get {
                return ResourceManager.GetString("BackupFlagTypeEnableABMFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        /// The guest quiescing FriendlyName is read here. Its Description partner is read through a
        /// differently spelled key further down, so the two entries do not share a common key stem.
        /// </summary>
        public static string BackupFlagTypeEnableGuestQuiescingFriendlyName {
            get {
                return ResourceManager.GetString("BackupFlagTypeEnableGuestQuiescingFriendlyName", resourceCulture);
            }
        }
        
        public static string BackupFlagTypeEnableVSSApplicationLevelQuiescingDescription {
            get {
                return ResourceManager.GetString("BackupFlagTypeEnableVSSApplicationLevelQuiescingDescription", resourceCulture);
            }
        }
        
        public static string BackupFlagTypeEnableVSSApplicationLevelQuiescingFriendlyName {
            get {
                return ResourceManager.GetString("BackupFlagTypeEnableVSSApplicationLevelQuiescingFriendlyName", resourceCulture);
            }
        }
        
        public static string BackupFlagTypeEnableVSSLogTruncationDescription {
            get {
                return ResourceManager.GetString("BackupFlagTypeEnableVSSLogTruncationDescription", resourceCulture);
            }
        }
        
        public static string BackupFlagTypeEnableVSSLogTruncationFriendlyName {
            get {
                return ResourceManager.GetString("BackupFlagTypeEnableVSSLogTruncationFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key reads "BackupFlagTyp" where the neighbouring keys read "BackupFlagType". The
        /// resource entry must carry exactly this spelling for the lookup to succeed, and a search
        /// of the resources for keys beginning "BackupFlagType" will not list it.
        /// </summary>
        public static string BackupFlagTypEnableGuestQuiescingDescription {
            get {
                return ResourceManager.GetString("BackupFlagTypEnableGuestQuiescingDescription", resourceCulture);
            }
        }
        
        /// <summary>
        /// The NoFlags pair returns text like every other pair. Nothing in these getters treats a
        /// "no flags" state specially; any choice between this text and the other flag texts is
        /// made by whoever reads the properties.
        /// </summary>
        public static string BackupFlagTypeNoFlagsDescription {
            get {
                return ResourceManager.GetString("BackupFlagTypeNoFlagsDescription", resourceCulture);
            }
        }
        
        public static string BackupFlagTypeNoFlagsFriendlyName {
            get {
                return ResourceManager.GetString("BackupFlagTypeNoFlagsFriendlyName", resourceCulture);
            }
        }
        
        public static string BackupFlagTypePerformNetworkBackupOnFailureDescription {
            get {
                return ResourceManager.GetString("BackupFlagTypePerformNetworkBackupOnFailureDescription", resourceCulture);
            }
        }
        
        public static string BackupFlagTypePerformNetworkBackupOnFailureFriendlyName {
            get {
                return ResourceManager.GetString("BackupFlagTypePerformNetworkBackupOnFailureFriendlyName", resourceCulture);
            }
        }
        
        public static string BackupFlagTypeUpdateNotesDescription {
            get {
                return ResourceManager.GetString("BackupFlagTypeUpdateNotesDescription", resourceCulture);
            }
        }
        
        public static string BackupFlagTypeUpdateNotesFriendlyName {
            get {
                return ResourceManager.GetString("BackupFlagTypeUpdateNotesFriendlyName", resourceCulture);
            }
        }
        
        public static string BackupFlagTypeUseCatalogingDescription {
            get {
                return ResourceManager.GetString("BackupFlagTypeUseCatalogingDescription", resourceCulture);
            }
        }
        
        public static string BackupFlagTypeUseCatalogingFriendlyName {
            get {
                return ResourceManager.GetString("BackupFlagTypeUseCatalogingFriendlyName", resourceCulture);
            }
        }
        
        public static string BackupFlagTypeUseCompressionDescription {
            get {
                return ResourceManager.GetString("BackupFlagTypeUseCompressionDescription", resourceCulture);
            }
        }
        
        public static string BackupFlagTypeUseCompressionFriendlyName {
            get {
                return ResourceManager.GetString("BackupFlagTypeUseCompressionFriendlyName", resourceCulture);
            }
        }
        
        public static string BackupFlagTypeUseFiberDescription {
            get {
                return ResourceManager.GetString("BackupFlagTypeUseFiberDescription", resourceCulture);
            }
        }
        
        public static string BackupFlagTypeUseFiberFriendlyName {
            get {
                return ResourceManager.GetString("BackupFlagTypeUseFiberFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Backupforinitiatedusing and BackupforinitiatedusingVDDK are independent keys; one never
        /// supplies text for the other. The getter does no substitution, so any placeholders in the
        /// stored text reach the caller unchanged, and filling them in is the caller's job.
        /// </summary>
        public static string Backupforinitiatedusing {
            get {
                return ResourceManager.GetString("Backupforinitiatedusing", resourceCulture);
            }
        }
        
        public static string BackupforinitiatedusingVDDK {
            get {
                return ResourceManager.GetString("BackupforinitiatedusingVDDK", resourceCulture);
            }
        }
        
        public static string BackupFriendlyName {
            get {
                return ResourceManager.GetString("BackupFriendlyName", resourceCulture);
            }
        }
        
        public static string BackupGroup {
            get {
                return ResourceManager.GetString("BackupGroup", resourceCulture);
            }
        }
        
        public static string BackupGroupAddDescription {
            get {
                return ResourceManager.GetString("BackupGroupAddDescription", resourceCulture);
            }
        }
        
        public static string BackupGroupAddTitle {
            get {
                return ResourceManager.GetString("BackupGroupAddTitle", resourceCulture);
            }
        }
        
        public static string BackupGroupEditDescription {
            get {
                return ResourceManager.GetString("BackupGroupEditDescription", resourceCulture);
            }
        }
        
        public static string BackupGroupEditTitle {
            get {
                return ResourceManager.GetString("BackupGroupEditTitle", resourceCulture);
            }
        }
        
        public static string BackupGroupInfo {
            get {
                return ResourceManager.GetString("BackupGroupInfo", resourceCulture);
            }
        }
        
        public static string BackupGroupName {
            get {
                return ResourceManager.GetString("BackupGroupName", resourceCulture);
            }
        }
        
        public static string BackupGroupNoJobs {
            get {
                return ResourceManager.GetString("BackupGroupNoJobs", resourceCulture);
            }
        }
        
        public static string BackupGroups {
            get {
                return ResourceManager.GetString("BackupGroups", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key is all lower case. ResourceManager matches keys case-sensitively unless
        /// IgnoreCase is set on the manager, so an entry spelled "BackupIsUsingVddk" would not be
        /// found and the getter would return null.
        /// </summary>
        public static string backupisusingvddk {
            get {
                return ResourceManager.GetString("backupisusingvddk", resourceCulture);
            }
        }
        
        public static string BackupJob {
            get {
                return ResourceManager.GetString("BackupJob", resourceCulture);
            }
        }
        
        public static string BackupJobAllPhysicalMachinesTasksFailed {
            get {
                return ResourceManager.GetString("BackupJobAllPhysicalMachinesTasksFailed", resourceCulture);
            }
        }
        
        public static string BackupJobAllTasksFailed {
            get {
                return ResourceManager.GetString("BackupJobAllTasksFailed", resourceCulture);
            }
        }
        
        public static string Backupjobcompletedbutfailed {
            get {
                return ResourceManager.GetString("Backupjobcompletedbutfailed", resourceCulture);
            }
        }
        
        public static string Backupjobcontainednophysicalmachines {
            get {
                return ResourceManager.GetString("Backupjobcontainednophysicalmachines", resourceCulture);
            }
        }
        
        public static string Backupjobcontainednovirtual {
            get {
                return ResourceManager.GetString("Backupjobcontainednovirtual", resourceCulture);
            }
        }
        
        public static string Backupjobfoundnophysicalmachines {
            get {
                return ResourceManager.GetString("Backupjobfoundnophysicalmachines", resourceCulture);
            }
        }
        
        public static string Backupjobfoundnovirtual {
            get {
                return ResourceManager.GetString("Backupjobfoundnovirtual", resourceCulture);
            }
        }
        
        public static string BackupJobPhysMachineIsNull {
            get {
                return ResourceManager.GetString("BackupJobPhysMachineIsNull", resourceCulture);
            }
        }
        
        public static string BackupJobSummaryReport {
            get {
                return ResourceManager.GetString("BackupJobSummaryReport", resourceCulture);
            }
        }
        
        public static string BackupJobVMsNull {
            get {
                return ResourceManager.GetString("BackupJobVMsNull", resourceCulture);
            }
        }
        
        /// <summary>
        /// No case conversion happens here. BackupLower returns exactly the text stored under
        /// "BackupLower" for the chosen culture.
        /// </summary>
        public static string BackupLower {
            get {
                return ResourceManager.GetString("BackupLower", resourceCulture);
            }
        }
        
        /// <summary>
        /// These keys are distinct from the BackupFlagTypeBackupPoweredOnOnly pair. A translator
        /// who fills in only one of the two pairs leaves the other pair returning fallback text.
        /// </summary>
        public static string BackupPoweredOnOnlyDescription {
            get {
                return ResourceManager.GetString("BackupPoweredOnOnlyDescription", resourceCulture);
            }
        }
        
        public static string BackupPoweredOnOnlyFriendlyName {
            get {
                return ResourceManager.GetString("BackupPoweredOnOnlyFriendlyName", resourceCulture);
            }
        }
        
        public static string Backuptaskforphysical {
            get {
                return ResourceManager.GetString("Backuptaskforphysical", resourceCulture);
            }
        }
        
        public static string BackuptaskforphysicalQueued {
            get {
                return ResourceManager.GetString("BackuptaskforphysicalQueued", resourceCulture);
            }
        }
        
        public static string Backuptaskforvirtual {
            get {
                return ResourceManager.GetString("Backuptaskforvirtual", resourceCulture);
            }
        }
        
        public static string BackuptaskforvirtualQueued {
            get {
                return ResourceManager.GetString("BackuptaskforvirtualQueued", resourceCulture);
            }
        }
        
        public static string BackupTaskReport {
            get {
                return ResourceManager.GetString("BackupTaskReport", resourceCulture);
            }
        }
        
        /// <summary>
        /// The getters in this run of backup task messages read one key each. No getter picks a
        /// message from the outcome of a task; which message applies is decided by the code that
        /// reads the property.
        /// </summary>
        public static string BackuptaskusingVALanfailed {
            get {
                return ResourceManager.GetString("BackuptaskusingVALanfailed", resourceCulture);
            }
        }
        
        public static string BackuptaskusingVAVDDKHotAdd {
            get {
                return ResourceManager.GetString("BackuptaskusingVAVDDKHotAdd", resourceCulture);
            }
        }
        
        public static string BackuptaskusingVDDKfailed {
            get {
                return ResourceManager.GetString("BackuptaskusingVDDKfailed", resourceCulture);
            }
        }
        
        public static string BackuptaskusingVDDKHot {
            get {
                return ResourceManager.GetString("BackuptaskusingVDDKHot", resourceCulture);
            }
        }
        
        public static string BackuptaskusingVDDKSAN {
            get {
                return ResourceManager.GetString("BackuptaskusingVDDKSAN", resourceCulture);
            }
        }
        
        public static string BackuptaskwillattemptHotAdd {
            get {
                return ResourceManager.GetString("BackuptaskwillattemptHotAdd", resourceCulture);
            }
        }
        
        public static string Backuptaskwillattemptto {
            get {
                return ResourceManager.GetString("Backuptaskwillattemptto", resourceCulture);
            }
        }
        
        public static string BackuptaskwillattemptVAHotAdd {
            get {
                return ResourceManager.GetString("BackuptaskwillattemptVAHotAdd", resourceCulture);
            }
        }
        
        public static string Backuptaskwillbeattempted {
            get {
                return ResourceManager.GetString("Backuptaskwillbeattempted", resourceCulture);
            }
        }
        
        public static string BackuptaskwillbeattemptedCOS {
            get {
                return ResourceManager.GetString("BackuptaskwillbeattemptedCOS", resourceCulture);
            }
        }
        
        public static string BackuptaskwillbeattemptedVALan {
            get {
                return ResourceManager.GetString("BackuptaskwillbeattemptedVALan", resourceCulture);
            }
        }
        
        /// <summary>
        /// Lookup is by whole key, with no prefix matching. "Backuptaskwillbere" and
        /// "Backuptaskwillbereattempted" are separate entries, and removing either one does not
        /// make the other stand in for it.
        /// </summary>
        public static string Backuptaskwillbere {
            get {
                return ResourceManager.GetString("Backuptaskwillbere", resourceCulture);
            }
        }
        
        public static string Backuptaskwillbereattempted {
            get {
                return ResourceManager.GetString("Backuptaskwillbereattempted", resourceCulture);
            }
        }
        
        public static string BackuptaskwillbereattemptedCOS {
            get {
                return ResourceManager.GetString("BackuptaskwillbereattemptedCOS", resourceCulture);
            }
        }
        
        public static string BackuptaskwillbereattemptedVAHotAdd {
            get {
                return ResourceManager.GetString("BackuptaskwillbereattemptedVAHotAdd", resourceCulture);
            }
        }
        
        public static string BackuptaskwillbereattemptedVALan {
            get {
                return ResourceManager.GetString("BackuptaskwillbereattemptedVALan", resourceCulture);
            }
        }
        
        public static string BackuptaskwillbereattemptedVDDKnetwork {
            get {
                return ResourceManager.GetString("BackuptaskwillbereattemptedVDDKnetwork", resourceCulture);
            }
        }
        
        public static string BackupTransportFailover {
            get {
                return ResourceManager.GetString("BackupTransportFailover", resourceCulture);
            }
        }
        
        public static string BackupType {
            get {
                return ResourceManager.GetString("BackupType", resourceCulture);
            }
        }
        
        public static string BackupWizard {
            get {
                return ResourceManager.GetString("BackupWizard", resourceCulture);
            }
        }
        
        /// <summary>
        /// BAmplockSizeKB is a key distinct from BlockSizeKB further down. Each resolves only to
        /// its own entry, and a missing entry returns null rather than borrowing the other's text.
        /// </summary>
        public static string BAmplockSizeKB {
            get {
                return ResourceManager.GetString("BAmplockSizeKB", resourceCulture);
            }
        }
        
        public static string BeginInfoPageInstall {
            get {
                return ResourceManager.GetString("BeginInfoPageInstall", resourceCulture);
            }
        }
        
        public static string BeginInfoPageUpgrade {
            get {
                return ResourceManager.GetString("BeginInfoPageUpgrade", resourceCulture);
            }
        }
        
        public static string Beginningbackuptaskfor {
            get {
                return ResourceManager.GetString("Beginningbackuptaskfor", resourceCulture);
            }
        }
        
        public static string Beginninginitializationofbackupinformation {
            get {
                return ResourceManager.GetString("Beginninginitializationofbackupinformation", resourceCulture);
            }
        }
        
        public static string Beginningrestoretaskfor {
            get {
                return ResourceManager.GetString("Beginningrestoretaskfor", resourceCulture);
            }
        }
        
        public static string Between {
            get {
                return ResourceManager.GetString("Between", resourceCulture);
            }
        }
        
        public static string BlockSizeKB {
            get {
                return ResourceManager.GetString("BlockSizeKB", resourceCulture);
            }
        }
        
        public static string Body {
            get {
                return ResourceManager.GetString("Body", resourceCulture);
            }
        }
        
        public static string BodyStyle {
            get {
                return ResourceManager.GetString("BodyStyle", resourceCulture);
            }
        }
        
        /// <summary>
        /// BroAmpwse and Browse are separate keys that are looked up independently, and neither
        /// falls back to the other.
        /// </summary>
        public static string BroAmpwse {
            get {
                return ResourceManager.GetString("BroAmpwse", resourceCulture);
            }
        }
        
        public static string Browse {
            get {
                return ResourceManager.GetString("Browse", resourceCulture);
            }
        }
        
        public static string BrowseForManifest {
            get {
                return ResourceManager.GetString("BrowseForManifest", resourceCulture);
            }
        }
        
        public static string BrowseForSavepoints {
            get {
                return ResourceManager.GetString("BrowseForSavepoints", resourceCulture);
            }
        }
        
        public static string BrowseforWindowsShareFilePars {
            get {
                return ResourceManager.GetString("BrowseforWindowsShareFilePars", resourceCulture);
            }
        }
        
        public static string BucketHasEmptiedSP {
            get {
                return ResourceManager.GetString("BucketHasEmptiedSP", resourceCulture);
            }
        }
        
        public static string BucketNotPersentS3 {
            get {
                return ResourceManager.GetString("BucketNotPersentS3", resourceCulture);
            }
        }
        
        public static string BugDescription {
            get {
                return ResourceManager.GetString("BugDescription", resourceCulture);
            }
        }
        
        public static string Built {
            get {
                return ResourceManager.GetString("Built", resourceCulture);
            }
        }
        
        public static string BulkEditHosts {
            get {
                return ResourceManager.GetString("BulkEditHosts", resourceCulture);
            }
        }
        
        public static string BytesRead {
            get {
                return ResourceManager.GetString("BytesRead", resourceCulture);
            }
        }
        
        public static string BytesWritten {
            get {
                return ResourceManager.GetString("BytesWritten", resourceCulture);
            }
        }
        
        public static string CalendarView {
            get {
                return ResourceManager.GetString("CalendarView", resourceCulture);
            }
        }
        
        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        public static string CancelDetectedCleaningupVM {
            get {
                return ResourceManager.GetString("CancelDetectedCleaningupVM", resourceCulture);
            }
        }
        
        public static string CancelDetectedExitingTask {
            get {
                return ResourceManager.GetString("CancelDetectedExitingTask", resourceCulture);
            }
        }
        
        /// <summary>
        /// Canceled, Canceling, Cancelingjob and CancelingTask differ only in suffix and case.
        /// Because matching is exact and case-sensitive by default, an entry named "CancelingJob"
        /// would not satisfy the "Cancelingjob" lookup.
        /// </summary>
        public static string Canceled {
            get {
                return ResourceManager.GetString("Canceled", resourceCulture);
            }
        }
        
        public static string CanceledTasks {
            get {
                return ResourceManager.GetString("CanceledTasks", resourceCulture);
            }
        }
        
        public static string Canceling {
            get {
                return ResourceManager.GetString("Canceling", resourceCulture);
            }
        }
        
        public static string Cancelingjob {
            get {
                return ResourceManager.GetString("Cancelingjob", resourceCulture);
            }
        }
        
        public static string CancelingTask {
            get {
                return ResourceManager.GetString("CancelingTask", resourceCulture);
            }
        }
        
        public static string Cancelingtaskpriortoit {
            get {
                return ResourceManager.GetString("Cancelingtaskpriortoit", resourceCulture);
            }
        }
        
        public static string CancelJobMessage {
            get {
                return ResourceManager.GetString("CancelJobMessage", resourceCulture);
            }
        }
        
        public static string CancelrequestreceivedCancelingreplication {
            get {
                return ResourceManager.GetString("CancelrequestreceivedCancelingreplication", resourceCulture);
            }
        }
        
        public static string CancelRunningTask {
            get {
                return ResourceManager.GetString("CancelRunningTask", resourceCulture);
            }
        }
        
        public static string CancelRunningTasks {
            get {
                return ResourceManager.GetString("CancelRunningTasks", resourceCulture);
            }
        }
        
        /// <summary>
        /// The "Cannot..." getters only fetch text. They do no checks and throw no errors of their
        /// own, so reading CannotAddHostAsVC has no effect beyond the resource lookup.
        /// </summary>
        public static string CannotAddHostAsVC {
            get {
                return ResourceManager.GetString("CannotAddHostAsVC", resourceCulture);
            }
        }
        
        public static string CannotAddPhysicalMachineRunningOn {
            get {
                return ResourceManager.GetString("CannotAddPhysicalMachineRunningOn", resourceCulture);
            }
        }
        
        public static string CannotAddRepo {
            get {
                return ResourceManager.GetString("CannotAddRepo", resourceCulture);
            }
        }
        
        public static string CannotBackupPhysicalMachine {
            get {
                return ResourceManager.GetString("CannotBackupPhysicalMachine", resourceCulture);
            }
        }
        
        public static string CannotBackupVM {
            get {
                return ResourceManager.GetString("CannotBackupVM", resourceCulture);
            }
        }
        
        public static string CannotConnecttoRestoreMachine {
            get {
                return ResourceManager.GetString("CannotConnecttoRestoreMachine", resourceCulture);
            }
        }
        
        public static string CannotCOntinueRestoreExistInRootFolder {
            get {
                return ResourceManager.GetString("CannotCOntinueRestoreExistInRootFolder", resourceCulture);
            }
        }
        
        public static string CannotContinueRestoreOrphanedStatus {
            get {
                return ResourceManager.GetString("CannotContinueRestoreOrphanedStatus", resourceCulture);
            }
        }
        
        public static string CannotCreateDir {
            get {
                return ResourceManager.GetString("CannotCreateDir", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is used exactly as written, underscore and spelling included. The resource entry
        /// must match it character for character, or the getter returns null.
        /// </summary>
        public static string CannotCreateRepo_existingNoExcrypt {
            get {
                return ResourceManager.GetString("CannotCreateRepo_existingNoExcrypt", resourceCulture);
            }
        }
        
        public static string CannotCreateRepo_passwordNotMacth {
            get {
                return ResourceManager.GetString("CannotCreateRepo_passwordNotMacth", resourceCulture);
            }
        }
        
        public static string CannotFindReplica {
            get {
                return ResourceManager.GetString("CannotFindReplica", resourceCulture);
            }
        }
        
        public static string CannotImportRepo {
            get {
                return ResourceManager.GetString("CannotImportRepo", resourceCulture);
            }
        }
        
        public static string CannotLicenseThisMachineNoPhysicalBackup {
            get {
                return ResourceManager.GetString("CannotLicenseThisMachineNoPhysicalBackup", resourceCulture);
            }
        }
        
        public static string CannotLoadFile {
            get {
                return ResourceManager.GetString("CannotLoadFile", resourceCulture);
            }
        }
        
        public static string CannotPrintReport {
            get {
                return ResourceManager.GetString("CannotPrintReport", resourceCulture);
            }
        }
        
        /// <summary>
        /// Digits in the key are plain characters to ResourceManager and carry no meaning in the
        /// lookup.
        /// </summary>
        public static string CannotRestoreVesion7ToEsx3 {
            get {
                return ResourceManager.GetString("CannotRestoreVesion7ToEsx3", resourceCulture);
            }
        }
        
        public static string CannotRetrieveDiskInfo {
            get {
                return ResourceManager.GetString("CannotRetrieveDiskInfo", resourceCulture);
            }
        }
        
        public static string CannotRetrieveTemplateVersionIDError {
            get {
                return ResourceManager.GetString("CannotRetrieveTemplateVersionIDError", resourceCulture);
            }
        }
        
        public static string CannotSaveFile {
            get {
                return ResourceManager.GetString("CannotSaveFile", resourceCulture);
            }
        }
        
        public static string CannotSaveTheReport {
            get {
                return ResourceManager.GetString("CannotSaveTheReport", resourceCulture);
            }
        }
        
        public static string CannotSetUpThePage {
            get {
                return ResourceManager.GetString("CannotSetUpThePage", resourceCulture);
            }
        }
        
        public static string CannotSkipAllDisks {
            get {
                return ResourceManager.GetString("CannotSkipAllDisks", resourceCulture);
            }
        }
        
        public static string CapacityKB {
            get {
                return ResourceManager.GetString("CapacityKB", resourceCulture);
            }
        }
        
        public static string Catalog {
            get {
                return ResourceManager.GetString("Catalog", resourceCulture);
            }
        }
        
        /// <summary>
        /// The "Catalog_" prefix means nothing to ResourceManager. Each of these keys is a flat
        /// name in the same table, so the group cannot be enumerated or replaced as a unit through
        /// these getters.
        /// </summary>
        public static string Catalog_Aborted {
            get {
                return ResourceManager.GetString("Catalog_Aborted", resourceCulture);
            }
        }
        
        public static string Catalog_Activated {
            get {
                return ResourceManager.GetString("Catalog_Activated", resourceCulture);
            }
        }
        
        public static string Catalog_ActivationFailed {
            get {
                return ResourceManager.GetString("Catalog_ActivationFailed", resourceCulture);
            }
        }
        
        public static string Catalog_ArgumentException {
            get {
                return ResourceManager.GetString("Catalog_ArgumentException", resourceCulture);
            }
        }
        
        public static string Catalog_Begin {
            get {
                return ResourceManager.GetString("Catalog_Begin", resourceCulture);
            }
        }
        
        public static string Catalog_Canceled {
            get {
                return ResourceManager.GetString("Catalog_Canceled", resourceCulture);
            }
        }
        
        public static string Catalog_CanceledAborted {
            get {
                return ResourceManager.GetString("Catalog_CanceledAborted", resourceCulture);
            }
        }
        
        public static string Catalog_DataSaveFailed {
            get {
                return ResourceManager.GetString("Catalog_DataSaveFailed", resourceCulture);
            }
        }
        
        public static string Catalog_DataSaveSuccess {
            get {
                return ResourceManager.GetString("Catalog_DataSaveSuccess", resourceCulture);
            }
        }
        
        public static string Catalog_DeleteFailed {
            get {
                return ResourceManager.GetString("Catalog_DeleteFailed", resourceCulture);
            }
        }
        
        public static string Catalog_DeleteSuccess {
            get {
                return ResourceManager.GetString("Catalog_DeleteSuccess", resourceCulture);
            }
        }
        
        public static string Catalog_DiskSkipped {
            get {
                return ResourceManager.GetString("Catalog_DiskSkipped", resourceCulture);
            }
        }
        
        public static string Catalog_DiskSkippedIndependant {
            get {
                return ResourceManager.GetString("Catalog_DiskSkippedIndependant", resourceCulture);
            }
        }
        
        public static string Catalog_DriveLetterLockFailed {
            get {
                return ResourceManager.GetString("Catalog_DriveLetterLockFailed", resourceCulture);
            }
        }
        
        public static string Catalog_FailOver {
            get {
                return ResourceManager.GetString("Catalog_FailOver", resourceCulture);
            }
        }
        
        /// <summary>
        /// Catalog_NoResults and CatalogSearchNoResults are different keys and can hold different
        /// text. Code that wants identical wording on both paths depends on the two resource
        /// entries being kept the same by hand.
        /// </summary>
        public static string Catalog_NoResults {
            get {
                return ResourceManager.GetString("Catalog_NoResults", resourceCulture);
            }
        }
        
        public static string Catalog_NotSupported {
            get {
                return ResourceManager.GetString("Catalog_NotSupported", resourceCulture);
            }
        }
        
        public static string Catalog_SaveFailedWithNoResults {
            get {
                return ResourceManager.GetString("Catalog_SaveFailedWithNoResults", resourceCulture);
            }
        }
        
        public static string Catalog_SaveFailedWithReason {
            get {
                return ResourceManager.GetString("Catalog_SaveFailedWithReason", resourceCulture);
            }
        }
        
        /// <summary>
        /// Catalog_TimedOutAborted and Catalog_TimedOutOrAborted are looked up separately. A
        /// culture that supplies only one of them leaves the other on its fallback text.
        /// </summary>
        public static string Catalog_TimedOutAborted {
            get {
                return ResourceManager.GetString("Catalog_TimedOutAborted", resourceCulture);
            }
        }
        
        public static string Catalog_TimedOutOrAborted {
            get {
                return ResourceManager.GetString("Catalog_TimedOutOrAborted", resourceCulture);
            }
        }
        
        public static string CatalogBackupStartTime {
            get {
                return ResourceManager.GetString("CatalogBackupStartTime", resourceCulture);
            }
        }
        
        /// <summary>
        /// Nothing here formats the text, even though the key ends in Format. If the entry is
        /// missing, the null result passed to String.Format as the format string raises
        /// ArgumentNullException in the caller.
        /// </summary>
        public static string CatalogDeletionFailedForVMsFormat {
            get {
                return ResourceManager.GetString("CatalogDeletionFailedForVMsFormat", resourceCulture);
            }
        }
        
        public static string CatalogingMustBeEnabled {
            get {
                return ResourceManager.GetString("CatalogingMustBeEnabled", resourceCulture);
            }
        }
        
        public static string CatalogLocation {
            get {
                return ResourceManager.GetString("CatalogLocation", resourceCulture);
            }
        }
        
        public static string CatalogMachine {
            get {
                return ResourceManager.GetString("CatalogMachine", resourceCulture);
            }
        }
        
        public static string CatalogMatch {
            get {
                return ResourceManager.GetString("CatalogMatch", resourceCulture);
            }
        }
        
        public static string CatalogModified {
            get {
                return ResourceManager.GetString("CatalogModified", resourceCulture);
            }
        }
        
        public static string CatalogRepo {
            get {
                return ResourceManager.GetString("CatalogRepo", resourceCulture);
            }
        }
        
        public static string CatalogSearch {
            get {
                return ResourceManager.GetString("CatalogSearch", resourceCulture);
            }
        }
        
        public static string CatalogSearchBrowse {
            get {
                return ResourceManager.GetString("CatalogSearchBrowse", resourceCulture);
            }
        }
        
        public static string CatalogSearchCriteria {
            get {
                return ResourceManager.GetString("CatalogSearchCriteria", resourceCulture);
            }
        }
        
        public static string CatalogSearchDescription {
            get {
                return ResourceManager.GetString("CatalogSearchDescription", resourceCulture);
            }
        }
        
        public static string CatalogSearchNoResults {
            get {
                return ResourceManager.GetString("CatalogSearchNoResults", resourceCulture);
            }
        }
        
        public static string CatalogSearchSupportsWildChard {
            get {
                return ResourceManager.GetString("CatalogSearchSupportsWildChard", resourceCulture);
            }
        }
        
        public static string CatalogService {
            get {
                return ResourceManager.GetString("CatalogService", resourceCulture);
            }
        }
        
        public static string CatalogServiceStatus {
            get {
                return ResourceManager.GetString("CatalogServiceStatus", resourceCulture);
            }
        }
        
        public static string CatalogSize {
            get {
                return ResourceManager.GetString("CatalogSize", resourceCulture);
            }
        }
        
        /// <summary>
        /// CBT and changeblock are short keys, and changeblock is lower case, which matters under
        /// the default case-sensitive matching.
        /// </summary>
        public static string CBT {
            get {
                return ResourceManager.GetString("CBT", resourceCulture);
            }
        }
        
        public static string changeblock {
            get {
                return ResourceManager.GetString("changeblock", resourceCulture);
            }
        }
        
        public static string ChangeBlockTrackingnotenabled {
            get {
                return ResourceManager.GetString("ChangeBlockTrackingnotenabled", resourceCulture);
            }
        }
        
        public static string ChangesToTheCurrentPageHaveNotBeenSaved {
            get {
                return ResourceManager.GetString("ChangesToTheCurrentPageHaveNotBeenSaved", resourceCulture);
            }
        }
        
        public static string ChangeTracking {
            get {
                return ResourceManager.GetString("ChangeTracking", resourceCulture);
            }
        }
        
        public static string ChangingAgentServicePort {
            get {
                return ResourceManager.GetString("ChangingAgentServicePort", resourceCulture);
            }
        }
        
        public static string CheckCredentials {
            get {
                return ResourceManager.GetString("CheckCredentials", resourceCulture);
            }
        }
        
        /// <summary>
        /// CheckDestinationFreeSpace, CheckDestinationFreeSpaceDescription and
        /// CheckDestinationFreeSpaceFriendlyName are three keys, separate from the
        /// BackupFlagTypeCheckDestinationFreeSpace pair above. Updating the wording in one set does
        /// not carry over to the others.
        /// </summary>
        public static string CheckDestinationFreeSpace {
            get {
                return ResourceManager.GetString("CheckDestinationFreeSpace", resourceCulture);
            }
        }
        
        public static string CheckDestinationFreeSpaceDescription {
            get {
                return ResourceManager.GetString("CheckDestinationFreeSpaceDescription", resourceCulture);
            }
        }
        
        public static string CheckDestinationFreeSpaceFriendlyName {
            get {
                return ResourceManager.GetString("CheckDestinationFreeSpaceFriendlyName", resourceCulture);
            }
        }
        
        public static string CheckingManifest {
            get {
                return ResourceManager.GetString("CheckingManifest", resourceCulture);
            }
        }
        
        public static string CheckingMinimumSpace {
            get {
                return ResourceManager.GetString("CheckingMinimumSpace", resourceCulture);
            }
        }
        
        public static string CheckingThisOption {
            get {
                return ResourceManager.GetString("CheckingThisOption", resourceCulture);
            }
        }
        
        public static string CheckTargetDirectoryPath {
            get {
                return ResourceManager.GetString("CheckTargetDirectoryPath", resourceCulture);
            }
        }
        
        public static string Checkthemanualforcompatibility {
            get {
                return ResourceManager.GetString("Checkthemanualforcompatibility", resourceCulture);
            }
        }
        
        /// <summary>
        /// This getter follows the same pattern as all the others. It gives the entry for the
        /// current culture, falls back to parent cultures and then the neutral resources, and
        /// returns null if no set holds "CIFSDescription".
        /// </summary>
        public static string CIFSDescription {
            get {
                return ResourceManager.GetString("CIFSDescription", resourceCulture);
            }
        }
    }
}
