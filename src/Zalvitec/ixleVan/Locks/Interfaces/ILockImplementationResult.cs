/*
 * Adds a free-form Result object to the response code and message of a lock operation.
 */
namespace Zalvitec.ixleVan.Locks.Interfaces
{
    public interface ILockImplementationResult : ILockResponseMessage
    {
        object Result { get; set; }
    }
}
