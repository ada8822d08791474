/*
 * Shows the report wizard's summary page. It reads the shared ReportDTO from the work item and
 * narrows its VM-name and PM-name input filters to names that match task VMs from the job
 * provider. It then passes the report to the view. GetVms supplies those candidate rows, limited
 * to one host when the host-name filter is set. The rewritten filters stay on the shared report,
 * so later wizard steps see the narrowed lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.CompositeUI;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.ReportInterfaces;
using Zalvitec.ixleVan.Client.ReportWizardModule.Common.Interfaces;
using Zalvitec.ixleVan.Client.ReportWizardModule.Common.Items;
using Zalvitec.ixleVan.Reports.Implementations;
using Zalvitec.ixleVan.Client.ReportWizardModule.Common.Constants;
using System.Globalization;

namespace Zalvitec.ixleVan.Client.ReportWizardModule.Common.Presenters
{
    public class SummaryPresenter : wizardPagePresenter
    {
        [ServiceDependency]
        public IJobProvider JobService
        {
            set { _jobService = value; }
        }

        internal ISummaryView View
        {
            get { return (ISummaryView)_view; }
            set
            {
                _view = value;
            }
        }
        IJobProvider _jobService;

        /// <summary>
        /// Needs the work item to be a ReportWizardCommonWorkItem; any other type makes the as-cast
        /// yield null, and reading ReportDTO then throws NullReferenceException.
        /// </summary>
        private ReportDTO Report
        {
            get { return (_workItem as ReportWizardCommonWorkItem).ReportDTO; }
        }

        [Microsoft.Practices.ObjectBuilder.InjectionConstructor]
        public SummaryPresenter([ServiceDependency] WorkItem workItem)
            : base(workItem)
        {
            //to reference this object in any clients using the work item
            _workItem.Items.Add(this);
        }

        public static void InitializeView()
        {

        }

        /// <summary>
        /// Each filter value must be a List&lt;string&gt;, or the cast throws. Only names that also
        /// appear as a VMName in GetVms' rows are kept, in the order of those rows; e.g. filter
        /// ["a","x"] with rows a and b becomes ["a"]. If no name matches, the original entry is
        /// left unchanged rather than emptied.
        /// </summary>
        public void PopulateInformation()
        {
            ReportDTO report = (_workItem as ReportWizardCommonWorkItem).ReportDTO;

            Dictionary<string, IInputFilter> originalInputFilters = report.InputFilters;

            List<VMPickerRow> vms = GetVms(report);
            List<string> vmNames = new List<string>();

            if (report.InputFilters.ContainsKey(Constants.FilterNames.FILTER_VM_NAME))
            {
                List<string> names = (List<string>)report.InputFilters[Constants.FilterNames.FILTER_VM_NAME].Value;
                
                vmNames.AddRange(vms.Where(vmRow => names.Contains(vmRow.VMName))
                                .Select(vmRow => vmRow.VMName));

                if (vmNames.Count > 0)
                {
                    // The old entry is removed and replaced by a new InputFilter with condition
                    // "in" and join "and", so any other settings of the old filter are not carried
                    // over.
                    originalInputFilters.Remove(Constants.FilterNames.FILTER_VM_NAME);
                    report.InputFilters[Constants.FilterNames.FILTER_VM_NAME] = new InputFilter
                    {
                        Condition = "in",
                        JoinBy = "and",
                        Value = vmNames
                    };
                }

            }

            if (report.InputFilters.ContainsKey(Constants.FilterNames.FILTER_PM_NAME))
            {
                List<string> names = (List<string>)report.InputFilters[Constants.FilterNames.FILTER_PM_NAME].Value;
                List<string> pmNames = new List<string>();
                
                pmNames.AddRange(vms.Where(vmRow => names.Contains(vmRow.VMName))
                                .Select(vmRow => vmRow.VMName));

                if (pmNames.Count > 0)
                {
                    originalInputFilters.Remove(Constants.FilterNames.FILTER_PM_NAME);
                    report.InputFilters[Constants.FilterNames.FILTER_PM_NAME] = new InputFilter
                    {
                        Condition = "in",
                        JoinBy = "and",
                        Value = pmNames
                    };
                }

            }

            // The view gets the report only after both filters are rewritten, so it shows the
            // narrowed lists.
            this.View.PopulateInformation(report);
        }

        /// <summary>
        /// Returns one row per task VM that has a source address, a name and a UUID other than the
        /// all-zero GUID string. A non-empty host filter keeps only VMs whose source address equals
        /// it ignoring case, so host "Node1" matches source "NODE1". A null or empty host value
        /// keeps every qualifying VM.
        /// </summary>
        public List<VMPickerRow> GetVms(ReportDTO report)
        {

            try
            {
                List<VMPickerRow> result = new List<VMPickerRow>();
                string client = string.Empty;
                if (report.InputFilters.ContainsKey(Constants.FilterNames.FILTER_HOST_NAME))
                {
                    // The filter value must be a string; any other type makes this cast throw, and
                    // the catch below logs and rethrows the exception.
                    client = (string)report.InputFilters[Constants.FilterNames.FILTER_HOST_NAME].Value;
                }

                List<TaskVMDTO> allVms = _jobService.GetTaskVMs();

                string emptyVmUuid = Guid.Empty.ToString();
                foreach (var vm in allVms)
                {
                    if (vm.SourceAddress != null && vm.VMName != null && vm.VMUuid != emptyVmUuid)
                    {
                        VMPickerRow vmRow = new VMPickerRow(true, vm.VMName, vm.SourceAddress);
                        if (!string.IsNullOrEmpty(client))
                        {
                            if (client.ToUpper(CultureInfo.CurrentCulture).Equals(vm.SourceAddress.ToUpper(CultureInfo.CurrentCulture)))
                            {
                                result.Add(vmRow);
                            }
                        }
                        else
                        {
                            result.Add(vmRow);
                        }
                    }
                }

                return result;
            }
            catch (Exception e)
            {
                // Failures, including an unset job provider, are logged first by message and then
                // in full. The bare throw keeps the original stack.
                Zalvitec.Logging.Logger.Get().WriteError("SP get vms exception: {0}", e.Message);
                Zalvitec.Logging.Logger.Get().WriteError(e);
                throw;
            }

        }

        public void Cleanup()
        {

        }
    }
}
