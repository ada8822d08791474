/*
 * Keeps a WinForms inventory tree in step with the inventory, connection, licensing, repository
 * and virtual appliance services, and turns tree actions into published broker events. Subscribed
 * handlers run on the UI thread. Root begin-load, added, removed and failure events track a list
 * of connections still loading and move the view between partial-loading, completed and idle
 * states. Node add, change, move and remove events go to the view under a shared static lock.
 * Connection events maintain a dictionary of non-agent connections, and its count decides whether
 * a finished load shows inventory or idle. InitializeView needs View and the services already set;
 * it fills that dictionary and draws the tree through ChangeDisplayMode.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.CompositeUI.UIElements;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.Licensing.CoreLibrary;
using Zalvitec.Licensing.CoreLibrary.WCF;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.EventArguments;
using Zalvitec.ixleVan.Client.Common.Services;
using Zalvitec.ixleVan.Client.Common.UIItems;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Licensing;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Windows.Forms.Utility;

namespace Zalvitec.ixleVan.Client.InventoryModule.Presenters
{
    public partial class InventoryTreePresenter : PresenterBase, IDisposable
    {
        #region Declarations

        /// <summary>
        /// Container the presenter adds itself to under the key "InventoryTreePresenter". It also
        /// supplies services such as SwitchSelectedGroup and is the payload of the registration and
        /// load-completed events.
        /// </summary>
        private readonly WorkItem _workItem;
        /// <summary>
        /// Set through the ConnectionService setter; the source for the connection dictionary and
        /// for host and vCenter credential lookups.
        /// </summary>
        private IConnectionProvider _connectionService;
        /// <summary>
        /// Set through the InventoryService setter; supplies the root views, single host nodes,
        /// refresh and CBT changes.
        /// </summary>
        private IInventoryProvider _inventoryService;
        private ILicensingProvider _licensingService;
        /// <summary>
        /// Comes from the constructor argument rather than a setter; used only for the savepoint
        /// checks.
        /// </summary>
        private IRepositoryProvider _repositoryService;
        /// <summary>
        /// Collects one line per distinct load failure across InventoryLoadFailure events, and the
        /// whole text is shown each time. ClearConnectionFailureMessages empties it.
        /// </summary>
        private readonly StringBuilder _connectionFailedMessages = new StringBuilder();
        /// <summary>
        /// Number written at the start of each failure line; ClearConnectionFailureMessages sets it
        /// back to 0.
        /// </summary>
        private int _connectionFailureStepCount;
        /// <summary>
        /// Static, so one lock is shared by every presenter instance; it is held around each change
        /// to the drawn tree made from an event handler.
        /// </summary>
        private static readonly object _drawnNodelocker = new object();
        /// <summary>
        /// Public and static, so the chosen view mode outlives a presenter; InitializeView redraws
        /// the tree in whatever mode is stored here.
        /// </summary>
        public static InventoryViewModeType _currentDisplayMode = InventoryViewModeType.HostsAndClusters;
        /// <summary>
        /// Set once Dispose(bool) has run, so a second Dispose does not touch the work item again.
        /// </summary>
        private bool disposedValue;
        /// <summary>
        /// Connection names whose root load has begun but not yet ended in an added, removed or
        /// failure event. The list also serves as its own lock, and its contents make up the
        /// partial-load message.
        /// </summary>
        private readonly List<string> _hostsBeingLoaded = new List<string>();
        private List<RepositoryDTO> _repoList = new List<RepositoryDTO>();

        #endregion

        /// <summary>
        /// Non-agent connections keyed by host upper-cased with the invariant culture.
        /// InitializeView replaces it wholesale, and ConnectionChangedEvent updates it afterwards.
        /// A count above zero means a finished load shows LoadingCompletedWithInventory rather than
        /// Idle.
        /// </summary>
        private Dictionary<string, WebServiceConnectionDTO> _connections = new Dictionary<string, WebServiceConnectionDTO>();

        #region Constructor and Dispose

        /// <summary>
        /// Registers the presenter in the work item's items under a fixed string key so it can be
        /// fetched by name; Dispose(bool) removes it again.
        /// </summary>
        [InjectionConstructor]
        public InventoryTreePresenter([ServiceDependency]WorkItem workItem, RepositoryService _repositoryService)
        {
            _workItem = workItem;
            this._repositoryService = _repositoryService;
            _workItem.Items.Add(this, "InventoryTreePresenter");
        }

        /// <summary>
        /// Runs the disposing path and stops any finalizer call, following the usual dispose
        /// pattern.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// On the first call with disposing true, takes both the presenter and its view out of the
        /// work item items; later calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    if (_workItem != null)
                    {
                        _workItem.Items.Remove(this);
                        _workItem.Items.Remove(View);
                    }
                }
            }
            disposedValue = true;
        }
        #endregion

        #region Service Dependencies

        [ServiceDependency]
        public IInventoryProvider InventoryService
        {
            set { _inventoryService = value; }
        }

        [ServiceDependency]
        public IConnectionProvider ConnectionService
        {
            set { _connectionService = value; }
        }

        [ServiceDependency]
        public ILicensingProvider LicensingService
        {
            set { _licensingService = value; }
        }

        /// <summary>
        /// Static although it is injected through an instance, because the static image helpers
        /// reach it through HostHasAssociatedVA. Host icons therefore cannot be built before some
        /// presenter has received the provider.
        /// </summary>
        [ServiceDependency]
        public static IVirtualApplianceProvider VAProvider { get; set; }
        #endregion

        #region View Properties

        /// <summary>
        /// Reads and writes the static mode field, so setting it on one presenter changes it for
        /// all of them.
        /// </summary>
        public InventoryViewModeType DisplayMode
        {
            get { return _currentDisplayMode; }
            set { _currentDisplayMode = value; }
        }

        internal Zalvitec.ixleVan.Client.InventoryModule.Views.InventoryTreeView View { get; set; }

        #endregion

        #region Events

        [EventPublication("Global::ixleVan//Client//InventoryViewModeChanged")]
        public event EventHandler<InventoryViewModeEventArgs> InventoryViewModeChangedEvent;

        [EventPublication("Global::ixleVan//Client//InventorySelectedChanged")]
        public event EventHandler<DataEventArgs<IInventoryNode[]>> InventoryNodeSelectedChanged;

        [EventPublication("Global::ixleVan//Client//InventoryDirectoryUISiteRegistrationCompleted")]
        public event EventHandler<DataEventArgs<WorkItem>> InventoryDirectoryUISiteRegistrationCompleted;

        [EventPublication("Global::ixleVan//Client//InventoryTreeLoadCompleted")]
        public event EventHandler<DataEventArgs<WorkItem>> InventoryTreeLoadCompleted;

        [EventPublication("Global::ixleVan/Client/ChangeView")]
        public event EventHandler<MyJobsChangeViewEventArgs> ChangeView;

        /// <summary>
        /// The key is the kind of connection to create and the value an address to prefill; the
        /// parameterless add methods send an empty address.
        /// </summary>
        [EventPublication("local://SaveConnection")]
        public event EventHandler<DataEventArgs<KeyValuePair<ConnectionTypes, string>>> AddConnection;
        
        [EventPublication("local://VSSToolsConfig")]
    public event EventHandler<DataEventArgs<InventoryNodeItem>> VSSToolsConfig;
        
        [EventPublication("local://EditConnection")]
        public event EventHandler<DataEventArgs<WebServiceConnectionDTO>> EditConnection;

        [EventPublication("local://RemoveConnection")]
        public event EventHandler<ConnectionRemoveEventArgs> RemoveConnection;

        [EventPublication("Global::ixleVan//AddBackupJob")]
        public event EventHandler<EventArgs> AddBackupJobEvent;

        [EventPublication("Global::ixleVan//AddRestoreJob")]
        public event EventHandler<DataEventArgs<string>> AddRestoreJobEvent;

        [EventPublication("Global::ixleVan//AddReplicationJob")]
        public event EventHandler<EventArgs> AddReplicationJobEvent;

        [EventPublication("Global::ixleVan//Client//ConfigureVirtualApplianceEvent")]
        public event EventHandler<DataEventArgs<VADeploymentDTO>> ConfigureVirtualApplianceEvent;

        [EventPublication("Global::ixleVan//Client/LaunchVADeploymentEvent")]
        public event EventHandler<DataEventArgs<VADeploymentDTO>> DeployVAEvent;

        /// <summary>
        /// Redraws the node sent with a newly configured appliance while holding the shared draw
        /// lock.
        /// </summary>
        [EventSubscription("Global::ixleVan//Client//VirtualApplianceConfigurationAdded", ThreadOption.UserInterface)]
        public void VirtualApplianceAddedEvent(object sender, DataEventArgs<InventoryNodeDTO> e)
        {
            lock (_drawnNodelocker)
            {
                View.UpdateNode(e.Data);
            }
        }

        /// <summary>
        /// Fetches the host node again by the host name it receives and hands it to the view, so
        /// the node is redrawn after an appliance is removed from it.
        /// </summary>
        [EventSubscription("Global::ixleVan//Client//VirtualApplianceConfigurationRemoved", ThreadOption.UserInterface)]
        public void VirtualApplianceAddedRemoved(object sender, DataEventArgs<string> e)
        {
            View.UpdateNode(_inventoryService.GetHostSytemNodeByHostName(e.Data));
        }

        /// <summary>
        /// Draws a loaded root, updates loading progress and finishes the load once nothing is
        /// pending. Locks are taken loading list first, then draw lock; InventoryRootRemovedEvent
        /// nests them in the same order, and reversing it in either would risk a deadlock.
        /// </summary>
        [EventSubscription("Global::ixleVan//Client//InventoryRootAdded", ThreadOption.UserInterface)]
        public void InventoryRootAddedEvent(object sender, InventoryNodeEventArgs e)
        {
            lock (_hostsBeingLoaded)
            {
                // Roots that are not an InventoryNodeDTO skip all of this; only EnableButtons runs
                // for them.
                var inventoryNodeDTO = e.Inventory as InventoryNodeDTO;
                if (inventoryNodeDTO != null)
                {
                    // A root is redrawn if its connection was awaited, or if no such node is drawn
                    // yet. An added event for an already drawn root that nobody was waiting for is
                    // therefore ignored instead of adding a second copy.
                    if (_hostsBeingLoaded.Contains(e.Inventory.ConnectionName) || !View.NodeExists(inventoryNodeDTO))
                    {
                        lock (_drawnNodelocker)
                        {
                            InventoryNodeDTO[] nodeDTOs;
                            // Asks the service for just this connection's root in the current
                            // mode, so the other roots stay as they are.
                            switch (_currentDisplayMode)
                            {
                                case InventoryViewModeType.VirtualMachinesAndTemplates:
                                    nodeDTOs = _inventoryService.GetViewAsVirtualMachinesAndTemplates(
                                        new[] { e.Inventory.ConnectionName });
                                    break;

                                default:
                                    nodeDTOs = _inventoryService.GetViewAsHostsAndClusters(new[] { e.Inventory.ConnectionName });
                                    break;
                            }

                            View.RenderRootNode(nodeDTOs);
                        }
                    }

                    if (_hostsBeingLoaded.Contains(e.Inventory.ConnectionName))
                    {
                        RemoveHostBeingLoaded(e.Inventory.ConnectionName);
                    }

                    // For example, with "vc1" and "esx2" loading, the added event for "vc1" leaves
                    // one entry and the view stays partial; the event for "esx2" empties the list
                    // and completes the load.
                    if (_hostsBeingLoaded.Count == 0)
                    {
                        SetLoadingCompleted();
                    }
                    else
                    {
                        View.SetState(ViewStates.LoadingPartialInventory);
                    }
                }
            }
            View.EnableButtons();
        }

        /// <summary>
        /// Shows the refreshing message, clears the whole tree and forgets pending loads, so the
        /// begin-load and added events that follow rebuild the tree from empty.
        /// </summary>
        [EventSubscription("Global::ixleVan//Client//InventoryRefreshBegin", ThreadOption.UserInterface)]
        public void InventoryRefreshBeginEvent(object sender, DataEventArgs<string> e)
        {
            View.SetPartialLoadMessage(ixleVanCommonStrings.RefreshingInventoryDots, ixleVanCommonStrings.RefreshingInventoryDots);
            View.SetState(ViewStates.RefreshingInventory);
            lock (_drawnNodelocker)
            {
                // ResetTree also publishes the registration-completed event, so its listeners hear
                // about every full clear.
                ResetTree();
            }
            lock (_hostsBeingLoaded)
            {
                _hostsBeingLoaded.Clear();
            }
        }

        /// <summary>
        /// Records the connection as pending, which also rewrites the loading message, and switches
        /// the view to partial loading.
        /// </summary>
        [EventSubscription("Global::ixleVan//Client//InventoryRootBeginLoad", ThreadOption.UserInterface)]
        public void InventoryRootBeginLoadEvent(object sender, DataEventArgs<string> e)
        {
            AddHostBeingLoaded(e.Data);
            View.SetState(ViewStates.LoadingPartialInventory);
        }

        /// <summary>
        /// Ends the pending load for the failed connection and shows every failure collected so
        /// far. It does not check whether other connections are still pending: with any connection
        /// known it completes the load, otherwise the view goes idle.
        /// </summary>
        [EventSubscription("Global::ixleVan//Client//InventoryLoadFailure", ThreadOption.UserInterface)]
        public void InventoryLoadFailureEvent(object sender, InventoryLoadFailureEventArgs e)
        {
            RemoveHostBeingLoaded(e.ConnectionName);
            // For example, with count 0, connection "vc01" and error "timeout", the line reads: 0.
            // Connection attempt to vc01 failed because "timeout".
            string failureMsg = string.Format("{0}. Connection attempt to {1} failed because \"{2}\".", _connectionFailureStepCount, e.ConnectionName, e.ErrorMessage);
            // Searches the collected text for the full line, so a repeat failure with the same
            // count, name and error is shown only once.
            if (!_connectionFailedMessages.ToString().Contains(failureMsg))
            {
                _connectionFailedMessages.AppendLine(failureMsg);
            }

            View.ShowConnectionFailureMessage(_connectionFailedMessages.ToString());

            lock (_drawnNodelocker)
            {
                if (_connections.Count > 0)
                {
                    SetLoadingCompleted();
                }
                else
                {
                    View.SetState(ViewStates.Idle);
                }
            }
        }

        /// <summary>
        /// Drops a removed root from the pending list and from the tree, and sets the state from
        /// what is left. If the root was a vCenter with stored host credentials somewhere beneath
        /// it, the inventory is then refreshed.
        /// </summary>
        [EventSubscription("Global::ixleVan//Client//InventoryRootRemoved", ThreadOption.UserInterface)]
        public void InventoryRootRemovedEvent(object sender, InventoryNodeEventArgs e)
        {
            lock (_hostsBeingLoaded)
            {
                if (_hostsBeingLoaded.Contains(e.Inventory.ConnectionName))
                {
                    RemoveHostBeingLoaded(e.Inventory.ConnectionName);
                }

                if (_hostsBeingLoaded.Count == 0)
                {
                    SetLoadingCompleted();
                }
                else
                {
                    View.SetState(ViewStates.LoadingPartialInventory);
                }

                lock (_drawnNodelocker)
                {
                    // The cast throws if the removed root is not an InventoryNodeDTO.
                    View.RemoveRootNode((InventoryNodeDTO)e.Inventory);
                    // Checked after the node is gone, so removing the last connection leaves the
                    // view idle even if SetLoadingCompleted just set another state.
                    if (_connections.Count == 0)
                    {
                        View.SetState(ViewStates.Idle);
                    }
                }
            }
            View.EnableButtons();

            if(e.Inventory is VirtualCenterRootNodeDTO)
            {
                var hostConnectionInfos = new List<HostConnectionDTO>();
                // Walks the removed vCenter's whole subtree, collecting hosts that have their own
                // stored credentials.
                GetHostsWithCredential((InventoryNodeDTO)e.Inventory, hostConnectionInfos);
                if (hostConnectionInfos.Count > 0)
                {
                    RefreshInventory();
                }
            }
        }

        [EventSubscription("Global::ixleVan//Client//InventoryNodeChanged", ThreadOption.UserInterface)]
        public void InventoryNodeChangedEvent(object sender, DataEventArgs<InventoryNodeDTO> e)
        {
            lock (_drawnNodelocker)
            {
                View.UpdateNode(e.Data);
            }
        }

        [EventSubscription("Global::ixleVan//Client//InventoryNodeAdded", ThreadOption.UserInterface)]
        public void InventoryNodeAddedEvent(object sender, DataEventArgs<InventoryNodeDTO> e)
        {
            lock (_drawnNodelocker)
            {
                View.AddNode(e.Data);
            }
        }

        [EventSubscription("Global::ixleVan//Client//InventoryNodeMoved", ThreadOption.UserInterface)]
        public void InventoryNodeMovedEvent(object sender, DataEventArgs<InventoryNodeDTO> e)
        {
            lock (_drawnNodelocker)
            {
                View.MoveNode(e.Data);
            }
        }

        [EventSubscription("Global::ixleVan//Client//InventoryNodeRemoved", ThreadOption.UserInterface)]
        public void InventoryNodeRemovedEvent(object sender, DataEventArgs<InventoryNodeDTO> e)
        {
            lock (_drawnNodelocker)
            {
                View.RemoveNode(e.Data);
            }
        }

        /// <summary>
        /// LimitReached warns the user unless the feature is the VM explorer one. Added and Changed
        /// redraw the host node when the inventory knows it. Removed shows the host name followed
        /// by the failure text.
        /// </summary>
        [EventSubscription("Global::ixleVan//HostLicenseChanged", ThreadOption.UserInterface)]
        public void HostLicenseChangedEvent(object sender, HostLicenseChangeEventArgs e)
        {
            switch (e.NotificationType)
            {
                case HostLicenseChangeEventArgs.NotificationTypes.LimitReached:
                    if (e.FeatureType != FeatureTypes.ixleVanVMExplorer)
                    {
                        MessageBox.Show(e.Message, ixleVanCommonStrings.LicenseInformation, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    break;

                case HostLicenseChangeEventArgs.NotificationTypes.Added:
                case HostLicenseChangeEventArgs.NotificationTypes.Changed:
                    lock (_connections)
                    {
                        var node = _inventoryService.GetHostSytemNodeByHostName(e.HostConnectionName);
                        if (node != null)
                        {
                            View.UpdateNode(node);
                        }
                    }
                    break;

                case HostLicenseChangeEventArgs.NotificationTypes.Removed:
                    MessageBox.Show(e.HostConnectionName + ixleVanCommonStrings.RemoveFail);
                    break;
            }
        }

        /// <summary>
        /// Agent connections never enter the dictionary. For the other kinds, the dictionary is
        /// updated first; then, for host connections only, the host node that the credentials match
        /// inside a vCenter tree is redrawn so its credential state shows.
        /// </summary>
        [EventSubscription("Global::ixleVan//ConnectionChanged", ThreadOption.UserInterface)]
        public void ConnectionChangedEvent(object sender, ConnectionDTOEventArgs e)
        {
            if (e.ConnectionType == ConnectionTypes.Agent)
            {
                return;
            }

            switch (e.NotificationType)
            {
                case NotificationTypes.Add:
                    lock (_connections)
                    {
                        // Dictionary.Add throws if the upper-cased host is already a key. Names
                        // differing only in case, such as "Esx01" and "ESX01", share one key.
                        _connections.Add(e.ConnectionDTO.Host.ToUpperInvariant(), e.ConnectionDTO);
                    }
                    switch (e.ConnectionType)
                    {
                        case ConnectionTypes.Host:
                            var nodeDTOAdd = _inventoryService.GetHostSystemInVirtualCenterByCredentials(e.ConnectionDTO);           
                            if (nodeDTOAdd != null)
                            {
                                View.UpdateNode(nodeDTOAdd);
                            }
                            break;
                    }
                    break;

                case NotificationTypes.Remove:
                    lock (_connections)
                    {
                        if (_connections.ContainsKey(e.ConnectionDTO.Host.ToUpperInvariant()))
                        {
                            _connections.Remove(e.ConnectionDTO.Host.ToUpperInvariant());
                        }
                    }
                    switch (e.ConnectionType)
                    {
                        case ConnectionTypes.Host:
                            var nodeDTORemove = _inventoryService.GetHostSystemInVirtualCenterByCredentials(e.ConnectionDTO);
                            if (nodeDTORemove != null)
                            {
                                View.UpdateNode(nodeDTORemove);
                            }
                            break;
                    }
                    break;

                // Removes any old entry before adding, so an edit replaces the entry whether or
                // not the host was already known.
                case NotificationTypes.Edit:
                    lock (_connections)
                    {
                        if (_connections.ContainsKey(e.ConnectionDTO.Host.ToUpperInvariant()))
                        {
                            _connections.Remove(e.ConnectionDTO.Host.ToUpperInvariant());
                        }
                        _connections.Add(e.ConnectionDTO.Host.ToUpperInvariant(), e.ConnectionDTO);
                    }
                    switch (e.ConnectionType)
                    {
                        case ConnectionTypes.Host:
                            var nodeDTOChanged = _inventoryService.GetHostSystemInVirtualCenterByCredentials(e.ConnectionDTO);
                            if (nodeDTOChanged != null)
                            {
                                // Marks the host as able to authenticate before redrawing it with
                                // the edited credentials.
                                nodeDTOChanged.CanAuthenticate = true;
                                View.UpdateNode(nodeDTOChanged);
                            }
                            break;
                    }
                    break;
            }
        }

        [EventSubscription("Global::ixleVan//NoConnections", ThreadOption.UserInterface)]
        public void NoConnectionsEvent(object sender, EventArgs e)
        {
            View.SetState(ViewStates.Idle);
        }

        /// <summary>
        /// Clears the tree selection when a backup group selection arrives whose first node is not
        /// the physical machine reference. A null or empty node list leaves the selection alone.
        /// </summary>
        [EventSubscription("Global::ixleVan//Client//BackupGroupSelectedChanged", ThreadOption.UserInterface)]
        public void BackupGroupNodeSelectedChangedHandler(object sender, DataEventArgs<BackupGroupEventArgs> e)
        {
            if (e != null)
            {
                if (e.Data.InventoryNodes != null && e.Data.InventoryNodes.Count > 0)
                {
                    if (e.Data.InventoryNodes[0] != null && e.Data.InventoryNodes[0].VirtualizationObjectRefID != "PhysicalMachine")
                    {
                        View.ClearSelection();
                    }
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Reads all virtual connections again from the service. With none, it returns before
        /// touching view state or drawing anything. Otherwise it sets loading or completed state
        /// from the cache and redraws in the stored mode.
        /// </summary>
        internal void InitializeView()
        {
            // ToDictionary throws if two connections share a host name once upper-cased.
            _connections = _connectionService.GetAllVirtualConnections().ToDictionary(v => v.Host.ToUpperInvariant(), v => v);

            if (_connections.Count <= 0)
            {
                return;
            }

            if (_inventoryService.IsCacheLoading())
            {
                View.SetPartialLoadMessage(ixleVanCommonStrings.Loading);
                View.SetState(ViewStates.LoadingPartialInventory);
            }
            else
            {
                View.SetState(ViewStates.LoadingCompletedWithInventory);
            }

            // In the VM and templates mode, the view-selection toolbar button gets that mode's
            // icon so it matches the stored mode.
            if (_currentDisplayMode == InventoryViewModeType.VirtualMachinesAndTemplates)
            {
                foreach (ToolBase tool in View.toolBarManagerInventoryDirectory.Tools)
                {
                    if (tool.Key == "InventoryViewSelection")
                    {
                        tool.SharedProps.AppearancesSmall.Appearance.Image =
                            Properties.Resources.VirtualMachinesAndTemplates16x16;
                    }
                }
            }

            //update drawn nodes based on stored view
            ChangeDisplayMode(_currentDisplayMode);
        }

        /// <summary>
        /// Empties the collected failure text and sets the numbering back to 0; later failures
        /// start a new list.
        /// </summary>
        internal void ClearConnectionFailureMessages()
        {
            _connectionFailedMessages.Remove(0, _connectionFailedMessages.Length);
            _connectionFailureStepCount = 0;
        }

        /// <summary>
        /// Each On... helper publishes only when the event has subscribers, so with none the call
        /// does nothing.
        /// </summary>
        internal void OnInventoryViewModeChangedEvent(InventoryViewModeType displayMode)
        {
            if (InventoryViewModeChangedEvent != null)
            {
                InventoryViewModeChangedEvent(this, new InventoryViewModeEventArgs(displayMode));
            }
        }

        internal void OnInventoryNodeSelectedChanged(IInventoryNode[] selectedNodeDTOs)
        {
            if (InventoryNodeSelectedChanged != null)
            {
                InventoryNodeSelectedChanged(this, new DataEventArgs<IInventoryNode[]>(selectedNodeDTOs));
            }
        }

        internal void OnAddBackupJob()
        {
            if (AddBackupJobEvent != null)
            {
                AddBackupJobEvent(this, new EventArgs());
            }
        }

        /// <summary>
        /// The parameterless CreateRestoreJob passes an empty reference id here.
        /// </summary>
        internal void OnAddRestoreJob(string selectedNodeRefID)
        {
            if (AddRestoreJobEvent != null)
            {
                AddRestoreJobEvent(this, new DataEventArgs<string>(selectedNodeRefID));
            }
        }


        /// <summary>
        /// Type checks run in order and the first match returns, so a type listed higher takes
        /// precedence. A physical machine shows its local connection state only when showState is
        /// set, and unknown states use the disconnected icon. Types not listed return null.
        /// </summary>
        internal static Image GetNormalNodeImage(IInventoryNode node, bool showState)
        {
            if (node is PhysicalMachineInventoryNodeDTO)
            {
                if (showState)
                {
                    switch (((PhysicalMachineInventoryNodeDTO)node).LocalConnectionState)
                    {
                        case ClientConnectionState.Connected:
                            return Properties.Resources.PhysicalHost16x16;

                        case ClientConnectionState.Disconnected:
                            return Properties.Resources.PhysicalHostDisconnected16x16;

                        case ClientConnectionState.ServerUnavailable:
                            return Properties.Resources.PhysicalHostWarning16x16;

                        default:
                            return Properties.Resources.PhysicalHostDisconnected16x16;
                    }
                }
                return Properties.Resources.PhysicalHost16x16;
            }

            if (node is VirtualMachineNodeDTO)
            {
                // Templates always get the template icon, whatever showState is.
                if (((VirtualMachineNodeDTO)node).IsTemplate)
                {
                    return Properties.Resources.VirtualMachineTemplate16x16;
                }
                if (!showState)
                {
                    switch (((VirtualMachineNodeDTO)node).PowerState)
                    {
                        case PowerStateTypes.PoweredOn:
                            return Properties.Resources.VirtualMachinePoweredOn16x16;
                        case PowerStateTypes.PoweredOff:
                            return Properties.Resources.VirtualMachine16x16;
                        case PowerStateTypes.Suspended:
                            return Properties.Resources.VirtualMachineSuspended16x16;
                        default:
                            return null;
                    }
                }
                return Properties.Resources.VirtualMachine16x16;
            }

            if (node is VirtualCenterRootNodeDTO)
            {
                return Properties.Resources.VirtualCenter16x16;
            }

            if (node is FolderNodeDTO)
            {
                // A folder whose reference id starts with "group-v", such as "group-v22", gets the
                // VM folder icon; any other, such as "group-d1", gets the plain closed folder.
                if (((FolderNodeDTO)node).VirtualizationObjectRefID.StartsWith("group-v"))
                {
                    return Properties.Resources.VirtualMachineFolder16x16;
                }

                // Datacenter, Host folder
                return Properties.Resources.closed_folder;
            }

            if (node is ResourcePoolNodeDTO)
            {
                return Properties.Resources.Resource16x16;
            }

            if (node is VirtualAppNodeDTO)
            {
                return Properties.Resources.VirtualService16x16;
            }

            if (node is DatacenterNodeDTO)
            {
                return Properties.Resources.Datacenter;
            }

            if (node is HostSystemNodeDTO)
            {
                // With showState false, a host that is not connected gets the error icon first,
                // and a connected one in maintenance mode gets the maintenance icon; both return
                // before any overlay is added.
                if (!showState)
                {
                    if (((HostSystemNodeDTO)node).ConnectionState != HostConnectionStateTypes.Connected)
                    {
                        return Properties.Resources.HostError16x16;
                    }
                    if (((HostSystemNodeDTO)node).InMaintenanceMode)
                    {
                        return Zalvitec.ixleVan.Client.InventoryModule.Properties.Resources.HostMaintenanceMode16x16;
                    }
                }

                // Overlays stack on the base host icon: first the appliance marker, then the
                // credential marker, so a host with both shows both.
                Bitmap image = Properties.Resources.EsxHost16x16;

                // Makes one provider call for every host image built.
                if (HostHasAssociatedVA(node.Name))
                {
                    image = UIHelpers.OverlayImage(image, Properties.Resources.VaOverlay16x16);
                }
                if (((HostSystemNodeDTO)node).Tag != null) // HasCredential
                {
                    image = UIHelpers.OverlayImage(image, Properties.Resources.CredentialsOverlay10x10);
                }
                return image;
            }

            if (node is ClusterComputeResourceNodeDTO)
            {
                return Properties.Resources.cluster;
            }

            return null;
        }

        /// <summary>
        /// Only folders have a separate open image, chosen by the same "group-v" rule as the closed
        /// one; every other node gets null.
        /// </summary>
        internal static Image GetExpandedNodeImage(InventoryNodeDTO node)
        {
            if (node is FolderNodeDTO)
            {
                if (((FolderNodeDTO)node).VirtualizationObjectRefID.StartsWith("group-v"))
                {
                    return Properties.Resources.VirtualMachineFolderOpen16x16;
                }

                // Datacenter, Host folder
                return Properties.Resources.opened_folder;
            }

            return null;
        }

        /// <summary>
        /// Trims the host name before asking the static provider for active appliances; true when
        /// at least one is returned.
        /// </summary>
        private static bool HostHasAssociatedVA(string hostName)
        {
            var apps = VAProvider.GetAllActiveVirtualAppliancesByHostName(hostName.Trim());

            return apps.Count > 0;
        }

        internal void OnInventoryDirectoryUISiteRegistrationCompleted(WorkItem workItem)
        {
            if (InventoryDirectoryUISiteRegistrationCompleted != null)
            {
                InventoryDirectoryUISiteRegistrationCompleted(this, new DataEventArgs<WorkItem>(workItem));
            }
        }

        /// <summary>
        /// True when the provider finds an appliance template for the VM.
        /// </summary>
        internal bool IsVirtualAppliance(VirtualMachineNodeDTO vm)
        {
            var vaTemplate = VAProvider.GetVirtualApplianceByVirtualMachine(vm);
            if (vaTemplate == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Looks up the VM's existing deployment; if none is found the user is told and nothing is
        /// published, otherwise the deployment goes out for reconfiguration.
        /// </summary>
        internal void ConfigureVAForm(VirtualMachineNodeDTO node)
        {
            var vaDeploy = VAProvider.GetVirtualApplianceDeployment(node);
            if (vaDeploy == null)
            {
                MessageBox.Show(ixleVanCommonStrings.VACannotBeFound, ixleVanCommonStrings.VAReconfig, MessageBoxButtons.OK);
                return;
            }

            if (ConfigureVirtualApplianceEvent != null)
            {
                ConfigureVirtualApplianceEvent(this, new DataEventArgs<VADeploymentDTO>(vaDeploy));
            }
        }

        /// <summary>
        /// Any node other than a cluster deploys to a host. SelectedHostNodeDTO is set only for
        /// host nodes, so a cluster or other node leaves it null.
        /// </summary>
        internal void DeployVA(InventoryNodeDTO node)
        {
            var vaDeploy = new VADeploymentDTO();
            vaDeploy.VAonHost = !(node is ClusterComputeResourceNodeDTO);
            vaDeploy.SelectedHostNodeDTO = node as HostSystemNodeDTO;

            if (DeployVAEvent != null)
            {
                DeployVAEvent(this, new DataEventArgs<VADeploymentDTO>(vaDeploy));
            }
        }

        internal void OnInventoryTreeLoadCompleted(WorkItem workItem)
        {
            if (InventoryTreeLoadCompleted != null)
            {
                InventoryTreeLoadCompleted(this, new DataEventArgs<WorkItem>(workItem));
            }
        }

        /// <summary>
        /// The parameterless forms of the add-connection methods publish an empty address, meaning
        /// nothing is prefilled.
        /// </summary>
        internal void OnAddVCConnection()
        {
            OnAddVCConnection(string.Empty);
        }

        internal void OnAddVCConnection(string vcAddress)
        {
            if (AddConnection != null)
            {
                var param = new KeyValuePair<ConnectionTypes, string>(ConnectionTypes.VMware, vcAddress);
                AddConnection(this, new DataEventArgs<KeyValuePair<ConnectionTypes, string>>(param));
            }
        }

        internal void OnAddHostConnection()
        {
            OnAddHostConnection(string.Empty);
        }

        internal void OnAddHostConnection(string hostAddress)
        {
            if (AddConnection != null)
            {
                var param = new KeyValuePair<ConnectionTypes, string>(ConnectionTypes.Host, hostAddress);
                AddConnection(this, new DataEventArgs<KeyValuePair<ConnectionTypes, string>>(param));
            }
        }

        internal void OnVSSToolsConfig(InventoryNodeItem vmNode)
        {
            if (VSSToolsConfig != null)
            {
                VSSToolsConfig(this, new DataEventArgs<InventoryNodeItem>(vmNode));
            }
        }

        internal void OnEditHostConnection(WebServiceConnectionDTO dto)
        {
            if (EditConnection != null)
            {
                EditConnection(this, new DataEventArgs<WebServiceConnectionDTO>(dto));
            }
        }

        /// <summary>
        /// Only the first connection in the list is sent, or null when the list is empty; a null
        /// node publishes nothing. The catch can use inventoryNode.Name because the only call that
        /// can throw runs after the null check.
        /// </summary>
        internal void RemoveConnections(IInventoryNode inventoryNode, List<Zalvitec.Common.DTO.Authorization.WebServiceConnectionDTO> connectionInfos)
        {
            try
            {
                if (inventoryNode != null)
                {
                    RemoveConnection(this,
                                     new ConnectionRemoveEventArgs(NotificationTypes.Remove,
                                                                   connectionInfos.Count == 0 ? null : connectionInfos[0],
                                                                   inventoryNode));
                }
            }
            catch (Exception e)
            {
                Logger.Get().WriteError("ITP remove connection exception: {0}", e.Message);
                Logger.Get().WriteError(e);
                MessageBox.Show(
                    string.Format(ixleVanCommonStrings.RemoveConnectionsFailed, inventoryNode.Name,
                                  e.Message), ixleVanCommonStrings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Toggles change block tracking. goalEnabled holds whether it is on now, and the service
        /// is asked for the opposite. For example, a VM at Enabled gives a request to disable, and
        /// the expected result is Disabled; if the service still reports Enabled, a warning is
        /// logged. Unsupported VMs and templates are marked NotSupportedForVM without calling the
        /// service; on an exception the user is told and Unknown is returned.
        /// </summary>
        internal CBTStates SetCBTState(VirtualMachineNodeDTO vm)
        {
            if (vm.IsCBTSupported == false || vm.IsTemplate)
            {
                return vm.CBTState = CBTStates.NotSupportedForVM;
            }

            bool goalEnabled = vm.CBTState == CBTStates.Enabled;
            CBTStates returnState = CBTStates.Unknown;

            CBTStates friendlyGoal = goalEnabled ? CBTStates.Disabled : CBTStates.Enabled;

            try
            {
                returnState = _inventoryService.SetCBTState(vm, goalEnabled == false);

                if (friendlyGoal != returnState)
                {
                    Logger.Get().WriteWarning("The CBT setting was supposed to be set to {0} but instead is currently {1}.",
                        friendlyGoal, returnState);
                }
            }
            catch (Exception e)
            {
                Logger.Get().WriteError("ITP set CBT exception: {0}", e.Message);
                Logger.Get().WriteError(e);
                MessageBox.Show(string.Format(ixleVanCommonStrings.VMNotFoundInInventory, vm.Name), ixleVanCommonStrings.ixleVanLongName, MessageBoxButtons.OK);
            }
            return returnState;
        }

        /// <summary>
        /// Publishes one edit per connection, in list order; an empty list or no subscribers
        /// publishes nothing.
        /// </summary>
        internal void EditConnections(List<WebServiceConnectionDTO> connectionInfos)
        {
            if (connectionInfos.Count >= 1 && EditConnection != null)
            {
                foreach (WebServiceConnectionDTO cInfo in connectionInfos)
                {
                    EditConnection(this, new DataEventArgs<WebServiceConnectionDTO>(cInfo));
                }
            }
        }

        /// <summary>
        /// Reads the connection list from the service on each call and matches Host with plain
        /// string equality, not by the upper-cased key the dictionary uses; null when nothing
        /// matches.
        /// </summary>
        internal WebServiceConnectionDTO GetConnection(string connectionName)
        {
            var connectionDTOs = _connectionService.GetAllVirtualConnections();
            return connectionDTOs.FirstOrDefault(connectionDTO => connectionDTO.Host == connectionName);
        }

        internal HostConnectionDTO GetHostConnection(string connectionName)
        {
            return _connectionService.SearchForHostCredentials(connectionName);
        }

        internal VcConnectionDTO GetVirtualCenterConnection(string connectionName)
        {
            return _connectionService.SearchForVcCredentials(connectionName);
        }

        /// <summary>
        /// Appends to the caller's list the names of host nodes, found by enumerating the node,
        /// that have no stored host credentials; duplicates are not filtered.
        /// </summary>
        internal void GetHostsWithoutCredential(InventoryNodeDTO node, List<string> hosts)
        {
            var hostNodes = node.Where(x => x is HostSystemNodeDTO);
            foreach (var nodeDTO in hostNodes)
            {
                var connection = GetHostConnection(nodeDTO.Name);
                if (connection == null)
                {
                    hosts.Add(nodeDTO.Name);
                }
            }
        }

        /// <summary>
        /// Depth-first over Children: every host below the given node that has stored credentials
        /// adds its connection to the caller's list. The node passed in is not checked itself, and
        /// a node without children ends the recursion.
        /// </summary>
        internal void GetHostsWithCredential(InventoryNodeDTO node, List<HostConnectionDTO> hostConnectionInfos)
        {
            foreach (var nodeDto in node.Children)
            {
                if (nodeDto is HostSystemNodeDTO)
                {
                    var connectionInfo = GetHostConnection(nodeDto.Name);
                    if (connectionInfo != null)
                    {
                        hostConnectionInfos.Add(connectionInfo);
                    }
                }
                GetHostsWithCredential(nodeDto, hostConnectionInfos);
            }
        }

        internal List<LicenseFeature> GetLicensedFeatures(string host, string hostConnectionName)
        {
            var features = _licensingService.GetFeaturesHostIsLicensedFor(host, hostConnectionName);
            return features;
        }

        internal void CreateBackupJob()
        {
            OnAddBackupJob();
        }
        internal void CreateBackupGroupJob()
        {
        }
        internal void CreateRestoreJob()
        {
            OnAddRestoreJob(string.Empty);
        }
        internal void CreateRestoreJob(string selectedNodeRefID)
        {
            OnAddRestoreJob(selectedNodeRefID);
        }
        /// <summary>
        /// False for a null VM, an empty UUID, a UUID that does not parse as a Guid, or any
        /// repository error; true only when the repository reports an active savepoint.
        /// </summary>
        internal bool DoesNodeHaveActiveSavepoint(VirtualMachineNodeDTO nodeVM)
        {
            if (nodeVM == null || string.IsNullOrEmpty(nodeVM.UUID))
            {
                return false;
            }
            try
            {
                return _repositoryService.DoesNodeHaveActiveSavepoint(new Guid(nodeVM.UUID));
            }
            catch (Exception)
            {
                return false;
            }
        }


        /// <summary>
        /// The view's restore option is always updated in the finally block; a null node, an empty
        /// name or a repository error hides it.
        /// </summary>
        internal void GetSavepointsForHost(HostSystemNodeDTO node)
        {
            bool hasSavepoints = false;
            try
            {
                if (node != null && !string.IsNullOrEmpty(node.Name))
                {
                    hasSavepoints = _repositoryService.DoesNodeHaveActiveSavepoint(node.Name);
                }
            }
            catch (Exception)
            {
                hasSavepoints = false;
            }
            finally
            {
                View.ShowRestoreOption(hasSavepoints);
            }
        }

        /// <summary>
        /// Switches the shell to the "MyJobs" group first, then publishes a search-activity view
        /// change for the chosen host.
        /// </summary>
        internal void ViewHostHistory(ActivityTypes type, HostSystemNodeDTO nodeHost)
        {
            _workItem.Services.Get<SwitchSelectedGroup>().SwitchGroup("MyJobs");

            if (ChangeView != null)
            {
                ChangeView(this, new MyJobsChangeViewEventArgs(ActivityTypes.SearchActivity, nodeHost)); // the job search, the node chosen
            }
        }

        internal void ViewVMHistory(ActivityTypes type, VirtualMachineNodeDTO nodeVM)
        {
            _workItem.Services.Get<SwitchSelectedGroup>().SwitchGroup("MyJobs");

            if (ChangeView != null)
            {
                ChangeView(this, new MyJobsChangeViewEventArgs(ActivityTypes.SearchActivity, nodeVM)); // the job search, the node chosen
            }
        }

        internal void ViewVCHistory(ActivityTypes type, VirtualCenterRootNodeDTO nodeVC)
        {
            _workItem.Services.Get<SwitchSelectedGroup>().SwitchGroup("MyJobs");

            if (ChangeView != null)
            {
                ChangeView(this, new MyJobsChangeViewEventArgs(ActivityTypes.SearchActivity, nodeVC)); // the job search, the node chosen
            }
        }

        /// <summary>
        /// Same group switch, but asks for the user's activities rather than a search for one node.
        /// </summary>
        internal void ViewHistory()
        {
            _workItem.Services.Get<SwitchSelectedGroup>().SwitchGroup("MyJobs");

            if (ChangeView != null)
            {
                ChangeView(this, new MyJobsChangeViewEventArgs(ActivityTypes.MyActivities));
            }
        }

        /// <summary>
        /// True only while the work item holds an item under the job wizard view key.
        /// </summary>
        internal bool IsInJobWizard()
        {
            if (_workItem == null || _workItem.Items["JobWizardModuleShellView"] == null)
            {
                return false;
            }
            return true;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Ignores a connection that is already pending; otherwise adds it and rebuilds the message
        /// with one line per pending connection. For example, with "vc1" then "esx2" it shows
        /// "Loading vc1..." and "Loading esx2..." on separate lines. The lock is reentrant, so
        /// calling this while the list is already locked is fine.
        /// </summary>
        private void AddHostBeingLoaded(string host)
        {
            lock (_hostsBeingLoaded)
            {
                if (_hostsBeingLoaded.Contains(host))
                {
                    return;
                }
                _hostsBeingLoaded.Add(host);
                var sb = new StringBuilder();
                foreach (string hostBeingLoaded in _hostsBeingLoaded)
                {
                    sb.AppendLine(string.Format("Loading {0}...", hostBeingLoaded));
                }

                View.SetPartialLoadMessage(sb.ToString());
            }
        }

        /// <summary>
        /// Removing a name that is not pending changes nothing but still rewrites the message; once
        /// the list is empty the message is blank.
        /// </summary>
        private void RemoveHostBeingLoaded(string host)
        {
            lock (_hostsBeingLoaded)
            {
                _hostsBeingLoaded.Remove(host);
                var sb = new StringBuilder();
                foreach (string hostBeingLoaded in _hostsBeingLoaded)
                {
                    sb.AppendLine(string.Format("Loading {0}...", hostBeingLoaded));
                }
                View.SetPartialLoadMessage(sb.ToString());
            }
        }

        /// <summary>
        /// Clears every drawn node and then publishes the registration-completed event with the
        /// work item.
        /// </summary>
        private void ResetTree()
        {
            View.Reset();
            OnInventoryDirectoryUISiteRegistrationCompleted(_workItem);
        }

        /// <summary>
        /// Sets completed-with-inventory or idle from the connection count, then always publishes
        /// load completed with the work item.
        /// </summary>
        private void SetLoadingCompleted()
        {
            if (_connections.Count > 0)
            {
                View.SetState(ViewStates.LoadingCompletedWithInventory);
            }
            else
            {
                View.SetState(ViewStates.Idle);
            }

            OnInventoryTreeLoadCompleted(_workItem);
        }

        /// <summary>
        /// The vCenter credentials come from the node's connection name. Host credentials are
        /// looked up by the node's own name first, and by its connection name only when that finds
        /// nothing.
        /// </summary>
        internal void SetConnectionOnNode(InventoryNodeItem node)
        {
            node.VcConnectionDTO = GetVirtualCenterConnection(node.NodeDTO.ConnectionName);
            node.HostConnectionDTO = GetHostConnection(node.NodeDTO.Name) ?? GetHostConnection(node.NodeDTO.ConnectionName);
        }

        #endregion

        #region Public Methods

        // (missing in the first commit) asks the service to refresh the inventory; the tree follows its refresh events.
        public void RefreshInventory()
        {
            _inventoryService.RefreshInventory();
        }

        /// <summary>
        /// Publishes the new mode first, and refreshes only when it differs from the stored one. It
        /// then stores the mode, fetches every root in that mode with an empty connection list,
        /// clears the tree, draws the roots and expands them two levels. Passing the stored mode
        /// therefore just redraws.
        /// </summary>
        public void ChangeDisplayMode(InventoryViewModeType displayMode)
        {
            OnInventoryViewModeChangedEvent(displayMode);
            //Now call the inventory refresh if displaymodified is different.
            if (_currentDisplayMode != displayMode)
                RefreshInventory();
            _currentDisplayMode = displayMode;

            InventoryNodeDTO[] nodeDTOs;
            switch (displayMode)
            {
                case InventoryViewModeType.VirtualMachinesAndTemplates:
                    nodeDTOs = _inventoryService.GetViewAsVirtualMachinesAndTemplates(new string[] { });
                    break;

                default:
                    nodeDTOs = _inventoryService.GetViewAsHostsAndClusters(new string[] { });
                    break;
            }

            ResetTree();
            View.RenderRootNode(nodeDTOs);
            View.ExpandToLevel(2);
        }

        /// <summary>
        /// Publishes the replication-job event, which does nothing when no one subscribes.
        /// </summary>
        public void CreateReplicationJob()
        {
            OnAddReplicationJob();
        }

        private void OnAddReplicationJob()
        {
            if (AddReplicationJobEvent != null)
            {
                AddReplicationJobEvent(this, new EventArgs());
            }
        }
        #endregion


    }
}
