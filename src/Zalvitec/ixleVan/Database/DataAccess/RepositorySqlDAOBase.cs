/*
 * Maps the repository table onto RepositoryDTO objects through named stored procedures: writes
 * send every DTO field except IsDeleted as typed parameters, and reads turn result rows back into
 * DTOs. Every read follows the same sequence. FillGeneratedColumns records where each named column
 * sits in the current result set, then PopulateGeneratedDTO or PopulateGeneratedDTOList reads
 * values at those recorded positions. The ordinal fields are instance state that each read
 * overwrites. Insert, Update and Delete share one execution path that runs inside the ambient
 * transaction when one exists.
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
	/// <summary>
	/// Summary description for RepositorySqlDAOBase.
	/// </summary>
	public abstract class RepositorySqlDAOBase : DAOBase<RepositoryDTO>
	{
		#region Parameters
		// Parameters shared by one or more stored procedures
		protected const string REPOSITORYID_PARAMETER = "@RepositoryId";
		protected const string REPOSITORYTYPEID_PARAMETER = "@RepositoryTypeId";
		protected const string DISPLAYNAME_PARAMETER = "@DisplayName";
		protected const string DESCRIPTION_PARAMETER = "@Description";
		protected const string ADDRESS_PARAMETER = "@Address";
		protected const string TARGETDIRECTORY_PARAMETER = "@TargetDirectory";
		protected const string USERNAME_PARAMETER = "@UserName";
		protected const string PASSWORD_PARAMETER = "@Password";
		protected const string CREATEDDATE_PARAMETER = "@CreatedDate";
		protected const string UPDATEDDATE_PARAMETER = "@UpdatedDate";
		protected const string ISDELETED_PARAMETER = "@IsDeleted";
		protected const string ORIGINALREPOSITORYID_PARAMETER = "@OriginalRepositoryId";
        protected const string ENCRYPTIONKEY_PARAMETER = "@EncryptionKey";
		#endregion

		#region Column Ordinals
		/// <summary>
		/// Zero-based column positions in the most recent result set, written by
		/// FillGeneratedColumns and read by the populate methods; a column absent from the result
		/// set keeps its previous value, which starts at 0.
		/// </summary>
		protected int repositoryIdColumn;
	    protected int repositoryTypeIdColumn;
		protected int displayNameColumn;
		protected int descriptionColumn;
		protected int addressColumn;
		protected int targetDirectoryColumn;
		protected int userNameColumn;
		protected int passwordColumn;
		protected int createdDateColumn;
		protected int updatedDateColumn;
		protected int isDeletedColumn;
		protected int originalRepositoryIdColumn;
        protected int encryptionKeyColumn;
		#endregion

		/// <summary>
		/// Internal, so only types in this assembly can derive from the class and create instances.
		/// </summary>
		internal RepositorySqlDAOBase() { }

		#region InsertBase
		/// <summary>
		/// INTERNAL: Inserts a new object into the database and marks the object as old.
		/// </summary>
		public override void Insert(RepositoryDTO dto)
		{
			Database db = GetDatabase();
			string spName = "vz_RepositoryInsert";
			DbCommand dc = db.GetStoredProcCommand(spName);
			db.AddInParameter(dc, REPOSITORYID_PARAMETER, DbType.Guid, dto.RepositoryId);
			// The type id travels as a single byte, which matches the byte parameter of
			// SelectByRepositoryTypeId.
			db.AddInParameter(dc, REPOSITORYTYPEID_PARAMETER, DbType.Byte, dto.RepositoryTypeId);
			db.AddInParameter(dc, DISPLAYNAME_PARAMETER, DbType.String, dto.DisplayName);
			db.AddInParameter(dc, DESCRIPTION_PARAMETER, DbType.String, dto.Description);
			db.AddInParameter(dc, ADDRESS_PARAMETER, DbType.String, dto.Address);
			db.AddInParameter(dc, TARGETDIRECTORY_PARAMETER, DbType.String, dto.TargetDirectory);
			db.AddInParameter(dc, USERNAME_PARAMETER, DbType.String, dto.UserName);
			db.AddInParameter(dc, PASSWORD_PARAMETER, DbType.Binary, dto.Password);
			db.AddInParameter(dc, CREATEDDATE_PARAMETER, DbType.DateTime, dto.CreatedDate);
			db.AddInParameter(dc, UPDATEDDATE_PARAMETER, DbType.DateTime, dto.UpdatedDate);
			db.AddInParameter(dc, ORIGINALREPOSITORYID_PARAMETER, DbType.Guid, dto.OriginalRepositoryId);
            db.AddInParameter(dc, ENCRYPTIONKEY_PARAMETER, DbType.Binary, dto.EncryptionKey);

			// Whichever branch runs, the command is built before this point, so the parameters are
			// the same with or without a transaction.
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
					// The using block disposes this connection when the block ends, even if
					// ExecuteNonQuery throws.
					newConnection.Open();
					db.ExecuteNonQuery(dc);

				}
			}
			// Reached only when execution did not throw, so a failed insert leaves the DTO's state
			// flag unchanged.
			dto.MarkOld();
		}

		#endregion

		#region SelectByRepositoryId
		/// <summary>
		/// Selects the data and populates the dto.
		/// </summary>
		public RepositoryDTO SelectByRepositoryId(Guid repositoryId)
		{
			Database db = GetDatabase();
			string spName = "vz_RepositorySelectByRepositoryId";
			DbCommand dc = db.GetStoredProcCommand(spName);
			db.AddInParameter(dc, REPOSITORYID_PARAMETER, DbType.Guid, repositoryId);

			// Returning from inside the using block still disposes the reader, after the DTO has
			// been built.
			using (INullableDataReader inDataReader = new NullableDataReader(db.ExecuteReader(dc)))
			{
				FillGeneratedColumns(inDataReader);
				// Returns null when the procedure yields no row; when it yields several, only the
				// first is used.
				return PopulateGeneratedDTO(inDataReader);
			}
		}
		#endregion

		#region SelectAll
		/// <summary>
		/// Selects all Repository rows in the database.
		/// </summary>
		public List<RepositoryDTO> SelectAll()
		{
			Database db = GetDatabase();
			string spName = "vz_RepositorySelectAll";
			DbCommand dc = db.GetStoredProcCommand(spName);

			List<RepositoryDTO> ret;
			using (INullableDataReader inDataReader = new NullableDataReader(db.ExecuteReader(dc)))
			{
				// Ordinals must be refreshed for this result set before any row is read, because
				// the previous call may have left positions from a different column layout.
				FillGeneratedColumns(inDataReader);
				ret = PopulateGeneratedDTOList(inDataReader);
			}

			return ret;
		}
		#endregion

		#region SelectByRepositoryTypeId
		/// <summary>
		/// Selects the collection of Repository instances with the given repository type.
		/// </summary>
		public List<RepositoryDTO> SelectByRepositoryTypeId(byte repositoryTypeId)
		{
			Database db = GetDatabase();
			string spName = "vz_RepositorySelectByRepositoryTypeId";
			DbCommand dc = db.GetStoredProcCommand(spName);
			// Filters on the same byte-typed parameter name that Insert and Update use.
			db.AddInParameter(dc, REPOSITORYTYPEID_PARAMETER, DbType.Byte, repositoryTypeId);

			using (INullableDataReader inDataReader = new NullableDataReader(db.ExecuteReader(dc)))
			{
				FillGeneratedColumns(inDataReader);
				// Returns an empty list rather than null when no repository has the given type.
				return PopulateGeneratedDTOList(inDataReader);
			}
		}

		#endregion

		#region UpdateBase
		/// <summary>
		/// INTERNAL: Saves a modified object to the database and marks the object as old.
		/// </summary>
		public override void Update(RepositoryDTO dto)
		{
			Database db = GetDatabase();
			string spName = "vz_RepositoryUpdate";
			DbCommand dc = db.GetStoredProcCommand(spName);
			db.AddInParameter(dc, REPOSITORYID_PARAMETER, DbType.Guid, dto.RepositoryId);
			db.AddInParameter(dc, REPOSITORYTYPEID_PARAMETER, DbType.Byte, dto.RepositoryTypeId);
			db.AddInParameter(dc, DISPLAYNAME_PARAMETER, DbType.String, dto.DisplayName);
			db.AddInParameter(dc, DESCRIPTION_PARAMETER, DbType.String, dto.Description);
			db.AddInParameter(dc, ADDRESS_PARAMETER, DbType.String, dto.Address);
			db.AddInParameter(dc, TARGETDIRECTORY_PARAMETER, DbType.String, dto.TargetDirectory);
			db.AddInParameter(dc, USERNAME_PARAMETER, DbType.String, dto.UserName);
			db.AddInParameter(dc, PASSWORD_PARAMETER, DbType.Binary, dto.Password);
			db.AddInParameter(dc, CREATEDDATE_PARAMETER, DbType.DateTime, dto.CreatedDate);
			db.AddInParameter(dc, UPDATEDDATE_PARAMETER, DbType.DateTime, dto.UpdatedDate);
			db.AddInParameter(dc, ORIGINALREPOSITORYID_PARAMETER, DbType.Guid, dto.OriginalRepositoryId);
            db.AddInParameter(dc, ENCRYPTIONKEY_PARAMETER, DbType.Binary, dto.EncryptionKey);
			
			
			// The transaction and execution sequence here is the same as in Insert, including the
			// state change that runs only after success.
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
		/// then marks the object as old and deleted.
		/// </summary>
		public override void Delete(RepositoryDTO dto)
		{
			Database db = GetDatabase();
			string spName = "vz_RepositoryDelete";
			DbCommand dc = db.GetStoredProcCommand(spName);
			// Only the key is sent, so any other values in the DTO have no effect on the delete.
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
			// Unlike a fresh insert target, the object is kept as old and flagged as deleted, so
			// callers can tell it apart from one that was never saved.
			dto.MarkOld();			
// Sets the flag on the in-memory object only; the flag is not sent to the procedure.
dto.IsDeleted = true;
		}
		#endregion

		#region Populate Collection
		/// <summary>
		/// Expects FillGeneratedColumns to have run on this same reader, because every getter below
		/// indexes by the recorded ordinals.
		/// </summary>
		protected List<RepositoryDTO> PopulateGeneratedDTOList(INullableDataReader rdr)
		{
			List<RepositoryDTO> dtoCollection = new List<RepositoryDTO>();
			// Each call to Read advances one row, so a result with 3 rows yields a list of 3 DTOs
			// in result order, and an empty result yields an empty list.
			while (rdr.Read())
			{
				 // TargetDirectory, UpdatedDate, OriginalRepositoryId and EncryptionKey use the
				 // nullable getters. The other columns use plain getters, so a database null in
				 // one of them is handled by the reader, not here.
				 RepositoryDTO tmp = new RepositoryDTO(
					rdr.GetGuid(repositoryIdColumn), 
					rdr.GetByte(repositoryTypeIdColumn), 
					rdr.GetString(displayNameColumn), 
					rdr.GetString(descriptionColumn), 
					rdr.GetString(addressColumn), 
					rdr.GetNullableString(targetDirectoryColumn), 
					rdr.GetString(userNameColumn), 
					rdr.GetBinary(passwordColumn), 
					rdr.GetDateTime(createdDateColumn), 
					rdr.GetNullableDateTime(updatedDateColumn), 
					rdr.GetBoolean(isDeletedColumn), 
					rdr.GetNullableGuid(originalRepositoryIdColumn), 
                    rdr.GetNullableBinary(encryptionKeyColumn)			
				    );
				// Each loaded DTO is marked old, which is the same state Insert and Update leave
				// after a successful write.
				tmp.MarkOld();
				dtoCollection.Add(tmp);
			}
			return dtoCollection;
		}
		#endregion

		#region Populate DTO
		protected RepositoryDTO PopulateGeneratedDTO(INullableDataReader rdr)
		{
			RepositoryDTO dto = null;

			// Reads at most one row and leaves any further rows unread.
			if (rdr.Read()) 
			{
				dto = new RepositoryDTO(
				rdr.GetGuid(repositoryIdColumn), 
				rdr.GetByte(repositoryTypeIdColumn), 
				rdr.GetString(displayNameColumn), 
				rdr.GetString(descriptionColumn), 
				rdr.GetString(addressColumn), 
				rdr.GetNullableString(targetDirectoryColumn), 
				rdr.GetString(userNameColumn), 
				rdr.GetBinary(passwordColumn), 
				rdr.GetDateTime(createdDateColumn), 
				rdr.GetNullableDateTime(updatedDateColumn), 
				rdr.GetBoolean(isDeletedColumn), 
				rdr.GetNullableGuid(originalRepositoryIdColumn), 
                    rdr.GetNullableBinary(encryptionKeyColumn)			
				    );
				dto.MarkOld();
			}
			// Stays null when the reader had no row.
			return dto;
		}
		#endregion

		#region Fill Generated Columns
		/// <summary>
		/// Takes the plain IDataReader, so it can record positions from any reader before it is
		/// wrapped or read.
		/// </summary>
		protected void FillGeneratedColumns(IDataReader rdr)
		{
			// Scans every column, so the result set's column order does not matter. For example,
			// columns returned as RepositoryId, DisplayName, Address give 0, 1 and 2 to the
			// matching fields.
			for (int i = 0; i < rdr.FieldCount; i++)
			{
				// Names are compared exactly and case-sensitively; an extra or differently spelled
				// column matches no case and changes nothing.
				switch (rdr.GetName(i))
				{
					case "RepositoryId":
						repositoryIdColumn = i;
						break;
					case "RepositoryTypeId":
						repositoryTypeIdColumn = i;
						break;
					case "DisplayName":
						displayNameColumn = i;
						break;
					case "Description":
						descriptionColumn = i;
						break;
					case "Address":
						addressColumn = i;
						break;
					case "TargetDirectory":
						targetDirectoryColumn = i;
						break;
					case "UserName":
						userNameColumn = i;
						break;
					case "Password":
						passwordColumn = i;
						break;
					case "CreatedDate":
						createdDateColumn = i;
						break;
					case "UpdatedDate":
						updatedDateColumn = i;
						break;
					case "IsDeleted":
						isDeletedColumn = i;
						break;
					case "OriginalRepositoryId":
						originalRepositoryIdColumn = i;
						break;
					case "EncryptionKey":
						encryptionKeyColumn = i;
						break;
			    } //switch
			} //for
		}
		#endregion
	}
}
