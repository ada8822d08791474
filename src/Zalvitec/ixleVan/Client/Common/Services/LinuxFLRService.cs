/*
 * Passes every ILinuxFLRProvider call through a .NET Remoting proxy that the constructor builds
 * from the configured service location plus the provider's URI. Each member hands its arguments
 * over unchanged and returns the remote result as is, and remote exceptions reach the caller.
 */
using System;
using Zalvitec.ixleVan.Facade;
using Zalvitec.Common;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;


namespace Zalvitec.ixleVan.Client.Common.Services
{
    public class LinuxFLRService : ILinuxFLRProvider
    {
        private ILinuxFLRProvider _remoteLinuxFLRService;

        public LinuxFLRService()
        {
            Type provider = typeof(ILinuxFLRProvider);
           
            // GetObject only creates a proxy for the URL and contacts no server, so an unreachable
            // service fails on the first member call rather than here.
            _remoteLinuxFLRService = (ILinuxFLRProvider)Activator.GetObject(provider,
                LocalSettings.ServiceLocation + URICreator.GetURI(provider));  
 
        }

 

        /// <summary>
        /// After this any member call throws a NullReferenceException, since nothing re-creates the
        /// proxy; no call goes to the remote side.
        /// </summary>
        public void Dispose()
        {
            //ensure we clear the connection gracefully
            _remoteLinuxFLRService = null;
        }


        #region ILinuxFLRProvider Members

        public bool IsLicensed()
        {
            return _remoteLinuxFLRService.IsLicensed();
        }

        public void SetLinuxVirtualApplianceInfo(ConfigOptionsLinuxFLRDTO dto)
        {
            _remoteLinuxFLRService.SetLinuxVirtualApplianceInfo(dto);
        }

        public void InjectToolsToVirtualAppliance(ConfigOptionsLinuxFLRDTO dto)
        {
            _remoteLinuxFLRService.InjectToolsToVirtualAppliance(dto);
        }
       
        public string GetVirtualApplianceSharePath()
        {
            return _remoteLinuxFLRService.GetVirtualApplianceSharePath();
        }

        public void Mount(string [] varFileUuid, string [] varFilePath, RepositoryDTO repo, string repoPassword)
        {
            _remoteLinuxFLRService.Mount(varFileUuid, varFilePath,repo,repoPassword);
        }

        public void UnmountAll()
        {
            _remoteLinuxFLRService.UnmountAll();
        }

        public VirtualApplianceDTO GetLinuxFLRVirtualAppliance()
        {
            return _remoteLinuxFLRService.GetLinuxFLRVirtualAppliance();
        }

        #endregion
    }
}
