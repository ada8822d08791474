/*
 * Receives notifications that the server pushes over .NET Remoting and turns each one into a CAB
 * EventBroker event that any WorkItem can subscribe to by topic string. A single instance for the
 * whole process is created when the type loads and is handed out by Get. That instance carries a
 * GUID, fixed for the process, that identifies this client to the server. Each callback method
 * checks whether its event has any handler and, if so, raises it. When no handler is attached, the
 * notification is dropped. Most payloads pass through unchanged, some are first wrapped in
 * DataEventArgs or a facade argument type, and the null lifetime lease keeps the remote reference
 * from expiring.
 */
using Microsoft.Practices.CompositeUI.EventBroker;
using System;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Utility;
using vi = Zalvitec.ixleVan.Facade;
using vdto = Zalvitec.ixleVan.Facade.DTO;
using vj = Zalvitec.ixleVan.Facade.Jobs;
using vd = Zalvitec.ixleVan.Facade.BugReport;
using vr = Zalvitec.ixleVan.Facade.Repositories;
using vc = Zalvitec.Common;

namespace Zalvitec.ixleVan.Client.Service
{
    /// <summary>
    /// Remoting callback object that receives server notifications and
    /// republishes them as global CAB events.
    /// </summary>
    [Service]
    public sealed class ClientCallBack : MarshalByRefObject, vi.Interfaces.IClientCallback
    {
        public delegate void ConnectionInfoEventHandler(vi.Arguments.ConnectionDTOEventArgs e);

        /// <summary>
        /// The single shared instance, retrieved through Get.
        /// </summary>
        private static readonly ClientCallBack _instance = new ClientCallBack();

        /// <summary>
        /// Identifies this client to the server.
        /// </summary>
        private readonly Guid _clientIdentifier = Guid.NewGuid();

        /// <summary>
        /// Make sure the constructor is private as we don't want this class to be creatable only Get.
        /// </summary>
        private ClientCallBack()
        {
        }
        #region Get
        /// <summary>
        /// Returns the instance built by the static initializer, so every caller shares one set of
        /// event handlers and one ClientIdentifier. This includes whatever code passes the callback
        /// to the server. No second object can be made outside the class because the constructor is
        /// private.
        /// </summary>
        public static ClientCallBack Get()
        {
            return _instance;
        }
        #endregion
        #region Callback method implementing IClientCallback

        #region OnEndAddAsync

        /// <summary>
        /// Unlike the events below, EndAddAsync carries no EventPublication attribute, so the
        /// broker does not relay it. Only code that attaches a handler directly on the instance
        /// returned by Get receives it.
        /// </summary>
        public event EventHandler<vi.Arguments.AsyncResultArgs> EndAddAsync;

        /// <summary>
        /// Forwards the server's status argument object as-is, with this callback as sender, to the
        /// ServiceStatusChanged topic declared just below.
        /// </summary>
        public void OnServiceStatusChanged( vi.Arguments.ServiceStatusChangedEventArgs e )
        {
            // The null test means a notification that arrives while no handler is attached is
            // discarded rather than queued or retried. The same holds for every callback method in
            // this class.
            if( ServiceStatusChangedEvent != null )
                ServiceStatusChangedEvent( this, e );
        }

        /// <summary>
        /// Event that is fired when the service status changes.
        /// </summary>
        [EventPublication( "Global::ixleVan//ServiceStatusChanged", PublicationScope.Global )]
        public event EventHandler<vi.Arguments.ServiceStatusChangedEventArgs> ServiceStatusChangedEvent;

       /// <summary>
       /// Identifies this client to the server.
       /// </summary>
        public Guid ClientIdentifier
        {
            // The value comes from Guid.NewGuid in the field initializer of the single instance.
            // It differs on every client start and stays constant for the life of the process.
            get { return _clientIdentifier; }
        }

        /// <summary>
        /// Event that is fired when a connection is added, removed or edited.
        /// </summary>
        [EventPublication( "Global::ixleVan//ConnectionChanged", PublicationScope.Global )]
        public event EventHandler<vi.Arguments.ConnectionDTOEventArgs> ConnectionChanged;

        /// <summary>
        /// Added, removed and edited notifications all publish to the single ConnectionChanged
        /// topic with the same argument type. A subscriber can tell them apart only through what
        /// the args carry, never through the topic.
        /// </summary>
        public void OnConnectionAdded( vi.Arguments.ConnectionDTOEventArgs e )
        {
            if( ConnectionChanged != null )
                ConnectionChanged( this, e );
        }

        /// <summary>
        /// Same topic, sender and payload as OnConnectionAdded, so at the event level a removal
        /// looks exactly like an addition.
        /// </summary>
        public void OnConnectionRemoved( vi.Arguments.ConnectionDTOEventArgs e )
        {
            if( ConnectionChanged != null )
                ConnectionChanged( this, e );
        }

        /// <summary>
        /// Edits also go to ConnectionChanged. All three connection callbacks feed the same
        /// subscribers.
        /// </summary>
        public void OnConnectionEdited(vi.Arguments.ConnectionDTOEventArgs e)
        {
            if (ConnectionChanged != null) 
                ConnectionChanged(this, e);
        }
        /// <summary>
        /// Event that is fired when the remote service cannot find any connections
        /// </summary>
        [EventPublication("Global::ixleVan//NoConnections", PublicationScope.Global)]
        public event EventHandler NoConnectionsEvent;

        /// <summary>
        /// Raises the event with null event args. Subscribers to NoConnections must not dereference
        /// the second handler parameter.
        /// </summary>
        public void OnNoConnections()
        {
            if (NoConnectionsEvent != null)
                NoConnectionsEvent(this, null);
        }

        /// <summary>
        /// Passes the connection DTO as the sender instead of this object, with the async result as
        /// args. A handler that assumes sender is the callback object receives the DTO instead.
        /// </summary>
        public void OnEndAddAsync( vc.DTO.Authorization.ConnectionDTO dto, vi.Arguments.AsyncResultArgs result )
        {
            if( EndAddAsync != null )
                EndAddAsync( dto, result );
        }

        #endregion

        #region SendMsgAddAsync

        /// <summary>
        /// The topic string is the only link to subscribers. A subscription must match it exactly,
        /// including the Client segment, and a typo on either side goes unnoticed at compile time.
        /// </summary>
        [EventPublication( "Global::ixleVan//Client//SendMsgAddAsync", PublicationScope.Global )]
        public event EventHandler<DataEventArgs<vi.Arguments.AsyncResultArgs>> SendMsgAddAsyncEvent;

        /// <summary>
        /// As in OnEndAddAsync, the DTO becomes the sender. The message is wrapped in
        /// DataEventArgs, so subscribers read it from the Data property rather than from the args
        /// directly.
        /// </summary>
        public void SendMsgAddAsync( vc.DTO.Authorization.ConnectionDTO dto, vi.Arguments.AsyncResultArgs message )
        {
            if( SendMsgAddAsyncEvent != null )
                SendMsgAddAsyncEvent( dto, new DataEventArgs<vi.Arguments.AsyncResultArgs>( message ) );
        }

        #endregion

        #region Inventory

        #region AddInventoryNodeEvent


        /// <summary>
        /// Root nodes arrive typed as the IInventoryNode interface, while the removal callback
        /// further down takes a concrete InventoryNodeDTO. Both are published with the same
        /// InventoryNodeEventArgs type.
        /// </summary>
        [EventPublication("Global::ixleVan//Client//InventoryRootAdded", PublicationScope.Global)]
        public event EventHandler<vi.Arguments.InventoryNodeEventArgs> InventoryRootAddedEvent;

        /// <summary>
        /// Builds a new InventoryNodeEventArgs around the node on every call. The node reference
        /// itself is passed on as received.
        /// </summary>
        public void InventoryRootAdded(vi.Interfaces.Inventory.IInventoryNode dto)
        {
            if (InventoryRootAddedEvent != null)
                InventoryRootAddedEvent(this, new vi.Arguments.InventoryNodeEventArgs(dto));
        }

        #endregion

        #region BeginAddInventoryNodeEvent

        [EventPublication("Global::ixleVan//Client//InventoryRefreshBegin", PublicationScope.Global)]
        public event EventHandler InventoryRefreshBeginEvent;

        /// <summary>
        /// Signals the start of an inventory refresh with null args, so the topic name is the whole
        /// message.
        /// </summary>
        public void InventoryRefreshBegin()
        {
            if (InventoryRefreshBeginEvent != null)
                InventoryRefreshBeginEvent(this, null);
        }

        #endregion

        #region InventoryLoadRootNodesEvent

        [EventPublication("Global::ixleVan//Client//InventoryRootBeginLoad", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<string>> InventoryRootBeginLoadEvent;

        /// <summary>
        /// Wraps the connection name in DataEventArgs&lt;string&gt;. A null or empty name is passed
        /// through without any check.
        /// </summary>
        public void InventoryRootBeginLoad(string connectionName)
        {
            if (InventoryRootBeginLoadEvent != null)
                InventoryRootBeginLoadEvent(this, new DataEventArgs<string>(connectionName));
        }

        #endregion

        #region InventoryLoadFailureEvent

        [EventPublication("Global::ixleVan//Client//InventoryLoadFailure", PublicationScope.Global)]
        public event EventHandler<vi.Arguments.InventoryLoadFailureEventArgs> InventoryLoadFailureEvent;

        /// <summary>
        /// The failure args object goes to subscribers unchanged, unlike the node callbacks, which
        /// wrap their payload.
        /// </summary>
        public void InventoryLoadFailure(vi.Arguments.InventoryLoadFailureEventArgs e)
        {
            if (InventoryLoadFailureEvent != null)
                InventoryLoadFailureEvent(this, e);
        }

        #endregion

        #region InventoryRootRemoved

        [EventPublication("Global::ixleVan//Client//InventoryRootRemoved", PublicationScope.Global)]
        public event EventHandler<vi.Arguments.InventoryNodeEventArgs> InventoryRootRemovedEvent;

        /// <summary>
        /// Takes the concrete DTO rather than IInventoryNode, yet publishes the same argument type
        /// as InventoryRootAdded. Handlers for the root-added and root-removed topics can therefore
        /// share one signature.
        /// </summary>
        public void InventoryRootRemoved(vdto.InventoryNodeDTO dto)
        {
            if (InventoryRootRemovedEvent != null)
                InventoryRootRemovedEvent(this, new vi.Arguments.InventoryNodeEventArgs(dto));
        }

        #endregion

        #region InventoryNodeChanged

        [EventPublication("Global::ixleVan//Client//InventoryNodeChanged", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<vdto.InventoryNodeDTO>> InventoryNodeChangedEvent;

        /// <summary>
        /// Node changed, added, moved and removed each have their own topic but the same
        /// DataEventArgs&lt;InventoryNodeDTO&gt; payload. One handler method can serve all four if
        /// it is subscribed to each topic.
        /// </summary>
        public void InventoryNodeChanged(vdto.InventoryNodeDTO dto)
        {
            if (InventoryNodeChangedEvent != null)
                InventoryNodeChangedEvent(this, new DataEventArgs<vdto.InventoryNodeDTO>(dto));
        }

        #endregion

        #region InventoryNodeAdded

        [EventPublication("Global::ixleVan//Client//InventoryNodeAdded", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<vdto.InventoryNodeDTO>> InventoryNodeAddedEvent;

       /// <summary>
       /// Wraps the added DTO exactly like InventoryNodeChanged does. Only the topic string
       /// distinguishes an addition from a change.
       /// </summary>
       public void InventoryNodeAdded(vdto.InventoryNodeDTO dto)
        {
            if (InventoryNodeAddedEvent != null)
                InventoryNodeAddedEvent(this, new DataEventArgs<vdto.InventoryNodeDTO>(dto));
        }

        #endregion

        #region InventoryNodeMoved

        [EventPublication("Global::ixleVan//Client//InventoryNodeMoved", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<vdto.InventoryNodeDTO>> InventoryNodeMovedEvent;

        /// <summary>
        /// A move is reported with the same payload shape as the other node callbacks. Any
        /// before-and-after placement has to come from the DTO itself.
        /// </summary>
        public void InventoryNodeMoved(vdto.InventoryNodeDTO dto)
        {
            if (InventoryNodeMovedEvent != null)
                InventoryNodeMovedEvent(this, new DataEventArgs<vdto.InventoryNodeDTO>(dto));
        }

        #endregion

        #region InventoryNodeRemoved

        [EventPublication("Global::ixleVan//Client//InventoryNodeRemoved", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<vdto.InventoryNodeDTO>> InventoryNodeRemovedEvent;

        /// <summary>
        /// Removal of a non-root node uses DataEventArgs, not the InventoryNodeEventArgs used by
        /// InventoryRootRemoved. A handler written for one topic does not fit the other.
        /// </summary>
        public void InventoryNodeRemoved(vdto.InventoryNodeDTO dto)
        {
            if (InventoryNodeRemovedEvent != null)
                InventoryNodeRemovedEvent(this, new DataEventArgs<vdto.InventoryNodeDTO>(dto));
        }

        #endregion

        #region LoadHostCompleted

        [EventPublication("Global::ixleVan//Client//HostLoadCompleted", PublicationScope.Global)]
        public event EventHandler HostLoadCompletedEvent;
        /// <summary>
        /// Host load completion carries no data. The args are null, as in the other begin and
        /// completion signals here.
        /// </summary>
        public void OnHostLoadCompleted()
        {
            if (HostLoadCompletedEvent != null)
                HostLoadCompletedEvent(this, null);
        }

        #endregion

        #endregion

        #region PhysicalInventory

        #region PhysicalInventoryBeginLoadEvent

        /// <summary>
        /// The physical inventory callbacks mirror the logical inventory ones above but use their
        /// own topics. Subscribers to one tree do not receive notifications for the other.
        /// </summary>
        [EventPublication("Global::ixleVan//Client//PhysicalInventoryNodeBeginLoad", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<string>> PhysicalInventoryNodeBeginLoadEvent;

        public void PhysicalInventoryNodeBeginLoad(string connectionName)
        {
            if (PhysicalInventoryNodeBeginLoadEvent != null)
                PhysicalInventoryNodeBeginLoadEvent(this, new DataEventArgs<string>(connectionName));
        }


        #endregion

        #region AddPhysicalInventoryNodeEvent

        [EventPublication("Global::ixleVan//Client//PhysicalInventoryNodeAdded", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<vi.Interfaces.Inventory.IInventoryNode>> PhysicalInventoryNodeAddedEvent;

        /// <summary>
        /// Unlike the logical InventoryNodeAdded, this physical variant wraps the IInventoryNode
        /// interface rather than an InventoryNodeDTO.
        /// </summary>
        public void PhysicalInventoryNodeAdded(vi.Interfaces.Inventory.IInventoryNode node)
        {
            if (PhysicalInventoryNodeAddedEvent != null)
                PhysicalInventoryNodeAddedEvent(this, new DataEventArgs<vi.Interfaces.Inventory.IInventoryNode>(node));
        }

        #endregion

        #region PhysicalInventoryLoadFailureEvent

        [EventPublication("Global::ixleVan//Client//PhysicalInventoryLoadFailure", PublicationScope.Global)]
        public event EventHandler<vi.Arguments.InventoryLoadFailureEventArgs> PhysicalInventoryLoadFailureEvent;

        /// <summary>
        /// Reuses InventoryLoadFailureEventArgs, so a handler written for the logical
        /// InventoryLoadFailure topic can also be subscribed here.
        /// </summary>
        public void PhysicalInventoryLoadFailure(vi.Arguments.InventoryLoadFailureEventArgs e)
        {
            if (PhysicalInventoryLoadFailureEvent != null)
                PhysicalInventoryLoadFailureEvent(this, e);
        }

        #endregion

        #region PhysicalInventoryRefreshBeginEvent

        [EventPublication("Global::ixleVan//Client//PhysicalInventoryRefreshBegin", PublicationScope.Global)]
        public event EventHandler PhysicalInventoryRefreshBeginEvent;

        /// <summary>
        /// Raises the refresh-begin signal for the physical tree with null args, matching
        /// InventoryRefreshBegin.
        /// </summary>
        public void PhysicalInventoryRefreshBegin()
        {
            if (PhysicalInventoryRefreshBeginEvent != null)
                PhysicalInventoryRefreshBeginEvent(this, null);
        }

        #endregion

        #region PhysicalInventoryNodeRemoved

        [EventPublication("Global::ixleVan//Client//PhysicalInventoryNodeRemoved", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<vi.Interfaces.Inventory.IInventoryNode>> PhysicalInventoryNodeRemovedEvent;

        /// <summary>
        /// Wraps the removed node as an interface, matching PhysicalInventoryNodeAdded, so add and
        /// remove handlers here share one signature.
        /// </summary>
        public void PhysicalInventoryNodeRemoved(vi.Interfaces.Inventory.IInventoryNode inv)
        {
            if (PhysicalInventoryNodeRemovedEvent != null)
                PhysicalInventoryNodeRemovedEvent(this, new DataEventArgs<vi.Interfaces.Inventory.IInventoryNode>(inv));
        }
        #endregion
        #endregion

        #region ixleVan

        #region JobTemplateChangedEvent

        /// <summary>
        /// From here on most topics omit the Client segment that the inventory topics use.
        /// Subscriptions must copy each string exactly as declared.
        /// </summary>
        [EventPublication("Global::ixleVan//JobTemplateChanged", PublicationScope.Global)]
        public event EventHandler<vi.Jobs.JobTemplateEventArgs> JobTemplateChangedEvent;

        /// <summary>
        /// Passes the job template args through untouched, with this callback as sender.
        /// </summary>
        public void OnJobTemplateChanged(vi.Jobs.JobTemplateEventArgs e)
        {
            if (JobTemplateChangedEvent != null)
                JobTemplateChangedEvent(this, e);
        }

        #endregion

        #region SendMsgAddOrUpdateRepositoryEvent

        [EventPublication("Global::ixleVan//SendMsgAddOrUpdateRepository", PublicationScope.Global)]
        public event EventHandler<vi.Arguments.AddOrUpdateRepositoryEventArgs> SendMsgAddOrUpdateRepositoryEvent;

        /// <summary>
        /// Forwards the repository add-or-update message as received. The callback neither inspects
        /// nor validates it.
        /// </summary>
        public void OnSendMsgAddOrUpdateRepository(vi.Arguments.AddOrUpdateRepositoryEventArgs e)
        {
            if (SendMsgAddOrUpdateRepositoryEvent != null)
                SendMsgAddOrUpdateRepositoryEvent(this, e);
        }

        #endregion

        #region RepositoryChangedEvent

        [EventPublication("Global::ixleVan//RepositoryChanged", PublicationScope.Global)]
        public event EventHandler<vr.RepositoryEventArgs> RepositoryChangedEvent;

        /// <summary>
        /// Repository changes use an args type from the Repositories namespace rather than the
        /// Arguments namespace. Subscribers need that type in their handler signature.
        /// </summary>
        public void OnRepositoryChanged(vr.RepositoryEventArgs e)
        {
            if (RepositoryChangedEvent != null)
                RepositoryChangedEvent(this, e);
        }

        #endregion

        #region SavePointChangedEvent
        [EventPublication("Global::ixleVan//SavePointChanged", PublicationScope.Global)]
        public event EventHandler<vr.SavePointChangedEventArgs> SavePointChangedEvent;

        /// <summary>
        /// Save point changes, failures, delete status and VM changes each go to a separate topic,
        /// and none of them is merged with another.
        /// </summary>
        public void OnSavePointChanged(vr.SavePointChangedEventArgs e)
        {
            if (SavePointChangedEvent != null)
                SavePointChangedEvent(this, e);
        }
        #endregion

        #region SavePointChangedFailureEvent
        [EventPublication("Global::ixleVan//SavePointChangedFailure", PublicationScope.Global)]
        public event EventHandler<vr.SavePointChangedFailureEventArgs> SavePointChangedFailureEvent;

        /// <summary>
        /// A failure is published on its own topic, so subscribers that only listen to
        /// SavePointChanged never see failed operations.
        /// </summary>
        public void OnSavePointChangedFailure(vr.SavePointChangedFailureEventArgs e)
        {
            if (SavePointChangedFailureEvent != null)
                SavePointChangedFailureEvent(this, e);
        }
        #endregion

        #region SavePointDeleteStatusChangedEvent
        [EventPublication("Global::ixleVan//SavePointDeleteStatusChanged", PublicationScope.Global)]
        public event EventHandler<vr.SavePointDeleteStatusChangedEventArgs> SavePointDeleteStatusChangedEvent;

        /// <summary>
        /// Delete status updates go out as received, one event per server notification.
        /// </summary>
        public void OnSavePointDeleteStatusChanged(vr.SavePointDeleteStatusChangedEventArgs e)
        {
            if (SavePointDeleteStatusChangedEvent != null)
                SavePointDeleteStatusChangedEvent(this, e);
        }
        #endregion

        #region SavePointVMChangedEvent
        [EventPublication("Global::ixleVan//SavePointVMChanged", PublicationScope.Global)]
        public event EventHandler<vr.SavePointVMChangedEventArgs> SavePointVMChangedEvent;

        /// <summary>
        /// Forwards save point VM changes on their own topic with the facade args unchanged.
        /// </summary>
        public void OnSavePointVMChanged(vr.SavePointVMChangedEventArgs e)
        {
            if (SavePointVMChangedEvent != null)
                SavePointVMChangedEvent(this, e);
        }
        #endregion

        #region JobTaskChanged
        [EventPublication("Global::ixleVan//JobTaskChanged", PublicationScope.Global)]
        public event EventHandler<vi.Jobs.JobTaskChangedEventArgs> JobTaskChangedEvent;

        /// <summary>
        /// Task-level job updates use a topic separate from whole-job updates below. A subscriber
        /// that needs both must subscribe to both.
        /// </summary>
        public void OnJobTaskChanged(vi.Jobs.JobTaskChangedEventArgs e)
        {
            if (JobTaskChangedEvent != null)
                JobTaskChangedEvent(this, e);
        }
        #endregion

        #region JobChanged
        [EventPublication("Global::ixleVan//JobChanged", PublicationScope.Global)]
        public event EventHandler<vi.Jobs.JobChangedEventArgs> JobChangedEvent;

        /// <summary>
        /// Whole-job changes pass through with the server's args as the payload.
        /// </summary>
        public void OnJobChanged(vi.Jobs.JobChangedEventArgs e)
        {
            if (JobChangedEvent != null)
                JobChangedEvent(this, e);
        }
        #endregion

        #region JobViewRecentChanged
        [EventPublication("Global::ixleVan//JobViewRecentChanged", PublicationScope.Global)]
        public event EventHandler<vi.Arguments.JobViewRecentChangedEventArgs> JobViewRecentChangedEvent;

        /// <summary>
        /// The recent, upcoming and current job views each have their own topic and args type. A
        /// view subscribes only to the list it shows.
        /// </summary>
        public void OnJobViewRecentChanged(vi.Arguments.JobViewRecentChangedEventArgs e)
        {
            if (JobViewRecentChangedEvent != null)
                JobViewRecentChangedEvent(this, e);
        }
        #endregion

        #region JobViewUpcomingChanged
        [EventPublication("Global::ixleVan//JobViewUpcomingChanged", PublicationScope.Global)]
        public event EventHandler<vi.Arguments.JobViewUpcomingChangedEventArgs> JobViewUpcomingChangedEvent;

        /// <summary>
        /// Forwards upcoming-view changes unchanged.
        /// </summary>
        public void OnJobViewUpcomingChanged(vi.Arguments.JobViewUpcomingChangedEventArgs e)
        {
            if (JobViewUpcomingChangedEvent != null)
                JobViewUpcomingChangedEvent(this, e);
        }
        #endregion

        #region JobViewCurrentChanged
        [EventPublication("Global::ixleVan//JobViewCurrentChanged", PublicationScope.Global)]
        public event EventHandler<vi.Arguments.JobViewCurrentChangedEventArgs> JobViewCurrentChangedEvent;

        /// <summary>
        /// Forwards current-view changes unchanged.
        /// </summary>
        public void OnJobViewCurrentChanged(vi.Arguments.JobViewCurrentChangedEventArgs e)
        {
            if (JobViewCurrentChangedEvent != null)
                JobViewCurrentChangedEvent(this, e);
        }
        #endregion

        #region JobViewSummaryCountChangedEvent
        /// <summary>
        /// Unlike the other job view topics, this one includes the Client segment, which a matching
        /// subscription must repeat.
        /// </summary>
        [EventPublication("Global::ixleVan//Client//JobViewSummaryCountChanged", PublicationScope.Global)]
        public event EventHandler<vi.Arguments.JobViewSummaryEventArgs> JobViewSummaryCountChangedEvent;

        public void OnJobViewSummaryCountChanged(vi.Arguments.JobViewSummaryEventArgs e)
        {
            if (JobViewSummaryCountChangedEvent != null)
                JobViewSummaryCountChangedEvent(this, e);
        }
        #endregion

        #region LicenseChangedEvent
        [EventPublication("Global::ixleVan//LicensesChanged", PublicationScope.Global)]
        public event EventHandler<vi.Arguments.LicensesChangedEventArgs> LicensesChangedEvent;

        /// <summary>
        /// License changes, invalid, valid, validation messages and host license changes are five
        /// separate topics. A license-aware view may need several subscriptions.
        /// </summary>
        public void OnLicensesChanged(vi.Arguments.LicensesChangedEventArgs e)
        {
            if (LicensesChangedEvent != null)
                LicensesChangedEvent(this, e);
        }

        #endregion

        #region LicenseInvalidEvent
        [EventPublication("Global::ixleVan//LicenseInvalid", PublicationScope.Global)]
        public event EventHandler<vi.Arguments.LicenseInvalidEventArgs> LicenseInvalidEvent;

        /// <summary>
        /// An invalid license is reported on its own topic with its own args type, separate from
        /// LicenseValid.
        /// </summary>
        public void OnLicenseInvalid(vi.Arguments.LicenseInvalidEventArgs e)
        {
            if (LicenseInvalidEvent != null)
                LicenseInvalidEvent(this, e);
        }

        #endregion

        #region LicenseValidationMessageEvent
        [EventPublication("Global::ixleVan//LicenseValidationMessage", PublicationScope.Global)]
        public event EventHandler<vi.Arguments.LicenseValidationMessageEventArgs> LicenseValidationMessageEvent;

        /// <summary>
        /// Validation messages pass through untouched, with whatever text the server put in the
        /// args.
        /// </summary>
        public void OnLicenseValidationMessage(vi.Arguments.LicenseValidationMessageEventArgs e)
        {
            if (LicenseValidationMessageEvent != null)
                LicenseValidationMessageEvent(this, e);
        }

        #endregion

        #region HostLicenseChangeEvent
        [EventPublication("Global::ixleVan//HostLicenseChanged", PublicationScope.Global)]
        public event EventHandler<vi.Arguments.HostLicenseChangeEventArgs> HostLicenseChangeEvent;

        /// <summary>
        /// Host-level license changes use a topic distinct from LicensesChanged.
        /// </summary>
        public void OnHostLicenseChange(vi.Arguments.HostLicenseChangeEventArgs e)
        {
            if (HostLicenseChangeEvent != null)
                HostLicenseChangeEvent(this, e);
        }

        #endregion

        #region LicenseValidEvent
        [EventPublication("Global::ixleVan//LicenseValid", PublicationScope.Global)]
        public event EventHandler<vi.Arguments.LicenseValidEventArgs> LicenseValidEvent;

        /// <summary>
        /// A valid license result is published separately from the invalid one, so subscribers to
        /// either topic see only that outcome.
        /// </summary>
        public void OnLicenseValid(vi.Arguments.LicenseValidEventArgs e)
        {
            if (LicenseValidEvent != null)
                LicenseValidEvent(this, e);
        }

        #endregion

        #region LegacyBackupImportChangedEvent
        [EventPublication("Global::ixleVan//LegacyBackupImportChanged", PublicationScope.Global)]
        public event EventHandler<vi.Arguments.LegacyBackupImportEventArgs> LegacyBackupImportChangedEvent;

        /// <summary>
        /// Forwards legacy backup import progress or state as received.
        /// </summary>
        public void OnLegacyBackupImportChanged(vi.Arguments.LegacyBackupImportEventArgs e)
        {
            if (LegacyBackupImportChangedEvent != null)
                LegacyBackupImportChangedEvent(this, e);
        }

        #endregion

        #region BackupGroup

        #region BackupGroupChangedEvent
        /// <summary>
        /// Backup group changed, added and removed have separate topics, unlike connections, which
        /// share one. Each wraps the DTO in DataEventArgs.
        /// </summary>
        [EventPublication("Global::ixleVan//Client//BackupGroupChanged", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<vj.BackupGroupDTO>> BackupGroupChangedEvent;

        public void OnBackupGroupChanged(vj.BackupGroupDTO dto)
        {
            if (BackupGroupChangedEvent != null)
                BackupGroupChangedEvent(this, new DataEventArgs<vj.BackupGroupDTO>(dto));
        }

        #endregion

        #region BackupGroupAddedEvent
        [EventPublication("Global::ixleVan//Client//BackupGroupAdded", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<vj.BackupGroupDTO>> BackupGroupAddedEvent;

        /// <summary>
        /// The added group DTO is wrapped the same way as in OnBackupGroupChanged, so one handler
        /// signature fits all three backup group topics.
        /// </summary>
        public void OnBackupGroupAdded(vj.BackupGroupDTO dto)
        {
            if (BackupGroupAddedEvent != null)
                BackupGroupAddedEvent(this, new DataEventArgs<vj.BackupGroupDTO>(dto));
        }

        #endregion

        #region BackupGroupRemovedEvent
        [EventPublication("Global::ixleVan//Client//BackupGroupRemoved", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<vj.BackupGroupDTO>> BackupGroupRemovedEvent;

        /// <summary>
        /// A removed group is still delivered as a full DTO inside DataEventArgs.
        /// </summary>
        public void OnBackupGroupRemoved(vj.BackupGroupDTO dto)
        {
            if (BackupGroupRemovedEvent != null)
                BackupGroupRemovedEvent(this, new DataEventArgs<vj.BackupGroupDTO>(dto));
        }

        #endregion
        #endregion

        #region BugReportCompletedEvent
       [EventPublication("Global::ixleVan//Client//BugReportCompletedEvent", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<vd.BugReport>> BugReportCompletedEvent;

       /// <summary>
       /// Wraps the finished bug report in DataEventArgs, so subscribers read it from Data.
       /// </summary>
       public void OnBugReportCompleted(vd.BugReport result)
       {
           if (BugReportCompletedEvent != null)
               BugReportCompletedEvent(this, new DataEventArgs<vd.BugReport>(result));
       }

        #endregion

       #region JobDataPurgedEvent
       /// <summary>
       /// Raised by OnJobDataPurgeCompleted, so the method name and the event name differ. Search
       /// by topic to find subscribers.
       /// </summary>
       [EventPublication("Global::ixleVan//JobDataPurged", PublicationScope.Global)]
       public event EventHandler<EventArgs> JobDataPurgedEvent;

       /// <summary>
       /// Creates a new EventArgs instead of passing null, so handlers here can touch the args,
       /// unlike those for NoConnections or the refresh-begin topics.
       /// </summary>
       public void OnJobDataPurgeCompleted()
       {
           if( JobDataPurgedEvent != null )
               JobDataPurgedEvent( this, new EventArgs() );
       }
       #endregion

       #region FLR Failure
       /// <summary>
       /// This event is named without the Event suffix used elsewhere, and its topic carries the
       /// Client segment.
       /// </summary>
       [EventPublication("Global::ixleVan//Client//FlrFailure", PublicationScope.Global)]
       public event EventHandler<DataEventArgs<vi.Arguments.FlrFailureEventArgs>> FlrFailure;

       /// <summary>
       /// Wraps the facade argument object inside DataEventArgs, so subscribers reach it through
       /// Data rather than receiving it as the args directly.
       /// </summary>
       public void OnFlrFailure(vi.Arguments.FlrFailureEventArgs error)
       {
           if( FlrFailure != null )
               FlrFailure( this, new DataEventArgs<vi.Arguments.FlrFailureEventArgs>( error ) );
       }
       #endregion

       #region VAPPStatusMessage
       /// <summary>
       /// The event is VADeploymentUpdate, the topic ends in VaDeploymentStatusEvent and the
       /// raising method is OnVaProgressMessage. Each of the three names must be searched for
       /// separately.
       /// </summary>
       [EventPublication("Global::ixleVan//Client//VaDeploymentStatusEvent", PublicationScope.Global)]
       public event EventHandler<DataEventArgs<vi.Arguments.TaskStateChangeEventArgs>> VADeploymentUpdate;

       /// <summary>
       /// Wraps the task state change in DataEventArgs before publishing, the same way OnFlrFailure
       /// does.
       /// </summary>
       public void OnVaProgressMessage( vi.Arguments.TaskStateChangeEventArgs e )
       {
           if (VADeploymentUpdate != null )
               VADeploymentUpdate( this, new DataEventArgs<vi.Arguments.TaskStateChangeEventArgs>( e ) );
       }
       #endregion

        #endregion

        #endregion

        #region OverRidden Methods
        /// <summary>
        /// Overrides the MarshalByRefObject lease setup. Without it the default lease would expire,
        /// the object would be disconnected, and later server calls into this callback would fail.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            // No lease: the remoted callback object lives as long as the process.
            return null;
        }
        #endregion
    }
}
