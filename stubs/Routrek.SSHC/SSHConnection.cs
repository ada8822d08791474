// Stand-in for Routrek Granados (Routrek.SSHC): SSHConnection, handing on to SSH.NET (Renci.SshNet.SshClient).
// Granados ran SSH over the socket the caller connected; SSH.NET opens its own, so Connect takes the socket's
// remote end point, closes that socket, and connects SSH.NET to the same address and port.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Renci.SshNet;
using Renci.SshNet.Common;

namespace Routrek.SSHC
{
    public class SSHConnection
    {
        private readonly SshClient _client;
        private readonly ISSHConnectionEventReceiver _receiver;
        private readonly SSHConnectionParameter _param;
        private readonly List<SSHChannel> _channels = new List<SSHChannel>();
        private int _closed;

        private SSHConnection(SshClient client, SSHConnectionParameter param, ISSHConnectionEventReceiver receiver)
        {
            _client = client;
            _param = param;
            _receiver = receiver;
        }

        public SSHConnectionParameter Param
        {
            get { return _param; }
        }

        public bool IsClosed
        {
            get { return _closed != 0 || !_client.IsConnected; }
        }

        public static SSHConnection Connect(SSHConnectionParameter param, ISSHConnectionEventReceiver receiver, Socket s)
        {
            if (param.Protocol != SSHProtocol.SSH2)
                throw new SSHException("Only SSH2 is supported.");
            var endPoint = (IPEndPoint)s.RemoteEndPoint;
            try
            {
                s.Shutdown(SocketShutdown.Both);
            }
            catch (SocketException) { }
            s.Close();

            string password = param.Password ?? string.Empty;
            var methods = new List<AuthenticationMethod>();
            if (param.AuthenticationType != AuthenticationType.KeyboardInteractive)
                methods.Add(new PasswordAuthenticationMethod(param.UserName, password));
            if (param.AuthenticationType != AuthenticationType.Password)
            {
                var keyboard = new KeyboardInteractiveAuthenticationMethod(param.UserName);
                keyboard.AuthenticationPrompt += (sender, e) =>
                {
                    foreach (AuthenticationPrompt prompt in e.Prompts)
                        prompt.Response = password;
                };
                methods.Add(keyboard);
            }
            var info = new ConnectionInfo(endPoint.Address.ToString(), endPoint.Port, param.UserName, methods.ToArray());
            var client = new SshClient(info);
            var connection = new SSHConnection(client, param, receiver);
            client.ErrorOccurred += (sender, e) => connection.OnError(e.Exception);
            try
            {
                client.Connect();
            }
            catch (SshException x)
            {
                client.Dispose();
                throw new SSHException(x.Message, x);
            }
            return connection;
        }

        private void OnError(Exception error)
        {
            _receiver.OnError(error, error.Message);
            bool lost = error is SshConnectionException || error is SocketException || !_client.IsConnected;
            if (lost && Interlocked.Exchange(ref _closed, 1) == 0)
            {
                // not on SSH.NET's own thread: the receiver may close the connection
                ThreadPool.QueueUserWorkItem(_ =>
                {
                    CloseChannels();
                    _receiver.OnConnectionClosed();
                });
            }
        }

        /// <summary>Opens a direct-tcpip channel to remote_host:remote_port as seen from the server.</summary>
        public SSHChannel ForwardPort(ISSHChannelEventReceiver receiver, string remote_host, int remote_port, string originator_host, int originator_port)
        {
            var port = new ForwardedPortLocal("127.0.0.1", 0, remote_host, (uint)remote_port);
            try
            {
                _client.AddForwardedPort(port);
                port.Start();
            }
            catch (SshException x)
            {
                throw new SSHException(x.Message, x);
            }
            var channel = new SSHChannel(this, receiver, port, remote_host, remote_port);
            lock (_channels) { _channels.Add(channel); }
            channel.StartForwarding();
            return channel;
        }

        /// <summary>Closes the forwarding channels opened to host:port.</summary>
        public void CancelForwardedPort(string host, int port)
        {
            List<SSHChannel> matching;
            lock (_channels) { matching = _channels.FindAll(c => c.IsForwardingTo(host, port)); }
            foreach (SSHChannel channel in matching)
                channel.Close();
        }

        /// <summary>Opens a session channel with a pseudo terminal and a shell.</summary>
        public SSHChannel OpenShell(ISSHChannelEventReceiver receiver)
        {
            var channel = new SSHChannel(this, receiver);
            lock (_channels) { _channels.Add(channel); }
            try
            {
                channel.StartShell(_client, _param);
            }
            catch (SshException x)
            {
                RemoveChannel(channel);
                throw new SSHException(x.Message, x);
            }
            return channel;
        }

        internal void RemoveChannel(SSHChannel channel)
        {
            lock (_channels) { _channels.Remove(channel); }
        }

        internal void RemoveForwardedPort(ForwardedPortLocal port)
        {
            try
            {
                if (port.IsStarted) port.Stop();
                _client.RemoveForwardedPort(port);
            }
            catch (Exception) { }
            port.Dispose();
        }

        /// <summary>Sends an SSH_MSG_IGNORE message (a keep-alive).</summary>
        public void SendIgnorableData(string msg)
        {
            try
            {
                _client.SendKeepAlive();
            }
            catch (SshConnectionException)
            {
                throw new SocketException((int)SocketError.NotConnected);
            }
            catch (ObjectDisposedException)
            {
                throw new SocketException((int)SocketError.NotConnected);
            }
            if (!_client.IsConnected)
                throw new SocketException((int)SocketError.NotConnected);
        }

        private void CloseChannels()
        {
            List<SSHChannel> channels;
            lock (_channels) { channels = new List<SSHChannel>(_channels); }
            foreach (SSHChannel channel in channels)
                channel.Close();
        }

        public void Disconnect(string msg)
        {
            Interlocked.Exchange(ref _closed, 1);
            CloseChannels();
            if (_client.IsConnected)
                _client.Disconnect();
        }

        public void Close()
        {
            Interlocked.Exchange(ref _closed, 1);
            CloseChannels();
            _client.Dispose();
        }
    }
}
