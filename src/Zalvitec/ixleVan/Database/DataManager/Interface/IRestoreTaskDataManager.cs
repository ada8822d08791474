/*
 * Saves restore job tasks and reads them by task id, by job id, or by job id plus status. It also
 * translates between the task records and RestoreJobTaskBaseDTO in both directions.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Database.DataFacade;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Database.DataManager.Interface
{
    public interface IRestoreTaskDataManager
    {
        void Save(RestoreJobTaskBaseDTO bizDTO, bool useTransactions);

        RestoreJobTaskBaseDTO GetTaskById(Guid key);

        List<RestoreJobTaskBaseDTO> GetTasksByJobId(Guid jobId);

        List<JobTaskDTO> GetTasksByJobIdAndTaskStatus(Guid jobId, TaskStatusTypes taskStatusType);

        /// <summary>
        /// The batch translation returns the base JobTaskDTO type and takes the restore-specific
        /// records as a Guid-keyed dictionary.
        /// </summary>
        List<JobTaskDTO> TranslateFromDbToBiz(Guid jobId, List<TaskDTO> fromDbTaskDTOs, Dictionary<Guid, RestoreTaskDTO> fromDbRestoreTaskDTOs);

        /// <summary>
        /// Fills the caller-supplied toBizJobTaskDTO in place.
        /// </summary>
        void TranslateFromDbToBiz(TaskDTO fromDbTaskDTO, RestoreTaskDTO fromDbRestoreTaskDTO, RestoreJobTaskBaseDTO toBizJobTaskDTO);

        /// <summary>
        /// C# requires both out records to be assigned before a normal return.
        /// </summary>
        void TranslateFromBizToDb(RestoreJobTaskBaseDTO fromBizJobTaskDTO, out TaskDTO toDbTaskDTO, out RestoreTaskDTO toDbRestoreTaskDTO);
    }
}
