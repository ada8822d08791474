/*
 * Exposes named pieces of localized text as read-only static string properties. Each property
 * answers a read by passing one fixed key and the resourceCulture value to
 * ResourceManager.GetString, then hands back the result. The properties share no state except
 * ResourceManager and resourceCulture and need no call order. None of them stores what it returns,
 * so every read performs its own lookup.
 */
namespace Zalvitec.ixleVan.Localization.Properties {
    using System;
    
    
    public partial class ixleVanCommonStrings {
        
        /// <summary>
        /// The key literal matches the property name character for character. A text search for
        /// either one therefore finds both the accessor and the resource entry it reads, so keep
        /// the two identical when adding or renaming entries.
        /// </summary>
        public static string NetworkFileSystemFriendlyName {
            get {
                // resourceCulture is read on every call rather than captured once. If it is
                // assigned a different value between two reads of this property, the same key can
                // yield two different strings.
                return ResourceManager.GetString("NetworkFileSystemFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Members follow the case-insensitive alphabetical order of their names. That is why
        /// Networks comes before NetworkSelection, although an ordinal comparison would put the
        /// capital S first. New accessors belong at their sorted position.
        /// </summary>
        public static string Networks {
            get {
                return ResourceManager.GetString("Networks", resourceCulture);
            }
        }
        
        /// <summary>
        /// Being static, this is reached through the class name with no instance. Every accessor
        /// here uses the same ResourceManager and resourceCulture, so one change to either affects
        /// all of them at once.
        /// </summary>
        public static string NetworkSelection {
            get {
                return ResourceManager.GetString("NetworkSelection", resourceCulture);
            }
        }
        
        /// <summary>
        /// Only a getter is declared, so callers cannot replace this text through the property.
        /// Changing what it shows means editing the resource entry named by the key.
        /// </summary>
        public static string New {
            get {
                // The result goes straight back to the caller with no null check, fallback text or
                // trimming. A caller that needs a non-empty label has to handle that itself.
                return ResourceManager.GetString("New", resourceCulture);
            }
        }
        
        public static string NewEmailAddress {
            get {
                return ResourceManager.GetString("NewEmailAddress", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each read makes one GetString call, so reading this inside a loop repeats the lookup on
        /// every pass. Reading it once into a local avoids the repeated calls.
        /// </summary>
        public static string NewFeaturesTitle {
            get {
                return ResourceManager.GetString("NewFeaturesTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reading NewFolder and then NewHost costs two separate GetString calls with two different
        /// keys. Accessors share no batching or cached result.
        /// </summary>
        public static string NewFolder {
            get {
                return ResourceManager.GetString("NewFolder", resourceCulture);
            }
        }
        
        public static string NewHost {
            get {
                return ResourceManager.GetString("NewHost", resourceCulture);
            }
        }
        
        /// <summary>
        /// NewLicenseInfo and NewLicenseWithLowerCount are separate entries that only share a
        /// prefix. Each getter fetches its own key, so reading one never loads the other's text
        /// through this code.
        /// </summary>
        public static string NewLicenseInfo {
            get {
                return ResourceManager.GetString("NewLicenseInfo", resourceCulture);
            }
        }
        
        public static string NewLicenseWithLowerCount {
            get {
                return ResourceManager.GetString("NewLicenseWithLowerCount", resourceCulture);
            }
        }
        
        /// <summary>
        /// If a caller keeps the returned string, a later change to resourceCulture does not update
        /// that kept copy. Only a new read of NewName reflects the change.
        /// </summary>
        public static string NewName {
            get {
                return ResourceManager.GetString("NewName", resourceCulture);
            }
        }
        
        public static string NewRepository {
            get {
                return ResourceManager.GetString("NewRepository", resourceCulture);
            }
        }
        
        /// <summary>
        /// Both the property name and the key are all lowercase here, unlike their neighbours. The
        /// literal, not the identifier, decides which entry is read, so recasing the literal to
        /// match nearby members changes the key that is passed.
        /// </summary>
        public static string newsavepointwillbeimported {
            get {
                return ResourceManager.GetString("newsavepointwillbeimported", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is written inline rather than taken from a constant or from nameof. A rename
        /// must therefore update the literal by hand, and the compiler will not flag a mismatch
        /// between name and key.
        /// </summary>
        public static string NewVirtualCenter {
            get {
                return ResourceManager.GetString("NewVirtualCenter", resourceCulture);
            }
        }
        
        public static string NextArrow {
            get {
                return ResourceManager.GetString("NextArrow", resourceCulture);
            }
        }
        
        /// <summary>
        /// NextPage and PreviousPage sit far apart because of the alphabetical ordering. Each is
        /// its own lookup, so paging controls that show both make two GetString calls.
        /// </summary>
        public static string NextPage {
            get {
                return ResourceManager.GetString("NextPage", resourceCulture);
            }
        }
        
        /// <summary>
        /// NextRunColumn is a different key from NextRun, not NextRun with text appended at run
        /// time. The two strings come from independent entries for each culture.
        /// </summary>
        public static string NextRun {
            get {
                return ResourceManager.GetString("NextRun", resourceCulture);
            }
        }
        
        public static string NextRunColumn {
            get {
                return ResourceManager.GetString("NextRunColumn", resourceCulture);
            }
        }
        
        /// <summary>
        /// NFS, NFSDescription and NFSFriendlyName form a family of keys that differ only by
        /// suffix. Each getter names its full key literally, so no key is built by concatenation
        /// and each can be found by exact search.
        /// </summary>
        public static string NFS {
            get {
                return ResourceManager.GetString("NFS", resourceCulture);
            }
        }
        
        public static string NFSDescription {
            get {
                return ResourceManager.GetString("NFSDescription", resourceCulture);
            }
        }
        
        public static string NFSFriendlyName {
            get {
                return ResourceManager.GetString("NFSFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Every NFSRepo accessor reads exactly one entry. Changing the literal in one of them
        /// moves only that property to another entry and leaves the rest of the family untouched.
        /// </summary>
        public static string NFSRepoAdd {
            get {
                return ResourceManager.GetString("NFSRepoAdd", resourceCulture);
            }
        }
        
        public static string NFSRepoDescription {
            get {
                return ResourceManager.GetString("NFSRepoDescription", resourceCulture);
            }
        }
        
        /// <summary>
        /// NFSRepoDirectory and NFSRepoMountpointDirectory are distinct keys, even though one name
        /// contains the other. Neither getter reads the other's entry.
        /// </summary>
        public static string NFSRepoDirectory {
            get {
                return ResourceManager.GetString("NFSRepoDirectory", resourceCulture);
            }
        }
        
        public static string NFSRepoLocation {
            get {
                return ResourceManager.GetString("NFSRepoLocation", resourceCulture);
            }
        }
        
        public static string NFSRepoMountpointDirectory {
            get {
                return ResourceManager.GetString("NFSRepoMountpointDirectory", resourceCulture);
            }
        }
        
        public static string NFSRepoTitle {
            get {
                return ResourceManager.GetString("NFSRepoTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// Only text is returned. Nothing here turns it into a number of days or a TimeSpan, so any
        /// period a caller acts on has to come from its own value, not from this string.
        /// </summary>
        public static string NinetyDays {
            get {
                return ResourceManager.GetString("NinetyDays", resourceCulture);
            }
        }
        
        /// <summary>
        /// No is an identifier for a string property, not a boolean. Its value is whatever
        /// GetString returns for the one-word key.
        /// </summary>
        public static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }
        
        /// <summary>
        /// The run-together key keeps the exact spelling of the property. The returned text is
        /// passed on untouched, with nothing appended or inserted here.
        /// </summary>
        public static string Nocredentialsprovidedfor {
            get {
                return ResourceManager.GetString("Nocredentialsprovidedfor", resourceCulture);
            }
        }
        
        public static string Nodefailedtohavetask {
            get {
                return ResourceManager.GetString("Nodefailedtohavetask", resourceCulture);
            }
        }
        
        /// <summary>
        /// NoDiskSelected follows Nodefailedtohavetask because the ordering ignores case: comparing
        /// "nodi" with "node" puts it second.
        /// </summary>
        public static string NoDiskSelected {
            get {
                return ResourceManager.GetString("NoDiskSelected", resourceCulture);
            }
        }
        
        /// <summary>
        /// NoFlags, NoFlagsDescription and NoFlagsFriendlyName are three independent reads. Code
        /// that shows a friendly name beside its description calls GetString twice, once per key.
        /// </summary>
        public static string NoFlags {
            get {
                return ResourceManager.GetString("NoFlags", resourceCulture);
            }
        }
        
        public static string NoFlagsDescription {
            get {
                return ResourceManager.GetString("NoFlagsDescription", resourceCulture);
            }
        }
        
        public static string NoFlagsFriendlyName {
            get {
                return ResourceManager.GetString("NoFlagsFriendlyName", resourceCulture);
            }
        }
        
        public static string NoHostsExistInSystem {
            get {
                return ResourceManager.GetString("NoHostsExistInSystem", resourceCulture);
            }
        }
        
        /// <summary>
        /// None here is a static string property, not an enum value or a null marker. Its value is
        /// whatever the lookup of the key "None" produces.
        /// </summary>
        public static string None {
            get {
                return ResourceManager.GetString("None", resourceCulture);
            }
        }
        
        public static string NoneDescription {
            get {
                return ResourceManager.GetString("NoneDescription", resourceCulture);
            }
        }
        
        /// <summary>
        /// NoneFriendlyName and NoneDescription pair up the same way as the NoFlags accessors
        /// above. Both pass the same resourceCulture, so they agree on culture only if that value
        /// does not change between the two reads.
        /// </summary>
        public static string NoneFriendlyName {
            get {
                return ResourceManager.GetString("NoneFriendlyName", resourceCulture);
            }
        }
        
        public static string NoneSelected {
            get {
                return ResourceManager.GetString("NoneSelected", resourceCulture);
            }
        }
        
        /// <summary>
        /// NoneThisIsOnDemand is unrelated to None at lookup time. Sharing a prefix gives no
        /// fallback from the longer key to the shorter one in this code.
        /// </summary>
        public static string NoneThisIsOnDemand {
            get {
                return ResourceManager.GetString("NoneThisIsOnDemand", resourceCulture);
            }
        }
        
        public static string NoNotReproducible {
            get {
                return ResourceManager.GetString("NoNotReproducible", resourceCulture);
            }
        }
        
        /// <summary>
        /// The literal must match the entry name exactly as spelled here, letter for letter. The
        /// property and key share that spelling, so changing one without the other splits them
        /// apart.
        /// </summary>
        public static string NoResorucesCurrentlyInUse {
            get {
                return ResourceManager.GetString("NoResorucesCurrentlyInUse", resourceCulture);
            }
        }
        
        /// <summary>
        /// Noresultsreturnedfrombackup sorts after NoResorucesCurrentlyInUse because comparing
        /// "noreso" with "noresu" puts "o" before "u". Case is ignored in that comparison.
        /// </summary>
        public static string Noresultsreturnedfrombackup {
            get {
                return ResourceManager.GetString("Noresultsreturnedfrombackup", resourceCulture);
            }
        }
        
        public static string Normal {
            get {
                return ResourceManager.GetString("Normal", resourceCulture);
            }
        }
        
        /// <summary>
        /// NoScheduleSpecified is looked up on its own. Whether a schedule exists is decided by
        /// callers, since this getter takes no arguments.
        /// </summary>
        public static string NoScheduleSpecified {
            get {
                return ResourceManager.GetString("NoScheduleSpecified", resourceCulture);
            }
        }
        
        public static string NoSpaceSavingTechnology {
            get {
                return ResourceManager.GetString("NoSpaceSavingTechnology", resourceCulture);
            }
        }
        
        /// <summary>
        /// NoTaskEmailMessage and NoTaskEmailSubject are fetched separately. A caller composing
        /// both parts gets them in the same culture only if resourceCulture stays unchanged between
        /// the two reads.
        /// </summary>
        public static string NoTaskEmailMessage {
            get {
                return ResourceManager.GetString("NoTaskEmailMessage", resourceCulture);
            }
        }
        
        public static string NoTaskEmailSubject {
            get {
                return ResourceManager.GetString("NoTaskEmailSubject", resourceCulture);
            }
        }
        
        /// <summary>
        /// NOTcheckingfreespacedueto, NotCheckingMinimumSpace and NOTcheckingminimumspaceneeded
        /// differ in case and suffix. Each is a distinct literal, so each getter reads its own
        /// entry and none of them is an alias of another.
        /// </summary>
        public static string NOTcheckingfreespacedueto {
            get {
                return ResourceManager.GetString("NOTcheckingfreespacedueto", resourceCulture);
            }
        }
        
        public static string NotCheckingMinimumSpace {
            get {
                return ResourceManager.GetString("NotCheckingMinimumSpace", resourceCulture);
            }
        }
        
        public static string NOTcheckingminimumspaceneeded {
            get {
                return ResourceManager.GetString("NOTcheckingminimumspaceneeded", resourceCulture);
            }
        }
        
        /// <summary>
        /// The lookup key is the whole phrase NotEnoughLicenseAvailable. This getter performs no
        /// license check, it only returns the text stored under that key.
        /// </summary>
        public static string NotEnoughLicenseAvailable {
            get {
                return ResourceManager.GetString("NotEnoughLicenseAvailable", resourceCulture);
            }
        }
        
        public static string Notes {
            get {
                return ResourceManager.GetString("Notes", resourceCulture);
            }
        }
        
        /// <summary>
        /// Notes, NotesVMBackup and NotesVMReplication are three keys. Reading one of the longer
        /// ones never falls back to Notes within this code.
        /// </summary>
        public static string NotesVMBackup {
            get {
                return ResourceManager.GetString("NotesVMBackup", resourceCulture);
            }
        }
        
        public static string NotesVMReplication {
            get {
                return ResourceManager.GetString("NotesVMReplication", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key keeps the uppercase LAN at its end exactly as the property does. Both spellings
        /// must stay aligned for a search to find the pair together.
        /// </summary>
        public static string NotlicensedtouseLAN {
            get {
                return ResourceManager.GetString("NotlicensedtouseLAN", resourceCulture);
            }
        }
        
        public static string NotResponding {
            get {
                return ResourceManager.GetString("NotResponding", resourceCulture);
            }
        }
        
        /// <summary>
        /// NotSet and NotStarted are ordinary string accessors, not state values. Comparing their
        /// results with fixed English text would break under another resourceCulture, so compare
        /// against the accessor itself.
        /// </summary>
        public static string NotSet {
            get {
                return ResourceManager.GetString("NotSet", resourceCulture);
            }
        }
        
        public static string NotStarted {
            get {
                return ResourceManager.GetString("NotStarted", resourceCulture);
            }
        }
        
        /// <summary>
        /// Novirtualapplianceisavailable and NovirtualapplianceisavailableTargetHost are separate
        /// keys. The longer one is not built from the shorter one plus a suffix at run time.
        /// </summary>
        public static string Novirtualapplianceisavailable {
            get {
                return ResourceManager.GetString("Novirtualapplianceisavailable", resourceCulture);
            }
        }
        
        public static string NovirtualapplianceisavailableTargetHost {
            get {
                return ResourceManager.GetString("NovirtualapplianceisavailableTargetHost", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key ends with uppercase UUID as in the property name. Keep that casing identical in
        /// both places when editing either.
        /// </summary>
        public static string NoVmfoundbyUUID {
            get {
                return ResourceManager.GetString("NoVmfoundbyUUID", resourceCulture);
            }
        }
        
        /// <summary>
        /// NowSchedulingReportRecurrence sorts after NoVmfoundbyUUID because "nov" comes before
        /// "now" when case is ignored.
        /// </summary>
        public static string NowSchedulingReportRecurrence {
            get {
                return ResourceManager.GetString("NowSchedulingReportRecurrence", resourceCulture);
            }
        }
        
        /// <summary>
        /// NVSD is used as a bare key and also as the prefix of the NVSD accessors that follow.
        /// Each is a separate exact key, so reading NVSD neither returns nor combines any of the
        /// longer entries.
        /// </summary>
        public static string NVSD {
            get {
                return ResourceManager.GetString("NVSD", resourceCulture);
            }
        }
        
        public static string NVSDJobFailureWarning {
            get {
                return ResourceManager.GetString("NVSDJobFailureWarning", resourceCulture);
            }
        }
        
        public static string NVSDNotLicensed {
            get {
                return ResourceManager.GetString("NVSDNotLicensed", resourceCulture);
            }
        }
        
        /// <summary>
        /// NVSDRepoAdd, NVSDRepoDescription, NVSDRepoDirectory, NVSDRepoLocation and NVSDRepoTitle
        /// parallel the NFSRepo accessors above. They still read their own keys, so no NFS text is
        /// reused for them.
        /// </summary>
        public static string NVSDRepoAdd {
            get {
                return ResourceManager.GetString("NVSDRepoAdd", resourceCulture);
            }
        }
        
        public static string NVSDRepoDescription {
            get {
                return ResourceManager.GetString("NVSDRepoDescription", resourceCulture);
            }
        }
        
        public static string NVSDRepoDirectory {
            get {
                return ResourceManager.GetString("NVSDRepoDirectory", resourceCulture);
            }
        }
        
        public static string NVSDRepoLocation {
            get {
                return ResourceManager.GetString("NVSDRepoLocation", resourceCulture);
            }
        }
        
        public static string NVSDRepoTitle {
            get {
                return ResourceManager.GetString("NVSDRepoTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// The literal carries exactly the spelling of the property name. Any change to it must be
        /// matched in the resource entry, or the getter will ask for a different key.
        /// </summary>
        public static string NVSDRepoTypeNotSuppoted {
            get {
                return ResourceManager.GetString("NVSDRepoTypeNotSuppoted", resourceCulture);
            }
        }
        
        public static string NVSDRepoUserName {
            get {
                return ResourceManager.GetString("NVSDRepoUserName", resourceCulture);
            }
        }
        
        /// <summary>
        /// NVSDStagingFull is the last of the NVSD group. The next member, OccurrencePars, begins
        /// the O names in the sorted order.
        /// </summary>
        public static string NVSDStagingFull {
            get {
                return ResourceManager.GetString("NVSDStagingFull", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Occurs accessors split related text into several small keys. Each getter returns one
        /// fragment, and joining fragments into a sentence, including spacing and order, is left
        /// entirely to the caller.
        /// </summary>
        public static string OccurrencePars {
            get {
                return ResourceManager.GetString("OccurrencePars", resourceCulture);
            }
        }
        
        public static string Occurrences {
            get {
                return ResourceManager.GetString("Occurrences", resourceCulture);
            }
        }
        
        public static string Occurs {
            get {
                return ResourceManager.GetString("Occurs", resourceCulture);
            }
        }
        
        /// <summary>
        /// Occursday, Occursevery, Occurseveryday and Occurseveryweekon all use a lowercase tail.
        /// Each is looked up by that exact literal, not by a recased form.
        /// </summary>
        public static string Occursday {
            get {
                return ResourceManager.GetString("Occursday", resourceCulture);
            }
        }
        
        public static string Occursevery {
            get {
                return ResourceManager.GetString("Occursevery", resourceCulture);
            }
        }
        
        public static string Occurseveryday {
            get {
                return ResourceManager.GetString("Occurseveryday", resourceCulture);
            }
        }
        
        public static string Occurseveryweekon {
            get {
                return ResourceManager.GetString("Occurseveryweekon", resourceCulture);
            }
        }
        
        public static string Occursthe {
            get {
                return ResourceManager.GetString("Occursthe", resourceCulture);
            }
        }
        
        /// <summary>
        /// The text is returned even though the name mentions a colour. Any parsing into a colour
        /// type happens outside this getter, which converts nothing.
        /// </summary>
        public static string OddRowColor {
            get {
                return ResourceManager.GetString("OddRowColor", resourceCulture);
            }
        }
        
        /// <summary>
        /// Of, OfEvery, ofeverymonth and OfParticle are four distinct keys. ofeverymonth keeps a
        /// lowercase first letter in both identifier and literal, and sorts between OfEvery and Off
        /// because case is ignored.
        /// </summary>
        public static string Of {
            get {
                return ResourceManager.GetString("Of", resourceCulture);
            }
        }
        
        public static string OfEvery {
            get {
                return ResourceManager.GetString("OfEvery", resourceCulture);
            }
        }
        
        public static string ofeverymonth {
            get {
                return ResourceManager.GetString("ofeverymonth", resourceCulture);
            }
        }
        
        /// <summary>
        /// Off and On are separate lookups with no shared entry. Callers choose between them, since
        /// neither getter takes a flag.
        /// </summary>
        public static string Off {
            get {
                return ResourceManager.GetString("Off", resourceCulture);
            }
        }
        
        public static string OfParticle {
            get {
                return ResourceManager.GetString("OfParticle", resourceCulture);
            }
        }
        
        /// <summary>
        /// OK sorts after OfParticle because "of" precedes "ok" when case is ignored. It is still a
        /// plain key lookup like its neighbours.
        /// </summary>
        public static string OK {
            get {
                return ResourceManager.GetString("OK", resourceCulture);
            }
        }
        
        public static string On {
            get {
                return ResourceManager.GetString("On", resourceCulture);
            }
        }
        
        /// <summary>
        /// OnceEveryDay, OnceEveryMonth and OnceEveryWeek each read their own key. Nothing here
        /// maps them to a schedule interval.
        /// </summary>
        public static string OnceEveryDay {
            get {
                return ResourceManager.GetString("OnceEveryDay", resourceCulture);
            }
        }
        
        public static string OnceEveryMonth {
            get {
                return ResourceManager.GetString("OnceEveryMonth", resourceCulture);
            }
        }
        
        public static string OnceEveryWeek {
            get {
                return ResourceManager.GetString("OnceEveryWeek", resourceCulture);
            }
        }
        
        /// <summary>
        /// Singular and plural are separate keys. Choosing between OnDemandJob and OnDemandJobs by
        /// count is the caller's decision, since neither getter takes a number.
        /// </summary>
        public static string OnDemandJob {
            get {
                return ResourceManager.GetString("OnDemandJob", resourceCulture);
            }
        }
        
        public static string OnDemandJobs {
            get {
                return ResourceManager.GetString("OnDemandJobs", resourceCulture);
            }
        }
        
        public static string OnlyFullBackups {
            get {
                return ResourceManager.GetString("OnlyFullBackups", resourceCulture);
            }
        }
        
        public static string Onwards {
            get {
                return ResourceManager.GetString("Onwards", resourceCulture);
            }
        }
        
        /// <summary>
        /// OpenAddVADialog is the key passed to GetString. The getter only returns text and opens
        /// nothing itself.
        /// </summary>
        public static string OpenAddVADialog {
            get {
                return ResourceManager.GetString("OpenAddVADialog", resourceCulture);
            }
        }
        
        public static string OpeningManifest {
            get {
                return ResourceManager.GetString("OpeningManifest", resourceCulture);
            }
        }
        
        /// <summary>
        /// Opensnapshotsarenotsupported sorts after OpeningManifest because "openi" precedes
        /// "opens". Its key keeps the same run-together lowercase tail as the property.
        /// </summary>
        public static string Opensnapshotsarenotsupported {
            get {
                return ResourceManager.GetString("Opensnapshotsarenotsupported", resourceCulture);
            }
        }
        
        /// <summary>
        /// Option, OptionFlags, Options and OptionsSet are independent keys. OptionFlags sorts
        /// after the Optional entries because "optionf" follows "optional" when case is ignored.
        /// </summary>
        public static string Option {
            get {
                return ResourceManager.GetString("Option", resourceCulture);
            }
        }
        
        public static string OptionalDescription {
            get {
                return ResourceManager.GetString("OptionalDescription", resourceCulture);
            }
        }
        
        /// <summary>
        /// OptionalFooterText and OptionalHeaderText are separate lookups. Code that renders both a
        /// header and a footer reads each one on its own.
        /// </summary>
        public static string OptionalFooterText {
            get {
                return ResourceManager.GetString("OptionalFooterText", resourceCulture);
            }
        }
        
        public static string OptionalHeaderText {
            get {
                return ResourceManager.GetString("OptionalHeaderText", resourceCulture);
            }
        }
        
        public static string OptionFlags {
            get {
                return ResourceManager.GetString("OptionFlags", resourceCulture);
            }
        }
        
        public static string Options {
            get {
                return ResourceManager.GetString("Options", resourceCulture);
            }
        }
        
        public static string OptionsSet {
            get {
                return ResourceManager.GetString("OptionsSet", resourceCulture);
            }
        }
        
        public static string OriginalName {
            get {
                return ResourceManager.GetString("OriginalName", resourceCulture);
            }
        }
        
        /// <summary>
        /// OriginalSize, OriginalSizeGB and OriginalVMSizeMB return labels only. No getter converts
        /// units, so a caller showing a size supplies and converts the number itself.
        /// </summary>
        public static string OriginalSize {
            get {
                return ResourceManager.GetString("OriginalSize", resourceCulture);
            }
        }
        
        public static string OriginalSizeGB {
            get {
                return ResourceManager.GetString("OriginalSizeGB", resourceCulture);
            }
        }
        
        public static string OriginalVMSizeMB {
            get {
                return ResourceManager.GetString("OriginalVMSizeMB", resourceCulture);
            }
        }
        
        /// <summary>
        /// OriginHost sorts after the Original entries because comparing "origina" with "originh"
        /// puts "a" first.
        /// </summary>
        public static string OriginHost {
            get {
                return ResourceManager.GetString("OriginHost", resourceCulture);
            }
        }
        
        public static string Orphaned {
            get {
                return ResourceManager.GetString("Orphaned", resourceCulture);
            }
        }
        
        /// <summary>
        /// OSCulture, OSInfo and OSUICulture are looked up under resourceCulture like every other
        /// key. Within the getter, no culture value other than resourceCulture is read.
        /// </summary>
        public static string OSCulture {
            get {
                return ResourceManager.GetString("OSCulture", resourceCulture);
            }
        }
        
        public static string OSInfo {
            get {
                return ResourceManager.GetString("OSInfo", resourceCulture);
            }
        }
        
        public static string OSUICulture {
            get {
                return ResourceManager.GetString("OSUICulture", resourceCulture);
            }
        }
        
        public static string Other {
            get {
                return ResourceManager.GetString("Other", resourceCulture);
            }
        }
        
        public static string OutputLocation {
            get {
                return ResourceManager.GetString("OutputLocation", resourceCulture);
            }
        }
        
        /// <summary>
        /// OverrideIPAddress returns label text only. No address is read, parsed or validated here.
        /// </summary>
        public static string OverrideIPAddress {
            get {
                return ResourceManager.GetString("OverrideIPAddress", resourceCulture);
            }
        }
        
        public static string OverTheLast {
            get {
                return ResourceManager.GetString("OverTheLast", resourceCulture);
            }
        }
        
        /// <summary>
        /// OverwriteFailedWithErrorVMIsRemoved and OverwriteFlagFalseUnableToPerform are distinct
        /// keys. The getters run no overwrite logic and report no flag values, they only return
        /// text.
        /// </summary>
        public static string OverwriteFailedWithErrorVMIsRemoved {
            get {
                return ResourceManager.GetString("OverwriteFailedWithErrorVMIsRemoved", resourceCulture);
            }
        }
        
        public static string OverwriteFlagFalseUnableToPerform {
            get {
                return ResourceManager.GetString("OverwriteFlagFalseUnableToPerform", resourceCulture);
            }
        }
        
        /// <summary>
        /// PageSetup begins the P names. Its lookup uses the same resourceCulture as every earlier
        /// accessor.
        /// </summary>
        public static string PageSetup {
            get {
                return ResourceManager.GetString("PageSetup", resourceCulture);
            }
        }
        
        public static string ParavirtualizationNotSupported {
            get {
                return ResourceManager.GetString("ParavirtualizationNotSupported", resourceCulture);
            }
        }
        
        public static string PartialLoad {
            get {
                return ResourceManager.GetString("PartialLoad", resourceCulture);
            }
        }
        
        /// <summary>
        /// Password, PasswordColon, PasswordRepository, PasswordToAccessManifestFile and
        /// PasswordToDecryptTheManifest return resource text for their keys. No credential value is
        /// read or stored by any of these getters.
        /// </summary>
        public static string Password {
            get {
                return ResourceManager.GetString("Password", resourceCulture);
            }
        }
        
        /// <summary>
        /// PasswordColon is a separate entry rather than Password with a colon appended in code.
        /// Each culture's entry supplies its own punctuation.
        /// </summary>
        public static string PasswordColon {
            get {
                return ResourceManager.GetString("PasswordColon", resourceCulture);
            }
        }
        
        public static string PasswordRepository {
            get {
                return ResourceManager.GetString("PasswordRepository", resourceCulture);
            }
        }
        
        public static string PasswordToAccessManifestFile {
            get {
                return ResourceManager.GetString("PasswordToAccessManifestFile", resourceCulture);
            }
        }
        
        public static string PasswordToDecryptTheManifest {
            get {
                return ResourceManager.GetString("PasswordToDecryptTheManifest", resourceCulture);
            }
        }
        
        /// <summary>
        /// PatentStatement sorts after the Password entries because "pat" follows "pas" when case
        /// is ignored.
        /// </summary>
        public static string PatentStatement {
            get {
                return ResourceManager.GetString("PatentStatement", resourceCulture);
            }
        }
        
        public static string PathCouldNotBeFound {
            get {
                return ResourceManager.GetString("PathCouldNotBeFound", resourceCulture);
            }
        }
        
        /// <summary>
        /// PathToAccessManifestFile, PathToFooterLogo and PathToHeaderLogo return labels. None of
        /// them checks or resolves a filesystem path.
        /// </summary>
        public static string PathToAccessManifestFile {
            get {
                return ResourceManager.GetString("PathToAccessManifestFile", resourceCulture);
            }
        }
        
        public static string PathToFooterLogo {
            get {
                return ResourceManager.GetString("PathToFooterLogo", resourceCulture);
            }
        }
        
        public static string PathToHeaderLogo {
            get {
                return ResourceManager.GetString("PathToHeaderLogo", resourceCulture);
            }
        }
        
        /// <summary>
        /// PDF comes after PathToHeaderLogo because "pd" follows "pa" when case is ignored. It is
        /// an ordinary key lookup.
        /// </summary>
        public static string PDF {
            get {
                return ResourceManager.GetString("PDF", resourceCulture);
            }
        }
        
        /// <summary>
        /// PerformamanualInstall and PerformanautomaticInstall keep their run-together spellings in
        /// both identifier and literal. They sort before PerformNetworkBackupOnFailure entries
        /// because "performa" precedes "performn".
        /// </summary>
        public static string PerformamanualInstall {
            get {
                return ResourceManager.GetString("PerformamanualInstall", resourceCulture);
            }
        }
        
        public static string PerformanautomaticInstall {
            get {
                return ResourceManager.GetString("PerformanautomaticInstall", resourceCulture);
            }
        }
        
        /// <summary>
        /// PerformNetworkBackupOnFailureDescription and PerformNetworkBackupOnFailureFriendlyName
        /// follow the same Description and FriendlyName pairing seen for NFS and NoFlags. Each half
        /// is its own lookup.
        /// </summary>
        public static string PerformNetworkBackupOnFailureDescription {
            get {
                return ResourceManager.GetString("PerformNetworkBackupOnFailureDescription", resourceCulture);
            }
        }
        
        public static string PerformNetworkBackupOnFailureFriendlyName {
            get {
                return ResourceManager.GetString("PerformNetworkBackupOnFailureFriendlyName", resourceCulture);
            }
        }
        
        public static string PerpetualLicense {
            get {
                return ResourceManager.GetString("PerpetualLicense", resourceCulture);
            }
        }
        
        public static string PhyMachineSummaryViewErrorMsg {
            get {
                return ResourceManager.GetString("PhyMachineSummaryViewErrorMsg", resourceCulture);
            }
        }
        
        /// <summary>
        /// physical, PhysicalCapital and PhysicalUpper are separate keys, not one value recased in
        /// code. Each culture's entry supplies its own casing, and no ToUpper or ToLower call
        /// happens here.
        /// </summary>
        public static string physical {
            get {
                return ResourceManager.GetString("physical", resourceCulture);
            }
        }
        
        public static string PhysicalBackup {
            get {
                return ResourceManager.GetString("PhysicalBackup", resourceCulture);
            }
        }
        
        public static string PhysicalCapital {
            get {
                return ResourceManager.GetString("PhysicalCapital", resourceCulture);
            }
        }
        
        /// <summary>
        /// PhysicalClientCantDetectCantConnect and PhysicalClientDetectedCantConnect are separate
        /// keys. Picking the right one for a connection outcome is left to the caller, since
        /// neither getter inspects any client.
        /// </summary>
        public static string PhysicalClientCantDetectCantConnect {
            get {
                return ResourceManager.GetString("PhysicalClientCantDetectCantConnect", resourceCulture);
            }
        }
        
        public static string PhysicalClientDetectedCantConnect {
            get {
                return ResourceManager.GetString("PhysicalClientDetectedCantConnect", resourceCulture);
            }
        }
        
        public static string PhysicalConnectionAlreadyExists {
            get {
                return ResourceManager.GetString("PhysicalConnectionAlreadyExists", resourceCulture);
            }
        }
        
        public static string PhysicalDiskMappingMessage {
            get {
                return ResourceManager.GetString("PhysicalDiskMappingMessage", resourceCulture);
            }
        }
        
        public static string PhysicalLicensing {
            get {
                return ResourceManager.GetString("PhysicalLicensing", resourceCulture);
            }
        }
        
        /// <summary>
        /// PhysicalMachine and the PhysicalMachine accessors after it each read their own entry.
        /// PhysicalMachines sorts after PhysicalMachineInventoryTemplate because "physicalmachinei"
        /// precedes "physicalmachines".
        /// </summary>
        public static string PhysicalMachine {
            get {
                return ResourceManager.GetString("PhysicalMachine", resourceCulture);
            }
        }
        
        public static string PhysicalMachineBackup {
            get {
                return ResourceManager.GetString("PhysicalMachineBackup", resourceCulture);
            }
        }
        
        public static string PhysicalMachineCredentials {
            get {
                return ResourceManager.GetString("PhysicalMachineCredentials", resourceCulture);
            }
        }
        
        public static string PhysicalMachineDiskViewDescription {
            get {
                return ResourceManager.GetString("PhysicalMachineDiskViewDescription", resourceCulture);
            }
        }
        
        public static string PhysicalMachineDiskViewName {
            get {
                return ResourceManager.GetString("PhysicalMachineDiskViewName", resourceCulture);
            }
        }
        
        /// <summary>
        /// PhysicalMachineInCap keeps its mixed casing in the literal. The key must stay identical
        /// to the entry name for this getter to read it.
        /// </summary>
        public static string PhysicalMachineInCap {
            get {
                return ResourceManager.GetString("PhysicalMachineInCap", resourceCulture);
            }
        }
        
        public static string PhysicalMachineInventoryTemplate {
            get {
                return ResourceManager.GetString("PhysicalMachineInventoryTemplate", resourceCulture);
            }
        }
        
        public static string PhysicalMachines {
            get {
                return ResourceManager.GetString("PhysicalMachines", resourceCulture);
            }
        }
        
        public static string PhysicalUpper {
            get {
                return ResourceManager.GetString("PhysicalUpper", resourceCulture);
            }
        }
        
        /// <summary>
        /// PleaseCheckYourCredentials begins a long run of Please accessors. Each one is still a
        /// single independent lookup with no shared wording between entries.
        /// </summary>
        public static string PleaseCheckYourCredentials {
            get {
                return ResourceManager.GetString("PleaseCheckYourCredentials", resourceCulture);
            }
        }
        
        public static string PleaseEnterASetOfCredentialsForAccessing {
            get {
                return ResourceManager.GetString("PleaseEnterASetOfCredentialsForAccessing", resourceCulture);
            }
        }
        
        public static string PleaseEnterBugDetailsAndStepsHere {
            get {
                return ResourceManager.GetString("PleaseEnterBugDetailsAndStepsHere", resourceCulture);
            }
        }
        
        /// <summary>
        /// PleaseEnterLocOfManifest, PleaseEnterPWDToConnManifest and
        /// PleaseEnterUserNameToConnMainifest keep their abbreviations and spellings exactly. Those
        /// literals are the keys, so they must match the entry names as written.
        /// </summary>
        public static string PleaseEnterLocOfManifest {
            get {
                return ResourceManager.GetString("PleaseEnterLocOfManifest", resourceCulture);
            }
        }
        
        public static string PleaseEnterPWDToConnManifest {
            get {
                return ResourceManager.GetString("PleaseEnterPWDToConnManifest", resourceCulture);
            }
        }
        
        public static string PleaseEnterRootPassword {
            get {
                return ResourceManager.GetString("PleaseEnterRootPassword", resourceCulture);
            }
        }
        
        public static string PleaseEnterTheBodyText {
            get {
                return ResourceManager.GetString("PleaseEnterTheBodyText", resourceCulture);
            }
        }
        
        public static string PleaseEnterTheSubject {
            get {
                return ResourceManager.GetString("PleaseEnterTheSubject", resourceCulture);
            }
        }
        
        public static string PleaseEnterUserNameToConnMainifest {
            get {
                return ResourceManager.GetString("PleaseEnterUserNameToConnMainifest", resourceCulture);
            }
        }
        
        public static string PleaseEnterValidManifest {
            get {
                return ResourceManager.GetString("PleaseEnterValidManifest", resourceCulture);
            }
        }
        
        /// <summary>
        /// PleaseEnterValidPortNum returns text only. No port number is parsed or range-checked by
        /// this getter.
        /// </summary>
        public static string PleaseEnterValidPortNum {
            get {
                return ResourceManager.GetString("PleaseEnterValidPortNum", resourceCulture);
            }
        }
        
        public static string PleaseEnterValidSMTPServer {
            get {
                return ResourceManager.GetString("PleaseEnterValidSMTPServer", resourceCulture);
            }
        }
        
        /// <summary>
        /// The numbers in these key names belong to the literal key only. No getter here checks or
        /// enforces a range, so whatever validation shows this text holds its limits on its own.
        /// </summary>
        public static string PleaseEnterValueBeteen1And4 {
            get {
                return ResourceManager.GetString("PleaseEnterValueBeteen1And4", resourceCulture);
            }
        }
        
        /// <summary>
        /// PleaseEnterValueBetween1And20 sorts before Between1And5 and Between1And999Hr because the
        /// comparison is by character, so "1and2" precedes "1and5" and "1and9".
        /// </summary>
        public static string PleaseEnterValueBetween1And20 {
            get {
                return ResourceManager.GetString("PleaseEnterValueBetween1And20", resourceCulture);
            }
        }
        
        public static string PleaseEnterValueBetween1And5 {
            get {
                return ResourceManager.GetString("PleaseEnterValueBetween1And5", resourceCulture);
            }
        }
        
        public static string PleaseEnterValueBetween1And999Hr {
            get {
                return ResourceManager.GetString("PleaseEnterValueBetween1And999Hr", resourceCulture);
            }
        }
        
        /// <summary>
        /// PleaseEnterValueGreaterThanOrEqualTo1 and its To2 counterpart are two keys. The getter
        /// cannot produce the other bound's text by substitution.
        /// </summary>
        public static string PleaseEnterValueGreaterThanOrEqualTo1 {
            get {
                return ResourceManager.GetString("PleaseEnterValueGreaterThanOrEqualTo1", resourceCulture);
            }
        }
        
        public static string PleaseEnterValueGreaterThanOrEqualTo2 {
            get {
                return ResourceManager.GetString("PleaseEnterValueGreaterThanOrEqualTo2", resourceCulture);
            }
        }
        
        /// <summary>
        /// Pleaseexaminethesettingsand sorts after the PleaseEnter entries because "pleaseen"
        /// precedes "pleaseex" when case is ignored.
        /// </summary>
        public static string Pleaseexaminethesettingsand {
            get {
                return ResourceManager.GetString("Pleaseexaminethesettingsand", resourceCulture);
            }
        }
        
        public static string PleaseFillBugInfo {
            get {
                return ResourceManager.GetString("PleaseFillBugInfo", resourceCulture);
            }
        }
        
        public static string PleaseProvideCredentailsForSelectedVC {
            get {
                return ResourceManager.GetString("PleaseProvideCredentailsForSelectedVC", resourceCulture);
            }
        }
        
        /// <summary>
        /// PleaseProvideCredentialsForSelectedHosts sorts after
        /// PleaseProvideCredentailsForSelectedVC because "credenta" precedes "credenti". Both keep
        /// exactly the spelling shown.
        /// </summary>
        public static string PleaseProvideCredentialsForSelectedHosts {
            get {
                return ResourceManager.GetString("PleaseProvideCredentialsForSelectedHosts", resourceCulture);
            }
        }
        
        public static string PleaseProvideNameForSearch {
            get {
                return ResourceManager.GetString("PleaseProvideNameForSearch", resourceCulture);
            }
        }
        
        /// <summary>
        /// PleaseprovidethecredentialsfortheixleVanBackup keeps ixleVan in its literal as written.
        /// The lookup uses that whole run-together string as the key.
        /// </summary>
        public static string PleaseprovidethecredentialsfortheixleVanBackup {
            get {
                return ResourceManager.GetString("PleaseprovidethecredentialsfortheixleVanBackup", resourceCulture);
            }
        }
        
        public static string PleaseSelectEmailAddresses {
            get {
                return ResourceManager.GetString("PleaseSelectEmailAddresses", resourceCulture);
            }
        }
        
        /// <summary>
        /// PleaseSelectEmailAddresses, PleaseSelectSearchType, Pleaseselectthemanifestfile and
        /// PleaseSelectWhatToReport sort by their letters after "select", ignoring case: e, s, t,
        /// w.
        /// </summary>
        public static string PleaseSelectSearchType {
            get {
                return ResourceManager.GetString("PleaseSelectSearchType", resourceCulture);
            }
        }
        
        public static string Pleaseselectthemanifestfile {
            get {
                return ResourceManager.GetString("Pleaseselectthemanifestfile", resourceCulture);
            }
        }
        
        public static string PleaseSelectWhatToReport {
            get {
                return ResourceManager.GetString("PleaseSelectWhatToReport", resourceCulture);
            }
        }
        
        public static string PleaseshutdownandrestartvRangeProService {
            get {
                return ResourceManager.GetString("PleaseshutdownandrestartvRangeProService", resourceCulture);
            }
        }
        
        /// <summary>
        /// PleaseSpecifyBugFreq and PleaseSupplyDetailedBugDescription are separate keys. A bug
        /// form that shows both reads each one independently.
        /// </summary>
        public static string PleaseSpecifyBugFreq {
            get {
                return ResourceManager.GetString("PleaseSpecifyBugFreq", resourceCulture);
            }
        }
        
        public static string PleaseSupplyDetailedBugDescription {
            get {
                return ResourceManager.GetString("PleaseSupplyDetailedBugDescription", resourceCulture);
            }
        }
        
        /// <summary>
        /// PleaseWait and PleaseWaitUntilLoadingCompletes are separate lookups. Reading the longer
        /// key never falls back to the shorter one here.
        /// </summary>
        public static string PleaseWait {
            get {
                return ResourceManager.GetString("PleaseWait", resourceCulture);
            }
        }
        
        public static string PleaseWaitUntilLoadingCompletes {
            get {
                return ResourceManager.GetString("PleaseWaitUntilLoadingCompletes", resourceCulture);
            }
        }
        
        public static string PortNumber {
            get {
                return ResourceManager.GetString("PortNumber", resourceCulture);
            }
        }
        
        /// <summary>
        /// PoundAborted, PoundCanceled, PoundFailed and PoundSuccessful are separate reads. Picking
        /// one by outcome is the caller's job, since no getter here takes a status.
        /// </summary>
        public static string PoundAborted {
            get {
                return ResourceManager.GetString("PoundAborted", resourceCulture);
            }
        }
        
        public static string PoundCanceled {
            get {
                return ResourceManager.GetString("PoundCanceled", resourceCulture);
            }
        }
        
        public static string PoundFailed {
            get {
                return ResourceManager.GetString("PoundFailed", resourceCulture);
            }
        }
        
        public static string PoundSuccessful {
            get {
                return ResourceManager.GetString("PoundSuccessful", resourceCulture);
            }
        }
        
        /// <summary>
        /// PowerOff, PowerOn and PowerState return labels. No getter queries or changes any
        /// machine's power.
        /// </summary>
        public static string PowerOff {
            get {
                return ResourceManager.GetString("PowerOff", resourceCulture);
            }
        }
        
        public static string PowerOn {
            get {
                return ResourceManager.GetString("PowerOn", resourceCulture);
            }
        }
        
        public static string PowerState {
            get {
                return ResourceManager.GetString("PowerState", resourceCulture);
            }
        }
        
        /// <summary>
        /// Eight accessors cover four power states, each with a Description key and a FriendlyName
        /// key. The state name sits in the middle of the key, so each is looked up by its full
        /// literal and never assembled from parts.
        /// </summary>
        public static string PowerStateTypesPoweredOffDescription {
            get {
                return ResourceManager.GetString("PowerStateTypesPoweredOffDescription", resourceCulture);
            }
        }
        
        public static string PowerStateTypesPoweredOffFriendlyName {
            get {
                return ResourceManager.GetString("PowerStateTypesPoweredOffFriendlyName", resourceCulture);
            }
        }
        
        public static string PowerStateTypesPoweredOnDescription {
            get {
                return ResourceManager.GetString("PowerStateTypesPoweredOnDescription", resourceCulture);
            }
        }
        
        public static string PowerStateTypesPoweredOnFriendlyName {
            get {
                return ResourceManager.GetString("PowerStateTypesPoweredOnFriendlyName", resourceCulture);
            }
        }
        
        public static string PowerStateTypesSuspendedDescription {
            get {
                return ResourceManager.GetString("PowerStateTypesSuspendedDescription", resourceCulture);
            }
        }
        
        public static string PowerStateTypesSuspendedFriendlyName {
            get {
                return ResourceManager.GetString("PowerStateTypesSuspendedFriendlyName", resourceCulture);
            }
        }
        
        public static string PowerStateTypesUnknownDescription {
            get {
                return ResourceManager.GetString("PowerStateTypesUnknownDescription", resourceCulture);
            }
        }
        
        public static string PowerStateTypesUnknownFriendlyName {
            get {
                return ResourceManager.GetString("PowerStateTypesUnknownFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        /// PreparingOverwriteVM sorts before Preseededvirtualmachinehasbeen because "prep" precedes
        /// "pres". Each keeps its own exact key.
        /// </summary>
        public static string PreparingOverwriteVM {
            get {
                return ResourceManager.GetString("PreparingOverwriteVM", resourceCulture);
            }
        }
        
        public static string Preseededvirtualmachinehasbeen {
            get {
                return ResourceManager.GetString("Preseededvirtualmachinehasbeen", resourceCulture);
            }
        }
        
        public static string PreviousPage {
            get {
                return ResourceManager.GetString("PreviousPage", resourceCulture);
            }
        }
        
        /// <summary>
        /// PrimaryDatastore and PrimarydatatoreIsEmpty differ in spelling and casing inside the
        /// key. Each literal must match its own entry name exactly.
        /// </summary>
        public static string PrimaryDatastore {
            get {
                return ResourceManager.GetString("PrimaryDatastore", resourceCulture);
            }
        }
        
        public static string PrimarydatatoreIsEmpty {
            get {
                return ResourceManager.GetString("PrimarydatatoreIsEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        /// Print and PrintPreview are independent entries. PrintPreview is not Print with a suffix
        /// added in code.
        /// </summary>
        public static string Print {
            get {
                return ResourceManager.GetString("Print", resourceCulture);
            }
        }
        
        public static string PrintPreview {
            get {
                return ResourceManager.GetString("PrintPreview", resourceCulture);
            }
        }
        
        /// <summary>
        /// ProcessedColon carries its punctuation in the resource entry, as PasswordColon does. It
        /// sorts before Processes because "processed" precedes "processes".
        /// </summary>
        public static string ProcessedColon {
            get {
                return ResourceManager.GetString("ProcessedColon", resourceCulture);
            }
        }
        
        public static string Processes {
            get {
                return ResourceManager.GetString("Processes", resourceCulture);
            }
        }
        
        /// <summary>
        /// Product, ProductLicense and ProductTitle are three lookups. Nothing here reads license
        /// state; only text is returned.
        /// </summary>
        public static string Product {
            get {
                return ResourceManager.GetString("Product", resourceCulture);
            }
        }
        
        public static string ProductLicense {
            get {
                return ResourceManager.GetString("ProductLicense", resourceCulture);
            }
        }
        
        public static string ProductTitle {
            get {
                return ResourceManager.GetString("ProductTitle", resourceCulture);
            }
        }
        
        public static string Programs {
            get {
                return ResourceManager.GetString("Programs", resourceCulture);
            }
        }
        
        public static string Progress {
            get {
                return ResourceManager.GetString("Progress", resourceCulture);
            }
        }
        
        /// <summary>
        /// ProgressMonitor is a separate key from Progress. Sharing a prefix gives no fallback
        /// between the two in this code.
        /// </summary>
        public static string ProgressMonitor {
            get {
                return ResourceManager.GetString("ProgressMonitor", resourceCulture);
            }
        }
        
        /// <summary>
        /// PromptOverwriteRepository and PromptUpdateRepositoryPath return prompt text only. Any
        /// confirmation and the action that follows are handled by callers.
        /// </summary>
        public static string PromptOverwriteRepository {
            get {
                return ResourceManager.GetString("PromptOverwriteRepository", resourceCulture);
            }
        }
        
        public static string PromptUpdateRepositoryPath {
            get {
                return ResourceManager.GetString("PromptUpdateRepositoryPath", resourceCulture);
            }
        }
        
        /// <summary>
        /// Properties is a string accessor whose name matches the namespace segment Properties.
        /// Inside the class, the identifier refers to this member.
        /// </summary>
        public static string Properties {
            get {
                return ResourceManager.GetString("Properties", resourceCulture);
            }
        }
        
        /// <summary>
        /// ProvidesSummaryOfCurrentResource is last in the sorted order and works like every other
        /// accessor: one GetString call with its own name as the key, and the result returned as
        /// is.
        /// </summary>
        public static string ProvidesSummaryOfCurrentResource {
            get {
                return ResourceManager.GetString("ProvidesSummaryOfCurrentResource", resourceCulture);
            }
        }
    }
}
