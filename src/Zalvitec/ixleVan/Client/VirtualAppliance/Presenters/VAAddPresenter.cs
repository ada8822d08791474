/*
 * Runs the screen for adding a virtual appliance. It tracks the inventory node the user selects
 * through a global event and passes virtual machine selections to the embedded properties
 * presenter. On save, it turns a configuration DTO into a VirtualApplianceDTO with one host
 * connection. Saving rejects an IP address or host name that an existing appliance already uses,
 * then runs the base class's remote validation and cluster default check before calling the
 * service. A successful save publishes the selected machine's parent host on a global event, and a
 * failed save shows the returned text in an error box.
 */
using System;
using System.Collections.Generic;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;

using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.VirtualAppliance.Interfaces;
using Zalvitec.ixleVan.Client.VirtualAppliance.WorkItems;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.Client.VirtualAppliance.Common;
using Zalvitec.ixleVan.Client.VirtualAppliance.Presenters;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.VirtualAppliance.Presenters
{
    /// <summary>
    /// Keeps the last selected inventory node between the selection event and the save; the
    /// appliance and inventory services come from VAPresenterBase.
    /// </summary>
    class VAAddPresenter : VAPresenterBase<IVAAddView>
    {

        #region Source Variables

        #endregion

        #region Properties

        /// <summary>
        /// The currently selected node
        /// </summary>
        private InventoryNodeDTO _selectedInventoryNode = null;
        
        #endregion

        #region Events

        /// <summary>
        /// Virtual Appliance Added Event
        /// </summary>
        [EventPublication("Global::ixleVan//Client//VirtualApplianceConfigurationAdded", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<InventoryNodeDTO>> VirtualApplianceAdded;
        
        #endregion

        #region Constructor

        /// <summary>
        /// Registers this presenter on the work item's controller, so workitem must be a
        /// ControlledWorkItem&lt;VAAddWorkItemController&gt;; any other type fails this cast.
        /// </summary>
        public VAAddPresenter(WorkItem workitem) :
            base(workitem)
        {
            ((ControlledWorkItem<VAAddWorkItemController>)workitem).Controller.Presenter = this;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Publishes the parent host of the last selected node, cast to a virtual machine node;
        /// SaveVaConfiguration calls this only after a successful save.
        /// </summary>
        private void VirtualApplianceAddedEvent()
        {
            if (VirtualApplianceAdded != null)
            {
                VirtualApplianceAdded(this, new DataEventArgs<InventoryNodeDTO>(((VirtualMachineNodeDTO)_selectedInventoryNode).ParentHostSystemNodeDTO));
            }
        }

        #endregion

        #region Public Methods

        internal void Cancel()
        {
        }

        internal void ShowInventory(IWorkspace parentWorkSpace)
        {
            // Finds the inventory tree work item among this work item's children by its registered
            // id; if none is registered, nothing is shown.
            ControlledWorkItem<InventoryTreeWorkItemController> inventoryTreeWorkItemController = WorkItem.WorkItems.Get<ControlledWorkItem<InventoryTreeWorkItemController>>(WorkItemNames.WORKITEM_ID_INVENTORY_LIST);
            if (inventoryTreeWorkItemController != null)
            {
                inventoryTreeWorkItemController.Controller.Show(parentWorkSpace, false);
            }
        }

        internal void SaveVaConfiguration(VirtualApplianceConfigDTO virtualApplianceConfigDTO)
        {
            // Without a selected virtual machine there is nothing to attach the appliance to, so
            // the save ends silently; the selection handler sets or clears this value.
            if (View.VAProperties.Presenter.VirtualMachineNodeDTO == null)
            {
                return;
            }

            var vaConfigs = VirtualApplianceService.GetAllVirtualApplianceConfigurations();

            // Both duplicate checks scan every stored configuration before remote validation, so a
            // clash stops the save before the wait dialog appears; an existing appliance with the
            // same IP address fails here whatever its host name.
            if (vaConfigs.Find(vaConfig => vaConfig.IPAdress == virtualApplianceConfigDTO.IPAdress) != null)
            {
                throw new VirtualApplianceValidationException(ixleVanCommonStrings.VirtualApplianceValidationAlreadyConfigured);
            }
            // A host may carry only one appliance, and the message names the conflicting host.
            if (vaConfigs.Find(vaConfig => vaConfig.HostName == virtualApplianceConfigDTO.HostName) != null)
            {
                throw new VirtualApplianceValidationException(string.Format(
                    ixleVanCommonStrings.VirtualApplianceValidationHostHasVa, virtualApplianceConfigDTO.HostName));
            }

            ValidateVirtualAppliance(virtualApplianceConfigDTO);

            // The cluster default check runs only when this appliance asks to be the cluster
            // default.
            if (virtualApplianceConfigDTO.ClusterDefault)
            {
                CheckForExistingClusterDefaultVa(virtualApplianceConfigDTO);
            }

            // The IP address becomes an override only when it was marked overridden; otherwise
            // IPAddressOverride stays null.
            VirtualApplianceDTO VaDTO = new VirtualApplianceDTO
                {
                    Name = virtualApplianceConfigDTO.VAName,
                    RootPassword = virtualApplianceConfigDTO.RootPassword,
                    IPAddressOverride = virtualApplianceConfigDTO.IPAddressOverriden
                                            ? virtualApplianceConfigDTO.IPAdress
                                            : null,
                    ClusterDefault = virtualApplianceConfigDTO.ClusterDefault
                };

            // Copies the DTO's ID into VirtualApplianceId so the connection built below carries
            // the same identifier.
            VaDTO.VirtualApplianceId = VaDTO.ID;

            var connections = new List<VirtualApplianceConnectionDTO>();
            // When the new DTO has no connections, one connection to the selected machine's parent
            // host is built and marked changed.
            if (VaDTO.VAConnections == null)
            {
                var connection = new VirtualApplianceConnectionDTO
                {
                    VirtualApplianceId = VaDTO.VirtualApplianceId,
                    HostName = View.VAProperties.Presenter.VirtualMachineNodeDTO.ParentHostSystemNodeDTO.Name
                };
                connection.MarkChanged();
                connections.Add(connection);
            }
            VaDTO.VAConnections = connections;

            // Links the appliance to the selected virtual machine through the machine's UUID.
            VaDTO.VirtualApplianceUUID = View.VAProperties.Presenter.VirtualMachineNodeDTO.UUID;

            string result = VirtualApplianceService.Save(VaDTO);

            // Save returns error text: null or empty means success, and only then is the added
            // event raised.
            if (!string.IsNullOrEmpty(result))
            {
                System.Windows.Forms.MessageBox.Show(result.Trim(), ixleVanCommonStrings.Error, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            else
            {
                VirtualApplianceAddedEvent();
            }
        }

        internal void InitializeView()
        {
            View.InitializeView();
        }

        public override void Initialize()
        {
            base.Initialize();

            // The properties presenter is created through the work item so its dependencies are
            // supplied there, then wired to the existing properties view; its initialization
            // precedes the properties view's and this view's own.
            View.VAProperties.Presenter = WorkItem.Items.AddNew<VAPropertiesPresenter>();
            View.VAProperties.Presenter.View = View.VAProperties;
            View.VAProperties.Presenter.Initialize();
            View.VAProperties.Initialize();

            InitializeView();
        }

        [EventSubscription("Global::ixleVan//Client//InventorySelectedChanged", ThreadOption.UserInterface)]
        public void InventoryNodeSelectedChangedHandler(object sender, DataEventArgs<IInventoryNode[]> e)
        {
            // Only the first selected node is used; an empty selection leaves the previous
            // selection in place.
            if (e != null && e.Data.Length > 0)
            {
                _selectedInventoryNode = (InventoryNodeDTO)e.Data[0];

                // A node that is not a virtual machine clears the properties presenter's machine,
                // which makes SaveVaConfiguration return early.
                if (_selectedInventoryNode is VirtualMachineNodeDTO)
                {
                    View.VAProperties.Presenter.VirtualMachineNodeDTO = (VirtualMachineNodeDTO)_selectedInventoryNode;

                    InventoryService.GetParentCluster(_selectedInventoryNode);
                }
                else
                {
                    View.VAProperties.Presenter.VirtualMachineNodeDTO = null;
                }
            }
        }

        [EventSubscription("Global::ixleVan//Client//InventoryRefreshBegin", ThreadOption.UserInterface)]
        public void InventoryRefreshBeginEvent(object sender, DataEventArgs<string> e)
        {
            // Runs on the UI thread, as subscribed, so the view can be changed directly.
            View.VAProperties.ResetText();
        }
        #endregion
    }
}
