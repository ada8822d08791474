/*
 * Lock command that only names the read operation and inherits all building and parsing.
 */
using Zalvitec.Server.VzLock;

namespace Zalvitec.BET.ESXHost.Commands
{
    class ShellCommandVzLockRead : ShellCommandVzLock
    {
        public ShellCommandVzLockRead(string name)
            : base(name) { }

        protected override string LockOperation { get { return "read"; } }
    }
}
