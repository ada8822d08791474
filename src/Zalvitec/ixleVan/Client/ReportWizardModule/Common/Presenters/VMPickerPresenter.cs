/*
 * Runs the wizard page where virtual machines are chosen for a report. GetVms turns the job
 * provider's task VMs into picker rows, narrowed by whether the report is a replication type and
 * by the host, repository, VM-name and PM-name filters already on the shared ReportDTO.
 * InitializeView shows those rows, and UpdateModel writes the chosen names back into whichever
 * name filters exist. ValidateData requires at least one chosen VM. The job provider must be set
 * before GetVms runs, and the repository provider too when a repository name and ID are both
 * present.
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
using Zalvitec.ixleVan.Facade.Enumerations;
using System.Globalization;

namespace Zalvitec.ixleVan.Client.ReportWizardModule.Common.Presenters
{
    public class VMPicker_Presenter : wizardPagePresenter
    {
        /// <summary>
        /// InvType value that sorts rows: with a PM-name filter only rows of this InvType pass, and
        /// with a VM-name filter only rows of any other InvType pass.
        /// </summary>
        private const int HostInventoryType = 3;

        IJobProvider _jobService;
        [ServiceDependency]
        public IJobProvider JobService
        {
            set { _jobService = value; }
        }

        IRepositoryProvider _repositoryService;
        [ServiceDependency]
        public IRepositoryProvider RepositoryService
        {
            set { _repositoryService = value; }
        }

        [Microsoft.Practices.ObjectBuilder.InjectionConstructor]
        public VMPicker_Presenter([ServiceDependency] WorkItem workItem)
            : base(workItem)
        {
            //to reference this object in any clients using the work item
            _workItem.Items.Add(this);
        }

        internal IVMPicker View
        {
            get { return (_view as IVMPicker); }
            set
            {
                _view = value;
            }
        }

        /// <summary>
        /// Builds rows in task-VM order. Each VM goes through one of three branches chosen by which
        /// filters are present. Within each branch the conditions exclude one another, so a VM is
        /// added at most once.
        /// </summary>
        public List<VMPickerRow> GetVms(ReportDTO reportDTO)
        {

            try
            {
                List<VMPickerRow> result = new List<VMPickerRow>();
                
                string client = string.Empty;

                if (reportDTO.InputFilters.ContainsKey(Constants.FilterNames.FILTER_HOST_NAME))
                {
                    // The host and repository-name values must be strings, or the casts throw;
                    // null or empty values count as absent.
                    client = (string)reportDTO.InputFilters[Constants.FilterNames.FILTER_HOST_NAME].Value;
                }

                string repositoryName = string.Empty;
                if( reportDTO.InputFilters.ContainsKey( Constants.FilterNames.FILTER_REPOSITORY_NAME ) )
                {
                    repositoryName = (string)reportDTO.InputFilters[ Constants.FilterNames.FILTER_REPOSITORY_NAME].Value;
                }

                object repositoryId = null;
                if (reportDTO.InputFilters.ContainsKey(Constants.FilterNames.FILTER_REPOSITORY_ID))
                {
                    repositoryId = reportDTO.InputFilters[Constants.FilterNames.FILTER_REPOSITORY_ID].Value; 
                }

                List<string> vmUuids = new List<string>();
                // The repository's VM UUIDs load only when both a name and an ID are present. The
                // ID's string form must parse as a GUID, or the Guid constructor throws
                // FormatException, which is logged and rethrown. With a name but no ID the list
                // stays empty, so the repository checks below reject every VM.
                if (!string.IsNullOrEmpty(repositoryName) && repositoryId != null)
                {
                    List<VirtualMachineNodeDTO> vms = _repositoryService.GetAllVMsByRepositoryID(new Guid(repositoryId.ToString()));
                    vmUuids.AddRange(vms.Select(vm => vm.UUID));
                }

                string emptyVmUuid = Guid.Empty.ToString();
                // Replication reports keep only task VMs that have a target address, and all other
                // report types keep only those without one. The provider is called once, and the
                // filter runs lazily as the loop below enumerates it.
                bool isReplicationReported = ((reportDTO.Type == ReportType.ReplicationJobTask) || (reportDTO.Type == ReportType.ReplicationJobTaskDetails));
                IEnumerable<TaskVMDTO> allVms = (isReplicationReported ? _jobService.GetTaskVMs().Where(item => item.TargetAddress != null).Select(item => item) : _jobService.GetTaskVMs().Where(item => item.TargetAddress == null).Select(item => item));

                foreach (var vm in allVms)
                {
                    VMPickerRow vmRow = new VMPickerRow(true, vm.VMName, vm.SourceAddress);

                    // First branch, used when a host is set and no PM-name filter exists. The
                    // source address must equal the host ignoring case. Then the UUID must be in
                    // the repository list, or differ from the all-zero GUID when no repository is
                    // named. A VM-name filter also drops rows of HostInventoryType. E.g. host
                    // "h1", no repository and a VM-name filter: a VM on "H1" is dropped with
                    // InvType 3 and kept with InvType 1.
                    if (!string.IsNullOrEmpty(client) && !reportDTO.InputFilters.ContainsKey( Constants.FilterNames.FILTER_PM_NAME ) )
                    {
                        if (!string.IsNullOrEmpty(vm.SourceAddress) && client.ToUpper(CultureInfo.CurrentCulture).Equals(vm.SourceAddress.ToUpper(CultureInfo.CurrentCulture)))
                        {
                            if (!string.IsNullOrEmpty(repositoryName))
                            {
                                if (vmUuids.Contains(vm.VMUuid))
                                {
                                    if (reportDTO.InputFilters.ContainsKey(Constants.FilterNames.FILTER_VM_NAME))
                                    {
                                        if (vm.InvType != HostInventoryType)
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
                            else
                            {
                                if (vm.VMUuid != emptyVmUuid)
                                {
                                    if (reportDTO.InputFilters.ContainsKey(Constants.FilterNames.FILTER_VM_NAME) && vm.InvType != HostInventoryType)
                                    {
                                        result.Add(vmRow);
                                    }
                                    if (!reportDTO.InputFilters.ContainsKey(Constants.FilterNames.FILTER_VM_NAME))
                                    {
                                        result.Add(vmRow);
                                    }
                                }
                            }
                        }
                    }
                    else if (!string.IsNullOrEmpty(repositoryName))
                    {
                        if (vmUuids.Contains(vm.VMUuid))
                        {
                            if (!string.IsNullOrEmpty(client) && !reportDTO.InputFilters.ContainsKey(Constants.FilterNames.FILTER_PM_NAME))
                            {
                                if (!string.IsNullOrEmpty(vm.SourceAddress) && client.ToUpper(CultureInfo.CurrentCulture).Equals(vm.SourceAddress.ToUpper(CultureInfo.CurrentCulture)))
                                {
                                    if (reportDTO.InputFilters.ContainsKey(Constants.FilterNames.FILTER_VM_NAME))
                                    {
                                        if (vm.InvType != HostInventoryType)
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
                            else
                            {
                                // With neither name filter every repository member is kept. A
                                // PM-name filter alone keeps only rows of HostInventoryType, and a
                                // VM-name filter alone keeps only other rows. With both filters,
                                // the two else-if arms together accept every InvType.
                                if (!reportDTO.InputFilters.ContainsKey(Constants.FilterNames.FILTER_PM_NAME) && !reportDTO.InputFilters.ContainsKey(Constants.FilterNames.FILTER_VM_NAME))
                                {
                                    result.Add(vmRow);
                                }
                                else if(reportDTO.InputFilters.ContainsKey(Constants.FilterNames.FILTER_PM_NAME) && vm.InvType == HostInventoryType)
                                {
                                    result.Add(vmRow);
                                } 
                                else if(reportDTO.InputFilters.ContainsKey(Constants.FilterNames.FILTER_VM_NAME) && vm.InvType != HostInventoryType)
                                {
                                    result.Add(vmRow);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Third branch, used when no repository is named and either no host is set
                        // or a PM-name filter exists, so the host is not compared. Only the
                        // all-zero GUID check applies before the same three-way choice.
                        if (vm.VMUuid != emptyVmUuid)
                        {
                            if (!reportDTO.InputFilters.ContainsKey(Constants.FilterNames.FILTER_PM_NAME) && !reportDTO.InputFilters.ContainsKey(Constants.FilterNames.FILTER_VM_NAME))
                            {
                                result.Add(vmRow);
                            }
                            else if (reportDTO.InputFilters.ContainsKey(Constants.FilterNames.FILTER_PM_NAME) && vm.InvType == HostInventoryType)
                            {
                                result.Add(vmRow);
                            }
                            else if (reportDTO.InputFilters.ContainsKey(Constants.FilterNames.FILTER_VM_NAME) && vm.InvType != HostInventoryType)
                            {
                                result.Add(vmRow);
                            }
                        }
                    }
                }

                return result;

            }
            catch (Exception e)
            {
                // Logged by message and then in full, then rethrown with the original stack.
                Zalvitec.Logging.Logger.Get().WriteError("VMPP get vms exception: {0}", e.Message);
                Zalvitec.Logging.Logger.Get().WriteError(e);
                throw;
            }
        }

        /// <summary>
        /// Any exception from GetVms reaches the caller after it has been logged.
        /// </summary>
        public void InitializeView()
        {
            ReportDTO report = (_workItem as ReportWizardCommonWorkItem).ReportDTO;

            View.SetData(this.GetVms(report));

        }

        /// <summary>
        /// Copies the selected names only into name filters that already exist, and only when at
        /// least one name is selected. E.g. selection ["vm1"] with just a PM-name filter replaces
        /// that filter with "in" over ["vm1"] and adds no VM-name filter. An empty selection leaves
        /// both filters as they were. When both filters exist, they share the same list instance.
        /// </summary>
        internal void UpdateModel()
        {
            List<string> vmNames = this.View.GetSelectedVMNames();
            ReportDTO report = (this._workItem as ReportWizardCommonWorkItem).ReportDTO;

            if( vmNames.Count >= 1 && report.InputFilters.ContainsKey(FilterNames.FILTER_VM_NAME))
            {
                if (report.InputFilters.ContainsKey(FilterNames.FILTER_VM_NAME))
                {
                    report.InputFilters.Remove(FilterNames.FILTER_VM_NAME);
                }

                report.InputFilters[FilterNames.FILTER_VM_NAME] = new InputFilter 
                { 
                     Condition = "in", JoinBy = "and", Value = vmNames
                };
            }

            if (vmNames.Count >= 1 && report.InputFilters.ContainsKey(FilterNames.FILTER_PM_NAME))
            {
                if (report.InputFilters.ContainsKey(FilterNames.FILTER_PM_NAME))
                {
                    report.InputFilters.Remove(FilterNames.FILTER_PM_NAME);
                }

                report.InputFilters[FilterNames.FILTER_PM_NAME] = new InputFilter
                {
                    Condition = "in",
                    JoinBy = "and",
                    Value = vmNames                    
                };
            }
        }


        /// <summary>
        /// With no VM selected, the view is told the settings are invalid and ValidSettings is not
        /// called.
        /// </summary>
        internal void ValidateData()
        {
            List<VMPickerRow> selectedVMs = this.View.GetSelectedVMs();

            if (selectedVMs.Count <= 0)
            {
                this.View.InvalidSettings();
                return;
            }

            this.View.ValidSettings();
        }
    }

}
