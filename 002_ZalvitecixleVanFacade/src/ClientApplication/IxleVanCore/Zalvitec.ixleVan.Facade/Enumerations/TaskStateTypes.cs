using Zalvitec.ixleVan.Localization;

namespace Zalvitec.ixleVan.Facade.Enumerations
{
	public enum TaskStateTypes
	{
		[ReadableDescription("TaskStateTypeNotSetFriendlyName", "TaskStateTypeNotSetDescription")] NotSet,
		[ReadableDescription("TaskStateTypeQueuedFriendlyName", "TaskStateTypeQueuedDescription")] Queued,
		[ReadableDescription("TaskStateTypeRunningFriendlyName", "TaskStateTypeRunningDescription")] Running,
		[ReadableDescription("TaskStateTypeCompletedFriendlyName", "TaskStateTypeCompletedDescription")] Completed,
		[ReadableDescription("TaskStateTypeCompletedWithWarningFriendlyName", "TaskStateTypeCompletedWithWarningDescription")] CompletedWithWarning,
		[ReadableDescription("TaskStateTypePausedFriendlyName", "TaskStateTypePausedDescription")] Paused
	}
}
