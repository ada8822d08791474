using System;

namespace Zalvitec.Common.Exceptions.Shell
{
    /// <summary>
    /// The replicate command timed out.
    /// </summary>
    [Serializable]
    public class ReplicateCommandTimeoutException : ReplicateCommandException
    {
        public ReplicateCommandTimeoutException(string message)
            : base(message)
        {
        }

        public ReplicateCommandTimeoutException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
