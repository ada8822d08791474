using System;

namespace Zalvitec.Common.Exceptions.Shell
{
    /// <summary>
    /// The replicate command timed out waiting for a packet.
    /// </summary>
    [Serializable]
    public class ReplicateCommandPacketTimeoutException : ReplicateCommandTimeoutException
    {
        public ReplicateCommandPacketTimeoutException(string message)
            : base(message)
        {
        }

        public ReplicateCommandPacketTimeoutException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
