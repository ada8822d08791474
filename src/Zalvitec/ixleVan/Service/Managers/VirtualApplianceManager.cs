/*
 * Forwards virtual appliance operations to the appliance service and passes results and out errors
 * back unchanged. These cover saving, removing, lookups by ID, host or VM, validation, OVA
 * deployment and reconfiguration. The same service is handed to the Manager base, which uses it
 * for Start and Stop. Every method here reads it from a separate field set in the constructor, so
 * both paths act on one object.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Service.Managers.Interfaces;
using Zalvitec.ixleVan.Service;
using Zalvitec.ixleVan.Facade.Interfaces.Services;

namespace Zalvitec.ixleVan.Service.Managers
{
	internal class VirtualApplianceManager :
		Manager<IVirtualApplianceService, IVirtualApplianceProvider>, IVirtualApplianceManager
	{
		/// <summary>
		/// Readonly copy of the reference given to the base; it holds the same object as the base's
		/// Service property and is used for all calls in this class.
		/// </summary>
		private readonly IVirtualApplianceService _virtualApplianceService;

		internal VirtualApplianceManager(IVirtualApplianceService service)
			: base(service)
		{
			_virtualApplianceService = service;
		}

		public string Save(VirtualApplianceDTO bizDTO)
		{
			return _virtualApplianceService.Save(bizDTO);
		}

		public void Remove(VirtualApplianceDTO vaDTO)
		{
			_virtualApplianceService.Remove(vaDTO);
		}

		/// <summary>
		/// The error out value and the returned record both come from the service; deleteVM is
		/// passed through untouched.
		/// </summary>
		public VirtualApplianceDTO RemoveVirtualAppliances(List<VirtualApplianceDTO> virtualApplianceDtos, bool deleteVM, out string error)
		{
			return _virtualApplianceService.RemoveVirtualAppliances(virtualApplianceDtos, deleteVM, out error);
		}
		
		/// <summary>
		/// This overload takes a list; it differs from the single-record Save by returning a record
		/// and reporting errors through the out string.
		/// </summary>
		public VirtualApplianceDTO Save(List<VirtualApplianceDTO> virtualApplianceDtos, out string error)
		{
			return _virtualApplianceService.Save(virtualApplianceDtos, out error);
		}

		public VirtualApplianceDTO GetVirtualApplianceById(Guid VAId)
		{
			return _virtualApplianceService.GetVirtualApplianceById(VAId);
		}

		public List<VirtualApplianceDTO> GetAllVirtualAppliance()
		{
			return _virtualApplianceService.GetAllVirtualAppliance();
		}
		
		public List<VirtualApplianceDTO> GetAllVirtualAppliancesByHostName(string hostName)
		{
			return _virtualApplianceService.GetAllVirtualAppliancesByHostName(hostName);

		}

		public List<VirtualApplianceConfigDTO> GetAllVirtualApplianceConfigurations()
		{
			return _virtualApplianceService.GetAllVirtualApplianceConfigurations();
		}

		public Zalvitec.ixleVan.Facade.Interfaces.Providers.VaValidationStatus ValidateVirtualAppliance(string va, string user, string password, bool checkDataDisk)
		{
		  return _virtualApplianceService.ValidateVirtualAppliance(va, user, password, checkDataDisk);
		}

		public string GetVAIPAddress(string vaUUID, string hostName)
		{
			return _virtualApplianceService.GetVAIPAddress(vaUUID, hostName);
		}

		public string GetHostType(string hostName)
		{
			return _virtualApplianceService.GetHostType(hostName);
		}

		public List<Guid> GetAllActiveVirtualAppliancesByHostName(string hostName)
		{
			return _virtualApplianceService.GetAllActiveVirtualAppliancesByHostName(hostName);

		}

		public VirtualApplianceDTO GetDefaultVirtualApplianceForCluster(ClusterComputeResourceNodeDTO cluster)
		{
			return _virtualApplianceService.GetDefaultVirtualApplianceForCluster(cluster);
		}

		/// <summary>
		/// Has no return value or out argument; the caller learns nothing here beyond whether the
		/// service throws.
		/// </summary>
		public void DeployOVA(VADeploymentDTO dto)
		{
			_virtualApplianceService.DeployOVA(dto);
		}

		public DeploymentStatusDTO GetDeploymentStatus(Guid id)
		{
			return _virtualApplianceService.GetDeploymentStatus(id);
		}

		/// <summary>
		/// Read from the service on every access; no value is cached in this class.
		/// </summary>
		public string DeployedOVAFileName
		{
			get { return _virtualApplianceService.DeployedOVAFileName; }
		}

		public void ReconfigVirtualAppliance(VADeploymentDTO dto)
		{
			_virtualApplianceService.ReconfigVirtualAppliance(dto);
		}

		public VADeploymentDTO GetVirtualApplianceDeployment(VirtualMachineNodeDTO node)
		{
			return _virtualApplianceService.GetVirtualApplianceDeployment(node);
		}

		public VirtualApplianceDTO GetVirtualApplianceByVirtualMachine(VirtualMachineNodeDTO vm)
		{
			return _virtualApplianceService.GetVirtualApplianceByVirtualMachine(vm);
		}
		
		public bool VaSupportsLargeMemory(VADeploymentDTO deploymentDto)
		{
			return _virtualApplianceService.VaSupportsLargeMemory(deploymentDto);
		}
	}
}
