/*
 * Maps save point type rows, each a byte id and a string name, to SavePointTypeDTO objects and
 * back through stored procedures. Insert, Update and Delete use the current transaction when there
 * is one and otherwise open a connection. Each select first calls FillGeneratedColumns to store
 * column ordinals, then PopulateGeneratedDTO or PopulateGeneratedDTOList reads the rows with them.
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
	public abstract class SavePointTypeSqlDAOBase : DAOBase<SavePointTypeDTO>{
		internal SavePointTypeSqlDAOBase(){}
		protected const string SAVEPOINTTYPEID_PARAMETER = "@SavePointTypeId";
		protected const string SAVEPOINTTYPE_PARAMETER = "@SavePointType";

		/// <summary>
		/// Ordinals written by FillGeneratedColumns; both start at 0 and keep their last value when
		/// a result set lacks the column.
		/// </summary>
		protected int savePointTypeIdColumn;
		protected int savePointTypeColumn;

		/// <summary>
		/// The byte id comes from the DTO and is sent along with the name; nothing is read back
		/// from the procedure.
		/// </summary>
		public override void Insert(SavePointTypeDTO dto)
		{
			Database db = GetDatabase();

			DbCommand dbCommand = db.GetStoredProcCommand("vz_SavePointTypeInsert");
			db.AddInParameter(dbCommand, SAVEPOINTTYPEID_PARAMETER, DbType.Byte, dto.SavePointTypeId);
			db.AddInParameter(dbCommand, SAVEPOINTTYPE_PARAMETER, DbType.String, dto.SavePointType);

			DbTransaction dbTransaction = db.GetCurrentTransaction();

			if (dbTransaction != null){
				db.ExecuteNonQuery(dbCommand, dbTransaction);
			}
			else{
				using (DbConnection dbConnection = db.CreateConnection()){
					dbConnection.Open();
					db.ExecuteNonQuery(dbCommand);
				}
			}

			dto.MarkOld();

		}

		/// <summary>
		/// Returns the first matching row as a DTO, or null when
		/// vz_SavePointTypeSelectBySavePointTypeId yields no rows.
		/// </summary>
		public SavePointTypeDTO SelectBySavePointTypeId(byte savePointTypeId)
		{
			Database db = GetDatabase();

			DbCommand dbCommand = db.GetStoredProcCommand("vz_SavePointTypeSelectBySavePointTypeId");
			db.AddInParameter(dbCommand, SAVEPOINTTYPEID_PARAMETER, DbType.Byte, savePointTypeId);

			using (INullableDataReader rdr = new NullableDataReader(db.ExecuteReader(dbCommand)))
			{
				FillGeneratedColumns(rdr);
				return PopulateGeneratedDTO(rdr);
			}
		}

		public List<SavePointTypeDTO> SelectAll()
		{
			Database db = GetDatabase();
			DbCommand dbCommand = db.GetStoredProcCommand("vz_SavePointTypeSelectAll");

			List<SavePointTypeDTO> col;
			using (INullableDataReader rdr = new NullableDataReader(db.ExecuteReader(dbCommand)))
			{
				FillGeneratedColumns(rdr);
				col = PopulateGeneratedDTOList(rdr);
			}
			return col;
		}

		/// <summary>
		/// Binds the id and the name, then runs under the current transaction or a newly opened
		/// connection, and marks the DTO old once the call returns.
		/// </summary>
		public override void Update(SavePointTypeDTO dto)
		{
			Database db = GetDatabase();

			DbCommand dbCommand = db.GetStoredProcCommand("vz_SavePointTypeUpdate");
			db.AddInParameter(dbCommand, SAVEPOINTTYPEID_PARAMETER, DbType.Byte, dto.SavePointTypeId);
			db.AddInParameter(dbCommand, SAVEPOINTTYPE_PARAMETER, DbType.String, dto.SavePointType);

			DbTransaction dbTransaction = db.GetCurrentTransaction();

			if (dbTransaction != null){
				db.ExecuteNonQuery(dbCommand, dbTransaction);
			}
			else{
				using (DbConnection dbConnection = db.CreateConnection()){
					dbConnection.Open();
					db.ExecuteNonQuery(dbCommand);
				}
			}
			dto.MarkOld();

		}

		/// <summary>
		/// Binds only the id. Unlike Insert and Update, this method ends with MarkNew rather than
		/// MarkOld, after the procedure returns.
		/// </summary>
		public override void Delete(SavePointTypeDTO dto)
		{
			Database db = GetDatabase();

			DbCommand dbCommand = db.GetStoredProcCommand("vz_SavePointTypeDelete");
			db.AddInParameter(dbCommand, SAVEPOINTTYPEID_PARAMETER, DbType.Byte, dto.SavePointTypeId);

			DbTransaction dbTransaction = db.GetCurrentTransaction();

			if (dbTransaction != null){
				db.ExecuteNonQuery(dbCommand, dbTransaction);
			}
			else{
				using (DbConnection dbConnection = db.CreateConnection()){
					dbConnection.Open();
					db.ExecuteNonQuery(dbCommand);
				}
			}
			dto.MarkNew();

		}

		/// <summary>
		/// Builds one DTO per row until Read returns false, passing the id and the name
		/// positionally, and marks each one old.
		/// </summary>
		protected List<SavePointTypeDTO> PopulateGeneratedDTOList(INullableDataReader rdr)
		{
			List<SavePointTypeDTO> result = new List<SavePointTypeDTO>();

			while (rdr.Read())
			{
				SavePointTypeDTO dto = new SavePointTypeDTO(
					rdr.GetByte(savePointTypeIdColumn),
					rdr.GetString(savePointTypeColumn)
				);
				dto.MarkOld();
				result.Add(dto);
			}

			return result;
		}

		/// <summary>
		/// Reads at most one row and returns null when there is none.
		/// </summary>
		protected SavePointTypeDTO PopulateGeneratedDTO(INullableDataReader rdr)
		{
			SavePointTypeDTO dto = null;

			if (rdr.Read())
			{
				dto = new SavePointTypeDTO(
					rdr.GetByte(savePointTypeIdColumn),
					rdr.GetString(savePointTypeColumn)
				);
				dto.MarkOld();
			}

			return dto;
		}

		/// <summary>
		/// Matches the two column names exactly and ignores any others; only schema is read, so no
		/// row is consumed.
		/// </summary>
		protected void FillGeneratedColumns(IDataReader rdr)
		{
			for (int i = 0; i < rdr.FieldCount; i++)
			{
				switch (rdr.GetName(i))
				{
					case "SavePointTypeId":
						savePointTypeIdColumn = i;
						break;
					case "SavePointType":
						savePointTypeColumn = i;
						break;
				}
			}
		}
	}
} // end namespace
