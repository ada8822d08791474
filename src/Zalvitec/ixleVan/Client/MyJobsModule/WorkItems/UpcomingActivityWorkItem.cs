/*
 * Creates the upcoming-jobs pane: pane info and view are built in the constructor, and the
 * ObjectBuilder-injected presenter is linked back to this work item and handed to the view, which
 * is then initialised.
 */
using Infragistics.Practices.CompositeUI.WinForms;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinSchedule;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.UIElements;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.CustomWorkspaces;
using Zalvitec.ixleVan.Client.MyJobsModule.Interfaces;
using Zalvitec.ixleVan.Client.MyJobsModule.Presenters;
using Zalvitec.ixleVan.Client.MyJobsModule.UIItems;
using Zalvitec.ixleVan.Client.MyJobsModule.Views;
using Zalvitec.ixleVan.Facade;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Client.MyJobsModule.Components;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Client.Common.EventArguments;
namespace Zalvitec.ixleVan.Client.MyJobsModule.WorkItems
{
    public class UpcomingActivityWorkItem : MyJobsWorkItemBase
    {
        #region Properties

        /// <summary>
        /// A new presenter is built for each work item and set through this setter after the
        /// constructor has run.
        /// </summary>
        [CreateNew]
        public UpcomingActivityPresenter Presenter
        {
            get
            {
                return _presenter as UpcomingActivityPresenter;
            }
            set
            {
                // Assign the field first, since both the getter and the presenter's back-link go
                // through it.
                this._presenter = value;
                _presenter.WorkItem = this;
                View.Presenter = value;
                // Init runs only after the view has its presenter.
                View.Init();
            }
        }
        
        #endregion
        
        public UpcomingActivityWorkItem()
        {
            // Same left dock, caption style and MyJobs group key as the other three activity
            // panes.
            _smartPartInfo = new HidableDockSmartPartInfo(ixleVanCommonStrings.UpcomingJobs, ixleVanCommonStrings.MyJobsUpcomingActivityDescription,
                                   DockedLocation.DockedLeft, 
                                   ChildPaneStyle.HasCaption, "MyJobs", string.Empty)
                                   {
                                       GroupKey = "MyJobs"
                                   };
            _view = new UpcomingActivityView { WorkItem = this };
        }
    }
}
