/*
 * Unlocked is an alias of Open, so the enum has only two distinct values and Unlocked compares
 * equal to Open.
 */
namespace Zalvitec.ixleVan.Locks.Interfaces
{
    public enum LockStatus
    {
        Open,
        Locked,
        Unlocked = Open
    }
}
