/*
 * Defines the recent-jobs view, which reloads its grid along with the nodes to expand and the row
 * to select, and reports its grid state, template and date range.
 */
using System;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.MyJobsModule.Components;
using Zalvitec.ixleVan.Client.MyJobsModule.Presenters;
using Zalvitec.ixleVan.Client.MyJobsModule.UIItems;

namespace Zalvitec.ixleVan.Client.MyJobsModule.Interfaces
{
    public interface IRecentActivity:IMyJobsView
    {
        void RefreshData(JobBindingList<RecentJobListItem> itemList, int[] nodesToExpand, int selected);
        string DetailHeader { get; set; }
        void SortGridForNewlyFinishedJobs();
        Guid GetSelectedTemplateId();
        int GetDateRangeToDisplay();
        /// <summary>
        /// Returns an int array and sets selected through ref, in the shapes RefreshData takes back
        /// as nodesToExpand and selected.
        /// </summary>
        int[] GetGridState(ref int selected);
        void SetExpandedNodes(int[] nodesToExpand);
    }
}
