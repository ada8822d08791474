/*
 * Turns the SSH library's connection callbacks into .NET events. Errors and connection close raise
 * Error and Closed, PortForwardingRequested subscribers decide on port-forwarding requests, and
 * established forwardings are announced asynchronously through EstablishingPortForwarding. Debug,
 * ignore, unknown-message and authentication-prompt callbacks are accepted and dropped.
 */
using System;
using Routrek.SSHC;
using Zalvitec.Ssh;

namespace Zalvitec.Shell.SSH
{
    class GranadosSshConnectionEventReceiver : ISSHConnectionEventReceiver
    {
        #region Events
        public event EventHandler Closed;
        public event EventHandler Error;
        public event EventHandler<PortForwardingRequestedEventArgs> PortForwardingRequested;

        public event EventHandler<EstablishingPortForwardingEventArgs> EstablishingPortForwarding;
        #endregion

        void ISSHConnectionEventReceiver.OnDebugMessage(bool alwaysDisplay, byte[] msg)
		{
		}

		void ISSHConnectionEventReceiver.OnIgnoreMessage(byte[] msg)
		{
		}

		void ISSHConnectionEventReceiver.OnUnknownMessage(byte type, byte[] data)
		{
		}

		void ISSHConnectionEventReceiver.OnError(Exception error, string msg)
		{
			// The exception and message are not passed on; subscribers get an empty EventArgs.
			EventHandler handler = Error;
			if (handler != null)
			{
				handler(this, new EventArgs());
			}
		}

		void ISSHConnectionEventReceiver.OnConnectionClosed()
		{
			EventHandler handler = Closed;
			if (handler != null)
			{
				handler(this, new EventArgs());
			}		
		}

		void ISSHConnectionEventReceiver.OnAuthenticationPrompt(string[] prompts)
		{
		}

		PortForwardingCheckResult ISSHConnectionEventReceiver.CheckPortForwardingRequest(string remote_host, int remote_port, string originator_ip, int originatorPort)
		{
            var checkResult = new PortForwardingCheckResult();

            // With no subscriber, the request is refused. With several, all of them share one args
            // object, so the Allow and Receiver values left by the last one decide the result.
            var handler = PortForwardingRequested;
            if (handler != null)
			{
                var args = new PortForwardingRequestedEventArgs(remote_host, remote_port, originator_ip, originatorPort);
                handler(this, args);

                checkResult.allowed = args.Allow;
                checkResult.channel = args.Receiver;
			}
			else
			{
                checkResult.allowed = false;
			}

			return checkResult;
		}

		void ISSHConnectionEventReceiver.EstablishPortforwarding(ISSHChannelEventReceiver receiver, SSHChannel channel)
        {
            var handler = EstablishingPortForwarding;
            if (handler == null) return;

            foreach (EventHandler<EstablishingPortForwardingEventArgs> handlerCallback in handler.GetInvocationList())
            {
                // Each subscriber runs asynchronously with its own args, and this method returns
                // without waiting for any of them.
                handlerCallback.BeginInvoke(this, new EstablishingPortForwardingEventArgs(receiver, channel), null, null);
            }
        }
	}
}
