using System;
using System.Collections.Generic;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.Exceptions;
using Zalvitec.Common.Utilities;
using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Jobs;
using RepositoryDTO = Zalvitec.ixleVan.Facade.DTO.RepositoryDTO;
using SavePointDTO = Zalvitec.ixleVan.Facade.DTO.SavePointDTO;

namespace Zalvitec.ixleVan.Database.DataManager.DataManagers
{
    internal class RestoreTaskDataManager : DataManager, IRestoreTaskDataManager
    {
        private readonly IInventorySourceDataManager _inventoryData;
        private readonly IRepositoryDataManager _repositoryData;
        private readonly ISavePointDataManager _savePointData;


        #region Constructors

        public RestoreTaskDataManager(SqlDatabase ixleVanMainDatabase, IInventorySourceDataManager inventoryData,
            IRepositoryDataManager repositoryData, ISavePointDataManager savePointData)
            : base(ixleVanMainDatabase)
        {
            _inventoryData = inventoryData;
            _repositoryData = repositoryData;
            _savePointData = savePointData;
        }

        #endregion


        #region Methods

        #region IRestoreTaskDataManager implementation

        public void Save(RestoreJobTaskBaseDTO bizDTO, bool useTransactions)
        {
            using (TaskSqlDAO taskDAO = new TaskSqlDAO())
            using (RestoreTaskSqlDAO restoreTaskDAO = new RestoreTaskSqlDAO())
            {
                // Our save logic needs task and task details to commit together
                // Set up our database transaction

                // Translate our BIZ object into 
                // into database objects.  With our transaction set
                // every database call made on those objects
                // will work under one transaction
                TaskDTO fromBizTaskDbDTO;
                RestoreTaskDTO fromBizTaskDetailsDbDTO;

                TranslateFromBizToDb(bizDTO, out fromBizTaskDbDTO, out fromBizTaskDetailsDbDTO);

                try
                {
                    // Should we be using transactions?
                    // This is the way to go if we are saving group tasks or logging
                    // where we do NOT need transactions and streaming is what we need.
                    // This is faster and uses less memory.
                    if (useTransactions)
                    {
                        MainDatabase.BeginTransaction();
                    }

                    // Save our database objects
                    // We need the task to save its results before the data store (commit point)
                    if (fromBizTaskDbDTO.IsToBeDeleted)
                    {
                        restoreTaskDAO.Save(fromBizTaskDetailsDbDTO);
                        taskDAO.Save(fromBizTaskDbDTO);
                    }
                    else
                    {
                        taskDAO.Save(fromBizTaskDbDTO);
                        restoreTaskDAO.Save(fromBizTaskDetailsDbDTO);
                    }

                    // Save our changes to the database

                    // NOTE: We could, if we wanted, because we are using
                    // transactions, issue a rollback at this point.

                    if (useTransactions)
                    {
                        MainDatabase.CommitTransaction();
                    }
                }
                catch (RollbackTransactionException)
                {
                    // If this exception is thrown, rethrow it
                    // so the calling function can Rollback the transaction.
                    throw;
                }
                catch
                {
                    // For any other exception let's
                    // Rollback the transaction and throw the exception
                    if (useTransactions)
                    {
                        MainDatabase.RollbackTransaction();
                    }

                    throw;
                }

                // Map our persistant data back to our biz object

                // We want to map from database back into our object
                // in case our save has turned new data into updated records
                // so our database and business objects match when this function
                // is complete and match.
                //
                // This is working with the TaskDAO and TaskDetailsDAO which
                // are pointing to our DTO objects since we don't need to cache
                // collections of items
                TranslateFromDbToBiz(fromBizTaskDbDTO, fromBizTaskDetailsDbDTO, bizDTO);
            }
        }

        public RestoreJobTaskBaseDTO GetTaskById(Guid key)
        {
            using (TaskSqlDAO taskDAO = new TaskSqlDAO())
            using (RestoreTaskSqlDAO restoreTaskDAO = new RestoreTaskSqlDAO())
            {
                // Get our database task details object
                var fromDbRestoreTaskDTO = restoreTaskDAO.SelectByTaskId(key);
                if(fromDbRestoreTaskDTO == null)
                {
                    return null;
                }

                // Get our database task object
                var fromDbTaskDTO = taskDAO.SelectByTaskId(key);
                if (fromDbTaskDTO == null)
                {
                    return null;
                }

                // Map from database objects into our BIZ object

                // First create our BIZ objects
                RestoreJobTaskBaseDTO bizDTO = null;
                if(fromDbRestoreTaskDTO.RestoreType == (int)RestoreTemplateDataManager.RestoreType.Virtual )
                {
                    bizDTO = new RestoreJobTaskDTO(fromDbTaskDTO.TaskId);
                }else if(fromDbRestoreTaskDTO.RestoreType == (int)RestoreTemplateDataManager.RestoreType.Physical)
                {
                    bizDTO = new PhysicalRestoreJobTaskDTO(fromDbTaskDTO.TaskId);
                }

                // Then map our database objects back to the BIZ object
                TranslateFromDbToBiz(fromDbTaskDTO, fromDbRestoreTaskDTO, bizDTO);

                return bizDTO;
            }
        }

        public List<RestoreJobTaskBaseDTO> GetTasksByJobId(Guid jobId)
        {
            using (TaskSqlDAO dao = new TaskSqlDAO())
            {
                List<TaskDTO> dtos = dao.SelectByJobIdAndTaskTypeId(jobId, (byte)TaskTypes.Restore);
                List<RestoreJobTaskBaseDTO> bizDtos = new List<RestoreJobTaskBaseDTO>();

                // We have to call GetTaskById to load the ParentJob 
                // and see virtual machine configuration
                foreach (TaskDTO dto in dtos)
                {
                    bizDtos.Add(GetTaskById(dto.TaskId));
                }

                return bizDtos;
            }
        }

        public List<JobTaskDTO> GetTasksByJobIdAndTaskStatus(Guid jobId, TaskStatusTypes taskStatusType)
        {
            using(TaskSqlDAO dao = new TaskSqlDAO())
            {
                List<TaskDTO> dtos = dao.SelectByJobIdAndTaskTypeIdAndTaskStatusId(jobId, (int)TaskTypes.Restore, (int)taskStatusType);
                List<JobTaskDTO> bizDtos = new List<JobTaskDTO>();

                // We have to call GetTaskById to load the ParentJob 
                // and see virtual machine configuration
                foreach(TaskDTO dto in dtos)
                {
                    bizDtos.Add(GetTaskById(dto.TaskId));
                }
                return bizDtos;
            }
        }


        #endregion


        public List<JobTaskDTO> TranslateFromDbToBiz(Guid jobId, List<TaskDTO> fromDbTaskDTOs, Dictionary<Guid, RestoreTaskDTO> fromDbRestoreTaskDTOs)
        {
            List<JobTaskDTO> tasks = new List<JobTaskDTO>();

            // We are going through our resulting tasks from the database and
            // matching it up with the task details object since our
            // persistance layer is using multiple tables
            //
            // We are matching by the Task ID
            List<TaskDTO> jobTasks = fromDbTaskDTOs.FindAll(delegate(TaskDTO x) { return x.JobId.Equals(jobId); } );
            foreach(TaskDTO taskDTO in jobTasks)
            {
                RestoreTaskDTO restoreTaskDTO;
                if (!fromDbRestoreTaskDTOs.TryGetValue(taskDTO.TaskId, out restoreTaskDTO) || restoreTaskDTO == null)
                {
                    continue;
                }

                RestoreJobTaskBaseDTO jobTaskDTO = null;
                if(restoreTaskDTO.RestoreType == (int)RestoreTemplateDataManager.RestoreType.Virtual)
                {
                    jobTaskDTO = new RestoreJobTaskDTO(taskDTO.TaskId);
                }
                else if(restoreTaskDTO.RestoreType == (int)RestoreTemplateDataManager.RestoreType.Physical)
                {
                    jobTaskDTO = new PhysicalRestoreJobTaskDTO(taskDTO.TaskId);
                }

                TranslateFromDbToBiz(taskDTO, restoreTaskDTO, jobTaskDTO);
                tasks.Add(jobTaskDTO);

                // Be sure to remove this results so we don't
                // translate the same results more than once
                fromDbTaskDTOs.Remove(taskDTO);
                fromDbRestoreTaskDTOs.Remove(taskDTO.TaskId);
            }
            return tasks;
        }

        public void TranslateFromDbToBiz(TaskDTO fromDbTaskDTO, RestoreTaskDTO fromDbRestoreTaskDTO, RestoreJobTaskBaseDTO toBizJobTaskDTO)
        {
            toBizJobTaskDTO.ParentJobID = fromDbTaskDTO.JobId;
            toBizJobTaskDTO.Status = new JobTaskStatusDTO((TaskStateTypes)fromDbTaskDTO.TaskStateId) { Status = (TaskStatusTypes)fromDbTaskDTO.TaskStatusId, State = (TaskStateTypes)fromDbTaskDTO.TaskStateId };
            toBizJobTaskDTO.TaskType = (TaskTypes)fromDbTaskDTO.TaskTypeId;
            toBizJobTaskDTO.MachineUUID = fromDbTaskDTO.VmUuid;
            toBizJobTaskDTO.MachineName = fromDbTaskDTO.VmName;
            toBizJobTaskDTO.StartedOn = NullableDbDateTimeToNotNullableBizDateTime(fromDbTaskDTO.StartTime);
            toBizJobTaskDTO.FinishedOn = NullableDbDateTimeToNotNullableBizDateTime(fromDbTaskDTO.EndTime);
            toBizJobTaskDTO.Status.Error = !string.IsNullOrEmpty(fromDbTaskDTO.Error)
                                          ? PasswordMasker.MaskInCommandString(fromDbTaskDTO.Error)
                                          : fromDbTaskDTO.Error;
            toBizJobTaskDTO.FiberToLanFailover = fromDbTaskDTO.FiberToLanFailover;

            toBizJobTaskDTO.SavePointId = fromDbRestoreTaskDTO.SavePointId;
            toBizJobTaskDTO.InventorySourceConnectionId = fromDbRestoreTaskDTO.InventorySourceConnectionId;

            var Savepoint = GetTargetSavePointInfo(fromDbRestoreTaskDTO.SavePointId);

            if (Savepoint is VirtualSavePointDTO)
            {
                var jobTask = (RestoreJobTaskDTO)toBizJobTaskDTO;
                var inventorySourceConnectionDto =
                    GetInventorySource(jobTask.InventorySourceConnectionId);
                if (inventorySourceConnectionDto != null)
                {
                    jobTask.InventorySourceName = inventorySourceConnectionDto.Host;
                }
                jobTask.TargetVMSavePoint = new RestoreSavePointDTO();
                jobTask.TargetVMSavePoint.SavePoint = (VirtualSavePointDTO)Savepoint;
                if (jobTask.TargetVMSavePoint.SavePoint != null)
                {
                    jobTask.TargetVMSavePoint.Repository = GetRepository(jobTask.TargetVMSavePoint.SavePoint.RepositoryID);
                }
            }
            if (Savepoint is PhysicalSavePointDTO)
            {
                var jobTask = (PhysicalRestoreJobTaskDTO)toBizJobTaskDTO;
                jobTask.TargetSavePoint = new PhysicalRestoreSavePointDTO();
                jobTask.TargetSavePoint.SavePoint = (PhysicalSavePointDTO)Savepoint;
                if (jobTask.TargetSavePoint.SavePoint != null)
                {
                    jobTask.TargetSavePoint.Repository = GetRepository(jobTask.TargetSavePoint.SavePoint.RepositoryID);
                }

            }
            TranslatePersistenceStateFromDbToBiz(toBizJobTaskDTO);
        }

        private ConnectionDTO GetInventorySource(Guid inventorySourceId)
        {
            return _inventoryData.GetInventorySource(inventorySourceId);
        }


        private RepositoryDTO GetRepository(Guid repositoryId)
        {
            return _repositoryData.GetRepository(repositoryId);
        }

        private SavePointDTO GetTargetSavePointInfo(Guid savePointId)
        {
            return _savePointData.GetSavePointWithoutConfig(savePointId);
        }

        public void TranslateFromBizToDb(RestoreJobTaskBaseDTO fromBizJobTaskDTO, out TaskDTO toDbTaskDTO, out RestoreTaskDTO toDbRestoreTaskDTO)
        {
            toDbTaskDTO = new TaskDTO();
            toDbRestoreTaskDTO = new RestoreTaskDTO();

            toDbTaskDTO.TaskId = fromBizJobTaskDTO.ID;
            toDbTaskDTO.JobId = fromBizJobTaskDTO.ParentJobID;
            toDbTaskDTO.TaskStatusId = (byte)fromBizJobTaskDTO.Status.Status;
            toDbTaskDTO.TaskStateId = (byte)fromBizJobTaskDTO.Status.State;
            toDbTaskDTO.TaskTypeId = (byte)fromBizJobTaskDTO.TaskType;
            toDbTaskDTO.VmUuid = !String.IsNullOrEmpty(fromBizJobTaskDTO.MachineUUID) ? fromBizJobTaskDTO.MachineUUID : Guid.Empty.ToString();
            toDbTaskDTO.VmName = fromBizJobTaskDTO.MachineName;
            toDbTaskDTO.StartTime = NotNullableBizDateTimeToNullableDbDateTime(fromBizJobTaskDTO.StartedOn);
            toDbTaskDTO.EndTime = NotNullableBizDateTimeToNullableDbDateTime(fromBizJobTaskDTO.FinishedOn);
            toDbTaskDTO.Error = !String.IsNullOrEmpty(fromBizJobTaskDTO.Status.Error) ? PasswordMasker.MaskInCommandString(fromBizJobTaskDTO.Status.Error) : fromBizJobTaskDTO.Status.Error;
            toDbTaskDTO.FiberToLanFailover = fromBizJobTaskDTO.FiberToLanFailover;

            toDbRestoreTaskDTO.TaskId = fromBizJobTaskDTO.ID;
            toDbRestoreTaskDTO.SavePointId = fromBizJobTaskDTO.SavePointId;
            toDbRestoreTaskDTO.InventorySourceConnectionId = fromBizJobTaskDTO.InventorySourceConnectionId;
            if(fromBizJobTaskDTO is RestoreJobTaskDTO)
            {
                toDbRestoreTaskDTO.RestoreType = (byte) RestoreTemplateDataManager.RestoreType.Virtual;
            }
            else if(fromBizJobTaskDTO is PhysicalRestoreJobTaskDTO)
            {
                toDbRestoreTaskDTO.RestoreType = (byte)RestoreTemplateDataManager.RestoreType.Physical; 
            }

            TranslatePersistenceStateFromBizToDb(fromBizJobTaskDTO, toDbTaskDTO);
            TranslatePersistenceStateFromBizToDb(fromBizJobTaskDTO, toDbRestoreTaskDTO);
        }

        #endregion
    }
}
