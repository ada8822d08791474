/*
 * A serializable Exception with message, inner-exception and serialization constructors. Because
 * it derives from Exception directly rather than CommandException, its message is not trimmed.
 */
using System;
using System.Runtime.Serialization;

namespace Zalvitec.Common.Exceptions.Shell
{
    [Serializable]
    public class ActiveBlockTrackingCommandException : Exception
    {
        public ActiveBlockTrackingCommandException(string message)
            : base(message)
        {
        }

        public ActiveBlockTrackingCommandException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public ActiveBlockTrackingCommandException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
