/*
 * Connects a TCP socket to the loopback address on PortNumber and runs a background thread that
 * reads from it, re-raising each chunk as the Data event. Start calls OpenPort, which connects and
 * creates the thread, and then starts that thread; a failure closes the socket and raises
 * ReceiverError with the exception instead of throwing. Stop and Dispose clear the thread
 * reference and close the socket under _statusLock. _dataEventLocker serialises handler changes,
 * dispatch and disposal, so no Data event fires once Dispose has set _isDisposed.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Zalvitec.Logging;
using Zalvitec.Shell.Arguments;

namespace Zalvitec.Shell.Commands.StatusMonitoring
{
    [Serializable]
    public class SocketStatusMonitor : StatusMonitor
    {
        /// <summary>
        /// Backing delegate for ReceiverError. It changes only through the lock-free accessors
        /// below and is invoked directly in Start's failure path.
        /// </summary>
        private EventHandler<ChannelErrorEventArgs> _ReceiverError;
        /// <summary>
        /// Set by Dispose under _dataEventLocker; the private ReceiverData overload reads it under
        /// the same lock and stops dispatching once it is true.
        /// </summary>
        private bool _isDisposed;

        public override event EventHandler<ChannelErrorEventArgs> ReceiverError
        {
            // Lock-free add: read the current delegate, build the combined one, and publish it
            // with CompareExchange only if the field still holds what was read. If another thread
            // changed the field in between, CompareExchange returns that newer value and the loop
            // retries with it, so a concurrent subscription is never overwritten.
            add
            {
                EventHandler<ChannelErrorEventArgs> originalValue;
                EventHandler<ChannelErrorEventArgs> newValue;
                EventHandler<ChannelErrorEventArgs> cmpValue;
                cmpValue = _ReceiverError;
                do
                {
                    originalValue = cmpValue;
                    newValue = (EventHandler<ChannelErrorEventArgs>) Delegate.Combine(originalValue, value);
                    cmpValue = System.Threading.Interlocked.CompareExchange(ref _ReceiverError, newValue, originalValue);
                } while (originalValue != cmpValue);
            }
            // Mirrors add with Delegate.Remove. Removing a handler that was never subscribed
            // leaves the delegate as it was.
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

        /// <summary>
        /// Assigned in OpenPort and set to null by Start's failure path, Stop and Dispose.
        /// Connected and the receive loop read it.
        /// </summary>
        private Socket Connection { get; set; }
        /// <summary>
        /// Created in OpenPort to run ReceiverData(). Start starts it; Stop and Dispose only drop
        /// the reference.
        /// </summary>
        private Thread Receiver { get; set; }

        /// <summary>
        /// Guards Data subscription changes, event dispatch and Dispose, so disposal waits for any
        /// dispatch that is in progress.
        /// </summary>
        private readonly object _dataEventLocker = new object();
        /// <summary>
        /// Guards Receiver and Connection across Start, Stop, OpenPort and Dispose.
        /// </summary>
        private readonly object _statusLock = new object();

        public SocketStatusMonitor()
        {
            _isDisposed = false;
        }

        public override bool Connected
        {
            // False before OpenPort has run and after Stop or Dispose set Connection to null;
            // otherwise it reflects the socket's own Connected state.
            get { return Connection != null && Connection.Connected; }
        }

        /// <summary>
        /// Connecting stays true until OpenPort finishes or fails. The thread is started only after
        /// Connect succeeded, so the loop's first Connected check sees a live socket. Exceptions
        /// are not rethrown; callers learn of a failure only through ReceiverError.
        /// </summary>
        public override void Start(ShellCommandContext commandContext)
        {
            Connecting = true;
            Thread.CurrentThread.Name = "StatusMonitor";
            Logger.Get().EnterThread("StatusMonitor::Start");
            Logger.Get().EnterMethod("StatusMonitor::Start");

            try
            {
                // Throws if Connect fails, which jumps to the catch before any receiver thread is
                // started.
                OpenPort();
                lock (_statusLock)
                {
                    if (Receiver != null)
                    {
                        Receiver.Start();
                    }
                }
            }
            catch (Exception ex)
            {
                Connecting = false;
                Logger.Get().WriteError("Exception starting status receiver.");
                Logger.Get().WriteError(ex);
                // Cleanup and the ReceiverError raise run under _statusLock, so Stop or Dispose
                // cannot clear Connection halfway through.
                lock (_statusLock)
                {
                    if (Connection != null)
                    {
                        if (Connection.Connected)
                            Connection.Close();
                        Connection = null;
                    }
                    if (_ReceiverError != null)
                        _ReceiverError.Invoke(this, new ChannelErrorEventArgs(ex));
                }
            }
            finally
            {
                // Runs on success and on failure, keeping the Leave calls balanced with the Enter
                // calls above.
                Logger.Get().LeaveMethod("StatusMonitor::Start");
                Logger.Get().LeaveThread("StatusMonitor::Start");
            }
        }

        /// <summary>
        /// Cleanup happens only when Receiver exists, that is, when OpenPort got past Connect.
        /// Closing the socket makes a Receive blocked in the receiver thread fail; the loop then
        /// sees Connected as false and exits. The thread is not joined here.
        /// </summary>
        public override void Stop()
        {
            Connecting = false;
            Logger.Get().EnterThread("StatusMonitor::Stop");
            Logger.Get().EnterMethod("StatusMonitor::Stop");
            try
            {
                lock (_statusLock)
                {
                    if (Receiver != null)
                    {
                        Receiver = null;
                        Connection.Close();
                        Connection = null;
                        Logger.Get().WriteDebug("Status port receiver connection was cleaned up.");
                    }
                    else
                    {
                        Logger.Get().WriteDebug("Status port receiver connection never established.");
                    }
                }
            }
            finally
            {
                Logger.Get().LeaveMethod("StatusMonitor::Stop");
                Logger.Get().LeaveThread("StatusMonitor::Stop");
            }
        }

        /// <summary>
        /// Body of the receiver thread. It ends when Connected turns false, when Receive returns 0,
        /// or after an exception once the socket is no longer connected. Connected is checked again
        /// around the blocking Receive so that a concurrent Stop is noticed.
        /// </summary>
        public void ReceiverData()
        {
            while (true)
            {
                try
                {
                    if (!Connected)
                        break;

                    // A new array is made on each pass because the array is handed to Data
                    // handlers through ChannelDataEventArgs, and they may still hold it.
                    var buffer = new byte[1024];

                    if (!Connected)
                        break;

                    int length = Connection.Receive(buffer);

                    // A zero-byte receive on a stream socket means the remote side closed its end.
                    if (length == 0)
                        break;

                    if (!Connected)
                        break;

                    // Only the first length bytes are valid. For example, a 300-byte read passes
                    // offset 0 and length 300 of the 1024-byte buffer.
                    ReceiverData(buffer, 0, length);
                }
                catch (Exception ex)
                {
                    Logger.Get().WriteError("Exception in status data receiver.");
                    Logger.Get().WriteError(ex);

                    // If the socket is still connected, the error is only logged and the loop
                    // tries Receive again.
                    if (!Connected)
                        break;
                }
            }
        }

        /// <summary>
        /// Connects synchronously to IPAddress.Loopback on PortNumber; Connect throws on failure,
        /// leaving Connection assigned but no thread created. The thread is created as a background
        /// thread so it does not keep the process alive, and it is not started here; Start does
        /// that.
        /// </summary>
        private void OpenPort()
        {
            Connecting = true;
            Connection = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            Connection.Connect(new IPEndPoint(IPAddress.Loopback, PortNumber));

            lock (_statusLock)
            {
                Receiver = new Thread(ReceiverData) { Name = "ReceiveStatus", IsBackground = true };
                Logger.Get().WriteObject("Status port channel event receiver returned successfully.", Receiver, true);
            }

            Connecting = false;
        }

        #region Events

        /// <summary>
        /// Field-like event that holds the Data subscribers; the private ReceiverData overload
        /// reads it directly to dispatch.
        /// </summary>
        private event EventHandler<ChannelDataEventArgs> _DataEvent;

        /// <summary>
        /// Same compare-exchange pattern as ReceiverError, applied to _DataEvent. It is reached
        /// only through Data's accessors, which already hold _dataEventLocker.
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
        /// Subscribing and unsubscribing take _dataEventLocker, so either waits for any dispatch in
        /// progress to finish.
        /// </summary>
        public override event EventHandler<ChannelDataEventArgs> Data
        {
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
        /// Called on the receiver thread. Handlers run inside _dataEventLocker, so a slow handler
        /// delays the next Receive and blocks subscription changes and Dispose.
        /// </summary>
        private void ReceiverData(byte[] data, int offset, int length)
        {
            lock (_dataEventLocker)
            {
                if (_isDisposed)
                    return;
                if (_DataEvent != null)
                    _DataEvent.Invoke(this, new ChannelDataEventArgs(data, offset, length));
            }
        }

        /// <summary>
        /// Lock order is _dataEventLocker, then _statusLock. The socket is closed only when
        /// disposing is true, while the Receiver reference is dropped in either case. _isDisposed
        /// is set after base.Dispose but still inside the outer lock, so no dispatch can run in
        /// between.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            lock (_dataEventLocker)
            {
                base.Dispose(disposing);
                _isDisposed = true;
                lock (_statusLock)
                {
                    if (disposing && Connection != null)
                    {
                        if (Connection.Connected)
                            Connection.Close();
                        Connection = null;
                    }
                    if (Receiver != null)
                        Receiver = null;
                }
            }
        }
        #endregion
    }
}
