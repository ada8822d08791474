/*
 * Defines what every My Jobs view offers its work item and presenter: the grid, the selected row,
 * detail pane control, error reporting, and layout save and restore through ISaveLayout.
 */
using System;
using Infragistics.Practices.CompositeUI.WinForms;
using Infragistics.Win.UltraWinToolbars;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.MyJobsModule.Presenters;
using Zalvitec.ixleVan.Client.MyJobsModule.UIItems;
using Zalvitec.ixleVan.Client.MyJobsModule.WorkItems;
using Zalvitec.ixleVan.Client.Common.EventArguments;
using Zalvitec.Windows.Forms.Controls;

namespace Zalvitec.ixleVan.Client.MyJobsModule.Interfaces
{
    public interface IMyJobsView:ISaveLayout
    {
        Grid UltraGrid { get; set; }
        MyJobsPresenterBase Presenter { get; set; }
        MyJobsWorkItemBase WorkItem { get; set; }
        UltraToolbarsManagerWorkspace UltraToolbarsManagerWorkspace { get; }
        BindingListItemBase SelectedRow { get; }
        /// <summary>
        /// The work item uses this value as the view's key when adding it to a smart part
        /// collection and when updating its pane info through the module controller.
        /// </summary>
        string Id { get; }
        bool IsDetailShown { get; }

        #region Methods
        void InitToolBarButtons();
        void Init();
        void ChangeMyJobView(object sender, MyJobsChangeViewEventArgs e);
        void HideDetail();
        void ShowDetail();        
        void ErrorRaised(Exception e);
        #endregion
    }
}
