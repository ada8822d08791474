/*
 * An ApplicationException that holds the name of a command that was not found. It keeps the base
 * class's default message.
 */
using System;

namespace Zalvitec.Ssh
{
    [Serializable]
    public class CommandNotFoundException : ApplicationException
    {
        private readonly string command;

        /// <summary>
        /// A null command throws ArgumentNullException. After TrimStart, an empty or
        /// whitespace-only string such as "   " has length 0 and throws ArgumentException.
        /// </summary>
        public CommandNotFoundException(string command)
        {
            if (command == null)
            {
                throw new ArgumentNullException("command");
            }
            else if (command.TrimStart().Length == 0)
            {
                throw new ArgumentException("Argument is a blank string.", "command");
            }
            this.command = command;
        }

        public string Command
        {
            get { return command; }
        }
    }
}
