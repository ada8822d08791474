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
	/// Summary description for RepositoryNVSDSqlDAOBase.
	/// </summary>
	public abstract class RepositoryNVSDSqlDAOBase : DAOBase<RepositoryNVSDDTO>
	{
		#region Parameters
		// Parameters shared by one or more stored procedures
		protected const string REPOSITORYID_PARAMETER = "@RepositoryId";
		protected const string PORT_PARAMETER = "@Port";
		protected const string TIMEOUT_PARAMETER = "@Timeout";
		#endregion

		#region Column Ordinals
		protected int repositoryIdColumn;
		protected int portColumn;
		protected int timeoutColumn;
		#endregion

		internal RepositoryNVSDSqlDAOBase() { }

		#region InsertBase
		/// <summary>
		/// INTERNAL: Inserts a new object into the database and marks the object as old.
		/// </summary>
		public override void Insert(RepositoryNVSDDTO dto)
		{
			Database db = GetDatabase();
			string spName = "vz_RepositoryNVSDInsert";
			DbCommand dc = db.GetStoredProcCommand(spName);
			db.AddInParameter(dc, REPOSITORYID_PARAMETER, DbType.Guid, dto.RepositoryId);
			db.AddInParameter(dc, PORT_PARAMETER, DbType.Int32, dto.Port);
			db.AddInParameter(dc, TIMEOUT_PARAMETER, DbType.Int16, dto.Timeout);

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

		#region SelectByRepositoryId
		/// <summary>
		/// Selects the data and populates the dto.
		/// </summary>
		public RepositoryNVSDDTO SelectByRepositoryId(Guid repositoryId)
		{
			Database db = GetDatabase();
			string spName = "vz_RepositoryNVSDSelectByRepositoryId";
			DbCommand dc = db.GetStoredProcCommand(spName);
			db.AddInParameter(dc, REPOSITORYID_PARAMETER, DbType.Guid, repositoryId);

			using (INullableDataReader inDataReader = new NullableDataReader(db.ExecuteReader(dc)))
			{
				FillGeneratedColumns(inDataReader);
				return PopulateGeneratedDTO(inDataReader);
			}
		}
		#endregion

		#region SelectAll
		/// <summary>
		/// Selects all RepositoryNVSD rows in the database.
		/// </summary>
		public List<RepositoryNVSDDTO> SelectAll()
		{
			Database db = GetDatabase();
			string spName = "vz_RepositoryNVSDSelectAll";
			DbCommand dc = db.GetStoredProcCommand(spName);

			List<RepositoryNVSDDTO> ret;
			using (INullableDataReader inDataReader = new NullableDataReader(db.ExecuteReader(dc)))
			{
				FillGeneratedColumns(inDataReader);
				ret = PopulateGeneratedDTOList(inDataReader);
			}

			return ret;
		}
		#endregion

		#region UpdateBase
		/// <summary>
		/// INTERNAL: Saves a modified object to the database and marks the object as old.
		/// </summary>
		public override void Update(RepositoryNVSDDTO dto)
		{
			Database db = GetDatabase();
			string spName = "vz_RepositoryNVSDUpdate";
			DbCommand dc = db.GetStoredProcCommand(spName);
			db.AddInParameter(dc, REPOSITORYID_PARAMETER, DbType.Guid, dto.RepositoryId);
			db.AddInParameter(dc, PORT_PARAMETER, DbType.Int32, dto.Port);
			db.AddInParameter(dc, TIMEOUT_PARAMETER, DbType.Int16, dto.Timeout);

			
			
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
		public override void Delete(RepositoryNVSDDTO dto)
		{
			Database db = GetDatabase();
			string spName = "vz_RepositoryNVSDDelete";
			DbCommand dc = db.GetStoredProcCommand(spName);
			db.AddInParameter(dc, REPOSITORYID_PARAMETER, DbType.Guid, dto.RepositoryId);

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
		protected List<RepositoryNVSDDTO> PopulateGeneratedDTOList(INullableDataReader rdr)
		{
			List<RepositoryNVSDDTO> dtoCollection = new List<RepositoryNVSDDTO>();
			while (rdr.Read())
			{
				 RepositoryNVSDDTO tmp = new RepositoryNVSDDTO(
					rdr.GetGuid(repositoryIdColumn), 
					rdr.GetNullableInt32(portColumn), 
					rdr.GetInt16(timeoutColumn)				
				    );
				tmp.MarkOld();
				dtoCollection.Add(tmp);
			}
			return dtoCollection;
		}
		#endregion

		#region Populate DTO
		protected RepositoryNVSDDTO PopulateGeneratedDTO(INullableDataReader rdr)
		{
			RepositoryNVSDDTO dto = null;

			if (rdr.Read()) 
			{
				dto = new RepositoryNVSDDTO(
				rdr.GetGuid(repositoryIdColumn), 
				rdr.GetNullableInt32(portColumn), 
				rdr.GetInt16(timeoutColumn)				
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
					case "RepositoryId":
						repositoryIdColumn = i;
						break;
					case "Port":
						portColumn = i;
						break;
					case "Timeout":
						timeoutColumn = i;
						break;
			    } //switch
			} //for
		}
		#endregion
	}
}
