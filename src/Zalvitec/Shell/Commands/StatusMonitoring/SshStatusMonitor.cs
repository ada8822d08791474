/*
 * Delivers status data through SSH port forwarding: Start opens a GranadosSshConnection from the
 * command context, asks it for a port-forwarding receiver on PortNumber, and subscribes to that
 * receiver's Data event, which is re-raised as this monitor's Data event. Failures are logged and
 * reported through ReceiverError rather than thrown. Stop unsubscribes, disposes the receiver and
 * the connection, and sets Stopped; an OpenAndForwardPort that reaches its lock after that returns
 * without connecting. _lock guards the connection, the receiver and the Stopped check, while
 * _dataEventLocker serialises handler changes, dispatch and Dispose.
 */
using System;
using System.Globalization;
using System.Threading;
using Zalvitec.Logging;
using Zalvitec.Shell.Arguments;
using Zalvitec.Shell.SSH;

namespace Zalvitec.Shell.Commands.StatusMonitoring
{
    /// <summary>
    /// SSH Status Monitor
    /// </summary>
    [Serializable]
    public class SshStatusMonitor : StatusMonitor
    {
        /// <summary>
        /// Connection instance
        /// </summary>
        private GranadosSshConnection _sshConnection;

        /// <summary>
        /// Set by Dispose under _dataEventLocker; the private ReceiverData handler reads it under
        /// the same lock and stops forwarding once it is true.
        /// </summary>
        private bool _isDisposed;

        /// <summary>
        /// Connected indicator
        /// </summary>
        public override bool Connected
        {
            // False before OpenAndForwardPort creates a connection and after Stop or Dispose set
            // the field to null.
            get { return _sshConnection != null && _sshConnection.IsConnected; }
        }

        /// <summary>
        /// Stopped
        /// </summary>
        private bool Stopped { get; set; }

        /// <summary>
        /// Stored command context used only for error reporting if port forwarding fails.
        /// </summary>
        private ShellCommandContext CommandContext { get; set; }

        /// <summary>
        /// Port forwarding receiver.
        /// </summary>
        private GranadosSshChannelEventReceiver Receiver { get; set; }
        
        #region Events

        /// <summary>
        /// Wraps <see cref="Data"/> and handles locking and dispatching the event.
        /// </summary>
        private event EventHandler<ChannelDataEventArgs> _DataEvent;

        /// <summary>
        /// Backing delegate for ReceiverError. It changes only through the compare-exchange
        /// accessors below and is invoked directly in Start's failure path.
        /// </summary>
        private EventHandler<ChannelErrorEventArgs> _ReceiverError;
        /// <summary>
        /// Error receiving status data.
        /// </summary>
        public override event EventHandler<ChannelErrorEventArgs> ReceiverError
        {
            // Lock-free add: combine with the value just read and publish it only if the field is
            // unchanged. Otherwise, retry with the newer value that CompareExchange returned, so
            // concurrent subscriptions are never lost.
            add
            {
                EventHandler<ChannelErrorEventArgs> originalValue;
                EventHandler<ChannelErrorEventArgs> newValue;
                EventHandler<ChannelErrorEventArgs> cmpValue;
                cmpValue = _ReceiverError;
                do
                {
                    originalValue = cmpValue;
                    newValue = (EventHandler<ChannelErrorEventArgs>)Delegate.Combine(originalValue, value);
                    cmpValue = System.Threading.Interlocked.CompareExchange(ref _ReceiverError, newValue, originalValue);
                } while (originalValue != cmpValue);
            }
            // Mirrors add with Delegate.Remove. Removing an absent handler leaves the delegate as
            // it was.
            remove
            {
                EventHandler<ChannelErrorEventArgs> originalValue;
                EventHandler<ChannelErrorEventArgs> newValue;
                EventHandler<ChannelErrorEventArgs> cmpValue;
                cmpValue = _ReceiverError;
                do
                {
                    originalValue = cmpValue;
                    newValue = (EventHandler<ChannelErrorEventArgs>)Delegate.Remove(originalValue, value);
                    cmpValue = System.Threading.Interlocked.CompareExchange(ref _ReceiverError, newValue, originalValue);
                } while (originalValue != cmpValue);
            }
        }
        #endregion

        /// <summary>
        /// Guards _sshConnection, Receiver, CommandContext and the Stopped check in
        /// OpenAndForwardPort.
        /// </summary>
        private object _lock = new object();
        /// <summary>
        /// Held while handlers are added, removed or invoked and during Dispose, so none of these
        /// overlap.
        /// </summary>
        private readonly object _dataEventLocker = new object();
        /// <summary>
        /// Constructor
        /// </summary>
        public SshStatusMonitor()
        {
            _isDisposed = false;
        }

        /// <summary>
        /// Same compare-exchange pattern applied to _DataEvent. It is reached only through Data's
        /// accessors, which already hold _dataEventLocker.
        /// </summary>
        private event EventHandler<ChannelDataEventArgs> PrivateDataEvent
        {
            add
            {
                EventHandler<ChannelDataEventArgs> originalValue;
                EventHandler<ChannelDataEventArgs> newValue;
                EventHandler<ChannelDataEventArgs> cmpValue;
                cmpValue = _DataEvent;
                do
                {
                    originalValue = cmpValue;
                    newValue = (EventHandler<ChannelDataEventArgs>)Delegate.Combine(originalValue, value);
                    cmpValue = System.Threading.Interlocked.CompareExchange(ref _DataEvent, newValue, originalValue);
                } while (originalValue != cmpValue);
            }
            remove
            {
                EventHandler<ChannelDataEventArgs> originalValue;
                EventHandler<ChannelDataEventArgs> newValue;
                EventHandler<ChannelDataEventArgs> cmpValue;
                cmpValue = _DataEvent;
                do
                {
                    originalValue = cmpValue;
                    newValue = (EventHandler<ChannelDataEventArgs>)Delegate.Remove(originalValue, value);
                    cmpValue = System.Threading.Interlocked.CompareExchange(ref _DataEvent, newValue, originalValue);
                } while (originalValue != cmpValue);
            }
        }

        /// <summary>
        /// Monitor port for status updates.
        /// </summary>
        public override event EventHandler<ChannelDataEventArgs> Data
        {
            // Holding _dataEventLocker makes a subscription wait for any dispatch in progress in
            // ReceiverData.
            add
            {
                lock (_dataEventLocker)
                {
                    PrivateDataEvent += value;
                }
            }
            remove
            {
                lock (_dataEventLocker)
                {
                    PrivateDataEvent -= value;
                }
            }
        }

        /// <summary>
        /// Start port-forwarding and monitoring.
        /// </summary>
        public override void Start(ShellCommandContext commandContext)
        {
            // Stopped is cleared before connecting so that OpenAndForwardPort proceeds. The
            // handler is attached only after a receiver was obtained. Any exception is swallowed
            // here and reported through the log and ReceiverError.
            Connecting = true;
            Thread.CurrentThread.Name = "StatusPortMonitorStart";
            Logger.Get().EnterThread("StatusMonitor::Start");

            try
            {
                Stopped = false;
                OpenAndForwardPort(commandContext);
                lock (_lock)
                {
                    if (Receiver != null)
                    {
                        // Receiver stays null when OpenAndForwardPort returned early because
                        // Stopped was set; then nothing is subscribed.
                        Receiver.Data += ReceiverData;
                    }
                }
            }
            catch (Exception ex)
            {
                Connecting = false;
                Logger.Get().WriteError(ex);
                lock (_lock)
                {
                    // A connection object exists whenever the failure came after its construction,
                    // for example when Open, the receiver request or the null-receiver check
                    // threw.
                    if(_sshConnection != null)
                    {
                        _sshConnection.Dispose();
                        Logger.Get().WriteError(String.Concat("[TaskLog] - StatusMonitor.Start: port-fowarding on port ", PortNumber,
                                                        " timed out. SSH:", (_sshConnection.IsConnected) ? "OPEN" : "CLOSED"));
                    }

                    // The event args carry no exception object, only the port as text and a
                    // message naming host and port; the exception itself was written to the log
                    // above. CommandContext was stored by OpenAndForwardPort before connecting.
                    if (_ReceiverError != null)
                    {
                        var message = string.Format("Port forwarding failed for {0} on port {1}.", CommandContext.Host, PortNumber);
                        _ReceiverError.Invoke(this, new ChannelErrorEventArgs(null, PortNumber.ToString(CultureInfo.CurrentCulture), message));
                    }
                }
            }
            finally
            {
                Logger.Get().LeaveMethod("StatusMonitor::Start");
                Logger.Get().LeaveThread("StatusMonitor::Start");
            }
        }

        /// <summary>
        /// Stop port-forwarding and monitoring.
        /// </summary>
        public override void Stop()
        {
            // Both branches leave _sshConnection null. Stopped is set in finally, so it holds even
            // if a Close or Dispose call throws.
            Connecting = false;
            Logger.Get().WriteDebug("[TaskLog] - StatusMonitor.Stop");
            Thread.CurrentThread.Name = "StatusPortMonitorStop";
            Logger.Get().EnterThread("StatusMonitor::Stop");
            Logger.Get().EnterMethod("StatusMonitor::Stop");
            try
            {
                lock (_lock)
                {
                    if (Receiver != null)
                    {
                        // Unsubscribing before disposing the receiver keeps further data from
                        // reaching ReceiverData through it.
                        Receiver.Data -= ReceiverData;
                        Receiver.Dispose();
                        Receiver = null;
                        _sshConnection.Close();
                        _sshConnection.Dispose();
                        _sshConnection = null;
                        Logger.Get().WriteDebug("Status port receiver connection was cleaned up.");
                        Logger.Get().WriteDebug("[TaskLog] - StatusMonitor.Stop - receiver and connection disposed");
                    }
                    else
                    {
                        // A connection without a receiver remains when Start failed after the
                        // connection was created.
                        if (_sshConnection != null)
                        {
                            _sshConnection.Dispose();
                            _sshConnection = null;
                        }
                        Logger.Get().WriteDebug("Status port receiver connection never established.");
                    }
                    Logger.Get().WriteDebug("[TaskLog] - StatusMonitor.Stop - receiver never created");
                }
            }
            finally
            {
                Stopped = true;
                Logger.Get().LeaveMethod("StatusMonitor::Stop");
                Logger.Get().LeaveThread("StatusMonitor::Stop");
            }
        }

        /// <summary>
        /// Opens a port and starts the port-fowarding.
        /// </summary>
        private void OpenAndForwardPort(ShellCommandContext commandContext)
        {
            // The whole sequence runs under _lock, so Stop cannot run between creating the
            // connection and storing the receiver. The local starts as null, so the ?? below
            // always builds the handler and stores it.
            GranadosSshConnection.ChannelConnectionErrorEvent channelConnectError = null;
            lock (_lock)
            {
                Connecting = true;
                if (Stopped)
                {
                    Connecting = false;
                    Logger.Get().WriteDebug("[TaskLog] - StatusMonitor.OpenAndForwardPort: no port-forward attempt needed, monitor is stopped");
                    return;
                }

                CommandContext = commandContext;

                _sshConnection = new GranadosSshConnection(commandContext.Host,
                                                           commandContext.User,
                                                           commandContext.Password,
                                                           commandContext.Port);

                _sshConnection.ChannelConnectionError += channelConnectError ?? (channelConnectError =
                    delegate
                    {
                        // Raising ChannelConnectionError on the connection throws
                        // UnresponsiveEsxHostException for the stored host from inside that raise.
                        throw new Exceptions.UnresponsiveEsxHostException(CommandContext.Host);
                    });
                // 10000 is passed as the timeout argument here and again to
                // GetPortForwardingReceiver.
                _sshConnection.Open(10000);
                Logger.Get().WriteObject("Calling GetPortForwardingReceiver for command context.", commandContext, true);
                Logger.Get().WriteDebug("[TaskLog] - StatusMonitor.OpenAndForwardPort: attempting port-forwarding on port " +
                                  PortNumber);
                Receiver = _sshConnection.GetPortForwardingReceiver(PortNumber, 10000);
                // A null receiver becomes an InvalidOperationException, which Start catches and
                // reports through ReceiverError.
                if (Receiver == null)
                {
                    Connecting = false;
                    Logger.Get().WriteError("[TaskLog] - StatusMonitor.OpenAndForwardPort: port-forwarding on port " + PortNumber);
                    throw new InvalidOperationException("Port forwarding returned no receiver on port " + PortNumber);
                }
                else
                {
                    // Connecting is cleared on both outcomes before the method leaves.
                    Connecting = false;
                    Logger.Get().WriteDebug("[TaskLog] - StatusMonitor.OpenAndForwardPort: port-forwarding on port " + PortNumber + " SUCCESS");
                }
                Logger.Get().WriteObject("Status port channel event receiver retuned successfully.", Receiver, true);
            }
        }

        /// <summary>
        /// Receiver data handling
        /// </summary>
        private void ReceiverData(object sender, ChannelDataEventArgs e)
        {
            // Forwards the receiver's event args unchanged, with this monitor as sender. Handlers
            // run inside _dataEventLocker, so they block subscription changes and Dispose while
            // running.
            lock (_dataEventLocker)
            {
                if (_isDisposed)
                    return;
                if (_DataEvent != null)
                    _DataEvent.Invoke(this, e);
            }
        }

        /// <summary>
        /// Dispose object
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Lock order is _dataEventLocker, then _lock. The handler is detached from the
            // receiver in every case. Closing the connection (if still connected) and disposing
            // the receiver happen only when disposing is true, and the Receiver reference is
            // dropped either way.
            lock(_dataEventLocker)
            {
                _isDisposed = true;
                base.Dispose(disposing);
                lock (_lock)
                {
                    if (Receiver != null)
                        Receiver.Data -= ReceiverData;
                    if (disposing)
                    {
                        if (_sshConnection != null)
                        {
                            if (_sshConnection.IsConnected)
                                _sshConnection.Close();
                            _sshConnection = null;
                        }
                        if (Receiver != null)
                            Receiver.Dispose();
                    }
                    if (Receiver != null)
                        Receiver = null;
                }
            }
        }
    }
}
