/*
 * Exposes one event carrying ManagedObjectMonitorEventArgs for monitored managed object changes.
 */
using System;
using Zalvitec.ixleVan.Facade.Arguments;

namespace Zalvitec.ixleVan.Facade.Interfaces
{
    public interface IManagedObjectMonitorEvents
    {
        event EventHandler<ManagedObjectMonitorEventArgs> ManagedObjectEventOccurred;
    }
}
