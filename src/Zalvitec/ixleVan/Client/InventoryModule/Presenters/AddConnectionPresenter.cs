/*
 * Drives an add-or-edit dialog for three kinds of connection: VC, Host and physical machine.
 * Initialize reads the input arguments to pick add, single edit or multi edit. It fills the view
 * from the given DTO, or from credentials cached in the inventory module work item's State after
 * an earlier successful save. ValidateConnection builds a connection DTO from the form values and
 * starts an asynchronous validation on the injected connection provider. Results come back through
 * ClientCallBack's EndAddAsync and SendMsgAddAsyncEvent events: a successful validation publishes
 * status events and starts an asynchronous save, and a successful save caches the DTO and closes
 * the view with OK. The fields _connectionType and _notificationType are set during initialization
 * and read later by validation, DTO creation and save, so an Initialize or InitializeView call
 * must come first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.EventArguments;
using Zalvitec.ixleVan.Client.InventoryModule.Interfaces;
using Zalvitec.ixleVan.Client.InventoryModule.Views;
using Zalvitec.ixleVan.Client.InventoryModule.WorkItems.Arguments;
using Zalvitec.ixleVan.Client.InventoryModule.Presenters;
using Zalvitec.ixleVan.Client.Service;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;

using Zalvitec.ixleVan.Client.InventoryModule.Properties;

namespace Zalvitec.ixleVan.Client.InventoryModule.Presenters
{
    public partial class AddConnectionPresenter : GenericPresenterBase<IAddConnectionView>
    {

        /// <summary>
        /// Set by the InitializeView overloads and InitializeMultiEditView. It selects the
        /// validation rule set name, the DTO class that CreateConnectionDTO builds, the provider
        /// call used to validate, and which status event is raised.
        /// </summary>
        private ConnectionTypes _connectionType;
        /// <summary>
        /// Rewritten by each ValidateConnectionParameters call. It is true only when the trimmed,
        /// lower-cased user name is "root" and the connection type is Host, and false before any
        /// call.
        /// </summary>
        private bool _IsLoggingInAsRoot = false;

        /// <summary>
        /// The CompositeUI ServiceDependency attribute has the framework supply the
        /// IConnectionProvider when the presenter is built. The setter only stores it for the
        /// validate and save calls further down.
        /// </summary>
        [ServiceDependency]
        public IConnectionProvider ConnectionService
        {
            set { _connectionService = value; }
        }

        private IConnectionProvider _connectionService;
        /// <summary>
        /// Add or Edit, carried into every ConnectionDTOEventArgs sent to the provider for both
        /// validation and save.
        /// </summary>
        private NotificationTypes _notificationType;

        #region Props

        internal ConnectionTypes ConnectionType
        {
            get { return _connectionType; }
        }

        /// <summary>
        /// State property for cached VC connection DTO workitem state
        /// </summary>
        [State("CachedVcConnectionDTO")]
        internal VcConnectionDTO CachedVcConnectionDTO
        {
            // The value lives in the inventory module work item's State rather than this
            // presenter's own work item, so it outlives this dialog and prefills the next one of
            // the same type.
            get
            {
                WorkItem inventoryWorkitem = WorkItem.RootWorkItem.WorkItems[ModuleNames.INVENTORY_MODULE];
                // The as-cast yields null when nothing has been stored yet, and InitializeView
                // treats null as nothing cached.
                return inventoryWorkitem.State["CachedVcConnectionDTO"] as VcConnectionDTO;
            }
            set
            {
                WorkItem inventoryWorkitem = WorkItem.RootWorkItem.WorkItems[ModuleNames.INVENTORY_MODULE];
                // The only writer shown is SaveConnectionPresenter_EndAddAsync after a successful
                // save of a VcConnectionDTO.
                inventoryWorkitem.State["CachedVcConnectionDTO"] = value;
            }
        }

        /// <summary>
        /// State property for cached Host connection DTO workitem state
        /// </summary>
        [State("CachedHostConnectionDTO")]
        internal HostConnectionDTO CachedHostConnectionDTO
        {
            get
            {
                WorkItem inventoryWorkitem = WorkItem.RootWorkItem.WorkItems[ModuleNames.INVENTORY_MODULE];
                // Same lookup as the VC cache but under its own key; written after a successful
                // Host save.
                return inventoryWorkitem.State["CachedHostConnectionDTO"] as HostConnectionDTO;
            }
            set
            {
                WorkItem inventoryWorkitem = WorkItem.RootWorkItem.WorkItems[ModuleNames.INVENTORY_MODULE];
                inventoryWorkitem.State["CachedHostConnectionDTO"] = value;
            }
        }

        /// <summary>
        /// State property for cached physical machine connection DTO workitem state
        /// </summary>
        [State("CachedPhysialConnetctionDTO")]
        internal PhysicalMachineConnectionDTO CachedPhysicalConnectionDTO
        {
            get
            {
                WorkItem inventoryWorkitem = this.WorkItem.RootWorkItem.WorkItems[ModuleNames.INVENTORY_MODULE];
                // The key string must match exactly in the getter, the setter and the State
                // attribute, or reads and writes land on different entries.
                return inventoryWorkitem.State["CachedPhysialConnetctionDTO"] as PhysicalMachineConnectionDTO;
            }
            set
            {
                WorkItem inventoryWorkitem = this.WorkItem.RootWorkItem.WorkItems[ModuleNames.INVENTORY_MODULE];
                // Written after a successful PhysicalMachineConnectionDTO save; InitializeView
                // also restores the agent directory and install flag from it.
                inventoryWorkitem.State["CachedPhysialConnetctionDTO"] = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is logging in as root.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is logging in as root; otherwise, <c>false</c>.
        /// </value>
        public bool IsLoggingInAsRoot
        {
            // Reflects only the most recent ValidateConnectionParameters call.
            get { return _IsLoggingInAsRoot; }
        }

        public GenericAddEditInputArgs Args
        {
            // Each of the four argument views casts InputArgs with as, so a view is null when
            // InputArgs is not of that type. Initialize needs this one non-null to read Mode.
            get { return InputArgs as GenericAddEditInputArgs; }
        }

        public AddConnectionWorkItemInputArgs AddArgs
        {
            // Used for both the Add path and the single-edit path, which reads its DTO property.
            get { return InputArgs as AddConnectionWorkItemInputArgs; }
        }

        public EditMultiConnectionWorkItemInputArgs<InventoryNodeDTO> MultiVcEditArgs
        {
            // The two multi-edit views are different closed generic types, so for one InputArgs
            // object at most one of them is non-null; Initialize and ValidateConnection branch on
            // which one it is.
            get { return InputArgs as EditMultiConnectionWorkItemInputArgs<InventoryNodeDTO>; }
        }

        public EditMultiConnectionWorkItemInputArgs<HostConnectionDTO> MultiHostEditArgs
        {
            get { return InputArgs as EditMultiConnectionWorkItemInputArgs<HostConnectionDTO>; }
        }
        #endregion Props

        /// <summary>
        /// Initializes a new instance of the <see cref="AddConnectionPresenter"/> class.
        /// </summary>
        /// <param name="workItem">The work item.</param>
        public AddConnectionPresenter([ServiceDependency] WorkItem workItem)
            : base(workItem)
        {

        }

        /// <summary>
        /// Initialize is called by the framework after the Model and View are loaded.
        /// </summary>
        public override void Initialize()
        {
            // Dispatches on the add/edit mode; a mode other than Add or Edit leaves the view
            // untouched.
            switch (Args.Mode)
            {
                case AddEditMode.Add:
                    {
                        // Add mode takes the type and host from the add arguments, and
                        // InitializeView then prefills credentials from the last cached save of
                        // that type, if any.
                        this.InitializeView(NotificationTypes.Add, AddArgs.ConnectionType, AddArgs.VCHostName);
                        break;
                    }
                case AddEditMode.Edit:
                    {
                        //--single edit
                        if (MultiVcEditArgs == null && MultiHostEditArgs == null)
                        {
                            // With no multi-edit arguments, the view is filled from the single DTO
                            // carried in the add arguments instead of from the cache.
                            InitializeView(AddArgs.DTO);
                        }

                        //--multi edit
                        else if (MultiVcEditArgs != null)
                        {
                            // More than one selected node gives the multi-edit form with no
                            // prefilled credentials. Exactly one is treated like a single edit by
                            // connection name. An empty list reaches DTOs[0] and throws
                            // ArgumentOutOfRangeException.
                            if (MultiVcEditArgs.DTOs.Count > 1)
                            {
                                InitializeMultiEditView(MultiVcEditArgs.ConnectionType);
                            }
                            else
                            {
                                // For a single VC node the node's ConnectionName is the host
                                // shown, and credentials come from the VC cache, not from the
                                // node.
                                InitializeView(NotificationTypes.Edit, MultiVcEditArgs.ConnectionType, MultiVcEditArgs.DTOs[0].ConnectionName);
                            }
                        }
                        else
                        {
                            if (MultiHostEditArgs.DTOs.Count > 1)
                            {
                                // Same split for hosts: more than one gives the shared-credential
                                // form.
                                InitializeMultiEditView(MultiHostEditArgs.ConnectionType);
                            }
                            else
                            {
                                // For a single host the DTO's Host is the name shown, and
                                // credentials come from the Host cache.
                                InitializeView(NotificationTypes.Edit, MultiHostEditArgs.ConnectionType, MultiHostEditArgs.DTOs[0].Host);
                            }
                        }
                        break;
                    }
            }

        }

        /// <summary>
        /// Initializes the multi edit view.
        /// </summary>
        /// <param name="type">The type.</param>
        private void InitializeMultiEditView(ConnectionTypes type)
        {
            // Sets only the type and Edit mode. No host or credentials are shown, because the
            // typed credentials are applied to every selected connection in ValidateConnection.
            _notificationType = NotificationTypes.Edit;
            _connectionType = type;
            View.SetConnectionType();
            View.SetMultiEditConnection();
        }

        /// <summary>
        /// Initializes the view.
        /// </summary>
        /// <param name="notificationType">Type of the notification.</param>
        /// <param name="connectionType">Type of the connection.</param>
        /// <param name="host">The host.</param>
        internal void InitializeView(NotificationTypes notificationType, ConnectionTypes connectionType, string host)
        {
            // Both fields are stored before any view call, so later validation and save calls see
            // this type and notification kind.
            _notificationType = notificationType;
            _connectionType = connectionType;
            View.SetConnectionType();
            View.SetEditConnection(host);

            switch (connectionType)
            {
                case ConnectionTypes.VC:
                    {
                        // With nothing cached the method returns early, leaving only the type and
                        // host on the view. Only the first credential of the cached DTO is used.
                        if (CachedVcConnectionDTO == null) return;
                        View.SetUserName(CachedVcConnectionDTO.Credentials[0].User);
                        View.SetUserPassword(CachedVcConnectionDTO.Credentials[0].Password);
                        View.SetPortNumber(CachedVcConnectionDTO.Credentials[0].Port);
                        break;
                    }
                case ConnectionTypes.Host:
                    {
                        if (CachedHostConnectionDTO == null) return;
                        View.SetUserName(CachedHostConnectionDTO.SshCredentials.User);
                        View.SetPortNumber(CachedHostConnectionDTO.SshCredentials.Port);
                        // A non-root user has separate user and root passwords. For a root login,
                        // CreateConnectionDTO stored the typed root password as the SSH password,
                        // so it is read back from Password into the root-password field.
                        if (CachedHostConnectionDTO.SshCredentials.User != "root")
                        {
                            View.SetRootPassword(CachedHostConnectionDTO.SshCredentials.RootPassword);
                            View.SetUserPassword(CachedHostConnectionDTO.SshCredentials.Password);
                        }
                        else
                        {
                            View.SetRootPassword(CachedHostConnectionDTO.SshCredentials.Password);
                        }
                        break;
                    }
                case ConnectionTypes.PhysicalMachine:
                    {
                        // Physical machines also restore the agent directory and install-agent
                        // flag from the cache.
                        if (CachedPhysicalConnectionDTO == null) return;
                        View.SetUserName(CachedPhysicalConnectionDTO.WebServiceCredentials.User);
                        View.SetUserPassword(CachedPhysicalConnectionDTO.WebServiceCredentials.Password);
                        View.SetAgentDir(CachedPhysicalConnectionDTO.AgentInstallDir);
                        View.SetAgentInstall(CachedPhysicalConnectionDTO.InstallAgent);
                        View.SetPortNumber(CachedPhysicalConnectionDTO.WebServiceCredentials.Port);
                        break;
                    }
            }
        }

        /// <summary>
        /// Initializes the view.
        /// </summary>
        /// <param name="dto">The dto.</param>
        internal void InitializeView(ConnectionDTO dto)
        {
            // Editing an existing DTO always uses Edit. The three type checks run independently,
            // and a DTO matching none of them leaves _connectionType as it was.
            _notificationType = NotificationTypes.Edit;
            
            //--This presenter (and form) supports connections for Root VC nodes,
            //-- Host nodes and physical machines.
            if (dto is VcConnectionDTO)
            {
                _connectionType = ConnectionTypes.VC;
            }

            if (dto is HostConnectionDTO)
            {
                _connectionType = ConnectionTypes.Host;
            }

            if (dto is PhysicalMachineConnectionDTO)
            {
                _connectionType = ConnectionTypes.PhysicalMachine;
            }
            
            View.SetConnectionType();
            
            //--Single Edit The Dialog
            View.SetEditConnection(dto.Host);

            // Fills the form from the DTO itself; nothing here reads the cache.
            switch (_connectionType)
            {
                case ConnectionTypes.VC:
                    {
                        // VC credentials come from the first entry of the base Credentials list.
                        View.SetUserName(dto.Credentials[0].User);
                        View.SetUserPassword(dto.Credentials[0].Password);
                        View.SetPortNumber(dto.Credentials[0].Port);
                        break;
                    }
                case ConnectionTypes.Host:
                    {
                        // Hosts read SshCredentials and apply the same root rule as the cached
                        // path. For user "root" the SSH password is shown as the root password.
                        View.SetUserName(((HostConnectionDTO)dto).SshCredentials.User);
                        View.SetPortNumber(((HostConnectionDTO)dto).SshCredentials.Port);
                        if (((HostConnectionDTO)dto).SshCredentials.User != "root")
                        {
                            View.SetRootPassword(((HostConnectionDTO)dto).SshCredentials.RootPassword);
                            View.SetUserPassword(((HostConnectionDTO)dto).SshCredentials.Password);
                        }
                        else
                        {
                            View.SetRootPassword(((HostConnectionDTO)dto).SshCredentials.Password);
                        }
                        break;
                    }
                case ConnectionTypes.PhysicalMachine:
                    {
                        // Unlike the cached path, a physical machine here reads the first base
                        // credential and sets only the agent directory, leaving the install-agent
                        // option unchanged.
                        View.SetUserName(dto.Credentials[0].User);
                        View.SetUserPassword(dto.Credentials[0].Password);
                        View.SetPortNumber(dto.Credentials[0].Port);
                        View.SetAgentDir(((PhysicalMachineConnectionDTO)dto).AgentInstallDir);
                        break;
                    }
            }
        }

        #region Validate connection credentials (enterpriselibaray classes and methods)

        /// <summary>
        /// Validates the connection parameters.
        /// </summary>
        /// <param name="host">The host.</param>
        /// <param name="user">The user.</param>
        /// <param name="userPassword">The user password.</param>
        /// <param name="rootPassword">The root password.</param>
        /// <param name="port">The port.</param>
        /// <returns></returns>
        public ValidationResults ValidateConnectionParameters(string host, string user, string userPassword, string rootPassword, int port)
        {
            //--Object used to initialize enterpriselibrary test values.
            ConnectionInfoValidator cid = new ConnectionInfoValidator 
                        {   DnsOrIP = host,
                            PortNumber = port,
                            RootPassword = rootPassword, 
                            UserName = user, 
                            UserPassword = userPassword };

            //--Hard code the logic to try NOT to validate a root user who 
            //-- enters root/password for an ESX host
            if (cid.UserName.Trim().ToLower() == "root" && _connectionType == ConnectionTypes.Host)
            {
                // The rule set name is the enum name plus "_Root", giving "Host_Root". Example:
                // user " Root " trims and lower-cases to "root", so with type Host this rule set
                // is used. A null user throws at Trim.
                _IsLoggingInAsRoot = true;

                //--If connecting to ESX as root, don't check and make sure
                //-- the login is not "root".  Use the
                //-- special "Host_Root" connection string.
                return cid.Validate(_connectionType + "_Root");

            }
            else
            {
                // Any other case validates against the rule set named after the type, such as
                // "VC", "Host" or "PhysicalMachine". A user named root on a VC connection still
                // lands here.
                _IsLoggingInAsRoot = false;

                //--anywhere else, use the connection type string to 
                //-- determine what conection string to use
                return cid.Validate(_connectionType.ToString());
            }

        }

        #endregion Validate connection credentials (enterpriselibaray classes and methods)

        #region Validate connection handler

        /// <summary>
        /// Validates the connection.
        /// </summary>
        /// <param name="host">The host.</param>
        /// <param name="user">The user.</param>
        /// <param name="password">The password.</param>
        /// <param name="port">The port.</param>
        /// <param name="rootPassword">The root password.</param>
        /// <param name="resolveShellAccount">if set to <c>true</c> [resolve shell account].</param>
        /// <param name="openPorts">if set to <c>true</c> [open ports].</param>
        /// <param name="agentInstallDir">The agent install dir.</param>
        /// <param name="installAgent">if set to <c>true</c> [install agent].</param>
        internal void ValidateConnection(string host, string user, string password, int port, string rootPassword, bool resolveShellAccount, bool openPorts, string agentInstallDir, bool installAgent)
        {
            // The view is paused before any request. It is resumed by the failure handlers or by
            // OnInventoryRootAddedHandler; on success it is closed instead.
            View.Pause();
            // The single path is taken when no multi-edit list is present or the list holds
            // exactly one DTO. Example: a host list of three nodes goes to the batch branch below.
            if ((MultiVcEditArgs == null || MultiVcEditArgs.DTOs.Count == 1) && (MultiHostEditArgs == null || MultiHostEditArgs.DTOs.Count == 1))
            {
                // Subscribing before the request starts ensures the EndAddAsync raised for it is
                // received. The handler unsubscribes itself on its first call.
                SubscribeToValidateEvents();
                // Built from the form values; CreateConnectionDTO returns null for a type it does
                // not handle.
                WebServiceConnectionDTO dto = CreateConnectionDTO(host, user, password, port, rootPassword, agentInstallDir, installAgent);
                // Each request is tagged with this client's identifier from ClientCallBack.
                ConnectionDTOEventArgs connectionRequestParams = new ConnectionDTOEventArgs(_notificationType, dto) { ID = ClientCallBack.Get().ClientIdentifier };

                switch (_connectionType)
                {
                    case ConnectionTypes.VC:
                        ValidateVcConnection(connectionRequestParams);
                        break;
                    case ConnectionTypes.Host:
                        ValidateHostConnection(connectionRequestParams, resolveShellAccount, openPorts);
                        break;
                    // Physical machines go through the same host validation call, with the same
                    // shell-account and open-ports flags.
                    case ConnectionTypes.PhysicalMachine:
                        ValidateHostConnection(connectionRequestParams, resolveShellAccount, openPorts);
                        break;
                }
            }
            else
            {
                // In batch mode the dialog closes at once. Progress is reported per node through
                // the status events rather than on this view.
                View.Close(DialogResult.OK);
                // These three lists are captured by the handler closure and shared by all
                // callbacks of this batch. errors and valid together count the finished requests.
                List<string> errors = new List<string>();
                List<WebServiceConnectionDTO> valid = new List<WebServiceConnectionDTO>(); 
                List<EventHandler<AsyncResultArgs>> handlers = new List<EventHandler<AsyncResultArgs>>();
                switch (_connectionType)
                {
                    case ConnectionTypes.VC:
                        {
                            // One handler serves every request. The sender is the validated
                            // WebServiceConnectionDTO, matched back to the selected node by
                            // comparing ConnectionName with Host.
                            EventHandler<AsyncResultArgs> vcHandler = delegate(object sender, AsyncResultArgs args)
                                {
                                    WebServiceConnectionDTO connDTO = sender as WebServiceConnectionDTO;
                                    InventoryNodeDTO dtoToValidate = MultiVcEditArgs.DTOs.Find(delegate(InventoryNodeDTO each)
                                    {
                                        return each.ConnectionName == connDTO.Host;
                                    });
                                    // Failed results add their message. Successes add the DTO
                                    // once, and only if a node matched. Any other state counts
                                    // toward neither list.
                                    switch(args.ResultState)
                                    {    
                                        case AsyncResultArgs.ResultStates.Failed:
                                            errors.Add(args.ResultMessage);
                                            break;
                                        case AsyncResultArgs.ResultStates.Success:
                                            if (dtoToValidate != null && !valid.Contains(connDTO))
                                            {
                                                valid.Add(connDTO);
                                            }
                                            break;
                                    }
                                    // Status is published for every callback, including
                                    // intermediate states, and also when no node matched, in which
                                    // case the node is null.
                                    ModifyConnectionStatus(new ConnectionModifyEventArgs<InventoryNodeDTO>(dtoToValidate, _connectionType, args));
                                    // The batch completes when failures plus successes equal the
                                    // number of selected nodes. Example: three nodes with two
                                    // successes and one failure gives 3 == 1 + 2, so the handler
                                    // detaches and saves the two.
                                    if (MultiVcEditArgs.DTOs.Count == errors.Count + valid.Count)
                                    {
                                        foreach (var handler in handlers)
                                        {
                                            // An anonymous delegate can only be removed through
                                            // its own reference, which is why it was kept in the
                                            // handlers list.
                                            ClientCallBack.Get().EndAddAsync -= handler;
                                        }
                                        handlers.Clear();
                                        // Only DTOs that validated are saved; failed ones are only
                                        // reported through status.
                                        MultiValidateComplete(valid);
                                    }
                                };
                            // Attached before the loop so no result raised by an early request is
                            // missed.
                            ClientCallBack.Get().EndAddAsync += new EventHandler<AsyncResultArgs>(vcHandler);
                            handlers.Add(vcHandler);
                            foreach (InventoryNodeDTO connDTO in MultiVcEditArgs.DTOs)
                            {
                                // Every request reuses the credentials typed once in the form,
                                // with the node's name as host, no agent directory and agent
                                // install off.
                                WebServiceConnectionDTO dto = CreateConnectionDTO(connDTO.ConnectionName, user, password, port, rootPassword, string.Empty, false);
                                ConnectionDTOEventArgs cDTOEventArgs = new ConnectionDTOEventArgs(_notificationType, dto) { ID = ClientCallBack.Get().ClientIdentifier };
                                // Publishes the "Starting validation.." status for this node
                                // before its request goes out.
                                ModifyVCConnectionStatus(null, new ConnectionModifyEventArgs<InventoryNodeDTO>(connDTO, _connectionType, "Starting validation.."));
                                ValidateVcConnection(cDTOEventArgs);
                            }
                        }
                        break;
                    case ConnectionTypes.Host:
                        {
                             // Same counting scheme for hosts, matching nodes on Host instead of
                             // ConnectionName.
                             EventHandler<AsyncResultArgs> vcHandler = delegate(object sender, AsyncResultArgs args)
                                {
                                    WebServiceConnectionDTO connDTO = sender as WebServiceConnectionDTO;
                                    HostConnectionDTO dtoToValidate = MultiHostEditArgs.DTOs.Find(delegate(HostConnectionDTO each)
                                    {
                                        return each.Host == connDTO.Host;
                                    });
                                    switch (args.ResultState)
                                    {
                                        case AsyncResultArgs.ResultStates.Failed:
                                            errors.Add(args.ResultMessage);
                                            break;
                                        case AsyncResultArgs.ResultStates.Success:
                                            if (dtoToValidate != null && !valid.Contains(connDTO))
                                            {
                                                valid.Add(connDTO);
                                            }
                                            break;
                                    }
                                    ModifyConnectionStatus(new ConnectionModifyEventArgs<HostConnectionDTO>(dtoToValidate, _connectionType, args));
                                    // Completion test against the host list. Example: two hosts
                                    // that both succeed give 2 == 0 + 2.
                                    if (MultiHostEditArgs.DTOs.Count == errors.Count + valid.Count)
                                    {
                                        foreach (var handler in handlers)
                                        {
                                            ClientCallBack.Get().EndAddAsync -= handler;
                                        }
                                        handlers.Clear();
                                        MultiValidateComplete(valid);
                                    }
                                };
                            ClientCallBack.Get().EndAddAsync += new EventHandler<AsyncResultArgs>(vcHandler);
                            handlers.Add(vcHandler);
                            foreach (HostConnectionDTO connDTO in MultiHostEditArgs.DTOs)
                            {
                                // The host name comes from the node and the shared credentials
                                // from the form. Agent options are empty and off.
                                WebServiceConnectionDTO dto = CreateConnectionDTO(connDTO.Host, user, password, port, rootPassword, string.Empty, false);
                                ConnectionDTOEventArgs cDTOEventArgs = new ConnectionDTOEventArgs(_notificationType, dto) { ID = ClientCallBack.Get().ClientIdentifier };
                                ModifyConnectionStatus(new ConnectionModifyEventArgs<HostConnectionDTO>(connDTO, _connectionType, "Starting validation.."));
                                // Shell-account and open-ports flags apply to every host in the
                                // batch.
                                ValidateHostConnection(cDTOEventArgs, resolveShellAccount, openPorts);
                            }
                        }
                        break;
                }
            }
        }
        #endregion Validate connection handler

        #region Save connection handler

        /// <summary>
        /// Modifies the connection status.
        /// </summary>
        /// <param name="args">The args.</param>
        private void ModifyConnectionStatus(ConnectionModifyEventArgs<InventoryNodeDTO> args)
        {
            // Raising is skipped when nothing is subscribed to the global event. The sender is
            // passed as null.
            if (ModifyVCConnectionStatus != null)
            {
                ModifyVCConnectionStatus(null, args);
            }
        }

        /// <summary>
        /// Modifies the connection status.
        /// </summary>
        /// <param name="args">The args.</param>
        private void ModifyConnectionStatus(ConnectionModifyEventArgs<HostConnectionDTO> args)
        {
            // Host counterpart, raising ModifyHostConnectionStatus under the same null check.
            if (ModifyHostConnectionStatus != null)
            {
                ModifyHostConnectionStatus(null, args);
            }
        }

        #endregion Save connection handler

        #region Events

        // Events
        /// <summary>
        /// Occurs when [show hosts loading image].
        /// </summary>
        [EventPublication("Global::ixleVan//Client//ShowHostsLoadingWaitImage", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<string>> ShowHostsLoadingImage;
        /// <summary>
        /// Occurs when [modifyvc connection status].
        /// </summary>
        [EventPublication("Global::ixleVan//Client//ModifyVCConnectionStatus", PublicationScope.Global)]
        public event EventHandler<ConnectionModifyEventArgs<InventoryNodeDTO>> ModifyVCConnectionStatus;
        /// <summary>
        /// Occurs when [modify host connection status].
        /// </summary>
        [EventPublication("Global::ixleVan//Client//ModifyHostConnectionStatus", PublicationScope.Global)]
        public event EventHandler<ConnectionModifyEventArgs<HostConnectionDTO>> ModifyHostConnectionStatus;
        /// <summary>
        /// Occurs when [invalidate controls].
        /// </summary>
        [EventPublication("Global::ixleVan//Client//InValidateControls", PublicationScope.Global)]
        public event EventHandler InValidateControls;

        /// <summary>
        /// Publish this to tell the wait form to close
        /// </summary>
        [EventPublication("Global::ixleVan//Client//ShowProcessComplete", PublicationScope.Global)]
        public event EventHandler ShowProcessComplete;
        
        /// <summary>
        /// Invokes the invalidate controls.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        internal void InvokeInvalidateControls(object sender, EventArgs e)
        {
            // Relays to the global InValidateControls publication with this presenter as the
            // sender.
            InValidateControls(this, e); 
        }
        #endregion Events

        #region ValidateConnectionHandlers
        
        /// <summary>
        /// Subscribes to validate events.
        /// </summary>
        internal void SubscribeToValidateEvents()
        {
            // Added for each single validation and removed by
            // ValidateConnectionPresenter_EndAddAsync. ClientCallBack.Get() returns the callback
            // object shared with the save and batch handlers.
            ClientCallBack.Get().EndAddAsync += new EventHandler<AsyncResultArgs>(ValidateConnectionPresenter_EndAddAsync);
            ClientCallBack.Get().SendMsgAddAsyncEvent += new EventHandler<DataEventArgs<AsyncResultArgs>>(ValidateConnectionPresenter_SendMsgAddAsyncEvent);
        }

        /// <summary>
        /// Unsubscribes to validate events.
        /// </summary>
        internal void UnsubscribeToValidateEvents()
        {
            // Removing through a new delegate works because delegates compare equal when target
            // and method match, so one matching subscription is removed.
            ClientCallBack.Get().EndAddAsync -= new EventHandler<AsyncResultArgs>(ValidateConnectionPresenter_EndAddAsync);
            ClientCallBack.Get().SendMsgAddAsyncEvent -= new EventHandler<DataEventArgs<AsyncResultArgs>>(ValidateConnectionPresenter_SendMsgAddAsyncEvent);
        }

        /// <summary>
        /// Subscribes to save events.
        /// </summary>
        internal void SubscribeToSaveEvents()
        {
            // Attached by SaveConnection right before SaveAsync, and detached by the save
            // completion handler.
            ClientCallBack.Get().EndAddAsync += new EventHandler<AsyncResultArgs>(SaveConnectionPresenter_EndAddAsync);
            ClientCallBack.Get().SendMsgAddAsyncEvent += new EventHandler<DataEventArgs<AsyncResultArgs>>(SaveConnectionPresenter_SendMsgAddAsyncEvent);
        }

        /// <summary>
        /// Unsubscribes to save events.
        /// </summary>
        internal void UnsubscribeToSaveEvents()
        {
            ClientCallBack.Get().EndAddAsync -= new EventHandler<AsyncResultArgs>(SaveConnectionPresenter_EndAddAsync);
            // Same delegate-equality removal as for the validate handlers.
            ClientCallBack.Get().SendMsgAddAsyncEvent -= new EventHandler<DataEventArgs<AsyncResultArgs>>(SaveConnectionPresenter_SendMsgAddAsyncEvent);
        }

        #endregion ValidateConnectionHandlers

        /// <summary>
        /// Editings the handler.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Microsoft.Practices.CompositeUI.Utility.DataEventArgs{Zalvitec.Common.DTO.Authorization.WebServiceConnectionDTO}"/> instance containing the event data.</param>
        [EventSubscription("local://EditWizConnection", ThreadOption.UserInterface)]
        public void EditConnectionHandler(object sender, DataEventArgs<WebServiceConnectionDTO> e)
        {
            // Puts a wizard dialog into Edit mode and shows the host and first credential. The
            // connection type is left as it was.
            _notificationType = NotificationTypes.Edit;
            View.SetWizardEditConnection(e.Data.Host);
            View.SetUserName(e.Data.Credentials[0].User);
            View.SetUserPassword(e.Data.Credentials[0].Password);
        }

        /// <summary>
        /// Addings the wiz connection handler.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Microsoft.Practices.CompositeUI.Utility.DataEventArgs{Zalvitec.Common.DTO.Authorization.WebServiceConnectionDTO}"/> instance containing the event data.</param>
        [EventSubscription("local://AddWizConnection", ThreadOption.UserInterface)]
        public void AddWizConnectionHandler(object sender, DataEventArgs<WebServiceConnectionDTO> e)
        {
            // Only resets the form; _notificationType keeps whatever value it had.
            View.Reset();
        }

        /// <summary>
        /// Validates the connection presenter_ send msg add async event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Microsoft.Practices.CompositeUI.Utility.DataEventArgs{Zalvitec.ixleVan.Facade.Arguments.AsyncResultArgs}"/> instance containing the event data.</param>
        [EventSubscription("Global::ixleVan//Client//SendMsgAddAsync", ThreadOption.UserInterface)]
        private void ValidateConnectionPresenter_SendMsgAddAsyncEvent(object sender, DataEventArgs<AsyncResultArgs> e)
        {
            // Progress text for validation, with the icon chosen from the result state bits.
            View.UpdateMessage(e.Data.ResultMessageId, e.Data.ResultMessage, GetConnectionImage(e.Data.ResultState));
        }

        /// <summary>
        /// Handles the end of a connection validation and saves the connection on success.
        /// </summary>
        private void ValidateConnectionPresenter_EndAddAsync(object sender, AsyncResultArgs e)
        {
            // Detached first because the save started below subscribes to the same EndAddAsync
            // event. Otherwise the save's completion would also re-enter this handler and trigger
            // another save.
            UnsubscribeToValidateEvents();
            if (e.ResultState == AsyncResultArgs.ResultStates.Failed)
            {
                // On failure the form is unpaused, the wizard state reset and the message shown;
                // nothing is saved.
                View.Resume();
                View.ResetInWizard();
                View.SetError(e.ResultMessage);
            }
            else
            {
                switch (_connectionType)
                {
                    case ConnectionTypes.VC:
                        // A VC success publishes the loading image and a status event for a new
                        // root node named after the validated host.
                        ShowHostsLoadingImage(null, new DataEventArgs<string>(((ConnectionDTO)(sender as WebServiceConnectionDTO)).Host));
                        VirtualCenterRootNodeDTO dtoToAdd = new VirtualCenterRootNodeDTO();
                        dtoToAdd.ConnectionName = ((ConnectionDTO)(sender as WebServiceConnectionDTO)).Host;
                        ModifyConnectionStatus(new ConnectionModifyEventArgs<InventoryNodeDTO>(dtoToAdd, _connectionType, e));
                        break;
                    case ConnectionTypes.Host:
                        // A Host success publishes status with the sender cast to
                        // HostConnectionDTO; physical machines publish no status here.
                        ModifyConnectionStatus(new ConnectionModifyEventArgs<HostConnectionDTO>(sender as HostConnectionDTO, _connectionType, e));
                        break;
                }
                // Every non-failed result, whatever its type, moves on to the save step.
                SaveConnection(sender as WebServiceConnectionDTO);
            }
        }

        /// <summary>
        /// Saves the connection presenter_ send msg add async event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Microsoft.Practices.CompositeUI.Utility.DataEventArgs{Zalvitec.ixleVan.Facade.Arguments.AsyncResultArgs}"/> instance containing the event data.</param>
        private void SaveConnectionPresenter_SendMsgAddAsyncEvent(object sender, DataEventArgs<AsyncResultArgs> e)
        {
            // Save progress always uses the fixed save icon, whatever the result state.
            View.UpdateMessage(e.Data.ResultMessageId, e.Data.ResultMessage, Zalvitec.ixleVan.Client.InventoryModule.Properties.Resources.Save16x16);
        }

        /// <summary>
        /// Saves the connection presenter_ end add async.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Zalvitec.ixleVan.Facade.Arguments.AsyncResultArgs"/> instance containing the event data.</param>
        private void SaveConnectionPresenter_EndAddAsync(object sender, AsyncResultArgs e)
        {
            //unregister event handlers
            UnsubscribeToSaveEvents();
            // A failed save keeps the dialog open, unpaused, with the error shown.
            if (e.ResultState == AsyncResultArgs.ResultStates.Failed)
            {
                View.Resume();
                View.SetError(e.ResultMessage);
            }
            else
            {
                // On success the saved DTO is cached by its runtime type, so the next dialog of
                // that type prefills from it, and then the dialog closes with OK.
                if (sender is VcConnectionDTO)
                {
                   CachedVcConnectionDTO = sender as VcConnectionDTO;
                }

                if (sender is HostConnectionDTO)
                {
                    CachedHostConnectionDTO = sender as HostConnectionDTO;
                }

                if (sender is PhysicalMachineConnectionDTO)
                {
                    CachedPhysicalConnectionDTO = sender as PhysicalMachineConnectionDTO;
                }

                View.Close(DialogResult.OK);
            }
        }

        // The service calls behind the validation and save steps (missing in the first commit): the connection provider
        // validates and saves asynchronously and answers through ClientCallBack's SendMsgAddAsync / EndAddAsync.
        private void ValidateVcConnection(ConnectionDTOEventArgs args)
        {
            // Starts validation on the provider and returns at once; the outcome arrives through
            // the ClientCallBack events.
            _connectionService.ValidateAsync(args);
        }

        private void ValidateHostConnection(ConnectionDTOEventArgs args, bool resolveShellAccount, bool openPorts)
        {
            // The host overload also carries the shell-account and open-ports flags; it is used
            // for both Host and PhysicalMachine.
            _connectionService.ValidateAsync(args, resolveShellAccount, openPorts);
        }

        private void SaveConnection(WebServiceConnectionDTO dto)
        {
            // Subscribing before SaveAsync makes sure its completion reaches
            // SaveConnectionPresenter_EndAddAsync.
            SubscribeToSaveEvents();
            _connectionService.SaveAsync(new ConnectionDTOEventArgs(_notificationType, dto) { ID = ClientCallBack.Get().ClientIdentifier });
        }

        private void MultiValidateComplete(List<WebServiceConnectionDTO> valid)
        {
            // Batch saves are fired one after another without subscribing to save events or
            // waiting on each other. An empty list makes no calls.
            foreach (WebServiceConnectionDTO dto in valid)
            {
                _connectionService.SaveAsync(new ConnectionDTOEventArgs(_notificationType, dto) { ID = ClientCallBack.Get().ClientIdentifier });
            }
        }

        /// <summary>
        /// Called when [inventory root added handler].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Zalvitec.ixleVan.Facade.Arguments.InventoryNodeEventArgs"/> instance containing the event data.</param>
        [EventSubscription("Global::ixleVan//Client//InventoryRootAdded", ThreadOption.UserInterface)]
        public void OnInventoryRootAddedHandler(object sender, InventoryNodeEventArgs e)
        {
            // View is cast to UserControl to check IsDisposed. After the dialog has closed, the
            // global InventoryRootAdded notification is ignored.
            if (!((UserControl)(object)View).IsDisposed)
            {
                View.Resume();
                View.Reset();
            }
        }

        #region Helpers
        /// <summary>
        /// Creates the connection DTO.
        /// </summary>
        /// <param name="host">The host.</param>
        /// <param name="user">The user.</param>
        /// <param name="password">The password.</param>
        /// <param name="port">The port.</param>
        /// <param name="rootPassword">The root password.</param>
        /// <param name="agentInstallDir">The agent install dir.</param>
        /// <param name="installAgent">if set to <c>true</c> [install agent].</param>
        /// <returns></returns>
        private WebServiceConnectionDTO CreateConnectionDTO(string host, string user, string password, int port, string rootPassword, string agentInstallDir, bool installAgent)
        {
            // Chooses the DTO class from _connectionType, so it must run after one of the
            // initialize methods.
            switch (_connectionType)
            {
                case ConnectionTypes.PhysicalMachine: 
                    // Physical machines carry web-service credentials with the port, plus the
                    // agent directory and install flag.
                    return new PhysicalMachineConnectionDTO(host, 
                                new WebServiceCredentialsDTO(user, password, 1, port)) 
                                { AgentInstallDir = agentInstallDir, InstallAgent = installAgent };
                case ConnectionTypes.VC :
                    // VC connections carry only web-service credentials with the port.
                    return new VcConnectionDTO(host, 
                                new WebServiceCredentialsDTO(user, password, 1, port));
                case ConnectionTypes.Host:
                    // The root test lower-cases without trimming. A root login stores the trimmed
                    // root password as the SSH password and ignores the password argument. A null
                    // rootPassword throws at Trim.
                    if (user.ToLower() == "root")
                    {
                        return new HostConnectionDTO(host, new SshCredentialsDTO("root", rootPassword.Trim(), 1, port), new WebServiceCredentialsDTO("root", rootPassword.Trim(), 1));
                    }
                    else
                    {
                        // A non-root user carries both the trimmed user password and the trimmed
                        // root password for SSH. In both host branches the web-service credentials
                        // are root with the root password.
                        return new HostConnectionDTO(host, new SshCredentialsDTO(user, password.Trim(), rootPassword.Trim(), 1, port), new WebServiceCredentialsDTO("root", rootPassword.Trim(), 1));
                    }
                default:
                    // Any other type yields null, which the callers pass on unchanged.
                    return null;
            }
        }


        /// <summary>
        /// Treats ResultStates as bit flags and tests Connecting, then Success, then Failed; the
        /// first set bit wins. Example: a value with both the Connecting and Success bits returns
        /// the connecting animation, and a value with none of them returns null, so no icon is
        /// shown.
        /// </summary>
        private static Image GetConnectionImage(AsyncResultArgs.ResultStates state)
        {
            if ((state & AsyncResultArgs.ResultStates.Connecting) == AsyncResultArgs.ResultStates.Connecting)
            {
                return Properties.Resources.ConnectingAnimation16x16;
            }
            else if ((state & AsyncResultArgs.ResultStates.Success) == AsyncResultArgs.ResultStates.Success)
            {
                return Properties.Resources.ConnectedGreen16x16;
            }
            else if ((state & AsyncResultArgs.ResultStates.Failed) == AsyncResultArgs.ResultStates.Failed)
            {
                return Properties.Resources.DisconnectedRed16x16;
            }
            return null;
        }

        #endregion Helpers
    }
}
