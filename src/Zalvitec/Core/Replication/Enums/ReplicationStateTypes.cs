/*
 * Lists the stages a replication run moves through, with NotSet as the zero default.
 */
using System;

namespace Zalvitec.Core.Replication.Enums
{
    [Serializable]
    public enum ReplicationStateTypes
    {
        NotSet = 0,
        Queued = 1,
        Running = 2,
        Completed = 3,
        CompletedWithWarning = 4,
        Paused = 5,
    }
}
