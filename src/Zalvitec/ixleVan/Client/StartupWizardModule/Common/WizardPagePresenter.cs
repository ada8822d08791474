/*
 * Base class for the wizard page presenters. It holds the shared work item and the page view. Its
 * disposal removes both the presenter and its view from the work item's Items collection, the
 * collection into which each subclass constructor adds the presenter.
 */
using System;
using Microsoft.Practices.CompositeUI;
using Zalvitec.ixleVan.Client.Common;

namespace Zalvitec.ixleVan.Client.StartupWizardModule.Common
{
    public abstract class WizardPagePresenter : PresenterBase, IDisposable
    {
        internal readonly WorkItem _workItem;
        protected internal IWizardPageView _view;
        private bool _disposedValue; // To detect redundant calls
        #region Constructors

        protected WizardPagePresenter(WorkItem workItem)
        {
            _workItem = workItem;
        }

        #endregion

        #region IDisposable Support

        /// <summary>
        /// The Items entries are removed only on an explicit Dispose call, when disposing is true,
        /// and only when a work item was supplied.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposedValue)
            {
                if (disposing)
                {
                    if (_workItem != null)
                    {
                        _workItem.Items.Remove(this);
                        _workItem.Items.Remove(_view);
                    }
                }
            }
            // This is set on every call, so a second Dispose call skips the removal.
            _disposedValue = true;
        }

        public void Dispose()
        {
            Dispose(true);
            // No finalizer is declared here, so this call only affects any finalizer that a
            // subclass declares.
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
