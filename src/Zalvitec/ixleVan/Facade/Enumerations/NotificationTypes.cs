using System;

namespace Zalvitec.ixleVan.Facade.Enumerations
{
	/// <summary>
	/// What kind of notification this object supports
	/// </summary>
	[Serializable]
	public enum NotificationTypes
	{
		/// <summary>
		/// Adding an Item
		/// </summary>
		Add,

		/// <summary>
		/// Edit an Item
		/// </summary>
		Edit,

		/// <summary>
		/// Removed an Item
		/// </summary>
		Remove,

		/// <summary>
		/// Moving an Item
		/// </summary>
		Moved,

		/// <summary>
		/// Run a Task/Schedule
		/// </summary>
		Run,

		/// <summary>
		/// Task completed (including interrupted)
		/// </summary>
		Finished,

		/// <summary>
		/// Not used
		/// </summary>
		NotUsed,
		ChangeState = 7,
		CompletedTaskIteration = 8,
		Created = 9,
		Saved = 10,
		TaskCompleted = 11,
		TaskProgress = 12,
		WriteError = 13,
		Email = 14,
		Clear = 15,
		Insert = 17,
		Modify = 18,
		Refresh = 19,
		Rebuild = 20,
		Failed = 21,
	}
}
