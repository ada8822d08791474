using System;
using Zalvitec.ixleVan.Facade.Jobs;

namespace Zalvitec.ixleVan.Facade.Interfaces
{
    public interface IJobTemplateDisposable
    {
        /// <summary>
        /// Raised when the template is disposed; it goes with DisposeAfterScheduled for jobs that
        /// dispose themselves.
        /// </summary>
        event EventHandler<JobTemplateEventArgs> OnDisposed;
        /// <summary>
        /// Property dictates whether this job should dispose it's self after it's finished it's execution.
        /// </summary>
        bool DisposeAfterScheduled { get; set; }
    }
}
