/*
 * Exception raised for failed shell commands; its message is trimmed of leading and trailing white
 * space before it is stored.
 */
using System;
using System.Runtime.Serialization;
using Zalvitec.Vmware.Shell.Arguments;

namespace Zalvitec.Unix.Shell
{
    [Serializable]
    public class ShellCommandException : Exception
    {
        /// <summary>
        /// message must not be null, because Trim is called on it before the base constructor runs.
        /// </summary>
        public ShellCommandException(string message) : base(message.Trim())
        {
        }

        public ShellCommandException(string message, Exception inner) : base(message.Trim(), inner)
        {
        }

        protected ShellCommandException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

}
