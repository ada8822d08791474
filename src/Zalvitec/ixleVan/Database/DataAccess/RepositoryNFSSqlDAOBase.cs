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
	/// Summary description for RepositoryNFSSqlDAOBase.
	/// </summary>
	public abstract class RepositoryNFSSqlDAOBase : DAOBase<RepositoryNFSDTO>
	{
		#region Parameters
		// Parameters shared by one or more stored procedures
		protected const string REPOSITORYID_PARAMETER = "@RepositoryId";
		protected const string EXPORTDIRECTORY_PARAMETER = "@ExportDirectory";
		#endregion

		#region Column Ordinals
		protected int repositoryIdColumn;
		protected int exportDirectoryColumn;
		#endregion

		internal RepositoryNFSSqlDAOBase() { }

		#region InsertBase
		/// <summary>
		/// INTERNAL: Inserts a new object into the database and marks the object as old.
		/// </summary>
		public override void Insert(RepositoryNFSDTO dto)
		{
			Database db = GetDatabase();
			string spName = "vz_RepositoryNFSInsert";
			DbCommand dc = db.GetStoredProcCommand(spName);
			db.AddInParameter(dc, REPOSITORYID_PARAMETER, DbType.Guid, dto.RepositoryId);
			db.AddInParameter(dc, EXPORTDIRECTORY_PARAMETER, DbType.String, dto.ExportDirectory);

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
		public RepositoryNFSDTO SelectByRepositoryId(Guid repositoryId)
		{
			Database db = GetDatabase();
			string spName = "vz_RepositoryNFSSelectByRepositoryId";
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
		/// Selects all RepositoryNFS rows in the database.
		/// </summary>
		public List<RepositoryNFSDTO> SelectAll()
		{
			Database db = GetDatabase();
			string spName = "vz_RepositoryNFSSelectAll";
			DbCommand dc = db.GetStoredProcCommand(spName);

			List<RepositoryNFSDTO> ret;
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
		public override void Update(RepositoryNFSDTO dto)
		{
			Database db = GetDatabase();
			string spName = "vz_RepositoryNFSUpdate";
			DbCommand dc = db.GetStoredProcCommand(spName);
			db.AddInParameter(dc, REPOSITORYID_PARAMETER, DbType.Guid, dto.RepositoryId);
			db.AddInParameter(dc, EXPORTDIRECTORY_PARAMETER, DbType.String, dto.ExportDirectory);

			
			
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
		public override void Delete(RepositoryNFSDTO dto)
		{
			Database db = GetDatabase();
			string spName = "vz_RepositoryNFSDelete";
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
		protected List<RepositoryNFSDTO> PopulateGeneratedDTOList(INullableDataReader rdr)
		{
			List<RepositoryNFSDTO> dtoCollection = new List<RepositoryNFSDTO>();
			while (rdr.Read())
			{
				 RepositoryNFSDTO tmp = new RepositoryNFSDTO(
					rdr.GetGuid(repositoryIdColumn), 
					rdr.GetString(exportDirectoryColumn)				
				    );
				tmp.MarkOld();
				dtoCollection.Add(tmp);
			}
			return dtoCollection;
		}
		#endregion

		#region Populate DTO
		protected RepositoryNFSDTO PopulateGeneratedDTO(INullableDataReader rdr)
		{
			RepositoryNFSDTO dto = null;

			if (rdr.Read()) 
			{
				dto = new RepositoryNFSDTO(
				rdr.GetGuid(repositoryIdColumn), 
				rdr.GetString(exportDirectoryColumn)				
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
					case "ExportDirectory":
						exportDirectoryColumn = i;
						break;
			    } //switch
			} //for
		}
		#endregion
	}
}
