/*
 * Keeps a registry of client callback objects keyed by client id and passes service, job,
 * inventory, license and backup events on to them. RegisterClient and UnregisterClient change the
 * registry under a lock. Almost every event method wraps the matching client call in a delegate
 * and hands it to DoCallback. DoCallback takes a snapshot of the registered callbacks and gives
 * the delegate to Deliver for each one. Deliver keeps one queue per callback object and drains it
 * on the thread pool, so events reach each client in order, and failures are logged instead of
 * thrown back to the raiser. Service settings are built on first request and handed out as clones.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.BugReport;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Repositories;
using System.Net.Sockets;
using System.Runtime.Remoting;

namespace Zalvitec.ixleVan.Service.Managers
{
    internal class ClientManager : Manager<IClientRegistration, IClientRegistration>, IClientManager
    {
        /// <summary>
        /// Cached settings, built on the first CurrentServiceSettings call. Until then it is null,
        /// and SetupSupportLogging leaves it alone.
        /// </summary>
        private ServiceSettingsDTO _serviceSettings;
        /// <summary>
        /// Optional sink for coloured debug lines. While it is null, LogToDebugger writes nothing.
        /// </summary>
        private IDebugger _debugger;

        /// <summary>
        /// Returns false and registers nothing for Guid.Empty. A known id has its callback
        /// replaced, not duplicated. Actions already queued for the previous callback object still
        /// run, because queues are keyed by callback object rather than by id.
        /// </summary>
        public bool RegisterClient(Guid clientId, IClientCallback callBack)
        {
            
            Logger.Get().EnterMethod("ClientManager::RegisterClient");
            try
            {

                if (clientId != Guid.Empty)
                {
                    // The dictionary is shared with threads that snapshot it for broadcasting, so
                    // every read and write goes through _clientLocker.
                    lock (_clientLocker)
                    {
                        if (_clients.ContainsKey(clientId))
                            _clients[clientId] = callBack;
                        else
                            _clients.Add(clientId, callBack);
                    }

                    Logger.Get().WriteDebug("Client ID: {0} has registered.", clientId);
                    LogToDebugger(string.Format("Client ID: {0} has registered.", clientId), Color.Magenta);
                    return true;
                }
                return false;
            }
            finally
            {
                Logger.Get().LeaveMethod("ClientManager::RegisterClient");
            }
        }

        /// <summary>
        /// Returns a clone, so callers can change their copy without altering the cached settings.
        /// Each call yields a new object.
        /// </summary>
        public ServiceSettingsDTO CurrentServiceSettings()
        {
            if (_serviceSettings == null)
            {
                ConfigureServiceSettings();
            }

            if (_serviceSettings == null)
            {
                return null;
            }
            else
            {
                return (ServiceSettingsDTO)_serviceSettings.Clone();
            }
        }

        public string GetSupportLog()
        {
            return Startup.GetSupportLog();
        }

        public void SetupSupportLogging(bool enable)
        {
            // Startup is always updated. The cached settings change only if they already exist;
            // otherwise they take Startup.SupportLoggingEnabled when first built.
            Startup.SetupSupportLogging(enable);
            if (_serviceSettings != null)
                _serviceSettings.SuppportLoggingEnabled = enable;
        }

        /// <summary>
        /// Removing an unknown id does nothing in the dictionary, but the un-registration is still
        /// logged. Callbacks already queued for this client's object are not withdrawn and still
        /// run.
        /// </summary>
        public void UnregisterClient(Guid clientId)
        {
            Logger.Get().EnterMethod("ClientManager::UnregisterClient");
            try
            {
                lock (_clientLocker)
                {
                    _clients.Remove(clientId);
                }

                Logger.Get().WriteDebug("Client ID: {0} has been un-registered.", clientId);
                LogToDebugger(string.Format("Client ID: {0} has been un-registered.", clientId), Color.Magenta);
            }
            finally
            {
                Logger.Get().LeaveMethod("ClientManager::UnregisterClient");
            }
        }

        public void SetDebugger(IDebugger debugger)
        {
            _debugger = debugger;
        }

        public void OnServiceStatusChanged(ServiceStatusChangedEventArgs e)
        {
            // The broadcasting event methods follow this shape: the event argument is captured in
            // the delegate, so every registered client receives the same instance.
            DoCallback(callbackRef => callbackRef.OnServiceStatusChanged(e));
        }

        public void OnJobChanged(JobChangedEventArgs e)
        {
            // RemotingException and SocketException are caught here and logged with the "SBH"
            // prefix, so they never reach Deliver's general catch. Any other exception still falls
            // through to it.
            DoCallback(delegate (IClientCallback callbackRef)
            {
                try
                {
                    callbackRef.OnJobChanged(e);
                }
                catch (RemotingException ex)
                {
                    Logger.Get().WriteError("SBH: Remote -> {0}", ex.Message);
                    Logger.Get().WriteError(ex);
                }
                catch (SocketException se)
                {
                    Logger.Get().WriteError("SBH: Socket -> {0}", se.Message);
                    Logger.Get().WriteError(se);
                }
            });
        }

        public void OnJobTaskChanged(JobTaskChangedEventArgs e)
        {
            // Same pattern as OnJobChanged, but with an "SBH(1)" prefix, which tells job-task
            // failures apart from job failures in the log.
            DoCallback(delegate (IClientCallback callbackRef)
            {
                try
                {
                    callbackRef.OnJobTaskChanged(e);
                }
                catch (RemotingException ex)
                {
                    Logger.Get().WriteError("SBH(1): Remote -> {0}", ex.Message);
                    Logger.Get().WriteError(ex);
                }
                catch (SocketException se)
                {
                    Logger.Get().WriteError("SBH(1): Socket -> {0}", se.Message);
                    Logger.Get().WriteError(se);
                }
            });
        }

        public void OnSendMsgAddOrUpdateRepository(AddOrUpdateRepositoryEventArgs e)
        {
            DoCallback(callbackRef => callbackRef.OnSendMsgAddOrUpdateRepository(e));
        }

        public void OnRepositoryChanged(RepositoryEventArgs e)
        {
            DoCallback(callbackRef => callbackRef.OnRepositoryChanged(e));
        }

        public void OnSavePointChanged(SavePointChangedEventArgs e)
        {
            DoCallback(callbackRef => callbackRef.OnSavePointChanged(e));
        }

        public void OnSavePointVMChanged(SavePointVMChangedEventArgs e)
        {
            DoCallback(callbackRef => callbackRef.OnSavePointVMChanged(e));
        }

        public void OnSavePointChangedFailure(SavePointChangedFailureEventArgs e)
        {
            DoCallback(callbackRef => callbackRef.OnSavePointChangedFailure(e));
        }

        public void OnSavePointDeleteStatusChanged(SavePointDeleteStatusChangedEventArgs e)
        {
            DoCallback(callbackRef => callbackRef.OnSavePointDeleteStatusChanged(e));
        }

        public void OnHostLoadCompleted()
        {
            DoCallback(callbackRef => callbackRef.OnHostLoadCompleted());
        }

        public void OnJobTemplateChanged(JobTemplateEventArgs e)
        {
            DoCallback(delegate(IClientCallback callbackRef) { callbackRef.OnJobTemplateChanged(e);});
        }

        public void OnConnectionAdded(ConnectionDTOEventArgs e)
        {
            DoCallback(delegate (IClientCallback callbackRef) { callbackRef.OnConnectionAdded(e); });
        }

        public void OnConnectionRemoved(ConnectionDTOEventArgs e)
        {
            DoCallback(delegate (IClientCallback callbackRef) { callbackRef.OnConnectionRemoved(e); });
        }

        public void OnJobViewSummaryCountChanged(JobViewSummaryEventArgs e)
        {
            DoCallback(delegate (IClientCallback callbackRef) { callbackRef.OnJobViewSummaryCountChanged(e); });
        }

        public void OnConnectionEdited(ConnectionDTOEventArgs e)
        {
            DoCallback(delegate(IClientCallback callbackRef) { callbackRef.OnConnectionEdited(e); });
        }

        public void OnNoConnections()
        {
            DoCallback(callbackRef => callbackRef.OnNoConnections());
        }

        /// <summary>
        /// Unlike the broadcasting methods, the two async-add replies go only to the client whose
        /// id travels in the result arguments.
        /// </summary>
        public void OnEndAddAsync(Zalvitec.Common.DTO.Authorization.ConnectionDTO dto, AsyncResultArgs result)
        {
            OnAddAsync(delegate(IClientCallback callBack)
                            {
                                callBack.OnEndAddAsync(dto, result);
                            }, result);
        }

        public void OnSendMsgAddAsync(Zalvitec.Common.DTO.Authorization.ConnectionDTO dto, AsyncResultArgs message)
        {
            OnAddAsync(delegate (IClientCallback callBack) { callBack.SendMsgAddAsync(dto, message); }, message);
        }

        /// <summary>
        /// message.ID is taken as the client id. When no client is registered under it, TryGetValue
        /// leaves clientCallback null and the reply is dropped without logging. The lookup lock is
        /// released before Deliver takes the queue lock, so the two locks are never held together.
        /// </summary>
        private void OnAddAsync(Action<IClientCallback> callbackAction, AsyncResultArgs message)
        {
            IClientCallback clientCallback;
            lock (_clientLocker)
            {
                _clients.TryGetValue(message.ID, out clientCallback);
            }
            // in the client's queue, behind its other callbacks: the caller (the client's own call) is not held up by it
            if (clientCallback != null)
                Deliver(clientCallback, callbackAction, "CM OAS error: {0}");
        }

        public void OnInventoryRootAdded(IInventoryNode e)
        {
            DoCallback(callbackRef => callbackRef.InventoryRootAdded(e));
        }

        public void OnInventoryRootBeginLoad(string e)
        {
            DoCallback(callbackRef => callbackRef.InventoryRootBeginLoad(e));
        }

        public void OnInventoryLoadFailure(InventoryLoadFailureEventArgs e)
        {
            DoCallback(callbackRef => callbackRef.InventoryLoadFailure(e));
        }

        public void OnInventoryRefreshBegin()
        {
            DoCallback(callbackRef => callbackRef.InventoryRefreshBegin());
        }

        public void OnInventoryRootRemoved(InventoryNodeDTO e)
        {
            DoCallback(callbackRef => callbackRef.InventoryRootRemoved(e));
        }

        public void OnInventoryNodeChanged(InventoryNodeDTO e)
        {
            DoCallback(callbackRef => callbackRef.InventoryNodeChanged(e));
        }

        public void OnInventoryNodeAdded(InventoryNodeDTO e)
        {
            DoCallback(callbackRef => callbackRef.InventoryNodeAdded(e));
        }

        public void OnInventoryNodeMoved(InventoryNodeDTO e)
        {
            DoCallback(callbackRef => callbackRef.InventoryNodeMoved(e));
        }

        public void OnInventoryNodeRemoved(InventoryNodeDTO e)
        {
            DoCallback(callbackRef => callbackRef.InventoryNodeRemoved(e));
        }

        public void OnPhysicalInventoryNodeBeginLoad(string e)
        {
            DoCallback(callbackRef => callbackRef.PhysicalInventoryNodeBeginLoad(e));
        }

        public void OnPhysicalInventoryNodeAdded(IInventoryNode node)
        {
            DoCallback(callbackRef => callbackRef.PhysicalInventoryNodeAdded(node));
        }

        public void OnPhysicalInventoryLoadFailure(InventoryLoadFailureEventArgs e)
        {
            DoCallback(callbackRef => callbackRef.PhysicalInventoryLoadFailure(e));
        }

        public void OnPhysicalInventoryRefreshBegin()
        {
            DoCallback(callbackRef => callbackRef.PhysicalInventoryRefreshBegin());
        }

        public void OnPhysicalInventoryNodeRemoved(IInventoryNode inv)
        {
            DoCallback(callbackRef => callbackRef.PhysicalInventoryNodeRemoved(inv));
        }

        public void OnLicensesChanged(LicensesChangedEventArgs e)
        {
            DoCallback(callbackRef => callbackRef.OnLicensesChanged(e));
        }

        public void OnLicenseInvalid(LicenseInvalidEventArgs e)
        {
            DoCallback(callbackRef => callbackRef.OnLicenseInvalid(e));
        }

        public void OnLicenseValid(LicenseValidEventArgs e)
        {
            DoCallback(callbackRef => callbackRef.OnLicenseValid(e));
        }

        public void OnLicenseValidationMessage(LicenseValidationMessageEventArgs e)
        {
            DoCallback(callbackRef => callbackRef.OnLicenseValidationMessage(e));
        }

        public void OnHostLicenseChange(HostLicenseChangeEventArgs e)
        {
            DoCallback(callbackRef => callbackRef.OnHostLicenseChange(e));
        }

        public void OnLegacyBackupImportChanged(LegacyBackupImportEventArgs e)
        {
            DoCallback(callbackRef => callbackRef.OnLegacyBackupImportChanged(e));
        }

        public void OnBackupGroupChanged(BackupGroupDTO dto)
        {
            DoCallback(callbackRef => callbackRef.OnBackupGroupChanged(dto));
        }

        public void OnBackupGroupAdded(BackupGroupDTO dto)
        {
            DoCallback(callbackRef => callbackRef.OnBackupGroupAdded(dto));
        }

        public void OnBackupGroupRemoved(BackupGroupDTO dto)
        {
            DoCallback(callbackRef => callbackRef.OnBackupGroupRemoved(dto));
        }

        public void OnBugReportCompleted(BugReport report)
        {
            DoCallback(callbackRef => callbackRef.OnBugReportCompleted(report));
        }

        public void OnJobDataPurgeCompleted()
        {
            DoCallback(callbackRef => callbackRef.OnJobDataPurgeCompleted());
        }

        public void OnFlrFailure(FlrFailureEventArgs args)
        {
            DoCallback(callbackRef => callbackRef.OnFlrFailure(args));
        }

        public void OnVaProgressMessage(TaskStateChangeEventArgs e)
        {
            DoCallback(callbackRef => callbackRef.OnVaProgressMessage(e));
        }

        /// <summary>
        /// Delivers to a snapshot, so a client registering mid-broadcast misses this event and one
        /// unregistering mid-broadcast still gets it. Returns without waiting; each client's queue
        /// is drained on the thread pool.
        /// </summary>
        private void DoCallback(Action<IClientCallback> callbackAction)
        {
            var callBacks = GetClientCallBacks();
            foreach (var callbackRef in callBacks)
            {
                Deliver(callbackRef, callbackAction, "CM DCb error: {0}");
            }
        }

        // One queue a client, drained by one pool thread at a time: each client gets its callbacks in the order they were raised.
        private void Deliver(IClientCallback callbackRef, Action<IClientCallback> callbackAction, string error)
        {
            // GetOrCreateValue keys on the callback object's identity and keeps the queue only
            // while that object is reachable. No cleanup is needed when a client's callback is
            // dropped.
            Queue<Action<IClientCallback>> queue = _callbackQueues.GetOrCreateValue(callbackRef);
            lock (queue)
            {
                queue.Enqueue(callbackAction);
                // Only the call that takes the queue from empty to one item starts a worker.
                // Example: A is enqueued (count 1) and a worker starts; B arrives while A runs
                // (count 2) and this call returns; the worker dequeues A (count 1), loops to B,
                // dequeues it (count 0) and exits.
                if (queue.Count > 1)
                    return;
            }
            ThreadPool.QueueUserWorkItem(delegate
            {
                while (true)
                {
                    Action<IClientCallback> action;
                    // Peek, not Dequeue: the running action stays in the queue, so the count stays
                    // at least one while it runs. That keeps a concurrent Deliver from starting a
                    // second worker for the same client.
                    lock (queue)
                        action = queue.Peek();
                    try
                    {
                        // Runs outside the queue lock, so a slow or blocked client call does not
                        // hold up threads enqueuing more work. It only delays later items for this
                        // same client.
                        action(callbackRef);
                    }
                    catch (Exception e)
                    {
                        // Every exception is logged with the caller's format string and swallowed,
                        // so one failing call neither stops this client's queue nor affects other
                        // clients.
                        Logger.Get().WriteError(error, e.Message);
                        Logger.Get().WriteError(e);
                    }
                    lock (queue)
                    {
                        queue.Dequeue();
                        // The empty check and exit happen under the same lock as Enqueue's count
                        // check. An item added at this moment is therefore either seen by this
                        // loop or starts a new worker, never lost.
                        if (queue.Count == 0)
                            break;
                    }
                }
            });
        }

        /// <summary>
        /// Copies under the lock so the callbacks are invoked after it is released. With no clients
        /// the result is an empty array and nothing is delivered.
        /// </summary>
        private IClientCallback[] GetClientCallBacks()
        {
            List<IClientCallback> clients = new List<IClientCallback>();
            lock (_clientLocker)
            {
                if (_clients.Count > 0)
                {
                    foreach (IClientCallback value in _clients.Values)
                    {
                        clients.Add(value);
                    }
                }
            }

            return clients.ToArray();
        }

        #region Helper Methods

        private void ConfigureServiceSettings()
        {
            // Only the support-logging flag is filled in, from Startup; every other setting keeps
            // the DTO's defaults.
            _serviceSettings = new ServiceSettingsDTO
            {
                SuppportLoggingEnabled = Startup.SupportLoggingEnabled
            };
        }

        /// <summary>
        /// Called after the registry lock is released, so a slow debugger never blocks
        /// registration.
        /// </summary>
        private void LogToDebugger(string message, Color textColor)
        {
            if (_debugger != null)
            {
                _debugger.WriteLine(message, textColor);
            }
        }


        #endregion

        public void Initialize()
        {
        }

        public void Reset()
        {
        }

        #region Client Management Data Members

        /// <summary>
        /// Maps client id to callback, with at most one callback per id. Guarded by _clientLocker.
        /// </summary>
        private readonly Dictionary<Guid, IClientCallback> _clients = new Dictionary<Guid, IClientCallback>();
        private readonly Object _clientLocker = new Object();
        /// <summary>
        /// Per-callback delivery queues used by Deliver. Each queue object is also the lock that
        /// guards it.
        /// </summary>
        private readonly System.Runtime.CompilerServices.ConditionalWeakTable<IClientCallback, Queue<Action<IClientCallback>>> _callbackQueues = new System.Runtime.CompilerServices.ConditionalWeakTable<IClientCallback, Queue<Action<IClientCallback>>>();

        #endregion
    }
}
