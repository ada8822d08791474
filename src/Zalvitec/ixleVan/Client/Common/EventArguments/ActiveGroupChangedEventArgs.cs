/*
 * Event data for a change of active group, carrying the new group's name and the name of the group
 * it changed from.
 */
using System;

namespace Zalvitec.ixleVan.Client.Common.EventArguments
{
    public class ActiveGroupChangedEventArgs : EventArgs
    {
        public string GroupName { get; private set; }

        public string FromGroupName { get; private set; }

        public ActiveGroupChangedEventArgs(string groupName, string fromGroupName)
        {
            GroupName = groupName;
            FromGroupName = fromGroupName;
        }
    }
}
