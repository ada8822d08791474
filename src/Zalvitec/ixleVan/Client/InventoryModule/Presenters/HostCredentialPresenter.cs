/*
 * Builds and maintains the grid of hosts that are off or disconnected. It merges hosts found under
 * VC inventory nodes with standalone hosts, then attaches stored connection credentials and
 * license images to each. Initialize clears the binding list and fills it under a lock, VC hosts
 * first and standalone ones second. It applies license images and then hands the list to the view
 * in wizard or normal mode. Global event subscriptions rerun Initialize when the inventory changes
 * and refresh a single row when a license changes. The presenter also validates connection input,
 * removes stored credentials and publishes a modify-dialog event carrying DTOs for the selected
 * rows.
 */
namespace Zalvitec.ixleVan.Client.InventoryModule.Presenters {
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;

    using Microsoft.Practices.CompositeUI;
    using Microsoft.Practices.CompositeUI.EventBroker;
    using Microsoft.Practices.CompositeUI.Utility;
    using Microsoft.Practices.EnterpriseLibrary.Validation;
    using Microsoft.Practices.ObjectBuilder;

    using Zalvitec.Common.DTO.Authorization;
    using Zalvitec.Common.DTO.Authorization.Vmware;
    using Zalvitec.ixleVan.Client.Common.EventArguments;
    using Zalvitec.ixleVan.Client.InventoryModule.Interfaces;
    using Zalvitec.ixleVan.Client.InventoryModule.Items;
    using Zalvitec.ixleVan.Client.InventoryModule.WorkItems.Arguments;
    using Zalvitec.ixleVan.Facade.Arguments;
    using Zalvitec.ixleVan.Facade.DTO;
    using Zalvitec.ixleVan.Facade.Enumerations;
    using Zalvitec.ixleVan.Facade.Interfaces.Providers;
    using Zalvitec.ixleVan.Facade.Licensing;

    #endregion

    public class HostCredentialPresenter : CredentialPresenterBase<IHostCredentialView, HostConnectionDTO> {
        private const ConnectionTypes _connectionType = ConnectionTypes.Host;
        /// <summary>
        /// Set by ValidateConnectionParameters: true when the last validated user name was root,
        /// ignoring case and surrounding spaces.
        /// </summary>
        private bool _IsLoggingInAsRoot;
        private IConnectionProvider _connectionService;
        private IInventoryProvider _inventoryService;
       
        /// <summary>
        /// The one list bound to the view; Initialize clears and refills this same instance, so the
        /// reference handed to the view never changes.
        /// </summary>
        private readonly BindingList<HostCredentialItem> _mainHostList = new BindingList<HostCredentialItem>();

        [InjectionConstructor]
        public HostCredentialPresenter([ServiceDependency] WorkItem workItem)
            : base(workItem) {
            HasCredentialErrors = false;
        }

        #region Service Dependency
        [ServiceDependency]
        public IInventoryProvider InventoryService {
            // Write-only injection; the provider is kept for Initialize, which reads the VC and
            // host inventories through it.
            set { _inventoryService = value; }
        }

        [ServiceDependency]
        public IConnectionProvider ConnectionService {
            set { _connectionService = value; }
        }

        [ServiceDependency]
        public ILicensingProvider LicensingService { get; set; }

        #endregion

        public bool IsLoggingInAsRoot {
            get { return _IsLoggingInAsRoot; }
        }

        public bool HasCredentialErrors { get; set; }

        /// <summary>
        /// A null result means no credentials are stored under that name, which GetHostsNotInVC
        /// uses to fall back to a second name.
        /// </summary>
        internal HostConnectionDTO GetHostConnection(string connectionName) {
            return _connectionService.SearchForHostCredentials(connectionName);
        }

        internal void InitializeHostKeyImage() {
            foreach (HostCredentialItem item in _mainHostList) {
                UpdateHostLicenses(item);
            }
        }

        internal void UpdateHostLicenses(HostCredentialItem hostCredItem) {
            // Items with neither their own credential nor VC credentials are left as they are, and
            // no licensing lookup is made for them.
            if (!hostCredItem.HasCredential & !hostCredItem.HasVcCreds) {
                return;
            }
            
            List<LicenseFeature> licensedProducts = LicensingService.GetFeaturesHostIsLicensedFor(hostCredItem.HostName, null);
            hostCredItem.UpdateHostImages(licensedProducts);
        }

        public override void Initialize() {
            base.Initialize();
            // Clearing first makes Initialize repeatable; the event handlers below call it again
            // to rebuild from the current inventory.
            _mainHostList.Clear();

            IList<InventoryNodeDTO> vcList = _inventoryService.GetVCInventory();
            IList<HostSystemNodeDTO> hostList = _inventoryService.GetInventoryByType<HostSystemNodeDTO>();

            // VC hosts are added before standalone ones, so when a host name appears both ways the
            // VC row is kept, because CheckDuplicateHost rejects the later one.
            lock (_mainHostList) {
                foreach (InventoryNodeDTO item in vcList) {
                    GetAllHostsInVC(item);
                }
                GetHostsNotInVC(hostList);
            }

            // License images are applied only after the list is complete, so every row added above
            // is covered.
            InitializeHostKeyImage();

            HostAndVCInformationViewInputArgs input = InputArgs as HostAndVCInformationViewInputArgs;
            // The wizard layout is chosen only when the input args are
            // HostAndVCInformationViewInputArgs with DisplayToolBar false; missing or other args
            // get the normal layout.
            if (input != null && !input.DisplayToolBar) {
                View.InitializeForWizard(_mainHostList);
            }
            else {
                View.Initialize(_mainHostList);
            }
            View.SetCredentialImage();
            View.UpdateHostImages(null);
        }

        internal void RemoveHost(HostCredentialItem item) {
            // Items without a credential are ignored. For a standalone host (empty Vc) the stored
            // connection is removed with the flag true and the row leaves the grid. For a host
            // under a VC the flag is false, and the row stays with only its NodeDTO cleared.
            if (!item.HasCredential) {
                return;
            }

            if (item.Vc == String.Empty) {
                _connectionService.Remove(new HostConnectionDTOEventArgs(NotificationTypes.Remove, item.NodeDTO, true));
                _mainHostList.Remove(item);
            }
            else {
                _connectionService.Remove(new HostConnectionDTOEventArgs(NotificationTypes.Remove, item.NodeDTO, false));
                item.NodeDTO = null;
            }
        }

        internal bool AllowNewHost(string host) {
            // A new host is allowed only when no credentials are stored for that name.
            if (_connectionService.SearchForCredentials(host) == null) return true;
            else return false;
        }

        private void GetHostsNotInVC(IList<HostSystemNodeDTO> hostList) {
            foreach (HostSystemNodeDTO host in hostList) {
                // Only hosts that are off or disconnected are listed; hosts in any other state
                // never reach the grid.
                if (host.ConnectionState == HostConnectionStateTypes.Off || host.ConnectionState == HostConnectionStateTypes.Disconnected) {
                    //Checks in case there is really duplicate
                    IEnumerable<HostCredentialItem> hostContainList = from x in _mainHostList
                                                                      where x.ID == host.ID ||
                                                                             x.HostName == host.Name ||
                                                                             x.HostName == host.ConnectionName
                                                                      select x;
                    // Skips a host already listed by ID, by name or by connection name, for
                    // example a standalone host whose ConnectionName matches the name of a host
                    // already added from a VC.
                    if (hostContainList.Count() == 0) {
                        // Credentials are looked up by Name first, and by ConnectionName only when
                        // that lookup returns null.
                        HostConnectionDTO hostDTO = GetHostConnection(host.Name) ??
                                                    GetHostConnection(host.ConnectionName);

                        // String.Empty is passed where GetAllHostsInVC passes the VC's
                        // ConnectionName.
                        HostCredentialItem item = new HostCredentialItem(
                            host.ID,
                            String.Empty,
                            host.Name,
                            hostDTO);
                        HostConnectionStatus(host, item);
                        // The case-insensitive name check still runs, catching for example "HostA"
                        // against an existing "hosta", which the exact comparisons above miss.
                        if (CheckDuplicateHost(item, _mainHostList)) {
                            _mainHostList.Add(item);
                        }
                    }
                }
            }
        }

        private void GetAllHostsInVC(InventoryNodeDTO vcNode) {
            // Enumerates the VC node's contents and keeps only host nodes; the cast in the foreach
            // relies on this filter.
            IEnumerable<InventoryNodeDTO> items = from x in vcNode where x is HostSystemNodeDTO select x;
            foreach (HostSystemNodeDTO host in items) {
                if (host.ConnectionState == HostConnectionStateTypes.Off || host.ConnectionState == HostConnectionStateTypes.Disconnected) {
                    // Unlike standalone hosts, VC hosts are looked up by Name only.
                    HostConnectionDTO hostDTO = GetHostConnection(host.Name);

                    HostCredentialItem item = new HostCredentialItem(
                        host.ID,
                        vcNode.ConnectionName,
                        host.Name,
                        hostDTO);

                    HostConnectionStatus(host, item);
                    if (CheckDuplicateHost(item, _mainHostList)) {
                        _mainHostList.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// Copies the off or disconnected state onto the item; any other state leaves HostStateType
        /// unchanged, though both callers pass only those two states.
        /// </summary>
        private void HostConnectionStatus(HostSystemNodeDTO hostNode, HostCredentialItem item) {
            if (hostNode.ConnectionState == HostConnectionStateTypes.Disconnected) {
                item.HostStateType = HostConnectionStateTypes.Disconnected;
            }
            if (hostNode.ConnectionState == HostConnectionStateTypes.Off) {
                item.HostStateType = HostConnectionStateTypes.Off;
            }
        }

        /// <summary>
        /// Returns true when the item may be added. It returns false for a null list, or when any
        /// existing row has the same host name ignoring case, for example "HOSTA" against "hosta".
        /// </summary>
        private static bool CheckDuplicateHost(HostCredentialItem itemToBeAdded, BindingList<HostCredentialItem> itemList) {
            if (itemList == null) {
                return false;
            }

            foreach (HostCredentialItem item in itemList) {
                if (item.HostName.ToUpperInvariant() == itemToBeAdded.HostName.ToUpperInvariant()) {
                    return false;
                }
            }
            return true;
        }

        public ValidationResults ValidateConnectionParameters(string host, string user, string userPassword,
                                                              string rootPassword, int port) {
            ConnectionInfoValidator infoValidator = new ConnectionInfoValidator();

            infoValidator.DnsOrIP = host;
            infoValidator.PortNumber = port;
            infoValidator.RootPassword = rootPassword;
            infoValidator.UserName = user;
            infoValidator.UserPassword = userPassword;

            // The rule set is chosen from the user name: " Root " trims and lowercases to root,
            // sets IsLoggingInAsRoot and validates with "Host_Root". Any other name clears the
            // flag and validates with "Host".
            if (infoValidator.UserName.Trim().ToLower() == "root") {
                _IsLoggingInAsRoot = true;
                return infoValidator.Validate(ConnectionTypes.Host + "_Root");
            }
            _IsLoggingInAsRoot = false;
            return infoValidator.Validate(ConnectionTypes.Host.ToString());
        }

        #region EventSubscriptions

        /// <summary>
        /// Runs on the UI thread. It rebuilds the list whenever an inventory root is added; only a
        /// VirtualCenterRootNodeDTO root hides the host loading image, and the grid is re-sorted in
        /// every case.
        /// </summary>
        [EventSubscription("Global::ixleVan//Client//InventoryRootAdded", ThreadOption.UserInterface)]
        public void InventoryRootAddedEvent(object sender, InventoryNodeEventArgs e) {
            Initialize();

            if (e.Inventory is VirtualCenterRootNodeDTO) {
                View.ShowHostsLoadingWaitImage(false, String.Empty);
            }
            View.SortGrid();
        }

        /// <summary>
        /// Rebuilds the list once the inventory tree finishes loading, then has the view check the
        /// rows that have errors.
        /// </summary>
        [EventSubscription("Global::ixleVan//Client//InventoryTreeLoadCompleted", ThreadOption.UserInterface)]
        public void InventoryTreeLoadCompletedHandler(object sender, EventArgs e) {
            Initialize();                 
            View.SetErrorRowsChecked();
        }
        
        [EventSubscription("Global::ixleVan//HostLicenseChanged", ThreadOption.UserInterface)]
        public void HostLicenseChangedEventHandler(object sender, HostLicenseChangeEventArgs e) {
            HostCredentialItem hostItem = null;

            if (_mainHostList.Count > 0) {
                // Matches by exact, case-sensitive HostName against the event's connection name.
                // An unknown host is ignored, and only the matched row is refreshed in the model
                // and the view.
                hostItem = _mainHostList.FirstOrDefault(item => item.HostName == e.HostConnectionName);
                if (hostItem != null) {
                    UpdateHostLicenses(hostItem);
                    View.UpdateHostImages(hostItem);
                }
            }
        }
        #endregion

        public List<HostCredentialItem> GetSelectedItems() {
            return View.GetSelectedItems();
        }
       
       #region Events

        [EventPublication("Global::ixleVan//Client//ShowHostModifyDialog", PublicationScope.Global)]
        public event EventHandler<ConnectionModifyEventArgs<HostConnectionDTO>> ShowHostModifyDialogEvent;

        internal override List<HostConnectionDTO> ConvertListToDTOs<TItem>(List<TItem> selectedItems) {
            // Each selected item is marked as being modified as a side effect. An item without
            // NodeDTO gets a new HostConnectionDTO built from its InventoryName with fixed SSH and
            // web-service credential values.
            return selectedItems.ConvertAll(each => {
                each.IsModify = true;
                return (each.NodeDTO == null)
                           ? new HostConnectionDTO(each.InventoryName, new SshCredentialsDTO("dummy", "dummy", 1),
                                                   new WebServiceCredentialsDTO("dummy", "dummy", 1))
                           : each.NodeDTO;
            });
        }

        internal override void ShowModifyDialog<TItem>(ConnectionTypes type, List<TItem> selectedItems) {
            List<HostConnectionDTO> list = ConvertListToDTOs(selectedItems);
            ShowHostModifyDialogEvent(this, new ConnectionModifyEventArgs<HostConnectionDTO>(list, type));
        }

        public void ModifyHostItemStatusByDTO(HostConnectionDTO dto, string status, AsyncResultArgs state) {
            // ToList copies the binding list so that Find can be used. The first row whose
            // HostName, or whose NodeDTO host, equals dto.Host is taken; with no match the view is
            // not touched.
            HostCredentialItem item =
                    _mainHostList.ToList().Find(
                        each =>
                        each.HostName == dto.Host ||
                        (each.NodeDTO != null && each.NodeDTO.Host == dto.Host));
            if (item != null) {
                View.ModifyHostItemStatus(item, dto, status, state);
            }
        }

        #endregion

        public void ShowHostsLoadingWaitImage(string data) {
            // Shows the wait image with the given text as its message and disables the Next button
            // until the view enables it again.
            View.ShowHostsLoadingWaitImage(true, data);
            View.ShowNextButtonEnabled(false);
        }
    }
}
