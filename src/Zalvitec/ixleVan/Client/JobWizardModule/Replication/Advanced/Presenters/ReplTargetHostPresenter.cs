/*
 * Drives the target host page of the replication wizard. It loads the selectable hosts, checks the
 * template name and the chosen host, and records a preseed virtual machine. The host list and job
 * template live on the replication work item, obtained once in the constructor. Validate pushes
 * the chosen host into it only after every check passes, and SetPreseedVirtualMachine stores the
 * preseed choice before handing RetrievePreseed to WaitForm.
 */
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.JobWizardModule.Common;
using Zalvitec.ixleVan.Client.JobWizardModule.Common.Interfaces;
using Zalvitec.ixleVan.Client.JobWizardModule.Replication.Advanced.Interfaces;
using Zalvitec.ixleVan.Client.JobWizardModule.Replication.Common.Adapters;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.Windows.Forms.Dialogs;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Replication.Advanced.Presenters
{
    public class ReplTargetHostPresenter : WizardPagePresenter
    {
        private readonly IReplicationWorkItem _baseWorkItem;

        public IReplTargetHostView View { get; set; }

        public List<ReplSelectTargetHostListItem> HostTargets
        {
            get { return _baseWorkItem.TargetHostsListItems; }
        }


        #region Delegates

        private delegate void RetrieveTargetHostsDelegate();
        private delegate void RetrievePreseedDelegate();

        #endregion

        [InjectionConstructor]
        public ReplTargetHostPresenter([ServiceDependency] WorkItem workItem) : base(workItem)
        {
            _workItem.Items.Add(this);
            // Uses an 'as' cast, so this is null if the WorkItem is not an IReplicationWorkItem;
            // every member here reads through it.
            _baseWorkItem = _workItem as IReplicationWorkItem;
        }

        /// <summary>
        /// Invalid on an empty template name, or when no host is selected, the host is not valid,
        /// or its LicensedFeatures are null. SetTargetHost runs only once all of these checks pass.
        /// </summary>
        internal void Validate()
        {
            if (string.IsNullOrEmpty(View.TemplateName))
            {
                View.InvalidSettings();
                return;
            }

            //we need to report to the user if selected host is invalid per V-16046
            if (View.SelectedHostItem == null || !View.SelectedHostItem.IsValidHost || View.SelectedHostItem.LicensedFeatures == null)
            {
                View.InvalidSettings();
                return;
            }

            _baseWorkItem.SetTargetHost(View.SelectedHostItem);
            View.ValidSettings();
        }

        internal void SetPreseedVirtualMachine(VirtualMachineNodeDTO vm)
        {
            // A null machine is stored as an empty UUID; if that equals the template's seeded
            // UUID, the call returns before touching the view or fetching anything.
            var uuid = vm == null ? string.Empty : vm.UUID;

            if (_baseWorkItem.ReplicationJobTemplate.SeededVirtualMachineUuid == uuid) return;

            View.SetPreseedValue(uuid);
            
            if (vm != null)
            {
                View.SetTargetVmName(vm.Name);
            }
            else
            {
                View.SetDefaultTargetVmName();
            }
            
            _baseWorkItem.ReplicationJobTemplate.SeededVirtualMachineUuid = uuid;

            _baseWorkItem.PreseedVirtualMachineDTO = vm;

            WaitForm.Show(ixleVanCommonStrings.ReplicationWizardGatherPreseedMessage, new RetrievePreseedDelegate(_baseWorkItem.RetrievePreseed));
        }

        /// <summary>
        /// After this, HostTargets returns null until the work item's list is set again.
        /// </summary>
        internal void Cleanup()
        {
            _baseWorkItem.TargetHostsListItems = null;
        }

        internal void Initialize()
        {

            if (_baseWorkItem.ReplicationJobTemplate.IsFailedOver)
            {
                View.DisableControls();
            }
            else
            {
                View.EnableControls();
            }

            View.HideControls();
            WaitForm.Show(ixleVanCommonStrings.ReplicationWizardGatherHostMessage, new RetrieveTargetHostsDelegate(_baseWorkItem.RetrieveTargetHosts));
            View.ShowControls();
        }
    }
}
