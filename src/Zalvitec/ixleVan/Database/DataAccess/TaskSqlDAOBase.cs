/*
 * Maps task rows between stored procedures and TaskDTO objects, with one select method per filter
 * the procedures offer. Each write binds all fifteen DTO properties, or just the id for a delete,
 * to named parameters. It runs on the database's current transaction when one exists, otherwise on
 * its own, and then updates the DTO's old/new marking. Each read runs a procedure and passes the
 * reader to FillGeneratedColumns, which records where each known column sits. PopulateGeneratedDTO
 * or PopulateGeneratedDTOList then builds DTOs by those recorded positions, so the column fields
 * are shared per-instance state that must be refilled from every new reader.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;

namespace Zalvitec.ixleVan.Database.DataAccess
{
	using Database = Zalvitec.DataAccess.Database;

	public abstract class TaskSqlDAOBase : DAOBase<TaskDTO>
	{
		protected const string TASKID_PARAMETER = "@TaskId";
		protected const string JOBID_PARAMETER = "@JobId";
		/// <summary>
		/// The state, status, type and transport ids are sent as DbType.Byte and read back with
		/// byte getters, so their values stay within 0 to 255.
		/// </summary>
		protected const string TASKSTATEID_PARAMETER = "@TaskStateId";
		protected const string TASKSTATUSID_PARAMETER = "@TaskStatusId";
		protected const string TASKTYPEID_PARAMETER = "@TaskTypeId";
		protected const string VMUUID_PARAMETER = "@VmUuid";
		protected const string VMNAME_PARAMETER = "@VmName";
		protected const string STARTTIME_PARAMETER = "@StartTime";
		protected const string ENDTIME_PARAMETER = "@EndTime";
		protected const string ERROR_PARAMETER = "@Error";
		protected const string FIBERTOLANFAILOVER_PARAMETER = "@FiberToLanFailover";
		protected const string TRANSPORTTYPEID_PARAMETER = "@TransportTypeId";
		protected const string VIRTUALAPPLIANCEID_PARAMETER = "@VirtualApplianceId";
		protected const string BYTESREAD_PARAMETER = "@BytesRead";
		protected const string BYTESWRITTEN_PARAMETER = "@BytesWritten";

		/// <summary>
		/// Column positions in the most recent result set. FillGeneratedColumns sets them and both
		/// populate methods read them. All are zero until the first fill.
		/// </summary>
		protected int taskIdColumn;
		protected int jobIdColumn;
		protected int taskStateIdColumn;
		protected int taskStatusIdColumn;
		protected int taskTypeIdColumn;
		protected int vmUuidColumn;
		protected int vmNameColumn;
		protected int startTimeColumn;
		protected int endTimeColumn;
		protected int errorColumn;
		protected int fiberToLanFailoverColumn;
		protected int transportTypeIdColumn;
		protected int virtualApplianceIdColumn;
		protected int bytesReadColumn;
		protected int bytesWrittenColumn;

		internal TaskSqlDAOBase()
		{
			
		}
		
		/// <summary>
		/// Insert and Update bind the same fifteen parameters in the same order. A column added to
		/// the task procedures needs a constant, a binding in both methods, a column field, a case
		/// in FillGeneratedColumns and a constructor argument in both populate methods.
		/// </summary>
		public override void Insert(TaskDTO dto)
		{
			Database db = GetDatabase();
			DbCommand cmd = db.GetStoredProcCommand("vz_TaskInsert");

			db.AddInParameter(cmd, TASKID_PARAMETER, DbType.Guid, dto.TaskId);
			db.AddInParameter(cmd, JOBID_PARAMETER, DbType.Guid, dto.JobId);
			db.AddInParameter(cmd, TASKSTATEID_PARAMETER, DbType.Byte, dto.TaskStateId);
			db.AddInParameter(cmd, TASKSTATUSID_PARAMETER, DbType.Byte, dto.TaskStatusId);
			db.AddInParameter(cmd, TASKTYPEID_PARAMETER, DbType.Byte, dto.TaskTypeId);
			// VmUuid is bound as a fixed-length string, while VmName and Error use the
			// variable-length string type.
			db.AddInParameter(cmd, VMUUID_PARAMETER, DbType.StringFixedLength, dto.VmUuid);
			db.AddInParameter(cmd, VMNAME_PARAMETER, DbType.String, dto.VmName);
			db.AddInParameter(cmd, STARTTIME_PARAMETER, DbType.DateTime, dto.StartTime);
			db.AddInParameter(cmd, ENDTIME_PARAMETER, DbType.DateTime, dto.EndTime);
			db.AddInParameter(cmd, ERROR_PARAMETER, DbType.String, dto.Error);
			db.AddInParameter(cmd, FIBERTOLANFAILOVER_PARAMETER, DbType.Boolean, dto.FiberToLanFailover);
			db.AddInParameter(cmd, TRANSPORTTYPEID_PARAMETER, DbType.Byte, dto.TransportTypeId);
			db.AddInParameter(cmd, VIRTUALAPPLIANCEID_PARAMETER, DbType.Guid, dto.VirtualApplianceId);
			// The byte counters travel as DbType.Decimal and are read back with GetDecimal.
			db.AddInParameter(cmd, BYTESREAD_PARAMETER, DbType.Decimal, dto.BytesRead);
			db.AddInParameter(cmd, BYTESWRITTEN_PARAMETER, DbType.Decimal, dto.BytesWritten);
			// When a transaction is current, the command joins it, so this insert commits or rolls
			// back with the rest of that work.
			DbTransaction transaction = db.GetCurrentTransaction();
			if (transaction != null)
			{
				db.ExecuteNonQuery(cmd, transaction);
			}
			else
			{
				using (DbConnection conn = db.CreateConnection())
				{
					conn.Open();
					db.ExecuteNonQuery(cmd);
				}
			}

			// The DTO is marked old only after the command returns without throwing, so a failed
			// insert leaves the DTO's marking unchanged.
			dto.MarkOld();
			return;
		}
		
		/// <summary>
		/// The single-row lookup returns null when no task has this id. It reads only the first row
		/// of the result.
		/// </summary>
		public TaskDTO SelectByTaskId(Guid taskId)
		{
			Database db = GetDatabase();
			DbCommand cmd = db.GetStoredProcCommand("vz_TaskSelectByTaskId");

			db.AddInParameter(cmd, TASKID_PARAMETER, DbType.Guid, taskId);
			
			using(INullableDataReader rdr = new NullableDataReader(db.ExecuteReader(cmd)))
			{
				FillGeneratedColumns(rdr);
				return PopulateGeneratedDTO(rdr);
			}
		}
		
		/// <summary>
		/// Every list select follows the same order: build the command, open a reader, map the
		/// columns, then build one DTO per row. An empty result gives an empty list, not null.
		/// </summary>
		public List<TaskDTO> SelectAll()
		{
			Database db = GetDatabase();
			DbCommand cmd = db.GetStoredProcCommand("vz_TaskSelectAll");

			using(INullableDataReader rdr = new NullableDataReader(db.ExecuteReader(cmd)))
			{
				FillGeneratedColumns(rdr);
				return PopulateGeneratedDTOList(rdr);
			}
		}
		
		/// <summary>
		/// Each filtered select binds the same parameter constant that Insert uses for that column.
		/// The filter itself is applied by the named procedure.
		/// </summary>
		public List<TaskDTO> SelectByJobId(Guid jobId)
		{
			Database db = GetDatabase();
			DbCommand cmd = db.GetStoredProcCommand("vz_TaskSelectByJobId");

			db.AddInParameter(cmd, JOBID_PARAMETER, DbType.Guid, jobId);
			
			using(INullableDataReader rdr = new NullableDataReader(db.ExecuteReader(cmd)))
			{
				FillGeneratedColumns(rdr);
				return PopulateGeneratedDTOList(rdr);
			}
		}
		
		public List<TaskDTO> SelectByTaskStateId(byte taskStateId)
		{
			Database db = GetDatabase();
			DbCommand cmd = db.GetStoredProcCommand("vz_TaskSelectByTaskStateId");

			db.AddInParameter(cmd, TASKSTATEID_PARAMETER, DbType.Byte, taskStateId);
			
			using(INullableDataReader rdr = new NullableDataReader(db.ExecuteReader(cmd)))
			{
				FillGeneratedColumns(rdr);
				return PopulateGeneratedDTOList(rdr);
			}
		}
		
		public List<TaskDTO> SelectByTaskStatusId(byte taskStatusId)
		{
			Database db = GetDatabase();
			DbCommand cmd = db.GetStoredProcCommand("vz_TaskSelectByTaskStatusId");

			db.AddInParameter(cmd, TASKSTATUSID_PARAMETER, DbType.Byte, taskStatusId);
			
			using(INullableDataReader rdr = new NullableDataReader(db.ExecuteReader(cmd)))
			{
				FillGeneratedColumns(rdr);
				return PopulateGeneratedDTOList(rdr);
			}
		}
		
		public List<TaskDTO> SelectByTaskTypeId(byte taskTypeId)
		{
			Database db = GetDatabase();
			DbCommand cmd = db.GetStoredProcCommand("vz_TaskSelectByTaskTypeId");

			db.AddInParameter(cmd, TASKTYPEID_PARAMETER, DbType.Byte, taskTypeId);
			
			using(INullableDataReader rdr = new NullableDataReader(db.ExecuteReader(cmd)))
			{
				FillGeneratedColumns(rdr);
				return PopulateGeneratedDTOList(rdr);
			}
		}
		
		public List<TaskDTO> SelectByTransportTypeId(byte transportTypeId)
		{
			Database db = GetDatabase();
			DbCommand cmd = db.GetStoredProcCommand("vz_TaskSelectByTransportTypeId");

			db.AddInParameter(cmd, TRANSPORTTYPEID_PARAMETER, DbType.Byte, transportTypeId);
			
			using(INullableDataReader rdr = new NullableDataReader(db.ExecuteReader(cmd)))
			{
				FillGeneratedColumns(rdr);
				return PopulateGeneratedDTOList(rdr);
			}
		}
		
		public List<TaskDTO> SelectByVirtualApplianceId(Guid virtualApplianceId)
		{
			Database db = GetDatabase();
			DbCommand cmd = db.GetStoredProcCommand("vz_TaskSelectByVirtualApplianceId");

			db.AddInParameter(cmd, VIRTUALAPPLIANCEID_PARAMETER, DbType.Guid, virtualApplianceId);
			
			using(INullableDataReader rdr = new NullableDataReader(db.ExecuteReader(cmd)))
			{
				FillGeneratedColumns(rdr);
				return PopulateGeneratedDTOList(rdr);
			}
		}
		
		/// <summary>
		/// The two combined filters bind the job id first and then the second key. The procedure
		/// receives them by parameter name.
		/// </summary>
		public List<TaskDTO> SelectByJobIdAndTaskTypeId(Guid jobId, byte taskTypeId)
		{
			Database db = GetDatabase();
			DbCommand cmd = db.GetStoredProcCommand("vz_TaskSelectByJobIdAndTaskTypeId");

			db.AddInParameter(cmd, JOBID_PARAMETER, DbType.Guid, jobId);
			db.AddInParameter(cmd, TASKTYPEID_PARAMETER, DbType.Byte, taskTypeId);
			
			using(INullableDataReader rdr = new NullableDataReader(db.ExecuteReader(cmd)))
			{
				FillGeneratedColumns(rdr);
				return PopulateGeneratedDTOList(rdr);
			}
		}
		
		public List<TaskDTO> SelectByJobIdAndTaskStatusId(Guid jobId, byte taskStatusId)
		{
			Database db = GetDatabase();
			DbCommand cmd = db.GetStoredProcCommand("vz_TaskSelectByJobIdAndTaskStatusId");

			db.AddInParameter(cmd, JOBID_PARAMETER, DbType.Guid, jobId);
			db.AddInParameter(cmd, TASKSTATUSID_PARAMETER, DbType.Byte, taskStatusId);
			
			using(INullableDataReader rdr = new NullableDataReader(db.ExecuteReader(cmd)))
			{
				FillGeneratedColumns(rdr);
				return PopulateGeneratedDTOList(rdr);
			}
		}
		
		/// <summary>
		/// Update sends every column, not only the ones that changed, so each DTO property is
		/// written back as it stands.
		/// </summary>
		public override void Update(TaskDTO dto)
		{
			Database db = GetDatabase();
			DbCommand cmd = db.GetStoredProcCommand("vz_TaskUpdate");

			db.AddInParameter(cmd, TASKID_PARAMETER, DbType.Guid, dto.TaskId);
			db.AddInParameter(cmd, JOBID_PARAMETER, DbType.Guid, dto.JobId);
			db.AddInParameter(cmd, TASKSTATEID_PARAMETER, DbType.Byte, dto.TaskStateId);
			db.AddInParameter(cmd, TASKSTATUSID_PARAMETER, DbType.Byte, dto.TaskStatusId);
			db.AddInParameter(cmd, TASKTYPEID_PARAMETER, DbType.Byte, dto.TaskTypeId);
			db.AddInParameter(cmd, VMUUID_PARAMETER, DbType.StringFixedLength, dto.VmUuid);
			db.AddInParameter(cmd, VMNAME_PARAMETER, DbType.String, dto.VmName);
			db.AddInParameter(cmd, STARTTIME_PARAMETER, DbType.DateTime, dto.StartTime);
			db.AddInParameter(cmd, ENDTIME_PARAMETER, DbType.DateTime, dto.EndTime);
			db.AddInParameter(cmd, ERROR_PARAMETER, DbType.String, dto.Error);
			db.AddInParameter(cmd, FIBERTOLANFAILOVER_PARAMETER, DbType.Boolean, dto.FiberToLanFailover);
			db.AddInParameter(cmd, TRANSPORTTYPEID_PARAMETER, DbType.Byte, dto.TransportTypeId);
			db.AddInParameter(cmd, VIRTUALAPPLIANCEID_PARAMETER, DbType.Guid, dto.VirtualApplianceId);
			db.AddInParameter(cmd, BYTESREAD_PARAMETER, DbType.Decimal, dto.BytesRead);
			db.AddInParameter(cmd, BYTESWRITTEN_PARAMETER, DbType.Decimal, dto.BytesWritten);
			// The transaction choice is the same as in Insert, so an update inside a current
			// transaction stays part of it.
			DbTransaction transaction = db.GetCurrentTransaction();
			if (transaction != null)
			{
				db.ExecuteNonQuery(cmd, transaction);
			}
			else
			{
				using (DbConnection conn = db.CreateConnection())
				{
					conn.Open();
					db.ExecuteNonQuery(cmd);
				}
			}
			
			dto.MarkOld();
			return;
		}

		/// <summary>
		/// Only the task id is bound. After the command completes, the DTO is marked new, the
		/// reverse of what Insert and Update do.
		/// </summary>
		public override void Delete(TaskDTO dto)
		{
			Database db = GetDatabase();
			DbCommand cmd = db.GetStoredProcCommand("vz_TaskDelete");

			db.AddInParameter(cmd, TASKID_PARAMETER, DbType.Guid, dto.TaskId);
			DbTransaction transaction = db.GetCurrentTransaction();
			if (transaction != null)
			{
				db.ExecuteNonQuery(cmd, transaction);
			}
			else
			{
				using (DbConnection conn = db.CreateConnection())
				{
					conn.Open();
					db.ExecuteNonQuery(cmd);
				}
			}

			dto.MarkNew();
		}

		/// <summary>
		/// StartTime, EndTime, Error, TransportTypeId and VirtualApplianceId are read through the
		/// nullable getters, and every other column through a plain getter. Changing a column's
		/// nullability needs the matching getter here and in PopulateGeneratedDTO. The argument
		/// order must follow the TaskDTO constructor.
		/// </summary>
		protected List<TaskDTO> PopulateGeneratedDTOList(INullableDataReader rdr)
		{
			List<TaskDTO> result = new List<TaskDTO>();
			while (rdr.Read())
			{
				TaskDTO dto = new TaskDTO(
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
					rdr.GetDecimal(bytesWrittenColumn)
				);
				// Rows built from the database are marked old, the same state Insert and Update
				// leave behind.
				dto.MarkOld();
				result.Add(dto);
			}
			
			return result;
		}
		
		/// <summary>
		/// Reads at most one row: null when the reader has no rows, otherwise a DTO from the first
		/// row, with any later rows left unread.
		/// </summary>
		protected TaskDTO PopulateGeneratedDTO(INullableDataReader rdr)
		{
			TaskDTO result = null;
			if (rdr.Read())
			{
				result = new TaskDTO(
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
					rdr.GetDecimal(bytesWrittenColumn)
				);
				result.MarkOld();
			}

			return result;
		}
		
		/// <summary>
		/// Name matching is exact and case-sensitive, and unlisted names are skipped because there
		/// is no default case. A listed column missing from the result keeps its field at the
		/// earlier value. For a result ordered JobId, TaskId, BytesRead, jobIdColumn becomes 0,
		/// taskIdColumn 1 and bytesReadColumn 2.
		/// </summary>
		protected void FillGeneratedColumns(IDataReader rdr)
		{
			for (int i = 0; i < rdr.FieldCount; i++)
			{
				switch (rdr.GetName(i))
				{
					case "TaskId":
						this.taskIdColumn = i;
						break;
					case "JobId":
						this.jobIdColumn = i;
						break;
					case "TaskStateId":
						this.taskStateIdColumn = i;
						break;
					case "TaskStatusId":
						this.taskStatusIdColumn = i;
						break;
					case "TaskTypeId":
						this.taskTypeIdColumn = i;
						break;
					case "VmUuid":
						this.vmUuidColumn = i;
						break;
					case "VmName":
						this.vmNameColumn = i;
						break;
					case "StartTime":
						this.startTimeColumn = i;
						break;
					case "EndTime":
						this.endTimeColumn = i;
						break;
					case "Error":
						this.errorColumn = i;
						break;
					case "FiberToLanFailover":
						this.fiberToLanFailoverColumn = i;
						break;
					case "TransportTypeId":
						this.transportTypeIdColumn = i;
						break;
					case "VirtualApplianceId":
						this.virtualApplianceIdColumn = i;
						break;
					case "BytesRead":
						this.bytesReadColumn = i;
						break;
					case "BytesWritten":
						this.bytesWrittenColumn = i;
						break;
				}	
			}
		}
	}
}
