/*
 * A CommandException subtype, so its message is trimmed by the base class. Its serialization
 * constructor is public, unlike the base class's protected one.
 */
using System;
using System.Runtime.Serialization;

namespace Zalvitec.Common.Exceptions.Shell
{
    [Serializable]
    public class DeleteAllCommandException : CommandException
    {
        public DeleteAllCommandException(string message) : base(message)
        {
        }

        public DeleteAllCommandException(string message, Exception innerException) : base(message, innerException)
        {
        }

        public DeleteAllCommandException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
