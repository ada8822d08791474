/*
 * Covers backup, restore and replication templates through one set of calls. It declares per-kind
 * saves, lookups by template id or version id, listings of all versions or all current templates,
 * and a search. It also maps a template version id to the current version id.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Database.DataFacade;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using JobSearchTemplateDTO = Zalvitec.ixleVan.Facade.DTO.JobSearchTemplateDTO;

namespace Zalvitec.ixleVan.Database.DataManager.Interface
{
    public interface ITemplateDataManager
    {
        /// <summary>
        /// The three Save overloads are chosen at compile time by the static type of the argument.
        /// </summary>
        void Save(BackupJobTemplateDTO bizDto);
        void SaveOnlyForceFullOnNextRun(BackupJobTemplateDTO bizDTO);

        void Save(RestoreJobTemplateBaseDTO bizDto);

        void Save(ReplicationJobTemplateDTO bizDto);

        BackupJobTemplateDTO GetCurrentBackupJobTemplate(Guid key);

        RestoreJobTemplateBaseDTO GetCurrentRestoreJobTemplate(Guid key);

        ReplicationJobTemplateDTO GetCurrentReplicationJobTemplate(Guid key);

        BackupJobTemplateDTO GetBackupJobTemplateByVersionID(Guid versionID);

        ReplicationJobTemplateDTO GetReplicationJobTemplateByVersionID(Guid versionID);

        List<BackupJobTemplateDTO> GetAllBackupTemplatesForId(Guid key);

        List<RestoreJobTemplateBaseDTO> GetAllRestoreTemplatesForId(Guid key);

        List<ReplicationJobTemplateDTO> GetAllReplicationTemplatesForId(Guid key);

        List<BackupJobTemplateDTO> GetAllCurrentBackupTemplates(bool includeDeleted);

        List<RestoreJobTemplateBaseDTO> GetAllCurrentRestoreTemplates(bool includeDeleted);

        List<ReplicationJobTemplateDTO> GetAllCurrentReplicationTemplates(bool includeDeleted);

		/// <summary>
		/// Takes the Facade.DTO JobSearchTemplateDTO named by the alias above and returns the
		/// common JobTemplateDTO type.
		/// </summary>
		List<JobTemplateDTO> Search(JobSearchTemplateDTO bizJobSearchTemplateDTO);
        /// <summary>
        /// This version lookup also takes a JobTypes value and returns the common JobTemplateDTO
        /// type, not a per-kind type.
        /// </summary>
        JobTemplateDTO GetHistoricTemplateByTemplateVersionId(Guid key, JobTypes jobType);
        BackupJobTemplateDTO GetLastRunBackupTemplateVersion(Guid templateId);
        /// <summary>
        /// Takes a template version id and returns a bare Guid, not a DTO.
        /// </summary>
        Guid GetCurrentTemplateVersionId(Guid templateVersionId);
    }
}
