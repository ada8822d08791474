/*
 * Start/Stop lifecycle with IsRunning, combined with two event interfaces and IDisposable.
 */
using System;

namespace Zalvitec.ixleVan.Facade.Interfaces
{
    public interface IEventMonitoringVao : IVirtualizationMonitorEvents, IManagedObjectMonitorEvents, IDisposable
    {
        void Start();
        void Stop();
        bool IsRunning { get; }
    }
}
