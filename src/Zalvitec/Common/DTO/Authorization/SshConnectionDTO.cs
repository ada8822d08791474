/*
 * Pairs a host with one SSH credential. Each constructor builds its own SshCredentialsDTO from the
 * source values, so later changes to the caller's credential object do not reach it. The encrypted
 * byte arrays are assigned by reference, not copied.
 */
namespace Zalvitec.Common.DTO.Authorization
{
	public class SshConnectionDTO : IHostSshCredentials
	{
		public SshConnectionDTO(string host, string user, string password, string rootPassword, int port)
		{
			Host = host;
			// Priority is fixed at 0 here.
			SshCredentials = new SshCredentialsDTO(user, password, rootPassword, 0, port);
		}

		public SshConnectionDTO(string host, SshCredentialsDTO sshCreds)
		{
			Host = host;
			SshCredentials = new SshCredentialsDTO( sshCreds.User, sshCreds.Password, sshCreds.RootPassword, sshCreds.Priority, sshCreds.Port );
			// Encrypted values are copied only when present, because their setters throw on null.
			if (sshCreds.EncryptedPassword != null)
				SshCredentials.EncryptedPassword = sshCreds.EncryptedPassword;
			if (sshCreds.EncryptedRootPassword != null)
				SshCredentials.EncryptedRootPassword = sshCreds.EncryptedRootPassword;
		}

		public SshConnectionDTO(IHostSshCredentials sshCreds)
		{
			Host = sshCreds.Host;
			SshCredentials = new SshCredentialsDTO( sshCreds.SshCredentials.User,
				sshCreds.SshCredentials.Password, sshCreds.SshCredentials.RootPassword,
				sshCreds.SshCredentials.Priority, sshCreds.SshCredentials.Port );
			if (sshCreds.SshCredentials.EncryptedPassword != null)
				SshCredentials.EncryptedPassword = sshCreds.SshCredentials.EncryptedPassword;
			if (sshCreds.SshCredentials.EncryptedRootPassword != null)
				SshCredentials.EncryptedRootPassword = sshCreds.SshCredentials.EncryptedRootPassword;
		}

		#region Implementation of IHostSshCredentials

		public string Host { get; private set; }

		public SshCredentialsDTO SshCredentials { get; private set; }

		#endregion
	}
}
