/*
 * Adds a root password to the base shell connection settings and defines equality for SSH
 * contexts. Two contexts are equal when their hosts match ignoring case, whatever their user, port
 * or passwords. GetHashCode hashes the host with the same comparer, so equal contexts hash alike.
 * The shorter constructors default the port to 22 and the root password to null.
 */
using System.Security.Cryptography;
using System;

namespace Zalvitec.Shell.Commands.Unix
{
    [Serializable()]
    public class SshShellCommandContext : ShellCommandContext, IEquatable<SshShellCommandContext>
    {
        public SshShellCommandContext(String host, String user, String password, String rootPassword, Int32 port)
            : base(host, user, password, port)
        {
            this.RootPassword = rootPassword;
        }

        public SshShellCommandContext(String host, String user, String password, String rootPassword)
            : this(host, user, password, rootPassword, 22)
        {
        }

        public SshShellCommandContext(String host, String user, String password)
            : this(host, user, password, null, 22)
        {
        }

        #region IEquatable<SshShellCommandContext> Members

        public Boolean Equals(SshShellCommandContext other)
        {
            return other != null && (Object.ReferenceEquals(this, other) || 
                String.Compare(this.Host, other.Host, StringComparison.InvariantCultureIgnoreCase) == 0);
        }

        #endregion

        public String RootPassword { get; set; }

        #region Object Overrides

        public override bool Equals(object obj)
        {
            // Objects of other types, and null, compare as unequal.
            return obj is SshShellCommandContext && this.Equals(obj as SshShellCommandContext);
        }

        public override int GetHashCode()
        {
            return StringComparer.InvariantCultureIgnoreCase.GetHashCode(this.Host);
        }

        #endregion
    }
}
