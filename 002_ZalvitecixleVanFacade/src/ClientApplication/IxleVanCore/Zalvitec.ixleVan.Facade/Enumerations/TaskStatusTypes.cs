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
		InProgress = 5,
		Stopped = 6,
		TaskQueued = 7,
		UserCanceled = Canceled,
		Warning = 9,
	}
}
