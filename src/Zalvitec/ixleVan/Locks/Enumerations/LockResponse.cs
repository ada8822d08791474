/*
 * Result codes for lock operations: Ok is the only positive value, and every failure kind is
 * negative.
 */
namespace Zalvitec.ixleVan.Locks.Enumerations
{
	public enum LockResponse
	{
		FailedNoSuchFileOrDirectory = -8,
		FailedLockSshException = -7,
		FailedException = -6,
		FailedTypeInvalid = -5,
		FailedUnlocked = -4,
		FailedLocked = -3,
		FailedTimeout = -2,
		Failed = -1,
		Ok = 1
	}
}
