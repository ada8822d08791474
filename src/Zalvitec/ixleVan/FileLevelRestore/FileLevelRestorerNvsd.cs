/*
 * Starts a restore from one NVSD node. A file node becomes a single FileRestorerNvsd with the full
 * allocation of 100, and a directory node becomes the root DiggerNvsd that walks the tree. ACLs
 * are never copied.
 */
using System;
using Zalvitec.Logging;
using Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport;
using Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport.NVSD;
using Path = System.IO.Path;
using System.Collections.Generic;

namespace Zalvitec.ixleVan.FileLevelRestore
{
    public class FileLevelRestorerNvsd : FileLevelRestorerBase
    {
        private readonly NvsdNode _nvsdNode;

        public FileLevelRestorerNvsd(NvsdNode nvsdNode, string destinationPath, string newFileName)
            : base(nvsdNode.Path, destinationPath, newFileName, false)
        {
            _nvsdNode = nvsdNode;
        }


        public override void Start()
        {
            // Start Time used in calculations
            StartTime = DateTime.Now;

            // Create Task
            Task = new FileRestoreTask(this);                        
            // TaskList is created here, so Start must run before any task is registered or
            // reported done.
            TaskList = new Dictionary<Guid, bool> { };

            if (_nvsdNode as NvsdFileNode != null)
            {
                // Registered directly rather than through HandleTask, so no cancellation check
                // applies; its Guid.Empty parent is never in TaskList.
                Guid taskId = Guid.NewGuid();
                TaskList.Add(taskId, false);
                ++TaskCount;
                FileRestorerNvsd fileRestorer = new FileRestorerNvsd(_nvsdNode as NvsdFileNode, 
                                                                 Path.Combine(DestinationPath, NewFileName),
                                                                 100, this, Guid.Empty, taskId, RestorerID);
                FLRThreadPool.QueueItem(fileRestorer);
            }
            else
            {
                // The root digger is counted before queueing; its own DrillDownTaskDoneCount
                // increment at the end of Dig balances this.
                ++DrillDownTaskCount;
                DiggerNvsd digger = new DiggerNvsd(this, RestorerID, new PathAllocationNvsd
                    {
                        SourceNode = _nvsdNode as NvsdDirectoryNode,
                        DestinationPath = DestinationPath,
                        NewFileName = NewFileName,
                        Allocation = 100,
                        ParentTaskID = Guid.Empty,
                        TaskID = Guid.NewGuid(),
                    });

                FLRThreadPool.QueueItem(digger);
            }
        }
    }
}
