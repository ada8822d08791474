/*
 * Keeps a tree of physical machines in step with inventory events that arrive on background
 * threads from the event broker, and turns user actions in that tree into published events. Node
 * add, change, move and remove events redraw the view under one shared lock. A list of hosts still
 * loading moves the view between the loading and loaded states. Connection-change events keep a
 * dictionary of physical connections, and whether it is empty decides between the loaded tree and
 * the no-connection state. `InitializeView` reads the injected services and `View`, so it must run
 * after both are set. `Dispose` takes the presenter and its view back out of the work item.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Licensing.CoreLibrary.WCF;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.EventArguments;
using Zalvitec.ixleVan.Client.Common.Services;
using Zalvitec.ixleVan.Client.Common.UIItems;
using Zalvitec.ixleVan.Client.InventoryModule.Views;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Licensing;
using Zalvitec.ixleVan.Localization.Properties;

#endregion

namespace Zalvitec.ixleVan.Client.InventoryModule.Presenters
{
    /// <summary>
    /// Registers itself in the work item it is built with and implements IDisposable so that
    /// registration can be undone.
    /// </summary>
    public class PhysicalInventoryTreePresenter : PresenterBase, IDisposable
    {
        /* Private Members*/
        private readonly StringBuilder _connectionFailedMessages = new StringBuilder();
        /// <summary>
        /// Work item that holds this presenter and its view. It also supplies the
        /// SwitchSelectedGroup service and is checked for the job wizard view.
        /// </summary>
        private readonly WorkItem _workItem;
        private IConnectionProvider _connectionService;
        /// <summary>
        /// Physical connections keyed by host name in upper case, so "srv1" and "SRV1" share the
        /// key "SRV1". A lookup matches only when it passes the upper-case form.
        /// </summary>
        private Dictionary<string, WebServiceConnectionDTO> _connections = new Dictionary<string, WebServiceConnectionDTO>();
        private IInventoryProvider _inventoryService;
        private ILicensingProvider _licensingService;
        private IRepositoryProvider _repositoryService;
        private IJobProvider _jobService;
        /// <summary>
        /// Connection names whose load has begun but whose node has not yet arrived. An empty list
        /// means loading is done. The list is also the lock object for that state.
        /// </summary>
        private readonly List<string> _hostsBeingLoaded = new List<string>();
        private List<RepositoryDTO> _repoList = new List<RepositoryDTO>();
        /// <summary>
        /// Number printed at the front of each failure message. `ClearConnectionFailureMessages`
        /// sets it back to zero.
        /// </summary>
        private int _connectionFailureStepCount;
        /// <summary>
        /// One-shot flag. When an added node replaces a node already drawn, it is set to false so
        /// the next removal event leaves the view alone, and that event then sets it back to true.
        /// </summary>
        private bool _removeConnection = true;
        /// <summary>
        /// Set once `Dispose(bool)` has run, so a second call does nothing.
        /// </summary>
        private bool disposedValue;

        /// <summary>
        /// Stores the work item and repository service, then adds itself to the work item's items
        /// under the key "PhysicalInventoryTreePresenter" so other parts can fetch it. `Dispose`
        /// removes it again.
        /// </summary>
        [InjectionConstructor]
        public PhysicalInventoryTreePresenter(
            [ServiceDependency] WorkItem workItem,
            RepositoryService _repositoryService)
        {
            _workItem = workItem;
            this._repositoryService = _repositoryService;

            _workItem.Items.Add(this, "PhysicalInventoryTreePresenter");
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Depedencies

        /// <summary>
        /// These setter-only dependencies are filled in by injection after construction, so they
        /// are still null inside the constructor.
        /// </summary>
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

        [ServiceDependency]
        public IJobProvider JobService
        {
            set { _jobService = value; }
        }

        /// <summary>
        /// Every event handler and most internal methods use `View` directly, so it must be
        /// assigned before any subscribed event can arrive.
        /// </summary>
        internal PhysicalInventoryTreeView View { get; set; }


        /// <summary>
        /// Each publication below is raised through an internal On... or action method, and only
        /// when it has at least one subscriber.
        /// </summary>
        [EventPublication("Global::ixleVan//Client//PhysicalInventorySelectedChanged")]
        public event EventHandler<DataEventArgs<IInventoryNode[]>> PhysicalInventoryNodeSelectedChanged;

        [EventPublication("Global::ixleVan//Client//InventoryDirectoryUISiteRegistrationCompleted")]
        public event EventHandler<DataEventArgs<WorkItem>> InventoryDirectoryUISiteRegistrationCompleted;

        [EventPublication("Global::ixleVan//Client//PhysicalInventoryTreeLoadCompleted")]
        public event EventHandler<DataEventArgs<WorkItem>> InventoryTreeLoadCompleted;

        [EventPublication("Global::ixleVan/Client/ChangeView", PublicationScope.Global)]
        public event EventHandler<MyJobsChangeViewEventArgs> ChangeView;

        /// <summary>
        /// Carries the connection type Physical together with a host address. The address is empty
        /// when nothing is pre-filled.
        /// </summary>
        [EventPublication("local://SaveConnection", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<KeyValuePair<ConnectionTypes, string>>> AddConnection;

        [EventPublication("local://EditConnection", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<WebServiceConnectionDTO>> EditConnection;

        [EventPublication("local://RemoveConnection", PublicationScope.Global)]
        public event EventHandler<ConnectionRemoveEventArgs> RemoveConnection;

        [EventPublication("Global::ixleVan//AddBackupJob")]
        public event EventHandler<EventArgs> AddBackupJobEvent;

        [EventPublication("Global::ixleVan//AddRestoreJob")]
        public event EventHandler<DataEventArgs<string>> AddRestoreJobEvent;



        #endregion

        #region Public and Internal Methods

        /// <summary>
        /// Draws a node that has just loaded, then updates the loading state. Locks are taken in
        /// the order `_hostsBeingLoaded` then `_drawnNodelocker`, the same order as the refresh
        /// handler. Example: with hosts A and B loading, A's node arrives and leaves [B], so the
        /// view stays in Loading. When B's node arrives the list is empty, so the view turns
        /// NormalLoaded and load completion is published.
        /// </summary>
        [EventSubscription("Global::ixleVan//Client//PhysicalInventoryNodeAdded", ThreadOption.Background)]
        public void InventoryNodeAddedEvent(Object sender, DataEventArgs<IInventoryNode> e)
        {
            lock (_hostsBeingLoaded)
            {
                lock (_drawnNodelocker)
                {
                    // A node for a host that is still loading is always added. Outside a load, a
                    // node is added only if the view does not already show it.
                    if (_hostsBeingLoaded.Contains(e.Data.ConnectionName) || !View.NodeExists(e.Data))
                    {
                        View.AddNode(e.Data);
                    }
                    else
                    {
                        // A node that is already drawn and belongs to a known connection is
                        // replaced. The flag makes sure the removal event that follows does not
                        // take the new node away.
                        if (_connections.ContainsKey(e.Data.ConnectionName))
                        {
                            _removeConnection = false;
                            View.RemoveNode(e.Data);
                            View.AddNode(e.Data);
                        }
                    }
                }

                // Removing the host refreshes the partial-load message, and that message is empty
                // once no hosts remain.
                if (_hostsBeingLoaded.Contains(e.Data.ConnectionName))
                    RemoveHostBeingLoaded(e.Data.ConnectionName);

                if (_hostsBeingLoaded.Count == 0)
                {
                    SetLoadingCompleted();
                }
                else
                {
                    View.SetState(ViewStates.Loading);
                }
            }

            // Runs after both locks are released, on every added node.
            View.EnableButtons();
        }

        /// <summary>
        /// Starts a full refresh. It forgets any pending hosts, shows the refreshing message and
        /// clears the tree. Later begin-load and node-added events rebuild the tree.
        /// </summary>
        [EventSubscription("Global::ixleVan//Client//PhysicalInventoryRefreshBegin", ThreadOption.Background)]
        public void InventoryRefreshBeginEvent(Object sender, DataEventArgs<string> e)
        {
            lock (_hostsBeingLoaded)
            {
                _hostsBeingLoaded.Clear();
                View.SetPartialLoadMessage(ixleVanCommonStrings.RefreshingInventoryDots, ixleVanCommonStrings.RefreshingInventoryDots);
                View.SetState(ViewStates.Refreshing);

                lock (_drawnNodelocker)
                {
                    ResetTree();
                }
            }
        }

        /// <summary>
        /// Marks a host as loading, ignoring a host already listed, and keeps the view in the
        /// Loading state.
        /// </summary>
        [EventSubscription("Global::ixleVan//Client//PhysicalInventoryNodeBeginLoad", ThreadOption.Background)]
        public void InventoryRootBeginLoadEvent(Object sender, DataEventArgs<string> e)
        {
            lock (_hostsBeingLoaded)
            {
                AddHostBeingLoaded(e.Data);
                View.SetState(ViewStates.Loading);
            }
        }

        /// <summary>
        /// Takes the failed host off the loading list and adds a numbered line to the accumulated
        /// failure text. Example: count 0, host "srv1" and error "timeout" give `0. Connection
        /// attempt to srv1 failed because "timeout".`. A line whose exact text is already present
        /// is not added again. The whole accumulated text is shown each time.
        /// </summary>
        [EventSubscription("Global::ixleVan//Client//PhysicalInventoryLoadFailure", ThreadOption.Background)]
        public void InventoryLoadFailureEvent(Object sender, InventoryLoadFailureEventArgs e)
        {
            RemoveHostBeingLoaded(e.ConnectionName);
            var msg = string.Format("{0}. Connection attempt to {1} failed because \"{2}\".", _connectionFailureStepCount,
                                    e.ConnectionName, e.ErrorMessage);

            if (!_connectionFailedMessages.ToString().Contains(msg))
            {
                _connectionFailedMessages.AppendLine(msg);
            }

            View.ShowConnectionFailureMessage(_connectionFailedMessages.ToString());

            // Ends loading when at least one connection is known. Otherwise it shows the
            // no-connection state.
            lock (_drawnNodelocker)
            {
                if (_connections.Count > 0)
                {
                    SetLoadingCompleted();
                }
                else
                {
                    View.SetState(ViewStates.NoconnectionRegistered);
                }
            }
        }


        /// <summary>
        /// Node updates and moves go through the same lock as adds and removes, so a redraw cannot
        /// interleave with another change to the tree.
        /// </summary>
        [EventSubscription("Global::ixleVan//Client//PhysicalInventoryNodeChanged", ThreadOption.Background)]
        public void InventoryNodeChangedEvent(Object sender, DataEventArgs<InventoryNodeDTO> e)
        {
            lock (_drawnNodelocker)
            {
                View.UpdateNode(e.Data);
            }
        }

        [EventSubscription("Global::ixleVan//Client//PhysicalInventoryNodeMoved", ThreadOption.Background)]
        public void InventoryNodeMovedEvent(Object sender, DataEventArgs<InventoryNodeDTO> e)
        {
            lock (_drawnNodelocker)
            {
                View.MoveNode(e.Data);
            }
        }

        /// <summary>
        /// Removes the node unless the one-shot flag says this removal belongs to a replace. If the
        /// connection dictionary is empty afterwards, the no-connection state is shown.
        /// </summary>
        [EventSubscription("Global::ixleVan//Client//PhysicalInventoryNodeRemoved", ThreadOption.Background)]
        public void InventoryNodeRemovedEvent(Object sender, DataEventArgs<IInventoryNode> e)
        {
            lock (_drawnNodelocker)
            {
                if(_removeConnection)
                    View.RemoveNode(e.Data);
                else
                    _removeConnection = true;

                if (_connections.Count == 0)
                {
                    View.SetState(ViewStates.NoconnectionRegistered);
                }
            }


            View.EnableButtons();
        }

        /// <summary>
        /// LicenseAccepted shows a warning box only for the core product feature. Aggregation and
        /// schedule changes fetch the physical machines again and redraw the first node whose
        /// connection name matches the host. IllegalHost reports that the host could not be
        /// removed.
        /// </summary>
        [EventSubscription("Global::ixleVan//HostLicenseChanged", ThreadOption.Background)]
        public void HostLicenseChangedEvent(Object sender, HostLicenseChangeEventArgs e)
        {
            switch (e.NotificationType)
            {
                case HostLicenseChangeEventArgs.NotificationTypes.LicenseAccepted:
                    if (e.FeatureType == FeatureTypes.ixleVan_Core_Product)
                        MessageBox.Show(e.Message,
                                        ixleVanCommonStrings.LicenseInformation,
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;

                case HostLicenseChangeEventArgs.NotificationTypes.LicenseAggregationChanged:
                case HostLicenseChangeEventArgs.NotificationTypes.LicenseScheduled:

                    // The `_connections` lock is held while the machine list is fetched and the
                    // matching node is updated.
                    lock (_connections)
                    {
                        IInventoryNode[] phyHosts = _inventoryService.GetPhysicalMachines();

                        if (phyHosts != null)
                            foreach (IInventoryNode node in phyHosts)
                                if (node.ConnectionName == e.HostConnectionName)
                                {
                                    View.UpdateNode(node);
                                    break;
                                }
                    }
                    break;

                case HostLicenseChangeEventArgs.NotificationTypes.IllegalHost: //This Host was unable to be removed

                    MessageBox.Show(e.HostConnectionName + ixleVanCommonStrings.RemoveFail);

                    break;
            }
        }

        /// <summary>
        /// Handles only physical connections. Add uses Dictionary.Add, which throws on a host key
        /// that already exists. Remove ignores unknown hosts. Edit removes any existing entry
        /// first, so it acts as insert-or-replace.
        /// </summary>
        [EventSubscription("Global::ixleVan//ConnectionChanged", ThreadOption.Background)]
        public void ConnectionChangedEvent(Object sender, ConnectionDTOEventArgs e)
        {
            if (!(e.ConnectionType == ConnectionTypes.Physical))
            {
                return;
            }

            switch (e.NotificationType)
            {
                case NotificationTypes.Add:
                    lock (_connections)
                        _connections.Add(e.ConnectionDTO.Host.ToUpperInvariant(), e.ConnectionDTO);
                    break;
                case NotificationTypes.Remove:
                    lock (_connections)
                    {
                        if (_connections.ContainsKey(e.ConnectionDTO.Host.ToUpperInvariant()))
                        {
                            _connections.Remove(e.ConnectionDTO.Host.ToUpperInvariant());
                        }
                    }
                    break;
                case NotificationTypes.Edit:
                    lock (_connections)
                    {
                        if (_connections.ContainsKey(e.ConnectionDTO.Host.ToUpperInvariant()))
                        {
                            _connections.Remove(e.ConnectionDTO.Host.ToUpperInvariant());
                        }

                        _connections.Add(e.ConnectionDTO.Host.ToUpperInvariant(), e.ConnectionDTO);
                    }
                    break;
            }
        }



        /// <summary>
        /// Puts the view into the no-connection state.
        /// </summary>
        public void NoConnectionsEvent(Object sender, EventArgs e)
        {
            View.SetState(ViewStates.NoconnectionRegistered);
        }


        /// <summary>
        /// Clears this tree's selection when a backup group selection elsewhere begins with a
        /// physical machine node. Only the first inventory node is checked.
        /// </summary>
        [EventSubscription("Global::ixleVan//Client//BackupGroupSelectedChanged", ThreadOption.Background)]
        public void BackupGroupNodeSelectedChangedHandler(Object sender, DataEventArgs<BackupGroupEventArgs> e)
        {
            if (e != null)
            {
                if (e.Data.InventoryNodes != null && e.Data.InventoryNodes.Count > 0)
                {
                    if (e.Data.InventoryNodes[0] != null)
                    {
                        if (e.Data.InventoryNodes[0].VirtualizationObjectRefID == "PhysicalMachine")
                        {
                            View.ClearSelection();
                        }
                    }
                }
            }
        }
        #endregion //Public and Internal Methods

        #region Internal Methods

        /// <summary>
        /// Loads the physical connections into the dictionary. ToDictionary throws if two
        /// connections share a host name once upper-cased. With no connections it returns before
        /// touching the view's state or tree. Otherwise it picks Loading or NormalLoaded from the
        /// cache status, redraws the root from the current machine list and expands two levels.
        /// </summary>
        internal void InitializeView()
        {
            _connections = _connectionService.GetPhysicalConnections().ToDictionary(v => v.Host.ToUpperInvariant(), v => v);

            if (_connections.Count <= 0)
            {
                return;
            }

            if (_inventoryService.IsPhysicalCacheLoading())
            {
                View.SetPartialLoadMessage(ixleVanCommonStrings.Loading);
                View.SetState(ViewStates.Loading);
            }
            else
            {
                View.SetState(ViewStates.NormalLoaded);
            }

            IInventoryNode[] phyHosts = _inventoryService.GetPhysicalMachines();

            lock (_drawnNodelocker)
            {
                ResetTree();
                View.RenderRootNode(phyHosts);
            }

            View.ExpandToLevel(2);
        }

        /// <summary>
        /// Empties the accumulated failure text and restarts the numbering at zero.
        /// </summary>
        internal void ClearConnectionFailureMessages()
        {
            _connectionFailedMessages.Remove(0, _connectionFailedMessages.Length);
            _connectionFailureStepCount = 0;
        }

        /// <summary>
        /// Accepts one or many nodes through params and publishes them as one array.
        /// </summary>
        internal void OnPhysicalInventoryNodeSelectedChanged(params IInventoryNode[] selectedNodeDTOs)
        {
            if (PhysicalInventoryNodeSelectedChanged != null)
            {
                PhysicalInventoryNodeSelectedChanged(this,
                                                     new DataEventArgs<IInventoryNode[]>(
                                                         selectedNodeDTOs ));
            }
        }

        // (missing in the first commit) asks the service to refresh the inventory; the tree follows its refresh events.
        internal void RefreshInventory()
        {
            _inventoryService.RefreshInventory();
        }

        internal void OnAddBackupJob()
        {
            if (AddBackupJobEvent != null)
            {
                AddBackupJobEvent(this, new EventArgs());
            }
        }

        internal void OnAddRestoreJob(string selectedNodeRefID)
        {
            if (AddRestoreJobEvent != null)
            {
                AddRestoreJobEvent(this, new DataEventArgs<string>(selectedNodeRefID));
            }
        }

        internal void OnInventoryDirectoryUISiteRegistrationCompleted(WorkItem workItem)
        {
            if (InventoryDirectoryUISiteRegistrationCompleted != null)
            {
                InventoryDirectoryUISiteRegistrationCompleted(this, new DataEventArgs<WorkItem>(workItem));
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
        /// Passes an empty host address, which means the add-connection dialog starts without a
        /// pre-filled host.
        /// </summary>
        internal void OnAddPhysicalMachineConnection()
        {
            OnAddPhysicalMachineConnection(string.Empty);
        }

        internal void OnAddPhysicalMachineConnection(string hostAddress)
        {
            if (AddConnection != null)
            {
                var item = new KeyValuePair<ConnectionTypes, string>(ConnectionTypes.Physical, hostAddress);
                AddConnection(this, new DataEventArgs<KeyValuePair<ConnectionTypes, string>>(item));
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
        /// Does nothing for a null node. Only the first connection in the list is sent, and null is
        /// sent when the list is empty. Any exception raised while publishing is logged and shown
        /// with the node's connection name.
        /// </summary>
        internal void RemoveConnections(IInventoryNode inventoryNode, List<WebServiceConnectionDTO> connectionInfos)
        {
            try
            {
                if (inventoryNode != null)
                {
                    RemoveConnection(this, new ConnectionRemoveEventArgs (NotificationTypes.Remove, connectionInfos.Count == 0 ? null : connectionInfos[0], inventoryNode));
                }
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("ITP remove connection exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
                MessageBox.Show(string.Format(ixleVanCommonStrings.RemoveConnectionsFailed, inventoryNode.ConnectionName, ex.Message), ixleVanCommonStrings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Publishes one edit event for each connection in order. It does nothing for an empty list
        /// or when there are no subscribers.
        /// </summary>
        internal void EditConnections(List<WebServiceConnectionDTO> connectionInfos)
        {
            if (connectionInfos.Count < 1 ||(EditConnection == null))
                return;

            foreach (var webService in connectionInfos)
                EditConnection(this, new DataEventArgs<WebServiceConnectionDTO>(webService));
        }

        /// <summary>
        /// Using the connection Name - find the connection that has this connection name.
        /// </summary>
        /// <param name="connectionName"></param>
        /// <returns></returns>
        internal WebServiceConnectionDTO GetConnection(string connectionName)
        {
            // Searches the virtual connections and returns the first one whose Host is exactly
            // equal to the name, compared case-sensitively. It returns null when none matches.
            WebServiceConnectionDTO[] connections = _connectionService.GetAllVirtualConnections();
            foreach (WebServiceConnectionDTO info in connections)
            {
                if (info.Host == connectionName)
                {
                    return info;
                }
            }
            return null;
        }

        /// <summary>
        /// Looks up stored physical machine credentials by connection name. The result can be null
        /// when nothing is found.
        /// </summary>
        internal PhysicalMachineConnectionDTO GetHostConnection(string connectionName)
        {
            return _connectionService.SearchForPhysicalCredentials(connectionName);
        }

        internal List<LicenseFeature> GetLicensedFeatures(string host, string hostConnectionName)
        {
            List<LicenseFeature> features = _licensingService.GetFeaturesHostIsLicensedFor(host, hostConnectionName);
            return features;
        }

        internal void CreateBackupJob()
        {
            OnAddBackupJob();
        }

        internal void CreateBackupGroupJob()
        {
        }

        /// <summary>
        /// An empty reference ID asks for a restore job with no node chosen in advance.
        /// </summary>
        internal void CreateRestoreJob()
        {
            OnAddRestoreJob(string.Empty);
        }

        internal void CreateRestoreJob(string selectedNodeRefID)
        {
            OnAddRestoreJob(selectedNodeRefID);
        }

        /// <summary>
        /// Returns false for a null node or an empty UUID. It also returns false when the UUID is
        /// not a valid Guid, since new Guid throws FormatException here, and when the repository
        /// call fails.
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
        /// Checks for savepoints by connection name. It always updates the restore option in the
        /// view, and shows false when the node is missing or the lookup throws.
        /// </summary>
        internal void GetSavepointsForHost(PhysicalMachineInventoryNodeDTO node)
        {
            bool doesNodeHaveSavepoint = false;

            try
            {
                if (node != null && !string.IsNullOrEmpty(node.ConnectionName))
                {
                    doesNodeHaveSavepoint = _repositoryService.DoesNodeHaveActiveSavepoint(node.ConnectionName);
                }
            }
            catch (Exception)
            {
                doesNodeHaveSavepoint = false;
            }


            View.ShowRestoreOption(doesNodeHaveSavepoint);
        }

        /// <summary>
        /// Switches to the "MyJobs" group before publishing. The change-view event always asks for
        /// ActivityTypes.Historical for the given node. The two methods below follow the same
        /// steps.
        /// </summary>
        internal void ViewHostHistory(ActivityTypes type, PhysicalMachineInventoryNodeDTO nodeHost)
        {
           _workItem.Services.Get<SwitchSelectedGroup>().SwitchGroup("MyJobs");
            if (ChangeView != null)
            {
                ChangeView(this, new MyJobsChangeViewEventArgs(ActivityTypes.Historical, nodeHost));
            }
        }

        internal void ViewVMHistory(ActivityTypes type, VirtualMachineNodeDTO nodeVM)
        {
            _workItem.Services.Get<SwitchSelectedGroup>().SwitchGroup("MyJobs");
            if (ChangeView != null)
            {
                ChangeView(this, new MyJobsChangeViewEventArgs(ActivityTypes.Historical, nodeVM));
            }
        }

        internal void ViewVCHistory(ActivityTypes type, VirtualCenterRootNodeDTO nodeVC)
        {
            _workItem.Services.Get<SwitchSelectedGroup>().SwitchGroup("MyJobs");
            if (ChangeView != null)
            {
                ChangeView(this, new MyJobsChangeViewEventArgs(ActivityTypes.Historical, nodeVC));
            }
        }

        /// <summary>
        /// Same switch and publication as the node variants, but with no node, so the history is
        /// not filtered to one node.
        /// </summary>
        internal void ViewHistory()
        {
            _workItem.Services.Get<SwitchSelectedGroup>().SwitchGroup("MyJobs");
            if (ChangeView != null)
            {
                ChangeView(this, new MyJobsChangeViewEventArgs(ActivityTypes.Historical));
            }
        }

        /// <summary>
        /// Returns true only when the work item holds an item under the key
        /// "JobWizardModuleShellView".
        /// </summary>
        internal bool IsInJobWizard()
        {
            if (_workItem == null)
            {
                return false;
            }
            if (_workItem.Items["JobWizardModuleShellView"] == null)
            {
                return false;
            }

            return true;
        }

        internal void UninstallPhysicalAgent(WebServiceConnectionDTO connectionInfo)
        {
            _inventoryService.UninstallAgent(connectionInfo);
        }

        internal bool CanUninstallPhysicalAgent(WebServiceConnectionDTO connectionInfo)
        {
            return _inventoryService.CanUninstallAgentService(connectionInfo);
        }

        public bool IsBackingUpPhysicalMachine(WebServiceConnectionDTO conn)
        {
            return _inventoryService.IsBackingUpPhysicalMachine(conn);
        }

        public bool IsBackingUpPhysicalMachine(string host)
        {
            return _inventoryService.IsBackingUpPhysicalMachine(host);
        }

        internal void InstallPhysicalAgent(WebServiceConnectionDTO connectionInfo)
        {
            _inventoryService.InstallAgent(connectionInfo);
        }

        /// <summary>
        /// Does nothing for a node without NodeDTO. It turns off each enabled stand-alone backup
        /// job for this host and clears its pending action. All changed templates are saved in one
        /// call. Nothing is saved when no job qualifies.
        /// </summary>
        internal void DisableJobs(PhysicalInventoryNodeItem node)
        {
            if (node.NodeDTO == null)
                return;

            var effectedJobs = new List<JobTemplateDTO>();
            effectedJobs.AddRange(GetPhysicalJobs(node));

            if (effectedJobs.Count <= 0)
                return;

            foreach (JobTemplateDTO job in effectedJobs)
            {
                job.IsEnabled = false;
                job.JobAction = JobActionTypes.None;
            }
            _jobService.SaveJobTemplate(effectedJobs.ToArray());
        }

        /// <summary>
        /// Resolves the node's credentials to get a connection ID, then reads the job templates
        /// flagged "PhysicalMachine". It keeps enabled Backup jobs whose source is that connection,
        /// whose source equals `node.HostConnectionDTO.ID`, and that have no backup group.
        /// HostConnectionDTO must be set, for example by `SetConnectionOnNode`, before any job can
        /// pass the last check.
        /// </summary>
        private IEnumerable<JobTemplateDTO> GetPhysicalJobs(PhysicalInventoryNodeItem node)
        {
            var effectedJobs = new List<JobTemplateDTO>();
            var connections = new List<Guid>();

            PhysicalMachineConnectionDTO pmConnection =
                _connectionService.SearchForPhysicalCredentials(node.NodeDTO.ConnectionName);

            if (pmConnection != null && !connections.Contains(pmConnection.ID))
            {
                connections.Add(pmConnection.ID);
            }

            var flags = new List<string> {"PhysicalMachine"};

            List<JobTemplateDTO> allJobs = _jobService.GetJobTemplateListings(flags.ToArray());

            allJobs.ForEach(job =>
                                {
                                    switch (job.Type)
                                    {
                                        case JobTypes.Backup:
                                            // A template whose Type is Backup is cast to
                                            // BackupJobTemplateDTO. A template of another class
                                            // would raise InvalidCastException here.
                                            var backupJob = (BackupJobTemplateDTO) job;
                                            if (connections.Contains(backupJob.InventorySourceId) &&
                                                backupJob.BackupGroupId == Guid.Empty)
                                            {
                                                if (backupJob != null && backupJob.IsEnabled)
                                                {
                                                    if (backupJob.InventorySourceId == node.HostConnectionDTO.ID &&
                                                        !effectedJobs.Contains(job))
                                                    {
                                                        effectedJobs.Add(job);
                                                    }
                                                }
                                            }
                                            break;
                                    }
                                });
            return effectedJobs;
        }

        #endregion //Internal Methods

        #region Private Methods

        /// <summary>
        /// Ignores a host already listed. It rebuilds the message with one line per pending host,
        /// so [A, B] gives "Loading A..." and "Loading B..." on separate lines. The lock is
        /// re-entrant, so callers that already hold it can call this.
        /// </summary>
        private void AddHostBeingLoaded(string host)
        {
            lock (_hostsBeingLoaded)
            {
                if (_hostsBeingLoaded.Contains(host)) return;

                _hostsBeingLoaded.Add(host);

                var sb = new StringBuilder();
                foreach (string str in _hostsBeingLoaded)
                {
                    sb.AppendLine(string.Format("Loading {0}...", str));
                }

                View.SetPartialLoadMessage(sb.ToString());
            }
        }

        /// <summary>
        /// Removing a host that is not listed leaves the list unchanged but still rewrites the
        /// message. An empty list yields an empty message.
        /// </summary>
        private void RemoveHostBeingLoaded(string host)
        {
            lock (_hostsBeingLoaded)
            {
                _hostsBeingLoaded.Remove(host);

                var sb = new StringBuilder();
                foreach (string str in _hostsBeingLoaded)
                {
                    sb.AppendLine(string.Format("Loading {0}...", str));
                }

                View.SetPartialLoadMessage(sb.ToString());
            }
        }

        private void ResetTree()
        {
            View.Reset();
        }

        /// <summary>
        /// Chooses NormalLoaded or NoconnectionRegistered from the connection count. It always
        /// publishes tree-load completion with the work item.
        /// </summary>
        private void SetLoadingCompleted()
        {
            if (_connections.Count > 0)
            {
                View.SetState(ViewStates.NormalLoaded);
            }
            else
            {
                View.SetState(ViewStates.NoconnectionRegistered);
            }

            OnInventoryTreeLoadCompleted(_workItem);
        }

        #endregion

        #region Disposable Patter - IDisposable

        /// <summary>
        /// On the first call with disposing true, it removes this presenter and its view from the
        /// work item. The flag is set even when disposing is false, so later calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing && _workItem != null)
                {
                    _workItem.Items.Remove(this);
                    _workItem.Items.Remove(View);
                }
            }

            disposedValue = true;
        }

        #endregion

        /// <summary>
        /// Static, so one lock is shared by every instance of this presenter. It guards all drawing
        /// changes to the tree.
        /// </summary>
        private static readonly object _drawnNodelocker = new object();

        /// <summary>
        /// Stores the credentials found for the node's connection name. The result may be null.
        /// </summary>
        internal void SetConnectionOnNode(PhysicalInventoryNodeItem node)
        {
            node.HostConnectionDTO = GetHostConnection(node.NodeDTO.ConnectionName) ?? GetHostConnection(node.NodeDTO.ConnectionName);
        }

    }
}
