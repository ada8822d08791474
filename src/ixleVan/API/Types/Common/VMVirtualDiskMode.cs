namespace ixleVan.API.Types.Common
{

    /// <summary>
    /// Enumerated type for the virtual disk mode of vmware vm disks
    /// </summary>
    public enum VMVirtualDiskMode
    {
        /// <summary>
        /// unset is 0, the value of an unassigned field.
        /// </summary>
        unset = 0,
        persistent,
        independent_persistent,
        independent_nonpersistent
    }
}
