/*
 * Lets the user narrow a report by date range, machine selection, source host, repository or
 * target host, minimum duration, and job and task status, and stores each choice as a keyed filter
 * entry in the work item's ReportDTO.InputFilters dictionary. Each time the page is shown,
 * ShowView refills the host combos from the job service, restores the controls from the stored
 * filter entries through the Set methods, and recomputes whether Next is allowed. Leaving with
 * Next runs the Apply methods, which remove the keys they own and then re-add them from the
 * current controls. The machine-selection radio buttons also edit the dictionary at once and tell
 * the presenter whether to show the VM picker screen. Replication jobs change the meaning of the
 * two combos: both list host addresses and use the replication host keys, while other jobs pair a
 * host combo with a repository combo.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinMaskedEdit;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Client.ReportWizardModule.Common.Constants;
using Zalvitec.ixleVan.Client.ReportWizardModule.Common.Interfaces;
using Zalvitec.ixleVan.Client.ReportWizardModule.Common.Presenters;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.Reports.Implementations;

namespace Zalvitec.ixleVan.Client.ReportWizardModule.Common.Views
{
    [SmartPart]
    public sealed class FilterView : Zalvitec.Windows.Forms.Wizard.WizardPage, IReportFilter, IWizardPageView
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public FilterView()
        {
            // InitializeComponent must run first because every line below writes to controls it
            // creates; the designer texts it assigns are then replaced with localized strings.
            InitializeComponent();

            Dock = DockStyle.Fill;
            // Load triggers the presenter's InitializeView, so the Presenter property must already
            // have been injected before the page loads, otherwise _presenter is still null there.
            Load += FilterView_Load;
            // Arriving forward and arriving back both go through ShowView, so the controls are
            // rebuilt from ReportDTO.InputFilters every time the page becomes visible, and edits
            // not written back by CloseViewFromNext are lost.
            ShowFromNext += ShowView;
            ShowFromBack += ShowView;
            // Only leaving with Next writes the controls back into the filters; leaving with Back
            // just re-validates.
            CloseFromNext += CloseViewFromNext;
            CloseFromBack += CloseViewFromBack;
            CloseFromCancel += CloseView;

            // The designer starts with 'Over the last' checked, so the Between panel starts
            // disabled to match; rbtnOverLast_CheckedChanged keeps the two panels opposite from
            // then on.
            panelBetween.Enabled = false;

            // The order Days then Months matters: ApplyDateRange maps list index 0 to 'day' and
            // anything else to 'month', and SetDateRange selects row 0 or row 1 the same way.
            string[] arrayOverLast = new string[2] { ixleVanCommonStrings.Days, ixleVanCommonStrings.Months };
            comboOverLast.PopulateControl(arrayOverLast);

            groupDateRange.Text = ixleVanCommonStrings.DateRange;
            label1.Text = ixleVanCommonStrings.And;
            rbtnBetween.Text = ixleVanCommonStrings.Between;
            rbtnOverLast.Text = ixleVanCommonStrings.OverTheLast;

            groupSourceDestination.Text = ixleVanCommonStrings.MachineHostRepository;
            rbtnVMSelect.Text = ixleVanCommonStrings.VirtualMachine;
            rbtnVMAll.Text = ixleVanCommonStrings.All;
            rbtnPMSelect.Text = ixleVanCommonStrings.PhysicalMachineInCap;
            labelSource.Text = ixleVanCommonStrings.Host;
            labelDestination.Text = ixleVanCommonStrings.Repository;
            label4.Text = ixleVanCommonStrings.Machine;

            groupDuration.Text = ixleVanCommonStrings.Duration;
            label3.Text = ixleVanCommonStrings.Minutes;
            label2.Text = ixleVanCommonStrings.GreaterThanOrEqualTo;

            groupJobStatus.Text = ixleVanCommonStrings.JobStatus;
            checkJobAborted.Text = ixleVanCommonStrings.Aborted;
            checkJobCancelled.Text = ixleVanCommonStrings.Canceled;
            checkJobFailed.Text = ixleVanCommonStrings.Failed;
            checkJobCompleted.Text = ixleVanCommonStrings.Completed;

            groupTaskStatus.Text = ixleVanCommonStrings.TaskStatus;
            checkTaskAborted.Text = ixleVanCommonStrings.Aborted;
            checkTaskFailed.Text = ixleVanCommonStrings.Failed;
            checkTaskCanceled.Text = ixleVanCommonStrings.Canceled;
            checkTaskSuccessful.Text = ixleVanCommonStrings.Successful;

            AccessibleDescription = ixleVanCommonStrings.FilterViewDescription;
            AccessibleName = ixleVanCommonStrings.FilterSelection;
        }

        #endregion

        #region "Public members"

        /// <summary>
        /// Dependency injection
        ///
        /// The reports presenter is created here, and the view is fed to it.
        /// This is how a proper MVP should be.
        /// </summary>
        [CreateNew]
        public FilterViewPresenter Presenter
        {
            set
            {
                // The presenter reaches back through View, so the back-reference is set as soon as
                // the injected instance arrives; this setter is the only place _presenter is
                // assigned.
                _presenter = value;
                _presenter.View = this;
            }
        }

        [ServiceDependency]
        public WorkItem RootWorkItem
        {
            set
            {
            }
        }

        #endregion

        #region "IReportFilter Implementation"

        /// <summary>
        /// Disable next button
        /// </summary>
        public void InvalidSettings()
        {
        }

        /// <summary>
        /// Enable next button
        /// </summary>
        public void ValidSettings()
        {
        }

        /// <summary>
        /// Adds the given task dtos to the combo box.
        /// </summary>
        /// <param name="hostDtos"></param>
        public void SetHostComboBox(List<Facade.Jobs.TaskVMDTO> hostDtos, bool isSource)
        {
            IEnumerable<string> list = new List<string>();
                
            var taskVmDtosList = new List<Facade.Jobs.TaskVMDTO>();

            // This is the same dictionary the Apply methods write, and ApplyMachineSelection
            // stores FILTER_VM_NAME in it while 'Virtual Machines' is checked.
            var inputFilters = ((ReportWizardCommonWorkItem)_presenter._workItem).ReportDTO.InputFilters;
			if (inputFilters.ContainsKey(FilterNames.FILTER_VM_NAME) || _presenter.IsReplicationJob())
			{
				// Entries whose InvType is 3 are dropped, but only from taskVmDtosList, which just
				// the first two branches below read; the last branch works from the unfiltered
				// hostDtos.
				taskVmDtosList.AddRange(hostDtos.Where(host => host.InvType != 3));
			}

            if (_presenter.IsReplicationJob())
            {
                // For replication the source combo lists source addresses and the target combo
                // lists target addresses, which is why GetHostDtos calls this method twice with
                // the same DTOs.
                list = taskVmDtosList.Select(item => isSource ? item.SourceAddress : item.TargetAddress);
            }
            else if (inputFilters.ContainsKey(FilterNames.FILTER_VM_NAME))
            {
                // Without replication only entries with no TargetAddress contribute, and their
                // SourceAddress is the host listed.
                list = taskVmDtosList.Where(item => item.TargetAddress == null)
                                     .Select(item => item.SourceAddress);
            }
            else if (!inputFilters.ContainsKey(FilterNames.FILTER_VM_NAME) ||
                     (inputFilters.ContainsKey(FilterNames.FILTER_VM_NAME) && !_presenter.IsReplicationJob()))
            {
                // Same selection as the branch above, but over all DTOs, including those with
                // InvType 3.
                list = hostDtos.Where(item => item.TargetAddress == null)
                               .Select(item => item.SourceAddress);
            }

            // Example: addresses "b", "a", null, "a" become "b", "a", null after Distinct, then
            // null, "a", "b" after Sort, then "a", "b" once nulls are removed, and the combo shows
            // "All", "a", "b". Keeping "All" at index 0 is what lets ApplySource and
            // ApplyDestination treat ListIndex 0 as no filter.
            IEnumerable<string> distinctList = list.Distinct();
            List<string> productList = new List<string>(distinctList);
            productList.Sort();
            productList.RemoveAll(item => item == null);
            var resultList = new List<string>();
            resultList.Add(ixleVanCommonStrings.All);
            resultList.Remove(string.Empty);
            resultList.AddRange(productList);

            if (isSource)
            {
                comboSource.PopulateControl(resultList);
            }
            else
            {
                comboTarget.PopulateControl(resultList);
            }
        }

        /// <summary>
        /// Adds the given repository dtos to the combo box.
        /// </summary>
        /// <param name="repositoryDtos"></param>
        public void SetRepositoryComboBox(List<Facade.DTO.RepositoryDTO> repositoryDtos)
        {
            // Pairs each repository ID with its name and orders the pairs by name; ToDictionary
            // throws ArgumentException if two DTOs share an ID.
            var combinedRepositories =
                repositoryDtos
                    .Select(repositoryDTO => new KeyValuePair<Guid, String>(repositoryDTO.ID, repositoryDTO.Name))
                    .ToList();

            var sortedRepositories =
                combinedRepositories.OrderBy(item => item.Value)
                                    .ToDictionary(n => n.Key.ToString(),
                                                  n => n.Value);

            var comboRepositories = new Dictionary<string, string>();
            // 'All' is added first so it becomes row 0, which ApplyDestination treats as no
            // repository filter.
            comboRepositories.Add(Guid.Empty.ToString(), ixleVanCommonStrings.All);

            foreach (var item in sortedRepositories)
            {
                comboRepositories.Add(item.Key, item.Value);
            }

            comboTarget.PopulateControl(comboRepositories);
        }

        /// <summary>
        /// Show and hide the Task Status region of the form
        /// </summary>
        public void ShowHideTaskStatus()
        {
            // Task status is hidden for job, VM activity and usage tracking reports; hiding the
            // group does not uncheck its boxes, and Validate still counts them.
            var filterData = ((ReportWizardCommonWorkItem)_presenter._workItem).ReportDTO;
            groupTaskStatus.Visible = filterData.Type != ReportType.JobReport &&
                                      filterData.Type != ReportType.VmActivity &&
                                      filterData.Type != ReportType.UsageTracking;
        }

        /// <summary>
        /// Changes all source and destination labels based on the job type of report (replication or standard or ?)
        /// </summary>
        public void SetupLabelsByJobType()
        {
            // Only texts change here; the combo contents for each mode come from GetHostDtos.
            bool isReplicationJob = _presenter.IsReplicationJob();
            groupSourceDestination.Text = isReplicationJob ? ixleVanCommonStrings.VMSourceHostTargetHost : ixleVanCommonStrings.MachineHostRepository;
            labelDestination.Text = isReplicationJob ? ixleVanCommonStrings.TargetHost : ixleVanCommonStrings.Repository;
            labelSource.Text = ixleVanCommonStrings.Source;
        }

        #endregion

        #region "Private members"

        /// <summary>
        /// Close this view from cancel, clean the view
        /// </summary>
        private void CloseView(object sender, Zalvitec.Windows.Forms.Wizard.PageEventArgs e)
        {
        }

        /// <summary>
        /// Close this view from next
        /// </summary>
        private void CloseViewFromNext(object sender, Zalvitec.Windows.Forms.Wizard.PageEventArgs e)
        {
            // Each Apply call below removes the keys it owns from this dictionary and re-adds them
            // from the controls.
            Dictionary<string, Facade.ReportInterfaces.IInputFilter> filterData = ((ReportWizardCommonWorkItem)_presenter._workItem).ReportDTO.InputFilters;
            // Report type is compared by its integer value; task status is written only for values
            // 0, 1 and 2, the same test SetData uses when reading it back.
            int type = (int)((ReportWizardCommonWorkItem)_presenter._workItem).ReportDTO.Type;

            // Steps run in order, and an exception from any of them, such as int.Parse on a count
            // or duration or the cast in ApplyMachineSelection, is logged and swallowed: earlier
            // filters stay written, later ones are left untouched and the picker toggle is not
            // called.
            try
            {
                ApplyDateRange(filterData);
                ApplySource(filterData);
                ApplyDestination(filterData);
                ApplyDuration(filterData);
                ApplyJobStatus(filterData);
                ApplyMachineSelection(filterData);

                if (type == 0 || type == 1 || type == 2)
                {
                    ApplyTaskStatus(filterData);
                }

                // show/hide the vm picker screen
                bool toggle;
                // The VM picker screen is wanted for both 'Virtual Machines' and 'Physical
                // Machines', and not for 'All'.
                if (rbtnVMSelect.Checked || rbtnPMSelect.Checked)
                {
                    toggle = true;
                }
                else
                {
                    toggle = false;
                }


                _presenter.ToggleVmPickerScreen(toggle);
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("FV close view exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
            }
        }

        /// <summary>
        /// Close this view from back
        /// </summary>
        private void CloseViewFromBack(object sender, Zalvitec.Windows.Forms.Wizard.PageEventArgs e)
        {
            // Not removing anything, but re-validating on back all the same...

            Validate();
        }

        /// <summary>
        /// With 'Over the last' checked and an empty count, both time keys are removed, so the
        /// report is not limited by date.
        /// </summary>
        private void ApplyDateRange(Dictionary<string, Facade.ReportInterfaces.IInputFilter> filterData)
        {
            if (rbtnOverLast.Checked && editOverLast.Text.Trim().Length == 0)
            {
                filterData.Remove(FilterNames.FILTER_START_TIME);
                filterData.Remove(FilterNames.FILTER_END_TIME);
            }
            else if (rbtnOverLast.Checked)
            {
                // The count comes from a three-digit integer mask. Example: 30 with Days selected
                // stores the start time 'TIMESTAMPADD(day, -30, NOW())' with '>=' and removes any
                // end time, so the range runs up to now; SetDateRange later parses this exact text
                // back.
                int amount = int.Parse(editOverLast.Text, CultureInfo.CurrentCulture);
                string selectedTime = comboOverLast.SelectedRow.ListIndex == 0 ? "day" : "month";

                if (filterData.ContainsKey(FilterNames.FILTER_START_TIME))
                {
                    filterData.Remove(FilterNames.FILTER_START_TIME);
                }

                string dateAdd = "TIMESTAMPADD(" + selectedTime + @", -" + amount + @", NOW())";
                filterData[FilterNames.FILTER_START_TIME] = new InputFilter
                {
                    Condition = ">=",
                    JoinBy = "and",
                    Value = dateAdd
                };

                if (filterData.ContainsKey(FilterNames.FILTER_END_TIME))
                {
                    filterData.Remove(FilterNames.FILTER_END_TIME);
                }
            }

            // Between stores both bounds as 'yyyy-MM-dd HH:mm:ss' text formatted with dtfi, so the
            // stored text does not depend on the user's culture.
            if (rbtnBetween.Checked)
            {
                if (filterData.ContainsKey(FilterNames.FILTER_START_TIME))
                {
                    filterData.Remove(FilterNames.FILTER_START_TIME);
                }

                filterData[FilterNames.FILTER_START_TIME] = new InputFilter
                {
                    Condition = ">=",
                    JoinBy = "and",
                    Value = dateLowerBound.DateTime.ToString("yyyy-MM-dd HH:mm:ss", dtfi)
                };

                if (filterData.ContainsKey(FilterNames.FILTER_END_TIME))
                {
                    filterData.Remove(FilterNames.FILTER_END_TIME);
                }

                // One day is added to the upper bound so that, for a picker value at midnight of
                // day D, records from all of day D still pass '<='; SetDateRange subtracts the
                // same day when reading it back.
                filterData[FilterNames.FILTER_END_TIME] = new InputFilter
                {
                    Condition = "<=",
                    JoinBy = "and",
                    Value = dateUpperBound.DateTime.AddDays(1).ToString("yyyy-MM-dd HH:mm:ss", dtfi)
                };
            }
        }

        /// <summary>
        /// Both possible host keys are cleared first, so switching between replication and other
        /// jobs leaves no stale host filter; row 0 is 'All' and writes nothing.
        /// </summary>
        private void ApplySource(Dictionary<string, Facade.ReportInterfaces.IInputFilter> filterData)
        {
            if (filterData.ContainsKey(FilterNames.FILTER_HOST_NAME))
            {
                filterData.Remove(FilterNames.FILTER_HOST_NAME);
            }

            if (filterData.ContainsKey(FilterNames.FILTER_REPLICATION_SOURCE_HOST_NAME))
            {
                filterData.Remove(FilterNames.FILTER_REPLICATION_SOURCE_HOST_NAME);
            }

            if (comboSource.SelectedRow.ListIndex > 0)
            {
                var comboTextValue = comboSource.SelectedRow.Cells[0].Text;
                // Replication jobs filter on the replication source host and other jobs on the
                // host name; the value is the displayed text of the selected row's first column.
                var filterName = _presenter.IsReplicationJob() ? FilterNames.FILTER_REPLICATION_SOURCE_HOST_NAME : FilterNames.FILTER_HOST_NAME;
                filterData[filterName] = new InputFilter { Condition = "=", JoinBy = "and", Value = comboTextValue };
            }
        }

        /// <summary>
        /// All three destination keys are cleared before anything is written, for the same reason
        /// as in ApplySource.
        /// </summary>
        private void ApplyDestination(Dictionary<string, Facade.ReportInterfaces.IInputFilter> filterData)
        {
            if (filterData.ContainsKey(FilterNames.FILTER_REPOSITORY_NAME))
            {
                filterData.Remove(FilterNames.FILTER_REPOSITORY_NAME);
            }

            if(filterData.ContainsKey(FilterNames.FILTER_REPOSITORY_ID))
            {
                filterData.Remove(FilterNames.FILTER_REPOSITORY_ID);
            }

            if (filterData.ContainsKey(FilterNames.FILTER_REPLICATION_TARGET_HOST_NAME))
            {
                filterData.Remove(FilterNames.FILTER_REPLICATION_TARGET_HOST_NAME);
            }

            // Index 0 is the 'All' row put first by SetHostComboBox or SetRepositoryComboBox, so
            // only a specific choice writes a filter.
            if (comboTarget.SelectedRow.ListIndex > 0)
            {
                /*
                 * A replication job uses a target host.
                 * A backup job uses a repository.
                 */
                if (_presenter.IsReplicationJob())
                {
                    var comboTextValue = comboTarget.SelectedRow.Cells[0].Text;
                    filterData[FilterNames.FILTER_REPLICATION_TARGET_HOST_NAME] = new InputFilter { Condition = "=", JoinBy = "and", Value = comboTextValue };
                }
                else
                {
                    // backup job
                    var comboValueId = comboTarget.SelectedRow.Cells[0].Value;
                    // A backup job filters on both the repository ID from column 0 and its name
                    // from column 1; SetDestination restores the selection from the name alone.
                    var comboValueName = comboTarget.SelectedRow.Cells[1].Value;

                    filterData[FilterNames.FILTER_REPOSITORY_ID] = new InputFilter { Condition = "=", JoinBy = "and", Value = comboValueId };
                    filterData[FilterNames.FILTER_REPOSITORY_NAME] = new InputFilter { Condition = "=", JoinBy = "and", Value = comboValueName };
                }
            }
        }

        /// <summary>
        /// Backup summary and backup status reports filter on the task duration key, and every
        /// other type on the job duration key. The mask allows up to five digits, and the designer
        /// default '0' stores a '&gt;= 0' filter unless the field is cleared; an empty field stores
        /// nothing.
        /// </summary>
        private void ApplyDuration(Dictionary<string, Facade.ReportInterfaces.IInputFilter> filterData)
        {
            var filterDtoData = ((ReportWizardCommonWorkItem)_presenter._workItem).ReportDTO;
            if (filterDtoData.Type == Zalvitec.ixleVan.Facade.Enumerations.ReportType.BackupSummary ||
                filterDtoData.Type == Zalvitec.ixleVan.Facade.Enumerations.ReportType.BackupStatus)
            {
                // sql table for task column
                if (filterData.ContainsKey(FilterNames.FILTER_DURATION_MINUTES_TASK))
                {
                    filterData.Remove(FilterNames.FILTER_DURATION_MINUTES_TASK);
                }

                if (editDuration.Text.Trim().Length > 0)
                {
                    int durationTextValue = int.Parse(editDuration.Text, CultureInfo.CurrentCulture);
                    filterData[FilterNames.FILTER_DURATION_MINUTES_TASK] = new InputFilter { Condition = ">=", JoinBy = "and", Value = durationTextValue };
                }
            }
            else
            {
                // sql table for job column
                if (filterData.ContainsKey(FilterNames.FILTER_DURATION_MINUTES_JOB))
                {
                    filterData.Remove(FilterNames.FILTER_DURATION_MINUTES_JOB);
                }

                if (editDuration.Text.Trim().Length > 0)
                {
                    int durationTextValue = int.Parse(editDuration.Text,
                                                      CultureInfo.CurrentCulture);
                    filterData[FilterNames.FILTER_DURATION_MINUTES_JOB] = new InputFilter { Condition = ">=", JoinBy = "and", Value = durationTextValue };
                }
            }
        }

        private void ApplyJobStatus(Dictionary<string, Facade.ReportInterfaces.IInputFilter> filterData)
        {
            // Collects the checked statuses as enum integers for an 'in' condition; with none
            // checked the key is left out, and Validate disables Next in that state.
            var values = new List<int>();

            if (checkJobCompleted.Checked)
            {
                values.Add((int)JobStatusTypes.Success);
            }

            if (checkJobFailed.Checked)
            {
                values.Add((int)JobStatusTypes.Failed);
            }
            if (checkJobCancelled.Checked)
            {
                values.Add((int)JobStatusTypes.Canceled);
            }

            if (checkJobAborted.Checked)
            {
                values.Add((int)JobStatusTypes.Aborted);
            }

            if (filterData.ContainsKey(FilterNames.FILTER_JOB_STATUS))
            {
                filterData.Remove(FilterNames.FILTER_JOB_STATUS);
            }


            if (values.Count >= 1)
            {
                filterData[FilterNames.FILTER_JOB_STATUS] = new InputFilter { Condition = "in", JoinBy = "and", Value = values };
            }
        }

        private void ApplyTaskStatus(Dictionary<string, Facade.ReportInterfaces.IInputFilter> filterData)
        {
            // Same pattern as ApplyJobStatus using TaskStatusTypes; SetTaskStatus reads the
            // integers back.
            var values = new List<int>();

            if (checkTaskSuccessful.Checked)
            {
                values.Add((int)TaskStatusTypes.Success);
            }

            if (checkTaskFailed.Checked)
            {
                values.Add((int)TaskStatusTypes.Failed);
            }

            if (checkTaskCanceled.Checked)
            {
                values.Add((int)TaskStatusTypes.Canceled);
            }

            if (checkTaskAborted.Checked)
            {
                values.Add((int)TaskStatusTypes.Aborted);
            }

            if (filterData.ContainsKey(FilterNames.FILTER_TASK_STATUS))
            {
                filterData.Remove(FilterNames.FILTER_TASK_STATUS);
            }

            if (values.Count >= 1)
            {
                // valid data when only user pick something
                filterData[FilterNames.FILTER_TASK_STATUS] = new InputFilter { Condition = "in", JoinBy = "and", Value = values };
            }
        }

        /// <summary>
        /// A list already stored under the VM or PM key is carried over rather than replaced, so
        /// machines chosen on the picker screen survive repeated calls; the stored value must be a
        /// List&lt;string&gt;, or the cast throws InvalidCastException. With no stored key an empty
        /// list is stored.
        /// </summary>
        private void ApplyMachineSelection(Dictionary<string, Facade.ReportInterfaces.IInputFilter> filterData)
        {
            var filterDtoData = ((ReportWizardCommonWorkItem)_presenter._workItem).ReportDTO;

            // Keep a record of the list of machines if the vm picker screen is already open.
            var vmList = new List<string>();

            if (rbtnVMSelect.Checked)
            {
                if (filterData.ContainsKey(FilterNames.FILTER_VM_NAME))
                {
                    vmList = (List<string>)filterDtoData.InputFilters[FilterNames.FILTER_VM_NAME].Value;
                    filterData.Remove(FilterNames.FILTER_VM_NAME);
                }
                
                filterData[FilterNames.FILTER_VM_NAME] = new InputFilter { Condition = ">=", JoinBy = "and", Value = vmList };

			}

            if (rbtnPMSelect.Checked)
            {
                if (filterData.ContainsKey(FilterNames.FILTER_PM_NAME))
                {
                    vmList = (List<string>)filterDtoData.InputFilters[FilterNames.FILTER_PM_NAME].Value;
                    filterData.Remove(FilterNames.FILTER_PM_NAME);
                }

                filterData[FilterNames.FILTER_PM_NAME] = new InputFilter { Condition = ">=", JoinBy = "and", Value = vmList };
			}
        }

        /// <summary>
        /// Order matters: WizardContainer must be set before Validate can switch Next, and the host
        /// combos must be refilled before SetData, so that SetSource and SetDestination select rows
        /// among the fresh entries rather than among rows about to be replaced.
        /// </summary>
        private void ShowView(object sender, EventArgs e)
        {
            WizardContainer = sender as Zalvitec.Windows.Forms.Wizard.Wizard;
            GetHostDtos();
            SetData();
            Validate();
        }

        private void GetHostDtos()
        {
            // A null result leaves the combos as they are. Replication fills source and target
            // from the same task VM list; other jobs fill only the source combo, and comboTarget
            // is not touched here.
            var taskVmDtos = _presenter._jobService.GetTaskVMs();

            if (taskVmDtos != null)
            {
                if (_presenter.IsReplicationJob())
                {
                    SetHostComboBox(taskVmDtos, true);
                    SetHostComboBox(taskVmDtos, false);
                }
                else
                {
                    SetHostComboBox(taskVmDtos, true);
                }
            }
        }

        private void SetData()
        {
            // An exception, such as a missing start time key or an unparsable date, is logged and
            // skips the remaining Set steps, leaving those controls as they were.
            var filterData = ((ReportWizardCommonWorkItem)_presenter._workItem).ReportDTO.InputFilters;
            int type = (int)((ReportWizardCommonWorkItem)_presenter._workItem).ReportDTO.Type;

            try
            {
                // SetVM checks a radio button, and its CheckedChanged handler fires when the value
                // changes; those handlers toggle the picker, edit the filters and may force
                // comboSource to 'All', so they run before SetSource restores the host selection.
                SetRadioButton();
                SetDateRange(filterData);
                SetVM(filterData);

                SetSource(filterData);
                SetDestination(filterData);

                SetDuration(filterData);

                SetJobStatus(filterData);

                // only set task status for specific reports
                if (type == 0 || type == 1 || type == 2)
                {
                    SetTaskStatus(filterData);
                }
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("FV set data exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
            }
        }

        private void SetRadioButton()
        {
            // Physical machine selection is offered only for non-replication jobs.
            rbtnPMSelect.Enabled = !_presenter.IsReplicationJob();
        }

        /// <summary>
        /// An end time key means the filter came from Between, because Over-the-last removes it;
        /// this branch then also needs a start time key, otherwise the indexer throws
        /// KeyNotFoundException, which SetData catches.
        /// </summary>
        private void SetDateRange(Dictionary<string, Facade.ReportInterfaces.IInputFilter> filterData)
        {
            if (filterData.ContainsKey(FilterNames.FILTER_END_TIME))
            {
                String startValueString = null;
                String endValueString = null;

                // A filter value may be a List<string>, whose first element is used, or any other
                // object, whose ToString is used; the same pattern repeats in the other Set
                // methods.
                if (filterData[FilterNames.FILTER_START_TIME].Value.GetType() == typeof(List<string>))
                {
                    var filterValueList = filterData[FilterNames.FILTER_START_TIME].Value as List<string>;
                    if (filterValueList != null) startValueString = filterValueList[0];
                }
                else
                {
                    startValueString = filterData[FilterNames.FILTER_START_TIME].Value.ToString();
                }

                if (filterData[FilterNames.FILTER_END_TIME].Value.GetType() == typeof(List<string>))
                {
                    var filterValueList = filterData[FilterNames.FILTER_END_TIME].Value as List<string>;
                    if (filterValueList != null) endValueString = filterValueList[0];
                }
                else
                {
                    endValueString = filterData[FilterNames.FILTER_END_TIME].Value.ToString();
                }

                // The stored end is the upper bound plus one day, so one day is taken off again: a
                // stored end at 00:00:00 of day D+1 puts day D back into the upper picker.
                DateTime startValue = DateTime.Parse(endValueString, CultureInfo.CurrentCulture).AddDays(-1);


                rbtnOverLast.Checked = false;
                rbtnBetween.Checked = true;

                // The lower picker gets the stored text unchanged, while the upper picker gets the
                // adjusted DateTime's ToString.
                dateLowerBound.Text = startValueString;
                dateUpperBound.Text = startValue.ToString();
            }
            else
            {
                // A start time alone comes from Over-the-last, stored as the TIMESTAMPADD text.
                if (filterData.ContainsKey(FilterNames.FILTER_START_TIME))
                {
                    string value = null;

                    if (filterData[FilterNames.FILTER_START_TIME].Value.GetType() == typeof(List<string>))
                    {
                        var filterValueList = filterData[FilterNames.FILTER_START_TIME].Value as List<string>;
                        if (filterValueList != null) value = filterValueList[0];
                    }
                    else
                    {
                        value = filterData[FilterNames.FILTER_START_TIME].Value.ToString();
                    }

                    if (value != null)
                    {
                        // The count sits between the '-' and the ', ' before 'NOW'. Example: in
                        // 'TIMESTAMPADD(day, -30, NOW())' the '-' is at 18 and 'NOW' at 23, so
                        // amount is 23 - 3 - 18 = 2 and Substring(19, 2) gives '30'; the 3 covers
                        // starting one past '-' and the two characters ', '.
                        int firstIndex = value.IndexOf('-');
                        int secondIndex = value.IndexOf("NOW", StringComparison.CurrentCulture);
                        int amount = secondIndex - 3 - firstIndex;
                        var result = value.Substring(firstIndex + 1, amount);

                        editOverLast.Text = result;

                        // In a day expression 'day' is found at index 13, so row 0 (Days) is
                        // selected; a month expression contains no 'day', IndexOf returns -1, and
                        // row 1 (Months) is selected.
                        int firstIndex2 = value.IndexOf("day", StringComparison.Ordinal) > 0 ? 0 : 1;

                        comboOverLast.Rows[firstIndex2].Selected = true;
                    }

                    rbtnBetween.Checked = false;
                    rbtnOverLast.Checked = true;
                }
            }
        }

        /// <summary>
        /// Reads the host key that matches the job type and selects the first comboSource row whose
        /// first cell text equals it; with no matching row the current selection stays.
        /// </summary>
        private void SetSource(Dictionary<string, Facade.ReportInterfaces.IInputFilter> filterData)
        {
            String value = null;

            var filterName = _presenter.IsReplicationJob() ? FilterNames.FILTER_REPLICATION_SOURCE_HOST_NAME : FilterNames.FILTER_HOST_NAME;

            if (filterData.ContainsKey(filterName))
            {
                if (filterData[filterName].Value.GetType() == typeof(List<string>))
                {
                    var filterValueList = filterData[filterName].Value as List<string>;
                    if (filterValueList != null) value = filterValueList[0];
                }
                else
                {
                    value = filterData[filterName].Value.ToString();
                }

                if (value != null)
                {
                    foreach (UltraGridRow row in comboSource.Rows)
                    {
                        if (row.Cells[0].Text != value)
                        {
                            continue;
                        }

                        row.Selected = true;

                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Replication matches the target host text in column 0; backup matches the repository name
        /// in column 1, and the ID that ApplyDestination also wrote is not consulted.
        /// </summary>
        private void SetDestination(Dictionary<string, Facade.ReportInterfaces.IInputFilter> filterData)
        {
            if (_presenter.IsReplicationJob())
            {
                String value = null;

                if (filterData.ContainsKey(FilterNames.FILTER_REPLICATION_TARGET_HOST_NAME))
                {
                    if (filterData[FilterNames.FILTER_REPLICATION_TARGET_HOST_NAME].Value.GetType() == typeof(List<string>))
                    {
                        var filterValueList = filterData[FilterNames.FILTER_REPLICATION_TARGET_HOST_NAME].Value as List<string>;
                        if (filterValueList != null) value = filterValueList[0];
                    }
                    else
                    {
                        value = filterData[FilterNames.FILTER_REPLICATION_TARGET_HOST_NAME].Value.ToString();
                    }

                    if (value != null)
                    {
                        foreach (UltraGridRow row in comboTarget.Rows)
                        {
                            if (row.Cells[0].Text == value)
                            {
                                row.Selected = true;
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                // backup
                String value = null;

                if (filterData.ContainsKey(FilterNames.FILTER_REPOSITORY_NAME))
                {
                    if (filterData[FilterNames.FILTER_REPOSITORY_NAME].Value.GetType() == typeof(List<string>))
                    {
                        var filterValueList = filterData[FilterNames.FILTER_REPOSITORY_NAME].Value as List<string>;
                        if (filterValueList != null) value = filterValueList[0];
                    }
                    else
                    {
                        value = filterData[FilterNames.FILTER_REPOSITORY_NAME].Value.ToString();
                    }

                    if (value != null)
                    {
                        foreach (UltraGridRow row in comboTarget.Rows)
                        {
                            if (row.Cells[1].Text == value)
                            {
                                row.Selected = true;
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads only the duration key that ApplyDuration writes for this report type; a key for
        /// the other type is ignored.
        /// </summary>
        private void SetDuration(Dictionary<string, Facade.ReportInterfaces.IInputFilter> filterData)
        {
            String value = null;

            var filterDtoData = ((ReportWizardCommonWorkItem)_presenter._workItem).ReportDTO;
            if (filterDtoData.Type == Zalvitec.ixleVan.Facade.Enumerations.ReportType.BackupSummary ||
                filterDtoData.Type == Zalvitec.ixleVan.Facade.Enumerations.ReportType.BackupStatus)
            {
                // sql table for task column
                if (filterData.ContainsKey(FilterNames.FILTER_DURATION_MINUTES_TASK))
                {
                    if (filterData[FilterNames.FILTER_DURATION_MINUTES_TASK].Value.GetType() == typeof(List<string>))
                    {
                        var filterValueList = filterData[FilterNames.FILTER_DURATION_MINUTES_TASK].Value as List<string>;
                        if (filterValueList != null) value = filterValueList[0];
                    }
                    else
                    {
                        value = filterData[FilterNames.FILTER_DURATION_MINUTES_TASK].Value.ToString();
                    }

                    if (value != null)
                    {
                        editDuration.Text = value;
                    }
                }
            }
            else
            {
                // sql table for job column
                if (filterData.ContainsKey(FilterNames.FILTER_DURATION_MINUTES_JOB))
                {
                    if (filterData[FilterNames.FILTER_DURATION_MINUTES_JOB].Value.GetType() == typeof(List<string>))
                    {
                        var filterValueList = filterData[FilterNames.FILTER_DURATION_MINUTES_JOB].Value as List<string>;
                        if (filterValueList != null) value = filterValueList[0];
                    }
                    else
                    {
                        value = filterData[FilterNames.FILTER_DURATION_MINUTES_JOB].Value.ToString();
                    }

                    if (value != null)
                    {
                        editDuration.Text = value;
                    }
                }
            }
        }

        /// <summary>
        /// With a status key present, all four boxes are cleared and then set from the stored
        /// codes: 0 Completed, 1 Failed, 2 Aborted, 3 Canceled. With no key the boxes keep their
        /// state, which the designer checks on first show. Codes outside 0 to 3 are ignored, and a
        /// value that is neither List&lt;string&gt; nor List&lt;int&gt; leaves all four unchecked.
        /// </summary>
        private void SetJobStatus(Dictionary<string, Facade.ReportInterfaces.IInputFilter> filterData)
        {
            if (filterData.ContainsKey(FilterNames.FILTER_JOB_STATUS))
            {
                checkJobCompleted.Checked = false;
                checkJobFailed.Checked = false;
                checkJobAborted.Checked = false;
                checkJobCancelled.Checked = false;

                if (filterData[FilterNames.FILTER_JOB_STATUS].Value.GetType() == typeof(List<string>))
                {
                    var filterValueList = filterData[FilterNames.FILTER_JOB_STATUS].Value as List<string>;
                    if (filterValueList != null)
                        foreach (string value in filterValueList)
                        {
                            if (value == "0")
                            {
                                checkJobCompleted.Checked = true;
                            }

                            if (value == "1")
                            {
                                checkJobFailed.Checked = true;
                            }

                            if (value == "3")
                            {
                                checkJobCancelled.Checked = true;
                            }

                            if (value == "2")
                            {
                                checkJobAborted.Checked = true;
                            }
                        }
                }
                else
                {
                    var filterValueList = filterData[FilterNames.FILTER_JOB_STATUS].Value as List<int>;
                    if (filterValueList != null)
                        foreach (int value in filterValueList)
                        {
                            if (value == 0)
                            {
                                checkJobCompleted.Checked = true;
                            }

                            if (value == 1)
                            {
                                checkJobFailed.Checked = true;
                            }

                            if (value == 3)
                            {
                                checkJobCancelled.Checked = true;
                            }

                            if (value == 2)
                            {
                                checkJobAborted.Checked = true;
                            }
                        }
                }
            }
        }

        /// <summary>
        /// Same scheme as SetJobStatus, mapping 0 Successful, 1 Failed, 2 Aborted and 3 Canceled
        /// from either string or integer lists.
        /// </summary>
        private void SetTaskStatus(Dictionary<string, Facade.ReportInterfaces.IInputFilter> filterData)
        {
            if (filterData.ContainsKey(FilterNames.FILTER_TASK_STATUS) == true)
            {
                checkTaskSuccessful.Checked = false;
                checkTaskFailed.Checked = false;
                checkTaskAborted.Checked = false;
                checkTaskCanceled.Checked = false;

                if (filterData[FilterNames.FILTER_TASK_STATUS].Value.GetType() == typeof(List<string>))
                {
                    var filterValueList = filterData[FilterNames.FILTER_TASK_STATUS].Value as List<string>;
                    if (filterValueList != null)
                        foreach (string value in filterValueList)
                        {
                            switch (value)
                            {
                                case "0":
                                    checkTaskSuccessful.Checked = true;
                                    break;
                                case "1":
                                    checkTaskFailed.Checked = true;
                                    break;
                                case "2":
                                    checkTaskAborted.Checked = true;
                                    break;
                                case "3":
                                    checkTaskCanceled.Checked = true;
                                    break;
                            }
                        }
                }
                else
                {
                    var filterValueList = filterData[FilterNames.FILTER_TASK_STATUS].Value as List<int>;
                    if (filterValueList != null)
                        foreach (int value in filterValueList)
                        {
                            switch (value)
                            {
                                case 0:
                                    checkTaskSuccessful.Checked = true;
                                    break;
                                case 1:
                                    checkTaskFailed.Checked = true;
                                    break;
                                case 2:
                                    checkTaskAborted.Checked = true;
                                    break;
                                case 3:
                                    checkTaskCanceled.Checked = true;
                                    break;
                            }
                        }
                }
            }
        }

        /// <summary>
        /// A VM key wins over a PM key if both are present; with neither, 'All' is checked.
        /// </summary>
        private void SetVM(Dictionary<string, Facade.ReportInterfaces.IInputFilter> filterData)
        {
            if (filterData.ContainsKey(FilterNames.FILTER_VM_NAME))
            {
                rbtnVMSelect.Checked = true;
            }
            else if (filterData.ContainsKey(FilterNames.FILTER_PM_NAME))
            {
                rbtnPMSelect.Checked = true;
            }
            else if (!filterData.ContainsKey(FilterNames.FILTER_VM_NAME) && !filterData.ContainsKey(FilterNames.FILTER_PM_NAME))
            {
                rbtnVMAll.Checked = true;
            }
        }

        private void FilterView_Load(object sender, EventArgs e)
        {
            // Deferred to Load so the presenter initializes the view once its controls exist and
            // the Presenter setter has wired the back-reference.
            _presenter.InitializeView();
        }

        private void rbtnOverLast_CheckedChanged(object sender, EventArgs e)
        {
            // Only the inputs for the active date mode stay editable.
            panelOverLast.Enabled = rbtnOverLast.Checked;
            panelBetween.Enabled = !rbtnOverLast.Checked;

            Validate();
        }

        private void rbtnVMSelect_CheckedChanged(object sender, EventArgs e)
        {
            // Runs both when this button is checked and when it is unchecked; the picker screen
            // and the host combo follow its state. Unchecking drops the VM list, while checking
            // drops any PM list and, for non-replication jobs, reloads the host combo from the job
            // service.
            var filterData = ((ReportWizardCommonWorkItem)_presenter._workItem).ReportDTO.InputFilters;

            _presenter.ToggleVmPickerScreen(rbtnVMSelect.Checked);

            comboSource.Enabled = rbtnVMSelect.Checked;

            if (!rbtnVMSelect.Checked)
            {
                if (filterData.ContainsKey(FilterNames.FILTER_VM_NAME))
                {
                    filterData.Remove(FilterNames.FILTER_VM_NAME);
                }
            }
            else
            {
                if (filterData.ContainsKey(FilterNames.FILTER_PM_NAME))
                {
                    filterData.Remove(FilterNames.FILTER_PM_NAME);
                }

                // Refresh host table, every time we use VM.
                if (!_presenter.IsReplicationJob())
                {
                    GetHostDtos();
                }
            }

            // ApplyMachineSelection then stores an empty or carried-over list under the key for
            // whichever button is now checked; replication jobs skip this and leave it to
            // CloseViewFromNext.
            if (!_presenter.IsReplicationJob())
            {
                ApplyMachineSelection(filterData);
            }
        }

        private void rbtnPMSelect_CheckedChanged(object sender, EventArgs e)
        {
            var filterData = ((ReportWizardCommonWorkItem)_presenter._workItem).ReportDTO.InputFilters;

            _presenter.ToggleVmPickerScreen(rbtnPMSelect.Checked);

            if (!rbtnPMSelect.Checked)
            {
                comboSource.Enabled = true;

                if (filterData.ContainsKey(FilterNames.FILTER_PM_NAME))
                {
                    filterData.Remove(FilterNames.FILTER_PM_NAME);
                }
            }
            else
            {
                // Checking physical machines removes the host filter, selects the 'All' row and
                // locks comboSource, because a host choice does not apply; unchecking unlocks the
                // combo and drops the PM list.
                if (filterData.ContainsKey(FilterNames.FILTER_HOST_NAME))
                {
                    filterData.Remove(FilterNames.FILTER_HOST_NAME);
                }

                // The query yields the rows whose first cell shows the localized 'All' text, and
                // only the first such row is selected.
                var table = from UltraGridRow row in comboSource.Rows where row.Cells[0].Text == ixleVanCommonStrings.All select row;
                foreach (UltraGridRow item in table)
                {
                    item.Selected = true;
                    break;
                }

                comboSource.Enabled = false;

                if (filterData.ContainsKey(FilterNames.FILTER_VM_NAME))
                {
                    filterData.Remove(FilterNames.FILTER_VM_NAME);
                }
            }

            if (!_presenter.IsReplicationJob())
            {
                ApplyMachineSelection(filterData);
            }
        }

        private void rbtnVMAll_CheckedChanged(object sender, EventArgs e)
        {
            var filterData = ((ReportWizardCommonWorkItem)_presenter._workItem).ReportDTO.InputFilters;

            // The picker is shown exactly when 'All' is not checked; checking 'All' clears both
            // machine lists and re-enables the host combo.
            _presenter.ToggleVmPickerScreen(!rbtnVMAll.Checked);

            if (rbtnVMAll.Checked)
            {
                comboSource.Enabled = true;

                if (filterData.ContainsKey(FilterNames.FILTER_VM_NAME))
                {
                    filterData.Remove(FilterNames.FILTER_VM_NAME);
                }

                if (filterData.ContainsKey(FilterNames.FILTER_PM_NAME))
                {
                    filterData.Remove(FilterNames.FILTER_PM_NAME);
                }
            }

            if (!_presenter.IsReplicationJob())
            {
                ApplyMachineSelection(filterData);
            }
        }

        private void dateLowerBound_ValueChanged(object sender, EventArgs e)
        {
            Validate();
        }

        private void dateUpperBound_ValueChanged(object sender, EventArgs e)
        {
            Validate();
        }

        private void comboSource_ValueChanged(object sender, EventArgs e)
        {
            Validate();
        }

        private void comboTarget_ValueChanged(object sender, EventArgs e)
        {
            Validate();
        }

        /// <summary>
        /// Recomputes Next from scratch on each control change: errors are cleared, any failed rule
        /// sets valid to false, and only the date rule and the source/target rule show an error
        /// icon.
        /// </summary>
        private void Validate()
        {
            // WizardContainer might not exist yet
            if (WizardContainer == null)
            {
                // Handlers that fire before ShowView has stored the wizard end here, so Next is
                // not touched.
                return;
            }

            bool valid = true;

            errorProvider.Clear();

            // Equal bounds pass; only a lower bound later than the upper bound is rejected.
            if (rbtnBetween.Checked && dateLowerBound.DateTime > dateUpperBound.DateTime)
            {
                errorProvider.SetError(panelBetween, ixleVanCommonStrings.FilterViewException);
                valid = false;
            }

            if (!checkJobCompleted.Checked &&
                !checkJobFailed.Checked &&
                !checkJobCancelled.Checked &&
                !checkJobAborted.Checked)
            {
                valid = false;
            }

            // Task status boxes count even when ShowHideTaskStatus has hidden their group.
            if (!checkTaskSuccessful.Checked &&
                !checkTaskFailed.Checked &&
                !checkTaskCanceled.Checked &&
                !checkTaskAborted.Checked)
            {
                valid = false;
            }

            // 'Source' and 'Target' may only match when they name a vCenter connection.
            if (_presenter.IsReplicationJob())
            {
                // The vCenter inventory is fetched through the presenter on every validation of a
                // replication job. Example: source and target both 'host1', and 'host1' not a
                // listed connection name, flags comboTarget and disables Next; if 'host1' is a
                // listed connection name, the pair passes.
                var vCenterConnections = _presenter.GetVcInventory();
                var vCenterList =
                    vCenterConnections.Select(virtualCenterDto => virtualCenterDto.ConnectionName).ToList();

                if (comboSource.Text == comboTarget.Text && comboTarget.Text != ixleVanCommonStrings.All)
                {
                    if (!vCenterList.Contains(comboTarget.Text))
                    {
                        errorProvider.SetError(comboTarget, ixleVanCommonStrings.SourceCannotMatchTarget);
                        valid = false;
                    }
                }
            }

            // This is the only assignment of NextEnabled in this class.
            WizardContainer.NextEnabled = valid;
        }

        private void rbtnBetween_CheckedChanged(object sender, EventArgs e)
        {
            Validate();
        }

        private void checkJobCompleted_CheckedValueChanged(object sender, EventArgs e)
        {
            Validate();
        }

        private void checkJobFailed_CheckedValueChanged(object sender, EventArgs e)
        {
            Validate();
        }

        private void checkJobCancelled_CheckedValueChanged(object sender, EventArgs e)
        {
            Validate();
        }

        private void checkJobAborted_CheckedValueChanged(object sender, EventArgs e)
        {
            Validate();
        }

        private void checkTaskSuccessful_CheckedValueChanged(object sender, EventArgs e)
        {
            Validate();
        }

        private void checkTaskFailed_CheckedValueChanged(object sender, EventArgs e)
        {
            Validate();
        }

        private void checkTaskCanceled_CheckedValueChanged(object sender, EventArgs e)
        {
            Validate();
        }

        private void checkTaskAborted_CheckedValueChanged(object sender, EventArgs e)
        {
            Validate();
        }

        #endregion

        #region "Private Members"

        /// <summary>
        /// en-US format info built without user overrides, so the ':' time separator in the stored
        /// bound strings does not follow the user's regional settings.
        /// </summary>
        private readonly DateTimeFormatInfo dtfi = new CultureInfo("en-US", false).DateTimeFormat;

        /// <summary>
        /// Nearly every method dereferences this, and casting its _workItem to
        /// ReportWizardCommonWorkItem is how the view reaches the ReportDTO.
        /// </summary>
        private FilterViewPresenter _presenter;

        /// <summary>
        /// The hosting wizard, taken from the sender of ShowFromNext or ShowFromBack; it is null
        /// until the page is first shown, which is why Validate checks it.
        /// </summary>
        private Zalvitec.Windows.Forms.Wizard.Wizard WizardContainer;

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Owns the designer-created components so that Dispose can release them together.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Zalvitec.Windows.Forms.Controls.GroupBox groupDateRange;
        private Zalvitec.Windows.Forms.Controls.GroupBox groupSourceDestination;
        private Zalvitec.Windows.Forms.Controls.GroupBox groupDuration;
        private Zalvitec.Windows.Forms.Controls.GroupBox groupJobStatus;
        private Zalvitec.Windows.Forms.Controls.GroupBox groupTaskStatus;
        private Zalvitec.Windows.Forms.Controls.RadioButton rbtnOverLast;
        private Zalvitec.Windows.Forms.Controls.Panel panelOverLast;
        private Zalvitec.Windows.Forms.Controls.MaskedEdit editOverLast;
        private Zalvitec.Windows.Forms.Controls.ComboBox comboOverLast;
        private Zalvitec.Windows.Forms.Controls.RadioButton rbtnBetween;
        private Zalvitec.Windows.Forms.Controls.Panel panelBetween;
        private Zalvitec.Windows.Forms.Controls.DateTimePicker dateLowerBound;
        private Zalvitec.Windows.Forms.Controls.DateTimePicker dateUpperBound;
        private Zalvitec.Windows.Forms.Controls.Label label1;
        private Zalvitec.Windows.Forms.Controls.Label label3;
        private Zalvitec.Windows.Forms.Controls.MaskedEdit editDuration;
        private Zalvitec.Windows.Forms.Controls.Label label2;
        private Zalvitec.Windows.Forms.Controls.Checkbox checkJobAborted;
        private Zalvitec.Windows.Forms.Controls.Checkbox checkJobCancelled;
        private Zalvitec.Windows.Forms.Controls.Checkbox checkJobFailed;
        private Zalvitec.Windows.Forms.Controls.Checkbox checkJobCompleted;
        private Zalvitec.Windows.Forms.Controls.Checkbox checkTaskAborted;
        private Zalvitec.Windows.Forms.Controls.Checkbox checkTaskFailed;
        private Zalvitec.Windows.Forms.Controls.Checkbox checkTaskCanceled;
        private Zalvitec.Windows.Forms.Controls.Checkbox checkTaskSuccessful;
        private Zalvitec.Windows.Forms.Controls.Label labelDestination;
        private Zalvitec.Windows.Forms.Controls.Label labelSource;
        private Zalvitec.Windows.Forms.Controls.Label label4;
        private Zalvitec.Windows.Forms.Controls.GroupBox groupVM;
        private Zalvitec.Windows.Forms.Controls.RadioButton rbtnVMSelect;
        private Zalvitec.Windows.Forms.Controls.RadioButton rbtnVMAll;
        private Zalvitec.Windows.Forms.Controls.ComboBox comboSource;
        private Zalvitec.Windows.Forms.Controls.ComboBox comboTarget;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private Zalvitec.Windows.Forms.Controls.RadioButton rbtnPMSelect;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only when disposing is true, following the standard
            // Dispose pattern.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The logic depends on these designer defaults: 'Over the last' is checked with a count of
        /// 30, 'All' machines is checked, all eight status boxes are checked, the duration is 0,
        /// and the combos select their first row by default, which is the 'All' row once
        /// SetHostComboBox or SetRepositoryComboBox fills them. The control event handlers are
        /// wired here rather than in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FilterView));
            this.groupDateRange = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.panelBetween = new Zalvitec.Windows.Forms.Controls.Panel(this.components);
            this.dateUpperBound = new Zalvitec.Windows.Forms.Controls.DateTimePicker(this.components);
            this.label1 = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.dateLowerBound = new Zalvitec.Windows.Forms.Controls.DateTimePicker(this.components);
            this.rbtnBetween = new Zalvitec.Windows.Forms.Controls.RadioButton(this.components);
            this.panelOverLast = new Zalvitec.Windows.Forms.Controls.Panel(this.components);
            this.comboOverLast = new Zalvitec.Windows.Forms.Controls.ComboBox(this.components);
            this.editOverLast = new Zalvitec.Windows.Forms.Controls.MaskedEdit(this.components);
            this.rbtnOverLast = new Zalvitec.Windows.Forms.Controls.RadioButton(this.components);
            this.groupSourceDestination = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.comboTarget = new Zalvitec.Windows.Forms.Controls.ComboBox(this.components);
            this.comboSource = new Zalvitec.Windows.Forms.Controls.ComboBox(this.components);
            this.groupVM = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.rbtnVMSelect = new Zalvitec.Windows.Forms.Controls.RadioButton(this.components);
            this.rbtnPMSelect = new Zalvitec.Windows.Forms.Controls.RadioButton(this.components);
            this.rbtnVMAll = new Zalvitec.Windows.Forms.Controls.RadioButton(this.components);
            this.labelDestination = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.labelSource = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.label4 = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.groupDuration = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.label3 = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.editDuration = new Zalvitec.Windows.Forms.Controls.MaskedEdit(this.components);
            this.label2 = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.groupJobStatus = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.checkJobAborted = new Zalvitec.Windows.Forms.Controls.Checkbox(this.components);
            this.checkJobCancelled = new Zalvitec.Windows.Forms.Controls.Checkbox(this.components);
            this.checkJobFailed = new Zalvitec.Windows.Forms.Controls.Checkbox(this.components);
            this.checkJobCompleted = new Zalvitec.Windows.Forms.Controls.Checkbox(this.components);
            this.groupTaskStatus = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.checkTaskAborted = new Zalvitec.Windows.Forms.Controls.Checkbox(this.components);
            this.checkTaskFailed = new Zalvitec.Windows.Forms.Controls.Checkbox(this.components);
            this.checkTaskCanceled = new Zalvitec.Windows.Forms.Controls.Checkbox(this.components);
            this.checkTaskSuccessful = new Zalvitec.Windows.Forms.Controls.Checkbox(this.components);
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.groupDateRange)).BeginInit();
            this.groupDateRange.SuspendLayout();
            this.panelBetween.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dateUpperBound)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateLowerBound)).BeginInit();
            this.panelOverLast.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboOverLast)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupSourceDestination)).BeginInit();
            this.groupSourceDestination.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboTarget)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupVM)).BeginInit();
            this.groupVM.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupDuration)).BeginInit();
            this.groupDuration.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupJobStatus)).BeginInit();
            this.groupJobStatus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkJobAborted)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkJobCancelled)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkJobFailed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkJobCompleted)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupTaskStatus)).BeginInit();
            this.groupTaskStatus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkTaskAborted)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkTaskFailed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkTaskCanceled)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkTaskSuccessful)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // groupDateRange
            // 
            this.groupDateRange.Controls.Add(this.panelBetween);
            this.groupDateRange.Controls.Add(this.rbtnBetween);
            this.groupDateRange.Controls.Add(this.panelOverLast);
            this.groupDateRange.Controls.Add(this.rbtnOverLast);
            this.groupDateRange.Location = new System.Drawing.Point(13, 16);
            this.groupDateRange.Name = "groupDateRange";
            this.groupDateRange.Size = new System.Drawing.Size(400, 99);
            this.groupDateRange.TabIndex = 0;
            this.groupDateRange.Text = "Date Range";
            // 
            // panelBetween
            // 
            this.panelBetween.Controls.Add(this.dateUpperBound);
            this.panelBetween.Controls.Add(this.label1);
            this.panelBetween.Controls.Add(this.dateLowerBound);
            this.panelBetween.Location = new System.Drawing.Point(93, 59);
            this.panelBetween.Name = "panelBetween";
            this.panelBetween.Size = new System.Drawing.Size(284, 29);
            this.panelBetween.TabIndex = 1;
            // 
            // dateUpperBound
            // 
            this.dateUpperBound.Location = new System.Drawing.Point(165, 5);
            this.dateUpperBound.Name = "dateUpperBound";
            this.dateUpperBound.Size = new System.Drawing.Size(115, 21);
            this.dateUpperBound.TabIndex = 1;
            this.dateUpperBound.ValueChanged += new System.EventHandler(this.dateUpperBound_ValueChanged);
            // 
            // label1
            // 
            appearance1.TextHAlignAsString = "Center";
            this.label1.Appearance = appearance1;
            this.label1.Location = new System.Drawing.Point(123, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(37, 17);
            this.label1.TabIndex = 1;
            this.label1.Text = "and";
            // 
            // dateLowerBound
            // 
            this.dateLowerBound.Location = new System.Drawing.Point(4, 5);
            this.dateLowerBound.Name = "dateLowerBound";
            this.dateLowerBound.Size = new System.Drawing.Size(115, 21);
            this.dateLowerBound.TabIndex = 0;
            this.dateLowerBound.ValueChanged += new System.EventHandler(this.dateLowerBound_ValueChanged);
            // 
            // rbtnBetween
            // 
            this.rbtnBetween.AutoSize = true;
            this.rbtnBetween.Location = new System.Drawing.Point(7, 66);
            this.rbtnBetween.Name = "rbtnBetween";
            this.rbtnBetween.Size = new System.Drawing.Size(67, 17);
            this.rbtnBetween.TabIndex = 1;
            this.rbtnBetween.Text = "Between";
            this.rbtnBetween.UseVisualStyleBackColor = true;
            this.rbtnBetween.CheckedChanged += new System.EventHandler(this.rbtnBetween_CheckedChanged);
            // 
            // panelOverLast
            // 
            this.panelOverLast.Controls.Add(this.comboOverLast);
            this.panelOverLast.Controls.Add(this.editOverLast);
            this.panelOverLast.Location = new System.Drawing.Point(93, 20);
            this.panelOverLast.Name = "panelOverLast";
            this.panelOverLast.Size = new System.Drawing.Size(169, 34);
            this.panelOverLast.TabIndex = 1;
            // 
            // comboOverLast
            // 
            this.comboOverLast.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.None;
            this.comboOverLast.AutoSize = false;
            this.comboOverLast.CheckedListSettings.CheckStateMember = "";
            appearance2.BackColor = System.Drawing.SystemColors.Window;
            appearance2.BorderColor = System.Drawing.Color.Silver;
            this.comboOverLast.DisplayLayout.Appearance = appearance2;
            this.comboOverLast.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.comboOverLast.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance3.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance3.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance3.BorderColor = System.Drawing.SystemColors.Window;
            this.comboOverLast.DisplayLayout.GroupByBox.Appearance = appearance3;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.comboOverLast.DisplayLayout.GroupByBox.BandLabelAppearance = appearance4;
            this.comboOverLast.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance5.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance5.BackColor2 = System.Drawing.SystemColors.Control;
            appearance5.BackGradientStyle = Infragistics.Win.GradientStyle.Elliptical;
            appearance5.ForeColor = System.Drawing.SystemColors.GrayText;
            this.comboOverLast.DisplayLayout.GroupByBox.PromptAppearance = appearance5;
            this.comboOverLast.DisplayLayout.MaxColScrollRegions = 1;
            this.comboOverLast.DisplayLayout.MaxRowScrollRegions = 1;
            appearance6.BackColor = System.Drawing.SystemColors.Window;
            appearance6.ForeColor = System.Drawing.SystemColors.ControlText;
            this.comboOverLast.DisplayLayout.Override.ActiveCellAppearance = appearance6;
            appearance7.BackColor = System.Drawing.SystemColors.Highlight;
            appearance7.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.comboOverLast.DisplayLayout.Override.ActiveRowAppearance = appearance7;
            this.comboOverLast.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.comboOverLast.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance8.BackColor = System.Drawing.SystemColors.Window;
            this.comboOverLast.DisplayLayout.Override.CardAreaAppearance = appearance8;
            appearance9.BorderColor = System.Drawing.Color.Silver;
            appearance9.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.comboOverLast.DisplayLayout.Override.CellAppearance = appearance9;
            this.comboOverLast.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.comboOverLast.DisplayLayout.Override.CellPadding = 0;
            appearance10.BackColor = System.Drawing.SystemColors.Control;
            appearance10.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance10.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance10.BackGradientStyle = Infragistics.Win.GradientStyle.Elliptical;
            appearance10.BorderColor = System.Drawing.SystemColors.Window;
            this.comboOverLast.DisplayLayout.Override.GroupByRowAppearance = appearance10;
            appearance11.TextHAlignAsString = "Left";
            this.comboOverLast.DisplayLayout.Override.HeaderAppearance = appearance11;
            this.comboOverLast.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.comboOverLast.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance12.BackColor = System.Drawing.SystemColors.Window;
            appearance12.BorderColor = System.Drawing.Color.Silver;
            this.comboOverLast.DisplayLayout.Override.RowAppearance = appearance12;
            this.comboOverLast.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance13.BackColor = System.Drawing.SystemColors.ControlLight;
            this.comboOverLast.DisplayLayout.Override.TemplateAddRowAppearance = appearance13;
            this.comboOverLast.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.comboOverLast.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.comboOverLast.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.comboOverLast.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.comboOverLast.HideKeyColumn = true;
            this.comboOverLast.Location = new System.Drawing.Point(46, 6);
            this.comboOverLast.Name = "comboOverLast";
            this.comboOverLast.PreferredDropDownSize = new System.Drawing.Size(0, 0);
            this.comboOverLast.SelectFirstRowByDefault = true;
            this.comboOverLast.ShowColumnHeaders = false;
            this.comboOverLast.Size = new System.Drawing.Size(90, 22);
            this.comboOverLast.TabIndex = 1;
            // 
            // editOverLast
            // 
            this.editOverLast.AutoSize = false;
            this.editOverLast.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.Integer;
            this.editOverLast.InputMask = "nnn";
            this.editOverLast.Location = new System.Drawing.Point(3, 6);
            this.editOverLast.Name = "editOverLast";
            this.editOverLast.PromptChar = ' ';
            this.editOverLast.ShowInkButton = Infragistics.Win.ShowInkButton.Never;
            this.editOverLast.Size = new System.Drawing.Size(37, 22);
            this.editOverLast.TabIndex = 0;
            this.editOverLast.Text = "30";
            // 
            // rbtnOverLast
            // 
            this.rbtnOverLast.AutoSize = true;
            this.rbtnOverLast.Checked = true;
            this.rbtnOverLast.Location = new System.Drawing.Point(6, 28);
            this.rbtnOverLast.Name = "rbtnOverLast";
            this.rbtnOverLast.Size = new System.Drawing.Size(85, 17);
            this.rbtnOverLast.TabIndex = 0;
            this.rbtnOverLast.TabStop = true;
            this.rbtnOverLast.Text = "Over the last";
            this.rbtnOverLast.UseVisualStyleBackColor = true;
            this.rbtnOverLast.CheckedChanged += new System.EventHandler(this.rbtnOverLast_CheckedChanged);
            // 
            // groupSourceDestination
            // 
            this.groupSourceDestination.Controls.Add(this.comboTarget);
            this.groupSourceDestination.Controls.Add(this.comboSource);
            this.groupSourceDestination.Controls.Add(this.groupVM);
            this.groupSourceDestination.Controls.Add(this.labelDestination);
            this.groupSourceDestination.Controls.Add(this.labelSource);
            this.groupSourceDestination.Controls.Add(this.label4);
            this.groupSourceDestination.Location = new System.Drawing.Point(13, 121);
            this.groupSourceDestination.Name = "groupSourceDestination";
            this.groupSourceDestination.Size = new System.Drawing.Size(400, 114);
            this.groupSourceDestination.TabIndex = 1;
            this.groupSourceDestination.Text = "Machine/Source/Repository";
            // 
            // comboTarget
            // 
            this.comboTarget.CheckedListSettings.CheckStateMember = "";
            appearance14.BackColor = System.Drawing.SystemColors.Window;
            appearance14.BorderColor = System.Drawing.Color.Silver;
            this.comboTarget.DisplayLayout.Appearance = appearance14;
            this.comboTarget.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.comboTarget.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance15.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance15.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance15.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance15.BorderColor = System.Drawing.SystemColors.Window;
            this.comboTarget.DisplayLayout.GroupByBox.Appearance = appearance15;
            appearance16.ForeColor = System.Drawing.SystemColors.GrayText;
            this.comboTarget.DisplayLayout.GroupByBox.BandLabelAppearance = appearance16;
            this.comboTarget.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance17.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance17.BackColor2 = System.Drawing.SystemColors.Control;
            appearance17.BackGradientStyle = Infragistics.Win.GradientStyle.Elliptical;
            appearance17.ForeColor = System.Drawing.SystemColors.GrayText;
            this.comboTarget.DisplayLayout.GroupByBox.PromptAppearance = appearance17;
            this.comboTarget.DisplayLayout.MaxColScrollRegions = 1;
            this.comboTarget.DisplayLayout.MaxRowScrollRegions = 1;
            appearance18.BackColor = System.Drawing.SystemColors.Window;
            appearance18.ForeColor = System.Drawing.SystemColors.ControlText;
            this.comboTarget.DisplayLayout.Override.ActiveCellAppearance = appearance18;
            appearance19.BackColor = System.Drawing.SystemColors.Highlight;
            appearance19.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.comboTarget.DisplayLayout.Override.ActiveRowAppearance = appearance19;
            this.comboTarget.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.comboTarget.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance20.BackColor = System.Drawing.SystemColors.Window;
            this.comboTarget.DisplayLayout.Override.CardAreaAppearance = appearance20;
            appearance21.BorderColor = System.Drawing.Color.Silver;
            appearance21.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.comboTarget.DisplayLayout.Override.CellAppearance = appearance21;
            this.comboTarget.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.comboTarget.DisplayLayout.Override.CellPadding = 0;
            appearance22.BackColor = System.Drawing.SystemColors.Control;
            appearance22.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance22.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance22.BackGradientStyle = Infragistics.Win.GradientStyle.Elliptical;
            appearance22.BorderColor = System.Drawing.SystemColors.Window;
            this.comboTarget.DisplayLayout.Override.GroupByRowAppearance = appearance22;
            appearance23.TextHAlignAsString = "Left";
            this.comboTarget.DisplayLayout.Override.HeaderAppearance = appearance23;
            this.comboTarget.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.comboTarget.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance24.BackColor = System.Drawing.SystemColors.Window;
            appearance24.BorderColor = System.Drawing.Color.Silver;
            this.comboTarget.DisplayLayout.Override.RowAppearance = appearance24;
            this.comboTarget.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance25.BackColor = System.Drawing.SystemColors.ControlLight;
            this.comboTarget.DisplayLayout.Override.TemplateAddRowAppearance = appearance25;
            this.comboTarget.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.comboTarget.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.comboTarget.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.comboTarget.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.comboTarget.HideKeyColumn = true;
            this.comboTarget.Location = new System.Drawing.Point(93, 83);
            this.comboTarget.Name = "comboTarget";
            this.comboTarget.PreferredDropDownSize = new System.Drawing.Size(0, 0);
            this.comboTarget.SelectFirstRowByDefault = true;
            this.comboTarget.ShowColumnHeaders = false;
            this.comboTarget.Size = new System.Drawing.Size(221, 22);
            this.comboTarget.TabIndex = 4;
            this.comboTarget.ValueChanged += new System.EventHandler(this.comboTarget_ValueChanged);
            // 
            // comboSource
            // 
            this.comboSource.CheckedListSettings.CheckStateMember = "";
            appearance26.BackColor = System.Drawing.SystemColors.Window;
            appearance26.BorderColor = System.Drawing.Color.Silver;
            this.comboSource.DisplayLayout.Appearance = appearance26;
            this.comboSource.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.comboSource.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance27.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance27.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance27.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance27.BorderColor = System.Drawing.SystemColors.Window;
            this.comboSource.DisplayLayout.GroupByBox.Appearance = appearance27;
            appearance28.ForeColor = System.Drawing.SystemColors.GrayText;
            this.comboSource.DisplayLayout.GroupByBox.BandLabelAppearance = appearance28;
            this.comboSource.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance29.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance29.BackColor2 = System.Drawing.SystemColors.Control;
            appearance29.BackGradientStyle = Infragistics.Win.GradientStyle.Elliptical;
            appearance29.ForeColor = System.Drawing.SystemColors.GrayText;
            this.comboSource.DisplayLayout.GroupByBox.PromptAppearance = appearance29;
            this.comboSource.DisplayLayout.MaxColScrollRegions = 1;
            this.comboSource.DisplayLayout.MaxRowScrollRegions = 1;
            appearance30.BackColor = System.Drawing.SystemColors.Window;
            appearance30.ForeColor = System.Drawing.SystemColors.ControlText;
            this.comboSource.DisplayLayout.Override.ActiveCellAppearance = appearance30;
            appearance31.BackColor = System.Drawing.SystemColors.Highlight;
            appearance31.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.comboSource.DisplayLayout.Override.ActiveRowAppearance = appearance31;
            this.comboSource.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.comboSource.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance32.BackColor = System.Drawing.SystemColors.Window;
            this.comboSource.DisplayLayout.Override.CardAreaAppearance = appearance32;
            appearance33.BorderColor = System.Drawing.Color.Silver;
            appearance33.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.comboSource.DisplayLayout.Override.CellAppearance = appearance33;
            this.comboSource.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.comboSource.DisplayLayout.Override.CellPadding = 0;
            appearance34.BackColor = System.Drawing.SystemColors.Control;
            appearance34.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance34.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance34.BackGradientStyle = Infragistics.Win.GradientStyle.Elliptical;
            appearance34.BorderColor = System.Drawing.SystemColors.Window;
            this.comboSource.DisplayLayout.Override.GroupByRowAppearance = appearance34;
            appearance35.TextHAlignAsString = "Left";
            this.comboSource.DisplayLayout.Override.HeaderAppearance = appearance35;
            this.comboSource.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.comboSource.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance36.BackColor = System.Drawing.SystemColors.Window;
            appearance36.BorderColor = System.Drawing.Color.Silver;
            this.comboSource.DisplayLayout.Override.RowAppearance = appearance36;
            this.comboSource.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance37.BackColor = System.Drawing.SystemColors.ControlLight;
            this.comboSource.DisplayLayout.Override.TemplateAddRowAppearance = appearance37;
            this.comboSource.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.comboSource.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.comboSource.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.comboSource.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.comboSource.HideKeyColumn = true;
            this.comboSource.Location = new System.Drawing.Point(93, 56);
            this.comboSource.Name = "comboSource";
            this.comboSource.PreferredDropDownSize = new System.Drawing.Size(0, 0);
            this.comboSource.SelectFirstRowByDefault = true;
            this.comboSource.ShowColumnHeaders = false;
            this.comboSource.Size = new System.Drawing.Size(221, 22);
            this.comboSource.TabIndex = 2;
            this.comboSource.ValueChanged += new System.EventHandler(this.comboSource_ValueChanged);
            // 
            // groupVM
            // 
            this.groupVM.Controls.Add(this.rbtnVMSelect);
            this.groupVM.Controls.Add(this.rbtnPMSelect);
            this.groupVM.Controls.Add(this.rbtnVMAll);
            this.groupVM.Location = new System.Drawing.Point(93, 19);
            this.groupVM.Name = "groupVM";
            this.groupVM.Size = new System.Drawing.Size(301, 31);
            this.groupVM.TabIndex = 1;
            // 
            // rbtnVMSelect
            // 
            this.rbtnVMSelect.AutoSize = true;
            this.rbtnVMSelect.Location = new System.Drawing.Point(57, 8);
            this.rbtnVMSelect.Name = "rbtnVMSelect";
            this.rbtnVMSelect.Size = new System.Drawing.Size(103, 17);
            this.rbtnVMSelect.TabIndex = 1;
            this.rbtnVMSelect.Text = "Virtual Machines";
            this.rbtnVMSelect.UseVisualStyleBackColor = true;
            this.rbtnVMSelect.CheckedChanged += new System.EventHandler(this.rbtnVMSelect_CheckedChanged);
            // 
            // rbtnPMSelect
            // 
            this.rbtnPMSelect.AutoSize = true;
            this.rbtnPMSelect.Location = new System.Drawing.Point(171, 8);
            this.rbtnPMSelect.Name = "rbtnPMSelect";
            this.rbtnPMSelect.Size = new System.Drawing.Size(113, 17);
            this.rbtnPMSelect.TabIndex = 2;
            this.rbtnPMSelect.Text = "Physical Machines";
            this.rbtnPMSelect.UseVisualStyleBackColor = true;
            this.rbtnPMSelect.CheckedChanged += new System.EventHandler(this.rbtnPMSelect_CheckedChanged);
            // 
            // rbtnVMAll
            // 
            this.rbtnVMAll.AutoSize = true;
            this.rbtnVMAll.Checked = true;
            this.rbtnVMAll.Location = new System.Drawing.Point(13, 8);
            this.rbtnVMAll.Name = "rbtnVMAll";
            this.rbtnVMAll.Size = new System.Drawing.Size(36, 17);
            this.rbtnVMAll.TabIndex = 0;
            this.rbtnVMAll.TabStop = true;
            this.rbtnVMAll.Text = "All";
            this.rbtnVMAll.UseVisualStyleBackColor = true;
            this.rbtnVMAll.CheckedChanged += new System.EventHandler(this.rbtnVMAll_CheckedChanged);
            // 
            // labelDestination
            // 
            this.labelDestination.Location = new System.Drawing.Point(6, 80);
            this.labelDestination.Name = "labelDestination";
            this.labelDestination.Size = new System.Drawing.Size(81, 25);
            this.labelDestination.TabIndex = 3;
            this.labelDestination.Text = "Repository";
            // 
            // labelSource
            // 
            this.labelSource.Location = new System.Drawing.Point(7, 56);
            this.labelSource.Name = "labelSource";
            this.labelSource.Size = new System.Drawing.Size(80, 19);
            this.labelSource.TabIndex = 1;
            this.labelSource.Text = "Source";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(7, 27);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(54, 17);
            this.label4.TabIndex = 0;
            this.label4.Text = "Machine";
            // 
            // groupDuration
            // 
            this.groupDuration.Controls.Add(this.label3);
            this.groupDuration.Controls.Add(this.editDuration);
            this.groupDuration.Controls.Add(this.label2);
            this.groupDuration.Location = new System.Drawing.Point(14, 241);
            this.groupDuration.Name = "groupDuration";
            this.groupDuration.Size = new System.Drawing.Size(400, 47);
            this.groupDuration.TabIndex = 2;
            this.groupDuration.Text = "Duration";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(185, 18);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(68, 19);
            this.label3.TabIndex = 2;
            this.label3.Text = "minutes";
            // 
            // editDuration
            // 
            this.editDuration.AutoSize = false;
            this.editDuration.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.Integer;
            this.editDuration.InputMask = "nnnnn";
            this.editDuration.Location = new System.Drawing.Point(129, 16);
            this.editDuration.Name = "editDuration";
            this.editDuration.PromptChar = ' ';
            this.editDuration.ShowInkButton = Infragistics.Win.ShowInkButton.Never;
            this.editDuration.Size = new System.Drawing.Size(51, 20);
            this.editDuration.TabIndex = 1;
            this.editDuration.Text = "0";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(7, 19);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(130, 21);
            this.label2.TabIndex = 0;
            this.label2.Text = "Greater than or equal to";
            // 
            // groupJobStatus
            // 
            this.groupJobStatus.Controls.Add(this.checkJobAborted);
            this.groupJobStatus.Controls.Add(this.checkJobCancelled);
            this.groupJobStatus.Controls.Add(this.checkJobFailed);
            this.groupJobStatus.Controls.Add(this.checkJobCompleted);
            this.groupJobStatus.Location = new System.Drawing.Point(420, 16);
            this.groupJobStatus.Name = "groupJobStatus";
            this.groupJobStatus.Size = new System.Drawing.Size(147, 145);
            this.groupJobStatus.TabIndex = 3;
            this.groupJobStatus.Text = "Job Status";
            // 
            // checkJobAborted
            // 
            this.checkJobAborted.BackColor = System.Drawing.Color.Transparent;
            this.checkJobAborted.BackColorInternal = System.Drawing.Color.Transparent;
            this.checkJobAborted.Checked = true;
            this.checkJobAborted.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkJobAborted.Location = new System.Drawing.Point(26, 115);
            this.checkJobAborted.Name = "checkJobAborted";
            this.checkJobAborted.Size = new System.Drawing.Size(111, 20);
            this.checkJobAborted.TabIndex = 2;
            this.checkJobAborted.Text = "Aborted";
            this.checkJobAborted.CheckedValueChanged += new System.EventHandler(this.checkJobAborted_CheckedValueChanged);
            // 
            // checkJobCancelled
            // 
            this.checkJobCancelled.BackColor = System.Drawing.Color.Transparent;
            this.checkJobCancelled.BackColorInternal = System.Drawing.Color.Transparent;
            this.checkJobCancelled.Checked = true;
            this.checkJobCancelled.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkJobCancelled.Location = new System.Drawing.Point(26, 85);
            this.checkJobCancelled.Name = "checkJobCancelled";
            this.checkJobCancelled.Size = new System.Drawing.Size(111, 20);
            this.checkJobCancelled.TabIndex = 3;
            this.checkJobCancelled.Text = "Canceled";
            this.checkJobCancelled.CheckedValueChanged += new System.EventHandler(this.checkJobCancelled_CheckedValueChanged);
            // 
            // checkJobFailed
            // 
            this.checkJobFailed.BackColor = System.Drawing.Color.Transparent;
            this.checkJobFailed.BackColorInternal = System.Drawing.Color.Transparent;
            this.checkJobFailed.Checked = true;
            this.checkJobFailed.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkJobFailed.Location = new System.Drawing.Point(26, 54);
            this.checkJobFailed.Name = "checkJobFailed";
            this.checkJobFailed.Size = new System.Drawing.Size(111, 20);
            this.checkJobFailed.TabIndex = 1;
            this.checkJobFailed.Text = "Failed";
            this.checkJobFailed.CheckedValueChanged += new System.EventHandler(this.checkJobFailed_CheckedValueChanged);
            // 
            // checkJobCompleted
            // 
            this.checkJobCompleted.BackColor = System.Drawing.Color.Transparent;
            this.checkJobCompleted.BackColorInternal = System.Drawing.Color.Transparent;
            this.checkJobCompleted.Checked = true;
            this.checkJobCompleted.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkJobCompleted.Location = new System.Drawing.Point(26, 23);
            this.checkJobCompleted.Name = "checkJobCompleted";
            this.checkJobCompleted.Size = new System.Drawing.Size(111, 20);
            this.checkJobCompleted.TabIndex = 0;
            this.checkJobCompleted.Text = "Completed";
            this.checkJobCompleted.CheckedValueChanged += new System.EventHandler(this.checkJobCompleted_CheckedValueChanged);
            // 
            // groupTaskStatus
            // 
            this.groupTaskStatus.Controls.Add(this.checkTaskAborted);
            this.groupTaskStatus.Controls.Add(this.checkTaskFailed);
            this.groupTaskStatus.Controls.Add(this.checkTaskCanceled);
            this.groupTaskStatus.Controls.Add(this.checkTaskSuccessful);
            this.groupTaskStatus.Location = new System.Drawing.Point(420, 170);
            this.groupTaskStatus.Name = "groupTaskStatus";
            this.groupTaskStatus.Size = new System.Drawing.Size(147, 157);
            this.groupTaskStatus.TabIndex = 4;
            this.groupTaskStatus.Text = "Task Status";
            // 
            // checkTaskAborted
            // 
            this.checkTaskAborted.BackColor = System.Drawing.Color.Transparent;
            this.checkTaskAborted.BackColorInternal = System.Drawing.Color.Transparent;
            this.checkTaskAborted.Checked = true;
            this.checkTaskAborted.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkTaskAborted.Location = new System.Drawing.Point(26, 115);
            this.checkTaskAborted.Name = "checkTaskAborted";
            this.checkTaskAborted.Size = new System.Drawing.Size(111, 20);
            this.checkTaskAborted.TabIndex = 2;
            this.checkTaskAborted.Text = "Aborted";
            this.checkTaskAborted.CheckedValueChanged += new System.EventHandler(this.checkTaskAborted_CheckedValueChanged);
            // 
            // checkTaskFailed
            // 
            this.checkTaskFailed.BackColor = System.Drawing.Color.Transparent;
            this.checkTaskFailed.BackColorInternal = System.Drawing.Color.Transparent;
            this.checkTaskFailed.Checked = true;
            this.checkTaskFailed.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkTaskFailed.Location = new System.Drawing.Point(26, 54);
            this.checkTaskFailed.Name = "checkTaskFailed";
            this.checkTaskFailed.Size = new System.Drawing.Size(111, 20);
            this.checkTaskFailed.TabIndex = 1;
            this.checkTaskFailed.Text = "Failed";
            this.checkTaskFailed.CheckedValueChanged += new System.EventHandler(this.checkTaskFailed_CheckedValueChanged);
            // 
            // checkTaskCanceled
            // 
            this.checkTaskCanceled.BackColor = System.Drawing.Color.Transparent;
            this.checkTaskCanceled.BackColorInternal = System.Drawing.Color.Transparent;
            this.checkTaskCanceled.Checked = true;
            this.checkTaskCanceled.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkTaskCanceled.Location = new System.Drawing.Point(26, 85);
            this.checkTaskCanceled.Name = "checkTaskCanceled";
            this.checkTaskCanceled.Size = new System.Drawing.Size(111, 20);
            this.checkTaskCanceled.TabIndex = 3;
            this.checkTaskCanceled.Text = "Canceled";
            this.checkTaskCanceled.CheckedValueChanged += new System.EventHandler(this.checkTaskCanceled_CheckedValueChanged);
            // 
            // checkTaskSuccessful
            // 
            this.checkTaskSuccessful.BackColor = System.Drawing.Color.Transparent;
            this.checkTaskSuccessful.BackColorInternal = System.Drawing.Color.Transparent;
            this.checkTaskSuccessful.Checked = true;
            this.checkTaskSuccessful.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkTaskSuccessful.Location = new System.Drawing.Point(26, 23);
            this.checkTaskSuccessful.Name = "checkTaskSuccessful";
            this.checkTaskSuccessful.Size = new System.Drawing.Size(111, 20);
            this.checkTaskSuccessful.TabIndex = 0;
            this.checkTaskSuccessful.Text = "Successful";
            this.checkTaskSuccessful.CheckedValueChanged += new System.EventHandler(this.checkTaskSuccessful_CheckedValueChanged);
            // 
            // errorProvider
            // 
            this.errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProvider.ContainerControl = this;
            this.errorProvider.Icon = ((System.Drawing.Icon)(resources.GetObject("errorProvider.Icon")));
            // 
            // FilterView
            // 
            this.AccessibleDescription = "Select from the fields below to filter the data in the report.";
            this.AccessibleName = "Filter Selection";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupTaskStatus);
            this.Controls.Add(this.groupJobStatus);
            this.Controls.Add(this.groupDuration);
            this.Controls.Add(this.groupSourceDestination);
            this.Controls.Add(this.groupDateRange);
            this.Name = "FilterView";
            this.Size = new System.Drawing.Size(535, 361);
            ((System.ComponentModel.ISupportInitialize)(this.groupDateRange)).EndInit();
            this.groupDateRange.ResumeLayout(false);
            this.groupDateRange.PerformLayout();
            this.panelBetween.ResumeLayout(false);
            this.panelBetween.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dateUpperBound)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateLowerBound)).EndInit();
            this.panelOverLast.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.comboOverLast)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupSourceDestination)).EndInit();
            this.groupSourceDestination.ResumeLayout(false);
            this.groupSourceDestination.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboTarget)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupVM)).EndInit();
            this.groupVM.ResumeLayout(false);
            this.groupVM.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupDuration)).EndInit();
            this.groupDuration.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupJobStatus)).EndInit();
            this.groupJobStatus.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkJobAborted)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkJobCancelled)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkJobFailed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkJobCompleted)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupTaskStatus)).EndInit();
            this.groupTaskStatus.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkTaskAborted)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkTaskFailed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkTaskCanceled)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkTaskSuccessful)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
