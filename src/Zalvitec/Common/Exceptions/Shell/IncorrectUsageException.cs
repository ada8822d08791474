/*
 * A serializable Exception with a protected serialization constructor. It derives from Exception
 * directly, so a catch block for CommandException does not catch it.
 */
using System;
using System.Runtime.Serialization;

namespace Zalvitec.Common.Exceptions.Shell
{
    [Serializable]
    public class IncorrectUsageException : Exception
    {
        public IncorrectUsageException(string message) : base(message) { }

        public IncorrectUsageException(string message, Exception innerException) : base(message, innerException) { }

        protected IncorrectUsageException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
