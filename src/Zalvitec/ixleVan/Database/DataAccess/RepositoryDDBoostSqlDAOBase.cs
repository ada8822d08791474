/*
 * Persists RepositoryDDBoostDTO records, each a repository Guid plus a storage unit string, by
 * calling one stored procedure per operation with named parameters. Write methods run their
 * command on the database's current transaction when one exists and otherwise inside a connection
 * they create, open and dispose. Read methods obtain a reader, wrap it in NullableDataReader, and
 * resolve column ordinals by name with FillGeneratedColumns before building any DTO; each DTO they
 * build is marked with MarkOld.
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

	public abstract class RepositoryDDBoostSqlDAOBase : DAOBase<RepositoryDDBoostDTO>
	{
		#region Parameter name literals
		protected const string REPOSITORYID_PARAMETER = "@RepositoryId";
		protected const string STORAGEUNIT_PARAMETER = "@StorageUnit";
		#endregion
		
		#region Column ordinal variables
		/// <summary>
		/// Column positions filled per read by FillGeneratedColumns; if a column is absent from the
		/// result its field keeps 0 or whatever the previous read stored.
		/// </summary>
		protected int repositoryIdColumn;
		protected int storageUnitColumn;
		#endregion
		
		#region Constructors
		internal RepositoryDDBoostSqlDAOBase()
		{
		}
		#endregion
		
		public override void Insert(RepositoryDDBoostDTO dto)
		{
			Database database = GetDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("vz_RepositoryDDBoostInsert");
			
			database.AddInParameter(dbCommand, REPOSITORYID_PARAMETER, DbType.Guid, dto.RepositoryId);
			// StorageUnit is sent as DbType.String and read back with GetString, never the
			// nullable getter.
			database.AddInParameter(dbCommand, STORAGEUNIT_PARAMETER, DbType.String, dto.StorageUnit);
			
			// An existing transaction takes the command; otherwise a connection scoped to this
			// call is opened and disposed at the end of the using block.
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
			
			// Marked the same way as DTOs built from query results.
			dto.MarkOld();
		}
		
		public RepositoryDDBoostDTO SelectByRepositoryId(Guid repositoryId)
		{
			Database database = GetDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("vz_RepositoryDDBoostSelectByRepositoryId");
			
			database.AddInParameter(dbCommand, REPOSITORYID_PARAMETER, DbType.Guid, repositoryId);
			
			// The DTO is built before the using block ends, so the reader is disposed only after
			// the row has been read; null comes back if no row matches.
			using (INullableDataReader rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				FillGeneratedColumns(rdr);
				return PopulateGeneratedDTO(rdr);
			}
		}
		
		public List<RepositoryDDBoostDTO> SelectAll()
		{
			Database database = GetDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("vz_RepositoryDDBoostSelectAll");
			
			List<RepositoryDDBoostDTO> returnValues;
			
			using (INullableDataReader rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				FillGeneratedColumns(rdr);
				returnValues = PopulateGeneratedDTOList(rdr);
			}
			
			return returnValues;
		}
		
		public override void Update(RepositoryDDBoostDTO dto)
		{
			Database database = GetDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("vz_RepositoryDDBoostUpdate");
			
			database.AddInParameter(dbCommand, REPOSITORYID_PARAMETER, DbType.Guid, dto.RepositoryId);
			database.AddInParameter(dbCommand, STORAGEUNIT_PARAMETER, DbType.String, dto.StorageUnit);
			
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
		
		public override void Delete(RepositoryDDBoostDTO dto)
		{
			Database database = GetDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("vz_RepositoryDDBoostDelete");
			
			database.AddInParameter(dbCommand, REPOSITORYID_PARAMETER, DbType.Guid, dto.RepositoryId);
			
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
			
			// Deletion is keyed on RepositoryId alone; the StorageUnit value plays no part, and
			// the DTO is then marked with MarkNew.
			dto.MarkNew();
		}
		
		#region Generated populate methods
		protected List<RepositoryDDBoostDTO> PopulateGeneratedDTOList(INullableDataReader rdr)
		{
			List<RepositoryDDBoostDTO> returnValues = new List<RepositoryDDBoostDTO>();
			// Loops until Read returns false, adding one DTO per row; an empty result gives an
			// empty list, never null.
			while (rdr.Read())
			{
				RepositoryDDBoostDTO retVal = new RepositoryDDBoostDTO(rdr.GetGuid(repositoryIdColumn), rdr.GetString(storageUnitColumn));
				retVal.MarkOld();
				returnValues.Add(retVal);
			}
			return returnValues;
		}
		
		protected RepositoryDDBoostDTO PopulateGeneratedDTO(INullableDataReader rdr)
		{
			RepositoryDDBoostDTO retVal = null;
			if (rdr.Read())
			{
				retVal = new RepositoryDDBoostDTO(rdr.GetGuid(repositoryIdColumn), rdr.GetString(storageUnitColumn));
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
				// With a result whose columns are StorageUnit, RepositoryId, the loop sets
				// storageUnitColumn to 0 and repositoryIdColumn to 1.
				switch (rdr.GetName(index))
				{
					case "RepositoryId":
						repositoryIdColumn = index;
						break;
					case "StorageUnit":
						storageUnitColumn = index;
						break;
				}
			}
		}
		#endregion
	}
}
