/*
 * Expands one source folder into restore work on the thread pool, one directory level per digger.
 * It registers and queues a folder restorer for the folder itself, queues a new Digger for each
 * child directory, and registers and queues a file restorer for each file. Each of these gets an
 * equal share of this digger's Allocation. The callback's drill-down counters track how many
 * diggers exist and how many have finished: a child is counted before it is queued, and each
 * digger raises the done count at the end of Dig.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport;

namespace Zalvitec.ixleVan.FileLevelRestore
{
    public class Digger : DiggerBase
    {
        /// <summary>
        /// Describes the folder to expand, where its copy goes, its share of progress and its task
        /// IDs; TaskID is copied from it in the constructor.
        /// </summary>
        private PathAllocation _pathAllocation;
        /// <summary>
        /// Static, so every Digger in the process serializes its updates of the callback's
        /// drill-down counters through this one lock.
        /// </summary>
        private static readonly object _counterLock = new object();

        public Digger(IFLRCallback callback, Guid restorerID, PathAllocation pathAllocation) : base(callback, restorerID)
        {
            _pathAllocation = pathAllocation;
            TaskID = _pathAllocation.TaskID;
        }

        protected override void Dig()
        {
            if (!_pathAllocation.PathIsFile)
            {
                string[] Files = GetFiles(_pathAllocation.SourcePath);
                string[] Directories = GetChildDirectories(_pathAllocation.SourcePath);
                
                // The folder itself, each file and each child directory get an equal share: 3
                // files and 1 directory under an allocation of 100 give 1/5 * 100 = 20 each.
                decimal allocation = 1 / ((decimal)(1 + Files.Count() + Directories.Count())) * (_pathAllocation.Allocation);
                string destinationPath = string.Empty;
                // With no NewFileName the folder keeps its own name under DestinationPath;
                // otherwise NewFileName renames it.
                if (string.IsNullOrEmpty(_pathAllocation.NewFileName))
                    destinationPath = destinationPath = Path.Combine(_pathAllocation.DestinationPath, Path.GetFileName(_pathAllocation.SourcePath));
                else
                    destinationPath = destinationPath = Path.Combine(_pathAllocation.DestinationPath, _pathAllocation.NewFileName);

                // The folder's own task is registered before its restorer is queued, so TaskCount
                // already includes it by the time that restorer can run.
                Callback.HandleTask(_pathAllocation.TaskID);

                FolderRestorer folder = new FolderRestorer(_pathAllocation.SourcePath, destinationPath, allocation,
                    _pathAllocation.CopyACL, Callback, _pathAllocation.ParentTaskID, _pathAllocation.TaskID, RestorerID);

                FLRThreadPool.QueueItem(folder);

                foreach (string directory in Directories)
                {
                    DoCancelIfNecessary();
                    // The child is counted before it is queued, so the callback cannot see equal
                    // drill-down counts while that child is still pending.
                    lock (_counterLock)
                    {
                        Callback.DrillDownTaskCount += 1;
                    }
                    string dir = directory;
                    PathAllocation pa = new PathAllocation
                        {
                            SourcePath = dir,
                            DestinationPath = destinationPath,
                            Allocation = allocation,
                            ParentTaskID = _pathAllocation.TaskID,
                            PathIsFile = false,
                            TaskID = Guid.NewGuid(),
                            CopyACL = _pathAllocation.CopyACL
                        };

                    // The child reads from the child directory and writes under this folder's
                    // destination, with this folder's task as its parent.
                    FLRThreadPool.QueueItem(new Digger(Callback, RestorerID, pa));
                }

                foreach (string file in Files)
                {
                    DoCancelIfNecessary();
                    // Each file gets a fresh task ID, registered before queueing, with this
                    // folder's task as parent.
                    Guid taskId = Guid.NewGuid();
                    Callback.HandleTask(taskId);
                    FileRestorer fr = new FileRestorer(file,
                        Path.Combine(destinationPath, Path.GetFileName(file)),
                        allocation, _pathAllocation.CopyACL, Callback, _pathAllocation.TaskID, taskId, RestorerID);

                    FLRThreadPool.QueueItem(fr);
                }
            }
            
            // Also reached when the allocation is a file, which then counts only as a finished
            // digger; the done count must rise so the callback's completion check can match the
            // drill-down total.
            lock (_counterLock)
            {
                Callback.DrillDownTaskDoneCount += 1;
            }
            OnTaskDone(SourceDestinationEventArgs.FLRStatus.Success, string.Empty, _pathAllocation.SourcePath, _pathAllocation.DestinationPath, null);
        }

        private static string[] GetChildDirectories(string sourceDirectoryPath)
        {
            List<string> paths = new List<string>();

            FSDirectoryNode dirNode = new FSDirectoryNode(sourceDirectoryPath);

            foreach (FSNode directory in dirNode.GetChildDirectories())
            {
                paths.Add(directory.Path);
            }
            return paths.ToArray();
        }

        private static string[] GetFiles(string sourceDirectoryPath)
        {
            List<string> paths = new List<string>();
            
            FSDirectoryNode dirNode = new FSDirectoryNode(sourceDirectoryPath);

            foreach (FSNode file in dirNode.GetFiles())
            {
                paths.Add(file.Path);
            }
            return paths.ToArray();
        }
    }
}
