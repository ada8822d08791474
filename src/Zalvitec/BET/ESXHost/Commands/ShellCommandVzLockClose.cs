/*
 * Closes a named lock with vzlock.py close. Parse accepts only an exact "not open" or empty reply
 * and throws UnexpectedReplyException for anything else. A "vzlock: not open" line has already
 * made the base class throw LockNotOpenException.
 */
using System;
using Zalvitec.Server.VzLock;

namespace Zalvitec.BET.ESXHost.Commands
{
    class ShellCommandVzLockClose : ShellCommandVzLock
    {
        public ShellCommandVzLockClose(String name) : base(name)
        {
        }

        protected override String LockOperation
        {
            get {  return "close";}
        }

        public override object Parse(String output)
        {
            var result = base.Parse(output) as String;

            if (result == "not open" || result == String.Empty)
            {
                return result;
            }

            throw new UnexpectedReplyException(Name,LockOperation,result);
        }
    }
}
