using System;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Zalvitec.Logging;
using Zalvitec.Shell;
using Zalvitec.Shell.Arguments;
using Zalvitec.Shell.Commands.StatusMonitoring;

namespace Zalvitec.BET.PhysicalAppliance
{
    internal class PhysicalApplianceStatusMonitor : StatusMonitor
    {
        #region Events

        public override event EventHandler<ChannelErrorEventArgs> ReceiverError;

        public override event EventHandler<ChannelDataEventArgs> Data;

        #endregion

        private readonly StatusDaemonOption _statusDaemonOption;
        private readonly Object _openStatusLock = new Object();
        private Socket _connection;
        private Thread _receiver;

        public enum StatusDaemonOption
        {
            LocalhostOnly = 1,
            FullAccess = 2
        }

        public PhysicalApplianceStatusMonitor()
            : base(false)
        {
            _statusDaemonOption = StatusDaemonOption.FullAccess;
        }

        ~PhysicalApplianceStatusMonitor()
        {
            Dispose(false);
        }

        // While the MountCli does not use status monitoring like in the other tools, it does output status messages.
        // Therefore, the PhysicalClient monitor will not open a port, and simply invoke the Status() method to distribute the message.
        // The client command will gather the messages and call status.
        public override String BuildCommandParameter()
        {
            var commandParameter = new StringBuilder(String.Empty);

            if (_statusDaemonOption == StatusDaemonOption.FullAccess || _statusDaemonOption == StatusDaemonOption.LocalhostOnly)
            {
                commandParameter.Append(String.Format(" -s {0}", PortNumber));
            }

            if (_statusDaemonOption == StatusDaemonOption.LocalhostOnly)
            {
                commandParameter.Append(" -l");
            }

            return commandParameter.ToString();
        }

        #region Implementation of StatusMonitorBase

        public override bool Connected
        {
            get { return _connection != null && _connection.Connected; }
        }

        public override void Start(ShellCommandContext commandContext)
        {
            // The Client status monitor doesn't need to do anything since status messages pass through the Client gathered from the Status function.
            Logger.Get().WriteDebug("Returning directly from the Physical Client status monitor start; no need to open a port since all status messages pass through the client connection.");
        }

        public override void Stop()
        {
            Logger.Get().WriteDebug("Returning directly from the Physical Client status monitor stop; there's nothing to stop since all status messages pass through the client connection.");
        }

        #endregion

        public void Status(String statusMsg)
        {
            var data = Encoding.UTF8.GetBytes(statusMsg);
            ReceiverData(data, 0, data.Length);
        }

        private void ReceiverData(byte[] data, int offset, int length)
        {
            if (Data != null) Data(this, new ChannelDataEventArgs(data, offset, length));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                lock (_openStatusLock)
                {
                    if (_connection != null)
                    {
                        if (_connection.Connected) _connection.Close();

                        _connection = null;
                    }
                }
            }

            if (_receiver != null) _receiver = null;
        }
    }
}
