/*
 * Restore work item for a file represented by an NvsdFileNode. It waits for its parent task the
 * same way FileRestorer does. It then asks the node to restore itself to DestinationPath, with up
 * to three attempts, and reports Success or Fail through OnTaskDone. Unlike FileRestorer, it
 * reports no incremental progress and copies no ACL, so its message stays empty.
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
	public class FileRestorerNvsd : FileRestorerBase
	{
		private NvsdFileNode _nvsdFileNode;

		public FileRestorerNvsd(NvsdFileNode nvsdFileNode, string destinationPath, decimal percentAllocated, IFLRCallback callback, Guid parentTaskID, Guid taskID, Guid restorerID)
			: base(destinationPath, percentAllocated, callback, parentTaskID, taskID, restorerID)
		{
			_nvsdFileNode = nvsdFileNode;
		}

		protected override void RestoreFile()
		{
			DoCancelIfNecessary();

			Logger.Get().WriteDebug("Task: {0} (copy {1}) Starting ", 
				TaskID, _nvsdFileNode.Path.Length > 20 ? _nvsdFileNode.Path.Substring(_nvsdFileNode.Path.Length - 20) : _nvsdFileNode.Path, ParentTaskID);

			int x = 0;

			// Same wait as FileRestorer: 100 ms polls. On the twelfth poll the item frees its
			// slot, requeues itself at the back and aborts its thread.
			while (!Callback.IsTaskDone(ParentTaskID))
			{
				Logger.Get().WriteDebug("Task: {0} (copy {1}) waiting for parentTask {2} ",
					TaskID, _nvsdFileNode.Path.Length > 20 ? _nvsdFileNode.Path.Substring(_nvsdFileNode.Path.Length - 20) : _nvsdFileNode.Path, ParentTaskID);

				if (x > 10)
				{
					Logger.Get().WriteError("Task {0} move to end, Parent Task {1}", TaskID, ParentTaskID);
					System.Threading.Thread.Sleep(1000);
					DoCancelIfNecessary();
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

			SourceDestinationEventArgs.FLRStatus flrStatus = SourceDestinationEventArgs.FLRStatus.Success;
			string flrMessage = string.Empty;
			Exception exception = null;

			bool copyOK = false;

			int tries = 0;

			while (!copyOK && tries < 3)
			{
				try
				{
					// The node performs the write itself. Each thrown exception counts as a failed
					// attempt, and the last one is reported if all three fail.
					_nvsdFileNode.Restore(DestinationPath);
					copyOK = true;
					
				}
				catch (Exception ex)
				{
					Failures++;
					tries++;
					copyOK = false;
					exception = ex;
					System.Threading.Thread.Sleep(100);
				}
			}

			if (!copyOK) flrStatus = SourceDestinationEventArgs.FLRStatus.Fail;
			// The node's Path is reported as the source.
			OnTaskDone(flrStatus, flrMessage, _nvsdFileNode.Path, DestinationPath, exception);
		}
	}
}
