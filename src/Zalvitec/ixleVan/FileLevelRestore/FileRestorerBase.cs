/*
 * Shared base for restore work items. It holds the destination, the item's share of overall
 * progress, the callback and the task, parent and restorer IDs. It supplies Execute and the
 * TaskDone and TaskCancelled events that FLRThreadPool listens to. Subclasses implement
 * RestoreFile and finish through OnTaskDone or OnTaskCancelled. It also implements IProgressable
 * by forwarding handler attach and detach calls to the Progressable helpers.
 */
using System;
using Zalvitec.TaskFramework;
using Zalvitec.Logging;

namespace Zalvitec.ixleVan.FileLevelRestore
{
	public abstract class FileRestorerBase : IProgressable, IFLRThreadPoolItem
	{
		/// <summary>
		/// Static counters shared by every restorer instance: failed copy attempts, and polls spent
		/// waiting for a parent task.
		/// </summary>
		public static int Failures;
		public static int WaitForParents;

		public bool Asynchronous { get; set; }
		public IFLRCallback Callback { get; private set; }
		public string DestinationPath { get; private set; }
		/// <summary>
		/// This item's share of overall restore progress, in the units the callback's
		/// ProgressUpdate receives. Subclasses scale their own progress by it.
		/// </summary>
		public decimal PercentAllocated { get; private set; }
		public Guid TaskID { get; private set; }
		public Guid ParentTaskID { get; private set; }
		public Guid RestorerID { get; private set; }

		public FileRestorerBase(string destinationPath, decimal percentAllocated, IFLRCallback callback, Guid parentTaskID, Guid taskID, Guid restorerID)
		{
			DestinationPath = destinationPath;
			PercentAllocated = percentAllocated;
			Callback = callback;
			ParentTaskID = parentTaskID;
			TaskID = taskID;
			RestorerID = restorerID;
		}

		protected abstract void RestoreFile();

		protected void OnTaskDone(SourceDestinationEventArgs.FLRStatus status, string message, string source, string destination, Exception ex)
		{
			Logger.Get().WriteDebug("Task done: " + TaskID);
			// The callback hears the result first. The pool event then lowers the running count
			// and lets the pool start the next queued item.
			Callback.TaskDone(TaskID, "File", status, message, source, destination, ex);
			if (TaskDone != null) { TaskDone(this, new EventArgs()); }
		}

		protected void OnTaskCancelled()
		{
			Logger.Get().WriteDebug("Task Cancelled: " + TaskID);
			// Only the pool hears of a cancellation. The callback's TaskDone is not called from
			// here, so no final status is reported for the item.
			if (TaskCancelled != null) { TaskCancelled(this, new EventArgs()); }
		}

		/// <summary>
		/// Checks the callback's cancel flag. When it is set, this frees the pool slot through
		/// OnTaskCancelled and ends the worker with Thread.Abort.
		/// </summary>
		protected void DoCancelIfNecessary()
		{
			if (Callback.TaskIsCancelled())
			{
				OnTaskCancelled();
				System.Threading.Thread.CurrentThread.Abort();
			}
		}

		#region Neccessary for FLRThreadPool
		/// <summary>
		/// Called by FLRThreadPool on a pool thread. It runs the subclass's RestoreFile
		/// synchronously.
		/// </summary>
		public void Execute() { RestoreFile(); }
		public event EventHandler TaskDone;
		public event EventHandler TaskCancelled;
		#endregion Neccessary for FLRThreadPool

		#region Attach Events

		/// <summary>
		/// Forwards the five progress events to the target through the Progressable helpers.
		/// DetachHandlers undoes the same five, but it is reachable only through an IProgressable
		/// reference.
		/// </summary>
		public void AttachHandlers(IProgressable target)
		{
			Progressable.AttachTaskAborted(this.TaskAborted, target);
			Progressable.AttachTaskCompleted(this.TaskCompleted, target);
			Progressable.AttachTaskExecuting(this.TaskExecuting, target);
			Progressable.AttachTaskFailed(this.TaskFailed, target);
			Progressable.AttachTaskProgressChanged(this.TaskProgressChanged, target);
		}
		void IProgressable.DetachHandlers(IProgressable target)
		{
			Progressable.DetachTaskAborted(this.TaskAborted, target);
			Progressable.DetachTaskCompleted(this.TaskCompleted, target);
			Progressable.DetachTaskExecuting(this.TaskExecuting, target);
			Progressable.DetachTaskFailed(this.TaskFailed, target);
			Progressable.DetachTaskProgressChanged(this.TaskProgressChanged, target);
		}

		/// <summary>
		/// Occurs when task execution is about to begin.
		/// </summary>
		public event EventHandler<TaskExecutingEventArgs> TaskExecuting;

		/// <summary>
		/// Occurs when the task has reported a progress change.
		/// </summary>
		public event EventHandler<TaskProgressChangedEventArgs> TaskProgressChanged;

		/// <summary>
		/// Occurs when the progressable object has completed successfully.
		/// </summary>
		public event EventHandler<TaskEventArgs> TaskCompleted;

		/// <summary>
		/// Occurs when execution of the task is aborted.
		/// </summary>
		public event EventHandler<TaskEventArgs> TaskAborted;

		/// <summary>
		/// Occurs when the progressable object has failed.
		/// </summary>
		public event EventHandler<TaskFailedEventArgs> TaskFailed;

		#endregion Attach Events
	}
}
