/*
 * Relays notifications from the back-end facade to API clients. Each IClientCallback method either
 * raises one of this object's own events, or loops over the host callbacks supplied through
 * VAPIClients, maps the facade DTO into an API type and calls the matching client method. All
 * callers share the one instance returned by Get. VAPIClients must be assigned before any looping
 * method runs, because those loops enumerate that dictionary directly. Subscribing and
 * unsubscribing are lock-free; raising is synchronous except for EndAddAsync, whose handlers are
 * each started asynchronously.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Arguments;
using ixleVan.API.Services.Common.Enumerations;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Microsoft.Practices.CompositeUI.Utility;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.Logging;
using ixleVan.API.Services.Mapping;
using Zalvitec.ixleVan.Facade.BugReport;
namespace ixleVan.API.Services.Events
{
    /// <summary>
    /// Derives from MarshalByRefObject, so across remoting or application-domain boundaries it is
    /// reached through a proxy to this instance rather than passed as a copy.
    /// </summary>
    public sealed class VAPIClientCallback : MarshalByRefObject, IClientCallback
    {
        #region Private Variables

        /// <summary>
        /// Generated once when the singleton is constructed, so it stays fixed for the life of the
        /// process and every caller of ClientIdentifier sees the same value.
        /// </summary>
        private readonly Guid _clientIdentifier = Guid.NewGuid();
        /// <summary>
        /// Host callbacks keyed by Guid; only the values are used here. It starts null and no loop
        /// checks for null, so a notification arriving before VAPIClients is set throws
        /// NullReferenceException. Adding or removing entries while a loop is enumerating makes the
        /// enumerator throw InvalidOperationException.
        /// </summary>
        private Dictionary<Guid, IVAPIHostCallBack> vAPICallbacks;

        #endregion

        #region Constructors

        /// <summary>
        /// Private, so Get is the only way to obtain an instance.
        /// </summary>
        private VAPIClientCallback()
        {
        }
        #endregion

        #region Singleton Contact
        /// <summary>
        /// Built by the static field initializer before the type is first used, giving one shared
        /// object and one _clientIdentifier for all callers.
        /// </summary>
        private static readonly VAPIClientCallback _instance = new VAPIClientCallback();
        
        /// <summary>
        /// Returns the same instance on every call, so handlers subscribed through one caller are
        /// raised for notifications delivered by any other.
        /// </summary>
        public static VAPIClientCallback Get()
        {
            return _instance;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Write-only. It stores the caller's dictionary reference as given, without copying it, so
        /// later changes the owner makes to that dictionary are seen by the next notification.
        /// </summary>
        public Dictionary<Guid, IVAPIHostCallBack> VAPIClients
        {
            set { vAPICallbacks = value; }
        }

        public Guid ClientIdentifier
        {
            get { return _clientIdentifier; }
        } 
        #endregion

        #region Events

        /// <summary>
        /// Backing delegate for EndAddAsync; null means nobody is subscribed. OnEndAddAsync reads
        /// it.
        /// </summary>
        private EventHandler<AsyncResultArgs> endAddAsyncHandler;
        public event EventHandler<AsyncResultArgs> EndAddAsync
        {
            // Lock-free subscribe. Delegate.Combine builds a new immutable delegate, and
            // CompareExchange stores it only if the field still holds the snapshot taken at the
            // start of the pass. Example: this thread snapshots null, another thread then stores
            // h1, the exchange fails and returns h1, and the next pass combines h1 with value.
            add
            {
                EventHandler<AsyncResultArgs> eventHandler = this.endAddAsyncHandler;
                EventHandler<AsyncResultArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler<AsyncResultArgs> value2 = (EventHandler<AsyncResultArgs>)Delegate.Combine(eventHandler2, (Delegate)value);
                    // CompareExchange returns what the field held before the attempt, so it equals
                    // the snapshot only when the swap took effect; the loop condition tests that
                    // by reference through the object casts.
                    eventHandler = Interlocked.CompareExchange<EventHandler<AsyncResultArgs>>(ref this.endAddAsyncHandler, value2, eventHandler2);
                }
                while ((object)eventHandler != (object)eventHandler2);
            }
            // Mirrors add with Delegate.Remove, which drops the last occurrence of value from the
            // invocation list and leaves the list unchanged if value is absent. Removing the only
            // handler stores null.
            remove
            {
                EventHandler<AsyncResultArgs> eventHandler = this.endAddAsyncHandler;
                EventHandler<AsyncResultArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler<AsyncResultArgs> value2 = (EventHandler<AsyncResultArgs>)Delegate.Remove(eventHandler2, (Delegate)value);
                    eventHandler = Interlocked.CompareExchange<EventHandler<AsyncResultArgs>>(ref this.endAddAsyncHandler, value2, eventHandler2);
                }
                while ((object)eventHandler != (object)eventHandler2);
            }
        }

        /// <summary>
        /// Backing delegate for ServiceStatusChangedEvent, raised synchronously by
        /// OnServiceStatusChanged.
        /// </summary>
        private EventHandler<ServiceStatusChangedEventArgs> serviceStatusChangedHandler;
        public event EventHandler<ServiceStatusChangedEventArgs> ServiceStatusChangedEvent
        {
            // Same compare-and-swap retry loop as the EndAddAsync add accessor: combine with a
            // snapshot, try to store, and retry from the value actually found if another thread
            // got in first.
            add
            {
                EventHandler<ServiceStatusChangedEventArgs> eventHandler = this.serviceStatusChangedHandler;
                EventHandler<ServiceStatusChangedEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler<ServiceStatusChangedEventArgs> value2 = (EventHandler<ServiceStatusChangedEventArgs>)Delegate.Combine(eventHandler2, value);
                    eventHandler = Interlocked.CompareExchange(ref this.serviceStatusChangedHandler, value2, eventHandler2);
                }
                while ((eventHandler != eventHandler2));
            }
            // Remove counterpart of the loop above, using Delegate.Remove on the snapshot.
            remove
            {
                EventHandler<ServiceStatusChangedEventArgs> eventHandler = this.serviceStatusChangedHandler;
                EventHandler<ServiceStatusChangedEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler<ServiceStatusChangedEventArgs> value2 = (EventHandler<ServiceStatusChangedEventArgs>)Delegate.Remove(eventHandler2, value);
                    eventHandler = Interlocked.CompareExchange(ref this.serviceStatusChangedHandler, value2, eventHandler2);
                }
                while ((eventHandler != eventHandler2));
            }
        }

        /// <summary>
        /// Backing delegate for LicenseInvalidEvent, raised by OnLicenseInvalid with this object as
        /// sender.
        /// </summary>
        private EventHandler<LicenseInvalidEventArgs> licenseInvalidHandler;
        public event EventHandler<LicenseInvalidEventArgs> LicenseInvalidEvent
        {
            add
            {
                EventHandler<LicenseInvalidEventArgs> eventHandler = this.licenseInvalidHandler;
                EventHandler<LicenseInvalidEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler<LicenseInvalidEventArgs> value2 = (EventHandler<LicenseInvalidEventArgs>)Delegate.Combine(eventHandler2, value);
                    eventHandler = Interlocked.CompareExchange(ref this.licenseInvalidHandler, value2, eventHandler2);
                }
                while ((eventHandler != eventHandler2));
            }
            remove
            {
                EventHandler<LicenseInvalidEventArgs> eventHandler = this.licenseInvalidHandler;
                EventHandler<LicenseInvalidEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler<LicenseInvalidEventArgs> value2 = (EventHandler<LicenseInvalidEventArgs>)Delegate.Remove(eventHandler2, value);
                    eventHandler = Interlocked.CompareExchange(ref this.licenseInvalidHandler, value2, eventHandler2);
                }
                while ((eventHandler != eventHandler2));
            }
        }

        /// <summary>
        /// Backing delegate for LicenseValidEvent, raised by OnLicenseValid.
        /// </summary>
        private EventHandler<LicenseValidEventArgs> licenseValidHandler;
        public event EventHandler<LicenseValidEventArgs> LicenseValidEvent
        {
            add
            {
                EventHandler<LicenseValidEventArgs> eventHandler = this.licenseValidHandler;
                EventHandler<LicenseValidEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler<LicenseValidEventArgs> value2 = (EventHandler<LicenseValidEventArgs>)Delegate.Combine(eventHandler2, value);
                    eventHandler = Interlocked.CompareExchange(ref this.licenseValidHandler, value2, eventHandler2);
                }
                while ((eventHandler != eventHandler2));
            }
            remove
            {
                EventHandler<LicenseValidEventArgs> eventHandler = this.licenseValidHandler;
                EventHandler<LicenseValidEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler<LicenseValidEventArgs> value2 = (EventHandler<LicenseValidEventArgs>)Delegate.Remove(eventHandler2, value);
                    eventHandler = Interlocked.CompareExchange(ref this.licenseValidHandler, value2, eventHandler2);
                }
                while ((eventHandler != eventHandler2));
            }
        }

        /// <summary>
        /// Backing delegate for LicenseSaveEvent, raised by OnLicenseSave.
        /// </summary>
        private EventHandler<LicenseSaveEventArgs> licenseSaveHandler;
        public event EventHandler<LicenseSaveEventArgs> LicenseSaveEvent
        {
            add
            {
                EventHandler<LicenseSaveEventArgs> eventHandler = this.licenseSaveHandler;
                EventHandler<LicenseSaveEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler<LicenseSaveEventArgs> value2 = (EventHandler<LicenseSaveEventArgs>)Delegate.Combine(eventHandler2, value);
                    eventHandler = Interlocked.CompareExchange(ref this.licenseSaveHandler, value2, eventHandler2);
                }
                while ((eventHandler != eventHandler2));
            }
            remove
            {
                EventHandler<LicenseSaveEventArgs> eventHandler = this.licenseSaveHandler;
                EventHandler<LicenseSaveEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler<LicenseSaveEventArgs> value2 = (EventHandler<LicenseSaveEventArgs>)Delegate.Remove(eventHandler2, value);
                    eventHandler = Interlocked.CompareExchange(ref this.licenseSaveHandler, value2, eventHandler2);
                }
                while ((eventHandler != eventHandler2));
            }
        }

        /// <summary>
        /// Backing delegate for SendMsgAddAsyncEvent. SendMsgAddAsync raises it with the connection
        /// DTO as sender, not this object, and with the result wrapped in DataEventArgs.
        /// </summary>
        private EventHandler<DataEventArgs<AsyncResultArgs>> sendMsgAddAsyncHandler;
        public event EventHandler<DataEventArgs<AsyncResultArgs>> SendMsgAddAsyncEvent
        {
            add
            {
                EventHandler<DataEventArgs<AsyncResultArgs>> eventHandler = this.sendMsgAddAsyncHandler;
                EventHandler<DataEventArgs<AsyncResultArgs>> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler<DataEventArgs<AsyncResultArgs>> value2 = (EventHandler<DataEventArgs<AsyncResultArgs>>)Delegate.Combine(eventHandler2, value);
                    eventHandler = Interlocked.CompareExchange(ref this.sendMsgAddAsyncHandler, value2, eventHandler2);
                }
                while ((eventHandler != eventHandler2));
            }
            remove
            {
                EventHandler<DataEventArgs<AsyncResultArgs>> eventHandler = this.sendMsgAddAsyncHandler;
                EventHandler<DataEventArgs<AsyncResultArgs>> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler<DataEventArgs<AsyncResultArgs>> value2 = (EventHandler<DataEventArgs<AsyncResultArgs>>)Delegate.Remove(eventHandler2, value);
                    eventHandler = Interlocked.CompareExchange(ref this.sendMsgAddAsyncHandler, value2, eventHandler2);
                }
                while ((eventHandler != eventHandler2));
            }
        }

        /// <summary>
        /// Backing delegate for LicensesChangedEvent, raised by OnLicensesChanged.
        /// </summary>
        private EventHandler<LicensesChangedEventArgs> licensesChangedHandler;
        public event EventHandler<LicensesChangedEventArgs> LicensesChangedEvent
        {
            add
            {
                EventHandler<LicensesChangedEventArgs> eventHandler = this.licensesChangedHandler;
                EventHandler<LicensesChangedEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler<LicensesChangedEventArgs> value2 = (EventHandler<LicensesChangedEventArgs>)Delegate.Combine(eventHandler2, value);
                    eventHandler = Interlocked.CompareExchange(ref this.licensesChangedHandler, value2, eventHandler2);
                }
                while ((eventHandler != eventHandler2));
            }
            remove
            {
                EventHandler<LicensesChangedEventArgs> eventHandler = this.licensesChangedHandler;
                EventHandler<LicensesChangedEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler<LicensesChangedEventArgs> value2 = (EventHandler<LicensesChangedEventArgs>)Delegate.Remove(eventHandler2, value);
                    eventHandler = Interlocked.CompareExchange(ref this.licensesChangedHandler, value2, eventHandler2);
                }
                while ((eventHandler != eventHandler2));
            }
        }

        /// <summary>
        /// Backing delegate for LicenseValidationMessageEvent, raised by
        /// OnLicenseValidationMessage.
        /// </summary>
        private EventHandler<LicenseValidationMessageEventArgs> licenseValidationMessageHandler;
        public event EventHandler<LicenseValidationMessageEventArgs> LicenseValidationMessageEvent
        {
            add
            {
                EventHandler<LicenseValidationMessageEventArgs> eventHandler = this.licenseValidationMessageHandler;
                EventHandler<LicenseValidationMessageEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler<LicenseValidationMessageEventArgs> value2 = (EventHandler<LicenseValidationMessageEventArgs>)Delegate.Combine(eventHandler2, value);
                    eventHandler = Interlocked.CompareExchange(ref this.licenseValidationMessageHandler, value2, eventHandler2);
                }
                while ((eventHandler != eventHandler2));
            }
            remove
            {
                EventHandler<LicenseValidationMessageEventArgs> eventHandler = this.licenseValidationMessageHandler;
                EventHandler<LicenseValidationMessageEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler<LicenseValidationMessageEventArgs> value2 = (EventHandler<LicenseValidationMessageEventArgs>)Delegate.Remove(eventHandler2, value);
                    eventHandler = Interlocked.CompareExchange(ref this.licenseValidationMessageHandler, value2, eventHandler2);
                }
                while ((eventHandler != eventHandler2));
            }
        }

        /// <summary>
        /// Backing delegate for HostLicenseChangeEvent, raised by OnHostLicenseChange.
        /// </summary>
        private EventHandler<HostLicenseChangeEventArgs> hostLicenseChangeHandler;
        public event EventHandler<HostLicenseChangeEventArgs> HostLicenseChangeEvent
        {
            add
            {
                EventHandler<HostLicenseChangeEventArgs> eventHandler = this.hostLicenseChangeHandler;
                EventHandler<HostLicenseChangeEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler<HostLicenseChangeEventArgs> value2 = (EventHandler<HostLicenseChangeEventArgs>)Delegate.Combine(eventHandler2, value);
                    eventHandler = Interlocked.CompareExchange(ref this.hostLicenseChangeHandler, value2, eventHandler2);
                }
                while ((eventHandler != eventHandler2));
            }
            remove
            {
                EventHandler<HostLicenseChangeEventArgs> eventHandler = this.hostLicenseChangeHandler;
                EventHandler<HostLicenseChangeEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler<HostLicenseChangeEventArgs> value2 = (EventHandler<HostLicenseChangeEventArgs>)Delegate.Remove(eventHandler2, value);
                    eventHandler = Interlocked.CompareExchange(ref this.hostLicenseChangeHandler, value2, eventHandler2);
                }
                while ((eventHandler != eventHandler2));
            }
        }

        #endregion
        #region Events Support
        public delegate void ConnectionInfoEventHandler(ConnectionEventArgs e);

        /// <summary>
        /// Converts between the facade and API NotificationTypes enums by member name, not by
        /// numeric value. Example: facade Edit gives the string "Edit", which is parsed back as API
        /// Edit. A facade member with no API member of the same name makes Enum.Parse throw
        /// ArgumentException, and that exception propagates to the caller.
        /// </summary>
        private static ixleVan.API.Services.Common.Enumerations.NotificationTypes GetWcfNotificationType(Zalvitec.ixleVan.Facade.Enumerations.NotificationTypes rmType)
        {
			return (ixleVan.API.Services.Common.Enumerations.NotificationTypes) Enum.Parse(typeof(ixleVan.API.Services.Common.Enumerations.NotificationTypes), rmType.ToString());
        }

        /// <summary>
        /// Shared by OnConnectionAdded, OnConnectionRemoved and OnConnectionEdited. The client
        /// method is chosen from e.NotificationType, not from which wrapper made the call. An
        /// exception from mapping, from the switch default or from a client ends the loop, so
        /// clients later in the dictionary are not told and the leave log entry is not written.
        /// </summary>
        private void PublishConnectionChange(ConnectionDTOEventArgs e)
        {
            Logger.Get().EnterMethod("VAPIClientCallback::OnConnectionChanged");
            // e.ConnectionDTO must be non-null; it is dereferenced for logging before any client
            // is called.
            Logger.Get().WriteDebug(string.Format("ChangeType = {0}, ConnectionID = {1}", e.NotificationType, e.ConnectionDTO.ID));

            foreach (IVAPIHostCallBack callback in vAPICallbacks.Values)
            {
                Logger.Get().WriteDebug("Calling client: " + callback.ClientIdentifier());
                // A new Connection is built for each client, so clients never share one object.
                ixleVan.API.Types.Common.Connection wscon = new ixleVan.API.Types.Common.Connection();

                wscon.Id = e.ConnectionDTO.ID.ToString();
                // Uses the first credential, so Credentials must hold at least one entry or the
                // index throws.
                wscon.User = e.ConnectionDTO.Credentials[0].User;
                wscon.Host = e.ConnectionDTO.Host;

                // Matches the connection type by its name. Only "VirtualCenter" maps to
                // VirtualCenter; every other value becomes EsxHost.
                wscon.ConnectionType = e.ConnectionType.ToString() == "VirtualCenter" ? ixleVan.API.Types.Common.ConnectableType.VirtualCenter : ixleVan.API.Types.Common.ConnectableType.EsxHost;
                IList<Zalvitec.Common.DTO.Authorization.SshCredentialsDTO> sshcredentials = e.ConnectionDTO.Get<Zalvitec.Common.DTO.Authorization.SshCredentialsDTO>();
                IList<Zalvitec.Common.DTO.Authorization.WebServiceCredentialsDTO> webservicecredentials = e.ConnectionDTO.Get<Zalvitec.Common.DTO.Authorization.WebServiceCredentialsDTO>();
                // Each port comes from the first SSH or web-service credential. When a list is
                // null or empty, that port is left at the Connection type's default.
                if (sshcredentials != null && sshcredentials.Count > 0 )
                    wscon.SshPort = sshcredentials[0].Port;

                if (webservicecredentials != null && webservicecredentials.Count > 0)
                    wscon.SdkPort = webservicecredentials[0].Port;

                // Add, Remove and Edit map to the added, removed and changed client calls. Any
                // other API value, Moved included, reaches the default and throws.
                switch (GetWcfNotificationType(e.NotificationType))
                {
					case ixleVan.API.Services.Common.Enumerations.NotificationTypes.Add:
                        callback.OnConnectionAdded(wscon);
                        break;
					case ixleVan.API.Services.Common.Enumerations.NotificationTypes.Remove:
                        callback.OnConnectionRemoved(wscon);
                        break;
					case ixleVan.API.Services.Common.Enumerations.NotificationTypes.Edit:
                        callback.OnConnectionChanged(wscon);
                        break;
                    default:
                        throw new NotImplementedException("No such connection event defined.");
                }
            }
            Logger.Get().LeaveMethod("VAPIClientCallback::OnConnectionChanged");
        }

		/// <summary>
		/// Maps one inventory node to an API Entity and calls the client method chosen by wsType,
		/// which the Inventory wrappers below set. Unlike the connection and backup-group helpers,
		/// this one also handles Moved.
		/// </summary>
		private void PublishInventoryNodeChange(ixleVan.API.Services.Common.Enumerations.NotificationTypes wsType, IInventoryNode dto)
        {
            Logger.Get().EnterMethod("VAPIClientCallback::OnInventoryNodeChanged");

            foreach (IVAPIHostCallBack callback in vAPICallbacks.Values)
            {
				// The cast requires dto to be an InventoryNodeDTO; any other IInventoryNode
				// implementation throws InvalidCastException here. The mapping is repeated for
				// each client, so each gets its own Entity.
				ixleVan.API.Types.Inventory.Entity wsEntity = ixleVan.API.Services.Mapping.DescriptorMapper.FromDTO<ixleVan.API.Types.Inventory.Entity>((Zalvitec.ixleVan.Facade.DTO.InventoryNodeDTO)dto, false);
                
                // Callers in this class pass only Add, Remove, Edit or Moved, so the default is
                // reached only by other values.
                switch (wsType)
                {
					case ixleVan.API.Services.Common.Enumerations.NotificationTypes.Add:
                        callback.OnInventoryNodeAdded(wsEntity);
                        break;
					case ixleVan.API.Services.Common.Enumerations.NotificationTypes.Remove:
                        callback.OnInventoryNodeRemoved(wsEntity);
                        break;
					case ixleVan.API.Services.Common.Enumerations.NotificationTypes.Edit:
                        callback.OnInventoryNodeChanged(wsEntity);
                        break;
					case ixleVan.API.Services.Common.Enumerations.NotificationTypes.Moved:
						callback.OnInventoryNodeMoved(wsEntity);
						break;
                    default:
                        throw new NotImplementedException("No such inventory event defined.");
                }
            }
            Logger.Get().LeaveMethod("VAPIClientCallback::OnInventoryNodeChanged");
        }

		/// <summary>
		/// Same shape as PublishInventoryNodeChange, applied to backup groups and without a Moved
		/// case. The three OnBackupGroup wrappers supply Edit, Add or Remove.
		/// </summary>
		private void PublishBackupGroupChange(ixleVan.API.Services.Common.Enumerations.NotificationTypes wsType, Zalvitec.ixleVan.Facade.Jobs.BackupGroupDTO dto)
        {
            Logger.Get().EnterMethod("VAPIClientCallback::OnBackupGroupChanged");

            foreach (IVAPIHostCallBack callback in vAPICallbacks.Values)
            {
				// A BackupGroupDTO is mapped to the same API Entity type used for inventory nodes,
				// once for each client.
				ixleVan.API.Types.Inventory.Entity wsEntity = ixleVan.API.Services.Mapping.DescriptorMapper.FromDTO<ixleVan.API.Types.Inventory.Entity>(dto, false);
                
                switch (wsType)
                {
					case ixleVan.API.Services.Common.Enumerations.NotificationTypes.Add:
                        callback.OnBackupGroupAdded(wsEntity);
                        break;
					case ixleVan.API.Services.Common.Enumerations.NotificationTypes.Remove:
                        callback.OnBackupGroupRemoved(wsEntity);
                        break;
					case ixleVan.API.Services.Common.Enumerations.NotificationTypes.Edit:
                        callback.OnBackupGroupChanged(wsEntity);
                        break;
                    default:
                        throw new NotImplementedException("No such backup group event defined.");
                }
            }
            Logger.Get().LeaveMethod("VAPIClientCallback::OnBackupGroupChanged");
        }
        #endregion
        #region IClientCallback Members

        /// <summary>
        /// Raises ServiceStatusChangedEvent synchronously with this as sender and does nothing if
        /// nobody subscribes. Handlers run on the calling thread in subscription order, and one
        /// that throws stops those after it.
        /// </summary>
        public void OnServiceStatusChanged(ServiceStatusChangedEventArgs e)
        {
            if (this.serviceStatusChangedHandler != null)
                this.serviceStatusChangedHandler(this, e);
        }

        public void OnEndAddAsync(Zalvitec.Common.DTO.Authorization.ConnectionDTO dto, AsyncResultArgs result)
        {
            // Reads the field into a local once, so the null test and the iteration use the same
            // delegate even if a subscriber leaves in between.
            EventHandler<AsyncResultArgs> handler = this.endAddAsyncHandler;
            // Starts each subscriber separately with BeginInvoke, so a slow handler holds up
            // neither the others nor the caller. The connection DTO is passed as the sender
            // argument.
            if (handler != null)
                foreach (EventHandler<AsyncResultArgs> single in handler.GetInvocationList())
                    single.BeginInvoke(dto, result, null, null); // fire the async event
        }
        /// <summary>
        /// Raises SendMsgAddAsyncEvent on the calling thread, passing dto as sender and message
        /// wrapped in a new DataEventArgs.
        /// </summary>
        public void SendMsgAddAsync(Zalvitec.Common.DTO.Authorization.ConnectionDTO dto, AsyncResultArgs message)
        {
            if (this.sendMsgAddAsyncHandler != null)
                sendMsgAddAsyncHandler(dto, new DataEventArgs<AsyncResultArgs>(message));
        }
        /// <summary>
        /// Delegates to PublishConnectionChange. Because the client call depends only on
        /// e.NotificationType, this method and the removed and edited ones give the same result for
        /// the same argument.
        /// </summary>
        public void OnConnectionAdded(ConnectionDTOEventArgs e)
        {
            Logger.Get().EnterMethod("VAPIClientCallback::OnConnectionAdded");
            PublishConnectionChange(e);
            Logger.Get().EnterMethod("VAPIClientCallback::OnConnectionAdded");
        }
        /// <summary>
        /// Same path as OnConnectionAdded; only the logged method name differs.
        /// </summary>
        public void OnConnectionRemoved(ConnectionDTOEventArgs e)
        {
            Logger.Get().EnterMethod("VAPIClientCallback::OnConnectionRemoved");
            PublishConnectionChange(e);
            Logger.Get().EnterMethod("VAPIClientCallback::OnConnectionRemoved");
        }
        /// <summary>
        /// Same path as OnConnectionAdded; an Edit type in e leads to OnConnectionChanged on each
        /// client.
        /// </summary>
        public void OnConnectionEdited(ConnectionDTOEventArgs e)
        {
            Logger.Get().EnterMethod("VAPIClientCallback::OnConnectionEdited");
            PublishConnectionChange(e);
            Logger.Get().EnterMethod("VAPIClientCallback::OnConnectionEdited");
        }
        /// <summary>
        /// Forwards the no-connections signal, which has no arguments, to each client in dictionary
        /// order.
        /// </summary>
        public void OnNoConnections()
        {
            Logger.Get().EnterMethod("VAPIClientCallback::OnNoConnections");
            foreach (IVAPIHostCallBack callback in vAPICallbacks.Values)
            {
                callback.OnNoConnections();
            }
            Logger.Get().LeaveMethod("VAPIClientCallback::OnNoConnections");
        }

        #endregion

        #region IClientInventoryCallback Members

        /// <summary>
        /// Takes IInventoryNode rather than InventoryNodeDTO and reports Add. Clients therefore
        /// receive the same OnInventoryNodeAdded call as for InventoryNodeAdded, and nothing in the
        /// call marks the node as a root.
        /// </summary>
        public void InventoryRootAdded(IInventoryNode dto)
        {
            Logger.Get().LeaveMethod("VAPIClientCallback::InventoryRootAdded");
			PublishInventoryNodeChange(ixleVan.API.Services.Common.Enumerations.NotificationTypes.Add, dto);
            Logger.Get().LeaveMethod("VAPIClientCallback::InventoryRootAdded");
        }

        /// <summary>
        /// Tells each client that a refresh is starting; no node data is passed.
        /// </summary>
        public void InventoryRefreshBegin()
        {
            Logger.Get().LeaveMethod("VAPIClientCallback::InventoryRefreshBegin");
			foreach (IVAPIHostCallBack callback in vAPICallbacks.Values)
			{
				callback.OnInventoryRefreshBegin();
			}
            Logger.Get().LeaveMethod("VAPIClientCallback::InventoryRefreshBegin");
        }

        /// <summary>
        /// A removed root reaches clients as OnInventoryNodeRemoved, the same call
        /// InventoryNodeRemoved makes.
        /// </summary>
        public void InventoryRootRemoved(Zalvitec.ixleVan.Facade.DTO.InventoryNodeDTO dto)
        {
            Logger.Get().LeaveMethod("VAPIClientCallback::InventoryRootRemoved");
            PublishInventoryNodeChange(ixleVan.API.Services.Common.Enumerations.NotificationTypes.Remove, dto);
            Logger.Get().LeaveMethod("VAPIClientCallback::InventoryRootRemoved");
        }

        /// <summary>
        /// Reports the node as an Edit, which becomes OnInventoryNodeChanged on each client.
        /// </summary>
        public void InventoryNodeChanged(Zalvitec.ixleVan.Facade.DTO.InventoryNodeDTO dto)
        {
            Logger.Get().LeaveMethod("VAPIClientCallback::InventoryNodeChanged");
            PublishInventoryNodeChange(ixleVan.API.Services.Common.Enumerations.NotificationTypes.Edit, dto);
            Logger.Get().LeaveMethod("VAPIClientCallback::InventoryNodeChanged");
        }

        /// <summary>
        /// Reports an Add; clients get OnInventoryNodeAdded with the mapped Entity.
        /// </summary>
        public void InventoryNodeAdded(Zalvitec.ixleVan.Facade.DTO.InventoryNodeDTO dto)
        {
            Logger.Get().LeaveMethod("VAPIClientCallback::InventoryNodeAdded");
            PublishInventoryNodeChange(ixleVan.API.Services.Common.Enumerations.NotificationTypes.Add, dto);
            Logger.Get().LeaveMethod("VAPIClientCallback::InventoryNodeAdded");
        }

        /// <summary>
        /// The only method in this class that produces a Moved notification, which
        /// PublishInventoryNodeChange turns into OnInventoryNodeMoved.
        /// </summary>
        public void InventoryNodeMoved(Zalvitec.ixleVan.Facade.DTO.InventoryNodeDTO dto)
        {
            Logger.Get().LeaveMethod("VAPIClientCallback::InventoryNodeMoved");
            PublishInventoryNodeChange(ixleVan.API.Services.Common.Enumerations.NotificationTypes.Moved, dto);
            Logger.Get().LeaveMethod("VAPIClientCallback::InventoryNodeMoved");
        }

        /// <summary>
        /// Reports a Remove; clients get OnInventoryNodeRemoved.
        /// </summary>
        public void InventoryNodeRemoved(Zalvitec.ixleVan.Facade.DTO.InventoryNodeDTO dto)
        {
            Logger.Get().LeaveMethod("VAPIClientCallback::InventoryNodeRemoved");
            PublishInventoryNodeChange(ixleVan.API.Services.Common.Enumerations.NotificationTypes.Remove, dto);
            Logger.Get().LeaveMethod("VAPIClientCallback::InventoryNodeRemoved");
        }

		/// <summary>
		/// Forwards host-load completion to each client; nothing is passed with it.
		/// </summary>
		public void OnHostLoadCompleted()
		{
			Logger.Get().LeaveMethod("VAPIClientCallback::OnHostLoadCompleted");
			foreach (IVAPIHostCallBack callback in vAPICallbacks.Values)
			{
				callback.OnHostLoadCompleted();
			}
			Logger.Get().LeaveMethod("VAPIClientCallback::OnHostLoadCompleted");
		}
		
		#region IClientInventoryCallback Members


		public void PhysicalInventoryNodeBeginLoad(string connectionName)
		{
			throw new NotImplementedException();
		}

		public void PhysicalInventoryNodeAdded(IInventoryNode node)
		{
			throw new NotImplementedException();
		}

		public void PhysicalInventoryLoadFailure(Zalvitec.ixleVan.Facade.Arguments.InventoryLoadFailureEventArgs e)
		{
			throw new NotImplementedException();
		}

		public void PhysicalInventoryRefreshBegin()
		{
			throw new NotImplementedException();
		}

		public void PhysicalInventoryNodeRemoved(IInventoryNode inv)
		{
			throw new NotImplementedException();
		}
		#endregion

		/// <summary>
		/// Passes the connection name unchanged to each client's OnInventoryRootBeginLoad.
		/// </summary>
		public void InventoryRootBeginLoad(string connectionName)
		{
			Logger.Get().LeaveMethod("VAPIClientCallback::InventoryRootBeginLoad");
			foreach (IVAPIHostCallBack callback in vAPICallbacks.Values)
			{
				callback.OnInventoryRootBeginLoad(connectionName);
			}

			Logger.Get().LeaveMethod("VAPIClientCallback::InventoryRootBeginLoad");
		}

		/// <summary>
		/// For each client, builds a new event-args object that copies the connection name, error
		/// message and exception from e. The exception object is passed by reference, not cloned.
		/// </summary>
		public void InventoryLoadFailure(Zalvitec.ixleVan.Facade.Arguments.InventoryLoadFailureEventArgs e)
		{
			Logger.Get().LeaveMethod("VAPIClientCallback::InventoryRootBeginLoad");

			foreach (IVAPIHostCallBack callback in vAPICallbacks.Values)
			{
				callback.OnInventoryRootLoadFailure(new InventoryLoadFailureEventArgs
														{
															ConnectionName = e.ConnectionName,
															ErrorMessage = e.ErrorMessage,
															Exception = e.Exception
														});
			}

			Logger.Get().LeaveMethod("VAPIClientCallback::InventoryRootBeginLoad");

		}
        #endregion

		#region IClientJobCallback Members

		/// <summary>
		/// For each client, converts the notification type by name and maps the template to an API
		/// JobTemplate. e.JobTemplate must be non-null, because its ID is logged before the loop.
		/// </summary>
		public void OnJobTemplateChanged(Zalvitec.ixleVan.Facade.Jobs.JobTemplateEventArgs e)
		{
			Logger.Get().EnterMethod("VAPIClientCallback::OnJobTemplateChanged");
			Logger.Get().WriteDebug(string.Format("ChangeType = {0}, JobTemplateID = {1}", e.NotificationType, e.JobTemplate.ID));
			foreach (IVAPIHostCallBack callback in vAPICallbacks.Values)
			{
				Logger.Get().WriteDebug("Calling client: " + callback.ClientIdentifier());
				callback.OnJobTemplateChanged(new JobTemplateEventArgs
				{
					NotificationType = GetWcfNotificationType(e.NotificationType),
					JobTemplate = DescriptorMapper.FromDTO<ixleVan.API.Types.Job.JobTemplate>(e.JobTemplate,false),
				});
			}
			Logger.Get().LeaveMethod("VAPIClientCallback::OnJobTemplateChanged");
		}
		public void OnSendMsgAddOrUpdateRepository(AddOrUpdateRepositoryEventArgs e) { throw new NotImplementedException(); }


		/// <summary>
		/// Works like OnJobTemplateChanged, for jobs. The type conversion is written inline but
		/// follows the same Enum.Parse-by-name rule as GetWcfNotificationType, so a name with no
		/// API match throws ArgumentException.
		/// </summary>
		public void OnJobChanged(JobChangedEventArgs e)
		{
			Logger.Get().EnterMethod("VAPIClientCallback::OnJobChanged");
			Logger.Get().WriteDebug(string.Format("ChangeType = {0}, JobID = {1}", e.NotificationType, e.Job.ID));

			foreach (IVAPIHostCallBack callback in vAPICallbacks.Values)
			{
				Logger.Get().WriteDebug("Calling client: " + callback.ClientIdentifier());
				callback.OnJobChanged(new JobEventArgs
											{
												NotificationType = (ixleVan.API.Services.Common.Enumerations.NotificationTypes)Enum.Parse(typeof(ixleVan.API.Services.Common.Enumerations.NotificationTypes), e.NotificationType.ToString()),
												Job = DescriptorMapper.FromDTO<ixleVan.API.Services.JobService.Job>(e.Job, false)
											});
			}
			Logger.Get().LeaveMethod("VAPIClientCallback::OnJobChanged");
		}
		/// <summary>
		/// Forwards only the mapped task, once per client; no notification type is included in the
		/// client call.
		/// </summary>
		public void OnJobTaskChanged(JobTaskChangedEventArgs e)
		{
			Logger.Get().EnterMethod("VAPIClientCallback::OnJobTaskChanged");
			foreach (IVAPIHostCallBack callback in vAPICallbacks.Values)
			{

				callback.OnJobTaskChanged(DescriptorMapper.FromDTO<ixleVan.API.Services.JobService.Task>(e.JobTask, false));
			}
			Logger.Get().LeaveMethod("VAPIClientCallback::OnJobTaskChanged");
		}
		public void OnJobViewRecentChanged(JobViewRecentChangedEventArgs e) { throw new NotImplementedException("Event OnJobViewRecentChanged is no longer supported"); }
		public void OnJobViewUpcomingChanged(JobViewUpcomingChangedEventArgs e) { throw new NotImplementedException("Event OnJobViewUpcomingChanged is no longer supported"); }
		public void OnJobViewCurrentChanged(JobViewCurrentChangedEventArgs e) { throw new NotImplementedException("Event OnJobViewCurrentChanged is no longer supported"); }
		public void OnJobViewSummaryCountChanged(JobViewSummaryEventArgs e) { throw new NotImplementedException("Event OnJobViewSummaryCountChanged is no longer supported"); }

		public void OnUpdateNextRunTime() { throw new NotImplementedException("Event OnUpdateNextRunTime is no longer supported"); }

        #endregion
        #region IClientRepositoryCallback Members
        /// <summary>
        /// Maps the repository DTO to an API Repository and sends it with the converted change
        /// type. Unlike save points, one client method receives adds, removes and edits alike.
        /// </summary>
        public void OnRepositoryChanged(Zalvitec.ixleVan.Facade.Repositories.RepositoryEventArgs e)
        {
            Logger.Get().EnterMethod("VAPIClientCallback::OnRepositoryChanged");
            Logger.Get().WriteDebug(string.Format("ChangeType = {0}, RepositoryID = {1}", e.NotificationType, e.RepositoryTemplate.ID));
            foreach (IVAPIHostCallBack callback in vAPICallbacks.Values)
            {
                Logger.Get().WriteDebug("Calling client: " + callback.ClientIdentifier());
                callback.OnRepositoryChanged(new RepositoryEventArgs
                {
					NotificationType = GetWcfNotificationType(e.NotificationType),
					RepositoryTemplate = DescriptorMapper.FromDTO<ixleVan.API.Types.Storage.Repository>(e.RepositoryTemplate, false)
                });
            }
            Logger.Get().LeaveMethod("VAPIClientCallback::OnRepositoryChanged");
        }

        /// <summary>
        /// Turns one facade notification into one of three client methods according to the change
        /// type. The type and the mapped SavePoint are recomputed for each client.
        /// </summary>
        public void OnSavePointChanged(SavePointChangedEventArgs e)
        {
            Logger.Get().EnterMethod("VAPIClientCallback::OnSavePointChanged");
            Logger.Get().WriteDebug(string.Format("ChangeType = {0}, SavepointID = {1}", e.NotificationType, e.SavePointTemplate.ID));
            foreach (IVAPIHostCallBack callback in vAPICallbacks.Values)
            {
                // The unqualified NotificationTypes here is the API enum brought in by the using
                // directive, which is the type GetWcfNotificationType returns.
                NotificationTypes type = GetWcfNotificationType(e.NotificationType);
                ixleVan.API.Types.Storage.SavePoint wsTempatePoint = DescriptorMapper.FromDTO<ixleVan.API.Types.Storage.SavePoint>(e.SavePointTemplate, false);
                // Values other than Add, Remove and Edit throw NotImplementedException, which ends
                // the loop for the remaining clients.
                switch (type)
                {
                    case NotificationTypes.Add:
                        callback.OnSavePointAdded(wsTempatePoint);
                        break;
                    case NotificationTypes.Remove:
                        callback.OnSavePointRemoved(wsTempatePoint);
                        break;
                    case NotificationTypes.Edit:
                        callback.OnSavePointChanged(wsTempatePoint);
                        break;
                    default:
                        throw new NotImplementedException("No such savepoint event defined.");
                }


            }
            Logger.Get().LeaveMethod("VAPIClientCallback::OnSavePointChanged");
        }


		/// <summary>
		/// Failure counterpart of OnSavePointChanged. The facade exception and the mapped SavePoint
		/// travel together in SavePointExceptionEventArgs, and the change type selects the added,
		/// removed or changed failure method.
		/// </summary>
		public void OnSavePointChangedFailure(Zalvitec.ixleVan.Facade.Repositories.SavePointChangedFailureEventArgs e)
        {
            Logger.Get().EnterMethod("VAPIClientCallback::OnSavePointChangedFailure");
            foreach (IVAPIHostCallBack callback in vAPICallbacks.Values)
            {
				ixleVan.API.Services.Common.Enumerations.NotificationTypes type = GetWcfNotificationType(e.NotificationType);
				ixleVan.API.Types.Storage.SavePoint wsTempatePoint = DescriptorMapper.FromDTO<ixleVan.API.Types.Storage.SavePoint>(e.SavePointTemplate, false);
				SavePointExceptionEventArgs eventArgs = new SavePointExceptionEventArgs { Exception = e.Exception, SavePoint = wsTempatePoint };

				switch (type)
				{
					case ixleVan.API.Services.Common.Enumerations.NotificationTypes.Add:
						callback.OnSavePointAddedFailure(eventArgs);
						break;
					case ixleVan.API.Services.Common.Enumerations.NotificationTypes.Remove:
						callback.OnSavePointRemovedFailure(eventArgs);
						break;
					case ixleVan.API.Services.Common.Enumerations.NotificationTypes.Edit:
						callback.OnSavePointChangedFailure(eventArgs);
						break;
					default:
						throw new NotImplementedException("No such savepoint event defined.");
				}
            }
            Logger.Get().LeaveMethod("VAPIClientCallback::OnSavePointChangedFailure");
        }

        /// <summary>
        /// Delete progress reaches clients through OnSavePointRemovedFailure. It carries the Total,
        /// Processed and Errored counters and the exception from e, along with the mapped
        /// SavePoint.
        /// </summary>
        public void OnSavePointDeleteStatusChanged(SavePointDeleteStatusChangedEventArgs e)
        {
            Logger.Get().EnterMethod("VAPIClientCallback::OnSavePointDeleteStatusChanged");
            foreach (IVAPIHostCallBack callback in vAPICallbacks.Values)
            {
				ixleVan.API.Types.Storage.SavePoint wsTempatePoint = DescriptorMapper.FromDTO<ixleVan.API.Types.Storage.SavePoint>(e.SavePointTemplate, false);
				// CurrentStatus is converted by member name, so each facade status needs an API
				// SavePointDeleteStatus member with the same name, or Enum.Parse throws
				// ArgumentException.
				SavePointDeleteExceptionEventArgs eventArgs = new SavePointDeleteExceptionEventArgs
																{
																	CurrentStatus = (ixleVan.API.Services.Common.Enumerations.SavePointDeleteStatus)Enum.Parse(typeof(ixleVan.API.Services.Common.Enumerations.SavePointDeleteStatus), e.CurrentStatus.ToString()),
																	Errored = e.Errored,
																	Processed = e.Processed,
																	Exception = e.Exception,
																	SavePoint = wsTempatePoint,
																	Total = e.Total,
																};

				callback.OnSavePointRemovedFailure(eventArgs);
            }
            Logger.Get().LeaveMethod("VAPIClientCallback::OnSavePointDeleteStatusChanged");
        }
        /// <summary>
        /// For each client, copies five fields of the facade SavePointVMDTO into a new API
        /// SavePointVM. e.DTO must be non-null.
        /// </summary>
        public void OnSavePointVMChanged(SavePointVMChangedEventArgs e)
        {
            Logger.Get().EnterMethod("VAPIClientCallback::OnSavePointVMChanged");
            foreach (IVAPIHostCallBack callback in vAPICallbacks.Values)
            {
                Zalvitec.ixleVan.Facade.Repositories.SavePointVMDTO dto = e.DTO;

            	ixleVan.API.Services.Common.SavePointVM svm = new ixleVan.API.Services.Common.SavePointVM
            	                                              	{
            	                                              		RepositoryID = dto.RepositoryID,
            	                                              		Total = dto.Total,
            	                                              		VMHost = dto.VMHost,
            	                                              		VMName = dto.VMName,
            	                                              		VMUUID = dto.VMUUID
            	                                              	};
				callback.OnSavePointVMChanged(svm);
            }
            Logger.Get().LeaveMethod("VAPIClientCallback::OnSavePointVMChanged");
        }

        #endregion

        # region IClientLicensingCallback Members
        /// <summary>
        /// The licensing notifications do not go to the host callbacks. Each raises this object's
        /// own event synchronously with this as sender, and does nothing when nobody subscribes.
        /// </summary>
        public void OnLicensesChanged(LicensesChangedEventArgs e)
        {
            if (this.licensesChangedHandler != null)
                this.licensesChangedHandler(this, e);
        }

        /// <summary>
        /// Raises LicenseInvalidEvent on the calling thread with e passed through unchanged.
        /// </summary>
        public void OnLicenseInvalid(LicenseInvalidEventArgs e)
        {
            if (this.licenseInvalidHandler != null)
                this.licenseInvalidHandler(this, e);
        }

		/// <summary>
		/// Raises LicenseValidationMessageEvent with e passed through unchanged.
		/// </summary>
		public void OnLicenseValidationMessage(LicenseValidationMessageEventArgs e)
		{
			if (this.licenseValidationMessageHandler != null)
				this.licenseValidationMessageHandler(this, e);
		}

        /// <summary>
        /// Raises HostLicenseChangeEvent with e passed through unchanged.
        /// </summary>
        public void OnHostLicenseChange(HostLicenseChangeEventArgs e)
        {
            if (this.hostLicenseChangeHandler != null)
                this.hostLicenseChangeHandler(this, e);
        }

        /// <summary>
        /// Raises LicenseValidEvent with e passed through unchanged.
        /// </summary>
        public void OnLicenseValid(LicenseValidEventArgs e)
        {
            if (this.licenseValidHandler != null)
                this.licenseValidHandler(this, e);
        }

        /// <summary>
        /// Raises LicenseSaveEvent with e passed through unchanged.
        /// </summary>
        public void OnLicenseSave(LicenseSaveEventArgs e)
        {
            if (this.licenseSaveHandler != null)
                this.licenseSaveHandler(this, e);
        }
		public void OnLegacyBackupImportChanged(LegacyBackupImportEventArgs e){ throw new NotImplementedException(); }
        #endregion
        #region Backup Groups

        /// <summary>
        /// Passes Edit, so clients receive OnBackupGroupChanged.
        /// </summary>
        public void OnBackupGroupChanged(BackupGroupDTO dto)
        {
            Logger.Get().LeaveMethod("VAPIClientCallback::BackupGroupChanged");
            PublishBackupGroupChange(ixleVan.API.Services.Common.Enumerations.NotificationTypes.Edit, dto);
            Logger.Get().LeaveMethod("VAPIClientCallback::BackupGroupChanged");
        }

        /// <summary>
        /// Passes Add, so clients receive OnBackupGroupAdded.
        /// </summary>
        public void OnBackupGroupAdded(BackupGroupDTO dto)
        {
            Logger.Get().LeaveMethod("VAPIClientCallback::BackupGroupAdded");
            PublishBackupGroupChange(ixleVan.API.Services.Common.Enumerations.NotificationTypes.Add, dto);
            Logger.Get().LeaveMethod("VAPIClientCallback::BackupGroupAdded");
        }

        /// <summary>
        /// Passes Remove, so clients receive OnBackupGroupRemoved.
        /// </summary>
        public void OnBackupGroupRemoved(BackupGroupDTO dto)
        {
            Logger.Get().LeaveMethod("VAPIClientCallback::BackupGroupRemoved");
            PublishBackupGroupChange(ixleVan.API.Services.Common.Enumerations.NotificationTypes.Remove, dto);
            Logger.Get().LeaveMethod("VAPIClientCallback::BackupGroupRemoved");
        }
        #endregion


        #region Bug Report
        public void OnBugReportCompleted(BugReport result) { throw new NotImplementedException(); }
        #endregion
        #region Data Purge
        public void OnJobDataPurgeCompleted() { throw new NotImplementedException(); }
        #endregion

        #region Fast File Recovery
        public void OnFlrFailure(Zalvitec.ixleVan.Facade.Arguments.FlrFailureEventArgs error)
        {
            
        }
        #endregion


        #region VAProgress
        public void OnVaProgressMessage(TaskStateChangeEventArgs e)
        {
            throw new NotImplementedException();
        }
        #endregion


        #region Hack to keep it alive forever
        /// <summary>
        /// Returning null gives this remoted object an infinite lease. .NET Remoting then does not
        /// disconnect it when a default lease would expire, and proxies held by remote callers stay
        /// usable.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
        #endregion
    }
}
