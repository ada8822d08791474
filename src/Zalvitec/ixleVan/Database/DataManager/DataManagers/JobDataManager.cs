/*
 * Maps job records between the database layer's JobDTO and the business-layer backup, restore and
 * replication job DTOs, and loads or saves each job's tasks along with it. Each public method
 * opens its own JobSqlDAO in a using block. Reads turn each row into a typed business object with
 * CreateBizObject, fill it with TranslateFromDbToBiz, then attach tasks through the task data
 * managers. Save writes the job and its tasks in one transaction on the shared MainDatabase, then
 * refreshes the caller's object from the written row and reloads its tasks. Non-empty error text
 * is passed through PasswordMasker in both directions.
 */
using System;
using System.Collections.Generic;
using Zalvitec.Common.Exceptions;
using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataAccess;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.Common.Utilities;

namespace Zalvitec.ixleVan.Database.DataManager.DataManagers
{
    /// <summary>
    /// Besides the base class's MainDatabase, the only state is the three task data managers from
    /// the constructor, so each call works through its own DAO.
    /// </summary>
    internal class JobDataManager : DataManager, IJobDataManager
    {
        /// <summary>
        /// Loads and saves a job's task list; used by Save, GetJob, AddTasksToJobDTO and the
        /// GetBackupJobs, GetRestoreJobs and GetRecentJobs reads.
        /// </summary>
        private readonly ITaskDataManager _taskData;
        /// <summary>
        /// Used only by Search, to build backup tasks from rows that the search already fetched.
        /// </summary>
        private readonly IBackupTaskDataManager _backupTaskData;
        /// <summary>
        /// Used only by Search, to build restore tasks from rows that the search already fetched.
        /// </summary>
        private readonly IRestoreTaskDataManager _restoreTaskData;

        public JobDataManager(SqlDatabase ixleVanMainDatabase,
            ITaskDataManager taskData, IBackupTaskDataManager backupTaskData, IRestoreTaskDataManager restoreTaskData)
            : base(ixleVanMainDatabase)
        {
            _taskData = taskData;
            _backupTaskData = backupTaskData;
            _restoreTaskData = restoreTaskData;
        }


        /// <summary>
        /// Persists a job and its tasks, then refreshes bizDTO in place, so the caller's object is
        /// changed rather than replaced.
        /// </summary>
        public void Save(JobDTO bizDTO)
        {
            using (var dao = new JobSqlDAO())
            {
                Zalvitec.ixleVan.Database.DataFacade.JobDTO dbDTO;
                // Conversion happens before the transaction starts, so a failure here leaves no
                // transaction open; a FinishedOn of DateTime.MinValue becomes a null EndTime.
                TranslateFromBizToDb(bizDTO, out dbDTO);
                try
                {
                    // The job row and its task rows commit or roll back together; dao.Save runs
                    // before SaveJobTasks, so the tasks are written after the job row.
                    MainDatabase.BeginTransaction();
                    dao.Save(dbDTO);
                    SaveJobTasks(bizDTO);
                    MainDatabase.CommitTransaction();
                }
                catch (RollbackTransactionException)
                {
                    // A RollbackTransactionException is rethrown with no RollbackTransaction call
                    // here, while any other exception rolls the transaction back before it is
                    // rethrown.
                    throw;
                }
                catch
                {
                    MainDatabase.RollbackTransaction();
                    throw;
                }
                
                // Reached only after a commit; copies the saved row back so bizDTO matches what
                // was written, including the masked Error text and the persistence state.
                TranslateFromDbToBiz(dbDTO, bizDTO);
                if (bizDTO != null)
                {
                    // Tasks are read back from the database instead of keeping the input list, so
                    // the result shows what SaveJobTasks stored.
                    bizDTO.JobTasks = _taskData.GetTasksByJobId(bizDTO.ID);
                }
            }
        }

        /// <summary>
        /// Rows whose type id matches no known job type are skipped, because CreateBizObject leaves
        /// them null.
        /// </summary>
        public List<BackupJobDTO> GetBackupJobs()
        {
            var retValue = new List<BackupJobDTO>();
            using (var dao = new JobSqlDAO())
            {
                var dbList = dao.SelectByJobTypeId((byte)JobTypes.Backup);
                JobDTO bizDTO;

                foreach(var dbDTO in dbList)
                {
                    CreateBizObject(dbDTO, out bizDTO);
                    if (bizDTO != null)
                    {
                        // CreateBizObject already set these fields; this call also sets the
                        // persistence state through TranslatePersistenceStateFromDbToBiz.
                        TranslateFromDbToBiz(dbDTO, bizDTO);
                        // Makes one GetTasksByJobId call for each job in the list.
                        bizDTO.JobTasks = _taskData.GetTasksByJobId(dbDTO.JobId);
                        // The cast relies on SelectByJobTypeId returning only backup rows:
                        // CreateBizObject picks the class from each row's own JobTypeId, so a row
                        // of another known type would throw InvalidCastException.
                        retValue.Add((BackupJobDTO)bizDTO);
                    }
                }

            }
            return retValue;
        }

        /// <summary>
        /// Follows the same flow as GetBackupJobs, but selects restore rows and casts them to
        /// RestoreJobDTO.
        /// </summary>
        public List<RestoreJobDTO> GetRestoreJobs()
        {
            var retValue = new List<RestoreJobDTO>();
            using (var dao = new JobSqlDAO())
            {
                var dbList = dao.SelectByJobTypeId((byte)JobTypes.Restore);
                JobDTO bizDTO;

                foreach (var dbDTO in dbList)
                {
                    CreateBizObject(dbDTO, out bizDTO);
                    if (bizDTO != null)
                    {
                        TranslateFromDbToBiz(dbDTO, bizDTO);
                        bizDTO.JobTasks = _taskData.GetTasksByJobId(dbDTO.JobId);
                        retValue.Add((RestoreJobDTO)bizDTO);
                    }
                }

            }
            return retValue;
        }

        /// <summary>
        /// Makes one DAO search call that returns the jobs, their task rows and per-type detail
        /// rows keyed by Guid. Each job's tasks are then built in memory rather than by a separate
        /// query per job.
        /// </summary>
        public List<JobDTO> Search(JobSearchTemplateDTO bizJobSearchTemplateDTO)
        {
            var retValue = new List<JobDTO>();
            using (var dao = new JobSqlDAO())
            {
                Zalvitec.ixleVan.Database.DataFacade.JobSearchTemplateDTO dbJobSearchTemplateDTO;
                // The template goes through the static translator of JobSearchTemplateDataManager
                // before it can be passed to dao.Search.
                JobSearchTemplateDataManager.TranslateFromBizToDb(bizJobSearchTemplateDTO, out dbJobSearchTemplateDTO);

                List<Zalvitec.ixleVan.Database.DataFacade.JobDTO> dbJobDTOList;

                List<Zalvitec.ixleVan.Database.DataFacade.TaskDTO> dbTaskDTOList;
                Dictionary<Guid, Zalvitec.ixleVan.Database.DataFacade.BackupTaskDTO> backupDTOs;
                Dictionary<Guid, Zalvitec.ixleVan.Database.DataFacade.RestoreTaskDTO> restoreDTOs;
                Dictionary<Guid, Zalvitec.ixleVan.Database.DataFacade.ReplicateTaskDTO> replicationDTOs;

                dao.Search(dbJobSearchTemplateDTO, out dbJobDTOList, 
                    out dbTaskDTOList, out backupDTOs, out restoreDTOs, out replicationDTOs);

                foreach (var dbJobDTO in dbJobDTOList)
                {
                    JobDTO bizJobDTO;
                    CreateBizObject(dbJobDTO, out bizJobDTO);

                    if (bizJobDTO != null)
                    {
                        TranslateFromDbToBiz(dbJobDTO, bizJobDTO);

                        // The job type decides which detail dictionary and translator build the
                        // tasks; each translator gets the full task row list plus this job's ID.
                        if (bizJobDTO.JobType == JobTypes.Backup)
                        {
                            bizJobDTO.JobTasks = _backupTaskData.TranslateFromDbToBiz(bizJobDTO.ID, dbTaskDTOList, backupDTOs);
                        }
                        else if(bizJobDTO.JobType == JobTypes.Restore)
                        {
                            bizJobDTO.JobTasks = _restoreTaskData.TranslateFromDbToBiz(bizJobDTO.ID, dbTaskDTOList, restoreDTOs);
                        }
                        else if(bizJobDTO.JobType == JobTypes.Replication)
                        {
                            // Replication uses a static method of ReplicationTaskDataManager
                            // instead of an injected manager.
                            bizJobDTO.JobTasks = ReplicationTaskDataManager.TranslateFromDbToBiz(bizJobDTO.ID, dbTaskDTOList, replicationDTOs);
                        }
                        else
                        {
                            // A job that matches none of the three branches aborts the whole
                            // search, and any results gathered so far are discarded.
                            throw new Exception("Unexpected job type");
                        }

                        retValue.Add(bizJobDTO);
                    }
                }
            }

            return retValue;
        }

        /// <summary>
        /// Returns jobs selected by startDate and endDate, with tasks from
        /// GetTasksByJobIdAndTaskStatusSparse filtered by taskStatusType.
        /// </summary>
        public List<JobDTO> GetRecentJobsSparse(DateTime startDate, DateTime endDate, TaskStatusTypes taskStatusType)
        {
            var retValue = new List<JobDTO>();

            using (var dao = new JobSqlDAO())
            {
                var list = dao.SelectByStartTimeAndEndTime(startDate, endDate);
                foreach (var jobDTO in list)
                {
                    JobDTO bizJobDTO;
                    CreateBizObject(jobDTO, out bizJobDTO);
                    if (bizJobDTO != null)
                    {
                        TranslateFromDbToBiz(jobDTO, bizJobDTO);
                        bizJobDTO.JobTasks = _taskData.GetTasksByJobIdAndTaskStatusSparse(jobDTO.JobId, taskStatusType );
                        retValue.Add(bizJobDTO);
                    }
                }
            }

            return retValue;
        }

        public List<JobDTO> GetRecentJobs(DateTime startDate, DateTime endDate, TaskStatusTypes taskStatusType)
        {
            var retValue = new List<JobDTO>();

            using (var dao = new JobSqlDAO())
            {
                var list = dao.SelectByStartTimeAndEndTime(startDate, endDate);
                foreach (var jobDTO in list)
                {
                    JobDTO bizJobDTO;
                    CreateBizObject(jobDTO, out bizJobDTO);
                    if (bizJobDTO != null)
                    {
                        TranslateFromDbToBiz(jobDTO, bizJobDTO);
                        // Differs from GetRecentJobsSparse only in this call, which also passes
                        // the job's type.
                        bizJobDTO.JobTasks = _taskData.GetTasksByJobIdAndTaskStatus(jobDTO.JobId, bizJobDTO.JobType, taskStatusType);
                        retValue.Add(bizJobDTO);
                    }                    
                }
            }

            return retValue;
        }

        /// <summary>
        /// Returns null when no row has this key or when the row's type id is unknown; otherwise
        /// returns the job with its tasks.
        /// </summary>
        public JobDTO GetJob(Guid key)
        {
            using (var dao = new JobSqlDAO())
            {
                JobDTO bizDTO = null;
                var dbDTO = dao.SelectByJobId(key);
                if (dbDTO != null)
                {
                    CreateBizObject(dbDTO, out bizDTO);
                    if (bizDTO != null)
                    {
                        TranslateFromDbToBiz(dbDTO, bizDTO);
                        AddTasksToJobDTO(bizDTO);
                    }
                }
                return bizDTO;
            }
        }

        /// <summary>
        /// Delegates entirely to the DAO, and no MainDatabase transaction is opened here.
        /// </summary>
        public void CleanUpStrandedJobs()
        {
            using (var dao = new JobSqlDAO())
            {
                dao.CleanUpStrandedJobs();
            }
        }

        /// <summary>
        /// The DAO computes the count from time, and no business objects are built.
        /// </summary>
        public int GetErroredJobsCount(DateTime time)
        {
            using (var dao = new JobSqlDAO())
            {
                int errroredJobCount = dao.SelectByStartTimeAndErrored(time);
                return errroredJobCount;
            }
        }

        /// <summary>
        /// Passes the cutoff straight to the DAO, outside any transaction opened by this class.
        /// </summary>
        public void PurgeData(DateTime dateTime)
        {
            using(var dao = new JobSqlDAO())
            {
                dao.PurgeData(dateTime);
            }
        }
        #region private methods

        /// <summary>
        /// Declared internal, so other classes in the assembly can call it even though it sits in
        /// the private region; a null job is ignored.
        /// </summary>
        internal void AddTasksToJobDTO(JobDTO bizJobDTO)
        {
            if (bizJobDTO != null)
            {
                bizJobDTO.JobTasks = _taskData.GetTasksByJobId(bizJobDTO.ID);
            }
        }

        /// <summary>
        /// A null job is skipped; otherwise the job's task list goes to _taskData.Save as it is,
        /// even when that list is null.
        /// </summary>
        private void SaveJobTasks(JobDTO bizJobDTO)
        {
            if (bizJobDTO != null)
            {
                _taskData.Save(bizJobDTO.JobTasks);
            }
        }

        /// <summary>
        /// The concrete class comes from JobTypeId: Backup, Restore and Replication each get their
        /// own DTO. Any other value leaves bizJobDTO null, and every caller treats that as a row to
        /// skip.
        /// </summary>
        private static void CreateBizObject(Zalvitec.ixleVan.Database.DataFacade.JobDTO dbJobDTO, out JobDTO bizJobDTO)
        {
            bizJobDTO = null;
            if (dbJobDTO != null)
            {
                // Only non-empty text is masked; a null or empty Error passes through unchanged.
                var tempError = string.IsNullOrEmpty(dbJobDTO.Error) ? dbJobDTO.Error : PasswordMasker.MaskInCommandString(dbJobDTO.Error);
                
                switch ((JobTypes)dbJobDTO.JobTypeId)
                {
                    case JobTypes.Backup:
                        bizJobDTO = new BackupJobDTO()
                        {
                            ID = dbJobDTO.JobId,
                            TemplateVersionID = dbJobDTO.TemplateVersionId,
                            State = (JobStateTypes)dbJobDTO.JobStateId,
                            Status = (JobStatusTypes)dbJobDTO.JobStatusId,
                            StartedOn = dbJobDTO.StartTime,
                            Error = tempError
                        };
                        // EndTime is nullable, and a lifted comparison with null is false, so a
                        // null EndTime leaves FinishedOn unset, as does a stored
                        // DateTime.MinValue.
                        if (dbJobDTO.EndTime > DateTime.MinValue)
                        {
                            bizJobDTO.FinishedOn = (DateTime)dbJobDTO.EndTime;
                        }
                        break;
                    case JobTypes.Restore:
                        bizJobDTO = new RestoreJobDTO()
                        {
                            ID = dbJobDTO.JobId,
                            TemplateVersionID = dbJobDTO.TemplateVersionId,
                            State = (JobStateTypes)dbJobDTO.JobStateId,
                            Status = (JobStatusTypes)dbJobDTO.JobStatusId,
                            StartedOn = dbJobDTO.StartTime,
                            Error = tempError
                        };
                        if (dbJobDTO.EndTime > DateTime.MinValue)
                        {
                            bizJobDTO.FinishedOn = (DateTime)dbJobDTO.EndTime;
                        }
                        break;
                    case JobTypes.Replication:
                        bizJobDTO = new ReplicationJobDTO()
                        {
                            ID = dbJobDTO.JobId,
                            TemplateVersionID = dbJobDTO.TemplateVersionId,
                            State = (JobStateTypes)dbJobDTO.JobStateId,
                            Status = (JobStatusTypes)dbJobDTO.JobStatusId,
                            StartedOn = dbJobDTO.StartTime,
                            Error = tempError
                        };
                        if (dbJobDTO.EndTime > DateTime.MinValue)
                        {
                            bizJobDTO.FinishedOn = (DateTime)dbJobDTO.EndTime;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Overwrites each mapped field of an existing object and then sets its persistence state;
        /// does nothing if either argument is null.
        /// </summary>
        private static void TranslateFromDbToBiz(Zalvitec.ixleVan.Database.DataFacade.JobDTO dBJobDTO, JobDTO bizJobDTO)
        {
            if ((dBJobDTO != null) && (bizJobDTO != null))
            {
                bizJobDTO.ID = dBJobDTO.JobId; bizJobDTO.TemplateVersionID = dBJobDTO.TemplateVersionId;
                bizJobDTO.State = (JobStateTypes)dBJobDTO.JobStateId; bizJobDTO.Status = (JobStatusTypes)dBJobDTO.JobStatusId;
                bizJobDTO.StartedOn = dBJobDTO.StartTime;
                bizJobDTO.Error = string.IsNullOrEmpty(dBJobDTO.Error) ? dBJobDTO.Error : PasswordMasker.MaskInCommandString(dBJobDTO.Error);

                if (dBJobDTO.EndTime > DateTime.MinValue)
                {
                    bizJobDTO.FinishedOn = (DateTime)dBJobDTO.EndTime;
                }

                TranslatePersistenceStateFromDbToBiz(bizJobDTO);
            }
        }

        /// <summary>
        /// Works as the inverse of TranslateFromDbToBiz, but also writes JobTypeId from the
        /// business object's JobType, which the reverse direction does not read back.
        /// </summary>
        private static void TranslateFromBizToDb(JobDTO bizBackupJobDTO, out Zalvitec.ixleVan.Database.DataFacade.JobDTO dbJobDTO)
        {
            dbJobDTO = null;
            if (bizBackupJobDTO != null)
            {
                DateTime? finished = null;
                // Example: an unfinished job whose FinishedOn is DateTime.MinValue is stored with
                // a null EndTime, and reading that null EndTime back leaves FinishedOn unset.
                if (!bizBackupJobDTO.FinishedOn.Equals(DateTime.MinValue))
                    finished = bizBackupJobDTO.FinishedOn;

                dbJobDTO = new Zalvitec.ixleVan.Database.DataFacade.JobDTO()
                               {
                                   JobId = bizBackupJobDTO.ID,
                                   TemplateVersionId = bizBackupJobDTO.TemplateVersionID,
                                   JobStateId = (byte)bizBackupJobDTO.State,
                                   JobStatusId = (byte)bizBackupJobDTO.Status,
                                   JobTypeId = (byte)bizBackupJobDTO.JobType,
                                   StartTime = bizBackupJobDTO.StartedOn,
                                   EndTime = finished,
                                   Error = string.IsNullOrEmpty(bizBackupJobDTO.Error) ? bizBackupJobDTO.Error : PasswordMasker.MaskInCommandString(bizBackupJobDTO.Error)
                               };
                TranslatePersistenceStateFromBizToDb(bizBackupJobDTO, dbJobDTO);
            }
        }

        #endregion private methods
    }
}
