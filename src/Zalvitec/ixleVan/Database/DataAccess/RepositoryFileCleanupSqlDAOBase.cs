/*
 * Reads and writes RepositoryFileCleanupDTO rows, each holding its own Guid id, the Guid of a
 * repository, a relative path and a file identifier kept as a fixed-length string. Every operation
 * maps to a named stored procedure; writes bind parameters from the DTO and run either on the
 * database's current transaction or on a connection opened just for the call. Three readers share
 * one pipeline: execute, map column names to ordinals with FillGeneratedColumns, then build DTOs,
 * giving a single DTO or null for the by-id lookup and a possibly empty list for SelectAll and
 * SelectByRepositoryId.
 */
#pragma warning disable 1591  // Compensate for missing XML comments

using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;

using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;


namespace Zalvitec.ixleVan.Database.DataAccess
{
	using Database = Zalvitec.DataAccess.Database;

	public abstract class RepositoryFileCleanupSqlDAOBase : DAOBase<RepositoryFileCleanupDTO>
	{
		#region Parameter name literals
		protected const string REPOSITORYFILECLEANUPID_PARAMETER = "@RepositoryFileCleanupId";
		/// <summary>
		/// Serves both as the filter in SelectByRepositoryId and as a stored value in Insert and
		/// Update.
		/// </summary>
		protected const string REPOSITORYID_PARAMETER = "@RepositoryId";
		protected const string RELATIVEPATH_PARAMETER = "@RelativePath";
		protected const string FILEGUID_PARAMETER = "@FileGuid";
		#endregion
		
		#region Column ordinal variables
		/// <summary>
		/// Set on each read by FillGeneratedColumns; a column the result lacks keeps 0 or the value
		/// from an earlier read.
		/// </summary>
		protected int repositoryFileCleanupIdColumn;
		protected int repositoryIdColumn;
		protected int relativePathColumn;
		protected int fileGuidColumn;
		#endregion
		
		#region Constructors
		internal RepositoryFileCleanupSqlDAOBase()
		{
		}
		#endregion
		
		public override void Insert(RepositoryFileCleanupDTO dto)
		{
			Database database = GetDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("vz_RepositoryFileCleanupInsert");
			
			database.AddInParameter(dbCommand, REPOSITORYFILECLEANUPID_PARAMETER, DbType.Guid, dto.RepositoryFileCleanupId);
			database.AddInParameter(dbCommand, REPOSITORYID_PARAMETER, DbType.Guid, dto.RepositoryId);
			database.AddInParameter(dbCommand, RELATIVEPATH_PARAMETER, DbType.String, dto.RelativePath);
			// FileGuid is bound as DbType.StringFixedLength rather than DbType.Guid and is read
			// back with GetString.
			database.AddInParameter(dbCommand, FILEGUID_PARAMETER, DbType.StringFixedLength, dto.FileGuid);
			
			// Joins the caller's transaction when present; otherwise opens a connection that the
			// using block disposes even on failure.
			DbTransaction currentTransaction = database.GetCurrentTransaction();
			if (currentTransaction != null)
			{
				database.ExecuteNonQuery(dbCommand, currentTransaction);
			}
			else
			{
				using (DbConnection connection = database.CreateConnection())
				{
					connection.Open();
					database.ExecuteNonQuery(dbCommand);
				}
			}
			
			// Same state as DTOs built by the populate methods.
			dto.MarkOld();
		}
		
		public RepositoryFileCleanupDTO SelectByRepositoryFileCleanupId(Guid repositoryFileCleanupId)
		{
			Database database = GetDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("vz_RepositoryFileCleanupSelectByRepositoryFileCleanupId");
			
			database.AddInParameter(dbCommand, REPOSITORYFILECLEANUPID_PARAMETER, DbType.Guid, repositoryFileCleanupId);
			
			using (INullableDataReader rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				FillGeneratedColumns(rdr);
				return PopulateGeneratedDTO(rdr);
			}
		}
		
		public List<RepositoryFileCleanupDTO> SelectAll()
		{
			Database database = GetDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("vz_RepositoryFileCleanupSelectAll");
			
			List<RepositoryFileCleanupDTO> returnValues;
			
			using (INullableDataReader rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				FillGeneratedColumns(rdr);
				returnValues = PopulateGeneratedDTOList(rdr);
			}
			
			return returnValues;
		}
		
		/// <summary>
		/// Unlike the by-id lookup, this filters on the repository id and returns every matching
		/// row, or an empty list when none match.
		/// </summary>
		public List<RepositoryFileCleanupDTO> SelectByRepositoryId(Guid repositoryId)
		{
			Database database = GetDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("vz_RepositoryFileCleanupSelectByRepositoryId");
			
			database.AddInParameter(dbCommand, REPOSITORYID_PARAMETER, DbType.Guid, repositoryId);
			
			using (INullableDataReader rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				// The list is fully built before returning, so the reader is closed only after the
				// last row.
				FillGeneratedColumns(rdr);
				return PopulateGeneratedDTOList(rdr);
			}
		}
		
		public override void Update(RepositoryFileCleanupDTO dto)
		{
			Database database = GetDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("vz_RepositoryFileCleanupUpdate");
			
			database.AddInParameter(dbCommand, REPOSITORYFILECLEANUPID_PARAMETER, DbType.Guid, dto.RepositoryFileCleanupId);
			database.AddInParameter(dbCommand, REPOSITORYID_PARAMETER, DbType.Guid, dto.RepositoryId);
			database.AddInParameter(dbCommand, RELATIVEPATH_PARAMETER, DbType.String, dto.RelativePath);
			database.AddInParameter(dbCommand, FILEGUID_PARAMETER, DbType.StringFixedLength, dto.FileGuid);
			
			DbTransaction currentTransaction = database.GetCurrentTransaction();
			if (currentTransaction != null)
			{
				database.ExecuteNonQuery(dbCommand, currentTransaction);
			}
			else
			{
				using (DbConnection connection = database.CreateConnection())
				{
					connection.Open();
					database.ExecuteNonQuery(dbCommand);
				}
			}
			
			dto.MarkOld();
		}
		
		public override void Delete(RepositoryFileCleanupDTO dto)
		{
			Database database = GetDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("vz_RepositoryFileCleanupDelete");
			
			// Only the cleanup id identifies the row to delete.
			database.AddInParameter(dbCommand, REPOSITORYFILECLEANUPID_PARAMETER, DbType.Guid, dto.RepositoryFileCleanupId);
			
			DbTransaction currentTransaction = database.GetCurrentTransaction();
			if (currentTransaction != null)
			{
				database.ExecuteNonQuery(dbCommand, currentTransaction);
			}
			else
			{
				using (DbConnection connection = database.CreateConnection())
				{
					connection.Open();
					database.ExecuteNonQuery(dbCommand);
				}
			}
			
			// The deleted DTO is marked with MarkNew, unlike the MarkOld set after Insert and
			// Update.
			dto.MarkNew();
		}
		
		#region Generated populate methods
		protected List<RepositoryFileCleanupDTO> PopulateGeneratedDTOList(INullableDataReader rdr)
		{
			List<RepositoryFileCleanupDTO> returnValues = new List<RepositoryFileCleanupDTO>();
			while (rdr.Read())
			{
				// RelativePath is the only column read with GetNullableString; argument order is
				// cleanup id, repository id, path, file id.
				RepositoryFileCleanupDTO retVal = new RepositoryFileCleanupDTO(rdr.GetGuid(repositoryFileCleanupIdColumn), rdr.GetGuid(repositoryIdColumn), rdr.GetNullableString(relativePathColumn), rdr.GetString(fileGuidColumn));
				retVal.MarkOld();
				returnValues.Add(retVal);
			}
			return returnValues;
		}
		
		protected RepositoryFileCleanupDTO PopulateGeneratedDTO(INullableDataReader rdr)
		{
			RepositoryFileCleanupDTO retVal = null;
			// Consumes at most the first row; with none, null is returned.
			if (rdr.Read())
			{
				retVal = new RepositoryFileCleanupDTO(rdr.GetGuid(repositoryFileCleanupIdColumn), rdr.GetGuid(repositoryIdColumn), rdr.GetNullableString(relativePathColumn), rdr.GetString(fileGuidColumn));
				retVal.MarkOld();
			}
			return retVal;
		}
		#endregion
		
		#region Generated Column Ordinal methods
		protected void FillGeneratedColumns(IDataReader rdr)
		{
			for (int index = 0; index < rdr.FieldCount; index++)
			{
				// Example: a result ordered RepositoryId, RepositoryFileCleanupId, FileGuid,
				// RelativePath sets repositoryIdColumn 0, repositoryFileCleanupIdColumn 1,
				// fileGuidColumn 2 and relativePathColumn 3.
				switch (rdr.GetName(index))
				{
					case "RepositoryFileCleanupId":
						repositoryFileCleanupIdColumn = index;
						break;
					case "RepositoryId":
						repositoryIdColumn = index;
						break;
					case "RelativePath":
						relativePathColumn = index;
						break;
					case "FileGuid":
						fileGuidColumn = index;
						break;
				}
			}
		}
		#endregion
	}
}
