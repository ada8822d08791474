/*
 * Maps backup-task records between BackupTaskDTO objects and database stored procedures, with
 * lookups by task id and by each of three other ids. Insert and Update bind all four Guid
 * properties as parameters. Like Delete, they run in the current transaction when there is one,
 * and otherwise on a newly opened connection. Every read calls FillGeneratedColumns to find column
 * ordinals by name before a Populate method builds DTOs with them. Each read overwrites the
 * ordinals stored in instance fields. Insert and Update mark the DTO old afterward, while Delete
 * marks it new.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;

namespace Zalvitec.ixleVan.Database.DataAccess
{
	using Database = Zalvitec.DataAccess.Database;
	#region BackupTaskSqlDAOBase Class

	/// <summary>
	/// This class is the base class for every tables that relates to a physical table in the database.
	/// </summary>
	public abstract class BackupTaskSqlDAOBase : DAOBase<BackupTaskDTO>
	{
		protected const string TASKID_PARAMETER = "@TaskId";
		protected const string INVENTORYSOURCECONNECTIONID_PARAMETER = "@InventorySourceConnectionId";
		protected const string REPOSITORYID_PARAMETER = "@RepositoryId";
		protected const string SAVEPOINTID_PARAMETER = "@SavePointId";
	
		// Ordinal column for each property
		protected int taskIdColumn;
		protected int inventorySourceConnectionIdColumn;
		protected int repositoryIdColumn;
		protected int savePointIdColumn;

		internal BackupTaskSqlDAOBase() {}

		public override void Insert(BackupTaskDTO dto)
		{
			Database database = GetDatabase();
			DbCommand cmd = database.GetStoredProcCommand("vz_BackupTaskInsert");
			
			database.AddInParameter(cmd, TASKID_PARAMETER, DbType.Guid, dto.TaskId);
			database.AddInParameter(cmd, INVENTORYSOURCECONNECTIONID_PARAMETER, DbType.Guid, dto.InventorySourceConnectionId);
			database.AddInParameter(cmd, REPOSITORYID_PARAMETER, DbType.Guid, dto.RepositoryId);
			database.AddInParameter(cmd, SAVEPOINTID_PARAMETER, DbType.Guid, dto.SavePointId);
			
			// With a current transaction, this insert becomes part of it. Without one, a
			// connection is opened just for this call and disposed when the using block exits.
			DbTransaction trans = database.GetCurrentTransaction();
			if (trans != null)
				database.ExecuteNonQuery(cmd, trans);
			else
				using(DbConnection connection = database.CreateConnection())
				{
					connection.Open();
					database.ExecuteNonQuery(cmd);
				}

			// Reached only if ExecuteNonQuery did not throw, so the DTO changes state only after
			// the insert command completes.
			dto.MarkOld();
		}
		
		public BackupTaskDTO SelectByTaskId(Guid taskId)
		{
			Database database = GetDatabase();
			DbCommand cmd = database.GetStoredProcCommand("vz_BackupTaskSelectByTaskId");
			
			database.AddInParameter(cmd, TASKID_PARAMETER, DbType.Guid, taskId);
			
			using (INullableDataReader rdr = (new NullableDataReader(database.ExecuteReader(cmd))))
			{
				FillGeneratedColumns(rdr);
				// Yields null when no task has this id; at most one row is consumed.
				return PopulateGeneratedDTO(rdr);
			}
		}

		public List<BackupTaskDTO> SelectAll()
		{
			Database database = GetDatabase();
			DbCommand cmd = database.GetStoredProcCommand("vz_BackupTaskSelectAll");
			
			using (INullableDataReader rdr = (new NullableDataReader(database.ExecuteReader(cmd))))
			{
				FillGeneratedColumns(rdr);
				return PopulateGeneratedDTOList(rdr);
			}
		}

		/// <summary>
		/// This lookup and the next two differ only in procedure and parameter. Each returns every
		/// matching task, or an empty list when none match.
		/// </summary>
		public List<BackupTaskDTO> SelectByInventorySourceConnectionId(Guid inventorySourceConnectionId)
		{
			Database database = GetDatabase();
			DbCommand cmd = database.GetStoredProcCommand("vz_BackupTaskSelectByInventorySourceConnectionId");
			
			database.AddInParameter(cmd, INVENTORYSOURCECONNECTIONID_PARAMETER, DbType.Guid, inventorySourceConnectionId);
			
			using (INullableDataReader rdr = (new NullableDataReader(database.ExecuteReader(cmd))))
			{
				FillGeneratedColumns(rdr);
				return PopulateGeneratedDTOList(rdr);
			}
		}

		public List<BackupTaskDTO> SelectByRepositoryId(Guid repositoryId)
		{
			Database database = GetDatabase();
			DbCommand cmd = database.GetStoredProcCommand("vz_BackupTaskSelectByRepositoryId");
			
			database.AddInParameter(cmd, REPOSITORYID_PARAMETER, DbType.Guid, repositoryId);
			
			using (INullableDataReader rdr = (new NullableDataReader(database.ExecuteReader(cmd))))
			{
				FillGeneratedColumns(rdr);
				return PopulateGeneratedDTOList(rdr);
			}
		}

		public List<BackupTaskDTO> SelectBySavePointId(Guid savePointId)
		{
			Database database = GetDatabase();
			DbCommand cmd = database.GetStoredProcCommand("vz_BackupTaskSelectBySavePointId");
			
			database.AddInParameter(cmd, SAVEPOINTID_PARAMETER, DbType.Guid, savePointId);
			
			using (INullableDataReader rdr = (new NullableDataReader(database.ExecuteReader(cmd))))
			{
				FillGeneratedColumns(rdr);
				return PopulateGeneratedDTOList(rdr);
			}
		}

		public override void Update(BackupTaskDTO dto)
		{
			Database database = GetDatabase();
			DbCommand cmd = database.GetStoredProcCommand("vz_BackupTaskUpdate");
			
			database.AddInParameter(cmd, TASKID_PARAMETER, DbType.Guid, dto.TaskId);
			database.AddInParameter(cmd, INVENTORYSOURCECONNECTIONID_PARAMETER, DbType.Guid, dto.InventorySourceConnectionId);
			database.AddInParameter(cmd, REPOSITORYID_PARAMETER, DbType.Guid, dto.RepositoryId);
			database.AddInParameter(cmd, SAVEPOINTID_PARAMETER, DbType.Guid, dto.SavePointId);
			
			// The same transaction rule as Insert applies: the current transaction is used when
			// present, otherwise a short-lived opened connection.
			DbTransaction trans = database.GetCurrentTransaction();
			if (trans != null)
				database.ExecuteNonQuery(cmd, trans);
			else
				using(DbConnection connection = database.CreateConnection())
				{
					connection.Open();
					database.ExecuteNonQuery(cmd);
				}

			dto.MarkOld();
		}

		public override void Delete(BackupTaskDTO dto)
		{
			Database database = GetDatabase();
			DbCommand cmd = database.GetStoredProcCommand("vz_BackupTaskDelete");
			
			// Only the key is bound, so the procedure receives the task id alone.
			database.AddInParameter(cmd, TASKID_PARAMETER, DbType.Guid, dto.TaskId);
			
			DbTransaction trans = database.GetCurrentTransaction();
			if (trans != null)
				database.ExecuteNonQuery(cmd, trans);
			else
				using(DbConnection connection = database.CreateConnection())
				{
					connection.Open();
					database.ExecuteNonQuery(cmd);
				}

			// The DTO keeps its field values after the row is removed; only its state flag changes
			// here.
			dto.MarkNew();
		}

		protected List<BackupTaskDTO> PopulateGeneratedDTOList(INullableDataReader rdr)
		{
			List<BackupTaskDTO> DTOList = new List<BackupTaskDTO>();

			while (rdr.Read())
			{
				// The two ids read with GetNullableGuid may come back as database NULL. TaskId and
				// RepositoryId use GetGuid, so they are read as required values.
				BackupTaskDTO dto = new BackupTaskDTO(
				rdr.GetGuid(taskIdColumn), // TaskId
				rdr.GetNullableGuid(inventorySourceConnectionIdColumn), // InventorySourceConnectionId
				rdr.GetGuid(repositoryIdColumn), // RepositoryId
				rdr.GetNullableGuid(savePointIdColumn)); // SavePointId

				dto.MarkOld();
				DTOList.Add(dto);
			}
			return DTOList;
		}

		protected BackupTaskDTO PopulateGeneratedDTO(INullableDataReader rdr)
		{
			BackupTaskDTO dto = null;

			if (rdr.Read())
			{
				dto = new BackupTaskDTO(
				rdr.GetGuid(taskIdColumn), // TaskId
				rdr.GetNullableGuid(inventorySourceConnectionIdColumn), // InventorySourceConnectionId
				rdr.GetGuid(repositoryIdColumn), // RepositoryId
				rdr.GetNullableGuid(savePointIdColumn)); // SavePointId

				// MarkOld is called only when a row was actually read; with no row the method
				// returns null untouched.
				dto.MarkOld();
			}

			return dto;
		}

		protected void FillGeneratedColumns(IDataReader rdr)
		{
			// Search ordinal for each column
			for (int i = 0; i < rdr.FieldCount; i++)
			{
				// Matching uses the exact, case-sensitive column name, and unknown columns are
				// skipped. Example: columns (RepositoryId, TaskId, SavePointId,
				// InventorySourceConnectionId) set repositoryIdColumn to 0, taskIdColumn to 1,
				// savePointIdColumn to 2 and inventorySourceConnectionIdColumn to 3.
				switch (rdr.GetName(i))
				{
					case "TaskId":
						taskIdColumn = i;
						break;
        
                    case "InventorySourceConnectionId":
						inventorySourceConnectionIdColumn = i;
						break;
        
                    case "RepositoryId":
						repositoryIdColumn = i;
						break;
        
                    case "SavePointId":
						savePointIdColumn = i;
						break;
        
				}
			}
		}
	}
	#endregion
}
