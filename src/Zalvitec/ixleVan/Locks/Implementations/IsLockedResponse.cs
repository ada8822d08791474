/*
 * Holds the answer to an is-locked query: whether the lock is held, and the response code.
 */
using Zalvitec.ixleVan.Locks.Enumerations;
using Zalvitec.ixleVan.Locks.Interfaces;

namespace Zalvitec.ixleVan.Locks.Implementations
{
    internal class IsLockedResponse : IIsLockedResponse
    {
        public bool Locked { get; set; }
        public LockResponse Response { get; set; }
    }
}
