/*
 * Binding list of restore tasks that runs a task at once only while no more than two are
 * unfinished and otherwise marks it queued. When a running task raises its finished or stopped
 * event, the next queued task starts and the sender is dropped from the unfinished list. Clearing
 * the list stops every task and empties the queue.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
namespace Zalvitec.ixleVan.Client.FileLevelRestoreModule.UI_Items
{
    public class RestoreTaskQueue : BindingList<FLRRestoreTask>
    {
        /// <summary>
        /// With 2, the third unfinished task is the first to be queued, because Add makes the count
        /// 3, which exceeds the limit.
        /// </summary>
        private const int UPPER_LIMIT = 2;

        private  Queue<FLRRestoreTask> _enquedTasks;
        private  List<FLRRestoreTask> _unfinishedTasks;

        private Queue<FLRRestoreTask> EnqueuedTasks
        {
            get { return _enquedTasks ?? (_enquedTasks = new Queue<FLRRestoreTask>()); }
        }

        private List<FLRRestoreTask> UnfinishedTasks
        {
            get { return _unfinishedTasks ?? (_unfinishedTasks = new List<FLRRestoreTask>()); }
        }

        /// <summary>
        /// Stops each listed task, queued ones included, before the items are removed.
        /// </summary>
        protected override void ClearItems()
        {
            foreach (FLRRestoreTask task in this)
            {
                task.Stop();
            }

            EnqueuedTasks.Clear();
            base.ClearItems();
        }

        /// <summary>
        /// Hides BindingList's Add instead of overriding it, so only calls made through a
        /// RestoreTaskQueue reference schedule the task; the task is started before it is added to
        /// the bound list.
        /// </summary>
        public void Add(FLRRestoreTask restoreTask)
        {
            UnfinishedTasks.Add(restoreTask);

            //queue up if the upper limit has been reached, otherwise run the task
            if (UnfinishedTasks.Count > UPPER_LIMIT)
                Enqueue(restoreTask);
            else
                RunTask(restoreTask);

            base.Add(restoreTask);
        }

        private void RunTask(FLRRestoreTask restoreTask)
        {
            restoreTask.FLRTaskFinished += RunNext;
            restoreTask.FLRTaskStopped += RunNext;
            restoreTask.Run();
        }

        /// <summary>
        /// Starts the next task before removing the sender, so the unfinished count is lowered only
        /// after the queue has moved on.
        /// </summary>
        private void RunNext(object sender, System.EventArgs e)
        {
            //run next in queue
            if (EnqueuedTasks.Count > 0)
            {
                FLRRestoreTask task = Dequeue();
                RunTask(task);
            }
            //we're done with the task
            UnfinishedTasks.Remove((FLRRestoreTask)sender);
        }

        private void Enqueue(FLRRestoreTask restoreTask)
        {
            restoreTask.SetAsQueued();
            EnqueuedTasks.Enqueue(restoreTask);
        }

        private FLRRestoreTask Dequeue()
        {
            FLRRestoreTask retTask = EnqueuedTasks.Dequeue();
            
            return retTask;
        }
    }
}
