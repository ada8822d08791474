/*
 * Owns one SSH connection over a TCP socket and hands out command shells and port-forwarded
 * channels that run on it. Open connects the socket and performs the SSH handshake. Each
 * channel-creating method first requires an open connection, and holds internalLock while it
 * builds its channel. Shells and forwarding streams are tracked in lists and leave them through
 * their Disposed events. Close disposes whatever is still listed, shuts down the socket or the SSH
 * session, and resets the connected state. A static counter tracks open connections across all
 * instances for logging.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using Routrek.SSHC;
using Zalvitec.Logging;
using Zalvitec.Shell.Arguments;

namespace Zalvitec.Shell.SSH
{
    [Serializable]
    class GranadosSshConnection : IDisposable
    {
        public delegate void ChannelConnectionErrorEvent(object sender, ChannelErrorEventArgs e);

        #region Constructors
		public GranadosSshConnection(string host, string user, string password, int port)
		{
            if (host == null) throw new ArgumentNullException("host");
            if (user == null) throw new ArgumentNullException("user");
            // Only a lower bound is checked; no upper limit is enforced here.
            if (port < 1) throw new ArgumentOutOfRangeException("port", port, "Argument must be a positive integral value.");



			this.host = host;
			this.user = user;
			this.port = port;
            // Only the password may be null, and it is stored as an empty string.
            this.password = password ?? string.Empty;
		}
        #endregion

        #region Properties
		/// <summary>
		/// Gets a value indicating whether the underlying SSH connection is open.
		/// </summary>
        public virtual bool IsConnected
		{
			get
			{
                lock (internalLock)
				{
                    // Read under internalLock, the same lock Open and Close hold while they change
                    // isConnected.
                    return isConnected;
				}
			}
		}

		/// <summary>
		/// Gets the value of the host argument passed to this instance's constructor.
		/// </summary>
		public virtual string Host
		{
			get { return host; }
		}

		/// <summary>
		/// Gets the value of the user (login name) argument passed to this instance's constructor.
		/// </summary>
		public virtual string User
		{
			get { return user; }
			protected set { user = value; }
        }

        /// <summary>
		/// Gets the value of the port argument passed to this instance's constructor.
		/// </summary>
		public virtual int Port
		{
			get { return port; }
		}
		#endregion

		/// <summary>
		/// Requests SSH2, tries password authentication first and then keyboard-interactive, sets a
		/// window size of 4096, turns on MAC checking and asks for the "ansi" terminal type.
		/// </summary>
		private static SSHConnectionParameter ToParameter(string user, string password)
		{
			SSHConnectionParameter param = new SSHConnectionParameter();
            param.UserName = user;
            param.Password = password ?? string.Empty;

			param.Protocol = SSHProtocol.SSH2;
			param.AuthenticationType = AuthenticationType.PasswordAndKeyboardAuthentication_FirstIsPassword;
			param.WindowSize = 4096;
			param.CheckMACError = true;
            param.TerminalName = "ansi";
			return param;
		}

        public void Dispose()
		{
            GC.SuppressFinalize(this);
            // Closes only if Open created a connection that has not since been closed.
            Dispose(true);
		}

		#region Public Methods
		/// <summary>
		/// Opens a command shell on this connection.
		/// </summary>
		/// <returns></returns>
		public GranadosSshShell GetCommandShell(int millisecondsTimeout)
        {
            // Because internalLock is held while the shell opens, Close, Ping and the other
            // channel methods wait until this one finishes.
            lock (internalLock)
            {
                RaiseErrorIfClosed();


                var commandShell = new GranadosSshShell();
                // When the shell is disposed it removes itself from commandShells. Close
                // unsubscribes first so it can walk the list on its own.
                commandShell.Disposed += OnCommandShellDispose;
                commandShell.Open(connection, millisecondsTimeout);
                commandShells.Add(commandShell);
                return commandShell;
            }
        }

        private void OnCommandShellDispose(object sender, EventArgs e)
        {
            var disposedShell = sender as GranadosSshShell;
            lock (internalLock)
			{
                if (disposedShell != null)
                {
				    disposedShell.Disposed -= OnCommandShellDispose;
				    commandShells.Remove(disposedShell);
			    }
			}
		}

        /// <summary>
        /// Raised for channel errors on receivers created by the two port-forwarding methods.
        /// </summary>
        public event ChannelConnectionErrorEvent ChannelConnectionError;

        public Stream GetPortForwardingStream(int remotePort, int millisecondTimeout)
        {
            Logger.Get().EnterMethod("GranadosSshConnection::GetPortForwardingStream");
            try
            {
                lock (internalLock)
                {
                    RaiseErrorIfClosed();


                    var receiver = new GranadosSshChannelEventReceiver();
                    receiver.ChannelError += receiver_ChannelError;
                    Logger.Get().WriteDebug("[TaskLog] - GranadosSshChannelEventReceiver.GetPortForwardingStream: trying port-forwarding on " + remotePort);
                    var channel = connection.ForwardPort(receiver, "127.0.0.1", remotePort, "127.0.0.1", 0);
                    var stream = new GranadosSshRemotePortStream(channel, remotePort);
                    stream.Disposed += OnGranadosSshRemotePortStreamDispose;
                    // The stream is listed before the wait below. If WaitUntilReady throws, the
                    // stream stays listed and Close disposes it later.
                    portForwardingStreams.Add(stream);
                    receiver.WaitUntilReady(millisecondTimeout);
                    return stream;
                }
            }
            finally
            {
                Logger.Get().LeaveMethod("GranadosSshConnection::GetPortForwardingStream");
            }
        }

        private void receiver_ChannelError(object sender, ChannelErrorEventArgs e)
        {
            Logger.Get().WriteError("[TaskLog] - GranadosSshConnection.receiver_ChannelError: " + e.ChannelErrorMessage);
            // Copied to a local variable so that a subscriber removed on another thread after the
            // null check cannot lead to a null call.
            var handler = ChannelConnectionError;
            if (handler != null)
            {
                handler.Invoke(sender, e);
            }
        }

        public GranadosSshChannelEventReceiver GetPortForwardingReceiver(int remotePort, int millisecondTimeout)
        {
            Logger.Get().EnterMethod("GranadosSshConnection::GetPortForwardingReceiver");
            try
            {
                lock (internalLock)
                {
                    RaiseErrorIfClosed();
                    // Unlike GetPortForwardingStream, this returns the receiver without listing it
                    // anywhere, so Close does not tear it down.
                    var receiver = new GranadosSshChannelEventReceiver();
                    try
                    {
                        receiver.ChannelError += receiver_ChannelError;
                        Logger.Get().WriteDebug("[TaskLog] - GranadosSshChannelEventReceiver.GetPortForwardingReceiver: trying port-forwarding on " + remotePort);
                        connection.ForwardPort(receiver, "127.0.0.1", remotePort, "127.0.0.1", 0);
                        Logger.Get().WriteDebug("GranadosSshChannelEventReceiver instantiated...");
                        receiver.WaitUntilReady(millisecondTimeout);
                        return receiver;
                    }
                    catch (TimeoutException x)
                    {
                        Logger.Get().WriteError(x);
                        // A timeout cancels the forwarded port before the exception is rethrown.
                        // Other exceptions propagate without that step.
                        connection.CancelForwardedPort("127.0.0.1", remotePort);
                        throw;
                    }
                }
            }
            finally
            {
                Logger.Get().LeaveMethod("GranadosSshConnection::GetPortForwardingReceiver");
            }
        }
        #endregion

        public void Ping()
        {
            Logger.Get().EnterMethod("Ping");
            try
            {
                lock (internalLock)
                {
                    RaiseErrorIfClosed();
                    try
                    {
                        // Sends an SSH ignore message as a liveness check. A SocketException from
                        // it closes the connection and is not rethrown, so callers should check
                        // IsConnected afterwards.
                        connection.SendIgnorableData("Ping!");
                    }
                    catch (SocketException x)
                    {
                        Logger.Get().WriteWarning(x);
                        // Close takes internalLock again. C# locks are reentrant on the same
                        // thread, so this does not deadlock.
                        Close();
                    }
                }
            }
            finally
            {
                Logger.Get().LeaveMethod("Ping");
            }
        }

        private void OnGranadosSshRemotePortStreamDispose(object sender, EventArgs args)
        {
            var stream = sender as GranadosSshRemotePortStream;
            lock (internalLock)
            {
                if (stream == null) return;

                stream.Disposed -= OnGranadosSshRemotePortStreamDispose;
                portForwardingStreams.Remove(stream);
            }
        }

        public void Open(int millisecondTimeout)
        {
            Logger.Get().EnterMethod("GranadosSshConnection::Open");
            try
            {
                lock (internalLock)
                {
                    // Calling Open on a connection that is already open only logs; it never
                    // reconnects.
                    if (!isConnected)
                    {
                        // Uses IPv4 only. The blocking Connect does not use millisecondTimeout.
                        _socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                        _socket.Connect(host, port);

                        var receiver = new GranadosSshConnectionEventReceiver();
                        // When the library reports that the connection has closed, Close runs to
                        // dispose the shells and streams and reset the state.
                        receiver.Closed += (param0, param1) => this.Close();
                        connection = SSHConnection.Connect(ToParameter(user, password), receiver, _socket);
                        // isConnected records whether the handshake left the connection open. The
                        // counter is then incremented.
                        isConnected = isConnected = !connection.IsClosed;
                        System.Threading.Interlocked.Increment(ref openConnectionCount);

                        Logger.Get().WriteDebug("GranadosSshConnection: Connection opened (" + host + ":" + port +
                                                "), # of open connections: " + openConnectionCount);
                    }
                    else
                    {
                        Logger.Get().WriteDebug("GranadosSshConnection: Cannot open connection (" + host + ":" + port +
                                                "), as it is already connected, # of open connections: " + openConnectionCount);
                    }
                }
            }
            finally
            {
                Logger.Get().LeaveMethod("GranadosSshConnection::Open");
            }
        }

        public void Close()
		{
            Logger.Get().EnterMethod("GranadosSshConnection::Close");
            try
            {
                lock (internalLock)
                {
                    try
                    {
                        Logger.Get().WriteDebug("GranadosSshConnection: Connection (" + host + ":" + port
                                                + ") is " + (IsConnected ? "open" : "closed")
                                                + ", # of open connections: " + openConnectionCount);

                        // close command shells
                        while (commandShells.Count > 0)
                        {
                            // Always takes entry 0, and unsubscribes first so that the shell's
                            // Disposed event cannot change the list during this loop. RemoveAt(0)
                            // then drops the entry.
                            var commandShell = commandShells[0];

                            commandShell.Disposed -= OnCommandShellDispose;
                            try
                            {
                                commandShell.Dispose();
                            }
                            catch (ObjectDisposedException x)
                            {
                                Logger.Get().WriteWarning(x);
                            }
                            catch (TimeoutException x)
                            {
                                // We should never get here.  We're in the backend closing the connection.  If this happens there's problems.
                                Logger.Get().WriteWarning(x);
                            }
                            commandShells.RemoveAt(0);
                        }

                        // close port-forwarding streams
                        while (portForwardingStreams.Count > 0)
                        {
                            var remotePortStream = portForwardingStreams[0];

                            remotePortStream.Disposed -= OnGranadosSshRemotePortStreamDispose;
                            try
                            {
                                remotePortStream.Dispose();
                            }
                            catch (ObjectDisposedException)
                            {
                            }
                            portForwardingStreams.RemoveAt(0);
                        }
                    }
                    catch (SocketException x)
                    {
                        Logger.Get().WriteWarning(x);
                    }
                    finally
                    {
                        // If the socket is still connected and bound, it is shut down and closed
                        // directly, with a timeout that lets queued data be sent. Otherwise, an
                        // SSH session that is still open is disconnected and closed through the
                        // library.
                        if (_socket.Connected && _socket.IsBound)
                        {
                            try
                            {
                                _socket.Shutdown(SocketShutdown.Both);
                                _socket.Disconnect(false);
                                _socket.Close(1000);
                            }
                            catch (SocketException se)
                            {
                                Logger.Get().WriteWarning(se);
                            }
                        }
                        else if (connection != null && !connection.IsClosed)
                        {
                            try
                            {
                                // close the ssh session
                                connection.Disconnect(string.Empty);
                                // close the connection
                                connection.Close();
                            }
                            catch (SocketException se)
                            {
                                Logger.Get().WriteWarning(se);
                            }
                        }

                        // The decrement happens only while isConnected is true. A second Close,
                        // such as the one the receiver's Closed event can trigger, therefore does
                        // not lower the counter twice.
                        if (isConnected)
                        {
                            System.Threading.Interlocked.Decrement(ref openConnectionCount);
                        }
                        isConnected = false;
                        // Nulling the connection makes Dispose skip Close, and the cleared
                        // isConnected makes later operations fail in RaiseErrorIfClosed.
                        connection = null;

                        Logger.Get().WriteDebug("GranadosSshConnection: Connection closed (" + host + ":" + port +
                                                "), # of open connections: " + openConnectionCount);
                    }
                }
            }
            finally
            {
                Logger.Get().LeaveMethod("GranadosSshConnection::Close");
            }
        }

        private void RaiseErrorIfClosed()
		{
			// Called inside internalLock by every shell, forwarding and ping operation. A closed
			// connection gives an InvalidOperationException.
			if (!isConnected)
			{
                if (!string.IsNullOrEmpty(Host))
				{
                    Logger.Get().WriteWarning("Ssh connection to {0} has been closed, cannot perform operation.", Host);
				}
				else
				{
                    Logger.Get().WriteWarning("Ssh connection to has been closed, cannot perform operation.");
				}
				throw new InvalidOperationException("Requested operation cannot be performed on a closed SSH connection.");
			}
			else
			{
                if (!string.IsNullOrEmpty(Host))
				{
                    Logger.Get().WriteDebug("Ssh connection still connected to {0}", Host);
                }
				else
				{
                    Logger.Get().WriteDebug("Ssh connection still connected");
                }
			}
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing && connection != null)
			{
                Close();
			}
		}

		private SSHConnection connection;
		private bool isConnected;
		private readonly string host;
		private string user;
		private readonly string password;
		private readonly int port;
        private readonly List<GranadosSshShell> commandShells = new List<GranadosSshShell>();
        private readonly List<GranadosSshRemotePortStream> portForwardingStreams = new List<GranadosSshRemotePortStream>();
        /// <summary>
        /// Shared by all instances and changed through Interlocked, because each instance locks
        /// only its own internalLock.
        /// </summary>
        private static int openConnectionCount;

		// Internal lock only
		private readonly object internalLock = new object();

	    private Socket _socket;
    }
}
