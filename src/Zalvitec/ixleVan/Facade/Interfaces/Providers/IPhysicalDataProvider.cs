/*
 * Declares the calls on a physical machine: checking, installing, starting and uninstalling its
 * agent, probing reachability, logon and OS, reading version, install path, disks and idle or
 * backup state, and building a command adapter. Two connection shapes are used.
 * WebServiceConnectionDTO goes to the install, uninstall and OS calls.
 * PhysicalMachineConnectionDTO goes to the version, disk, port and service calls.
 * CanUninstallAgent is overloaded across both shapes, and IsBackingUpPhysicalMachine also accepts
 * a plain host string.
 */
namespace Zalvitec.ixleVan.Facade.Interfaces.Providers
{
    using System.Collections.Generic;
    using Zalvitec.Common.DTO.Authorization;
    using Zalvitec.Shell.Interfaces;
    using Zalvitec.Common;

    public interface IPhysicalDataProvider
    {
        void InjectInstallerAndRun(WebServiceConnectionDTO targetConnection, string installPath);
        bool IsPhysicalAgentInstalled(WebServiceConnectionDTO targetConnection);
        bool IsPhysicalAgentStarted(WebServiceConnectionDTO targetConnection);
        bool TestConnection(PhysicalMachineConnectionDTO dto);
        string GetVersion(PhysicalMachineConnectionDTO dto);
        string GetPhysicalMachineId(PhysicalMachineConnectionDTO dto);
        string GetInstallPath(PhysicalMachineConnectionDTO dto);
        /// <summary>
        /// Disks come back in a dictionary keyed by int, with one DiskInformation value per key.
        /// </summary>
        Dictionary<int, DiskInformation> GetDisks(PhysicalMachineConnectionDTO dto);
        bool IsIdle(PhysicalMachineConnectionDTO dto);
        string GetPhysicalAgentPath(WebServiceConnectionDTO targetConnection);
        void AddPhysicalConnection(WebServiceConnectionDTO targetConnection);
        void UninstallAgent(WebServiceConnectionDTO targetConnection);
        bool CanUninstallAgent(WebServiceConnectionDTO targetConnection);
        bool CanUninstallAgent(PhysicalMachineConnectionDTO targetConnection);
        string GetOsVersion(WebServiceConnectionDTO targetConnection);
        bool IsOsSupported(WebServiceConnectionDTO targetConnection);
        string GetOsDescription(WebServiceConnectionDTO targetConnection);
        /// <summary>
        /// Returns nothing, so any port it settles on can reach callers only through the passed DTO
        /// or the provider's own state.
        /// </summary>
        void SetPhysicalPort(PhysicalMachineConnectionDTO dto);
        bool PingPhysicalMachine(PhysicalMachineConnectionDTO dto);
        bool CanLogonPhysicalMachine(WebServiceConnectionDTO dto);
        bool IsBackingUpPhysicalMachine(WebServiceConnectionDTO dto);
        bool IsBackingUpPhysicalMachine(string host);
        bool StartPhysicalService(PhysicalMachineConnectionDTO dto);
        /// <summary>
        /// The returned ICommandAdapter is the same type that IRepositoryBE.TestConnection accepts
        /// in one of its overloads.
        /// </summary>
        ICommandAdapter CreateCommandAdapter(PhysicalMachineConnectionDTO dto);
    }
}
