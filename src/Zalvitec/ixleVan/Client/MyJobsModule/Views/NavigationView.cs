using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.Common.EventArguments;
using Zalvitec.ixleVan.Client.Common.UIItems;
using Zalvitec.ixleVan.Client.MyJobsModule.Presenters;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.MyJobsModule.Views
{
    /// <summary>
    /// The My Jobs navigation (the content of the "MyJobs" explorer bar group): current jobs, recent jobs (successful,
    /// failed, canceled, aborted tasks), upcoming jobs (scheduled, on demand, disabled) and the job search, each node with
    /// the activity type its view's presenter loads. Selecting a node shows its view (the presenter publishes
    /// local://ChangeView).
    /// </summary>
    public class NavigationView : UserControl
    {
        private readonly TreeView _tree = new TreeView();
        private readonly Dictionary<ActivityTypes, TreeNode> _nodes = new Dictionary<ActivityTypes, TreeNode>();
        private TreeNode _current, _recent, _upcoming;
        private NavigationPresenter _presenter;
        private bool _selecting;

        public NavigationView()
        {
            _tree.Dock = DockStyle.Fill;
            _tree.HideSelection = false;
            _tree.BorderStyle = BorderStyle.None;
            _current = AddNode(null, ixleVanCommonStrings.CurrentJobs, ActivityTypes.CurrentJobsAll);
            _recent = AddNode(null, ixleVanCommonStrings.RecentJobs, ActivityTypes.RecentJobs);
            AddNode(_recent, ixleVanCommonStrings.SuccessfulTasks, ActivityTypes.SuccessfulTasks);
            AddNode(_recent, ixleVanCommonStrings.FailedTasks, ActivityTypes.FailedTasks);
            AddNode(_recent, ixleVanCommonStrings.CanceledTasks, ActivityTypes.CanceledTasks);
            AddNode(_recent, ixleVanCommonStrings.AbortedTasks, ActivityTypes.AbortedTasks);
            _upcoming = AddNode(null, ixleVanCommonStrings.UpcomingJobs, ActivityTypes.MyJobs);
            AddNode(_upcoming, ixleVanCommonStrings.OnDemandJobs, ActivityTypes.MyNextJobs);
            AddNode(_upcoming, ixleVanCommonStrings.DisabledJobs, ActivityTypes.MyDisabledJobs);
            AddNode(null, ixleVanCommonStrings.JobSearch, ActivityTypes.SearchActivity);
            _tree.ExpandAll();
            _tree.AfterSelect += delegate(object sender, TreeViewEventArgs e)
                                     {
                                         if (!_selecting && e.Node != null && _presenter != null)
                                             Select((ActivityTypes)e.Node.Tag, null);
                                     };
            Controls.Add(_tree);
        }

        [CreateNew]
        public NavigationPresenter Presenter
        {
            get { return _presenter; }
            set
            {
                _presenter = value;
                _presenter.View = this;
                _presenter.InitializeView();
            }
        }

        /// <summary>
        /// The toolbar's buttons are in (the shell asks the module for them): the first view shows.
        /// </summary>
        public void InitToolBarButtons()
        {
            if (_presenter != null && _presenter.SelectionType == ActivityTypes.Unknown)
                SetSelectionType(ActivityTypes.Job);
        }

        public void setNavigationScreenCursor(bool cursorOn)
        {
            Invoke(delegate { Cursor = cursorOn ? Cursors.WaitCursor : Cursors.Default; });
        }

        /// <summary>
        /// Selects the node that shows the given activity (a job's or template's type selects its view).
        /// </summary>
        public void SetSelectionType(ActivityTypes activityType)
        {
            Select(NodeType(activityType), null);
        }

        /// <summary>
        /// Selects the job search and shows the search the arguments carry.
        /// </summary>
        public void SetSelectionType(MyJobsChangeViewEventArgs e)
        {
            Select(ActivityTypes.SearchActivity, new MyJobsChangeViewEventArgs(ActivityTypes.SearchActivity) { JobViewSearchObj = e.JobViewSearchObj });
        }

        /// <summary>
        /// Shows the job counts beside the activities.
        /// </summary>
        public void RenderCountSummary(JobViewSummaryDTO summary)
        {
            if (summary == null)
                return;
            Invoke(delegate
                       {
                           _current.Text = string.Format("{0} ({1})", ixleVanCommonStrings.CurrentJobs, summary.CurrentJobsCount);
                           _recent.Text = string.Format("{0} ({1})", ixleVanCommonStrings.RecentJobs, summary.RecentJobsCount);
                           _upcoming.Text = string.Format("{0} ({1})", ixleVanCommonStrings.UpcomingJobs,
                                                          summary.ScheduledActivityCount + summary.ManualOnDemandActivityCount + summary.ManualDisabledActivityCount);
                       });
        }

        private void Select(ActivityTypes activityType, MyJobsChangeViewEventArgs e)
        {
            Invoke(delegate
                       {
                           _selecting = true;
                           _tree.SelectedNode = _nodes[activityType];
                           _selecting = false;
                       });
            _presenter.SelectionType = activityType;
            if (e != null)
                _presenter.OnChangeView(e);
            else
                _presenter.OnChangeView(activityType);
        }

        private void Invoke(MethodInvoker action)
        {
            if (InvokeRequired)
                base.Invoke(action);
            else
                action();
        }

        private static ActivityTypes NodeType(ActivityTypes activityType)
        {
            switch (activityType)
            {
                case ActivityTypes.RecentJobs:
                case ActivityTypes.SuccessfulTasks:
                case ActivityTypes.FailedTasks:
                case ActivityTypes.CanceledTasks:
                case ActivityTypes.AbortedTasks:
                case ActivityTypes.MyJobs:
                case ActivityTypes.MyNextJobs:
                case ActivityTypes.MyDisabledJobs:
                case ActivityTypes.SearchActivity:
                    return activityType;
                case ActivityTypes.RecentActivityRoot:
                case ActivityTypes.RecentActivityFilterByAll:
                case ActivityTypes.RecentActivityFilterByBackup:
                case ActivityTypes.RecentActivityFilterByReplication:
                case ActivityTypes.Completed:
                case ActivityTypes.CompletedWithErrors:
                case ActivityTypes.Recently:
                case ActivityTypes.HistoricalActivity:
                    return ActivityTypes.RecentJobs;
                case ActivityTypes.RecentActivityFilterBySuccess:
                    return ActivityTypes.SuccessfulTasks;
                case ActivityTypes.RecentActivityFilterByFailed:
                case ActivityTypes.Failed:
                    return ActivityTypes.FailedTasks;
                case ActivityTypes.Upcoming:
                case ActivityTypes.UpcomingActivityFilterByAll:
                case ActivityTypes.UpcomingActivityFilterByBackup:
                case ActivityTypes.UpcomingActivityFilterByReplication:
                case ActivityTypes.Scheduled:
                case ActivityTypes.ActiveJob:
                case ActivityTypes.Templates:
                    return ActivityTypes.MyJobs;
                case ActivityTypes.OnDemand:
                    return ActivityTypes.MyNextJobs;
                case ActivityTypes.Disabled:
                case ActivityTypes.DisabledJob:
                    return ActivityTypes.MyDisabledJobs;
                case ActivityTypes.Search:
                case ActivityTypes.JobSearch:
                case ActivityTypes.LaunchSearch:
                    return ActivityTypes.SearchActivity;
                default:
                    return ActivityTypes.CurrentJobsAll;
            }
        }

        private TreeNode AddNode(TreeNode parent, string text, ActivityTypes activityType)
        {
            TreeNode node = new TreeNode(text) { Tag = activityType };
            if (parent == null)
                _tree.Nodes.Add(node);
            else
                parent.Nodes.Add(node);
            _nodes[activityType] = node;
            return node;
        }
    }
}
