/*
 * Lists replication outcomes, with All set to -1, apart from the result codes 0 to 4.
 */
using System;

namespace Zalvitec.Core.Replication.Enums
{
    [Serializable]
    public enum ReplicationStatusTypes
    {
        All = -1,
        Success = 0,
        Failed = 1,
        Aborted = 2,
        Canceled = 3,
        Unknown = 4,
    }
}
