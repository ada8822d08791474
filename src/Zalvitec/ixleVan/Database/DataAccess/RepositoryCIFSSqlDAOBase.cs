/*
 * Stores and loads RepositoryCIFSDTO rows, keyed by a repository Guid, with a share name and a
 * login domain name, through one stored procedure per operation. Insert and Update send all three
 * values as parameters, Delete sends only the id, and each write joins the database's current
 * transaction when there is one and otherwise opens its own connection. SelectByRepositoryId and
 * SelectAll first call FillGeneratedColumns to resolve column positions by name, then construct
 * DTOs from them; a lookup with no matching row yields null, and SelectAll with no rows yields an
 * empty list.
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

	public abstract class RepositoryCIFSSqlDAOBase : DAOBase<RepositoryCIFSDTO>
	{
		#region Parameter name literals
		protected const string REPOSITORYID_PARAMETER = "@RepositoryId";
		protected const string SHARENAME_PARAMETER = "@ShareName";
		protected const string LOGINDOMAINNAME_PARAMETER = "@LoginDomainName";
		#endregion
		
		#region Column ordinal variables
		/// <summary>
		/// Instance fields set on each read by FillGeneratedColumns and consumed by the populate
		/// methods; a column missing from the result leaves its field at 0 or at the previous
		/// read's value.
		/// </summary>
		protected int repositoryIdColumn;
		protected int shareNameColumn;
		protected int loginDomainNameColumn;
		#endregion
		
		#region Constructors
		internal RepositoryCIFSSqlDAOBase()
		{
		}
		#endregion
		
		public override void Insert(RepositoryCIFSDTO dto)
		{
			Database database = GetDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("vz_RepositoryCIFSInsert");
			
			database.AddInParameter(dbCommand, REPOSITORYID_PARAMETER, DbType.Guid, dto.RepositoryId);
			// Both strings are sent as DbType.String; on the way back LoginDomainName is read as
			// nullable while ShareName is read with plain GetString.
			database.AddInParameter(dbCommand, SHARENAME_PARAMETER, DbType.String, dto.ShareName);
			database.AddInParameter(dbCommand, LOGINDOMAINNAME_PARAMETER, DbType.String, dto.LoginDomainName);
			
			// With an active transaction the command runs inside it; without one, a connection is
			// created and opened in a using block so it is disposed whether or not the command
			// succeeds.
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
			
			// Ends in the same state the populate methods give loaded rows.
			dto.MarkOld();
		}
		
		public RepositoryCIFSDTO SelectByRepositoryId(Guid repositoryId)
		{
			Database database = GetDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("vz_RepositoryCIFSSelectByRepositoryId");
			
			database.AddInParameter(dbCommand, REPOSITORYID_PARAMETER, DbType.Guid, repositoryId);
			
			using (INullableDataReader rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				FillGeneratedColumns(rdr);
				return PopulateGeneratedDTO(rdr);
			}
		}
		
		public List<RepositoryCIFSDTO> SelectAll()
		{
			Database database = GetDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("vz_RepositoryCIFSSelectAll");
			
			List<RepositoryCIFSDTO> returnValues;
			
			using (INullableDataReader rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				FillGeneratedColumns(rdr);
				returnValues = PopulateGeneratedDTOList(rdr);
			}
			
			return returnValues;
		}
		
		public override void Update(RepositoryCIFSDTO dto)
		{
			Database database = GetDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("vz_RepositoryCIFSUpdate");
			
			database.AddInParameter(dbCommand, REPOSITORYID_PARAMETER, DbType.Guid, dto.RepositoryId);
			database.AddInParameter(dbCommand, SHARENAME_PARAMETER, DbType.String, dto.ShareName);
			database.AddInParameter(dbCommand, LOGINDOMAINNAME_PARAMETER, DbType.String, dto.LoginDomainName);
			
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
		
		public override void Delete(RepositoryCIFSDTO dto)
		{
			Database database = GetDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("vz_RepositoryCIFSDelete");
			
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
			
			// After deletion the DTO gets MarkNew, the reverse of the state set by Insert and
			// Update.
			dto.MarkNew();
		}
		
		#region Generated populate methods
		protected List<RepositoryCIFSDTO> PopulateGeneratedDTOList(INullableDataReader rdr)
		{
			List<RepositoryCIFSDTO> returnValues = new List<RepositoryCIFSDTO>();
			while (rdr.Read())
			{
				// LoginDomainName alone is read with GetNullableString; the id and share name use
				// GetGuid and GetString.
				RepositoryCIFSDTO retVal = new RepositoryCIFSDTO(rdr.GetGuid(repositoryIdColumn), rdr.GetString(shareNameColumn), rdr.GetNullableString(loginDomainNameColumn));
				retVal.MarkOld();
				returnValues.Add(retVal);
			}
			return returnValues;
		}
		
		protected RepositoryCIFSDTO PopulateGeneratedDTO(INullableDataReader rdr)
		{
			RepositoryCIFSDTO retVal = null;
			// Only the first row is consumed; no row leaves retVal null.
			if (rdr.Read())
			{
				retVal = new RepositoryCIFSDTO(rdr.GetGuid(repositoryIdColumn), rdr.GetString(shareNameColumn), rdr.GetNullableString(loginDomainNameColumn));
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
				// Example: columns RepositoryId, ShareName, LoginDomainName in that order give
				// ordinals 0, 1 and 2; any other column name falls through the switch untouched.
				switch (rdr.GetName(index))
				{
					case "RepositoryId":
						repositoryIdColumn = index;
						break;
					case "ShareName":
						shareNameColumn = index;
						break;
					case "LoginDomainName":
						loginDomainNameColumn = index;
						break;
				}
			}
		}
		#endregion
	}
}
