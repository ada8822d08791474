/*
 * Runs the host-selection step of the virtual appliance deployment wizard. Inventory selection
 * events arrive in the handler, and the selected node is sorted by type. For a host, the presenter
 * checks maintenance mode, connection state, cluster membership and existing appliances, then
 * writes a message and a validity flag to the view. The deployment DTO comes from the wizard work
 * item in the constructor, and Initialize copies the view's on-host choice and the selected host
 * into it. View must be assigned before Initialize or any validation runs, because every path
 * calls it.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Interfaces;
using Zalvitec.ixleVan.Facade;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Licensing;
using Zalvitec.ixleVan.Client.Common.Interfaces;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.Windows.Forms;
using Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Views;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Presenters
{
    public class HostSelectionPresenter : PresenterBase
    {
        #region Private Attributes

        IHostSelectionView _view;
        private ILicensingProvider _licensingService;

        #endregion Private Attributes

        #region Public Properties

        /// <summary>
        /// Written only by SetErrorString. One host validation can call it several times, so the
        /// last call decides the value.
        /// </summary>
        public bool HostSelectionValid { get; set; }

        public VADeploymentDTO DeploymentDTO
        {
            get { return _deploymentDTO; }
        }

        #endregion Public Properties

        internal readonly WorkItem _workItem;

        private VADeploymentDTO _deploymentDTO;

        #region Constructor
        [InjectionConstructor]
        public HostSelectionPresenter(WorkItem workItem)
        {
            _workItem = workItem;
            _workItem.Items.Add(this);
            // The cast throws if the work item is not a VADeploymentWizardWorkItem. The DTO
            // reference is kept so Initialize can write into it.
            _deploymentDTO = ((VADeploymentWizardWorkItem)_workItem).DeploymentDTO;
        }

        #endregion Constructor

        #region Properties

        internal IHostSelectionView View
        {
            set { _view = value; }
        }

        #endregion Properties

        #region Service Dependencies

        [ServiceDependency]
        public IInventoryProvider InventoryService { get; set; }

        [ServiceDependency]
        public IVirtualApplianceProvider VirtualApplianceService { get; set; }

        [ServiceDependency]
        public ILicensingProvider LicensingService
        {
            set { _licensingService = value; }
        }

        /// <summary>
        /// Holds the first node of the most recent selection event, whatever its type.
        /// </summary>
        public IInventoryNode SelectedInventoryNodeDto { get; set; }

        /// <summary>
        /// Non-null only when the last validated node was a host. Initialize copies this value into
        /// the DTO.
        /// </summary>
        public HostSystemNodeDTO SelectedHostNodeDto { get; set; }

        #endregion Service Dependencies

        #region Methods

        #region Public Methods

        public void Initialize()
        {
            SetupVaDeploymentDto();
        }

        /// <summary>
        /// If no host is selected, a null SelectedHostNodeDTO is stored alongside the current
        /// on-host flag.
        /// </summary>
        private void SetupVaDeploymentDto()
        {
            _deploymentDTO.VAonHost = _view.GetVaOnHost();
            _deploymentDTO.SelectedHostNodeDTO = SelectedHostNodeDto;

        }

        #endregion Public Methods

        #region Event Handlers

        [EventSubscription("Global::ixleVan//Client//InventorySelectedChanged", ThreadOption.UserInterface)]
        public void InventoryNodeSelectedChangedHandler(object sender, DataEventArgs<IInventoryNode[]> e)
        {
            // Both selections are cleared first, so a non-host selection leaves no stale host
            // behind. With an empty selection array, the view's message is left as it was.
            SelectedInventoryNodeDto = null;
            SelectedHostNodeDto = null;           
            if (e != null && e.Data.Length > 0)
            {
                // Only the first selected node is considered when several arrive.
                SelectedInventoryNodeDto = e.Data[0];
                ValidateSelection(SelectedInventoryNodeDto);
            }
        }

        /// <summary>
        /// Datacenter and root nodes, and cluster nodes, each get their own "select a host"
        /// message, mark the selection invalid and blank the license text. A host goes through full
        /// validation. Any other node type leaves the view unchanged.
        /// </summary>
        public void ValidateSelection(IInventoryNode selectedInventoryNode)
        {
            // The on-host choice is read once here and passed down, so all checks in this pass
            // agree on it.
            bool selectedVaOnHost = _view.GetVaOnHost();

            if (selectedInventoryNode is DatacenterNodeDTO || selectedInventoryNode is VirtualCenterRootNodeDTO)
            {
                SetErrorString(ixleVanCommonStrings.VADSelectaHostEntity, string.Empty, false);
                SetLicenseInfo(string.Empty);
            }
            else if (selectedInventoryNode is ClusterComputeResourceNodeDTO)
            {
                SetErrorString(ixleVanCommonStrings.VADSelectHostUnderCluster, string.Empty, false);
                SetLicenseInfo(string.Empty);
            }
            else if (selectedInventoryNode is HostSystemNodeDTO)
            {                
                SelectedHostNodeDto = null;
                SelectedHostNodeDto = (HostSystemNodeDTO)selectedInventoryNode;

                ValidateHostSelection(SelectedHostNodeDto, selectedVaOnHost);

                // Runs whatever the validation outcome, so an unreachable or rejected host still
                // gets its license text updated.
                CheckIfHostIsLicensed(SelectedHostNodeDto);
            }
        }

        /// <summary>
        /// Does nothing further when the host is in maintenance mode or not connected, since
        /// CheckIfHostIsConnected has already posted that error. Example: a connected host with no
        /// parent cluster, with on-host off, yields the "not under cluster" message plus info text
        /// and invalid. With on-host on and no active appliance on the host, it yields the
        /// "deployed on a host" message and valid.
        /// </summary>
        private void ValidateHostSelection(HostSystemNodeDTO selectedHostNodeDto, bool selectedVaOnHost)
        {
            if (CheckIfHostIsConnected(SelectedHostNodeDto))
            {
                // The parent cluster is looked up again inside CheckForExistingClusterDefaultVa,
                // so each check queries the inventory service separately.
                bool isHostUnderCluster = (InventoryService.GetParentCluster(selectedHostNodeDto) != null);

                if (isHostUnderCluster)
                {
                    if (selectedVaOnHost)
                    {
                        // A non-empty result is the blocking message itself. The second call
                        // repeats the service query to get the same text.
                        if (CheckForExistingClusterDefaultVa(SelectedHostNodeDto, true) != string.Empty)
                        {
                            SetErrorString(CheckForExistingClusterDefaultVa(SelectedHostNodeDto, true), string.Empty, false);
                        }
                        else
                        {
                            // A valid clustered host with on-host chosen gets the normal message
                            // plus a note that the host is under a cluster.
                            SetErrorString(String.Format(ixleVanCommonStrings.VADVADeployedOnAHost, SelectedHostNodeDto.Name), String.Format(ixleVanCommonStrings.VADHostIsUnderCluster, SelectedHostNodeDto.Name), true);
                        }
                    }

                    else
                    {
                        string clusterVaExists;
                        // With on-host off, the block comes from the cluster already having a
                        // default appliance.
                        clusterVaExists = CheckForExistingClusterDefaultVa(SelectedHostNodeDto, false);
                        if (clusterVaExists != string.Empty)
                        {
                            SetErrorString(clusterVaExists, string.Empty, false);
                        }
                        else
                        {
                            SetErrorString(String.Format(ixleVanCommonStrings.VADVAOnClusterMessage, SelectedHostNodeDto.Name), string.Empty, true); 
                        }
                    }
                }

                else //Standalone host is selected
                {
                    if (selectedVaOnHost)
                    {
                        // A standalone host uses the same on-host check as a clustered one: any
                        // appliance on the host that is not marked deleted blocks it.
                        if (CheckForExistingClusterDefaultVa(SelectedHostNodeDto, true) != string.Empty)
                        {
                            SetErrorString(CheckForExistingClusterDefaultVa(SelectedHostNodeDto, true), string.Empty, false);
                        }
                        else
                        {
                            SetErrorString(String.Format(ixleVanCommonStrings.VADVADeployedOnAHost, SelectedHostNodeDto.Name), string.Empty, true);
                        }
                    }
                    else
                    {
                        SetErrorString(string.Format(ixleVanCommonStrings.VADHostNotUnderCluster, SelectedHostNodeDto.Name), string.Format(ixleVanCommonStrings.VADHostNotUnderClusterInfoMessage, SelectedHostNodeDto.Name), false);
                    }
                }
            }
        }

        /// <summary>
        /// Re-evaluates the stored host against the view's current on-host choice. With no host
        /// stored, the selection is marked invalid.
        /// </summary>
        public void ValidateVaAssociationSelection()
        {
            if (SelectedHostNodeDto != null)
            {
                ValidateSelection(SelectedHostNodeDto);
            }
            else
            {
                SetErrorString(ixleVanCommonStrings.VADSelectaHostEntity, string.Empty, false);
            }
        }

        /// <summary>
        /// Returns an empty string when nothing blocks, including for a null host. With on-host
        /// off, it fails when the host's parent cluster already has a default appliance, naming
        /// both. With on-host on, it fails when any appliance listed under the host's name has
        /// IsDeleted other than true.
        /// </summary>
        private string CheckForExistingClusterDefaultVa(HostSystemNodeDTO selectedHostNodeDto, bool selectedVAonHost)
        {
            if (selectedHostNodeDto != null)
            {
                if (!selectedVAonHost)
                {
                    var cluster = InventoryService.GetParentCluster(selectedHostNodeDto);
                    if (cluster != null)
                    {
                        var defaultVa = VirtualApplianceService.GetDefaultVirtualApplianceForCluster(cluster);
                        if (defaultVa != null)
                        {
                            return String.Format(ixleVanCommonStrings.VirtualApplianceValidationMultipleClusterDefaultVa, cluster.Name,
                                                  defaultVa.Name);
                        }
                    }
                }
                else
                {
                    var vaList = VirtualApplianceService.GetAllVirtualAppliancesByHostName(selectedHostNodeDto.Name);
                    // Entries with IsDeleted equal to true are ignored, so deleted appliances
                    // never block a redeploy.
                    if (vaList.Exists(x => x.IsDeleted != true))
                    {
                        return String.Format(ixleVanCommonStrings.VADHostHasExistingVA, selectedHostNodeDto.Name);
                    }
                }
            }
            return string.Empty;
        }

        private bool CheckIfHostIsConnected(HostSystemNodeDTO selectedHostNodeDto)
        {
            bool connectionState = false;

            // Maintenance mode is checked before connection state and wins over it, even for a
            // connected host.
            if (SelectedHostNodeDto.InMaintenanceMode)
            {
                SetErrorString(string.Format(ixleVanCommonStrings.VADHostInMaintenanceMode, selectedHostNodeDto.Name), string.Empty,
                               false);
                return connectionState;
            }
            try
            {
                // Only Connected returns true. Its message is blank so the caller can overwrite
                // it. The other listed states post an error and return false. Any state not listed
                // posts nothing and returns false.
                switch (selectedHostNodeDto.ConnectionState)
                {
                    case HostConnectionStateTypes.Disconnected:
                        SetErrorString(string.Format(ixleVanCommonStrings.VADHostIsInDisconnectedState, selectedHostNodeDto.Name), string.Empty,
                                       false);
                        break;

                    case HostConnectionStateTypes.NotResponding:
                        SetErrorString(string.Format(ixleVanCommonStrings.VADHostIsNotResponding, selectedHostNodeDto.Name), string.Empty, false);
                        break;

                    case HostConnectionStateTypes.Unknown:
                        SetErrorString(string.Format(ixleVanCommonStrings.VADHostInUnknownState, selectedHostNodeDto.Name), string.Empty,
                                       false);
                        break;

                    case HostConnectionStateTypes.Connected:
                        SetErrorString(String.Empty, String.Empty, true);
                        connectionState = true;
                        break;
                }
            }
            catch (Exception ex)
            {
                // A failure while reading the state or updating the view is logged at debug level,
                // and the host is treated as not connected.
                Logger.Get().WriteDebug(ex.ToString());
            }
            return connectionState;
        }

        private void CheckIfHostIsLicensed(HostSystemNodeDTO selectedHostNodeDto)
        {
            var licenseFeatures = _licensingService.GetFeaturesHostIsLicensedFor(selectedHostNodeDto.Name,
                                                                selectedHostNodeDto.ConnectionName);
            // An empty feature list counts as unlicensed. Any licensed feature clears the license
            // text.
            SetLicenseInfo(licenseFeatures.Count == 0 ? String.Format(ixleVanCommonStrings.VADUnlicendedHostDescription, selectedHostNodeDto.Name) : String.Empty);
        }

        #endregion Event Handlers

        #region Helper Methods

        /// <summary>
        /// Sets HostSelectionValid before touching the view, so UpdateViewSettings runs with the
        /// new flag already in place.
        /// </summary>
        private void SetErrorString(string error, string info, bool isHostSelectionValid)
        {
            HostSelectionValid = isHostSelectionValid;
            // Error and info are joined by two line breaks. Example: error "X" and empty info give
            // "X\n\n".
            string errorString = error + '\n' + '\n' + info;
            _view.SetLabelErrorText(errorString);
            _view.UpdateViewSettings();
        }

        private void SetLicenseInfo(string info)
        {
            string licenseInfo = info;
            _view.SetLicenseInfo(licenseInfo);
        }

        #endregion Helper Methods

        #endregion Methods
    }
}
