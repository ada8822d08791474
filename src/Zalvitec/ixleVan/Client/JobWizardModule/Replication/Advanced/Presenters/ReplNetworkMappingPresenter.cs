/*
 * Drives the network mapping page of the replication wizard. Source rows come from the adapters of
 * the replicated machine, the target list from the networks of the chosen host, and validation
 * demands a network for every mapped row. The target host arrives through the TargetHostChanged
 * event and is cached in a field, so PopulateTargetNetwork adds nothing until that event has
 * fired. Preseed adapters are copied into the template's network mappings once per preseed change.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.JobWizardModule.Common;
using Zalvitec.ixleVan.Client.JobWizardModule.Common.Interfaces;
using Zalvitec.ixleVan.Client.JobWizardModule.Common.Items;
using Zalvitec.ixleVan.Client.JobWizardModule.Replication.Advanced.Interfaces;
using Zalvitec.ixleVan.Client.JobWizardModule.Replication.Common.Adapters;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Replication;
using Zalvitec.ixleVan.Facade.VirtualMachine;
using Zalvitec.Windows.Forms.Dialogs;
using Zalvitec.ixleVan.Localization.Properties;


namespace Zalvitec.ixleVan.Client.JobWizardModule.Replication.Advanced.Presenters
{
    public class ReplNetworkMappingPresenter : WizardPagePresenter
    {
        public bool IsDirty { get; set; }

        public bool IsPreseedDirty { get; set; }

        [EventSubscription("Global::ixleVan//Client//TargetHostChanged", ThreadOption = ThreadOption.UserInterface)]
        public void HostChanged(object sender, HostChangedEventArgs e)
        {
            IsDirty = true;
            // Caches the host that PopulateTargetNetwork and TargetHostSystemNodeDTO read.
            _targetHostSystemNodeDTO = e.HostSystemNodeDTO;
        }

        [EventSubscription("Global::ixleVan//Client//TargetPreseedVmChanged", ThreadOption = ThreadOption.UserInterface)]
        public void PreseedChanged(object sender, PreseedVirtualMachineChangedEventArgs e)
        {
            IsPreseedDirty = true;
        }

        [EventSubscription("Global::ixleVan//Client//JobWizardClearResources", ThreadOption = ThreadOption.UserInterface)]
        public void WizardClearResources(object sender, DataEventArgs<JobTemplateDTO> e)
        {
            IsDirty = true;
            View.Reset();
        }
        

        #region Private Fields

        private HostSystemNodeDTO _targetHostSystemNodeDTO;

        #endregion

        private IReplicationWorkItem ReplicationWorkItem
        {
            get { return _workItem as IReplicationWorkItem; }
        }

        #region Public Properties

        public IReplNetworkMappingView View { get; set; }

        public HostSystemNodeDTO TargetHostSystemNodeDTO
        {
            get { return _targetHostSystemNodeDTO; }
        }

        /// <summary>
        /// Reads straight from the work item, so it reflects whatever the work item currently holds
        /// in Adapters.
        /// </summary>
        public IList<VirtualMachineAdapter> VirtualMachineAdapters
        {
            get { return ReplicationWorkItem.Adapters; }
        }

        #endregion

        #region Delegates

        private delegate void RetrieveAdaptersDelegate();

        #endregion

        [InjectionConstructor]
        public ReplNetworkMappingPresenter([ServiceDependency] WorkItem workItem)
            : base(workItem)
        {
            _workItem.Items.Add(this);

        }

        /// <summary>
        /// Same flow as the disk page: failed-over jobs disable the controls, which are hidden
        /// around handing RetrieveAdapters to WaitForm and shown afterwards.
        /// </summary>
        internal void Initialize()
        {
            if (ReplicationWorkItem.ReplicationJobTemplate.IsFailedOver)
            {
                View.DisableControls();
            }
            else
            {
                View.EnableControls();
            }

            View.HideControls();
            //get the vms
            WaitForm.Show(ixleVanCommonStrings.ReplicationWizardGatherAdaptersMessage, new RetrieveAdaptersDelegate(ReplicationWorkItem.RetrieveAdapters));
            View.ShowControls();
        }

        /// <summary>
        /// Rows are numbered from 1 in adapter order, so the third adapter becomes row 3 with its
        /// own key and name. A null adapter list gives one placeholder row numbered 0 with key 0,
        /// and an empty list gives no rows.
        /// </summary>
        internal void PopulateSourceNetwork()
        {
            View.NetworkMappingRowList.Clear();

            if (VirtualMachineAdapters != null)
            {
                IList<VirtualMachineAdapter> adapters = VirtualMachineAdapters;

                for (int i = 0; i < adapters.Count; i++)
                {
                    int key = adapters[i].key;
                    string name = adapters[i].Name;
                    View.NetworkMappingRowList.Add(new ReplNetworkMappingRow(i + 1, key, name));

                }
            }
            else
            {
                View.NetworkMappingRowList.Add(new ReplNetworkMappingRow(0,
                    0,
                    ixleVanCommonStrings.CouldNotLoadNetworks));
            }
        }

        internal void PopulateTargetNetwork()
        {

            HostSystemNodeDTO dto = TargetHostSystemNodeDTO;
            // With no host cached, the existing target list is left as it is rather than cleared.
            if (dto != null)
            {
                View.NetworkListItems.Clear();

                int esx;

                int.TryParse(dto.Version.Substring(0, 1), out esx);

                foreach (NetworkDTO networkDTO in dto.Networks)
                {

                    // Non-distributed networks are always offered; distributed port groups only
                    // when IsDvsPortGroup is set and TargetVcConnectionId is not Guid.Empty.
                    if (!(networkDTO is DistributedVirtualPortgroupNetworkDTO) ||
                        ((((DistributedVirtualPortgroupNetworkDTO)networkDTO).IsDvsPortGroup && !(ReplicationJobTemplate.TargetVcConnectionId == Guid.Empty))))
                    {

                        NetworkListItem item = new NetworkListItem { Name = networkDTO.Name };

                        // Skips items the list already reports through Contains.
                        if (!View.NetworkListItems.Contains(item))
                            View.NetworkListItems.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// Same contract as the disk page: returns false when no preseed change is pending.
        /// Otherwise it clears the flag and replaces NetworkMappings with one mapping per preseed
        /// adapter (key to adapter name), leaving it empty when there are none.
        /// </summary>
        internal bool SetPreseedNetworkValues()
        {
            if (!IsPreseedDirty) return false;

            IsPreseedDirty = false;

            ReplicationWorkItem.ReplicationJobTemplate.NetworkMappings = new List<ReplicationNetworkMapping>();

            if (ReplicationWorkItem.PreseedAdapters == null) return true;

            foreach (VirtualMachineAdapter adapter in ReplicationWorkItem.PreseedAdapters)
            {
                ReplicationWorkItem.ReplicationJobTemplate.NetworkMappings.Add(new ReplicationNetworkMapping(adapter.key, adapter.Name));
            }
            return true;
        }
        

        /// <summary>
        /// Hands saved adapter-key to network-name pairs to the view; a repeated Key would make
        /// Dictionary.Add throw.
        /// </summary>
        internal void SetForEdit()
        {   
            var adapterMappings = new Dictionary<int, string>();
            if (ReplicationWorkItem.ReplicationJobTemplate.NetworkMappings != null)
            {
                ReplicationWorkItem.ReplicationJobTemplate.NetworkMappings.ForEach(x => adapterMappings.Add(x.Key, x.TargetNetworkName));
            }

            View.SetNetworks(adapterMappings);
        }

        /// <summary>
        /// Marks every source row as mapped to the first target network; expects NetworkListItems
        /// to hold at least one item.
        /// </summary>
        internal void SetDefaults()
        {
            View.NetworkMappingRowList.ForEach(x =>
                                                    {
                                                        x.IsMapped = true;
                                                        x.TargetNetworkName = (View.NetworkListItems[0].Name);
                                                    });
        }

        /// <summary>
        /// The page is invalid as soon as a mapped row has no target network name; unmapped rows
        /// are ignored.
        /// </summary>
        internal void ValidateSettings()
        {
            foreach (ReplNetworkMappingRow row in View.NetworkMappingRowList)
            {
                if (row.IsMapped && string.IsNullOrEmpty(row.TargetNetworkName))
                {
                    View.InvalidSettings();
                    return;
                }
            }
            View.ValidSettings();
        }
    }
}
