using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Client.JobModule.UIItems;
using Zalvitec.ixleVan.Client.JobModule.WorkItems;

namespace Zalvitec.ixleVan.Client.JobModule.Interfaces
{
    /// <summary>
    /// The job list view, as its presenter (JobTemplateListingPresenter) uses it.
    /// </summary>
    public interface IJobTemplateListingView
    {
        List<JobTemplateListingItem> GetSelectedJobListingItems();
        void RefreshData();
        void RefreshJobList();
        void SelectJobListingNode(Guid jobTemplateId);
        void SetContextMenuButtonEnable(JobListWorkItem.JobListAction button, bool enabled);
        void SetContextMenuButtonCaption(string caption);
        void SwitchEnableDisableContextMenuButton(bool enable);
    }
}
