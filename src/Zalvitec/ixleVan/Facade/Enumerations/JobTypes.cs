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
		BackupReplication = 3,
		PreseedReplicate = 4,
		InstantRecovery = 5
	}
}
