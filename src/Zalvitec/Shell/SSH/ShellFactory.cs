using System;
using Zalvitec.Shell.Interfaces;

namespace Zalvitec.Shell.SSH
{
	/// <summary>
	/// Hands out shells from the pool of logged-in SSH shells (one pool per host, port and user).
	/// </summary>
	public class ShellFactory : IShellFactory
	{
		public IShell GetInstance(string host, string user, string password, string rootPassword, int port, TimeSpan timeout)
		{
			return new PooledShell(host, user, password, rootPassword, port, timeout);
		}
	}
}
