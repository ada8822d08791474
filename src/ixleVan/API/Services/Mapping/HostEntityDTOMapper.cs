/*
 * Builds a HostEntity from a HostSystemNodeDTO. The base EntityDTOMapper fills the common entity
 * fields, then the host-specific values are copied. The nested resource pool, VM folder and
 * virtual machine DTOs are mapped through DescriptorMapper with the same thin flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Gurock.SmartInspect;
using ixleVan.API.Types.Common;
using ixleVan.API.Types.Inventory;

namespace ixleVan.API.Services.Mapping
{
	public class HostEntityDTOMapper : EntityDTOMapper
	{
		/// <summary>
		/// Maps a HostSystemNodeDTO into an HostEntity instance.
		/// </summary>
		/// <typeparam name="T">Must be of type Component.</typeparam>
		/// <param name="dto">An HostSystemNodeDTO instance to be mapped into an
		/// HostEntity instance.</param>
		/// <returns>Returns an HostEntity instance.</returns>
		public override T FromDTO<T>(Zalvitec.Common.DTO.DTOBase dto, bool thin)
		{
			HostEntity host = base.FromDTO<HostEntity>(dto, thin);

			Zalvitec.ixleVan.Facade.DTO.HostSystemNodeDTO hostDTO = dto as Zalvitec.ixleVan.Facade.DTO.HostSystemNodeDTO;
			// A DTO of another type, or a base result that is not a HostEntity, ends here.
			if (host == null || hostDTO == null)
				throw new ArgumentException("Can only return HostEntity from InventoryNodeDTO.");

			// The enum value's name is parsed into the facade's HostConnectionStateTypes, and the
			// result is then cast by number into HostConnectionStates. So the matching members of
			// the two enums must share numeric values.
			host.ConnectionState = (HostConnectionStates)Enum.Parse(typeof(Zalvitec.ixleVan.Facade.Enumerations.HostConnectionStateTypes), hostDTO.ConnectionState.ToString());

			List<IPAddress> tmpIPs = hostDTO.ServiceConsoleNicIPs;
			// A null IP list leaves IPAddresses unset. Otherwise the addresses are copied into a
			// new array.
			if (tmpIPs != null)
			{
				SiAuto.Main.LogDebug("Translating IPAddresses on HostEntity");
				List<System.Net.IPAddress> ipTransformList = new List<IPAddress>();
				foreach (System.Net.IPAddress ip in tmpIPs)
					ipTransformList.Add(ip);
				host.IPAddresses = ipTransformList.ToArray();
			}

			host.DomainName = hostDTO.DomainName;
			host.MaintenanceMode = hostDTO.InMaintenanceMode;
			host.ResourcePool = (Entity)DescriptorMapper.FromDTO<Entity>(hostDTO.ResourcePool, thin);
			host.VMFolder = (Entity)DescriptorMapper.FromDTO<Entity>(hostDTO.VMFolder, thin);
			host.Version = hostDTO.Version;

			if (hostDTO.VirtualMachines != null)
			{
				List<VMEntity> vms = new List<VMEntity>();
				foreach (Zalvitec.ixleVan.Facade.DTO.VirtualMachineNodeDTO vm in hostDTO.VirtualMachines)
					vms.Add(DescriptorMapper.FromDTO<VMEntity>(vm, thin));
				host.VMCollection = vms.ToArray();
			}

			host.NumCPUCores = hostDTO.NumCPUCores;
			host.NumCPUPackages = hostDTO.NumCPUPackages;
			// Read without a null check, so the DTO must carry this list.
			host.VirtualMachineVirtualizationObjectRefIDs = hostDTO.VirtualMachineVirtualizationObjectRefIDs.ToArray();
			host.ProductLineId = hostDTO.ProductLineId;
		
			return host as T;
		}
	}
}
