/*
 * The base class for shell command failures. Both public constructors call Trim on the message, so
 * surrounding whitespace is removed and a null message throws NullReferenceException.
 */
using System;
using System.Runtime.Serialization;

namespace Zalvitec.Common.Exceptions.Shell
{
    [Serializable]
    public class CommandException : Exception
    {
        public CommandException(string message) : base(message.Trim())
        {
        }

        public CommandException(string message, Exception inner) : base(message.Trim(), inner)
        {
        }

        protected CommandException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
