/*
 * Extends ITargetDevice with a physical VMDK path and a method for building prefixed command
 * parameters.
 */
using Zalvitec.Logging;
using System.Security;

using Zalvitec.BET.PhysicalAppliance;

namespace Zalvitec.BET.TargetDevice
{
    public interface IPhysicalTargetDevice : ITargetDevice
    {
        string PhysicalVMDKPath { get; }
        string BuildPrefixedCommandParameters();
    }
}
