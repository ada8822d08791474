/*
 * A serializable Exception with message, inner and serialization constructors. Because it derives
 * from Exception directly, a catch block for CommandException does not catch it.
 */
using System;

namespace Zalvitec.Common.Exceptions.Shell
{
    [Serializable]
    public class ReplicateCommandException : System.Exception
    {
        public ReplicateCommandException(string message)
            : base(message)
        {
        }

        public ReplicateCommandException(string message, System.Exception innerException)
            : base(message, innerException)
        {
        }

        public ReplicateCommandException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
