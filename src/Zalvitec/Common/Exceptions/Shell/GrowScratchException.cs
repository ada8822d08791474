/*
 * A serializable Exception with message, inner and public serialization constructors. It derives
 * from Exception directly rather than from CommandException.
 */
using System;
using System.Runtime.Serialization;

namespace Zalvitec.Common.Exceptions.Shell
{
    [Serializable]
    public class GrowScratchException : Exception
    {
        public GrowScratchException(string message) : base(message) { }

        public GrowScratchException(string message, Exception innerException) : base(message, innerException) { }

        public GrowScratchException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
