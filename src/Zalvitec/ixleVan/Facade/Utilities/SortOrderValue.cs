namespace Zalvitec.ixleVan.Facade.Utilities
{
    /// <summary>
    /// Order of the inventory node kinds among their siblings (InventoryNodeDTO.SortChildren).
    /// </summary>
    public enum SortOrderValue
    {
        VirtualCenterRoot = 0,
        Folder = 1,
        ResourcePool = 2,
        VirtualApp = 3,
        ClusterComputeResource = 4,
        ComputeResource = 5,
        VirtualMachine = 6,
        HostSystem = 7,
        Datastore = 8,
        Datacenter = 9
    }
}
