using System;
using System.Runtime.Serialization;

namespace Zalvitec.Shell.SSH
{
	/// <summary>
	/// The SSH login (or the switch to root) was refused for the user.
	/// </summary>
	[Serializable]
	public class UserSshAuthenticationException : Exception
	{
		public UserSshAuthenticationException(string host, string user, Exception inner)
			: base(string.Format("SSH authentication failed for user {0} on {1}.", user, host), inner)
		{
		}

		protected UserSshAuthenticationException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
