/*
 * Task result statuses: All is -1, so Success is 0 and the default value; Failed through Unknown
 * run 1–4 and the rest take explicit values 5–9.
 */
using Zalvitec.ixleVan.Localization;

namespace Zalvitec.ixleVan.Facade.Enumerations
{
	public enum TaskStatusTypes
	{
		[ReadableDescription("TaskStatusTypeAllFriendlyName", "TaskStatusTypeAllDescription")]
		All = -1,
		[ReadableDescription("TaskStatusTypeSuccessFriendlyName", "TaskStatusTypeSuccessDescription")]
		Success,
		[ReadableDescription("TaskStatusTypeFailedFriendlyName", "TaskStatusTypeFailedDescription")]
		Failed,
		[ReadableDescription("TaskStatusTypeAbortedFriendlyName", "TaskStatusTypeAbortedDescription")]
		Aborted,
		[ReadableDescription("TaskStatusTypeCanceledFriendlyName", "TaskStatusTypeCanceledDescription")]
		Canceled,
		[ReadableDescription("TaskStatusTypeUnknownFriendlyName", "TaskStatusTypeUnknownDescription")]
		Unknown,
		// names that other versions of the callers use for the same values
		[ReadableDescription("TaskStateTypeRunningFriendlyName", "TaskStateTypeRunningDescription")]
		InProgress = 5,
		[ReadableDescription("Stopped", "Stopped")]
		Stopped = 6,
		/// <summary>
		/// InProgress and TaskQueued borrow the TaskStateTypes running and queued description keys,
		/// and UserCanceled reuses Canceled's keys while keeping its own value 8.
		/// </summary>
		[ReadableDescription("TaskStateTypeQueuedFriendlyName", "TaskStateTypeQueuedDescription")]
		TaskQueued = 7,
		[ReadableDescription("TaskStatusTypeCanceledFriendlyName", "TaskStatusTypeCanceledDescription")]
		UserCanceled = 8,
		[ReadableDescription("JobSearchTaskStatusTypeFailedFriendlyName", "JobSearchTaskStatusTypeFailedDescription")]
		Warning = 9,
	}
}
