/*
 * Extends ITargetDevice with the connection and snapshot details of a VDDK target and separate
 * builders for stub and base target strings.
 */
using System.Security;
using Zalvitec.BET.Interfaces;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Logging;
using Zalvitec.Shell;
using Zalvitec.Shell.DependencyManagement;

namespace Zalvitec.BET.TargetDevice
{
    public interface IVddkTargetDevice : ITargetDevice
    {
        string Port { get; }
        string Address { get; }
        string StubFileName { get; }
        string BaseFlatFileName { get; }
        string ConnectionVersion { get; }

        string MoRef { get; }
        string SnapshotName { get; }
        int TransportMethod { get; }
        /// <summary>
        /// VixTmpDir, Context and VirtualApplianceUuid have setters, so callers can assign them
        /// after construction; the rest are read-only.
        /// </summary>
        string VixTmpDir {get;set;}
        string BuildStubVddkTarget();
        string BuildBaseVddkTarget();
        string BuildPrefixedCommandParameters();

        ExecutionContext Context { get; set;}
        string VirtualApplianceUuid { get; set; }
    }

}
