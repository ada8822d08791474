/*
 * Abstract controller that creates or reuses a view in its work item by ID, attaches a presenter
 * when the view has none, and shows the view in a caller's workspace. The Show and ShowDialog
 * overloads fill in GetDefaultID and empty input arguments where the caller gives none.
 * SetupWorkItem calls GetView, then creates the presenter, links it to the view, and runs both
 * Initialize calls in that order. Run does nothing here.
 */
using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.UIElements;
using Zalvitec.Logging;
using Zalvitec.Windows.Forms;
using Zalvitec.Windows.Forms.Interfaces;

namespace Zalvitec.ixleVan.Client.Common
{
    public abstract partial class GenericWorkItemControllerBase<TView, TPresenter, TIView> : WorkItemController
        where TView : GenericBaseView<TPresenter, TIView>, TIView
        where TPresenter : GenericPresenterBase<TIView>
        where TIView : IBaseView
    {
        #region Properties (1)

        public abstract String GetDefaultID { get; }

        #endregion Properties

        #region Methods (9)

        // Public Methods (6)
        public override void Run()
        {

        }

        public DialogResult ShowDialog()
        {
            return ShowDialog( new GenericWorkitemInputArgs() );
        }

        public void Show( IWorkspace parentworkspace )
        {
            this.Show( parentworkspace, GetDefaultID, new GenericWorkitemInputArgs() );

        }

        public void Show( IWorkspace parentworkspace, GenericWorkitemInputArgs args )
        {
            this.Show( parentworkspace, GetDefaultID, args );

        }

        public void Show( IWorkspace parentworkspace, String id, GenericWorkitemInputArgs args )
        {

            TView view;
            SetupWorkItem( out view, id, args );

            parentworkspace.Show( view );

        }

        private void SetupWorkItem( out TView view, string id, GenericWorkitemInputArgs args )
        {
            // A new view, or a reused one whose presenter is null, gets a fresh presenter. A
            // reused view that already has a presenter keeps it, and the args passed now are
            // ignored.
            if( !GetView( id, out view ) || view.Presenter == null )
            {

                view.Presenter = WorkItem.Items.AddNew<TPresenter>();

                view.Presenter.View = view;

                // The arguments are stored before Initialize() runs the view's setup, so InputArgs
                // is already set while the view initializes.
                view.Presenter.Initialize( args );

                view.Presenter.Initialize();
            }
        }

        // Private Methods (2)

        private void SafeDispose( IDisposable disposable )
        {
            if( disposable != null )
                disposable.Dispose();
        }

        public bool GetView(string id, out TView view )
        {
            bool existed = true;

            view = WorkItem.Items.Get<TView>(id);
            if (view == null)
            {
                // The view is created under this ID and false is returned; later calls with the
                // same ID return the stored view and true.
                view = WorkItem.Items.AddNew<TView>(id);
                existed = false;
            }

            return existed;
        }

        #endregion Methods
    }
}
