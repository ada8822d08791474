/*
 * Pairs a LockResponse code with a text message for the outcome of a lock call.
 */
using Zalvitec.ixleVan.Locks.Enumerations;

namespace Zalvitec.ixleVan.Locks.Interfaces
{
    public interface ILockResponseMessage
    {
        LockResponse Response { get; set; }
        string Message { get; set; }
    }
}
