/*
 * Declares what a file-level restore view offers its controller: building or refreshing the browse
 * tree from a mount path or a root node, toggling restore, binding the task list, returning the
 * chosen destination and items, and showing, updating and closing a task clean-up display.
 */
using System.Collections;
using System.ComponentModel;
using Zalvitec.ixleVan.Client.FileLevelRestoreModule.UI_Items;
using Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport;
using Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport.NVSD;
using static Zalvitec.Windows.Forms.Controls.SpecializedTree.FSTreeView;
using FileSystemInfo = System.IO.FileSystemInfo;

namespace Zalvitec.ixleVan.Client.FileLevelRestoreModule.Interfaces
{
    public interface IFLRRestoreView
    {
        void SetTitle(string text);
        void SetFLRTree(string mountPath, string startingLocation);
        void SetFLRTree(NvsdVmNode rootNode);
        void RefreshFLRTree(string newCaption, bool mountFailed);
        void SetRestoreEnable(bool setToEnable);
        void SetRestoreTaskList(BindingList<FLRRestoreTask> list);
        FileSystemInfo GetSelectedDestination();
        ArrayList GetSelectedItems();
        /// <summary>
        /// Receives the number of running tasks; the returned bool is the view's answer on whether
        /// to cancel them.
        /// </summary>
        bool ShouldCancelRunningTask(int runningTasksCount);
        void ShowTaskCleanUp();
        void UpdateTaskCleanUp();
        void CloseTaskCleanUp();
        void ShowInExplorer(string path);
        void ShowFLRReport();
        void ShowPathAccessDeniedException(PathAccessDeniedException exception);
        void RefreshRestoreTasks();
        void ExpandNodes();
    }
}
