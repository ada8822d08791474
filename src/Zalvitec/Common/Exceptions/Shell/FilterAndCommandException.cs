/*
 * A CommandException subtype, so its message is trimmed by the base class and must not be null. A
 * catch block for CommandException also catches it.
 */
using System;

namespace Zalvitec.Common.Exceptions.Shell
{
    [Serializable]
    public class FilterAndCommandException : CommandException
    {
        public FilterAndCommandException(string message)
            : base(message)
        {
        }

        public FilterAndCommandException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public FilterAndCommandException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
