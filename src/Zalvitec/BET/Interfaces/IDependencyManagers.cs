/*
 * Declares two ways to get IDependencyManager instances: a getter set that picks a manager by
 * where commands run (local, SSH credentials or context, virtual appliance, physical), and a
 * factory set that creates them.
 */
using Zalvitec.BET.Interfaces;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Shell.Commands.Unix;

namespace Zalvitec.BET.Interfaces
{
    public interface IDependencyManagers
    {
        IDependencyManager GetLocalDependencyManager();
        IDependencyManager GetDependencyManager(IHostSshCredentials credentials);
        IDependencyManager GetDependencyManager(SshShellCommandContext ctx);
        /// <summary>
        /// Takes host SSH credentials, like the second GetDependencyManager overload, but returns
        /// the virtual appliance manager.
        /// </summary>
        IDependencyManager GetVirtualApplianceDependencyManager(IHostSshCredentials ctx);
        IDependencyManager GetPhysicalDependencyManager();
    }

    /// <summary>
    /// Factory counterpart: parameterless creation, or creation bound to an SSH shell command
    /// context.
    /// </summary>
    public interface IDependencyManagerFactory
    {
        IDependencyManager CreateDependencyManager();
        IDependencyManager CreateDependencyManager(SshShellCommandContext ctx);
        IDependencyManager CreateVirtualApplianceDependencyManager(SshShellCommandContext ctx);
        IDependencyManager CreatePhysicalDependencyManager();
    }
}
