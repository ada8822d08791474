/*
 * Represents one running job as a grid row and aggregates the task rows beneath it. Task rows come
 * in through AddTaskListItem, which records each task's latest DTO by ID; task change events
 * update that map and are re-raised as TaskPropertyChanged. A timer handler, TickEvent, advances
 * the elapsed duration on each call. Periodically it snapshots the task DTOs and recounts task
 * states and overall progress on a thread pool thread through an asynchronous delegate call. The
 * column properties then read these cached counts and progress, along with the summed throughput
 * and the formatted duration.
 */
using System;
using System.Collections;
using System.ComponentModel;
using Infragistics.Win;
using Zalvitec.Windows.Forms.Controls;
using Zalvitec.ixleVan.Localization;
using Zalvitec.Common.ExtensionMethods;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Client.MyJobsModule.Presenters;
using Zalvitec.ixleVan.Client.MyJobsModule.Components;
using Zalvitec.ixleVan.Client.MyJobsModule.EventAgrs;

namespace Zalvitec.ixleVan.Client.MyJobsModule.UIItems
{
    public class CurrentJobListItem : BindingListItemBase
    {
        /// <summary>
        /// Number of TickEvent calls between recounts. The counter is compared before it is
        /// incremented, so starting from zero the first recount happens on the third call (counter
        /// 0, 1, 2) and then on every second call after that.
        /// </summary>
        private const int TickThreshold = 2;

        /// <summary>
        /// Task rows shown under this job. Tasks, JobTasks and TaskBindingList all return this same
        /// instance, and GetThroughput locks on it while summing.
        /// </summary>
        private readonly JobTaskBindingList<CurrentTasksListItem> _taskData = new JobTaskBindingList<CurrentTasksListItem>();
        /// <summary>
        /// Latest JobTaskDTO for each task ID. AddTaskListItem inserts the first DTO seen for an ID
        /// and TaskChanged replaces it; the recount reads only these DTOs, never the row objects.
        /// </summary>
        private readonly Hashtable _tasks = new Hashtable();
        /// <summary>
        /// Snapshot of the map values, taken under lock in TickEvent. UpdateTaskStatusCounts holds
        /// the same lock while counting, so a new snapshot cannot replace it mid-count.
        /// </summary>
        private readonly ArrayList _taskArray = new ArrayList();

        /// <summary>
        /// Elapsed time shown by Duration. TickEvent adds one second per call while the job runs
        /// and zeroes it otherwise; a zero value makes Duration recompute it from the job start
        /// time.
        /// </summary>
        private TimeSpan _duration;

        #region propertychangedevents
        /// <summary>
        /// Raised again for every change a subscribed task row reports, with that row in the event
        /// argument.
        /// </summary>
        public event EventHandler<ListItemChangeEventArg> TaskPropertyChanged;       
        #endregion

        #region privatefields
        /// <summary>
        /// Written by UpdateTaskStatusCounts on a thread pool thread and read through the internal
        /// properties, so they hold the result of the last finished recount. Successful, failed,
        /// canceled and aborted are subsets of completed.
        /// </summary>
        private int _runningTaskCount;
        private int _queuedTaskCount;
        private int _completedTaskCount;
        private int _successfulTaskCount;
        private int _failedTaskCount;
        private int _canceledTaskCount;
        private int _abortedTaskCount;
        /// <summary>
        /// Average task completion in the range 0 to 100, set at the end of each recount.
        /// </summary>
        private double _jobProgress;
        /// <summary>
        /// TickEvent calls since the last recount.
        /// </summary>
        private int _tickCount;
        #endregion

        public CurrentJobListItem(JobDTO dto, IConnectionProvider connectionService)
            : base(dto, connectionService)
        {
            // Until the first recount, every task of the job is reported as queued; a job with 5
            // tasks shows 5 queued before any tick has fired.
            this._queuedTaskCount = this.JobDTO.JobTasks.Count;
        }

        #region internalproperties
        internal int RunningTasks
        {
            get { return this._runningTaskCount; }
        }

        internal int QueuedTasks
        {
            get { return this._queuedTaskCount; }
        }

        internal int CompletedTasks
        {
            get { return this._completedTaskCount; }
        }

        internal int FailedTasks
        {
            get { return this._failedTaskCount; }
        }

        internal int SuccessfulTasks
        {
            get { return this._successfulTaskCount; }
        }

        internal int CanceledTasks
        {
            get { return this._canceledTaskCount; }
        }

        internal int AbortedTasks
        {
            get { return this._abortedTaskCount; }
        }

        internal JobTaskBindingList<CurrentTasksListItem> Tasks
        {
            get { return this._taskData; }
        }
        #endregion

        #region publicmethods

        /// <summary>
        /// Attaches a task row: it is appended to the bound list, given this job as parent and
        /// subscribed for changes, and a null row is ignored. If its task ID is already in the map,
        /// the row is still appended and subscribed, but the map keeps the DTO it already had.
        /// </summary>
        public void AddTaskListItem(CurrentTasksListItem taskListItem)
        {
            if (taskListItem != null)
            {
                this._taskData.Add(taskListItem);
                taskListItem.ParentListItem = this;
                taskListItem.ListItemPropertyChanged += ItemPropertyChanged;
                if (!this._tasks.ContainsKey(taskListItem.JobTaskDTO.ID))
                {
                    this._tasks.Add(taskListItem.JobTaskDTO.ID, taskListItem.JobTaskDTO);
                }

            }
            
        }

        /// <summary>
        /// Passes a task row's change on, then drops the subscription once that task's state is
        /// Completed. After that, later changes of the finished task no longer update the map or
        /// raise TaskPropertyChanged.
        /// </summary>
        private void ItemPropertyChanged(object sender, ListItemPropertyChangeEventArg e)
        {
            TaskChanged(e.CurrentTasksListingItem);
                
            if (e.CurrentTasksListingItem.JobTaskDTO.Status.State == TaskStateTypes.Completed)
            {
                e.CurrentTasksListingItem.ListItemPropertyChanged -= this.ItemPropertyChanged;
            }
        }

        public JobTaskBindingList<CurrentTasksListItem> JobTasks
        {
            get { return this._taskData; }
        }
        #endregion

        #region publicproperties
        [ColumnHeader("Name", 0, 150)]
        public string Name
        {
            get { return this.JobName; }
        }

        [ColumnHeader("Type", 1, 50)]
        public string LocalizedType
        {
            get { return JobType.GetFriendlyName(); }
        }

        [ColumnHeader("Status", 2, 50)]
        public string Status
        {
            get { return this.JobDTO.State.GetFriendlyName(); }
        }

        [ColumnHeader("Throughput", 3, 70, HAlign.Center, ColumnEditorType.None)]
        public string Throughput
        {
            get { return this.GetThroughput(); }
        }

        /// <summary>
        /// Shown as a progress bar; it changes only when a recount finishes, not when a task
        /// reports progress.
        /// </summary>
        [ColumnHeader("Progress", 4, 70, HAlign.Center, ColumnEditorType.ProgressBar)]
        public double Progress
        {
            get { return this._jobProgress; }
        }

        [ColumnHeader("Duration", 5, 50, HAlign.Center)]
        public string Duration
        {
            // Formats the elapsed time, or returns 00:00:00 when the job has no start time. Days
            // appear only when present: 1 day 2 h 3 min 4 s gives 1.02:03:04, while 2 h 3 min 4 s
            // gives 02:03:04.
            get
            {
                var elapsedTime = "00:00:00";

                if (this.JobDTO.StartedOn > DateTime.MinValue) 
                {
                    // A zero value, either on the first read or after TickEvent zeroed it for a
                    // job that is not running, is replaced by the time since the start; from then
                    // on TickEvent advances it.
                    if (_duration.Equals(new TimeSpan(0)))
                    {
                        _duration = DateTime.Now.Subtract(this.JobDTO.StartedOn);
                    }

                    if (_duration.Days > 0)
                    {
                        elapsedTime = String.Format("{0}.{1:00}:{2:00}:{3:00}", 
                                                    Math.Abs(_duration.Days), 
                                                    Math.Abs(_duration.Hours), 
                                                    Math.Abs(_duration.Minutes), 
                                                    Math.Abs(_duration.Seconds));
                    }
                    else
                    {
                        elapsedTime = String.Format("{0:00}:{1:00}:{2:00}",
                                                    Math.Abs(_duration.Hours),
                                                    Math.Abs(_duration.Minutes),
                                                    Math.Abs(_duration.Seconds));
                    }
                }

                return elapsedTime;
            }
        }

        public DateTime StartTime
        {
            get
            {
                // Falls back to the current time while the job has no start time, so the value
                // changes on every read until one is set.
                return JobStartTime.Equals(DateTime.MinValue) ? DateTime.Now : JobStartTime;
            }
        }

        [ColumnHeader("Source", 7, 100)]
        public string Source
        {
            get { return this.JobSource; }
            set { this.JobSource = value; }
        }

        [ColumnHeader("Destination", 8, 100)]
        public string Destination
        {
            get { return this.JobDestination; }
        }

        internal string JobStatus
        {
            get { return this.JobDTO.Status.ToString(); }
        }

        internal JobTaskBindingList<CurrentTasksListItem> TaskBindingList
        {
            get { return this._taskData; }
        }
        #endregion

        #region privatemethods

        /// <summary>
        /// Timer handler. On every second call it snapshots the task DTOs and starts
        /// UpdateTaskStatusCounts asynchronously, then it updates the duration. The counter is
        /// reset before the final increment, so right after a recount it reads 1.
        /// </summary>
        public void TickEvent(object sender, EventArgs e)
        {            
            if (this._tickCount.Equals(TickThreshold))
            {
                // Update task and job progress after every 2 ticks.
                UpdateDelegate asyncMethod = this.UpdateTaskStatusCounts;
                AsyncCallback callback = UpdateTaskStatusCountsCompletedCallback;

                // The snapshot is taken here, on the calling thread, so the worker counts a fixed
                // set of DTOs rather than the live map.
                lock (this._taskArray)
                {
                    this._taskArray.Clear();
                    this._taskArray.AddRange(this._tasks.Values);
                }

                // CreateOperation(null) captures the current synchronization context; the
                // completion callback marks this operation completed once the recount has ended.
                AsyncOperation operation = AsyncOperationManager.CreateOperation(null);
                asyncMethod.BeginInvoke(callback, operation);
                this._tickCount = 0;
            }

            // Duration should only update if the job is still running.
            if (this.JobDTO != null && this.JobDTO.State.Equals(JobStateTypes.Running))
            {
                // 10,000,000 ticks of 100 ns make one second, so each call while the job runs adds
                // one second.
                this._duration = this._duration.Add(new TimeSpan(10000000));
            }
            else
            {
                // Adding the negation sets the duration to zero, which makes Duration recompute it
                // from the start time on its next read.
                this._duration = this._duration.Add(this._duration.Negate());
            }

            this._tickCount++;
        }

        /// <summary>
        /// Sums each task row's throughput under a lock on the task list and rounds up to whole
        /// MB/s: rows at 12.3 and 4.1 give 16.4, shown as 17 MB/s. A total of exactly zero,
        /// including a job with no rows, shows the localized NA text.
        /// </summary>
        private string GetThroughput()
        {
            decimal throughputValue = 0;

            lock (this._taskData)
            {
                foreach(CurrentTasksListItem taskListItem in this._taskData)
                {
                    throughputValue += taskListItem.ThroughputValue;
                }
            }

            return throughputValue.Equals(0) == false 
                ? String.Format("{0} MB/s", Math.Ceiling(throughputValue)) 
                : ixleVanCommonStrings.NA;
        }

        private delegate void UpdateDelegate();

        /// <summary>
        /// Runs when the asynchronous call finishes. It recovers the delegate from the result to
        /// call EndInvoke, which ends the call and rethrows any exception the recount raised, then
        /// marks the captured AsyncOperation completed.
        /// </summary>
        private static void UpdateTaskStatusCountsCompletedCallback(IAsyncResult result)
        {
            UpdateDelegate dlgt = (UpdateDelegate)((System.Runtime.Remoting.Messaging.AsyncResult)result).AsyncDelegate;

            AsyncOperation operation = (AsyncOperation)result.AsyncState;

            dlgt.EndInvoke(result);

            operation.OperationCompleted();
            
        }

        /// <summary>
        /// Stores the row's current DTO only for IDs already tracked, so rows never added through
        /// AddTaskListItem stay out of the recount; the event is raised either way.
        /// </summary>
        private void TaskChanged(BindingListItemBase tasksListingItem)
        {
            if (this._tasks.ContainsKey(tasksListingItem.JobTaskDTO.ID))
                this._tasks[tasksListingItem.JobTaskDTO.ID] = tasksListingItem.JobTaskDTO;

            if (this.TaskPropertyChanged != null)
            {
                this.TaskPropertyChanged(this, new ListItemChangeEventArg(tasksListingItem));
            }
            
        }

        /// <summary>
        /// Recounts all tasks from the snapshot. Counters are cleared first, then each DTO is
        /// classified by state: queued adds nothing to progress, running or starting adds its
        /// percent, and completed adds 100 and is also sorted by outcome. Example: one completed,
        /// one running at 50 and two queued give 150 / 4 = 37.5.
        /// </summary>
        private void UpdateTaskStatusCounts() 
        {
            decimal totalPercentComplete = 0;

            this._queuedTaskCount = 0;
            this._runningTaskCount = 0;
            this._completedTaskCount = 0;
            this._successfulTaskCount = 0;
            this._failedTaskCount = 0;
            this._canceledTaskCount = 0;
            this._abortedTaskCount = 0;

            lock (this._taskArray)
            {
                for (var index = 0; index < this._taskArray.Count; index++)
                {
                    var item = this._taskArray[index] as JobTaskDTO;

                    if (item != null)
                    {
                        // Tasks in any state other than the ones below raise no counter and add no
                        // progress, but still count in the divisor.
                        if (item.Status.State.Equals(TaskStateTypes.Queued))
                        {
                            this._queuedTaskCount++;
                        }
                        else if (item.Status.State.Equals(TaskStateTypes.Running) || item.Status.State.Equals(TaskStateTypes.Starting))
                        {
                            totalPercentComplete += item.Status.PercentCompleted;
                            this._runningTaskCount++;
                        }
                        else if (item.Status.State.Equals(TaskStateTypes.Completed))
                        {
                            totalPercentComplete += 100;
                            this._completedTaskCount++;

                            // A completed task with an outcome other than these four raises only
                            // the completed count.
                            switch (item.Status.Status)
                            {
                                case TaskStatusTypes.Success:
                                    this._successfulTaskCount++;
                                    break;

                                case TaskStatusTypes.Failed:
                                    this._failedTaskCount++;
                                    break;

                                case TaskStatusTypes.Canceled:
                                    this._canceledTaskCount++;
                                    break;

                                case TaskStatusTypes.Aborted:
                                    this._abortedTaskCount++;
                                    break;
                            }
                        }
                    }
                }

                // A stopped job shows 100 whatever its tasks report, and an empty snapshot gives 0
                // instead of dividing by zero.
                this._jobProgress = this.JobDTO.State.Equals(JobStateTypes.Stopped) ? 100 : this._taskArray.Count.Equals(0) ? 0 : Convert.ToDouble((totalPercentComplete / this._taskArray.Count));
            }
        }
        #endregion

        /// <summary>
        /// Every DTO update turns into the same notification, whichever DTO changed.
        /// </summary>
        protected override void NotifyPropertiesChanged(Zalvitec.Common.DTO.DTOBase dto)
        {
            this.NotifyPropertyChanged(String.Empty);
        }


        /// <summary>
        /// Ignores the requested name and passes only FilterRunning and FilterQueued to the base
        /// notification.
        /// </summary>
        internal override void NotifyPropertyChanged(string info)
        {
            base.NotifyPropertyChanged("FilterRunning");
            base.NotifyPropertyChanged("FilterQueued");
        }
    }
}
