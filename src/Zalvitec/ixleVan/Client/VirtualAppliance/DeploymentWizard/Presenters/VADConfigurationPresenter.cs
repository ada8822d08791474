/*
 * Runs the reconfiguration page for an existing virtual appliance deployment. It puts the
 * properties view and the configuration view into their workspaces and compares the edited
 * deployment settings with the live VM. Depending on what changed, it saves the appliance record,
 * reconfigures the VM, or updates the Linux FLR option. AddViews and Initialize set DeploymentDTO
 * from the input args, and every other method works on that shared DTO. StartReconfiguration calls
 * IsVAConfigChanged, which sets RemoveScratchDisk and ReconfigVA, and then shows the connection
 * removal dialog before calling ReconfigVirtualAppliance. SaveVirtualAppliance sets
 * ipOverrideChanged, which StartReconfiguration later reads to decide whether to publish a
 * properties event.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Infragistics.Practices.CompositeUI.WinForms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.UIElements;
using Microsoft.Practices.CompositeUI.Utility;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Interfaces;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.VirtualAppliance.WorkItems;
using Constants=Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Constants;
using Zalvitec.ixleVan.Client.InventoryModule;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Client.InventoryModule.WorkItems;
using Zalvitec.ixleVan.Client.InventoryModule.WorkItems.Arguments;

namespace Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Presenters
{
    public class VADConfigurationPresenter : GenericPresenterBase<IVADConfiguration>
    {
        /// <summary>
        /// Set to true by SaveVirtualAppliance when it saves a change. StartReconfiguration reads
        /// it to decide whether to raise OnVaPropertiesChanged when no full reconfiguration runs.
        /// Nothing in this class resets it.
        /// </summary>
        public bool ipOverrideChanged = false;

        #region Published Events
        /// <summary>
        /// Globally scoped topic. SaveLinuxFLROption raises it with the Linux FLR options as they
        /// stand after its update.
        /// </summary>
        [EventPublication("Global::ixleVan//Client//VaReconfigLFLR", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<ConfigOptionsLinuxFLRDTO>> OnVaLFLRChanged;
        /// <summary>
        /// Raised by StartReconfiguration when neither the VM layout nor the password changed but
        /// saved properties did.
        /// </summary>
        [EventPublication("Global::ixleVan//Client//VaReconfigProperties", PublicationScope.Global)]
        public event EventHandler<EventArgs> OnVaPropertiesChanged;
        #endregion

        #region Constructor
        public VADConfigurationPresenter(WorkItem workitem)
            : base (workitem)
        {
        }
        #endregion

        #region Dependency Service
        /// <summary>
        /// Gets or sets the VA service
        /// </summary>
        [ServiceDependency]
        public IVirtualApplianceProvider VAService
        { 
            get; 
            set; 
        }

        [ServiceDependency]
        public IInventoryProvider InventoryProvider
        {
            get;
            set;
        }

        [ServiceDependency]
        public IConfigurationOptionsProvider ConfigProvider
        {
            get;
            set;
        }

        #endregion

        public Zalvitec.ixleVan.Facade.DTO.VADeploymentDTO DeploymentDTO
        {
            get;
            set;
        }
        /// <summary>
        /// Set by IsVAConfigChanged only when the scratch disk size differs, and then handed to the
        /// connection removal dialog. StartReconfiguration runs IsVAConfigChanged before building
        /// that dialog, so the value is current.
        /// </summary>
        private bool RemoveScratchDisk
        {
            get;
            set;
        }
        
        /// <summary>
        /// Published from a thread-pool thread by ReconfigVirtualAppliance, so subscribers run off
        /// the UI thread and may overlap the service call.
        /// </summary>
        [EventPublication("StartVaDeploymentStatus", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<Constants.ProgressConfigEventArgs>> ReconfigStarted;

        #region Initialize

        /// <summary>
        /// Refreshes both views from the current input args. It returns without doing anything
        /// until the properties controller exists, and AddViews is what creates it, so this only
        /// acts once the views have been added.
        /// </summary>
        public override void Initialize()
        {
            VAPropertiesWorkItemController PropertiesController = WorkItem.Items.Get<VAPropertiesWorkItemController>("VAPropertiesModule");
            if (PropertiesController == null)
            {
                return;
            }

            VAConfiguration VAConfigurationView = WorkItem.Items.Get<VAConfiguration>(Constants.SmartPartNames.VAD_CONFIGURATION);
            
            VADeploymentInputArgs args = (VADeploymentInputArgs)InputArgs;
            DeploymentDTO = args.DTO;

            UserControls.VAPropertiesView propertiesView;
            PropertiesController.GetView(PropertiesController.GetDefaultID, out propertiesView);

            propertiesView.Presenter.Initialize(args);
            VAConfigurationView.InitializeFromWorkItem(DeploymentDTO, args);
        }

        /// <summary>
        /// Gets or creates the properties controller and the configuration view under fixed keys,
        /// so later Initialize calls find the same instances. It then shows each view in its
        /// workspace with the same args.
        /// </summary>
        internal void AddViews(IWorkspace PropertiesWS, IWorkspace OptionsWS)
        {
            VAPropertiesWorkItemController PropertiesController = WorkItem.Items.Get<VAPropertiesWorkItemController>("VAPropertiesModule");
            if (PropertiesController == null)
            {
                PropertiesController = WorkItem.Items.AddNew<VAPropertiesWorkItemController>("VAPropertiesModule");
            }

            VAConfiguration VAConfigurationView = WorkItem.Items.Get<VAConfiguration>(Constants.SmartPartNames.VAD_CONFIGURATION);
            if (VAConfigurationView == null)
            {
                VAConfigurationView = WorkItem.Items.AddNew<VAConfiguration>(Constants.SmartPartNames.VAD_CONFIGURATION);
            }

            VADeploymentInputArgs args = (VADeploymentInputArgs)InputArgs;
            DeploymentDTO = args.DTO;
            PropertiesController.Show(PropertiesWS, args);
            
            VAConfigurationView.InitializeFromWorkItem(DeploymentDTO, args);
            OptionsWS.Show(VAConfigurationView);
        }

        /// <summary>
        /// The progress event is queued on the thread pool before the synchronous service call, so
        /// the start notification is not held up by the reconfiguration itself.
        /// </summary>
        private void ReconfigVirtualAppliance()
        {
            if (ReconfigStarted != null)
            {
                ThreadPool.QueueUserWorkItem(delegate
                {
                    ReconfigStarted(this, new DataEventArgs<Constants.ProgressConfigEventArgs>(
                    new Constants.ProgressConfigEventArgs(
                    DeploymentDTO.ID, 
                    AddEditMode.Edit, 
                    DeploymentDTO.VAName,
                    DeploymentDTO.SelectedHostNodeDTO.Name)));

                });
            }
            VAService.ReconfigVirtualAppliance(DeploymentDTO);
        }

        public void StartReconfiguration()
        {
            // None means the dialog was never shown because the VM layout is unchanged. The next
            // check treats None the same as OK.
            DialogResult result = DialogResult.None;

            if (IsVAConfigChanged())
            {
                var removeConnectionWorkItem =
                WorkItem.WorkItems.Get<ControlledWorkItem<RemoveConnectionWorkItemController>>(
                    "RemoveConnectionView") ??
                WorkItem.WorkItems.AddNew<ControlledWorkItem<RemoveConnectionWorkItemController>>();

                using (removeConnectionWorkItem)
                {
                    RemoveConnectionWorkItemInputArgs input = new RemoveConnectionWorkItemInputArgs(DeploymentDTO, false, RemoveScratchDisk);
                    result = removeConnectionWorkItem.Controller.ShowDialog(input); 
                }
            }

            // Any other dialog result, such as Cancel, ends here without reconfiguring and without
            // raising events.
            if (result == DialogResult.OK || result == DialogResult.None)
            {
                // Reconfigures when a layout change was confirmed or the password was edited;
                // otherwise it only notifies listeners about saved properties. Example: with an
                // unchanged layout, the same password and ipOverrideChanged true, only
                // OnVaPropertiesChanged fires.
                if (result == DialogResult.OK || (DeploymentDTO.OriginalPassword != DeploymentDTO.Password))
                {
                    ReconfigVirtualAppliance();
                }
                else
                {
                    if (ipOverrideChanged && OnVaPropertiesChanged != null)
                    {
                        OnVaPropertiesChanged(this, new EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Loads the stored appliance record for the deployment's VM and saves it only when the
        /// host choice, the IP or the password differs.
        /// </summary>
        public void SaveVirtualAppliance()
        {
            Zalvitec.ixleVan.Facade.DTO.VirtualMachineNodeDTO vm = InventoryProvider.GetVirtualMachineByUuid(DeploymentDTO.VirtualMachineUUID);
            
            Zalvitec.ixleVan.Facade.DTO.VirtualApplianceDTO va = VAService.GetVirtualApplianceByVirtualMachine(vm);
            // ClusterDefault is stored as the inverse of VAonHost, so equality here means the host
            // choice changed. For example, VAonHost true with ClusterDefault true counts as a
            // change, and the next line sets ClusterDefault to false.
            if (va.ClusterDefault == DeploymentDTO.VAonHost || DeploymentDTO.IPAddress != va.IPAddressOverride || DeploymentDTO.OriginalPassword != DeploymentDTO.Password)
            {
                va.ClusterDefault = !DeploymentDTO.VAonHost;

                // Turning the override off stores an empty override, which clears any IP set
                // earlier.
                if (!DeploymentDTO.IPAddressOverriden)
                {
                    va.IPAddressOverride = string.Empty;
                }
                else
                {
                    va.IPAddressOverride = DeploymentDTO.IPAddress;
                }
                
                va.Name = DeploymentDTO.VAName;
                va.VirtualApplianceUUID = DeploymentDTO.VirtualMachineUUID;
                va.VirtualApplianceId = DeploymentDTO.ID;
                ipOverrideChanged = true;
                VAService.Save(va);
            }
        }

        #region ConfigOptions
        /// <summary>
        /// The Linux FLR options hold a single appliance UUID. This points that UUID at this VM
        /// when UseVAForFLR is set, and clears it when UseVAForFLR is unset and the UUID currently
        /// points here.
        /// </summary>
        public void SaveLinuxFLROption()
        {
            Zalvitec.ixleVan.Facade.DTO.ConfigOptionsLinuxFLRDTO flrConfigDTO = (Zalvitec.ixleVan.Facade.DTO.ConfigOptionsLinuxFLRDTO)ConfigProvider.GetConfigOptionsDTO(ConfigOptionsTypes.LinuxFLR);
            // The two early returns cover the cases where the stored option already matches the
            // choice, so nothing is saved and no event is raised.
            if (flrConfigDTO.VirtualApplianceUUID == DeploymentDTO.VirtualMachineUUID && DeploymentDTO.UseVAForFLR == true)
            {
                return;
            }
            if (flrConfigDTO.VirtualApplianceUUID != DeploymentDTO.VirtualMachineUUID && DeploymentDTO.UseVAForFLR == false)
            {
                return;
            }

            if (DeploymentDTO.UseVAForFLR)
            {
                flrConfigDTO = new ConfigOptionsLinuxFLRDTO(DeploymentDTO.VirtualMachineUUID);
                // The options are updated in the provider first and only then written to the
                // database.
                ConfigProvider.SaveConfigOptions(flrConfigDTO);
                //save to DB
                ConfigProvider.SaveConfigOptionsToDB();
            }
            else
            {
                // Reads the options again. If they no longer name this VM, nothing is saved, but
                // the event below still carries the options as re-read.
                flrConfigDTO = (ConfigOptionsLinuxFLRDTO)ConfigProvider.GetConfigOptionsDTO(ConfigOptionsTypes.LinuxFLR);
                if (flrConfigDTO.VirtualApplianceUUID == DeploymentDTO.VirtualMachineUUID)
                {
                    flrConfigDTO = new ConfigOptionsLinuxFLRDTO();
                    flrConfigDTO.VirtualApplianceUUID = string.Empty;
                    ConfigProvider.SaveConfigOptions(flrConfigDTO);
                    //save to DB
                    ConfigProvider.SaveConfigOptionsToDB();
                }

            }
            if (OnVaLFLRChanged != null)
            {
                OnVaLFLRChanged(this, new DataEventArgs<ConfigOptionsLinuxFLRDTO>(flrConfigDTO));
            }
        }
        #endregion

        /// <summary>
        /// Fetches the VM's live configuration through the selected host's connection and returns
        /// true at the first setting that differs from the deployment DTO.
        /// </summary>
        public bool IsVAConfigChanged()
        {
            // Both flags are reset first so a previous call's result never carries over.
            // ReconfigVA stays true on every true return and is cleared only when all checks pass.
            RemoveScratchDisk = false;

            DeploymentDTO.ReconfigVA = true;

            VirtualMachineNodeDTO vm = 
                InventoryProvider.GetVirtualMachineByUUID(
                    DeploymentDTO.SelectedHostNodeDTO, DeploymentDTO.VirtualMachineUUID);

            WebServiceConnectionDTO conn = InventoryProvider.GetConnectionByName(DeploymentDTO.SelectedHostNodeDTO.ConnectionName);

            vm.VMConfiguration = InventoryProvider.GetVirtualMachineConfiguration(vm.UUID, conn);

            if (vm.VMConfiguration.CPUCount != DeploymentDTO.CPUAllocation)
            {
                return true;
            }
           
            if (vm.VMConfiguration.MemoryInMB != DeploymentDTO.MemorySizeInMB)
            {
                return true;
            }

            // A single disk when ReplicationVA is requested, or two disks when it is not, counts
            // as a disk layout change.
            if ((vm.Disks.Count == 1) && DeploymentDTO.ReplicationVA)
            {
                return true;
            }
           
            if ((vm.Disks.Count == 2) && (!DeploymentDTO.ReplicationVA))
            {
                return true;
            }

            // With two disks, the last disk is compared with the scratch disk settings. A size
            // mismatch, such as 10485760 KB on the VM against 20971520 KB requested, also sets
            // RemoveScratchDisk for the removal dialog; the datastore mismatch below does not set
            // it.
            if ((vm.Disks.Count == 2) && DeploymentDTO.ReplicationVA && 
                        (vm.Disks[vm.Disks.Count-1].CapacityInKB) != DeploymentDTO.ScratchDiskSizeInKB)
            {
                this.RemoveScratchDisk = true;
                return true;
            }

            if (vm.Disks.Count == 2 && DeploymentDTO.ReplicationVA &&
                                        vm.Disks[vm.Disks.Count - 1].DatastoreID != DeploymentDTO.ScratchDiskdatastore.UUID)
            {
                return true;
            }

            DeploymentDTO.ReconfigVA = false;
            return false;
        }

        /// <summary>
        /// Delivered on the UI thread. The OK button is enabled when the event data is false and
        /// disabled when it is true.
        /// </summary>
        [EventSubscription("Global::ixleVan//Client//DatastoreChangedEvent", ThreadOption.UserInterface)]
        public void OnDatastoreChanged(object sender, DataEventArgs<bool> e)
        {
            View.SetOKButton(!e.Data);
        }
        #endregion
    }
}
