/*
 * Translates backup job templates between the API type and the facade DTO, in both directions.
 * JobTemplateDTOMapper handles the fields every job template shares: MapToDTO on the way out and
 * base.FromDTO on the way in. This class adds the backup-specific fields: target repositories,
 * exclusions, flags, retention and space-saving settings, inventory identifiers, backup group and
 * transport configuration. Enum fields cross between the API and facade enum families by member
 * name.
 */
using System;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Facade.Jobs;
using ixleVan.API.Types.Job;

namespace ixleVan.API.Services.Mapping
{
    /// <summary>
    /// Converts a <see cref="BackupJobTemplateDTO"/> into a <see cref="BackupJobTemplate"/>
    /// </summary>
    public class BackupJobTemplateDTOMapper : JobTemplateDTOMapper
    {
        /// <summary>
        /// Converts a <see cref="BackupJobTemplate"/> back into a <see cref="BackupJobTemplateDTO"/>
        /// </summary>
        public override T ToDTO<T>(object descriptor)
        {
            BackupJobTemplate desc = descriptor as BackupJobTemplate;

            if (desc == null)
                throw new ArgumentException("Can only operate on BackupJobTemplate and return BackupJobTemplateDTO.");

            // desc.Id must hold a Guid string, or the Guid constructor throws FormatException.
            // MapToDTO fills the common template fields on the new DTO and returns that same
            // object, which is why the cast is needed.
            BackupJobTemplateDTO foreignDTO = (BackupJobTemplateDTO)MapToDTO(desc, new BackupJobTemplateDTO(new Guid(desc.Id)));

            // Each API repository converts itself, and ConvertAll builds a new list of facade
            // repository DTOs of the same length.
            foreignDTO.IncludedRepositories = desc.TargetRepositories.ConvertAll(repo => repo.ToDTO<Zalvitec.ixleVan.Facade.DTO.RepositoryDTO>());
            foreignDTO.ExcludedVms = desc.ExcludedVMs;
            foreignDTO.IncludedDisks = desc.IncludedDisks;
            // Converted by member name: the API value is rendered with ToString and parsed as
            // BackupFlagTypes. Any name missing from BackupFlagTypes makes Enum.Parse throw
            // ArgumentException.
            foreignDTO.Flags = (BackupFlagTypes)Enum.Parse(typeof(BackupFlagTypes), desc.Flags.ToString());
            foreignDTO.RetentionPolicySavePoints = desc.RetentionPolicySavePoints;
            foreignDTO.SpaceSavingCountThreshold = desc.SpaceSavingCountThreshhold;
            foreignDTO.SpaceSavingPercentSizeThreshold = desc.SpaceSavingPercentSizeThreshhold;
            foreignDTO.SpaceSavingTechnologyTypes = (SpaceSavingTechnologyTypes)Enum.Parse(typeof(SpaceSavingTechnologyTypes), desc.SpaceSavingTechnologyType.ToString());
            foreignDTO.InventorySourceName = desc.InventorySourceName;
            foreignDTO.InventorySourceId = desc.InventorySourceId;
            foreignDTO.InventoryNodeVirtualizationObjectId = desc.InventoryNodeVirtualizationObjectId;
            foreignDTO.InventoryNodeName = desc.InventoryNodeName;

            foreignDTO.BackupGroupId = desc.BackupGroupID;

            foreignDTO.TransportConfiguration = TransportConfigurationDTOMapper.ToDTO(desc.TransportConfiguration);

            // Yields null when T is neither BackupJobTemplateDTO nor one of its base types.
            return (foreignDTO as T);
        }

        /// <summary>
        /// Converts from <param name="dto"/> to <typeparamref name="T"/>
        /// </summary>
        /// <param name="dto">The passed in DTO</param>
        /// <param name="thin">Return the full object or not</param>
        /// <typeparam name="T">The type of <see cref="ixleVan.API.Types.Job.JobTemplate"/> to return</typeparam>
        /// <returns>An instance of the passed in generic</returns>
        /// <exception cref="ArgumentException">If the dto is not of type <see cref="BackupJobTemplateDTO"/> and 
        /// the return type is not of type <see cref="BackupJobTemplate"/></exception>
        public override T FromDTO<T>(DTOBase dto, bool thin)
        {
            // The base creates a BackupJobTemplate and copies the common fields. It throws
            // ArgumentException if dto is not a JobTemplateDTO at all; the check below then
            // rejects template DTOs of other kinds.
            BackupJobTemplate desc = (base.FromDTO<BackupJobTemplate>(dto, thin));
            BackupJobTemplateDTO foreignDTO = dto as BackupJobTemplateDTO;

            if (desc == null || foreignDTO == null)
                throw new ArgumentException("Can only operate on BackupJobTemplateDTO and return BackupJobTemplate.");

            try
            {
                // Each repository DTO is dispatched on its runtime type to the CIFS, SFTP or NVSD
                // mapper. A DTO of any other type adds nothing and is skipped without error.
                foreach (var oldrepo in foreignDTO.IncludedRepositories)
                {
                    if (oldrepo is Zalvitec.ixleVan.Facade.Repositories.CIFSRepositoryDTO)
                        desc.TargetRepositories.Add((ixleVan.API.Types.Storage.Repository)DescriptorMapper.FromDTO<ixleVan.API.Types.Storage.CifsRepository>(oldrepo, thin));

                    if (oldrepo is Zalvitec.ixleVan.Facade.Repositories.SFTPRepositoryDTO)
                        desc.TargetRepositories.Add((ixleVan.API.Types.Storage.Repository)DescriptorMapper.FromDTO<ixleVan.API.Types.Storage.SftpRepository>(oldrepo, thin));

                    if (oldrepo is Zalvitec.ixleVan.Facade.Repositories.NVSDRepositoryDTO)
                        desc.TargetRepositories.Add((ixleVan.API.Types.Storage.Repository)DescriptorMapper.FromDTO<ixleVan.API.Types.Storage.NvsdRepository>(oldrepo, thin));
                }
            }
            catch (Exception e)
            {
                // Any failure, including a null IncludedRepositories list, is rethrown as a plain
                // Exception with the original kept as InnerException.
                throw new Exception("Unable to add to TargetRepositories list", e);
            }
              
            desc.ExcludedVMs = foreignDTO.ExcludedVms;
            desc.IncludedDisks = foreignDTO.IncludedDisks;
            // Parsed by name as the facade enum, then cast to BackupFlags, which keeps the parsed
            // value's underlying number.
            desc.Flags = (BackupFlags)Enum.Parse(typeof(BackupFlagTypes), foreignDTO.Flags.ToString());
            desc.RetentionPolicySavePoints = foreignDTO.RetentionPolicySavePoints;
            desc.SpaceSavingCountThreshhold = foreignDTO.SpaceSavingCountThreshold;
            desc.SpaceSavingPercentSizeThreshhold = foreignDTO.SpaceSavingPercentSizeThreshold;
            desc.SpaceSavingTechnologyType = (ixleVan.API.Types.Common.SpaceSavingTechnologyType)Enum.Parse(typeof(SpaceSavingTechnologyTypes), foreignDTO.SpaceSavingTechnologyTypes.ToString());
            desc.InventorySourceName = foreignDTO.InventorySourceName;
            desc.InventorySourceId = foreignDTO.InventorySourceId;
            desc.InventoryNodeVirtualizationObjectId = foreignDTO.InventoryNodeVirtualizationObjectId;
            desc.InventoryNodeName = foreignDTO.InventoryNodeName;

            desc.BackupGroupID = foreignDTO.BackupGroupId;

            desc.TransportConfiguration = TransportConfigurationDTOMapper.FromDTO(foreignDTO.TransportConfiguration);
          
            // Null when T cannot hold a BackupJobTemplate, since the instance was created as
            // BackupJobTemplate regardless of T.
            return (desc as T);
        }
    }
}
