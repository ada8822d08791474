using Zalvitec.Shell.Commands.Unix;
using Zalvitec.Shell.DependencyManagement;

namespace Zalvitec.BET.Interfaces
{
    /// <summary>
    /// One manager per target. IDependencyManagers returns local, SSH host, virtual appliance and
    /// physical variants.
    /// </summary>
    public interface IDependencyManager
    {

        /// <summary>
        /// Verifies that the Virtual Appliance is ready to run a command.
        /// </summary>
        /// <param name="package"></param>
        void VerifyReadyToRunCommand (Package package);

        ExecutionContext ExecutionContext { get; }
    }
}
