using System;
using ixleVan.API.Services.Common;

namespace ixleVan.API.Services.Mapping
{
	public class VirtualMachineConfigDTOMapper : DescriptorDTOMapper
	{
		/// <summary>
		/// Maps a VirtualMachineConfigDTO to a VirtualMachineConfig object.
		/// </summary>
		/// <typeparam name="T">Type must be <see cref="VirtualMachineConfig"/>.</typeparam>
		/// <param name="dto">A reference to a <see cref="VirtualMachineConfigDTO"/> object.</param>
		/// <returns>Returns a reference to a <see cref="VirtualMachineConfig"/> object.</returns>
		public override T FromDTO<T>(Zalvitec.Common.DTO.DTOBase dto, bool thin)
		{
			// The object is always built as VirtualMachineConfig whatever T is. The thin flag is
			// not used.
			VirtualMachineConfig configs = GetReturnObject<VirtualMachineConfig>();

			Zalvitec.ixleVan.Facade.DTO.VirtualMachineConfigDTO configDTO = dto as Zalvitec.ixleVan.Facade.DTO.VirtualMachineConfigDTO;
			if (configs == null || configDTO == null)
				throw new ArgumentException("Can only return VirtualMachineConfig from VirtualMachineConfigDTO.");

			configs.Description = configDTO.Description;
			configs.GuestFullName = configDTO.GuestFullName;
			configs.IsTemplate = configDTO.IsTemplate;
			configs.LastModified = configDTO.LastModified;
			configs.NumberOfCpus = configDTO.NumberOfCpus;
			configs.VirtualMachineIdentifier = configDTO.VirtualMachineIdentifier;

			configs.Tag = configDTO.Tag;
			configs.VirtualizationObjectRefID = configDTO.VirtualizationObjectRefID;
			configs.ZalvitecID = configDTO.ZalvitecID;
			configs.Name = configDTO.Name;

			// This is null when T cannot hold a VirtualMachineConfig; no exception is raised in
			// that case.
			return configs as T;
		}
	}
}
