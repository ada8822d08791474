/*
 * Routes job task reads and writes to three injected managers, one each for backup, restore and
 * replication tasks. The manager is chosen by the task's TaskType, by the requested JobTypes value
 * or by a numeric task type id. Aggregate queries call all three managers and join their results
 * into one JobTaskDTO list in restore, backup, replication order. The errored-task count and the
 * aborted-task lookup each open a TaskSqlDAO per call, and the aborted lookup then loads each full
 * task through the matching manager.
 */
using System;
using System.Collections.Generic;

using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataAccess;
using Zalvitec.ixleVan.Database.DataAccess.Custom;
using Zalvitec.ixleVan.Database.DataFacade;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Repositories;

using gdd = Zalvitec.ixleVan.Database.DataFacade;
using gbd = Zalvitec.ixleVan.Facade;
using Zalvitec.ixleVan.Database.DataFacade.Custom;
using Zalvitec.ixleVan.Facade.Jobs;

namespace Zalvitec.ixleVan.Database.DataManager.DataManagers
{
    internal class TaskDataManager : DataManager, ITaskDataManager
    {
        #region Fields (3) 

        /// <summary>
        /// Each manager serves one task kind; all three are readonly and are assigned once in the
        /// constructor.
        /// </summary>
        private readonly IBackupTaskDataManager _backupTaskData;
        private readonly IRestoreTaskDataManager _restoreTaskData;
        private readonly IReplicationTaskDataManager _replicationTaskData;

        #endregion Fields 

        #region Constructors (1) 

        public TaskDataManager(SqlDatabase ixleVanMainDatabase, IBackupTaskDataManager backupTaskData, IRestoreTaskDataManager restoreTaskData, IReplicationTaskDataManager replicationTaskData)
            : base(ixleVanMainDatabase)
        {
            _backupTaskData = backupTaskData;
            _restoreTaskData = restoreTaskData;
            _replicationTaskData = replicationTaskData;
        }

        #endregion Constructors 

        #region Methods (15) 


        public void Save(List<gbd.Jobs.JobTaskDTO> bizJobTaskDTOs)
        {
            // A null list is ignored. Entries go one at a time, in list order, through the
            // single-item overload, so an exception stops the loop after earlier entries have
            // already been passed on.
            if (bizJobTaskDTOs != null)
                foreach (gbd.Jobs.JobTaskDTO bizJobTaskDTO in bizJobTaskDTOs)
                    Save(bizJobTaskDTO);
        }

        public void Save(gbd.Jobs.JobTaskDTO bizJobTaskDto)
        {
            // Each cast must match the object's runtime type or an InvalidCastException is thrown.
            // A TaskType outside these three cases matches no case, so nothing is saved and no
            // error is raised.
            switch (bizJobTaskDto.TaskType)
            {
                case TaskTypes.Backup:
                    _backupTaskData.Save((gbd.Jobs.BackupJobTaskDTO)bizJobTaskDto, false);
                    break;
                case TaskTypes.Restore:
                    _restoreTaskData.Save((gbd.Jobs.RestoreJobTaskBaseDTO)bizJobTaskDto, false);
                    break;
                case TaskTypes.Replication:
                    _replicationTaskData.Save((gbd.Jobs.ReplicationJobTaskDTO)bizJobTaskDto, false);
                    break;
            }

        }

        public List<gbd.Jobs.BackupJobTaskDTO> GetBackupTasksByJobId(Guid jobId)
        {
            return _backupTaskData.GetTasksByJobId(jobId);
        }

        /// <summary>
        /// Private helper that supplies the backup part of GetTasksByJobIdAndTaskStatusSparse
        /// below.
        /// </summary>
        private List<gbd.Jobs.BackupJobTaskDTO> GetBackupTasksByJobIdAndTaskStatusSparse(Guid jobId, TaskStatusTypes taskStatusType)
        {
            return _backupTaskData.GetTasksByJobIdAndTaskStatusSparse(jobId, taskStatusType);
        }

        public List<gbd.Jobs.JobTaskDTO> GetBackupTasksByJobIdAndTaskStatus(Guid jobId, TaskStatusTypes taskStatusTypes)
        {
            return _backupTaskData.GetTasksByJobIdAndTaskStatus(jobId, taskStatusTypes);
        }

        public List<gbd.Jobs.RestoreJobTaskBaseDTO> GetRestoreTasksByJobId(Guid jobId)
        {
            return _restoreTaskData.GetTasksByJobId(jobId);
        }

        public List<gbd.Jobs.JobTaskDTO> GetRestoreTasksByJobIdAndTaskStatus(Guid jobId, TaskStatusTypes taskStatusTypes)
        {
            return _restoreTaskData.GetTasksByJobIdAndTaskStatus(jobId, taskStatusTypes);
        }

        public List<gbd.Jobs.JobTaskDTO> GetTasksByJobId(Guid jobId)
        {
            List<gbd.Jobs.RestoreJobTaskBaseDTO> restores = GetRestoreTasksByJobId(jobId);
            List<gbd.Jobs.BackupJobTaskDTO> backups = GetBackupTasksByJobId(jobId);
            List<gbd.Jobs.ReplicationJobTaskDTO> replications = GetReplicationTasksByJobId(jobId);

            List<gbd.Jobs.JobTaskDTO> jobTaskDTOs = new List<gbd.Jobs.JobTaskDTO>();
            // ConvertAll with an identity lambda copies each typed list into a list of the base
            // type. Entries are appended restores first, then backups, then replications, so a job
            // with 2 restores and 1 backup gives [r1, r2, b1].
            jobTaskDTOs.AddRange(restores.ConvertAll(x => x));
            jobTaskDTOs.AddRange(backups.ConvertAll(x => x));
            jobTaskDTOs.AddRange(replications.ConvertAll(x => x));

            return jobTaskDTOs;
        }

        public List<gbd.Jobs.JobTaskDTO> GetTasksByJobIdAndTaskStatusSparse(Guid jobId, TaskStatusTypes taskStatusType)
        {
            // Only the backup source uses a sparse query. Restores and replications come from the
            // same full status queries used by GetTasksByJobIdAndTaskStatus, so the joined list
            // mixes sparse and full objects.
            List<gbd.Jobs.JobTaskDTO> restores = GetRestoreTasksByJobIdAndTaskStatus(jobId, taskStatusType);
            List<gbd.Jobs.BackupJobTaskDTO> backups = GetBackupTasksByJobIdAndTaskStatusSparse(jobId, taskStatusType);
            List<gbd.Jobs.JobTaskDTO> replications = GetReplicationByJobIdAndTaskStatus(jobId, taskStatusType);

            List<gbd.Jobs.JobTaskDTO> jobTaskDTOs = new List<gbd.Jobs.JobTaskDTO>();
            jobTaskDTOs.AddRange(restores);
            jobTaskDTOs.AddRange(backups.ConvertAll(x => x));
            jobTaskDTOs.AddRange(replications);

            return jobTaskDTOs;
        }

        public List<JobTaskDTO> GetTasksByJobIdAndTaskStatus(Guid jobId, JobTypes jobType, TaskStatusTypes taskStatusType)
        {
            // Unlike the aggregates, this returns a single kind of task. A JobTypes value other
            // than Backup, Replication or Restore throws ArgumentOutOfRangeException naming
            // jobType.
            switch (jobType)
            {
                case JobTypes.Backup:
                    return GetBackupTasksByJobIdAndTaskStatus(jobId, taskStatusType);
                case JobTypes.Replication:
                    return GetReplicationByJobIdAndTaskStatus(jobId, taskStatusType);
                case JobTypes.Restore:
                    return GetRestoreTasksByJobIdAndTaskStatus(jobId, taskStatusType);
                default:
                    throw new ArgumentOutOfRangeException("jobType");
            }
        }

        public int GetErroredTasksCount(DateTime time)
        {
            using (TaskSqlDAO tasks = new TaskSqlDAO())
            {
                // The DAO's count is returned as is, and the using block disposes the DAO before
                // the caller receives the value.
                return tasks.SelectByStartTimeAndErrored(time);
            }
        }

        public List<gbd.Jobs.JobTaskDTO> GetReplicationByJobIdAndTaskStatus(Guid jobId, TaskStatusTypes taskStatusTypes)
        {
            return _replicationTaskData.GetTasksByJobIdAndTaskStatus(jobId, taskStatusTypes);

        }

        public ReplicationJobTaskDTO GetReplicationLastGoodTaskDataByTemplateId(Guid templateId)
        {
            return _replicationTaskData.GetLastGoodTaskDataByTemplateId(templateId);
        }

        public List<ReplicationJobTaskDTO> GetReplicationTasksByJobId(Guid jobId)
        {
            return _replicationTaskData.GetTasksByJobId(jobId);
        }

        public List<JobTaskDTO> GetAbortedTaskIdsSince(DateTime dateTime)
        {
            var result = new List<JobTaskDTO>();
            using (TaskSqlDAO tasks = new TaskSqlDAO())
            {
                var queriedTasks = tasks.SelectAbortedTasksSince(dateTime);

                // The row count is logged before any per-task lookup, so it records how many rows
                // the query found even if a later lookup throws.
                Zalvitec.Logging.Logger.Get().WriteDebug("AbortedTaskNotifier::Check-> TaskDataManager queriedTasks.Count = {0} Datetime passed in: {1}",
                    queriedTasks.Count, dateTime);
                foreach (TaskDTO queriedTask in queriedTasks)
                {
                    // TaskTypeId 0, 1 and 2 select the backup, restore and replication managers.
                    // Any other value is skipped, so the result can be shorter than queriedTasks.
                    // Results keep the query's order.
                    switch (queriedTask.TaskTypeId)
                    {
                        case 0:
                            result.Add(_backupTaskData.GetTaskById(queriedTask.TaskId));
                            break;
                        case 1:
                            result.Add(_restoreTaskData.GetTaskById(queriedTask.TaskId));
                            break;
                        case 2:
                            result.Add(_replicationTaskData.GetTaskById(queriedTask.TaskId));
                            break;
                    }
                }
            }
            return result;
        }
        #endregion Methods 
    }

}
