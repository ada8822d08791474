/*
 * Gives the API access to the physical-machine data provider by forwarding each
 * IPhysicalDataProvider member, unchanged and without extra handling, to a .NET Remoting proxy
 * that the constructor obtains from the configured service location. The members split by argument
 * type: WebServiceConnectionDTO calls cover agent install, start and uninstall checks, OS queries,
 * logon and backup state, and PhysicalMachineConnectionDTO calls cover connection test, version,
 * machine ID, disks, idle state, port, ping and service start. Remote exceptions reach the caller
 * as thrown. The proxy is created without contacting the server, so a wrong location fails on the
 * first call.
 */
using System;
using System.Collections.Generic;
using ixleVan.API.Services.PhysicalDataService;
using Zalvitec.Shell.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.Common;
using Zalvitec.Common.DTO.Authorization;
using Gurock.SmartInspect;

namespace ixleVan.API.Services.PhysicalDataService
{
    internal class RemotedPhysicalDataServiceProxy : IPhysicalDataProvider
    {
        /// <summary>
        /// Assigned in the constructor, which either sets it or throws, so forwarding members never
        /// see the null initializer.
        /// </summary>
        private IPhysicalDataProvider _remotePhysicalDataService = null;
        public RemotedPhysicalDataServiceProxy()
        {
            var type = typeof(IPhysicalDataProvider);

            // try/finally keeps SmartInspect's EnterMethod and LeaveMethod paired even when proxy
            // creation throws; the "OK." debug line appears only on success.
            try
            {
                SiAuto.Main.EnterMethod("RemotedPhysicalDataServiceProxy");

                SiAuto.Main.LogDebug("Getting Remote Physical Data Service Instance.");
                // Builds the endpoint from LocalSettings.ServiceLocation followed by the URI that
                // URICreator derives from IPhysicalDataProvider, then casts the returned
                // transparent proxy to the interface.
                _remotePhysicalDataService = (IPhysicalDataProvider)Activator.GetObject(type, LocalSettings.ServiceLocation + URICreator.GetURI(type));
                SiAuto.Main.LogDebug("OK.");
            }
            finally
            {
                SiAuto.Main.LeaveMethod("RemotedPhysicalDataServiceProxy");
            }
        }
        public void InjectInstallerAndRun(WebServiceConnectionDTO targetConnection, string installPath)
        {
            _remotePhysicalDataService.InjectInstallerAndRun(targetConnection, installPath);
        }
        public bool IsPhysicalAgentInstalled(WebServiceConnectionDTO targetConnection)
        {
            return _remotePhysicalDataService.IsPhysicalAgentInstalled(targetConnection);
        }
        public bool IsPhysicalAgentStarted(WebServiceConnectionDTO targetConnection)
        {
            return _remotePhysicalDataService.IsPhysicalAgentStarted(targetConnection);
        }
        /// <summary>
        /// The two CanUninstallAgent overloads accept either connection DTO type, and each forwards
        /// to the remote overload with the same parameter type, chosen at compile time.
        /// </summary>
        public bool CanUninstallAgent(WebServiceConnectionDTO targetConnection)
        {
            return _remotePhysicalDataService.CanUninstallAgent(targetConnection);
        }
        public bool CanUninstallAgent(PhysicalMachineConnectionDTO targetConnection)
        {
            return _remotePhysicalDataService.CanUninstallAgent(targetConnection);
        }
        public string GetOsVersion(WebServiceConnectionDTO targetConnection)
        {
            return _remotePhysicalDataService.GetOsVersion(targetConnection);
        }
        public bool IsOsSupported(WebServiceConnectionDTO targetConnection)
        {
            return _remotePhysicalDataService.IsOsSupported(targetConnection);
        }
        public string GetOsDescription(WebServiceConnectionDTO targetConnection)
        {
            return _remotePhysicalDataService.GetOsDescription(targetConnection);
        }
        public string GetPhysicalAgentPath(WebServiceConnectionDTO targetConnection)
        {
            return _remotePhysicalDataService.GetPhysicalAgentPath(targetConnection);
        }
        public void AddPhysicalConnection(WebServiceConnectionDTO targetConnection)
        {
            _remotePhysicalDataService.AddPhysicalConnection(targetConnection);
        }
        public void UninstallAgent(WebServiceConnectionDTO targetConnection)
        {
            _remotePhysicalDataService.UninstallAgent(targetConnection);
        }
        public bool TestConnection(PhysicalMachineConnectionDTO dto)
        {
            return _remotePhysicalDataService.TestConnection(dto);
        }
        public string GetVersion(PhysicalMachineConnectionDTO dto)
        {
            return _remotePhysicalDataService.GetVersion(dto);
        }
        public string GetPhysicalMachineId(PhysicalMachineConnectionDTO dto)
        {
            return _remotePhysicalDataService.GetPhysicalMachineId(dto);
        }

        public string GetInstallPath(PhysicalMachineConnectionDTO dto)
        {
            return _remotePhysicalDataService.GetInstallPath(dto);
        }

        /// <summary>
        /// The dictionary is returned exactly as the remote provider builds it, integer keys
        /// included.
        /// </summary>
        public Dictionary<int, DiskInformation> GetDisks(PhysicalMachineConnectionDTO dto)
        {
            return _remotePhysicalDataService.GetDisks(dto);
        }
        public bool IsIdle(PhysicalMachineConnectionDTO dto)
        {
            return _remotePhysicalDataService.IsIdle(dto);
        }

        public void SetPhysicalPort(PhysicalMachineConnectionDTO dto)
        {
            _remotePhysicalDataService.SetPhysicalPort(dto);
        }

        public bool PingPhysicalMachine(PhysicalMachineConnectionDTO dto)
        {
            return _remotePhysicalDataService.PingPhysicalMachine(dto);
        }

        public bool CanLogonPhysicalMachine(WebServiceConnectionDTO dto)
        {
            return _remotePhysicalDataService.CanLogonPhysicalMachine(dto);
        }

        public bool IsBackingUpPhysicalMachine(WebServiceConnectionDTO dto)
        {
            return _remotePhysicalDataService.IsBackingUpPhysicalMachine(dto);
        }

        /// <summary>
        /// This host-string overload checks backup activity without a connection DTO; like the DTO
        /// overload above, it forwards to the matching remote overload.
        /// </summary>
        public bool IsBackingUpPhysicalMachine(string host)
        {
            return _remotePhysicalDataService.IsBackingUpPhysicalMachine(host);
        }

        public bool StartPhysicalService(PhysicalMachineConnectionDTO dto)
        {
            return _remotePhysicalDataService.StartPhysicalService(dto);
        }
        /// <summary>
        /// The adapter comes straight from the remote provider; this proxy keeps no reference to it
        /// and does not manage its lifetime.
        /// </summary>
        public ICommandAdapter CreateCommandAdapter(PhysicalMachineConnectionDTO dto)
        {
            return _remotePhysicalDataService.CreateCommandAdapter(dto);
        }
    }
}
