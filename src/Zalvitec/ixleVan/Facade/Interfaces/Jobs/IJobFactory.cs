/*
 * Builds and loads job objects. It turns template DTOs into backup, restore and replication
 * template entities, applies DTO changes to existing entities, and loads the current templates. It
 * then creates jobs from template DTOs and tasks from a job DTO plus the source machine, save
 * point or VM name. Each job kind has its own create, update and load members. Physical backup
 * gets a separate task builder that takes an IInventoryNode instead of VM DTOs.
 */
using System;
using System.Collections.Generic;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.Facade.Interfaces.Jobs;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
using Zalvitec.ixleVan.Facade.Interfaces.Scheduling;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Scheduling;
using StringDictionary=System.Collections.Specialized.StringDictionary;

namespace Zalvitec.ixleVan.Facade.Interfaces.Jobs
{
    public interface IJobFactory
    {
        // Job Templates
        IJobTemplateBE CreateJobTemplate(JobTemplateDTO dto);
        IBackupJobTemplateBE CreateBackupJobTemplate(BackupJobTemplateDTO dto);
        IRestoreJobTemplateBE CreateRestoreJobTemplate(RestoreJobTemplateBaseDTO dto);
        IReplicationJobTemplateBE CreateReplicationJobTemplate(ReplicationJobTemplateDTO dto);

        /// <summary>
        /// Each update applies a DTO to an existing entity of the matching type and returns a bool.
        /// </summary>
        bool UpdateBackupJobTemplate(BackupJobTemplateDTO dto, IBackupJobTemplateBE entity);
        bool UpdateRestoreJobTemplate(RestoreJobTemplateBaseDTO dto, IRestoreJobTemplateBE entity);
        bool UpdateReplicationJobTemplate(ReplicationJobTemplateDTO dto, IReplicationJobTemplateBE entity);

        List<IBackupJobTemplateBE> LoadAllCurrentBackupTemplates();
        List<IRestoreJobTemplateBE> LoadAllCurrentRestoreTemplates();
        List<IReplicationJobTemplateBE> LoadAllCurrentReplicationTemplates();

        /// <summary>
        /// Lookup by version id exists only for backup and replication templates.
        /// </summary>
        IBackupJobTemplateBE LoadCurrentBackupJobTemplateByVersionID(Guid versionID);
        IReplicationJobTemplateBE LoadCurrentReplicationJobTemplateByVersionID(Guid versionID);

        // Job Factory
        IBackupJobBE CreateBackupJob(BackupJobTemplateDTO dto);

        /// <summary>
        /// Needs the source VM DTO and its inventory node DTO, the target repository id, the owning
        /// job DTO and the license validation mode. The vms list is passed alongside the single
        /// sourceVM.
        /// </summary>
        IBackupJobTaskBE CreateBackupJobTask(string jobName, VirtualMachineNodeDTO sourceVM, InventoryNodeDTO inventoryNodeDto, Guid targetRepositoryID, BackupJobDTO backupJobDTO, LicenseValidationType licenseValidationType, List<VirtualMachineNodeDTO> vms);

        IPhysicalBackupJobTaskBE CreatePhysicalBackupJobTask(string jobName, IInventoryNode inventoryNode, Guid targetRepositoryID, BackupJobDTO backupJobDTO, LicenseValidationType licenseValidationType);

        /// <summary>
        /// A restore task is tied to a save point rather than a source machine. It comes back as
        /// the generic task over RestoreJobTaskBaseDTO, the same base that
        /// IPhysicalRestoreJobTaskBE uses.
        /// </summary>
        IJobTaskBE<RestoreJobTaskBaseDTO> CreateRestoreJobTask(string jobName, RestoreSavePointBaseDTO targetSavePoint, RestoreJobBaseDTO restoreJobDTO);

        IRestoreJobBE CreateRestoreJob(RestoreJobTemplateBaseDTO dto, RestoreRecurrenceTypes recType);

        IReplicationJobBE CreateReplicationJob(ReplicationJobTemplateDTO dto);
        
        /// <summary>
        /// One overload takes the live source VM entity and a license validation mode. The next
        /// takes only the VM's name.
        /// </summary>
        IReplicationJobTaskBE CreateReplicationJobTask(ReplicationJobDTO replicationJobDTO, string jobName, IVirtualMachineNodeBE sourceVM, LicenseValidationType licenseValidationType);

        IReplicationJobTaskBE CreateReplicationJobTask(ReplicationJobDTO replicationJobDTO, string jobName, string sourceVmName);

        IBackupJobTemplateBE GetBackupJobTemplateByVersionID(Guid versionID);
    }
}
