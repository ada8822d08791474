/*
 * Presenter for the email picker view that keeps its own work item and view fields rather than
 * using the wizard page base class. It adds itself to the work item's Items on construction.
 * Dispose removes both the presenter and the view, which is set through a write-only property,
 * from that collection.
 */
using System;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.ReportWizardModule.Common.Constants;
using Zalvitec.ixleVan.Client.ReportWizardModule.Common.Interfaces;

namespace Zalvitec.ixleVan.Client.ReportWizardModule.Common.Presenters
{
    public class EmailPicker_Presenter : PresenterBase, IDisposable
    {
        #region private fields
        private readonly WorkItem _workItem;
        private IEmailPicker _view;
        private bool disposedValue = false;        // To detect redundant calls
        #endregion

        [InjectionConstructor]
        public EmailPicker_Presenter([ServiceDependency] WorkItem workItem)
        {
            _workItem = workItem;
            _workItem.Items.Add(this);
        }

        /// <summary>
        /// Removal runs only on the first call, and only if that call passes true. The flag is set
        /// regardless, so a first call with false blocks any later removal.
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

        #region IDisposable Members
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region public methods

        internal IEmailPicker View
        {
            set { _view = value; }
        }

        internal void InitializeView()
        {
        }
        #endregion
    }
}
