/*
 * Base for presenters that captures the synchronization context current at construction, so
 * derived presenters can post work back to that thread.
 */
using System.Threading;

namespace Zalvitec.ixleVan.Client.Common
{
    public abstract class PresenterBase
    {    
        private readonly SynchronizationContext _syncContext;

        protected PresenterBase()
        {
            // Null when the presenter is constructed on a thread that has no synchronization
            // context installed.
            _syncContext = SynchronizationContext.Current;
        }

        protected SynchronizationContext UIContext
        {
            get
            {
                return _syncContext;
            }
        }
    }
}
