/*
 * Converts save point records between the facade SavePointDTO family and the API SavePoint
 * descriptor. FromDTO copies the scalar fields and maps the manifest file through
 * DescriptorMapper. For a VirtualSavePointDTO that carries a machine configuration, it also
 * converts the disks and adapters through the NonDTO mappers. ToDTO always produces a
 * VirtualSavePointDTO and copies the scalars and the configuration, but not the manifest, disks or
 * adapters. Enum fields cross over by member name.
 */
using System;
using System.Collections.Generic;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces;
using ManifestFile = ixleVan.API.Services.RepositoryService.ManifestFile;
using SpaceSavingTechnologyLibraryTypes = Zalvitec.ixleVan.Facade.Jobs.SpaceSavingTechnologyTypes;
using SavePointDescriptor = ixleVan.API.Types.Storage.SavePoint;
using VirtualMachineDisk = ixleVan.API.Types.Common.VMDisk;
using SpaceSavingTechnologyType = ixleVan.API.Types.Common.SpaceSavingTechnologyType;
using SavePointType = ixleVan.API.Types.Storage.SavePointType;
using SavePointTypeLibraryTypes = Zalvitec.ixleVan.Facade.Enumerations.SavePointTypes;


namespace ixleVan.API.Services.Mapping
{
    public class SavePointDTOMapper : DescriptorDTOMapper
    {
        public override T FromDTO<T>(DTOBase dto, bool thin)
        {
            var returnValue = GetReturnObject<T>();

            var savePointDTO = dto as SavePointDTO;
            var descriptor = returnValue as SavePointDescriptor;


            if (savePointDTO == null)
                throw new ArgumentException("Can only convert from SavePointDTO.");
            if (descriptor == null)
                throw new InvalidOperationException("Unable to create an instance of type SavePoint.");

            descriptor.Id = savePointDTO.ID.ToString();
            descriptor.EndTime = savePointDTO.EndTime;
            descriptor.InventorySourceID = savePointDTO.InventorySourceConnectionID;
            descriptor.InventorySourceName = savePointDTO.InventorySourceName;
            // A null or empty file name is stored on the descriptor as an empty string.
            descriptor.FileName = string.IsNullOrEmpty(savePointDTO.FileName) ? "" : savePointDTO.FileName;
            descriptor.IsDeleted = savePointDTO.IsDeleted;

            if (savePointDTO.ManifestFileDTO != null)    
            {

                // A manifest attached to an image save point is refused with
                // NotSupportedException. Image save points without a manifest pass through.
                if (savePointDTO.SavePointTypeID == Zalvitec.ixleVan.Facade.Enumerations.SavePointTypes.ImagePoint)
                    throw new NotSupportedException();
             
                descriptor.ManifestFile =
                    DescriptorMapper.FromDTO<ManifestFile>(savePointDTO.ManifestFileDTO, thin);
            }

            descriptor.RepositoryID = savePointDTO.RepositoryID;
            descriptor.RootSavePointID = savePointDTO.RootSavePointID;
            descriptor.SizeInMbOriginal = savePointDTO.SizeInMbOriginal;
            descriptor.SizeInMbStored = savePointDTO.SizeInMbStored;
            // The value's name is parsed against the facade enum, and the result is cast to the
            // API enum. A name missing from the facade enum throws ArgumentException.
            descriptor.SpaceSavingTechTypeID = (SpaceSavingTechnologyType) Enum.Parse(typeof(SpaceSavingTechnologyLibraryTypes), savePointDTO.SpaceSavingTechTypeID.ToString());
            descriptor.StartTime = savePointDTO.StartTime;
            descriptor.VmName = savePointDTO.MachineName;

            // ArchivedManifest has a fixed target and is reported as ManifestSavePoint. Every
            // other type is parsed by name and then cast by value.
            descriptor.SavePointTypeID = savePointDTO.SavePointTypeID == SavePointTypeLibraryTypes.ArchivedManifest ? SavePointType.ManifestSavePoint :
                (SavePointType) Enum.Parse(typeof(SavePointTypeLibraryTypes), savePointDTO.SavePointTypeID.ToString());

            // These three stay null unless the virtual-configuration branch below fills them.
            descriptor.VirtualMachineConfig = null;
            descriptor.VMDisks = null;
            descriptor.VMAdapters = null;
            

            if (savePointDTO is VirtualSavePointDTO)
            {
                var virtualMachineDTO = (VirtualSavePointDTO)savePointDTO;
                descriptor.VMPath = virtualMachineDTO.VMPath;
                descriptor.VmUuid = virtualMachineDTO.VMUUID;

                // The configuration is assigned as it is. Disks and adapters are converted one at
                // a time, in the order GetDisks and GetAdapters return them.
                if (virtualMachineDTO.VirtualMachineConfig != null)
                {
                    var config = virtualMachineDTO.VirtualMachineConfig;
                    descriptor.VirtualMachineConfig = config;

                    List<VirtualMachineDisk> disks = new List<VirtualMachineDisk>();
                    foreach (var virtualMachineDisk in config.GetDisks())
                    {
                        disks.Add(NonDTO.VMDiskMapper.ToVapiObject(virtualMachineDisk));
                    }

                    descriptor.VMDisks = disks.ToArray();

                    var adapters = new List<Types.Common.VMAdapter>();
                    foreach (var adapter in config.GetAdapters())
                    {
                        adapters.Add(NonDTO.VMAdapterMapper.ToVapiObject(adapter));
                    }
                    descriptor.VMAdapters = adapters.ToArray();
                }
            }
            descriptor.HasCatalogData = savePointDTO.HasCatalogData;
            return descriptor as T;
        }

        /// <summary>
        /// Converts a <see cref="SavePointDescriptor"/> back into a <see cref="VirtualSavePointDTO"/> (the manifest is not
        /// mapped back: the callers take the save point itself from the service)
        /// </summary>
        public override T ToDTO<T>(object descriptor)
        {
            var savePoint = descriptor as SavePointDescriptor;

            if (savePoint == null)
                throw new ArgumentException("Can only convert from SavePoint.");

            // The result is a VirtualSavePointDTO even when the descriptor describes a non-virtual
            // save point. Id must parse as a Guid.
            var savePointDTO = new VirtualSavePointDTO(new Guid(savePoint.Id));
            savePointDTO.EndTime = savePoint.EndTime;
            savePointDTO.InventorySourceConnectionID = savePoint.InventorySourceID;
            savePointDTO.InventorySourceName = savePoint.InventorySourceName;
            savePointDTO.FileName = savePoint.FileName;
            savePointDTO.IsDeleted = savePoint.IsDeleted;
            savePointDTO.RepositoryID = savePoint.RepositoryID;
            savePointDTO.RootSavePointID = savePoint.RootSavePointID;
            savePointDTO.SizeInMbOriginal = savePoint.SizeInMbOriginal;
            savePointDTO.SizeInMbStored = savePoint.SizeInMbStored;
            savePointDTO.SpaceSavingTechTypeID = (SpaceSavingTechnologyLibraryTypes)Enum.Parse(typeof(SpaceSavingTechnologyLibraryTypes), savePoint.SpaceSavingTechTypeID.ToString());
            savePointDTO.StartTime = savePoint.StartTime;
            savePointDTO.MachineName = savePoint.VmName;
            // The type is looked up in the facade enum by its API name alone. There is no special
            // case matching the ArchivedManifest rule in FromDTO, and a name the facade enum lacks
            // throws ArgumentException.
            savePointDTO.SavePointTypeID = (SavePointTypeLibraryTypes)Enum.Parse(typeof(SavePointTypeLibraryTypes), savePoint.SavePointTypeID.ToString());
            // A null VMPath is sent as an empty string.
            savePointDTO.VMPath = savePoint.VMPath ?? string.Empty;
            savePointDTO.VMUUID = savePoint.VmUuid;
            savePointDTO.VirtualMachineConfig = savePoint.VirtualMachineConfig;
            savePointDTO.HasCatalogData = savePoint.HasCatalogData;
            return savePointDTO as T;
        }
    }
}
