// Stand-in for Routrek Granados (Routrek.SSHC): SSHChannel, handing on to SSH.NET. A shell channel runs an SSH.NET
// Shell whose output goes to the receiver; a forwarding channel runs an SSH.NET local forward to the remote port and
// pumps a loopback connection to it, so data and end of channel reach the receiver as Granados reported them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Renci.SshNet;

namespace Routrek.SSHC
{
    public class SSHChannel
    {
        private readonly SSHConnection _connection;
        private readonly ISSHChannelEventReceiver _receiver;
        private readonly ForwardedPortLocal _forwardedPort;
        private readonly string _remoteHost;
        private readonly int _remotePort;
        private TcpClient _tcp;
        private NetworkStream _tcpStream;
        private Shell _shell;
        private PipeStream _shellInput;
        private int _closed;

        internal SSHChannel(SSHConnection connection, ISSHChannelEventReceiver receiver)
        {
            _connection = connection;
            _receiver = receiver;
        }

        internal SSHChannel(SSHConnection connection, ISSHChannelEventReceiver receiver, ForwardedPortLocal forwardedPort, string remoteHost, int remotePort)
            : this(connection, receiver)
        {
            _forwardedPort = forwardedPort;
            _remoteHost = remoteHost;
            _remotePort = remotePort;
        }

        public SSHConnection Connection
        {
            get { return _connection; }
        }

        internal bool IsForwardingTo(string host, int port)
        {
            return _forwardedPort != null && _remoteHost == host && _remotePort == port;
        }

        internal void StartForwarding()
        {
            try
            {
                _tcp = new TcpClient("127.0.0.1", (int)_forwardedPort.BoundPort);
                _tcp.NoDelay = true;
                _tcpStream = _tcp.GetStream();
            }
            catch (SocketException x)
            {
                Close();
                throw new SSHException(x.Message, x);
            }
            var pump = new Thread(ForwardingPump) { IsBackground = true, Name = "SSHChannel " + _remoteHost + ":" + _remotePort };
            pump.Start();
            _receiver.OnChannelReady();
        }

        private void ForwardingPump()
        {
            var buffer = new byte[0x4000];
            try
            {
                int n;
                while ((n = _tcpStream.Read(buffer, 0, buffer.Length)) > 0)
                    _receiver.OnData(buffer, 0, n);
                if (_closed == 0) _receiver.OnChannelEOF();
            }
            catch (Exception x)
            {
                if (_closed == 0) _receiver.OnChannelError(x, x.Message);
            }
            Close();
        }

        internal void StartShell(SshClient client, SSHConnectionParameter param)
        {
            _shellInput = new PipeStream();
            var output = new ReceiverStream(_receiver, false);
            var extendedOutput = new ReceiverStream(_receiver, true);
            _shell = client.CreateShell(_shellInput, output, extendedOutput, param.TerminalName ?? "vt100",
                (uint)param.TerminalWidth, (uint)param.TerminalHeight, 0, 0, new Dictionary<Renci.SshNet.Common.TerminalModes, uint>(),
                Math.Max(param.WindowSize, 1024));
            _shell.ErrorOccurred += (sender, e) => _receiver.OnChannelError(e.Exception, e.Exception.Message);
            _shell.Stopped += (sender, e) =>
            {
                if (_closed == 0) _receiver.OnChannelEOF();
                Close();
            };
            _shell.Start();
            _receiver.OnChannelReady();
        }

        public void Transmit(byte[] data)
        {
            Transmit(data, 0, data.Length);
        }

        public void Transmit(byte[] data, int offset, int length)
        {
            if (_closed != 0)
                throw new SSHException("The channel is closed.");
            try
            {
                if (_tcpStream != null)
                    _tcpStream.Write(data, offset, length);
                else
                    _shellInput.Write(data, offset, length);
            }
            catch (IOException x)
            {
                throw new SSHException(x.Message, x);
            }
        }

        public void Close()
        {
            if (Interlocked.Exchange(ref _closed, 1) != 0) return;
            if (_shell != null)
            {
                try { if (_shell.IsStarted) _shell.Stop(); } catch (Exception) { }
                _shellInput.Dispose();
                try { _shell.Dispose(); } catch (Exception) { }
            }
            if (_tcp != null)
                _tcp.Close();
            if (_forwardedPort != null)
                _connection.RemoveForwardedPort(_forwardedPort);
            _connection.RemoveChannel(this);
            _receiver.OnChannelClosed();
        }

        /// <summary>Output side of a shell: what SSH.NET writes goes to the receiver.</summary>
        private sealed class ReceiverStream : Stream
        {
            private readonly ISSHChannelEventReceiver _receiver;
            private readonly bool _extended;

            public ReceiverStream(ISSHChannelEventReceiver receiver, bool extended)
            {
                _receiver = receiver;
                _extended = extended;
            }

            public override void Write(byte[] buffer, int offset, int count)
            {
                if (_extended)
                {
                    var data = new byte[count];
                    Buffer.BlockCopy(buffer, offset, data, 0, count);
                    _receiver.OnExtendedData(1, data); // SSH_EXTENDED_DATA_STDERR
                }
                else
                {
                    _receiver.OnData(buffer, offset, count);
                }
            }

            public override bool CanRead { get { return false; } }
            public override bool CanSeek { get { return false; } }
            public override bool CanWrite { get { return true; } }
            public override long Length { get { throw new NotSupportedException(); } }
            public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
            public override void Flush() { }
            public override int Read(byte[] buffer, int offset, int count) { throw new NotSupportedException(); }
            public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
            public override void SetLength(long value) { throw new NotSupportedException(); }
        }

        /// <summary>Input side of a shell: Transmit writes, SSH.NET's reader blocks in Read until data comes or the pipe is closed.</summary>
        private sealed class PipeStream : Stream
        {
            private readonly Queue<byte[]> _chunks = new Queue<byte[]>();
            private byte[] _current;
            private int _currentOffset;
            private bool _closed;

            public override void Write(byte[] buffer, int offset, int count)
            {
                var chunk = new byte[count];
                Buffer.BlockCopy(buffer, offset, chunk, 0, count);
                lock (_chunks)
                {
                    if (_closed) throw new IOException("The channel is closed.");
                    _chunks.Enqueue(chunk);
                    Monitor.PulseAll(_chunks);
                }
            }

            public override int Read(byte[] buffer, int offset, int count)
            {
                lock (_chunks)
                {
                    while (_current == null)
                    {
                        if (_chunks.Count > 0) { _current = _chunks.Dequeue(); _currentOffset = 0; break; }
                        if (_closed) return 0;
                        Monitor.Wait(_chunks);
                    }
                    int n = Math.Min(count, _current.Length - _currentOffset);
                    Buffer.BlockCopy(_current, _currentOffset, buffer, offset, n);
                    _currentOffset += n;
                    if (_currentOffset >= _current.Length) _current = null;
                    return n;
                }
            }

            protected override void Dispose(bool disposing)
            {
                lock (_chunks)
                {
                    _closed = true;
                    Monitor.PulseAll(_chunks);
                }
                base.Dispose(disposing);
            }

            public override bool CanRead { get { return true; } }
            public override bool CanSeek { get { return false; } }
            public override bool CanWrite { get { return true; } }
            public override long Length { get { throw new NotSupportedException(); } }
            public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
            public override void Flush() { }
            public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
            public override void SetLength(long value) { throw new NotSupportedException(); }
        }
    }
}
