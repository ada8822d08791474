/*
 * Immutable event data that pairs a command's status type with the channel data for that status
 * change; both values are set once in the constructor and exposed read-only.
 */
using System;
using Zalvitec.Shell;

namespace Zalvitec.Vmware.Shell.Arguments
{
    public class CommandStatusChangedEventArgs : EventArgs
    {
        private readonly CommandStatusType _statusType;
        private readonly ChannelData _data;

        public CommandStatusChangedEventArgs(CommandStatusType statusType, ChannelData data)
        {
            _statusType = statusType;
            _data = data;
        }

        public CommandStatusType StatusType
        {
            get { return _statusType; }
        }

        public ChannelData Data
        {
            get { return _data; }
        }
    }
}
