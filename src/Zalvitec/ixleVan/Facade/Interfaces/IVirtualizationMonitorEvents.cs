namespace Zalvitec.ixleVan.Facade.Interfaces
{
    /// <summary>
    /// The events a virtualization monitor (vCenter/ESX event collector) raises; the managed object events
    /// are in IManagedObjectMonitorEvents.
    /// </summary>
    public interface IVirtualizationMonitorEvents
    {
    }
}
