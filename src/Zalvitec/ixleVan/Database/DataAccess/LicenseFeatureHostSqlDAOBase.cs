/*
 * Reads and writes license feature host rows through named stored procedures, turning them into
 * LicenseFeatureHostDTO objects and back. Insert, Update and Delete each build a command, run it
 * in the transaction from GetCurrentTransaction when there is one and on its own otherwise, and
 * then set the DTO's state with MarkOld or MarkNew. Each read first calls FillGeneratedColumns to
 * record where every known column sits in the result set, and only then calls PopulateGeneratedDTO
 * or PopulateGeneratedDTOList, which read through those recorded positions. The position fields
 * are instance state that every read on the same object shares.
 */
namespace Zalvitec.ixleVan.Database.DataAccess
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.Common;
	using Zalvitec.DataAccess;
	using Zalvitec.ixleVan.Database.DataFacade;

	
	/// <summary>
	/// Concrete SqlDAO LicenseFeatureHostSqlDAO generated from stored procedures.
	/// </summary>
	public abstract class LicenseFeatureHostSqlDAOBase : DAOBase<LicenseFeatureHostDTO>
	{
		#region Parameters and Member Variables

		/// <summary>
		/// Parameter LicenseFeatureHostIdParameter for method vz_LicenseFeatureHostInsert
		/// Parameter LicenseFeatureHostIdParameter for method vz_LicenseFeatureHostSelectByLicenseFeatureHostId
		/// Parameter LicenseFeatureHostIdParameter for method vz_LicenseFeatureHostUpdate
		/// Parameter LicenseFeatureHostIdParameter for method vz_LicenseFeatureHostDelete
		/// </summary>
		protected const string LICENSEFEATUREHOSTID_PARAMETER = "@LicenseFeatureHostId";

		/// <summary>
		/// Parameter FeatureNameParameter for method vz_LicenseFeatureHostInsert
		/// Parameter FeatureNameParameter for method vz_LicenseFeatureHostUpdate
		/// </summary>
		protected const string FEATURENAME_PARAMETER = "@FeatureName";

		/// <summary>
		/// Parameter HostParameter for method vz_LicenseFeatureHostInsert
		/// Parameter HostParameter for method vz_LicenseFeatureHostUpdate
		/// </summary>
		protected const string HOST_PARAMETER = "@Host";

		/// <summary>
		/// Parameter CpusUsedParameter for method vz_LicenseFeatureHostInsert
		/// Parameter CpusUsedParameter for method vz_LicenseFeatureHostUpdate
		/// </summary>
		protected const string CPUSUSED_PARAMETER = "@CpusUsed";

		/// <summary>
		/// Column ordinals from the most recent result set, set by FillGeneratedColumns; they start
		/// at 0, and a column missing from a later result set keeps the index an earlier read
		/// stored.
		/// </summary>
		protected int licenseFeatureHostIdColumn;
		protected int featureNameColumn;
		protected int hostColumn;
		protected int cpusUsedColumn;

		#endregion


		#region Constructors


		/// <summary>
		/// Being internal, this constructor limits subclasses to code that can see this assembly's
		/// internal members.
		/// </summary>
		internal LicenseFeatureHostSqlDAOBase()
		{
		}


		#endregion


		#region DB Call Methods


		/// <summary>
		/// Call vz_LicenseFeatureHostInsert
		/// </summary>
		public override void Insert(LicenseFeatureHostDTO dto)
		{
			Database database = GetDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("vz_LicenseFeatureHostInsert");

			database.AddInParameter(dbCommand, FEATURENAME_PARAMETER, DbType.String, dto.FeatureName);
			database.AddInParameter(dbCommand, HOST_PARAMETER, DbType.String, dto.Host);
			// CpusUsed is sent as DbType.Binary, matching the GetBinary read in the populate
			// methods.
			database.AddInParameter(dbCommand, CPUSUSED_PARAMETER, DbType.Binary, dto.CpusUsed);
			// No key goes in as input; an Int32 output parameter of size 4 is registered instead
			// and read back once the command has run.
			database.AddOutParameter(dbCommand, LICENSEFEATUREHOSTID_PARAMETER, DbType.Int32, 4);

			// A non-null current transaction makes the insert part of that transaction; otherwise
			// the command runs by itself inside a using block that disposes the created
			// connection.
			DbTransaction transaction = database.GetCurrentTransaction();
			if (transaction != null)
			{
				database.ExecuteNonQuery(dbCommand, transaction);
			}
			else
			{
				using (DbConnection connection = database.CreateConnection())
				{
					connection.Open();
					database.ExecuteNonQuery(dbCommand);
				}
			}

			// The cast unboxes the output value, so a DBNull result throws InvalidCastException
			// instead of giving 0.
			dto.LicenseFeatureHostId = (int)database.GetParameterValue(dbCommand, LICENSEFEATUREHOSTID_PARAMETER);
			// MarkOld runs only after the key is copied in, so a DTO marked old always holds the
			// returned key.
			dto.MarkOld();
		}


		/// <summary>
		/// Call vz_LicenseFeatureHostSelectByLicenseFeatureHostId
		/// </summary>
		public LicenseFeatureHostDTO SelectByLicenseFeatureHostId(int licenseFeatureHostId)
		{
			Database database = GetDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("vz_LicenseFeatureHostSelectByLicenseFeatureHostId");
			
			database.AddInParameter(dbCommand, LICENSEFEATUREHOSTID_PARAMETER, DbType.Int32, licenseFeatureHostId);

			// The using block disposes the reader even though the result is returned from inside
			// it.
			using (INullableDataReader dataReader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				// This must run before PopulateGeneratedDTO, because the populate methods read
				// through the ordinals it stores.
				FillGeneratedColumns(dataReader);
				// Gives null when the procedure returns no row.
				return PopulateGeneratedDTO(dataReader);
			}
		}


		/// <summary>
		/// Call vz_LicenseFeatureHostSelectAll
		/// </summary>
		public List<LicenseFeatureHostDTO> SelectAll()
		{
			Database database = GetDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("vz_LicenseFeatureHostSelectAll");


			List<LicenseFeatureHostDTO> dtoList;
			// The list is filled inside the using block and returned after it, so the reader is
			// closed before the caller gets the list.
			using (INullableDataReader dataReader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				FillGeneratedColumns(dataReader);
				dtoList = PopulateGeneratedDTOList(dataReader);
			}

			return dtoList;
		}


		/// <summary>
		/// Call vz_LicenseFeatureHostUpdate
		/// </summary>
		public override void Update(LicenseFeatureHostDTO dto)
		{
			Database database = GetDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("vz_LicenseFeatureHostUpdate");

			// Here the key is an input, so dto.LicenseFeatureHostId must already hold the stored
			// row's key.
			database.AddInParameter(dbCommand, LICENSEFEATUREHOSTID_PARAMETER, DbType.Int32, dto.LicenseFeatureHostId);
			database.AddInParameter(dbCommand, FEATURENAME_PARAMETER, DbType.String, dto.FeatureName);
			database.AddInParameter(dbCommand, HOST_PARAMETER, DbType.String, dto.Host);
			database.AddInParameter(dbCommand, CPUSUSED_PARAMETER, DbType.Binary, dto.CpusUsed);

			DbTransaction transaction = database.GetCurrentTransaction();
			if (transaction != null)
			{
				database.ExecuteNonQuery(dbCommand, transaction);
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


		/// <summary>
		/// Call vz_LicenseFeatureHostDelete
		/// </summary>
		public override void Delete(LicenseFeatureHostDTO dto)
		{
			Database database = GetDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("vz_LicenseFeatureHostDelete");

			// Only the key is sent to the delete procedure.
			database.AddInParameter(dbCommand, LICENSEFEATUREHOSTID_PARAMETER, DbType.Int32, dto.LicenseFeatureHostId);

			DbTransaction transaction = database.GetCurrentTransaction();
			if (transaction != null)
			{
				database.ExecuteNonQuery(dbCommand, transaction);
			}
			else
			{
				using (DbConnection connection = database.CreateConnection())
				{
					connection.Open();
					database.ExecuteNonQuery(dbCommand);
				}
			}
			
			// After a delete the DTO is marked new, which is the reverse of Insert and Update,
			// where it is marked old.
			dto.MarkNew();
		}


		#endregion
		#region PopulateGeneratedDTO


		/// <summary>
		/// Creates a list of LicenseFeatureHostDTO objects from a populated INullableDataReader, filling generated columns.
		/// </summary>
		protected List<LicenseFeatureHostDTO> PopulateGeneratedDTOList(INullableDataReader rdr)
		{
			List<LicenseFeatureHostDTO> dtoList = new List<LicenseFeatureHostDTO>();

			// Zero rows give an empty list, never null.
			while (rdr.Read())
			{
				LicenseFeatureHostDTO dto = new LicenseFeatureHostDTO(
					rdr.GetInt32(this.licenseFeatureHostIdColumn),
					rdr.GetString(this.featureNameColumn),
					rdr.GetString(this.hostColumn),
					rdr.GetBinary(this.cpusUsedColumn));

				dto.MarkOld();
				dtoList.Add(dto);
			}

			return dtoList;
		}


		/// <summary>
		/// Creates a LicenseFeatureHostDTO object from a populated INullableDataReader, filling generated columns.
		/// </summary>
		protected LicenseFeatureHostDTO PopulateGeneratedDTO(INullableDataReader rdr)
		{
			LicenseFeatureHostDTO dto = null;
			// Only the first row is read, and any further rows are left unread.
			if (rdr.Read())
			{
				dto = new LicenseFeatureHostDTO(
					rdr.GetInt32(this.licenseFeatureHostIdColumn),
					rdr.GetString(this.featureNameColumn),
					rdr.GetString(this.hostColumn),
					rdr.GetBinary(this.cpusUsedColumn));

				dto.MarkOld();
			}

			return dto;
		}


		/// <summary>
		/// Fills generated columns from a populated IDataReader, possibly from a join class.
		/// </summary>
		protected void FillGeneratedColumns(IDataReader rdr)
		{
			// Names are matched to ordinals by exact, case-sensitive comparison, and unknown names
			// such as extra join columns are skipped; if a name repeats, the last ordinal wins.
			// For example, columns Host, CpusUsed, LicenseFeatureHostId, FeatureName give
			// hostColumn 0, cpusUsedColumn 1, licenseFeatureHostIdColumn 2 and featureNameColumn
			// 3.
			for(int i = 0; i < rdr.FieldCount; i++)
			{
				switch (rdr.GetName(i))
				{
					case "LicenseFeatureHostId":
						this.licenseFeatureHostIdColumn = i;
						break;
					case "FeatureName":
						this.featureNameColumn = i;
						break;
					case "Host":
						this.hostColumn = i;
						break;
					case "CpusUsed":
						this.cpusUsedColumn = i;
						break;
				}
			}
		}


		#endregion
	}
}
