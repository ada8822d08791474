/*
 * Carries a caller-supplied message for a replication failure.
 */
using System;

namespace Zalvitec.ixleVan.Exceptions.Domain
{
     [Serializable]
    public class ReplicationException : Exception
    {
        public ReplicationException(string message) : base(message){}
    }
}
