/*
 * Base for single lock operations run through vzlock.py. Each subclass supplies only LockOperation
 * and its own reply handling. Build produces "<prefix>vzlock.py <operation> <prepared name>".
 * Parse turns a "vzlock: not open" reply into LockNotOpenException and hands any other output back
 * unchanged for subclasses to judge.
 */
using System;
using System.Text;
using Zalvitec.BET.Packages.Wrappers;
using Zalvitec.Common.FileSystem.Unix;
using Zalvitec.Common.FileSystem;
using Zalvitec.Server.VzLock;
using Zalvitec.Shell.Commands.Unix;
using Zalvitec.Shell.DependencyManagement;

namespace Zalvitec.BET.ESXHost.Commands
{
    public abstract class ShellCommandVzLock : ShellCommand
    {
        private String _name;

        protected ShellCommandVzLock(String name)
        {
            Name = name;
        }

        /// <summary>
        /// The constructor assigns through this setter, so a null or empty name fails at
        /// construction with ArgumentException.
        /// </summary>
        public String Name
        {
            get { return _name; }
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    throw new ArgumentException("Cannot be null or empty");
                }
                _name = value;
            }
        }

        protected abstract String LockOperation { get; }

        public override Package RequiredPackage()
        {
            return new VZLockPackage();
        }

        public override String Build(IShellEscaper escaper)
        {
            var command = new StringBuilder(base.Build(escaper));

            command.Append("vzlock.py");
            command.AppendFormat(" {0} {1}", LockOperation, UnixPath.Prepare(Name, escaper));

            return command.ToString();
        }

        public override object Parse(String output)
        {
            // Throws whenever this text appears anywhere in the output, so subclasses only see
            // output without it.
            if (output.Contains("vzlock: not open"))
            {
                throw new LockNotOpenException(String.Format("Lock [{0}] must be open prior to performing a {1} operation",Name,LockOperation));
            }

            return output;
        }
    }
}
