/*
 * Exposes localized user-interface text as static, get-only string properties of the partial class
 * ixleVanCommonStrings. Each getter passes a fixed key, spelled exactly like the property name, to
 * ResourceManager.GetString along with resourceCulture, and returns the result unchanged. These
 * two members of the same partial class are the only shared state, so the value of resourceCulture
 * at the moment of a read decides which culture's entry is requested. The getters do not cache,
 * check or format anything, so missing entries and any text substitution are left to the callers.
 */
namespace Zalvitec.ixleVan.Localization.Properties {
    using System;
    
    
    public partial class ixleVanCommonStrings {
        
        /// <summary>
        /// The key is a plain string literal, so the compiler cannot check it against the resource
        /// entries. A mismatch shows up only at run time, as a failed lookup. Renaming the property
        /// with a refactoring tool leaves the literal unchanged, and renaming a resource entry
        /// needs the literal edited to match. Every property below follows this same rule.
        /// </summary>
        public static string PublicationViewDescription {
            // Only a getter is defined, so callers cannot assign new text through this property.
            // Changing what it returns means changing the resource entry for its key, either in
            // the neutral resources or in a culture-specific set.
            get {
                // resourceCulture is read on every call rather than captured once. If code assigns
                // it between two reads of this property, the two reads can ask for two different
                // cultures and return different text.
                return ResourceManager.GetString("PublicationViewDescription", resourceCulture);
            }
        }
        
        /// <summary>
        /// Nothing is cached here, so each access performs a new lookup. Code that reads the same
        /// property many times in a tight loop can read it once into a local; the value cannot
        /// change as long as resourceCulture and the resource data stay the same.
        /// </summary>
        public static string Quantifier {
            get {
                // The result of GetString is returned as it is, with no null check and no default
                // text. A caller that concatenates or measures this value has to cope with
                // whatever the lookup yields for a key that has no entry.
                return ResourceManager.GetString("Quantifier", resourceCulture);
            }
        }
        
        /// <summary>
        /// Works like the properties above: one lookup per read, with the key
        /// "QueryingVMInformation" and the current resourceCulture. Any wording or punctuation in
        /// the returned text comes entirely from the resource entry.
        /// </summary>
        public static string QueryingVMInformation {
            get {
                return ResourceManager.GetString("QueryingVMInformation", resourceCulture);
            }
        }
        
        /// <summary>
        /// Even a single punctuation mark goes through the resource lookup instead of being a
        /// character constant. This lets a culture-specific entry supply a different mark, so call
        /// sites should use this property rather than a hard-coded character if they want localized
        /// output.
        /// </summary>
        public static string QuestionMark {
            get {
                return ResourceManager.GetString("QuestionMark", resourceCulture);
            }
        }
        
        public static string QuestSoftwarewebsite {
            get {
                return ResourceManager.GetString("QuestSoftwarewebsite", resourceCulture);
            }
        }

        /// <summary>
        /// The key keeps the casing it has here, with a lower-case "c". If it is renamed to match
        /// its neighbours' capitalization, the literal and the resource entry have to change
        /// together, or the lookup will miss.
        /// </summary>
        public static string Queuecontents {
            get {
                return ResourceManager.GetString("Queuecontents", resourceCulture);
            }
        }
        
        /// <summary>
        /// Queued, QueuedTasks, QueuedTasksDescription and QueuedTasksFriendlyName are four
        /// independent keys. Nothing connects them in code, so editing the text of one leaves the
        /// others as they are.
        /// </summary>
        public static string Queued {
            get {
                return ResourceManager.GetString("Queued", resourceCulture);
            }
        }
        
        public static string QueuedTasks {
            get {
                return ResourceManager.GetString("QueuedTasks", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Description and FriendlyName keys for the same subject are looked up separately,
        /// with no fallback between them. If one entry is missing, the other is still returned as
        /// normal.
        /// </summary>
        public static string QueuedTasksDescription {
            get {
                return ResourceManager.GetString("QueuedTasksDescription", resourceCulture);
            }
        }
        
        public static string QueuedTasksFriendlyName {
            get {
                return ResourceManager.GetString("QueuedTasksFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Single-word labels like this one are looked up the same way as long sentences. No length
        /// limit or trimming is applied, so layout code that shows the text decides how to handle a
        /// long translation.
        /// </summary>
        public static string Quiesce {
            get {
                return ResourceManager.GetString("Quiesce", resourceCulture);
            }
        }

        /// <summary>
        /// Range and RangeOfRecurrence are separate entries, even though one name starts with the
        /// other. The lookup matches the whole key, so requesting "Range" never returns the
        /// RangeOfRecurrence text.
        /// </summary>
        public static string Range {
            get {
                return ResourceManager.GetString("Range", resourceCulture);
            }
        }
        
        public static string RangeOfRecurrence {
            get {
                return ResourceManager.GetString("RangeOfRecurrence", resourceCulture);
            }
        }
        
        /// <summary>
        /// The getter supplies only the text of a progress-style message. It does not read any file
        /// or carry any state about one; whatever operation shows this message does that work.
        /// </summary>
        public static string ReadingGlobalManifestFile {
            get {
                return ResourceManager.GetString("ReadingGlobalManifestFile", resourceCulture);
            }
        }
        
        /// <summary>
        /// ReadOnlyParenth is an ordinary key like the rest. Any brackets or spacing in the
        /// displayed text come from the stored entry, not from code here, so callers should not add
        /// their own around it unless the entry leaves them out.
        /// </summary>
        public static string ReadOnlyParenth {
            get {
                return ResourceManager.GetString("ReadOnlyParenth", resourceCulture);
            }
        }
        
        /// <summary>
        /// ReadsMBPerSecond and ReadsPerSecond return label text only. No number is computed or
        /// converted in these getters; any rate shown next to the label comes from the caller.
        /// </summary>
        public static string ReadsMBPerSecond {
            get {
                return ResourceManager.GetString("ReadsMBPerSecond", resourceCulture);
            }
        }
        
        public static string ReadsPerSecond {
            get {
                return ResourceManager.GetString("ReadsPerSecond", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key "ReAmpcurEvery" is used exactly as it stands. Lookup needs the literal and the
        /// resource entry to agree character for character, so it should not be respelled in one
        /// place only.
        /// </summary>
        public static string ReAmpcurEvery {
            get {
                return ResourceManager.GetString("ReAmpcurEvery", resourceCulture);
            }
        }
        
        public static string RecentJobs {
            get {
                return ResourceManager.GetString("RecentJobs", resourceCulture);
            }
        }

        /// <summary>
        /// The underscore is part of the key, so "Recurrence_Title" and "RecurrenceTitle" would be
        /// different entries. The same applies to every underscored name further down.
        /// </summary>
        public static string Recurrence_Title {
            get {
                return ResourceManager.GetString("Recurrence_Title", resourceCulture);
            }
        }
        
        /// <summary>
        /// The _Title and _TitleDesc keys form a pair for the same subject, but each is fetched on
        /// its own. A culture set that translates only one of them returns each as its own entry
        /// resolves.
        /// </summary>
        public static string Recurrence_TitleDesc {
            get {
                return ResourceManager.GetString("Recurrence_TitleDesc", resourceCulture);
            }
        }
        
        /// <summary>
        /// Despite the word "Warning" in the name, this getter only returns text. It does not
        /// raise, log or show anything; the caller decides how the string is presented.
        /// </summary>
        public static string RecurrenceDialogWarning {
            get {
                return ResourceManager.GetString("RecurrenceDialogWarning", resourceCulture);
            }
        }
        
        public static string RecurrencePattern {
            get {
                return ResourceManager.GetString("RecurrencePattern", resourceCulture);
            }
        }
        
        /// <summary>
        /// RecurrenceSchedule and the four RecurrenceSchedule-prefixed properties after it are five
        /// separate keys. Adding another member to this family means adding both a property with a
        /// matching literal and a resource entry under the same name.
        /// </summary>
        public static string RecurrenceSchedule {
            get {
                return ResourceManager.GetString("RecurrenceSchedule", resourceCulture);
            }
        }
        
        public static string RecurrenceScheduleCheckBoxText {
            get {
                return ResourceManager.GetString("RecurrenceScheduleCheckBoxText", resourceCulture);
            }
        }
        
        public static string RecurrenceScheduleDescription {
            get {
                return ResourceManager.GetString("RecurrenceScheduleDescription", resourceCulture);
            }
        }
        
        public static string RecurrenceScheduleName {
            get {
                return ResourceManager.GetString("RecurrenceScheduleName", resourceCulture);
            }
        }
        
        /// <summary>
        /// The value is returned exactly as stored. If the entry holds formatting markers, they
        /// reach the caller unfilled, because no string.Format or similar call is made here.
        /// </summary>
        public static string RecurrenceScheduleOnDemandPrompt {
            get {
                return ResourceManager.GetString("RecurrenceScheduleOnDemandPrompt", resourceCulture);
            }
        }
        
        /// <summary>
        /// Refresh, RefreshingInventoryDots, RefreshInventory, RefreshRepoDescription and
        /// RefreshRepoSavepoints each trigger their own lookup. Calling one getter never loads or
        /// touches the others.
        /// </summary>
        public static string Refresh {
            get {
                return ResourceManager.GetString("Refresh", resourceCulture);
            }
        }
        
        /// <summary>
        /// Any trailing dots that the name suggests would come only from the stored text; the
        /// getter appends nothing. Code that animates or trims such a message works on the returned
        /// string.
        /// </summary>
        public static string RefreshingInventoryDots {
            get {
                return ResourceManager.GetString("RefreshingInventoryDots", resourceCulture);
            }
        }
        
        public static string RefreshInventory {
            get {
                return ResourceManager.GetString("RefreshInventory", resourceCulture);
            }
        }
        
        public static string RefreshRepoDescription {
            get {
                return ResourceManager.GetString("RefreshRepoDescription", resourceCulture);
            }
        }
        
        public static string RefreshRepoSavepoints {
            get {
                return ResourceManager.GetString("RefreshRepoSavepoints", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reading this property has no side effect beyond the resource lookup. It returns a label
        /// and starts no operation, so it can be read freely, for example while building menus.
        /// </summary>
        public static string ReInstallAgent {
            get {
                return ResourceManager.GetString("ReInstallAgent", resourceCulture);
            }
        }
        
        /// <summary>
        /// RemainingCPULicenses and RemainingDays return text only. The counts they may sit beside
        /// are worked out and formatted elsewhere, and nothing here checks for zero or negative
        /// values.
        /// </summary>
        public static string RemainingCPULicenses {
            get {
                return ResourceManager.GetString("RemainingCPULicenses", resourceCulture);
            }
        }
        
        public static string RemainingDays {
            get {
                return ResourceManager.GetString("RemainingDays", resourceCulture);
            }
        }
        
        /// <summary>
        /// RemovalReason is fetched with the same culture rule as every other property here. The
        /// text reflects resourceCulture at the instant of the read, not at the time the reason was
        /// recorded.
        /// </summary>
        public static string RemovalReason {
            get {
                return ResourceManager.GetString("RemovalReason", resourceCulture);
            }
        }
        
        /// <summary>
        /// Remove is the plainest of the many Remove-prefixed keys that follow. Each longer name is
        /// a distinct entry, so changing the text of Remove does not change RemoveBackupGroup,
        /// RemoveCatalog or any other.
        /// </summary>
        public static string Remove {
            get {
                return ResourceManager.GetString("Remove", resourceCulture);
            }
        }
        
        public static string RemoveBackupGroup {
            get {
                return ResourceManager.GetString("RemoveBackupGroup", resourceCulture);
            }
        }
        
        public static string RemoveCatalog {
            get {
                return ResourceManager.GetString("RemoveCatalog", resourceCulture);
            }
        }
        
        /// <summary>
        /// RemoveConnectionBackupGroup and RemoveConnectionCredentials share a prefix but have no
        /// shared text. The lookup is by full key, with no prefix matching or fallback to a shorter
        /// name.
        /// </summary>
        public static string RemoveConnectionBackupGroup {
            get {
                return ResourceManager.GetString("RemoveConnectionBackupGroup", resourceCulture);
            }
        }
        
        public static string RemoveConnectionCredentials {
            get {
                return ResourceManager.GetString("RemoveConnectionCredentials", resourceCulture);
            }
        }
        
        /// <summary>
        /// RemoveConnectionCredentialsJobVA and RemoveConnectionCredentialsVA are two keys that
        /// differ only by "Job". A caller has to choose the right property, because neither getter
        /// falls back to the other when its entry is missing.
        /// </summary>
        public static string RemoveConnectionCredentialsJobVA {
            get {
                return ResourceManager.GetString("RemoveConnectionCredentialsJobVA", resourceCulture);
            }
        }
        
        public static string RemoveConnectionCredentialsVA {
            get {
                return ResourceManager.GetString("RemoveConnectionCredentialsVA", resourceCulture);
            }
        }
        
        /// <summary>
        /// The getter returns message text for a failure but does not represent one. There is no
        /// exception, status code or count here, so any details the message needs are combined with
        /// it by the caller.
        /// </summary>
        public static string RemoveConnectionsFailed {
            get {
                return ResourceManager.GetString("RemoveConnectionsFailed", resourceCulture);
            }
        }
        
        public static string RemoveCredentials {
            get {
                return ResourceManager.GetString("RemoveCredentials", resourceCulture);
            }
        }
        
        /// <summary>
        /// RemovedKey differs from the Remove-prefixed names only by the letter "d". Because keys
        /// are compared in full, it is its own entry and cannot be confused with another key at run
        /// time.
        /// </summary>
        public static string RemovedKey {
            get {
                return ResourceManager.GetString("RemovedKey", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key ends with "BE" and is used as it stands. As with every property here, the
        /// literal and the entry name must stay identical for the lookup to succeed.
        /// </summary>
        public static string RemovedOrExpiredRecurrenceBE {
            get {
                return ResourceManager.GetString("RemovedOrExpiredRecurrenceBE", resourceCulture);
            }
        }
        
        /// <summary>
        /// RemoveFail and RemoveConnectionsFailed are two different keys, one ending "Fail" and the
        /// other "Failed". Code that reports failures has to reference the exact property it means.
        /// </summary>
        public static string RemoveFail {
            get {
                return ResourceManager.GetString("RemoveFail", resourceCulture);
            }
        }
        
        public static string RemoveFromInventory {
            get {
                return ResourceManager.GetString("RemoveFromInventory", resourceCulture);
            }
        }
        
        public static string RemoveNetworkConnection {
            get {
                return ResourceManager.GetString("RemoveNetworkConnection", resourceCulture);
            }
        }
        
        public static string RemovePhysicalMachineCredentials {
            get {
                return ResourceManager.GetString("RemovePhysicalMachineCredentials", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is a long key, and the compiler cannot check it against the resources. A
        /// single-character typo in either the literal or the resource entry would surface only
        /// when this property is read and the lookup misses.
        /// </summary>
        public static string RemoveReplicationSnapshotFailed {
            get {
                return ResourceManager.GetString("RemoveReplicationSnapshotFailed", resourceCulture);
            }
        }
        
        /// <summary>
        /// RemoveRepo, RemoveRepoDeleteAllSavepoints, RemoveRepoDescription and RemoveRepoWarning
        /// are four separate entries. They can be translated independently, and no code here keeps
        /// their wording consistent.
        /// </summary>
        public static string RemoveRepo {
            get {
                return ResourceManager.GetString("RemoveRepo", resourceCulture);
            }
        }
        
        public static string RemoveRepoDeleteAllSavepoints {
            get {
                return ResourceManager.GetString("RemoveRepoDeleteAllSavepoints", resourceCulture);
            }
        }
        
        public static string RemoveRepoDescription {
            get {
                return ResourceManager.GetString("RemoveRepoDescription", resourceCulture);
            }
        }
        
        public static string RemoveRepoWarning {
            get {
                return ResourceManager.GetString("RemoveRepoWarning", resourceCulture);
            }
        }
        
        /// <summary>
        /// As with the other Dots-suffixed keys, the getter adds no punctuation. What the user sees
        /// is exactly the stored text for the active culture.
        /// </summary>
        public static string RemoveSavepointsDots {
            get {
                return ResourceManager.GetString("RemoveSavepointsDots", resourceCulture);
            }
        }
        
        public static string RemoveScheduleRemoving {
            get {
                return ResourceManager.GetString("RemoveScheduleRemoving", resourceCulture);
            }
        }
        
        /// <summary>
        /// RemoveVA and RemoveVAConfig are separate keys. The shorter one is not used as a fallback
        /// for the longer one.
        /// </summary>
        public static string RemoveVA {
            get {
                return ResourceManager.GetString("RemoveVA", resourceCulture);
            }
        }
        
        public static string RemoveVAConfig {
            get {
                return ResourceManager.GetString("RemoveVAConfig", resourceCulture);
            }
        }
        
        public static string RemoveVirtualCenter {
            get {
                return ResourceManager.GetString("RemoveVirtualCenter", resourceCulture);
            }
        }
        
        /// <summary>
        /// Progress text such as this is fetched afresh on each read. If the culture changes while
        /// an operation is running, later reads of the same property return the new culture's text.
        /// </summary>
        public static string RemovingRepository {
            get {
                return ResourceManager.GetString("RemovingRepository", resourceCulture);
            }
        }
        
        public static string RenameFolder {
            get {
                return ResourceManager.GetString("RenameFolder", resourceCulture);
            }
        }
        
        /// <summary>
        /// Replicate starts the largest group of related keys in this class. Every property in the
        /// group follows the same one-line lookup, so changing the pattern for one of them, for
        /// example by adding a cache, does not affect the rest.
        /// </summary>
        public static string Replicate {
            get {
                return ResourceManager.GetString("Replicate", resourceCulture);
            }
        }

        public static string ReplicateIndependentDisks {
            get {
                return ResourceManager.GetString("ReplicateIndependentDisks", resourceCulture);
            }
        }
        
        public static string ReplicateJob {
            get {
                return ResourceManager.GetString("ReplicateJob", resourceCulture);
            }
        }
        
        public static string ReplicateJobSummaryReport {
            get {
                return ResourceManager.GetString("ReplicateJobSummaryReport", resourceCulture);
            }
        }
        
        /// <summary>
        /// ReplicatePoweredOnOnly, together with its Description and FriendlyName variants, is a
        /// different set of keys from the ReplicationFlagTypeReplicatePoweredOnOnly pair further
        /// down. Editing one set does not update the other.
        /// </summary>
        public static string ReplicatePoweredOnOnly {
            get {
                return ResourceManager.GetString("ReplicatePoweredOnOnly", resourceCulture);
            }
        }
        
        public static string ReplicatePoweredOnOnlyDescription {
            get {
                return ResourceManager.GetString("ReplicatePoweredOnOnlyDescription", resourceCulture);
            }
        }
        
        public static string ReplicatePoweredOnOnlyFriendlyName {
            get {
                return ResourceManager.GetString("ReplicatePoweredOnOnlyFriendlyName", resourceCulture);
            }
        }


        /// <summary>
        /// ReplicateTaskReport is looked up the same way as the other report labels. Nothing here
        /// builds a report; the property supplies only the title text.
        /// </summary>
        public static string ReplicateTaskReport {
            get {
                return ResourceManager.GetString("ReplicateTaskReport", resourceCulture);
            }
        }
        
        public static string Replication {
            get {
                return ResourceManager.GetString("Replication", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Ask, Button and Confirm keys for failback, failover, test failover and resume come
        /// in related groups. Each group member is a separate entry, so a dialog that uses an Ask
        /// prompt together with a Button label reads two properties and gets two independent
        /// lookups.
        /// </summary>
        public static string ReplicationAskToConfirmFailback {
            get {
                return ResourceManager.GetString("ReplicationAskToConfirmFailback", resourceCulture);
            }
        }
        
        public static string ReplicationAskToConfirmFailover {
            get {
                return ResourceManager.GetString("ReplicationAskToConfirmFailover", resourceCulture);
            }
        }
        
        public static string ReplicationAskToResumeTestFailover {
            get {
                return ResourceManager.GetString("ReplicationAskToResumeTestFailover", resourceCulture);
            }
        }
        
        public static string ReplicationAskToSyncBeforeFailback {
            get {
                return ResourceManager.GetString("ReplicationAskToSyncBeforeFailback", resourceCulture);
            }
        }
        
        public static string ReplicationAskToSyncBeforeFailover {
            get {
                return ResourceManager.GetString("ReplicationAskToSyncBeforeFailover", resourceCulture);
            }
        }
        
        public static string ReplicationAskToTestFailover {
            get {
                return ResourceManager.GetString("ReplicationAskToTestFailover", resourceCulture);
            }
        }
        
        public static string ReplicationButtonFailback {
            get {
                return ResourceManager.GetString("ReplicationButtonFailback", resourceCulture);
            }
        }
        
        public static string ReplicationButtonFailover {
            get {
                return ResourceManager.GetString("ReplicationButtonFailover", resourceCulture);
            }
        }
        
        public static string ReplicationButtonResumeTestFailover {
            get {
                return ResourceManager.GetString("ReplicationButtonResumeTestFailover", resourceCulture);
            }
        }
        
        public static string ReplicationButtonTestFailover {
            get {
                return ResourceManager.GetString("ReplicationButtonTestFailover", resourceCulture);
            }
        }
        
        /// <summary>
        /// The trailing "0" is part of the key and must be kept in both the literal and the
        /// resource entry. The getter returns the stored text without filling in any value.
        /// </summary>
        public static string Replicationcompleteusingtransport0 {
            get {
                return ResourceManager.GetString("Replicationcompleteusingtransport0", resourceCulture);
            }
        }
        
        /// <summary>
        /// ReplicationConfirmFailback returns only text. Whether anything is confirmed depends on
        /// the code that shows this text and reads the user's answer.
        /// </summary>
        public static string ReplicationConfirmFailback {
            get {
                return ResourceManager.GetString("ReplicationConfirmFailback", resourceCulture);
            }
        }
        
        public static string ReplicationConfirmFailover {
            get {
                return ResourceManager.GetString("ReplicationConfirmFailover", resourceCulture);
            }
        }
        
        public static string ReplicationConfirmResumeTestFailover {
            get {
                return ResourceManager.GetString("ReplicationConfirmResumeTestFailover", resourceCulture);
            }
        }
        
        public static string ReplicationConfirmSync {
            get {
                return ResourceManager.GetString("ReplicationConfirmSync", resourceCulture);
            }
        }
        
        public static string ReplicationConfirmTestFailover {
            get {
                return ResourceManager.GetString("ReplicationConfirmTestFailover", resourceCulture);
            }
        }
        
        public static string ReplicationDescription {
            get {
                return ResourceManager.GetString("ReplicationDescription", resourceCulture);
            }
        }
        
        /// <summary>
        /// Of the three disk-mapping warning keys, two end in "WarningMessage" and one in
        /// "VMWarning". They are separate entries, and callers choose which one applies.
        /// </summary>
        public static string ReplicationDiskMappingVMDKWarningMessage {
            get {
                return ResourceManager.GetString("ReplicationDiskMappingVMDKWarningMessage", resourceCulture);
            }
        }
        
        public static string ReplicationDiskMappingVMWarning {
            get {
                return ResourceManager.GetString("ReplicationDiskMappingVMWarning", resourceCulture);
            }
        }
        
        public static string ReplicationDiskMappingWarningMessage {
            get {
                return ResourceManager.GetString("ReplicationDiskMappingWarningMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key names a platform version, but the getter performs no version check. It only
        /// returns the message text; the decision to show it is made elsewhere.
        /// </summary>
        public static string ReplicationESXi35NotSupported {
            get {
                return ResourceManager.GetString("ReplicationESXi35NotSupported", resourceCulture);
            }
        }
        
        /// <summary>
        /// The ReplicationFlagType keys come in Description/FriendlyName pairs, and this group has
        /// eight subjects: AllFlags, CheckDestinationFreeSpace, EnableABM, EnableGuestQuiescing,
        /// NoFlags, ReplicatePoweredOnOnly, UpdateNotes and UseCompression. Adding a subject means
        /// adding both properties and both resource entries, because a missing half shows up only
        /// at run time.
        /// </summary>
        public static string ReplicationFlagTypeAllFlagsDescription {
            get {
                return ResourceManager.GetString("ReplicationFlagTypeAllFlagsDescription", resourceCulture);
            }
        }
        
        public static string ReplicationFlagTypeAllFlagsFriendlyName {
            get {
                return ResourceManager.GetString("ReplicationFlagTypeAllFlagsFriendlyName", resourceCulture);
            }
        }
        
        public static string ReplicationFlagTypeCheckDestinationFreeSpaceDescription {
            get {
                return ResourceManager.GetString("ReplicationFlagTypeCheckDestinationFreeSpaceDescription", resourceCulture);
            }
        }
        
        public static string ReplicationFlagTypeCheckDestinationFreeSpaceFriendlyName {
            get {
                return ResourceManager.GetString("ReplicationFlagTypeCheckDestinationFreeSpaceFriendlyName", resourceCulture);
            }
        }
        
        public static string ReplicationFlagTypeEnableABMDescription {
            get {
                return ResourceManager.GetString("ReplicationFlagTypeEnableABMDescription", resourceCulture);
            }
        }
        
        public static string ReplicationFlagTypeEnableABMFriendlyName {
            get {
                return ResourceManager.GetString("ReplicationFlagTypeEnableABMFriendlyName", resourceCulture);
            }
        }
        
        public static string ReplicationFlagTypeEnableGuestQuiescingDescription {
            get {
                return ResourceManager.GetString("ReplicationFlagTypeEnableGuestQuiescingDescription", resourceCulture);
            }
        }
        
        public static string ReplicationFlagTypeEnableGuestQuiescingFriendlyName {
            get {
                return ResourceManager.GetString("ReplicationFlagTypeEnableGuestQuiescingFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        /// NoFlags and AllFlags are ordinary keys here. The getters hold no flag values and perform
        /// no bitwise logic; they supply only the display text.
        /// </summary>
        public static string ReplicationFlagTypeNoFlagsDescription {
            get {
                return ResourceManager.GetString("ReplicationFlagTypeNoFlagsDescription", resourceCulture);
            }
        }
        
        public static string ReplicationFlagTypeNoFlagsFriendlyName {
            get {
                return ResourceManager.GetString("ReplicationFlagTypeNoFlagsFriendlyName", resourceCulture);
            }
        }
        
        public static string ReplicationFlagTypeReplicatePoweredOnOnlyDescription {
            get {
                return ResourceManager.GetString("ReplicationFlagTypeReplicatePoweredOnOnlyDescription", resourceCulture);
            }
        }
        
        public static string ReplicationFlagTypeReplicatePoweredOnOnlyFriendlyName {
            get {
                return ResourceManager.GetString("ReplicationFlagTypeReplicatePoweredOnOnlyFriendlyName", resourceCulture);
            }
        }
        
        public static string ReplicationFlagTypeUpdateNotesDescription {
            get {
                return ResourceManager.GetString("ReplicationFlagTypeUpdateNotesDescription", resourceCulture);
            }
        }
        
        public static string ReplicationFlagTypeUpdateNotesFriendlyName {
            get {
                return ResourceManager.GetString("ReplicationFlagTypeUpdateNotesFriendlyName", resourceCulture);
            }
        }
        
        public static string ReplicationFlagTypeUseCompressionDescription {
            get {
                return ResourceManager.GetString("ReplicationFlagTypeUseCompressionDescription", resourceCulture);
            }
        }
        
        public static string ReplicationFlagTypeUseCompressionFriendlyName {
            get {
                return ResourceManager.GetString("ReplicationFlagTypeUseCompressionFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        /// ReplicationFriendlyName and ReplicationDescription describe the replication feature as a
        /// whole. They are separate from the per-flag and per-type pairs, even though the naming
        /// pattern is similar.
        /// </summary>
        public static string ReplicationFriendlyName {
            get {
                return ResourceManager.GetString("ReplicationFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        /// The lower-case "_title" and "_titleDesc" suffixes differ in casing from
        /// Recurrence_Title. Each literal matches its own resource entry as written, so the casing
        /// should not be changed in one place only.
        /// </summary>
        public static string ReplicationHardDisk_title {
            get {
                return ResourceManager.GetString("ReplicationHardDisk_title", resourceCulture);
            }
        }
        
        public static string ReplicationHardDisk_titleDesc {
            get {
                return ResourceManager.GetString("ReplicationHardDisk_titleDesc", resourceCulture);
            }
        }
        
        public static string ReplicationIsFailedOver {
            get {
                return ResourceManager.GetString("ReplicationIsFailedOver", resourceCulture);
            }
        }
        
        public static string ReplicationJob {
            get {
                return ResourceManager.GetString("ReplicationJob", resourceCulture);
            }
        }
        
        /// <summary>
        /// Message keys such as ReplicationJobAllTasksFailed, ReplicationJobNoVMs and
        /// ReplicationJobVMsNull return text only. Conditions like all tasks failing or a null list
        /// are detected by other code, which then reads the matching property.
        /// </summary>
        public static string ReplicationJobAllTasksFailed {
            get {
                return ResourceManager.GetString("ReplicationJobAllTasksFailed", resourceCulture);
            }
        }
        
        public static string ReplicationJobDescription {
            get {
                return ResourceManager.GetString("ReplicationJobDescription", resourceCulture);
            }
        }
        
        public static string ReplicationJobDescriptionName {
            get {
                return ResourceManager.GetString("ReplicationJobDescriptionName", resourceCulture);
            }
        }
        
        public static string ReplicationJobName {
            get {
                return ResourceManager.GetString("ReplicationJobName", resourceCulture);
            }
        }
        
        public static string ReplicationJobNoVMs {
            get {
                return ResourceManager.GetString("ReplicationJobNoVMs", resourceCulture);
            }
        }
        
        /// <summary>
        /// The trailing "0" belongs to the key name, as with Replicationcompleteusingtransport0.
        /// The returned text is passed through without formatting.
        /// </summary>
        public static string ReplicationJobTemplateDescription0 {
            get {
                return ResourceManager.GetString("ReplicationJobTemplateDescription0", resourceCulture);
            }
        }
        
        public static string ReplicationJobVMsNull {
            get {
                return ResourceManager.GetString("ReplicationJobVMsNull", resourceCulture);
            }
        }
        
        /// <summary>
        /// ReplicationMode_Diff, _GrpTitle, _Hybrid, _TitleDesc and _TitleMode are five keys that
        /// share a prefix. A selection screen that uses several of them makes one lookup per
        /// property read.
        /// </summary>
        public static string ReplicationMode_Diff {
            get {
                return ResourceManager.GetString("ReplicationMode_Diff", resourceCulture);
            }
        }
        
        public static string ReplicationMode_GrpTitle {
            get {
                return ResourceManager.GetString("ReplicationMode_GrpTitle", resourceCulture);
            }
        }
        
        public static string ReplicationMode_Hybrid {
            get {
                return ResourceManager.GetString("ReplicationMode_Hybrid", resourceCulture);
            }
        }
        
        public static string ReplicationMode_TitleDesc {
            get {
                return ResourceManager.GetString("ReplicationMode_TitleDesc", resourceCulture);
            }
        }
        
        public static string ReplicationMode_TitleMode {
            get {
                return ResourceManager.GetString("ReplicationMode_TitleMode", resourceCulture);
            }
        }
        
        public static string ReplicationModeSelection {
            get {
                return ResourceManager.GetString("ReplicationModeSelection", resourceCulture);
            }
        }
        
        public static string ReplicationModeSelectionDescription {
            get {
                return ResourceManager.GetString("ReplicationModeSelectionDescription", resourceCulture);
            }
        }
        
        /// <summary>
        /// Like the other failure texts, this returns a message and reports no failure itself. It
        /// does not touch any task or monitor state.
        /// </summary>
        public static string ReplicationMonitorTaskFailure {
            get {
                return ResourceManager.GetString("ReplicationMonitorTaskFailure", resourceCulture);
            }
        }
        
        public static string ReplicationNetwork_grpName {
            get {
                return ResourceManager.GetString("ReplicationNetwork_grpName", resourceCulture);
            }
        }
        
        public static string ReplicationNetwork_title {
            get {
                return ResourceManager.GetString("ReplicationNetwork_title", resourceCulture);
            }
        }
        
        public static string ReplicationNetwork_titleDesc {
            get {
                return ResourceManager.GetString("ReplicationNetwork_titleDesc", resourceCulture);
            }
        }
        
        /// <summary>
        /// ReplicationNoHostCredentials and ReplicationNoHosts are distinct entries for distinct
        /// conditions. The caller checks which condition holds and reads the matching property.
        /// </summary>
        public static string ReplicationNoHostCredentials {
            get {
                return ResourceManager.GetString("ReplicationNoHostCredentials", resourceCulture);
            }
        }
        
        public static string ReplicationNoHosts {
            get {
                return ResourceManager.GetString("ReplicationNoHosts", resourceCulture);
            }
        }
        
        public static string ReplicationPreseedDialogDesc {
            get {
                return ResourceManager.GetString("ReplicationPreseedDialogDesc", resourceCulture);
            }
        }
        
        public static string ReplicationPreseedDialogTitle {
            get {
                return ResourceManager.GetString("ReplicationPreseedDialogTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// The _btnClear and _grpTitle suffixes are part of the keys, so these entries sit
        /// alongside the ReplicationPreseedDialog keys without colliding. Each suffix selects a
        /// different stored string.
        /// </summary>
        public static string ReplicationPreseedVM_btnClear {
            get {
                return ResourceManager.GetString("ReplicationPreseedVM_btnClear", resourceCulture);
            }
        }
        
        public static string ReplicationPreseedVM_grpTitle {
            get {
                return ResourceManager.GetString("ReplicationPreseedVM_grpTitle", resourceCulture);
            }
        }
        
        public static string ReplicationRehash {
            get {
                return ResourceManager.GetString("ReplicationRehash", resourceCulture);
            }
        }
        
        /// <summary>
        /// ReplicationTargetHost_TargetVMName and ReplicationTargetHost_VMUUID are label keys. The
        /// getters hold no name or identifier values; those come from the caller.
        /// </summary>
        public static string ReplicationTargetHost_TargetVMName {
            get {
                return ResourceManager.GetString("ReplicationTargetHost_TargetVMName", resourceCulture);
            }
        }
        
        public static string ReplicationTargetHost_title {
            get {
                return ResourceManager.GetString("ReplicationTargetHost_title", resourceCulture);
            }
        }
        
        public static string ReplicationTargetHost_titleDesc {
            get {
                return ResourceManager.GetString("ReplicationTargetHost_titleDesc", resourceCulture);
            }
        }
        
        public static string ReplicationTargetHost_VMUUID {
            get {
                return ResourceManager.GetString("ReplicationTargetHost_VMUUID", resourceCulture);
            }
        }
        
        /// <summary>
        /// The target-host messages for disconnected, incompatible, missing VA, and missing VA plus
        /// host credentials are four independent keys. There is no combined lookup, so a caller
        /// facing two conditions at once has to pick or join the texts itself.
        /// </summary>
        public static string ReplicationTargetHostDisconnected {
            get {
                return ResourceManager.GetString("ReplicationTargetHostDisconnected", resourceCulture);
            }
        }
        
        public static string ReplicationTargetHostIncompatible {
            get {
                return ResourceManager.GetString("ReplicationTargetHostIncompatible", resourceCulture);
            }
        }
        
        public static string ReplicationTargetMissingVa {
            get {
                return ResourceManager.GetString("ReplicationTargetMissingVa", resourceCulture);
            }
        }
        
        public static string ReplicationTargetMissingVaAndHostCredentials {
            get {
                return ResourceManager.GetString("ReplicationTargetMissingVaAndHostCredentials", resourceCulture);
            }
        }
        
        /// <summary>
        /// ReplicationtaskforVMCreated and ReplicationtaskforVMQueued keep a lower-case "t" and "f"
        /// in the middle. These literals must stay exactly as written to match their entries.
        /// </summary>
        public static string ReplicationtaskforVMCreated {
            get {
                return ResourceManager.GetString("ReplicationtaskforVMCreated", resourceCulture);
            }
        }
        
        public static string ReplicationtaskforVMQueued {
            get {
                return ResourceManager.GetString("ReplicationtaskforVMQueued", resourceCulture);
            }
        }
        
        public static string ReplicationTechnologyType {
            get {
                return ResourceManager.GetString("ReplicationTechnologyType", resourceCulture);
            }
        }
        
        /// <summary>
        /// The ReplicationTechnologyType pairs cover Differential and SnapshotRotation, each with a
        /// Description and a FriendlyName. They behave like the flag-type pairs: four separate
        /// lookups with no link between the halves.
        /// </summary>
        public static string ReplicationTechnologyTypeDifferentialDescription {
            get {
                return ResourceManager.GetString("ReplicationTechnologyTypeDifferentialDescription", resourceCulture);
            }
        }
        
        public static string ReplicationTechnologyTypeDifferentialFriendlyName {
            get {
                return ResourceManager.GetString("ReplicationTechnologyTypeDifferentialFriendlyName", resourceCulture);
            }
        }
        
        public static string ReplicationTechnologyTypeSnapshotRotationDescription {
            get {
                return ResourceManager.GetString("ReplicationTechnologyTypeSnapshotRotationDescription", resourceCulture);
            }
        }
        
        public static string ReplicationTechnologyTypeSnapshotRotationFriendlyName {
            get {
                return ResourceManager.GetString("ReplicationTechnologyTypeSnapshotRotationFriendlyName", resourceCulture);
            }
        }
        
        public static string ReplicationTransportFailover {
            get {
                return ResourceManager.GetString("ReplicationTransportFailover", resourceCulture);
            }
        }
        
        /// <summary>
        /// This warning text is separate from ReplicationTransportFailover. The getter does not
        /// check whether quiescing is in use; it only returns the wording.
        /// </summary>
        public static string ReplicationTransportFailoverWithQuiesceWarning {
            get {
                return ResourceManager.GetString("ReplicationTransportFailoverWithQuiesceWarning", resourceCulture);
            }
        }
        
        public static string ReplicationType {
            get {
                return ResourceManager.GetString("ReplicationType", resourceCulture);
            }
        }
        
        public static string ReplicationWizard {
            get {
                return ResourceManager.GetString("ReplicationWizard", resourceCulture);
            }
        }
        
        /// <summary>
        /// The four ReplicationWizardGather messages for adapters, disks, host and preseed are
        /// fetched independently. A wizard step that shows one of them performs only that single
        /// lookup.
        /// </summary>
        public static string ReplicationWizardGatherAdaptersMessage {
            get {
                return ResourceManager.GetString("ReplicationWizardGatherAdaptersMessage", resourceCulture);
            }
        }
        
        public static string ReplicationWizardGatherDisksMessage {
            get {
                return ResourceManager.GetString("ReplicationWizardGatherDisksMessage", resourceCulture);
            }
        }
        
        public static string ReplicationWizardGatherHostMessage {
            get {
                return ResourceManager.GetString("ReplicationWizardGatherHostMessage", resourceCulture);
            }
        }
        
        public static string ReplicationWizardGatherPreseedMessage {
            get {
                return ResourceManager.GetString("ReplicationWizardGatherPreseedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is kept exactly as spelled here. Correcting the spelling in only the literal or
        /// only the resource entry would make the lookup miss at run time.
        /// </summary>
        public static string ReplicationWizardWarningVaWithQueisce {
            get {
                return ResourceManager.GetString("ReplicationWizardWarningVaWithQueisce", resourceCulture);
            }
        }
        
        /// <summary>
        /// Like every other property here, this returns message text and does not inspect any
        /// repository content.
        /// </summary>
        public static string RepoContentIsMissingOrCorrupted {
            get {
                return ResourceManager.GetString("RepoContentIsMissingOrCorrupted", resourceCulture);
            }
        }
        
        public static string RepoHelp {
            get {
                return ResourceManager.GetString("RepoHelp", resourceCulture);
            }
        }
        
        public static string RepoInfo {
            get {
                return ResourceManager.GetString("RepoInfo", resourceCulture);
            }
        }
        
        public static string RepoPasswordDescription {
            get {
                return ResourceManager.GetString("RepoPasswordDescription", resourceCulture);
            }
        }
        
        /// <summary>
        /// ReportABug is a plain label lookup. No action or destination is attached here; the
        /// caller decides what happens when the label is used.
        /// </summary>
        public static string ReportABug {
            get {
                return ResourceManager.GetString("ReportABug", resourceCulture);
            }
        }
        
        public static string ReportCreated {
            get {
                return ResourceManager.GetString("ReportCreated", resourceCulture);
            }
        }
        
        public static string ReportCreatedDescription {
            get {
                return ResourceManager.GetString("ReportCreatedDescription", resourceCulture);
            }
        }
        
        public static string ReportCreation {
            get {
                return ResourceManager.GetString("ReportCreation", resourceCulture);
            }
        }

        /// <summary>
        /// ReportDescription, ReportIntroDescription, ReportIntroName and ReportName are separate
        /// entries. A report screen that shows several of them reads each property and gets one
        /// lookup per read.
        /// </summary>
        public static string ReportDescription {
            get {
                return ResourceManager.GetString("ReportDescription", resourceCulture);
            }
        }
        
        public static string ReportIntroDescription {
            get {
                return ResourceManager.GetString("ReportIntroDescription", resourceCulture);
            }
        }
        
        public static string ReportIntroName {
            get {
                return ResourceManager.GetString("ReportIntroName", resourceCulture);
            }
        }
        
        public static string ReportName {
            get {
                return ResourceManager.GetString("ReportName", resourceCulture);
            }
        }
        
        /// <summary>
        /// ReportNameAlreadyExists and ReportNameIsRequired return validation message text only.
        /// The checks for duplicate or empty names run elsewhere, and the matching property is read
        /// after a check fails.
        /// </summary>
        public static string ReportNameAlreadyExists {
            get {
                return ResourceManager.GetString("ReportNameAlreadyExists", resourceCulture);
            }
        }
        
        public static string ReportNameIsRequired {
            get {
                return ResourceManager.GetString("ReportNameIsRequired", resourceCulture);
            }
        }
        
        public static string ReportOutput {
            get {
                return ResourceManager.GetString("ReportOutput", resourceCulture);
            }
        }
        
        public static string ReportPublication {
            get {
                return ResourceManager.GetString("ReportPublication", resourceCulture);
            }
        }
        
        public static string ReportScheduleExists {
            get {
                return ResourceManager.GetString("ReportScheduleExists", resourceCulture);
            }
        }
        
        /// <summary>
        /// ReportTemplateWkItem_addNew and ReportTemplateWrkItem_Edit use different abbreviations.
        /// Each literal matches its own entry, so making the spellings the same means renaming the
        /// resource entries too.
        /// </summary>
        public static string ReportTemplateWkItem_addNew {
            get {
                return ResourceManager.GetString("ReportTemplateWkItem_addNew", resourceCulture);
            }
        }
        
        public static string ReportTemplateWrkItem_Edit {
            get {
                return ResourceManager.GetString("ReportTemplateWrkItem_Edit", resourceCulture);
            }
        }
        
        public static string ReportWizard {
            get {
                return ResourceManager.GetString("ReportWizard", resourceCulture);
            }
        }
        
        /// <summary>
        /// The text is only the message. No exception is created or thrown by this getter.
        /// </summary>
        public static string ReportWizardShellException {
            get {
                return ResourceManager.GetString("ReportWizardShellException", resourceCulture);
            }
        }
        
        /// <summary>
        /// Repositories, RepositoriesVMs and Repository differ only by suffix, but each is its own
        /// entry, and a lookup for one never returns another's text.
        /// </summary>
        public static string Repositories {
            get {
                return ResourceManager.GetString("Repositories", resourceCulture);
            }
        }
        
        public static string RepositoriesVMs {
            get {
                return ResourceManager.GetString("RepositoriesVMs", resourceCulture);
            }
        }
        
        public static string Repository {
            get {
                return ResourceManager.GetString("Repository", resourceCulture);
            }
        }
        
        public static string RepositoryAddVMList {
            get {
                return ResourceManager.GetString("RepositoryAddVMList", resourceCulture);
            }
        }
        
        public static string RepositoryCouldNotBeFound {
            get {
                return ResourceManager.GetString("RepositoryCouldNotBeFound", resourceCulture);
            }
        }
        
        /// <summary>
        /// Repositorydoesnotcontainenough and Repositoryisnotwritable are all lower case after the
        /// first letter. They must stay in that exact form to match their resource entries.
        /// </summary>
        public static string Repositorydoesnotcontainenough {
            get {
                return ResourceManager.GetString("Repositorydoesnotcontainenough", resourceCulture);
            }
        }
        
        public static string RepositoryExistAsReadOnlyNotice {
            get {
                return ResourceManager.GetString("RepositoryExistAsReadOnlyNotice", resourceCulture);
            }
        }
        
        public static string RepositoryExistNotice {
            get {
                return ResourceManager.GetString("RepositoryExistNotice", resourceCulture);
            }
        }
        
        public static string RepositoryHostUnreachable {
            get {
                return ResourceManager.GetString("RepositoryHostUnreachable", resourceCulture);
            }
        }
        
        public static string Repositoryisnotwritable {
            get {
                return ResourceManager.GetString("Repositoryisnotwritable", resourceCulture);
            }
        }
        
        public static string RepositoryName {
            get {
                return ResourceManager.GetString("RepositoryName", resourceCulture);
            }
        }
        
        /// <summary>
        /// RepositoryNoIPV4 returns message text only. No address check happens in this getter.
        /// </summary>
        public static string RepositoryNoIPV4 {
            get {
                return ResourceManager.GetString("RepositoryNoIPV4", resourceCulture);
            }
        }
        
        public static string RepositoryType {
            get {
                return ResourceManager.GetString("RepositoryType", resourceCulture);
            }
        }
        
        /// <summary>
        /// The RepositoryType keys come in Description/FriendlyName pairs, one pair for each
        /// repository kind. Adding a kind means adding both properties and both resource entries
        /// with identical literals.
        /// </summary>
        public static string RepositoryTypeAmazonS3ServiceDescription {
            get {
                return ResourceManager.GetString("RepositoryTypeAmazonS3ServiceDescription", resourceCulture);
            }
        }
        
        public static string RepositoryTypeAmazonS3ServiceFriendlyName {
            get {
                return ResourceManager.GetString("RepositoryTypeAmazonS3ServiceFriendlyName", resourceCulture);
            }
        }
        
        public static string RepositoryTypeCommonInternetFileSystemDescription {
            get {
                return ResourceManager.GetString("RepositoryTypeCommonInternetFileSystemDescription", resourceCulture);
            }
        }
        
        public static string RepositoryTypeCommonInternetFileSystemFriendlyName {
            get {
                return ResourceManager.GetString("RepositoryTypeCommonInternetFileSystemFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        /// The NonPersistent pair is looked up separately from the CommonInternetFileSystem pair
        /// just above, so the longer key never falls back to the shorter one's text.
        /// </summary>
        public static string RepositoryTypeCommonInternetFileSystemNonPersistentDescription {
            get {
                return ResourceManager.GetString("RepositoryTypeCommonInternetFileSystemNonPersistentDescription", resourceCulture);
            }
        }
        
        public static string RepositoryTypeCommonInternetFileSystemNonPersistentFriendlyName {
            get {
                return ResourceManager.GetString("RepositoryTypeCommonInternetFileSystemNonPersistentFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Like every property in this class, this one is get-only, uses its own name as the key,
        /// and reads resourceCulture at the moment of the call.
        /// </summary>
        public static string RepositoryTypeEMCDataDomainBoostDescription {
            get {
                return ResourceManager.GetString("RepositoryTypeEMCDataDomainBoostDescription", resourceCulture);
            }
        }
    }
}
