/*
 * Tells handlers that a command's status changed. It carries the new status type, the ChannelData
 * parsed from the command's output, and an optional message.
 */
using System;

namespace Zalvitec.Shell.Arguments
{
    public class CommandStatusChangedEventArgs : EventArgs
    {
        private readonly CommandStatusType _statusType;
        private readonly ChannelData _data;
        private readonly string _message;

        /// <summary>
        /// Leaves Message null. The three-argument constructor chains here first and then sets
        /// Message, so both share the same status and data setup.
        /// </summary>
        public CommandStatusChangedEventArgs(CommandStatusType statusType, ChannelData data)
        {
            _statusType = statusType;
            _data = data;
        }

        public CommandStatusChangedEventArgs(CommandStatusType statusType, ChannelData data, string message)
            : this(statusType, data)
        {
            _message = message;
        }

        public CommandStatusType StatusType
        {
            get { return _statusType; }
        }

        public ChannelData Data
        {
            get { return _data; }
        }

        public string Message
        {
            get { return _message; }
        }
    }
}
