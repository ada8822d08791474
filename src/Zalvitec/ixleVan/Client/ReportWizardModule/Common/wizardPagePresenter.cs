/*
 * Base class for the wizard page presenters. It keeps the WorkItem given at construction and one
 * IWizardPageView field, which the page presenters' View properties read and write under their own
 * interfaces. Dispose removes the presenter and its view from the work item's Items, undoing the
 * Items.Add done in those presenters' constructors.
 */
using System;
using Microsoft.Practices.CompositeUI;
using Zalvitec.ixleVan.Client.Common;

namespace Zalvitec.ixleVan.Client.ReportWizardModule.Common
{
    public abstract class wizardPagePresenter : PresenterBase, IDisposable
    {
        #region private fields

        internal readonly WorkItem _workItem;
        protected internal IWizardPageView _view;
        #endregion

        protected wizardPagePresenter(WorkItem workItem)
        {
            _workItem = workItem;
        }

        #region IDisposable Members
        private bool disposedValue = false;        // To detect redundant calls

        /// <summary>
        /// Removal runs only on the first call, and only when that call passes true; the flag is
        /// set even when disposing is false.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    if (this._workItem != null)
                    {
                        this._workItem.Items.Remove(this);
                        this._workItem.Items.Remove(this._view);
                    }
                }
            }
            this.disposedValue = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

    }
}
