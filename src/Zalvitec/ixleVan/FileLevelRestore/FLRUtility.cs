/*
 * Holds the data and contracts for a file-level restore, and starts one. The allocation records
 * describe one unit of work: its source (a path or an NVSD node), destination, new name, share of
 * the progress and task ids. FileLevelRestorerThreaded.Start checks the source and queues one work
 * item on FLRThreadPool, then returns without waiting. The interfaces define how queued items
 * report back: cancellation checks, progress, task completion and drill-down counts.
 */
using System;
using System.Collections.Generic;
using Zalvitec.TaskFramework;
using System.Security.AccessControl;
using System.Security.Principal;
using Zalvitec.Logging;
using Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport;
using Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport.NVSD;
using Zalvitec.ixleVan.Localization;
using Zalvitec.Windows.Forms.Controls.SpecializedTree;

namespace Zalvitec.ixleVan.FileLevelRestore
{
  public abstract class PathAllocationBase
  {
    //     Zalvitec.ixleVan.FileLevelRestore.PathAllocation
    //     Zalvitec.ixleVan.FileLevelRestore.PathAllocationNvsd 
    public string DestinationPath { get; set; }
    public string NewFileName { get; set; }
    /// <summary>
    /// Share of overall progress given to this unit, out of 100; the root allocation created in
    /// Start gets the full 100.
    /// </summary>
    public decimal Allocation { get; set; }
    public Guid TaskID { get; set; }
    /// <summary>
    /// Guid.Empty marks a root unit that has no parent task.
    /// </summary>
    public Guid ParentTaskID { get; set; }
    public bool PathIsFile { get; set; }
  }

  public class PathAllocation : PathAllocationBase
  {
    public string SourcePath { get; set; }
    public bool CopyACL { get; set; }
  }

  public class PathAllocationNvsd : PathAllocationBase
  {
    public NvsdDirectoryNode SourceNode { get; set; }
  }



  public class FileLevelRestorerThreaded : FileLevelRestorerBase
  {
    public FileLevelRestorerThreaded(string sourcePath, string destinationPath, string newFileName, bool copyAcl) : base(sourcePath, destinationPath, newFileName, copyAcl) { }

    public override void Start()
    {
      StartTime = DateTime.Now;

      //create the progress reporter that we will use
      Task = new FileRestoreTask(this);

      // A new dictionary on each call drops any task ids recorded by an earlier Start; each value
      // starts false when its id is added.
      TaskList = new Dictionary<Guid, bool>();

      // Only a path that exists as a file takes the single-file branch; a folder or a missing path
      // goes to the Digger.
      if (PathIsAFile(SourcePath))
      {
        Guid taskID = Guid.NewGuid();
        // The id is recorded before the restorer is queued, so it is already in the list when the
        // pool runs the item.
        TaskList.Add(taskID, false);
        TaskCount += 1;
        // The file is copied to DestinationPath combined with NewFileName, with the full 100
        // allocation and no parent task.
        FileRestorer fileRestorer = new FileRestorer(
            SourcePath,
            Path.Combine(DestinationPath, NewFileName),
            100,
            CopyACL,
            this,
            Guid.Empty,
            taskID,
            RestorerID);
        FLRThreadPool.QueueItem(fileRestorer);
      }
      else //if link is not to a file assume it's a relative path
      {
        // The drill-down counter is incremented before the Digger is queued.
        DrillDownTaskCount += 1;

        //create our Digger with a full 100% allocation from the root
        Digger digger = new Digger(this, RestorerID, new PathAllocation { SourcePath = SourcePath, DestinationPath = DestinationPath, NewFileName = NewFileName, Allocation = 100, ParentTaskID = Guid.Empty, TaskID = Guid.NewGuid(), CopyACL = CopyACL });
        FLRThreadPool.QueueItem(digger);
      }
    }

    private static bool PathIsAFile(string path)
    {
      // Uses the tree-support File helper, not System.IO.
      return Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport.File.Exists(path);
    }
  }




  public interface IFLRCallback
  {
    bool TaskIsCancelled();

    void ProgressUpdate(decimal percentCompleted, string sourcePath, string destinationPath);

    void TaskDone(Guid taskID, string copyType, SourceDestinationEventArgs.FLRStatus status, string message, string source, string destination, Exception ex);

    bool IsTaskDone(Guid taskID);

    int DrillDownTaskCount { get; set; }
    int DrillDownTaskDoneCount { get; set; }

    void HandleTask(Guid taskID);
  }

  public interface IFLRThreadPoolItem
  {
    void Execute();

    event EventHandler TaskDone;
    event EventHandler TaskCancelled;

    IFLRCallback Callback { get; }
    Guid RestorerID { get; }

    Guid TaskID { get; }
  }

  public interface IFileLevelRestorer : IProgressable
  {
    Guid RestorerID { get; }
    string SourcePath { get; set; }
    string DestinationPath { get; set; }
    string NewFileName { get; set; }
    void RequestCancel();
    bool Cancelled { get; }
    bool CopyACL { get; set; }
    void Start();
    event EventHandler<SourceDestinationEventArgs> CopyComplete;


  }
}
