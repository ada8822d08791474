/*
 * Implements the restore view interface without any window. It keeps the destination and item list
 * handed to it and returns them unchanged from its getters. Every other display call returns
 * without doing anything. The presenter given to the constructor is kept in a field, but no member
 * here calls it, so nothing flows back from this view to the presenter.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Zalvitec.ixleVan.Client.FileLevelRestoreModule.Interfaces;
using Zalvitec.ixleVan.Client.FileLevelRestoreModule.Presenters;
using Zalvitec.ixleVan.Client.FileLevelRestoreModule.UI_Items;
using Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport;
using Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport.NVSD;
using static Zalvitec.Windows.Forms.Controls.SpecializedTree.FSTreeView;
using FileSystemInfo = System.IO.FileSystemInfo;

namespace Zalvitec.ixleVan.Client.FileLevelRestoreModule.Test
{
    /// <summary>
    /// Class for the FLRR view
    /// </summary>
    public class FLRTestRestoreView : IFLRRestoreView
    {

        #region Private Members

        /// <summary>
        /// Last value passed to SetSelectedDestination. It is null until that call, or after a call
        /// with null, and GetSelectedDestination returns it as is.
        /// </summary>
        private FileSystemInfo _selectedDestination;
        /// <summary>
        /// Holds the same ArrayList reference passed to SetSelectedItems, so changes the caller
        /// later makes to that list show up in GetSelectedItems.
        /// </summary>
        private ArrayList _selectedItems;
        private FLRFileSelectorPresenter _presenter;

        #endregion

        #region Constructor

        /// <summary>
        /// Initialize a new instance of the <see cref="FLRTestRestoreView"/> class
        /// </summary>
        public FLRTestRestoreView(FLRFileSelectorPresenter presenter)
        {
            // Kept for the life of the view. No member of this class reads it.
            _presenter = presenter;
        }

        #endregion

        #region Public Methods

        public void SetSelectedDestination(FileSystemInfo fileInfo)
        {
            _selectedDestination = fileInfo;
        }

        public void SetSelectedItems(ArrayList items)
        {
            _selectedItems = items;
        }

        public void Restore()
        {
        }

        public void SetTitle(string text)
        {
        }

        public void FillVMDKList(IEnumerable<VmdkListItem> vmdkList)
        {
        }

        public void SetFLRTree(string mountPath, string startPath)
        {
        }

        public void SetFLRTree(NvsdVmNode rootNode)
        {
        }

        public void RefreshFLRTree(string newCaption, bool mountFailed)
        {
        }

        public void SetRestoreEnable(bool setToEnable)
        {
        }

        public void SetRestoreTaskList(System.ComponentModel.BindingList<FLRRestoreTask> list)
        {
        }

        public FileSystemInfo GetSelectedDestination()
        {
            return _selectedDestination;
        }

        public ArrayList GetSelectedItems()
        {
            return _selectedItems;
        }

        /// <summary>
        /// Returns true for any count, zero included, so a caller never gets a refusal from this
        /// view.
        /// </summary>
        public bool ShouldCancelRunningTask(int runningTasksCount)
        {
            return true;
        }

        public void ShowTaskCleanUp()
        {
        }

        public void UpdateTaskCleanUp()
        {
        }

        public void CloseTaskCleanUp()
        {
        }

        public void ShowInExplorer(string path)
        {
        }

        public void ShowFLRReport()
        {
        }

        #endregion

        #region IFLRRestoreView Members


        public void Wait()
        {
        }

        public void Ready()
        {
        }

        public void ShowPathAccessDeniedException(PathAccessDeniedException exception)
        {
        }

        public void RefreshRestoreTasks()
        {
        }

        public void ExpandNodes()
        {
            
        }

        #endregion
    }
}
