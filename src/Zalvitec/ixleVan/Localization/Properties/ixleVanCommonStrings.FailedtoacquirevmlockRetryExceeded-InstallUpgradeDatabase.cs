/*
 * Exposes localized text as read-only static string properties of the partial class
 * ixleVanCommonStrings, covering keys from FailedtoacquirevmlockRetryExceeded through
 * InstallUpgradeDatabase. Every getter works the same way: it passes a string literal that matches
 * its own property name to ResourceManager.GetString along with resourceCulture, and returns the
 * result unchanged. Nothing is stored here, so each read does a fresh lookup using whatever
 * resourceCulture holds at that moment. There are no setters and no required call order. The
 * properties share only the ResourceManager and resourceCulture members, and each one works only
 * if a resource entry exists under its exact key text.
 */
namespace Zalvitec.ixleVan.Localization.Properties {
    public partial class ixleVanCommonStrings {
        
        /// <summary>
        /// This property and the next two share the prefix Failedtoacquirevmlock and differ only in
        /// their suffix. Each one passes its own full name as the key, so a caller picks the
        /// message by picking the property. None of the three looks up or falls back to another.
        /// </summary>
        public static string FailedtoacquirevmlockRetryExceeded {
            get {
                return ResourceManager.GetString("FailedtoacquirevmlockRetryExceeded", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is the literal "FailedtoacquirevmlockSSH", with SSH in capitals. Renaming the
        /// property does not change this literal, so both must be edited together to keep reading
        /// the same entry.
        /// </summary>
        public static string FailedtoacquirevmlockSSH {
            get {
                return ResourceManager.GetString("FailedtoacquirevmlockSSH", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the third of the Failedtoacquirevmlock accessors. It reads its entry through the
        /// same resourceCulture as its siblings, so all three switch culture together.
        /// </summary>
        public static string FailedtoacquirevmlockTimeout {
            get {
                return ResourceManager.GetString("FailedtoacquirevmlockTimeout", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key keeps the lower-case run "Failedtoconnecttorepository" exactly as written. A key
        /// that differs in letter case is a different key string.
        /// </summary>
        public static string Failedtoconnecttorepository {
            get {
                return ResourceManager.GetString("Failedtoconnecttorepository", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns the entry stored under "FailedToCreateAbmFilter". The result is text only; this
        /// getter does not create or inspect anything.
        /// </summary>
        public static string FailedToCreateAbmFilter {
            get {
                return ResourceManager.GetString("FailedToCreateAbmFilter", resourceCulture);
            }
        }
        
        /// <summary>
        /// The product name sits inside the key in its mixed-case form,
        /// "FailedtocreateixleVansnapshot". Any resource entry must use that same spelling for this
        /// getter to find it.
        /// </summary>
        public static string FailedtocreateixleVansnapshot {
            get {
                return ResourceManager.GetString("FailedtocreateixleVansnapshot", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key spells "VSS" in capitals, while the next property spells it "Vss". The two are
        /// separate entries, and copying one key's spelling into the other would point a property
        /// at the wrong entry.
        /// </summary>
        public static string FailedToCreateVSSSnapshot {
            get {
                return ResourceManager.GetString("FailedToCreateVSSSnapshot", resourceCulture);
            }
        }
        
        /// <summary>
        /// The underscore and the "_NoVolumes" suffix are part of the key literal. This entry is
        /// therefore distinct from FailedToCreateVSSSnapshot above, even though the names overlap.
        /// </summary>
        public static string FailedToCreateVssSnapshot_NoVolumes {
            get {
                return ResourceManager.GetString("FailedToCreateVssSnapshot_NoVolumes", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is the whole literal "Failedtodeletetemporary". Nothing after the last word is
        /// appended at run time, so the looked-up text is exactly what the entry holds.
        /// </summary>
        public static string Failedtodeletetemporary {
            get {
                return ResourceManager.GetString("Failedtodeletetemporary", resourceCulture);
            }
        }
        
        /// <summary>
        /// This property name starts with a lower-case letter, and the key literal matches it. The
        /// next property extends the same key with "Created", giving a separate entry.
        /// </summary>
        public static string failedtohavetask {
            get {
                return ResourceManager.GetString("failedtohavetask", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "failedtohavetaskCreated": a lower-case start followed by a capital C. It
        /// does not share its text with failedtohavetask above; each reads its own entry.
        /// </summary>
        public static string failedtohavetaskCreated {
            get {
                return ResourceManager.GetString("failedtohavetaskCreated", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key uses "Vss" in mixed case and the abbreviated "Snap". The next property uses
        /// "VSS" and "Snapshot", so each reads a different resource entry.
        /// </summary>
        public static string FailedToRemoveExistingVssSnap {
            get {
                return ResourceManager.GetString("FailedToRemoveExistingVssSnap", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "FailedToRemoveVSSSnapshot". Its casing matches FailedToCreateVSSSnapshot,
        /// not the mixed-case Vss keys around it.
        /// </summary>
        public static string FailedToRemoveVSSSnapshot {
            get {
                return ResourceManager.GetString("FailedToRemoveVSSSnapshot", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns the entry under "FailedtosetVMevent", with VM in capitals inside an otherwise
        /// lower-case run.
        /// </summary>
        public static string FailedtosetVMevent {
            get {
                return ResourceManager.GetString("FailedtosetVMevent", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is the literal "FailedToStopService". The getter returns text only and has no
        /// effect on any service.
        /// </summary>
        public static string FailedToStopService {
            get {
                return ResourceManager.GetString("FailedToStopService", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns the text stored under "Failedtoswitchdatabase". Each read repeats the lookup, so
        /// the result follows any change to resourceCulture made between reads.
        /// </summary>
        public static string Failedtoswitchdatabase {
            get {
                return ResourceManager.GetString("Failedtoswitchdatabase", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "FailedtoupdateVMnotes". Like the other accessors, it takes no arguments, so
        /// any values to show with the message must be supplied by the caller.
        /// </summary>
        public static string FailedtoupdateVMnotes {
            get {
                return ResourceManager.GetString("FailedtoupdateVMnotes", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key literal is "FailedVMBIOSRetreival", copied character for character from the
        /// property name. A resource entry must match this exact spelling for the lookup to reach
        /// it.
        /// </summary>
        public static string FailedVMBIOSRetreival {
            get {
                return ResourceManager.GetString("FailedVMBIOSRetreival", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns the entry under "Failingoverwithnosynchronization". The key is one unbroken
        /// lower-case run after the leading capital.
        /// </summary>
        public static string Failingoverwithnosynchronization {
            get {
                return ResourceManager.GetString("Failingoverwithnosynchronization", resourceCulture);
            }
        }
        
        /// <summary>
        /// "Failover" is the shortest key in this group. The next property builds on the same stem,
        /// but it is a separate key with its own entry.
        /// </summary>
        public static string Failover {
            get {
                return ResourceManager.GetString("Failover", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "FailoverInstructions". It does not combine with or include the text from
        /// Failover.
        /// </summary>
        public static string FailoverInstructions {
            get {
                return ResourceManager.GetString("FailoverInstructions", resourceCulture);
            }
        }
        
        /// <summary>
        /// This property and the next two all start with FailureCreatingDatastoreLock. The suffixes
        /// are part of each key, so the three getters read three unrelated entries.
        /// </summary>
        public static string FailureCreatingDatastoreLock {
            get {
                return ResourceManager.GetString("FailureCreatingDatastoreLock", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key ends in the digits "01", exactly as the property name does, and those digits are
        /// part of the literal passed to GetString.
        /// </summary>
        public static string FailureCreatingDatastoreLockForVM01 {
            get {
                return ResourceManager.GetString("FailureCreatingDatastoreLockForVM01", resourceCulture);
            }
        }
        
        /// <summary>
        /// The trailing digits are part of the key literal, so this entry is distinct from the two
        /// shorter FailureCreatingDatastoreLock keys above.
        /// </summary>
        public static string FailureCreatingDatastoreLockInvalidData0123 {
            get {
                return ResourceManager.GetString("FailureCreatingDatastoreLockInvalidData0123", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns a string, not a bool. Code that needs a truth value cannot use this result
        /// directly; it is the text stored under "False" for the current resourceCulture.
        /// </summary>
        public static string False {
            get {
                return ResourceManager.GetString("False", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "FatalError". Reading it only returns text; no error is raised or recorded
        /// here.
        /// </summary>
        public static string FatalError {
            get {
                return ResourceManager.GetString("FatalError", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns the entry under "Feature", with a single capital at the start.
        /// </summary>
        public static string Feature {
            get {
                return ResourceManager.GetString("Feature", resourceCulture);
            }
        }
        
        /// <summary>
        /// The name FiAmpnish is used as it stands. FinAmpish further down is a separate key with
        /// its letters in a different order, so each property reads its own entry.
        /// </summary>
        public static string FiAmpnish {
            get {
                return ResourceManager.GetString("FiAmpnish", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "FiberToLanFailoverWarning". Its entry is separate from the Failover entries
        /// above despite sharing the word.
        /// </summary>
        public static string FiberToLanFailoverWarning {
            get {
                return ResourceManager.GetString("FiberToLanFailoverWarning", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns the entry under "FileFolder", in the same way as every other accessor here.
        /// </summary>
        public static string FileFolder {
            get {
                return ResourceManager.GetString("FileFolder", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "FileIsTooBigNotEnoughSpace". This getter performs no size or space check; it
        /// only looks up text.
        /// </summary>
        public static string FileIsTooBigNotEnoughSpace {
            get {
                return ResourceManager.GetString("FileIsTooBigNotEnoughSpace", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key, "FileLevelRestore", has three capitals, while the next three keys write
        /// "Filelevelrestore" in lower case. They are different strings and read different entries.
        /// </summary>
        public static string FileLevelRestore {
            get {
                return ResourceManager.GetString("FileLevelRestore", resourceCulture);
            }
        }
        
        /// <summary>
        /// This property and the next two share the lower-case stem "Filelevelrestore" and end in
        /// cancelled, completed and failed. Each is a full, separate key.
        /// </summary>
        public static string Filelevelrestorecancelled {
            get {
                return ResourceManager.GetString("Filelevelrestorecancelled", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "Filelevelrestorecompleted", and its entry is independent of the cancelled
        /// and failed variants beside it.
        /// </summary>
        public static string Filelevelrestorecompleted {
            get {
                return ResourceManager.GetString("Filelevelrestorecompleted", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "Filelevelrestorefailed". It uses the same lower-case stem as its two
        /// siblings, not the mixed-case FileLevelRestore form.
        /// </summary>
        public static string Filelevelrestorefailed {
            get {
                return ResourceManager.GetString("Filelevelrestorefailed", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "FileLevelRestoreFromManifest". The next property appends "Description",
        /// giving a second, independent entry.
        /// </summary>
        public static string FileLevelRestoreFromManifest {
            get {
                return ResourceManager.GetString("FileLevelRestoreFromManifest", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns the description entry that sits beside FileLevelRestoreFromManifest. The two
        /// share no text through this code.
        /// </summary>
        public static string FileLevelRestoreFromManifestDescription {
            get {
                return ResourceManager.GetString("FileLevelRestoreFromManifestDescription", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "FileName". The value is label text from the resources, not a path.
        /// </summary>
        public static string FileName {
            get {
                return ResourceManager.GetString("FileName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns the text under "FileNotFound". No file system access happens here.
        /// </summary>
        public static string FileNotFound {
            get {
                return ResourceManager.GetString("FileNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "FileRestore", which is distinct from the FileLevelRestore and FLR keys in
        /// this group.
        /// </summary>
        public static string FileRestore {
            get {
                return ResourceManager.GetString("FileRestore", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns the entry under "FileServerBackup".
        /// </summary>
        public static string FileServerBackup {
            get {
                return ResourceManager.GetString("FileServerBackup", resourceCulture);
            }
        }
        
        /// <summary>
        /// FileServerTemplateDescription and FileServerTemplateName read two separate keys with the
        /// same stem.
        /// </summary>
        public static string FileServerTemplateDescription {
            get {
                return ResourceManager.GetString("FileServerTemplateDescription", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "FileServerTemplateName".
        /// </summary>
        public static string FileServerTemplateName {
            get {
                return ResourceManager.GetString("FileServerTemplateName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns the entry under "FileSystemNotSupported". No file system is checked.
        /// </summary>
        public static string FileSystemNotSupported {
            get {
                return ResourceManager.GetString("FileSystemNotSupported", resourceCulture);
            }
        }
        
        /// <summary>
        /// The FileTransferProtocol keys are separate from the FTPDescription and FTPFriendlyName
        /// keys further down. Editing one entry leaves the other pair unchanged.
        /// </summary>
        public static string FileTransferProtocolDescription {
            get {
                return ResourceManager.GetString("FileTransferProtocolDescription", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "FileTransferProtocolFriendlyName".
        /// </summary>
        public static string FileTransferProtocolFriendlyName {
            get {
                return ResourceManager.GetString("FileTransferProtocolFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns the text under "FillMeIn", whatever that entry holds for the current culture.
        /// </summary>
        public static string FillMeIn {
            get {
                return ResourceManager.GetString("FillMeIn", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "FilterByVMName". No filtering happens here; the property only returns text.
        /// </summary>
        public static string FilterByVMName {
            get {
                return ResourceManager.GetString("FilterByVMName", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key is all lower case, "filtercreated", matching the property name exactly.
        /// </summary>
        public static string filtercreated {
            get {
                return ResourceManager.GetString("filtercreated", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "FilterSavepointsByDate", with "Savepoints" written as one lower-case word.
        /// The later GoToRepositorySavePoint key capitalizes the P, so the spellings differ between
        /// keys.
        /// </summary>
        public static string FilterSavepointsByDate {
            get {
                return ResourceManager.GetString("FilterSavepointsByDate", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns the entry under "FilterSelection".
        /// </summary>
        public static string FilterSelection {
            get {
                return ResourceManager.GetString("FilterSelection", resourceCulture);
            }
        }
        
        /// <summary>
        /// FilterViewDescription and FilterViewException read two separate entries that share the
        /// stem FilterView.
        /// </summary>
        public static string FilterViewDescription {
            get {
                return ResourceManager.GetString("FilterViewDescription", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "FilterViewException". Reading it returns text and throws nothing of its own.
        /// </summary>
        public static string FilterViewException {
            get {
                return ResourceManager.GetString("FilterViewException", resourceCulture);
            }
        }
        
        /// <summary>
        /// The name FinAmpish is used as it stands. It is a separate key from FiAmpnish above and
        /// from Finished below.
        /// </summary>
        public static string FinAmpish {
            get {
                return ResourceManager.GetString("FinAmpish", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns the entry under "FindPreviousJobs". No search is run.
        /// </summary>
        public static string FindPreviousJobs {
            get {
                return ResourceManager.GetString("FindPreviousJobs", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "Finished". It is separate from the longer
        /// Finishedinitializationofbackupinformation key that follows.
        /// </summary>
        public static string Finished {
            get {
                return ResourceManager.GetString("Finished", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is one long lower-case run after the initial capital:
        /// "Finishedinitializationofbackupinformation".
        /// </summary>
        public static string Finishedinitializationofbackupinformation {
            get {
                return ResourceManager.GetString("Finishedinitializationofbackupinformation", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns the entry under "FinishThis" for the current resourceCulture.
        /// </summary>
        public static string FinishThis {
            get {
                return ResourceManager.GetString("FinishThis", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "First". Fourth, further down, is a separate entry in the same family of
        /// ordinal words.
        /// </summary>
        public static string First {
            get {
                return ResourceManager.GetString("First", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns the entry under "FirstPage", which is separate from the "First" key.
        /// </summary>
        public static string FirstPage {
            get {
                return ResourceManager.GetString("FirstPage", resourceCulture);
            }
        }
        
        /// <summary>
        /// "FLR" is in capitals here, while some later keys use "Flr". These are different strings,
        /// so each property reads only its own entry.
        /// </summary>
        public static string FLR {
            get {
                return ResourceManager.GetString("FLR", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key starts with "Flr" in mixed case. Its entry is separate from any FLR-prefixed
        /// entry.
        /// </summary>
        public static string FlrErrorCount {
            get {
                return ResourceManager.GetString("FlrErrorCount", resourceCulture);
            }
        }
        
        /// <summary>
        /// The return type is string, even though the name ends in Value. A caller that needs a
        /// number has to convert the text itself.
        /// </summary>
        public static string FLRFileMaxLengthValue {
            get {
                return ResourceManager.GetString("FLRFileMaxLengthValue", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns the entry under "FLRFileSelectorDescription".
        /// </summary>
        public static string FLRFileSelectorDescription {
            get {
                return ResourceManager.GetString("FLRFileSelectorDescription", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "FLRFormText".
        /// </summary>
        public static string FLRFormText {
            get {
                return ResourceManager.GetString("FLRFormText", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "FLRFromManifest". It is separate from FileLevelRestoreFromManifest above, so
        /// the two can hold different text.
        /// </summary>
        public static string FLRFromManifest {
            get {
                return ResourceManager.GetString("FLRFromManifest", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns the entry under "FLRFromManifestNotSupportedOnDedup". No check is made here; the
        /// property only reads text.
        /// </summary>
        public static string FLRFromManifestNotSupportedOnDedup {
            get {
                return ResourceManager.GetString("FLRFromManifestNotSupportedOnDedup", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "FLRLoading".
        /// </summary>
        public static string FLRLoading {
            get {
                return ResourceManager.GetString("FLRLoading", resourceCulture);
            }
        }
        
        /// <summary>
        /// FLRServiceErrorMessage and FLRServiceErrorTitle are two separate keys. The getters do
        /// not pair or combine them.
        /// </summary>
        public static string FLRServiceErrorMessage {
            get {
                return ResourceManager.GetString("FLRServiceErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "FLRServiceErrorTitle".
        /// </summary>
        public static string FLRServiceErrorTitle {
            get {
                return ResourceManager.GetString("FLRServiceErrorTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns the entry under "FLRServiceName". The value comes from the resources for the
        /// current resourceCulture, so it can differ by culture.
        /// </summary>
        public static string FLRServiceName {
            get {
                return ResourceManager.GetString("FLRServiceName", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "FLRServiceNotInstalledMessage". Nothing here checks whether anything is
        /// installed.
        /// </summary>
        public static string FLRServiceNotInstalledMessage {
            get {
                return ResourceManager.GetString("FLRServiceNotInstalledMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// This property and the next three share the FLRValidateData prefix and end in Duplicate,
        /// Empty, InvalidChars and MaxLength. No validation runs here; each returns only its
        /// entry's text.
        /// </summary>
        public static string FLRValidateDataDuplicate {
            get {
                return ResourceManager.GetString("FLRValidateDataDuplicate", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "FLRValidateDataEmpty".
        /// </summary>
        public static string FLRValidateDataEmpty {
            get {
                return ResourceManager.GetString("FLRValidateDataEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "FLRValidateDataInvalidChars".
        /// </summary>
        public static string FLRValidateDataInvalidChars {
            get {
                return ResourceManager.GetString("FLRValidateDataInvalidChars", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "FLRValidateDataMaxLength". It is separate from FLRFileMaxLengthValue above,
        /// and neither getter reads the other.
        /// </summary>
        public static string FLRValidateDataMaxLength {
            get {
                return ResourceManager.GetString("FLRValidateDataMaxLength", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "FLRWarning" in capitals. FlrWarningCount below uses the mixed-case "Flr"
        /// form.
        /// </summary>
        public static string FLRWarning {
            get {
                return ResourceManager.GetString("FLRWarning", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "FlrWarningCount". It follows the same mixed-case form as FlrErrorCount.
        /// </summary>
        public static string FlrWarningCount {
            get {
                return ResourceManager.GetString("FlrWarningCount", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns the entry under "FolderFormat". No formatting is applied here, so any
        /// placeholders in the text are returned unfilled.
        /// </summary>
        public static string FolderFormat {
            get {
                return ResourceManager.GetString("FolderFormat", resourceCulture);
            }
        }
        
        /// <summary>
        /// The name FonAmpt is used as it stands. It is a separate key from Font, which follows it.
        /// </summary>
        public static string FonAmpt {
            get {
                return ResourceManager.GetString("FonAmpt", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "Font". The value is text, not a font object.
        /// </summary>
        public static string Font {
            get {
                return ResourceManager.GetString("Font", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns the entry under "FontPickerException".
        /// </summary>
        public static string FontPickerException {
            get {
                return ResourceManager.GetString("FontPickerException", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "FooterStyle", which pairs by name with HeaderStyle further down. Each reads
        /// its own entry.
        /// </summary>
        public static string FooterStyle {
            get {
                return ResourceManager.GetString("FooterStyle", resourceCulture);
            }
        }
        
        /// <summary>
        /// The ForceBackupCase keys from here on mostly come in Description and FriendlyName pairs.
        /// Each half is its own key, so changing one entry never changes the other.
        /// </summary>
        public static string ForceBackupCaseActiveBlockSettingDescription {
            get {
                return ResourceManager.GetString("ForceBackupCaseActiveBlockSettingDescription", resourceCulture);
            }
        }
        
        public static string ForceBackupCaseActiveBlockSettingFriendlyName {
            get {
                return ResourceManager.GetString("ForceBackupCaseActiveBlockSettingFriendlyName", resourceCulture);
            }
        }
        
        public static string ForceBackupCaseCompressionDescription {
            get {
                return ResourceManager.GetString("ForceBackupCaseCompressionDescription", resourceCulture);
            }
        }
        
        public static string ForceBackupCaseCompressionFriendlyName {
            get {
                return ResourceManager.GetString("ForceBackupCaseCompressionFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "ForceBackupCaseEnableQuiescingFriendlyName".
        /// </summary>
        public static string ForceBackupCaseEnableQuiescingFriendlyName {
            get {
                return ResourceManager.GetString("ForceBackupCaseEnableQuiescingFriendlyName", resourceCulture);
            }
        }
        
        public static string ForceBackupCaseExcludedVMsDescription {
            get {
                return ResourceManager.GetString("ForceBackupCaseExcludedVMsDescription", resourceCulture);
            }
        }
        
        public static string ForceBackupCaseExcludedVMsFriendlyName {
            get {
                return ResourceManager.GetString("ForceBackupCaseExcludedVMsFriendlyName", resourceCulture);
            }
        }
        
        public static string ForceBackupCaseIncludedDisksDescription {
            get {
                return ResourceManager.GetString("ForceBackupCaseIncludedDisksDescription", resourceCulture);
            }
        }
        
        public static string ForceBackupCaseIncludedDisksFriendlyName {
            get {
                return ResourceManager.GetString("ForceBackupCaseIncludedDisksFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "ForceBackupCaseInvalidTemplateDescription". Like the others, it returns text
        /// and does not inspect any template.
        /// </summary>
        public static string ForceBackupCaseInvalidTemplateDescription {
            get {
                return ResourceManager.GetString("ForceBackupCaseInvalidTemplateDescription", resourceCulture);
            }
        }
        
        public static string ForceBackupCaseInvalidTemplateFriendlyName {
            get {
                return ResourceManager.GetString("ForceBackupCaseInvalidTemplateFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "ForceBackupCaseNoneDescription".
        /// </summary>
        public static string ForceBackupCaseNoneDescription {
            get {
                return ResourceManager.GetString("ForceBackupCaseNoneDescription", resourceCulture);
            }
        }
        
        public static string ForceBackupCaseNoneFriendlyName {
            get {
                return ResourceManager.GetString("ForceBackupCaseNoneFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key writes "SavePoint" with a capital P, which differs from the lower-case
        /// "Savepoints" in FilterSavepointsByDate.
        /// </summary>
        public static string ForceBackupCaseNoPriorSavePointDescription {
            get {
                return ResourceManager.GetString("ForceBackupCaseNoPriorSavePointDescription", resourceCulture);
            }
        }
        
        public static string ForceBackupCaseNoPriorSavePointFriendlyName {
            get {
                return ResourceManager.GetString("ForceBackupCaseNoPriorSavePointFriendlyName", resourceCulture);
            }
        }
        
        public static string ForceBackupCaseRepositoryModifiedDescription {
            get {
                return ResourceManager.GetString("ForceBackupCaseRepositoryModifiedDescription", resourceCulture);
            }
        }
        
        public static string ForceBackupCaseRepositoryModifiedFriendlyName {
            get {
                return ResourceManager.GetString("ForceBackupCaseRepositoryModifiedFriendlyName", resourceCulture);
            }
        }
        
        public static string ForceBackupCaseRetentionPolicyDescription {
            get {
                return ResourceManager.GetString("ForceBackupCaseRetentionPolicyDescription", resourceCulture);
            }
        }
        
        public static string ForceBackupCaseRetentionPolicyFriendlyName {
            get {
                return ResourceManager.GetString("ForceBackupCaseRetentionPolicyFriendlyName", resourceCulture);
            }
        }
        
        public static string ForceBackupCaseSpaceSavingTechnologyDescription {
            get {
                return ResourceManager.GetString("ForceBackupCaseSpaceSavingTechnologyDescription", resourceCulture);
            }
        }
        
        public static string ForceBackupCaseSpaceSavingTechnologyFriendlyName {
            get {
                return ResourceManager.GetString("ForceBackupCaseSpaceSavingTechnologyFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        /// The ThresholdCount and ThresholdSize pairs return text only. Any thresholds are not part
        /// of this lookup.
        /// </summary>
        public static string ForceBackupCaseThresholdCountDescription {
            get {
                return ResourceManager.GetString("ForceBackupCaseThresholdCountDescription", resourceCulture);
            }
        }
        
        public static string ForceBackupCaseThresholdCountFriendlyName {
            get {
                return ResourceManager.GetString("ForceBackupCaseThresholdCountFriendlyName", resourceCulture);
            }
        }
        
        public static string ForceBackupCaseThresholdSizeDescription {
            get {
                return ResourceManager.GetString("ForceBackupCaseThresholdSizeDescription", resourceCulture);
            }
        }
        
        public static string ForceBackupCaseThresholdSizeFriendlyName {
            get {
                return ResourceManager.GetString("ForceBackupCaseThresholdSizeFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns the entry under "ForceFullBackupTaskLog". It is separate from ForcingAFullBackup
        /// below.
        /// </summary>
        public static string ForceFullBackupTaskLog {
            get {
                return ResourceManager.GetString("ForceFullBackupTaskLog", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "ForceSanAndHotAddflagsettotrue", in the same mixed case as the property.
        /// Reading it sets no flag.
        /// </summary>
        public static string ForceSanAndHotAddflagsettotrue {
            get {
                return ResourceManager.GetString("ForceSanAndHotAddflagsettotrue", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "ForcingAFullBackup".
        /// </summary>
        public static string ForcingAFullBackup {
            get {
                return ResourceManager.GetString("ForcingAFullBackup", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns the entry under "Forever".
        /// </summary>
        public static string Forever {
            get {
                return ResourceManager.GetString("Forever", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "Foundsourcevirtualmachinedata".
        /// </summary>
        public static string Foundsourcevirtualmachinedata {
            get {
                return ResourceManager.GetString("Foundsourcevirtualmachinedata", resourceCulture);
            }
        }
        
        /// <summary>
        /// Three target keys follow: this plain one, one ending in "0" and one ending in "VM". Each
        /// is a full key of its own, so the three return independent entries.
        /// </summary>
        public static string Foundtargetvirtualmachinedata {
            get {
                return ResourceManager.GetString("Foundtargetvirtualmachinedata", resourceCulture);
            }
        }
        
        /// <summary>
        /// The trailing "0" is part of the key literal, so this reads a different entry from
        /// Foundtargetvirtualmachinedata.
        /// </summary>
        public static string Foundtargetvirtualmachinedata0 {
            get {
                return ResourceManager.GetString("Foundtargetvirtualmachinedata0", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "FoundtargetvirtualmachinedataVM".
        /// </summary>
        public static string FoundtargetvirtualmachinedataVM {
            get {
                return ResourceManager.GetString("FoundtargetvirtualmachinedataVM", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "Foundvirtualmachinedatafor".
        /// </summary>
        public static string Foundvirtualmachinedatafor {
            get {
                return ResourceManager.GetString("Foundvirtualmachinedatafor", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "Fourth".
        /// </summary>
        public static string Fourth {
            get {
                return ResourceManager.GetString("Fourth", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns the entry under "FQDNOrIP". The value is label text and is not parsed as an
        /// address.
        /// </summary>
        public static string FQDNOrIP {
            get {
                return ResourceManager.GetString("FQDNOrIP", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key is all lower case, "free". It is separate from FreeSpace, which follows it.
        /// </summary>
        public static string free {
            get {
                return ResourceManager.GetString("free", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "FreeSpace". No disk space is measured here.
        /// </summary>
        public static string FreeSpace {
            get {
                return ResourceManager.GetString("FreeSpace", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns the entry under "Frequency".
        /// </summary>
        public static string Frequency {
            get {
                return ResourceManager.GetString("Frequency", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "Friday". The value is whatever that entry holds for the current
        /// resourceCulture; it is not derived from any date or calendar setting.
        /// </summary>
        public static string Friday {
            get {
                return ResourceManager.GetString("Friday", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "From". FromDate below is a separate entry.
        /// </summary>
        public static string From {
            get {
                return ResourceManager.GetString("From", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "FromDate".
        /// </summary>
        public static string FromDate {
            get {
                return ResourceManager.GetString("FromDate", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "FTP", the first of several FTP-prefixed keys. Each of them names its own
        /// entry.
        /// </summary>
        public static string FTP {
            get {
                return ResourceManager.GetString("FTP", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "FTPDescription". It is separate from FileTransferProtocolDescription.
        /// </summary>
        public static string FTPDescription {
            get {
                return ResourceManager.GetString("FTPDescription", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "FTPFriendlyName". It is separate from FileTransferProtocolFriendlyName.
        /// </summary>
        public static string FTPFriendlyName {
            get {
                return ResourceManager.GetString("FTPFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        /// This property and the next five share the FTPRepo prefix. Each passes its full name as
        /// the key, so each reads a separate entry.
        /// </summary>
        public static string FTPRepoAdd {
            get {
                return ResourceManager.GetString("FTPRepoAdd", resourceCulture);
            }
        }
        
        public static string FTPRepoDescription {
            get {
                return ResourceManager.GetString("FTPRepoDescription", resourceCulture);
            }
        }
        
        public static string FTPRepoDirectory {
            get {
                return ResourceManager.GetString("FTPRepoDirectory", resourceCulture);
            }
        }
        
        public static string FTPRepoLocation {
            get {
                return ResourceManager.GetString("FTPRepoLocation", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "FTPRepoTitle".
        /// </summary>
        public static string FTPRepoTitle {
            get {
                return ResourceManager.GetString("FTPRepoTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns the entry under "FTPRepoUserName". The value is label text, not a stored user
        /// name.
        /// </summary>
        public static string FTPRepoUserName {
            get {
                return ResourceManager.GetString("FTPRepoUserName", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "Full". It is separate from Incremental, which appears further down.
        /// </summary>
        public static string Full {
            get {
                return ResourceManager.GetString("Full", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "GB". The value is a unit label only; no size is computed or converted.
        /// </summary>
        public static string GB {
            get {
                return ResourceManager.GetString("GB", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "General".
        /// </summary>
        public static string General {
            get {
                return ResourceManager.GetString("General", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns the entry under "Generaltaskvalidationfailure". No validation runs here.
        /// </summary>
        public static string Generaltaskvalidationfailure {
            get {
                return ResourceManager.GetString("Generaltaskvalidationfailure", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "GetDisks". Despite the verb in the name, reading it only returns text.
        /// </summary>
        public static string GetDisks {
            get {
                return ResourceManager.GetString("GetDisks", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "GetExtractionUtility", which also only returns text.
        /// </summary>
        public static string GetExtractionUtility {
            get {
                return ResourceManager.GetString("GetExtractionUtility", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns the entry under "GetOccurrenceStartDateBadCombo". No dates are computed.
        /// </summary>
        public static string GetOccurrenceStartDateBadCombo {
            get {
                return ResourceManager.GetString("GetOccurrenceStartDateBadCombo", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "GoToRepositorySavePoint".
        /// </summary>
        public static string GoToRepositorySavePoint {
            get {
                return ResourceManager.GetString("GoToRepositorySavePoint", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "GreaterThanOrEqualTo". The value is text for display; no comparison is made.
        /// </summary>
        public static string GreaterThanOrEqualTo {
            get {
                return ResourceManager.GetString("GreaterThanOrEqualTo", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "GridNotContainData".
        /// </summary>
        public static string GridNotContainData {
            get {
                return ResourceManager.GetString("GridNotContainData", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "GroupBy".
        /// </summary>
        public static string GroupBy {
            get {
                return ResourceManager.GetString("GroupBy", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns the entry under "HardDisk".
        /// </summary>
        public static string HardDisk {
            get {
                return ResourceManager.GetString("HardDisk", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "HeaderStyle".
        /// </summary>
        public static string HeaderStyle {
            get {
                return ResourceManager.GetString("HeaderStyle", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "Help".
        /// </summary>
        public static string Help {
            get {
                return ResourceManager.GetString("Help", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "HiddenNextRunColumn".
        /// </summary>
        public static string HiddenNextRunColumn {
            get {
                return ResourceManager.GetString("HiddenNextRunColumn", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "Host", the shortest of the many Host-prefixed keys that follow. Each of
        /// those is separate.
        /// </summary>
        public static string Host {
            get {
                return ResourceManager.GetString("Host", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key includes the digit exactly as it appears in the property name:
        /// "Host0foundonVirtualCenter".
        /// </summary>
        public static string Host0foundonVirtualCenter {
            get {
                return ResourceManager.GetString("Host0foundonVirtualCenter", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "Host0foundVersion1", with both digits part of the literal.
        /// </summary>
        public static string Host0foundVersion1 {
            get {
                return ResourceManager.GetString("Host0foundVersion1", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "HostConnectionAlreadyExists". No connection is checked.
        /// </summary>
        public static string HostConnectionAlreadyExists {
            get {
                return ResourceManager.GetString("HostConnectionAlreadyExists", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key literal is "HostCredentails", copied exactly from the property name. It is
        /// separate from the HostCredential-prefixed keys below.
        /// </summary>
        public static string HostCredentails {
            get {
                return ResourceManager.GetString("HostCredentails", resourceCulture);
            }
        }
        
        /// <summary>
        /// The HostCredential keys from here to HostCredentialUserPassword each read a separate
        /// entry. They are not grouped or combined by this code.
        /// </summary>
        public static string HostCredentialDescription {
            get {
                return ResourceManager.GetString("HostCredentialDescription", resourceCulture);
            }
        }
        
        public static string HostCredentialDNSName {
            get {
                return ResourceManager.GetString("HostCredentialDNSName", resourceCulture);
            }
        }
        
        public static string HostCredentialPortNumber {
            get {
                return ResourceManager.GetString("HostCredentialPortNumber", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns the entry under "HostCredentialRootPassword". The result is resource text, not a
        /// credential.
        /// </summary>
        public static string HostCredentialRootPassword {
            get {
                return ResourceManager.GetString("HostCredentialRootPassword", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "Hostcredentialsnotprovidedfor", all lower case after the first letter.
        /// </summary>
        public static string Hostcredentialsnotprovidedfor {
            get {
                return ResourceManager.GetString("Hostcredentialsnotprovidedfor", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "HostCredentialTitle".
        /// </summary>
        public static string HostCredentialTitle {
            get {
                return ResourceManager.GetString("HostCredentialTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "HostCredentialUserPassword".
        /// </summary>
        public static string HostCredentialUserPassword {
            get {
                return ResourceManager.GetString("HostCredentialUserPassword", resourceCulture);
            }
        }
        
        /// <summary>
        /// HostFreeSpaceExceptionAmounts and HostFreeSpaceExceptionMessage are two separate keys.
        /// The getters do not join them.
        /// </summary>
        public static string HostFreeSpaceExceptionAmounts {
            get {
                return ResourceManager.GetString("HostFreeSpaceExceptionAmounts", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "HostFreeSpaceExceptionMessage".
        /// </summary>
        public static string HostFreeSpaceExceptionMessage {
            get {
                return ResourceManager.GetString("HostFreeSpaceExceptionMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "HostImage". The return type is string, so this yields text, not an image.
        /// </summary>
        public static string HostImage {
            get {
                return ResourceManager.GetString("HostImage", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "HostInfo".
        /// </summary>
        public static string HostInfo {
            get {
                return ResourceManager.GetString("HostInfo", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "HostIsInMaintenanceMode". No host state is queried.
        /// </summary>
        public static string HostIsInMaintenanceMode {
            get {
                return ResourceManager.GetString("HostIsInMaintenanceMode", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "HostIsNotCredentialed".
        /// </summary>
        public static string HostIsNotCredentialed {
            get {
                return ResourceManager.GetString("HostIsNotCredentialed", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "HostIsNotLicensed". It is separate from the HostLicensing keys below.
        /// </summary>
        public static string HostIsNotLicensed {
            get {
                return ResourceManager.GetString("HostIsNotLicensed", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "HostIsNotManagedByVCException". Reading it returns text and throws nothing.
        /// </summary>
        public static string HostIsNotManagedByVCException {
            get {
                return ResourceManager.GetString("HostIsNotManagedByVCException", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "HostLicenseSummary".
        /// </summary>
        public static string HostLicenseSummary {
            get {
                return ResourceManager.GetString("HostLicenseSummary", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "HostLicensing". HostLicensingNotFound, which follows, is a separate key.
        /// </summary>
        public static string HostLicensing {
            get {
                return ResourceManager.GetString("HostLicensing", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "HostLicensingNotFound".
        /// </summary>
        public static string HostLicensingNotFound {
            get {
                return ResourceManager.GetString("HostLicensingNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "HostName".
        /// </summary>
        public static string HostName {
            get {
                return ResourceManager.GetString("HostName", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "Hosts". HostsAndClusters, which follows, is a separate entry.
        /// </summary>
        public static string Hosts {
            get {
                return ResourceManager.GetString("Hosts", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "HostsAndClusters".
        /// </summary>
        public static string HostsAndClusters {
            get {
                return ResourceManager.GetString("HostsAndClusters", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "HostSystem".
        /// </summary>
        public static string HostSystem {
            get {
                return ResourceManager.GetString("HostSystem", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "HostType".
        /// </summary>
        public static string HostType {
            get {
                return ResourceManager.GetString("HostType", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns the entry under "HostVersion". No version is read from any host.
        /// </summary>
        public static string HostVersion {
            get {
                return ResourceManager.GetString("HostVersion", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "HotAddbackupabortedincompatible".
        /// </summary>
        public static string HotAddbackupabortedincompatible {
            get {
                return ResourceManager.GetString("HotAddbackupabortedincompatible", resourceCulture);
            }
        }
        
        /// <summary>
        /// This property and the next two cover hour wording: HourLower, HoursLower and HoursPars.
        /// Each is its own key, so the singular and plural forms come from separate entries.
        /// </summary>
        public static string HourLower {
            get {
                return ResourceManager.GetString("HourLower", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "HoursLower".
        /// </summary>
        public static string HoursLower {
            get {
                return ResourceManager.GetString("HoursLower", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "HoursPars".
        /// </summary>
        public static string HoursPars {
            get {
                return ResourceManager.GetString("HoursPars", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "HowOftenDoesTheBugOccur".
        /// </summary>
        public static string HowOftenDoesTheBugOccur {
            get {
                return ResourceManager.GetString("HowOftenDoesTheBugOccur", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "Hybrid". It is separate from the three HybridReplicationDisabled keys that
        /// follow.
        /// </summary>
        public static string Hybrid {
            get {
                return ResourceManager.GetString("Hybrid", resourceCulture);
            }
        }
        
        /// <summary>
        /// This property and the next two end in Both, Source and Target. Each suffix is part of
        /// its key, so the three entries are independent.
        /// </summary>
        public static string HybridReplicationDisabledBoth {
            get {
                return ResourceManager.GetString("HybridReplicationDisabledBoth", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "HybridReplicationDisabledSource".
        /// </summary>
        public static string HybridReplicationDisabledSource {
            get {
                return ResourceManager.GetString("HybridReplicationDisabledSource", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "HybridReplicationDisabledTarget".
        /// </summary>
        public static string HybridReplicationDisabledTarget {
            get {
                return ResourceManager.GetString("HybridReplicationDisabledTarget", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "Icons". Like HostImage, this yields text, not images.
        /// </summary>
        public static string Icons {
            get {
                return ResourceManager.GetString("Icons", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "ID".
        /// </summary>
        public static string ID {
            get {
                return ResourceManager.GetString("ID", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "IdentifiesTheRepository".
        /// </summary>
        public static string IdentifiesTheRepository {
            get {
                return ResourceManager.GetString("IdentifiesTheRepository", resourceCulture);
            }
        }
        
        /// <summary>
        /// The name IgnoreVzmutex is used as it stands. Its key is the same literal, and reading it
        /// only returns text.
        /// </summary>
        public static string IgnoreVzmutex {
            get {
                return ResourceManager.GetString("IgnoreVzmutex", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "Image".
        /// </summary>
        public static string Image {
            get {
                return ResourceManager.GetString("Image", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "ImportAsReadOnly". Nothing is imported here.
        /// </summary>
        public static string ImportAsReadOnly {
            get {
                return ResourceManager.GetString("ImportAsReadOnly", resourceCulture);
            }
        }
        
        /// <summary>
        /// ImportedNewOnDemandJob and ImportedNewScheduledJob are two separate keys. Each reads its
        /// own entry.
        /// </summary>
        public static string ImportedNewOnDemandJob {
            get {
                return ResourceManager.GetString("ImportedNewOnDemandJob", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "ImportedNewScheduledJob".
        /// </summary>
        public static string ImportedNewScheduledJob {
            get {
                return ResourceManager.GetString("ImportedNewScheduledJob", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "ImportLegacyInstruction".
        /// </summary>
        public static string ImportLegacyInstruction {
            get {
                return ResourceManager.GetString("ImportLegacyInstruction", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "ImportLegacyScheduledBackupWizard".
        /// </summary>
        public static string ImportLegacyScheduledBackupWizard {
            get {
                return ResourceManager.GetString("ImportLegacyScheduledBackupWizard", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "Inaccessible".
        /// </summary>
        public static string Inaccessible {
            get {
                return ResourceManager.GetString("Inaccessible", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "Include". It is separate from IncludedHardDisks.
        /// </summary>
        public static string Include {
            get {
                return ResourceManager.GetString("Include", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "IncludedHardDisks".
        /// </summary>
        public static string IncludedHardDisks {
            get {
                return ResourceManager.GetString("IncludedHardDisks", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "Incremental". IncrementalDescription and IncrementalFriendlyName follow it
        /// as separate entries.
        /// </summary>
        public static string Incremental {
            get {
                return ResourceManager.GetString("Incremental", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "IncrementalDescription".
        /// </summary>
        public static string IncrementalDescription {
            get {
                return ResourceManager.GetString("IncrementalDescription", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "IncrementalFriendlyName".
        /// </summary>
        public static string IncrementalFriendlyName {
            get {
                return ResourceManager.GetString("IncrementalFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        /// InfoPageFinishInstall and InfoPageFinishUpgrade are separate keys. Each reads its own
        /// text.
        /// </summary>
        public static string InfoPageFinishInstall {
            get {
                return ResourceManager.GetString("InfoPageFinishInstall", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "InfoPageFinishUpgrade".
        /// </summary>
        public static string InfoPageFinishUpgrade {
            get {
                return ResourceManager.GetString("InfoPageFinishUpgrade", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "InitializationofBackupJobTask". It is separate from the Failed variant that
        /// follows.
        /// </summary>
        public static string InitializationofBackupJobTask {
            get {
                return ResourceManager.GetString("InitializationofBackupJobTask", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "InitializationofBackupJobTaskFailed".
        /// </summary>
        public static string InitializationofBackupJobTaskFailed {
            get {
                return ResourceManager.GetString("InitializationofBackupJobTaskFailed", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key literal is "InitializationwassucessfulBackuptype", copied exactly from the
        /// property name.
        /// </summary>
        public static string InitializationwassucessfulBackuptype {
            get {
                return ResourceManager.GetString("InitializationwassucessfulBackuptype", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "Initializingcorecomponents". Nothing is initialized here.
        /// </summary>
        public static string Initializingcorecomponents {
            get {
                return ResourceManager.GetString("Initializingcorecomponents", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "InstallAgent". It is separate from InstallingAgent, which appears further
        /// down.
        /// </summary>
        public static string InstallAgent {
            get {
                return ResourceManager.GetString("InstallAgent", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "Installation". It is separate from InstallationDatabaseCredentials.
        /// </summary>
        public static string Installation {
            get {
                return ResourceManager.GetString("Installation", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "InstallationDatabaseCredentials". The result is resource text, not
        /// credentials.
        /// </summary>
        public static string InstallationDatabaseCredentials {
            get {
                return ResourceManager.GetString("InstallationDatabaseCredentials", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "Installing".
        /// </summary>
        public static string Installing {
            get {
                return ResourceManager.GetString("Installing", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "InstallingAgent".
        /// </summary>
        public static string InstallingAgent {
            get {
                return ResourceManager.GetString("InstallingAgent", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "InstallingDBSchema". No schema is touched.
        /// </summary>
        public static string InstallingDBSchema {
            get {
                return ResourceManager.GetString("InstallingDBSchema", resourceCulture);
            }
        }
        
        /// <summary>
        /// This property and the next two end in Manual, New and Old before DbInstance. They are
        /// three separate keys.
        /// </summary>
        public static string InstallManualDbInstance {
            get {
                return ResourceManager.GetString("InstallManualDbInstance", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "InstallNewDbInstance".
        /// </summary>
        public static string InstallNewDbInstance {
            get {
                return ResourceManager.GetString("InstallNewDbInstance", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "InstallOldDbInstance".
        /// </summary>
        public static string InstallOldDbInstance {
            get {
                return ResourceManager.GetString("InstallOldDbInstance", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "InstallonnewinstanceofSQLExpress2005", with the digits forming part of the
        /// literal.
        /// </summary>
        public static string InstallonnewinstanceofSQLExpress2005 {
            get {
                return ResourceManager.GetString("InstallonnewinstanceofSQLExpress2005", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "InstallPhysicalClientOnMachine". Nothing is installed.
        /// </summary>
        public static string InstallPhysicalClientOnMachine {
            get {
                return ResourceManager.GetString("InstallPhysicalClientOnMachine", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "InstallUpgradeDatabase". Like every accessor here, it reads the entry anew
        /// on each access, so the text follows the current resourceCulture.
        /// </summary>
        public static string InstallUpgradeDatabase {
            get {
                return ResourceManager.GetString("InstallUpgradeDatabase", resourceCulture);
            }
        }
    }
}
