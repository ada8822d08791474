namespace Zalvitec.ixleVan.Localization.Properties {
    using System;
    
    
    public partial class ixleVanCommonStrings {
        
        /// <summary>
        ///   Looks up a localized string similar to ixleVan Pro.
        /// </summary>
        public static string ShellTitle {
            // Nothing is cached, so every read does a fresh ResourceManager lookup. The text
            // returned follows whatever culture applies at the moment of that call.
            get {
                // The key passed here is a literal copied from the property name. Renaming the
                // property alone leaves the lookup working. Renaming the resource entry without
                // changing this literal makes the getter return null rather than throw.
                return ResourceManager.GetString("ShellTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The occurrence is skipped, because it belongs to a FullSeries, and it’s IsModification property is true. Skipped occurrences are not currently supported..
        /// </summary>
        public static string ShouldSkipOccurrenceNotSupported {
            get {
                // The apostrophe in the stored text is a typographic character, not an ASCII one.
                // Code that searches the value for "it's" typed with a plain apostrophe will not
                // find it.
                return ResourceManager.GetString("ShouldSkipOccurrenceNotSupported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Should ixleVan apply the new license?.
        /// </summary>
        public static string ShouldixleVanAppliyNewLicense {
            get {
                return ResourceManager.GetString("ShouldixleVanAppliyNewLicense", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show All Disk Placement Possibilities.
        /// </summary>
        public static string ShowAllDiskPossibilities {
            get {
                // The sample text reads "Placement", a word the key leaves out. Only the key is
                // used for the lookup.
                return ResourceManager.GetString("ShowAllDiskPossibilities", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report Page Numbers.
        /// </summary>
        public static string ShowPageNumbers {
            get {
                // The key says "Show" while the text says "Report". The key literal is what must
                // match the resource entry.
                return ResourceManager.GetString("ShowPageNumbers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report Dates.
        /// </summary>
        public static string ShowTimeAndDate {
            get {
                // The key says "TimeAndDate" while the text only says "Dates". The lookup ignores
                // the wording and uses the key alone.
                return ResourceManager.GetString("ShowTimeAndDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The hard-shutdown of the VM succeeded after a soft-shutdown of the VM failed..
        /// </summary>
        public static string ShutdownHardSuccessAfterSoftFailure {
            get {
                // This is a fixed message with no slots. Passing it through string.Format with
                // arguments leaves it unchanged.
                return ResourceManager.GetString("ShutdownHardSuccessAfterSoftFailure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ixleVan Pro has successfully shutdown the virtual machine..
        /// </summary>
        public static string ShutdownSoftSuccess {
            get {
                // There are no placeholders, so the value can be shown directly without
                // string.Format.
                return ResourceManager.GetString("ShutdownSoftSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The occurrence is skipped, because it belongs to a singleton series. Skipped occurrences are not currently supported..
        /// </summary>
        public static string Singleton1 {
            get {
                // The key has a trailing "1" that does not appear in the text. The key must be
                // matched exactly, digit included.
                return ResourceManager.GetString("Singleton1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 60 days.
        /// </summary>
        public static string SixtyDays {
            get {
                // This is only the display text. No number of days is derived from it, so code
                // that needs the period must hold 60 separately.
                return ResourceManager.GetString("SixtyDays", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Size.
        /// </summary>
        public static string Size {
            get {
                return ResourceManager.GetString("Size", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Size (KB).
        /// </summary>
        public static string SizeKB {
            get {
                // The unit appears only in the label text. No conversion happens here, so whatever
                // value is shown under this heading must already be in KB.
                return ResourceManager.GetString("SizeKB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Size (MB).
        /// </summary>
        public static string SizeMB {
            get {
                // This label says MB but performs no scaling. A byte count of 1048576 must be
                // divided by 1048576 by the caller to show 1.
                return ResourceManager.GetString("SizeMB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Skipped because it is a unique disk {0}.
        /// </summary>
        public static string skippedbecauseaunique {
            get {
                // One slot, placed after the text with no colon. "Hard disk 2" gives "Skipped
                // because it is a unique disk Hard disk 2".
                return ResourceManager.GetString("skippedbecauseaunique", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Skipped because of connection type: {0}.
        /// </summary>
        public static string skippedbecauseofconnection {
            get {
                // One slot after a colon and a space. "nbd" gives "Skipped because of connection
                // type: nbd".
                return ResourceManager.GetString("skippedbecauseofconnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Skipped because of exclusion {0}.
        /// </summary>
        public static string skippedbecauseofexclusion {
            get {
                // One slot with no colon before it, unlike the connection-type and power-state
                // messages, so the argument follows "exclusion" after a single space.
                return ResourceManager.GetString("skippedbecauseofexclusion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Skipped because of power state: {0}.
        /// </summary>
        public static string skippedbecauseofpower {
            get {
                // One slot after a colon and a space, so a power-state argument of "poweredOff"
                // reads "Skipped because of power state: poweredOff".
                return ResourceManager.GetString("skippedbecauseofpower", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Skipping {0} of {1} because {2}.
        /// </summary>
        public static string Skipping0of1because {
            get {
                // This is a three-slot format string. string.Format(Skipping0of1because, "disk1",
                // "vm1", "it is excluded") gives "Skipping disk1 of vm1 because it is excluded".
                // Passing fewer than three arguments throws FormatException, and extra arguments
                // are ignored.
                return ResourceManager.GetString("Skipping0of1because", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Skipping because virtual machine is virtual machine..
        /// </summary>
        public static string Skippingbecausevirtualmachine {
            get {
                // This is plain text with no slots, safe to display without formatting.
                return ResourceManager.GetString("Skippingbecausevirtualmachine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &quot;Skipping catalog data collection.&quot; + Cataloging.
        /// </summary>
        public static string SkippingcatalogdatacollectionCataloging {
            get {
                return ResourceManager.GetString("SkippingcatalogdatacollectionCataloging", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Skipping disk with multiple extents.
        /// </summary>
        public static string SkippingDiskWithMultipleExtents {
            get {
                // There are no placeholders. Any disk identity has to be added by the caller
                // outside this string.
                return ResourceManager.GetString("SkippingDiskWithMultipleExtents", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Skipping disk with no volume info.
        /// </summary>
        public static string SkippingDiskWithNoVolumeInfo {
            get {
                // This is a fixed text. Callers wanting the disk name must combine it themselves,
                // because the value has no {0}.
                return ResourceManager.GetString("SkippingDiskWithNoVolumeInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Skipping {0} of {1} because {2}.
        /// </summary>
        public static string Skippingofbecause {
            get {
                // The sample text is identical to Skipping0of1because, but the key is separate.
                // Editing or translating one entry never changes the other, and each call site
                // gets the text of the key it names.
                return ResourceManager.GetString("Skippingofbecause", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Skipping vddk hotadd since virtual appliance volatile memory is not hotaddable on this VMWare platform..
        /// </summary>
        public static string SkippingVDDKHotaddVMware {
            get {
                // This text has no slot for the platform version, so the version cannot be
                // inserted through string.Format.
                return ResourceManager.GetString("SkippingVDDKHotaddVMware", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Skipping vddk hotadd since a virtual appliance hosting an IDE controller can not be reconfigured on the fly..
        /// </summary>
        public static string SkippingVDDKHotaddVMwareIDE {
            get {
                // This is separate from SkippingVDDKHotaddVMware and SkippingVDDKVAHotaddVMware,
                // each read under its own key.
                return ResourceManager.GetString("SkippingVDDKHotaddVMwareIDE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Skipping vddk hotadd since virtual appliance volatile memory is not hotaddable..
        /// </summary>
        public static string SkippingVDDKVAHotaddVMware {
            get {
                // The text is close to SkippingVDDKHotaddVMware but shorter. The two are
                // independent entries.
                return ResourceManager.GetString("SkippingVDDKVAHotaddVMware", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Skip this disk.
        /// </summary>
        public static string SkipthisDisk {
            get {
                return ResourceManager.GetString("SkipthisDisk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Snapshot Name.
        /// </summary>
        public static string SnapshotCreated_Name {
            get {
                return ResourceManager.GetString("SnapshotCreated_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Snapshot Created.
        /// </summary>
        public static string SnapshotCreated_Scription {
            get {
                return ResourceManager.GetString("SnapshotCreated_Scription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To retain the target virtual machines state after ixleVan is complete, it may be necessary to change the power state after the process has been completed..
        /// </summary>
        public static string SnapshotErrorExplaination {
            get {
                return ResourceManager.GetString("SnapshotErrorExplaination", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Snapshot name is invalid for {0}. Reason: {1}.
        /// </summary>
        public static string snapshotnameisinvalidfor {
            get {
                // Two slots: {0} names the object whose snapshot name was rejected and {1} carries
                // the reason. Supplying only one argument throws FormatException.
                return ResourceManager.GetString("snapshotnameisinvalidfor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to snapshot not created with cause &quot;{0}&quot;….
        /// </summary>
        public static string SnapshotNotCreatedWithCause {
            get {
                // In the summary, &quot; is XML doc escaping. The stored value holds real quote
                // marks around {0}. "timeout" gives the text with "timeout" in quotes, followed by
                // the trailing ellipsis character.
                return ResourceManager.GetString("SnapshotNotCreatedWithCause", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to snapshot was created for: {0}. Snapshot name: {1}.
        /// </summary>
        public static string Snapshotwascreated {
            get {
                // Two slots, in order: the target the snapshot was created for, then the snapshot
                // name.
                return ResourceManager.GetString("Snapshotwascreated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sockets.
        /// </summary>
        public static string Sockets {
            get {
                return ResourceManager.GetString("Sockets", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Software License Terms.
        /// </summary>
        public static string SoftwareLicenseTerms {
            get {
                // This is a label with no slots.
                return ResourceManager.GetString("SoftwareLicenseTerms", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Source.
        /// </summary>
        public static string Source {
            get {
                return ResourceManager.GetString("Source", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Source cannot be the same as target job attempt..
        /// </summary>
        public static string SourceCannotMatchTarget {
            get {
                // This is a fixed sentence. The source and target are not named in it.
                return ResourceManager.GetString("SourceCannotMatchTarget", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Source: {0}. Target: {1}.
        /// </summary>
        public static string sourcedestinationstatus {
            get {
                // Two slots: {0} is the source and {1} the target. Swapping the arguments swaps
                // the labels they appear under.
                return ResourceManager.GetString("sourcedestinationstatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Source Host.
        /// </summary>
        public static string SourceHost {
            get {
                return ResourceManager.GetString("SourceHost", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Source host found version {0}.
        /// </summary>
        public static string SourcehostfoundVersion {
            get {
                // One slot for the version text found on the source host. It is inserted after
                // "version" and a single space.
                return ResourceManager.GetString("SourcehostfoundVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0}_SourceDatastoreUuid key should contain only one datastore UUID.
        /// </summary>
        public static string SourceKey0DatastoreUuid {
            get {
                // The {0} argument becomes the prefix of a key name, joined by an underscore.
                // "vm1" gives "vm1_SourceDatastoreUuid key should contain only one datastore
                // UUID".
                return ResourceManager.GetString("SourceKey0DatastoreUuid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0}_SourceNetworkName key should contain only one network name.
        /// </summary>
        public static string SourceKey0NetworkName {
            get {
                // The argument is prefixed the same way: "vm1" gives "vm1_SourceNetworkName key
                // should contain only one network name".
                return ResourceManager.GetString("SourceKey0NetworkName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Source Network.
        /// </summary>
        public static string SourceNetwork {
            get {
                return ResourceManager.GetString("SourceNetwork", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Source network adapter network name.
        /// </summary>
        public static string SourceNetworkAdapterNetworkName {
            get {
                return ResourceManager.GetString("SourceNetworkAdapterNetworkName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Source VA.
        /// </summary>
        public static string SourceVA {
            get {
                return ResourceManager.GetString("SourceVA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Source virtual machine not set..
        /// </summary>
        public static string Sourcevirtualmachinenotset {
            get {
                // There are no placeholders, so the virtual machine cannot be named through this
                // string.
                return ResourceManager.GetString("Sourcevirtualmachinenotset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Source VM uuid with vc {0}.
        /// </summary>
        public static string SourceVmUuidVc {
            get {
                // One slot, appended after "vc" and a single space.
                return ResourceManager.GetString("SourceVmUuidVc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Space Saving Technology.
        /// </summary>
        public static string SpaceSavingTechnology {
            get {
                return ResourceManager.GetString("SpaceSavingTechnology", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Space Saving Technology Type.
        /// </summary>
        public static string SpaceSavingTechnologyType {
            get {
                return ResourceManager.GetString("SpaceSavingTechnologyType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This job will use differential copies..
        /// </summary>
        public static string SpaceSavingTechnologyTypeDifferentialDescription {
            get {
                // Each technology type has its own Description and FriendlyName pair, and both
                // members of a pair are read separately.
                return ResourceManager.GetString("SpaceSavingTechnologyTypeDifferentialDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Differential disks.
        /// </summary>
        public static string SpaceSavingTechnologyTypeDifferentialFriendlyName {
            get {
                // This is the friendly name paired with
                // SpaceSavingTechnologyTypeDifferentialDescription.
                return ResourceManager.GetString("SpaceSavingTechnologyTypeDifferentialFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This job will use incremental disks..
        /// </summary>
        public static string SpaceSavingTechnologyTypeIncrementalDescription {
            get {
                // This is the description paired with
                // SpaceSavingTechnologyTypeIncrementalFriendlyName.
                return ResourceManager.GetString("SpaceSavingTechnologyTypeIncrementalDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Incremental disks.
        /// </summary>
        public static string SpaceSavingTechnologyTypeIncrementalFriendlyName {
            get {
                // This is the friendly name paired with
                // SpaceSavingTechnologyTypeIncrementalDescription.
                return ResourceManager.GetString("SpaceSavingTechnologyTypeIncrementalFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This job will not use and space saving technology..
        /// </summary>
        public static string SpaceSavingTechnologyTypeNoneDescription {
            get {
                // This is the description for the "none" type. Its friendly name,
                // SpaceSavingTechnologyTypeNoneFriendlyName, reads "Full disks".
                return ResourceManager.GetString("SpaceSavingTechnologyTypeNoneDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Full disks.
        /// </summary>
        public static string SpaceSavingTechnologyTypeNoneFriendlyName {
            get {
                // The key says "None" while the text says "Full disks". Only the key links this
                // entry to its description.
                return ResourceManager.GetString("SpaceSavingTechnologyTypeNoneFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Space Saving Technology Used.
        /// </summary>
        public static string SpaceSavingTechnologyUsed {
            get {
                return ResourceManager.GetString("SpaceSavingTechnologyUsed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to View and manage your data protection jobs. ixleVan Pro reduces human error by automating the backup and restoration process..
        /// </summary>
        public static string SpalshDescription {
            get {
                return ResourceManager.GetString("SpalshDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Specify the repository imported scheduled jobs..
        /// </summary>
        public static string Specifytherepositoryimportedscheduled {
            get {
                return ResourceManager.GetString("Specifytherepositoryimportedscheduled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Specify who to notify and when..
        /// </summary>
        public static string Specifywhotonotifywhen {
            get {
                return ResourceManager.GetString("Specifywhotonotifywhen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This will set a new password on the SQL Server Express Database.
        /// </summary>
        public static string SQLExpressPWDesc {
            get {
                // This is a description only. It neither holds nor produces a password.
                return ResourceManager.GetString("SQLExpressPWDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SQL Server.
        /// </summary>
        public static string SQLServer {
            get {
                return ResourceManager.GetString("SQLServer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SQL Server Backup.
        /// </summary>
        public static string SQLServerBackup {
            get {
                return ResourceManager.GetString("SQLServerBackup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to In order to back up a SQL Server Express 2005 instance, you must stop your custom instance first..
        /// </summary>
        public static string SQLServerExpress2005Error {
            get {
                // The version number appears in the text alone. Nothing here checks the installed
                // edition.
                return ResourceManager.GetString("SQLServerExpress2005Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This template will back up a SQL Server Express database instance. This template is appropriate for v211 instances only. Please ensure that you have stopped your custom instance, and try again..
        /// </summary>
        public static string SQLServerTemplateDescription {
            get {
                // The text names a version that appears only in this sample. No code here enforces
                // it.
                return ResourceManager.GetString("SQLServerTemplateDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SQL Server (Express 2005).
        /// </summary>
        public static string SQLServerTemplateName {
            get {
                // This is a template display name with no slots.
                return ResourceManager.GetString("SQLServerTemplateName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This indicates that an SSH connection was used to transfer the data from the BackupVM..
        /// </summary>
        public static string SshFileTransferProtocolDescription {
            get {
                // This is the description paired with SshFileTransferProtocolFriendlyName.
                return ResourceManager.GetString("SshFileTransferProtocolDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SSH File Transfer Protocol.
        /// </summary>
        public static string SshFileTransferProtocolFriendlyName {
            get {
                // This is the friendly name paired with SshFileTransferProtocolDescription.
                return ResourceManager.GetString("SshFileTransferProtocolFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        /// No sample text is recorded for this key. The lookup still uses the property name
        /// verbatim, so an entry named exactly "StaAmprt" must exist or the getter returns null.
        /// </summary>
        public static string StaAmprt {
            get {
                return ResourceManager.GetString("StaAmprt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Started.
        /// </summary>
        public static string Started {
            get {
                return ResourceManager.GetString("Started", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Task validation has started).
        /// </summary>
        public static string Startingtaskvalidation {
            get {
                // The parentheses belong to the stored value.
                return ResourceManager.GetString("Startingtaskvalidation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start Time.
        /// </summary>
        public static string StartTime {
            get {
                return ResourceManager.GetString("StartTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Startup Wizard.
        /// </summary>
        public static string StartupWizard {
            get {
                return ResourceManager.GetString("StartupWizard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configure your VirtualCenter username and password..
        /// </summary>
        public static string StartupWizardCredentialsAccessibleDescription {
            get {
                return ResourceManager.GetString("StartupWizardCredentialsAccessibleDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to VirtualCenter Credentials.
        /// </summary>
        public static string StartupWizardCredentialsAccessibleName {
            get {
                return ResourceManager.GetString("StartupWizardCredentialsAccessibleName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configure the email address one or more email addresses to receive daily notifications from ixleVan Pro..
        /// </summary>
        public static string StartupWizardEmailAddressAccessibleDescription {
            get {
                return ResourceManager.GetString("StartupWizardEmailAddressAccessibleDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Email Address.
        /// </summary>
        public static string StartupWizardEmailAddressAccessibleName {
            get {
                return ResourceManager.GetString("StartupWizardEmailAddressAccessibleName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter the host name and port number of your SMTP server..
        /// </summary>
        public static string StartupWizardHostAccessibleDescription {
            get {
                return ResourceManager.GetString("StartupWizardHostAccessibleDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mail Server Host Name.
        /// </summary>
        public static string StartupWizardHostAccessibleName {
            get {
                return ResourceManager.GetString("StartupWizardHostAccessibleName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Host credentials are valid..
        /// </summary>
        public static string StartupWizardHostCredentialsValid {
            get {
                // This is a confirmation text. It does not itself validate credentials.
                return ResourceManager.GetString("StartupWizardHostCredentialsValid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Host Licensing.
        /// </summary>
        public static string StartupWizardHostLicensingAccessibleName {
            get {
                return ResourceManager.GetString("StartupWizardHostLicensingAccessibleName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Specify VirtualView licence key from your installation package..
        /// </summary>
        public static string StartupWizardLicenseAccessibleDescription {
            get {
                return ResourceManager.GetString("StartupWizardLicenseAccessibleDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to License Key.
        /// </summary>
        public static string StartupWizardLicenseAccessibleName {
            get {
                return ResourceManager.GetString("StartupWizardLicenseAccessibleName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configure your SMTP email notification ie. setup a target email address default path etc. .
        /// </summary>
        public static string StartupWizardMailServerAccessibleDescription {
            get {
                return ResourceManager.GetString("StartupWizardMailServerAccessibleDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mail Server.
        /// </summary>
        public static string StartupWizardMailServerAccessibleName {
            get {
                return ResourceManager.GetString("StartupWizardMailServerAccessibleName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You must attach a VMware VirtualCenter Only license in order to continue.
        ///
        ///Run the wizard again supplying a VirtualCenter license or contact technical support..
        /// </summary>
        public static string StartupWizardNoAmp {
            get {
                // The value contains embedded line breaks, one blank line between two sentences. A
                // single-line control shows them as they come or collapses them, depending on the
                // control, not this getter.
                return ResourceManager.GetString("StartupWizardNoAmp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to License Receipt.
        /// </summary>
        public static string StartupWizardPhysicalLicensingAccessibleName {
            get {
                return ResourceManager.GetString("StartupWizardPhysicalLicensingAccessibleName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configure your indexing engine backup location path so you can save your ixleVan Pro job backups to disk..
        /// </summary>
        public static string StartupWizardRepositoryAccessibleDescription {
            get {
                return ResourceManager.GetString("StartupWizardRepositoryAccessibleDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Repository.
        /// </summary>
        public static string StartupWizardRepositoryAccessibleName {
            get {
                return ResourceManager.GetString("StartupWizardRepositoryAccessibleName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Once the configuration setup has been completed click Finish to configure the product. .
        /// </summary>
        public static string StartupWizardThankYouAccessibleDescription {
            get {
                return ResourceManager.GetString("StartupWizardThankYouAccessibleDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Thank You.
        /// </summary>
        public static string StartupWizardThankYouAccessibleName {
            get {
                return ResourceManager.GetString("StartupWizardThankYouAccessibleName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to In order to back up VMware virtual machines, ixleVan Pro requires a VMware VirtualCenter or ESX host..
        /// </summary>
        public static string StartupWizardVADescr {
            get {
                return ResourceManager.GetString("StartupWizardVADescr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configure Connection.
        /// </summary>
        public static string StartupWizardVATitle {
            get {
                return ResourceManager.GetString("StartupWizardVATitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter the host name or IP address and port number for your VirtualCenter server If the host field is left blank it will automatically select the local host or if you select the VirtualAppliance only option you will only back up VirtualAppliance Virtual Disks..
        /// </summary>
        public static string StartupWizardVirtualCenterAccessibleDescription {
            get {
                return ResourceManager.GetString("StartupWizardVirtualCenterAccessibleDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to VirtualCenter Host.
        /// </summary>
        public static string StartupWizardVirtualCenterAccessibleName {
            get {
                return ResourceManager.GetString("StartupWizardVirtualCenterAccessibleName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to VirtualCenter credentials are valid..
        /// </summary>
        public static string StartupWizardVirtualCenterCredentialsValid {
            get {
                // This is only the success message, separate from
                // StartupWizardHostCredentialsValid and read under its own key.
                return ResourceManager.GetString("StartupWizardVirtualCenterCredentialsValid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This wizard helps you configure ixleVan Pro so you can start being productive right away..
        /// </summary>
        public static string StartupWizardWelcomeAccessibleDescription {
            get {
                return ResourceManager.GetString("StartupWizardWelcomeAccessibleDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Welcome.
        /// </summary>
        public static string StartupWizardWelcomeAccessibleName {
            get {
                return ResourceManager.GetString("StartupWizardWelcomeAccessibleName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This wizard will guide you through the configuration of the basic ixleVan Pro settings.
        ///
        ///The VirtualCenter or ESX username and password that you use in this next screen needs to be included in your AD Administrators Group.
        ///
        ///Alternatively, login to the Windows Service for the ixleVan Service and under Log On tab select a different user account from the AD that will be in your AD Group..
        /// </summary>
        public static string StartupWizardWelcomeTextContent {
            get {
                // The value spans several paragraphs separated by blank lines. Callers that trim
                // or join lines change the layout the text carries.
                return ResourceManager.GetString("StartupWizardWelcomeTextContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Click Next to continue..
        /// </summary>
        public static string StartupWizardWelcomeTextFooter {
            get {
                return ResourceManager.GetString("StartupWizardWelcomeTextFooter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Welcome to your ixleVan Pro configuration wizard..
        /// </summary>
        public static string StartupWizardWelcomeTextHeader {
            get {
                return ResourceManager.GetString("StartupWizardWelcomeTextHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to State.
        /// </summary>
        public static string State {
            get {
                return ResourceManager.GetString("State", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Status.
        /// </summary>
        public static string Status {
            get {
                // Unlike StatusColon, this value has no trailing colon.
                return ResourceManager.GetString("Status", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Status:.
        /// </summary>
        public static string StatusColon {
            get {
                // The colon belongs to the value itself. Appending another colon after this string
                // doubles it, while Status carries no colon.
                return ResourceManager.GetString("StatusColon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Status Image.
        /// </summary>
        public static string StatusImage {
            get {
                return ResourceManager.GetString("StatusImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New error&apos;d jobs.
        /// </summary>
        public static string StatusNewErrordJobs {
            // In the summary, &apos; is XML doc escaping. The stored value contains a plain
            // apostrophe.
            get {
                return ResourceManager.GetString("StatusNewErrordJobs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Status OK.
        /// </summary>
        public static string StatusOK {
            get {
                return ResourceManager.GetString("StatusOK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Backup VM templates are currently not supported in LAN-Free mode..
        /// </summary>
        public static string StatusTemplatesNotSupportedInLanFree {
            get {
                // This is separate from StatusTemplatesNotSupportedUsingVddkAdv, with each mode's
                // message under its own key.
                return ResourceManager.GetString("StatusTemplatesNotSupportedInLanFree", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Backup VM templates are not currently supported in LanFree vddkadv mode..
        /// </summary>
        public static string StatusTemplatesNotSupportedUsingVddkAdv {
            get {
                // This is the vddkadv counterpart of StatusTemplatesNotSupportedInLanFree.
                return ResourceManager.GetString("StatusTemplatesNotSupportedUsingVddkAdv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Step.
        /// </summary>
        public static string Step {
            get {
                return ResourceManager.GetString("Step", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create a New SQL Server Database.
        /// </summary>
        public static string Step1CreateNewDatabase {
            get {
                // The step number exists only in the key name. Nothing here ties it to StepCount,
                // so reordering steps means renaming keys and call sites together.
                return ResourceManager.GetString("Step1CreateNewDatabase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to View Script.
        /// </summary>
        public static string Step1ViewScript {
            get {
                // "View Script" is stored four times under Step1 to Step4 keys. Each getter reads
                // only its own entry, so all four must be kept in step by hand if the wording
                // changes.
                return ResourceManager.GetString("Step1ViewScript", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Install the Core Tables for the ixleVan Pro Database Schema.
        /// </summary>
        public static string Step2Installthecoretablesforthe {
            get {
                // The "2" is part of the key literal, not a computed position. The lookup fails
                // with a null if the entry is renumbered without changing this string.
                return ResourceManager.GetString("Step2Installthecoretablesforthe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to View Script.
        /// </summary>
        public static string Step2ViewScript {
            get {
                // This is the second of four identical "View Script" entries, read independently
                // of the others.
                return ResourceManager.GetString("Step2ViewScript", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load Lookup Data.
        /// </summary>
        public static string Step3LoadLookupData {
            get {
                // The "3" in the key is fixed text. The step order lives wherever these getters
                // are called.
                return ResourceManager.GetString("Step3LoadLookupData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to View Script.
        /// </summary>
        public static string Step3ViewScript {
            get {
                // This is the third "View Script" entry, with no link to the other three.
                return ResourceManager.GetString("Step3ViewScript", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create the ixleVan Pro User.
        /// </summary>
        public static string Step4CreatetheixleVanProUser {
            get {
                // The "4" in the key is fixed text, just as in the earlier steps.
                return ResourceManager.GetString("Step4CreatetheixleVanProUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to View Script.
        /// </summary>
        public static string Step4ViewScript {
            get {
                // This is the fourth "View Script" entry, also read on its own.
                return ResourceManager.GetString("Step4ViewScript", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Step {0} of {1}.
        /// </summary>
        public static string StepCount {
            get {
                // Two slots. string.Format(StepCount, 2, 4) gives "Step 2 of 4". Nothing here
                // relates the two values, so a caller passing 5 and 4 gets "Step 5 of 4".
                return ResourceManager.GetString("StepCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stop.
        /// </summary>
        public static string Stop {
            get {
                return ResourceManager.GetString("Stop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stopped.
        /// </summary>
        public static string Stopped {
            get {
                return ResourceManager.GetString("Stopped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Storage vMotion detected: hosts are different and neither host is VC..
        /// </summary>
        public static string StorageVMotionDetected {
            get {
                // This is a fixed sentence. The host names are not inserted, because it has no
                // slots.
                return ResourceManager.GetString("StorageVMotionDetected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Storage vMotion Lock.
        /// </summary>
        public static string StoragevMotionLock {
            get {
                return ResourceManager.GetString("StoragevMotionLock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Storage vMotion lock failed.
        /// </summary>
        public static string StoragevMotionLockFailed {
            get {
                // This has no slot, unlike StoragevMotionUnLockFailed, which takes one argument.
                return ResourceManager.GetString("StoragevMotionLockFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Storage vMotion lock pass.
        /// </summary>
        public static string StoragevMotionLockPass {
            get {
                return ResourceManager.GetString("StoragevMotionLockPass", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Storage vMotion support is not enabled. Host: {0} VC: {1}.
        /// </summary>
        public static string StoragevMotionSupported {
            get {
                // Two slots in the order host, then VC. string.Format(StoragevMotionSupported,
                // "esx1", "vc1") gives "Storage vMotion support is not enabled. Host: esx1 VC:
                // vc1".
                return ResourceManager.GetString("StoragevMotionSupported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Storage vMotion Unlock.
        /// </summary>
        public static string StoragevMotionUnLock {
            get {
                return ResourceManager.GetString("StoragevMotionUnLock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Storage vMotion unlock failed. ( {0} ).
        /// </summary>
        public static string StoragevMotionUnLockFailed {
            get {
                // The single slot is wrapped in parentheses with a space on each side. "busy"
                // gives "Storage vMotion unlock failed. ( busy )".
                return ResourceManager.GetString("StoragevMotionUnLockFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Storage vMotion unlock pass.
        /// </summary>
        public static string StoragevMotionUnLockPass {
            get {
                return ResourceManager.GetString("StoragevMotionUnLockPass", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stored Size.
        /// </summary>
        public static string StoredSize {
            get {
                return ResourceManager.GetString("StoredSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stored Size (GB).
        /// </summary>
        public static string StoredSizeGB {
            get {
                // The GB unit is part of the label only. Values shown beside it must be converted
                // by the caller.
                return ResourceManager.GetString("StoredSizeGB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stored VM Size (MB).
        /// </summary>
        public static string StoredVMSizeMB {
            get {
                // The MB unit is text only. The stored size must be scaled before display under
                // this label.
                return ResourceManager.GetString("StoredVMSizeMB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ixleVan.
        /// </summary>
        public static string String1 {
            get {
                // This is its own key, separate from String2 and ShellTitle, even though the texts
                // overlap.
                return ResourceManager.GetString("String1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ixleVan Pro.
        /// </summary>
        public static string String2 {
            get {
                // This has the same sample text as ShellTitle, but it is read from a different
                // key, so the two can differ once either entry is edited or translated.
                return ResourceManager.GetString("String2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Choose styling options for the report..
        /// </summary>
        public static string StylingViewDescription {
            get {
                return ResourceManager.GetString("StylingViewDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Styling.
        /// </summary>
        public static string StylingViewName {
            get {
                return ResourceManager.GetString("StylingViewName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Subject.
        /// </summary>
        public static string Subject {
            get {
                return ResourceManager.GetString("Subject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Success.
        /// </summary>
        public static string Success {
            get {
                return ResourceManager.GetString("Success", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Successful.
        /// </summary>
        public static string Successful {
            get {
                return ResourceManager.GetString("Successful", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Successfully acquired vm lock, job id: {0}, domain: {1}.
        /// </summary>
        public static string Successfullyacquiredvmlock {
            get {
                // Two slots in the order job id, then domain. Any value is accepted because
                // string.Format calls ToString on each argument.
                return ResourceManager.GetString("Successfullyacquiredvmlock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Successful Tasks.
        /// </summary>
        public static string SuccessfulTasks {
            get {
                return ResourceManager.GetString("SuccessfulTasks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Summary.
        /// </summary>
        public static string Summary {
            get {
                // This is a separate entry from SummaryViewName. Changing one leaves the other
                // untouched.
                return ResourceManager.GetString("Summary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Choose one or more job attempts for the report..
        /// </summary>
        public static string SummaryViewDescription {
            get {
                return ResourceManager.GetString("SummaryViewDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Summary.
        /// </summary>
        public static string SummaryViewName {
            get {
                // This shares its sample text with Summary but is looked up under its own key, so
                // the two can be translated apart.
                return ResourceManager.GetString("SummaryViewName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sunday.
        /// </summary>
        public static string Sunday {
            get {
                // This day name comes from the resource file, not from a culture's DayOfWeek
                // names. Its spelling follows the translation shipped with the product.
                return ResourceManager.GetString("Sunday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ixleVan Pro log files, found in {0}ApplicationData\ZalviTec\ixleVan Client..
        /// </summary>
        public static string SupportClientLoggingCaption {
            get {
                return ResourceManager.GetString("SupportClientLoggingCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ability to use mutiple VAs.
        /// </summary>
        public static string SupportForMultipleVAs {
            get {
                // This is also a lower-case fragment, meant for the middle of a sentence.
                return ResourceManager.GetString("SupportForMultipleVAs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to transport failover support.
        /// </summary>
        public static string SupportForTransportFailover {
            get {
                // This is a lower-case fragment with no slots, so its capitalisation is whatever
                // the caller's surrounding text needs.
                return ResourceManager.GetString("SupportForTransportFailover", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to support for VC only credentials for MBR.
        /// </summary>
        public static string SupportForVCOnlyCreds {
            get {
                // This is a lower-case fragment like the other SupportFor entries.
                return ResourceManager.GetString("SupportForVCOnlyCreds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to vReplicator support for ESXi.
        /// </summary>
        public static string SupportForvReplicatorESXi {
            get {
                // This is a lower-case fragment that starts with "vReplicator" as stored.
                return ResourceManager.GetString("SupportForvReplicatorESXi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Support Log.
        /// </summary>
        public static string SupportLog {
            get {
                return ResourceManager.GetString("SupportLog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ixleVan Pro service logs, found in {0}ApplicationData\ZalviTec\ixleVan Service..
        /// </summary>
        public static string SupportServiceLoggingCaption {
            get {
                // This has the same rule as the client caption: {0} sits directly before
                // "ApplicationData", so the argument needs its own trailing backslash.
                return ResourceManager.GetString("SupportServiceLoggingCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Switch Database.
        /// </summary>
        public static string SwitchDB {
            get {
                return ResourceManager.GetString("SwitchDB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Switch to a different ixleVan Database.
        /// </summary>
        public static string SwitchtoadifferentixleVanDatabase {
            get {
                return ResourceManager.GetString("SwitchtoadifferentixleVanDatabase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Switch to New Database.
        /// </summary>
        public static string SwitchToNewDatabase {
            get {
                return ResourceManager.GetString("SwitchToNewDatabase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to System information not available on this Operating System Version..
        /// </summary>
        public static string SysInfoNotAvailable {
            get {
                // This is a fixed message with no version slot.
                return ResourceManager.GetString("SysInfoNotAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ixleVan System Error.
        /// </summary>
        public static string SystemErrorTitle {
            get {
                return ResourceManager.GetString("SystemErrorTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to System Info.
        /// </summary>
        public static string SystemInfo {
            get {
                return ResourceManager.GetString("SystemInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to System Time.
        /// </summary>
        public static string SystemTime {
            get {
                return ResourceManager.GetString("SystemTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Take me to my job.
        /// </summary>
        public static string TakeMeToMyJob {
            get {
                return ResourceManager.GetString("TakeMeToMyJob", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Virtual Disks to Process.
        /// </summary>
        public static string TAmpext {
            get {
                // No meaning is implied by the name. The lookup uses it verbatim as the key.
                return ResourceManager.GetString("TAmpext", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Target Datastore.
        /// </summary>
        public static string TargetDatastore {
            get {
                return ResourceManager.GetString("TargetDatastore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Target Host.
        /// </summary>
        public static string TargetHost {
            get {
                return ResourceManager.GetString("TargetHost", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Target host found version {0}.
        /// </summary>
        public static string TargethostfoundVersion {
            get {
                // One slot, the same as SourcehostfoundVersion, but read from its own key so the
                // two messages can be worded or translated separately.
                return ResourceManager.GetString("TargethostfoundVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Target Network Name.
        /// </summary>
        public static string TargetNetworkName {
            get {
                return ResourceManager.GetString("TargetNetworkName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Target VA.
        /// </summary>
        public static string TargetVA {
            get {
                return ResourceManager.GetString("TargetVA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Target Vmdk.
        /// </summary>
        public static string TargetVmdk {
            get {
                return ResourceManager.GetString("TargetVmdk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Task.
        /// </summary>
        public static string Task {
            get {
                // Task labels like this one change with the culture, so code must not branch on
                // their text or compare a task against them. Comparisons belong on keys or enum
                // values.
                return ResourceManager.GetString("Task", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Task aborted.
        /// </summary>
        public static string Taskaborted {
            get {
                // This is localized display text. Matching on it breaks as soon as a translated
                // resource set is loaded.
                return ResourceManager.GetString("Taskaborted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Acquire Locks.
        /// </summary>
        public static string TaskAcquireLocks {
            get {
                return ResourceManager.GetString("TaskAcquireLocks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Analyze Job.
        /// </summary>
        public static string TaskAnalyze {
            get {
                return ResourceManager.GetString("TaskAnalyze", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Analyze Disk.
        /// </summary>
        public static string TaskAnalyzeDisk {
            get {
                return ResourceManager.GetString("TaskAnalyzeDisk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Analyze Snapshots.
        /// </summary>
        public static string TaskAnalyzeSnapshots {
            get {
                return ResourceManager.GetString("TaskAnalyzeSnapshots", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Analyze Source VM.
        /// </summary>
        public static string TaskAnalyzeSourceVM {
            get {
                return ResourceManager.GetString("TaskAnalyzeSourceVM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Analyze Target VM.
        /// </summary>
        public static string TaskAnalyzeTargetVM {
            get {
                return ResourceManager.GetString("TaskAnalyzeTargetVM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Analyze VMDK Sync.
        /// </summary>
        public static string TaskAnalyzeVmdkSync {
            get {
                return ResourceManager.GetString("TaskAnalyzeVmdkSync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Backup Disk.
        /// </summary>
        public static string TaskBackupDisk {
            get {
                return ResourceManager.GetString("TaskBackupDisk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Back Up VM.
        /// </summary>
        public static string TaskBackupVm {
            get {
                return ResourceManager.GetString("TaskBackupVm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Calculate Disk Signature.
        /// </summary>
        public static string TaskCalculateDiskSignature {
            get {
                return ResourceManager.GetString("TaskCalculateDiskSignature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Check and Enforce Retention Policy.
        /// </summary>
        public static string TaskCheckAndEnforceRetentionPolicy {
            get {
                return ResourceManager.GetString("TaskCheckAndEnforceRetentionPolicy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Check Datastore Free Space.
        /// </summary>
        public static string TaskCheckDatastoreFreeSpace {
            get {
                return ResourceManager.GetString("TaskCheckDatastoreFreeSpace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Check For Storage vMotion.
        /// </summary>
        public static string TaskCheckForStorageVMotion {
            get {
                return ResourceManager.GetString("TaskCheckForStorageVMotion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Check for vMotion.
        /// </summary>
        public static string TaskCheckForVMotion {
            get {
                return ResourceManager.GetString("TaskCheckForVMotion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Check Host Connectivity.
        /// </summary>
        public static string TaskCheckHostConnectivity {
            get {
                return ResourceManager.GetString("TaskCheckHostConnectivity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Check Host Maintenance Mode.
        /// </summary>
        public static string TaskCheckHostMaintenceMode {
            get {
                return ResourceManager.GetString("TaskCheckHostMaintenceMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Check Host to Host Connectivity.
        /// </summary>
        public static string TaskCheckHostToHostConnectivity {
            get {
                return ResourceManager.GetString("TaskCheckHostToHostConnectivity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Check Mounted Disks.
        /// </summary>
        public static string TaskCheckMountedDisks {
            get {
                return ResourceManager.GetString("TaskCheckMountedDisks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Check Repository Free Space.
        /// </summary>
        public static string TaskCheckRepositoryFreeSpace {
            get {
                return ResourceManager.GetString("TaskCheckRepositoryFreeSpace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Check VC Connectivity.
        /// </summary>
        public static string TaskCheckVcConnectivity {
            get {
                return ResourceManager.GetString("TaskCheckVcConnectivity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Check Virtual Appliance.
        /// </summary>
        public static string TaskCheckVirtualAppliance {
            get {
                return ResourceManager.GetString("TaskCheckVirtualAppliance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cleanup VM Files.
        /// </summary>
        public static string TaskCleanupVmFiles {
            get {
                return ResourceManager.GetString("TaskCleanupVmFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Collect API Data.
        /// </summary>
        public static string TaskCollectApiData {
            get {
                return ResourceManager.GetString("TaskCollectApiData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Collect Credentials.
        /// </summary>
        public static string TaskCollectCredentials {
            get {
                return ResourceManager.GetString("TaskCollectCredentials", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Task completed.
        /// </summary>
        public static string Taskcompleted {
            get {
                // The value varies by culture, so testing a task's state by matching this text
                // fails in any non-English resource set.
                return ResourceManager.GetString("Taskcompleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Confirm Sync.
        /// </summary>
        public static string TaskConfirmSync {
            get {
                return ResourceManager.GetString("TaskConfirmSync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copy Snapshot.
        /// </summary>
        public static string TaskCopySnapshot {
            get {
                return ResourceManager.GetString("TaskCopySnapshot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create Abm Filter File.
        /// </summary>
        public static string TaskCreateAbmFilterFile {
            get {
                return ResourceManager.GetString("TaskCreateAbmFilterFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create Snapshot.
        /// </summary>
        public static string TaskCreateSnapshot {
            get {
                return ResourceManager.GetString("TaskCreateSnapshot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create Snapshot Task.
        /// </summary>
        public static string TaskCreateSnapshotTask {
            get {
                return ResourceManager.GetString("TaskCreateSnapshotTask", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configure Target VM.
        /// </summary>
        public static string TaskCreateVM {
            get {
                // The key says "CreateVM" but the text reads "Configure Target VM".
                // TaskCreateVm_coreDomain holds "Create VM", so the two keys must not be swapped
                // at call sites.
                return ResourceManager.GetString("TaskCreateVM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create VM.
        /// </summary>
        public static string TaskCreateVm_coreDomain {
            get {
                // This key differs from TaskCreateVM only by the case of "m" and the "_coreDomain"
                // suffix. The exact literal decides which entry is returned.
                return ResourceManager.GetString("TaskCreateVm_coreDomain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete Existing VM.
        /// </summary>
        public static string TaskDeleteExistingVM {
            get {
                return ResourceManager.GetString("TaskDeleteExistingVM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Deliver signature.
        /// </summary>
        public static string TaskDeliverSignature {
            get {
                return ResourceManager.GetString("TaskDeliverSignature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Task Detail.
        /// </summary>
        public static string TaskDetail {
            get {
                return ResourceManager.GetString("TaskDetail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mapping Source Devices to Targets.
        /// </summary>
        public static string TaskDeviceMapping {
            get {
                return ResourceManager.GetString("TaskDeviceMapping", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disable Disk UUID.
        /// </summary>
        public static string TaskDisableDiskUuid {
            get {
                return ResourceManager.GetString("TaskDisableDiskUuid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disable Target VM.
        /// </summary>
        public static string TaskDisableTargetVM {
            get {
                return ResourceManager.GetString("TaskDisableTargetVM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disabling the target VM&apos;s network.
        /// </summary>
        public static string TaskDisableTargetVMNetwork {
            get {
                // The &apos; in the summary is doc escaping only. The value itself has an ordinary
                // apostrophe before the "s".
                return ResourceManager.GetString("TaskDisableTargetVMNetwork", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disable VM Network.
        /// </summary>
        public static string TaskDisableVmNetworks {
            get {
                return ResourceManager.GetString("TaskDisableVmNetworks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable Disk UUID.
        /// </summary>
        public static string TaskEnableDiskUuid {
            get {
                return ResourceManager.GetString("TaskEnableDiskUuid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable Target VM.
        /// </summary>
        public static string TaskEnableTargetVM {
            get {
                return ResourceManager.GetString("TaskEnableTargetVM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enabling the target VM&apos;s network.
        /// </summary>
        public static string TaskEnableTargetVMNetwork {
            get {
                // The same escaping as TaskDisableTargetVMNetwork: the returned text holds a plain
                // apostrophe.
                return ResourceManager.GetString("TaskEnableTargetVMNetwork", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ensure Crash Consistency.
        /// </summary>
        public static string TaskEnsureCrashConsistency {
            get {
                return ResourceManager.GetString("TaskEnsureCrashConsistency", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Task failed.
        /// </summary>
        public static string Taskfailed {
            get {
                // This is display text only. A culture change alters it, so it cannot serve as a
                // state marker.
                return ResourceManager.GetString("Taskfailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Task filed to be Logged..
        /// </summary>
        public static string TaskFiledToBeCreated {
            get {
                // The key says "Created" while the text says "Logged". Only the key literal
                // matters for the lookup.
                return ResourceManager.GetString("TaskFiledToBeCreated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Task ID.
        /// </summary>
        public static string TaskID {
            get {
                return ResourceManager.GetString("TaskID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Initialize Failover.
        /// </summary>
        public static string TaskInitializeFailoverPass {
            get {
                // The key literal ends in "Pass" while the sample text does not. Only the key
                // decides which entry is found, not the displayed wording.
                return ResourceManager.GetString("TaskInitializeFailoverPass", resourceCulture);
            }
        }
    }
}
