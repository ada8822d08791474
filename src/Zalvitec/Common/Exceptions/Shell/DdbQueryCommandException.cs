/*
 * A CommandException subtype whose message is trimmed by the base class. Its serialization
 * constructor is protected, which matches the base class.
 */
using System;
using System.Runtime.Serialization;

namespace Zalvitec.Common.Exceptions.Shell
{
    [Serializable]
    public class DdbQueryCommandException : CommandException
    {
        public DdbQueryCommandException(string message) : base(message)
        {
        }

        public DdbQueryCommandException(string message, Exception inner) : base(message, inner)
        {
        }

        protected DdbQueryCommandException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
