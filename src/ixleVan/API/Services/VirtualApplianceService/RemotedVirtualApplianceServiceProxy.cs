/*
 * Implements IVirtualApplianceProvider locally by handing every call to a remote object of the
 * same interface. The constructor builds that remote reference once through Activator.GetObject,
 * from LocalSettings.ServiceLocation followed by the URI that URICreator gives for the interface
 * type, and keeps it in a readonly field. Every method and the one property then pass their
 * arguments straight through and return the remote result unchanged, so out parameters, return
 * values and exceptions all come from the remote side.
 */
using System;
using System.Collections.Generic;

using Gurock.SmartInspect;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.Common;

namespace ixleVan.API.Services.VirtualApplianceService
{

    public class RemotedVirtualApplianceServiceProxy : IVirtualApplianceProvider
    {
        /// <summary>
        /// Assigned only in the constructor and shared by every forwarding member below.
        /// </summary>
        private readonly IVirtualApplianceProvider remoteService;
       
        public RemotedVirtualApplianceServiceProxy()
        {
            // The finally block pairs LeaveMethod with EnterMethod, so the logged method nesting
            // stays balanced even when GetObject throws; the exception still leaves the
            // constructor.
            try
            {
                SiAuto.Main.EnterMethod("RemotedVirtualApplianceServiceProxy");
                SiAuto.Main.LogDebug("Getting Remote VirtualAppliance Service Instance.");
                Type type = typeof(IVirtualApplianceProvider);
                // Activator.GetObject builds a remoting proxy from the type and URL without
                // contacting the server, so an unreachable service shows up on the first forwarded
                // call, not here.
                remoteService = (IVirtualApplianceProvider)Activator.GetObject(type, LocalSettings.ServiceLocation + URICreator.GetURI(type));

                // Reached only when GetObject returns without throwing.
                SiAuto.Main.LogDebug("OK.");
            }
            finally
            {
                SiAuto.Main.LeaveMethod("RemotedVirtualApplianceServiceProxy");
            }
        }

        public string Save(VirtualApplianceDTO bizDTO)
        {
            return remoteService.Save(bizDTO);
        }

        public void Remove(VirtualApplianceDTO vaDTO)
        {
            remoteService.Remove(vaDTO);
        }

        /// <summary>
        /// error is filled in by the remote call; the meaning of the returned DTO and of error is
        /// decided there.
        /// </summary>
        public VirtualApplianceDTO RemoveVirtualAppliances(List<VirtualApplianceDTO> virtualApplianceDtos, bool deleteVM, out string error)
        {
            return remoteService.RemoveVirtualAppliances(virtualApplianceDtos, deleteVM, out error);
        }

        /// <summary>
        /// Same forwarding as the single-item Save above, but for a list, with error set by the
        /// remote call.
        /// </summary>
        public VirtualApplianceDTO Save(List<VirtualApplianceDTO> virtualApplianceDtos, out string error)
        {
            return remoteService.Save(virtualApplianceDtos, out error);
        }

        public VirtualApplianceDTO GetVirtualApplianceById(Guid VAId)
        {
            return remoteService.GetVirtualApplianceById(VAId);
        }

        public List<VirtualApplianceDTO> GetAllVirtualAppliance()
        {
            return remoteService.GetAllVirtualAppliance();
        }

        public List<VirtualApplianceDTO> GetAllVirtualAppliancesByHostName(string hostName)
        {
            return remoteService.GetAllVirtualAppliancesByHostName(hostName);
        }

        public List<VirtualApplianceConfigDTO> GetAllVirtualApplianceConfigurations()
        {
            return remoteService.GetAllVirtualApplianceConfigurations();
        }

        public Zalvitec.ixleVan.Facade.Interfaces.Providers.VaValidationStatus ValidateVirtualAppliance(string va, string user, string password, bool checkDataDisk)
        {
            return remoteService.ValidateVirtualAppliance(va, user, password, checkDataDisk);
        }
        public string GetVAIPAddress(string vaUUID, string hostName)
        {
            return remoteService.GetVAIPAddress(vaUUID, hostName);
        }

        public string GetHostType(string hostName)
        {
            return remoteService.GetHostType(hostName);
        }

        public List<Guid> GetAllActiveVirtualAppliancesByHostName(string hostName)
        {
            return remoteService.GetAllActiveVirtualAppliancesByHostName(hostName);
        }

        public VirtualApplianceDTO GetDefaultVirtualApplianceForCluster(ClusterComputeResourceNodeDTO cluster)
        {
            return remoteService.GetDefaultVirtualApplianceForCluster(cluster);
        }


        public void DeployOVA(VADeploymentDTO dto)
        {
            remoteService.DeployOVA(dto);
        }

        public DeploymentStatusDTO GetDeploymentStatus(Guid id)
        {
            return remoteService.GetDeploymentStatus(id);
        }

        /// <summary>
        /// Read from the remote object on every access; nothing is cached in this class.
        /// </summary>
        public string DeployedOVAFileName
        {
            get { return remoteService.DeployedOVAFileName; }
        }

        public void ReconfigVirtualAppliance(VADeploymentDTO dto)
        {
            remoteService.ReconfigVirtualAppliance(dto);
        }

        public VADeploymentDTO GetVirtualApplianceDeployment(VirtualMachineNodeDTO node)
        {
            return remoteService.GetVirtualApplianceDeployment(node);
        }

        public VirtualApplianceDTO GetVirtualApplianceByVirtualMachine(VirtualMachineNodeDTO vm)
        {
            return remoteService.GetVirtualApplianceByVirtualMachine(vm);
        }

        public bool VaSupportsLargeMemory(VADeploymentDTO deploymentDto)
        {
            return remoteService.VaSupportsLargeMemory(deploymentDto);
        }
    }
}
