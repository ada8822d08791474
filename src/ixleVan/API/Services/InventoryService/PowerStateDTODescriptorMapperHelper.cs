/*
 * Copies a virtual machine's power state between a VirtualMachineNodeDTO and an IPowerable entity
 * in either direction. It translates the facade's PowerStateTypes to the API's PowerStates member
 * by member, and back. Both public methods do nothing unless the DTO is a VirtualMachineNodeDTO,
 * so other node DTOs pass through unchanged.
 */
using Zalvitec.ixleVan.Facade.Enumerations;
using ixleVan.API.Types.Inventory;

namespace ixleVan.API.Services.InventoryService
{
	public static class PowerStateDTODescriptorMapperHelper
	{
		public static void MapDTOToEntity(Zalvitec.ixleVan.Facade.DTO.InventoryNodeDTO nodeDTO, IPowerable entity)
		{
			if (nodeDTO is Zalvitec.ixleVan.Facade.DTO.VirtualMachineNodeDTO)
				MapVirtualMachineDTOToEntity(nodeDTO, entity);
		}

		private static void MapVirtualMachineDTOToEntity(Zalvitec.ixleVan.Facade.DTO.InventoryNodeDTO nodeDTO, IPowerable entity)
		{
			Zalvitec.ixleVan.Facade.DTO.VirtualMachineNodeDTO tempDto = nodeDTO as Zalvitec.ixleVan.Facade.DTO.VirtualMachineNodeDTO;
			if (tempDto != null)
			{
				// Only the four listed values are translated. Any other value leaves the entity's
				// PowerState as it was.
				switch (tempDto.PowerState)
				{
					case PowerStateTypes.On:
						entity.PowerState = PowerStates.On;
						break;
					case PowerStateTypes.Off:
						entity.PowerState = PowerStates.Off;
						break;
					case PowerStateTypes.Paused:
						entity.PowerState = PowerStates.Paused;
						break;
					case PowerStateTypes.Unknown:
						entity.PowerState = PowerStates.Unknown;
						break;
				}
			}
		}

		public static void MapEntityToDTO(IPowerable entity, Zalvitec.ixleVan.Facade.DTO.InventoryNodeDTO nodeDTO)
		{
			if (nodeDTO is Zalvitec.ixleVan.Facade.DTO.VirtualMachineNodeDTO)
				mapVmEntityToDTO(entity, nodeDTO);
		}

		private static void mapVmEntityToDTO(IPowerable entity, Zalvitec.ixleVan.Facade.DTO.InventoryNodeDTO nodeDTO)
		{
			Zalvitec.ixleVan.Facade.DTO.VirtualMachineNodeDTO tempNodeDTO = nodeDTO as Zalvitec.ixleVan.Facade.DTO.VirtualMachineNodeDTO;
			if (tempNodeDTO != null)
			{
				// The same rule applies in reverse: an unlisted PowerStates value leaves the DTO's
				// PowerState untouched. Both maps go name for name, so On stays On and Paused
				// stays Paused.
				switch (entity.PowerState)
				{
					case PowerStates.On:
						tempNodeDTO.PowerState = PowerStateTypes.On;
						break;
					case PowerStates.Off:
						tempNodeDTO.PowerState = PowerStateTypes.Off;
						break;
					case PowerStates.Paused:
						tempNodeDTO.PowerState = PowerStateTypes.Paused;
						break;
					case PowerStates.Unknown:
						tempNodeDTO.PowerState = PowerStateTypes.Unknown;
						break;
				}
			}
		}
	}
}
