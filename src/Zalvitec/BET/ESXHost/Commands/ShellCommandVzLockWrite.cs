/*
 * Lock command for the write operation that accepts only "not open" or an empty reply from the
 * base parse and throws UnexpectedReplyException for anything else.
 */
using Zalvitec.Server.VzLock;

namespace Zalvitec.BET.ESXHost.Commands
{
    class ShellCommandVzLockWrite : ShellCommandVzLock
    {
        public ShellCommandVzLockWrite(string name)
            : base(name) { }

        protected override string LockOperation { get { return "write"; } }

        public override object Parse(string output)
        {
            string reply = base.Parse(output) as string;
            // A non-string base result becomes null through the as cast and is therefore rejected
            // too.
            if (reply == "not open" || reply == string.Empty)
            {
                return reply;
            }
            else
            {
                throw new UnexpectedReplyException(Name, this.LockOperation, reply);
            }
        }
    }
}
