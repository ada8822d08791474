/*
 * Coordinates one restore run and acts as the callback for its diggers and restorers. HandleTask
 * registers each copy task in TaskList and TaskCount, and TaskDone marks it finished. The run ends
 * when every registered task is done and every digger counted in DrillDownTaskCount has reported
 * in DrillDownTaskDoneCount; the progress Task is then disposed and set to null. ProgressUpdate
 * accumulates percentages into that Task, and RequestCancel sets Cancelled, cancels pooled items
 * and aborts the Task. Subclasses must create Task and TaskList in Start before any work is
 * queued.
 */
using System;
using System.Collections.Generic;
using Zalvitec.Logging;
using Zalvitec.TaskFramework;


namespace Zalvitec.ixleVan.FileLevelRestore
{
    public abstract class FileLevelRestorerBase : IFLRCallback, IFileLevelRestorer, IProgressable
    {
        /// <summary>
        /// Running total of reported percentages; Task only receives it when it has moved far
        /// enough, as ProgressUpdate decides.
        /// </summary>
        private decimal _internalPercentComplete;
        protected FileRestoreTask Task;
        /// <summary>
        /// Maps task ID to a finished flag: false after HandleTask, true after TaskDone.
        /// </summary>
        protected Dictionary<Guid, bool> TaskList;               
        protected int TaskCount;
        protected int TaskDoneCount;
        protected DateTime StartTime;

        #region Events

        public event EventHandler<SourceDestinationEventArgs> CopyComplete;
        public event EventHandler<TaskExecutingEventArgs> TaskExecuting;
        public event EventHandler<TaskProgressChangedEventArgs> TaskProgressChanged;
        public event EventHandler<TaskEventArgs> TaskCompleted;
        public event EventHandler<TaskEventArgs> TaskAborted;
        public event EventHandler<TaskFailedEventArgs> TaskFailed;

        #endregion

        /// <summary>
        /// Raised by the diggers under their own static locks, not under this class's locks.
        /// </summary>
        public int DrillDownTaskCount { get; set; }
        public int DrillDownTaskDoneCount { get; set; }

        private readonly object _syncTaskDoneCount = new object();
        private readonly object _syncTaskList = new object();

        protected FileLevelRestorerBase(string sourcePath, string destinationPath, string newFileName, bool copyAcl)
        {
            RestorerID = Guid.NewGuid();
            SourcePath = sourcePath;
            DestinationPath = destinationPath;
            NewFileName = newFileName;
            CopyACL = copyAcl;
        }

        public bool TaskIsCancelled()
        {
            return Cancelled;
        }

        public void ProgressUpdate(decimal percentCompleted, string sourcePath, string destinationPath)
        {
            // If the task is null, it has completed. No further progress needed.
            if (Task == null)
                return;

            _internalPercentComplete += percentCompleted;

            // Pushes to Task only on a change of at least one point, or at 100 or more. With Task
            // at 10, a total of 10.4 gives no update, but a total of 11.0 does.
            if(Math.Abs(Task.PercentCompleted - _internalPercentComplete) >= 1 || _internalPercentComplete >= 100)
                Task.SetStatus(_internalPercentComplete);
        }

        public void TaskDone(Guid taskID, string copyType, SourceDestinationEventArgs.FLRStatus status, string message, string source, string destination, Exception ex)
        {
            OnCopyComplete(new SourceDestinationEventArgs(source, destination, copyType, status, message, ex));
            // Both locks are always taken in this order: task list first, done count second.
            lock (_syncTaskList)
            lock (_syncTaskDoneCount)
            {
                // Uses indexer assignment, so an ID that was never registered is added as finished
                // and still raises TaskDoneCount.
                TaskList[taskID] = true;
                ++TaskDoneCount;
                // Both conditions are needed. A digger still running keeps DrillDownTaskCount
                // above the done count even when all registered copies have finished, because its
                // children may not be registered yet.
                if (DrillDownTaskCount == DrillDownTaskDoneCount && TaskDoneCount == TaskCount)
                {
                    if (Task != null)
                        Task.Dispose();
                    // Null afterwards, so later ProgressUpdate calls return early and
                    // RequestCancel skips Aborted.
                    Task = null;
                    Logger.Get().WriteDebug("Time to finish FLR:{0} Tasks:{1}", DateTime.Now.Subtract(StartTime).ToString(), TaskCount);
                    Logger.Get().WriteDebug(string.Format("FileRestorer Failures={0} WaitForParent={1}", FileRestorerBase.Failures, FileRestorerBase.WaitForParents));
                }
            }
        }

        public bool IsTaskDone(Guid taskID)
        {
            lock (_syncTaskList)
            {
                // An unknown ID counts as done, so Guid.Empty, which Start passes as the top-level
                // parent and never registers, always reads as done.
                return !TaskList.ContainsKey(taskID) || TaskList[taskID];
            }
        }

        public void HandleTask(Guid taskID)
        {
            // After cancellation, new tasks are not registered at all.
            if (Cancelled)
                return;

            lock(_syncTaskList)
            {
                // Dictionary.Add throws on a duplicate ID; the callers here pass fresh GUIDs.
                TaskList.Add(taskID, false);
                ++TaskCount;
            }
        }

        public Guid RestorerID { get; private set; }
        public string SourcePath { get; set; }
        public string DestinationPath { get; set; }
        public string NewFileName { get; set; }
        public bool Cancelled { get; private set; }
        public bool CopyACL { get; set; }

        public abstract void Start();

        #region EventResponders

        private void OnCopyComplete(SourceDestinationEventArgs e)
        {
            if (CopyComplete != null)
                CopyComplete(this, e);
        }

        #endregion

        #region IFileLevelRestorer Members

        public void RequestCancel()
        {
            // Set first, so HandleTask and TaskIsCancelled already see it while the pooled items
            // are being cancelled.
            Cancelled = true;
            FLRThreadPool.CancelItems(RestorerID);
            if(Task != null)
                Task.Aborted();
        }
        
        #endregion

        #region IProgressable Members

        public void AttachHandlers(IProgressable target)
        {
            Progressable.AttachTaskAborted(TaskAborted, target);
            Progressable.AttachTaskCompleted(TaskCompleted, target);
            Progressable.AttachTaskExecuting(TaskExecuting, target);
            Progressable.AttachTaskFailed(TaskFailed, target);
            Progressable.AttachTaskProgressChanged(TaskProgressChanged, target);
        }

        public void DetachHandlers(IProgressable target)
        {
            Progressable.DetachTaskAborted(TaskAborted, target);
            Progressable.DetachTaskCompleted(TaskCompleted, target);
            Progressable.DetachTaskExecuting(TaskExecuting, target);
            Progressable.DetachTaskFailed(TaskFailed, target);
            Progressable.DetachTaskProgressChanged(TaskProgressChanged, target);
        }

        public bool Asynchronous { get; set; }

        #endregion
    }
}
