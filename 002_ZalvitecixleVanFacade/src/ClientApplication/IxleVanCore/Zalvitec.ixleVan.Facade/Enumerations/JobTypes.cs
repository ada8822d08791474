using Zalvitec.ixleVan.Localization;

namespace Zalvitec.ixleVan.Facade.Enumerations
{
	public enum JobTypes
	{
		[ReadableDescription("JobTypeBackupFriendlyName", "JobTypeBackupDescription")]
		Backup,
		[ReadableDescription("JobTypeReplicationFriendlyName", "JobTypeReplicationDescription")]
		Replication,
		[ReadableDescription("JobTypeRestoreFriendlyName", "JobTypeRestoreDescription")]
		Restore,
		// names that other versions of the callers use for the same values
		[ReadableDescription("JobTypeReplicationFriendlyName", "JobTypeReplicationDescription")]
		Replicate = Replication,
		[ReadableDescription("JobTypeBackupFriendlyName", "JobTypeBackupDescription")]
		StandardJob = Backup,
		[ReadableDescription("JobTypeBackupFriendlyName", "JobTypeBackupDescription")]
		VM_File_Level_Backup = Backup,
		[ReadableDescription("JobTypeReplicationFriendlyName", "JobTypeReplicationDescription")]
		VM_Replication = Replication,
		[ReadableDescription("JobTypeRestoreFriendlyName", "JobTypeRestoreDescription")]
		VM_File_Level_Restore = Restore,
		[ReadableDescription("JobTypeRestoreFriendlyName", "JobTypeRestoreDescription")]
		Recovery = Restore,
		BackupReplication = 3,
		PreseedReplicate = 4,
		InstantRecovery = 5
	}
}
