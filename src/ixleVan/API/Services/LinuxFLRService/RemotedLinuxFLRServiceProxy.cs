/*
 * Gives callers an ILinuxFLRProvider whose work runs in a remote service. The constructor gets one
 * .NET Remoting proxy for the interface. Every method then passes its arguments unchanged to that
 * proxy and returns its result. The proxy is the only state kept, so an exception thrown remotely
 * reaches the caller as is.
 */
using System;
using Gurock.SmartInspect;
using Zalvitec.Common;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Repositories;

namespace ixleVan.API.Services.LinuxFLRService
{
    public class RemotedLinuxFLRServiceProxy : ILinuxFLRProvider
    {
        /// <summary>
        /// Set only in the constructor and shared by all forwarded calls.
        /// </summary>
        private readonly ILinuxFLRProvider remoteService;

        public RemotedLinuxFLRServiceProxy()
        {
            try
            {
                SiAuto.Main.EnterMethod("RemotedLinuxFLRServiceProxy");
                SiAuto.Main.LogDebug("Getting Remote LinuxFLR Service Instance.");
                Type t = typeof (ILinuxFLRProvider);
                // The URL is the configured service location with the interface's URI appended
                // directly. Activator.GetObject does not contact the server, so an unreachable
                // service shows up on the first forwarded call, not here.
                remoteService = (ILinuxFLRProvider) Activator.GetObject(t, LocalSettings.ServiceLocation + URICreator.GetURI(t));
                SiAuto.Main.LogDebug("OK.");
            }
            finally
            {
                // Sits in finally so the log's enter/leave pair stays matched even when GetObject
                // throws.
                SiAuto.Main.LeaveMethod("RemotedLinuxFLRServiceProxy");
            }
        }

        public bool IsLicensed()
        {
            return remoteService.IsLicensed();
        }

        public void SetLinuxVirtualApplianceInfo(ConfigOptionsLinuxFLRDTO dto)
        {
            remoteService.SetLinuxVirtualApplianceInfo(dto);
        }

        public void InjectToolsToVirtualAppliance(ConfigOptionsLinuxFLRDTO dto)
        {
            remoteService.InjectToolsToVirtualAppliance(dto);
        }

        public string GetVirtualApplianceSharePath()
        {
            return remoteService.GetVirtualApplianceSharePath();
        }

        public void Mount(string[] varFileUuid, string[] varFilePath, RepositoryDTO repo, string repoPassword)
        {
            remoteService.Mount(varFileUuid, varFilePath, repo, repoPassword);
        }

        public void UnmountAll()
        {
            remoteService.UnmountAll();
        }

        public VirtualApplianceDTO GetLinuxFLRVirtualAppliance()
        {
            return remoteService.GetLinuxFLRVirtualAppliance();
        }
    }
}
