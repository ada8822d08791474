/*
 * Restores one folder as an FLRThreadPool work item. It creates the destination directory if
 * needed, reports the folder's whole progress share at once and optionally copies the directory
 * ACL. It then reports Success, Warning or Fail through the callback. It repeats the base class's
 * cancel and done logic rather than deriving from FileRestorerBase, and it does not wait for a
 * parent task.
 */
using System;

using Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport;

using Zalvitec.Logging;
using System.Security.AccessControl;

namespace Zalvitec.ixleVan.FileLevelRestore
{
	public class FolderRestorer : IFLRThreadPoolItem
	{
		public IFLRCallback Callback { get; private set; }
		public bool CopyACL { get; private set; }
		public string SourcePath { get; private set; }
		public string DestinationPath { get; private set; }
		public decimal PercentAllocated { get; private set; }
		public Guid TaskID { get; private set; }
		public Guid ParentTaskID { get; private set; }

		public FolderRestorer(string sourcePath, string destinationPath, decimal percentAllocated, bool copyACL, IFLRCallback callback, Guid parentTaskID, Guid taskID, Guid restorerID)
		{
			SourcePath = sourcePath;
			DestinationPath = destinationPath;
			PercentAllocated = percentAllocated;
			CopyACL = copyACL;
			Callback = callback;
			ParentTaskID = parentTaskID;
			TaskID = taskID;
			RestorerID = restorerID;
		}

		/// <summary>
		/// There is no retry. Any exception raised while creating the directory or copying the ACL,
		/// other than a missing privilege, is logged and reported as Fail with its message.
		/// </summary>
		private void RestoreFolder()
		{
			DoCancelIfNecessary();

			Logger.Get().WriteDebug("Task: {0} (copy {1}) Starting ", TaskID, SourcePath.Length > 20 ? SourcePath.Substring(SourcePath.Length - 20) : SourcePath, ParentTaskID);

			try
			{
				if (!Directory.Exists(DestinationPath))
					Directory.CreateDirectory(DestinationPath);

				// The full PercentAllocated is reported in one step once the directory exists,
				// before any ACL copy.
				Callback.ProgressUpdate(PercentAllocated, SourcePath, DestinationPath);

				SourceDestinationEventArgs.FLRStatus flrStatus = SourceDestinationEventArgs.FLRStatus.Success;
				string flrMessage = string.Empty;

				if (CopyACL)
				{
					try
					{
						FileUtility.CopyDirectoryACL(SourcePath, DestinationPath);
					}
					catch (PrivilegeNotHeldException pnhe)
					{
						// A missing privilege leaves the folder created but marks it as Warning.
						// The message prefix matches FileRestorer's.
						flrStatus = SourceDestinationEventArgs.FLRStatus.Warning;
						flrMessage = "Copying ACL: " + pnhe.Message;
					}
				}
				OnTaskDone(flrStatus, flrMessage, SourcePath, DestinationPath, null);
			}
			catch (Exception ex)
			{
				Logger.Get().WriteError("TaskID:" + TaskID + " Error when trying to copy destinationDir:" + DestinationPath);
				Logger.Get().WriteError(ex);
				OnTaskDone(SourceDestinationEventArgs.FLRStatus.Fail, ex.Message, SourcePath, DestinationPath, ex);
			}
		}

		/// <summary>
		/// Same as the base class version: it frees the pool slot, then aborts the worker thread.
		/// </summary>
		private void DoCancelIfNecessary()
		{
			if (Callback.TaskIsCancelled())
			{
				OnTaskCancelled();
				System.Threading.Thread.CurrentThread.Abort();
			}
		}

		protected void OnTaskDone(SourceDestinationEventArgs.FLRStatus status, string message, string source, string destination, Exception ex)
		{
			Logger.Get().WriteDebug("Task done: " + TaskID);
			// Reported with the source type "Folder", which distinguishes it from items that
			// report "File".
			Callback.TaskDone(TaskID, "Folder", status, message, source, destination, ex);
			if (TaskDone != null) { TaskDone(this, new EventArgs()); }
		}

		protected void OnTaskCancelled()
		{
			Logger.Get().WriteDebug("Task Cancelled: " + TaskID);
			if (TaskCancelled != null) { TaskCancelled(this, new EventArgs()); }
		}

		#region Neccessary for FLRThreadPool
		public void Execute() { RestoreFolder(); }
		public event EventHandler TaskDone;
		public event EventHandler TaskCancelled;
		#endregion Neccessary for FLRThreadPool

		/// <summary>
		/// Unlike the other properties, RestorerID has a public setter. FLRThreadPool reads it to
		/// index the item for CancelItems.
		/// </summary>
		public Guid RestorerID
		{
			get;
			set;
		}
	}
}
