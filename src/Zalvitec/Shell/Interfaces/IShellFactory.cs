using System;


namespace Zalvitec.Shell.Interfaces
{
	/// <summary>
	/// Implementations return a shell for one host, user and port, with timeout as its Timeout.
	/// </summary>
	public interface IShellFactory
	{
		/// <summary>
		/// Gets an IShell instance.
		/// </summary>
		/// <param name="host">Machine name or IP address to connect to.</param>
		/// <param name="user">Non-root username.</param>
		/// <param name="password">Non-root password.</param>
		/// <param name="rootPassword">Root password.</param>
		/// <param name="port">SSH port to connect to.</param>
		/// <param name="timeout">IShell Timeout.</param>
		/// <returns>IShell implemenation.</returns>
		IShell GetInstance(
			string host, 
			string user, 
			string password, 
			string rootPassword, 
			int port,
			TimeSpan timeout);
	}
}
