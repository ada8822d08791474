using System;

namespace Zalvitec.Common.Exceptions.Shell
{
    /// <summary>
    /// The replicate command timed out waiting for its configuration.
    /// </summary>
    [Serializable]
    public class ReplicateCommandConfigTimeoutException : ReplicateCommandTimeoutException
    {
        public ReplicateCommandConfigTimeoutException(string message)
            : base(message)
        {
        }

        public ReplicateCommandConfigTimeoutException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
