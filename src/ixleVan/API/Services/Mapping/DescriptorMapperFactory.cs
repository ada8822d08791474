/*
 * Picks the mapper that converts a value between its API-side type and its facade DTO type, based
 * only on the operand's runtime type. Each supported pair is tested with is in a chain of
 * independent if statements, so a DTO and its API counterpart yield the same kind of mapper. No
 * check uses else, so every test runs and the last match decides the result. A new mapper is
 * created on each call, and null comes back for a null operand or an unknown type.
 */
using Sv=Zalvitec.ixleVan.Facade;

namespace ixleVan.API.Services.Mapping
{
    public static class DescriptorDTOMapperFactory
    {

        /// <summary>
        /// Takes object because DescriptorMapper passes both descriptors and DTOBase values through
        /// this one method.
        /// </summary>
        public static IDescriptorDTOMapper Create(object operand)
        {

            // Stays null unless a check below matches; DescriptorMapper turns that null into a
            // null conversion result.
            IDescriptorDTOMapper mapper = null;
            
            // A null operand would fail every is test anyway; returning early just skips the
            // chain.
            if (operand == null)
                return null;

            #region Snapshot Entities


            // Each condition accepts either side of one pair, here the facade save-point DTO or
            // the API SavePoint; the direction is chosen by whether ToDTO or FromDTO is then
            // called on the mapper.
            if (operand is Sv.DTO.SavePointDTO ||
                operand is ixleVan.API.Types.Storage.SavePoint)
            {
                mapper = new SavePointDTOMapper();
            }



            // The CIFS, SFTP, FTP, NFS, NVSD and DDBoost repository pairs are matched by their
            // concrete classes, one mapper per kind.
            if (operand is Sv.Repositories.CIFSRepositoryDTO ||
                operand is ixleVan.API.Types.Storage.CifsRepository)
            {
                mapper = new CifsRepositoryDTOMapper();
            }
            if (operand is Sv.Repositories.SFTPRepositoryDTO ||
                operand is ixleVan.API.Types.Storage.SftpRepository)
            {
                mapper = new SftpRepositoryDTOMapper();
            }

            if (operand is Sv.Repositories.FTPRepositoryDTO ||
                operand is ixleVan.API.Types.Storage.FtpRepository)
            {
                mapper = new FtpRepositoryDTOMapper();
            }


            if (operand is Sv.Repositories.NFSRepositoryDTO ||
                operand is ixleVan.API.Types.Storage.NfsRepository)
            {
                mapper = new NfsRepositoryDTOMapper();
            }

            if (operand is Sv.Repositories.NVSDRepositoryDTO ||
                operand is ixleVan.API.Types.Storage.NvsdRepository)
            {
                mapper = new NvsdRepositoryDTOMapper();
            }


            if (operand is Sv.Repositories.DDBoostRepositoryDTO ||
                operand is ixleVan.API.Types.Storage.DdbRepository)
            {
                mapper = new DdbRepositoryDTOMapper();
            }

            // Manifest and legacy file pairs use API types from the RepositoryService namespace
            // rather than Types.Storage.
            if (operand is Sv.Repositories.ManifestFileDTO ||
                operand is ixleVan.API.Services.RepositoryService.ManifestFile)
            {
                mapper = new ManifestFileEntityDTOMapper();
            }

            if (operand is Sv.Repositories.LegacyFileDTO ||
                operand is ixleVan.API.Services.RepositoryService.LegacyFile)
            {
                mapper = new LegacyFileEntityDTOMapper();
            }

            if (operand is Sv.DTO.SnapshotDTO ||
                operand is ixleVan.API.Types.Inventory.Snapshot)
            {
                mapper = new SnapshotDTOMapper();
            }
            if (operand is Sv.DTO.NetworkDTO ||
                operand is ixleVan.API.Types.Common.Network)
            {
                mapper = new NetworkDTOMapper();
            }
            if (operand is ixleVan.API.Types.Common.Datastore ||
                operand is Sv.DTO.DatastoreDTO)
            {
                mapper = new DataStoreDTOMapper();
            }
            // Order matters where types are related. HostEntity derives from Entity, so a
            // HostEntity passes this test and first gets an EntityDTOMapper, which the HostEntity
            // check further down replaces with a HostEntityDTOMapper. Moving this check below that
            // one would map hosts as plain entities.
            if (operand is Sv.DTO.InventoryNodeDTO ||
                operand is ixleVan.API.Types.Inventory.Entity)
            {
                mapper = new EntityDTOMapper();
            }
            if (operand is Sv.Jobs.BackupGroupDTO ||
                operand is ixleVan.API.Types.Inventory.BackupGroupEntity)
            {
                mapper = new BackupGroupEntityDTOMapper();
            }
            if (operand is Sv.Jobs.BackupGroupMemberDTO ||
                operand is ixleVan.API.Types.Inventory.BackupGroupMemberEntity)
            {
                mapper = new BackupGroupMemberDTOMapper();
            }
            if (operand is Sv.DTO.HostSystemNodeDTO ||
                operand is ixleVan.API.Types.Inventory.HostEntity)
            {
                // Because this comes after the Entity check, it wins for HostEntity values.
                mapper = new HostEntityDTOMapper();
            }
            if (operand is Sv.DTO.VirtualMachineNodeDTO ||
                operand is ixleVan.API.Types.Inventory.VMEntity)
            {
                mapper = new VMEntityDTOMapper();
            }
            if (operand is Sv.DTO.PhysicalMachineInventoryNodeDTO ||
               operand is ixleVan.API.Types.Inventory.PhysicalMachineEntity)
            {
                mapper = new PhysicalMachineInventoryNodeDTOMapper();
            }

            #endregion

            #region Jobs

            // Job pairs: task status, then backup, restore and replication jobs with their
            // templates and per-VM tasks, each with its own mapper.
            if (operand is Sv.Jobs.JobTaskStatusDTO ||
                operand is ixleVan.API.Services.JobService.TaskStatus)
            {
                mapper = new TaskStatusDTOMapper();
            }

            if (operand is Sv.Jobs.BackupJobDTO ||
                operand is ixleVan.API.Services.JobService.Backup.BackupJob)
            {
                mapper = new BackupJobDTOMapper();
            }

            if (operand is Sv.Jobs.BackupJobTemplateDTO ||
                operand is ixleVan.API.Types.Job.BackupJobTemplate)
            {
                mapper = new BackupJobTemplateDTOMapper();
            }

            if (operand is Sv.Jobs.BackupJobTaskDTO ||
                operand is ixleVan.API.Services.JobService.Backup.VMBackupTask)
            {
                mapper = new VMBackupTaskDTOMapper();
            }

            if (operand is Sv.Jobs.RestoreJobDTO ||
                operand is ixleVan.API.Services.JobService.Restore.RestoreJob)
            {
                mapper = new RestoreJobDTOMapper();
            }

            if (operand is Sv.Jobs.RestoreJobTemplateDTO ||
                operand is ixleVan.API.Types.Job.RestoreJobTemplate)
            {
                mapper = new RestoreJobTemplateDTOMapper();
            }

            if (operand is Sv.Jobs.RestoreJobTaskDTO ||
                operand is ixleVan.API.Services.JobService.Restore.VMRestoreTask)
            {
                mapper = new VMRestoreTaskDTOMapper();
            }

            if (operand is Sv.Jobs.ReplicationJobDTO ||
                operand is ixleVan.API.Services.JobService.Replication.ReplicationJob)
            {
                mapper = new ReplicationJobDTOMapper();
            }

            if (operand is Sv.Jobs.ReplicationJobTemplateDTO ||
                operand is ixleVan.API.Types.Job.ReplicationJobTemplate)
            {
                mapper = new ReplicationJobTemplateDTOMapper();
            }

            if (operand is Sv.Jobs.ReplicationJobTaskDTO ||
                operand is ixleVan.API.Services.JobService.Replication.VMReplicationTask)
            {
                mapper = new VMReplicationTaskDTOMapper();
            }

            // Schedule pairs the API type with the scheduling RecurrenceDTO; the order of the two
            // is tests inside a condition makes no difference.
            if (operand is ixleVan.API.Types.Job.Schedule ||
                operand is Sv.Scheduling.RecurrenceDTO)
            {
                mapper = new ScheduleDTOMapper();
            }

            #endregion


            #region Common

            // Each configuration option section maps one API ConfigOptions class to its facade
            // DTO.
            if (operand is ixleVan.API.Services.Common.ConfigOptionsAddressBook ||
                operand is Sv.DTO.ConfigOptionsAddressBookDTO)
            {
                mapper = new ConfigOptionsAddressBookDTOMapper();
            }

            if (operand is ixleVan.API.Services.Common.ConfigOptionsDatabase ||
                operand is Sv.DTO.ConfigOptionsDatabaseDTO)
            {
                mapper = new ConfigOptionsDatabaseDTOMapper();
            }

            if (operand is ixleVan.API.Services.Common.ConfigOptionsEmail ||
                operand is Sv.DTO.ConfigOptionsEmailDTO)
            {
                mapper = new ConfigOptionsEmailDTOMapper();
            }

            if (operand is ixleVan.API.Services.Common.ConfigOptionsGeneral ||
                operand is Sv.DTO.ConfigOptionsGeneralDTO)
            {
                mapper = new ConfigOptionsGeneralDTOMapper();
            }

            if (operand is ixleVan.API.Services.Common.ConfigOptionsLicense ||
                operand is Sv.DTO.ConfigOptionsLicenseDTO)
            {
                mapper = new ConfigOptionsLicenseDTOMapper();
            }

            if (operand is ixleVan.API.Services.Common.ConfigOptionsResources ||
                operand is Sv.DTO.ConfigOptionsResourcesDTO)
            {
                mapper = new ConfigOptionsResourcesDTOMapper();
            }

            if (operand is ixleVan.API.Services.Common.ConfigOptionsTimeout ||
                operand is Sv.DTO.ConfigOptionsTimeoutDTO)
            {
                mapper = new ConfigOptionsTimeoutDTOMapper();
            }
            if (operand is ixleVan.API.Services.Common.ConfigOptionsCatalog ||
                operand is Sv.DTO.ConfigOptionsCatalogDTO)
            {
                mapper = new ConfigOptionsCatalogDTOMapper();
            }
            if (operand is ixleVan.API.Services.Common.ConfigOptionsLinuxFLR ||
                operand is Sv.DTO.ConfigOptionsLinuxFLRDTO)
            {
                mapper = new ConfigOptionsLinuxFLRDTOMapper();
            }


            #endregion

            #region VirtualApplianceService

            // The virtual appliance and its connection, deployment, config and deployment status
            // each have a dedicated mapper.
            if (operand is ixleVan.API.Services.VirtualApplianceService.VirtualAppliance ||
                operand is Sv.DTO.VirtualApplianceDTO)
            {
                mapper = new VirtualApplianceDTOMapper();
            }
            if (operand is ixleVan.API.Services.VirtualApplianceService.VirtualApplianceConnection ||
                operand is Sv.DTO.VirtualApplianceConnectionDTO)
            {
                mapper = new VirtualApplianceConnectionDTOMapper();
            }
            if (operand is ixleVan.API.Services.VirtualApplianceService.VirtualApplianceDeployment ||
                operand is Sv.DTO.VADeploymentDTO)
            {
                mapper = new VirtualApplianceDeploymentDTOMapper();
            }
            if (operand is ixleVan.API.Services.VirtualApplianceService.VirtualApplianceConfig ||
                operand is Sv.DTO.VirtualApplianceConfigDTO)
            {
                mapper = new VirtualApplianceConfigDTOMapper();
            }
            if (operand is ixleVan.API.Services.VirtualApplianceService.VirtualApplianceDeploymentStatus ||
                operand is Sv.DTO.DeploymentStatusDTO)
            {
                mapper = new VirtualApplianceDeploymentStatusDtoMapper();
            }
            // TransportType comes from the Job types namespace but is checked here; regions only
            // group code and don't affect matching.
            if (operand is ixleVan.API.Types.Job.TransportType ||
                operand is Sv.DTO.TransportTypeDTO)
            {
                mapper = new TransportTypeDTOMapper();
            }
            if (operand is ixleVan.API.Services.VirtualApplianceService.TemplateTransport ||
                operand is Sv.DTO.TemplateTransportDTO)
            {
                mapper = new TemplateTransportDTOMapper();
            }

            #endregion 

            #region Catalog

            // The catalog pairs come last, so they would override an earlier match for any type
            // that also passed a previous test.
            if (operand is ixleVan.API.Services.CatalogService.Catalog ||
                operand is Sv.DTO.CatalogDTO)
            {
                mapper = new CatalogDTOMapper();
            }

            if (operand is ixleVan.API.Services.CatalogService.CatalogSearch ||
                operand is Sv.DTO.CatalogSearchDTO)
            {
                mapper = new CatalogSearchDTOMapper();
            }
            if (operand is ixleVan.API.Services.CatalogService.SearchCriteria ||
                operand is Sv.DTO.SearchCriteriaDTO)
            {
                mapper = new SearchCriteriaDTOMapper();
            }
            #endregion

            // Returns what the last matching check assigned, or null when nothing matched.
            return mapper;
            
        }

    }

}
