using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;

namespace Zalvitec.ixleVan.Database.DataAccess
{
	using Database = Zalvitec.DataAccess.Database;
	/// <summary>
	/// Summary description for RestoreTaskSqlDAOBase.
	/// </summary>
	public abstract class RestoreTaskSqlDAOBase : DAOBase<RestoreTaskDTO>
	{
		#region Parameters
		// Parameters shared by one or more stored procedures
		protected const string TASKID_PARAMETER = "@TaskId";
		protected const string SAVEPOINTID_PARAMETER = "@SavePointId";
		protected const string INVENTORYSOURCECONNECTIONID_PARAMETER = "@InventorySourceConnectionId";
		protected const string RESTORETYPE_PARAMETER = "@RestoreType";
		#endregion

		#region Column Ordinals
		protected int taskIdColumn;
		protected int savePointIdColumn;
		protected int inventorySourceConnectionIdColumn;
		protected int restoreTypeColumn;
		#endregion

		internal RestoreTaskSqlDAOBase() { }

		#region InsertBase
		/// <summary>
		/// INTERNAL: Inserts a new object into the database and marks the object as old.
		/// </summary>
		public override void Insert(RestoreTaskDTO dto)
		{
			Database db = GetDatabase();
			string spName = "vz_RestoreTaskInsert";
			DbCommand dc = db.GetStoredProcCommand(spName);
			db.AddInParameter(dc, TASKID_PARAMETER, DbType.Guid, dto.TaskId);
			db.AddInParameter(dc, SAVEPOINTID_PARAMETER, DbType.Guid, dto.SavePointId);
			db.AddInParameter(dc, INVENTORYSOURCECONNECTIONID_PARAMETER, DbType.Guid, dto.InventorySourceConnectionId);
			db.AddInParameter(dc, RESTORETYPE_PARAMETER, DbType.Byte, dto.RestoreType);

			DbTransaction dbTran = db.GetCurrentTransaction();

			if (dbTran != null)
			{
			    // A transaction exists so enlist the current command within it.
			    db.ExecuteNonQuery(dc, dbTran);  
			}
			else
			{
				// Nope, so create a new connection and don't use a transaction.
				using (DbConnection newConnection = db.CreateConnection())
				{
					newConnection.Open();
					db.ExecuteNonQuery(dc);

				}
			}
			dto.MarkOld();
		}

		#endregion

		#region SelectByTaskId
		/// <summary>
		/// Selects the data and populates the dto.
		/// </summary>
		public RestoreTaskDTO SelectByTaskId(Guid taskId)
		{
			Database db = GetDatabase();
			string spName = "vz_RestoreTaskSelectByTaskId";
			DbCommand dc = db.GetStoredProcCommand(spName);
			db.AddInParameter(dc, TASKID_PARAMETER, DbType.Guid, taskId);

			using (INullableDataReader inDataReader = new NullableDataReader(db.ExecuteReader(dc)))
			{
				FillGeneratedColumns(inDataReader);
				return PopulateGeneratedDTO(inDataReader);
			}
		}
		#endregion

		#region SelectAll
		/// <summary>
		/// Selects all RestoreTask rows in the database.
		/// </summary>
		public List<RestoreTaskDTO> SelectAll()
		{
			Database db = GetDatabase();
			string spName = "vz_RestoreTaskSelectAll";
			DbCommand dc = db.GetStoredProcCommand(spName);

			List<RestoreTaskDTO> ret;
			using (INullableDataReader inDataReader = new NullableDataReader(db.ExecuteReader(dc)))
			{
				FillGeneratedColumns(inDataReader);
				ret = PopulateGeneratedDTOList(inDataReader);
			}

			return ret;
		}
		#endregion

		#region SelectByInventorySourceConnectionId
		/// <summary>
		/// Selects the collection of RestoreTask instances with the given inventory source connection.
		/// </summary>
		public List<RestoreTaskDTO> SelectByInventorySourceConnectionId(Guid inventorySourceConnectionId)
		{
			Database db = GetDatabase();
			string spName = "vz_RestoreTaskSelectByInventorySourceConnectionId";
			DbCommand dc = db.GetStoredProcCommand(spName);
			db.AddInParameter(dc, INVENTORYSOURCECONNECTIONID_PARAMETER, DbType.Guid, inventorySourceConnectionId);

			using (INullableDataReader inDataReader = new NullableDataReader(db.ExecuteReader(dc)))
			{
				FillGeneratedColumns(inDataReader);
				return PopulateGeneratedDTOList(inDataReader);
			}
		}

		#endregion
		#region SelectBySavePointId
		/// <summary>
		/// Selects the collection of RestoreTask instances with the given save point.
		/// </summary>
		public List<RestoreTaskDTO> SelectBySavePointId(Guid savePointId)
		{
			Database db = GetDatabase();
			string spName = "vz_RestoreTaskSelectBySavePointId";
			DbCommand dc = db.GetStoredProcCommand(spName);
			db.AddInParameter(dc, SAVEPOINTID_PARAMETER, DbType.Guid, savePointId);

			using (INullableDataReader inDataReader = new NullableDataReader(db.ExecuteReader(dc)))
			{
				FillGeneratedColumns(inDataReader);
				return PopulateGeneratedDTOList(inDataReader);
			}
		}

		#endregion

		#region UpdateBase
		/// <summary>
		/// INTERNAL: Saves a modified object to the database and marks the object as old.
		/// </summary>
		public override void Update(RestoreTaskDTO dto)
		{
			Database db = GetDatabase();
			string spName = "vz_RestoreTaskUpdate";
			DbCommand dc = db.GetStoredProcCommand(spName);
			db.AddInParameter(dc, TASKID_PARAMETER, DbType.Guid, dto.TaskId);
			db.AddInParameter(dc, SAVEPOINTID_PARAMETER, DbType.Guid, dto.SavePointId);
			db.AddInParameter(dc, INVENTORYSOURCECONNECTIONID_PARAMETER, DbType.Guid, dto.InventorySourceConnectionId);
			db.AddInParameter(dc, RESTORETYPE_PARAMETER, DbType.Byte, dto.RestoreType);

			
			
			DbTransaction dbTran = db.GetCurrentTransaction();

			if (dbTran != null)
			{
			    // A transaction exists so enlist the current command within it.
			    db.ExecuteNonQuery(dc, dbTran);  
			}
			else
			{
				// Nope, so create a new connection and don't use a transaction.
				using (DbConnection newConnection = db.CreateConnection())
				{
					newConnection.Open();
					db.ExecuteNonQuery(dc);

				}
			}
			dto.MarkOld();
		}
		#endregion

		#region DeleteBase
		/// <summary>
		/// INTERNAL: This Deletes the corresponding data from the database based on the primary key(s) of the dto object that was passed in,
		/// then marks the object as new.
		/// </summary>
		public override void Delete(RestoreTaskDTO dto)
		{
			Database db = GetDatabase();
			string spName = "vz_RestoreTaskDelete";
			DbCommand dc = db.GetStoredProcCommand(spName);
			db.AddInParameter(dc, TASKID_PARAMETER, DbType.Guid, dto.TaskId);

			DbTransaction dbTran = db.GetCurrentTransaction();

			if (dbTran != null)
			{
			    // A transaction exists so enlist the current command within it.
			    db.ExecuteNonQuery(dc, dbTran);  
			}
			else
			{
				// Nope, so create a new connection and don't use a transaction.
				using (DbConnection newConnection = db.CreateConnection())
				{
					newConnection.Open();
					db.ExecuteNonQuery(dc);

				}
			}
			dto.MarkNew();			
		}
		#endregion

		#region Populate Collection
		protected List<RestoreTaskDTO> PopulateGeneratedDTOList(INullableDataReader rdr)
		{
			List<RestoreTaskDTO> dtoCollection = new List<RestoreTaskDTO>();
			while (rdr.Read())
			{
				 RestoreTaskDTO tmp = new RestoreTaskDTO(
					rdr.GetGuid(taskIdColumn), 
					rdr.GetGuid(savePointIdColumn), 
					rdr.GetGuid(inventorySourceConnectionIdColumn), 
					rdr.GetByte(restoreTypeColumn)				
				    );
				tmp.MarkOld();
				dtoCollection.Add(tmp);
			}
			return dtoCollection;
		}
		#endregion

		#region Populate DTO
		protected RestoreTaskDTO PopulateGeneratedDTO(INullableDataReader rdr)
		{
			RestoreTaskDTO dto = null;

			if (rdr.Read()) 
			{
				dto = new RestoreTaskDTO(
				rdr.GetGuid(taskIdColumn), 
				rdr.GetGuid(savePointIdColumn), 
				rdr.GetGuid(inventorySourceConnectionIdColumn), 
				rdr.GetByte(restoreTypeColumn)				
				);
				dto.MarkOld();
			}
			return dto;
		}
		#endregion

		#region Fill Generated Columns
		protected void FillGeneratedColumns(IDataReader rdr)
		{
			for (int i = 0; i < rdr.FieldCount; i++)
			{
				switch (rdr.GetName(i))
				{
					case "TaskId":
						taskIdColumn = i;
						break;
					case "SavePointId":
						savePointIdColumn = i;
						break;
					case "InventorySourceConnectionId":
						inventorySourceConnectionIdColumn = i;
						break;
					case "RestoreType":
						restoreTypeColumn = i;
						break;
			    } //switch
			} //for
		}
		#endregion
	}
}
