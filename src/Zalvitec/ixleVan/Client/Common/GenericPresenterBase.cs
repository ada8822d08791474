/*
 * Base presenter that registers itself in its work item's item collection when constructed, and
 * removes itself and its view from that collection on dispose. A controller is expected to set
 * View first, then call Initialize(args) to store the input arguments, then Initialize() which
 * forwards to the view's own setup. ShowView also forwards to the view, so both it and
 * Initialize() need View to be set.
 */
using System;
using Microsoft.Practices.CompositeUI;
using Zalvitec.Windows.Forms;
using Zalvitec.Windows.Forms.Interfaces;

namespace Zalvitec.ixleVan.Client.Common
{
    public class GenericPresenterBase<TView> : PresenterBase, IDisposable
        where TView : IBaseView
    {
        #region Fields (4)

        private readonly WorkItem _workitem;
        private TView _view;
        private GenericWorkitemInputArgs _inputargs;
        private bool disposed = false;

        #endregion Fields

        #region Constructors (1)

        protected GenericPresenterBase(WorkItem workitem)
            : base()
        {
            _workitem = workitem;
            // Registering here lets the work item hold and find this presenter; Dispose(true)
            // removes it again.
            _workitem.Items.Add( this );

        }

        #endregion Constructors

        #region Properties (3)

        public virtual WorkItem WorkItem
        {
            get { return _workitem; }
        }

        
        public virtual TView View
        {
            get { return _view; }
            set { _view = value; }
        }

        public GenericWorkitemInputArgs InputArgs
        {
            get { return _inputargs; }
        }

        #endregion Properties

        #region Methods (4)

        // Public Methods (3)

        public virtual void Initialize( GenericWorkitemInputArgs args )
        {
            _inputargs = args;

        }

        public virtual void Initialize()
        {
            View.Initialize();

        }

        public void ShowView()
        {
            this.View.ShowView();

        }

        // Protected Methods (1)

        protected virtual void Dispose( bool disposing )
        {
            // Repeat calls do nothing.
            if (disposed)
                return;

            // A call with disposing false returns without touching the work item and leaves the
            // disposed flag unset.
            if (!disposing)
                return;

            if (_workitem != null && _workitem.Items != null)
            {
                _workitem.Items.Remove( this );
                // The view is removed too, so one Dispose clears both entries that the controller
                // placed in the work item.
                _workitem.Items.Remove( _view );
            }

            disposed = true;
        }

        #endregion Methods

        #region IDisposable Members

        public void Dispose()
        {
            this.Dispose( true );
            GC.SuppressFinalize( this );
        }

        #endregion IDisposable Members

    }
}
