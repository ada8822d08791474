/*
 * Watches one Vim endpoint for new events on a background thread and republishes the ones it
 * recognises through ManagedObjectEventOccurred. Start picks a worker loop by version string
 * ("5.0", "4.0", anything else). The loop connects through VimConnector, registers a property
 * filter on the event manager's latestEvent property, and then blocks in repeated waits for
 * updates. Each new event is logged and handed to the thread pool, where the matching ProcessEvent
 * variant maps it to a specific args type or drops it. Stop and Dispose only raise the _abort
 * flag; the worker checks it between waits and ends itself with a thread abort, releasing the
 * connector and clearing IsRunning as it exits.
 */
using System;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.Common.DTO.Authorization;
using System.Threading;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.Vmware.Vim20;
using System.Net;
using System.Web.Services.Protocols;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Vim
{
    /// <summary>
    /// Each instance holds one worker thread reference and one connector. The fields are shared by
    /// the caller's thread (Start, Stop), the worker thread, and thread-pool items, which read
    /// _connector when they run.
    /// </summary>
    internal class VimMonitor :
        IEventMonitoringVao,
        IVirtualizationMonitorEvents,
        IManagedObjectMonitorEvents,
        IDisposable
    {
        #region Vim Event stuff

        /// <summary>
        /// Null means there is no live session. The worker retries construction until it succeeds,
        /// and every exit from the monitoring try block disposes the connector and sets the field
        /// back to null. Queued event handlers check the field and skip their event when they find
        /// it null.
        /// </summary>
        VimConnector _connector;
        private readonly WebServiceConnectionDTO _connectionInfo;
        /// <summary>
        /// Chooses both the worker loop and the proxy types passed to VimConnector. It starts at
        /// "2.0", and the one-argument constructor leaves it at that value.
        /// </summary>
        private string _version = "2.0";
        /// <summary>
        /// Overwritten by each Start that finds IsRunning false. Nothing here joins or aborts the
        /// thread from outside; it finishes on its own after it notices the flag.
        /// </summary>
        Thread _workerThread;
        /// <summary>
        /// Set by Stop, by AbortAndLog and by the inner abort handler, and read by CheckAbort on
        /// the worker, which turns a true value into a thread abort. Start clears it before a new
        /// worker is launched.
        /// </summary>
        private bool _abort = false;

        /// <summary>
        /// Static, so it counts live worker loops across all instances rather than per monitor.
        /// Each loop increments it when it starts and decrements it in its outermost finally; the
        /// value is only used in debug log lines.
        /// </summary>
        private static int _monitorCount = 0;

        /// <summary>
        /// A null or empty version falls back to "2.0", which Start treats the same as any value
        /// other than "4.0" or "5.0".
        /// </summary>
        internal VimMonitor(WebServiceConnectionDTO info, string version)
        {
            _connectionInfo = info;
            if (string.IsNullOrEmpty(version))
            { version = "2.0"; }
            _version = version;
        }

        /// <summary>
        /// Leaves _version at its initializer "2.0", so Start runs the default WaitForUpdates loop
        /// with the version 2.0 proxy types.
        /// </summary>
        internal VimMonitor(WebServiceConnectionDTO info)
        {
            _connectionInfo = info;
        }

        /// <summary>
        /// Raised from thread-pool threads for mapped server events and from the worker thread for
        /// connected and disconnected notices. Handlers can therefore run concurrently with each
        /// other and in an order that differs from the server's event order.
        /// </summary>
        public event EventHandler<ManagedObjectMonitorEventArgs> ManagedObjectEventOccurred;

        /// <summary>
        /// Launches the worker thread and returns without waiting for it to connect.
        /// </summary>
        public void Start()
        {
            // IsRunning is set by the worker itself, not here, so it turns true only once the new
            // thread has entered its loop method.
            if (IsRunning) // Only start the thread if it is not already running
            {
                return;
            }

            // Cleared before the new thread exists. Otherwise a flag left over from an earlier
            // Stop or error would end the new loop at its first CheckAbort.
            _abort = false;

            // The name carries host, version and local start time, which tells monitor threads
            // apart in debuggers and logs when several run at once.
            string threadName = string.Format("Event Monitoring of {0} Vim Version {1} [Started at {2}]", _connectionInfo.Host, _version, DateTime.Now);

            // Background threads do not keep the process alive, so a monitor that is never stopped
            // does not hold up shutdown.
            _workerThread = new Thread(WaitForUpdates) { IsBackground = true, Name = threadName };

            // Version strings are matched exactly. "5.0" and "4.0" get loops that use their own
            // proxy types, and every other value, such as "2.0" or "4.1", runs WaitForUpdates.
            switch (_version)
            {
                case "5.0":
                    _workerThread = new Thread(WaitForUpdates50) { IsBackground = true, Name = threadName };
                    break;

                case "4.0":
                    _workerThread = new Thread(WaitForUpdates40) { IsBackground = true, Name = threadName };
                    break;

                default:
                    _workerThread = new Thread(WaitForUpdates) { IsBackground = true, Name = threadName };
                    break;
            }

            // Returns at once; the thread marks IsRunning true as its first step inside the chosen
            // loop method.
            _workerThread.Start();
        }

        /// <summary>
        /// Only raises the flag. The worker sees it at its next CheckAbort, which runs on each
        /// connect attempt and before each wait call, so a wait already blocked on the server has
        /// to return first. Disconnecting and clearing IsRunning happen later on the worker thread.
        /// </summary>
        public void Stop()
        {
            // Only stop if the thread IS running
            if (!IsRunning)
            {
                return;
            }

            // No lock or memory barrier is used; the worker simply reads the field on its next
            // check.
            _abort = true;
        }

        /// <summary>
        /// Written only by the worker loops: set true when a loop starts and false in its outermost
        /// finally. A Stop issued before the new thread has set it true returns without raising the
        /// flag.
        /// </summary>
        public bool IsRunning
        {
            get;
            private set;
        }

        /// <summary>
        /// Does not release the connector or wait for the thread. The worker disposes the connector
        /// itself when it reacts to the flag raised by Stop.
        /// </summary>
        public void Dispose()
        {
            Stop();
        }

        /// <summary>
        /// Runs on a thread-pool thread for each event that the default loop receives. It tests the
        /// event against the version 2.0 proxy types in a fixed if/else order and builds args from
        /// the entity reference's Value, the entity name, the user and the formatted message. It
        /// then raises ManagedObjectEventOccurred at most once. Events that match no branch, and
        /// task ids absent from the switch, are dropped.
        /// </summary>
        private void ProcessEvent(WebServiceConnectionDTO c, object e)
        {
            // With no subscriber nothing is built. Events that arrive before anyone subscribes are
            // lost, not queued.
            if (ManagedObjectEventOccurred == null) return;

            ManagedObjectMonitorEventArgs args = null;

            // Each VM branch passes the Value of the event's vm reference together with the
            // machine's name. Subscribers therefore identify the machine by that value and never
            // receive the proxy reference object.
            if (e is VmPoweredOnEvent)
            {
                var vmE = e as VmPoweredOnEvent;
                args = new VmPoweredOnEventArgs(c, vmE.vm.vm.Value, vmE.vm.name, vmE.userName, vmE.fullFormattedMessage);
            }
            else if (e is VmStartingEvent)
            {
                var vmE = e as VmStartingEvent;
                args = new VmStartingEventArgs(c, vmE.vm.vm.Value, vmE.vm.name, vmE.userName, vmE.fullFormattedMessage);
            }
            else if (e is VmPoweredOffEvent)
            {
                var vmE = e as VmPoweredOffEvent;
                args = new VmPoweredOffEventArgs(c, vmE.vm.vm.Value, vmE.vm.name, vmE.userName, vmE.fullFormattedMessage);
            }
            else if (e is VmStoppingEvent)
            {
                var vmE = e as VmStoppingEvent;
                // A stopping event is delivered as VmPoweredOffEventArgs, the same args type as a
                // powered-off event, so a subscriber cannot tell the two apart by type.
                args = new VmPoweredOffEventArgs(c, vmE.vm.vm.Value, vmE.vm.name, vmE.userName, vmE.fullFormattedMessage);
            }
            else if (e is VmSuspendedEvent)
            {
                var vmE = e as VmSuspendedEvent;
                args = new VmSuspendedEventArgs(c, vmE.vm.vm.Value, vmE.vm.name, vmE.userName, vmE.fullFormattedMessage);
            }
            else if (e is VmResourcePoolMovedEvent)
            {
                var vmE = e as VmResourcePoolMovedEvent;
                args = new VmResourcePoolMovedEventArgs(c, vmE.vm.vm.Value, vmE.vm.name, vmE.userName, vmE.fullFormattedMessage);
            }
            else if (e is VmRenamedEvent)
            {
                var vmE = e as VmRenamedEvent;
                args = new VmRenamedEventArgs(c, vmE.vm.vm.Value, vmE.vm.name, vmE.userName, vmE.fullFormattedMessage);
            }
            else if (e is VmReconfiguredEvent)
            {
                var vmE = e as VmReconfiguredEvent;
                // Reconfiguration is the only VM case that also forwards the event's configSpec to
                // its args.
                args = new VmReconfiguredEventArgs(c, vmE.configSpec, vmE.vm.vm.Value, vmE.vm.name, vmE.userName, vmE.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim40.VmReconfiguredEvent)
            {
                var vmE = e as Zalvitec.Vmware.Vim40.VmReconfiguredEvent;
                args = new VmReconfiguredEventArgs(c, vmE.configSpec, vmE.vm.vm.Value, vmE.vm.name, vmE.userName, vmE.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim50.VmReconfiguredEvent)
            {
                var vmE = e as Zalvitec.Vmware.Vim50.VmReconfiguredEvent;
                args = new VmReconfiguredEventArgs(c, vmE.configSpec, vmE.vm.vm.Value, vmE.vm.name, vmE.userName, vmE.fullFormattedMessage);
            }
            else if (e is VmMigratedEvent)
            {
                var vmE = e as VmMigratedEvent;
                args = new VmMigratedEventArgs(c, vmE.vm.vm.Value, vmE.vm.name, vmE.userName, vmE.fullFormattedMessage);
            }
            else if (e is VmRemovedEvent)
            {
                var vmE = e as VmRemovedEvent;
                args = new VmRemovedEventArgs(c, vmE.vm.vm.Value, vmE.vm.name, vmE.userName, vmE.fullFormattedMessage);
            }
            else if (e is VmRegisteredEvent)
            {
                var vmE = e as VmRegisteredEvent;
                args = new VmRegisteredEventArgs(c, vmE.vm.vm.Value, vmE.vm.name, vmE.userName, vmE.fullFormattedMessage);
            }
            else if (e is VmCreatedEvent)
            {
                var vmE = e as VmCreatedEvent;
                args = new VmCreatedEventArgs(c, vmE.vm.vm.Value, vmE.vm.name, vmE.userName, vmE.fullFormattedMessage);
            }
            else if (e is VmOrphanedEvent)
            {
                var vmE = e as VmOrphanedEvent;
                args = new VmOrphanedEventArgs(c, vmE.vm.vm.Value, vmE.vm.name, vmE.userName, vmE.fullFormattedMessage);
            }
            else if (e is VmDisconnectedEvent)
            {
                var vmE = e as VmDisconnectedEvent;
                args = new VmDisconnectedEventArgs(c, vmE.vm.vm.Value, vmE.vm.name, vmE.userName, vmE.fullFormattedMessage);
            }
            else if (e is VmDiscoveredEvent)
            {
                var vmE = e as VmDiscoveredEvent;
                args = new VmDiscoveredEventArgs(c, vmE.vm.vm.Value, vmE.vm.name, vmE.userName, vmE.fullFormattedMessage);
            }
            else if (e is VmRelocatedEvent)
            {
                var vmE = e as VmRelocatedEvent;
                args = new VmRelocatedEventArgs(c, vmE.vm.vm.Value, vmE.vm.name, vmE.userName, vmE.fullFormattedMessage);
            }
            else if (e is VmClonedEvent)
            {
                var vmE = e as VmClonedEvent;
                args = new VmClonedEventArgs(c, vmE.vm.vm.Value, vmE.vm.name, vmE.userName, vmE.fullFormattedMessage);
            }
            else if (e is VmConnectedEvent)
            {
                var vmE = e as VmConnectedEvent;
                args = new VmConnectedEventArgs(c, vmE.vm.vm.Value, vmE.vm.name, vmE.userName, vmE.fullFormattedMessage);
            }
            else if (e is ResourcePoolReconfiguredEvent)
            {
                // Resource pool events take their reference and name from the event's resourcePool
                // member instead of vm.
                var rpE = e as ResourcePoolReconfiguredEvent;
                args = new ResourcePoolReconfiguredEventArgs(c, rpE.resourcePool.resourcePool.Value, rpE.resourcePool.name, rpE.userName, rpE.fullFormattedMessage);
            }
            else if (e is ResourcePoolDestroyedEvent)
            {
                var rpE = e as ResourcePoolDestroyedEvent;
                args = new ResourcePoolDestroyedEventArgs(c, rpE.resourcePool.resourcePool.Value, rpE.resourcePool.name, rpE.userName, rpE.fullFormattedMessage);
            }
            else if (e is ResourcePoolCreatedEvent)
            {
                var rpE = e as ResourcePoolCreatedEvent;
                args = new ResourcePoolCreatedEventArgs(c, rpE.resourcePool.resourcePool.Value, rpE.resourcePool.name, rpE.userName, rpE.fullFormattedMessage);
            }
            else if (e is ResourcePoolMovedEvent)
            {
                var rpE = e as ResourcePoolMovedEvent;
                args = new ResourcePoolMovedEventArgs(c, rpE.resourcePool.resourcePool.Value, rpE.resourcePool.name, rpE.userName, rpE.fullFormattedMessage);
            }
            else if (e is EnteredMaintenanceModeEvent)
            {
                // Maintenance-mode events, and host added, removed, disconnected and connected
                // events, all identify the host through the event's host member.
                var mmE = e as EnteredMaintenanceModeEvent;
                args = new EnteredMaintenanceModeEventArgs(c, mmE.host.host.Value, mmE.host.name, mmE.userName, mmE.fullFormattedMessage);
            }
            else if (e is ExitMaintenanceModeEvent)
            {
                var mmE = e as ExitMaintenanceModeEvent;
                args = new ExitMaintenanceModeEventArgs(c, mmE.host.host.Value, mmE.host.name, mmE.userName, mmE.fullFormattedMessage);
            }
            else if (e is HostAddedEvent)
            {
                var mmE = e as HostAddedEvent;
                args = new HostAddedEventArgs(c, mmE.host.host.Value, mmE.host.name, mmE.userName, mmE.fullFormattedMessage);
            }
            else if (e is HostRemovedEvent)
            {
                var rmE = e as HostRemovedEvent;
                args = new HostRemovedEventArgs(c, rmE.host.host.Value, rmE.host.name, rmE.userName, rmE.fullFormattedMessage);
            }
            else if (e is HostDisconnectedEvent)
            {
                var dmE = e as HostDisconnectedEvent;
                args = new HostDisconnectedEventArgs(c, dmE.host.host.Value, dmE.host.name, dmE.userName, dmE.fullFormattedMessage);
            }
            else if (e is HostConnectedEvent)
            {
                var cmE = e as HostConnectedEvent;
                args = new HostConnectedEventArgs(c, cmE.host.host.Value, cmE.host.name, cmE.userName, cmE.fullFormattedMessage);
            }
            else if (e is ClusterDestroyedEvent)
            {
                // Cluster events read the computeResource member for both the reference value and
                // the cluster name.
                var cde = e as ClusterDestroyedEvent;
                args = new ClusterDestroyedEventArgs(c, cde.computeResource.computeResource.Value, cde.computeResource.name, cde.userName, cde.fullFormattedMessage);
            }
            else if (e is ClusterCreatedEvent)
            {
                var cce = e as ClusterCreatedEvent;
                args = new ClusterCreatedEventArgs(c, cce.computeResource.computeResource.Value, cce.computeResource.name, cce.userName, cce.fullFormattedMessage);
            }
            else if (e is ClusterReconfiguredEvent)
            {
                var cre = e as ClusterReconfiguredEvent;
                args = new ClusterReconfiguredEventArgs(c, cre.computeResource.computeResource.Value, cre.computeResource.name, cre.userName, cre.fullFormattedMessage);
            }
            else if (e is TaskEvent)
            {
                // Task events are matched on info.descriptionId. For example, a task with id
                // "Folder.rename" becomes FolderRenamedEventArgs built from info.entity and
                // info.entityName. An id missing from the switch leaves args null, so nothing is
                // raised. This branch sits before the generic Event branch, and an object matched
                // here never reaches it.
                TaskEvent te = e as TaskEvent;
                switch (te.info.descriptionId)
                {
                    case "Folder.createFolder":
                        args = new FolderCreatedEventArgs(c, te.info.entity.Value, te.info.entityName, te.userName, te.fullFormattedMessage);
                        break;
                    case "Folder.destroy":
                        args = new FolderDestroyedEventArgs(c, te.info.entity.Value, te.info.entityName, te.userName, te.fullFormattedMessage);
                        break;
                    case "Folder.moveInto":
                        args = new FolderMovedEventArgs(c, te.info.entity.Value, te.info.entityName, te.userName, te.fullFormattedMessage);
                        break;
                    case "Folder.rename":
                        args = new FolderRenamedEventArgs(c, te.info.entity.Value, te.info.entityName, te.userName, te.fullFormattedMessage);
                        break;
                    case "Datacenter.destroy":
                        args = new DatacenterDestroyedEventArgs(c, te.info.entity.Value, te.info.entityName, te.userName, te.fullFormattedMessage);
                        break;
                    case "ClusterComputeResource.rename":
                        // Cluster rename and the two host tasks take their reference from
                        // computeResource or host, not from info.entity as the folder and
                        // datacenter tasks do.
                        args = new ClusterRenamedEventArgs(c, te.computeResource.computeResource.Value, te.computeResource.name, te.userName, te.fullFormattedMessage);
                        break;
                    case "HostSystem.reconnect":
                        // Host reconnect and disconnect tasks produce the same args types as the
                        // host connected and disconnected events above, so subscribers get one
                        // kind of notice from either source.
                        args = new HostConnectedEventArgs(c, te.host.host.Value, te.host.name, te.userName, te.fullFormattedMessage);
                        break;
                    case "HostSystem.disconnect":
                        args = new HostDisconnectedEventArgs(c, te.host.host.Value, te.host.name, te.userName, te.fullFormattedMessage);
                        break;
                    // Adding a standalone host and adding a host to a cluster are both reported as
                    // HostAddedEventArgs.
                    case "Folder.addStandaloneHost":
                        args = new HostAddedEventArgs(c, te.info.entity.Value, te.info.entityName, te.userName, te.fullFormattedMessage);
                        break;
                    case "ClusterComputeResource.addHost":
                        args = new HostAddedEventArgs(c, te.info.entity.Value, te.info.entityName, te.userName, te.fullFormattedMessage);
                        break;
                    default: break;
                };
            }
            else if (e is Event)
            {
                // Reached only by events that matched no branch above. Datacenter creation and
                // rename are recognised by the start of fullFormattedMessage. For example, a
                // message beginning "Renamed datacenter" yields DatacenterRenamedEventArgs built
                // from the event's datacenter member, while any other message leaves args null.
                var evt = e as Event;

                if (evt != null)
                {
                    if (evt.fullFormattedMessage.StartsWith("Created datacenter"))
                        args = new DatacenterCreatedEventArgs(c, evt.datacenter.datacenter.Value, evt.datacenter.name, evt.userName, evt.fullFormattedMessage);
                    else if (evt.fullFormattedMessage.StartsWith("Renamed datacenter"))
                        args = new DatacenterRenamedEventArgs(c, evt.datacenter.datacenter.Value, evt.datacenter.name, evt.userName, evt.fullFormattedMessage);
                }
            }
            // All dropped cases end here, so each call raises at most one notification.
            if (args == null) return;

            // Event process supplied by the ManagedObjectEventMonitor class
            ManagedObjectEventOccurred(this, args);

        }

        /// <summary>
        /// Applies the same mapping as ProcessEvent to the Zalvitec.Vmware.Vim40 proxy types. It
        /// runs on pool threads queued by WaitForUpdates40. The three mapper variants are separate
        /// copies, so a change made in one has no effect on the other two.
        /// </summary>
        private void ProcessEvent40(WebServiceConnectionDTO c, object e)
        {
            if (ManagedObjectEventOccurred == null) return;

            ManagedObjectMonitorEventArgs args = null;

            // Branch order matches ProcessEvent, with the same args types and the same reference
            // members read for each kind of event.
            if (e is Zalvitec.Vmware.Vim40.VmPoweredOnEvent)
            {
                var vmE = e as Zalvitec.Vmware.Vim40.VmPoweredOnEvent;
                args = new VmPoweredOnEventArgs(c, vmE.vm.vm.Value, vmE.vm.name, vmE.userName, vmE.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim40.VmStartingEvent)
            {
                var vmE = e as Zalvitec.Vmware.Vim40.VmStartingEvent;
                args = new VmStartingEventArgs(c, vmE.vm.vm.Value, vmE.vm.name, vmE.userName, vmE.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim40.VmPoweredOffEvent)
            {
                var vmE = e as Zalvitec.Vmware.Vim40.VmPoweredOffEvent;
                args = new VmPoweredOffEventArgs(c, vmE.vm.vm.Value, vmE.vm.name, vmE.userName, vmE.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim40.VmStoppingEvent)
            {
                var vmE = e as Zalvitec.Vmware.Vim40.VmStoppingEvent;
                // As in ProcessEvent, a 4.0 stopping event is reported with VmPoweredOffEventArgs.
                args = new VmPoweredOffEventArgs(c, vmE.vm.vm.Value, vmE.vm.name, vmE.userName, vmE.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim40.VmSuspendedEvent)
            {
                var vmE = e as Zalvitec.Vmware.Vim40.VmSuspendedEvent;
                args = new VmSuspendedEventArgs(c, vmE.vm.vm.Value, vmE.vm.name, vmE.userName, vmE.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim40.VmResourcePoolMovedEvent)
            {
                var vmE = e as Zalvitec.Vmware.Vim40.VmResourcePoolMovedEvent;
                args = new VmResourcePoolMovedEventArgs(c, vmE.vm.vm.Value, vmE.vm.name, vmE.userName, vmE.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim40.VmRenamedEvent)
            {
                var vmE = e as Zalvitec.Vmware.Vim40.VmRenamedEvent;
                args = new VmRenamedEventArgs(c, vmE.vm.vm.Value, vmE.vm.name, vmE.userName, vmE.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim40.VmReconfiguredEvent)
            {
                // Only the 4.0 reconfiguration type is tested here, and configSpec is again the
                // one extra field forwarded.
                var vmE = e as Zalvitec.Vmware.Vim40.VmReconfiguredEvent;
                args = new VmReconfiguredEventArgs(c, vmE.configSpec, vmE.vm.vm.Value, vmE.vm.name, vmE.userName, vmE.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim40.VmMigratedEvent)
            {
                var vmE = e as Zalvitec.Vmware.Vim40.VmMigratedEvent;
                args = new VmMigratedEventArgs(c, vmE.vm.vm.Value, vmE.vm.name, vmE.userName, vmE.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim40.VmRemovedEvent)
            {
                var vmE = e as Zalvitec.Vmware.Vim40.VmRemovedEvent;
                args = new VmRemovedEventArgs(c, vmE.vm.vm.Value, vmE.vm.name, vmE.userName, vmE.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim40.VmRegisteredEvent)
            {
                var vmE = e as Zalvitec.Vmware.Vim40.VmRegisteredEvent;
                args = new VmRegisteredEventArgs(c, vmE.vm.vm.Value, vmE.vm.name, vmE.userName, vmE.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim40.VmCreatedEvent)
            {
                var vmE = e as Zalvitec.Vmware.Vim40.VmCreatedEvent;
                args = new VmCreatedEventArgs(c, vmE.vm.vm.Value, vmE.vm.name, vmE.userName, vmE.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim40.VmOrphanedEvent)
            {
                var vmE = e as Zalvitec.Vmware.Vim40.VmOrphanedEvent;
                args = new VmOrphanedEventArgs(c, vmE.vm.vm.Value, vmE.vm.name, vmE.userName, vmE.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim40.VmDisconnectedEvent)
            {
                var vmE = e as Zalvitec.Vmware.Vim40.VmDisconnectedEvent;
                args = new VmDisconnectedEventArgs(c, vmE.vm.vm.Value, vmE.vm.name, vmE.userName, vmE.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim40.VmDiscoveredEvent)
            {
                var vmE = e as Zalvitec.Vmware.Vim40.VmDiscoveredEvent;
                args = new VmDiscoveredEventArgs(c, vmE.vm.vm.Value, vmE.vm.name, vmE.userName, vmE.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim40.VmRelocatedEvent)
            {
                var vmE = e as Zalvitec.Vmware.Vim40.VmRelocatedEvent;
                args = new VmRelocatedEventArgs(c, vmE.vm.vm.Value, vmE.vm.name, vmE.userName, vmE.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim40.VmClonedEvent)
            {
                var vmE = e as Zalvitec.Vmware.Vim40.VmClonedEvent;
                args = new VmClonedEventArgs(c, vmE.vm.vm.Value, vmE.vm.name, vmE.userName, vmE.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim40.VmConnectedEvent)
            {
                var vmE = e as Zalvitec.Vmware.Vim40.VmConnectedEvent;
                args = new VmConnectedEventArgs(c, vmE.vm.vm.Value, vmE.vm.name, vmE.userName, vmE.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim40.ResourcePoolReconfiguredEvent)
            {
                var rpE = e as Zalvitec.Vmware.Vim40.ResourcePoolReconfiguredEvent;
                args = new ResourcePoolReconfiguredEventArgs(c, rpE.resourcePool.resourcePool.Value, rpE.resourcePool.name, rpE.userName, rpE.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim40.ResourcePoolDestroyedEvent)
            {
                var rpE = e as Zalvitec.Vmware.Vim40.ResourcePoolDestroyedEvent;
                args = new ResourcePoolDestroyedEventArgs(c, rpE.resourcePool.resourcePool.Value, rpE.resourcePool.name, rpE.userName, rpE.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim40.ResourcePoolCreatedEvent)
            {
                var rpE = e as Zalvitec.Vmware.Vim40.ResourcePoolCreatedEvent;
                args = new ResourcePoolCreatedEventArgs(c, rpE.resourcePool.resourcePool.Value, rpE.resourcePool.name, rpE.userName, rpE.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim40.ResourcePoolMovedEvent)
            {
                var rpE = e as Zalvitec.Vmware.Vim40.ResourcePoolMovedEvent;
                args = new ResourcePoolMovedEventArgs(c, rpE.resourcePool.resourcePool.Value, rpE.resourcePool.name, rpE.userName, rpE.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim40.EnteredMaintenanceModeEvent)
            {
                var mmE = e as Zalvitec.Vmware.Vim40.EnteredMaintenanceModeEvent;
                args = new EnteredMaintenanceModeEventArgs(c, mmE.host.host.Value, mmE.host.name, mmE.userName, mmE.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim40.ExitMaintenanceModeEvent)
            {
                var mmE = e as Zalvitec.Vmware.Vim40.ExitMaintenanceModeEvent;
                args = new ExitMaintenanceModeEventArgs(c, mmE.host.host.Value, mmE.host.name, mmE.userName, mmE.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim40.HostAddedEvent)
            {
                var mmE = e as Zalvitec.Vmware.Vim40.HostAddedEvent;
                args = new HostAddedEventArgs(c, mmE.host.host.Value, mmE.host.name, mmE.userName, mmE.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim40.HostRemovedEvent)
            {
                var rmE = e as Zalvitec.Vmware.Vim40.HostRemovedEvent;
                args = new HostRemovedEventArgs(c, rmE.host.host.Value, rmE.host.name, rmE.userName, rmE.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim40.HostDisconnectedEvent)
            {
                var dmE = e as Zalvitec.Vmware.Vim40.HostDisconnectedEvent;
                args = new HostDisconnectedEventArgs(c, dmE.host.host.Value, dmE.host.name, dmE.userName, dmE.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim40.HostConnectedEvent)
            {
                var cmE = e as Zalvitec.Vmware.Vim40.HostConnectedEvent;
                args = new HostConnectedEventArgs(c, cmE.host.host.Value, cmE.host.name, cmE.userName, cmE.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim40.ClusterDestroyedEvent)
            {
                var cde = e as Zalvitec.Vmware.Vim40.ClusterDestroyedEvent;
                args = new ClusterDestroyedEventArgs(c, cde.computeResource.computeResource.Value, cde.computeResource.name, cde.userName, cde.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim40.ClusterCreatedEvent)
            {
                var cce = e as Zalvitec.Vmware.Vim40.ClusterCreatedEvent;
                args = new ClusterCreatedEventArgs(c, cce.computeResource.computeResource.Value, cce.computeResource.name, cce.userName, cce.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim40.ClusterReconfiguredEvent)
            {
                var cre = e as Zalvitec.Vmware.Vim40.ClusterReconfiguredEvent;
                args = new ClusterReconfiguredEventArgs(c, cre.computeResource.computeResource.Value, cre.computeResource.name, cre.userName, cre.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim40.TaskEvent)
            {
                Zalvitec.Vmware.Vim40.TaskEvent te = e as Zalvitec.Vmware.Vim40.TaskEvent;
                // Uses the same descriptionId table as the 2.0 mapper. Ids are compared exactly,
                // including case, and unknown ids produce no notification.
                switch (te.info.descriptionId)
                {
                    case "Folder.createFolder":
                        args = new FolderCreatedEventArgs(c, te.info.entity.Value, te.info.entityName, te.userName, te.fullFormattedMessage);
                        break;
                    case "Folder.destroy":
                        args = new FolderDestroyedEventArgs(c, te.info.entity.Value, te.info.entityName, te.userName, te.fullFormattedMessage);
                        break;
                    case "Folder.moveInto":
                        args = new FolderMovedEventArgs(c, te.info.entity.Value, te.info.entityName, te.userName, te.fullFormattedMessage);
                        break;
                    case "Folder.rename":
                        args = new FolderRenamedEventArgs(c, te.info.entity.Value, te.info.entityName, te.userName, te.fullFormattedMessage);
                        break;
                    case "Datacenter.destroy":
                        args = new DatacenterDestroyedEventArgs(c, te.info.entity.Value, te.info.entityName, te.userName, te.fullFormattedMessage);
                        break;
                    case "ClusterComputeResource.rename":
                        args = new ClusterRenamedEventArgs(c, te.computeResource.computeResource.Value, te.computeResource.name, te.userName, te.fullFormattedMessage);
                        break;
                    case "HostSystem.reconnect":
                        args = new HostConnectedEventArgs(c, te.host.host.Value, te.host.name, te.userName, te.fullFormattedMessage);
                        break;
                    case "HostSystem.disconnect":
                        args = new HostDisconnectedEventArgs(c, te.host.host.Value, te.host.name, te.userName, te.fullFormattedMessage);
                        break;
                    case "Folder.addStandaloneHost":
                        args = new HostAddedEventArgs(c, te.info.entity.Value, te.info.entityName, te.userName, te.fullFormattedMessage);
                        break;
                    case "ClusterComputeResource.addHost":
                        args = new HostAddedEventArgs(c, te.info.entity.Value, te.info.entityName, te.userName, te.fullFormattedMessage);
                        break;
                    default: break;
                };
            }
            else if (e is Zalvitec.Vmware.Vim40.Event)
            {
                // Fallback for 4.0 events not matched above; only the datacenter creation and
                // rename message prefixes produce args.
                var evt = e as Zalvitec.Vmware.Vim40.Event;

                if (evt != null)
                {
                    if (evt.fullFormattedMessage.StartsWith("Created datacenter"))
                        args = new DatacenterCreatedEventArgs(c, evt.datacenter.datacenter.Value, evt.datacenter.name, evt.userName, evt.fullFormattedMessage);
                    else if (evt.fullFormattedMessage.StartsWith("Renamed datacenter"))
                        args = new DatacenterRenamedEventArgs(c, evt.datacenter.datacenter.Value, evt.datacenter.name, evt.userName, evt.fullFormattedMessage);
                }
            }
            // Anything not mapped stops here without raising the event.
            if (args == null) return;

            // Event process supplied by the ManagedObjectEventMonitor class
            ManagedObjectEventOccurred(this, args);

        }

        /// <summary>
        /// Applies the same mapping to the Zalvitec.Vmware.Vim50 proxy types and runs on pool
        /// threads queued by WaitForUpdates50.
        /// </summary>
        private void ProcessEvent50(WebServiceConnectionDTO c, object e)
        {
            if (ManagedObjectEventOccurred == null) return;

            ManagedObjectMonitorEventArgs args = null;

            if (e is Zalvitec.Vmware.Vim50.VmPoweredOnEvent)
            {
                var vmE = e as Zalvitec.Vmware.Vim50.VmPoweredOnEvent;
                args = new VmPoweredOnEventArgs(c, vmE.vm.vm.Value, vmE.vm.name, vmE.userName, vmE.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim50.VmStartingEvent)
            {
                var vmE = e as Zalvitec.Vmware.Vim50.VmStartingEvent;
                args = new VmStartingEventArgs(c, vmE.vm.vm.Value, vmE.vm.name, vmE.userName, vmE.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim50.VmPoweredOffEvent)
            {
                var vmE = e as Zalvitec.Vmware.Vim50.VmPoweredOffEvent;
                args = new VmPoweredOffEventArgs(c, vmE.vm.vm.Value, vmE.vm.name, vmE.userName, vmE.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim50.VmStoppingEvent)
            {
                var vmE = e as Zalvitec.Vmware.Vim50.VmStoppingEvent;
                // As in the other mappers, a 5.0 stopping event is reported with
                // VmPoweredOffEventArgs.
                args = new VmPoweredOffEventArgs(c, vmE.vm.vm.Value, vmE.vm.name, vmE.userName, vmE.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim50.VmSuspendedEvent)
            {
                var vmE = e as Zalvitec.Vmware.Vim50.VmSuspendedEvent;
                args = new VmSuspendedEventArgs(c, vmE.vm.vm.Value, vmE.vm.name, vmE.userName, vmE.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim50.VmResourcePoolMovedEvent)
            {
                var vmE = e as Zalvitec.Vmware.Vim50.VmResourcePoolMovedEvent;
                args = new VmResourcePoolMovedEventArgs(c, vmE.vm.vm.Value, vmE.vm.name, vmE.userName, vmE.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim50.VmRenamedEvent)
            {
                var vmE = e as Zalvitec.Vmware.Vim50.VmRenamedEvent;
                args = new VmRenamedEventArgs(c, vmE.vm.vm.Value, vmE.vm.name, vmE.userName, vmE.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim50.VmReconfiguredEvent)
            {
                var vmE = e as Zalvitec.Vmware.Vim50.VmReconfiguredEvent;
                // Only the 5.0 reconfiguration type is tested here.
                args = new VmReconfiguredEventArgs(c, vmE.configSpec, vmE.vm.vm.Value, vmE.vm.name, vmE.userName, vmE.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim50.VmMigratedEvent)
            {
                var vmE = e as Zalvitec.Vmware.Vim50.VmMigratedEvent;
                args = new VmMigratedEventArgs(c, vmE.vm.vm.Value, vmE.vm.name, vmE.userName, vmE.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim50.VmRemovedEvent)
            {
                var vmE = e as Zalvitec.Vmware.Vim50.VmRemovedEvent;
                args = new VmRemovedEventArgs(c, vmE.vm.vm.Value, vmE.vm.name, vmE.userName, vmE.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim50.VmRegisteredEvent)
            {
                var vmE = e as Zalvitec.Vmware.Vim50.VmRegisteredEvent;
                args = new VmRegisteredEventArgs(c, vmE.vm.vm.Value, vmE.vm.name, vmE.userName, vmE.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim50.VmCreatedEvent)
            {
                var vmE = e as Zalvitec.Vmware.Vim50.VmCreatedEvent;
                args = new VmCreatedEventArgs(c, vmE.vm.vm.Value, vmE.vm.name, vmE.userName, vmE.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim50.VmOrphanedEvent)
            {
                var vmE = e as Zalvitec.Vmware.Vim50.VmOrphanedEvent;
                args = new VmOrphanedEventArgs(c, vmE.vm.vm.Value, vmE.vm.name, vmE.userName, vmE.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim50.VmDisconnectedEvent)
            {
                var vmE = e as Zalvitec.Vmware.Vim50.VmDisconnectedEvent;
                args = new VmDisconnectedEventArgs(c, vmE.vm.vm.Value, vmE.vm.name, vmE.userName, vmE.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim50.VmDiscoveredEvent)
            {
                var vmE = e as Zalvitec.Vmware.Vim50.VmDiscoveredEvent;
                args = new VmDiscoveredEventArgs(c, vmE.vm.vm.Value, vmE.vm.name, vmE.userName, vmE.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim50.VmRelocatedEvent)
            {
                var vmE = e as Zalvitec.Vmware.Vim50.VmRelocatedEvent;
                args = new VmRelocatedEventArgs(c, vmE.vm.vm.Value, vmE.vm.name, vmE.userName, vmE.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim50.VmClonedEvent)
            {
                var vmE = e as Zalvitec.Vmware.Vim50.VmClonedEvent;
                args = new VmClonedEventArgs(c, vmE.vm.vm.Value, vmE.vm.name, vmE.userName, vmE.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim50.VmConnectedEvent)
            {
                var vmE = e as Zalvitec.Vmware.Vim50.VmConnectedEvent;
                args = new VmConnectedEventArgs(c, vmE.vm.vm.Value, vmE.vm.name, vmE.userName, vmE.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim50.ResourcePoolReconfiguredEvent)
            {
                var rpE = e as Zalvitec.Vmware.Vim50.ResourcePoolReconfiguredEvent;
                args = new ResourcePoolReconfiguredEventArgs(c, rpE.resourcePool.resourcePool.Value, rpE.resourcePool.name, rpE.userName, rpE.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim50.ResourcePoolDestroyedEvent)
            {
                var rpE = e as Zalvitec.Vmware.Vim50.ResourcePoolDestroyedEvent;
                args = new ResourcePoolDestroyedEventArgs(c, rpE.resourcePool.resourcePool.Value, rpE.resourcePool.name, rpE.userName, rpE.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim50.ResourcePoolCreatedEvent)
            {
                var rpE = e as Zalvitec.Vmware.Vim50.ResourcePoolCreatedEvent;
                args = new ResourcePoolCreatedEventArgs(c, rpE.resourcePool.resourcePool.Value, rpE.resourcePool.name, rpE.userName, rpE.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim50.ResourcePoolMovedEvent)
            {
                var rpE = e as Zalvitec.Vmware.Vim50.ResourcePoolMovedEvent;
                args = new ResourcePoolMovedEventArgs(c, rpE.resourcePool.resourcePool.Value, rpE.resourcePool.name, rpE.userName, rpE.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim50.EnteredMaintenanceModeEvent)
            {
                var mmE = e as Zalvitec.Vmware.Vim50.EnteredMaintenanceModeEvent;
                args = new EnteredMaintenanceModeEventArgs(c, mmE.host.host.Value, mmE.host.name, mmE.userName, mmE.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim50.ExitMaintenanceModeEvent)
            {
                var mmE = e as Zalvitec.Vmware.Vim50.ExitMaintenanceModeEvent;
                args = new ExitMaintenanceModeEventArgs(c, mmE.host.host.Value, mmE.host.name, mmE.userName, mmE.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim50.HostAddedEvent)
            {
                var mmE = e as Zalvitec.Vmware.Vim50.HostAddedEvent;
                args = new HostAddedEventArgs(c, mmE.host.host.Value, mmE.host.name, mmE.userName, mmE.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim50.HostRemovedEvent)
            {
                var rmE = e as Zalvitec.Vmware.Vim50.HostRemovedEvent;
                args = new HostRemovedEventArgs(c, rmE.host.host.Value, rmE.host.name, rmE.userName, rmE.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim50.HostDisconnectedEvent)
            {
                var dmE = e as Zalvitec.Vmware.Vim50.HostDisconnectedEvent;
                args = new HostDisconnectedEventArgs(c, dmE.host.host.Value, dmE.host.name, dmE.userName, dmE.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim50.HostConnectedEvent)
            {
                var cmE = e as Zalvitec.Vmware.Vim50.HostConnectedEvent;
                args = new HostConnectedEventArgs(c, cmE.host.host.Value, cmE.host.name, cmE.userName, cmE.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim50.ClusterDestroyedEvent)
            {
                var cde = e as Zalvitec.Vmware.Vim50.ClusterDestroyedEvent;
                args = new ClusterDestroyedEventArgs(c, cde.computeResource.computeResource.Value, cde.computeResource.name, cde.userName, cde.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim50.ClusterCreatedEvent)
            {
                var cce = e as Zalvitec.Vmware.Vim50.ClusterCreatedEvent;
                args = new ClusterCreatedEventArgs(c, cce.computeResource.computeResource.Value, cce.computeResource.name, cce.userName, cce.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim50.ClusterReconfiguredEvent)
            {
                var cre = e as Zalvitec.Vmware.Vim50.ClusterReconfiguredEvent;
                args = new ClusterReconfiguredEventArgs(c, cre.computeResource.computeResource.Value, cre.computeResource.name, cre.userName, cre.fullFormattedMessage);
            }
            else if (e is Zalvitec.Vmware.Vim50.TaskEvent)
            {
                Zalvitec.Vmware.Vim50.TaskEvent te = e as Zalvitec.Vmware.Vim50.TaskEvent;
                // Same exact-match descriptionId table as the other versions.
                switch (te.info.descriptionId)
                {
                    case "Folder.createFolder":
                        args = new FolderCreatedEventArgs(c, te.info.entity.Value, te.info.entityName, te.userName, te.fullFormattedMessage);
                        break;
                    case "Folder.destroy":
                        args = new FolderDestroyedEventArgs(c, te.info.entity.Value, te.info.entityName, te.userName, te.fullFormattedMessage);
                        break;
                    case "Folder.moveInto":
                        args = new FolderMovedEventArgs(c, te.info.entity.Value, te.info.entityName, te.userName, te.fullFormattedMessage);
                        break;
                    case "Folder.rename":
                        args = new FolderRenamedEventArgs(c, te.info.entity.Value, te.info.entityName, te.userName, te.fullFormattedMessage);
                        break;
                    case "Datacenter.destroy":
                        args = new DatacenterDestroyedEventArgs(c, te.info.entity.Value, te.info.entityName, te.userName, te.fullFormattedMessage);
                        break;
                    case "ClusterComputeResource.rename":
                        args = new ClusterRenamedEventArgs(c, te.computeResource.computeResource.Value, te.computeResource.name, te.userName, te.fullFormattedMessage);
                        break;
                    case "HostSystem.reconnect":
                        args = new HostConnectedEventArgs(c, te.host.host.Value, te.host.name, te.userName, te.fullFormattedMessage);
                        break;
                    case "HostSystem.disconnect":
                        args = new HostDisconnectedEventArgs(c, te.host.host.Value, te.host.name, te.userName, te.fullFormattedMessage);
                        break;
                    case "Folder.addStandaloneHost":
                        args = new HostAddedEventArgs(c, te.info.entity.Value, te.info.entityName, te.userName, te.fullFormattedMessage);
                        break;
                    case "ClusterComputeResource.addHost":
                        args = new HostAddedEventArgs(c, te.info.entity.Value, te.info.entityName, te.userName, te.fullFormattedMessage);
                        break;
                    default: break;
                };
            }
            else if (e is Zalvitec.Vmware.Vim50.Event)
            {
                // Fallback for 5.0 events not matched above; only the two datacenter message
                // prefixes produce args.
                var evt = e as Zalvitec.Vmware.Vim50.Event;

                if (evt != null)
                {
                    if (evt.fullFormattedMessage.StartsWith("Created datacenter"))
                        args = new DatacenterCreatedEventArgs(c, evt.datacenter.datacenter.Value, evt.datacenter.name, evt.userName, evt.fullFormattedMessage);
                    else if (evt.fullFormattedMessage.StartsWith("Renamed datacenter"))
                        args = new DatacenterRenamedEventArgs(c, evt.datacenter.datacenter.Value, evt.datacenter.name, evt.userName, evt.fullFormattedMessage);
                }
            }
            // Unmapped 5.0 events end here without raising the event.
            if (args == null) return;

            // Event process supplied by the ManagedObjectEventMonitor class
            ManagedObjectEventOccurred(this, args);

        }

        /// <summary>
        /// Turns the _abort flag into Thread.Abort on the calling thread, which raises
        /// ThreadAbortException at that point. It is only called from the worker loops, which
        /// depend on that exception to unwind. A catch block may handle the exception, but the
        /// runtime raises it again at the end of the block unless the abort is reset. It therefore
        /// travels from the inner handler to the outer one, after which the thread ends.
        /// </summary>
        private void CheckAbort()
        {
            if (_abort)
            {
                Thread.CurrentThread.Abort();
            }
        }

        /// <summary>
        /// Runs on the worker thread after each successful connector construction, including every
        /// reconnect. It raises a notice only when the connection info is a VcConnectionDTO; other
        /// connection types produce no connected notice.
        /// </summary>
        private void OnConnected()
        {
            if (_connectionInfo is Common.DTO.Authorization.Vmware.VcConnectionDTO)
            {
                var args = new VirtualCenterConnectedEventArgs(_connectionInfo);
                ManagedObjectEventOccurred(this, args);
            }
        }

        /// <summary>
        /// Called only for keep-alive failures, not for other error exits or for Stop. The same
        /// VcConnectionDTO restriction as OnConnected applies.
        /// </summary>
        private void OnDisconnected()
        {
            if (_connectionInfo is Common.DTO.Authorization.Vmware.VcConnectionDTO)
            {
                var args = new VirtualCenterDisconnectedEventArgs(_connectionInfo);
                ManagedObjectEventOccurred(this, args);
            }
        }

        /// <summary>
        /// Body of the worker thread for every version other than "4.0" and "5.0". The outer loop
        /// connects and registers an event filter. The inner loop blocks in WaitForUpdates, passes
        /// each new latestEvent to ProcessEvent through the thread pool, and carries the returned
        /// version into the next wait. Errors drop back to the outer loop, whose finally releases
        /// the connector. The handler's choice of whether to set _abort decides whether the loop
        /// reconnects or ends.
        /// </summary>
        private void WaitForUpdates()
        {
            ////get global logger
            Logger log = Logger.Get();
            // EnterThread and LeaveThread bracket this thread's lifetime in the logger; the
            // outermost finally makes the LeaveThread call on every exit path.
            log.EnterThread();

            // Set on the worker before any connect attempt. It stays true through connect retries
            // and reconnects, so Start will not launch a second loop during those pauses.
            IsRunning = true;
            try
            {
                // Incremented inside the try so it pairs with the decrement in the outer finally,
                // keeping the shared count balanced when the thread ends by abort or error.
                Interlocked.Increment(ref _monitorCount);
                log.WriteDebug("VimMonitor started for connection {0}, Monitors running: {1}", _connectionInfo.Host, _monitorCount);
                // Each pass of this loop is one session: connect, register the filter, wait until
                // something throws, then release the connector. The loop ends only through an
                // exception, normally the abort raised by CheckAbort, or else anything that
                // escapes the inner handlers, such as an exception thrown while disconnecting in
                // the finally.
                do
                {
                    // Where a flag set by AbortAndLog or the inner abort handler ends the thread
                    // after the previous session has been cleaned up.
                    CheckAbort();

                    // Look for connector if needed (null)
                    while (_connector == null)
                    {
                        // Checked on every attempt, so Stop can end a worker that has never
                        // managed to connect.
                        CheckAbort();

                        // If the VimConnector constructor throws, _connector stays null and the
                        // loop retries after 5 seconds, with no limit on the number of attempts.
                        // If only OnConnected throws, the connector is already set, so monitoring
                        // goes on after the same pause.
                        try
                        {
                            // Attempt to connect
                            _connector = new VimConnector(_connectionInfo, _version);

                            // Call event notification that we have connected
                            OnConnected();
                        }
                        catch (Exception ex)
                        {
                            // The message is logged first, then the whole exception, on each
                            // failed attempt, so a long outage writes a pair of entries every 5
                            // seconds.
                            log.WriteError("Connect failed, exception message: {0}", ex.Message);
                            log.WriteError(ex);
                            Thread.Sleep(5000);
                        }
                    }

                    try
                    {
                        // Setup a property specifics
                        var pSpec = new PropertySpec();
                        // The filter asks only for the latestEvent property of the EventManager
                        // type, with all set to false. Each update then carries the most recent
                        // event rather than the manager's full state.
                        pSpec.all = false;
                        pSpec.type = "EventManager";
                        pSpec.pathSet = new string[] { "latestEvent" };

                        // Setup an object specifics.
                        var oSpec = new ObjectSpec();
                        // The event manager reference comes from the connector's version 2.0
                        // service content. The 4.0 and 5.0 loops read Content40 and Content50
                        // instead.
                        oSpec.obj = _connector.Content.eventManager;

                        // Create a filter specs
                        var pfSpec = new PropertyFilterSpec();
                        pfSpec.objectSet = new ObjectSpec[] { oSpec };
                        pfSpec.propSet = new PropertySpec[] { pSpec };

                        // Create a filter for our objects
                        VimServiceFacade.CreateFilter(_connector, pfSpec, true);
                        // The first wait passes this initial value. Every later wait passes the
                        // version returned by the previous call, so the server reports only
                        // changes made since then.
                        string waitVersion = "";
                        // Process data
                        do
                        {
                            // Checked before each wait; this is where a pending Stop takes effect
                            // during normal monitoring. A wait that is already blocked is not
                            // interrupted by it.
                            CheckAbort();

                            // Call Wait for Updates method
                            UpdateSet updateSet = VimServiceFacade.WaitForUpdates(_connector, waitVersion);

                            // Only the first object, and only its first change, in each filter
                            // update are examined. A change whose name starts with "latestEvent"
                            // is cast to Event and handled, and any other change is ignored.
                            Array.ForEach(updateSet.filterSet, pfu =>
                            {
                                if (pfu.objectSet[0].changeSet[0].name.StartsWith("latestEvent"))
                                {
                                    var evt = (Event)pfu.objectSet[0].changeSet[0].val;
                                    // Logged on the worker thread for every event received,
                                    // whether or not ProcessEvent later maps it to a notification.
                                    log.WriteDebug("[{0}] Type: {1} || User={2} || Message={3} || ChainID={4} || Key={5}",
                                        _connector.ConnectionInfo.Host, evt.GetType().Name, evt.userName, evt.fullFormattedMessage, evt.chainId, evt.key);

                                    // Handing the event to the thread pool keeps subscriber work
                                    // off the wait loop, so the next wait starts at once. Pool
                                    // items can run at the same time as each other and in any
                                    // order.
                                    ThreadPool.QueueUserWorkItem((c) =>
                                    {
                                        // Reads the field when the item runs, not when it was
                                        // queued. If the session has been torn down and _connector
                                        // cleared in the meantime, the event is dropped. Otherwise
                                        // the args carry that connector's ConnectionInfo rather
                                        // than _connectionInfo.
                                        var connector = _connector;
                                        if (connector == null) return;
                                        ProcessEvent(connector.ConnectionInfo, evt);
                                    });
                                }

                            }
                            );

                            // save the version to optimize the wait in the next loop thru
                            waitVersion = updateSet.version;
                        }
                        while (true);
                    }
                    catch (System.Threading.ThreadAbortException)
                    {
                        // Reached when CheckAbort fires inside the session. Setting the flag makes
                        // sure the outer loop aborts again should control continue. The runtime
                        // raises the abort once more after this block, once the finally below has
                        // released the connector, and the outer handler catches it.
                        log.WriteWarning("VimMonitor ThreadAbortException #1 occurred as expected in order to stop monitoring.");
                        _abort = true;
                    }
                    catch (WebException exWeb)
                    {
                        //according to VMWare, you need to re-login after each KeepAliveFailure
                        //http://communities.vmware.com/thread/252941
                        //http://communities.vmware.com/thread/257708
                        if (exWeb.Status == WebExceptionStatus.KeepAliveFailure)
                        {
                            // Keep-alive failures do not set _abort. The finally disposes the
                            // connector and the outer loop connects anew, so a disconnected notice
                            // is followed by a fresh connected notice.
                            log.WriteWarning("Keep alive failure, will renew connection on next loop thru");
                            OnDisconnected();
                        }
                        else
                        {
                            // Any other web error sets _abort. After cleanup, the CheckAbort at
                            // the top of the outer loop ends the thread instead of reconnecting.
                            AbortAndLog(exWeb);
                        }
                    }
                    catch (SoapException exSoap)
                    {
                        //thrown when nobody is monitoring this object via SDK but doesn't go bad
                        if (exSoap.Message == "The task was canceled by a user.")
                        {
                            // A SOAP fault with exactly this message text is treated as harmless.
                            // The continue jumps to the outer loop's condition, the finally
                            // disposes the connector first, and a new session is opened. Any other
                            // SOAP message ends monitoring through AbortAndLog.
                            log.WriteWarning(exSoap.Message);
                            continue;
                        }
                        AbortAndLog(exSoap);
                    }
                    catch (System.NullReferenceException ex)
                    {
                        // Null references, such as a missing part of an update or of an event, end
                        // monitoring in the same way as other unexpected errors.
                        AbortAndLog(ex);
                    }
                    catch (Exception ex)
                    {
                        // Any remaining exception, including a failure in CreateFilter or the wait
                        // call, also sets _abort, so the worker stops after cleanup instead of
                        // retrying.
                        AbortAndLog(ex);
                    }
                    finally
                    {
                        // Runs on every exit from the session try, whether normal or not.
                        // Disconnect and then Dispose release the session. Clearing the field
                        // forces a new connect on the next pass and makes queued pool items skip
                        // their events.
                        if (_connector != null)
                        {
                            _connector.Disconnect();
                            _connector.Dispose();
                            _connector = null;
                        }
                    }
                }
                while (true);
            }
            catch (System.Threading.ThreadAbortException)
            {
                // Final stop of the thread. It is reached from CheckAbort at the top of the outer
                // loop or in the connect loop, or passed on from the inner abort handler.
                log.WriteWarning("VimMonitor ThreadAbortException #2 occurred as expected in order to stop monitoring.");
            }
            catch (Exception ex)
            {
                // Other exceptions that escape the session handling also end the thread. They are
                // logged only at debug level, with the message alone.
                log.WriteDebug(ex.Message);
            }
            finally
            {
                // Reached on every exit path, so a stopped or failed worker reports IsRunning
                // false and a later Start can launch a fresh thread.
                IsRunning = false;
                Interlocked.Decrement(ref _monitorCount);
                log.WriteDebug("VimMonitor stopped for connection {0}, Monitors running: {1}", _connectionInfo.Host, _monitorCount);
                log.LeaveThread();
            }
        }

        /// <summary>
        /// Version 4.0 counterpart of WaitForUpdates, with the same control flow and error
        /// handling. It builds Vim40 filter types from Content40, receives the update set through
        /// an out parameter, and queues events to ProcessEvent40.
        /// </summary>
        private void WaitForUpdates40()
        {
            ////get global logger
            Logger log = Logger.Get();
            log.EnterThread();

            IsRunning = true;
            try
            {
                Interlocked.Increment(ref _monitorCount);
                log.WriteDebug("VimMonitor started for connection {0}, Monitors running: {1}", _connectionInfo.Host, _monitorCount);
                do
                {
                    // Top-of-session abort point, as in WaitForUpdates.
                    CheckAbort();

                    // Look for connector if needed (null)
                    while (_connector == null)
                    {
                        // Checked on each connect attempt so Stop also works while the server is
                        // unreachable.
                        CheckAbort();

                        try
                        {
                            // Attempt to connect
                            _connector = new VimConnector(_connectionInfo, _version);

                            // Call event notification that we have connected
                            OnConnected();
                        }
                        catch (Exception ex)
                        {
                            log.WriteError("Connect failed, exception message: {0}", ex.Message);
                            log.WriteError(ex);
                            // Failed connects are retried every 5 seconds for as long as the flag
                            // stays false.
                            Thread.Sleep(5000);
                        }
                    }

                    try
                    {
                        // Setup a property specifics
                        var pSpec = new Zalvitec.Vmware.Vim40.PropertySpec();
                        // Same latestEvent-only filter as the default loop, built from the 4.0
                        // proxy classes so it matches the Content40 event manager.
                        pSpec.all = false;
                        pSpec.type = "EventManager";
                        pSpec.pathSet = new string[] { "latestEvent" };

                        // Setup an object specifics.
                        var oSpec = new Zalvitec.Vmware.Vim40.ObjectSpec();
                        oSpec.obj = _connector.Content40.eventManager;

                        // Create a filter specs
                        var pfSpec = new Zalvitec.Vmware.Vim40.PropertyFilterSpec();
                        pfSpec.objectSet = new Zalvitec.Vmware.Vim40.ObjectSpec[] { oSpec };
                        pfSpec.propSet = new Zalvitec.Vmware.Vim40.PropertySpec[] { pSpec };

                        // Create a filter for our objects
                        VimServiceFacade.CreateFilter(_connector, pfSpec, true);
                        // Replaced after each wait by the version the server returned, so later
                        // waits only report newer changes.
                        string waitVersion = "";
                        // Process data
                        do
                        {
                            CheckAbort();

                            // The 4.0 facade call fills this variable through an out parameter
                            // instead of returning the update set.
                            Zalvitec.Vmware.Vim40.UpdateSet updateSet;
                            // Call Wait for Updates method
                            VimServiceFacade.WaitForUpdates(_connector, waitVersion, out updateSet);

                            Array.ForEach(updateSet.filterSet, pfu =>
                            {
                                // As in the default loop, only the first change of the first
                                // object in each filter update is inspected.
                                if (pfu.objectSet[0].changeSet[0].name.StartsWith("latestEvent"))
                                {
                                    // The change value is cast to the 4.0 Event type, which
                                    // ProcessEvent40 then tests against its 4.0 subtypes.
                                    var evt = (Zalvitec.Vmware.Vim40.Event)pfu.objectSet[0].changeSet[0].val;
                                    log.WriteDebug("[{0}] Type: {1} || User={2} || Message={3} || ChainID={4} || Key={5}",
                                        _connector.ConnectionInfo.Host, evt.GetType().Name, evt.userName, evt.fullFormattedMessage, evt.chainId, evt.key);

                                    // Queued so that mapping and subscriber work do not delay the
                                    // next wait call.
                                    ThreadPool.QueueUserWorkItem((c) =>
                                    {
                                        var connector = _connector;
                                        if (connector == null) return;
                                        ProcessEvent40(connector.ConnectionInfo, evt);
                                    });
                                }

                            }
                            );

                            // save the version to optimize the wait in the next loop thru
                            waitVersion = updateSet.version;
                        }
                        while (true);
                    }
                    catch (System.Threading.ThreadAbortException)
                    {
                        log.WriteWarning("VimMonitor ThreadAbortException #1 occurred as expected in order to stop monitoring.");
                        // Keeps the outer loop stopping; the runtime raises the abort again once
                        // the finally has run.
                        _abort = true;
                    }
                    catch (WebException exWeb)
                    {
                        //according to VMWare, you need to re-login after each KeepAliveFailure
                        //http://communities.vmware.com/thread/252941
                        //http://communities.vmware.com/thread/257708
                        if (exWeb.Status == WebExceptionStatus.KeepAliveFailure)
                        {
                            log.WriteWarning("Keep alive failure, will renew connection on next loop thru");
                            // The connector is released in the finally and a new one is built on
                            // the next pass of the outer loop.
                            OnDisconnected();
                        }
                        else
                        {
                            AbortAndLog(exWeb);
                        }
                    }
                    catch (SoapException exSoap)
                    {
                        if (exSoap.Message == "The task was canceled by a user.")
                        {
                            log.WriteWarning(exSoap.Message);
                            // Skips to a fresh session rather than stopping; the connector is
                            // still disposed by the finally first.
                            continue;
                        }
                        //thrown when nobody is monitoring this object via SDK but doesn't go bad
                        AbortAndLog(exSoap);
                    }
                    catch (System.NullReferenceException ex)
                    {
                        AbortAndLog(ex);
                    }
                    catch (Exception ex)
                    {
                        AbortAndLog(ex);
                    }
                    finally
                    {
                        // Releases the session on every exit from the try and clears the field so
                        // pool items and the next pass see no connector.
                        if (_connector != null)
                        {
                            _connector.Disconnect();
                            _connector.Dispose();
                            _connector = null;
                        }
                    }
                }
                while (true);
            }
            catch (System.Threading.ThreadAbortException)
            {
                log.WriteWarning("VimMonitor ThreadAbortException #2 occurred as expected in order to stop monitoring.");
            }
            catch (Exception ex)
            {
                log.WriteDebug(ex.Message);
            }
            finally
            {
                // Clears the running state and the shared count on every exit path of the 4.0
                // loop.
                IsRunning = false;
                Interlocked.Decrement(ref _monitorCount);
                log.WriteDebug("VimMonitor stopped for connection {0}, Monitors running: {1}", _connectionInfo.Host, _monitorCount);
                log.LeaveThread();
            }
        }

        /// <summary>
        /// Version 5.0 counterpart of WaitForUpdates, with the same control flow and error
        /// handling. It builds Vim50 filter types from Content50, receives the update set through
        /// an out parameter, and queues events to ProcessEvent50.
        /// </summary>
        private void WaitForUpdates50()
        {
            ////get global logger
            Logger log = Logger.Get();
            log.EnterThread();

            IsRunning = true;
            try
            {
                Interlocked.Increment(ref _monitorCount);
                log.WriteDebug("VimMonitor started for connection {0}, Monitors running: {1}", _connectionInfo.Host, _monitorCount);
                do
                {
                    CheckAbort();

                    // Look for connector if needed (null)
                    while (_connector == null)
                    {
                        // Abort check on each connect attempt, as in the other loops.
                        CheckAbort();

                        try
                        {
                            // Attempt to connect
                            _connector = new VimConnector(_connectionInfo, _version);

                            // Call event notification that we have connected
                            OnConnected();
                        }
                        catch (Exception ex)
                        {
                            log.WriteError("Connect failed, exception message: {0}", ex.Message);
                            log.WriteError(ex);
                            Thread.Sleep(5000);
                        }
                    }

                    try
                    {
                        // Setup a property specifics
                        var pSpec = new Zalvitec.Vmware.Vim50.PropertySpec();
                        pSpec.all = false;
                        pSpec.type = "EventManager";
                        pSpec.pathSet = new string[] { "latestEvent" };

                        // Setup an object specifics.
                        var oSpec = new Zalvitec.Vmware.Vim50.ObjectSpec();
                        // The event manager reference comes from the 5.0 service content of the
                        // current connector.
                        oSpec.obj = _connector.Content50.eventManager;

                        // Create a filter specs
                        var pfSpec = new Zalvitec.Vmware.Vim50.PropertyFilterSpec();
                        pfSpec.objectSet = new Zalvitec.Vmware.Vim50.ObjectSpec[] { oSpec };
                        pfSpec.propSet = new Zalvitec.Vmware.Vim50.PropertySpec[] { pSpec };

                        // Create a filter for our objects
                        VimServiceFacade.CreateFilter(_connector, pfSpec, true);
                        string waitVersion = "";
                        // Process data
                        do
                        {
                            CheckAbort();

                            // Filled by the 5.0 facade call through an out parameter.
                            Zalvitec.Vmware.Vim50.UpdateSet updateSet;
                            // Call Wait for Updates method
                            VimServiceFacade.WaitForUpdates(_connector, waitVersion, out updateSet);

                            Array.ForEach(updateSet.filterSet, pfu =>
                            {
                                if (pfu.objectSet[0].changeSet[0].name.StartsWith("latestEvent"))
                                {
                                    // Cast to the 5.0 Event type that ProcessEvent50 expects.
                                    var evt = (Zalvitec.Vmware.Vim50.Event)pfu.objectSet[0].changeSet[0].val;
                                    log.WriteDebug("[{0}] Type: {1} || User={2} || Message={3} || ChainID={4} || Key={5}",
                                        _connector.ConnectionInfo.Host, evt.GetType().Name, evt.userName, evt.fullFormattedMessage, evt.chainId, evt.key);

                                    ThreadPool.QueueUserWorkItem((c) =>
                                    {
                                        var connector = _connector;
                                        if (connector == null) return;
                                        // Passes the connector's ConnectionInfo read at run time;
                                        // the event is dropped if the session is already gone.
                                        ProcessEvent50(connector.ConnectionInfo, evt);
                                    });
                                }

                            }
                            );

                            // save the version to optimize the wait in the next loop thru
                            waitVersion = updateSet.version;
                        }
                        while (true);
                    }
                    catch (System.Threading.ThreadAbortException)
                    {
                        log.WriteWarning("VimMonitor ThreadAbortException #1 occurred as expected in order to stop monitoring.");
                        // Abort handling matches the other loops: flag set here, exception raised
                        // again after the finally, caught by the outer handler.
                        _abort = true;
                    }
                    catch (WebException exWeb)
                    {
                        //according to VMWare, you need to re-login after each KeepAliveFailure
                        //http://communities.vmware.com/thread/252941
                        //http://communities.vmware.com/thread/257708
                        if (exWeb.Status == WebExceptionStatus.KeepAliveFailure)
                        {
                            log.WriteWarning("Keep alive failure, will renew connection on next loop thru");
                            // Keep-alive failure leads to a disconnected notice and a reconnect
                            // rather than a stop.
                            OnDisconnected();
                        }
                        else
                        {
                            AbortAndLog(exWeb);
                        }
                    }
                    catch (SoapException exSoap)
                    {
                        if (exSoap.Message == "The task was canceled by a user.")
                        {
                            log.WriteWarning(exSoap.Message);
                            // This exact fault message leads to a new session instead of ending
                            // monitoring.
                            continue;
                        }
                        //thrown when nobody is monitoring this object via SDK but doesn't go bad
                        AbortAndLog(exSoap);
                    }
                    catch (System.NullReferenceException ex)
                    {
                        AbortAndLog(ex);
                    }
                    catch (Exception ex)
                    {
                        AbortAndLog(ex);
                    }
                    finally
                    {
                        if (_connector != null)
                        {
                            _connector.Disconnect();
                            _connector.Dispose();
                            // Clearing the field here also makes any still-queued 5.0 events skip
                            // processing.
                            _connector = null;
                        }
                    }
                }
                while (true);
            }
            catch (System.Threading.ThreadAbortException)
            {
                log.WriteWarning("VimMonitor ThreadAbortException #2 occurred as expected in order to stop monitoring.");
            }
            catch (Exception ex)
            {
                log.WriteDebug(ex.Message);
            }
            finally
            {
                // Clears the running state and the shared count on every exit path of the 5.0
                // loop.
                IsRunning = false;
                Interlocked.Decrement(ref _monitorCount);
                log.WriteDebug("VimMonitor stopped for connection {0}, Monitors running: {1}", _connectionInfo.Host, _monitorCount);
                log.LeaveThread();
            }
        }

        /// <summary>
        /// Logs the message and the full exception, then sets _abort. It raises no abort itself, so
        /// the calling handler's finally still disposes the connector before the next CheckAbort at
        /// the top of the outer loop ends the thread.
        /// </summary>
        private void AbortAndLog(Exception ex)
        {
            Logger log = Logger.Get();
            log.WriteError("VM unknown exception: {0}", ex.Message);
            log.WriteError(ex);
            _abort = true;
        }
        #endregion
    }
}
