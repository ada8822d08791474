/*
 * Keeps a cache of the virtualization inventory (VirtualCenter and standalone host connections)
 * and of physical machines, and keeps it current from connection add, remove and edit events and
 * from per-connection managed-object event monitors. RefreshInventory and RefreshPhysicalInventory
 * each start a background refresh thread. That thread raises a refresh counter by the number of
 * connections, starts one loader thread per connection and waits on manual-reset events up to the
 * configured timeout. Every loader lowers the counter in its finally block, so IsLoading and
 * IsPhysicalLoading stay true until all loaders end. VirtualCenter roots load before host roots,
 * so hosts already inside a VirtualCenter can be hidden; AuditHosts then trims licenses for
 * expired features. Initialize must run first because it sets the wait timeout and resets both
 * counters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Threading;
using Zalvitec.Common;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.Domain.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.Common.Generic;
using Zalvitec.CatalogManager;
using Zalvitec.Interfaces;
using Zalvitec.Licensing.CoreLibrary.WCF;
using Zalvitec.Logging;
using ConnectionFactory = Zalvitec.Common.Domain.Authorization.ConnectionFactory;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Exceptions.Domain;
using Zalvitec.ixleVan.Exceptions.Facade;
using Zalvitec.ixleVan.Facade;
using Zalvitec.ixleVan.Domain;
using Zalvitec.ixleVan.Domain.VirtualMachines;
using Zalvitec.ixleVan.Domain.Inventory;
using Zalvitec.ixleVan.Domain.Connection;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Interfaces.VirtualMachines;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.VirtualMachine;
using Zalvitec.ixleVan.VirtualizationService;
using Zalvitec.ixleVan.VirtualizationService.Vmware;
using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim;
using Zalvitec.Vmware;
using Zalvitec.Vmware.Vim40;
using System.Reflection;
using Zalvitec.ixleVan.Locks;

namespace Zalvitec.ixleVan.Service.Services
{
    internal partial class InventoryService : IInventoryService, IInventoryProvider, IService
    {
        #region thread synchronization

        /// <summary>
        /// Static, so this one lock object is shared by every instance; it guards the adds and
        /// removes on _connectionsBeingLoaded, which several loader threads make at the same time.
        /// </summary>
        private static readonly object _connectionsBeingLoadedLocker = new object();
        /// <summary>
        /// Guards every change to _refreshCounter made by ResetRefreshCounter, AddToRefreshCounter
        /// and DecRefreshCounter; IsLoading reads the counter without taking it.
        /// </summary>
        private static readonly object _syncRefreshConnections = new object();

        /// <summary>
        /// Guards every change to _physicalRefreshCounter, in the same way as
        /// _syncRefreshConnections guards the virtualization counter.
        /// </summary>
        private static readonly object _syncPhysicalRefreshConnections = new object();

        #endregion
		
        /// <summary>
        /// Value in seconds. Initialize uses it both as the default and as the floor, and
        /// multiplies the result by 1000, so the shortest wait for a batch of loaders is 10000 ms.
        /// </summary>
        private const int DEFAULT_INVENTORY_WAIT_TIME = 10;
        /// <summary>
        /// App config key that Initialize reads for the loader wait time, in seconds.
        /// </summary>
        private const string InventoryLoadTimeoutConfigKey = "InventoryLoadTimeout";

        /// <summary>
        /// When this app config value is true, the single-argument StartListening returns before it
        /// creates any monitor; the overload that takes a version string does not read this key.
        /// </summary>
        private const string DisableInventoryEventMonitoringAppConfigKey = "DisableInventoryEventMonitoring";
        private const bool DisableInventoryEventMonitoringDefault = false;

        /// <summary>
        /// Set by Dispose(bool); once it is true, later Dispose calls skip Reset.
        /// </summary>
        private bool _isDisposed;

        private readonly IClientManager _clientManager;
        private readonly IConnectionService _connectionService;
        private readonly ILicensingService _licensingService;
        private readonly IPhysicalDataService _physicalDataService;
        /// <summary>
        /// Maps a connection's host name to its event monitor. StartListening checks ContainsKey
        /// first, so each host has at most one monitor; StartListening and StopListening lock on
        /// this dictionary itself.
        /// </summary>
        private readonly Dictionary<string, IEventMonitoringVao> _vcMonitor = new Dictionary<string, IEventMonitoringVao>();
        /// <summary>
        /// Host names of connections whose load is in progress. Each loader adds the host before
        /// loading and removes it at the end of its try block.
        /// </summary>
        private readonly IList<string> _connectionsBeingLoaded = new List<string>();
        /// <summary>
        /// Guards writes to IsRefreshing and IsPhysicalRefreshing, which mark the gap between a
        /// refresh request and the moment its thread has counted its connections.
        /// </summary>
        private readonly object _inventoryLocker = new object();
        /// <summary>
        /// Number of virtualization connection loads still outstanding. It is raised by the number
        /// of VirtualCenter and then host connections, and each LoadConnectionInventory lowers it
        /// by one in its finally block; IsLoading is true while it is above zero.
        /// </summary>
        private int _refreshCounter;
        private int _physicalRefreshCounter;
        /// <summary>
        /// Minimum agent version. LoadPhysicalConnectionInventory marks a machine Connected only
        /// when the version its agent reports is equal to or above this one, and OutOfDate
        /// otherwise.
        /// </summary>
        private Version _PhysicalClientMinimumVersion;
        /// <summary>
        /// Milliseconds once Initialize has run; it is passed to WaitHandle.WaitAll as the longest
        /// wait for one batch of loader threads.
        /// </summary>
        private int _inventoryLoadTimeOut;
        private bool _WasPreviousEventAddHost;
		/// <summary>
		/// Static, so it is shared by all instances. It holds one event per loader in the current
		/// VirtualCenter or host batch; RefreshConnections and LoadHostsConnectionInventoryAsync
		/// each replace it and set it back to null after waiting.
		/// </summary>
		private static ManualResetEvent[] _events;
        /// <summary>
        /// Holds one event per physical-machine loader in the current batch;
        /// LoadPhysicalConnectionInventoryAsync replaces it and clears it after waiting.
        /// </summary>
        private static ManualResetEvent[] _physicalEvents;

        /// <summary>
        /// InventoryService constructor
        /// </summary>
        public InventoryService(
            IClientManager clientManager,
            IConnectionService connectionService,
            ILicensingService licensingService,
            IPhysicalDataService physicalDataService)
        {
            // Stores the four collaborating services; only _clientManager is null-checked later,
            // and only in some of the load paths.
            _clientManager = clientManager;
            _connectionService = connectionService;
            _licensingService = licensingService;
            _physicalDataService = physicalDataService;
            // Only assemblies already loaded into the current AppDomain when the constructor runs
            // are searched; the first one whose full name starts with "Zalvitec.BET" is picked.
            Assembly _maxAssembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(
                delegate(Assembly a)
                {
                    // this can eventually be anything specific to the physical part
                    return a.FullName.StartsWith("Zalvitec.BET");
                }
                );
            // When no such assembly is loaded, the executing assembly's version is used instead;
            // either way this four-part version becomes the minimum agent version for physical
            // machines.
            _PhysicalClientMinimumVersion = (_maxAssembly ?? Assembly.GetExecutingAssembly()).GetName().Version; // Zalvitec.BET builds into this assembly here
        }

        #region IDisposable
        /// <summary>
        /// Runs Reset through Dispose(true), which unsubscribes the connection event handlers,
        /// empties the shared inventory cache and stops every event monitor.
        /// </summary>
        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(true);
        }

        /// <summary>
        /// Standard dispose pattern: the cleanup runs only when disposing is true and only on the
        /// first call, because _isDisposed is set at the end whichever way the call went.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_isDisposed)
            {
                if (disposing)
                {
                    // Reset empties the InventoryCache singleton that InventoryCache.Get()
                    // returns, so disposing this service also clears the cache for every other
                    // user of that singleton.
                    Reset();
                }
            }

            _isDisposed = true;
        }

        #endregion

        #region Refresh Counter Members

        /// <summary>
        /// Reset Counter
        /// </summary>
        private void ResetRefreshCounter()
        {
            // Called by Initialize before the first RefreshInventory, whose guard returns early
            // while IsLoading is true, so a stale count cannot block the first refresh.
            lock (_syncRefreshConnections)
            {
                _refreshCounter = 0;
            }
        }

        /// <summary>
        /// Add to the counter
        /// </summary>
        private void AddToRefreshCounter(int value)
        {
            lock (_syncRefreshConnections)
            {
                // Zero and negative values are ignored, so a connection list of length zero leaves
                // the counter unchanged and the counter can never be lowered through this method.
                if (value > 0)
                {
                    _refreshCounter += value;
                }
            }
        }

        /// <summary>
        /// Reduce the counter by one
        /// </summary>
        private void DecRefreshCounter()
        {
            lock (_syncRefreshConnections)
            {
                // The counter never goes below zero. Loads started by
                // ConnectionManager_ConnectionAdded or by an edit were never counted, yet they
                // still call this method; at zero such a call is ignored.
                if (_refreshCounter > 0)
                {
                    _refreshCounter--;
                }
            }
        }

        /// <summary>
        /// Reset Counter
        /// </summary>
        private void ResetPhysicalRefreshCounter()
        {
            // Physical counterpart of ResetRefreshCounter; Initialize calls it before
            // RefreshPhysicalInventory so that method's guard starts clear.
            lock (_syncPhysicalRefreshConnections)
            {
                _physicalRefreshCounter = 0;
            }
        }

        /// <summary>
        /// Add to the counter
        /// </summary>
        private void AddToPhysicalRefreshCounter(int value)
        {
            lock (_syncPhysicalRefreshConnections)
            {
                // As for the virtualization counter, values of zero or less are ignored.
                if (value > 0)
                {
                    _physicalRefreshCounter += value;
                }
            }
        }

        /// <summary>
        /// Reduce the counter by one
        /// </summary>
        private void DecPhysicalRefreshCounter()
        {
            lock (_syncPhysicalRefreshConnections)
            {
                // Kept at zero or above, so a physical load started by a new connection that was
                // never counted cannot drive the count negative.
                if (_physicalRefreshCounter > 0)
                {
                    _physicalRefreshCounter--;
                }
            }
        }

        #endregion

        #region IInventoryService Members

        /// <summary>
        /// Is the cache currently refreshing
        /// </summary>
        public bool IsRefreshing { get; set; }

        /// <summary>
        /// Is the cache currently loading data
        /// </summary>
        public bool IsLoading
        {
            // Read without the counter lock. The value becomes true once a refresh thread adds its
            // connection count and false after the last loader's DecRefreshCounter.
            get { return (_refreshCounter > 0); }
        }

        /// <summary>
        /// Is the cache currently refreshing
        /// </summary>
        public bool IsPhysicalRefreshing { get; set; }

        /// <summary>
        /// Is the cache currently loading data
        /// </summary>
        public bool IsPhysicalLoading
        {
            // True from the moment RefreshPhysicalConnections adds its connection count until
            // every physical loader has run DecPhysicalRefreshCounter.
            get { return (_physicalRefreshCounter > 0); }
        }

        /// <summary>
        /// Initialize inventory service
        /// </summary>
        public void Initialize()
        {
            // Check app config for timeout value
            _inventoryLoadTimeOut = AppConfigHelper.GetValue(InventoryLoadTimeoutConfigKey, DEFAULT_INVENTORY_WAIT_TIME);
            // Converts to milliseconds and applies the 10-second floor. For example, a config
            // value of 30 gives 30000 ms, a value of 5 is below 10 and gives 10000 ms, and a
            // missing key falls back to 10 and gives 10000 ms.
            _inventoryLoadTimeOut = _inventoryLoadTimeOut < DEFAULT_INVENTORY_WAIT_TIME ? (DEFAULT_INVENTORY_WAIT_TIME*1000) : (_inventoryLoadTimeOut*1000);
            // Hands this service to VirtualMachineFactory as its inventory provider before any
            // refresh starts filling the cache.
            VirtualMachineFactory.Initialize(this);
            // Both counters are zeroed before the two refresh calls, because each refresh call
            // returns at once while its counter is above zero.
            ResetRefreshCounter();
            ResetPhysicalRefreshCounter();

            // Both refresh calls only start background threads and return, so Initialize finishes
            // before any inventory is loaded.
            RefreshInventory();
            RefreshPhysicalInventory();
        }

        /// <summary>
        /// Reset the inventory service
        /// </summary>
        public void Reset()
        {
            // Remove our event handlers
            ConnectionService.ConnectionAdded -= ConnectionManager_ConnectionAdded;
            // Removing a handler that is not attached has no effect on a .NET event, so Reset can
            // run before the first subscription; RefreshInventory adds the handlers back right
            // after calling Reset.
            ConnectionService.ConnectionRemoved -= ConnectionManager_ConnectionRemoved;
            ConnectionService.ConnectionEdited -= ConnectionManager_ConnectionEdited;
            // Empties the shared InventoryCache singleton.
            InventoryCache.Get().ClearAll();
            // Each monitor is detached from OnManagedObjectEvent before it is stopped and
            // disposed, so its events no longer reach this service; the dictionary is then cleared
            // without taking the _vcMonitor lock.
            foreach (IEventMonitoringVao monitor in _vcMonitor.Values)
            {
                monitor.ManagedObjectEventOccurred -= OnManagedObjectEvent;
                monitor.Stop();
                monitor.Dispose();
            }
            _vcMonitor.Clear();
        }

        /// <summary>
        /// Returns a new array holding the parent's current children, so later adds and removes on
        /// the cached node's Children list do not change an array already returned.
        /// </summary>
        public InventoryNodeDTO[] GetChildNodes(string virtualizationObjectRefId, string connectionName)
        {
            InventoryNodeDTO parent = FindNodeByMoRefIdAndConnectionName(virtualizationObjectRefId, connectionName);

            List<InventoryNodeDTO> children = new List<InventoryNodeDTO>();
            foreach (InventoryNodeDTO child in parent.Children)
            {
                children.Add(child);
            }

            return children.ToArray();
        }

        /// <summary>
        /// Returns the host of an existing host connection matching the given host, or null.
        /// </summary>
        public string CheckForHostCredentials(string host)
        {
            // Only the empty string is skipped here; an empty host returns null at once, and a
            // null host goes on into the loop.
            if (host != string.Empty)
            {
                // Compares the given host against every stored host connection, first by name and
                // then by resolved IP addresses.
                WebServiceConnectionDTO[] connectionInfoArray = _connectionService.GetHostConnections();
                List<WebServiceConnectionDTO> connections = new List<WebServiceConnectionDTO>(connectionInfoArray);
                // Resolved lazily, at most once per call, and only when the first stored
                // connection fails the plain name comparison.
                System.Net.IPHostEntry hostEntry = null;
                foreach (WebServiceConnectionDTO connection in connections)
                {
                    // An exact match on the stored Host or on its UnicodeHost form returns the
                    // caller's host string unchanged.
                    if (host == connection.Host || host == connection.UnicodeHost())
                    {
                        Logger.Get().WriteMessage(string.Format("!!!1-> Host {0} already exists", host));
                        return host;
                    }
                    if (hostEntry == null)
                    {
                        try
                        {
                            // An IP literal is wrapped into an IPHostEntry without any lookup; any
                            // other name goes through HostResolver. A FormatException from either
                            // path ends the whole search with null.
                            hostEntry = HostString.IsIpMatch(host)
                                ? new IPHostEntry { HostName = host, AddressList = new[] { IPAddress.Parse(host) } }
                                : HostResolver.GetHostEntry(host);
                        }
                        catch (FormatException)
                        {
                            return null;
                        }
                    }
                    IConnectionBE conn = ConnectionFactory.CreateConnectionEntity(connection);
                    foreach (IPAddress ip in conn.HostEntry.AddressList)
                    {
                        foreach (IPAddress ipTest in hostEntry.AddressList)
                        {
                            if (ip.Equals(ipTest))
                            {
                                Logger.Get().WriteMessage(string.Format("!!!2-> Host {0} already exists", connection.Host));
                                return connection.Host;
                            }
                        }
                    }
                }
            }
            // Reached for an empty host, when there are no host connections, or when no stored
            // connection shares a name or address with the host.
            return null;
        }


        /// <summary>
        /// Finds the connection by the node's connection name and asks that connection's virtual
        /// machine manager for its VMs together with their disk information.
        /// </summary>
        public List<VirtualMachineNodeDTO> GetAllVirtualMachinesDisksInfo(InventoryNodeDTO node)
        {
            WebServiceConnectionDTO connectionInfo = ConnectionCache.Get().FindByConnectionName(node.ConnectionName);

            return VirtualizationAccess.VirtualMachineManager(connectionInfo).GetVirtualMachinesWithDiskInfo(node);
        }

        public HostSystemNodeDTO GetHostSytemNodeByHostName(string hostName)
        {
            return InventoryCache.Get().TryGetHostSystemNodeByName(hostName);
        }

        public List<DatastoreDTO> GetDatastoresForHost(InventoryNodeDTO node)
        {
            // The node must be a HostSystemNodeDTO, or the cast throws InvalidCastException. The
            // method returns null, after logging, when the host is not Connected or when its
            // connection is not in ConnectionCache.
            if (((HostSystemNodeDTO)node).ConnectionState != HostConnectionStateTypes.Connected)
            {
                Logger.Get().WriteMessage(string.Format("Host not in a connected state.  Host state =  {0} ", ((HostSystemNodeDTO)node).ConnectionState));
            }
            else
            {
                WebServiceConnectionDTO connectionInfo = ConnectionCache.Get().FindByConnectionName(node.ConnectionName);
                if (connectionInfo != null)
                {
                    return VirtualizationAccess.HostManager(connectionInfo).GetDatastores(node);
                }
                Logger.Get().WriteMessage(string.Format("Connection not found for host {0} ", node.ConnectionName));
            }
            return null;
        }

        /// <summary>
        /// Unlike GetDatastoresForHost, this makes no connection-state or missing-connection check
        /// before calling the host manager.
        /// </summary>
        public List<NetworkDTO> GetNetworksForHost(InventoryNodeDTO node)
        {
            WebServiceConnectionDTO connectionInfo = ConnectionCache.Get().FindByConnectionName(node.ConnectionName);

            return VirtualizationAccess.HostManager(connectionInfo).GetNetworks(node);
        }

        /// <summary>
        /// List of inventory node accessor.
        /// </summary>
        public IList<InventoryNodeDTO> GetVCInventory()
        {
            // Returns the cached VirtualCenter roots as DTOs, passing true to the cache.
            return InventoryCache.Get().GetVCInventoryAsDTO(true);
        }

        /// <summary>
        /// Set in motion a background process to refresh the physical machine inventory.
        /// </summary>
        public void RefreshPhysicalInventory()
        {
            // Returns without work while a physical refresh is still loading or while a refresh
            // thread has not yet counted its connections.
            if (IsPhysicalLoading || IsPhysicalRefreshing)
            {
                return;
            }

            Logger.Get().EnterMethod("InventoryService.RefreshPhysicalInventory");
            // The flag is set under the lock and cleared either by RefreshPhysicalConnections,
            // after it has counted the connections, or by the catch block below.
            lock (_inventoryLocker)
            {
                IsPhysicalRefreshing = true;
            }

            try
            {
                // A background thread, so a refresh still running does not keep the process alive
                // at shutdown.
                Thread refreshPhysicalConnection = new Thread(RefreshPhysicalConnections)
                {
                    Name = "RefreshPhysicalConnections",
                    IsBackground = true
                };
                refreshPhysicalConnection.Start();
            }
            catch
            {
                // If the thread cannot be started, the flag is cleared here; otherwise every later
                // RefreshPhysicalInventory call would return early.
                lock (_inventoryLocker)
                {
                    IsPhysicalRefreshing = false;
                }
            }
            finally
            {
                // The exit is logged on every path, including after a failed thread start.
                Logger.Get().LeaveMethod("InventoryService.RefreshPhysicalInventory");
            }
        }

        /// <summary>
        /// Set in motion a background process to refresh the host and vc inventories.
        /// </summary>
        public void RefreshInventory()
        {
            // Returns while a refresh thread is still counting connections or while earlier loads
            // are outstanding, so two full refreshes never overlap their counting.
            if (IsLoading || IsRefreshing)
            {
                return;
            }

            Logger.Get().EnterMethod("InventoryService.RefreshInventory");
            lock (_inventoryLocker)
            {
                // Cleared by RefreshConnections once the connection count is added, or by the
                // catch block below if setup fails.
                IsRefreshing = true;
            }

            try
            {
                // Make sure any existing cache info is cleared out.
                Reset();

                // subscribe to the inventory changed events on the connection manager. 
                ConnectionService.ConnectionAdded += ConnectionManager_ConnectionAdded;
                // Reset has just removed these handlers, so adding them here keeps one
                // subscription per event across repeated refreshes.
                ConnectionService.ConnectionRemoved += ConnectionManager_ConnectionRemoved;
                ConnectionService.ConnectionEdited += ConnectionManager_ConnectionEdited;

                // RefreshConnections does the counting, starts the loader threads and waits for
                // them on its own thread, so this call returns at once.
                Thread RefreshConnection = new Thread(RefreshConnections) { Name = "RefreshConnections", IsBackground = true };
                RefreshConnection.Start();

            }
            catch
            {
                // Setup failure clears the flag so later refresh requests are not blocked.
                lock (_inventoryLocker)
                {
                    IsRefreshing = false;
                }
            }
            finally
            {
                Logger.Get().LeaveMethod("InventoryService.RefreshInventory");
            }
        }

        /// <summary>
        /// Reports the same value as IsLoading.
        /// </summary>
        public bool IsCacheLoading()
        {
            return IsLoading;
        }

        /// <summary>
        /// Reports the same value as IsPhysicalLoading.
        /// </summary>
        public bool IsPhysicalCacheLoading()
        {
            return IsPhysicalLoading;
        }

        /// <summary>
        /// Searches every cached tree for the reference ID, regardless of which connection the node
        /// came from.
        /// </summary>
        public InventoryNodeDTO FindNodeInInventory(string nodeVirtualizationObjectRefId)
        {
            return InventoryCache.Get().FindNodeInAllInventory(nodeVirtualizationObjectRefId);
        }


        /// <summary>
        /// finds a host by managed object id and connection
        /// </summary>
        public HostSystemNodeDTO FindHostByMoRefIdAndConnectionName(string hostMoRefId, string connectionName)
        {
            // Cache lookup needing both the host reference ID and the connection name, since
            // reference IDs are looked up per connection here.
            return InventoryCache.Get().FindHostByMoRefIdAndConnectionName(hostMoRefId, connectionName);
        }


        /// <summary>
        /// finds a node by managed object id and connection
        /// </summary>
        public InventoryNodeDTO FindNodeByMoRefIdAndConnectionName(string nodeMoRefId, string connectionName)
        {
            return InventoryCache.Get().FindNodeByMoRefIdAndConnectionName(nodeMoRefId, connectionName);
        }


        /// <summary>
        /// Finds the physical machine node for a connection id
        /// </summary>
        /// <param name="connId">Connection Id</param>
        public PhysicalMachineInventoryNodeDTO FindNodeByConnectionId(Guid connId)
        {
            // Uses the same cache call as FindNodeByConnectionID further down.
            return InventoryCache.Get().FindNodeByConnectionID(connId);
        }

        /// <summary>
        /// Gets the parent host system for a given VM identifier.  Performs a partial search.
        /// </summary>
        public HostSystemNodeDTO FindHostForVmByVmIdentifier(string vmIdentifier)
        {
            // Delegates to the cache's VM-identifier search for the parent host.
            return InventoryCache.Get().FindHostForVMByVMIdentifier(vmIdentifier, false);
        }

        /// <summary>
        /// Gets the VirtualCenter for a given VM identifier.  Performs a partial search.
        /// </summary>
        public VirtualCenterRootNodeDTO FindVcForVmByVmIdentifier(string vmIdentifier, string name)
        {
            // Delegates to the cache's VM-identifier search for the VirtualCenter root, passing
            // the extra name through.
            return InventoryCache.Get().FindVcForVmByVmIdentifier(vmIdentifier, name, false);
        }

        public PhysicalMachineInventoryNodeDTO FindPhysicalMachineByConnectionName(string machineName)
        {
            // Cache lookup of a physical machine node by its name.
            return InventoryCache.Get().TryGetPhysicalMachineNodeByName(machineName);
        }

        public PhysicalMachineInventoryNodeDTO FindNodeByConnectionID(Guid machineId)
        {
            return InventoryCache.Get().FindNodeByConnectionID(machineId);
        }

        public PhysicalMachineInventoryNodeDTO FindPhysicalMachineNodeByConnectionId(Guid connId)
        {
            // Cache lookup of a physical machine node by connection ID.
            return InventoryCache.Get().TryGetPhysicalMachineNodeByConnectionId(connId);
        }

        /// <summary>
        /// Matches each given connection against every cached HostSystemNodeDTO. A connection
        /// already in the dictionary is skipped, by the DTO's own key equality, and a connection
        /// with no match is stored with a null value rather than left out.
        /// </summary>
        public SerializableDictionary<HostConnectionDTO, HostSystemNodeDTO> GetHostSystemByCredentials(params HostConnectionDTO[] hostConnections)
        {
            List<HostSystemNodeDTO> existingHosts = InventoryCache.Get().FindAllInventoryNodesByType<HostSystemNodeDTO>();
            SerializableDictionary<HostConnectionDTO, HostSystemNodeDTO> connectionToHost = new SerializableDictionary<HostConnectionDTO, HostSystemNodeDTO>();

            foreach (HostConnectionDTO host in hostConnections)
            {
                if (!connectionToHost.ContainsKey(host))
                {
                    connectionToHost.Add(host, MatchHostSystemWithCredentials(host, existingHosts));
                }
            }

            return connectionToHost;
        }

        /// <summary>
        /// Physical machines are matched by name only, through MatchPhysicalMachineWithCredentials;
        /// repeated connections are skipped and a connection with no match maps to null.
        /// </summary>
        public SerializableDictionary<PhysicalMachineConnectionDTO, PhysicalMachineInventoryNodeDTO> GetPhysicalMachineByCredentials(params PhysicalMachineConnectionDTO[] physicalMachineConnections)
        {
            List<PhysicalMachineInventoryNodeDTO> existingMachines = InventoryCache.Get().FindAllPhysicalMachines();
            SerializableDictionary<PhysicalMachineConnectionDTO, PhysicalMachineInventoryNodeDTO> connectionToPMachine = new SerializableDictionary<PhysicalMachineConnectionDTO, PhysicalMachineInventoryNodeDTO>();

            foreach (PhysicalMachineConnectionDTO pm in physicalMachineConnections)
            {
                if (!connectionToPMachine.ContainsKey(pm))
                {
                    connectionToPMachine.Add(pm, MatchPhysicalMachineWithCredentials(pm, existingMachines));
                }
            }

            return connectionToPMachine;
        }

        /// <summary>
        /// Only host connections are checked, and only against hosts that sit inside cached
        /// VirtualCenters; any other connection type returns null.
        /// </summary>
        public HostSystemNodeDTO GetHostSystemInVirtualCenterByCredentials(WebServiceConnectionDTO connection)
        {
            return CheckForExistingHostInVirtualCenter(connection);
        }

        /// <summary>
        /// Asks each root's connection for live host properties rather than reading cached host
        /// nodes. Roots whose connection name has no stored credentials are skipped, so their hosts
        /// are missing from the result.
        /// </summary>
        public List<HostSystemNodeDTO> FindAllLoadedHosts()
        {
            List<HostSystemNodeDTO> hosts = new List<HostSystemNodeDTO>();
            List<InventoryNodeDTO> roots = new List<InventoryNodeDTO>(InventoryCache.Get().GetVCInventoryAsDTO(true));
            roots.AddRange(InventoryCache.Get().GetHostInventoryAsDTO(true));
            foreach (InventoryNodeDTO node in roots)
            {
                // Credentials are looked up through the connection service by the root's
                // connection name.
                WebServiceConnectionDTO connection = _connectionService.SearchForCredentials(node.ConnectionName);
                if (connection != null)
                {
                    hosts.AddRange(VirtualizationAccess.HostManager(connection).GetAllHostSystemProperties());
                }
            }
            return hosts;
        }

        public List<HostSystemNodeDTO> FindAllHostsInVc(string vc)
        {
            return InventoryCache.Get().FindAllHostsInVc(vc);
        }

        public WebServiceConnectionDTO GetConnectionByName(string connectionName)
        {
            return ConnectionCache.Get().FindByConnectionName(connectionName);
        }

        public List<T> GetInventoryByType<T>() where T : InventoryNodeDTO
        {
            return InventoryCache.Get().FindAllInventoryNodesByType<T>();
        }

        /// <summary>
        /// Only Connected hosts are included. Each is copied into a HostLightWeight whose datastore
        /// list is fetched live through GetDatastoresForHost, which can still give null when the
        /// connection is missing.
        /// </summary>
        public List<IHostSystem> GetAllHostSystemsOnlyWithLatestDataStores()
        {
            List<HostSystemNodeDTO> hosts = InventoryCache.Get().FindAllInventoryNodesByType<HostSystemNodeDTO>();
            List<IHostSystem> hostsTemp = new List<IHostSystem>();
            foreach (HostSystemNodeDTO host in hosts)
            {
                // Non-connected hosts are left out entirely, so no live datastore call is made for
                // them.
                if (host.ConnectionState.Equals(HostConnectionStateTypes.Connected))
                {
                    HostLightWeight hostProperties = new HostLightWeight(host);
                    hostProperties.Datastores = GetDatastoresForHost(host);

                    hostsTemp.Add(hostProperties);
                }
            }
            return hostsTemp;
        }

        #endregion

        #region [Private Helpers]

        /// <summary>
        /// Ensures that DTO, or it's children include the Child DTO
        /// </summary>
        private bool ContainsChild(InventoryNodeDTO host, InventoryNodeDTO child)
        {
            // A name match alone is not enough: when the names match, the reference IDs decide and
            // the subtree is not searched further. For example, a host named "vm1" holding a VM
            // also named "vm1" with another reference ID returns false without looking at that VM.
            bool bContains = host.Name == child.Name;
            if (!bContains)
            {
                foreach (InventoryNodeDTO grandChild in host.Children)
                {
                    // Depth-first search through the children; the first subtree that contains the
                    // child stops the loop.
                    bContains = ContainsChild(grandChild, child);
                    if (bContains)
                    {
                        break;
                    }
                }
            }
            else
            {
                bContains = (host.VirtualizationObjectRefID == child.VirtualizationObjectRefID);
            }
            return bContains;
        }

        #endregion Private Helpers

        #region ILicensingService Members
        /// <summary>
        /// Does this client connection have a license?
        /// </summary>
        public bool IsLicensePro()
        {
            // Passes the question straight to the licensing service.
            return _licensingService.IsLicensePro();
        }
        #endregion

        #region IPhysicalDataService Members

        public void UninstallAgent(WebServiceConnectionDTO conn)
        {
            // Delegates agent removal for the connection to the physical data service.
            _physicalDataService.UninstallAgent(conn);
        }

        public void InstallAgent(WebServiceConnectionDTO conn)
        {
            // The connection must be a PhysicalMachineConnectionDTO, or the cast throws. A null or
            // empty install directory is replaced by the default path from the physical data
            // service.
            string agentDir = ((PhysicalMachineConnectionDTO)conn).AgentInstallDir ?? string.Empty;
            if (string.IsNullOrEmpty(agentDir))
            {
                agentDir = _physicalDataService.GetPhysicalAgentPath(conn);
            }
            // Installs the agent into the directory chosen above.
            _physicalDataService.InjectInstallerAndRun(conn, agentDir);
        }

        public bool CanUninstallAgentService(WebServiceConnectionDTO conn)
        {
            // Delegates to the physical data service.
            return _physicalDataService.CanUninstallAgent(conn);
        }

        public bool IsBackingUpPhysicalMachine(WebServiceConnectionDTO conn)
        {
            // Delegates to the physical data service, keyed by connection.
            return _physicalDataService.IsBackingUpPhysicalMachine(conn);
        }

        public bool IsBackingUpPhysicalMachine(string host)
        {
            // Delegates to the physical data service, keyed by host name.
            return _physicalDataService.IsBackingUpPhysicalMachine(host);
        }
        #endregion

        /// <summary>
        /// Fetches the VMs and their disks for the node, then fills in ParentHostSystemNodeDTO for
        /// VMs that came back without one by searching the cached hosts.
        /// </summary>
        public List<VirtualMachineNodeDTO> GetVirtualMachineDiskInclusionList(InventoryNodeDTO node)
        {
            WebServiceConnectionDTO connectionInfo = ConnectionCache.Get().FindByConnectionName(node.ConnectionName);

            List<VirtualMachineNodeDTO> virtualMachines = VirtualizationAccess.BackupWizardManager(connectionInfo).GetVirtualMachineDiskInclusionList(node);
            // Only VMs with no parent host are fixed up; VMs that already have one are returned as
            // they came.
            List<VirtualMachineNodeDTO> standaloneVMs = virtualMachines.Where(vm => vm.ParentHostSystemNodeDTO == null).ToList<VirtualMachineNodeDTO>();

            if (standaloneVMs.Count != 0)
            {
                List<HostSystemNodeDTO> hosts;
                // For a VirtualCenter connection only that VirtualCenter's hosts are searched; for
                // any other connection every cached host is searched.
                if (connectionInfo is VcConnectionDTO)
                {
                    hosts = InventoryCache.Get().FindAllHostsInVc(node.ConnectionName);
                }
                else
                {
                    hosts = InventoryCache.Get().FindAllHostSystemNodeDTOs();
                }

                foreach (VirtualMachineNodeDTO vm in standaloneVMs)
                {
                    foreach (HostSystemNodeDTO host in hosts)
                    {
                        // For a folder, each VM is looked for under the hosts. For any other node
                        // the requested node itself is looked for, so every parentless VM gets the
                        // host that contains that node. For example, for a resource pool under
                        // host H every parentless VM is given H.
                        InventoryNodeDTO child = node is FolderNodeDTO ? vm : node;

                        if (ContainsChild(host, child))
                        {
                            vm.ParentHostSystemNodeDTO = host;
                            // The first host that contains the node wins, and the remaining hosts
                            // are not checked.
                            break;
                        }
                    }
                }
            }

            // Copies into an array and back into a list, so the caller receives a new list holding
            // the same VM objects.
            VirtualMachineNodeDTO[] virtualMachinesArray = new VirtualMachineNodeDTO[virtualMachines.Count];
            virtualMachines.CopyTo(virtualMachinesArray);

			GC.Collect();

            return virtualMachinesArray.ToList();
        }

        public List<PhysicalMachineInventoryNodeDTO> GetPhysicalMachineDiskInclusionList(List<PhysicalMachineInventoryNodeDTO> nodes)
        {
            foreach (PhysicalMachineInventoryNodeDTO node in nodes)
            {
                // Each node's Disks is replaced with the disks reported for its physical
                // connection, keyed by int. The nodes are changed in place and the same list
                // object is returned.
                PhysicalMachineConnectionDTO conn = ConnectionCache.Get().FindPhysicalMachineByConnectionName(node.ConnectionName);
                                
                Dictionary<int,DiskInformation> disks = _physicalDataService.GetDisks(conn);
                node.Disks = disks;
            }
            return nodes;
        }

        /// <summary>
        /// Nodes that are not VMs are ignored. For a VM, the VirtualCenter version is read first,
        /// because the VM lookup below takes it as an argument.
        /// </summary>
        public void RemoveHybridReplicationSnapshot(InventoryNodeDTO node)
        {

            VirtualMachineNodeDTO node2 = node as VirtualMachineNodeDTO;

            if (node2 != null)
            {
                WebServiceConnectionDTO connectionInfo = ConnectionCache.Get().FindByConnectionName(node.ConnectionName);

                string vCenterVersion;
                // The connector is disposed right after the version string is read.
                using (VimConnector connector = new VimConnector(connectionInfo))
                {
                    vCenterVersion = connector.Content.about.version;
                }

                // Re-reads the VM by reference ID from the server, so the snapshot tree is current
                // rather than taken from the cache.
                VirtualMachineNodeDTO vmDto = VirtualizationAccess.VirtualMachineManager(connectionInfo).GetVirtualMachineByRefID(node2.VirtualizationObjectRefID, vCenterVersion);

                if (vmDto != null)
                {
                    // The business entity is built from the fresh DTO; the entity and the task are
                    // both disposed by their using blocks whether or not snapshots were removed.
                    using (VirtualMachineNodeBE vmBE = InventoryFactory.CreateNewInventory(vmDto) as VirtualMachineNodeBE)
                    {
                        if (vmBE != null)
                        {
                            using (RemoveSnapshotsTask taskManager = new RemoveSnapshotsTask(vmBE))
                            {
                                // Snapshots are touched only when the VM has a root snapshot;
                                // otherwise the task is created and disposed without doing
                                // anything.
                                if (vmDto.RootSnapshot != null)
                                {
                                    vmBE.RootSnapshot = (ISnapshotBE)SnapshotFactory.CreateNewSnapshot(vmDto.RootSnapshot);
                                    vmBE.RemoveHybridReplicationSnapshots(taskManager);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// With no names given, builds a hosts-and-clusters view of every VirtualCenter root and
        /// then every host root. With names, each name is tried as a VirtualCenter first and then
        /// as a host, and unknown names are skipped; for example ("vc1", "esx9") with esx9 unknown
        /// yields one view.
        /// </summary>
        public InventoryNodeDTO[] GetViewAsHostsAndClusters(params string[] connections)
        {
            List<InventoryNodeDTO> inventoryNodes = new List<InventoryNodeDTO>();

            if (connections.Length == 0)
            {
                foreach (InventoryNodeDTO node in InventoryCache.Get().GetVCInventoryAsDTO(true))
                {
                    inventoryNodes.Add(InventoryViewFactory.GetView(node, InventoryViewModeType.HostsAndClusters));
                }

                foreach (InventoryNodeDTO node in InventoryCache.Get().GetHostInventoryAsDTO(true))
                {
                    inventoryNodes.Add(InventoryViewFactory.GetView(node, InventoryViewModeType.HostsAndClusters));
                }
            }
            else
            {
                foreach (string connection in connections)
                {
                    // A name found as a VirtualCenter is never looked up as a host, so a
                    // VirtualCenter and a host with the same name give only the VirtualCenter
                    // view.
                    InventoryNodeDTO node = InventoryCache.Get().TryGetVc(connection) ?? InventoryCache.Get().TryGetHost(connection);
                    if (node != null)
                    {
                        inventoryNodes.Add(InventoryViewFactory.GetView(node, InventoryViewModeType.HostsAndClusters));
                    }
                }
            }

            return inventoryNodes.ToArray();
        }

        /// <summary>
        /// Same selection as GetViewAsHostsAndClusters, but each root is shaped with the
        /// VirtualMachinesAndTemplates view mode.
        /// </summary>
        public InventoryNodeDTO[] GetViewAsVirtualMachinesAndTemplates(params string[] connections)
        {
            List<InventoryNodeDTO> inventoryNodes = new List<InventoryNodeDTO>();

            if (connections.Length == 0)
            {
                foreach (InventoryNodeDTO node in InventoryCache.Get().GetVCInventoryAsDTO(true))
                {
                    inventoryNodes.Add(InventoryViewFactory.GetView(node, InventoryViewModeType.VirtualMachinesAndTemplates));
                }

                foreach (InventoryNodeDTO node in InventoryCache.Get().GetHostInventoryAsDTO(true))
                {
                    inventoryNodes.Add(InventoryViewFactory.GetView(node, InventoryViewModeType.VirtualMachinesAndTemplates));
                }
            }
            else
            {
                foreach (string connection in connections)
                {
                    // VirtualCenter first, then host; names matching neither are left out.
                    InventoryNodeDTO node = InventoryCache.Get().TryGetVc(connection) ?? InventoryCache.Get().TryGetHost(connection);
                    if (node != null)
                    {
                        inventoryNodes.Add(InventoryViewFactory.GetView(node, InventoryViewModeType.VirtualMachinesAndTemplates));
                    }
                }
            }

            return inventoryNodes.ToArray();
        }

        public IInventoryNode[] GetPhysicalMachines()
        {
            // Returns the cached physical roots cast to IInventoryNode, passing false to the
            // cache.
            return InventoryCache.Get().GetPhysicalInventoryAsDTO(false).Cast<IInventoryNode>().ToArray();
        }

        public IInventoryNode FindNodeInCache(string virtualizationObjRefID, Guid connectionID)
        {
            // Cache lookup by reference ID within one connection, passing false to the cache.
            return InventoryCache.Get().FindNodeByConnectionID(virtualizationObjRefID, connectionID, false);
        }

        /// <summary>
        /// With useCache, reads the cache: a not-found exception is logged and gives null, and the
        /// as-cast also gives null for a node that is not an InventoryNodeDTO. Without it, the
        /// connection is found by ID and the node is fetched live from the server.
        /// </summary>
        public InventoryNodeDTO FindNodeByIdentifierAndConnectionId(string virtualizationObjRefID, Guid connectionId, bool useCache)
        {
            if (useCache)
            {
                try
                {
                    return InventoryCache.Get().FindNodeByConnectionID(virtualizationObjRefID, connectionId, false)
                        as InventoryNodeDTO;
                }
                catch (InventoryNodeNotFoundException<InventoryNodeDTO> ex)
                {
                    Logger.Get().WriteError("IS find by id exception: {0}", ex.Message);
                    Logger.Get().WriteError(ex);
                    return null;
                }
            }
            WebServiceConnectionDTO connectionInfo = ConnectionCache.Get().GetConnectionById(connectionId);
            return VirtualizationAccess.InventoryVao(connectionInfo).GetInventoryNode(virtualizationObjRefID);
        }

        /// <summary>
        /// Resolves each group member from the cache by its node reference ID and source connection
        /// ID; members not found are dropped and the order of the rest is kept.
        /// </summary>
        public List<IInventoryNode> GetInventoryNodesForBackupGroup(BackupGroupDTO BackupGroup)
        {
            List<IInventoryNode> inventoryNodes = new List<IInventoryNode>();
            
            foreach (BackupGroupMemberDTO member in BackupGroup.Members)
            {
                IInventoryNode tempNode = FindNodeInCache(member.InvNodeRefID, member.InvSrcConnID);

                if (tempNode != null)
                {
                    inventoryNodes.Add(tempNode);
                }
            }

            return inventoryNodes;
        }

        /// <summary>
        /// Live query of the VM versions on the node's host, by the node's reference ID.
        /// </summary>
        public List<VirtualMachineNodeDTO> GetHostVirtualMachineVersions(InventoryNodeDTO node)
        {
            WebServiceConnectionDTO connectionInfo = ConnectionCache.Get().FindByConnectionName(node.ConnectionName);

            return VirtualizationAccess.VirtualMachineManager(connectionInfo).GetHostVirtualMachineVersions(node.VirtualizationObjectRefID);
        }

        /// <summary>
        /// Live query of a single VM's version, by the node's reference ID.
        /// </summary>
        public VirtualMachineNodeDTO GetVirtualMachineVersion(InventoryNodeDTO node)
        {
            WebServiceConnectionDTO connectionInfo = ConnectionCache.Get().FindByConnectionName(node.ConnectionName);

            return VirtualizationAccess.VirtualMachineManager(connectionInfo).GetVirtualMachineVersion(node.VirtualizationObjectRefID);
        }

        /// <summary>
        /// Treats each VM's CBTState as a request: EnableCBT and DisableCBT are applied, and any
        /// other value becomes Unknown. The input VMs are changed in place and returned in a new
        /// list in their original order.
        /// </summary>
        public List<VirtualMachineNodeDTO> SetHostCBTState(VirtualMachineNodeDTO[] virtualMachines)
        {
            List<VirtualMachineNodeDTO> tmpList = new List<VirtualMachineNodeDTO>();

            foreach (VirtualMachineNodeDTO vm in virtualMachines)
            {
                CBTStates state = CBTStates.Unknown;

                if (vm.CBTState == CBTStates.EnableCBT)
                {
                    state = SetCBTState(vm, true);
                }
                else if (vm.CBTState == CBTStates.DisableCBT)
                {
                    state = SetCBTState(vm, false);
                }

                // The request is overwritten by the state SetCBTState returned, so the caller sees
                // the result rather than the request.
                vm.CBTState = state;

                tmpList.Add(vm);
            }
            return tmpList;
        }

        /// <summary>
        /// Returns Unknown when the factory does not produce a VirtualMachineNodeBE for the DTO;
        /// otherwise returns whatever the business entity reports after the change.
        /// </summary>
        public CBTStates SetCBTState(VirtualMachineNodeDTO vm, bool enable)
        {
            CBTStates CBTState = CBTStates.Unknown;
            VirtualMachineNodeBE vmBE = InventoryFactory.CreateNewInventory(vm) as VirtualMachineNodeBE;

            if (vmBE != null)
            {
                CBTState = vmBE.SetCBTState(enable);
            }

            return CBTState;
        }

        /// <summary>
        /// The walk starts at the parent, so a cluster passed in is not returned for itself; the
        /// nearest cluster ancestor is returned, or null once the root is reached without finding
        /// one.
        /// </summary>
        public ClusterComputeResourceNodeDTO GetParentCluster(InventoryNodeDTO node)
        {
            if (node == null)
            {
                return null;
            }

            InventoryNodeDTO parent = node;

            while (parent.Parent != null)
            {
                parent = parent.Parent;

                if (parent is ClusterComputeResourceNodeDTO)
                {
                    return parent as ClusterComputeResourceNodeDTO;
                }
            }

            return null;
        }

        /// <summary>
        /// Only host connections are matched, and only against hosts listed inside cached
        /// VirtualCenters, so LoadConnectionInventory can tell whether a standalone host is already
        /// covered by a VirtualCenter.
        /// </summary>
        private static HostSystemNodeDTO CheckForExistingHostInVirtualCenter(ConnectionDTO connection)
        {
            if (connection is HostConnectionDTO)
            {
                List<HostSystemNodeDTO> existingHosts = InventoryCache.Get().FindAllHostsInVCList();
                return MatchHostSystemWithCredentials(connection, existingHosts);
            }

            return null;
        }

        /// <summary>
        /// Checks each host in turn: an exact match of Name or ConnectionName to the connection's
        /// Host wins at once; otherwise the host's addresses are compared with the connection's
        /// resolved addresses.
        /// </summary>
        private static HostSystemNodeDTO MatchHostSystemWithCredentials(ConnectionDTO connection, IEnumerable<HostSystemNodeDTO> existingHosts)
        {
            foreach (HostSystemNodeDTO host in existingHosts)
            {
                if (host.Name == connection.Host || host.ConnectionName == connection.Host)
                {
                    return host;
                }

                string hostName = host.Name;
                // Strips a bracketed name: for "Host [esx1]", removing everything up to and
                // including "[" gives "esx1]", and trimming "]" gives "esx1".
                if (hostName.Contains("["))
                {
                    hostName = hostName.Remove(0, hostName.IndexOf("[") + 1);
                    hostName = hostName.Trim(new[] {']'});
                }
                // The host's service console NIC addresses are used when known; only an empty list
                // makes the code resolve the name through DNS.
                IPAddress[] addressList = host.ServiceConsoleNicIPs.ToArray();
                if (addressList.Length == 0)
                {
                    try
                    {
                        addressList = HostResolver.RetrieveIpAddresses(hostName);
                    }
                    catch (System.Net.Sockets.SocketException ex)
                    {
                        Logger.Get().WriteError("IS match host exception: {0}", ex.Message);
                        Logger.Get().WriteError(ex);
                        // A host whose name cannot be resolved is skipped, and the search goes on
                        // with the next host.
                        continue;
                    }
                }

                // The connection entity is created again for every host that reaches this point;
                // the first host sharing any address with it is returned.
                IConnectionBE conn = ConnectionFactory.CreateConnectionEntity(connection);

                foreach (IPAddress ip in conn.HostEntry.AddressList)
                {
                    foreach (IPAddress ipTest in addressList)
                    {
                        if (ip.Equals(ipTest))
                        {
                            return host;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Physical machines match only on Name or ConnectionName equal to the connection's Host;
        /// no address comparison is done.
        /// </summary>
        private static PhysicalMachineInventoryNodeDTO MatchPhysicalMachineWithCredentials(ConnectionDTO connection, IEnumerable<PhysicalMachineInventoryNodeDTO> existingMachines)
        {
            foreach (PhysicalMachineInventoryNodeDTO naviteHost in existingMachines)
            {
                if (naviteHost.Name == connection.Host || naviteHost.ConnectionName == connection.Host)
                {
                    return naviteHost;
                }
            }

            return null;
        }

        /// <summary>
        /// set in motion a background thread to refresh the physical machines
        /// </summary>
        private void RefreshPhysicalConnections()
        {
            // Runs on the RefreshPhysicalConnections thread: notify the clients, count the
            // connections, clear the refreshing flag, then load every machine.
            Logger.Get().EnterMethod();
            Logger.Get().EnterThread("Inventory::RefreshPhysicalConnections");

            try
            {
                _clientManager.OnPhysicalInventoryRefreshBegin();

                // The connection count comes from this list, while
                // LoadPhysicalConnectionInventoryAsync fetches the list again and loads from that
                // second list.
                WebServiceConnectionDTO[] connectionInfoArray = _connectionService.GetPhysicalConnections();
                if (connectionInfoArray != null)
                {
                    // The counter is raised before the refreshing flag is cleared, so
                    // RefreshPhysicalInventory's guard always sees at least one of the two as true
                    // while loads are pending.
                    AddToPhysicalRefreshCounter(connectionInfoArray.Count());
                }

                lock (_inventoryLocker)
                {
                    IsPhysicalRefreshing = false;
                }

                LoadPhysicalConnectionInventoryAsync();
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("IS refresh physical connection exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
            }
            finally
            {
                Logger.Get().LeaveMethod();
                Logger.Get().LeaveThread("Inventory::RefreshPhysicalConnections");
            }
        }

        /// <summary>
        /// set in motion a background thread to refresh the hosts
        /// </summary>
		private void RefreshConnections()
		{
			// Runs on the RefreshConnections thread: notify the clients, count and load the
			// VirtualCenters, wait, then load the hosts and audit the licenses.
			Logger.Get().EnterThread("Inventory::RefreshConnections");
			Logger.Get().EnterMethod();

			try
			{
				_clientManager.OnInventoryRefreshBegin();

				WebServiceConnectionDTO[] connectionInfoArray = _connectionService.GetVirtualCenterConnections();
				if (connectionInfoArray != null)
				{
					// Only the VirtualCenter count is added here;
					// LoadHostsConnectionInventoryAsync adds the host count later.
					AddToRefreshCounter(connectionInfoArray.Count());
				}

				lock (_inventoryLocker)
				{
					// Cleared after the count is raised, keeping the RefreshInventory guard closed
					// without a gap.
					IsRefreshing = false;
				}

				// VirtualCenters load before hosts because the host loader checks the cached
				// VirtualCenter hosts to decide whether a standalone host should be hidden.
				if (connectionInfoArray != null)
				{
				    _events = new ManualResetEvent[connectionInfoArray.Length];
				    int idx = 0;
                    foreach (WebServiceConnectionDTO info in connectionInfoArray)
                    {
                        _events[idx] = new ManualResetEvent(false);
                        // The lambda captures these locals rather than _events[idx], because idx
                        // changes after the lambda is created and _events is later replaced.
                        WebServiceConnectionDTO delConn = info;
                        ManualResetEvent delEvent = _events[idx];
                        ThreadStart ts = new ThreadStart(() => LoadConnectionInventoryAsync(delConn, delEvent, false));

                        Thread t = new Thread(ts) { Name = "Host LoadConnectionInventoryAsync " + delConn.Host, IsBackground = true };
                        t.Start();
                        idx++;
                    }
                    if (_events.Length > 0)
                    {
                        // Waits until every loader has set its event or the timeout passes. After
                        // a timeout the hosts load anyway, and the slow loaders keep running and
                        // lower the counter later.
                        WaitHandle.WaitAll(_events, _inventoryLoadTimeOut);
                        // Releases the array once the batch is done; each loader still holds its
                        // own event.
                        _events = null;
                    }
				}
                
                // The VirtualCenter list is passed along only so that the host loader can tell
                // when there are no connections at all.
                LoadHostsConnectionInventoryAsync(connectionInfoArray);
                // AuditHosts blocks this thread until IsLoading is false, which includes any
                // loaders still running after a timeout.
                AuditHosts();
			}
			catch (Exception e)
			{
				Logger.Get().WriteError("IS refresh connection exception: {0}", e.Message);
				Logger.Get().WriteError(e);
			}
			finally
			{
			    // The completion notice is sent in finally, so clients receive it even when
			    // counting or loading threw.
			    _clientManager.OnHostLoadCompleted();
                Logger.Get().LeaveMethod();
				Logger.Get().LeaveThread("RefreshConnections");
			}
        }


		/// <summary>
		/// Loads every stored host connection on its own thread, in the same way as the
		/// VirtualCenter batch, and waits for them up to the timeout.
		/// </summary>
		private void LoadHostsConnectionInventoryAsync(ICollection<WebServiceConnectionDTO> vcConnections)
		{
			WebServiceConnectionDTO[] connectionInfoArray = _connectionService.GetHostConnections();

			if (connectionInfoArray != null)
			{
				// Adds the host count to the same counter the VirtualCenter loaders lower.
				AddToRefreshCounter(connectionInfoArray.Count());
			}

			// OnNoConnections fires only when both the VirtualCenter and host lists are null or
			// empty.
			if ((vcConnections == null || vcConnections.Count == 0) &&
				(connectionInfoArray == null || connectionInfoArray.Length == 0))
			{
				_clientManager.OnNoConnections();
			}

            // With no host connections there is nothing to start or wait for.
            if (connectionInfoArray == null || connectionInfoArray.Length == 0)
            {
                return;
            }
            
            // Replaces the shared event array; the VirtualCenter batch set it to null after its
            // wait.
            _events = new ManualResetEvent[connectionInfoArray.Length];
            
            int idx = 0;
            foreach (WebServiceConnectionDTO info in connectionInfoArray)
            {
                 _events[idx] = new ManualResetEvent(false);
                WebServiceConnectionDTO delConn = info;
                ManualResetEvent delEvent = _events[idx];
                // Each thread gets its own connection and event through the captured locals, with
                // licensing turned off for a refresh load.
                ThreadStart ts = new ThreadStart(() => LoadConnectionInventoryAsync(delConn, delEvent, false));

                Thread t = new Thread(ts) { Name = "Host LoadConnectionInventoryAsync " + delConn.Host, IsBackground = true };
                t.Start();
                idx++;
            }
            if (_events.Length > 0)
            {
                // Bounded wait for the host batch; after it, RefreshConnections moves on to
                // AuditHosts.
                WaitHandle.WaitAll(_events, _inventoryLoadTimeOut);
                _events = null;
            }
		}

        /// <summary>
        /// Starts one loader thread per physical connection, then waits for them all or for the
        /// timeout.
        /// </summary>
        private void LoadPhysicalConnectionInventoryAsync()
        {
            WebServiceConnectionDTO[] connectionInfoArray = _connectionService.GetPhysicalConnections();

            // Physical refresh reports no connections on its own, whatever the virtualization
            // lists hold.
            if (connectionInfoArray == null || connectionInfoArray.Length == 0)
            {
                _clientManager.OnNoConnections();
            }

            if (connectionInfoArray == null || connectionInfoArray.Length == 0)
            {
                return;
            }

            int total = connectionInfoArray.Length;
            _physicalEvents = new ManualResetEvent[total];

            int idx = 0;
            foreach (WebServiceConnectionDTO info in connectionInfoArray)
            {
                _physicalEvents[idx] = new ManualResetEvent(false);
                WebServiceConnectionDTO delConn = info;
                ManualResetEvent delEvent = _physicalEvents[idx];
                // Each thread calls the two-argument physical loader with its own connection and
                // event.
                ThreadStart ts = new ThreadStart(() => LoadPhysicalConnectionInventoryAsync(delConn, delEvent));

                Thread t = new Thread(ts) { Name = "Physical machine LoadPhysicalConnectionInventoryAsync " + delConn.Host, IsBackground = true };
                t.Start();
                idx++;
            }
            if (_physicalEvents.Length > 0)
            {
                // Bounded wait; the counter, not this wait, tells callers when loading has
                // finished.
                WaitHandle.WaitAll(_physicalEvents, _inventoryLoadTimeOut);
                _physicalEvents = null;
            }
        }

        /// <summary>
        /// handle the background call to add a connection to the cache.
        /// </summary>
        private void LoadConnectionInventoryAsync(object conn)
        {
            // Loads one connection with no completion event and with licensing turned off.
            LoadConnectionInventoryAsync(conn, null, false);
        }
        /// <summary>
        /// Thread body for a single connection. licenseVcHosts is true only when
        /// ConnectionManager_ConnectionAdded starts the load, so VirtualCenter hosts are licensed
        /// only for newly added connections.
        /// </summary>
        private void LoadConnectionInventoryAsync(object conn, EventWaitHandle evt, bool licenseVcHosts)
        {
            Logger.Get().EnterThread();
            Logger.Get().EnterMethod("LoadConnectionInventoryAsync");

            try
            {
                // An argument that is not a WebServiceConnectionDTO throws InvalidCastException
                // here, which the catch block below logs.
                LoadConnectionInventory((WebServiceConnectionDTO) conn);

                if (licenseVcHosts)
                {
                    VcConnectionDTO vcConnection = conn as VcConnectionDTO;
                    if (vcConnection != null)
                    {
                        LicenseVcHosts(vcConnection);
                    }
                }

                if (evt != null)
                {
                    // The event is set on success and again in the catch block, so a failed load
                    // does not make WaitAll sit out its full timeout.
                    evt.Set();
                }
            }
            catch (Exception e)
            {
                Logger.Get().WriteError("IS load connection async exception: {0}", e.Message);
                Logger.Get().WriteError(e);
                if (evt != null)
                {
                    evt.Set();
                }
            }
            finally
            {
                Logger.Get().LeaveMethod("LoadConnectionInventoryAsync");
                Logger.Get().LeaveThread();
            }
        }

        private void LoadPhysicalConnectionInventoryAsync(object conn, EventWaitHandle evt)
        {
            Logger.Get().EnterThread();
            Logger.Get().EnterMethod("LoadPhysicalConnectionInventoryAsync");

            try
            {
                // LoadPhysicalConnectionInventory lowers the physical counter in its own finally
                // block; this wrapper only sets the event.
                LoadPhysicalConnectionInventory((WebServiceConnectionDTO)conn);

                if (evt != null)
                {
                    evt.Set();
                }
            }
            catch (Exception e)
            {
                Logger.Get().WriteError("IS load connection async exception: {0}", e.Message);
                Logger.Get().WriteError(e);
                if (evt != null)
                {
                    // Set on failure too, so the physical batch wait ends as soon as every loader
                    // is done.
                    evt.Set();
                }
            }
            finally
            {
                Logger.Get().LeaveMethod("LoadPhysicalConnectionInventoryAsync");
                Logger.Get().LeaveThread();
            }
        }

        /// <summary>
        /// call the webService and load the inventory for this connection.
        /// </summary>
        private void LoadConnectionInventory(WebServiceConnectionDTO connection)
        {
            // Loads one connection's whole tree into the cache, hides standalone hosts that a
            // VirtualCenter now covers, starts event monitoring and tells the clients.
            Logger.Get().EnterMethod("LoadConnectionInventory");

            try
            {
                InventoryNodeDTO existingHostInVirtualCenter = null;

                if (connection == null)
                {
                    // A null connection goes straight to the catch block; the finally block still
                    // lowers the counter and the host list is not touched.
                    throw new InvalidConnectionInfoTypeException("The paramater passed in is not a valid WebServiceConnectionDTO type.");
                }

                Logger.Get().WriteDebug("Loading connection {0}", connection.Host);
                Logger.Get().WriteObject(connection.Host, connection, true);
                lock (_connectionsBeingLoadedLocker)
                {
                    // Registered before any server call.
                    _connectionsBeingLoaded.Add(connection.Host);
                }
                if (connection is PhysicalMachineConnectionDTO)
                {
                    // Physical connections are handed to the physical loader, which lowers the
                    // physical counter, while this method's finally block also lowers the
                    // virtualization counter.
                    LoadPhysicalConnectionInventory(connection);
                }
                else
                {
                    if (_clientManager != null)
                        _clientManager.OnInventoryRootBeginLoad(connection.Host);

                    // Fetches the full tree from the server; the root's ConnectionName is set to
                    // the connection's Host, the name by which
                    // ConnectionCache.FindByConnectionName finds it later.
                    InventoryNodeDTO inventoryNodeInfo = VirtualizationAccess.InventoryVao(connection).GetAllInventory();
                    inventoryNodeInfo.ConnectionName = connection.Host;

                    if (connection is VcConnectionDTO)
                    {
                        Logger.Get().WriteDebug("Connection is a VirtualCenter.");

                        // Every node the root enumerates that is a HostSystemNodeDTO.
                        IEnumerable<HostSystemNodeDTO> hosts = from n in inventoryNodeInfo where n is HostSystemNodeDTO select n as HostSystemNodeDTO;

                        foreach (HostSystemNodeDTO host in hosts)
                        {
                            // SSH is checked only for hosts that are Connected, can authenticate,
                            // are not of product line "embeddedEsx", and have a stored host
                            // connection whose SSH user is not "root"; failed SSH authentication
                            // clears CanAuthenticate.
                            if (host.ConnectionState == HostConnectionStateTypes.Connected && host.CanAuthenticate && host.ProductLineId != "embeddedEsx")
                            {
                                HostConnectionDTO hostConnection = GetConnectionByName(host.Name) as HostConnectionDTO;
                                if (hostConnection != null)
                                {
                                    if (hostConnection.SshCredentials.User != "root" && ResolveSsh(hostConnection) == false)
                                    {
                                        host.CanAuthenticate = false;
                                    }
                                }
                            }

                            // A standalone host root with the same name is hidden and its monitor
                            // stopped, because this VirtualCenter now supplies that host.
                            if (InventoryCache.Get().ContainsHost(host.Name))
                            {
                                Logger.Get().WriteDebug("Host {0} exists in inventory, now its part of a VC so we are hiding it from being sent to the client.", host.Name);
                                HideHostFromClient(host.Name);
                                StopListening(host.Name);
                            }
                            else
                            {
                                try
                                {
                                    // Windows 2003 has a problem resolving IP addresses from hostnames.
                                    // We try to resolve the IP first and if it fails, we revert back the hostname approach  
                                    IPAddress[] ipList = HostResolver.RetrieveIpAddresses(host.Name);
                                    // A standalone host may be cached under an IP address, so
                                    // every address the name resolves to is tried as a host root
                                    // name as well.
                                    foreach (IPAddress ip in ipList)
                                    {
                                        if (InventoryCache.Get().ContainsHost(ip.ToString()))
                                        {
                                            Logger.Get().WriteDebug("InventoryService", String.Format("Host {0} exists in inventory, now its part of a VC so we are hiding it from being sent to the client.", host.Name));
                                            HideHostFromClient(ip.ToString());
                                            StopListening(ip.ToString());
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // A resolution failure is reported as a load failure for this
                                    // host only; the remaining hosts and the VirtualCenter root
                                    // still load.
                                    Logger.Get().WriteError("IS load connection1 exception: {0}", ex.Message);
                                    Logger.Get().WriteError(ex);
                                    // Let us get to the base exception as it is the more important one
                                    Exception exception = ex;
                                    // The innermost exception's message is what clients receive,
                                    // while the outer exception travels along as the cause.
                                    while (exception.InnerException != null)
                                    {
                                        exception = exception.InnerException;
                                    }

                                    if (_clientManager != null)
                                        _clientManager.OnInventoryLoadFailure(new InventoryLoadFailureEventArgs(host.Name, exception.Message, ex));
                                }
                            }
                        }

                        // add the root node
                        Logger.Get().WriteDebug("Adding VirtualCenter {0}", connection.Host);
                        // The root is renamed to "VirtualCenter [<host>]" before it is cached,
                        // then monitoring starts for the connection.
                        inventoryNodeInfo.Name = string.Format("VirtualCenter [{0}]", connection.Host);
                        InventoryCache.Get().AddVC(connection.Host, inventoryNodeInfo);
                        StartListening(connection);
                    }

                    else if (connection is HostConnectionDTO)
                    {
                        Logger.Get().WriteDebug("Connection {0} is a host.", connection.Host);
                        // A host root is named "Host [<host>]"; MatchHostSystemWithCredentials
                        // strips this bracket form when comparing names.
                        inventoryNodeInfo.Name = string.Format("Host [{0}]", connection.Host);

                        // A host already present in a cached VirtualCenter is loaded but not
                        // drawn: IsDrawnVisible becomes false.
                        existingHostInVirtualCenter = CheckForExistingHostInVirtualCenter(connection);
                        inventoryNodeInfo.IsDrawnVisible = existingHostInVirtualCenter == null;

                        // The SSH check runs only for visible hosts whose SSH user is not "root";
                        // GetHostNode takes the first HostSystemNodeDTO depth-first.
                        if (inventoryNodeInfo.IsDrawnVisible && ((HostConnectionDTO)connection).SshCredentials.User != "root")
                        {
                            HostSystemNodeDTO hostNode = GetHostNode(inventoryNodeInfo);
                            if (hostNode != null && hostNode.CanAuthenticate && hostNode.ProductLineId != "embeddedEsx")
                            {
                                if (ResolveSsh(connection as HostConnectionDTO) == false)
                                {
                                    hostNode.CanAuthenticate = false;
                                }
                            }
                        }

                        Logger.Get().WriteDebug("Adding Host {0}", connection.Host);
                        // The host is cached whether visible or hidden, so later lookups by its
                        // name still succeed.
                        InventoryCache.Get().AddHost(connection.Host, inventoryNodeInfo);

                        // if the host wasn't already in the inventory as part  of another VC based connection
                        // and its connected to the VC that means it is connected directly and therefore
                        // we want to subscribe to events for it.

                        if (inventoryNodeInfo.IsDrawnVisible)
                        {
                            // Only visible host roots whose local state is not Connecting are
                            // monitored. A version of exactly "2.0" uses the unversioned monitor;
                            // any other version uses the versioned one.
                            if (inventoryNodeInfo is IInventoryClientConnection
                                && ((IInventoryClientConnection)inventoryNodeInfo).LocalConnectionState != ClientConnectionState.Connecting)
                            {
                                string inventoryVersion;
                                VimConnector.GetConnectionVersion(connection, out inventoryVersion);

                                if (inventoryVersion != "2.0")
                                {
                                    StartListening(connection, inventoryVersion);
                                }
                                else
                                {
                                    StartListening(connection);
                                }
                            }
                        }
                    }

                    // A host hidden by a VirtualCenter is announced as removed and every other
                    // root as added; VirtualCenter connections always take the added branch,
                    // because the check above only runs for hosts.
                    if (existingHostInVirtualCenter != null)
                    {
                        if (_clientManager != null)
                            _clientManager.OnInventoryRootRemoved(inventoryNodeInfo);
                    }
                    else
                    {
                        if (_clientManager != null)
                            _clientManager.OnInventoryRootAdded(inventoryNodeInfo);
                    }
                }

                lock (_connectionsBeingLoadedLocker)
                {
                    // Removed only when the load finishes without throwing.
                    _connectionsBeingLoaded.Remove(connection.Host);
                }
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("IS load connection2 exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
                // Let us get to the base exception as it is the more important one
                Exception exception = ex;
                while (exception.InnerException != null)
                {
                    exception = exception.InnerException;
                }

                // Clients are told about the failure only when both the connection and the client
                // manager exist.
                if (connection != null && _clientManager != null)
                    _clientManager.OnInventoryLoadFailure(new InventoryLoadFailureEventArgs(connection.Host, exception.Message, ex));
            }
            finally
            {
                // Runs on every outcome, pairing with the count added by RefreshConnections or
                // LoadHostsConnectionInventoryAsync.
                DecRefreshCounter();
                Logger.Get().LeaveMethod("LoadConnectionInventory");
            }
        }

        /// <summary>
        /// Builds one physical machine node from the connection, works out its state from the agent
        /// or from the cached node, and tells the clients.
        /// </summary>
        private void LoadPhysicalConnectionInventory(WebServiceConnectionDTO connection)
        {
            Logger.Get().EnterMethod("LoadPhysicalConnectionInventory");

            try
            {
                if (connection == null)
                {
                    throw new InvalidConnectionInfoTypeException("The paramater passed in is not a valid WebServiceConnectionDTO type.");
                }

                Logger.Get().WriteDebug("Loading connection {0}", connection.Host);
                Logger.Get().WriteObject(connection.Host, connection, true);
                lock (_connectionsBeingLoadedLocker)
                {
                    _connectionsBeingLoaded.Add(connection.Host);
                }
                // Begin-load notice goes out before any contact with the machine.
                if (_clientManager != null) _clientManager.OnPhysicalInventoryNodeBeginLoad(connection.Host);

                if (connection is PhysicalMachineConnectionDTO)
                {
                    // The new node's ConnectionId, ConnectionName and Name all come from the
                    // connection.
                    PhysicalMachineInventoryNodeDTO machine = new PhysicalMachineInventoryNodeDTO();
                    machine.ConnectionId = connection.ID;
                    machine.ConnectionName = connection.Host;
                    machine.Name = connection.Host;

                    Logger.Get().WriteDebug("Adding Physical Machine {0}", connection.Host);
                    
                    PhysicalMachineInventoryNodeDTO cachedMachine = null;
                    // A machine in the middle of a backup is not contacted; its cached node is
                    // looked up so that its known state can be reused.
                    if (_physicalDataService.IsBackingUpPhysicalMachine(connection))
                    {
                        cachedMachine = InventoryCache.Get().FindNodeByConnectionID(connection.ID);
                    }

                    if (cachedMachine == null)
                    {
                        // The node is added to the cache before its state is filled in below.
                        InventoryCache.Get().AddPhysicalMachine(connection.Host, machine);

                        if (_physicalDataService.CanLogonPhysicalMachine(connection))
                        {
                            string physicalMachineId = _physicalDataService.GetPhysicalMachineId(((PhysicalMachineConnectionDTO)connection));
                            machine.UUID = physicalMachineId;
                            // The logon worked but no machine ID came back: the node is marked
                            // Connecting and the agent is marked as uninstallable.
                            if (string.IsNullOrEmpty(physicalMachineId))
                            {
                                Logger.Get().WriteWarning("Could not retrieve Physical Machine ID for {0}; marking node as disconnected.", connection.Host);
                                machine.LocalConnectionState = ClientConnectionState.Connecting;
                                machine.AgentCanUninstall = true;
                            }
                            else
                            {
                                string version = _physicalDataService.GetVersion((PhysicalMachineConnectionDTO)connection);

                                machine.LocalConnectionState = ((version != null) && (_PhysicalClientMinimumVersion.CompareTo(new Version(version)) <= 0)) ? ClientConnectionState.Connected : ClientConnectionState.OutOfDate;

                                machine.AgentCanUninstall = _physicalDataService.CanUninstallAgent((PhysicalMachineConnectionDTO)connection);
                            }
                        }
                        else
                        {
                            Logger.Get().WriteWarning("Could not logon to Physical Machine {0}; marking node as disconnected.", connection.Host);
                            // A failed logon marks the node Disconnected, and the agent cannot be
                            // uninstalled.
                            machine.LocalConnectionState = ClientConnectionState.Disconnected;
                            machine.AgentCanUninstall = false;
                        }
                    }
                    else
                    {
                        // During a backup, the UUID, state and uninstall flag are copied from the
                        // cached node; the new node is not added to the cache on this branch.
                        machine.UUID = cachedMachine.UUID;
                        machine.LocalConnectionState = cachedMachine.LocalConnectionState;
                        machine.AgentCanUninstall = cachedMachine.AgentCanUninstall;
                    }

                    if (_clientManager != null)
                        _clientManager.OnPhysicalInventoryNodeAdded(machine);
                }

                lock (_connectionsBeingLoadedLocker)
                {
                    _connectionsBeingLoaded.Remove(connection.Host);
                }
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("IS load connection2 exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
                // Let us get to the base exception as it is the more important one
                Exception exception = ex;
                while (exception.InnerException != null)
                {
                    exception = exception.InnerException;
                }

                if (connection != null && _clientManager != null)
                    _clientManager.OnPhysicalInventoryLoadFailure(new InventoryLoadFailureEventArgs(connection.Host, exception.Message, ex));
            }
            finally
            {
                // Lowers the physical counter on every outcome.
                DecPhysicalRefreshCounter();
                Logger.Get().LeaveMethod("LoadPhysicalConnectionInventory");
            }
        }

        /// <summary>
        /// Removes one connection's roots from the cache and tells the clients. There is no catch
        /// block, so an invalid argument escapes to the caller, which on the event path is a
        /// background thread.
        /// </summary>
        public void RemoveConnectionInventory(object conn, bool unlicenseVcHosts)
        {
            Logger.Get().EnterMethod("InventoryService::RemoveConnectionInventory");
            try
            {
                WebServiceConnectionDTO dto = conn as WebServiceConnectionDTO;
                if (dto == null)
                {
                    throw new InvalidConnectionInfoTypeException("The paramater passed in is not a valid WebServiceConnectionDTO type.");
                }
                InventoryNodeDTO oldNode = null;

                // The monitor is stopped first, so no event is merged into a root that is about to
                // disappear.
                StopListening(dto.Host);

                if (dto is VcConnectionDTO)
                {
                    // Unlicensing reads the VirtualCenter's hosts from the cache, so it has to run
                    // before TryRemoveVC takes them away.
                    if (unlicenseVcHosts)
                    {
                        VcConnectionDTO vcConnection = conn as VcConnectionDTO;
                        if (vcConnection != null)
                        {
                            UnlicenseVcHosts(vcConnection);
                        }
                    }

                    oldNode = InventoryCache.Get().TryRemoveVC(dto.Host);
                }
                else if (dto is HostConnectionDTO)
                {
                    oldNode = InventoryCache.Get().TryRemoveHost(dto.Host);
                }

                if (oldNode != null)
                {
                    // Clients are told only when a cached root was actually removed.
                    _clientManager.OnInventoryRootRemoved(oldNode);
                }

                // If its a physical machine then remove it from the physical machine in cache
                if (dto is PhysicalMachineConnectionDTO)
                {
                    // The physical removal notice is sent even when no cached machine was found
                    // and node is null.
                    IInventoryNode node = InventoryCache.Get().TryRemovePhysicalMachine(dto.Host);
                    _clientManager.OnPhysicalInventoryNodeRemoved(node);
                }
            }
            finally
            {
                Logger.Get().LeaveMethod("InventoryService::RemoveConnectionInventory");
            }
        }

        /// <summary>
        /// An edit is a removal without unlicensing followed by a full reload. The reload was never
        /// added to the refresh counter, and the floor in DecRefreshCounter keeps the count at
        /// zero.
        /// </summary>
        private void UpdateConnectionInventory(object conn)
        {
            Logger.Get().EnterThread("UpdateConnectionInventory");
            Logger.Get().EnterMethod("InventoryService::UpdateConnectionInventory");
            try
            {
                RemoveConnectionInventory(conn, false);
                LoadConnectionInventory((WebServiceConnectionDTO)conn);
            }
            finally
            {
                Logger.Get().LeaveMethod("UpdateConnectionInventory");
                Logger.Get().EnterThread("InventoryService::UpdateConnectionInventory");
            }
        }

        private void HideHostFromClient(string hostName)
        {
            // The host stays in the cache, so lookups still find it; only its drawn flag changes,
            // and the clients are told it was removed.
            InventoryNodeDTO hostDTO = InventoryCache.Get().TryGetHost(hostName);
            if (hostDTO != null)
            {
                hostDTO.IsDrawnVisible = false;
                _clientManager.OnInventoryRootRemoved(hostDTO);
            }
        }

        /// <summary>
        /// Creates, registers and starts a monitor for the connection's host unless the config key
        /// disables monitoring or a monitor for that host already exists.
        /// </summary>
        private void StartListening(ConnectionDTO connection)
        {
            if (AppConfigHelper.GetValue(DisableInventoryEventMonitoringAppConfigKey, DisableInventoryEventMonitoringDefault))
            {
                return;
            }

            lock (_vcMonitor)
            {
                if (!_vcMonitor.ContainsKey(connection.Host))
                {
                    IEventMonitoringVao eventMonitor = VirtualizationAccess.EventMonitoringVao(connection);

                    _vcMonitor.Add(connection.Host, eventMonitor);
                    // The handler is attached before Start, so events raised as soon as monitoring
                    // begins reach OnManagedObjectEvent.
                    eventMonitor.ManagedObjectEventOccurred += OnManagedObjectEvent;
                    // start listening for events.
                    eventMonitor.Start();
                }
            }
        }

		/// <summary>
		/// Chooses a versioned monitor from the first character of the version string: 4 or above
		/// becomes "4.0" (for example "5.5" becomes "4.0"), and lower digits such as "3.5" are
		/// passed on unchanged.
		/// </summary>
		private void StartListening(ConnectionDTO connection, string version)
		{
			lock (_vcMonitor)
			{
				if (!_vcMonitor.ContainsKey(connection.Host))
				{
					int versionNum;
					string versionNumString = version.Substring(0, 1);

					if (int.TryParse(versionNumString, out versionNum) && versionNum >= 4)
					{
						version = "4.0";
					}
					if(versionNum == -1)
					{
						version = "2.0";
					}
					IEventMonitoringVao eventMonitor = VirtualizationAccess.GetVersionedEventMonitoringVao(connection, version);

					_vcMonitor.Add(connection.Host, eventMonitor);
					eventMonitor.ManagedObjectEventOccurred += OnManagedObjectEvent;
					// start listening for events.
					eventMonitor.Start();
				}
			}
		}

        /// <summary>
        /// The monitor is taken out of the dictionary under the lock, but stopped and disposed
        /// after the lock is released. Names with no monitor are ignored.
        /// </summary>
        private void StopListening(string connectionName)
        {
            IEventMonitoringVao eventMonitor = null;
            lock (_vcMonitor)
            {
                
                if (_vcMonitor.ContainsKey(connectionName))
                {
                    eventMonitor = _vcMonitor[connectionName];
                    _vcMonitor.Remove(connectionName);
                }
            }
            if (eventMonitor != null)
            {
                eventMonitor.ManagedObjectEventOccurred -= OnManagedObjectEvent;
                eventMonitor.Stop();
                eventMonitor.Dispose();
            }
        }
        // Audit hosts to be able to unlicense hosts if they are 
        // no longer licensed
        private void AuditHosts()
        {
            // wait until loading has finished
            while (IsLoading)
            {
                // Polls every 500 ms until the refresh counter reaches zero, so the audit sees a
                // fully loaded cache.
                Thread.Sleep(500);
            }
		   // Only one audit runs on this instance at a time.
		   lock(this)
            {
                // list of licensed hosts
                WebServiceConnectionDTO[] hostConns = _connectionService.GetHostConnections();
                // Maps each licensed host's node to its connection; only these hosts take part in
                // the feature checks below.
                var hostToConn = new Dictionary<HostSystemNodeDTO, WebServiceConnectionDTO>();
                foreach (WebServiceConnectionDTO conn in hostConns)
                {
                    Logger.Get().WriteObject("connectionInfo", conn, false);
                    // Reads the host node from the cache first and falls back to a live read when
                    // the cache has no match.
                    List<HostSystemNodeDTO> hosts = GetConnectionCpuInfo(conn, true);
                    Logger.Get().WriteObject("hosts", hosts, true);
                    string connectionName = null;
                    if (hosts.Count > 0)
                    {
                        connectionName = hosts[0].ConnectionName;
                    }
                    Logger.Get().WriteDebug("Audit host name: {0} connection: {1}", conn.Host, connectionName);
                    // Hosts licensed for no feature are left out, and so are licensed hosts for
                    // which no host node was found.
                    if (_licensingService.IsHostLicensedForAnyFeatures(conn.Host, connectionName))
                    { 
                        if (hosts.Count != 0 && hosts[0] != null)                          
                        {                           
                              // Keys are host nodes, so a second connection resolving to the same
                              // node makes Add throw ArgumentException, which RefreshConnections
                              // catches and logs.
                              hostToConn.Add(hosts[0], conn);
                        }
                    }                   
                }

                // verify that each feature has enough cpu license to cover the hosts
                foreach (FeatureTypes feature in _licensingService.AvailableFeatures)
                {
                    // Only features in the TrialExpired or ValidExpired state are trimmed; every
                    // other state is left alone.
                    LicenseValidationType result = _licensingService.CheckFeatureState(feature);
                    if (result == LicenseValidationType.TrialExpired || result == LicenseValidationType.ValidExpired)
                    {
                        var licensesChanged = new Dictionary<string, int>();
                        int totalLicensesRemoved = 0;

                        bool cpuNormalized = _licensingService.ValidateCpuSocketsUsedForFeature(feature);
                        // Sorted by ascending VM count, so the hosts with the fewest VMs lose
                        // their license first.
                        var orderedHostToConn = hostToConn.OrderBy(vmCount => vmCount.Key.VirtualMachineVirtualizationObjectRefIDs.Count);
                        
                        // Block the license service from committing the changes to the license file on a per unlicense feature basis.
                        _licensingService.BeginNoCommit();
                        
                        // Changes are held back from the license file until EndNoCommit(true)
                        // after the loop.
                        foreach (var host in orderedHostToConn)
                        {
                            if (_licensingService.IsHostLicensedForFeature(host.Value.Host, host.Key.ConnectionName, feature))
                            {
                                int cpuUsed = _licensingService.GetCpuSocketsUsedOnHostForFeature(host.Value.Host, host.Key.ConnectionName, feature);

                                // A host whose recorded sockets differ from its current
                                // NumCPUPackages is unlicensed and queued for relicensing with the
                                // current count. Otherwise it is unlicensed only while the
                                // feature's socket total is still invalid, and the check is
                                // repeated after each removal so trimming stops as soon as the
                                // total fits.
                                if (cpuUsed != host.Key.NumCPUPackages)
                                {
                                    _licensingService.UnlicenseHostForFeature(host.Value.Host, host.Key.ConnectionName, feature);
                                    cpuNormalized = _licensingService.ValidateCpuSocketsUsedForFeature(feature);
                                    licensesChanged.Add(host.Value.Host, host.Key.NumCPUPackages);
                                }
                                else if (!cpuNormalized)
                                {
                                    _licensingService.UnlicenseHostForFeature(host.Value.Host, host.Key.ConnectionName, feature);
                                    cpuNormalized = _licensingService.ValidateCpuSocketsUsedForFeature(feature);
                                    totalLicensesRemoved++;
                                }
                            }
                        }

                        // Let the license service write the license to the license file on UnlicenseHostForFeature call.
                        _licensingService.EndNoCommit(true);

                        // Total removals are the plain trims plus the socket-count changes; only
                        // the latter can be relicensed automatically.
                        totalLicensesRemoved += licensesChanged.Count;

                        // Auto relicense any removed licenses if we have more cpu licenses
                        if (totalLicensesRemoved > 0 && _licensingService.AvailableCpuSocketsForFeature(feature) > 0)
                        {
                            // reduce the total count by the number re-licensed. If all are re-licensed,
                            // total will be at 0.
                            totalLicensesRemoved -= _licensingService.LicenseHostsForFeature(feature, licensesChanged.ToArray());
                        }

                        // For example, 3 removals with 2 relicensed leave 1, so clients are told
                        // licenses changed; if every removal was relicensed the total is 0 and no
                        // notice is sent.
                        if (totalLicensesRemoved > 0)
                        {
                            _clientManager.OnLicensesChanged(new LicensesChangedEventArgs());
                        }
                    }
                }
		   }
        }


        /// <summary>
        /// Returns false only when SSH authentication itself fails; any other exception counts as
        /// success and returns true.
        /// </summary>
        private bool ResolveSsh(HostConnectionDTO connection)
        {
            try
            {
                Vmware.Vim.Resolvers.ResolveSshNewConnection(_connectionService.GetAdapterFactory(), connection);
            }
            catch (Shell.SSH.UserSshAuthenticationException)
            {
                return false;
            }
            catch
            {
                //Ignore other errors
            }
            return true;
        }

        /// <summary>
        /// Depth-first, pre-order: the node itself is checked before its children, and the first
        /// HostSystemNodeDTO found is returned.
        /// </summary>
        private HostSystemNodeDTO GetHostNode(InventoryNodeDTO node)
        {
            if (node is HostSystemNodeDTO)
            {
                return node as HostSystemNodeDTO;
            }

            foreach (InventoryNodeDTO child in node.Children)
            {
                HostSystemNodeDTO hostNode = GetHostNode(child);
                if (hostNode != null)
                {
                    return hostNode;
                }
            }

            return null;
        }
        #region [Events]

        /// <summary>
        /// Re-fetches the root of the event's connection from the server, attaches the result as a
        /// child and returns the cached node with the event's reference ID. It returns null when
        /// the root or the connection is not cached.
        /// </summary>
        private static InventoryNodeDTO InventoryNodeAddedEvent(ManagedObjectMonitorEventArgs e)
        {
            InventoryNodeDTO parentDTO = InventoryCache.Get().FindRootNodeByConnection(e.ConnectionInfo.Host);


            if (parentDTO != null)
            {
                WebServiceConnectionDTO connectionDTO = ConnectionCache.Get().FindByConnectionName(parentDTO.ConnectionName);
                if (connectionDTO == null)
                {
                    return null;
                }
                InventoryNodeDTO dto = VirtualizationAccess.InventoryVao(connectionDTO).GetInventoryNode(parentDTO);
                parentDTO.AddChildNode(dto);
                // The search runs over the cached tree after the merge, so the node returned is
                // the one now in the cache.
                InventoryNodeDTO foundNewInventoryNodeDTO = parentDTO.Where(node => node.VirtualizationObjectRefID == e.VirtualizationObjectRefID).FirstOrDefault();
                return foundNewInventoryNodeDTO;
            }

            return null;
        }

        private static void InventoryNodeRemovedEvent(InventoryNodeDTO dto)
        {
            if (dto == null)
            {
                return;
            }

            // Detaches the node from its cached parent; a null node is ignored.
            dto.Parent.RemoveChildNode(dto);
        }

        private static void InventoryNodeRenamedEvent(InventoryNodeDTO dto)
        {
            if (dto == null)
            {
                return;
            }

            WebServiceConnectionDTO connectionDTO = ConnectionCache.Get().FindByConnectionName(dto.ConnectionName);
            if (connectionDTO == null)
            {
                return;
            }
            // Re-fetches the node live and copies back only its name; nothing else on the cached
            // node changes.
            InventoryNodeDTO updatedNode = VirtualizationAccess.InventoryVao(connectionDTO).GetInventoryNode(dto);

            dto.Name = updatedNode.Name;
        }

        /// <summary>
        /// Re-fetches the whole root, finds the event's node in the fresh tree and moves the cached
        /// node under the cached copy of its fresh parent.
        /// </summary>
        private static void InventoryNodeMovedEvent(ManagedObjectMonitorEventArgs e)
        {
            InventoryNodeDTO parentDTO = InventoryCache.Get().FindRootNodeByConnection(e.ConnectionInfo.Host);

            if (parentDTO != null)
            {
                WebServiceConnectionDTO connectionDTO = ConnectionCache.Get().FindByConnectionName(parentDTO.ConnectionName);

                if (connectionDTO == null)
                {
                    return;
                }

                InventoryNodeDTO inventoryNodeInfo = VirtualizationAccess.InventoryVao(connectionDTO).GetInventoryNode(parentDTO);

                foreach (InventoryNodeDTO node in inventoryNodeInfo)
                {
                    if (node.VirtualizationObjectRefID == e.VirtualizationObjectRefID)
                    {
                        // Despite its name, this variable holds the moved node itself, and
                        // newParent is its destination.
                        InventoryNodeDTO parent = InventoryCache.Get().FindNodeInAllInventory(e.VirtualizationObjectRefID);
                        InventoryNodeDTO newParent = InventoryCache.Get().FindNodeInAllInventory(node.Parent.VirtualizationObjectRefID);
                        parent.MoveNode(newParent);

                        break;
                    }
                }
            }
        }

        private static void VmPoweredStateChangedEvent(VirtualMachineNodeDTO dto, PowerStateTypes NewPowerState)
        {
            if (dto == null)
            {
                return;
            }

            // Null nodes are ignored; otherwise only the power state changes.
            dto.PowerState = NewPowerState;
        }

        private static void VmReconfiguredEvent(VirtualMachineNodeDTO dto, VmReconfiguredEventArgs reconfigAgrs)
        {
            if (dto == null)
            {
                return;
            }
            
            // The CBT state changes only when the event carries a valid change-tracking value and
            // the VM supports CBT.
            if (reconfigAgrs.ChangeTrackingEnabledValid)
            {
                if (dto.IsCBTSupported)
                {                    
                    dto.CBTState = reconfigAgrs.ChangeTrackingEnabled ? CBTStates.EnableCBT : CBTStates.DisableCBT;
                }
            }
        }

        private static void VmConnectionStateChangedEvent(VirtualMachineNodeDTO dto, VirtualMachineConnectionStateTypes NewVmConnectionState)
        {
            if (dto == null)
            {
                return;
            }

            // Stores the new VM connection state; null nodes are ignored.
            dto.ConnectionState = NewVmConnectionState;
        }

        private static void HostMaintenanceModeChangedEvent(HostSystemNodeDTO dto, bool InMaintenanceMode)
        {
            if (dto == null)
            {
                return;
            }

            // Stores the maintenance flag; null nodes are ignored.
            dto.InMaintenanceMode = InMaintenanceMode;
        }

        private static void HostConnectionStateChangedEvent(HostSystemNodeDTO dto, HostConnectionStateTypes NewHostConnectionState)
        {
            if (dto == null)
            {
                return;
            }

            // Stores the new host connection state; null nodes are ignored.
            dto.ConnectionState = NewHostConnectionState;
        }

        private void VirtualCenterConnectionStateChangedEvent(IInventoryClientConnection nodeDTO, ClientConnectionState newConnectionState)
        {
            if (nodeDTO == null)
            {
                return;
            }

            // Stores the client connection state on the VirtualCenter node; null is ignored.
            nodeDTO.LocalConnectionState = newConnectionState;
        }

        /// <summary>
        /// Re-fetches the tree for the event's connection and finds the fresh node for the event.
        /// It walks up to the nearest fresh host, finds the cached host with the same reference ID,
        /// adds the fresh host's VMs to it, announces them, and marks the host Connected.
        /// </summary>
        private void MergeVmConnected(ManagedObjectMonitorEventArgs e)
        {
            InventoryNodeDTO parentDTO = InventoryCache.Get().FindRootNodeByConnection(e.ConnectionInfo.Host);


            if (parentDTO != null)
            {
                WebServiceConnectionDTO connectionDTO = ConnectionCache.Get().FindByConnectionName(parentDTO.ConnectionName);
                if (connectionDTO == null)
                {
                    return;
                }
                // When the root is hidden and has a parent, the tree is fetched from the parent,
                // because a hidden standalone host's events belong to the VirtualCenter tree.
                InventoryNodeDTO nodeDTO = !parentDTO.IsDrawnVisible && parentDTO.Parent != null
                                               ? VirtualizationAccess.InventoryVao(connectionDTO).GetInventoryNode(parentDTO.Parent)
                                               : VirtualizationAccess.InventoryVao(connectionDTO).GetInventoryNode(parentDTO);

                foreach (InventoryNodeDTO node in nodeDTO)
                {
                    if (node.VirtualizationObjectRefID == e.VirtualizationObjectRefID)
                    {
                        InventoryNodeDTO tempDTO = parentDTO;
                        InventoryNodeDTO temp = node;

                        while (temp != null)
                        {
                            if (temp is HostSystemNodeDTO)
                            {
                                // The cached counterpart of the fresh host is found by reference
                                // ID within the cached root.
                                tempDTO = parentDTO.Where(node2 => node2.VirtualizationObjectRefID == temp.VirtualizationObjectRefID).FirstOrDefault();
                                break;
                            }

                            temp = temp.Parent;
                        }

                        if (tempDTO == null)
                        {
                            // If the cached tree holds no host with that reference ID, nothing is
                            // merged.
                            return;
                        }

                        if (temp != null)
                        {
                            foreach (InventoryNodeDTO node2 in temp.Children)
                            {
                                if (node2 is VirtualMachineNodeDTO)
                                {
                                    // Only direct VM children of the fresh host are copied into
                                    // the cached host.
                                    tempDTO.AddChildNode(node2);
                                }
                            }
                        }

                        // Every descendant of the fresh host is announced to the clients, parents
                        // before children.
                        AddClientInventoryNodes(temp);

                        // setting this to connected except for the case above should not be necessary, but
                        // we do ran into accidents of the host being disconnected but inventory not getting
                        // updated
                        HostConnectionStateChangedEvent(tempDTO as HostSystemNodeDTO, HostConnectionStateTypes.Connected);

                        // A single change notice for the cached host closes the merge.
                        _clientManager.OnInventoryNodeChanged(tempDTO);

                        break;
                    }
                }
            }
        }

        private static void MergeVmDiscovered()
        {
        }

        /// <summary>
        /// Moves every VM found at any depth under the destroyed pool to the pool's parent,
        /// announcing each move, and then removes the pool from that parent.
        /// </summary>
        private void MergeResourcePoolDestroyed(InventoryNodeDTO dto)
        {
            if (dto == null)
            {
                return;
            }

            InventoryNodeDTO newParentDTO = dto.Parent;

            MoveClientInventoryNodes(newParentDTO, dto);
            newParentDTO.RemoveChildNode(dto);
        }

        /// <summary>
        /// Re-fetches the parent, finds its first new child and adds that child's own first child,
        /// not the new child itself, returning the cached copy of the added node.
        /// </summary>
        private static InventoryNodeDTO MergeHostAdded(InventoryNodeDTO parentDTO)
        {
            if (parentDTO != null)
            {
                WebServiceConnectionDTO connectionDTO = ConnectionCache.Get().FindByConnectionName(parentDTO.ConnectionName);
                if (connectionDTO == null)
                {
                    return null;
                }
                InventoryNodeDTO newInventoryInfo = VirtualizationAccess.InventoryVao(connectionDTO).GetInventoryNode(parentDTO);
                InventoryNodeDTO foundNewInventoryNodeDTO = FindNewInventoryChildNode(parentDTO, newInventoryInfo);
                if (foundNewInventoryNodeDTO != null)
                {
                    parentDTO.AddChildNode(foundNewInventoryNodeDTO.Children[0]);
                    return parentDTO.Where(node => node.VirtualizationObjectRefID == foundNewInventoryNodeDTO.Children[0].VirtualizationObjectRefID).FirstOrDefault();
                }
            }
            return null;
        }

        private static void MergeClusterReconfigured()
        {
        }

        /// <summary>
        /// For refs starting "group-v", compares the cached VirtualCenter tree with a fresh one and
        /// adds the changed node; for refs starting "group-h", re-fetches the parent and adds its
        /// first new child. Other refs return null.
        /// </summary>
        private static InventoryNodeDTO MergeFolderCreated(InventoryNodeDTO parentDTO)
        {
            if (parentDTO == null) return null;
            if (parentDTO.VirtualizationObjectRefID.StartsWith("group-v"))
            {
                InventoryNodeDTO vcDTO = InventoryCache.Get().FindRootNodeByConnection(parentDTO.ConnectionName);
                if (vcDTO != null)
                {
                    WebServiceConnectionDTO connectionDTO = ConnectionCache.Get().FindByConnectionName(vcDTO.ConnectionName);
                    if (connectionDTO == null)
                    {
                        return null;
                    }
                    InventoryNodeDTO updatedVCDto = VirtualizationAccess.InventoryVao(connectionDTO).GetInventoryNode(vcDTO);

                    InventoryNodeDTO folderNodeDTO = FindNodeForVirtualMachineView(vcDTO, updatedVCDto, parentDTO.VirtualizationObjectRefID);
                    return AddChildNode(parentDTO, folderNodeDTO);
                }
            }
            else if (parentDTO.VirtualizationObjectRefID.StartsWith("group-h"))
            {
                WebServiceConnectionDTO connectionDTO = ConnectionCache.Get().FindByConnectionName(parentDTO.ConnectionName);
                if (connectionDTO == null)
                {
                    return null;
                }
                InventoryNodeDTO hostDto = VirtualizationAccess.InventoryVao(connectionDTO).GetInventoryNode(parentDTO);
                return AddChildNode(parentDTO, hostDto);
            }

            return null;
        }

        /// <summary>
        /// Same split by reference prefix as MergeFolderCreated, but the found node is moved under
        /// parentDTO instead of added to it.
        /// </summary>
        private static InventoryNodeDTO MergeFolderMoved(InventoryNodeDTO parentDTO)
        {
            if (parentDTO == null) return null;
            if (parentDTO.VirtualizationObjectRefID.StartsWith("group-v"))
            {
                InventoryNodeDTO vcDTO = InventoryCache.Get().FindRootNodeByConnection(parentDTO.ConnectionName);
                if (vcDTO != null)
                {
                    WebServiceConnectionDTO connectionInfo = ConnectionCache.Get().FindByConnectionName(parentDTO.ConnectionName);
                    if (connectionInfo == null)
                    {
                        return null;
                    }
                    InventoryNodeDTO updatedVCDto = VirtualizationAccess.InventoryVao(connectionInfo).GetInventoryNode(vcDTO);

                    //get all the changes
                    InventoryNodeDTO folderNodeDTO = FindNodeForVirtualMachineView(vcDTO, updatedVCDto, parentDTO.VirtualizationObjectRefID);
                    // A changed folder is moved only when it is a new child of parentDTO; a
                    // changed VM first takes the fresh parent folder and is then moved.
                    if (folderNodeDTO is FolderNodeDTO)
                    {
                        InventoryNodeDTO result = FindNewInventoryChildNode(parentDTO, folderNodeDTO);
                        if (result != null)
                        {
                            return MoveNode(result.VirtualizationObjectRefID, parentDTO);
                        }
                    }
                    else if (folderNodeDTO is VirtualMachineNodeDTO)
                    {
                        foreach (InventoryNodeDTO inn in vcDTO)
                        {
                            if (inn.VirtualizationObjectRefID == folderNodeDTO.VirtualizationObjectRefID)
                            {
                                ((VirtualMachineNodeDTO)inn).ParentFolderNodeDTO = ((VirtualMachineNodeDTO)folderNodeDTO).ParentFolderNodeDTO;
                                return MoveNode(folderNodeDTO.VirtualizationObjectRefID, parentDTO);
                            }
                        }
                    }
                }
            }
            else if (parentDTO.VirtualizationObjectRefID.StartsWith("group-h"))
            {
                // for a host nothing is visible at this level
                WebServiceConnectionDTO connectionDTO = ConnectionCache.Get().FindByConnectionName(parentDTO.ConnectionName);
                if (connectionDTO == null)
                {
                    return null;
                }
                InventoryNodeDTO hostDto = VirtualizationAccess.InventoryVao(connectionDTO).GetInventoryNode(parentDTO);
                InventoryNodeDTO resultHost = FindNewInventoryChildNode(parentDTO, hostDto);
                // A host is moved only when it is new under the parent and drawn visible.
                if (resultHost != null && resultHost.IsDrawnVisible)
                {
                    return MoveNode(resultHost.VirtualizationObjectRefID, parentDTO);
                }
            }

            return null;
        }


        /// <summary>
        /// Collects nodes whose parent folder, for VMs, or own reference ID, for folders, equals
        /// refIDComparer. The remaining list starts with every such after-node and loses each
        /// after-VM whose reference ID also appears among the before nodes; the first remaining
        /// entry is returned, or null when none is left.
        /// </summary>
        private static InventoryNodeDTO FindNodeForVirtualMachineView(IEnumerable<InventoryNodeDTO> beforeDTO, IEnumerable<InventoryNodeDTO> afterDTO, string refIDComparer)
        {
            List<InventoryNodeDTO> similarBeforeNodes = new List<InventoryNodeDTO>();
            List<InventoryNodeDTO> similarAfterNodes = new List<InventoryNodeDTO>();
            List<InventoryNodeDTO> remainingCount = new List<InventoryNodeDTO>();

            foreach (InventoryNodeDTO i in beforeDTO)
            {
                if (i is VirtualMachineNodeDTO)
                {
                    VirtualMachineNodeDTO virtualMachineNodeDTO = (VirtualMachineNodeDTO)i;
                    if (virtualMachineNodeDTO.ParentFolderNodeDTO.VirtualizationObjectRefID == refIDComparer)
                    {
                        similarBeforeNodes.Add(i);
                    }
                }
                else if (i is FolderNodeDTO)
                {
                    if (i.VirtualizationObjectRefID == refIDComparer)
                    {
                        similarBeforeNodes.Add(i);
                    }
                }
            }

            foreach (InventoryNodeDTO j in afterDTO)
            {
                if (j is VirtualMachineNodeDTO)
                {
                    VirtualMachineNodeDTO virtualMachineNodeDTO = (VirtualMachineNodeDTO)j;
                    if (virtualMachineNodeDTO.ParentFolderNodeDTO.VirtualizationObjectRefID == refIDComparer)
                    {
                        similarAfterNodes.Add(j);
                        remainingCount.Add(j);
                    }
                }
                else if (j is FolderNodeDTO)
                {
                    if (j.VirtualizationObjectRefID == refIDComparer)
                    {
                        similarBeforeNodes.Add(j);
                        remainingCount.Add(j);
                    }
                }
            }

            foreach (InventoryNodeDTO bb in similarBeforeNodes)
            {
                foreach (InventoryNodeDTO aa in similarAfterNodes)
                {
                    if (bb.VirtualizationObjectRefID == aa.VirtualizationObjectRefID)
                    {
                        remainingCount.Remove(aa);
                        break;
                    }
                }
            }
            if (remainingCount.Count == 0)
            {
                return null;
            }
            else
            {
                return remainingCount[0];
            }
        }

        /// <summary>
        /// Finds the cached node by reference ID, moves it under the parent and returns it as found
        /// there afterwards.
        /// </summary>
        private static InventoryNodeDTO MoveNode(string virtualizationObjectRefID, InventoryNodeDTO parentDTO)
        {
            InventoryNodeDTO newNode = InventoryCache.Get().FindNodeInAllInventory(virtualizationObjectRefID);
            newNode.MoveNode(parentDTO);
            return parentDTO.Where(node => node.VirtualizationObjectRefID == virtualizationObjectRefID).FirstOrDefault();
        }

        /// <summary>
        /// Adds the first child of updatedDTO that parentDTO does not yet have and returns the
        /// cached copy of it; returns null when there is nothing new.
        /// </summary>
        public static InventoryNodeDTO AddChildNode(InventoryNodeDTO parentDTO, InventoryNodeDTO updatedDTO)
        {
            InventoryNodeDTO foundNewInventoryNodeDTO = FindNewInventoryChildNode(parentDTO, updatedDTO);
            if (foundNewInventoryNodeDTO == null)
            {
                return null;
            }
            parentDTO.AddChildNode(foundNewInventoryNodeDTO);            
            return parentDTO.Where(node => node.VirtualizationObjectRefID == foundNewInventoryNodeDTO.VirtualizationObjectRefID).FirstOrDefault();
        }
        
        #endregion

		/// <summary>
		/// Pre-order walk: each child is announced before its own children, and the node passed in
		/// is not announced itself.
		/// </summary>
		private void AddClientInventoryNodes(InventoryNodeDTO parentDTO)
		{
			foreach (InventoryNodeDTO inventoryNodeDTO in parentDTO.Children)
			{
				_clientManager.OnInventoryNodeAdded(inventoryNodeDTO);

				AddClientInventoryNodes(inventoryNodeDTO);
			}
		}

		/// <summary>
		/// Flattens the subtree: VMs at any depth under child are re-parented directly onto parent
		/// and announced as moved, while non-VM nodes are only searched and stay where they are.
		/// </summary>
		private void MoveClientInventoryNodes(InventoryNodeDTO parent, InventoryNodeDTO child)
		{
			foreach (InventoryNodeDTO inventoryNodeDTO in child.Children)
			{
				if (inventoryNodeDTO is VirtualMachineNodeDTO)
				{
					InventoryNodeDTO nodeDTO = inventoryNodeDTO;
					parent.AddChildNode(nodeDTO);

					_clientManager.OnInventoryNodeMoved(nodeDTO);
				}
				else
				{
					MoveClientInventoryNodes(parent, inventoryNodeDTO);
				}
			}
		}

        /// <summary>
        /// Returns the first child of the new node whose reference ID is absent among the old
        /// node's children; for example old [a, b] and new [a, c, b] give c. When the old node has
        /// no children the first new child is returned, and null when nothing is new.
        /// </summary>
        private static InventoryNodeDTO FindNewInventoryChildNode(InventoryNodeDTO oldInventoryNodeDTO, InventoryNodeDTO newInventoryNodeDTO)
        {
            InventoryNodeDTO dto = null;

            for (int i = 0; i < newInventoryNodeDTO.Children.Count; i++)
            {
                int j = 0;
                bool foundnew = true;
                for (; j < oldInventoryNodeDTO.Children.Count; j++)
                {
                    if (newInventoryNodeDTO.Children[i].VirtualizationObjectRefID == oldInventoryNodeDTO.Children[j].VirtualizationObjectRefID)
                    {
                        foundnew = false;
                        break;
                    }
                }

                if (foundnew || oldInventoryNodeDTO.Children.Count == 0)
                {
                    dto = newInventoryNodeDTO.Children[i];
                }

                if (dto != null)
                {
                    break;
                }
            }

            return dto;
        }
        /// <summary>
        /// Licenses the hosts of a VirtualCenter connection
        /// </summary>
        private void LicenseVcHosts(VcConnectionDTO connectionDTO)
        {
            // Sums the sockets of the VirtualCenter's cached hosts and, for each feature, licenses
            // all of them together only when enough sockets are free. For example, hosts with 2, 2
            // and 4 sockets need 8; with 6 available that feature licenses none.
            var hosts = FindAllHostsInVc(connectionDTO.Host);

            var feature2Cpu = hosts.Select(host => new KeyValuePair<string, int>(host.Name, host.NumCPUPackages)).ToArray();

            int totalCpuUsed = hosts.Sum(host => host.NumCPUPackages);

            foreach (FeatureTypes feature in _licensingService.AvailableFeatures)
            {
                int availableCpu = _licensingService.AvailableCpuSocketsForFeature(feature);

                Logger.Get().WriteDebug("LicenseVcHosts: feature={0} availableCpu={1} additionalCpu={2}", feature, availableCpu, totalCpuUsed);

                if (availableCpu >= totalCpuUsed)
                {
                    _licensingService.LicenseHostsForFeature(feature, feature2Cpu);
                }
            }
        }

        /// <summary>
        /// Hosts that also have a host connection of their own keep their licenses; only hosts
        /// known solely through this VirtualCenter lose every feature.
        /// </summary>
        private void UnlicenseVcHosts(VcConnectionDTO connectionDTO)
        {
            var hosts = FindAllHostsInVc(connectionDTO.Host);

            foreach (HostSystemNodeDTO host in hosts)
            {
                // if the host has no host connection of its own -> unlicense.
                if (_connectionService.SearchForHostCredentialsByHostName(host.Name) == null)
                {
                    _licensingService.UnlicenseHostForAllFeatures(host.Name, host.ConnectionName);
                }
            }
        }

        #region [Event handlers]

        /// <summary>
        /// A vCenter/ESX event on a managed object: merges it into the inventory cache and tells the clients.
        /// </summary>
        private void OnManagedObjectEvent(object sender, ManagedObjectMonitorEventArgs e)
        {
            // Looks up the cached node before handling the event. For Add it is replaced by the
            // newly merged node; for Remove the node is announced after it is detached; for Moved
            // the node found before the move is announced.
            InventoryNodeDTO dto = InventoryCache.Get().FindNodeInAllInventory(e.VirtualizationObjectRefID);
            switch (e.NotificationType)
            {
                case NotificationTypes.Add:
                    dto = InventoryNodeAddedEvent(e);
                    if (dto != null) _clientManager.OnInventoryNodeAdded(dto);
                    break;
                case NotificationTypes.Remove:
                    InventoryNodeRemovedEvent(dto);
                    if (dto != null) _clientManager.OnInventoryNodeRemoved(dto);
                    break;
                case NotificationTypes.Moved:
                    InventoryNodeMovedEvent(e);
                    if (dto != null) _clientManager.OnInventoryNodeMoved(dto);
                    break;
                default:
                    // Any other notification is a maintenance change, a VM reconfiguration or,
                    // failing both, treated as a rename; a change notice follows whenever a cached
                    // node was found.
                    if (e is EnteredMaintenanceModeEventArgs || e is ExitMaintenanceModeEventArgs)
                        HostMaintenanceModeChangedEvent(dto as HostSystemNodeDTO, e is EnteredMaintenanceModeEventArgs);
                    else if (e is VmReconfiguredEventArgs)
                        VmReconfiguredEvent(dto as VirtualMachineNodeDTO, (VmReconfiguredEventArgs)e);
                    else
                        InventoryNodeRenamedEvent(dto);
                    if (dto != null) _clientManager.OnInventoryNodeChanged(dto);
                    break;
            }
        }


        /// <summary>
        /// Loads the new connection on its own background thread so the raiser of the event is not
        /// blocked; non-physical connections load with licensing on, so a new VirtualCenter's hosts
        /// are licensed.
        /// </summary>
        public void ConnectionManager_ConnectionAdded(object sender, ConnectionDTOEventArgs e)
        {
            ThreadStart ts;

            if (e.ConnectionType == ConnectionTypes.PhysicalMachine)
            {
                ts = delegate { LoadPhysicalConnectionInventoryAsync(e.ConnectionDTO, null); };
            }
            else
            {
                ts = delegate { LoadConnectionInventoryAsync(e.ConnectionDTO, null, true); };
            }

            Thread t = new Thread(ts) { Name = "ConnectionManager_ConnectionAdded", IsBackground = true };
            t.Start();
        }

        public void ConnectionManager_ConnectionRemoved(object sender, ConnectionDTOEventArgs e)
        {
            // Removal unlicenses the hosts of a VirtualCenter connection, unlike the removal
            // inside an edit.
            ThreadStart ts = delegate { RemoveConnectionInventory(e.ConnectionDTO, true); };

            Thread t = new Thread(ts) { Name = "ConnectionManager_ConnectionRemoved", IsBackground = true };
            t.Start();
        }

        public void ConnectionManager_ConnectionEdited(object sender, ConnectionDTOEventArgs e)
        {
            // The connection travels as the thread start argument to UpdateConnectionInventory.
            Thread t = new Thread(UpdateConnectionInventory) { Name = "ConnectionManager_ConnectionEdited", IsBackground = true };
            t.Start(e.ConnectionDTO);
        }

        #endregion

        /// <summary>
        /// Finds the connection by ID and matches it against every cached host by name or address;
        /// returns null when the ID is unknown.
        /// </summary>
        public HostSystemNodeDTO GetHostSystemNodeByHostConnectionId(Guid hostConnectionId)
        {
            WebServiceConnectionDTO connectionInfo = ConnectionCache.Get().GetConnectionById(hostConnectionId);

            if (connectionInfo == null)
            {
                return null;
            }

            List<HostSystemNodeDTO> existingHosts = InventoryCache.Get().FindAllInventoryNodesByType<HostSystemNodeDTO>();

            return MatchHostSystemWithCredentials(connectionInfo, existingHosts);
        }

        /// <summary>
        /// Queries the server directly through a new VirtualMachineVao, bypassing the cache;
        /// returns null when no VM has the UUID.
        /// </summary>
        public IVirtualMachineConfig GetVirtualMachineConfiguration(string uuid, WebServiceConnectionDTO webServiceConnectionDTO)
        {
            VirtualMachineVao vao = new VirtualMachineVao(webServiceConnectionDTO);
            VirtualMachineNodeDTO vm = vao.GetVirtualMachineByUUID(uuid);

            if (vm != null)
            {
                return vm.VMConfiguration;
            }

            return null;
        }

        /// <summary>
        /// Live lookup through the virtual machine manager of the host node's connection.
        /// </summary>
        public VirtualMachineNodeDTO GetVirtualMachineByUUID(InventoryNodeDTO hostNode, string vmUUID)
        {
            WebServiceConnectionDTO connectionInfo = ConnectionCache.Get().FindByConnectionName(hostNode.ConnectionName);

            return VirtualizationAccess.VirtualMachineManager(connectionInfo).GetVirtualMachineByUUID(vmUUID);
        }

        /// <summary>
        /// Return the first VirtualMachine in the inventory cache matching this UUID
        /// </summary>
        public VirtualMachineNodeDTO GetVirtualMachineByUuid(string vmUuid)
        {
            // List.Find returns the first cached VM in cache order whose UUID matches, or null
            // when none does.
            List<VirtualMachineNodeDTO> virtualMachines = InventoryCache.Get().FindAllInventoryNodesByType<VirtualMachineNodeDTO>();

            VirtualMachineNodeDTO virtualMachine = virtualMachines.Find(vm => vm.UUID == vmUuid);

            return virtualMachine;
        }

        /// <summary>
        /// Return the Virtual Machine in the inventory from cache given its uuid and parent host system name
        /// </summary>
        public VirtualMachineNodeDTO GetVirtualMachineByUuid(string vmUuid, string hostName)
        {
            // An empty or null host name falls back to the UUID-only search; otherwise the VM must
            // also have a parent host with exactly that name.
            if (string.IsNullOrEmpty(hostName))
            {
                return GetVirtualMachineByUuid(vmUuid);
            }

            List<VirtualMachineNodeDTO> virtualMachines = InventoryCache.Get().FindAllInventoryNodesByType<VirtualMachineNodeDTO>();

            VirtualMachineNodeDTO virtualMachine = virtualMachines.Find(vm => vm.UUID == vmUuid && vm.ParentHostSystemNodeDTO != null && vm.ParentHostSystemNodeDTO.Name == hostName);

            return virtualMachine;
        }

        public VirtualMachineNodeDTO GetLocalVirtualMachine()
        {
            // Returns null unless the local machine is a VMware virtual machine; otherwise the
            // local WMI UUID is converted and looked up in the cache.
            if (!EnvironmentHelper.IsLocalMachineVmwareVirtualMachine())
            {
                return null;
            }

            Guid vmUuid = EnvironmentHelper.WmiUuid.ConvertToAddmFormat();

            return GetVirtualMachineByUuid(vmUuid.ToString());
        }

        /// <summary>
        /// Get Thin disk dictionary from connection id and savepoint
        /// </summary>
        public Dictionary<string, bool> GetThinDiskDictionary(SavePointDTO savePointDto)
        {
            // Only virtual save points produce entries, so any other save point gives an empty
            // dictionary. The VM config must be a VMwareConfig40, or the cast throws.
            VirtualSavePointDTO vsp = savePointDto as VirtualSavePointDTO;
            Dictionary<string, bool> thinDiskDict = new Dictionary<string, bool>();

            if (vsp != null)
            {
                foreach (VirtualMachineDisk vmDisk in vsp.VirtualMachineConfig.GetDisks())
                {
                    foreach (VirtualDevice vmDevice in ((VMwareConfig40)vsp.VirtualMachineConfig).VMConfig.hardware.device)
                    {
                        // Each disk's stub file name is matched against the file name of every
                        // flat version 2 disk backing, and the matching backing's thin-provisioned
                        // flag is stored under that name.
                        if (vmDevice.backing is VirtualDiskFlatVer2BackingInfo &&
                            ((VirtualDiskFlatVer2BackingInfo)(vmDevice.backing)).fileName == vmDisk.StubFileName)
                        {
                            thinDiskDict.Add(vmDisk.StubFileName, ((VirtualDiskFlatVer2BackingInfo)(vmDevice.backing)).thinProvisioned);
                        }
                    }
                }

            }

            return thinDiskDict;
        }

        /// <summary>
        /// The connection must be a HostConnectionDTO, or the cast throws. With the cache turned
        /// on, a matched cached host is returned as a one-item list; otherwise socket data is read
        /// live from the host.
        /// </summary>
        private List<HostSystemNodeDTO> GetConnectionCpuInfo(WebServiceConnectionDTO connectioninfo, bool useInventoryCache)
        {
            if (useInventoryCache)
            {
                SerializableDictionary<HostConnectionDTO, HostSystemNodeDTO> hostConnChassis = GetHostSystemByCredentials(new[] { (HostConnectionDTO)connectioninfo });
                List<HostSystemNodeDTO> hosts = hostConnChassis.Values.ToList();
                if (hosts.Count != 0 && hosts[0] != null)
                {
                    return hosts;
                }
            }

            //read chassis number direct from host (ie. not using cached info).
            return VirtualizationAccess.HostManager(connectioninfo).GetAllHostSystemProperties();
        }


        /// <summary>
        /// Reads the host's sockets live, throws when no host data comes back, and licenses the
        /// connection's host for every available feature with the first host's socket count.
        /// </summary>
        private void AddHostLicense(HostConnectionDTO hostConnection)
        {
            List<HostSystemNodeDTO> hosts = GetConnectionCpuInfo(hostConnection, false);

            if (hosts.Count == 0)
            {
                throw new IndexOutOfRangeException(string.Format("Unable to retrieve the cpu socket information for host {0}.", hostConnection.Host));
            }

            List<FeatureTypes> features = _licensingService.AvailableFeatures;

            int cpuUsed = hosts[0].NumCPUPackages;

            var host = new System.Collections.Generic.KeyValuePair<string, int>(hostConnection.Host, cpuUsed);

            foreach (FeatureTypes feature in features)
            {
                _licensingService.LicenseHostsForFeature(feature, host);
            }
        }

        /// <summary>
        /// PhysicalBackup counts one unit per machine, and every other feature counts the host's
        /// CPU sockets. Names not found in the cache are skipped with a warning, and the licensing
        /// service's result is returned.
        /// </summary>
        public int LicenseHosts(FeatureTypes feature, List<string> hostsToLicense)
        {
            var hosts = new List<KeyValuePair<string, int>>();

            foreach (string hostname in hostsToLicense)
            {
                if (feature == FeatureTypes.PhysicalBackup)
                {
                    PhysicalMachineInventoryNodeDTO physicalMachineInventoryNodeDto = InventoryCache.Get().TryGetPhysicalMachineNodeByName(hostname);
                    if (physicalMachineInventoryNodeDto == null)
                    {
                        Logger.Get().WriteWarning("Unable to retrieve the number of machine count for physical machine {0}. The machine cannot be licensed.", hostname);
                    }
                    else
                    {
                        hosts.Add(new KeyValuePair<string, int>(hostname, 1));
                    }                    
                }
                else
                {
                    HostSystemNodeDTO hostSystemDto = InventoryCache.Get().TryGetHostSystemNodeByName(hostname);
                    if (hostSystemDto == null)
                    {
                        Logger.Get().WriteWarning("Unable to retrieve the number of cpu sockets for host {0}. Host cannot be licensed.", hostname);
                    }
                    else
                    {
                        hosts.Add(new KeyValuePair<string, int>(hostname, hostSystemDto.NumCPUPackages));
                    }
                }
            }

            return _licensingService.LicenseHostsForFeature(feature, hosts.ToArray());
        }
        #region nested classes
        /// <summary>
        /// A serializable snapshot of an IHostSystem. The constructor copies each property, list
        /// properties included by reference, so the lists are shared with the source;
        /// GetAllHostSystemsOnlyWithLatestDataStores then replaces Datastores with a live result.
        /// </summary>
        [Serializable]
        private class HostLightWeight : IHostSystem
        {
            public HostLightWeight(IHostSystem h)
            {
                Datastores = h.Datastores;
                Networks = h.Networks;
                DomainName = h.DomainName;
                InMaintenanceMode = h.InMaintenanceMode;
                Version = h.Version;
                ProductLineId = h.ProductLineId;
                FirewallRules = h.FirewallRules;
                ServiceConsoleNicIPs = h.ServiceConsoleNicIPs;
                ConnectionState = h.ConnectionState;
                NumCPUCores = h.NumCPUCores;
                NumCPUPackages = h.NumCPUPackages;
                DnsConfigHostName = h.DnsConfigHostName;
                LocalConnectionState = h.LocalConnectionState;
                VirtualMachineVirtualizationObjectRefIDs = h.VirtualMachineVirtualizationObjectRefIDs;
                ConnectionName = h.ConnectionName;
                Name = h.Name;
                VirtualizationObjectRefID = h.VirtualizationObjectRefID;
            }
            //lightweight and therefore only contains a datastore and network lists
            public List<DatastoreDTO> Datastores { get; set; }

            public List<NetworkDTO> Networks { get; set; }
            
            //other properties original 
            public string DomainName { get; set; }

            public bool InMaintenanceMode { get; set; }

            public string Version { get; set; }

            public string ProductLineId { get; set; }

            public List<HostFirewallRulesetDTO> FirewallRules { get; private set; }

            public List<IPAddress> ServiceConsoleNicIPs { get; private set; }

            public HostConnectionStateTypes ConnectionState { get; set; }

            public int NumCPUCores { get; set; }

            public int NumCPUPackages { get; set; }

            public string DnsConfigHostName { get; set; }

            public ClientConnectionState LocalConnectionState { get; set; }

            public List<string> VirtualMachineVirtualizationObjectRefIDs { get; set; }

            public string ConnectionName { get; private set; }

            public string Name { get; set; }

            public string VirtualizationObjectRefID { get; set; }
        }
        #endregion
    }

}
