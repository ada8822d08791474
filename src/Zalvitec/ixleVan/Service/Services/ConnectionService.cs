/*
 * Manages the saved connections to virtual centers, hosts and physical machines: it validates new
 * or edited connections step by step, saves them to a repository and to the shared in-process
 * connection cache, applies licensing, and tells listeners what changed. SaveAsync and
 * ValidateAsync are the entry points, and both report progress through the client manager as
 * Running, Message, Completed or Failed results tagged with the request ID. Initialize must run
 * first, because it sets the repository manager that Remove, GetConnection and the save path use,
 * and it loads the stored connections into the cache. Lookups by name read the static
 * ConnectionCache and InventoryCache singletons, so every instance sees the same data. Validation
 * failures are reported as Failed results rather than thrown, apart from the argument-type checks.
 */
namespace Zalvitec.ixleVan.Service.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Security.Cryptography.X509Certificates;
    using System.Web.Services.Protocols;
    using Microsoft.Practices.EnterpriseLibrary.Caching.Expirations;
    using Zalvitec.Common;
    using Zalvitec.Common.DTO.Authorization;
    using Zalvitec.Common.DTO.Authorization.Vmware;
    using Zalvitec.Interfaces;
    using Zalvitec.Licensing;
    using Zalvitec.Shell;
    using Zalvitec.Shell.Interfaces;
    using Zalvitec.Shell.SSH;
    using Zalvitec.Vmware;
    using Zalvitec.Vmware.Exceptions;
    using Zalvitec.Vmware.Vim;
    using Zalvitec.ixleVan.Domain.Connection;
    using Zalvitec.ixleVan.Domain.Inventory;
    using Zalvitec.ixleVan.Domain.VirtualMachines;
    using Zalvitec.ixleVan.Facade.Arguments;
    using Zalvitec.ixleVan.Facade.Connection;
    using Zalvitec.ixleVan.Facade.DTO;
    using Zalvitec.ixleVan.Facade.Enumerations;
    using Zalvitec.ixleVan.Facade.Interfaces;
    using Zalvitec.ixleVan.Facade.Interfaces.Providers;
    using Zalvitec.ixleVan.Facade.Interfaces.Services;
    using Zalvitec.ixleVan.Localization.Properties;
    using Zalvitec.ixleVan.VirtualizationService;

    /// <summary>
    /// Serves as connection service, connection provider and lifecycle service at once; _connectMgr
    /// stays null until Initialize or InitializeRepository has run.
    /// </summary>
    internal class ConnectionService : IConnectionService, IConnectionProvider, IService
    {
        #region Nested Types

        /// <summary>
        /// Pairs the duplicate flag with the message to show; the message is string.Empty when no
        /// duplicate was found.
        /// </summary>
        private class DuplicateConnectionCheckResult
        {
            public string ErrorMessage { get; private set; }
            public bool IsDuplicate { get; private set; }

            public DuplicateConnectionCheckResult(bool isDuplicate, string errorMessage)
            {
                this.ErrorMessage = errorMessage;
                this.IsDuplicate = isDuplicate;
            }
        }

        /// <summary>
        /// Supplies the repository manager to InitializeRepository; InitializeDefaultRepository
        /// passes DbRepository, so the loaded manager comes from the connection factory.
        /// </summary>
        public delegate IConnectionInfoRepositoryManager InitializeRepositoryDelegate();

        #endregion

        private bool _isDisposed;
        /// <summary>
        /// Assigned only in InitializeRepository, not in the constructor; Remove, GetConnection,
        /// SaveNewConnection and SaveUpdatedConnection dereference it.
        /// </summary>
        private IConnectionInfoRepositoryManager _connectMgr;
        private readonly IClientManager _clientManager;
        private readonly ILicensingService _licensingService;
        private readonly IConnectionFactory _connectionFactory;
        private readonly IPhysicalDataService _physicalDataService;
        /// <summary>
        /// Handed to the resolver and HostManager calls during host validation and returned by
        /// GetAdapterFactory.
        /// </summary>
        public readonly IAdapterFactory _adapterFactory;

        public ConnectionService(IClientManager clientManager, ILicensingService licensingService, IConnectionFactory connectionFactory, IAdapterFactory adapterFactory, IPhysicalDataService physicalDataService)
        {
            _clientManager = clientManager;
            _licensingService = licensingService;
            _connectionFactory = connectionFactory;
            _adapterFactory = adapterFactory;
            _physicalDataService = physicalDataService;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(true);
        }

        /// <summary>
        /// Only records that the instance was disposed; no resource is released here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            _isDisposed = true;
        }

        #region Events

        /// <summary>
        /// Static, so subscribers are shared by all instances and stay attached independent of any
        /// instance; the raise helpers pass a null sender.
        /// </summary>
        static internal event EventHandler<ConnectionDTOEventArgs> ConnectionAdded;

        static internal event EventHandler<ConnectionDTOEventArgs> ConnectionRemoved;

        static internal event EventHandler<ConnectionDTOEventArgs> ConnectionEdited;

        #endregion

        /// <summary>
        /// An edit is not checked for duplicates, so saving changes to an existing connection is
        /// not blocked by its own stored record.
        /// </summary>
        public void SaveAsync(ConnectionDTOEventArgs e)
        {
            if (e.NotificationType == NotificationTypes.Add)
            {
                DuplicateConnectionCheckResult checkResult = CheckDuplicateConnection(e.ConnectionDTO);
                if (checkResult.IsDuplicate)
                {
                    this.OnEndAddAsync(e.ConnectionDTO, new AsyncResultArgs(e.ID, AsyncResultArgs.ResultStates.Failed, AsyncResultArgs.OperationType.Save, checkResult.ErrorMessage));
                    return;
                }
            }

            // SaveConnection has already sent the Failed result when it returns false, so this
            // path only stops before the Completed message.
            if (!SaveConnection(e))
            {
                return;
            }

            this.OnEndAddAsync(e.ConnectionDTO, new AsyncResultArgs(e.ID, AsyncResultArgs.ResultStates.Completed, AsyncResultArgs.OperationType.Save, ixleVanCommonStrings.ConnectionSaved));
        }

        /// <summary>
        /// With both flags false, host validation neither resolves the shell account nor enables
        /// firewall rulesets, though it still requires those ports to be open.
        /// </summary>
        public void ValidateAsync(ConnectionDTOEventArgs e)
        {
            this.ValidateAsync(e, false, false);
        }

        /// <summary>
        /// Runs the duplicate gate for adds, then the validator for the declared connection type;
        /// each validator sends its own Failed result and returns false, so a Completed result goes
        /// out only when every step passed.
        /// </summary>
        public void ValidateAsync(ConnectionDTOEventArgs e, bool resolveShellAccount, bool openPorts)
        {
            if (e.NotificationType == NotificationTypes.Add)
            {
                DuplicateConnectionCheckResult checkResult = CheckDuplicateConnection(e.ConnectionDTO);
                if (checkResult.IsDuplicate)
                {
                    this.OnEndAddAsync(e.ConnectionDTO, new AsyncResultArgs(e.ID, AsyncResultArgs.ResultStates.Failed, AsyncResultArgs.OperationType.Validation, checkResult.ErrorMessage));
                    return;
                }
            }

            // Dispatch uses the type stated in the arguments, not the DTO's runtime type; a
            // mismatch makes ValidateHost or ValidatePhysicalMachine throw ArgumentException,
            // which nothing here catches. A type with no case goes straight to Completed.
            switch (e.ConnectionType)
            {
                case ConnectionTypes.VirtualCenter:
                    if (!this.ValidateVc(e))
                    {
                        return;
                    }
                    break;
                case ConnectionTypes.Host:
                    if (!this.ValidateHost(e, resolveShellAccount, openPorts))
                    {
                        return;
                    }
                    break;
                case ConnectionTypes.Physical:
                    if (!this.ValidatePhysicalMachine(e))
                    {
                        return;
                    }
                    break;
            }

            this.OnEndAddAsync(e.ConnectionDTO, new AsyncResultArgs(e.ID, AsyncResultArgs.ResultStates.Completed, AsyncResultArgs.OperationType.Validation, ixleVanCommonStrings.ValidationComplete));
        }

        /// <summary>
        /// Clears the cache entry by host name first, then removes the record from the repository
        /// and raises ConnectionRemoved; an unrecognised DTO type throws before the repository or
        /// listeners are touched.
        /// </summary>
        public void Remove(ConnectionDTOEventArgs args)
        {
            var connection = args.ConnectionDTO;

            if (connection is VcConnectionDTO)
            {
                ConnectionCache.Get().RemoveVCConnection(connection.Host);
            }
            else if (connection is HostConnectionDTO)
            {
                ConnectionCache.Get().RemoveHostConnection(connection.Host);

                var hostArgs = args as HostConnectionDTOEventArgs;
                // A host is unlicensed only when the caller passed HostConnectionDTOEventArgs with
                // UnlicenseHost set; plain ConnectionDTOEventArgs keeps the license.
                if (hostArgs != null && hostArgs.UnlicenseHost)
                {
                    _licensingService.UnlicenseHostForAllFeatures(connection.Host, null);
                }
            }
            else if (connection is PhysicalMachineConnectionDTO)
            {
                ConnectionCache.Get().RemovePhysicalMachineConnection(connection.Host);
                // Physical machines are unlicensed on every removal; uninstalling the agent is
                // optional.
                _licensingService.UnlicenseHostForAllFeatures(connection.Host, null);
                var physicalArgs = args as PhysicalConnectionDTOEventArgs;
                if (physicalArgs != null && physicalArgs.UninstallAgent)
                {
                    _physicalDataService.UninstallAgent(connection);
                }
            }
            else
            {
                throw new ArgumentException("Invalid connection type.");
            }

            _connectMgr.Remove(connection);
            OnConnectionRemoved(connection);
        }

        public WebServiceConnectionDTO[] GetAllVirtualConnections()
        {
            return ConnectionCache.Get().GetAllVirtualConnections();
        }

        public WebServiceConnectionDTO[] GetVirtualCenterConnections()
        {
            return ConnectionCache.Get().GetVCConnections();
        }

        public WebServiceConnectionDTO[] GetHostConnections()
        {
            return ConnectionCache.Get().GetHostConnections();
        }

        public WebServiceConnectionDTO[] GetPhysicalConnections()
        {
            return ConnectionCache.Get().GetPhysicalMachineConnections();
        }

        /// <summary>
        /// Returns the same cache call as GetPhysicalConnections.
        /// </summary>
        public WebServiceConnectionDTO[] GetPhysicalMachineConnections()
        {
            return ConnectionCache.Get().GetPhysicalMachineConnections();
        }

        public WebServiceConnectionDTO GetConnection(Guid connectionId)
        {
            // Reads the repository manager, not the cache; the result is null when no record has
            // that ID or when the record is not a WebServiceConnectionDTO.
            return _connectMgr.SearchForConnectionById(connectionId) as WebServiceConnectionDTO;
        }

        /// <summary>
        /// Uses the same ID lookup as GetConnection and does not check that the record is a virtual
        /// center connection.
        /// </summary>
        public WebServiceConnectionDTO GetVirtualCenterConnection(Guid connectionId)
        {
            return _connectMgr.SearchForConnectionById(connectionId) as WebServiceConnectionDTO;
        }

        /// <summary>
        /// Uses the same ID lookup as GetConnection and does not check that the record is a host
        /// connection.
        /// </summary>
        public WebServiceConnectionDTO GetHostConnection(Guid connectionId)
        {
            return _connectMgr.SearchForConnectionById(connectionId) as WebServiceConnectionDTO;
        }

        /// <summary>
        /// Tries a virtual center connection name, then a host connection name, then the virtual
        /// center that the inventory says manages this host. For example, for a host with no
        /// connection of its own that sits under a virtual center connection named "vc1", the first
        /// two lookups return null, FindVcForHost yields a node whose ConnectionName is "vc1", and
        /// that virtual center's credentials are returned.
        /// </summary>
        public WebServiceConnectionDTO SearchForCredentials(string s)
        {
            WebServiceConnectionDTO dto = this.SearchForVcCredentials(s);

            if (dto == null)
            {
                dto = this.SearchForHostCredentials(s);
            }

            if (dto == null)
            {
                VirtualCenterRootNodeDTO vcNode = InventoryCache.Get().FindVcForHost(s);
                if (vcNode != null)
                {
                    dto = this.SearchForVcCredentials(vcNode.ConnectionName);
                }
            }

            return dto;
        }

        public VcConnectionDTO SearchForVcCredentials(string s)
        {
            return ConnectionCache.Get().FindVCByConnectionName(s);
        }

        public HostConnectionDTO SearchForHostCredentials(string s)
        {
            return ConnectionCache.Get().FindHostByConnectionName(s);
        }

        public PhysicalMachineConnectionDTO SearchForPhysicalCredentials(string s)
        {
            return ConnectionCache.Get().FindPhysicalMachineByConnectionName(s);
        }

        /// <summary>
        /// Searches for the host credentials by host name.
        /// </summary>
        /// <param name="hostName">Name of the host.</param>
        /// <returns>Host Connection DTO.</returns>
        public HostConnectionDTO SearchForHostCredentialsByHostName(string hostName)
        {
            return ConnectionCache.Get().FindHostConnectionByHostName(hostName);
        }

        public IAdapterFactory GetAdapterFactory()
        {
            return _adapterFactory;
        }

        /// <summary>
        /// Licenses hosts by their CPU socket count and physical machines as a single unit; virtual
        /// center connections fall through both branches and get no license call.
        /// </summary>
        private void AddLicense(WebServiceConnectionDTO connection)
        {
            if (connection is HostConnectionDTO)
            {
                var hostConnection = connection as HostConnectionDTO;
                HostSystemNodeDTO hostNode = InventoryCache.Get().TryGetHostSystemNodeByName(hostConnection.Host);
                if (hostNode == null)
                {
                    // When the inventory does not know the host yet, its properties are queried
                    // directly and the first returned entry is used.
                    hostNode = VirtualizationAccess.HostManager(hostConnection).GetAllHostSystemProperties()[0];
                }
                int sockets = hostNode.NumCPUPackages;
                // The license key is the host's Unicode name paired with its socket count; a host
                // with 2 CPU packages yields (name, 2).
                var keyValue = new KeyValuePair<string, int>(hostConnection.UnicodeHost(), sockets);
                
                _licensingService.LicenseHostForAvailableFeatures(keyValue);
            }
            else if (connection is PhysicalMachineConnectionDTO)
            {
                var physical = connection as PhysicalMachineConnectionDTO;
                var server = connection.Host;

                if (server != null && physical != null)
                {
                    PhysicalMachineInventoryNodeDTO node = InventoryCache.Get().TryGetPhysicalMachineNodeByName(server);
                    
                    var host = physical.UnicodeHost();
                    if (host != null)
                    {
                        // Each physical machine counts as 1 toward its license.
                        var keyValue = new KeyValuePair<string, int>(host, 1);
                        
                        _licensingService.LicensePhysicalMachineForAvailableFeatures(keyValue);
                    }
                }
            }
        }

        /// <summary>
        /// Physical machines are compared only with other physical connections; every other type is
        /// compared with both virtual center and host connections.
        /// </summary>
        private DuplicateConnectionCheckResult CheckDuplicateConnection(WebServiceConnectionDTO connection)
        {
            if (connection is PhysicalMachineConnectionDTO)
            {
                return CheckDuplicatePhysicalConnection(connection);
            }


            return CheckDuplicateVmwareConnection(connection);
        }

        private DuplicateConnectionCheckResult CheckDuplicatePhysicalConnection(WebServiceConnectionDTO connection)
        {
            // The host is trimmed before the lookup, so " srv1 " is compared as "srv1".
            var hostedConnToCheck = SearchForPhysicalCredentials(connection.Host.Trim());
            if (hostedConnToCheck != null)
            {
                return new DuplicateConnectionCheckResult(true, ixleVanCommonStrings.PhysicalConnectionAlreadyExists);
            }

            return new DuplicateConnectionCheckResult(false, string.Empty);
        }

        private DuplicateConnectionCheckResult CheckDuplicateVmwareConnection(WebServiceConnectionDTO connToCheck)
        {
            // The cast gives both operands of ?? the common base type; the virtual center lookup
            // wins when both kinds exist for the same name.
            WebServiceConnectionDTO dto = (WebServiceConnectionDTO)this.SearchForVcCredentials(connToCheck.Host.Trim()) ?? this.SearchForHostCredentials(connToCheck.Host.Trim());
            if (dto != null)
            {
                string errorMessage = ixleVanCommonStrings.ConnectionAlreadyExists;
                // Chooses the message from the kinds involved: adding a virtual center over an
                // existing host gives CannotAddHostAsVC with the name, a virtual center over a
                // virtual center gives VCConnectionAlreadyExists, a host over either gives
                // HostConnectionAlreadyExists, and any other type keeps the generic message.
                if (connToCheck is VcConnectionDTO)
                {
                    if (dto is HostConnectionDTO)
                    {
                        errorMessage = String.Format(ixleVanCommonStrings.CannotAddHostAsVC, connToCheck.Host);
                    }
                    else
                    {
                        errorMessage = ixleVanCommonStrings.VCConnectionAlreadyExists;
                    }
                }
                else if (connToCheck is HostConnectionDTO)
                {
                    errorMessage = ixleVanCommonStrings.HostConnectionAlreadyExists;
                }
                return new DuplicateConnectionCheckResult(true, errorMessage);
            }

            return new DuplicateConnectionCheckResult(false, string.Empty);
        }

        /// <summary>
        /// Looks for stored records at the same address through a newly created DB repository
        /// manager, then either appends a new record or updates the first record with the same
        /// runtime type. Afterwards ConnectionAdded is raised for new or revived records and
        /// ConnectionEdited otherwise, always with the incoming DTO rather than the stored one.
        /// </summary>
        private void Save(WebServiceConnectionDTO connection)
        {
            IConnectionInfoRepositoryManager manager = this.DbRepository();
            ConnectionDTO[] dtoArray = manager.SearchForConnectionByAddress(connection.Host);
            bool connectionAdded = false;
            // A null or empty result means nothing is stored at this address, so the connection is
            // added as new.
            if ((dtoArray == null) || (dtoArray.Length == 0))
            {
                this.SaveNewConnection(connection);
                connectionAdded = true;
            }
            else
            {
                bool matchFound = false;
                foreach (ConnectionDTO dto in dtoArray)
                {
                    if (AreSameType(connection, dto))
                    {
                        // Must be read before SaveUpdatedConnection clears IsDeleted; a revived
                        // record is announced as added, not edited. For example, re-adding a
                        // removed host at the same address takes this branch and raises
                        // ConnectionAdded.
                        if (dto.IsDeleted)
                        {
                            connectionAdded = true;
                        }

                        // The update path carries over only credentials, so for physical machines
                        // the agent install directory and host name are copied onto the stored
                        // record here.
                        if (connection is PhysicalMachineConnectionDTO)
                        {
                            ((PhysicalMachineConnectionDTO)dto).AgentInstallDir = ((PhysicalMachineConnectionDTO)connection).AgentInstallDir;
                            ((PhysicalMachineConnectionDTO)dto).Host = ((PhysicalMachineConnectionDTO)connection).Host;
                        }

                        // Updates the stored record, not the incoming DTO; other fields changed on
                        // the incoming connection are not applied.
                        this.SaveUpdatedConnection(dto as WebServiceConnectionDTO, connection.Credentials);
                        matchFound = true;
                        break;
                    }
                }

                // Records exist at this address but none has the same type, for example a host
                // record when a physical machine is being saved, so a separate new record is
                // appended.
                if (!matchFound)
                {
                    this.SaveNewConnection(connection);
                    connectionAdded = true;
                }
            }

            if (connectionAdded)
            {
                this.OnConnectionAdded(connection);
            }
            else
            {
                OnConnectionEdited(connection);
            }
        }

        /// <summary>
        /// Requires the exact same runtime type, so a derived DTO does not match its base type; a
        /// null on either side gives false.
        /// </summary>
        private static bool AreSameType(WebServiceConnectionDTO connection, ConnectionDTO oldConnection)
        {
            return connection != null && oldConnection != null && ReferenceEquals(oldConnection.GetType(), connection.GetType());
        }

        /// <summary>
        /// Repository first, then cache, then license; if a later step throws, the earlier ones
        /// stay in effect and SaveConnection reports the failure.
        /// </summary>
        private void SaveNewConnection(WebServiceConnectionDTO connection)
        {
            _connectMgr.Append(connection);

            ConnectionCache.Get().AddConnection(connection);
            AddLicense(connection);
        }

        /// <summary>
        /// Revives a deleted record, replaces its credentials, writes it back through the same
        /// Append call used for new records, and refreshes cache and license.
        /// </summary>
        private void SaveUpdatedConnection(WebServiceConnectionDTO oldConnection, IEnumerable<CredentialsDTO> credentials)
        {
            bool wasDeleted = oldConnection.IsDeleted;
            if (wasDeleted)
            {
                oldConnection.IsDeleted = false;
                // Both the flag and MarkToBeUnDeleted are set; the flag alone is cleared before
                // Append writes the record.
                oldConnection.MarkToBeUnDeleted();
            }

            // Copies the credentials into a new array, so the DTO does not hold the caller's
            // sequence; a null sequence makes the List constructor throw ArgumentNullException.
            List<CredentialsDTO> updatedCredentials = new List<CredentialsDTO>(credentials);
            oldConnection.UpdateCredentials(updatedCredentials.ToArray());


            _connectMgr.Append(oldConnection);

            // A record that was deleted is added to the cache again, while a live one is updated
            // in place.
            if (wasDeleted)
            {
                ConnectionCache.Get().AddConnection(oldConnection);
            }
            else
            {
                ConnectionCache.Get().UpdateConnection(oldConnection);
            }

            AddLicense(oldConnection);
        }

        /// <summary>
        /// Replaces the repository manager and copies every stored connection into the cache
        /// without clearing the cache first; Reset clears it. A null bulk result leaves the cache
        /// unchanged.
        /// </summary>
        internal void InitializeRepository(InitializeRepositoryDelegate del)
        {
            _connectMgr = del.Invoke();

            ConnectionDTO[] currentConnections = _connectMgr.ReadBulk();
            if (currentConnections != null)
            {
                foreach (ConnectionDTO current in currentConnections)
                {
                    // A stored record that is not a WebServiceConnectionDTO makes this cast throw
                    // InvalidCastException and stops the load at that record.
                    var connection = (WebServiceConnectionDTO)current;
                    ConnectionCache.Get().AddConnection(connection);
                }
            }
        }

        /// <summary>
        /// Creates a new manager on each call; Save and the physical-port check use it directly
        /// instead of _connectMgr.
        /// </summary>
        private IConnectionInfoRepositoryManager DbRepository()
        {
            return _connectionFactory.CreateDbRepositoryManager();
        }

        /// <summary>
        /// The static event fires before the client manager is told, and both get the same Add
        /// arguments.
        /// </summary>
        private void OnConnectionAdded(WebServiceConnectionDTO info)
        {
            ConnectionDTOEventArgs args = new ConnectionDTOEventArgs(NotificationTypes.Add, info);
            if (ConnectionAdded != null)
            {
                ConnectionAdded(null, args);
            }
            _clientManager.OnConnectionAdded(args);
        }

        private void OnConnectionRemoved(WebServiceConnectionDTO info)
        {
            ConnectionDTOEventArgs args = new ConnectionDTOEventArgs(NotificationTypes.Remove, info);
            if (ConnectionRemoved != null)
            {
                ConnectionRemoved(null,args);
            }
            
            _clientManager.OnConnectionRemoved(args);
        }

        private void OnConnectionEdited(WebServiceConnectionDTO info)
        {
            ConnectionDTOEventArgs args = new ConnectionDTOEventArgs(NotificationTypes.Edit, info);
            if (ConnectionEdited != null)
            {
                ConnectionEdited(null,args);
            }
            
            _clientManager.OnConnectionEdited(args);
        }

        /// <summary>
        /// Sends the final result of a save or validation to the client manager.
        /// </summary>
        private void OnEndAddAsync(ConnectionDTO dto, AsyncResultArgs result)
        {
            _clientManager.OnEndAddAsync(dto, result);
        }

        /// <summary>
        /// Sends an intermediate progress result; these go out as Running and Message pairs.
        /// </summary>
        private void OnSendMsgAddAsync(ConnectionDTO dto, AsyncResultArgs message)
        {
            _clientManager.OnSendMsgAddAsync(dto, message);
        }

        private void InitializeDefaultRepository()
        {
            this.InitializeRepository(DbRepository);
        }

        /// <summary>
        /// Sends Running, saves, then sends a Message result built on the Running arguments so the
        /// client can pair the two. Any exception becomes a Failed result carrying the exception
        /// and the Running arguments, and the method returns false instead of rethrowing.
        /// </summary>
        private bool SaveConnection(ConnectionDTOEventArgs e)
        {
            AsyncResultArgs args = new AsyncResultArgs(e.ID, AsyncResultArgs.ResultStates.Running, AsyncResultArgs.OperationType.Save, ixleVanCommonStrings.SavingConnection);

            try
            {
                OnSendMsgAddAsync(e.ConnectionDTO, args);

                this.Save(e.ConnectionDTO);

                OnSendMsgAddAsync(e.ConnectionDTO, new AsyncResultArgs(AsyncResultArgs.ResultStates.Message, AsyncResultArgs.OperationType.Save, ixleVanCommonStrings.SavingConnection, args));
                return true;
            }
            catch (Exception exp)
            {
                OnEndAddAsync(e.ConnectionDTO, new AsyncResultArgs(AsyncResultArgs.ResultStates.Failed, AsyncResultArgs.OperationType.Save, exp.Message, exp, args));
                return false;
            }
        }

        private bool ValidateVc(ConnectionDTOEventArgs e)
        {
            // A negative port or one above 65536 is replaced with 443 before anything connects.
            if ((e.ConnectionDTO.WebServiceCredentials.Port > 65536) || (e.ConnectionDTO.WebServiceCredentials.Port < 0))
            {
                // change to default port
                e.ConnectionDTO.WebServiceCredentials.Port = 443;
            }

            // DNS resolution runs only for a host name; an address that already matches the IP
            // pattern skips it.
            if (!HostString.IsIpMatch(e.ConnectionDTO.Host))
            {
                AsyncResultArgs args = new AsyncResultArgs(e.ID, AsyncResultArgs.ResultStates.Running, AsyncResultArgs.OperationType.Validation, ixleVanCommonStrings.ResolvingDNS);

                try
                {
                    OnSendMsgAddAsync(e.ConnectionDTO, args);

                    Resolvers.ResolveDns(e.ConnectionDTO);

                    OnSendMsgAddAsync(e.ConnectionDTO, new AsyncResultArgs(AsyncResultArgs.ResultStates.Message, AsyncResultArgs.OperationType.Validation, ixleVanCommonStrings.ResolvingDNS, args));
                }
                catch (Exception exception)
                {
                    // A resolution failure is wrapped in the IPValidatorError text and ends
                    // validation.
                    OnEndAddAsync(e.ConnectionDTO, new AsyncResultArgs(AsyncResultArgs.ResultStates.Failed, AsyncResultArgs.OperationType.Validation, String.Format(ixleVanCommonStrings.IPValidatorError, exception.Message), exception, args));
                    return false;
                }
            }

            AsyncResultArgs args2 = new AsyncResultArgs(e.ID, AsyncResultArgs.ResultStates.Running, AsyncResultArgs.OperationType.Validation, ixleVanCommonStrings.ResolvingAPI);
            try
            {
                OnSendMsgAddAsync(e.ConnectionDTO, args2);

                string api = Resolvers.ResolveApi(e.ConnectionDTO);
                // The lowercased API name is searched for "esx", so any casing such as "ESX" makes
                // the target a host, and it is rejected as a virtual center with the
                // CannotAddHostAsVC message.
                if (api.ToLower().Contains("esx"))
                {
                    var errorMessage = String.Format(ixleVanCommonStrings.CannotAddHostAsVC, e.ConnectionDTO.Host); 
                    OnEndAddAsync(e.ConnectionDTO, new AsyncResultArgs(e.ID, AsyncResultArgs.ResultStates.Failed, AsyncResultArgs.OperationType.Validation, errorMessage, new ArgumentException(errorMessage)));
                    return false;
                }
                OnSendMsgAddAsync(e.ConnectionDTO, new AsyncResultArgs(AsyncResultArgs.ResultStates.Message, AsyncResultArgs.OperationType.Validation, ixleVanCommonStrings.ResolvingAPI, args2));
            }
            catch (Exception exception)
            {
                // Find the base exception. 
                Exception baseException = exception;
                // Walks the InnerException chain to the innermost exception, whose message and
                // object are reported instead of the wrapper's.
                while (baseException.InnerException != null)
                {
                    baseException = baseException.InnerException;
                }

                OnEndAddAsync(e.ConnectionDTO, new AsyncResultArgs(AsyncResultArgs.ResultStates.Failed, AsyncResultArgs.OperationType.Validation, baseException.Message, baseException, args2));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks DNS, the API type, the optional shell account, the firewall rulesets and an SSH
        /// connection, in that order; each failure is turned into a Failed result by the catch
        /// blocks below.
        /// </summary>
        private bool ValidateHost(ConnectionDTOEventArgs e, bool resolveShellAccount, bool openPorts)
        {
            // The port is defaulted to 22 before the DTO type is checked, so it can change even
            // when the method then throws.
            if ((e.ConnectionDTO.WebServiceCredentials.Port > 65536) || (e.ConnectionDTO.WebServiceCredentials.Port < 0))
            {
                // change to default port
                e.ConnectionDTO.WebServiceCredentials.Port = 22;
            }

            var dto = e.ConnectionDTO as HostConnectionDTO;
            if (dto == null)
            {
                throw new ArgumentException("Must be a HostConnectionDTO", "e");
            }
            if (!HostString.IsIpMatch(e.ConnectionDTO.Host))
            {
                AsyncResultArgs args = new AsyncResultArgs(e.ID, AsyncResultArgs.ResultStates.Running, AsyncResultArgs.OperationType.Validation, ixleVanCommonStrings.ResolvingDNS);
                try
                {
                    OnSendMsgAddAsync(e.ConnectionDTO, args);

                    Resolvers.ResolveDns(e.ConnectionDTO);

                    OnSendMsgAddAsync(e.ConnectionDTO, new AsyncResultArgs(AsyncResultArgs.ResultStates.Message, AsyncResultArgs.OperationType.Validation, ixleVanCommonStrings.ResolvingDNS, args));
                }
                catch (Exception exception)
                {
                    OnEndAddAsync(e.ConnectionDTO, new AsyncResultArgs(AsyncResultArgs.ResultStates.Failed, AsyncResultArgs.OperationType.Validation, String.Format(ixleVanCommonStrings.IPValidatorError, exception.Message), exception, args));
                    return false;
                }
            }

            AsyncResultArgs args2;
            try
            {

                args2 = new AsyncResultArgs(e.ID, AsyncResultArgs.ResultStates.Running, AsyncResultArgs.OperationType.Validation, ixleVanCommonStrings.ResolvingAPI);
                OnSendMsgAddAsync(e.ConnectionDTO, args2);

                // The API query timeout comes from the VirtApiQueryRequestTimeout setting,
                // defaulting to 120000.
                string api = Resolvers.ResolveApi(dto, AppConfigHelper.GetValue("VirtApiQueryRequestTimeout", 120000));
                // When the lowercased name contains "esxi" or " 3i " (with its spaces), every
                // later step is skipped and the method returns true with no Message result for the
                // API step; only other names go on to the shell, firewall and SSH checks.
                if (!api.ToLower().Contains("esxi") && !api.ToLower().Contains(" 3i ")) //added 3i as vmware calls it ESX Server 3i
                {
                    OnSendMsgAddAsync(e.ConnectionDTO, new AsyncResultArgs(AsyncResultArgs.ResultStates.Message, AsyncResultArgs.OperationType.Validation, ixleVanCommonStrings.ResolvingAPI, args2));

                    if (resolveShellAccount)
                    {
                        //added/moved synchronous call to ResolveShellAccount if is a host and if validate button requests it
                        AsyncResultArgs args3 = new AsyncResultArgs(e.ID, AsyncResultArgs.ResultStates.Running, AsyncResultArgs.OperationType.Validation, ixleVanCommonStrings.ResolvingShell);
                        OnSendMsgAddAsync(e.ConnectionDTO, args3);

                        Resolvers.ResolveShellAccount(_adapterFactory, dto);

                        OnSendMsgAddAsync(e.ConnectionDTO, new AsyncResultArgs(AsyncResultArgs.ResultStates.Message, AsyncResultArgs.OperationType.Validation, ixleVanCommonStrings.ResolvingShell, args3));
                    }

                    // The ports progress message goes out whether or not openPorts is set, because
                    // the port checks below run in both cases.
                    AsyncResultArgs args4 = new AsyncResultArgs(e.ID, AsyncResultArgs.ResultStates.Running, AsyncResultArgs.OperationType.Validation, ixleVanCommonStrings.ResolvingPorts);
                    OnSendMsgAddAsync(e.ConnectionDTO, args4);
                    // Enables the nfsClient and sshClient rulesets only if they are not already
                    // open; any failure while doing so is wrapped in FirewallException, which the
                    // FirewallException catch reports.
                    if (openPorts)
                    {
                        HostManager hostManager = new HostManager(_adapterFactory, dto);
                        try
                        {
                            if (!Resolvers.IsPortOpen(dto, "nfsClient"))
                            {
                                hostManager.EnableRuleset("nfsClient");
                            }
                            if (!Resolvers.IsPortOpen(dto, "sshClient"))
                            {
                                hostManager.EnableRuleset("sshClient");
                            }
                        }
                        catch (Exception exception)
                        {
                            throw new FirewallException(String.Format("Could not open firewall ports on this host.  This is possibly an incompatible host.", string.Empty), exception);
                        }
                    }

                    // The rulesets are checked again whatever openPorts was, so a host without
                    // them open fails here.
                    if (!Resolvers.IsPortOpen(dto, "nfsClient"))
                    {
                        throw new FirewallException(string.Format("The firewall on this host does not allow outbound {0} connections.", "CIFS"));
                    }
                    if (!Resolvers.IsPortOpen(dto, "sshClient"))
                    {
                        throw new FirewallException(string.Format("The firewall on this host does not allow outbound {0} connections.", "SSH"));
                    }

                    // The SSH connection is attempted only after both rulesets are confirmed open.
                    Resolvers.ResolveSshNewConnection(_adapterFactory, dto);

                    OnSendMsgAddAsync(e.ConnectionDTO, new AsyncResultArgs(AsyncResultArgs.ResultStates.Message, AsyncResultArgs.OperationType.Validation, ixleVanCommonStrings.ResolvingPorts, args4));
                }
            }
            catch (UserSshAuthenticationException exception)
            {
                // The more specific catches must stay above the general Exception catch, or they
                // would never be reached.
                OnEndAddAsync(e.ConnectionDTO, new AsyncResultArgs(e.ID, AsyncResultArgs.ResultStates.Failed, AsyncResultArgs.OperationType.Validation, exception.Message, exception));
                return false;
            }
            catch (InvalidOperationException exception)
            {
                // Find the base exception. 
                Exception baseException = exception;
                // The message comes from the innermost exception, but the outer
                // InvalidOperationException is what gets attached to the result.
                while (baseException.InnerException != null)
                {
                    baseException = baseException.InnerException;

                }

                OnEndAddAsync(e.ConnectionDTO, new AsyncResultArgs(e.ID, AsyncResultArgs.ResultStates.Failed, AsyncResultArgs.OperationType.Validation, baseException.Message, exception));
                return false;
            }
            catch (Routrek.SSHC.SSHException exception)
            {
                // Exceptions from the SSH library are reported with their own message and not
                // unwrapped.
                OnEndAddAsync(e.ConnectionDTO, new AsyncResultArgs(e.ID, AsyncResultArgs.ResultStates.Failed, AsyncResultArgs.OperationType.Validation, exception.Message, exception));
                return false;
            }
            catch (FirewallException exception)
            {
                // Covers both the wrapped ruleset failure and the closed-port checks above.
                OnEndAddAsync(e.ConnectionDTO, new AsyncResultArgs(e.ID, AsyncResultArgs.ResultStates.Failed, AsyncResultArgs.OperationType.Validation, exception.Message, exception));
                return false;
            }
            catch (Exception exception)
            {
                if (exception is SoapException)
                {
                    var soapException = exception as SoapException;
                    // A SOAP fault whose detail starts with an InvalidArgumentFault element is
                    // reported as an invalid user name or password format; any other SOAP fault
                    // falls through to the innermost-message path.
                    if (soapException.Detail != null && soapException.Detail.FirstChild != null && (soapException.Detail.FirstChild.Name ?? "").Equals("InvalidArgumentFault"))
                    {
                        OnEndAddAsync(e.ConnectionDTO, new AsyncResultArgs(e.ID, AsyncResultArgs.ResultStates.Failed, AsyncResultArgs.OperationType.Validation, ixleVanCommonStrings.UserNameOrPasswordHasAnInvalidFormat, soapException));
                        return false;
                    }

                }
                // Find the base exception. 
                Exception baseException = exception;
                while (baseException.InnerException != null)
                {
                    baseException = baseException.InnerException;
                }

                OnEndAddAsync(e.ConnectionDTO, new AsyncResultArgs(e.ID, AsyncResultArgs.ResultStates.Failed, AsyncResultArgs.OperationType.Validation, baseException.Message, exception));
                return false;

            }
            return true;
        }

        /// <summary>
        /// Resolves DNS, confirms the operating system is supported, optionally installs the agent,
        /// and on an edit pushes a changed port to the agent service; each failure sends a Failed
        /// result and returns false.
        /// </summary>
        private bool ValidatePhysicalMachine(ConnectionDTOEventArgs e)
        {
            // An out-of-range port defaults to 51000 for physical machines.
            if ((e.ConnectionDTO.WebServiceCredentials.Port > 65536) || (e.ConnectionDTO.WebServiceCredentials.Port < 0))
            {
                // change to default port
                e.ConnectionDTO.WebServiceCredentials.Port = 51000;
            }


            var dto = e.ConnectionDTO as PhysicalMachineConnectionDTO;
            if (dto == null)
            {
                throw new ArgumentException("Must be a PhysicalMachineConnectionDTO", "e");
            }

            if (!HostString.IsIpMatch(e.ConnectionDTO.Host))
            {
                AsyncResultArgs args = new AsyncResultArgs(e.ID, AsyncResultArgs.ResultStates.Running, AsyncResultArgs.OperationType.Validation, ixleVanCommonStrings.ResolvingDNS);
                try
                {
                    OnSendMsgAddAsync(e.ConnectionDTO, args);
                    Resolvers.ResolveDns(e.ConnectionDTO);
                    OnSendMsgAddAsync(e.ConnectionDTO, new AsyncResultArgs(AsyncResultArgs.ResultStates.Message, AsyncResultArgs.OperationType.Validation, ixleVanCommonStrings.ResolvingDNS, args));
                }
                catch (Exception exception)
                {
                    OnEndAddAsync(e.ConnectionDTO, new AsyncResultArgs(AsyncResultArgs.ResultStates.Failed, AsyncResultArgs.OperationType.Validation, String.Format(ixleVanCommonStrings.IPValidatorError, exception.Message), exception, args));
                    return false;
                }
            }

            AsyncResultArgs args2 = new AsyncResultArgs(e.ID, AsyncResultArgs.ResultStates.Running, AsyncResultArgs.OperationType.Validation, ixleVanCommonStrings.Connecting);
            OnSendMsgAddAsync(e.ConnectionDTO, args2);

            try
            {
                // An unsupported operating system throws a plain Exception so the catch below
                // reports it; when no description can be read, the generic ThisOperatingSystem
                // text is used in the message.
                if (!_physicalDataService.IsOsSupported(dto))
                {
                    var os = _physicalDataService.GetOsDescription(dto);
                    if (String.IsNullOrEmpty(os))
                    {
                        os = ixleVanCommonStrings.ThisOperatingSystem;
                    }
                    throw new Exception(String.Format(ixleVanCommonStrings.CannotAddPhysicalMachineRunningOn, os));
                }

                OnSendMsgAddAsync(e.ConnectionDTO, new AsyncResultArgs(AsyncResultArgs.ResultStates.Message, AsyncResultArgs.OperationType.Validation, ixleVanCommonStrings.Connecting, args2));

            }
            catch (Exception exception)
            {
                String errorMessage = "";

                // Only the outer exception is tested, so an UnauthorizedAccessException wrapped
                // inside another exception is reported by its innermost message instead of the
                // login-failure text.
                if (exception is UnauthorizedAccessException)
                {
                    errorMessage = String.Format(ixleVanCommonStrings.LoginFailedForUser, dto.WebServiceCredentials.User);
                }
                else
                {
                    // Find the base exception. 
                    Exception baseException = exception;
                    while (baseException.InnerException != null)
                    {
                        baseException = baseException.InnerException;

                    }

                    errorMessage = baseException.Message;
                }
                OnEndAddAsync(e.ConnectionDTO, new AsyncResultArgs(e.ID, AsyncResultArgs.ResultStates.Failed, AsyncResultArgs.OperationType.Validation, errorMessage, exception));
                return false;
            }

            // The agent installer runs only when the DTO asks for it, into the DTO's
            // AgentInstallDir.
            if (dto.InstallAgent)
            {
                args2 = new AsyncResultArgs(e.ID, AsyncResultArgs.ResultStates.Running, AsyncResultArgs.OperationType.Validation, ixleVanCommonStrings.InstallingAgent);
                OnSendMsgAddAsync(e.ConnectionDTO, args2);

                try
                {
                    _physicalDataService.InjectInstallerAndRun(dto, dto.AgentInstallDir);

                    OnSendMsgAddAsync(e.ConnectionDTO, new AsyncResultArgs(AsyncResultArgs.ResultStates.Message, AsyncResultArgs.OperationType.Validation, ixleVanCommonStrings.InstallingAgent, args2));
                }
                catch (Exception exception)
                {
                    // Find the base exception. 
                    Exception baseException = exception;
                    while (baseException.InnerException != null)
                    {
                        baseException = baseException.InnerException;

                    }
                    OnEndAddAsync(e.ConnectionDTO, new AsyncResultArgs(e.ID, AsyncResultArgs.ResultStates.Failed, AsyncResultArgs.OperationType.Validation, baseException.Message, exception));
                    return false;
                }
            }

            // On an edit, the new port is compared with the first credential port of the first
            // record stored at this address. For example, stored 51000 and new 52000 differ, so
            // SetPhysicalPort runs; with no stored record oldPort stays -1, so any port counts as
            // changed.
            if (e.NotificationType == NotificationTypes.Edit)
            {
                int oldPort = -1;
                var dto2 = DbRepository().SearchForConnectionByAddress(((PhysicalMachineConnectionDTO)e.ConnectionDTO).Host);
                if (dto2 != null && dto2.Length > 0)
                {
                    oldPort = ((ConnectionDTO<CredentialsDTO>)dto2[0]).Credentials[0].Port;
                }

                if (((PhysicalMachineConnectionDTO)e.ConnectionDTO).Credentials[0].Port != oldPort)
                {
                    args2 = new AsyncResultArgs(e.ID, AsyncResultArgs.ResultStates.Running, AsyncResultArgs.OperationType.Validation, ixleVanCommonStrings.ChangingAgentServicePort);
                    OnSendMsgAddAsync(e.ConnectionDTO, args2);

                    try
                    {
                        _physicalDataService.SetPhysicalPort((PhysicalMachineConnectionDTO)e.ConnectionDTO);

                        OnSendMsgAddAsync(e.ConnectionDTO, new AsyncResultArgs(AsyncResultArgs.ResultStates.Message, AsyncResultArgs.OperationType.Validation, ixleVanCommonStrings.ChangingAgentServicePort, args2));
                    }
                    catch (Exception exception)
                    {
                        // Find the base exception. 
                        Exception baseException = exception;
                        while (baseException.InnerException != null)
                        {
                            baseException = baseException.InnerException;

                        }
                        OnEndAddAsync(e.ConnectionDTO, new AsyncResultArgs(e.ID, AsyncResultArgs.ResultStates.Failed, AsyncResultArgs.OperationType.Validation, baseException.Message, exception));
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// The inventory and virtual machine factories get this instance as their provider before
        /// the repository is loaded; the repository load must finish before Remove, GetConnection
        /// or any save can run.
        /// </summary>
        public void Initialize()
        {
            InventoryFactory.Initialize(this);
            VirtualMachineFactory.Initialize(this);
            this.InitializeDefaultRepository();
        }

        /// <summary>
        /// Clears both shared caches but leaves the repository manager in place;
        /// InitializeRepository fills the connection cache again.
        /// </summary>
        public void Reset()
        {
            InventoryCache.Get().ClearAll();
            ConnectionCache.Get().Reset();
        }
    }
}
