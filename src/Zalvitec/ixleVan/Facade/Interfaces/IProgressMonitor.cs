/*
 * Non-generic progress monitor. Start is its only method, and four events report progress,
 * completion, error and cancellation. Result is typed as object and the monitor is disposable.
 */
using System;
using Zalvitec.ixleVan.Facade.Arguments;

namespace Zalvitec.ixleVan.Facade.Interfaces
{
    public interface IProgressMonitor : IDisposable
    {
        event EventHandler<ProgressEventArgs> OnProgressChanged;
        event EventHandler<ProgressEventArgs> OnCompleted;
        event EventHandler<TaskErrorEventArgs> OnError;
        event EventHandler<TaskCancelEventArgs> OnCancel;

        void Start();

        object Result { get; }
        string State { get; }
        string TaskName { get; }
        string Error { get; }
        string ResultMoRefId { get; }

    }
}
