/*
 * Hands out replicators: Create returns an in-process Replicate, and CreateAsNewDomain returns one
 * that runs Replicate inside its own AppDomain.
 */
using Zalvitec.Core.Replication.Interfaces;

namespace Zalvitec.Core.Replication
{
    public sealed class ReplicationFactory
    {
        public IReplicate Create()
        {
            return new Replicate();
        }

        public IReplicate CreateAsNewDomain()
        {
            return new ReplicationInNewDomain();
        }
    }
}
