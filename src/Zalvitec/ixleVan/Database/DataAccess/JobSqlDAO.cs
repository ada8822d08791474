/*
 * Reads and maintains job records through stored procedures on the database from GetDatabase.
 * Search is the main path: it turns the template's filter fields into parameters and loads a Job
 * table and a Task table into a DataSet. It then builds a DTO per row and files each typed task
 * row into a backup, restore or replicate dictionary keyed by TaskId. The other methods are single
 * calls: a time-range reader query, a scalar count, and two non-query procedures that open their
 * own connection.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data;

using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;

namespace Zalvitec.ixleVan.Database.DataAccess
{
    public class JobSqlDAO : JobSqlDAOBase
    {
        /// <summary>
        /// The reader is wrapped in a NullableDataReader and disposed by the using block only after
        /// PopulateGeneratedDTOList has built the whole list.
        /// </summary>
        public List<JobDTO> SelectByStartTimeAndEndTime( System.DateTime startTime, System.DateTime endTime ){
            Zalvitec.DataAccess.Database db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand("vz__JobSelectByStartTimeAndEndTime");
            db.AddInParameter(cmd, STARTTIME_PARAMETER, DbType.DateTime, startTime);
            db.AddInParameter(cmd, ENDTIME_PARAMETER, DbType.DateTime, endTime);
            using (INullableDataReader reader = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                FillGeneratedColumns(reader);
                return PopulateGeneratedDTOList(reader);
            }
        }

        /// <summary>
        /// A task row whose type code is DBNull goes into taskDTOs only. Every other task row also
        /// gets one entry in the dictionary for its type, so each dictionary key is a TaskId that
        /// also appears in taskDTOs.
        /// </summary>
        public void Search(
            Zalvitec.ixleVan.Database.DataFacade.JobSearchTemplateDTO jobSearchTemplateDTO,
            out List<Zalvitec.ixleVan.Database.DataFacade.JobDTO> jobDTOs,
            out List<Zalvitec.ixleVan.Database.DataFacade.TaskDTO> taskDTOs,
            out Dictionary<System.Guid, BackupTaskDTO> backupTaskDTOs,
            out Dictionary<System.Guid, RestoreTaskDTO> restoreTaskDTOs,
            out Dictionary<System.Guid, ReplicateTaskDTO> replicateTaskDTOs)
        {
            Zalvitec.DataAccess.Database db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand("vz__JobSearch");
            // The template version id is sent when set; only when it is null does TemplateId go to
            // @TemplateId instead.
            db.AddInParameter(cmd, "@TemplateId", DbType.Guid, 0, jobSearchTemplateDTO.TemplateVersionId ?? jobSearchTemplateDTO.TemplateId);
            db.AddInParameter(cmd, JOBTYPEID_PARAMETER, DbType.Byte, 0, jobSearchTemplateDTO.JobTypeId);
            db.AddInParameter(cmd, JOBSTATUSID_PARAMETER, DbType.Byte, 0, jobSearchTemplateDTO.JobStatusId);
            db.AddInParameter(cmd, "@TaskStatusId", DbType.Byte, 0, jobSearchTemplateDTO.TaskStatusId);
            db.AddInParameter(cmd, "@FromDate", DbType.DateTime, 0, jobSearchTemplateDTO.FromDate);
            db.AddInParameter(cmd, "@ToDate", DbType.DateTime, 0, jobSearchTemplateDTO.ToDate);
            db.AddInParameter(cmd, "@InventorySourceConnectionId", DbType.Guid, 0, jobSearchTemplateDTO.InventorySourceConnectionId);
            db.AddInParameter(cmd, "@VirtualMachineName", DbType.String, 0, jobSearchTemplateDTO.VirtualMachineName);
            db.AddInParameter(cmd, "@RepositoryId", DbType.Guid, 0, jobSearchTemplateDTO.RepositoryId);

            DataSet ds = new DataSet();
            // The names Job and Task are the table names the two loops below look up, so they must
            // change together.
            db.LoadDataSet(cmd, ds, new string[] { "Job", "Task" });

            jobDTOs = new List<Zalvitec.ixleVan.Database.DataFacade.JobDTO>();

            foreach (DataRow row in ds.Tables["Job"].Rows)
            {
                // EndTime and Error pass through GetValue before their nullable or string cast.
                // Every other column is cast straight to a value type, so a DBNull there throws
                // InvalidCastException, which nothing in this loop catches.
                Zalvitec.ixleVan.Database.DataFacade.JobDTO jobDTO = new Zalvitec.ixleVan.Database.DataFacade.JobDTO(
                    ((System.Guid)(row["JobId"])), ((System.Guid)(row["TemplateVersionId"])), ((System.Byte)(row["JobStateId"])), ((System.Byte)(row["JobStatusId"])), ((System.Byte)(row["JobTypeId"])), ((System.DateTime)(row["StartTime"])), ((System.Nullable<System.DateTime>)(DAOBase<Zalvitec.ixleVan.Database.DataFacade.JobDTO>.GetValue(row["EndTime"]))), ((System.String)(DAOBase<Zalvitec.ixleVan.Database.DataFacade.JobDTO>.GetValue(row["Error"]))));
                jobDTO.MarkOld();
                jobDTOs.Add(jobDTO);

            }

            taskDTOs = new List<Zalvitec.ixleVan.Database.DataFacade.TaskDTO>();
            backupTaskDTOs = new Dictionary<System.Guid, BackupTaskDTO>();
            restoreTaskDTOs = new Dictionary<System.Guid, RestoreTaskDTO>();
            replicateTaskDTOs = new Dictionary<System.Guid, ReplicateTaskDTO>();
            foreach (DataRow row in ds.Tables["Task"].Rows)
            {
                // A null StartTime or EndTime becomes DateTime.MinValue wrapped in a Nullable, so
                // task times are never null here. A null TransportTypeId stays null. A null
                // BytesRead or BytesWritten becomes 0; otherwise the value is turned into text and
                // parsed back with decimal.Parse.
                Zalvitec.ixleVan.Database.DataFacade.TaskDTO taskDTO = new Zalvitec.ixleVan.Database.DataFacade.TaskDTO(
                    ((System.Guid)(row["TaskId"])), ((System.Guid)(row["JobId"])), ((System.Byte)(row["TaskStateId"])), ((System.Byte)(row["TaskStatusId"])), ((System.Byte)(row["TaskTypeId"])), ((System.String)(row["VmUuid"])), ((System.String)(row["VmName"])), new Nullable<DateTime>((DateTime)(row["StartTime"] == DBNull.Value ? DateTime.MinValue : row["StartTime"])), new Nullable<DateTime>((DateTime)(row["EndTime"] == DBNull.Value ? DateTime.MinValue : row["EndTime"])), ((System.String)(DAOBase<Zalvitec.ixleVan.Database.DataFacade.JobDTO>.GetValue(row["Error"]))), ((System.Boolean)(row["FiberToLanFailover"])), ((System.Nullable<System.Byte>)(row["TransportTypeId"] == DBNull.Value ? null : row["TransportTypeId"])), (DAOBase<Zalvitec.ixleVan.Database.DataFacade.JobDTO>.GetValue(row["VirtualApplianceId"]) as System.Nullable<System.Guid>), (row["BytesRead"] == DBNull.Value ? 0 : decimal.Parse(row["BytesRead"].ToString())), (row["BytesWritten"] == DBNull.Value ? 0 : decimal.Parse(row["BytesWritten"].ToString())));
                taskDTO.MarkOld();
                taskDTOs.Add(taskDTO);
                // The subtype is chosen from the column at ordinal 4, read by position rather than
                // by name, so the Task result set must keep the type code there.
                if (row[4] != DBNull.Value)
                {
                    // Any InvalidCastException in this block, from Convert.ToInt32 or from a
                    // column cast in a subtype constructor, is replaced by a plain Exception that
                    // does not carry the original. The Unexpected task type exception is not
                    // caught and passes through as thrown.
                    try
                    {
                        if (Convert.ToInt32(row[4]).Equals((Int32)Zalvitec.ixleVan.Database.DataFacade.TaskType.Backup))
                        {
                            // A null backup inventory source connection id becomes Guid.Empty, so
                            // the nullable passed on always has a value. RepositoryId and
                            // RepositoryDisplayName are cast directly and fail on DBNull.
                            Zalvitec.ixleVan.Database.DataFacade.BackupTaskDTO backupTaskDTO = new Zalvitec.ixleVan.Database.DataFacade.BackupTaskDTO(
                                ((System.Guid)(row["TaskId"])), new Nullable<Guid>(row["backuptask_inventorysourceconnectionid"] == DBNull.Value ? Guid.Empty : (Guid)row["backuptask_inventorysourceconnectionid"]), ((System.Guid)(row["RepositoryId"])), ((System.Nullable<System.Guid>)(DAOBase<Zalvitec.ixleVan.Database.DataFacade.JobDTO>.GetValue(row["backuptask_savepointid"]))));
                            backupTaskDTO.RepositoryDisplayName = (string) row["backuptask_repositorydisplayname"];
                            backupTaskDTO.MarkOld();
                            // Dictionary.Add throws ArgumentException if two rows share a TaskId,
                            // and the catch below does not convert it.
                            backupTaskDTOs.Add(backupTaskDTO.TaskId, backupTaskDTO);
                        }
                        else
                        {
                            if (Convert.ToInt32(row[4]).Equals((Int32)Zalvitec.ixleVan.Database.DataFacade.TaskType.Restore))
                            {
                                // Every restore column is cast directly, so all four must be
                                // non-null on a restore row.
                                Zalvitec.ixleVan.Database.DataFacade.RestoreTaskDTO restoreTaskDTO = new Zalvitec.ixleVan.Database.DataFacade.RestoreTaskDTO(
                                    ((System.Guid)(row["TaskId"])), ((System.Guid)(row["restoretask_savepointid"])), ((System.Guid)(row["restoretask_inventorysourceconnectionid"])), ((System.Byte)(row["restoretask_restoretype"])));
                                restoreTaskDTO.MarkOld();
                                restoreTaskDTOs.Add(restoreTaskDTO.TaskId, restoreTaskDTO);
                            }
                            else
                            {
                                if (Convert.ToInt32(row[4]).Equals((Int32)Zalvitec.ixleVan.Database.DataFacade.TaskType.Replicate))
                                {
                                    // The target VM uuid is read with as string, so DBNull gives
                                    // null. The two empty strings and two false values are fixed
                                    // arguments, not columns. VirtualApplianceId is read again
                                    // from the same row used for the TaskDTO.
                                    Zalvitec.ixleVan.Database.DataFacade.ReplicateTaskDTO replicateTaskDTO = new Zalvitec.ixleVan.Database.DataFacade.ReplicateTaskDTO(
                                        ((System.Guid)(row["TaskId"])), ((System.Guid)(row["replicationtask_inventorysourceconnectionid"])), (row["replicatetask_targetvirtualmachineuuid"]) as string, string.Empty, string.Empty, false, false, ((System.Nullable<System.Guid>)(DAOBase<Zalvitec.ixleVan.Database.DataFacade.JobDTO>.GetValue(row["VirtualApplianceId"]))), ((System.String)DAOBase<Zalvitec.ixleVan.Database.DataFacade.JobDTO>.GetValue(row["replicatetemplatetask_targetHostMoRefId"])));
                                    replicateTaskDTO.MarkOld();
                                    replicateTaskDTOs.Add(replicateTaskDTO.TaskId, replicateTaskDTO);
                                }
                                else
                                {
                                    // A type code matching none of Backup, Restore or Replicate
                                    // aborts the whole search, so a new task type needs its own
                                    // branch here.
                                    throw new Exception("Unexpected task type");
                                }
                            }
                        }
                    }
                    catch (InvalidCastException)
                    {
                        throw new Exception("Error evaluating task type");
                    }
                }
            }
        }
        

        /// <summary>
        /// The procedure runs on a connection that is created, assigned to the command and opened
        /// here, then disposed by the using block. GetCurrentTransaction is not consulted, so this
        /// does not take part in a transaction begun elsewhere.
        /// </summary>
        public void CleanUpStrandedJobs()
        {
            Zalvitec.DataAccess.Database db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand("vz__CleanUpStrandedJobs");
            using (cmd.Connection = db.CreateConnection())
            {
                cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The (int) cast unboxes the scalar, so it must be a boxed Int32. A null result throws
        /// NullReferenceException, and DBNull or another numeric type throws InvalidCastException.
        /// </summary>
        public int SelectByStartTimeAndErrored(System.DateTime time)
        {
            Zalvitec.DataAccess.Database db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand("vz__JobSelectByStartTimeAndErrored");
            db.AddInParameter(cmd, STARTTIME_PARAMETER, DbType.DateTime, time);
            return (int)db.ExecuteScalar(cmd);
        }

        /// <summary>
        /// Sends the cutoff to vz__PurgeData and runs it on its own opened connection, the same way
        /// as CleanUpStrandedJobs.
        /// </summary>
        public void PurgeData(System.DateTime dateTime)
        {
            Zalvitec.DataAccess.Database db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand("vz__PurgeData");
            db.AddInParameter(cmd, CUTOFFDATE_PARAMETER, DbType.DateTime, dateTime);
            using(cmd.Connection = db.CreateConnection())
            {
                cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
        }



    }
}
