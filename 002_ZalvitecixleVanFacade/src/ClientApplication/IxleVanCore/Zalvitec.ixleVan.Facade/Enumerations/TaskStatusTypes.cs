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
		[ReadableDescription("TaskStatusTypeCanceledFriendlyName", "TaskStatusTypeCanceledDescription")]
		Cancelled = Canceled,
		[ReadableDescription("TaskStatusTypeFailedFriendlyName", "TaskStatusTypeFailedDescription")]
		Error = Failed,
		[ReadableDescription("TaskStatusTypeSuccessFriendlyName", "TaskStatusTypeSuccessDescription")]
		Complete = Success,
		[ReadableDescription("TaskStatusTypeSuccessFriendlyName", "TaskStatusTypeSuccessDescription")]
		Succeeded = Success,
		None = Unknown,
		[ReadableDescription("TaskStatusTypeFailedFriendlyName", "TaskStatusTypeFailedDescription")]
		Fail = Failed,
		InProgress = 5,
		Running = InProgress,
		Stopped = 6,
		TaskQueued = 7,
		UserCanceled = 8,
		Warning = 9,
		[ReadableDescription("TaskStatusTypeCanceledFriendlyName", "TaskStatusTypeCanceledDescription")]
		Cancel = Canceled,
		[ReadableDescription("TaskStatusTypeFailedFriendlyName", "TaskStatusTypeFailedDescription")]
		Exception = Failed,
		[ReadableDescription("TaskStatusTypeAbortedFriendlyName", "TaskStatusTypeAbortedDescription")]
		Abort = Aborted,
		[ReadableDescription("TaskStatusTypeSuccessFriendlyName", "TaskStatusTypeSuccessDescription")]
		Completed = Success,
		CompleteWithErrors = Warning
	}
}
