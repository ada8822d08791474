/*
 * Runs the wizard page where source and target virtual appliances are chosen for a report.
 * InitializeView fills both lists from the appliance provider. UpdateVAView writes the user's
 * choices back into the input filters of the ReportDTO held by the work item, where the other
 * wizard pages see them. ValidateData reports the selection state back to the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.CompositeUI;
using Zalvitec.ixleVan.Client.ReportWizardModule.Common.Interfaces;
using Zalvitec.ixleVan.Client.ReportWizardModule.Common.Items;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Reports.Implementations;
using Zalvitec.ixleVan.Client.ReportWizardModule.Common.Constants;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Client.ReportWizardModule.Common.Presenters
{
    public class VAPicker_Presenter : wizardPagePresenter
    {
        
        [ServiceDependency]
        public IVirtualApplianceProvider VAProvider { get; set; }

        [Microsoft.Practices.ObjectBuilder.InjectionConstructor]
        public VAPicker_Presenter([ServiceDependency] WorkItem workItem)
            : base(workItem)
        {
            //to reference this object in any clients using the work item
            _workItem.Items.Add(this);
        }

        /// <summary>
        /// Uses an as-cast, so a view that does not implement IVAPicker yields null, and the first
        /// call through it throws NullReferenceException.
        /// </summary>
        internal IVAPicker View
        {
            get { return (_view as IVAPicker); }
            set
            {
                _view = value;
            }
        }

        public void InitializeView()
        {
            ReportDTO report = (_workItem as ReportWizardCommonWorkItem).ReportDTO;
            // The source and target lists come from two separate provider calls, so each reflects
            // the appliances returned by its own call.
            View.SetData(this.GetSourceVAs(report), this.GetTargetVAs(report));
        }


        /// <summary>
        /// Both filters are dropped first and added back only when the view reports at least one
        /// selected name. Clearing every selection therefore leaves no entry for that key.
        /// Selecting ["va1","va2"] as sources stores an "in"/"and" filter over those two names.
        /// </summary>
        internal void UpdateVAView()
        {
            ReportDTO report = (_workItem as ReportWizardCommonWorkItem).ReportDTO;

            if( report.InputFilters.ContainsKey(FilterNames.FILTER_REPLICATION_TASK_SOURCE_VA_NAME))
            {
                 report.InputFilters.Remove(FilterNames.FILTER_REPLICATION_TASK_SOURCE_VA_NAME);
            }

            List<string> reportSourceVANames = this.View.GetSelectedSourceVANames();
            if( reportSourceVANames.Count >= 1)
            {
                report.InputFilters[FilterNames.FILTER_REPLICATION_TASK_SOURCE_VA_NAME] = 
                    new InputFilter
                    { 
                        Condition = "in", JoinBy = "and", Value = reportSourceVANames
                    
                    };
            }
            

            if (report.InputFilters.ContainsKey(FilterNames.FILTER_REPLICATION_TASK_TARGET_VA_NAME))
            {
                report.InputFilters.Remove(FilterNames.FILTER_REPLICATION_TASK_TARGET_VA_NAME);
            }

            List<string> reportTargetVANames = this.View.GetSelectedTargetVANames();
            if (reportTargetVANames.Count >= 1)
            {
                report.InputFilters[FilterNames.FILTER_REPLICATION_TASK_TARGET_VA_NAME] =
                    new InputFilter
                    {
                        Condition = "in",
                        JoinBy = "and",
                        Value = reportTargetVANames

                    };
            }
        }

        /// <summary>
        /// True only for ReportType.ReplicationJobTask; ReplicationJobTaskDetails and every other
        /// type return false.
        /// </summary>
        internal bool IsReplicationJobTask()
        {
            ReportDTO report = (_workItem as ReportWizardCommonWorkItem).ReportDTO;

            return (report.Type == ReportType.ReplicationJobTask);
        }

        /// <summary>
        /// Builds one row per appliance in provider order from true and the appliance name, so
        /// duplicate names give duplicate rows.
        /// </summary>
        public List<VASourcePickerRow> GetSourceVAs(ReportDTO reportDTO)
        {
            List<VASourcePickerRow> result
                = new List<VASourcePickerRow>();
            IList<VirtualApplianceDTO> virtualAppliances = VAProvider.GetAllVirtualAppliance();

            //build a dataset from the virtual appliance names
            foreach (VirtualApplianceDTO virtualApplianceDTO in virtualAppliances)
            {
                VASourcePickerRow vaRow
                    = new VASourcePickerRow(true, virtualApplianceDTO.Name);

                result.Add(vaRow);
            }

            return result;
        }

        /// <summary>
        /// Builds the target-side row type the same way, from its own provider call.
        /// </summary>
        public List<VATargetPickerRow> GetTargetVAs(ReportDTO reportDTO)
        {
            List<VATargetPickerRow> result
                = new List<VATargetPickerRow>();
            IList<VirtualApplianceDTO> virtualAppliances = VAProvider.GetAllVirtualAppliance();

            //build a dataset from the virtual appliance names
            foreach (VirtualApplianceDTO virtualApplianceDTO in virtualAppliances)
            {
                VATargetPickerRow vaRow
                    = new VATargetPickerRow(true, virtualApplianceDTO.Name);

                result.Add(vaRow);
            }

            return result;
        }

        /// <summary>
        /// Reads both selections from the view, then calls exactly one of InvalidSettings or
        /// ValidSettings, returning right after InvalidSettings.
        /// </summary>
        internal void ValidateData()
        {
            List<VASourcePickerRow> selectedSourceVA = this.View.GetSelectedSourceVAs();
            List<VATargetPickerRow> selectedTargetVA = this.View.GetSelectedTargetVAs();

            if ((selectedSourceVA.Count < 0)||(selectedTargetVA.Count < 0))
            {
                this.View.InvalidSettings();
                return;
            }

            this.View.ValidSettings();
        }
    }
}
