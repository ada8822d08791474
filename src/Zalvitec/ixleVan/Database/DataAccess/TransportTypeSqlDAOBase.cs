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
	public abstract class TransportTypeSqlDAOBase : DAOBase<Zalvitec.ixleVan.Database.DataFacade.TransportTypeDTO>
	{
						
		#region Constants
		//--------------------------
		// Parameters
		//--------------------------			
		/// <summary>
		/// Constant for @TransportTypeId, the corresponding stored procedure parameter. 
		/// </summary>
		protected const string TRANSPORTTYPEID_PARAMETER = "@TransportTypeId";
		/// <summary>
		/// Constant for @Name, the corresponding stored procedure parameter. 
		/// </summary>
		protected const string NAME_PARAMETER = "@Name";
		/// <summary>
		/// Constant for @Rank, the corresponding stored procedure parameter. 
		/// </summary>
		protected const string RANK_PARAMETER = "@Rank";
		#endregion

		#region Column Mapping
		//--------------------------
		// Columns
		//--------------------------	
		/// <summary>
		/// This contains the ordinal of the column "TransportTypeId" in the DataReader.
		/// </summary>
		protected int transportTypeIdColumn;
		/// <summary>
		/// This contains the ordinal of the column "Name" in the DataReader.
		/// </summary>
		protected int nameColumn;
		/// <summary>
		/// This contains the ordinal of the column "Rank" in the DataReader.
		/// </summary>
		protected int rankColumn;
		#endregion

		#region Constructors
		/// <summary>
		/// This constructor is used only by the inherited classes by default.
		/// </summary>
		internal TransportTypeSqlDAOBase()
		{
		}
		#endregion

		#region CUD Methods
		/// <summary>
		/// This method will insert a new row given its data separately
		/// </summary>
		public override void Insert(Zalvitec.ixleVan.Database.DataFacade.TransportTypeDTO dto)
		{
			Database database = GetDatabase();
			DbCommand cmd = database.GetStoredProcCommand("vz_TransportTypesInsert");

			// The identifier is sent as DbType.Byte, so only values 0 to 255 fit;
			// SelectByTransportTypeId takes a byte for the same key.
			database.AddInParameter(cmd, TRANSPORTTYPEID_PARAMETER, DbType.Byte, dto.TransportTypeId);
			database.AddInParameter(cmd, NAME_PARAMETER, DbType.StringFixedLength, dto.Name);
			database.AddInParameter(cmd, RANK_PARAMETER, DbType.Int32, dto.Rank);

			// When a current transaction exists, the insert runs inside it and commits or rolls
			// back with the caller's other writes. Otherwise it runs on its own.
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
			// This line is reached only when ExecuteNonQuery returns without throwing, so a failed
			// insert leaves the DTO in its earlier state.
			dto.MarkOld();
        }  
        /// <summary>
		/// This method will select a row given it's primary key(s) and return it into a DTO
		/// </summary>
		public Zalvitec.ixleVan.Database.DataFacade.TransportTypeDTO SelectByTransportTypeId(byte transportTypeId) 
		{
			Database database = GetDatabase();
			DbCommand cmd = database.GetStoredProcCommand("vz_TransportTypesSelectByTransportTypeId");
			
			database.AddInParameter(cmd, TRANSPORTTYPEID_PARAMETER, DbType.Byte, transportTypeId);	
			
			using (INullableDataReader rdr = new NullableDataReader(database.ExecuteReader(cmd)))
			{	
				// Ordinals must be read from this reader before any row is read, because the
				// populate methods index columns by them.
				FillGeneratedColumns(rdr);
				// Returns null when no row matches the key. The reader is disposed when the using
				// block exits, including on this return.
				return PopulateGeneratedDTO(rdr);
			}
        }
		/// <summary>
		/// This method will select all rows given the right parameters and return a list of DTO
		/// </summary>
		public List<Zalvitec.ixleVan.Database.DataFacade.TransportTypeDTO> SelectAll()
		{
			Database database = GetDatabase();
			DbCommand cmd = database.GetStoredProcCommand("vz_TransportTypesSelectAll");
			
			List<Zalvitec.ixleVan.Database.DataFacade.TransportTypeDTO> list;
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
		public override void Update(Zalvitec.ixleVan.Database.DataFacade.TransportTypeDTO dto)
		{
			Database database = GetDatabase();
			DbCommand cmd = database.GetStoredProcCommand("vz_TransportTypesUpdate");

			database.AddInParameter(cmd, TRANSPORTTYPEID_PARAMETER, DbType.Byte, dto.TransportTypeId);
			database.AddInParameter(cmd, NAME_PARAMETER, DbType.StringFixedLength, dto.Name);
			database.AddInParameter(cmd, RANK_PARAMETER, DbType.Int32, dto.Rank);

			// Same rule as Insert: the update joins the current transaction when there is one.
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
			// Runs only after a successful update, so the DTO still counts as unsaved if the
			// procedure throws.
			dto.MarkOld();
        }
        
		/// <summary>
		/// This method will delete a row given it's primary key(s)
		/// </summary>
		public override void Delete(Zalvitec.ixleVan.Database.DataFacade.TransportTypeDTO dto)
		{			
			Database database = GetDatabase();
			DbCommand cmd = database.GetStoredProcCommand("vz_TransportTypesDelete");
			
			database.AddInParameter(cmd, TRANSPORTTYPEID_PARAMETER, DbType.Byte, dto.TransportTypeId);
			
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
			// The row is gone, so the DTO is marked new. Passing it to Insert again would write a
			// row with the same key.
			dto.MarkNew();
		}
		#endregion

		#region Populate Methods
		/// <summary>
		/// This method will take a database reader and populate the given TransportTypeDTO list with the data.
		/// </summary>
		protected List<Zalvitec.ixleVan.Database.DataFacade.TransportTypeDTO> PopulateGeneratedDTOList(INullableDataReader rdr)
		{
			List<Zalvitec.ixleVan.Database.DataFacade.TransportTypeDTO> list = new List<Zalvitec.ixleVan.Database.DataFacade.TransportTypeDTO>();
			// With no rows, the loop never runs and an empty list is returned, never null.
			while(rdr.Read())
			{
				// Rank is read as a nullable integer, so a NULL in the database reaches the DTO as
				// null. The identifier and name use plain getters.
				Zalvitec.ixleVan.Database.DataFacade.TransportTypeDTO dto = new Zalvitec.ixleVan.Database.DataFacade.TransportTypeDTO(rdr.GetByte(transportTypeIdColumn), rdr.GetString(nameColumn), rdr.GetNullableInt32(rankColumn));
                dto.MarkOld();
  				list.Add(dto);
  			}
  			return list;
        }
        
		/// <summary>
		/// This method will take a database reader and populate the given TransportTypeDTO member variables with the data.
		/// </summary>
		protected Zalvitec.ixleVan.Database.DataFacade.TransportTypeDTO PopulateGeneratedDTO(INullableDataReader rdr)
		{
			Zalvitec.ixleVan.Database.DataFacade.TransportTypeDTO dto = null;
			// Only the first row is read; any further rows are ignored.
			if (rdr.Read())
			{
				dto = new Zalvitec.ixleVan.Database.DataFacade.TransportTypeDTO(rdr.GetByte(transportTypeIdColumn), rdr.GetString(nameColumn), rdr.GetNullableInt32(rankColumn));
                dto.MarkOld();
            }
			return dto;
        }

		/// <summary>
		/// This method will all the DAO column ordinal member variables with their corresponding values in the datareader given.
		/// </summary>
		protected void FillGeneratedColumns(IDataReader rdr)
		{
			// Names are matched exactly, with case counting. Unknown columns are skipped. A column
			// missing from the result leaves its field at its previous value, which is 0 on a new
			// instance.
			for (int index = 0; index < rdr.FieldCount; index++)
			{
				switch (rdr.GetName(index))
				{
					 case "TransportTypeId":
						transportTypeIdColumn = index;
						break;
					 case "Name":
						nameColumn = index;
						break;
					 case "Rank":
						rankColumn = index;
						break;
				}
			}
		}
		#endregion
	} // end of class
} // end of namespace
