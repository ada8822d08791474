/*
 * Three mappers convert physical disk maps, disks and partitions between the inventory types and
 * their DTOs in both directions. Each level builds its target with GetReturnObject, copies its own
 * scalar fields, and hands child collections to a fresh mapper for the next level down. A map's
 * disks go through PhysicalDiskDTOMapper and each disk's partitions through
 * PhysicalDiskPartitionDTOMapper, with results gathered into arrays. The thin flag is not read,
 * and nested calls pass false.
 */
#region Using Directives

using System;
using System.Linq;
using ixleVan.API.Types.Common;
using ixleVan.API.Types.Inventory;
using Zalvitec.ixleVan.Facade.DTO;

#endregion

namespace ixleVan.API.Services.Mapping {
    /// <summary>
    /// Maps a physical disk to and from its DTO.
    /// </summary>
    class PhysicalDiskDTOMapper : DescriptorDTOMapper {
        #region Overrides of DescriptorDTOMapper

        public override T ToDTO<T>(object descriptor) {
            //Convert the object
            T returnObject = GetReturnObject<T>();
            // Precondition: T is PhysicalDiskDTO or derives from it, and descriptor is a
            // PhysicalDisk; otherwise these casts yield null and the property copy below throws
            // NullReferenceException.
            PhysicalDiskDTO returnDto = returnObject as PhysicalDiskDTO;
            PhysicalDisk physicalDisk = descriptor as PhysicalDisk;

            returnDto.Name = physicalDisk.Name;
            returnDto.DeviceFile = physicalDisk.DeviceFile;
            var partitionMapper = new PhysicalDiskPartitionDTOMapper();
            // Each partition is converted by the partition mapper, and the results are stored as
            // an array in the same order; a null Partitions collection makes Select throw
            // ArgumentNullException.
            returnDto.Partitions = physicalDisk.Partitions.Select(p=>partitionMapper.ToDTO<PhysicalDiskPartitionDTO>(p)).ToArray();
            // Disk size is copied in kilobytes unchanged, while partitions carry their size in
            // bytes; no unit conversion happens here.
            returnDto.SizeInKB = physicalDisk.SizeInKB;

            return returnObject;
        }

        public override T FromDTO<T>(Zalvitec.Common.DTO.DTOBase dto, bool thin) {
            var diskDTO = dto as PhysicalDiskDTO;
            var returnObject = GetReturnObject<T>() as PhysicalDisk;
            // A DTO of the wrong type, or a T that is not a PhysicalDisk, gives an
            // ArgumentException with no message.
            if(diskDTO == null||returnObject == null) throw new ArgumentException();

            returnObject.Name = diskDTO.Name;
            returnObject.DeviceFile = diskDTO.DeviceFile;
            var partitionMapper = new PhysicalDiskPartitionDTOMapper();
            returnObject.Partitions = diskDTO.Partitions.Select(p=>partitionMapper.FromDTO<PhysicalDiskPartition>(p, false)).ToArray();
            returnObject.SizeInKB = diskDTO.SizeInKB;

            return returnObject as T;
        }

        #endregion
    }

    /// <summary>
    /// Maps a physical disk map to and from its DTO.
    /// </summary>
    class PhysicalDiskMapDTOMapper : DescriptorDTOMapper {
        #region Overrides of DescriptorDTOMapper

        public override T ToDTO<T>(object descriptor) {
            //Convert the object
            T returnObject = GetReturnObject<T>();
            PhysicalDiskMapDTO returnDto = returnObject as PhysicalDiskMapDTO;
            PhysicalDiskMap physicalDiskMap = descriptor as PhysicalDiskMap;
            if(returnDto == null||physicalDiskMap == null) throw new ArgumentException();
            var diskMapper = new PhysicalDiskDTOMapper();
            // The method group runs each PhysicalDisk through the disk mapper's ToDTO, which in
            // turn converts that disk's partitions; disks keep their order.
            returnDto.PhysicalDisks = physicalDiskMap.PhysicalDisks.Select(diskMapper.ToDTO<PhysicalDiskDTO>).
                ToArray();

            return returnObject;
        }

        public override T FromDTO<T>(Zalvitec.Common.DTO.DTOBase dto, bool thin) {
            var diskMapDTO = dto as PhysicalDiskMapDTO;
            var returnObject = GetReturnObject<T>() as PhysicalDiskMap;
            if (diskMapDTO == null || returnObject == null) throw new ArgumentException();

            var diskMapper = new PhysicalDiskDTOMapper();
            returnObject.PhysicalDisks = diskMapDTO.PhysicalDisks.Select(p=>diskMapper.FromDTO<PhysicalDisk>(p, false)).ToArray();

            return returnObject as T;
        }

        #endregion
    }

    /// <summary>
    /// Maps a physical disk partition to and from its DTO.
    /// </summary>
    class PhysicalDiskPartitionDTOMapper : DescriptorDTOMapper {
        #region Overrides of DescriptorDTOMapper

        public override T ToDTO<T>(object descriptor) {
            //Convert the object
            T returnObject = GetReturnObject<T>();
            PhysicalDiskPartitionDTO returnDto = returnObject as PhysicalDiskPartitionDTO;
            PhysicalDiskPartition partition = descriptor as PhysicalDiskPartition;

            // Same precondition as the disk ToDTO: T must accept a PhysicalDiskPartitionDTO, and
            // descriptor must be a PhysicalDiskPartition.
            returnDto.PartitionIndex = partition.PartitionIndex;
            returnDto.SizeInBytes = partition.SizeInBytes;

            return returnObject;
        }

        public override T FromDTO<T>(Zalvitec.Common.DTO.DTOBase dto, bool thin) {
            var partitionDTO = dto as PhysicalDiskPartitionDTO;
            var returnObject = GetReturnObject<T>() as PhysicalDiskPartition;
            if (partitionDTO == null || returnObject == null) throw new ArgumentException();

            returnObject.PartitionIndex = partitionDTO.PartitionIndex;
            returnObject.SizeInBytes = partitionDTO.SizeInBytes;
            return returnObject as T;
        }

        #endregion
    }
}
