using System;
using System.Collections.Generic;
using System.ComponentModel;
using Zalvitec.ixleVan.Facade.DTO;
using ixleVan.API.Services.Common;
using ixleVan.API.Services.Mapping;
using ixleVan.API.Services.VirtualApplianceService;
using ixleVan.API.Types.Common;
using ixleVan.API.Types.Inventory;
using ixleVan.API.Types.Job;

namespace ixleVan.API.Services
{
	/// <summary>
	/// The virtual appliance, address book and global transport failover operations of the vAPI host: they go to the
	/// ixleVan service through the remoted virtual appliance and configuration options services, as the client's
	/// virtual appliance and options screens do.
	/// </summary>
	public partial class VAPIHost
	{
		#region Address Book
		/// <summary>
		/// Adds an entry to the notification address book
		/// </summary>
		public void AddEmail(string name, string email)
		{
			try
			{
				EnterMethod("AddEmail");
				configOptionsService.SaveAddressBook(new BindingList<ConfigOptionsAddressBookDTO> { new ConfigOptionsAddressBookDTO(Guid.NewGuid(), name, email) });
			}
			catch (Exception ex)
			{
				LogException(ex);
				SoapErrorHandler.ThrowSoap("Unable to add the e-mail address. " + ex.Message);
			}
			finally
			{
				LeaveMethod("AddEmail");
			}
		}
		#endregion

		#region Virtual Appliances
		/// <summary>
		/// Configures a virtual machine of the inventory as a virtual appliance of the host it runs on
		/// </summary>
		public VirtualAppliance AddVirtualAppliance(Entity va, string password, string ipAddressOverride, bool clusterDefault)
		{
			VirtualAppliance returnValue = null;
			try
			{
				EnterMethod("AddVirtualAppliance");
				VMEntity vm = va as VMEntity;
				if (vm == null)
				{
					throw new ArgumentException(string.Format("{0} is not a virtual machine.", va == null ? null : va.Name));
				}
				HostSystemNodeDTO host = inventoryService.FindHostForVmByVmIdentifier(vm.UUID);
				if (host == null)
				{
					throw new ArgumentException(string.Format("The host of virtual machine {0} could not be found.", vm.Name));
				}

				var vaDTO = new VirtualApplianceDTO
					{
						Name = vm.Name,
						RootPassword = password,
						IPAddressOverride = string.IsNullOrEmpty(ipAddressOverride) ? null : ipAddressOverride,
						ClusterDefault = clusterDefault,
						VirtualApplianceUUID = vm.UUID
					};
				vaDTO.VirtualApplianceId = vaDTO.ID;
				var connection = new VirtualApplianceConnectionDTO { VirtualApplianceId = vaDTO.VirtualApplianceId, HostName = host.Name };
				connection.MarkChanged();
				vaDTO.VAConnections = new List<VirtualApplianceConnectionDTO> { connection };

				string error = virtualAppService.Save(vaDTO);
				if (!string.IsNullOrEmpty(error))
				{
					throw new ArgumentException(error.Trim());
				}
				returnValue = DescriptorMapper.FromDTO<VirtualAppliance>(virtualAppService.GetVirtualApplianceById(vaDTO.VirtualApplianceId), false);
			}
			catch (Exception ex)
			{
				LogException(ex);
				SoapErrorHandler.ThrowSoap("Unable to add the virtual appliance. " + ex.Message);
			}
			finally
			{
				LeaveMethod("AddVirtualAppliance");
			}
			return returnValue;
		}

		/// <summary>
		/// Deploys a new virtual appliance from its OVF on a host; the deployment runs in the service
		/// </summary>
		public VirtualApplianceDeployment DeployVirtualAppliance(string vaName, HostEntity selectedHost, bool downloadOvf, string localOVFPath, string ipAddressOverride, int cpuAllocation, long memoryInMB, Datastore vaDatastore, Network selectedNetwork, Datastore scratchDiskDatastore, long scratchDiskSizeinKB, string newPassword, bool useVAForLFLR, bool powerOnVA, bool UseStaticDNS, string StaticIP, string NetMask, string GateWay, bool UseDHCP, string PrimaryDNS, string SecondaryDNS, string Domain, string Search, bool ClusterDefault)
		{
			VirtualApplianceDeployment returnValue = null;
			try
			{
				EnterMethod("DeployVirtualAppliance");
				HostSystemNodeDTO host = inventoryService.FindHostByMoRefIdAndConnectionName(selectedHost.VirtualizationObjectRefID, selectedHost.OriginatingConnection);
				if (host == null)
				{
					throw new ArgumentException(string.Format("Host could not be found by it's morefid {0}.", selectedHost.VirtualizationObjectRefID));
				}
				List<DatastoreDTO> hostDatastores = inventoryService.GetDatastoresForHost(host);

				var deployment = new VADeploymentDTO
					{
						VAName = vaName,
						SelectedHostNodeDTO = host,
						DownloadFile = downloadOvf,
						FileLocation = localOVFPath,
						IPAddress = ipAddressOverride,
						IPAddressOverriden = !string.IsNullOrEmpty(ipAddressOverride),
						VAonHost = !ClusterDefault,
						CPUAllocation = cpuAllocation,
						MemorySizeInMB = memoryInMB,
						VADatastore = FindDatastore(hostDatastores, vaDatastore),
						SelectedNetwork = inventoryService.GetNetworksForHost(host).Find(nw => nw.Name == selectedNetwork.Name),
						ScratchDiskdatastore = scratchDiskDatastore == null ? null : FindDatastore(hostDatastores, scratchDiskDatastore),
						ScratchDiskSizeInKB = scratchDiskSizeinKB,
						Password = newPassword,
						UseVAForFLR = useVAForLFLR,
						PowerOnVA = powerOnVA,
						UseStaticDNS = UseStaticDNS,
						StaticIP = StaticIP,
						NetMask = NetMask,
						GateWay = GateWay,
						UseDHCP = UseDHCP,
						PrimaryDNS = PrimaryDNS,
						SecondaryDNS = SecondaryDNS,
						Domain = Domain,
						Search = Search
					};
				if (deployment.SelectedNetwork == null)
				{
					throw new ArgumentException(string.Format("Network {0} is not avaialble on host {1}.", selectedNetwork.Name, host.Name));
				}

				virtualAppService.DeployOVA(deployment);
				returnValue = DescriptorMapper.FromDTO<VirtualApplianceDeployment>(deployment, false);
			}
			catch (Exception ex)
			{
				LogException(ex);
				SoapErrorHandler.ThrowSoap("Unable to deploy the virtual appliance. " + ex.Message);
			}
			finally
			{
				LeaveMethod("DeployVirtualAppliance");
			}
			return returnValue;
		}

		/// <summary>
		/// Gets the progress of a virtual appliance deployment or reconfiguration
		/// </summary>
		public VirtualApplianceDeploymentStatus GetVirtualApplianceDeploymentStatus(Guid deploymentDtoID)
		{
			VirtualApplianceDeploymentStatus returnValue = null;
			try
			{
				EnterMethod("GetVirtualApplianceDeploymentStatus");
				returnValue = DescriptorMapper.FromDTO<VirtualApplianceDeploymentStatus>(virtualAppService.GetDeploymentStatus(deploymentDtoID), false);
			}
			catch (Exception ex)
			{
				LogException(ex);
				SoapErrorHandler.ThrowSoap("Unable to get the virtual appliance deployment status. " + ex.Message);
			}
			finally
			{
				LeaveMethod("GetVirtualApplianceDeploymentStatus");
			}
			return returnValue;
		}

		/// <summary>
		/// Sets a new root password and IP address override on virtual appliances
		/// </summary>
		public List<VirtualAppliance> UpdateVirtualApplianceAndOverrideIP(List<string> vaID, string password, string ipAddressOverride)
		{
			return SaveVirtualAppliances("UpdateVirtualApplianceAndOverrideIP", vaID, password, true, ipAddressOverride);
		}

		/// <summary>
		/// Sets a new root password on virtual appliances
		/// </summary>
		public List<VirtualAppliance> UpdateVirtualAppliance(List<string> vaID, string password)
		{
			return SaveVirtualAppliances("UpdateVirtualAppliance", vaID, password, false, null);
		}

		/// <summary>
		/// Reconfigures a deployed virtual appliance (cpu, memory, scratch disk, password, IP address override)
		/// </summary>
		public VirtualApplianceDeployment UpdateVirtualApplianceConfiguration(VirtualApplianceConfig va, string ipAddressOverride, bool clusterDefault, int cpuAllocation, long memorySizeInMB, Datastore scratchDiskDatastore, long scratchDiskInKB, string password, bool useVAForLFLR, bool delteScratchDisk)
		{
			VirtualApplianceDeployment returnValue = null;
			try
			{
				EnterMethod("UpdateVirtualApplianceConfiguration");
				VirtualMachineNodeDTO vm = inventoryService.GetVirtualMachineByUuid(va.VirtualMachineUUID);
				if (vm == null)
				{
					throw new ArgumentException(string.Format("The virtual machine of virtual appliance {0} could not be found.", va.VAName));
				}
				VADeploymentDTO deployment = virtualAppService.GetVirtualApplianceDeployment(vm);
				deployment.ReconfigVA = true;
				deployment.IPAddress = ipAddressOverride;
				deployment.IPAddressOverriden = !string.IsNullOrEmpty(ipAddressOverride);
				deployment.VAonHost = !clusterDefault;
				deployment.CPUAllocation = cpuAllocation;
				deployment.MemorySizeInMB = memorySizeInMB;
				if (scratchDiskDatastore != null)
				{
					deployment.ScratchDiskdatastore = FindDatastore(inventoryService.GetDatastoresForHost(deployment.SelectedHostNodeDTO), scratchDiskDatastore);
				}
				deployment.ScratchDiskSizeInKB = delteScratchDisk ? 0 : scratchDiskInKB;
				if (!string.IsNullOrEmpty(password))
				{
					deployment.OriginalPassword = deployment.Password;
					deployment.Password = password;
				}
				deployment.UseVAForFLR = useVAForLFLR;

				virtualAppService.ReconfigVirtualAppliance(deployment);
				returnValue = DescriptorMapper.FromDTO<VirtualApplianceDeployment>(deployment, false);
			}
			catch (Exception ex)
			{
				LogException(ex);
				SoapErrorHandler.ThrowSoap("Unable to reconfigure the virtual appliance. " + ex.Message);
			}
			finally
			{
				LeaveMethod("UpdateVirtualApplianceConfiguration");
			}
			return returnValue;
		}

		/// <summary>
		/// Removes virtual appliances from the configuration; their virtual machines stay
		/// </summary>
		public void RemoveVirtualAppliance(List<string> vaID)
		{
			try
			{
				EnterMethod("RemoveVirtualAppliance");
				foreach (string id in vaID)
				{
					virtualAppService.Remove(GetVirtualApplianceDTO(id));
				}
			}
			catch (Exception ex)
			{
				LogException(ex);
				SoapErrorHandler.ThrowSoap("Unable to remove the virtual appliance. " + ex.Message);
			}
			finally
			{
				LeaveMethod("RemoveVirtualAppliance");
			}
		}

		/// <summary>
		/// Removes virtual appliances, and when asked their virtual machines from the hosts
		/// </summary>
		public void RemoveVirtualApplianceConfiguration(List<string> vaID, bool deleteVM)
		{
			try
			{
				EnterMethod("RemoveVirtualApplianceConfiguration");
				var vaDTOs = new List<VirtualApplianceDTO>();
				foreach (string id in vaID)
				{
					vaDTOs.Add(GetVirtualApplianceDTO(id));
				}
				string error;
				virtualAppService.RemoveVirtualAppliances(vaDTOs, deleteVM, out error);
				if (!string.IsNullOrEmpty(error))
				{
					throw new ArgumentException(error.Trim());
				}
			}
			catch (Exception ex)
			{
				LogException(ex);
				SoapErrorHandler.ThrowSoap("Unable to remove the virtual appliance configuration. " + ex.Message);
			}
			finally
			{
				LeaveMethod("RemoveVirtualApplianceConfiguration");
			}
		}

		/// <summary>
		/// Gets the virtual appliance configurations, of one name and/or one host when given
		/// </summary>
		public List<VirtualApplianceConfig> GetVirtualApplianceConfigs(string vaName, string hostName)
		{
			var returnValue = new List<VirtualApplianceConfig>();
			try
			{
				EnterMethod("GetVirtualApplianceConfigs");
				foreach (VirtualApplianceConfigDTO dto in virtualAppService.GetAllVirtualApplianceConfigurations())
				{
					if ((string.IsNullOrEmpty(vaName) || dto.VAName == vaName) && (string.IsNullOrEmpty(hostName) || dto.HostName == hostName))
					{
						returnValue.Add(DescriptorMapper.FromDTO<VirtualApplianceConfig>(dto, false));
					}
				}
			}
			catch (Exception ex)
			{
				LogException(ex);
				SoapErrorHandler.ThrowSoap("Unable to get the virtual appliance configurations. " + ex.Message);
			}
			finally
			{
				LeaveMethod("GetVirtualApplianceConfigs");
			}
			return returnValue;
		}
		#endregion

		#region Global Transport Failover
		/// <summary>
		/// Gets the global transport failover order
		/// </summary>
		public List<TransportType> GetGlobalTransportFailover()
		{
			var returnValue = new List<TransportType>();
			try
			{
				EnterMethod("GetGlobalTransportFailover");
				foreach (TransportTypeDTO dto in configOptionsService.GetTransportFailover())
				{
					returnValue.Add(DescriptorMapper.FromDTO<TransportType>(dto, false));
				}
			}
			catch (Exception ex)
			{
				LogException(ex);
				SoapErrorHandler.ThrowSoap("Unable to get the global transport failover. " + ex.Message);
			}
			finally
			{
				LeaveMethod("GetGlobalTransportFailover");
			}
			return returnValue;
		}

		private TransportType GetTransportFailoverById(byte transportTypeId)
		{
			return GetGlobalTransportFailover().Find(x => x.TransportTypeId == transportTypeId);
		}
		#endregion

		private List<VirtualAppliance> SaveVirtualAppliances(string method, List<string> vaID, string password, bool overrideIP, string ipAddressOverride)
		{
			var returnValue = new List<VirtualAppliance>();
			try
			{
				EnterMethod(method);
				var vaDTOs = new List<VirtualApplianceDTO>();
				foreach (string id in vaID)
				{
					VirtualApplianceDTO vaDTO = GetVirtualApplianceDTO(id);
					if (password != null)
					{
						vaDTO.RootPassword = password;
					}
					if (overrideIP)
					{
						vaDTO.IPAddressOverride = ipAddressOverride;
					}
					vaDTO.MarkChanged();
					vaDTOs.Add(vaDTO);
				}
				string error;
				virtualAppService.Save(vaDTOs, out error);
				if (!string.IsNullOrEmpty(error))
				{
					throw new ArgumentException(error.Trim());
				}
				foreach (VirtualApplianceDTO vaDTO in vaDTOs)
				{
					returnValue.Add(DescriptorMapper.FromDTO<VirtualAppliance>(virtualAppService.GetVirtualApplianceById(vaDTO.VirtualApplianceId), false));
				}
			}
			catch (Exception ex)
			{
				LogException(ex);
				SoapErrorHandler.ThrowSoap("Unable to update the virtual appliance. " + ex.Message);
			}
			finally
			{
				LeaveMethod(method);
			}
			return returnValue;
		}

		private VirtualApplianceDTO GetVirtualApplianceDTO(string vaID)
		{
			VirtualApplianceDTO vaDTO = virtualAppService.GetVirtualApplianceById(new Guid(vaID));
			if (vaDTO == null)
			{
				throw new ArgumentException(string.Format("Virtual appliance {0} could not be found.", vaID));
			}
			return vaDTO;
		}

		private static DatastoreDTO FindDatastore(List<DatastoreDTO> hostDatastores, Datastore datastore)
		{
			DatastoreDTO returnValue = hostDatastores.Find(ds => ds.Name == datastore.Name);
			if (returnValue == null)
			{
				throw new ArgumentException(string.Format("Datastore {0} is not available on the host.", datastore.Name));
			}
			return returnValue;
		}
	}
}
