/*
 * Converts a ManifestFileDTO into the API's ManifestFile. Each file-map entry goes through
 * FileMapEntryMapper.ToVapiObject and the results are stored as an array. Job, task and template
 * ids, counters, set index, versions, relative path and key are copied across. The space-saving
 * technology and inventory source types are converted by name through Enum.Parse. A DTO of another
 * type raises ArgumentException, and a null result from the inherited GetReturnObject<T> raises
 * InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.Repositories;
using ixleVan.API.Services.Mapping.NonDTO;

namespace ixleVan.API.Services.Mapping
{
    public class ManifestFileEntityDTOMapper : DescriptorDTOMapper
    {
        private readonly List<FileMapEntry> _fileMaps = new List<FileMapEntry>();
        /// <summary>
        /// Collects the converted lines for FromDTO and belongs to the mapper instance, not to a
        /// single call.
        /// </summary>
        private readonly List<RepositoryService.FileMapEntryLine> _fileMapLines = new List<RepositoryService.FileMapEntryLine>();
        
        public override T FromDTO<T>(Zalvitec.Common.DTO.DTOBase dto, bool thin)
        {
            ManifestFileDTO manifestFileDTO = dto as ManifestFileDTO;
            RepositoryService.ManifestFile vapiObject = GetReturnObject<T>() as RepositoryService.ManifestFile;

            if (manifestFileDTO == null)
                throw new ArgumentException("Can only convert from ManifestFileDTO.");
            if (vapiObject == null)
                throw new InvalidOperationException("Unable to create an instance of type ManifestFileDTO.");

            vapiObject.DateTimeStamp = manifestFileDTO.DateTimeStamp;

            // The array length comes from the DTO's FileMaps, which must not be null.
            RepositoryService.FileMapEntryLine[] lines = new RepositoryService.FileMapEntryLine[manifestFileDTO.FileMaps.Length];

            // A null entry in FileMaps becomes a null line, because
            // FileMapEntryMapper.ToVapiObject returns null for null.
            foreach (FileMapEntry fm in manifestFileDTO.FileMaps)
            {
                this._fileMapLines.Add(FileMapEntryMapper.ToVapiObject(fm));
            }

            this._fileMapLines.CopyTo(lines, 0);


            vapiObject.FileMaps = lines;

            vapiObject.JobID = manifestFileDTO.JobID;
            vapiObject.JobTaskID = manifestFileDTO.JobTaskID;
            vapiObject.JobTemplateID = manifestFileDTO.JobTemplateID;
            vapiObject.RetentionCounter = manifestFileDTO.RetentionCounter;
            vapiObject.SetIndex = manifestFileDTO.SetIndex;
            // The DTO's value is parsed by name into the facade's SpaceSavingTechnologyTypes, so
            // Enum.Parse throws ArgumentException if the name is absent there. The result is then
            // cast to the API enum by its underlying value.
            vapiObject.SpaceSavingTechnologyType = (global::ixleVan.API.Types.Common.SpaceSavingTechnologyType)Enum.Parse(typeof(Zalvitec.ixleVan.Facade.Jobs.SpaceSavingTechnologyTypes), manifestFileDTO.SpaceSavingTechnologyType.ToString()); ;
            vapiObject.ThresholdCounter = manifestFileDTO.ThresholdCounter;
            vapiObject.VirtualMachineIdentifier = manifestFileDTO.VirtualMachineIdentifier;
            vapiObject.Version = manifestFileDTO.Version;
            vapiObject.ixleVanVersion = manifestFileDTO.ixleVanVersion;
            vapiObject.RelativePath = manifestFileDTO.RelativePath;
            vapiObject.Key = manifestFileDTO.Key;

            // The API object stores the facade's own InventorySourceTypes, so this is a round trip
            // by name into the same enum.
            vapiObject.InventorySourceType = (Zalvitec.ixleVan.Facade.DTO.InventorySourceTypes)Enum.Parse(typeof(Zalvitec.ixleVan.Facade.DTO.InventorySourceTypes), manifestFileDTO.InventorySourceType.ToString());

            return vapiObject as T;
        }
    }
}
