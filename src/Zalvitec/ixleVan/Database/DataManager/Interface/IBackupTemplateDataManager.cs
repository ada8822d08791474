/*
 * Saves backup job templates and loads them by template version id, by the current version of a
 * template id, as every version of one template, as all current templates, or as the last-run
 * version. A translation step assembles a template from its separate record parts.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Database.DataFacade;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.DTO;
using RepositoryDTO = Zalvitec.ixleVan.Facade.DTO.RepositoryDTO;

namespace Zalvitec.ixleVan.Database.DataManager.Interface
{
    public interface IBackupTemplateDataManager
    {
        void Save(BackupJobTemplateDTO bizDTO);
        void SaveOnlyForceFullOnNextRun(BackupJobTemplateDTO bizDTO);

        BackupJobTemplateDTO GetBackupJobTemplateByTemplateVersionId(Guid templateVersionId);
        BackupJobTemplateDTO GetCurrentBackupJobTemplateByTemplateId(Guid templateId);

        List<BackupJobTemplateDTO> GetAllBackupTemplatesByTemplateId(Guid templateId);
        /// <summary>
        /// includeDeleted is the only argument, so the same call serves listings with and without
        /// deleted templates.
        /// </summary>
        List<BackupJobTemplateDTO> GetAllCurrentBackupTemplates(bool includeDeleted);

        BackupJobTemplateDTO GetLastRunBackupTemplateVersion(Guid templateId);

        /// <summary>
        /// Fills the caller-supplied toBizBackupJobTemplateDTO in place. The repository argument is
        /// already the Facade.DTO RepositoryDTO named by the alias above, unlike the db-side
        /// arguments around it.
        /// </summary>
        void TranslateFromDbToBiz(TemplateDTO fromDbTemplateDTO, TemplateVersionDTO fromDbTemplateVersionDTO, List<NotificationDTO> fromDbNotificationDTOs, RecurrenceDTO fromDbRecurrenceDTO, BackupTemplateDTO fromDbBackupTemplateDTO, List<BackupTemplateTaskDTO> fromDbBackupTemplateTaskDTOs, RepositoryDTO fromBizRepositoryDTO, List<VmIncludedDiskDTO> fromDbVmIncludedDiskDTOs, List<VmExclusionDTO> fromDbVmExclusionDTOs, BackupJobTemplateDTO toBizBackupJobTemplateDTO);
    }
}
