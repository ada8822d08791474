/*
 * Pairs a locked flag with the LockResponse code of the check.
 */
using Zalvitec.ixleVan.Locks.Enumerations;

namespace Zalvitec.ixleVan.Locks.Interfaces
{
	public interface IIsLockedResponse
	{
		bool Locked { get; set; }
		LockResponse Response { get; set; }
	}
}
