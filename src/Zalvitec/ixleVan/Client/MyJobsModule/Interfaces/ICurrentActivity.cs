/*
 * Defines the contract for the current-jobs view, adding filtering, first-row selection, filter
 * and log refresh, and a before-select grid event to the shared view contract.
 */
using System;
using Infragistics.Win.UltraWinToolbars;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.UserControls;
using Zalvitec.ixleVan.Client.MyJobsModule.Components;
using Zalvitec.ixleVan.Client.MyJobsModule.UIItems;
using Zalvitec.ixleVan.Client.MyJobsModule.EventAgrs;
using Zalvitec.ixleVan.Facade;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Client.MyJobsModule.Interfaces
{
    public interface ICurrentActivity: IMyJobsView
    {
        /// <summary>
        /// The activity type comes from the common UI items namespace, not from this module's own
        /// UI items.
        /// </summary>
        void ApplyFilter(JobBindingList<CurrentJobListItem> itemList, Zalvitec.ixleVan.Client.Common.UIItems.ActivityTypes activityType);
        void SelectFirstRow(bool expandDetail);
        void RefreshFilters();
        void RefreshLog();
        event EventHandler<BeforeGridSelectChangeEventArg> OnBeforeGridSelect;
    }
}
