using System;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.Common;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Client.Common.Services
{
    /// <summary>
    /// Registers the class with the CompositeUI container as the provider service. AddOnDemand
    /// defers creating the instance, and with it the remoting proxy, until the service is first
    /// requested.
    /// </summary>
    [Service(typeof(IVirtualApplianceProvider), AddOnDemand = true)]
    public class VirtualApplianceService : IVirtualApplianceProvider
    {
        #region Fields (1) 

        /// <summary>
        /// This is the only state in the class. It is set once in the constructor and cleared by
        /// Dispose.
        /// </summary>
        private IVirtualApplianceProvider _remoteVirtualApplianceService = null;

        #endregion Fields 

        #region Constructors (1) 

        public VirtualApplianceService()
        {
            Type type = typeof(IVirtualApplianceProvider);

            // Activator.GetObject only builds a transparent proxy and opens no connection. A wrong
            // address therefore shows up on the first member call, not here. The address is
            // ServiceLocation followed directly by the type's URI, with no separator added between
            // them.
            _remoteVirtualApplianceService = (IVirtualApplianceProvider)Activator.GetObject(type, LocalSettings.ServiceLocation + URICreator.GetURI(type));
        }

        #endregion Constructors 

        #region Methods (20) 

        // Public Methods (20) 

        public void Dispose()
        {
            // Only clears the local reference; nothing is sent to the remote side, and later
            // member calls have no proxy to forward to.
            _remoteVirtualApplianceService = null;
        }
        public string Save(Facade.DTO.VirtualApplianceDTO bizDTO)
        {
            return _remoteVirtualApplianceService.Save(bizDTO);
        }
        public void Remove(VirtualApplianceDTO vaDTO)
        {
            _remoteVirtualApplianceService.Remove(vaDTO);
        }
        public Facade.DTO.VirtualApplianceDTO RemoveVirtualAppliances(List<Facade.DTO.VirtualApplianceDTO> virtualApplianceDtos, bool deleteVM, out string error)
        {
            // Both the returned DTO and the out error string are filled by the remote call, and
            // this wrapper does not inspect either one.
            return _remoteVirtualApplianceService.RemoveVirtualAppliances(virtualApplianceDtos, deleteVM, out error);
        }
        public Facade.DTO.VirtualApplianceDTO Save(List<Facade.DTO.VirtualApplianceDTO> virtualApplianceDtos, out string error)
        {
            // As with removal, the out error and the returned DTO come straight from the remote
            // save and are not examined here.
            return _remoteVirtualApplianceService.Save(virtualApplianceDtos, out error);
        }
        public VirtualApplianceDTO GetVirtualApplianceById(Guid VAId)
        {
            return _remoteVirtualApplianceService.GetVirtualApplianceById(VAId);
        }
        public List<Facade.DTO.VirtualApplianceDTO> GetAllVirtualAppliance()
        {
            return _remoteVirtualApplianceService.GetAllVirtualAppliance();
        }
        public List<Facade.DTO.VirtualApplianceDTO> GetAllVirtualAppliancesByHostName(string hostName)
        {
            return _remoteVirtualApplianceService.GetAllVirtualAppliancesByHostName(hostName);
        }
        public List<Facade.DTO.VirtualApplianceConfigDTO> GetAllVirtualApplianceConfigurations()
        {
            return _remoteVirtualApplianceService.GetAllVirtualApplianceConfigurations();
        }
        public VaValidationStatus ValidateVirtualAppliance(string va, string user, string password, bool checkDataDisk)
        {
            // The user name and password travel to the remote validator exactly as given. The
            // returned status is likewise passed back untouched.
            return _remoteVirtualApplianceService.ValidateVirtualAppliance(va, user, password, checkDataDisk);
        }
        public string GetVAIPAddress(string vaUUID, string hostName)
        {
            return _remoteVirtualApplianceService.GetVAIPAddress(vaUUID, hostName);
        }
        public string GetHostType(string hostName)
        {
            return _remoteVirtualApplianceService.GetHostType(hostName);
        }
        public List<Guid> GetAllActiveVirtualAppliancesByHostName(string hostName)
        {
            return _remoteVirtualApplianceService.GetAllActiveVirtualAppliancesByHostName(hostName);
        }
        public VirtualApplianceDTO GetDefaultVirtualApplianceForCluster(ClusterComputeResourceNodeDTO cluster)
        {
            return _remoteVirtualApplianceService.GetDefaultVirtualApplianceForCluster(cluster);
        }
        public void DeployOVA(VADeploymentDTO dto)
        {
            _remoteVirtualApplianceService.DeployOVA(dto);
        }
        public DeploymentStatusDTO GetDeploymentStatus(Guid id)
        {
            return _remoteVirtualApplianceService.GetDeploymentStatus(id);
        }
        public string DeployedOVAFileName
        {
            // The value is not stored locally, so every read of this property is a separate remote
            // call.
            get { return _remoteVirtualApplianceService.DeployedOVAFileName; }
        }
        public void ReconfigVirtualAppliance(VADeploymentDTO dto)
        {
            _remoteVirtualApplianceService.ReconfigVirtualAppliance(dto);
        }
        public VADeploymentDTO GetVirtualApplianceDeployment(VirtualMachineNodeDTO node)
        {
            return _remoteVirtualApplianceService.GetVirtualApplianceDeployment(node);
        }
        public VirtualApplianceDTO GetVirtualApplianceByVirtualMachine(VirtualMachineNodeDTO vm)
        {
            return _remoteVirtualApplianceService.GetVirtualApplianceByVirtualMachine(vm);
        }
        public bool VaSupportsLargeMemory(VADeploymentDTO deploymentDto)
        {
            return _remoteVirtualApplianceService.VaSupportsLargeMemory(deploymentDto);
        }
        #endregion Methods 
    }
}
