/*
 * Plain pair of a LockResponse code, set by the constructor, and an optional message; both can be
 * changed later through their setters.
 */
using Zalvitec.ixleVan.Locks.Enumerations;
using Zalvitec.ixleVan.Locks.Interfaces;

namespace Zalvitec.ixleVan.Locks.Implementations
{
	public class LockResponseMessage : ILockResponseMessage
	{
		public LockResponseMessage(LockResponse resp)
		{
			Response = resp;
		}

		#region ILockResponseMessage Members

		public LockResponse Response { get; set; }

		public string Message { get; set; }

		#endregion
	}
}
