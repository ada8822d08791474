/*
 * Handler set for progress events: completed and changed take ProgressEventArgs, while error and
 * cancel take plain EventArgs.
 */
using System;
using Zalvitec.ixleVan.Facade.Arguments;

namespace Zalvitec.ixleVan.Facade.Interfaces
{
    public interface IProgressObserver
    {
        void OnProgressCompleted(object sender, ProgressEventArgs e);
        void OnProgressChanged(object sender, ProgressEventArgs e);
        void OnProgressError(object sender, EventArgs e);
        void OnProgressCanceled(object sender, EventArgs e);

    }    
}
