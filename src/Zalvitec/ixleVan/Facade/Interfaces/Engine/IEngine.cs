/*
 * Engine contract: Start and Cancel drive a run, and a settable IsCanceled flag records
 * cancellation. Four events signal snapshot and status points, and engines are disposable.
 */
using System;
using Zalvitec.ixleVan.Facade.Arguments;

namespace Zalvitec.ixleVan.Facade.Interfaces.Engine
{
    public interface IEngine : IDisposable
    {
        void Start();

        void Cancel();

        bool IsCanceled { get; set; }

        event EventHandler<SnapshotCreatedEventArgs> SnapshotCreated;

        event EventHandler<EventArgs> BeforeSnapshotDestroyed;

        event EventHandler<EventArgs> BeforeFailOver;

        event EventHandler<EventArgs> StatusReady;
    }
}
