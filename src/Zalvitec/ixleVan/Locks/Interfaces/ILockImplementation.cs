/*
 * Contract for the object that does the locking for a descriptor: Lock and Unlock return an
 * ILockImplementationResult, and state is read through IsLocked, IsUnlocked and CanDestroy. Clone
 * and Update copy settings between implementations.
 */
namespace Zalvitec.ixleVan.Locks.Interfaces
{
    public interface ILockImplementation
    {
        object Data { get; set; }
        bool WaitTillAcquired { get; set; }

        bool CanDestroy { get; }

        bool IsLocked { get; }
        bool IsUnlocked { get; }

        ILockImplementationResult Lock();
        ILockImplementationResult Unlock();

        object GetProperty(string name);
        void SetProperty(string name, object value);
        void Update(ILockImplementation lockImpl);
        ILockImplementation Clone();
    }
}
