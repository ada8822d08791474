/*
 * Copies the six file-map fields between the facade's FileMapEntry and the service's
 * FileMapEntryLine, with one static method for each direction. The fields are the destination file
 * UUID, source file, original and output sizes in bytes, relative path and SCSI id. A null input
 * gives null rather than an exception, so converting a list yields a null element for each null
 * entry.
 */
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Facade.Jobs;

namespace ixleVan.API.Services.Mapping.NonDTO
{
    public class FileMapEntryMapper
    {
        public static FileMapEntry FromVapiObject(RepositoryService.FileMapEntryLine desc)
        {
            if (desc == null)
                return null;

            FileMapEntry dto = new FileMapEntry()
            {
                DestinationFileUUID = desc.DestinationFileUUID,
                SourceFile = desc.SourceFile,
                OriginalSizeInBytes = desc.OriginalSizeInBytes,
                OutputSizeInBytes = desc.OutputSizeInBytes,
                RelativeFilePath = desc.RelativeFilePath,
                ScsiID = desc.ScsiID
            };

            return dto;
        }

        /// <summary>
        /// ManifestFileEntityDTOMapper calls this for each entry of a manifest's FileMaps.
        /// </summary>
        public static RepositoryService.FileMapEntryLine ToVapiObject(FileMapEntry dto)
        {
            if (dto == null)
                return null;

            RepositoryService.FileMapEntryLine desc = new RepositoryService.FileMapEntryLine()
            {
                DestinationFileUUID = dto.DestinationFileUUID,
                SourceFile = dto.SourceFile,
                OriginalSizeInBytes = dto.OriginalSizeInBytes,
                OutputSizeInBytes = dto.OutputSizeInBytes,
                RelativeFilePath = dto.RelativeFilePath,
                ScsiID = dto.ScsiID
            };

            return desc;
        }
    }
}
