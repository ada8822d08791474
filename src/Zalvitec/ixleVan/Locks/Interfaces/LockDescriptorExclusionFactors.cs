namespace Zalvitec.ixleVan.Locks.Interfaces
{
    /// <summary>
    /// Why a semaphore lock must be held by one task at a time. None: the resource is shared (no limit);
    /// any other factor: the resource was just changed for this task (a VM that got a new UUID, an appliance
    /// that got a new name), so the lock is exclusive.
    /// </summary>
    public enum LockDescriptorExclusionFactors
    {
        None = 0,
        VmUuidHasChanged,
        VApplianceNameHasChanged
    }
}
