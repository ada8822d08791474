/*
 * Chooses the adapter that runs shell commands, either locally or on a remote host over SSH, and
 * exposes the UTF-8 encoding used by the shell layer. The context-based CreateInstance picks the
 * local or the SSH overload. The command and SFTP entry points both go through one helper, which
 * unpacks the host and credential fields into a new SshAdapter. The factory derives from
 * MarshalByRefObject, so it can be called across application domains.
 */
using System;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Shell.DependencyManagement;
using Zalvitec.Shell.Interfaces;


namespace Zalvitec.Shell
{
    public static class ShellEncoding
    {
        public static System.Text.Encoding EncodingFormat
        {
            get { return System.Text.Encoding.UTF8; }
        }
    }

    [Serializable]
    public class CommandAdapterFactory : MarshalByRefObject, IAdapterFactory
    {
        public virtual ICommandAdapter CreateInstance(ExecutionContext executionContext, IHostSshCredentials sshConnection)
        {
            // A Local context wins even when credentials are passed. A remote context with null
            // credentials ends in a NullReferenceException instead of an adapter.
            if (executionContext == ExecutionContext.Local)
            {
                return CreateInstance();
            }
            if (sshConnection != null)
            {
                return CreateInstance(sshConnection);
            }
            throw new NullReferenceException();
        }

        public virtual ICommandAdapter CreateInstance()
        {
            return new WinShellAdapter();
        }

        public virtual ICommandAdapter CreateInstance(IHostSshCredentials hostSshCredentials)
        {
            return CreateSshAdapter(hostSshCredentials);
        }

        public ISFTPAdapter CreateSFTPInstance(IHostSshCredentials hostSshCredentials)
        {
            return CreateSshAdapter(hostSshCredentials);
        }

        private static SshAdapter CreateSshAdapter(IHostSshCredentials hostSshCredentials)
        {
            return new SshAdapter(hostSshCredentials.Host, hostSshCredentials.SshCredentials.User,
                                  hostSshCredentials.SshCredentials.Password, hostSshCredentials.SshCredentials.RootPassword,
                                  hostSshCredentials.SshCredentials.Port);
        }

        /// <summary>
        /// A null lease means the remoting lifetime service never expires the remoted factory.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
