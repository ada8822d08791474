/*
 * Event arguments for the job activity views. ShowDetailChangeEventArg wraps the selected list
 * item and activity type, and uses the item's runtime type to answer which detail pane and
 * progress display apply. The recent and search subclasses swap in their own item types for the
 * two detail flags. ListItemChangeEventArg carries a changed item. PositoryKeyEventArgs carries a
 * grid row whose ids and list object are filled in after construction.
 */
using System;
using Zalvitec.ixleVan.Client.MyJobsModule.UIItems;
using Zalvitec.ixleVan.Client.Common.UIItems;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Client.MyJobsModule.EventAgrs
{
    public class ShowDetailChangeEventArg : EventArgs
    {
        /// <summary>
        /// Protected so the subclasses' overrides can test the item's type.
        /// </summary>
        protected readonly BindingListItemBase _listItem;
        private readonly ActivityTypes activityType;

        public ActivityTypes ActivityType
        {
            get { return this.activityType; }
        }

        public BindingListItemBase ListItem
        {
            get { return _listItem; }
        }

        /// <summary>
        /// Returns null, rather than failing a cast, when the item is missing or of another type.
        /// </summary>
        public CurrentTasksListItem TaskListItem
        {
            get
            {
                if (null == _listItem || !(_listItem is CurrentTasksListItem))
                {
                    return null;
                }
                return _listItem as CurrentTasksListItem;
            }
        }
        

        public CurrentJobListItem JobListItem
        {
            get
            {
                if (null == _listItem || !(_listItem is CurrentJobListItem))
                {
                    return null;
                }
                return _listItem as CurrentJobListItem;
            }
        }

        /// <summary>
        /// True only for a current task whose status state is Running.
        /// </summary>
        public bool ShowTaskProgress
        {
            get
            {
                if (null == _listItem || !(_listItem is CurrentTasksListItem))
                {
                    return false;
                }

                CurrentTasksListItem item = _listItem as CurrentTasksListItem;
                TaskStateTypes state = item.JobTaskDTO.Status.State;
                return state.Equals(TaskStateTypes.Running);
            }
        }

        /// <summary>
        /// Overridden below for the recent and search lists.
        /// </summary>
        public virtual bool ShowJobDetail
        {
            get
            {
                return _listItem != null && _listItem is CurrentJobListItem;
            }
        }

        public virtual bool ShowJobTaskDetail
        {
            get
            {
                return _listItem != null && _listItem is CurrentTasksListItem;
            }
        }

        /// <summary>
        /// True only for a current job whose DTO state is Running.
        /// </summary>
        public bool ShowJobProgress
        {
            get
            {
                if (null == _listItem || !(_listItem is CurrentJobListItem))
                {
                    return false;
                }

                CurrentJobListItem item = _listItem as CurrentJobListItem;
                JobStateTypes state = item.JobDTO.State;
                return state.Equals(JobStateTypes.Running);
            }
        }

        /// <summary>
        /// listItem may be null, and then every flag, in this class and both subclasses, reports
        /// false.
        /// </summary>
        public ShowDetailChangeEventArg(BindingListItemBase listItem, ActivityTypes activityType)
        {
            _listItem = listItem;
            this.activityType = activityType;

        }
    }

    #region ListItemChangeEventArg class
    /// <summary>
    /// Event arg that is used to deliver a changed list item.
    /// </summary>
    public class ListItemChangeEventArg : EventArgs
    {
        protected readonly BindingListItemBase _listItem;

        public BindingListItemBase ListItem
        {
            get{ return _listItem;}
        }

        public ListItemChangeEventArg(BindingListItemBase listItem)
        {
            _listItem = listItem;

        }
    }

    #endregion

    public class PositoryKeyEventArgs : EventArgs
    {
        public PositoryKeyEventArgs(Infragistics.Win.UltraWinGrid.UltraGridRow row)
        {
            // Only the row is set here, so the id properties stay Guid.Empty and ListObject stays
            // null until assigned.
            Row = row;
        }

        public Infragistics.Win.UltraWinGrid.UltraGridRow Row { get; set; }
        public Guid TemplateID { get; set; }
        public Guid TemplateVersionID { get; set; }
        public Object ListObject { get; set; }
        public Guid SavePointId { get; set; }
        public Guid RepositoryId { get; set; }
    }

    public class ShowRecentActivityDetailChangeEventArg : ShowDetailChangeEventArg
    {
        public ShowRecentActivityDetailChangeEventArg(BindingListItemBase listItem, ActivityTypes activityType)
            : base(listItem, activityType)
        {
        }

        /// <summary>
        /// Both detail flags test RecentTasksListItem, so both are true together for such an item.
        /// JobListItem, TaskListItem and the progress flags still test the current-list types.
        /// </summary>
        public override bool ShowJobDetail
        {
            get
            {
                return _listItem != null && _listItem is RecentTasksListItem;
            }
        }

        public override bool ShowJobTaskDetail
        {
            get
            {
                return _listItem != null && _listItem is RecentTasksListItem;
            }
        }
    }

    public class ShowSearchActivityDetailChangeEventArg : ShowDetailChangeEventArg
    {
        public ShowSearchActivityDetailChangeEventArg(BindingListItemBase listItem, ActivityTypes activityType)
            : base(listItem, activityType)
        {
        }

        /// <summary>
        /// Search lists use separate types: SearchJobListItem for job detail and
        /// SearchTasksListingItem for task detail.
        /// </summary>
        public override bool ShowJobDetail
        {
            get
            {
                return _listItem != null && _listItem is SearchJobListItem;
            }
        }

        public override bool ShowJobTaskDetail
        {
            get
            {
                return _listItem != null && _listItem is SearchTasksListingItem;
            }
        }
    }
}
