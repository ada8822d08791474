namespace Zalvitec.ixleVan.Localization.Properties {
    public partial class ixleVanCommonStrings {
        
        /// <summary>
        ///   Looks up a localized string similar to Initializing Replication Pass.
        /// </summary>
        public static string TaskInitializingReplicationPass {
            // The value is fetched on every read and is not stored in a field. ResourceManager
            // caches loaded resource sets itself, so repeated reads stay cheap. Any change to
            // resourceCulture applies from the next read on.
            get {
                // Every property in this part of the class follows one pattern. The literal passed
                // to GetString is the resource name, and it must match an entry in the resource
                // file exactly, because ResourceManager compares names case-sensitively unless its
                // IgnoreCase flag is set. Renaming the property leaves the lookup unchanged.
                // Renaming the literal without renaming the resource entry makes the lookup miss.
                return ResourceManager.GetString("TaskInitializingReplicationPass", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Task is in queue.
        /// </summary>
        public static string TaskInQueueMessage {
            get {
                // GetString returns null when no entry with this name exists in the requested
                // culture or in any culture it falls back to. Callers that concatenate or format
                // the result get null rather than an exception for a missing name.
                return ResourceManager.GetString("TaskInQueueMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Backup Disk.
        /// </summary>
        public static string TaskLegacyRestore {
            get {
                // The lookup uses resourceCulture when it is set. When it is null, ResourceManager
                // uses the current thread's CurrentUICulture instead. A culture without this entry
                // falls back to its parent culture and then to the neutral resources, so a partial
                // translation shows neutral text for the keys it lacks.
                return ResourceManager.GetString("TaskLegacyRestore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Waiting for task to start.
        /// </summary>
        public static string TaskLockWait {
            get {
                return ResourceManager.GetString("TaskLockWait", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to task.
        /// </summary>
        public static string taskLower {
            get {
                // This key starts with a lowercase letter. Because lookup is case-sensitive by
                // default, the literal must keep that casing to find the entry.
                return ResourceManager.GetString("taskLower", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Task.
        /// </summary>
        public static string TaskName {
            get {
                return ResourceManager.GetString("TaskName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Power off virtual machine.
        /// </summary>
        public static string TaskPowerOffVM {
            get {
                return ResourceManager.GetString("TaskPowerOffVM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Power on virtual machine.
        /// </summary>
        public static string TaskPowerOnVM {
            get {
                return ResourceManager.GetString("TaskPowerOnVM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Begin Backup.
        /// </summary>
        public static string TaskProcessBinaries {
            get {
                // This text is the same as TaskQueuedForVM, but the two are separate keys. Editing
                // or translating one leaves the other as it was, so keep them in step if they must
                // read alike.
                return ResourceManager.GetString("TaskProcessBinaries", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Task is progress.
        /// </summary>
        public static string TaskProgress {
            get {
                return ResourceManager.GetString("TaskProgress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Installing Required VCB on esxserver.
        /// </summary>
        public static string TaskQueuedForPM {
            get {
                // The property name and its text do not describe the same step. Search for callers
                // by this property name rather than by the wording, since the wording can change
                // without the name.
                return ResourceManager.GetString("TaskQueuedForPM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Begin Backup.
        /// </summary>
        public static string TaskQueuedForVM {
            get {
                // This shares its text with TaskProcessBinaries under a separate key. A
                // translation has to supply both entries, or one of them falls back to the neutral
                // text.
                return ResourceManager.GetString("TaskQueuedForVM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reconfigure virtual machine.
        /// </summary>
        public static string TaskReconfigureVM {
            get {
                return ResourceManager.GetString("TaskReconfigureVM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reconfigure VM.
        /// </summary>
        public static string TaskReconfigureVm_coredomain {
            get {
                // This key differs in letter case from TaskReconfigureVM apart from its suffix.
                // Copying one literal to make the other needs the exact casing of the resource
                // entry.
                return ResourceManager.GetString("TaskReconfigureVm_coredomain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Refresh virtual machine.
        /// </summary>
        public static string TaskRefreshVm {
            get {
                return ResourceManager.GetString("TaskRefreshVm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Register virtual machine.
        /// </summary>
        public static string TaskRegisterVM {
            get {
                return ResourceManager.GetString("TaskRegisterVM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Release locks.
        /// </summary>
        public static string TaskReleaseLocks {
            get {
                return ResourceManager.GetString("TaskReleaseLocks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reload.
        /// </summary>
        public static string TaskReload {
            get {
                return ResourceManager.GetString("TaskReload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reload Virtual Machine.
        /// </summary>
        public static string TaskReloadVirtualMachine {
            get {
                return ResourceManager.GetString("TaskReloadVirtualMachine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Relocate virtual machine.
        /// </summary>
        public static string TaskRelocateVM {
            get {
                return ResourceManager.GetString("TaskRelocateVM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove all snapshots.
        /// </summary>
        public static string TaskRemoveAllSnapshots {
            get {
                return ResourceManager.GetString("TaskRemoveAllSnapshots", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove snapshot.
        /// </summary>
        public static string TaskRemoveSnapshot {
            get {
                return ResourceManager.GetString("TaskRemoveSnapshot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove snapshots.
        /// </summary>
        public static string TaskRemoveSnapshotsTask {
            get {
                return ResourceManager.GetString("TaskRemoveSnapshotsTask", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rename virtual machine.
        /// </summary>
        public static string TaskRenameVM {
            get {
                return ResourceManager.GetString("TaskRenameVM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Replicate disk.
        /// </summary>
        public static string TaskReplicateDisk {
            get {
                return ResourceManager.GetString("TaskReplicateDisk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Replicate VM.
        /// </summary>
        public static string TaskReplicateVm {
            get {
                return ResourceManager.GetString("TaskReplicateVm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Replicate configuration.
        /// </summary>
        public static string TaskReplicateVMConfiguration {
            get {
                return ResourceManager.GetString("TaskReplicateVMConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Replication.
        /// </summary>
        public static string TaskReplication {
            get {
                return ResourceManager.GetString("TaskReplication", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resolve repository DNS.
        /// </summary>
        public static string TaskResolveRepositoryDns {
            get {
                return ResourceManager.GetString("TaskResolveRepositoryDns", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restore disk.
        /// </summary>
        public static string TaskRestoreDisk {
            get {
                return ResourceManager.GetString("TaskRestoreDisk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Backup snapshot.
        /// </summary>
        public static string TaskRestoreSnapshot {
            get {
                // This shares its text with TaskRevertSnapshot1 under a different key. Changing
                // one entry does not change the other.
                return ResourceManager.GetString("TaskRestoreSnapshot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retrieve snapshots.
        /// </summary>
        public static string TaskRetrieveSnapshots {
            get {
                return ResourceManager.GetString("TaskRetrieveSnapshots", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retrieving file information 0.
        /// </summary>
        public static string TaskRetrievingVMConfig {
            get {
                return ResourceManager.GetString("TaskRetrievingVMConfig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Revert all snapshots.
        /// </summary>
        public static string TaskRevertAllSnapshots {
            get {
                return ResourceManager.GetString("TaskRevertAllSnapshots", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Revert snapshot.
        /// </summary>
        public static string TaskRevertSnapshot {
            get {
                return ResourceManager.GetString("TaskRevertSnapshot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Backup snapshot.
        /// </summary>
        public static string TaskRevertSnapshot1 {
            get {
                // This key differs from TaskRevertSnapshot only by the trailing digit, and its
                // text matches TaskRestoreSnapshot rather than TaskRevertSnapshot. Picking the
                // wrong one of the three changes what the user sees.
                return ResourceManager.GetString("TaskRevertSnapshot1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Run backup.
        /// </summary>
        public static string TaskRunBackup {
            get {
                return ResourceManager.GetString("TaskRunBackup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Run differential replication.
        /// </summary>
        public static string TaskRunDifferentialReplication {
            get {
                return ResourceManager.GetString("TaskRunDifferentialReplication", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Run failover pass.
        /// </summary>
        public static string TaskRunFailoverPass {
            get {
                return ResourceManager.GetString("TaskRunFailoverPass", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Run replication.
        /// </summary>
        public static string TaskRunReplication {
            get {
                return ResourceManager.GetString("TaskRunReplication", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Run replication pass.
        /// </summary>
        public static string TaskRunReplicationPass {
            get {
                return ResourceManager.GetString("TaskRunReplicationPass", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Run report.
        /// </summary>
        public static string TaskRunReport {
            get {
                return ResourceManager.GetString("TaskRunReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Run restore.
        /// </summary>
        public static string TaskRunRestore {
            get {
                return ResourceManager.GetString("TaskRunRestore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Run snapshot rotation replication.
        /// </summary>
        public static string TaskRunSnapshotRotationReplication {
            get {
                return ResourceManager.GetString("TaskRunSnapshotRotationReplication", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Run test failover pass.
        /// </summary>
        public static string TaskRunTestFailoverPass {
            get {
                // This text is the same as TaskTestFailoverPass under another key. Both entries
                // need a translation.
                return ResourceManager.GetString("TaskRunTestFailoverPass", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tasks.
        /// </summary>
        public static string Tasks {
            get {
                return ResourceManager.GetString("Tasks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set disk characteristics.
        /// </summary>
        public static string TaskSetDiskCharacteristics {
            get {
                return ResourceManager.GetString("TaskSetDiskCharacteristics", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set virtual machine event.
        /// </summary>
        public static string TaskSetVirtualMachineEvent {
            get {
                return ResourceManager.GetString("TaskSetVirtualMachineEvent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Shutdown virtual machine.
        /// </summary>
        public static string TaskShutdownVM {
            get {
                return ResourceManager.GetString("TaskShutdownVM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stamp metatdata.
        /// </summary>
        public static string TaskStampMetadata {
            get {
                return ResourceManager.GetString("TaskStampMetadata", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stamping virtual machine notes.
        /// </summary>
        public static string TaskStampVirtualMachineNotes {
            get {
                return ResourceManager.GetString("TaskStampVirtualMachineNotes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Completed.
        /// </summary>
        public static string TaskStateTypeCompletedDescription {
            get {
                // The description and the friendly name for the completed state hold the same text
                // but are separate keys. They can be translated differently.
                return ResourceManager.GetString("TaskStateTypeCompletedDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Completed.
        /// </summary>
        public static string TaskStateTypeCompletedFriendlyName {
            get {
                return ResourceManager.GetString("TaskStateTypeCompletedFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The task completed with a warning.
        /// </summary>
        public static string TaskStateTypeCompletedWithWarningDescription {
            get {
                return ResourceManager.GetString("TaskStateTypeCompletedWithWarningDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Completed with warning.
        /// </summary>
        public static string TaskStateTypeCompletedWithWarningFriendlyName {
            get {
                return ResourceManager.GetString("TaskStateTypeCompletedWithWarningFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not set.
        /// </summary>
        public static string TaskStateTypeNotSetDescription {
            get {
                return ResourceManager.GetString("TaskStateTypeNotSetDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to .
        /// </summary>
        public static string TaskStateTypeNotSetFriendlyName {
            get {
                return ResourceManager.GetString("TaskStateTypeNotSetFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paused.
        /// </summary>
        public static string TaskStateTypePausedDescription {
            get {
                // Three keys for the paused state carry the same text. This description entry is
                // independent of the friendly name and name entries.
                return ResourceManager.GetString("TaskStateTypePausedDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paused.
        /// </summary>
        public static string TaskStateTypePausedFriendlyName {
            get {
                return ResourceManager.GetString("TaskStateTypePausedFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paused.
        /// </summary>
        public static string TaskStateTypePausedName {
            get {
                // This key ends in Name, not FriendlyName. It is a separate entry from
                // TaskStateTypePausedFriendlyName even though the text matches.
                return ResourceManager.GetString("TaskStateTypePausedName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Waiting for other tasks to finish.
        /// </summary>
        public static string TaskStateTypeQueuedDescription {
            get {
                return ResourceManager.GetString("TaskStateTypeQueuedDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pending.
        /// </summary>
        public static string TaskStateTypeQueuedFriendlyName {
            get {
                return ResourceManager.GetString("TaskStateTypeQueuedFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The task is running normally.
        /// </summary>
        public static string TaskStateTypeRunningDescription {
            get {
                return ResourceManager.GetString("TaskStateTypeRunningDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Running.
        /// </summary>
        public static string TaskStateTypeRunningFriendlyName {
            get {
                return ResourceManager.GetString("TaskStateTypeRunningFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Status.
        /// </summary>
        public static string TaskStatus {
            get {
                return ResourceManager.GetString("TaskStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The task has been aborted due to a fatal error..
        /// </summary>
        public static string TaskStatusTypeAbortedDescription {
            get {
                // The value already ends with a period, which shows as a doubled period in the
                // summary. Callers should not add another one.
                return ResourceManager.GetString("TaskStatusTypeAbortedDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Aborted.
        /// </summary>
        public static string TaskStatusTypeAbortedFriendlyName {
            get {
                return ResourceManager.GetString("TaskStatusTypeAbortedFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All.
        /// </summary>
        public static string TaskStatusTypeAllDescription {
            get {
                // The description and friendly name for All hold the same text under separate
                // keys.
                return ResourceManager.GetString("TaskStatusTypeAllDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All.
        /// </summary>
        public static string TaskStatusTypeAllFriendlyName {
            get {
                return ResourceManager.GetString("TaskStatusTypeAllFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The task has been canceled.
        /// </summary>
        public static string TaskStatusTypeCanceledDescription {
            get {
                return ResourceManager.GetString("TaskStatusTypeCanceledDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancelled.
        /// </summary>
        public static string TaskStatusTypeCanceledFriendlyName {
            get {
                return ResourceManager.GetString("TaskStatusTypeCanceledFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The task completed with at least one error..
        /// </summary>
        public static string TaskStatusTypeFailedDescription {
            get {
                return ResourceManager.GetString("TaskStatusTypeFailedDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed.
        /// </summary>
        public static string TaskStatusTypeFailedFriendlyName {
            get {
                return ResourceManager.GetString("TaskStatusTypeFailedFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The task has completed successfully..
        /// </summary>
        public static string TaskStatusTypeSuccessDescription {
            get {
                return ResourceManager.GetString("TaskStatusTypeSuccessDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Success.
        /// </summary>
        public static string TaskStatusTypeSuccessFriendlyName {
            get {
                return ResourceManager.GetString("TaskStatusTypeSuccessFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The status of the task is unknown..
        /// </summary>
        public static string TaskStatusTypeUnknownDescription {
            get {
                return ResourceManager.GetString("TaskStatusTypeUnknownDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unknown.
        /// </summary>
        public static string TaskStatusTypeUnknownFriendlyName {
            get {
                return ResourceManager.GetString("TaskStatusTypeUnknownFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Run test failover pass.
        /// </summary>
        public static string TaskTestFailoverPass {
            get {
                // This shares its text with TaskRunTestFailoverPass. The keys are independent, so
                // a wording change must be made in both places.
                return ResourceManager.GetString("TaskTestFailoverPass", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Test repository connection.
        /// </summary>
        public static string TaskTestRepositoryConnection {
            get {
                return ResourceManager.GetString("TaskTestRepositoryConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transfer changes.
        /// </summary>
        public static string TaskTransferChanges {
            get {
                return ResourceManager.GetString("TaskTransferChanges", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transferring.
        /// </summary>
        public static string TaskTransferContents {
            get {
                return ResourceManager.GetString("TaskTransferContents", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transfer delta.
        /// </summary>
        public static string TaskTransferDelta {
            get {
                return ResourceManager.GetString("TaskTransferDelta", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Backup tasks backup virtual machines in an as-needed basis..
        /// </summary>
        public static string TaskTypeBackupDescription {
            get {
                return ResourceManager.GetString("TaskTypeBackupDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Backup.
        /// </summary>
        public static string TaskTypeBackupFriendlyName {
            get {
                return ResourceManager.GetString("TaskTypeBackupFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Replication tasks backup virtual machines in an as-needed basis..
        /// </summary>
        public static string TaskTypeReplicationDescription {
            get {
                return ResourceManager.GetString("TaskTypeReplicationDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Replication.
        /// </summary>
        public static string TaskTypeReplicationFriendlyName {
            get {
                return ResourceManager.GetString("TaskTypeReplicationFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restore tasks restore virtual machines from backups when the task is activated..
        /// </summary>
        public static string TaskTypeRestoreDescription {
            get {
                return ResourceManager.GetString("TaskTypeRestoreDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restore.
        /// </summary>
        public static string TaskTypeRestoreFriendlyName {
            get {
                return ResourceManager.GetString("TaskTypeRestoreFriendlyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unregister virtual machine.
        /// </summary>
        public static string TaskUnRegisterVM {
            get {
                return ResourceManager.GetString("TaskUnRegisterVM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Update Cid mapping.
        /// </summary>
        public static string TaskUpdateCidMapping {
            get {
                return ResourceManager.GetString("TaskUpdateCidMapping", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Update virtual machine notes.
        /// </summary>
        public static string TaskUpdateVmNotes {
            get {
                return ResourceManager.GetString("TaskUpdateVmNotes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Upgrade VM hardware version.
        /// </summary>
        public static string TaskUpgradeVmHardwareVersion_coredomain {
            get {
                return ResourceManager.GetString("TaskUpgradeVmHardwareVersion_coredomain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Task validation failed for.
        /// </summary>
        public static string Taskvalidationfailedfor {
            get {
                return ResourceManager.GetString("Taskvalidationfailedfor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Waiting Resume.
        /// </summary>
        public static string TaskWaitForResume {
            get {
                return ResourceManager.GetString("TaskWaitForResume", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Temp Directory.
        /// </summary>
        public static string TempDirectory {
            get {
                return ResourceManager.GetString("TempDirectory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Template ID.
        /// </summary>
        public static string TemplateID {
            get {
                return ResourceManager.GetString("TemplateID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A template with this name already exists. .
        /// </summary>
        public static string TemplateSaveError {
            get {
                return ResourceManager.GetString("TemplateSaveError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error saving template.
        /// </summary>
        public static string TemplateSaveErrorHeading {
            get {
                return ResourceManager.GetString("TemplateSaveErrorHeading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Template Task.
        /// </summary>
        public static string TemplateTask {
            get {
                return ResourceManager.GetString("TemplateTask", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Term.
        /// </summary>
        public static string Term {
            get {
                return ResourceManager.GetString("Term", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Test connection.
        /// </summary>
        public static string TestConnection {
            get {
                return ResourceManager.GetString("TestConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Test Connection to Repository.
        /// </summary>
        public static string Testconnectiontorepository {
            get {
                return ResourceManager.GetString("Testconnectiontorepository", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Test Connection failed..
        /// </summary>
        public static string TestconnectiontorepositoryFailed {
            get {
                return ResourceManager.GetString("TestconnectiontorepositoryFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The connection to the repository 0 could be established with these credentials..
        /// </summary>
        public static string TestconnectiontorepositorySuccess {
            get {
                return ResourceManager.GetString("TestconnectiontorepositorySuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Test message.
        /// </summary>
        public static string TestEmailDescription {
            get {
                return ResourceManager.GetString("TestEmailDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This is a test of the .
        /// </summary>
        public static string TestEmailDestination {
            get {
                // The value ends with a space after "the". It reads as the start of a sentence,
                // not a complete one.
                return ResourceManager.GetString("TestEmailDestination", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Test Failover Params.
        /// </summary>
        public static string TestFailover {
            get {
                return ResourceManager.GetString("TestFailover", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to By clicking next you are testing the Failover that was configured for this virtual machine..
        /// </summary>
        public static string TestFailoverDialogDescription {
            get {
                return ResourceManager.GetString("TestFailoverDialogDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you wish to connect this virtual machines virtual NICs.
        /// </summary>
        public static string TestFailoverDialogLable1 {
            get {
                return ResourceManager.GetString("TestFailoverDialogLable1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you wish to power on this virtual machine.
        /// </summary>
        public static string TestFailoverDialogLable2 {
            get {
                return ResourceManager.GetString("TestFailoverDialogLable2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Would you like to enable this machine for Testreplicate on both the backup and restore jobs.
        /// </summary>
        public static string TestFailoverDialogLable3 {
            get {
                return ResourceManager.GetString("TestFailoverDialogLable3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No.
        /// </summary>
        public static string TestFailoverDialogRadioDisable {
            get {
                return ResourceManager.GetString("TestFailoverDialogRadioDisable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Yes.
        /// </summary>
        public static string TestFailoverDialogRadioEnable {
            get {
                return ResourceManager.GetString("TestFailoverDialogRadioEnable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Test Failover task for VM created Complete. You can expect its email notification in 5 Min. TaskID: .
        /// </summary>
        public static string TestfailovertaskforVMCreated {
            get {
                // The five minutes in this text is fixed wording and not a formatted value. It
                // will not follow any change to how long the notification actually takes.
                return ResourceManager.GetString("TestfailovertaskforVMCreated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Test Failover task for VM Queued.  To track progress, check the Job Status tab.
        /// </summary>
        public static string TestfailovertaskforVMQueued {
            get {
                return ResourceManager.GetString("TestfailovertaskforVMQueued", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Testing Connection.
        /// </summary>
        public static string TestingConnection {
            get {
                return ResourceManager.GetString("TestingConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Test.
        /// </summary>
        public static string TestString {
            get {
                return ResourceManager.GetString("TestString", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to @.
        /// </summary>
        public static string ThAmpe {
            get {
                return ResourceManager.GetString("ThAmpe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Thank you for using ixleVan Pro! You now have every tool for backup, replication, and recovery at your fingertips--use each one or use them in tandem for a highly customized CDP solution..
        /// </summary>
        public static string ThankYouText {
            get {
                return ResourceManager.GetString("ThankYouText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The.
        /// </summary>
        public static string The {
            get {
                return ResourceManager.GetString("The", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to @monthly.
        /// </summary>
        public static string TheAmpEMonthly {
            get {
                return ResourceManager.GetString("TheAmpEMonthly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to @yearly.
        /// </summary>
        public static string TheAmpEYearly {
            get {
                // This key and TheAmpVYearly hold the same text under different names. Each needs
                // its own translation.
                return ResourceManager.GetString("TheAmpEYearly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to @yearly.
        /// </summary>
        public static string TheAmpVYearly {
            get {
                // This shares its text with TheAmpEYearly, and the keys differ only by one letter.
                // A typo in either literal makes the lookup miss and return null.
                return ResourceManager.GetString("TheAmpVYearly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The backup has reached the .
        /// </summary>
        public static string Thebackuphasreachedthe {
            get {
                // The value ends with a space before the generated period in the summary. Keep
                // that space in every translation if callers append more text after it.
                return ResourceManager.GetString("Thebackuphasreachedthe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The backup task will run .
        /// </summary>
        public static string Thebackuptaskwill {
            get {
                // The value ends with a space. Text appended directly to it relies on that space
                // for separation.
                return ResourceManager.GetString("Thebackuptaskwill", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The credentials you enter here must have administrator on the VirtualCenter server..
        /// </summary>
        public static string Thecredentialsyouenterheremusthaveadministrator {
            get {
                return ResourceManager.GetString("Thecredentialsyouenterheremusthaveadministrator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Currently installed license includes.
        /// </summary>
        public static string Thecurrentlyinstalledlicenseincludes {
            get {
                return ResourceManager.GetString("Thecurrentlyinstalledlicenseincludes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The database server cannot be reached: .
        /// </summary>
        public static string Thedatabaseservercannotbereached {
            get {
                // The value ends in a colon and a space. A caller that appends a server name or
                // error text gets the separator from this entry.
                return ResourceManager.GetString("Thedatabaseservercannotbereached", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The email address already exists. .
        /// </summary>
        public static string TheEmailAlreadyExists {
            get {
                return ResourceManager.GetString("TheEmailAlreadyExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The failed backup task will run .
        /// </summary>
        public static string Thefailedbackuptaskwill {
            get {
                // The value ends with a space, like Thebackuptaskwill. Translations should keep it
                // so that appended text stays separated.
                return ResourceManager.GetString("Thefailedbackuptaskwill", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The filter failed on .
        /// </summary>
        public static string Thefilterfailedon {
            get {
                return ResourceManager.GetString("Thefilterfailedon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The filter will not find an attachment with the name specified. Try again with a name that contains only the characters.
        /// </summary>
        public static string Thefilterwillnot {
            get {
                return ResourceManager.GetString("Thefilterwillnot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The following error occurred during .
        /// </summary>
        public static string Thefollowingerroroccurredduring {
            get {
                // The value ends with a space. Any appended operation name depends on it for
                // spacing.
                return ResourceManager.GetString("Thefollowingerroroccurredduring", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The following error occurred..Try again..
        /// </summary>
        public static string ThefollowingerroroccurredTryAgain {
            get {
                // The value contains a doubled period in the middle and one at the end. Any split
                // or format on periods has to allow for that.
                return ResourceManager.GetString("ThefollowingerroroccurredTryAgain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The following error occurred while .
        /// </summary>
        public static string Thefollowingerroroccurredwhile {
            get {
                // The value ends with a space. Trimming it in a translation would join it to
                // whatever text follows.
                return ResourceManager.GetString("Thefollowingerroroccurredwhile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The following VC will be used.
        /// </summary>
        public static string TheFollowingVCwillBeUsed {
            get {
                return ResourceManager.GetString("TheFollowingVCwillBeUsed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The From Date Is Greater than To date .
        /// </summary>
        public static string TheFromDateIsGreaterThanToDate {
            get {
                return ResourceManager.GetString("TheFromDateIsGreaterThanToDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The information below pertains to the credentials used for logging on to the VirtualCenter server and establishing ESX server connections..
        /// </summary>
        public static string Theinformationbelowpertains {
            get {
                return ResourceManager.GetString("Theinformationbelowpertains", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The information below pertains to the credentials used..
        /// </summary>
        public static string Theinformationbelowpertainstothecredentialsused {
            get {
                return ResourceManager.GetString("Theinformationbelowpertainstothecredentialsused", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The inventory node.
        /// </summary>
        public static string Theinventorynode {
            get {
                return ResourceManager.GetString("Theinventorynode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The job has been saved.
        /// </summary>
        public static string Thejobhasbeensaved {
            get {
                return ResourceManager.GetString("Thejobhasbeensaved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The job has completed.
        /// </summary>
        public static string Thejobhascompleted {
            get {
                return ResourceManager.GetString("Thejobhascompleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The job has started.
        /// </summary>
        public static string Thejobhasstarted {
            get {
                return ResourceManager.GetString("Thejobhasstarted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The local mount information for .
        /// </summary>
        public static string Thelocalmountinformationfor {
            get {
                return ResourceManager.GetString("Thelocalmountinformationfor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to the lower.
        /// </summary>
        public static string TheLower {
            get {
                return ResourceManager.GetString("TheLower", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The machine Has No Disks.
        /// </summary>
        public static string TheMachineHasNoDisks {
            get {
                return ResourceManager.GetString("TheMachineHasNoDisks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The most likely cause of .
        /// </summary>
        public static string Themostlikelycauseof {
            get {
                return ResourceManager.GetString("Themostlikelycauseof", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The name specified in Restore As will be used if specified..
        /// </summary>
        public static string ThenamespecifiedinRestore {
            get {
                return ResourceManager.GetString("ThenamespecifiedinRestore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The new Database connection wont take effect until you restart The backup server service .
        /// </summary>
        public static string ThenewDatabaseconnectionWontTakeEffect {
            get {
                return ResourceManager.GetString("ThenewDatabaseconnectionWontTakeEffect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The number of CPUs to allocate to this virtual machine..
        /// </summary>
        public static string Thenumberofcpus {
            get {
                return ResourceManager.GetString("Thenumberofcpus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The original source virtual machine will have the virtual NICs .
        /// </summary>
        public static string Theoriginalsourcevirtualmachine {
            get {
                return ResourceManager.GetString("Theoriginalsourcevirtualmachine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Physical Machine has No Disks.
        /// </summary>
        public static string ThePhysicalMachineHasNoDisks {
            get {
                return ResourceManager.GetString("ThePhysicalMachineHasNoDisks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There are no inventory items to show..
        /// </summary>
        public static string ThereAreNoInventoryItemsToShow {
            get {
                return ResourceManager.GetString("ThereAreNoInventoryItemsToShow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The required firewall ports are:.
        /// </summary>
        public static string Therequiredfirewallportsare {
            get {
                return ResourceManager.GetString("Therequiredfirewallportsare", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The savepoint 0 version is: .
        /// </summary>
        public static string Thesavepoint0versionis {
            get {
                return ResourceManager.GetString("Thesavepoint0versionis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The selected destination host 0.
        /// </summary>
        public static string Theselecteddestinationhost0 {
            get {
                return ResourceManager.GetString("Theselecteddestinationhost0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The source or target host.
        /// </summary>
        public static string Thesourceortargethost {
            get {
                return ResourceManager.GetString("Thesourceortargethost", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The task was aborted for.
        /// </summary>
        public static string Thetaskwasabortedfor {
            get {
                return ResourceManager.GetString("Thetaskwasabortedfor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ToDate is Less Than From date.
        /// </summary>
        public static string TheToDateIsLessThanFromDate {
            get {
                return ResourceManager.GetString("TheToDateIsLessThanFromDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There are no enabled disks available for backup..
        /// </summary>
        public static string TheVmHasNoDisks {
            get {
                return ResourceManager.GetString("TheVmHasNoDisks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Third.
        /// </summary>
        public static string Third {
            get {
                return ResourceManager.GetString("Third", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Third-Party.
        /// </summary>
        public static string ThirdParty {
            get {
                return ResourceManager.GetString("ThirdParty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 30 Days.
        /// </summary>
        public static string ThirtyDays {
            get {
                return ResourceManager.GetString("ThirtyDays", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This Backup contains snapshots. Committing it will remove the snapshots from the Virtual Machine and compress them into an incremental backup..
        /// </summary>
        public static string ThisBackupContainsSnapshots {
            get {
                return ResourceManager.GetString("ThisBackupContainsSnapshots", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This installation type will install and configure all required software components for .
        /// </summary>
        public static string Thisinstallationtypewillinstallandconfigurea {
            get {
                return ResourceManager.GetString("Thisinstallationtypewillinstallandconfigurea", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This is an on-demand job.  A copy of the job will be created for you, just modify it as you wish..
        /// </summary>
        public static string ThisIsAnOnDemandJob {
            get {
                return ResourceManager.GetString("ThisIsAnOnDemandJob", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This is an on-demand job.  It will run once you select Finish..
        /// </summary>
        public static string ThisIsAnOnDemandJobRunOnFinish {
            get {
                return ResourceManager.GetString("ThisIsAnOnDemandJobRunOnFinish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This is Me Promoting credentials.
        /// </summary>
        public static string ThisIsMePromotingCredentials {
            get {
                return ResourceManager.GetString("ThisIsMePromotingCredentials", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This operating System.
        /// </summary>
        public static string ThisOperatingSystem {
            get {
                return ResourceManager.GetString("ThisOperatingSystem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This replication was cancelled and all the delta blocks have not been transferred. The replica is currently disconnected and may be reverted to the savepoint.
        /// </summary>
        public static string Thisreplicationwascancelledand {
            get {
                return ResourceManager.GetString("Thisreplicationwascancelledand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This setup wizard will guide you through the .
        /// </summary>
        public static string Thissetupwizardwillguideyouthroughthe {
            get {
                return ResourceManager.GetString("Thissetupwizardwillguideyouthroughthe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to .
        /// </summary>
        public static string ThreeDots {
            get {
                return ResourceManager.GetString("ThreeDots", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Threshold Count.
        /// </summary>
        public static string ThresholdAmpCount {
            get {
                // This shares its wording with ThresholdCount but without the trailing space. Keep
                // the two entries distinct if layouts depend on that space.
                return ResourceManager.GetString("ThresholdAmpCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Threshold Count .
        /// </summary>
        public static string ThresholdCount {
            get {
                // This key differs from ThresholdAmpCount, and its value ends in a space that the
                // other lacks. Code that compares or trims the two texts will see them differ.
                return ResourceManager.GetString("ThresholdCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter a value between 1 and 30.  Set this value to the number of Difference.
        /// </summary>
        public static string ThresholdDifferentialDescription {
            get {
                // The text states a range of 1 to 30. If the accepted range changes, this entry
                // and its translations must change too, because the numbers are part of the text
                // and are not passed in as arguments.
                return ResourceManager.GetString("ThresholdDifferentialDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter a value between 1 and 30, set this value to the number of Increment.
        /// </summary>
        public static string ThresholdIncrementalDescription {
            get {
                // This text also states the 1 to 30 range. It must agree with
                // ThresholdDifferentialDescription and ThresholdSettingInstruction.
                return ResourceManager.GetString("ThresholdIncrementalDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter a value between 1 and 30 in Threshold Count..
        /// </summary>
        public static string ThresholdSettingInstruction {
            get {
                // This is the third entry that states the 1 to 30 range. A change to the range
                // needs all three updated in every culture.
                return ResourceManager.GetString("ThresholdSettingInstruction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Click the up and down arrows to select the size of file increments. Differential files contain only the changes made to the original virtual machine..
        /// </summary>
        public static string ThresholdSize {
            get {
                return ResourceManager.GetString("ThresholdSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Throughput.
        /// </summary>
        public static string Throughput {
            get {
                return ResourceManager.GetString("Throughput", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Thumbnails.
        /// </summary>
        public static string Thumbnails {
            get {
                return ResourceManager.GetString("Thumbnails", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Thursday.
        /// </summary>
        public static string Thursday {
            get {
                return ResourceManager.GetString("Thursday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tiles.
        /// </summary>
        public static string Tiles {
            get {
                return ResourceManager.GetString("Tiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Time.
        /// </summary>
        public static string Time {
            get {
                return ResourceManager.GetString("Time", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Timeout  .
        /// </summary>
        public static string Timeout {
            get {
                // The value ends with two spaces. Trimming or normalizing whitespace in a
                // translation changes the layout wherever it is joined to other text.
                return ResourceManager.GetString("Timeout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Title.
        /// </summary>
        public static string Title {
            get {
                return ResourceManager.GetString("Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To.
        /// </summary>
        public static string To {
            get {
                return ResourceManager.GetString("To", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To Date.
        /// </summary>
        public static string ToDate {
            get {
                return ResourceManager.GetString("ToDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tools.
        /// </summary>
        public static string Tools {
            get {
                return ResourceManager.GetString("Tools", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To Run On.
        /// </summary>
        public static string ToRunOn {
            get {
                return ResourceManager.GetString("ToRunOn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Total.
        /// </summary>
        public static string total {
            get {
                // This key is all lowercase, and the text starts with a capital. The casing of the
                // key and the casing of the text are unrelated.
                return ResourceManager.GetString("total", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Total:.
        /// </summary>
        public static string TotalColon {
            get {
                return ResourceManager.GetString("TotalColon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Total Space.
        /// </summary>
        public static string TotalSpace {
            get {
                return ResourceManager.GetString("TotalSpace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Total tasks created: 0.
        /// </summary>
        public static string Totaltaskscreated {
            get {
                return ResourceManager.GetString("Totaltaskscreated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transport.
        /// </summary>
        public static string Transport {
            get {
                return ResourceManager.GetString("Transport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transport Failover.
        /// </summary>
        public static string TransportFailover {
            get {
                return ResourceManager.GetString("TransportFailover", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Only advanced transport of virtual machines will be used..
        /// </summary>
        public static string TransportFailoverConfigDescription {
            get {
                // This text is the same as TransportFailoverjobWizardDescription and
                // TransportFailoverReplicationDescription, each under its own key. A wording
                // change has to be made in all three.
                return ResourceManager.GetString("TransportFailoverConfigDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Currently set to advanced transport of virtual machines. Failover not supported..
        /// </summary>
        public static string TransportFailoverConfigMessage {
            get {
                // This text matches TransportFailoverjobWizardMessage and
                // TransportFailoverReplOnlyMessage under separate keys. They do not share one
                // entry.
                return ResourceManager.GetString("TransportFailoverConfigMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Only advanced transport of virtual machines will be used..
        /// </summary>
        public static string TransportFailoverjobWizardDescription {
            get {
                // This is one of three keys with the same description text. Translating one does
                // not translate the others.
                return ResourceManager.GetString("TransportFailoverjobWizardDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Currently set to advanced transport of virtual machines. Failover not supported..
        /// </summary>
        public static string TransportFailoverjobWizardMessage {
            get {
                // This is one of three keys with the same message text. Each needs its own
                // localized entry.
                return ResourceManager.GetString("TransportFailoverjobWizardMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Only advanced transport of virtual machines will be used..
        /// </summary>
        public static string TransportFailoverReplicationDescription {
            get {
                // This shares its text with the config and job wizard descriptions. Keep all three
                // entries consistent in every culture.
                return ResourceManager.GetString("TransportFailoverReplicationDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Currently set to advanced transport of virtual machines. Failover not supported..
        /// </summary>
        public static string TransportFailoverReplOnlyMessage {
            get {
                // This shares its text with the config and job wizard messages. The key name ends
                // in ReplOnlyMessage, not ReplicationMessage.
                return ResourceManager.GetString("TransportFailoverReplOnlyMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transport needs to be configured before failover will work. There are two ways to configure Transport for failover:.
        /// </summary>
        public static string TransportFailoverWarning1 {
            get {
                return ResourceManager.GetString("TransportFailoverWarning1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ixleVan Pro application ixleVanPro.
        /// </summary>
        public static string TransportFailoverWarning2 {
            get {
                return ResourceManager.GetString("TransportFailoverWarning2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to By selecting advanced transport of VMs.
        /// </summary>
        public static string TransportFailoverWarning3 {
            get {
                return ResourceManager.GetString("TransportFailoverWarning3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To associate the failover information with the current application configuration.
        /// </summary>
        public static string TransportFailoverWarning4 {
            get {
                return ResourceManager.GetString("TransportFailoverWarning4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Using mixed transports is not supported with failover. Make sure to set all machines to transport and not use Guest Based Backup..
        /// </summary>
        public static string TransportFailoverWarning5 {
            get {
                return ResourceManager.GetString("TransportFailoverWarning5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mixed mode is not supported with failover..
        /// </summary>
        public static string TransportFailoverWarning6 {
            get {
                return ResourceManager.GetString("TransportFailoverWarning6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Local Machine.
        /// </summary>
        public static string TransportSelectionLocationLocal {
            get {
                return ResourceManager.GetString("TransportSelectionLocationLocal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to VirtualAppliance.
        /// </summary>
        public static string TransportSelectionLocationVa {
            get {
                return ResourceManager.GetString("TransportSelectionLocationVa", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Advanced Transport of Virtual Machines.
        /// </summary>
        public static string TransportSelectionTransportTypeAdv {
            get {
                return ResourceManager.GetString("TransportSelectionTransportTypeAdv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hotadd.
        /// </summary>
        public static string TransportSelectionTransportTypeHotadd {
            get {
                return ResourceManager.GetString("TransportSelectionTransportTypeHotadd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to LAN.
        /// </summary>
        public static string TransportSelectionTransportTypeLAN {
            get {
                return ResourceManager.GetString("TransportSelectionTransportTypeLAN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SAN.
        /// </summary>
        public static string TransportSelectionTransportTypeSan {
            get {
                return ResourceManager.GetString("TransportSelectionTransportTypeSan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SSL LAN.
        /// </summary>
        public static string TransportSelectionTransportTypeSslLAN {
            get {
                return ResourceManager.GetString("TransportSelectionTransportTypeSslLAN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Automatic.
        /// </summary>
        public static string TransportSelectionTypeAuto {
            get {
                return ResourceManager.GetString("TransportSelectionTypeAuto", resourceCulture);
            }
        }
    }
}
