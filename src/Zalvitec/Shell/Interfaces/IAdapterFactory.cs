/*
 * Declares factories that build command adapters, either with no arguments, from host SSH
 * credentials, or from an execution context plus credentials, and that build an SFTP adapter from
 * credentials.
 */
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Shell.DependencyManagement;


namespace Zalvitec.Shell.Interfaces
{
	public interface IAdapterFactory
	{
        ICommandAdapter CreateInstance();
		ICommandAdapter CreateInstance(IHostSshCredentials hostSshCredentials);
		ICommandAdapter CreateInstance(ExecutionContext executionContext, IHostSshCredentials sshConnection);
		ISFTPAdapter CreateSFTPInstance(IHostSshCredentials hostSshCredentials);
	}
}
