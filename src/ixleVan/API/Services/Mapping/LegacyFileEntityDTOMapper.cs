/*
 * Converts a LegacyFileDTO into the API's LegacyFile. Each legacy file-map entry is turned into a
 * LegacyFileMapEntryLine by LegacyFileMapEntryMapper.ToVapiObject and stored as an array, and the
 * virtual machine's config, config path, name, size, creation and end times and source host are
 * copied across. The class derives from ManifestFileEntityDTOMapper, but its FromDTO does not call
 * the base, so only the fields set here are filled.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.Repositories;
using ixleVan.API.Services.Mapping.NonDTO;

namespace ixleVan.API.Services.Mapping
{
    public class LegacyFileEntityDTOMapper : ManifestFileEntityDTOMapper
    {
        private readonly List<LegacyFileMapEntry> _fileMaps = new List<LegacyFileMapEntry>();
        /// <summary>
        /// Holds the converted lines used by FromDTO; it belongs to the mapper instance, not to a
        /// single call.
        /// </summary>
        private readonly List<RepositoryService.LegacyFileMapEntryLine> _fileMapLines = new List<RepositoryService.LegacyFileMapEntryLine>();
        
        public override T FromDTO<T>(Zalvitec.Common.DTO.DTOBase dto, bool thin)
        {
            LegacyFileDTO legacyFileDTO = dto as LegacyFileDTO;
            global::ixleVan.API.Services.RepositoryService.LegacyFile vapiObject = GetReturnObject<T>() as global::ixleVan.API.Services.RepositoryService.LegacyFile;

            if (legacyFileDTO == null)
                throw new ArgumentException("Can only convert from LegacyFileDTO.");
            if (vapiObject == null)
                throw new InvalidOperationException("Unable to create an instance of type LegacyFileDTO.");

            
            // The array is sized from the DTO's FileMaps count, so FileMaps must not be null.
            RepositoryService.LegacyFileMapEntryLine[] lines = new RepositoryService.LegacyFileMapEntryLine[legacyFileDTO.FileMaps.Length];

            foreach (LegacyFileMapEntry fm in legacyFileDTO.FileMaps)
            {
                this._fileMapLines.Add(LegacyFileMapEntryMapper.ToVapiObject(fm));
            }

            // The API object takes an array rather than a List, so the converted lines are copied
            // in from index 0.
            this._fileMapLines.CopyTo(lines, 0);


            vapiObject.LegacyFileMaps = lines;

            // The remaining fields are plain copies with no conversion.
            vapiObject.VmConfig = legacyFileDTO.VmConfig;
            vapiObject.VmConfigPath = legacyFileDTO.VmConfigPath;
            vapiObject.VmName = legacyFileDTO.VmName;
            vapiObject.VmSize = legacyFileDTO.VmSize;
            vapiObject.VmCreatedOn = legacyFileDTO.VmCreatedOn;
            vapiObject.VmEndedOn = legacyFileDTO.VmEndedOn;
            vapiObject.VmSourceHost = legacyFileDTO.VmSourceHost;
            
            return vapiObject as T;
        }
    }
}
