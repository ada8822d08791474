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
	/// Summary description for RepositoryS3SqlDAOBase.
	/// </summary>
	public abstract class RepositoryS3SqlDAOBase : DAOBase<RepositoryS3DTO>
	{
		#region Parameters
		// Parameters shared by one or more stored procedures
		protected const string REPOSITORYID_PARAMETER = "@RepositoryId";
		protected const string AWSACCESSIDENTIFIER_PARAMETER = "@AWSAccessIdentifier";
		protected const string SECRETACCESSKEY_PARAMETER = "@SecretAccessKey";
		#endregion

		#region Column Ordinals
		protected int repositoryIdColumn;
		protected int aWSAccessIdentifierColumn;
		protected int secretAccessKeyColumn;
		#endregion

		internal RepositoryS3SqlDAOBase() { }

		#region InsertBase
		/// <summary>
		/// INTERNAL: Inserts a new object into the database and marks the object as old.
		/// </summary>
		public override void Insert(RepositoryS3DTO dto)
		{
			Database db = GetDatabase();
			string spName = "vz_RepositoryS3Insert";
			DbCommand dc = db.GetStoredProcCommand(spName);
			db.AddInParameter(dc, REPOSITORYID_PARAMETER, DbType.Guid, dto.RepositoryId);
			db.AddInParameter(dc, AWSACCESSIDENTIFIER_PARAMETER, DbType.String, dto.AWSAccessIdentifier);
			db.AddInParameter(dc, SECRETACCESSKEY_PARAMETER, DbType.String, dto.SecretAccessKey);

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
		public RepositoryS3DTO SelectByRepositoryId(Guid repositoryId)
		{
			Database db = GetDatabase();
			string spName = "vz_RepositoryS3SelectByRepositoryId";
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
		/// Selects all RepositoryS3 rows in the database.
		/// </summary>
		public List<RepositoryS3DTO> SelectAll()
		{
			Database db = GetDatabase();
			string spName = "vz_RepositoryS3SelectAll";
			DbCommand dc = db.GetStoredProcCommand(spName);

			List<RepositoryS3DTO> ret;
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
		public override void Update(RepositoryS3DTO dto)
		{
			Database db = GetDatabase();
			string spName = "vz_RepositoryS3Update";
			DbCommand dc = db.GetStoredProcCommand(spName);
			db.AddInParameter(dc, REPOSITORYID_PARAMETER, DbType.Guid, dto.RepositoryId);
			db.AddInParameter(dc, AWSACCESSIDENTIFIER_PARAMETER, DbType.String, dto.AWSAccessIdentifier);
			db.AddInParameter(dc, SECRETACCESSKEY_PARAMETER, DbType.String, dto.SecretAccessKey);

			
			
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
		public override void Delete(RepositoryS3DTO dto)
		{
			Database db = GetDatabase();
			string spName = "vz_RepositoryS3Delete";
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
		protected List<RepositoryS3DTO> PopulateGeneratedDTOList(INullableDataReader rdr)
		{
			List<RepositoryS3DTO> dtoCollection = new List<RepositoryS3DTO>();
			while (rdr.Read())
			{
				 RepositoryS3DTO tmp = new RepositoryS3DTO(
					rdr.GetGuid(repositoryIdColumn), 
					rdr.GetString(aWSAccessIdentifierColumn), 
					rdr.GetString(secretAccessKeyColumn)				
				    );
				tmp.MarkOld();
				dtoCollection.Add(tmp);
			}
			return dtoCollection;
		}
		#endregion

		#region Populate DTO
		protected RepositoryS3DTO PopulateGeneratedDTO(INullableDataReader rdr)
		{
			RepositoryS3DTO dto = null;

			if (rdr.Read()) 
			{
				dto = new RepositoryS3DTO(
				rdr.GetGuid(repositoryIdColumn), 
				rdr.GetString(aWSAccessIdentifierColumn), 
				rdr.GetString(secretAccessKeyColumn)				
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
					case "AWSAccessIdentifier":
						aWSAccessIdentifierColumn = i;
						break;
					case "SecretAccessKey":
						secretAccessKeyColumn = i;
						break;
			    } //switch
			} //for
		}
		#endregion
	}
}
