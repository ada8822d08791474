/*
 * Builds command adapters for three kinds of target: a local Windows shell, an SSH host, and a
 * physical appliance reached through a web service connection. Every adapter it creates gets the
 * same dependency managers that were passed to the constructor.
 */
using System;
using Zalvitec.BET.Interfaces;
using Zalvitec.BET.PhysicalAppliance;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Shell;
using Zalvitec.Shell.Commands.Unix;
using Zalvitec.Shell.Interfaces;

namespace Zalvitec.BET
{
    [Serializable]
    public class BETAdapterFactory : CommandAdapterFactory
    {
        private readonly IDependencyManagers _dependencyManagers;

        public BETAdapterFactory(IDependencyManagers dependencyManagers)
        {
            _dependencyManagers = dependencyManagers;
        }

        public override ICommandAdapter CreateInstance()
        {
            return new BETWinShellAdapter(_dependencyManagers);
        }

        public override ICommandAdapter CreateInstance(IHostSshCredentials hostSshCredentials)
        {
            // Host, user, password, root password and port are copied out of the credentials. A
            // null credential object or null SshCredentials throws before any adapter is built.
            var sshContext = new SshShellCommandContext(
                hostSshCredentials.Host,
                hostSshCredentials.SshCredentials.User,
                hostSshCredentials.SshCredentials.Password,
                hostSshCredentials.SshCredentials.RootPassword,
                hostSshCredentials.SshCredentials.Port);

            return new BETSSHAdapter(sshContext, _dependencyManagers);
        }

        public virtual ICommandAdapter CreatePhysicalApplianceAdapter(WebServiceConnectionDTO connection)
        {
            // The connection ID, host and web service user, password and port go to the appliance
            // adapter in that order.
            return new PhysicalApplianceCommandAdapter(
                connection.ID,
                connection.Host,
                connection.WebServiceCredentials.User,
                connection.WebServiceCredentials.Password,
                connection.WebServiceCredentials.Port,
                _dependencyManagers);
        }
    }
}
