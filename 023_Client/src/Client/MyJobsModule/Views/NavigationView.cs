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
    /// The My Jobs navigation (the content of the "MyJobs" explorer bar group): current, recent and upcoming activity with
    /// their filters, and the job search. Selecting a node shows its view (the presenter publishes local://ChangeView).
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
            _current = AddNode(null, ixleVanCommonStrings.CurrentJobs, ActivityTypes.CurrentActivityFilterByAll);
            AddNode(_current, ixleVanCommonStrings.Backup, ActivityTypes.CurrentActivityFilterByBackup);
            AddNode(_current, ixleVanCommonStrings.Replication, ActivityTypes.CurrentActivityFilterByReplication);
            _recent = AddNode(null, ixleVanCommonStrings.RecentJobs, ActivityTypes.RecentActivityFilterByAll);
            AddNode(_recent, ixleVanCommonStrings.Backup, ActivityTypes.RecentActivityFilterByBackup);
            AddNode(_recent, ixleVanCommonStrings.Replication, ActivityTypes.RecentActivityFilterByReplication);
            AddNode(_recent, ixleVanCommonStrings.Successful, ActivityTypes.RecentActivityFilterBySuccess);
            AddNode(_recent, ixleVanCommonStrings.Failed, ActivityTypes.RecentActivityFilterByFailed);
            _upcoming = AddNode(null, ixleVanCommonStrings.UpcomingJobs, ActivityTypes.UpcomingActivityFilterByAll);
            AddNode(_upcoming, ixleVanCommonStrings.Backup, ActivityTypes.UpcomingActivityFilterByBackup);
            AddNode(_upcoming, ixleVanCommonStrings.Replication, ActivityTypes.UpcomingActivityFilterByReplication);
            AddNode(null, ixleVanCommonStrings.JobSearch, ActivityTypes.JobSearch);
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
            Select(ActivityTypes.JobSearch, e);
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
                case ActivityTypes.CurrentActivityFilterByBackup:
                case ActivityTypes.CurrentActivityFilterByReplication:
                case ActivityTypes.RecentActivityFilterByAll:
                case ActivityTypes.RecentActivityFilterByBackup:
                case ActivityTypes.RecentActivityFilterByReplication:
                case ActivityTypes.RecentActivityFilterBySuccess:
                case ActivityTypes.RecentActivityFilterByFailed:
                case ActivityTypes.UpcomingActivityFilterByAll:
                case ActivityTypes.UpcomingActivityFilterByBackup:
                case ActivityTypes.UpcomingActivityFilterByReplication:
                case ActivityTypes.JobSearch:
                    return activityType;
                case ActivityTypes.Completed:
                case ActivityTypes.CompletedWithErrors:
                case ActivityTypes.RecentJobs:
                case ActivityTypes.Recently:
                case ActivityTypes.HistoricalActivity:
                case ActivityTypes.RecentActivityRoot:
                    return ActivityTypes.RecentActivityFilterByAll;
                case ActivityTypes.SuccessfulTasks:
                    return ActivityTypes.RecentActivityFilterBySuccess;
                case ActivityTypes.Failed:
                case ActivityTypes.FailedTasks:
                    return ActivityTypes.RecentActivityFilterByFailed;
                case ActivityTypes.Upcoming:
                case ActivityTypes.Scheduled:
                case ActivityTypes.OnDemand:
                case ActivityTypes.Disabled:
                case ActivityTypes.DisabledJob:
                case ActivityTypes.MyNextJobs:
                case ActivityTypes.MyDisabledJobs:
                case ActivityTypes.Templates:
                    return ActivityTypes.UpcomingActivityFilterByAll;
                case ActivityTypes.Search:
                case ActivityTypes.SearchActivity:
                case ActivityTypes.LaunchSearch:
                    return ActivityTypes.JobSearch;
                default:
                    return ActivityTypes.CurrentActivityFilterByAll;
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
