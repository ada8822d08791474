using System;

namespace Zalvitec.ixleVan.Facade.Enumerations
{
	/// <summary>
	/// The Status of a Manager
	/// </summary>
	[Serializable]
	public enum ManagerStatusTypes
	{
		/// <summary>
		/// Values are implicit from 0, so Nothing is the default and inserting a member renumbers
		/// every later one.
		/// </summary>
		Nothing,
		Started,
		Stopped,
		Failed,
		Loading,
		Stopping
	}
}
