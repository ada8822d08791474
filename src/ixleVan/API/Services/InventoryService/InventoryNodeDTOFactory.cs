/*
 * Converts an inventory Entity into the node DTO subclass that matches its EntityType. The chosen
 * type is passed to DescriptorMapper.ToDTO, which does the field copying.
 */
using System;
using Zalvitec.ixleVan.Facade.DTO;
using ixleVan.API.Types.Inventory;
using ixleVan.API.Services.Mapping;

namespace ixleVan.API.Services.InventoryService
{
	public class InventoryNodeDTOFactory
	{
		public static InventoryNodeDTO Create(Entity descriptor)
		{
			InventoryNodeDTO nodeDTO = null;

			// Unknown is rejected with an exception. A null descriptor fails earlier, with a
			// NullReferenceException on this read.
			if (descriptor.EntityType == EntityType.Unknown)
				throw new Exception(string.Format("Can not create inventory DTO for type {0}", EntityType.Unknown));

			// For example, an EsxHost entity becomes a HostSystemNodeDTO. An EntityType not listed
			// here falls through, and the method returns null.
			switch (descriptor.EntityType)
			{
				case EntityType.ClusterComputeResource:
					nodeDTO = DescriptorMapper.ToDTO<ClusterComputeResourceNodeDTO>(descriptor);
					break;
				case EntityType.ComputeResource:
					nodeDTO = DescriptorMapper.ToDTO<ComputeResourceNodeDTO>(descriptor);
					break;
				case EntityType.DataCenter:
					nodeDTO = DescriptorMapper.ToDTO<DatacenterNodeDTO>(descriptor);
					break;
				case EntityType.Folder:
					nodeDTO = DescriptorMapper.ToDTO<FolderNodeDTO>(descriptor);
					break;
				case EntityType.EsxHost:
					nodeDTO = DescriptorMapper.ToDTO<HostSystemNodeDTO>(descriptor);
					break;
				case EntityType.ResourcePool:
					nodeDTO = DescriptorMapper.ToDTO<ResourcePoolNodeDTO>(descriptor);
					break;
				case EntityType.VirtualCenter:
					nodeDTO = DescriptorMapper.ToDTO<VirtualCenterRootNodeDTO>(descriptor);
					break;
				case EntityType.VirtualMachine:
					nodeDTO = DescriptorMapper.ToDTO<VirtualMachineNodeDTO>(descriptor);
					break;
				case EntityType.VirtualApp:
					nodeDTO = DescriptorMapper.ToDTO<VirtualAppNodeDTO>(descriptor);
					break;
			}

			return nodeDTO;
		}
	}
}
