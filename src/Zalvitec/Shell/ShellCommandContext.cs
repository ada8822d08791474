/*
 * Holds the host, user, password and port used to reach a remote shell, with equality decided by
 * host alone, ignoring case. The parameterized constructors validate their input. The property
 * setters do not check Host or Port; they only turn a null user or password into an empty string.
 */
using System;

namespace Zalvitec.Shell
{
	[Serializable()]
	public class ShellCommandContext : IEquatable<ShellCommandContext>
	{
        #region Constructors

		/// <summary>
		/// Host stays null here, and GetHashCode throws ArgumentNullException for a null Host, so
		/// set Host before using such a context as a hash key.
		/// </summary>
		public ShellCommandContext()
		{
			this.User = String.Empty;
			this.password = String.Empty;
            this.Port = 22;
		}

		public ShellCommandContext(String host, String user, String password, Int32 port)
		{
			if (host == null)
				throw new ArgumentNullException("host");

			// TrimStart rejects strings made only of whitespace, such as "   ", as well as empty
			// ones; the user check below follows the same rule.
			if (host.TrimStart() == String.Empty)
				throw new ArgumentException("Argument is a blank string.", "host");

			if (user == null)
				throw new ArgumentNullException("user");

			if (user.TrimStart() == String.Empty)
				throw new ArgumentException("Cannot be a blank string");

            if (port <= 0)
                throw new ArgumentOutOfRangeException("port", port, "Must be greater than zero");

			this.Host = host;
			this.User = user;
			this.Password = (password == null ? String.Empty : password);
            this.Port = port;
		}

		public ShellCommandContext(String host, String user, String password) : this(host, user, password, 22)
		{
		}

        #endregion
        #region Properties

        public String Host { get; set; }

        public String User
        {
            get { return this.user; }
            set { this.user = (value == null ? String.Empty : value); }
        }

        public Int32 Port { get; set; }

        public String Password
        {
            get { return this.password; }
            set { this.password = (value == null ? String.Empty : value); }
        }

        #endregion
        #region IEquatable<ShellCommandContext> Members

        public bool Equals(ShellCommandContext other)
        {
            // Two contexts with null hosts compare equal, since String.Compare treats two nulls as
            // equal.
            return other != null && (Object.ReferenceEquals(this, other) || String.Compare(Host, other.Host, StringComparison.InvariantCultureIgnoreCase) == 0);
        }

        #endregion
        #region Object Overrides

        public override bool Equals(Object obj)
        {
            return obj is ShellCommandContext && this.Equals(obj as ShellCommandContext);
        }

        public override int GetHashCode()
        {
            return StringComparer.InvariantCultureIgnoreCase.GetHashCode(this.Host);
        }

        #endregion
        #region Internal Storage

        private String password;
        private String user;

        #endregion
    }
}
