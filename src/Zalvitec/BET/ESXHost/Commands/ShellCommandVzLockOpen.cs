/*
 * Shell command that opens a named lock, optionally with a force duration, and maps the reply text
 * to a result. It returns "exists" or "new", throws LockBusyException carrying the reported
 * seconds when the lock is busy, and throws UnexpectedReplyException for any other reply.
 */
using System;
using System.Text;
using Zalvitec.Common.FileSystem;
using Zalvitec.Server.VzLock;

namespace Zalvitec.BET.ESXHost.Commands
{
    internal class ShellCommandVzLockOpen : ShellCommandVzLock
    {
        /// <summary>
        /// Captures the seconds count and allows a leading minus, e.g. "vzlock: busy for 30
        /// seconds" yields t = 30.
        /// </summary>
        private const string busyPattern = @"vzlock: busy for -?(?<t>\d+) seconds";

        public ShellCommandVzLockOpen(string name)
            : this(name, TimeSpan.Zero) { }

        public ShellCommandVzLockOpen(string name, TimeSpan force)
            : base(name)
        {
            Force = force;
        }

        public TimeSpan Force
        {
            get;
            set;
        }

        protected override string LockOperation { get { return "open"; } }

        public override string Build(IShellEscaper escaper)
        {
            StringBuilder sb = new StringBuilder(base.Build(escaper));
            // A zero duration means no force option; e.g. a 90-second force appends " --force 90".
            if (Force != TimeSpan.Zero)
            {
                sb.AppendFormat(" --force {0}", Force.TotalSeconds);
            }
            return sb.ToString();
        }
        public override object Parse(string output)
        {
            output = (string)base.Parse(output);

            // The checks run in this order, so a reply containing both markers reports "exists".
            if (output.Contains("vzlock: exists"))
            {
                return "exists";
            }
            else if (output.Contains("vzlock: new"))
            {
                return "new";
            }
            else if (System.Text.RegularExpressions.Regex.IsMatch(output, busyPattern))
            {
                System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(output, busyPattern);
                throw new LockBusyException(int.Parse(m.Groups["t"].Value));
            }
            else
            {
                throw new UnexpectedReplyException(Name, this.LockOperation, output);
            }
        }
    }
}
