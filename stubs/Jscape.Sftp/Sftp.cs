// Stand-in for Jscape SFTP (Jscape.Sftp): Sftp, SshParameters and SftpException, handing on to SSH.NET's SftpClient.
using System;
using System.IO;
using Renci.SshNet;
using Renci.SshNet.Common;

namespace Jscape.Sftp
{
    [Serializable]
    public class SftpException : Exception
    {
        public SftpException(string message) : base(message) { }

        public SftpException(string message, Exception innerException) : base(message, innerException) { }
    }

    public class SshParameters
    {
        public SshParameters(string hostname, string username, string password) : this(hostname, 22, username, password)
        {
        }

        public SshParameters(string hostname, int port, string username, string password)
        {
            Hostname = hostname;
            Port = port;
            Username = username;
            Password = password;
        }

        public string Hostname { get; set; }

        public int Port { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }
    }

    public class Sftp : IDisposable
    {
        private readonly SftpClient _client;

        public Sftp(SshParameters parameters)
        {
            _client = new SftpClient(parameters.Hostname, parameters.Port, parameters.Username, parameters.Password ?? string.Empty);
        }

        public Sftp(string hostname, string username, string password) : this(new SshParameters(hostname, username, password))
        {
        }

        public bool IsConnected
        {
            get { return _client.IsConnected; }
        }

        public void Connect()
        {
            Run(() => _client.Connect());
        }

        /// <summary>Writes data to the remote file (created or overwritten), connecting first if need be.</summary>
        public void Upload(byte[] data, string remoteFile)
        {
            Run(() =>
            {
                if (!_client.IsConnected) _client.Connect();
                using (var source = new MemoryStream(data, false))
                    _client.UploadFile(source, remoteFile, true);
            });
        }

        public void Disconnect()
        {
            Run(() => _client.Disconnect());
        }

        public void Dispose()
        {
            _client.Dispose();
        }

        private static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (SshException x)
            {
                throw new SftpException(x.Message, x);
            }
            catch (System.Net.Sockets.SocketException x)
            {
                throw new SftpException(x.Message, x);
            }
            catch (IOException x)
            {
                throw new SftpException(x.Message, x);
            }
        }
    }
}
