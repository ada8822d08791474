/*
 * Shows a grid of recently finished jobs and their tasks for whichever recent-activity node is
 * selected in the navigator: all recent jobs, or only successful, failed, canceled or aborted
 * tasks. On a view switch, ChangeMyJobView saves the grid's expanded and selected rows under the
 * navigator's last selection. It then loads the jobs for the chosen date range into _jobData
 * through a wait form. Finally it hands that list, together with any cached row state for the new
 * type, to the view on a background call. Job and task notifications add newly finished jobs and
 * update the detail pane and toolbar buttons, and data purges reload the list. The _loading flag
 * makes date-range changes, purges and sorting ignore requests while a switch is running, and
 * _loadLock serializes changes to _jobData.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using Zalvitec.Logging;
using Zalvitec.Windows.Forms.Dialogs;
using Microsoft.Practices.CompositeUI.Commands;
using Zalvitec.ixleVan.Client.Common.UIItems;
using Zalvitec.ixleVan.Client.Common.Interfaces;
using Zalvitec.ixleVan.Client.Common;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.Client.MyJobsModule.EventAgrs;
using Infragistics.Win.UltraWinGrid;
using Zalvitec.ixleVan.Client.MyJobsModule.UIItems;
using Zalvitec.ixleVan.Client.MyJobsModule.WorkItems;
using Zalvitec.ixleVan.Client.MyJobsModule.Components;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Client.MyJobsModule.Interfaces;



namespace Zalvitec.ixleVan.Client.MyJobsModule.Presenters
{
    /// <summary>
    /// Acts only on the five recent-activity node types; for any other ActivityTypes value,
    /// ChangeMyJobView sets IsCurrent to false and returns without touching the view or the
    /// toolbar.
    /// </summary>
    public class RecentActivityPresenter : MyJobsPresenterBase
    {
        #region start of JobView Presenter implementation

        /// <summary>
        /// Held only while UpdateTreeState writes _nodeState; GetTreeState reads the dictionary
        /// without taking it.
        /// </summary>
        private readonly object _nodeLock = new object();
        /// <summary>
        /// Serializes adding to and replacing _jobData across the wait-form load and the
        /// job-changed handler, which can run at different times.
        /// </summary>
        private readonly object _loadLock = new object();
        /// <summary>
        /// One grid snapshot per activity type, so returning to a node restores the rows the user
        /// had expanded and selected there.
        /// </summary>
        private readonly Dictionary<ActivityTypes, NodeStateCache> _nodeState = new Dictionary<ActivityTypes, NodeStateCache>();

        public readonly int DefaultDateRangeDays = -1;

        /// <summary>
        /// Set at the end of each view switch; addTasksToGridWhenJobChanged reads it to decide
        /// whether a finished job is added whole or filtered by task status.
        /// </summary>
        private ActivityTypes currentType;
        private ActivityTypes previousType;

        /// <summary>
        /// Not readonly because InnerLoadData swaps in a new list on each load; RefreshDataAsync
        /// passes whichever instance is current when it runs.
        /// </summary>
        private JobBindingList<RecentJobListItem> _jobData = new JobBindingList<RecentJobListItem>();
        private readonly JobTaskBindingList<RecentTasksListItem> _taskData = new JobTaskBindingList<RecentTasksListItem>();

        /// <summary>
        /// True only for the duration of ChangeMyJobView's try block; checked by
        /// cmbDateRangeValueChanged, MyJobsJobDataPurged and SortGrid.
        /// </summary>
        private bool _loading;

        /// <summary>
        /// Raised by RefreshDetail with the selected list item and the current activity type.
        /// </summary>
        public event EventHandler<ShowRecentActivityDetailChangeEventArg> OnShowDetail;

        [InjectionConstructor]
        public RecentActivityPresenter([ServiceDependency] ControlledWorkItem<ModuleController> moduleController)
        {
            _workItemController = moduleController;
            // Registers the presenter in the module work item's Items collection so it lives in
            // that container.
            _workItemController.Items.Add(this);
        }

        // notice there is no onAfter change because the selection in the recent
        //also redundent as the same method is called but were using RefreshData instead
        //of DataBind. We left Before Change because we need to make sure the buttons
        //are removed before we refresh the detail
        public void OnBeforeSelectChange(object sender, BeforeGridSelectChangeEventArg e)
        {
            // The Run button is reset before the selection is examined, so it is already updated
            // when the detail for the new row is built.
            ModuleController.Controller.SetToolBarButton(ToolBarAction.Run, ixleVanCommonStrings.Run, false, false);
            if (e.NewSelections.Rows.Count > 0)
            {
                // Only the first newly selected row drives the detail pane, even if several rows
                // are selected.
                RefreshDetail(e.NewSelections.Rows[0].ListObject, e.ParentView);
            }
            else
            {
                // user selected a header so theres nothing to display
                ModuleController.Controller.SetToolBarButton(ToolBarAction.Run2, ixleVanCommonStrings.Run, false, true);
            }
        }

        /// <summary>
        /// [UI-25149] Added for header text changes, per tab
        /// </summary>
        /// <param name="activityType"></param>
        public void setRecentActivityFormHeader(ActivityTypes activityType)
        {
            // Example: FailedTasks sets the title to the RecentJobs text, then " - ", then the
            // FailedTasks text; RecentJobs uses its text alone. Any other value leaves the title
            // as it was.
            switch (activityType)
            {
                case ActivityTypes.RecentJobs:
                    ((MyJobsWorkItemBase)WorkItem).SmartPartTitle = ixleVanCommonStrings.RecentJobs;
                    break;
                case ActivityTypes.SuccessfulTasks:
                    ((MyJobsWorkItemBase)WorkItem).SmartPartTitle = ixleVanCommonStrings.RecentJobs + " - " + ixleVanCommonStrings.SuccessfulTasks;
                    break;
                case ActivityTypes.FailedTasks:
                    ((MyJobsWorkItemBase)WorkItem).SmartPartTitle = ixleVanCommonStrings.RecentJobs + " - " + ixleVanCommonStrings.FailedTasks;
                    break;
                case ActivityTypes.CanceledTasks:
                    ((MyJobsWorkItemBase)WorkItem).SmartPartTitle = ixleVanCommonStrings.RecentJobs + " - " + ixleVanCommonStrings.CanceledTasks;
                    break;
                case ActivityTypes.AbortedTasks:
                    ((MyJobsWorkItemBase)WorkItem).SmartPartTitle = ixleVanCommonStrings.RecentJobs + " - " + ixleVanCommonStrings.AbortedTasks;
                    break;
            }
        }

        //called from parent presenter
        public override void ChangeMyJobView(object sender, Common.EventArguments.MyJobsChangeViewEventArgs e)
        {
            // When clicking on root node of MyJobsView (the Job View header), there are no ActivityTypes to handle so bail out.
            IsCurrent = IsRecentActivityNode(e.ActivityTypes);
            // Everything below, including the finally block, runs only for recent-activity nodes,
            // so the hourglass and _loading are untouched for other nodes.
            if (IsCurrent)
            {
                try
                {
                    ModuleController.Controller.SetNavigationHourglass(true);

                    _activityType = e.ActivityTypes;
                    var gridSelectedNode = -1;
                    // GetGridState returns the expanded node indices and can set the selected node
                    // through the ref argument; if the view does not assign it, the value stays
                    // -1.
                    var gridExpandedNodes = ((IRecentActivity)_view).GetGridState(ref gridSelectedNode);

                    // Grid state is saved only for switches started by the navigation presenter,
                    // keyed by its LastSelection, and is captured before LoadData replaces the
                    // grid contents.
                    if (sender is NavigationPresenter)
                    {
                        var navPresenter = sender as NavigationPresenter;

                        UpdateTreeState(navPresenter.LastSelection, gridExpandedNodes, gridSelectedNode);
                    }

                    // Set before the toolbar, title and data change so that handlers which check
                    // _loading skip their own reloads and sorts during the switch.
                    _loading = true;
                    InitToolBarButtons();
                    setRecentActivityFormHeader(e.ActivityTypes);
                    // Data must be in _jobData before RefreshData passes it to the view; the
                    // cached tree state is then looked up for the type being shown.
                    LoadData(e.ActivityTypes);
                    var nodeState = GetTreeState(_activityType);
                    // RefreshData returns as soon as the background call starts, so the finally
                    // block can clear _loading and the hourglass before the view has finished
                    // refreshing.
                    RefreshData(nodeState); // ASYNC
                }
                finally
                {
                    // In finally so _loading is reset and the hourglass is turned off even when
                    // loading throws.
                    currentType = e.ActivityTypes;
                    previousType = ActivityType;
                    _loading = false;
                    ModuleController.Controller.SetNavigationHourglass(false);
                }
            }
        }

        /// <summary>
        /// Snapshot of one grid's expanded node indices and selected node, stored per activity type
        /// in _nodeState.
        /// </summary>
        private class NodeStateCache
        {
            internal readonly int[] NodeExpandedState;
            internal readonly int SelectedNode;

            internal NodeStateCache(int[] expandedNodes, int selectedNode)
            {
                NodeExpandedState = expandedNodes;
                SelectedNode = selectedNode;
            }
        }

        /// <summary>
        /// Returns null for types never saved; RefreshDataAsync then uses no expanded nodes and
        /// selects node 0.
        /// </summary>
        private NodeStateCache GetTreeState(ActivityTypes type)
        {
            if (_nodeState.ContainsKey(type))
            {
                return _nodeState[type];
            }
            return null;
        }

        /// <summary>
        /// Overwrites any earlier snapshot for the same type, so only the latest grid state per
        /// type is kept.
        /// </summary>
        private void UpdateTreeState(ActivityTypes selection, int[] nodesExpanded, int nodeSelected)
        {
            lock (_nodeLock)
            {
                if (_nodeState.ContainsKey(selection))
                {
                    _nodeState[selection] = new NodeStateCache(nodesExpanded, nodeSelected);
                }
                else
                {
                    _nodeState.Add(selection, new NodeStateCache(nodesExpanded, nodeSelected));
                }
            }
        }

        private bool IsRecentActivityNode(ActivityTypes activityType)
        {
            // The same five types that setRecentActivityFormHeader gives titles to.
            return
                activityType.Equals(ActivityTypes.RecentJobs) ||
                activityType.Equals(ActivityTypes.SuccessfulTasks) ||
                activityType.Equals(ActivityTypes.FailedTasks) ||
                activityType.Equals(ActivityTypes.AbortedTasks) ||
                activityType.Equals(ActivityTypes.CanceledTasks);
        }

        #endregion

        #region start of IRecentActivity Presenter implementation

        #region toolbar button handlers

        /// <summary>
        /// Handles the "myjobs.RunJob" command, but acts only while this view is the active smart
        /// part.
        /// </summary>
        [CommandHandler("myjobs.RunJob")]
        public void RunJobButton_ToolClick(Object sender, EventArgs e)
        {
            //[U13-45993]Added condition to run a job only if recent activity form is active
            //[U13-61389]The buttons are duplicated in both the Recent Activity view and in the Jobs tab
            // of the Navigator. Adding check for IActiveAware caused regression.
            if (ModuleController.Controller.ActiveSmartPart.Equals(_view.Id))
            {
                // Runs the template of the selected row. If a row is still selected and
                // _dialogResult is true afterwards, it selects the matching navigation node with a
                // default ActivityTypes value.
                RunJobNow(((IRecentActivity)_view).GetSelectedTemplateId());

                BindingListItemBase bindingListItemBase = _view.SelectedRow;
                if (bindingListItemBase != null && _dialogResult)
                {
                    this.SetNavigationNode(bindingListItemBase, true,
                                           new Zalvitec.ixleVan.Client.Common.EventArguments.
                                               MyJobsChangeViewEventArgs(default(ActivityTypes)));
                }
            }
        }


        #endregion

        #region ASYNC stuff

        /// <summary>
        /// Matches InnerLoadData so WaitForm.Show can invoke it with the arguments packed as an
        /// object array.
        /// </summary>
        private delegate void InnerLoadDataDelegate(ActivityTypes activityType, int numOfDaysToSubtract);
        
        /// <summary>
        /// Starts RefreshDataAsync with BeginInvoke; LoadCompletedCallback receives the
        /// AsyncOperation as state and ends both the call and the operation.
        /// </summary>
        private void RefreshData(NodeStateCache nodeState)
        {
            var state = new RefreshDelegate(RefreshDataAsync);
            var callback = new AsyncCallback(LoadCompletedCallback);
            // CreateOperation captures the current synchronization context; OperationCompleted in
            // the callback signals that this operation is finished.
            var op = AsyncOperationManager.CreateOperation(null);

            state.BeginInvoke(nodeState, callback, op);
        }

        private delegate void RefreshDelegate(NodeStateCache nodesToExpand);
        /// <summary>
        /// Normalizes missing state: a null snapshot gives an empty expanded array and selection 0.
        /// Example: cached {expanded [2,5], selected 3} is passed as is, while RefreshData(null)
        /// after a date-range change passes [] and 0.
        /// </summary>
        private void RefreshDataAsync(NodeStateCache nodeState)
        {
            int[] nodeExpandedState = new int[] {};
            int selectedNode = nodeState == null ? 0 : nodeState.SelectedNode;
            
            if (nodeState != null && nodeState.NodeExpandedState != null)
            {
                nodeExpandedState = nodeState.NodeExpandedState;
            }

            ((IRecentActivity)_view).RefreshData(_jobData, nodeExpandedState, selectedNode);
        }

        /// <summary>
        /// Recovers the delegate from the AsyncResult to call EndInvoke, which completes the
        /// asynchronous call and rethrows any exception raised in RefreshDataAsync on this callback
        /// thread.
        /// </summary>
        static private void LoadCompletedCallback(IAsyncResult result)
        {
            var caller = (RefreshDelegate)((System.Runtime.Remoting.Messaging.AsyncResult)result).AsyncDelegate;
            var op = (AsyncOperation)result.AsyncState;
            caller.EndInvoke(result);
            op.OperationCompleted();
        }

        #endregion

        #region data handlers

        /// <summary>
        /// Fetches all templates once and matches each job by TemplateVersionId. RecentJobs keeps
        /// every job; the other types keep a job only if it has at least one non-null task. A job
        /// with no matching template is logged and still added, with a null template.
        /// </summary>
        private void AddItemToBindingList(List<JobDTO> jobDTOs, ActivityTypes jobViewTypes)
        {
            if (jobDTOs != null)
            {
                lock (_loadLock)
                {
                    List<JobTemplateDTO>templates = GetJobTemplates();
                    foreach (var job in jobDTOs)
                    {
                        var jobListDTO = new RecentJobListItem(job, ConnectionService)
                            {
                                JobTasks = setupJobTasks(job, templates)
                            };
                    
                        if (jobViewTypes == ActivityTypes.RecentJobs)
                        {
                            jobListDTO.JobTemplateDTO = templates.Find
                                (delegate (JobTemplateDTO x)
                                {return x.TemplateVersionId == job.TemplateVersionID;});
                            if (jobListDTO.JobTemplateDTO == null)
                            {
                                Logger.Get().WriteError("One of the templates is null in Activity: " + jobListDTO.Name);
                            }
                            
                            _jobData.Add(jobListDTO);         
                        }
                        else if (jobListDTO.JobTasks.Count > 0)
                        {
                            jobListDTO.JobTemplateDTO = templates.Find
                                (delegate (JobTemplateDTO x)
                                {return x.TemplateVersionId == job.TemplateVersionID;});
                            if (jobListDTO.JobTemplateDTO == null)
                            {
                                Logger.Get().WriteError("One of the templates is null in Activity: " + jobListDTO.Name);
                            }

                            _jobData.Add(jobListDTO);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Single-job variant: a null job is ignored. It looks up the template with GetJobTemplate
        /// by TemplateId and job type instead of searching a prefetched list, and applies the same
        /// keep rule as the list overload.
        /// </summary>
        private void AddItemToBindingList(JobDTO jobDTO, ActivityTypes jobViewTypes)
        {
            lock (_loadLock)
            {
                if (jobDTO != null)
                {
                    var jobListDTO = new RecentJobListItem(jobDTO, ConnectionService)
                        {
                            JobTasks = setupJobTasks(jobDTO)
                        };

                    if (jobViewTypes == ActivityTypes.RecentJobs)
                    {
                        jobListDTO.JobTemplateDTO = GetJobTemplate(jobListDTO.TemplateId, jobListDTO.JobDTO.JobType);
                        _jobData.Add(jobListDTO);
                    }
                    else if (jobListDTO.JobTasks.Count > 0)
                    {
                        jobListDTO.JobTemplateDTO = GetJobTemplate(jobListDTO.TemplateId, jobListDTO.JobDTO.JobType);
                        _jobData.Add(jobListDTO);
                    }
                }
            }
        }

        private void LoadData(ActivityTypes activityType)
        {
            // Uses the date range currently chosen in the view.
            LoadData(activityType, ((IRecentActivity)_view).GetDateRangeToDisplay());
        }

        private void LoadData(ActivityTypes activityType, int numOfDaysToSubtract)
        {
            // Empties the list already bound before the load begins, then runs InnerLoadData
            // through the wait form with arguments in the delegate's parameter order.
            _jobData.Clear();

            WaitForm.Show(
                ixleVanCommonStrings.PleaseWaitUntilLoadingCompletes,
                new InnerLoadDataDelegate(InnerLoadData),
                new object[] { activityType, numOfDaysToSubtract }
                );
        }

        /// <summary>
        /// The window runs from midnight today shifted by numOfDaysToSubtract up to now. Example:
        /// -7 starts at midnight seven days ago, and 0 starts at midnight today.
        /// </summary>
        private void InnerLoadData(ActivityTypes activityType, int numOfDaysToSubtract)
        {           
            lock (_loadLock)
            {
                // A fresh list is built and filled while holding _loadLock; later refreshes and
                // sorts work on this new instance.
                _jobData = new JobBindingList<RecentJobListItem>();
                List<JobDTO> results = RecentActivityJobListing(DateTime.Today.AddDays(numOfDaysToSubtract), DateTime.Now, activityType);
                AddItemToBindingList(results, activityType);
            }
        }

        /// <summary>
        /// Reloads and refreshes with the new range, passing no tree state, so expansion resets and
        /// node 0 is selected.
        /// </summary>
        public void cmbDateRangeValueChanged(int numOfDaysToSubtract)
        {
            // ignore if we are in the midst of a load
            if (!_loading)
            {
                LoadData(_activityType, numOfDaysToSubtract);
                RefreshData(null);
            }
        }

        #endregion

        #region data setup

        /// <summary>
        /// Wraps each non-null task, logging and skipping null ones. All tasks of a job share the
        /// template found by the job's TemplateVersionID. A job with null JobTasks yields an empty
        /// list, which causes AddItemToBindingList to drop it for task-type views.
        /// </summary>
        private JobTaskBindingList<RecentTasksListItem> setupJobTasks(JobDTO jobDTO, System.Collections.Generic.List<JobTemplateDTO> templates)
        {
            JobTaskBindingList<RecentTasksListItem> returnValue = new JobTaskBindingList<RecentTasksListItem>();

            if (jobDTO.JobTasks != null)
            {
                foreach (JobTaskDTO task in jobDTO.JobTasks)
                {
                    if (task != null)
                    {
                        RecentTasksListItem tasksListObject =
                            new RecentTasksListItem(jobDTO, task, ConnectionService);
                        tasksListObject.JobTemplateDTO = templates.Find
                            (delegate (JobTemplateDTO x)
                            {return x.TemplateVersionId == jobDTO.TemplateVersionID;});
                        if (tasksListObject.JobTemplateDTO == null)
                        {
                            Logger.Get().WriteError("One of the templates is null in job: " + jobDTO.Name);
                        }
                        returnValue.Add(tasksListObject);
                    }
                    else
                    {
                        Logger.Get().WriteError("One of the tasks in job " + jobDTO.Name + " is null. Skipping display of task.");
                    }
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Same wrapping as the overload above, but each task's template comes from GetJobTemplate
        /// using the job's TemplateVersionID and job type.
        /// </summary>
        private JobTaskBindingList<RecentTasksListItem> setupJobTasks(JobDTO jobDTO)
        {
            JobTaskBindingList<RecentTasksListItem> returnValue = new JobTaskBindingList<RecentTasksListItem>();

            if (jobDTO.JobTasks != null)
            {
                foreach (JobTaskDTO task in jobDTO.JobTasks)
                {
                    if (task != null)
                    {
                        RecentTasksListItem tasksListObject =
                            new RecentTasksListItem(jobDTO, task, ConnectionService);
                        tasksListObject.JobTemplateDTO = GetJobTemplate(jobDTO.TemplateVersionID, tasksListObject.JobDTO.JobType);
                        returnValue.Add(tasksListObject);
                    }
                    else
                    {
                        Logger.Get().WriteError("One of the tasks in job " + jobDTO.Name + " is null. Skipping display of task.");
                    }
                }
            }

            return returnValue;
        }

        #endregion

        #endregion start of IRecentActivity Presenter implementation

        #region from old class

        /// <summary>
        /// Resets every toolbar action with empty text and false as the first flag; only the last
        /// flag varies per action.
        /// </summary>
        internal override void InitToolBarButtons()
        {
            ModuleController.Controller.SetToolBarButton(ToolBarAction.Add, string.Empty, false, true);
            ModuleController.Controller.SetToolBarButton(ToolBarAction.Cancel, string.Empty, false, true);
            ModuleController.Controller.SetToolBarButton(ToolBarAction.Disable, string.Empty, false, false);
            ModuleController.Controller.SetToolBarButton(ToolBarAction.Enable, string.Empty, false, true);
            ModuleController.Controller.SetToolBarButton(ToolBarAction.Remove, string.Empty, false, true);
            ModuleController.Controller.SetToolBarButton(ToolBarAction.Run, string.Empty, false, false);
            ModuleController.Controller.SetToolBarButton(ToolBarAction.Run2, string.Empty, false, true);//to enable TestFailover (bug #53065)
            ModuleController.Controller.SetToolBarButton(ToolBarAction.Edit, string.Empty, false, true);
            ModuleController.Controller.SetToolBarButton(ToolBarAction.Failover, string.Empty, false, true);
            ModuleController.Controller.SetToolBarButton(ToolBarAction.TestFailover, string.Empty, false, true);
            ModuleController.Controller.SetToolBarButton(ToolBarAction.Resume, string.Empty, false, false);//enable if selected job is CBT
        }


        /// <summary>
        /// A null item falls back to the view's selected row. An object that is not a
        /// BindingListItemBase, such as a group header, leaves the toolbar and detail unchanged.
        /// </summary>
        internal void RefreshDetail(object listItem, IJobSummaryView parentView)
        {
            if (listItem == null)
            {
                listItem = View.SelectedRow;
            }

            //base on selection present the summary screen
            BindingListItemBase bindingListItemBase = listItem as BindingListItemBase;
            if(bindingListItemBase != null)
            {
                bool jobIsRunning = JobIsRunning(bindingListItemBase);

                // Cancel is enabled exactly when the selected job is running.
                ModuleController.Controller.SetToolBarButton(ToolBarAction.Cancel, ixleVanCommonStrings.Cancel,
                                                             jobIsRunning, true);

                // Reloads the template by id and type so Run2 reflects its current deleted and
                // enabled state; it falls back to the cached template when the lookup returns null
                // or the item had none.
                JobTemplateDTO freshJobTemplateDTO = bindingListItemBase.JobTemplateDTO == null ? null : GetJobTemplate(bindingListItemBase.JobTemplateId, bindingListItemBase.JobTemplateDTO.Type);
                if (freshJobTemplateDTO == null)
                    freshJobTemplateDTO = bindingListItemBase.JobTemplateDTO;

                // Run2 is enabled only when a template exists, is not deleted, is enabled, and the
                // job is not running.
                ModuleController.Controller.SetToolBarButton(ToolBarAction.Run2, ixleVanCommonStrings.Run,
                                                             (freshJobTemplateDTO != null && (!freshJobTemplateDTO.IsDeleted) && freshJobTemplateDTO.IsEnabled && !jobIsRunning), true);

                // replication template, stuff details into view

                if (bindingListItemBase.JobTemplateDTO is ReplicationJobTemplateDTO)
                {
                    // Replication templates also push their summary into the view before
                    // OnShowDetail is raised.
                    SetReplicationSummaryDetail(bindingListItemBase.JobTemplateDTO as ReplicationJobTemplateDTO);
                }

                OnShowDetail(this,
                             new ShowRecentActivityDetailChangeEventArg(bindingListItemBase,
                                                                        this._activityType));
            }
        }

        /// <summary>
        /// Acts only while this view is active. It updates the matching task item in _taskData if
        /// one is found, and rebuilds the detail when the task reaches Finished or Stopped.
        /// </summary>
        internal override void MyJobsJobTaskChanged(object sender, JobTaskChangedEventArgs e)
        {
            if (this.ModuleController.Controller.ActiveSmartPart.Equals(this.View.Id))
            {
                RecentTasksListItem listItem = _taskData.Find(e.JobTask) as RecentTasksListItem;

                if (listItem != null)
                    listItem.JobTaskDTO = e.JobTask;

                if (e.JobTask.Status.State == TaskStateTypes.Finished
                    || e.JobTask.Status.State == TaskStateTypes.Stopped)
                {
                    this.RefreshDetail(null, null);
                }
            }
        }

        /// <summary>
        /// For RecentJobs, wraps every task and adds the job unless _jobData already contains it.
        /// For task types, it maps currentType to a task status and adds the job only if at least
        /// one task has that status. Example: under FailedTasks, a job with one Success and one
        /// Failed task is added with just the Failed task.
        /// </summary>
        protected void addTasksToGridWhenJobChanged(JobChangedEventArgs e)
        {
            // Stays Success when currentType is none of the four task types handled by the switch.
            TaskStatusTypes statusType = TaskStatusTypes.Success;

            RecentJobListItem jobItem = new RecentJobListItem(e.Job, ConnectionService);
            JobTaskBindingList<RecentTasksListItem> jobTaskBindingListIdon = new JobTaskBindingList<RecentTasksListItem>();

            if (currentType == ActivityTypes.RecentJobs)
            {               
                foreach (JobTaskDTO jobTask in e.Job.JobTasks)
                {
                    RecentTasksListItem tasksListObject = new RecentTasksListItem(e.Job, jobTask, ConnectionService);
                    tasksListObject.JobTemplateDTO = GetJobTemplate(e.Job.TemplateVersionID, tasksListObject.JobDTO.JobType);

                    jobTaskBindingListIdon.Add(tasksListObject);
                }
                
                jobItem.JobTasks = jobTaskBindingListIdon;
                jobItem.JobTemplateDTO = GetJobTemplate(jobItem.TemplateId, jobItem.JobDTO.JobType);
                lock (_loadLock)
                {
                    if (!_jobData.Contains(jobItem))
                    {
                        _jobData.Add(jobItem);
                    }
                }
            }
            else
            {
                switch (currentType)
                {
                    case ActivityTypes.SuccessfulTasks:
                        statusType = TaskStatusTypes.Success;
                        break;
                    case ActivityTypes.FailedTasks:
                        statusType = TaskStatusTypes.Failed;
                        break;
                    case ActivityTypes.AbortedTasks:
                        statusType = TaskStatusTypes.Aborted;
                        break;
                    case ActivityTypes.CanceledTasks:
                        statusType = TaskStatusTypes.Canceled;
                        break;
                }

                foreach (JobTaskDTO jobTask in e.Job.JobTasks)
                {
                    if (jobTask.Status.Status == statusType)
                    {
                        RecentTasksListItem tasksListObject = new RecentTasksListItem(e.Job, jobTask, ConnectionService);
                        tasksListObject.JobTemplateDTO = GetJobTemplate(e.Job.TemplateVersionID, tasksListObject.JobDTO.JobType);

                        jobTaskBindingListIdon.Add(tasksListObject);
                    }
                }

                if (jobTaskBindingListIdon.Count > 0)
                {
                    jobItem.JobTasks = jobTaskBindingListIdon;
                    jobItem.JobTemplateDTO = GetJobTemplate(jobItem.TemplateId, jobItem.JobDTO.JobType);
                    lock (_loadLock)
                    {
                        _jobData.Add(jobItem);
                    }
                }
            }
        }

        /// <summary>
        /// Only Finished notifications add the job and re-sort the grid; every notification
        /// received while the view is active rebuilds the detail.
        /// </summary>
        internal override void MyJobsJobChanged(object sender, JobChangedEventArgs e)
        {
            if (this.ModuleController.Controller.ActiveSmartPart.Equals(this.View.Id))
            {
                if (e.NotificationType == NotificationTypes.Finished)
                {
                    addTasksToGridWhenJobChanged(e);
                    SortGridForNewlyFinishedJobs();
                }

                //somehow updated the job wrapper info
                this.RefreshDetail(null, null);
            }
        }

        /// <summary>
        /// Skipped while a view switch is loading. Otherwise it reloads with the view's current
        /// range, starts the background refresh, and then reinitializes the job service count.
        /// </summary>
        internal override void MyJobsJobDataPurged(object sender, EventArgs e)
        {
            if (this.ModuleController.Controller.ActiveSmartPart.Equals(this.View.Id) && !_loading)
            {
                LoadData(_activityType, ((IRecentActivity)_view).GetDateRangeToDisplay());
                RefreshData(null); // ASYNC
                JobService.InitializeCount();
            }
        }

        #endregion

        #region Sort Methods

        /// <summary>
        /// Delegates to the view, which sorts its grid itself.
        /// </summary>
        public void SortGridForNewlyFinishedJobs()
        {
            ((IRecentActivity)_view).SortGridForNewlyFinishedJobs();
        }


        /// <summary>
        /// Task lists use mapped column names: "Name" becomes VMName and "StartTime" becomes
        /// HiddenStartTime, while jobs are sorted by the name as given. Example: "StartTime" sorts
        /// jobs by StartTime and each job's tasks by HiddenStartTime.
        /// </summary>
        public void SortGrid(string columnName, ListSortDirection listSortDirection)
        {
            if (_loading)
                return;

            var rowColumName = columnName;
            if (columnName == "Name")
            {
                rowColumName = "VMName";
            }
            if (columnName == "StartTime")
            {
                rowColumName = "HiddenStartTime";
            }
            _jobData.Sort(columnName, listSortDirection);

            foreach (RecentJobListItem recentJobListItem in _jobData)
            {
                recentJobListItem.JobTasks.Sort(rowColumName, listSortDirection);
            }
        }
        #endregion Sort Methods

        public void setRunButton(BindingListItemBase listObject)
        {
            // Expects listObject and its JobTemplateDTO to be non-null, since both are
            // dereferenced; enables Run2 whenever the template is not deleted.
            ModuleController.Controller.SetToolBarButton(ToolBarAction.Run2, ixleVanCommonStrings.Run, listObject.JobTemplateDTO.IsDeleted == false, true);
        }
    }
}
