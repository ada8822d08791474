/*
 * Task kinds: three described members take 0–2, and VCB, DataCopy and Verify continue at 3–5
 * without ReadableDescription.
 */
using Zalvitec.ixleVan.Localization;

namespace Zalvitec.ixleVan.Facade.Enumerations
{
	public enum TaskTypes
	{
		[ReadableDescription("TaskTypeBackupFriendlyName", "TaskTypeBackupDescription")]
		Backup,
		[ReadableDescription("TaskTypeRestoreFriendlyName", "TaskTypeRestoreDescription")]
		Restore,
		[ReadableDescription("TaskTypeReplicationFriendlyName", "TaskTypeReplicationDescription")]
		Replication,
		VCB = 3,
		DataCopy = 4,
		Verify = 5
	}
}
