/*
 * Restores one file by copying it from SourcePath to DestinationPath on a pool thread, as an
 * FLRThreadPool work item. It first polls the callback until the parent task reports done. It then
 * copies with up to three attempts, optionally copies the ACL, and reports the outcome through
 * OnTaskDone. Progress goes out in increments scaled by PercentAllocated, and cancellation is
 * checked at each stage.
 */
using System;

using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Logging;
using Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport;
using Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport.NVSD;

using System.Security.AccessControl;

namespace Zalvitec.ixleVan.FileLevelRestore
{
	public class FileRestorer : FileRestorerBase
	{
		/// <summary>
		/// Last percent reported by the copy, so each callback sends only the increase since the
		/// previous one.
		/// </summary>
		private decimal _lastPercentComplete;

		public bool CopyACL { get; private set; }
		public string SourcePath { get; private set; }

		public FileRestorer(string sourcePath, string destinationPath, decimal percentAllocated, bool copyACL, IFLRCallback callback, Guid parentTaskID, Guid taskID, Guid restorerID) : base(destinationPath, percentAllocated, callback, parentTaskID, taskID, restorerID)
		{
			SourcePath = sourcePath;
			CopyACL = copyACL;
		}

		protected override void RestoreFile()
		{
			DoCancelIfNecessary();

			Logger.Get().WriteDebug("Task: {0} (copy {1}) Starting ", TaskID, SourcePath.Length > 20 ? SourcePath.Substring(SourcePath.Length - 20) : SourcePath, ParentTaskID);

			int x = 0;

			// Polls every 100 ms until the parent task is done. x is tested before it is
			// incremented, so the twelfth pass sees x = 11 after about 1.1 s of waiting and gives
			// up its slot.
			while (!Callback.IsTaskDone(ParentTaskID))
			{
				Logger.Get().WriteDebug("Task: {0} (copy {1}) waiting for parentTask {2} ", TaskID, SourcePath.Length > 20 ? SourcePath.Substring(SourcePath.Length - 20) : SourcePath, ParentTaskID);

				if (x > 10)
				{
					Logger.Get().WriteError("Task {0} move to end, Parent Task {1}", TaskID, ParentTaskID);
					System.Threading.Thread.Sleep(1000);
					DoCancelIfNecessary();
					// Raising TaskCancelled makes the pool lower its running count and unsubscribe
					// this item. The same object is then queued again at the back, and the thread
					// is aborted so this run goes no further.
					OnTaskCancelled();
					FLRThreadPool.QueueItem(this); // put it on the end of the queue
					System.Threading.Thread.CurrentThread.Abort();
				}
				x++;
				WaitForParents++;
				DoCancelIfNecessary();
				System.Threading.Thread.Sleep(100);
			}

			DoCancelIfNecessary();

			ProgressableFileCopy pfc = new ProgressableFileCopy(SourcePath, DestinationPath, ProgressableFileCopyCallback);
			SourceDestinationEventArgs.FLRStatus flrStatus = SourceDestinationEventArgs.FLRStatus.Success;
			string flrMessage = string.Empty;
			Exception exception = null;
			bool copyOK = false;

			int tries = 0;

			// Up to three attempts, 100 ms apart. The exception variable holds the most recent
			// caught failure and is passed to OnTaskDone.
			while (!copyOK && tries < 3)
			{
				try
				{
					pfc.Start();
					copyOK = true;
				}
				catch (Exception ex)
				{
					// Failures is static, so it counts failed attempts across every restorer
					// instance, not per file.
					Failures++;
					tries++;
					copyOK = false;
					exception = ex;
					System.Threading.Thread.Sleep(100);
				}
			}

			if (copyOK)
			{
				if (CopyACL)
				{
					try
					{
						FileUtility.CopyFileACL(SourcePath, DestinationPath);
					}
					catch (PrivilegeNotHeldException pnhe)
					{
						flrStatus = SourceDestinationEventArgs.FLRStatus.Warning;
						flrMessage = "Copying ACL: " + pnhe.Message;
					}
					catch (Exception ex)
					{
						Logger.Get().WriteError("FR restore file exception: {0}", ex.Message);
						Logger.Get().WriteError(ex);
						exception = ex;
					}
				}
			}

			if (!copyOK) flrStatus = SourceDestinationEventArgs.FLRStatus.Fail;
			OnTaskDone(flrStatus, flrMessage, SourcePath, DestinationPath, exception);
		}

		protected ProgressableFileCopy.CallbackAction ProgressableFileCopyCallback(string source, string destination, decimal percentCompleted)
		{
			// Sends the increase scaled to this file's share. For example, with PercentAllocated 2
			// and progress moving from 40 to 65, it sends (65 - 40) / 100 * 2 = 0.5.
			Callback.ProgressUpdate((percentCompleted - _lastPercentComplete) / 100m * PercentAllocated, SourcePath, DestinationPath);

			_lastPercentComplete = percentCompleted;

			DoCancelIfNecessary();

			return ProgressableFileCopy.CallbackAction.Continue;
		}
	}
}
