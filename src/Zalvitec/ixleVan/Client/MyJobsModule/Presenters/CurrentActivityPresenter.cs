/*
 * Shows the queued and running jobs, with their tasks, in the current-activity view, keeps that
 * list in step with job and task notifications, and runs the Cancel and Resume Test Failover
 * toolbar commands. ChangeMyJobView is the entry point when navigation picks one of the three
 * current-job activity types: it resets the toolbar, sets the title, loads jobs behind a wait form
 * and applies the view's filter. MyJobsJobChanged and MyJobsJobTaskChanged add, update or remove
 * items in _jobData, and every job and task item is hooked to one shared one-second timer that
 * must be unhooked when the item goes away. Cancel calls the job service on a thread-pool delegate
 * and marshals the result back to the grid's thread, while _cancelList holds items with a cancel
 * in flight so the Cancel button stays disabled for them.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.EventArguments;
using Zalvitec.ixleVan.Client.Common.Interfaces;
using Zalvitec.ixleVan.Client.Common.UIItems;
using Zalvitec.ixleVan.Client.MyJobsModule.EventAgrs;
using Zalvitec.ixleVan.Client.MyJobsModule.Interfaces;
using Zalvitec.ixleVan.Client.MyJobsModule.UIItems;
using Zalvitec.ixleVan.Client.MyJobsModule.Views;
using Zalvitec.ixleVan.Client.MyJobsModule.WorkItems;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Localization;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Windows.Forms.Dialogs;
using JobBindingList = Zalvitec.ixleVan.Client.MyJobsModule.Components.JobBindingList<Zalvitec.ixleVan.Client.MyJobsModule.UIItems.CurrentJobListItem>;

#endregion

namespace Zalvitec.ixleVan.Client.MyJobsModule.Presenters
{
    public class CurrentActivityPresenter : MyJobsPresenterBase
    {
        #region Fields

        /// <summary>
        /// One CurrentJobListItem per queued or running job; AddItemToBindingList does its Find and
        /// Add under a lock on this list, so loading and notifications do not add the same job
        /// twice through that path.
        /// </summary>
        private readonly JobBindingList _jobData = new JobBindingList();

        /// <summary>
        /// A Windows Forms timer, so Tick fires on the UI thread; each job and task list item hooks
        /// its TickEvent here, and OnTimerTick relays the same ticks.
        /// </summary>
        private readonly Timer _durationTimer = new Timer();

        /// <summary>
        /// Items whose cancel request is in flight. A job is added with each of its tasks, and
        /// items leave only when the service reports failure or the job is removed as finished.
        /// </summary>
        private readonly ArrayList _cancelList = new ArrayList();

        /// <summary>
        /// Reset on each view change; InitDataView applies the filter only while this is false and
        /// sets it only when the list has rows, so an empty list is filtered again on the next
        /// InitDataView.
        /// </summary>
        private bool _filtersApplied;

        /// <summary>
        /// True when the previous navigation choice was already a current-jobs type; LoadData is
        /// then skipped and SelectFirstRow receives false.
        /// </summary>
        private bool _expandDetail;

        private NavigationPresenter _navigationPresenter;

        #endregion

        #region Properties

        /// <summary>
        /// Returns the live list itself, so callers see and affect the same items the presenter
        /// updates.
        /// </summary>
        public JobBindingList JobBindingList
        {
            get { return _jobData; }
        }

        #endregion

        #region Events

        public event EventHandler<ShowDetailChangeEventArg> OnShowDetail;

        public event EventHandler<ListItemChangeEventArg> OnClearDetail;

        public event EventHandler OnRefreshLog;

        public event EventHandler<ListItemChangeEventArg> OnNotifyTaskPropertyChange;

        public event EventHandler OnTimerTick;

        #endregion

        #region Constructors

        /// <summary>
        /// Registers the presenter in the module work item and starts the one-second timer right
        /// away, so ticks flow before any view is shown.
        /// </summary>
        [InjectionConstructor]
        public CurrentActivityPresenter([ServiceDependency] ControlledWorkItem<ModuleController> moduleController)
        {
            _workItemController = moduleController;
            _workItemController.Items.Add(this);

            _durationTimer.Interval = 1000; // 1 second
            _durationTimer.Enabled = true;
            _durationTimer.Tick += DurationTimerTick;
            _durationTimer.Start();
        }

        #endregion

        /// <summary>
        /// Passes the timer as sender to OnTimerTick subscribers; nothing happens when there are
        /// none.
        /// </summary>
        private void DurationTimerTick(object sender, EventArgs e)
        {
            if (OnTimerTick != null)
            {
                OnTimerTick(sender, e);
            }
        }

        #region Toolstrip Button Handlers
        /// <summary>
        /// Cancels the selected job or task. In the Upcoming Activity view the selected template
        /// row is matched to a current job of that template, so Cancel stops a running instance of
        /// it. Nothing happens for any other view, for no selection, or for an item already in
        /// _cancelList.
        /// </summary>
        [CommandHandler("myjobs.Cancel")]
        public void CancelButtonToolClick(object sender, EventArgs e)
        {
            // use an asynchronous delegate for cancel
            CancelDelegate cancelDelegate = CancelAsync;
            AsyncCallback cancelCompletedCallback = CancelCompletedCallback;

            BindingListItemBase listObject;
            // if the Current Activity view is not up, it MUST be the Upcoming Activity view
            if (!(ModuleController.Controller.ActiveView == _view))
            {
                // If this is not the Upcoming Activity view, we really don't know what it is, so we won't do anything
                if (!(ModuleController.Controller.ActiveView is UpcomingActivityView))
                {
                    return;
                }
                
                // if we're here, it IS the Upcoming Activity view.
                BindingListItemBase bindingListObject = ModuleController.Controller.ActiveView.SelectedRow;
                if (bindingListObject == null)
                {
                    return;
                }

                // Searches the Current Activity grid's data source for the first job whose
                // TemplateVersionID equals the row's JobTemplateId; with no running instance
                // FirstOrDefault gives null and the check below ends the handler.
                listObject =
                    ((JobBindingList) _view.UltraGrid.DataSource).Where(
                        item => item.JobDTO.TemplateVersionID == bindingListObject.JobTemplateId).FirstOrDefault();
            }
            else //Current Activity
            {
                listObject = _view.SelectedRow;
            }

            if (listObject != null && _cancelList.Contains(listObject) == false)
            {
                // Any other list item type stays None; CancelAsync then calls no service but still
                // refreshes the button state.
                CancelableType cancelableType = CancelableType.None;
                if (listObject is CurrentJobListItem)
                {
                    cancelableType = CancelableType.Job;
                }
                else if (listObject is CurrentTasksListItem)
                {
                    cancelableType = CancelableType.Task;
                }

                // Job items show their Name, task items their TaskName, in the confirmation text.
                string confirmCancelMessage = string.Format(ixleVanCommonStrings.AreUSureToCancel,
                                                             (cancelableType.Equals(CancelableType.Job)
                                                                  ? ((CurrentJobListItem) listObject).Name
                                                                  : listObject.TaskName));

                if (listObject.JobType == JobTypes.Replication)
                {
                    // For replication the plain question is wrapped in a warning: {0} is the task
                    // or job word, {1} the task's machine name or the virtual-machines text, and
                    // {2} the original question after a blank line.
                    string cancelJob = ixleVanCommonStrings.WarningCaptionString
                                       + "\n\n"
                                       + ixleVanCommonStrings.CancelJobMessage
                                       + "\n\n{2}";
                    confirmCancelMessage =
                        string.Format(cancelJob,
                                      (listObject.BindingListType.Equals(BindingListType.Task)
                                           ? ixleVanCommonStrings.taskLower
                                           : ixleVanCommonStrings.job),
                                      (listObject.BindingListType.Equals(BindingListType.Task)
                                           ? listObject.JobTaskDTO.MachineName
                                           : ixleVanCommonStrings.virtualMachines),
                                      confirmCancelMessage);
                }

                // Yes is the default button; replication cancels show a warning icon, all others a
                // question icon.
                if (
                    MessageBox.Show(confirmCancelMessage,
                                    ixleVanCommonStrings.CurrentJobCancel,
                                    MessageBoxButtons.YesNo,
                                    listObject.JobType == JobTypes.Replication
                                        ? MessageBoxIcon.Warning
                                        : MessageBoxIcon.Question,
                                    MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    // make sure we don't double-click
                    AsyncOperation taskOperation = AsyncOperationManager.CreateOperation(null);
                    // Runs CancelAsync on a thread-pool thread; the AsyncOperation is passed as
                    // state so CancelCompletedCallback can complete it.
                    cancelDelegate.BeginInvoke(listObject, cancelableType, cancelCompletedCallback, taskOperation);
                    // Marked on the UI thread right after starting, so the EnableCancelButton call
                    // below already disables Cancel for this item.
                    _cancelList.Add(listObject);
                    // Tasks of a cancelled job are marked too, so selecting one of them does not
                    // offer Cancel while the job's cancel is pending.
                    if (listObject is CurrentJobListItem)
                    {
                        foreach (
                            CurrentTasksListItem currentTasksListItem in
                                (listObject as CurrentJobListItem).JobTasks)
                        {
                            _cancelList.Add(currentTasksListItem);
                        }
                    }

                    EnableCancelButton(listObject);
                }
            }
        }

        
        /// <summary>
        /// Asks for confirmation, then asks JobService to resume the selected row's task by
        /// JobTaskId. The row type is not checked here; RefreshDetail enables the Resume button
        /// only for a paused task row.
        /// </summary>
        [CommandHandler("myjobs.ResumeTestFailoverJobTemplate")]
        public void ResumeButtonToolClick(object sender, EventArgs e)
        {
            BindingListItemBase listObject = _view.SelectedRow;
            if (listObject == null)
            {
                return;
            }

            if (MessageBox.Show(ixleVanCommonStrings.ReplicationAskToResumeTestFailover, ixleVanCommonStrings.ReplicationConfirmResumeTestFailover, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.Yes)
            {
                return;
            }

            JobService.ResumeTestFailoverTask(listObject.JobTaskId);

        }
        #endregion

        #region Callbacks for Async Method

        /// <summary>
        /// Same signature as CancelAsync, so that method can be started with BeginInvoke and
        /// finished with EndInvoke.
        /// </summary>
        private delegate void CancelDelegate(BindingListItemBase bindingListItem, CancelableType cancelableType);

        /// <summary>
        /// Runs on the worker thread when CancelAsync ends. EndInvoke finishes the call and
        /// rethrows any exception from CancelAsync; in that case OperationCompleted is not reached.
        /// </summary>
        private void CancelCompletedCallback(IAsyncResult result)
        {
            CancelDelegate cancelDelegate = (CancelDelegate)((AsyncResult)result).AsyncDelegate;
            AsyncOperation taskOperation = (AsyncOperation) result.AsyncState;
            cancelDelegate.EndInvoke(result);
            taskOperation.OperationCompleted();
        }
        #endregion

        /// <summary>
        /// Runs off the UI thread. A true service result leaves the item in _cancelList until a
        /// finished or failed notification removes the job; a false result takes it off the list so
        /// the user can try again. Either way the button state is recomputed on the grid's thread.
        /// </summary>
        private void CancelAsync(BindingListItemBase listObject, CancelableType cancelableType)
        {
            bool clearListItem = false;
            if (listObject != null)
            {
                switch (cancelableType)
                {
                    case CancelableType.Job:
                        clearListItem = JobService.CancelJob(listObject.JobDTO.ID);
                        break;
                    case CancelableType.Task:
                        clearListItem = JobService.CancelTask(listObject.JobTaskDTO.ID);
                        break;
                }

                // BeginInvoke moves the work to the grid's UI thread, since the toolbar and
                // _cancelList are otherwise touched there; the closure reads clearListItem after
                // the service call has returned.
                _view.UltraGrid.BeginInvoke(new MethodInvoker(delegate
                {
                    if (clearListItem == false)
                    {
                        RemoveCanceledListObject(listObject);
                    }

                    EnableCancelButton(listObject);
                }));
            }
        }

        /// <summary>
        /// Stops the shared timer only; handlers of list items stay attached.
        /// </summary>
        public void StopTimer()
        {
            _durationTimer.Stop();
        }

        #region Helper Methods

        /// <summary>
        /// Takes the item, and for a job each of its tasks, off _cancelList; ArrayList.Remove
        /// ignores items that are not there.
        /// </summary>
        private void RemoveCanceledListObject(BindingListItemBase listObject)
        {
            if (listObject != null)
            {
                if (listObject is CurrentJobListItem)
                {
                    foreach (
                        CurrentTasksListItem currentTasksListItem in (listObject as CurrentJobListItem).JobTasks)
                    {
                        _cancelList.Remove(currentTasksListItem);
                    }
                }
                _cancelList.Remove(listObject);
            }
        }

        /// <summary>
        /// The title is plain Current Jobs for the All type, otherwise Current Jobs, " - " and the
        /// type's friendly name; nothing is set without a WorkItem.
        /// </summary>
        private void SetHeader(Enum activityType)
        {
            if (WorkItem != null)
            {
                if (activityType.Equals(ActivityTypes.CurrentJobsAll))
                {
                    ((MyJobsWorkItemBase) WorkItem).SmartPartTitle = ixleVanCommonStrings.CurrentJobs;
                }
                else
                {
                    ((MyJobsWorkItemBase) WorkItem).SmartPartTitle = ixleVanCommonStrings.CurrentJobs + " - " +
                                              ReadableDescriptionAttribute.GetFriendlyName(activityType);
                }
            }
        }


        /// <summary>
        /// Cancel is allowed for a job in Queued or Running state and for a task in Running,
        /// Waiting or Paused state, never for an item in _cancelList, and not for null. Both the
        /// controller's Cancel action and the view toolbar's Cancel tool are set.
        /// </summary>
        private void EnableCancelButton(BindingListItemBase listObject)
        {
            bool enableCancel = false;

            if (listObject != null)
            {
                if (listObject is CurrentJobListItem)
                {
                    enableCancel = (listObject as CurrentJobListItem).JobDTO.State.Equals(JobStateTypes.Queued) ||
                                   (listObject as CurrentJobListItem).JobDTO.State.Equals(JobStateTypes.Running);
                }
                else if (listObject is CurrentTasksListItem)
                {
                    enableCancel = (listObject as CurrentTasksListItem).JobTaskDTO.Status.State.Equals(TaskStateTypes.Running) ||
                                   (listObject as CurrentTasksListItem).JobTaskDTO.Status.State.Equals(TaskStateTypes.Waiting) ||
                        (listObject as CurrentTasksListItem).JobTaskDTO.Status.State.Equals(TaskStateTypes.Paused);
                }
            }

            // Example: a Running job not yet cancelled gives true; once it is in _cancelList,
            // IndexOf finds it and the result is false whatever its state.
            ModuleController.Controller.SetToolBarButton(ToolBarAction.Cancel, string.Empty,
                                                         _cancelList.IndexOf(listObject) == -1 ? enableCancel : false,
                                                         true);

            ButtonTool cancel = View.UltraToolbarsManagerWorkspace.Tools["Cancel"] as ButtonTool;
            if (cancel != null)
            {
                cancel.SharedProps.Enabled = (_cancelList.Contains(listObject)) ? false : enableCancel;
            }
        }

        private void EnableResumeButton()
        {
            ModuleController.Controller.SetToolBarButton(ToolBarAction.Resume, string.Empty, true, true);
        }

        private void DisableResumeButton()
        {
            ModuleController.Controller.SetToolBarButton(ToolBarAction.Resume, string.Empty, false, false);
        }
        
        /// <summary>
        /// Returns the existing item when Find matches jobDto; otherwise builds one, hooks its
        /// task-change event, its timer tick and its task items, then adds it. Null input returns
        /// null.
        /// </summary>
        private CurrentJobListItem AddItemToBindingList(JobDTO jobDto)
        {
            CurrentJobListItem listItem = null;

            if (jobDto != null)
            {
                lock (_jobData)
                {
                    listItem = _jobData.Find(jobDto) as CurrentJobListItem;
                    if (listItem == null)
                    {
                        listItem = new CurrentJobListItem(jobDto, ConnectionService);
                        listItem.TaskPropertyChanged += TaskItemPropertyChanged;
                        _durationTimer.Tick += listItem.TickEvent;

                        SetupJobTasks(listItem, jobDto);
                        _jobData.Add(listItem);
                    }
                }
            }
            return listItem;
        }

        private delegate void InnerLoadDataDelegate();

        /// <summary>
        /// Remembers whether the detail pane was shown, runs InnerLoadData behind the wait form,
        /// then puts the pane back to the remembered state.
        /// </summary>
        private void LoadData()
        {
            bool oldShown = _view.IsDetailShown;

            WaitForm.Show(ixleVanCommonStrings.PleaseWaitUntilLoadingCompletes,
                          new InnerLoadDataDelegate(InnerLoadData));

            if (oldShown)
            {
                _view.ShowDetail();
            }
            else
            {
                _view.HideDetail();
            }
        }

        /// <summary>
        /// Adds only Queued or Running jobs from the listing; jobs already present are kept as they
        /// are, since AddItemToBindingList returns the found item. Jobs missing from the listing
        /// are not removed here.
        /// </summary>
        private void InnerLoadData()
        {
            lock (_jobData)
            {
                var files = CurrentActivityJobListing();

                foreach (
                    JobDTO jobDto in
                        files.Where(
                            jobDto =>
                            jobDto.State.Equals(JobStateTypes.Queued) || jobDto.State.Equals(JobStateTypes.Running)))
                {
                    AddItemToBindingList(jobDto);
                }
            }
        }

        /// <summary>
        /// Unhooks each task item's log refresh and timer tick, then empties the task list, so
        /// cleared tasks no longer tick. The job item's TaskPropertyChanged handler is also removed
        /// when it has at least one task.
        /// </summary>
        private void ClearCurrentJobListItemJobTasks(CurrentJobListItem item)
        {
            if (item == null)
            {
                return;
            }
            
            if (item.JobTasks != null)
            {
                foreach (CurrentTasksListItem currentTasksListItem in item.JobTasks)
                {
                    item.TaskPropertyChanged -= TaskItemPropertyChanged;
                    currentTasksListItem._onRefreshLog -= RefreshLog;
                    _durationTimer.Tick -= currentTasksListItem.TickEvent;
                }
                item.JobTasks.Clear();
            }
        }
        #endregion
        #region Notifications

        /// <summary>
        /// Acts only while this view is the active smart part: finds the job by ParentJobID, then
        /// the task. An unfinished task gets the new DTO and, if selected, refreshes the log; a
        /// finished task is unhooked from the timer so its duration stops. The filter is reapplied
        /// in every case.
        /// </summary>
        internal override void MyJobsJobTaskChanged(object sender, JobTaskChangedEventArgs e)
        {
            if (ModuleController.Controller.ActiveSmartPart.Equals(View.Id))
            {
                CurrentJobListItem currentJobListItem = _jobData.FindById(e.JobTask.ParentJobID) as CurrentJobListItem;
                if (currentJobListItem != null)
                {
                    var taskItem = currentJobListItem.JobTasks.Find(e.JobTask) as CurrentTasksListItem;
                    if (taskItem != null)
                    {
                        if (!taskItem.IsTaskCompleted)
                        {
                            taskItem.JobTaskDTO = e.JobTask;
                            if (_view.SelectedRow != null && _view.SelectedRow.JobTaskId == e.JobTask.ID)
                            {
                                (_view as ICurrentActivity).RefreshLog();
                            }
                        }
                        else
                        {
                            _durationTimer.Tick -= taskItem.TickEvent;
                        }
                    }
                }
            }

            (_view as ICurrentActivity).ApplyFilter(_jobData, _activityType);
        }

        /// <summary>
        /// Same update as MyJobsJobTaskChanged for a paused test failover, but without the
        /// active-view check.
        /// </summary>
        public void MyJobsTestFailoverPaused(object sender, JobTaskChangedEventArgs e)
        {
            CurrentJobListItem currentJobListItem = _jobData.FindById(e.JobTask.ParentJobID) as CurrentJobListItem;
            if (currentJobListItem != null)
            {
                var taskItem = currentJobListItem.JobTasks.Find(e.JobTask) as CurrentTasksListItem;
                if (taskItem != null)
                {
                    if (!taskItem.IsTaskCompleted)
                    {
                        taskItem.JobTaskDTO = e.JobTask;
                        if (_view.SelectedRow != null && _view.SelectedRow.JobTaskId == e.JobTask.ID)
                        {
                            ((ICurrentActivity) _view).RefreshLog();
                        }
                    }
                    else
                    {
                        _durationTimer.Tick -= taskItem.TickEvent;
                    }
                }
            }
            ((ICurrentActivity)_view).ApplyFilter(_jobData, _activityType);
        }
        
        /// <summary>
        /// Finished, Failed and TaskCompleted remove the job; Created, Edit, TaskProgress and
        /// CompletedTaskIteration add or update it. Any other notification type does nothing.
        /// </summary>
        internal override void MyJobsJobChanged(object sender, JobChangedEventArgs e)
        {
            if (e.NotificationType.Equals(NotificationTypes.Finished) || e.NotificationType.Equals(NotificationTypes.Failed)
                || e.NotificationType.Equals(NotificationTypes.TaskCompleted)) // Remove item, job is completed.. (a backup job ends with TaskCompleted)
            {
                // Make sure there is an item to remove
                if (_jobData.Count.Equals(0) == false)
                {
                    CurrentJobListItem itemToRemove = _jobData.Find(e.Job) as CurrentJobListItem;
                    if (itemToRemove != null)
                    {
                        // Handlers and ticks are removed before the item leaves the list, so a
                        // removed job and its tasks get no further ticks.
                        itemToRemove.TaskPropertyChanged -= TaskItemPropertyChanged;
                        _durationTimer.Tick -= itemToRemove.TickEvent;
                        ClearCurrentJobListItemJobTasks(itemToRemove);
                        _jobData.Remove(itemToRemove);
                        OnClearDetail(this, new ListItemChangeEventArg(itemToRemove));
                        RemoveCanceledListObject(itemToRemove);

                        // A null item makes RefreshDetail use whatever row the view now has
                        // selected.
                        RefreshDetail(null, null);
                        return;
                    }
                }
            }
            else if (e.NotificationType.Equals(NotificationTypes.Created) ||
                     e.NotificationType.Equals(NotificationTypes.Edit) ||
                     e.NotificationType.Equals(NotificationTypes.TaskProgress) || // a backup job's tasks, once queued
                     e.NotificationType.Equals(NotificationTypes.CompletedTaskIteration)) // a replication job tells its tasks with CompletedTaskIteration
            {
                // Update or Add item
                CurrentJobListItem listItem = _jobData.Find(e.Job) as CurrentJobListItem;
                if (listItem == null)
                {
                    listItem = AddItemToBindingList(e.Job);
                }
                else
                {
                    listItem.JobDTO = e.Job;
                }

                if (listItem != null)
                {
                    // SetupJobTasks builds tasks only while the item has none, so an update does
                    // not replace existing task items. Example: Created with no tasks, then
                    // TaskProgress with three tasks, creates three task items on the second call.
                    SetupJobTasks(listItem, e.Job);
                    InitDataView();
                }

                (_view as ICurrentActivity).RefreshFilters();
                EnableCancelButton(View.SelectedRow);
            }
        }

        #endregion

        /// <summary>
        /// Reacts only to NavigationPresenter senders; IsCurrent becomes false for non-current
        /// types and nothing else happens. The navigation hourglass is cleared in finally even if
        /// loading throws.
        /// </summary>
        public override void ChangeMyJobView(object sender, MyJobsChangeViewEventArgs e)
        {
            if (sender is NavigationPresenter)
            {
                IsCurrent = e.ActivityTypes.Equals(ActivityTypes.CurrentJobsAll) || e.ActivityTypes.Equals(ActivityTypes.CurrentJobsMine) || e.ActivityTypes.Equals(ActivityTypes.CurrentJobsOtherUsers);
                if (IsCurrent)
                {
                    try
                    {
                        ModuleController.Controller.SetNavigationHourglass(true);
                        
                        _activityType = e.ActivityTypes;
                        _navigationPresenter = sender as NavigationPresenter;

                        InitToolBarButtons();
                        SetHeader(_activityType);

                        _filtersApplied = false;
                        // LastSelection is read before UpdateLastSelection below, so it is the
                        // previous choice. Example: switching from Mine to All keeps the list and
                        // skips LoadData; coming from a non-current type reloads.
                        _expandDetail = _navigationPresenter.LastSelection.Equals(ActivityTypes.CurrentJobsAll) ||
                                        _navigationPresenter.LastSelection.Equals(ActivityTypes.CurrentJobsMine) ||
                                        _navigationPresenter.LastSelection.Equals(ActivityTypes.CurrentJobsOtherUsers);
                        
                        if (!_expandDetail)
                        {
                            LoadData();
                        }

                        InitDataView();
                        ModuleController.Controller.UpdateLastSelection();

                        EnableCancelButton(_view.SelectedRow);
                    }
                    finally
                    {
                        ModuleController.Controller.SetNavigationHourglass(false);
                    }
                }
            }
        }

        /// <summary>
        /// Filters until a non-empty list has been filtered once, selects the first row, then shows
        /// the detail pane when a row is selected and hides it otherwise.
        /// </summary>
        private void InitDataView()
        {
            if (!_filtersApplied)
            {
                (_view as ICurrentActivity).ApplyFilter(_jobData, _activityType);
                _filtersApplied = _jobData.Count > 0;
            }

            (_view as ICurrentActivity).SelectFirstRow(!_expandDetail);
            if (_view.SelectedRow == null)
            {
                _view.HideDetail();
            }
            else
            {
                _view.ShowDetail();
            }
        }


        /// <summary>
        /// Run2 is disabled on every selection change. Only the first newly selected row is used,
        /// and detail and Cancel follow it.
        /// </summary>
        public void OnBeforeSelectChange(object sender, BeforeGridSelectChangeEventArg e)
        {
            //Eclipse 332: Job gets restarted twice when first started
            ModuleController.Controller.SetToolBarButton(ToolBarAction.Run2, ixleVanCommonStrings.Run, false, false);

            if (e.NewSelections.Rows.Count > 0)
            {
                BindingListItemBase listObject = e.NewSelections.Rows[0].ListObject as BindingListItemBase;
                if (listObject != null)
                {
                    RefreshDetail(listObject, e.ParentView);
                    EnableCancelButton(listObject);
                }
            }
        }
        
        
        private void RefreshLog(object sender, EventArgs e)
        {
            if (OnRefreshLog != null)
            {
                OnRefreshLog(sender, e);
            }
        }

        /// <summary>
        /// Forwards task property changes only while this view is the active smart part and someone
        /// listens.
        /// </summary>
        private void TaskItemPropertyChanged(object sender, ListItemChangeEventArg e)
        {
            if (ModuleController.Controller.ActiveSmartPart.Equals(View.Id) && OnNotifyTaskPropertyChange != null)
            {
                OnNotifyTaskPropertyChange(this, e);
            }
        }

        /// <summary>
        /// Removing the handler before adding keeps one subscription however often this runs. No
        /// selected row gives an empty list.
        /// </summary>
        protected override List<ButtonTool> GetDerivedToolStripMenuItems()
        {
            var buttons = new List<ButtonTool>();

            BindingListItemBase listObject = _view.SelectedRow;
            if (listObject != null)
            {
                ToolBase tool = View.UltraToolbarsManagerWorkspace.Tools["Cancel"];
                tool.ToolClick -= CancelButtonToolClick;
                tool.ToolClick += CancelButtonToolClick;
                buttons.Add(tool as ButtonTool);
            }

            return buttons;
        }

        /// <summary>
        /// Disables every toolbar action on each switch to this view; Disable, Run2 and Resume also
        /// get false as the last argument, unlike the rest.
        /// </summary>
        internal override void InitToolBarButtons()
        {
            ModuleController.Controller.SetToolBarButton(ToolBarAction.Add, string.Empty, false, true);

            ModuleController.Controller.SetToolBarButton(ToolBarAction.Cancel, string.Empty,
                false, true);

            ModuleController.Controller.SetToolBarButton(ToolBarAction.Disable, string.Empty,
                false, false);

            ModuleController.Controller.SetToolBarButton(ToolBarAction.Enable, string.Empty, false, true);

            ModuleController.Controller.SetToolBarButton(ToolBarAction.Remove, string.Empty, false, true);

            ModuleController.Controller.SetToolBarButton(ToolBarAction.Run, string.Empty, false, true);

            //Eclipse 332/345: Job gets restarted twice when first started (Running job)
            ModuleController.Controller.SetToolBarButton(ToolBarAction.Run2, string.Empty,
                false, false);

            ModuleController.Controller.SetToolBarButton(ToolBarAction.Edit, string.Empty, false, true);

            ModuleController.Controller.SetToolBarButton(ToolBarAction.Failover, string.Empty, false, true);

            ModuleController.Controller.SetToolBarButton(ToolBarAction.TestFailover, string.Empty, false, true);

            ModuleController.Controller.SetToolBarButton(ToolBarAction.Resume, string.Empty, false, false);
        }

        /// <summary>
        /// Builds task items only while the job item has none: one per JobTaskDTO, each hooked to
        /// log refresh and the timer. A null JobTasks leaves the job without tasks until a later
        /// call.
        /// </summary>
        public void SetupJobTasks(CurrentJobListItem jobViewCurrentActivityListingItem, JobDTO jobDto)
        {
            if (jobViewCurrentActivityListingItem.JobTasks.Count.Equals(0))
            {
                ClearCurrentJobListItemJobTasks(jobViewCurrentActivityListingItem);
                if (jobDto.JobTasks != null)
                {
                    foreach (JobTaskDTO jobTaskDto in  jobDto.JobTasks)
                    {
                        var item = new CurrentTasksListItem(jobDto, jobTaskDto, ConnectionService, InventoryService);
                        item._onRefreshLog += RefreshLog;
                        _durationTimer.Tick += item.TickEvent;
                        jobViewCurrentActivityListingItem.AddTaskListItem(item);
                    }
                }
            }
        }

        /// <summary>
        /// With a null item Cancel is first computed for null, which disables it, and then the
        /// view's selection is used. Resume is disabled each time and enabled again only for a
        /// Paused task. A job's template is fetched once and kept on the item; replication
        /// templates also fill the replication summary.
        /// </summary>
        internal void RefreshDetail(object listItem, IJobSummaryView parentView)
        {
                if (listItem == null)
                {
                    EnableCancelButton(listItem as BindingListItemBase);
                    listItem = View.SelectedRow;
                }

                DisableResumeButton();
            if (listItem != null)
            {
                if (listItem is CurrentJobListItem)
                {
                    CurrentJobListItem currentJobListItem = listItem as CurrentJobListItem;

                    if (currentJobListItem.JobTemplateDTO == null)
                    {
                        currentJobListItem.JobTemplateDTO = GetJobTemplate(currentJobListItem.TemplateId,
                                                                           currentJobListItem.JobDTO.JobType);
                    }

                    if (currentJobListItem.JobTemplateDTO is ReplicationJobTemplateDTO)
                    {
                        SetReplicationSummaryDetail(currentJobListItem.JobTemplateDTO as ReplicationJobTemplateDTO);
                    }


                    
                    if (parentView != null)
                    {
                        parentView.ShowJobTemplateDetail(currentJobListItem.JobTemplateDTO, false, currentJobListItem.JobId);
                    }
                    OnShowDetail(this, new ShowDetailChangeEventArg(currentJobListItem, _activityType));
                }
                else if (listItem is CurrentTasksListItem)
                {
                    CurrentTasksListItem currentTasksListItem = listItem as CurrentTasksListItem;
                    if (parentView != null)
                    {
                        parentView.ShowJobTaskDetail(currentTasksListItem.JobTaskDTO);
                    }
                    OnShowDetail(this, new ShowDetailChangeEventArg(currentTasksListItem, _activityType));

                    EnableCancelButton(currentTasksListItem);

                    if (TaskStateTypes.Paused == currentTasksListItem.JobTaskDTO.Status.State)
                    {
                        EnableResumeButton();
                    }
                }
            }
        }
        
        #region Nested type: CancelableType

        /// <summary>
        /// None is used when the item is neither a job nor a task item, and no service call is made
        /// for it.
        /// </summary>
        private enum CancelableType
        {
            None,
            Task,
            Job
        }

        #endregion
    }
}
