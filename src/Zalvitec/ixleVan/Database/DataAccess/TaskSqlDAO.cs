/*
 * Reads task rows through stored procedures. GetTaskFromReader builds one TaskDTO from a reader
 * that the caller has already positioned. The two list queries wrap the reader, then call
 * FillGeneratedColumns and then PopulateGeneratedDTOList. SelectByStartTimeAndErrored returns a
 * single integer from ExecuteScalar.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.Common;
using System.Data;
using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;


namespace Zalvitec.ixleVan.Database.DataAccess
{
    using Database = Zalvitec.DataAccess.Database;
    public class TaskSqlDAO : TaskSqlDAOBase
    {
        /// <summary>
        /// Does not call Read, so the caller must already have advanced the reader to a row.
        /// FillGeneratedColumns runs before any of the column fields below are used as keys.
        /// Nullable getters are used only for start time, end time, error, transport type and
        /// virtual appliance id; the other columns must hold values.
        /// </summary>
        public TaskDTO GetTaskFromReader(INullableDataReader rdr)
        {
            FillGeneratedColumns(rdr);

            return new TaskDTO(
                rdr.GetGuid(taskIdColumn),
                rdr.GetGuid(jobIdColumn),
                rdr.GetByte(taskStateIdColumn),
                rdr.GetByte(taskStatusIdColumn),
                rdr.GetByte(taskTypeIdColumn),
                rdr.GetString(vmUuidColumn),
                rdr.GetString(vmNameColumn),
                rdr.GetNullableDateTime(startTimeColumn),
                rdr.GetNullableDateTime(endTimeColumn),
                rdr.GetNullableString(errorColumn),
                rdr.GetBoolean(fiberToLanFailoverColumn),
                rdr.GetNullableByte(transportTypeIdColumn),
                rdr.GetNullableGuid(virtualApplianceIdColumn),
                rdr.GetDecimal(bytesReadColumn),
                rdr.GetDecimal(bytesWrittenColumn));
        }

        public List<TaskDTO> SelectByJobIdAndTaskTypeIdAndTaskStatusId(Guid jobId, Int32 taskTypeId, Int32 taskStatusId)
        {
            
            Database db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand("vz__TaskSelectByJobIdAndTaskTypeIdAndTaskStatusId");

            db.AddInParameter(cmd, JOBID_PARAMETER, DbType.Guid, jobId);
            db.AddInParameter(cmd, TASKTYPEID_PARAMETER, DbType.Int32, taskTypeId);
            db.AddInParameter(cmd, TASKSTATUSID_PARAMETER, DbType.Int32, taskStatusId);

            using (INullableDataReader dataReader = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                FillGeneratedColumns(dataReader);

                return this.PopulateGeneratedDTOList(dataReader);
            }
        }
        
        public Int32 SelectByStartTimeAndErrored(DateTime time)
        {
            Database db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand("vz__TaskSelectByStartTimeAndErrored");

            db.AddInParameter(cmd, STARTTIME_PARAMETER, DbType.DateTime, time);

            // The scalar is unboxed straight to Int32, so the procedure must return a non-null int
            // in the first column of the first row. A null, a DBNull or any other numeric type
            // makes this cast throw.
            Int32 returnValue = (Int32)db.ExecuteScalar(cmd);

            return returnValue;
        }

        public List<TaskDTO> SelectAbortedTasksSince(DateTime dateTime)
        {
            Database database = GetDatabase();

            DbCommand command = database.GetStoredProcCommand("vz__TaskSelectAbortedTasksSince");
            // This parameter name is given without the @ prefix that the other parameters use.
            database.AddInParameter(command, "SinceDateTime", DbType.DateTime, dateTime);

            using (INullableDataReader dataReader = new NullableDataReader( database.ExecuteReader(command)))
            {
                FillGeneratedColumns(dataReader);

                return PopulateGeneratedDTOList(dataReader);
            }
        }
    }



}
