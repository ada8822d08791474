using System;
using System.Collections.Generic;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Facade.DTO;
using ixleVan.API.Services.InventoryService;
using ixleVan.API.Types.Inventory;

namespace ixleVan.API.Services.Mapping
{
    public class EntityDTOMapper : DescriptorDTOMapper
    {
        /// <summary>
        /// Implement custom mapping routine in this derived class then call this 
        /// function to produce the return object.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="dto"></param>
        /// <returns></returns>
      public override T FromDTO<T>( DTOBase dto, bool thin )
      {
         if ( dto == null )
            return null;

         Entity d = GetReturnObject<T>() as Entity;

         // In this shared code, we will say that this is an entity so we'll map it that specific way
         // or assume it is already an entity and map that way without altering the types.
         InventoryNodeDTO idto = dto as InventoryNodeDTO;

         if ( idto == null || d == null )
            throw new ArgumentException( "Could not convert DTOBase passed to InventoryNodeDTO for Mapping." );

        d.Name = idto.Name;
        d.UserVisible = idto.IsDrawnVisible;
        d.EntityId = idto.ID.ToString();
        d.ParentVirtualizationObjectRefID = idto.ParentVirtualizationObjectRefID;
        d.OriginatingConnection = idto.ConnectionName;
        d.Tag = idto.Tag;
        d.VirtualizationObjectRefID = idto.VirtualizationObjectRefID;
        d.Name = idto.Name;


        // Map children objects that we want to give up visibility for

        List<Entity> list = new List<Entity>( d.ChildEntities );

        foreach ( InventoryNodeDTO dtoDatacenter in idto.Children )
        {
           Entity dcEntity = DescriptorMapper.FromDTO<Entity>( dtoDatacenter, thin );
           list.Add( dcEntity );
        }

        // Assign child entities we've retrieved
        d.ChildEntities = list.ToArray();

        // Do custom assignment on our own based upon type inspection
        AssignEntityType( idto, d );

        return d as T;
      }

        public override T ToDTO<T>( object descriptor )
        {
            Entity entity = descriptor as Entity;

            if ( entity == null )
                throw new ArgumentException( "Could not convert the descriptor passed to Entity for Mapping." );

            // an InventoryNodeDTO asked for: the node type of the entity's own type
            if ( typeof( T ).IsAbstract )
                return InventoryNodeDTOFactory.Create( entity ) as T;

            return MapEntityToDTO( entity, Activator.CreateInstance<T>() as InventoryNodeDTO ) as T;
        }

        private static InventoryNodeDTO MapEntityToDTO( Entity descriptor, InventoryNodeDTO dto )
        {
            dto.ConnectionName = descriptor.OriginatingConnection;
            dto.Name = descriptor.Name;
            dto.IsDrawnVisible = descriptor.UserVisible;
            dto.ID = new Guid( descriptor.EntityId );

            dto.Tag = descriptor.Tag;
            dto.VirtualizationObjectRefID = descriptor.VirtualizationObjectRefID;
            dto.Name = descriptor.Name;

            if ( descriptor.ChildEntities != null )
            {
                foreach ( Entity Child in descriptor.ChildEntities )
                {
                    InventoryNodeDTO c = InventoryNodeDTOFactory.Create( Child );
                    c.Parent = dto;
                    dto.AddChildNode( c );
                }
            }

            return dto;
        }

        private static void AssignEntityType( InventoryNodeDTO DTO, Entity entity )
      {
         if ( DTO as VirtualCenterRootNodeDTO != null )
            entity.EntityType = DTO.Name.ToUpper().IndexOf( "VIRTUALCENTER [" ) == -1 ? EntityType.EsxHost : EntityType.VirtualCenter;
         else if ( DTO as ClusterComputeResourceNodeDTO != null )
            entity.EntityType = EntityType.ClusterComputeResource;
         else if ( DTO as ComputeResourceNodeDTO != null )
            entity.EntityType = EntityType.ComputeResource;
         else if ( DTO as DatacenterNodeDTO != null )
            entity.EntityType = EntityType.DataCenter;
         else if ( DTO as FolderNodeDTO != null )
            entity.EntityType = EntityType.Folder;
         else if ( DTO as HostSystemNodeDTO != null )
            entity.EntityType = EntityType.EsxHost;
         else if ( DTO as ResourcePoolNodeDTO != null )
            entity.EntityType = EntityType.ResourcePool;
         else if ( DTO as VirtualCenterRootNodeDTO != null )
            entity.EntityType = EntityType.VirtualCenter;
         else if ( DTO as VirtualMachineNodeDTO != null )
            entity.EntityType = EntityType.VirtualMachine;
         else if ( DTO as VirtualAppNodeDTO != null )
            entity.EntityType = EntityType.VirtualApp;
         else
            entity.EntityType = EntityType.Unknown;
      }
    }
}
