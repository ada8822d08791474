/*
 * Saves backup job tasks and reads them back by task id, by job id, or by job id plus status. It
 * also translates between the separate task records and BackupJobTaskDTO in both directions.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Database.DataFacade;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Database.DataManager.Interface
{
    public interface IBackupTaskDataManager
    {
        void Save(BackupJobTaskDTO bizDTO, bool useTransactions);

        BackupJobTaskDTO GetTaskById(Guid key);

        List<BackupJobTaskDTO> GetTasksByJobId(Guid jobId);

		List<JobTaskDTO> GetTasksByJobIdAndTaskStatus(Guid jobId, TaskStatusTypes taskStatusTypes);

        /// <summary>
        /// The batch translation returns the base JobTaskDTO type and takes the backup-specific
        /// records as a Guid-keyed dictionary.
        /// </summary>
        List<JobTaskDTO> TranslateFromDbToBiz(Guid jobId, List<TaskDTO> fromDbTaskDTOs, Dictionary<Guid, BackupTaskDTO> fromDbBackupTaskDTOs);
        
        /// <summary>
        /// Writes into the caller-supplied toBizJobTaskDTO in place rather than returning a new
        /// object.
        /// </summary>
        void TranslateFromDbToBiz(TaskDTO fromDbTaskDTO, BackupTaskDTO fromDbBackupTaskDTO, string fromDbRepositoryName, BackupJobTaskDTO toBizJobTaskDTO);

        /// <summary>
        /// C# requires every implementation to assign both out parameters before a normal return,
        /// so callers can read them unconditionally.
        /// </summary>
        void TranslateFromBizToDb(BackupJobTaskDTO fromBizJobTaskDTO, out TaskDTO toDbTaskDTO, out BackupTaskDTO toDbBackupTaskDTO);

        List<BackupJobTaskDTO> GetTasksByJobIdAndTaskStatusSparse(Guid jobId, TaskStatusTypes taskStatusType);
    }
}
