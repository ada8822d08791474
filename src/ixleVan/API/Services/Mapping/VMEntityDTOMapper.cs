/*
 * Maps virtual machine inventory nodes both ways between VMEntity and VirtualMachineNodeDTO. In
 * each direction the base EntityDTOMapper handles the shared entity fields first. Power state is
 * then copied through PowerStateDTODescriptorMapperHelper, and the VM-specific fields are copied
 * directly. FromDTO also maps connection state, configuration files and the root snapshot, which
 * ToDTO does not write back.
 */
using System;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using ixleVan.API.Services.InventoryService;
using ixleVan.API.Types.Inventory;
using Zalvitec.ixleVan.Facade.Interfaces;
using ixleVan.API.Types.Common;

namespace ixleVan.API.Services.Mapping
{
	public class VMEntityDTOMapper : EntityDTOMapper
	{
		/// <summary>
		/// Maps a VMEntity instance to a VirtualMachineNodeDTO.
		/// </summary>
		public override T ToDTO<T>(object descriptor)
		{
			VMEntity vm = descriptor as VMEntity;
			// The base builds the DTO for T. If T is not VirtualMachineNodeDTO, the cast yields
			// null and the check below throws.
			Zalvitec.ixleVan.Facade.DTO.VirtualMachineNodeDTO iNodeDTO = base.ToDTO<T>(descriptor) as Zalvitec.ixleVan.Facade.DTO.VirtualMachineNodeDTO;
			if (vm == null || iNodeDTO == null)
				throw new ArgumentException("Can only return VirtualMachineNodeDTO from VMEntity.");

			PowerStateDTODescriptorMapperHelper.MapEntityToDTO(vm, iNodeDTO);

			iNodeDTO.GuestFullName = vm.GuestFullName;
			iNodeDTO.GuestID = vm.GuestID;
			iNodeDTO.IsVssEnabled = vm.IsVssEnabled;
			iNodeDTO.LogDirectory = vm.LogDirectory;
			iNodeDTO.Quiesce = vm.Quiesce;
			iNodeDTO.SnapshotDirectory = vm.SnapshotDirectory;
			iNodeDTO.SuspendDirectory = vm.SuspendDirectory;
			iNodeDTO.UUID = vm.UUID;
			iNodeDTO.VMPathName = vm.VMPathName;

			return iNodeDTO as T;
		}

		/// <summary>
		/// Maps a VirtualMachineNodeDTO to a VMEntity instance.
		/// </summary>
		/// <typeparam name="T">Must be of type Reference.</typeparam>
		/// <param name="dto">A VirtualMachineNodeDTO instance to be mapped
		/// into a VMEntity instance.</param>
		/// <returns>Returns a VMEntity instance.</returns>
		public override T FromDTO<T>(Zalvitec.Common.DTO.DTOBase dto, bool thin)
		{
			VMEntity vm = base.FromDTO<VMEntity>(dto, thin);

			Zalvitec.ixleVan.Facade.DTO.VirtualMachineNodeDTO iNodeDTO = dto as Zalvitec.ixleVan.Facade.DTO.VirtualMachineNodeDTO;
			if (vm == null || iNodeDTO == null)
				throw new ArgumentException("Can only return VMEntity from InventoryNodeDTO.");

			PowerStateDTODescriptorMapperHelper.MapDTOToEntity(iNodeDTO, vm);
			
			// The name is parsed into VirtualMachineConnectionStateTypes and then cast by numeric
			// value into VMConnectionStates.
			vm.ConnectionState = (VMConnectionStates)Enum.Parse(typeof(VirtualMachineConnectionStateTypes), iNodeDTO.ConnectionState.ToString());

			// ConfigFiles is not null-checked, so the DTO must supply it. The entity receives a
			// separate array.
			vm.ConfigFiles = iNodeDTO.ConfigFiles.ToArray();
			vm.GuestFullName = iNodeDTO.GuestFullName;
			vm.GuestID = iNodeDTO.GuestID;
			vm.IsVssEnabled = iNodeDTO.IsVssEnabled;
			vm.LogDirectory = iNodeDTO.LogDirectory;
			vm.Quiesce = iNodeDTO.Quiesce;
			// The snapshot tree is mapped through DescriptorMapper with the same thin flag.
			vm.RootSnapshot = (Snapshot)DescriptorMapper.FromDTO<Snapshot>(iNodeDTO.RootSnapshot, thin);
			vm.SnapshotDirectory = iNodeDTO.SnapshotDirectory;
			vm.SuspendDirectory = iNodeDTO.SuspendDirectory;
			vm.UUID = iNodeDTO.UUID;
			vm.VMPathName = iNodeDTO.VMPathName;

			return vm as T;
		}
	}
}
