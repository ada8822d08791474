/*
 * Presents the list of virtual appliance configurations and handles adding, editing, removing and
 * redeploying them. Reloads rebuild the binding list from VAProvider while a wait form is shown,
 * and a static monitor makes a reload skip when another thread is already running one. Editing
 * looks up the appliance's VM and deployment, then raises ConfigureVirtualApplianceEvent. Removal
 * may first show a remove-connection dialog and then a delete dialog, calls the provider,
 * publishes a host-name event per connection and reloads. Background event handlers poll until the
 * inventory cache finishes loading, then marshal the reload onto the UI thread through the view
 * control.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.ConfigOptionsModule.Views;
using Zalvitec.ixleVan.Client.ConfigOptionsModule.Presenters;
using Zalvitec.ixleVan.Client.InventoryModule.Interfaces;
using Zalvitec.ixleVan.Client.InventoryModule.Presenters;
using Zalvitec.ixleVan.Client.InventoryModule.Views;
using Zalvitec.ixleVan.Client.InventoryModule.WorkItems;
using Zalvitec.ixleVan.Client.InventoryModule.WorkItems.Arguments;
using Zalvitec.ixleVan.Client.VirtualAppliance.Common;
using Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard;
using Zalvitec.ixleVan.Client.VirtualAppliance.Interfaces;
using Zalvitec.ixleVan.Client.VirtualAppliance.ListItems;
using Zalvitec.ixleVan.Client.VirtualAppliance.UserControls;
using Zalvitec.ixleVan.Client.VirtualAppliance.WorkItems;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Windows.Forms.Dialogs;
using System.Threading;

namespace Zalvitec.ixleVan.Client.VirtualAppliance.Presenters
{
    public class VAConfigurationPresenter
    {
        /// <summary>
        /// One list item per configuration returned by VAProvider; the whole list is cleared and
        /// refilled on every reload rather than updated in place.
        /// </summary>
        private readonly VAConfigurationBindingList<VAConfigurationListItem> _vaConfigurationBindingList =
                        new VAConfigurationBindingList<VAConfigurationListItem>();

        /// <summary>
        /// Event that will be raised when the configuring a virtual appliance. 
        /// </summary>
        [EventPublication("Global::ixleVan//Client//ConfigureVirtualApplianceEvent", PublicationScope.WorkItem)]
        public event EventHandler<DataEventArgs<VADeploymentDTO>> ConfigureVirtualApplianceEvent;

        internal VAConfigurationView View { get; set; }

        [ServiceDependency]
        public WorkItem Workitem { get; set; }

        [ServiceDependency]
        public IVirtualApplianceProvider VAProvider { get; set; }

        [ServiceDependency]
        public IConfigurationOptionsProvider ConfigProvider { get; set; }

        [ServiceDependency]
        public IInventoryProvider InventoryProvider { get; set; }

        [ServiceDependency]
        public ILinuxFLRProvider LinuxFLRProvider { get; set; }

        internal VAConfigurationBindingList<VAConfigurationListItem> ConfigurationBindingList
        {
            get { return _vaConfigurationBindingList; }
        }

        /// <summary>
        /// Static, so it is shared by every presenter instance; while one thread holds it in
        /// GetSearchResult, a reload started from any other thread is skipped instead of queued.
        /// </summary>
        private static object _loadOnceKey = new object();

        /// <summary>
        /// Written by JobViewSummaryCountChangedHandler and read by DialogResults, so it reflects
        /// the most recent job summary event received.
        /// </summary>
        private bool _jobsAreQued;

        /// <summary>
        /// Gets the search result asynchronously
        /// </summary>
        private void GetSearchResultAsync()
        {
            // Change notifications are switched off while the list is cleared and refilled, so
            // bound controls do not react to each individual add or remove.
            _vaConfigurationBindingList.RaiseListChangedEvents = false;
            _vaConfigurationBindingList.Clear();
            
            var dtos = VAProvider.GetAllVirtualApplianceConfigurations();
            
            foreach (VirtualApplianceConfigDTO dto in dtos)
            {
                var item = new VAConfigurationListItem(dto);
                _vaConfigurationBindingList.Add(item);
            }
            
            _vaConfigurationBindingList.RaiseListChangedEvents = true;
        }

        /// <summary>
        /// Raises VirtualApplianceRemoved once per connection, carrying that connection's host
        /// name; an appliance with three connections produces three events, and one with no
        /// connections produces none.
        /// </summary>
        private void VirtualApplianceRemovedEvent(VirtualApplianceDTO vaDTO)
        {
            foreach (VirtualApplianceConnectionDTO connectionDTO in vaDTO.VAConnections)
            {
                if (VirtualApplianceRemoved != null)
                {
                    VirtualApplianceRemoved(this, new DataEventArgs<string>(connectionDTO.HostName));
                }
            }
        }

        /// <summary>
        /// Global scope lets subscribers anywhere in the application learn which host names lost
        /// their appliance.
        /// </summary>
        [EventPublication("Global::ixleVan//Client//VirtualApplianceConfigurationRemoved", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<string>> VirtualApplianceRemoved;

        /// <summary>
        /// Reloads the list first and then pushes the current Linux FLR options to the view.
        /// </summary>
        internal void InitializeView()
        {
            GetSearchResult();
            View.SetData(GetLinuxFileLevelRestoreDTO());
        }

        /// <summary>
        /// OK reloads the list and may warn about queued jobs; Cancel only refreshes the view
        /// state; any other result is ignored.
        /// </summary>
        internal void DialogResults(DialogResult dialogResult) 
        {
            switch (dialogResult)
            {
                case DialogResult.OK:
                {
                    GetSearchResult();

                    // The warning appears only if the last job summary reported a queued activity
                    // count above zero.
                    if (_jobsAreQued)
                    {
                        MessageBox.Show(
                            ixleVanCommonStrings.VAPasswordChangeMessage);
                    }
                    break;
                }
                case DialogResult.Cancel:
                {
                    View.UpdateViewState();
                    break;
                }
            }
        }

        /// <summary>
        /// Adds new VA
        /// </summary>
        internal void AddNewVA()
        {
            Command command = Workitem.Commands.Get("ShowAddVAView");
            command.Execute();
        }

        /// <summary>
        /// Edit VA
        /// </summary>
        /// <param name="configDto">VA dto</param>
        internal void EditVA(VirtualApplianceConfigDTO configDto)
        {
            // Editing happens only under the VA work-item controller; any other work item, or
            // none, makes this call return without doing anything.
            if (Workitem == null) return;
            if (Workitem is ControlledWorkItem<VAWorkItemController>)
            {
                // A null result means the appliance's VM is not in the inventory, and the user
                // gets a message naming the appliance instead.
                var vmDTO = InventoryProvider.GetVirtualMachineByUuid(configDto.VirtualApplianceDTO.VirtualApplianceUUID);
                if (vmDTO != null)
                {
                    var deploymentDTO = VAProvider.GetVirtualApplianceDeployment(vmDTO);
                    // Nothing visible happens when there is no subscriber or the provider returns
                    // no deployment for the VM.
                    if (ConfigureVirtualApplianceEvent != null && deploymentDTO != null)
                    {
                        ConfigureVirtualApplianceEvent(this, new DataEventArgs<VADeploymentDTO>(deploymentDTO));
                    }
                }
                else
                {
                    MessageBox.Show(string.Format(ixleVanCommonStrings.VACannotBeFound, configDto.VirtualApplianceDTO.Name),
                        ixleVanCommonStrings.VAReconfig, MessageBoxButtons.OK); 
                }
            }
        }

        /// <summary>
        /// Remove VA
        /// </summary>
        /// <param name="configDtos">VA dtos</param>
        public void RemoveVitualAppliances(List<VirtualApplianceConfigDTO> configDtos)
        {
            // With an empty input list the method returns before any dialog is shown.
            var applianceList = configDtos.Select(x => x.VirtualApplianceDTO).ToList();

            if (applianceList.Count == 0) return;

            if (Workitem != null && Workitem is ControlledWorkItem<VAWorkItemController>)
            {
                // Only the first appliance's VM is checked for a deployment; every selected
                // appliance still goes on to the delete dialog.
                var vmDTO = InventoryProvider.GetVirtualMachineByUuid(applianceList[0].VirtualApplianceUUID);

                if (vmDTO != null)
                {
                    var deploymentDTO = VAProvider.GetVirtualApplianceDeployment(vmDTO);
                    // Reuses the registered RemoveConnectionView work item if one exists and
                    // otherwise adds a new one; either way it is disposed when the using block
                    // ends.
                    if (deploymentDTO != null)
                    {
                        //if the Vaconfig was removed from the console then the VM still exists, hence check
                        //if the VM is connected to the console and if that connection is enable for backup, then
                        //remove the connection
                        using (var removeconnCommand = Workitem.WorkItems.Get<ControlledWorkItem<RemoveConnectionWorkItemController>>("RemoveConnectionView") ??
                                                       Workitem.WorkItems.AddNew
                                                           <ControlledWorkItem<RemoveConnectionWorkItemController>>())
                        {
                            var removeNodeInputArgs = new RemoveConnectionWorkItemInputArgs(deploymentDTO, true, false);

                            // Cancel here abandons the whole removal before the delete dialog; any
                            // other result continues.
                            if (removeconnCommand.Controller.ShowDialog(removeNodeInputArgs) == DialogResult.Cancel)
                            {
                                return;
                            }
                        }
                    }
                }
            }

            // The dialog's DeleteVM choice is passed through to the provider.
            var virtualApplianceRemovalView = new VADeleteView(configDtos);
            virtualApplianceRemovalView.ShowDialog();
            if (virtualApplianceRemovalView.DialogResult == DialogResult.OK)
            {
                string errorDescription;
                // The provider returns the single appliance it failed on, or null, along with an
                // error text. For example, if A, B and C are removed and B fails, the user sees
                // B's error, removal events fire for A's and C's connections, and the list
                // reloads.
                var failedVaDto = VAProvider.RemoveVirtualAppliances(applianceList,
                    virtualApplianceRemovalView.DeleteVM, out errorDescription);
                if (failedVaDto != null)
                {
                    MessageBox.Show(
                                      string.Format(
                                          ixleVanCommonStrings.VirtualApplianceDeletionError,
                                          failedVaDto.Name.Trim(),
                                          errorDescription.Trim()),
                                      ixleVanCommonStrings.Error,
                                      MessageBoxButtons.OK,
                                      MessageBoxIcon.Error);
                    applianceList.Remove(failedVaDto);
                }
                foreach (var vaDto in applianceList)
                {
                    VirtualApplianceRemovedEvent(vaDto);
                }

                // The list reloads whether or not a failure occurred.
                GetSearchResult();
            }
        }

        public ConfigOptionsLinuxFLRDTO GetLinuxFileLevelRestoreDTO()
        {
            // The `as` cast gives null if the stored options are not Linux FLR options.
            return ConfigProvider.GetConfigOptionsDTO(ConfigOptionsTypes.LinuxFLR) as
                ConfigOptionsLinuxFLRDTO;
        }

        public void SaveConfigForLinixFLR(ConfigOptionsLinuxFLRDTO dto)
        {
            // Options are handed to the provider first and then written to the database.
            ConfigProvider.SaveConfigOptions(dto);
            ConfigProvider.SaveConfigOptionsToDB();
        }

        /// <summary>
        /// Gets the search result
        /// </summary>
        public void GetSearchResult()
        {
            // TryEnter does not wait: if another thread holds the lock, this call returns without
            // reloading. The finally block releases the lock even if showing the wait form throws.
            if (Monitor.TryEnter(_loadOnceKey))
            {
                try
                {
                    // GetSearchResultAsync is passed to WaitForm.Show along with the loading
                    // message, and the view is repainted afterwards.
                    WaitForm.Show(ixleVanCommonStrings.VirtualApplianceLoading, GetSearchResultAsync);

                    ((Control)View).Refresh();
                }
                finally
                {
                    Monitor.Exit(_loadOnceKey);
                }
            }
        }

        /// <summary>
        /// Raised by ShowVADeployWizard.
        /// </summary>
        [EventPublication("Global::ixleVan//Client/LaunchVADeploymentEvent", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<VADeploymentDTO>> DeployVAEvent;

        [EventSubscription("Global::ixleVan//Client//JobViewSummaryCountChanged", ThreadOption.UserInterface)]
        public void JobViewSummaryCountChangedHandler(object sender, JobViewSummaryEventArgs e)
        {
            // True whenever at least one activity is queued.
            _jobsAreQued = e.JobViewSummaryDTO.CurrentQueuedActivityCount > 0;
        }

        public void ShowVADeployWizard()
        {
            // A fresh, empty deployment DTO, so subscribers start a new deployment rather than
            // working on an existing one.
            VADeploymentDTO vADeploymentDTO = new VADeploymentDTO();
            if(DeployVAEvent != null)
            {
                DeployVAEvent(this, new DataEventArgs<VADeploymentDTO>(vADeploymentDTO));
            }
        }

        [EventSubscription("Global::ixleVan//Client//VaReconfigLFLR", ThreadOption.UserInterface)]
        public void SaveConfigDataHandler(object sender, DataEventArgs<ConfigOptionsLinuxFLRDTO> e)
        {
            // The received Linux FLR options replace whatever the view is showing.
            this.View.SetData(e.Data);
        }

        [EventSubscription("Global::ixleVan//Client/VADeploymentCompletedEvent", ThreadOption.Background)]
        public void VADeploymentCompleted(object sender, DataEventArgs<Guid> e)
        {
            // Runs on a background thread and waits 500 ms, then polls every 500 ms with no limit
            // until the inventory cache stops loading. Invoke is needed because the view is a
            // control owned by the UI thread. For example, a cache that loads for 1.2 s delays the
            // reload by about 1.5 s.
            Thread.Sleep(500);
            while (this.InventoryProvider.IsCacheLoading())
            {
                Thread.Sleep(500);
            }
            ((Control)View).Invoke(new MethodInvoker(() =>
            {
                this.GetSearchResult();
                this.View.SetData(GetLinuxFileLevelRestoreDTO());
            }));
        }

        [EventSubscription("Global::ixleVan//Client//VaReconfigProperties", ThreadOption.Background)]
        public void OnVAPropertiesChanged(object sender, EventArgs e)
        {
            // Same wait-and-marshal pattern as VADeploymentCompleted, but only the appliance list
            // is reloaded.
            Thread.Sleep(500);
            while (this.InventoryProvider.IsCacheLoading())
            {
                Thread.Sleep(500);
            }
            ((Control)View).Invoke(new MethodInvoker(() => this.GetSearchResult()));
        }
    }
}
