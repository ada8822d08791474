namespace Zalvitec.ixleVan.Database.DataFacade
{
	/// <summary>
	/// The TaskTypeId values of the Task table (the data managers store Facade TaskTypes there: same values).
	/// </summary>
	public enum TaskType : byte
	{
		Backup = 0,
		Restore = 1,
		Replicate = 2
	}
}
