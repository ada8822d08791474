/*
 * Task states. The six canonical states take implicit values 0–5 with NotSet first, so a
 * default-initialized value reads as NotSet; aliases then map onto them and repeat their
 * description keys, and Stopped through Failed add explicit values 6–9 without descriptions.
 */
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
		[ReadableDescription("TaskStateTypePausedFriendlyName", "TaskStateTypePausedDescription")] Paused,
		// names that other versions of the callers use for the same values
		[ReadableDescription("TaskStateTypeCompletedFriendlyName", "TaskStateTypeCompletedDescription")] Finished = Completed,
		[ReadableDescription("TaskStateTypeCompletedFriendlyName", "TaskStateTypeCompletedDescription")] Complete = Completed,
		/// <summary>
		/// Running (2) has four aliases, InProgress, InProcess, Starting and Working, so a test for
		/// Starting is also true for every Running value, and a switch can use only one of the five
		/// names as a case.
		/// </summary>
		[ReadableDescription("TaskStateTypeRunningFriendlyName", "TaskStateTypeRunningDescription")] InProgress = Running,
		[ReadableDescription("TaskStateTypeRunningFriendlyName", "TaskStateTypeRunningDescription")] InProcess = Running,
		/// <summary>
		/// NotRun and None equal NotSet (0), and Waiting, Pending and InQueue equal Queued (1);
		/// none of them is a separate state.
		/// </summary>
		[ReadableDescription("TaskStateTypeNotSetFriendlyName", "TaskStateTypeNotSetDescription")] NotRun = NotSet,
		[ReadableDescription("TaskStateTypeQueuedFriendlyName", "TaskStateTypeQueuedDescription")] Waiting = Queued,
		[ReadableDescription("TaskStateTypeQueuedFriendlyName", "TaskStateTypeQueuedDescription")] Pending = Queued,
		[ReadableDescription("TaskStateTypeQueuedFriendlyName", "TaskStateTypeQueuedDescription")] InQueue = Queued,
		[ReadableDescription("TaskStateTypeRunningFriendlyName", "TaskStateTypeRunningDescription")] Starting = Running,
		[ReadableDescription("TaskStateTypePausedFriendlyName", "TaskStateTypePausedDescription")] Suspended = Paused,
		[ReadableDescription("TaskStateTypeNotSetFriendlyName", "TaskStateTypeNotSetDescription")] None = NotSet,
		[ReadableDescription("TaskStateTypeRunningFriendlyName", "TaskStateTypeRunningDescription")] Working = Running,
		/// <summary>
		/// Explicit values 6–9 follow Paused (5) directly, keeping them apart from every alias.
		/// </summary>
		Stopped = 6,
		Cancelled = 7,
		Verifying = 8,
		Failed = 9,
	}
}
