/*
 * Maps backup-group records between BackupGroupDTO objects and database stored procedures. Insert,
 * Update and Delete bind DTO properties as parameters. Each runs inside the database's current
 * transaction when one exists, and otherwise on a newly opened connection. Reads run a procedure
 * and call FillGeneratedColumns to record each column's ordinal from the result's column names.
 * They then build DTOs from those ordinals, so FillGeneratedColumns must run on a reader before
 * either Populate method reads it.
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
	#region BackupGroupSqlDAOBase Class

	/// <summary>
	/// This class is the base class for every tables that relates to a physical table in the database.
	/// </summary>
	public abstract class BackupGroupSqlDAOBase : DAOBase<BackupGroupDTO>
	{
		protected const string BACKUPGROUPID_PARAMETER = "@BackupGroupId";
		protected const string BACKUPGROUPNAME_PARAMETER = "@BackupGroupName";
		protected const string ISDELETED_PARAMETER = "@IsDeleted";
		protected const string PHYSICALGROUP_PARAMETER = "@PhysicalGroup";
	
		// Ordinal column for each property
		protected int backupGroupIdColumn;
		protected int backupGroupNameColumn;
		protected int isDeletedColumn;
		protected int physicalGroupColumn;

		internal BackupGroupSqlDAOBase() {}

		public override void Insert(BackupGroupDTO dto)
		{
			Database database = GetDatabase();
			DbCommand cmd = database.GetStoredProcCommand("vz_BackupGroupInsert");
			
			database.AddInParameter(cmd, BACKUPGROUPID_PARAMETER, DbType.Guid, dto.BackupGroupId);
			database.AddInParameter(cmd, BACKUPGROUPNAME_PARAMETER, DbType.String, dto.BackupGroupName);
			// IsDeleted is not bound on insert; only the id, the name and the physical-group flag
			// are sent.
			database.AddInParameter(cmd, PHYSICALGROUP_PARAMETER, DbType.Boolean, dto.PhysicalGroup);
			
			// When there is a current transaction, the command joins it and commits or rolls back
			// with the other work. Otherwise a connection is opened for this call only and
			// disposed when the using block ends.
			DbTransaction trans = database.GetCurrentTransaction();
			if (trans != null)
				database.ExecuteNonQuery(cmd, trans);
			else
				using(DbConnection connection = database.CreateConnection())
				{
					connection.Open();
					database.ExecuteNonQuery(cmd);
				}

			// MarkOld is reached only if ExecuteNonQuery returned without throwing. A failed write
			// leaves the DTO's state unchanged.
			dto.MarkOld();
		}
		
		public BackupGroupDTO SelectByBackupGroupId(Guid backupGroupId)
		{
			Database database = GetDatabase();
			DbCommand cmd = database.GetStoredProcCommand("vz_BackupGroupSelectByBackupGroupId");
			
			database.AddInParameter(cmd, BACKUPGROUPID_PARAMETER, DbType.Guid, backupGroupId);
			
			// The reader is wrapped to expose nullable getters, and the using block disposes it
			// once the result is built.
			using (INullableDataReader rdr = (new NullableDataReader(database.ExecuteReader(cmd))))
			{
				FillGeneratedColumns(rdr);
				// Returns null when the procedure yields no row; only the first row is consumed.
				return PopulateGeneratedDTO(rdr);
			}
		}

		public List<BackupGroupDTO> SelectAll()
		{
			Database database = GetDatabase();
			DbCommand cmd = database.GetStoredProcCommand("vz_BackupGroupSelectAll");
			
			using (INullableDataReader rdr = (new NullableDataReader(database.ExecuteReader(cmd))))
			{
				FillGeneratedColumns(rdr);
				// An empty result gives an empty list, not null.
				return PopulateGeneratedDTOList(rdr);
			}
		}

		public override void Update(BackupGroupDTO dto)
		{
			Database database = GetDatabase();
			DbCommand cmd = database.GetStoredProcCommand("vz_BackupGroupUpdate");
			
			database.AddInParameter(cmd, BACKUPGROUPID_PARAMETER, DbType.Guid, dto.BackupGroupId);
			database.AddInParameter(cmd, BACKUPGROUPNAME_PARAMETER, DbType.String, dto.BackupGroupName);
			database.AddInParameter(cmd, PHYSICALGROUP_PARAMETER, DbType.Boolean, dto.PhysicalGroup);
			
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

		public override void Delete(BackupGroupDTO dto)
		{
			Database database = GetDatabase();
			DbCommand cmd = database.GetStoredProcCommand("vz_BackupGroupDelete");

			database.AddInParameter(cmd, BACKUPGROUPID_PARAMETER, DbType.Guid, dto.BackupGroupId);

			DbTransaction trans = database.GetCurrentTransaction();
			if (trans != null)
				database.ExecuteNonQuery(cmd, trans);
			else
				using (DbConnection connection = database.CreateConnection())
				{
					connection.Open();
					database.ExecuteNonQuery(cmd);
				}

			// After the delete, the DTO is marked old and its IsDeleted flag is set in memory; the
			// row is not read back.
			dto.MarkOld();
			dto.IsDeleted = true;
		}

		protected List<BackupGroupDTO> PopulateGeneratedDTOList(INullableDataReader rdr)
		{
			List<BackupGroupDTO> DTOList = new List<BackupGroupDTO>();

			while (rdr.Read())
			{
				// Each field is read through the ordinals that FillGeneratedColumns found.
				// GetString and GetBoolean are used directly, so none of these columns is read as
				// nullable.
				BackupGroupDTO dto = new BackupGroupDTO(
				rdr.GetGuid(backupGroupIdColumn), // BackupGroupId
				rdr.GetString(backupGroupNameColumn), // BackupGroupName
				rdr.GetBoolean(isDeletedColumn), // IsDeleted
				rdr.GetBoolean(physicalGroupColumn)); // PhysicalGroup

				dto.MarkOld();
				DTOList.Add(dto);
			}
			return DTOList;
		}

		protected BackupGroupDTO PopulateGeneratedDTO(INullableDataReader rdr)
		{
			BackupGroupDTO dto = null;

			if (rdr.Read())
			{
				dto = new BackupGroupDTO(
				rdr.GetGuid(backupGroupIdColumn), // BackupGroupId
				rdr.GetString(backupGroupNameColumn), // BackupGroupName
				rdr.GetBoolean(isDeletedColumn), // IsDeleted
				rdr.GetBoolean(physicalGroupColumn)); // PhysicalGroup

				dto.MarkOld();
			}

			return dto;
		}

		protected void FillGeneratedColumns(IDataReader rdr)
		{
			// Search ordinal for each column
			for (int i = 0; i < rdr.FieldCount; i++)
			{
				// Matching uses the exact, case-sensitive column name, and any other column is
				// ignored. Example: for columns (BackupGroupName, BackupGroupId, IsDeleted,
				// PhysicalGroup), backupGroupIdColumn becomes 1 and backupGroupNameColumn becomes
				// 0.
				switch (rdr.GetName(i))
				{
					case "BackupGroupId":
						backupGroupIdColumn = i;
						break;
        
                    case "BackupGroupName":
						backupGroupNameColumn = i;
						break;
        
                    case "IsDeleted":
						isDeletedColumn = i;
						break;
        
                    case "PhysicalGroup":
						physicalGroupColumn = i;
						break;
        
				}
			}
		}
	}
	#endregion
}
