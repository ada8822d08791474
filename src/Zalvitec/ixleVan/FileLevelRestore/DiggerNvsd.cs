/*
 * Performs the same tree walk as Digger, but over NVSD node objects instead of path strings. Files
 * and child directories come from the source node, child diggers get NvsdDirectoryNode nodes, and
 * files go to FileRestorerNvsd. ACLs are never copied, because the folder restorer always gets
 * false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport;
using Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport.NVSD;
using Path = System.IO.Path;

namespace Zalvitec.ixleVan.FileLevelRestore
{
    public class DiggerNvsd : DiggerBase
    {
        private PathAllocationNvsd _pathAllocation;
        /// <summary>
        /// A separate static lock from Digger's, shared by all DiggerNvsd instances for updates of
        /// the callback's drill-down counters.
        /// </summary>
        private static readonly object _countLock = new object();

        public DiggerNvsd(IFLRCallback callback, Guid restorerID, PathAllocationNvsd pathAllocation)
            : base(callback, restorerID)
        {
            _pathAllocation = pathAllocation;
            TaskID = _pathAllocation.TaskID;
        }

        protected override void Dig()
        {
            if (!_pathAllocation.PathIsFile)
            {
                List<FSNode> files = _pathAllocation.SourceNode.GetFiles();
                List<FSNode> directories = _pathAllocation.SourceNode.GetChildDirectories();
                // The folder, each file and each directory get an equal share: 2 files and 2
                // directories under 50 give 1/5 * 50 = 10 each.
                decimal allocation = 1 / ((decimal)(1 + files.Count() + directories.Count())) * (_pathAllocation.Allocation);
                string destinationPath = string.Empty;
                // The destination folder is named by the node's Caption unless NewFileName
                // overrides it.
                if (string.IsNullOrEmpty(_pathAllocation.NewFileName))
                    destinationPath = destinationPath = Path.Combine(_pathAllocation.DestinationPath, _pathAllocation.SourceNode.Caption);
                else
                    destinationPath = destinationPath = Path.Combine(_pathAllocation.DestinationPath, _pathAllocation.NewFileName);

                Callback.HandleTask(_pathAllocation.TaskID);

                FolderRestorer folder = new FolderRestorer(_pathAllocation.SourceNode.Path, destinationPath, allocation,
                    false, Callback, _pathAllocation.ParentTaskID, _pathAllocation.TaskID, RestorerID);

                FLRThreadPool.QueueItem(folder);

                foreach (FSNode directory in directories)
                {
                    DoCancelIfNecessary();
                    // Counted before queueing, so the callback's drill-down totals cannot match
                    // while this child is pending.
                    lock (_countLock) { Callback.DrillDownTaskCount += 1; }
                    FSNode dir = directory;
                    PathAllocationNvsd pa = new PathAllocationNvsd
                        {
                            SourceNode = dir as NvsdDirectoryNode,
                            DestinationPath = destinationPath,
                            Allocation = allocation,
                            ParentTaskID = _pathAllocation.TaskID,
                            PathIsFile = false,
                            TaskID = Guid.NewGuid()
                        };

                    FLRThreadPool.QueueItem(new DiggerNvsd(Callback, RestorerID, pa));
                }

                foreach (FSNode file in files)
                {
                    DoCancelIfNecessary();
                    Guid taskId = Guid.NewGuid();
                    Callback.HandleTask(taskId);
                    // Each file's target is its Caption under this folder's destination; its fresh
                    // task ID was registered just before, with this folder's task as parent.
                    FileRestorerNvsd fr = new FileRestorerNvsd(file as NvsdFileNode,
                        Path.Combine(destinationPath, file.Caption),
                        allocation, Callback, _pathAllocation.TaskID, taskId, RestorerID);

                    FLRThreadPool.QueueItem(fr);
                }
            }

            // Always reached after the branch, so a file allocation also counts as a finished
            // digger.
            lock (_countLock) { Callback.DrillDownTaskDoneCount += 1; }
            OnTaskDone(SourceDestinationEventArgs.FLRStatus.Success, string.Empty, _pathAllocation.SourceNode.Path, _pathAllocation.DestinationPath, null);
        }
    }
}
