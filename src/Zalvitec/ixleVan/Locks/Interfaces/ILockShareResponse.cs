/*
 * Reports the outcome of locking several descriptors as one share: the shared Id and descriptor,
 * the overall response, and the id, message and response of a failed descriptor.
 */
using Zalvitec.ixleVan.Locks.Enumerations;

namespace Zalvitec.ixleVan.Locks.Interfaces
{
    public interface ILockShareResponse
    {
        void Initialize();
        object Id { get; set; }
        ILockDescriptor Descriptor { get; set; }

        ILockResponseMessage FailedDescriptorResponse { get; set; }
        LockResponse Response { get; set; }
        object FailedDescriptorId { get; set; }
        string FailedDescriptorMessage { get; set; }
        bool CleanupFailed { get; }
        string LockShareMessage { get; set; }
    }
}
