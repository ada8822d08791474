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
	public abstract class VirtualApplianceSqlDAOBase : DAOBase<Zalvitec.ixleVan.Database.DataFacade.VirtualApplianceDTO>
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
		/// Constant for @VirtualApplianceUUID, the corresponding stored procedure parameter. 
		/// </summary>
		protected const string VIRTUALAPPLIANCEUUID_PARAMETER = "@VirtualApplianceUUID";
		/// <summary>
		/// Constant for @Name, the corresponding stored procedure parameter. 
		/// </summary>
		protected const string NAME_PARAMETER = "@Name";
		/// <summary>
		/// Constant for @ShellUser, the corresponding stored procedure parameter. 
		/// </summary>
		protected const string SHELLUSER_PARAMETER = "@ShellUser";
		/// <summary>
		/// Constant for @ShellPassword, the corresponding stored procedure parameter. 
		/// </summary>
		protected const string SHELLPASSWORD_PARAMETER = "@ShellPassword";
		/// <summary>
		/// Constant for @RootPassword, the corresponding stored procedure parameter. 
		/// </summary>
		protected const string ROOTPASSWORD_PARAMETER = "@RootPassword";
		/// <summary>
		/// Constant for @IsDeleted, the corresponding stored procedure parameter. 
		/// </summary>
		protected const string ISDELETED_PARAMETER = "@IsDeleted";
		/// <summary>
		/// Constant for @IPAddressOverride, the corresponding stored procedure parameter. 
		/// </summary>
		protected const string IPADDRESSOVERRIDE_PARAMETER = "@IPAddressOverride";
		/// <summary>
		/// Constant for @ClusterDefault, the corresponding stored procedure parameter. 
		/// </summary>
		protected const string CLUSTERDEFAULT_PARAMETER = "@ClusterDefault";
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
		/// This contains the ordinal of the column "VirtualApplianceUUID" in the DataReader.
		/// </summary>
		protected int virtualApplianceUUIDColumn;
		/// <summary>
		/// This contains the ordinal of the column "Name" in the DataReader.
		/// </summary>
		protected int nameColumn;
		/// <summary>
		/// This contains the ordinal of the column "ShellUser" in the DataReader.
		/// </summary>
		protected int shellUserColumn;
		/// <summary>
		/// This contains the ordinal of the column "ShellPassword" in the DataReader.
		/// </summary>
		protected int shellPasswordColumn;
		/// <summary>
		/// This contains the ordinal of the column "RootPassword" in the DataReader.
		/// </summary>
		protected int rootPasswordColumn;
		/// <summary>
		/// This contains the ordinal of the column "IsDeleted" in the DataReader.
		/// </summary>
		protected int isDeletedColumn;
		/// <summary>
		/// This contains the ordinal of the column "IPAddressOverride" in the DataReader.
		/// </summary>
		protected int iPAddressOverrideColumn;
		/// <summary>
		/// This contains the ordinal of the column "ClusterDefault" in the DataReader.
		/// </summary>
		protected int clusterDefaultColumn;
		#endregion

		#region Constructors
		/// <summary>
		/// This constructor is used only by the inherited classes by default.
		/// </summary>
		internal VirtualApplianceSqlDAOBase()
		{
		}
		#endregion

		#region CUD Methods
		/// <summary>
		/// This method will insert a new row given its data separately
		/// </summary>
		public override void Insert(Zalvitec.ixleVan.Database.DataFacade.VirtualApplianceDTO dto)
		{
			Database database = GetDatabase();
			DbCommand cmd = database.GetStoredProcCommand("vz_VirtualApplianceInsert");

			// The Guid key and the VirtualApplianceUUID string are separate values, and both are
			// sent. The UUID goes as a fixed-length string.
			database.AddInParameter(cmd, VIRTUALAPPLIANCEID_PARAMETER, DbType.Guid, dto.VirtualApplianceId);
			database.AddInParameter(cmd, VIRTUALAPPLIANCEUUID_PARAMETER, DbType.StringFixedLength, dto.VirtualApplianceUUID);
			database.AddInParameter(cmd, NAME_PARAMETER, DbType.String, dto.Name);
			database.AddInParameter(cmd, SHELLUSER_PARAMETER, DbType.String, dto.ShellUser);
			// Both passwords are passed as byte arrays with DbType.Binary, in the form the DTO
			// holds them.
			database.AddInParameter(cmd, SHELLPASSWORD_PARAMETER, DbType.Binary, dto.ShellPassword);
			database.AddInParameter(cmd, ROOTPASSWORD_PARAMETER, DbType.Binary, dto.RootPassword);
			database.AddInParameter(cmd, IPADDRESSOVERRIDE_PARAMETER, DbType.String, dto.IPAddressOverride);
			database.AddInParameter(cmd, CLUSTERDEFAULT_PARAMETER, DbType.Boolean, dto.ClusterDefault);

			// When a current transaction exists, the insert runs inside it and commits or rolls
			// back with the caller's other work. Otherwise it runs alone.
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
			// Reached only after a successful ExecuteNonQuery, so a failed insert leaves the DTO
			// in its earlier state.
			dto.MarkOld();
        }  
        /// <summary>
		/// This method will select a row given it's primary key(s) and return it into a DTO
		/// </summary>
		public Zalvitec.ixleVan.Database.DataFacade.VirtualApplianceDTO SelectByVirtualApplianceId(System.Guid virtualApplianceId) 
		{
			Database database = GetDatabase();
			DbCommand cmd = database.GetStoredProcCommand("vz_VirtualApplianceSelectByVirtualApplianceId");
			
			database.AddInParameter(cmd, VIRTUALAPPLIANCEID_PARAMETER, DbType.Guid, virtualApplianceId);	
			
			using (INullableDataReader rdr = new NullableDataReader(database.ExecuteReader(cmd)))
			{	
				// Ordinals must come from this reader before PopulateGeneratedDTO reads a row with
				// them.
				FillGeneratedColumns(rdr);
				// Null when no row has this identifier. The reader is disposed as the return
				// leaves the using block.
				return PopulateGeneratedDTO(rdr);
			}
        }
		/// <summary>
		/// This method will select all rows given the right parameters and return a list of DTO
		/// </summary>
		public List<Zalvitec.ixleVan.Database.DataFacade.VirtualApplianceDTO> SelectAll()
		{
			Database database = GetDatabase();
			DbCommand cmd = database.GetStoredProcCommand("vz_VirtualApplianceSelectAll");
			
			List<Zalvitec.ixleVan.Database.DataFacade.VirtualApplianceDTO> list;
			using (INullableDataReader rdr = new NullableDataReader(database.ExecuteReader(cmd)))
			{	
  				FillGeneratedColumns(rdr);
				list = PopulateGeneratedDTOList(rdr);
  			}
			return list;
        }
    
		/// <summary>
		/// This method will update a row given it's data separately
		/// </summary>
		public override void Update(Zalvitec.ixleVan.Database.DataFacade.VirtualApplianceDTO dto)
		{
			Database database = GetDatabase();
			DbCommand cmd = database.GetStoredProcCommand("vz_VirtualApplianceUpdate");

			// Update sends the same eight values as Insert, so a change to one parameter list
			// usually needs the same change in the other.
			database.AddInParameter(cmd, VIRTUALAPPLIANCEID_PARAMETER, DbType.Guid, dto.VirtualApplianceId);
			database.AddInParameter(cmd, VIRTUALAPPLIANCEUUID_PARAMETER, DbType.StringFixedLength, dto.VirtualApplianceUUID);
			database.AddInParameter(cmd, NAME_PARAMETER, DbType.String, dto.Name);
			database.AddInParameter(cmd, SHELLUSER_PARAMETER, DbType.String, dto.ShellUser);
			database.AddInParameter(cmd, SHELLPASSWORD_PARAMETER, DbType.Binary, dto.ShellPassword);
			database.AddInParameter(cmd, ROOTPASSWORD_PARAMETER, DbType.Binary, dto.RootPassword);
			database.AddInParameter(cmd, IPADDRESSOVERRIDE_PARAMETER, DbType.String, dto.IPAddressOverride);
			database.AddInParameter(cmd, CLUSTERDEFAULT_PARAMETER, DbType.Boolean, dto.ClusterDefault);

			// The update joins the current transaction when one is returned, as Insert does.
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
			dto.MarkOld();
        }
        
		/// <summary>
		/// This method will delete a row given it's primary key(s)
		/// </summary>
		public override void Delete(Zalvitec.ixleVan.Database.DataFacade.VirtualApplianceDTO dto)
		{			
			Database database = GetDatabase();
			DbCommand cmd = database.GetStoredProcCommand("vz_VirtualApplianceDelete");
			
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
			// The DTO stays marked old and is flagged as deleted in memory. Both happen only after
			// the procedure returns without throwing.
			dto.MarkOld();
            dto.IsDeleted = true;
		}
		#endregion

		#region Populate Methods
		/// <summary>
		/// This method will take a database reader and populate the given VirtualApplianceDTO list with the data.
		/// </summary>
		protected List<Zalvitec.ixleVan.Database.DataFacade.VirtualApplianceDTO> PopulateGeneratedDTOList(INullableDataReader rdr)
		{
			List<Zalvitec.ixleVan.Database.DataFacade.VirtualApplianceDTO> list = new List<Zalvitec.ixleVan.Database.DataFacade.VirtualApplianceDTO>();
			// No rows gives an empty list, never null.
			while(rdr.Read())
			{
				// Constructor arguments are positional, in this order. ShellUser, ShellPassword
				// and IPAddressOverride use nullable getters. The UUID, Name, RootPassword and
				// both flags use plain ones, so only the first group may be NULL in the result.
				Zalvitec.ixleVan.Database.DataFacade.VirtualApplianceDTO dto = new Zalvitec.ixleVan.Database.DataFacade.VirtualApplianceDTO(rdr.GetGuid(virtualApplianceIdColumn), rdr.GetString(virtualApplianceUUIDColumn), rdr.GetString(nameColumn), rdr.GetNullableString(shellUserColumn), rdr.GetNullableBinary(shellPasswordColumn), rdr.GetBinary(rootPasswordColumn), rdr.GetBoolean(isDeletedColumn), rdr.GetNullableString(iPAddressOverrideColumn), rdr.GetBoolean(clusterDefaultColumn));
                dto.MarkOld();
  				list.Add(dto);
  			}
  			return list;
        }
        
		/// <summary>
		/// This method will take a database reader and populate the given VirtualApplianceDTO member variables with the data.
		/// </summary>
		protected Zalvitec.ixleVan.Database.DataFacade.VirtualApplianceDTO PopulateGeneratedDTO(INullableDataReader rdr)
		{
			Zalvitec.ixleVan.Database.DataFacade.VirtualApplianceDTO dto = null;
			// Only the first row is read; further rows are ignored.
			if (rdr.Read())
			{
				// Builds the DTO exactly as the list version does; the two must change together.
				dto = new Zalvitec.ixleVan.Database.DataFacade.VirtualApplianceDTO(rdr.GetGuid(virtualApplianceIdColumn), rdr.GetString(virtualApplianceUUIDColumn), rdr.GetString(nameColumn), rdr.GetNullableString(shellUserColumn), rdr.GetNullableBinary(shellPasswordColumn), rdr.GetBinary(rootPasswordColumn), rdr.GetBoolean(isDeletedColumn), rdr.GetNullableString(iPAddressOverrideColumn), rdr.GetBoolean(clusterDefaultColumn));
                dto.MarkOld();
            }
			return dto;
        }

		/// <summary>
		/// This method will all the DAO column ordinal member variables with their corresponding values in the datareader given.
		/// </summary>
		protected void FillGeneratedColumns(IDataReader rdr)
		{
			// Names are matched exactly, with case counting. Unlisted columns are skipped. Any of
			// the nine that is absent keeps its previous ordinal, 0 on a fresh instance.
			for (int index = 0; index < rdr.FieldCount; index++)
			{
				switch (rdr.GetName(index))
				{
					 case "VirtualApplianceId":
						virtualApplianceIdColumn = index;
						break;
					 case "VirtualApplianceUUID":
						virtualApplianceUUIDColumn = index;
						break;
					 case "Name":
						nameColumn = index;
						break;
					 case "ShellUser":
						shellUserColumn = index;
						break;
					 case "ShellPassword":
						shellPasswordColumn = index;
						break;
					 case "RootPassword":
						rootPasswordColumn = index;
						break;
					 case "IsDeleted":
						isDeletedColumn = index;
						break;
					 case "IPAddressOverride":
						iPAddressOverrideColumn = index;
						break;
					 case "ClusterDefault":
						clusterDefaultColumn = index;
						break;
				}
			}
		}
		#endregion
	} // end of class
} // end of namespace
