/*
 * Reports a channel failure to handlers: the exception and, optionally, the port and message of
 * the channel involved.
 */
using System;

namespace Zalvitec.Shell.Arguments
{
    public class ChannelErrorEventArgs : EventArgs
    {
        public ChannelErrorEventArgs(Exception error, string channelPort, string channelMessage)
        {
            Error = error;
            Port = channelPort;
            ChannelErrorMessage = channelMessage;
        }

        /// <summary>
        /// Leaves Port and ChannelErrorMessage null unless a handler sets them later.
        /// </summary>
        public ChannelErrorEventArgs(Exception error)
        {
            Error = error;
        }

        public Exception Error { get; set; }
        public string Port { get; set; }
        public string ChannelErrorMessage { get; set; }
    }
}
