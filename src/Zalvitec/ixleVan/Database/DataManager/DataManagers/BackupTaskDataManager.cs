/*
 * Maps a backup task between the business BackupJobTaskDTO and two database records, a general
 * TaskDTO and a BackupTaskDTO, which share the same TaskId. It loads and saves them through
 * TaskSqlDAO and BackupTaskSqlDAO. Save converts the business object into both records and writes
 * them in an order that depends on whether the task is being deleted, optionally inside a
 * transaction. It then copies the saved records back into the same object. Readers load tasks one
 * at a time with separate lookups, through a single joined query, or in a sparse form holding only
 * general task fields. Repository and inventory source names are resolved through the two injected
 * data managers during translation.
 */
using System;
using System.Collections.Generic;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.Exceptions;
using Zalvitec.Common.Utilities;
using Zalvitec.ixleVan.Database.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.DataAccess;
using RepositoryDTO = Zalvitec.ixleVan.Facade.DTO.RepositoryDTO;

namespace Zalvitec.ixleVan.Database.DataManager.DataManagers
{
    internal class BackupTaskDataManager : DataManager, IBackupTaskDataManager
    {
        /// <summary>
        /// Used by GetTaskById to turn a task's RepositoryId into a repository, whose Name becomes
        /// DestinationRepositoryName.
        /// </summary>
        private readonly IRepositoryDataManager _repositoryData;
        /// <summary>
        /// Consulted on every full translation that has an inventory connection id; the returned
        /// connection's Host becomes InventorySourceName.
        /// </summary>
        private readonly IInventorySourceDataManager _inventoryData;

        public BackupTaskDataManager(SqlDatabase ixleVanMainDatabase, IRepositoryDataManager repositoryData,
                                     IInventorySourceDataManager inventoryData) :
            base(ixleVanMainDatabase)
        {
            _repositoryData = repositoryData;
            _inventoryData = inventoryData;
        }

        /// <summary>
        /// Persists one backup task as two records. When useTransactions is false, no transaction
        /// is begun here, so the two writes share a transaction only if the caller already opened
        /// one.
        /// </summary>
        public void Save(BackupJobTaskDTO bizDTO, bool useTransactions)
        {
            using (TaskSqlDAO taskDao = new TaskSqlDAO())
            {
                using (BackupTaskSqlDAO backupTaskDao = new BackupTaskSqlDAO())
                {
                    TaskDTO dbTaskDTO;
                    BackupTaskDTO dbBackupTaskDTO;

                    // Translation happens before any database work, so an exception during
                    // translation leaves the database untouched and skips the rollback path.
                    TranslateFromBizToDb(bizDTO, out dbTaskDTO, out dbBackupTaskDTO);

                    try
                    {
                        if (useTransactions)
                            MainDatabase.BeginTransaction();

                        // The write order reverses when deleting. On delete the backup record is
                        // written first; in every other case the task record goes first. Both
                        // records carry the same TaskId, so keep this pairing when adding writes.
                        if (dbTaskDTO.IsToBeDeleted)
                        {
                            backupTaskDao.Save(dbBackupTaskDTO);
                            taskDao.Save(dbTaskDTO);
                        }
                        else
                        {
                            taskDao.Save(dbTaskDTO);
                            backupTaskDao.Save(dbBackupTaskDTO);
                        }

                        if (useTransactions)
                            MainDatabase.CommitTransaction();
                    }
                    catch (RollbackTransactionException)
                    {
                        throw;
                    }
                    catch
                    {
                        if (useTransactions)
                            MainDatabase.RollbackTransaction();
                        throw;
                    }

                    // Runs only after the writes succeed. It copies the saved records back into
                    // bizDTO, including their persistence state. It keeps the
                    // DestinationRepositoryName the object already had and looks the inventory
                    // source up again when an id is set.
                    TranslateFromDbToBiz(dbTaskDTO, dbBackupTaskDTO, bizDTO.DestinationRepositoryName, bizDTO);
                }
            }
        }

        /// <summary>
        /// Builds a full task from three lookups: backup record, task record and repository. It
        /// returns null as soon as any one is missing, so a task whose repository cannot be found
        /// is not returned.
        /// </summary>
        public BackupJobTaskDTO GetTaskById(Guid key)
        {
            using (TaskSqlDAO taskDao = new TaskSqlDAO())
            {
                using (BackupTaskSqlDAO backupTaskDao = new BackupTaskSqlDAO())
                {
                    BackupTaskDTO dbBackupTaskDTO = backupTaskDao.SelectByTaskId(key); 
                    if (dbBackupTaskDTO == null)
                        return null;

                    TaskDTO dbTaskDTO = taskDao.SelectByTaskId(key);
                    if (dbTaskDTO == null)
                        return null;

                    RepositoryDTO repUse = _repositoryData.GetRepository(dbBackupTaskDTO.RepositoryId);
                    if (repUse == null)
                        return null;

                    BackupJobTaskDTO result = new BackupJobTaskDTO(dbTaskDTO.TaskId);
                    
                    TranslateFromDbToBiz(dbTaskDTO,dbBackupTaskDTO,repUse.Name, result);

                    return result;
                }
            }
        }

        /// <summary>
        /// Lists the job's backup tasks, then loads each one fully through GetTaskById, which costs
        /// several queries per task. A task whose backup record or repository is missing adds a
        /// null entry to the list instead of being skipped.
        /// </summary>
        public List<BackupJobTaskDTO> GetTasksByJobId(Guid jobId)
        {
            using (TaskSqlDAO taskDao = new TaskSqlDAO())
            {
                List<TaskDTO> dbTaskDTOs = taskDao.SelectByJobIdAndTaskTypeId(jobId, (byte) TaskTypes.Backup);

                List<BackupJobTaskDTO> result = new List<BackupJobTaskDTO>();

                foreach (TaskDTO taskDTO in dbTaskDTOs)
                {
                    result.Add(GetTaskById(taskDTO.TaskId));
                }

                return result;
            }
        }

        /// <summary>
        /// Returns sparse results carrying only ID, parent job and status.
        /// DestinationRepositoryName is set to empty, and repository, save point and inventory
        /// fields are not filled.
        /// </summary>
        public List<BackupJobTaskDTO> GetTasksByJobIdAndTaskStatusSparse(Guid jobId, TaskStatusTypes taskStatusTypes)
        {
            using (TaskSqlDAO taskDao = new TaskSqlDAO())
            {
                List<TaskDTO> dbTaskDTOs =
                        taskDao.SelectByJobIdAndTaskTypeIdAndTaskStatusId(jobId, (int)TaskTypes.Backup, (int)taskStatusTypes);

                List<BackupJobTaskDTO> result = new List<BackupJobTaskDTO>();

                foreach (TaskDTO taskDTO in dbTaskDTOs)
                {
                    new BackupJobTaskDTO(System.Guid.NewGuid());
                    // Uses the private one-record overload, which reads no backup record and calls
                    // neither injected data manager.
                    result.Add(TranslateFromDbToBiz(taskDTO));
                }

                return result;
            }
        }

        /// <summary>
        /// Loads the task record, backup record and repository name for all matching tasks in one
        /// BackupTaskSqlDAO query, instead of the per-task lookups GetTasksByJobId makes.
        /// </summary>
        public List<JobTaskDTO> GetTasksByJobIdAndTaskStatus(Guid jobId, TaskStatusTypes taskStatusTypes)
        {
            using (BackupTaskSqlDAO backupTaskDao = new BackupTaskSqlDAO())
            {
                IList<BackupTaskSqlDAO.AllDbBackupTaskDTO> dbTaskWithRepExternalDTOs =
                        backupTaskDao.SelectByJobIdAndTaskTypeIdAndTaskStatusId(jobId, (int)TaskTypes.Backup, (int)taskStatusTypes);

                List<JobTaskDTO> result = new List<JobTaskDTO>();

                foreach (BackupTaskSqlDAO.AllDbBackupTaskDTO taskWithRepExternalDTO in dbTaskWithRepExternalDTOs)
                {
                    TaskDTO taskDTO = taskWithRepExternalDTO.TaskDto;
                    BackupTaskDTO backupTaskDto = taskWithRepExternalDTO.BackupTaskDto;

                    BackupJobTaskDTO biz = new BackupJobTaskDTO(taskDTO.TaskId);
                    TranslateFromDbToBiz(taskDTO, backupTaskDto, taskWithRepExternalDTO.RepositoryName, biz);

                    result.Add(biz);
                }

                return result;
            }
        }

        /// <summary>
        /// Builds one job's tasks from collections the caller preloaded, and removes every task it
        /// uses from both collections. Example: given tasks A and B of job J and task C of job K, a
        /// call for J returns A and B, and leaves C in the list and C's entry in the dictionary.
        /// </summary>
        public List<JobTaskDTO> TranslateFromDbToBiz(Guid jobId,
                                                     List<TaskDTO> fromDbTaskDTOs,
                                                     Dictionary<Guid, BackupTaskDTO> fromDbBackupTaskDTOs)
        {
            List<JobTaskDTO> resultList = new List<JobTaskDTO>();

            // FindAll returns a separate list, so removing items from the caller's list below does
            // not disturb this loop.
            List<TaskDTO> localTaskDtos = fromDbTaskDTOs.FindAll(
                x => x.JobId.Equals(jobId));

            foreach (TaskDTO taskDto in localTaskDtos)
            {
                BackupJobTaskDTO resultBackupTask = new BackupJobTaskDTO(taskDto.TaskId);
                BackupTaskDTO localBackupTaskDto = null;
                fromDbBackupTaskDTOs.TryGetValue(taskDto.TaskId, out localBackupTaskDto);
                // Here the repository name comes from the backup record's RepositoryDisplayName,
                // not from a repository lookup.
                TranslateFromDbToBiz(taskDto, localBackupTaskDto, localBackupTaskDto.RepositoryDisplayName, resultBackupTask);
                resultList.Add(resultBackupTask);

                fromDbTaskDTOs.Remove(taskDto);
                fromDbBackupTaskDTOs.Remove(taskDto.TaskId);

            }

            return resultList;
        }

        /// <summary>
        /// Builds a task from the task record alone; GetTasksByJobIdAndTaskStatusSparse uses it.
        /// </summary>
        private BackupJobTaskDTO TranslateFromDbToBiz(TaskDTO fromDBTaskDTO)
        {
            BackupJobTaskDTO result = new BackupJobTaskDTO(fromDBTaskDTO.TaskId);
            result.DestinationRepositoryName = string.Empty;

            result.ParentJobID = fromDBTaskDTO.JobId;
            result.Status = new JobTaskStatusDTO((TaskStateTypes) fromDBTaskDTO.TaskStateId)
                                {
                                    Status = (TaskStatusTypes) fromDBTaskDTO.TaskStatusId,
                                    State = (TaskStateTypes) fromDBTaskDTO.TaskStateId
                                };

            return result;
        }

        /// <summary>
        /// Fills an existing business object from a task record, a backup record and a repository
        /// name that the caller supplies. fromDbBackupTaskDTO must be non-null, because its fields
        /// are read unconditionally.
        /// </summary>
        public void TranslateFromDbToBiz(TaskDTO fromDbTaskDTO, BackupTaskDTO fromDbBackupTaskDTO, string fromDbRepositoryName, BackupJobTaskDTO toBizJobTaskDTO)
        {
            toBizJobTaskDTO.ParentJobID = fromDbTaskDTO.JobId;
            toBizJobTaskDTO.Status = new JobTaskStatusDTO((TaskStateTypes) fromDbTaskDTO.TaskStateId)
                                         {
                                             Status = (TaskStatusTypes) fromDbTaskDTO.TaskStatusId,
                                             State = (TaskStateTypes) fromDbTaskDTO.TaskStateId
                                         };
            toBizJobTaskDTO.TaskType = (TaskTypes) fromDbTaskDTO.TaskTypeId;
            toBizJobTaskDTO.MachineUUID = fromDbTaskDTO.VmUuid;
            toBizJobTaskDTO.MachineName = fromDbTaskDTO.VmName;
            toBizJobTaskDTO.StartedOn = NullableDbDateTimeToNotNullableBizDateTime(fromDbTaskDTO.StartTime);
            toBizJobTaskDTO.FinishedOn = NullableDbDateTimeToNotNullableBizDateTime(fromDbTaskDTO.EndTime);
            // Errors are masked with PasswordMasker both when read and when written. Null and
            // empty strings pass through unmasked.
            toBizJobTaskDTO.Status.Error = !string.IsNullOrEmpty(fromDbTaskDTO.Error) ? PasswordMasker.MaskInCommandString(fromDbTaskDTO.Error) : fromDbTaskDTO.Error;
            toBizJobTaskDTO.FiberToLanFailover = fromDbTaskDTO.FiberToLanFailover;

            toBizJobTaskDTO.InventorySourceConnectionId = fromDbBackupTaskDTO.InventorySourceConnectionId;
            toBizJobTaskDTO.DestinationRepositoryName = fromDbRepositoryName;
            toBizJobTaskDTO.RepositoryId = fromDbBackupTaskDTO.RepositoryId;
            toBizJobTaskDTO.SavePointId = fromDbBackupTaskDTO.SavePointId;
            // InventorySource can be stored on another database (ixleVanSecurity|ixleVanInventory).
            // It is not allowed to use sql cross-database queries, inner 2 ixleVan databases are allowed. 
            if(fromDbBackupTaskDTO.InventorySourceConnectionId!=null)
            {
                // If the lookup returns null, InventorySourceName keeps whatever value the object
                // already held.
                ConnectionDTO inventorySourceDTO = GetInventorySource((Guid)fromDbBackupTaskDTO.InventorySourceConnectionId);
                if(inventorySourceDTO != null)
                    toBizJobTaskDTO.InventorySourceName = inventorySourceDTO.Host;
            }

            TranslatePersistenceStateFromDbToBiz(toBizJobTaskDTO);
        }

        private ConnectionDTO GetInventorySource(Guid inventorySourceId)
        {
            return _inventoryData.GetInventorySource(inventorySourceId);
        }

        /// <summary>
        /// Splits one business object into the two records that Save writes. Both take their TaskId
        /// from the object's ID, which is how GetTaskById pairs them again.
        /// </summary>
        public void TranslateFromBizToDb(BackupJobTaskDTO fromBizJobTaskDTO, out TaskDTO toDbTaskDTO, out BackupTaskDTO toDbBackupTaskDTO)
        {
            toDbTaskDTO = new TaskDTO();
            toDbBackupTaskDTO = new BackupTaskDTO();

            toDbTaskDTO.TaskId = fromBizJobTaskDTO.ID;
            toDbTaskDTO.JobId = fromBizJobTaskDTO.ParentJobID;
            toDbTaskDTO.TaskStatusId = (byte)fromBizJobTaskDTO.Status.Status;
            toDbTaskDTO.TaskStateId = (byte)fromBizJobTaskDTO.Status.State;
            toDbTaskDTO.TaskTypeId = (byte)fromBizJobTaskDTO.TaskType;
            toDbTaskDTO.VmUuid = fromBizJobTaskDTO.MachineUUID;
            toDbTaskDTO.VmName = fromBizJobTaskDTO.MachineName;
            toDbTaskDTO.StartTime = NotNullableBizDateTimeToNullableDbDateTime(fromBizJobTaskDTO.StartedOn);
            toDbTaskDTO.EndTime = NotNullableBizDateTimeToNullableDbDateTime(fromBizJobTaskDTO.FinishedOn);
            // The error text is masked before it is stored, so a persisted error never contains
            // what MaskInCommandString replaces. Null or empty errors are stored as they are.
            toDbTaskDTO.Error = !string.IsNullOrEmpty(fromBizJobTaskDTO.Status.Error) ?
                PasswordMasker.MaskInCommandString(fromBizJobTaskDTO.Status.Error) :
                fromBizJobTaskDTO.Status.Error;
            toDbTaskDTO.FiberToLanFailover = fromBizJobTaskDTO.FiberToLanFailover;
            
            toDbBackupTaskDTO.TaskId = fromBizJobTaskDTO.ID;
            toDbBackupTaskDTO.InventorySourceConnectionId = fromBizJobTaskDTO.InventorySourceConnectionId;
            toDbBackupTaskDTO.RepositoryId = fromBizJobTaskDTO.RepositoryId;
            toDbBackupTaskDTO.SavePointId = fromBizJobTaskDTO.SavePointId;

            // Both records take their persistence state from the same business object. Save reads
            // the task record's IsToBeDeleted to choose the write order.
            TranslatePersistenceStateFromBizToDb(fromBizJobTaskDTO, toDbTaskDTO);
            TranslatePersistenceStateFromBizToDb(fromBizJobTaskDTO, toDbBackupTaskDTO);
        }
    }
}
