/*
 * Sets up the current-jobs pane: the constructor builds its left-docked pane info and view, and
 * the injected presenter is then linked both ways and the view initialised.
 */
using Zalvitec.ixleVan.Client.Common;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.Common.CustomWorkspaces;
using Zalvitec.ixleVan.Client.MyJobsModule.Interfaces;
using Zalvitec.ixleVan.Client.MyJobsModule.Presenters;
using Zalvitec.ixleVan.Client.MyJobsModule.UIItems;
using Zalvitec.ixleVan.Client.MyJobsModule.Views;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.MyJobsModule.WorkItems
{
    public class CurrentActivityWorkItem : MyJobsWorkItemBase
    {
        #region Properties

        /// <summary>
        /// CreateNew makes ObjectBuilder build a fresh presenter and pass it to this setter after
        /// construction, so the view already exists here.
        /// </summary>
        [CreateNew]
        public CurrentActivityPresenter Presenter
        {
            get
            {
                return (_presenter as CurrentActivityPresenter);
            }
            set
            {
                _presenter = value;
                // Both links are set before Init runs, so Init can reach the presenter and,
                // through it, this work item.
                _presenter.WorkItem = this;
                View.Presenter = value;
                View.Init();
            }
        }
        #endregion

        public CurrentActivityWorkItem()
        {
            // Shares the MyJobs group key with the other three activity panes.
            _smartPartInfo = new HidableDockSmartPartInfo(ixleVanCommonStrings.CurrentJobs, ixleVanCommonStrings.MyJobsCurrentActivityDescription,
                                   Infragistics.Win.UltraWinDock.DockedLocation.DockedLeft, 
                                   Infragistics.Win.UltraWinDock.ChildPaneStyle.HasCaption, "MyJobs", string.Empty)
                                   {
                                       GroupKey = "MyJobs"
                                   };
            _view = new CurrentActivityView { WorkItem = this };
        }
    }
}
