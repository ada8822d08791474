/*
 * Defines the upcoming-jobs view, refreshed with template items plus calendar appointments, and
 * able to mark or unmark a template version as running.
 */
using System.ComponentModel;
using Infragistics.Win.UltraWinSchedule;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.UserControls;
using Zalvitec.ixleVan.Client.MyJobsModule.Components;
using Zalvitec.ixleVan.Client.MyJobsModule.UIItems;
using System;

namespace Zalvitec.ixleVan.Client.MyJobsModule.Interfaces
{
    public interface IUpcomingActivity: IMyJobsView
    {
        #region Methods
        void RefreshData(JobTemplateBindingList<UpcomingTemplateListItem> itemList, BindingList<Appointment> apptList);
        /// <summary>
        /// Paired with RemoveRunningJobIndicator; both identify the job by template version id.
        /// </summary>
        void ShowRunningJobbyId(Guid templateVersionId);
        void RemoveRunningJobIndicator(Guid templateVersionId);
        #endregion

        #region Properties
        JobSummaryView JobSummaryView { get; }
        #endregion

    }
}
