/*
 * Backs the report filter page. The job, repository and inventory providers arrive by property
 * injection, and the report type is read from the ReportDTO on the shared
 * ReportWizardCommonWorkItem to decide how the IReportFilter view is set up. InitializeView loads
 * the repository list only for non-replication reports, then has the view adjust task status and
 * labels. Other methods show or hide the VM picker and VA picker pages and pass the inventory
 * provider's VC inventory through to callers.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Client.ReportWizardModule.Common.Constants;
using Zalvitec.ixleVan.Client.ReportWizardModule.Common.Interfaces;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;

namespace Zalvitec.ixleVan.Client.ReportWizardModule.Common.Presenters
{
    public class FilterViewPresenter : wizardPagePresenter
    {
        #region private fields
        internal IJobProvider _jobService;
        internal IRepositoryProvider _repositoryService;
        private IInventoryProvider _inventoryService;
        #endregion

        /// <summary>
        /// These are write-only injection points filled after the constructor runs, so none of the
        /// providers is available inside the constructor.
        /// </summary>
        [ServiceDependency]
        public IJobProvider JobService
        {
            set
            {
                this._jobService = value;
            }
        }

        [ServiceDependency]
        public IRepositoryProvider RepositoryService
        {
            set
            {
                this._repositoryService = value;
            }
        }

        [ServiceDependency]
        public IInventoryProvider InventoryService
        {
            set
            {
                this._inventoryService = value;
            }
        }

        [InjectionConstructor]
        public FilterViewPresenter([ServiceDependency] WorkItem workItem) : base(workItem)
        {
            _workItem.Items.Add(this);
        }

        #region public methods
        internal IReportFilter View
        {
            get
            {
                return ((IReportFilter)this._view);
            }
            set
            {
                this._view = value;
            }
        }

        /// <summary>
        /// Needs View and the repository provider set beforehand; a null repository list leaves the
        /// combo box untouched.
        /// </summary>
        public void InitializeView()
        {
            if (!IsReplicationJob())
            {
                List<RepositoryDTO> repositories = _repositoryService.GetAll();
                if(repositories!=null)
                {
                    View.SetRepositoryComboBox(repositories);
                }
            }
            View.ShowHideTaskStatus();
            View.SetupLabelsByJobType();
        }

        public void ToggleVmPickerScreen(bool show)
        {
           // Showing passes the number 2 here and 3 for the VA picker below; hiding takes only the
           // key.
           ReportWizardCommonWorkItem commonWorkItem = (ReportWizardCommonWorkItem)this._workItem;
           if (show)
           {
               commonWorkItem.ShowSmartPart(SmartPartNames.SET_REPORT_VMPICKER_VIEW, 2);
           }
           else
           {
               commonWorkItem.HideSmartPart(SmartPartNames.SET_REPORT_VMPICKER_VIEW);
           }
        }

        /// <summary>
        /// True for both ReplicationJob and ReplicationTask; every other report type counts as
        /// non-replication.
        /// </summary>
        internal bool IsReplicationJob()
        {
            ReportDTO reportDTO = ((ReportWizardCommonWorkItem)this._workItem).ReportDTO;
            return (reportDTO.Type == ReportType.ReplicationJob || reportDTO.Type == ReportType.ReplicationTask);
        }

        public void ShowVAPickerScreen(bool show)
        {
            ReportWizardCommonWorkItem commonWorkItem = (ReportWizardCommonWorkItem)this._workItem;
            if (show)
            {
                commonWorkItem.ShowSmartPart(SmartPartNames.SET_REPORT_VAPICKER_VIEW, 3);
            }
            else
            {
                commonWorkItem.HideSmartPart(SmartPartNames.SET_REPORT_VAPICKER_VIEW);
            }
        }

        /// <summary>
        /// True only for ReplicationJob: a ReplicationTask report gives false here but true from
        /// IsReplicationJob.
        /// </summary>
        internal bool IsReplicationJobTask()
        {
            ReportDTO reportDTO = ((ReportWizardCommonWorkItem)this._workItem).ReportDTO;
            return (reportDTO.Type == ReportType.ReplicationJob);
        }

        /// <summary>
        /// Returns whatever the inventory provider gives, without filtering.
        /// </summary>
        public IList<InventoryNodeDTO> GetVcInventory()
        {
            return _inventoryService.GetVCInventory();
        }
        #endregion
    }

}
