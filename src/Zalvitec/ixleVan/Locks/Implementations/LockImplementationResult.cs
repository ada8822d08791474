/*
 * Lock outcome that adds a Result value to the response code and message, such as the count or
 * value left after a lock or unlock.
 */
using Zalvitec.ixleVan.Locks.Enumerations;
using Zalvitec.ixleVan.Locks.Interfaces;

namespace Zalvitec.ixleVan.Locks.Implementations
{
	internal class LockImplementationResult : LockResponseMessage, ILockImplementationResult
	{
		public LockImplementationResult(LockResponse resp): base(resp)
		{
		}

		#region ILockImplementationResult Members

		public object Result { get; set; }

		#endregion
	}
}
