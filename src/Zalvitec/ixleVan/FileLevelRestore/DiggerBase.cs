/*
 * Common base for the diggers: it holds the callback and restorer ID, exposes TaskDone and
 * TaskCancelled events, and runs the subclass's Dig when the thread pool calls Execute.
 */
using System;
using System.Threading;
using Zalvitec.Logging;

namespace Zalvitec.ixleVan.FileLevelRestore
{
    public abstract class DiggerBase : IFLRThreadPoolItem
    {
        public event EventHandler TaskDone;
        public event EventHandler TaskCancelled;

        public Guid RestorerID { get; protected set; }
        public IFLRCallback Callback { get; protected set; }
        public Guid TaskID { get; protected set; }

        protected abstract void Dig();

        protected DiggerBase(IFLRCallback callback, Guid restorerID)
        {
            Callback = callback;
            RestorerID = restorerID;
        }

        protected void OnTaskDone(SourceDestinationEventArgs.FLRStatus status, string message, string source, string destination, Exception ex)
        {
            Logger.Get().WriteDebug("Digger Task done: " + TaskID);
            if (TaskDone != null)
                TaskDone(this, new EventArgs());
        }

        protected void OnTaskCancelled()
        {
            Logger.Get().WriteDebug("Digger Task Cancelled: " + TaskID);
            if (TaskCancelled != null)
                TaskCancelled(this, new EventArgs());
        }

        /// <summary>
        /// When the callback reports cancellation, this raises TaskCancelled and then aborts the
        /// current thread. The rest of Dig is skipped, including the done count and OnTaskDone.
        /// </summary>
        protected void DoCancelIfNecessary()
        {
            if (Callback.TaskIsCancelled())
            {
                OnTaskCancelled();
                Thread.CurrentThread.Abort();
            }
        }

        #region IFLRThreadPoolItem

        /// <summary>
        /// Runs Dig synchronously on whatever pool thread calls it.
        /// </summary>
        public void Execute()
        {
            Dig();
        }

        public void Cancel()
        {
        }

        #endregion
    }
}
