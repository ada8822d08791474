namespace Zalvitec.ixleVan.Database.DataAccess
{
	using System;
	using System.Data;
	using System.Data.Common;
	using System.Collections.Generic;
	using Zalvitec.DataAccess;

	/// <summary>
	/// This class is the Data Acess Object for stored procedures in the SQL Server database.
	/// </summary>
	/// <remarks>
	/// Changes to this class will be lost if the code is regenerated.
	/// </remarks>
	public abstract class VirtualApplianceConnectionSqlDAOBase : DAOBase<Zalvitec.ixleVan.Database.DataFacade.VirtualApplianceConnectionDTO>
	{
						
		#region Constants
		//--------------------------
		// Parameters
		//--------------------------			
		/// <summary>
		/// Constant for @VirtualApplianceId, the corresponding stored procedure parameter. 
		/// </summary>
		protected const string VIRTUALAPPLIANCEID_PARAMETER = "@VirtualApplianceId";
		/// <summary>
		/// Constant for @HostName, the corresponding stored procedure parameter. 
		/// </summary>
		protected const string HOSTNAME_PARAMETER = "@HostName";
		/// <summary>
		/// Constant for @IsDeleted, the corresponding stored procedure parameter. 
		/// </summary>
		protected const string ISDELETED_PARAMETER = "@IsDeleted";
		#endregion

		#region Column Mapping
		//--------------------------
		// Columns
		//--------------------------	
		/// <summary>
		/// This contains the ordinal of the column "VirtualApplianceId" in the DataReader.
		/// </summary>
		protected int virtualApplianceIdColumn;
		/// <summary>
		/// This contains the ordinal of the column "HostName" in the DataReader.
		/// </summary>
		protected int hostNameColumn;
		/// <summary>
		/// This contains the ordinal of the column "IsDeleted" in the DataReader.
		/// </summary>
		protected int isDeletedColumn;
		#endregion

		#region Constructors
		/// <summary>
		/// This constructor is used only by the inherited classes by default.
		/// </summary>
		internal VirtualApplianceConnectionSqlDAOBase()
		{
		}
		#endregion

		#region CUD Methods
		/// <summary>
		/// This method will insert a new row given its data separately
		/// </summary>
		public override void Insert(Zalvitec.ixleVan.Database.DataFacade.VirtualApplianceConnectionDTO dto)
		{
			Database database = GetDatabase();
			DbCommand cmd = database.GetStoredProcCommand("vz_VirtualApplianceConnectionsInsert");

			// The key goes over as DbType.Guid, matching the Guid taken by
			// SelectByVirtualApplianceId.
			database.AddInParameter(cmd, VIRTUALAPPLIANCEID_PARAMETER, DbType.Guid, dto.VirtualApplianceId);
			database.AddInParameter(cmd, HOSTNAME_PARAMETER, DbType.String, dto.HostName);

			// When a current transaction exists, the insert runs inside it and shares its commit
			// or rollback. Otherwise the command runs by itself.
			DbTransaction transaction = database.GetCurrentTransaction();
			if (transaction != null)
			{
				database.ExecuteNonQuery(cmd, transaction);
			}
			else
			{
				using (DbConnection connection = database.CreateConnection())
				{
					connection.Open();
					database.ExecuteNonQuery(cmd);
				}
			}
			// Marked old only after ExecuteNonQuery returns without throwing. A failed insert
			// leaves the DTO as it was.
			dto.MarkOld();
        }  
        /// <summary>
		/// This method will select a row given it's primary key(s) and return it into a DTO
		/// </summary>
		public Zalvitec.ixleVan.Database.DataFacade.VirtualApplianceConnectionDTO SelectByVirtualApplianceId(System.Guid virtualApplianceId) 
		{
			Database database = GetDatabase();
			DbCommand cmd = database.GetStoredProcCommand("vz_VirtualApplianceConnectionsSelectByVirtualApplianceId");
			
			database.AddInParameter(cmd, VIRTUALAPPLIANCEID_PARAMETER, DbType.Guid, virtualApplianceId);	
			
			using (INullableDataReader rdr = new NullableDataReader(database.ExecuteReader(cmd)))
			{	
				// Ordinals have to be taken from this reader before PopulateGeneratedDTO reads a
				// row with them.
				FillGeneratedColumns(rdr);
				// Null when no row has this identifier. The reader is disposed as the return
				// leaves the using block.
				return PopulateGeneratedDTO(rdr);
			}
        }
		/// <summary>
		/// This method will select all rows given the right parameters and return a list of DTO
		/// </summary>
		public List<Zalvitec.ixleVan.Database.DataFacade.VirtualApplianceConnectionDTO> SelectAll()
		{
			Database database = GetDatabase();
			DbCommand cmd = database.GetStoredProcCommand("vz_VirtualApplianceConnectionsSelectAll");
			
			List<Zalvitec.ixleVan.Database.DataFacade.VirtualApplianceConnectionDTO> list;
			using (INullableDataReader rdr = new NullableDataReader(database.ExecuteReader(cmd)))
			{	
  				FillGeneratedColumns(rdr);
				// The list is fully built before the using block disposes the reader, so it does
				// not depend on the reader afterwards.
				list = PopulateGeneratedDTOList(rdr);
  			}
			return list;
        }
    
		/// <summary>
		/// This method will select all rows from a given hostName into a list of DTO
		/// </summary>
		public List<Zalvitec.ixleVan.Database.DataFacade.VirtualApplianceConnectionDTO> SelectByHostName(string hostName) 
		{
			Database database = GetDatabase();
			DbCommand cmd = database.GetStoredProcCommand("vz_VirtualApplianceConnectionsSelectByHostName");
			
			// The host name is sent as a variable-length DbType.String, the same type used for it
			// on insert and update.
			database.AddInParameter(cmd, HOSTNAME_PARAMETER, DbType.String, hostName);	
			
			using (INullableDataReader rdr = new NullableDataReader(database.ExecuteReader(cmd)))
			{
  				FillGeneratedColumns(rdr);
  				// Unlike the key lookup, this returns every matching row, or an empty list when
  				// none match.
  				return PopulateGeneratedDTOList(rdr);
  			}
        }

		/// <summary>
		/// This method will update a row given it's data separately
		/// </summary>
		public override void Update(Zalvitec.ixleVan.Database.DataFacade.VirtualApplianceConnectionDTO dto)
		{
			Database database = GetDatabase();
			DbCommand cmd = database.GetStoredProcCommand("vz_VirtualApplianceConnectionsUpdate");

			database.AddInParameter(cmd, VIRTUALAPPLIANCEID_PARAMETER, DbType.Guid, dto.VirtualApplianceId);
			database.AddInParameter(cmd, HOSTNAME_PARAMETER, DbType.String, dto.HostName);

			// Same transaction rule as Insert: the update joins the current transaction when one
			// is returned.
			DbTransaction transaction = database.GetCurrentTransaction();
			if (transaction != null)
			{
				database.ExecuteNonQuery(cmd, transaction);
			}
			else
			{
				using (DbConnection connection = database.CreateConnection())
				{
					connection.Open();
					database.ExecuteNonQuery(cmd);
				}
			}
			// Runs only after the update succeeds, so an exception leaves the DTO state untouched.
			dto.MarkOld();
        }
        
		/// <summary>
		/// This method will delete a row given it's primary key(s)
		/// </summary>
		public override void Delete(Zalvitec.ixleVan.Database.DataFacade.VirtualApplianceConnectionDTO dto)
		{			
			Database database = GetDatabase();
			DbCommand cmd = database.GetStoredProcCommand("vz_VirtualApplianceConnectionsDelete");
			
			database.AddInParameter(cmd, VIRTUALAPPLIANCEID_PARAMETER, DbType.Guid, dto.VirtualApplianceId);
			
			DbTransaction transaction = database.GetCurrentTransaction();
			if (transaction != null)
			{
				database.ExecuteNonQuery(cmd, transaction);
			}
			else
			{
				using (DbConnection connection = database.CreateConnection())
				{
					connection.Open();
					database.ExecuteNonQuery(cmd);
				}
			}
			// The DTO stays marked old and is flagged as deleted in memory. Both are set only
			// after the procedure returns without throwing.
			dto.MarkOld();
            dto.IsDeleted = true;
		}
		#endregion

		#region Populate Methods
		/// <summary>
		/// This method will take a database reader and populate the given VirtualApplianceConnectionDTO list with the data.
		/// </summary>
		protected List<Zalvitec.ixleVan.Database.DataFacade.VirtualApplianceConnectionDTO> PopulateGeneratedDTOList(INullableDataReader rdr)
		{
			List<Zalvitec.ixleVan.Database.DataFacade.VirtualApplianceConnectionDTO> list = new List<Zalvitec.ixleVan.Database.DataFacade.VirtualApplianceConnectionDTO>();
			// An empty result gives an empty list, never null.
			while(rdr.Read())
			{
				// All three columns are read with the plain getters rather than the nullable ones,
				// so each returned row is expected to hold a value in every column.
				Zalvitec.ixleVan.Database.DataFacade.VirtualApplianceConnectionDTO dto = new Zalvitec.ixleVan.Database.DataFacade.VirtualApplianceConnectionDTO(rdr.GetGuid(virtualApplianceIdColumn), rdr.GetString(hostNameColumn), rdr.GetBoolean(isDeletedColumn));
                dto.MarkOld();
  				list.Add(dto);
  			}
  			return list;
        }
        
		/// <summary>
		/// This method will take a database reader and populate the given VirtualApplianceConnectionDTO member variables with the data.
		/// </summary>
		protected Zalvitec.ixleVan.Database.DataFacade.VirtualApplianceConnectionDTO PopulateGeneratedDTO(INullableDataReader rdr)
		{
			Zalvitec.ixleVan.Database.DataFacade.VirtualApplianceConnectionDTO dto = null;
			// Only the first row is read; any further rows are ignored.
			if (rdr.Read())
			{
				dto = new Zalvitec.ixleVan.Database.DataFacade.VirtualApplianceConnectionDTO(rdr.GetGuid(virtualApplianceIdColumn), rdr.GetString(hostNameColumn), rdr.GetBoolean(isDeletedColumn));
                dto.MarkOld();
            }
			return dto;
        }

		/// <summary>
		/// This method will all the DAO column ordinal member variables with their corresponding values in the datareader given.
		/// </summary>
		protected void FillGeneratedColumns(IDataReader rdr)
		{
			// Exact, case-sensitive name match. Extra columns are skipped, and an absent one keeps
			// its field's previous value, 0 on a fresh instance.
			for (int index = 0; index < rdr.FieldCount; index++)
			{
				switch (rdr.GetName(index))
				{
					 case "VirtualApplianceId":
						virtualApplianceIdColumn = index;
						break;
					 case "HostName":
						hostNameColumn = index;
						break;
					 case "IsDeleted":
						isDeletedColumn = index;
						break;
				}
			}
		}
		#endregion
	} // end of class
} // end of namespace
