using System;
using Routrek.SSHC;

namespace Zalvitec.Ssh
{
	/// <summary>
	/// Raised when the server asks to open a forwarded port; the handler allows it and gives the receiver for its channel.
	/// </summary>
	public class PortForwardingRequestedEventArgs : EventArgs
	{
		public PortForwardingRequestedEventArgs(string remoteHost, int remotePort, string originatorIp, int originatorPort)
		{
			RemoteHost = remoteHost;
			RemotePort = remotePort;
			OriginatorIp = originatorIp;
			OriginatorPort = originatorPort;
		}

		public string RemoteHost { get; private set; }
		public int RemotePort { get; private set; }
		public string OriginatorIp { get; private set; }
		public int OriginatorPort { get; private set; }

		public bool Allow { get; set; }
		public ISSHChannelEventReceiver Receiver { get; set; }
	}
}
