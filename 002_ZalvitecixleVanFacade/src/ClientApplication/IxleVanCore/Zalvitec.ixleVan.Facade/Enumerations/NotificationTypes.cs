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
		Added = Add,
		Changed = Edit,
		Removed = Remove,
		Completed = Finished,
		ChangeState = 7,
		CompletedTaskIteration = 8,
		Created = 9,
		Saved = 10,
		TaskCompleted = 11,
		TaskProgress = 12,
		WriteError = 13,
		Email = 14,
		Deleted = Remove,
		Ended = Finished,
		Clear = 15,
		Delete = 16,
		Insert = 17,
		Modify = 18,
		Refresh = 19,
		Rebuild = 20,
		Done = Finished,
		Update = Edit,
		Modified = Edit,
		Failed = 21,
		Create = Add
	}
}
