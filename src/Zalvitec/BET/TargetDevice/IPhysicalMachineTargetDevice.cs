/*
 * Extends ITargetDevice with a physical disk, a port held as a string, and prefixed parameter
 * building.
 */
using Zalvitec.Logging;
using System.Security;

namespace Zalvitec.BET.TargetDevice
{
    public interface IPhysicalMachineTargetDevice : ITargetDevice
    {
        string PhysicalDisk { get; }
        string Port { get; }

        string BuildPrefixedCommandParameters();
    }

}
