/*
 * Creates the search pane's view and left-docked pane info, then links the presenter that
 * ObjectBuilder injects and initialises the view.
 */
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.CustomWorkspaces;
using Zalvitec.ixleVan.Client.MyJobsModule.Components;
using Zalvitec.ixleVan.Client.MyJobsModule.Interfaces;
using Zalvitec.ixleVan.Client.MyJobsModule.Presenters;
using Zalvitec.ixleVan.Client.MyJobsModule.UIItems;
using Zalvitec.ixleVan.Client.MyJobsModule.Views;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.MyJobsModule.WorkItems
{
    public class SearchActivityWorkItem : MyJobsWorkItemBase
    {
        #region Properties

        /// <summary>
        /// Injected after the constructor, which always sets the view, so View is not null when
        /// this setter runs.
        /// </summary>
        [CreateNew]
        public SearchActivityPresenter Presenter
        {
            get
            {
                return _presenter as SearchActivityPresenter;
            }
            set
            {
                // Init comes last so the view sees its presenter and the presenter's work item
                // link.
                _presenter = value;
                _presenter.WorkItem = this;
                View.Presenter = value;
                View.Init();
            }
        }
        #endregion

        public SearchActivityWorkItem()
        {
            // Uses the localized Search title and search description for the pane.
            _smartPartInfo = new HidableDockSmartPartInfo(ixleVanCommonStrings.Search, ixleVanCommonStrings.MyJobsSearchActivityDescription,
                                   Infragistics.Win.UltraWinDock.DockedLocation.DockedLeft, 
                                   Infragistics.Win.UltraWinDock.ChildPaneStyle.HasCaption, "MyJobs", string.Empty)
                                   {
                                       GroupKey = "MyJobs"
                                   };
            // The object initializer sets the view's WorkItem before any presenter exists.
            _view = new SearchActivityView {WorkItem = this};
        }
    }
}
