/*
 * Maps save point rows to SavePointDTO objects and back through named stored procedures, as an
 * abstract data-access base over DAOBase<SavePointDTO>. Insert, Update and Delete bind DTO
 * properties to the parameter-name constants. Each of these runs inside the current transaction
 * when there is one, and otherwise after opening a fresh connection. Every select runs a
 * procedure, then calls FillGeneratedColumns to record each column's ordinal in the instance
 * fields. It then calls PopulateGeneratedDTO for one row or PopulateGeneratedDTOList for all rows.
 * Those ordinal fields are the state shared between the two steps, so the fill must come first on
 * the same reader.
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
	/// Abstract, with an internal constructor, so only types in the same assembly can derive from
	/// it; every DTO it hands back from a select has already had MarkOld called on it.
	/// </summary>
	public abstract class SavePointSqlDAOBase : DAOBase<SavePointDTO>{
		internal SavePointSqlDAOBase(){}
		/// <summary>
		/// Parameter names bound by the write and select methods; each has to match a parameter
		/// declared by the stored procedure the command is built for, or the call fails at the
		/// database.
		/// </summary>
		protected const string SAVEPOINTID_PARAMETER = "@SavePointId";
		protected const string ROOTSAVEPOINTID_PARAMETER = "@RootSavePointId";
		protected const string REPOSITORYID_PARAMETER = "@RepositoryId";
		protected const string TASKID_PARAMETER = "@TaskId";
		protected const string SPACESAVINGTYPEID_PARAMETER = "@SpaceSavingTypeId";
		protected const string VMUUID_PARAMETER = "@VmUuid";
		protected const string VMPATH_PARAMETER = "@VmPath";
		protected const string VMNAME_PARAMETER = "@VmName";
		protected const string STARTTIME_PARAMETER = "@StartTime";
		protected const string ENDTIME_PARAMETER = "@EndTime";
		protected const string SIZEINMBORIGINAL_PARAMETER = "@SizeInMbOriginal";
		protected const string SIZEINMBSTORED_PARAMETER = "@SizeInMbStored";
		protected const string INVENTORYSOURCECONNECTIONID_PARAMETER = "@InventorySourceConnectionId";
		protected const string INVENTORYSOURCECONNECTIONHOSTADDRESS_PARAMETER = "@InventorySourceConnectionHostAddress";
		protected const string ISDELETED_PARAMETER = "@IsDeleted";
		protected const string SAVEPOINTTYPEID_PARAMETER = "@SavePointTypeId";
		protected const string FILENAME_PARAMETER = "@FileName";
		protected const string ORIGINALSAVEPOINTID_PARAMETER = "@OriginalSavePointId";
		protected const string INVENTORYCONNECTIONTYPE_PARAMETER = "@InventoryConnectionType";

		/// <summary>
		/// Column ordinals written by FillGeneratedColumns and read by the Populate methods. They
		/// start at 0. A column missing from a result set leaves its field at whatever it last
		/// held, whether the default or a value from an earlier reader.
		/// </summary>
		protected int savePointIdColumn;
		protected int rootSavePointIdColumn;
		protected int repositoryIdColumn;
		protected int taskIdColumn;
		protected int spaceSavingTypeIdColumn;
		protected int vmUuidColumn;
		protected int vmPathColumn;
		protected int vmNameColumn;
		protected int startTimeColumn;
		protected int endTimeColumn;
		protected int sizeInMbOriginalColumn;
		protected int sizeInMbStoredColumn;
		protected int inventorySourceConnectionIdColumn;
		protected int inventorySourceConnectionHostAddressColumn;
		protected int isDeletedColumn;
		protected int savePointTypeIdColumn;
		protected int fileNameColumn;
		protected int originalSavePointIdColumn;
		protected int inventoryConnectionTypeColumn;

		/// <summary>
		/// Sends every DTO property except IsDeleted to vz_SavePointInsert, SavePointId included,
		/// so the key travels from the DTO; no output parameter or return value is read back.
		/// </summary>
		public override void Insert(SavePointDTO dto)
		{
			Database db = GetDatabase();

			DbCommand dbCommand = db.GetStoredProcCommand("vz_SavePointInsert");
			db.AddInParameter(dbCommand, SAVEPOINTID_PARAMETER, DbType.Guid, dto.SavePointId);
			db.AddInParameter(dbCommand, ROOTSAVEPOINTID_PARAMETER, DbType.Guid, dto.RootSavePointId);
			db.AddInParameter(dbCommand, REPOSITORYID_PARAMETER, DbType.Guid, dto.RepositoryId);
			db.AddInParameter(dbCommand, TASKID_PARAMETER, DbType.Guid, dto.TaskId);
			db.AddInParameter(dbCommand, SPACESAVINGTYPEID_PARAMETER, DbType.Byte, dto.SpaceSavingTypeId);
			// VmUuid is bound as a fixed-length string, while the other text values go in as
			// DbType.String.
			db.AddInParameter(dbCommand, VMUUID_PARAMETER, DbType.StringFixedLength, dto.VmUuid);
			db.AddInParameter(dbCommand, VMPATH_PARAMETER, DbType.String, dto.VmPath);
			db.AddInParameter(dbCommand, VMNAME_PARAMETER, DbType.String, dto.VmName);
			db.AddInParameter(dbCommand, STARTTIME_PARAMETER, DbType.DateTime, dto.StartTime);
			db.AddInParameter(dbCommand, ENDTIME_PARAMETER, DbType.DateTime, dto.EndTime);
			db.AddInParameter(dbCommand, SIZEINMBORIGINAL_PARAMETER, DbType.Int32, dto.SizeInMbOriginal);
			db.AddInParameter(dbCommand, SIZEINMBSTORED_PARAMETER, DbType.Int32, dto.SizeInMbStored);
			db.AddInParameter(dbCommand, INVENTORYSOURCECONNECTIONID_PARAMETER, DbType.Guid, dto.InventorySourceConnectionId);
			db.AddInParameter(dbCommand, INVENTORYSOURCECONNECTIONHOSTADDRESS_PARAMETER, DbType.String, dto.InventorySourceConnectionHostAddress);
			db.AddInParameter(dbCommand, SAVEPOINTTYPEID_PARAMETER, DbType.Byte, dto.SavePointTypeId);
			db.AddInParameter(dbCommand, FILENAME_PARAMETER, DbType.String, dto.FileName);
			db.AddInParameter(dbCommand, ORIGINALSAVEPOINTID_PARAMETER, DbType.Guid, dto.OriginalSavePointId);
			db.AddInParameter(dbCommand, INVENTORYCONNECTIONTYPE_PARAMETER, DbType.Byte, dto.InventoryConnectionType);

			// A non-null transaction from GetCurrentTransaction makes the command run inside it,
			// so the insert is part of that transaction's work.
			DbTransaction dbTransaction = db.GetCurrentTransaction();

			if (dbTransaction != null){
				db.ExecuteNonQuery(dbCommand, dbTransaction);
			}
			else{
				// With no current transaction, a connection is created and opened in a using
				// block, which disposes it when db.ExecuteNonQuery returns or throws.
				using (DbConnection dbConnection = db.CreateConnection()){
					dbConnection.Open();
					db.ExecuteNonQuery(dbCommand);
				}
			}

			// Reached only after ExecuteNonQuery returns; if the procedure throws, MarkOld is
			// never called and the DTO keeps its prior state.
			dto.MarkOld();

		}

		/// <summary>
		/// Returns the first row of vz_SavePointSelectBySavePointId as a DTO, or null when the
		/// procedure yields no rows; any further rows are not read.
		/// </summary>
		public SavePointDTO SelectBySavePointId(Guid savePointId)
		{
			Database db = GetDatabase();

			DbCommand dbCommand = db.GetStoredProcCommand("vz_SavePointSelectBySavePointId");
			db.AddInParameter(dbCommand, SAVEPOINTID_PARAMETER, DbType.Guid, savePointId);

			// The return value is built before the using block disposes the reader, so the DTO is
			// complete before the reader closes.
			using (INullableDataReader rdr = new NullableDataReader(db.ExecuteReader(dbCommand)))
			{
				FillGeneratedColumns(rdr);
				return PopulateGeneratedDTO(rdr);
			}
		}

		/// <summary>
		/// Returns every row of vz_SavePointSelectAll in reader order; an empty result gives an
		/// empty list rather than null.
		/// </summary>
		public List<SavePointDTO> SelectAll()
		{
			Database db = GetDatabase();
			DbCommand dbCommand = db.GetStoredProcCommand("vz_SavePointSelectAll");

			List<SavePointDTO> col;
			using (INullableDataReader rdr = new NullableDataReader(db.ExecuteReader(dbCommand)))
			{
				FillGeneratedColumns(rdr);
				col = PopulateGeneratedDTOList(rdr);
			}
			return col;
		}

		/// <summary>
		/// This and the list selects that follow share one shape: bind the filter value, fill
		/// ordinals, read all rows. Each returns an empty list when nothing matches.
		/// </summary>
		public List<SavePointDTO> SelectByRootSavePointId(Guid rootSavePointId)
		{
			Database db = GetDatabase();

			DbCommand dbCommand = db.GetStoredProcCommand("vz_SavePointSelectByRootSavePointId");
			db.AddInParameter(dbCommand, ROOTSAVEPOINTID_PARAMETER, DbType.Guid, rootSavePointId);

			using (INullableDataReader rdr = new NullableDataReader(db.ExecuteReader(dbCommand)))
			{
				FillGeneratedColumns(rdr);
				return PopulateGeneratedDTOList(rdr);
			}
		}

		public List<SavePointDTO> SelectByTaskId(Guid taskId)
		{
			Database db = GetDatabase();

			DbCommand dbCommand = db.GetStoredProcCommand("vz_SavePointSelectByTaskId");
			db.AddInParameter(dbCommand, TASKID_PARAMETER, DbType.Guid, taskId);

			using (INullableDataReader rdr = new NullableDataReader(db.ExecuteReader(dbCommand)))
			{
				FillGeneratedColumns(rdr);
				return PopulateGeneratedDTOList(rdr);
			}
		}

		public List<SavePointDTO> SelectByInventorySourceConnectionId(Guid inventorySourceConnectionId)
		{
			Database db = GetDatabase();

			DbCommand dbCommand = db.GetStoredProcCommand("vz_SavePointSelectByInventorySourceConnectionId");
			db.AddInParameter(dbCommand, INVENTORYSOURCECONNECTIONID_PARAMETER, DbType.Guid, inventorySourceConnectionId);

			using (INullableDataReader rdr = new NullableDataReader(db.ExecuteReader(dbCommand)))
			{
				FillGeneratedColumns(rdr);
				return PopulateGeneratedDTOList(rdr);
			}
		}

		public List<SavePointDTO> SelectByInventoryConnectionType(byte inventoryConnectionType)
		{
			Database db = GetDatabase();

			DbCommand dbCommand = db.GetStoredProcCommand("vz_SavePointSelectByInventorySourceConnectionTypeId");
			db.AddInParameter(dbCommand, INVENTORYCONNECTIONTYPE_PARAMETER, DbType.Byte, inventoryConnectionType);

			using (INullableDataReader rdr = new NullableDataReader(db.ExecuteReader(dbCommand)))
			{
				FillGeneratedColumns(rdr);
				return PopulateGeneratedDTOList(rdr);
			}
		}

		public List<SavePointDTO> SelectByRepositoryId(Guid repositoryId)
		{
			Database db = GetDatabase();

			DbCommand dbCommand = db.GetStoredProcCommand("vz_SavePointSelectByRepositoryId");
			db.AddInParameter(dbCommand, REPOSITORYID_PARAMETER, DbType.Guid, repositoryId);

			using (INullableDataReader rdr = new NullableDataReader(db.ExecuteReader(dbCommand)))
			{
				FillGeneratedColumns(rdr);
				return PopulateGeneratedDTOList(rdr);
			}
		}

		public List<SavePointDTO> SelectBySavePointTypeId(byte savePointTypeId)
		{
			Database db = GetDatabase();

			DbCommand dbCommand = db.GetStoredProcCommand("vz_SavePointSelectBySavePointTypeId");
			db.AddInParameter(dbCommand, SAVEPOINTTYPEID_PARAMETER, DbType.Byte, savePointTypeId);

			using (INullableDataReader rdr = new NullableDataReader(db.ExecuteReader(dbCommand)))
			{
				FillGeneratedColumns(rdr);
				return PopulateGeneratedDTOList(rdr);
			}
		}

		public List<SavePointDTO> SelectBySpaceSavingTypeId(byte spaceSavingTypeId)
		{
			Database db = GetDatabase();

			DbCommand dbCommand = db.GetStoredProcCommand("vz_SavePointSelectBySpaceSavingTypeId");
			db.AddInParameter(dbCommand, SPACESAVINGTYPEID_PARAMETER, DbType.Byte, spaceSavingTypeId);

			using (INullableDataReader rdr = new NullableDataReader(db.ExecuteReader(dbCommand)))
			{
				FillGeneratedColumns(rdr);
				return PopulateGeneratedDTOList(rdr);
			}
		}

		/// <summary>
		/// Filters on two values at once. vmUuid is bound as a fixed-length string, the same DbType
		/// that Insert and Update use for VmUuid.
		/// </summary>
		public List<SavePointDTO> SelectByVmUuidAndRepositoryId(string vmUuid, Guid repositoryId)
		{
			Database db = GetDatabase();

			DbCommand dbCommand = db.GetStoredProcCommand("vz_SavePointSelectByVmUuidAndRepositoryId");
			db.AddInParameter(dbCommand, VMUUID_PARAMETER, DbType.StringFixedLength, vmUuid);
			db.AddInParameter(dbCommand, REPOSITORYID_PARAMETER, DbType.Guid, repositoryId);

			using (INullableDataReader rdr = new NullableDataReader(db.ExecuteReader(dbCommand)))
			{
				FillGeneratedColumns(rdr);
				return PopulateGeneratedDTOList(rdr);
			}
		}

		/// <summary>
		/// Binds the same 18 parameters as Insert, in the same order, so the procedure receives a
		/// full row. A change to one parameter list needs the matching change in the other method
		/// and in both procedures.
		/// </summary>
		public override void Update(SavePointDTO dto)
		{
			Database db = GetDatabase();

			DbCommand dbCommand = db.GetStoredProcCommand("vz_SavePointUpdate");
			db.AddInParameter(dbCommand, SAVEPOINTID_PARAMETER, DbType.Guid, dto.SavePointId);
			db.AddInParameter(dbCommand, ROOTSAVEPOINTID_PARAMETER, DbType.Guid, dto.RootSavePointId);
			db.AddInParameter(dbCommand, REPOSITORYID_PARAMETER, DbType.Guid, dto.RepositoryId);
			db.AddInParameter(dbCommand, TASKID_PARAMETER, DbType.Guid, dto.TaskId);
			db.AddInParameter(dbCommand, SPACESAVINGTYPEID_PARAMETER, DbType.Byte, dto.SpaceSavingTypeId);
			db.AddInParameter(dbCommand, VMUUID_PARAMETER, DbType.StringFixedLength, dto.VmUuid);
			db.AddInParameter(dbCommand, VMPATH_PARAMETER, DbType.String, dto.VmPath);
			db.AddInParameter(dbCommand, VMNAME_PARAMETER, DbType.String, dto.VmName);
			db.AddInParameter(dbCommand, STARTTIME_PARAMETER, DbType.DateTime, dto.StartTime);
			db.AddInParameter(dbCommand, ENDTIME_PARAMETER, DbType.DateTime, dto.EndTime);
			db.AddInParameter(dbCommand, SIZEINMBORIGINAL_PARAMETER, DbType.Int32, dto.SizeInMbOriginal);
			db.AddInParameter(dbCommand, SIZEINMBSTORED_PARAMETER, DbType.Int32, dto.SizeInMbStored);
			db.AddInParameter(dbCommand, INVENTORYSOURCECONNECTIONID_PARAMETER, DbType.Guid, dto.InventorySourceConnectionId);
			db.AddInParameter(dbCommand, INVENTORYSOURCECONNECTIONHOSTADDRESS_PARAMETER, DbType.String, dto.InventorySourceConnectionHostAddress);
			db.AddInParameter(dbCommand, SAVEPOINTTYPEID_PARAMETER, DbType.Byte, dto.SavePointTypeId);
			db.AddInParameter(dbCommand, FILENAME_PARAMETER, DbType.String, dto.FileName);
			db.AddInParameter(dbCommand, ORIGINALSAVEPOINTID_PARAMETER, DbType.Guid, dto.OriginalSavePointId);
			db.AddInParameter(dbCommand, INVENTORYCONNECTIONTYPE_PARAMETER, DbType.Byte, dto.InventoryConnectionType);

			// Same transaction choice as Insert: the current transaction when one exists,
			// otherwise a newly opened connection disposed after the call.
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
		/// Binds only SavePointId. After the procedure returns, the DTO is marked old and its
		/// IsDeleted flag set to true, so the caller's object reflects the deletion without a
		/// reload.
		/// </summary>
		public override void Delete(SavePointDTO dto)
		{
			Database db = GetDatabase();

			DbCommand dbCommand = db.GetStoredProcCommand("vz_SavePointDelete");
			db.AddInParameter(dbCommand, SAVEPOINTID_PARAMETER, DbType.Guid, dto.SavePointId);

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
			dto.IsDeleted = true;

		}

		/// <summary>
		/// Calls Read until it returns false and builds one DTO per row, calling MarkOld on each.
		/// The constructor arguments are positional, so their order must match SavePointDTO's
		/// constructor. RootSavePointId, TaskId, EndTime, InventorySourceConnectionId,
		/// InventorySourceConnectionHostAddress, FileName and OriginalSavePointId use the Nullable
		/// getters; every other column uses a plain getter.
		/// </summary>
		protected List<SavePointDTO> PopulateGeneratedDTOList(INullableDataReader rdr)
		{
			List<SavePointDTO> result = new List<SavePointDTO>();

			while (rdr.Read())
			{
				SavePointDTO dto = new SavePointDTO(
					rdr.GetGuid(savePointIdColumn),
					rdr.GetNullableGuid(rootSavePointIdColumn),
					rdr.GetGuid(repositoryIdColumn),
					rdr.GetNullableGuid(taskIdColumn),
					rdr.GetByte(spaceSavingTypeIdColumn),
					rdr.GetString(vmUuidColumn),
					rdr.GetString(vmPathColumn),
					rdr.GetString(vmNameColumn),
					rdr.GetDateTime(startTimeColumn),
					rdr.GetNullableDateTime(endTimeColumn),
					rdr.GetInt32(sizeInMbOriginalColumn),
					rdr.GetInt32(sizeInMbStoredColumn),
					rdr.GetNullableGuid(inventorySourceConnectionIdColumn),
					rdr.GetNullableString(inventorySourceConnectionHostAddressColumn),
					rdr.GetBoolean(isDeletedColumn),
					rdr.GetByte(savePointTypeIdColumn),
					rdr.GetNullableString(fileNameColumn),
					rdr.GetNullableGuid(originalSavePointIdColumn),
					rdr.GetByte(inventoryConnectionTypeColumn)
				);
				dto.MarkOld();
				result.Add(dto);
			}

			return result;
		}

		/// <summary>
		/// Calls Read at most once. With a row, it builds and marks one DTO using the same
		/// positional argument list as PopulateGeneratedDTOList; with none, it returns the initial
		/// null.
		/// </summary>
		protected SavePointDTO PopulateGeneratedDTO(INullableDataReader rdr)
		{
			SavePointDTO dto = null;

			if (rdr.Read())
			{
				dto = new SavePointDTO(
					rdr.GetGuid(savePointIdColumn),
					rdr.GetNullableGuid(rootSavePointIdColumn),
					rdr.GetGuid(repositoryIdColumn),
					rdr.GetNullableGuid(taskIdColumn),
					rdr.GetByte(spaceSavingTypeIdColumn),
					rdr.GetString(vmUuidColumn),
					rdr.GetString(vmPathColumn),
					rdr.GetString(vmNameColumn),
					rdr.GetDateTime(startTimeColumn),
					rdr.GetNullableDateTime(endTimeColumn),
					rdr.GetInt32(sizeInMbOriginalColumn),
					rdr.GetInt32(sizeInMbStoredColumn),
					rdr.GetNullableGuid(inventorySourceConnectionIdColumn),
					rdr.GetNullableString(inventorySourceConnectionHostAddressColumn),
					rdr.GetBoolean(isDeletedColumn),
					rdr.GetByte(savePointTypeIdColumn),
					rdr.GetNullableString(fileNameColumn),
					rdr.GetNullableGuid(originalSavePointIdColumn),
					rdr.GetByte(inventoryConnectionTypeColumn)
				);
				dto.MarkOld();
			}

			return dto;
		}

		/// <summary>
		/// Calls only FieldCount and GetName, never Read, so no row is consumed before population.
		/// Each known name is matched exactly and case-sensitively; other names fall through the
		/// switch, and with duplicate names the last ordinal wins. Example: columns SavePointId,
		/// VmName, IsDeleted set savePointIdColumn to 0, vmNameColumn to 1 and isDeletedColumn to
		/// 2, leaving the other ordinals unchanged.
		/// </summary>
		protected void FillGeneratedColumns(IDataReader rdr)
		{
			for (int i = 0; i < rdr.FieldCount; i++)
			{
				switch (rdr.GetName(i))
				{
					case "SavePointId":
						savePointIdColumn = i;
						break;
					case "RootSavePointId":
						rootSavePointIdColumn = i;
						break;
					case "RepositoryId":
						repositoryIdColumn = i;
						break;
					case "TaskId":
						taskIdColumn = i;
						break;
					case "SpaceSavingTypeId":
						spaceSavingTypeIdColumn = i;
						break;
					case "VmUuid":
						vmUuidColumn = i;
						break;
					case "VmPath":
						vmPathColumn = i;
						break;
					case "VmName":
						vmNameColumn = i;
						break;
					case "StartTime":
						startTimeColumn = i;
						break;
					case "EndTime":
						endTimeColumn = i;
						break;
					case "SizeInMbOriginal":
						sizeInMbOriginalColumn = i;
						break;
					case "SizeInMbStored":
						sizeInMbStoredColumn = i;
						break;
					case "InventorySourceConnectionId":
						inventorySourceConnectionIdColumn = i;
						break;
					case "InventorySourceConnectionHostAddress":
						inventorySourceConnectionHostAddressColumn = i;
						break;
					case "IsDeleted":
						isDeletedColumn = i;
						break;
					case "SavePointTypeId":
						savePointTypeIdColumn = i;
						break;
					case "FileName":
						fileNameColumn = i;
						break;
					case "OriginalSavePointId":
						originalSavePointIdColumn = i;
						break;
					case "InventoryConnectionType":
						inventoryConnectionTypeColumn = i;
						break;
				}
			}
		}
	}
} // end namespace
