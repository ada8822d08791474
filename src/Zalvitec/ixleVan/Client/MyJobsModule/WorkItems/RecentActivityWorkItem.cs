/*
 * Builds the recent-jobs pane the same way as the other activity work items: pane info and view in
 * the constructor, presenter injected afterwards.
 */
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.CustomWorkspaces;
using Zalvitec.ixleVan.Client.MyJobsModule.Interfaces;
using Zalvitec.ixleVan.Client.MyJobsModule.Presenters;
using Zalvitec.ixleVan.Client.MyJobsModule.UIItems;
using Zalvitec.ixleVan.Client.MyJobsModule.Views;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.MyJobsModule.WorkItems
{
    public class RecentActivityWorkItem : MyJobsWorkItemBase
    {
        #region Properties

        /// <summary>
        /// ObjectBuilder creates this presenter and assigns it once construction has created the
        /// view.
        /// </summary>
        [CreateNew]
        public RecentActivityPresenter Presenter
        {
            get
            {
                return _presenter as RecentActivityPresenter;
            }
            set
            {
                // The presenter is stored and back-linked to this work item before the view
                // receives it and runs Init.
                _presenter = value;
                _presenter.WorkItem = this;
                View.Presenter = value;
                View.Init();
            }
        }
        #endregion

        public RecentActivityWorkItem()
        {
            // Docked left with a caption, under the MyJobs group key.
            _smartPartInfo = new HidableDockSmartPartInfo(ixleVanCommonStrings.RecentJobs, ixleVanCommonStrings.MyJobsRecentActivityDescription,
                                   Infragistics.Win.UltraWinDock.DockedLocation.DockedLeft,
                                   Infragistics.Win.UltraWinDock.ChildPaneStyle.HasCaption, "MyJobs", string.Empty)
                                   {
                                       GroupKey = "MyJobs"
                                   };
            // The view points back to this work item from the start.
            _view = new RecentActivityView { WorkItem = this };
        }
    }
}
