/*
 * Saves replication job tasks and reads them by task id, by job id, by job id plus status, or as
 * the last good task of a template.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Database.DataManager.Interface
{
    /// <summary>
    /// Without an access modifier this interface is internal, usable only inside its own assembly.
    /// </summary>
    interface IReplicationTaskDataManager
    {
        void Save(ReplicationJobTaskDTO bizDTO, bool useTransactions);

        ReplicationJobTaskDTO GetTaskById(Guid key);

        ReplicationJobTaskDTO GetLastGoodTaskDataByTemplateId(Guid templateID);

        List<ReplicationJobTaskDTO> GetTasksByJobId(Guid jobId);

		List<JobTaskDTO> GetTasksByJobIdAndTaskStatus(Guid jobId, TaskStatusTypes taskStatusTypes);
    }
}
