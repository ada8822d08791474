/*
 * Progress monitor with a Result typed R but no managed object. Otherwise it has the same events,
 * Start method and string properties as the non-generic monitor.
 */
using System;
using Zalvitec.ixleVan.Facade.Arguments;

namespace Zalvitec.ixleVan.Facade.Interfaces
{
    public interface IProgressMonitor<R>: IDisposable
    {
        event EventHandler<ProgressEventArgs> OnProgressChanged;
        event EventHandler<ProgressEventArgs> OnCompleted;
        event EventHandler<TaskErrorEventArgs> OnError;
        event EventHandler<TaskCancelEventArgs> OnCancel;

        void Start();

        R Result { get; }
        string State { get; }
        string TaskName { get; }
        string Error { get; }
        string ResultMoRefId { get; }

    }
}
