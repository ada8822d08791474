/*
 * Reads and writes license file rows through named stored procedures, turning them into
 * LicenseFileDTO objects and back. Insert, Update and Delete run in the current transaction when
 * there is one and on their own otherwise, and then mark the DTO old or new. Each read calls
 * FillGeneratedColumns to record column ordinals before PopulateGeneratedDTO or
 * PopulateGeneratedDTOList reads through them, so the ordinal fields are state that all reads on
 * the same object share.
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
	/// Concrete SqlDAO LicenseFileSqlDAO generated from stored procedures.
	/// </summary>
	public abstract class LicenseFileSqlDAOBase : DAOBase<LicenseFileDTO>
	{
		#region Parameters and Member Variables

		/// <summary>
		/// Parameter LicenseFileIdParameter for method vz_LicenseFileInsert
		/// Parameter LicenseFileIdParameter for method vz_LicenseFileSelectByLicenseFileId
		/// Parameter LicenseFileIdParameter for method vz_LicenseFileUpdate
		/// Parameter LicenseFileIdParameter for method vz_LicenseFileDelete
		/// </summary>
		protected const string LICENSEFILEID_PARAMETER = "@LicenseFileId";

		/// <summary>
		/// Parameter LicenseFileParameter for method vz_LicenseFileInsert
		/// Parameter LicenseFileParameter for method vz_LicenseFileUpdate
		/// </summary>
		protected const string LICENSEFILE_PARAMETER = "@LicenseFile";

		/// <summary>
		/// Parameter ImportedOnParameter for method vz_LicenseFileInsert
		/// Parameter ImportedOnParameter for method vz_LicenseFileUpdate
		/// </summary>
		protected const string IMPORTEDON_PARAMETER = "@ImportedOn";

		/// <summary>
		/// Ordinals set by FillGeneratedColumns; they start at 0 and persist between reads, so a
		/// column absent from a later result set keeps its earlier index.
		/// </summary>
		protected int licenseFileIdColumn;
		protected int licenseFileColumn;
		protected int importedOnColumn;

		#endregion


		#region Constructors


		/// <summary>
		/// Being internal, this constructor limits subclasses to code that can see this assembly's
		/// internal members.
		/// </summary>
		internal LicenseFileSqlDAOBase()
		{
		}


		#endregion


		#region DB Call Methods


		/// <summary>
		/// Call vz_LicenseFileInsert
		/// </summary>
		public override void Insert(LicenseFileDTO dto)
		{
			Database database = GetDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("vz_LicenseFileInsert");

			// The caller supplies the Guid key through dto.LicenseFileId, and nothing is read back
			// after the insert, so that key must be set first.
			database.AddInParameter(dbCommand, LICENSEFILEID_PARAMETER, DbType.Guid, dto.LicenseFileId);
			// The license content is sent as DbType.Xml and read back as text with GetString in
			// the populate methods.
			database.AddInParameter(dbCommand, LICENSEFILE_PARAMETER, DbType.Xml, dto.LicenseFile);
			database.AddInParameter(dbCommand, IMPORTEDON_PARAMETER, DbType.DateTime, dto.ImportedOn);

			// A non-null current transaction makes the insert part of it; otherwise the command
			// runs alone inside a using block that disposes the created connection.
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

			// The DTO is marked old only after the command returns, so an exception leaves its
			// state unchanged.
			dto.MarkOld();
		}


		/// <summary>
		/// Call vz_LicenseFileSelectByLicenseFileId
		/// </summary>
		public LicenseFileDTO SelectByLicenseFileId(Guid licenseFileId)
		{
			Database database = GetDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("vz_LicenseFileSelectByLicenseFileId");
			
			database.AddInParameter(dbCommand, LICENSEFILEID_PARAMETER, DbType.Guid, licenseFileId);

			using (INullableDataReader dataReader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				// This must come before PopulateGeneratedDTO, which reads through the ordinals it
				// records.
				FillGeneratedColumns(dataReader);
				// Gives null when no row matches the key, and the using block still disposes the
				// reader.
				return PopulateGeneratedDTO(dataReader);
			}
		}


		/// <summary>
		/// Call vz_LicenseFileSelectAll
		/// </summary>
		public List<LicenseFileDTO> SelectAll()
		{
			Database database = GetDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("vz_LicenseFileSelectAll");


			List<LicenseFileDTO> dtoList;
			// The reader is disposed before the list is returned.
			using (INullableDataReader dataReader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				FillGeneratedColumns(dataReader);
				dtoList = PopulateGeneratedDTOList(dataReader);
			}

			return dtoList;
		}


		/// <summary>
		/// Call vz_LicenseFileUpdate
		/// </summary>
		public override void Update(LicenseFileDTO dto)
		{
			Database database = GetDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("vz_LicenseFileUpdate");

			// Every column, the key included, is sent as an input, and the key picks the row.
			database.AddInParameter(dbCommand, LICENSEFILEID_PARAMETER, DbType.Guid, dto.LicenseFileId);
			database.AddInParameter(dbCommand, LICENSEFILE_PARAMETER, DbType.Xml, dto.LicenseFile);
			database.AddInParameter(dbCommand, IMPORTEDON_PARAMETER, DbType.DateTime, dto.ImportedOn);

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
		/// Call vz_LicenseFileDelete
		/// </summary>
		public override void Delete(LicenseFileDTO dto)
		{
			Database database = GetDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("vz_LicenseFileDelete");

			// Only the key is needed to delete.
			database.AddInParameter(dbCommand, LICENSEFILEID_PARAMETER, DbType.Guid, dto.LicenseFileId);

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
			
			// After a delete the DTO is marked new, unlike Insert and Update, which mark it old.
			dto.MarkNew();
		}


		#endregion
		#region PopulateGeneratedDTO


		/// <summary>
		/// Creates a list of LicenseFileDTO objects from a populated INullableDataReader, filling generated columns.
		/// </summary>
		protected List<LicenseFileDTO> PopulateGeneratedDTOList(INullableDataReader rdr)
		{
			List<LicenseFileDTO> dtoList = new List<LicenseFileDTO>();

			// Zero rows give an empty list, never null, and every DTO is marked old as it is
			// loaded.
			while (rdr.Read())
			{
				LicenseFileDTO dto = new LicenseFileDTO(
					rdr.GetGuid(this.licenseFileIdColumn),
					rdr.GetString(this.licenseFileColumn),
					rdr.GetDateTime(this.importedOnColumn));

				dto.MarkOld();
				dtoList.Add(dto);
			}

			return dtoList;
		}


		/// <summary>
		/// Creates a LicenseFileDTO object from a populated INullableDataReader, filling generated columns.
		/// </summary>
		protected LicenseFileDTO PopulateGeneratedDTO(INullableDataReader rdr)
		{
			LicenseFileDTO dto = null;
			// Only the first row is read, and any further rows are ignored.
			if (rdr.Read())
			{
				dto = new LicenseFileDTO(
					rdr.GetGuid(this.licenseFileIdColumn),
					rdr.GetString(this.licenseFileColumn),
					rdr.GetDateTime(this.importedOnColumn));

				dto.MarkOld();
			}

			return dto;
		}


		/// <summary>
		/// Fills generated columns from a populated IDataReader, possibly from a join class.
		/// </summary>
		protected void FillGeneratedColumns(IDataReader rdr)
		{
			// Names are matched by exact, case-sensitive comparison, and unknown columns are
			// skipped. For example, columns ImportedOn, LicenseFileId, LicenseFile give
			// importedOnColumn 0, licenseFileIdColumn 1 and licenseFileColumn 2.
			for(int i = 0; i < rdr.FieldCount; i++)
			{
				switch (rdr.GetName(i))
				{
					case "LicenseFileId":
						this.licenseFileIdColumn = i;
						break;
					case "LicenseFile":
						this.licenseFileColumn = i;
						break;
					case "ImportedOn":
						this.importedOnColumn = i;
						break;
				}
			}
		}


		#endregion
	}
}
