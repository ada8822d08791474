/*
 * Loads and saves replication job tasks, each stored as a general task row and a replication row
 * that share one task id. Save splits the business DTO into the two database DTOs and writes them,
 * optionally inside a transaction on the main database. It then copies the saved DTOs back into
 * the business DTO. Single reads fetch both rows and merge them. List reads fetch task rows first
 * and reload each one by id through GetTaskById. A static overload converts batches loaded earlier
 * and consumes the entries it matches from the caller's collections.
 */
using System;
using System.Collections.Generic;
using Zalvitec.Common.Exceptions;
using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Jobs;

namespace Zalvitec.ixleVan.Database.DataManager.DataManagers
{
    internal class ReplicationTaskDataManager : DataManager, IReplicationTaskDataManager
    {
        public ReplicationTaskDataManager(SqlDatabase ixleVanMainDatabase)
            : base(ixleVanMainDatabase)
        {
        }

        /// <summary>
        /// Writes both rows for one task. When useTransactions is false, the caller owns any
        /// transaction, and this method neither begins, commits nor rolls one back.
        /// </summary>
        public void Save(ReplicationJobTaskDTO bizDTO, bool useTransactions)
        {
            using (TaskSqlDAO taskDAO = new TaskSqlDAO())
            using (ReplicateTaskSqlDAO replicationTaskDAO = new ReplicateTaskSqlDAO())
            {
                TaskDTO fromBizJobTaskDTO;
                ReplicateTaskDTO fromBizReplicationJobTaskDTO;
                TranslateFromBizToDb(bizDTO, out fromBizJobTaskDTO, out fromBizReplicationJobTaskDTO);

                try
                {
                    if (useTransactions)
                    {
                        MainDatabase.BeginTransaction();
                    }

                    // Deletion and writing use mirrored orders: the task row is the first row
                    // written and the last row removed.
                    if (fromBizJobTaskDTO.IsToBeDeleted)
                    {
                        replicationTaskDAO.Save(fromBizReplicationJobTaskDTO);
                        taskDAO.Save(fromBizJobTaskDTO);
                    }
                    else
                    {
                        taskDAO.Save(fromBizJobTaskDTO);
                        replicationTaskDAO.Save(fromBizReplicationJobTaskDTO);
                    }

                    if (useTransactions)
                    {
                        MainDatabase.CommitTransaction();
                    }
                }
                catch (RollbackTransactionException)
                {
                    //already a rollback exception -don't try to rollback yourself
                    throw;
                }
                catch
                {
                    // Any other failure is rolled back here only if this call opened the
                    // transaction, and is then rethrown unchanged. In that case bizDTO is not
                    // refreshed.
                    if (useTransactions)
                    {
                        MainDatabase.RollbackTransaction();
                    }
                    throw;
                }

                // Runs only after a successful save and refreshes bizDTO from the saved DTOs, so
                // anything the DAOs or the persistence-state handling changed on them reaches the
                // caller.
                TranslateFromDbToBiz(fromBizJobTaskDTO, fromBizReplicationJobTaskDTO, bizDTO);
            }
        }

        /// <summary>
        /// Returns null when either the replication row or the task row for key is missing. The
        /// replication row is queried first, so if it is missing the task query never runs.
        /// </summary>
        public ReplicationJobTaskDTO GetTaskById(Guid key)
        {
            using (TaskSqlDAO taskDAO = new TaskSqlDAO())
            using (ReplicateTaskSqlDAO replicationTaskDAO = new ReplicateTaskSqlDAO())
            {
                ReplicateTaskDTO fromDbReplicationJobTaskDTO = replicationTaskDAO.SelectByTaskId(key);

                if (fromDbReplicationJobTaskDTO == null)
                {
                    return null;
                }

                TaskDTO fromDbJobTaskDTO = taskDAO.SelectByTaskId(key);

                if (fromDbJobTaskDTO == null)
                {
                    return null;
                }

                ReplicationJobTaskDTO toBizJobTaskDTO = new ReplicationJobTaskDTO(fromDbJobTaskDTO.TaskId);

                TranslateFromDbToBiz(fromDbJobTaskDTO, fromDbReplicationJobTaskDTO, toBizJobTaskDTO);

                return toBizJobTaskDTO;
            }
        }

        /// <summary>
        /// Uses the replication row only to learn the task id of the template's last good run, then
        /// reloads the full task through GetTaskById. That call can still return null if the task
        /// row is missing.
        /// </summary>
        public ReplicationJobTaskDTO GetLastGoodTaskDataByTemplateId(Guid templateID)
        {
            using (ReplicateTaskSqlDAO replicationTaskDAO = new ReplicateTaskSqlDAO())
            {
                ReplicateTaskDTO fromDbReplicationJobTaskDTO = replicationTaskDAO.SelectLastGoodTaskDataByTemplateId(templateID);

                if (fromDbReplicationJobTaskDTO == null)
                {
                    return null;
                }

                return GetTaskById(fromDbReplicationJobTaskDTO.TaskId);
            }
        }

        /// <summary>
        /// Runs one query for the job's replication task rows, then two more per task through
        /// GetTaskById. A task whose replication row is missing adds a null entry to the result.
        /// </summary>
        public List<ReplicationJobTaskDTO> GetTasksByJobId(Guid jobId)
        {
            using (TaskSqlDAO taskDAO = new TaskSqlDAO())
            {
                List<TaskDTO> fromDbJobTaskDTOs = taskDAO.SelectByJobIdAndTaskTypeId(jobId, (byte)TaskTypes.Replication);
                List<ReplicationJobTaskDTO> result = new List<ReplicationJobTaskDTO>();

                foreach (TaskDTO fromDbJobTaskDTO in fromDbJobTaskDTOs)
                {
                    result.Add(GetTaskById(fromDbJobTaskDTO.TaskId));
                }

                return result;
            }
        }

        /// <summary>
        /// Filters by job, replication task type and status in one query, then reloads each task
        /// the way GetTasksByJobId does and upcasts it to JobTaskDTO.
        /// </summary>
        public List<JobTaskDTO> GetTasksByJobIdAndTaskStatus(Guid jobId, TaskStatusTypes taskStatusTypes)
        {
            using (TaskSqlDAO taskDAO = new TaskSqlDAO())
            {
                List<TaskDTO> fromDbTaskDTOs = taskDAO.SelectByJobIdAndTaskTypeIdAndTaskStatusId(jobId, (int)TaskTypes.Replication, (int)taskStatusTypes);

                List<JobTaskDTO> result = new List<JobTaskDTO>();

                foreach (TaskDTO fromDbJobTaskDTO in fromDbTaskDTOs)
                {
                    result.Add((JobTaskDTO)GetTaskById(fromDbJobTaskDTO.TaskId));
                }

                return result;
            }
        }

        #region Internal Static Methods

        /// <summary>
        /// Converts the rows belonging to jobId and removes each row it uses from fromDbTaskDTOs,
        /// and by task id from fromDbReplicationTaskDTOs. Both collections therefore change, and
        /// afterwards they hold only other jobs' rows and unmatched replication rows.
        /// </summary>
        internal static List<JobTaskDTO> TranslateFromDbToBiz(Guid jobId, List<TaskDTO> fromDbTaskDTOs, Dictionary<Guid, ReplicateTaskDTO> fromDbReplicationTaskDTOs)
        {
            List<JobTaskDTO> toBizTaskDTOs = new List<JobTaskDTO>();

            // FindAll copies the matches into a new list, so the loop can remove items from
            // fromDbTaskDTOs without disturbing its own enumeration.
            List<TaskDTO> fromDbTaskDTOsMatchingJob = fromDbTaskDTOs.FindAll(x => x.JobId.Equals(jobId));
            foreach (TaskDTO fromDbTaskDTO in fromDbTaskDTOsMatchingJob)
            {
                ReplicationJobTaskDTO toBizTaskDTO = new ReplicationJobTaskDTO(fromDbTaskDTO.TaskId);

                //there should only be one for each job task, but may not be in database
                fromDbReplicationTaskDTOs.TryGetValue(fromDbTaskDTO.TaskId, out ReplicateTaskDTO replicationTaskDTO);

                // A task with no replication row is translated against an empty ReplicateTaskDTO,
                // so its replication fields take that DTO's defaults instead of failing on null.
                TranslateFromDbToBiz(fromDbTaskDTO, replicationTaskDTO ?? new ReplicateTaskDTO(), toBizTaskDTO);

                toBizTaskDTOs.Add(toBizTaskDTO);

                fromDbTaskDTOs.Remove(fromDbTaskDTO);
                fromDbReplicationTaskDTOs.Remove(fromDbTaskDTO.TaskId);
            }

            return toBizTaskDTOs;
        }

        #endregion

        #region Protected Static Methods

        /// <summary>
        /// Merges a task row and its replication row into toBizJobTaskDTO. fromDbReplicationTaskDTO
        /// must not be null, and the persistence state is set last.
        /// </summary>
        protected static void TranslateFromDbToBiz(TaskDTO fromDbTaskDTO, ReplicateTaskDTO fromDbReplicationTaskDTO, ReplicationJobTaskDTO toBizJobTaskDTO)
        {
            toBizJobTaskDTO.ParentJobID = fromDbTaskDTO.JobId;
            // The state goes to the constructor and is assigned again in the initializer along
            // with the status. Each byte id passes through int on its way to the enum.
            toBizJobTaskDTO.Status = new Facade.Jobs.JobTaskStatusDTO((TaskStateTypes)(int)fromDbTaskDTO.TaskStateId)
            {
                Status = (TaskStatusTypes)(int)fromDbTaskDTO.TaskStatusId,
                State = (TaskStateTypes)(int)fromDbTaskDTO.TaskStateId
            };
            toBizJobTaskDTO.TaskType = (TaskTypes)(int)fromDbTaskDTO.TaskTypeId;
            toBizJobTaskDTO.MachineUUID = fromDbTaskDTO.VmUuid;
            toBizJobTaskDTO.MachineName = fromDbTaskDTO.VmName;
            toBizJobTaskDTO.StartedOn = NullableDbDateTimeToNotNullableBizDateTime(fromDbTaskDTO.StartTime);
            toBizJobTaskDTO.FinishedOn = NullableDbDateTimeToNotNullableBizDateTime(fromDbTaskDTO.EndTime);
            // Null or empty errors pass through unchanged, and any other error goes through
            // PasswordMasker.MaskInCommandString, both here and again when writing in
            // TranslateFromBizToDb.
            toBizJobTaskDTO.Status.Error = !string.IsNullOrEmpty(fromDbTaskDTO.Error) ? Zalvitec.Common.Utilities.PasswordMasker.MaskInCommandString(fromDbTaskDTO.Error) : fromDbTaskDTO.Error;
            toBizJobTaskDTO.FiberToLanFailover = fromDbTaskDTO.FiberToLanFailover;
            toBizJobTaskDTO.BytesRead = fromDbTaskDTO.BytesRead;
            toBizJobTaskDTO.BytesWritten = fromDbTaskDTO.BytesWritten;

            // A null appliance id becomes Guid.Empty, and TranslateFromBizToDb turns Guid.Empty
            // back into null, so a null column round-trips as null. The target appliance id below
            // follows the same rule.
            toBizJobTaskDTO.SourceVirtualApplianceId = (fromDbTaskDTO.VirtualApplianceId ?? Guid.Empty);
            // A null transport id stays null. A stored value of 2, for example, becomes
            // (TransportTypes)2.
            toBizJobTaskDTO.TransportTypeUsedSuccessfully = (fromDbTaskDTO.TransportTypeId ?? (byte?)null) != null ? new TransportTypes?((TransportTypes)(int)fromDbTaskDTO.TransportTypeId.Value) : null;

            toBizJobTaskDTO.SourceConnectionId = fromDbReplicationTaskDTO.InventorySourceConnectionId;
            toBizJobTaskDTO.CIDXml = fromDbReplicationTaskDTO.CIDXml;
            toBizJobTaskDTO.CBTXml = fromDbReplicationTaskDTO.CBTXml;
            toBizJobTaskDTO.TargetVirtualMachineUuid = fromDbReplicationTaskDTO.TargetVirtualMachineUuid;
            toBizJobTaskDTO.FailOver = fromDbReplicationTaskDTO.FailOver;
            toBizJobTaskDTO.TestFailOver = fromDbReplicationTaskDTO.TestFailOver;
            toBizJobTaskDTO.TargetHostMoRefId = fromDbReplicationTaskDTO.TargetHostMoRefId;
            toBizJobTaskDTO.TargetVirtualApplianceId = (fromDbReplicationTaskDTO.TargetVirtualApplianceId ?? Guid.Empty);

            TranslatePersistenceStateFromDbToBiz(toBizJobTaskDTO);
        }

        /// <summary>
        /// Builds new database DTOs from the business DTO. Both take the business ID as TaskId, and
        /// that key links the two rows.
        /// </summary>
        protected static void TranslateFromBizToDb(ReplicationJobTaskDTO fromBizJobTaskDTO, out TaskDTO toDbTaskDTO, out ReplicateTaskDTO toDbReplicationTaskDTO)
        {
            toDbTaskDTO = new TaskDTO();
            toDbReplicationTaskDTO = new ReplicateTaskDTO();

            toDbTaskDTO.TaskId = fromBizJobTaskDTO.ID;
            toDbTaskDTO.JobId = fromBizJobTaskDTO.ParentJobID;
            // Enum values are cast straight to byte for the id columns, reversing the int casts in
            // TranslateFromDbToBiz.
            toDbTaskDTO.TaskStatusId = (byte)fromBizJobTaskDTO.Status.Status;
            toDbTaskDTO.TaskStateId = (byte)fromBizJobTaskDTO.Status.State;
            toDbTaskDTO.TaskTypeId = (byte)fromBizJobTaskDTO.TaskType;
            toDbTaskDTO.VmUuid = fromBizJobTaskDTO.MachineUUID;
            toDbTaskDTO.VmName = fromBizJobTaskDTO.MachineName;
            toDbTaskDTO.StartTime = NotNullableBizDateTimeToNullableDbDateTime(fromBizJobTaskDTO.StartedOn);
            toDbTaskDTO.EndTime = NotNullableBizDateTimeToNullableDbDateTime(fromBizJobTaskDTO.FinishedOn);
            toDbTaskDTO.Error = !string.IsNullOrEmpty(fromBizJobTaskDTO.Status.Error) ? Zalvitec.Common.Utilities.PasswordMasker.MaskInCommandString(fromBizJobTaskDTO.Status.Error) : fromBizJobTaskDTO.Status.Error;
            toDbTaskDTO.FiberToLanFailover = fromBizJobTaskDTO.FiberToLanFailover;
            toDbTaskDTO.BytesRead = fromBizJobTaskDTO.BytesRead;
            toDbTaskDTO.BytesWritten = fromBizJobTaskDTO.BytesWritten;
            
            toDbTaskDTO.VirtualApplianceId = fromBizJobTaskDTO.SourceVirtualApplianceId == Guid.Empty ? (Guid?)null : fromBizJobTaskDTO.SourceVirtualApplianceId;
            // A null TransportTypeUsedSuccessfully stores null. Otherwise its enum value is stored
            // as a byte.
            toDbTaskDTO.TransportTypeId = fromBizJobTaskDTO.TransportTypeUsedSuccessfully != null ? (byte?)fromBizJobTaskDTO.TransportTypeUsedSuccessfully.Value : (byte?)null;

            toDbReplicationTaskDTO.TaskId = fromBizJobTaskDTO.ID;
            toDbReplicationTaskDTO.InventorySourceConnectionId = fromBizJobTaskDTO.SourceConnectionId;
            toDbReplicationTaskDTO.CIDXml = fromBizJobTaskDTO.CIDXml;
            toDbReplicationTaskDTO.CBTXml = fromBizJobTaskDTO.CBTXml;
            toDbReplicationTaskDTO.TargetVirtualMachineUuid = fromBizJobTaskDTO.TargetVirtualMachineUuid;
            toDbReplicationTaskDTO.FailOver = fromBizJobTaskDTO.FailOver;
            toDbReplicationTaskDTO.TestFailOver = fromBizJobTaskDTO.TestFailOver;
            toDbReplicationTaskDTO.TargetHostMoRefId = fromBizJobTaskDTO.TargetHostMoRefId;
            toDbReplicationTaskDTO.TargetVirtualApplianceId = fromBizJobTaskDTO.TargetVirtualApplianceId == Guid.Empty ? (Guid?)null : fromBizJobTaskDTO.TargetVirtualApplianceId;

            // Both DTOs receive the same persistence state, which is why Save can choose its write
            // order from the IsToBeDeleted flag on the task DTO alone.
            TranslatePersistenceStateFromBizToDb(fromBizJobTaskDTO, toDbTaskDTO);
            TranslatePersistenceStateFromBizToDb(fromBizJobTaskDTO, toDbReplicationTaskDTO);
        }

        #endregion

    }
}
