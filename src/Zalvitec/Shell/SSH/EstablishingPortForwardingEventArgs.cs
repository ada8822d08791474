/*
 * Carries an SSH channel and the receiver of that channel's events as an event payload. The
 * constructor sets both, and either can be replaced through its setter.
 */
using System;
using Routrek.SSHC;

namespace Zalvitec.Shell.SSH
{
	public class EstablishingPortForwardingEventArgs : System.EventArgs
	{
		private SSHChannel channel;
		private ISSHChannelEventReceiver receiver;

		public EstablishingPortForwardingEventArgs(ISSHChannelEventReceiver receiver, SSHChannel channel)
		{
			this.channel=channel;
			this.receiver=receiver;
		}

		public SSHChannel Channel
		{
			get { return channel; }
			set { channel= value; }
		}

		public ISSHChannelEventReceiver Receiver
		{
			get { return receiver; }
			set { receiver= value; }
		}
	}
}
