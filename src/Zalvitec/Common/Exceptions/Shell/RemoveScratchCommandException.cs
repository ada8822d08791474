/*
 * A serializable Exception with message, inner and serialization constructors. Because it derives
 * from Exception directly, a catch block for CommandException does not catch it.
 */
using System;

namespace Zalvitec.Common.Exceptions.Shell
{
    [Serializable]
    public class RemoveScratchCommandException : System.Exception
    {
        public RemoveScratchCommandException(string message)
            : base(message)
        {
        }

        public RemoveScratchCommandException(string message, System.Exception innerException)
            : base(message, innerException)
        {
        }

        public RemoveScratchCommandException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
