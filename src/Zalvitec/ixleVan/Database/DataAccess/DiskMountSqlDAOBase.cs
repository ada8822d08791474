/*
 * Maps DiskMount rows to DiskMountDTO objects and back through named stored procedures. Insert,
 * Update and Delete bind parameters from a DTO and run the procedure either inside the transaction
 * that GetCurrentTransaction reports or, when there is none, with a connection opened for the
 * duration of the call; each then resets the DTO's state flag. The select methods run a reader,
 * call FillGeneratedColumns to record where each named column sits, then build one DTO or a list
 * of DTOs from those recorded ordinals. The ordinal fields are shared instance state, so
 * FillGeneratedColumns has to run on a reader before either populate method reads it.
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
    /// This object represents the properties and methods of a DiskMount.
    /// </summary>
    public abstract class DiskMountSqlDAOBase : DAOBase<DiskMountDTO>
    {
        /// <summary>
        /// Parameter names for the stored procedures. Insert and Update bind all seventeen; Delete
        /// and SelectByDiskMountId bind only the DiskMountId one, and each other selector binds the
        /// one it filters by.
        /// </summary>
        protected const string DISKMOUNTID_PARAMETER = "@DiskMountId";
        protected const string ALIVETIME_PARAMETER = "@AliveTime";
        protected const string PORT_PARAMETER = "@Port";
        protected const string ADDRESS_PARAMETER = "@Address";
        protected const string STUBFILENAME_PARAMETER = "@StubFileName";
        protected const string BASEFLATFILENAME_PARAMETER = "@BaseFlatFileName";
        protected const string CONNECTIONVERSION_PARAMETER = "@ConnectionVersion";
        protected const string MOREF_PARAMETER = "@MoRef";
        protected const string SNAPSHOTNAME_PARAMETER = "@SnapshotName";
        protected const string TRANSPORTMETHOD_PARAMETER = "@TransportMethod";
        protected const string VIXTMPDIR_PARAMETER = "@VixTmpDir";
        protected const string VIXTIMEOUTINSECONDS_PARAMETER = "@VixTimeoutInSeconds";
        protected const string USERNAME_PARAMETER = "@Username";
        protected const string PASSWORD_PARAMETER = "@Password";
        protected const string DEVICECOMMANDPARAMETER_PARAMETER = "@DeviceCommandParameter";
        protected const string TARGETTYPEID_PARAMETER = "@TargetTypeId";
        protected const string VIRTUALAPPLIANCEUUID_PARAMETER = "@VirtualApplianceUuid";


        /// <summary>
        /// Column ordinals for the current result set, filled by FillGeneratedColumns and read by
        /// both populate methods. They start at 0. A column missing from a result set leaves its
        /// field at whatever it held before, so that getter reads ordinal 0 or an ordinal left from
        /// an earlier reader.
        /// </summary>
        protected int diskMountIdColumn;
        protected int aliveTimeColumn;
        protected int portColumn;
        protected int addressColumn;
        protected int stubFileNameColumn;
        protected int baseFlatFileNameColumn;
        protected int connectionVersionColumn;
        protected int moRefColumn;
        protected int snapshotNameColumn;
        protected int transportMethodColumn;
        protected int vixTmpDirColumn;
        protected int vixTimeoutInSecondsColumn;
        protected int usernameColumn;
        protected int passwordColumn;
        protected int deviceCommandParameterColumn;
        protected int targetTypeIdColumn;
        protected int virtualApplianceUuidColumn;


        /// <summary>
        /// Being internal, this constructor lets only types in this assembly, or assemblies it
        /// grants internals to, derive from this abstract class.
        /// </summary>
        internal DiskMountSqlDAOBase()
        {
        }


        /// <summary>
        /// This method performs a INSERT for an object of type 'DiskMountDTO'.
        /// </summary>
        /// <param name="dto"> Data transfer object to be persisted.</param>
        public override void Insert(DiskMountDTO dto)
        {
            Database database = this.GetDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("vz_DiskMountInsert");


            // Binds all seventeen properties with the same DbTypes as Update. TransportMethod and
            // VixTimeoutInSeconds go as Int32, Password as Binary, TargetTypeId as a single Byte
            // and VirtualApplianceUuid as a fixed-length string.
            database.AddInParameter(dbCommand, DISKMOUNTID_PARAMETER, DbType.Guid, dto.DiskMountId);
            database.AddInParameter(dbCommand, ALIVETIME_PARAMETER, DbType.DateTime, dto.AliveTime);
            database.AddInParameter(dbCommand, PORT_PARAMETER, DbType.String, dto.Port);
            database.AddInParameter(dbCommand, ADDRESS_PARAMETER, DbType.String, dto.Address);
            database.AddInParameter(dbCommand, STUBFILENAME_PARAMETER, DbType.String, dto.StubFileName);
            database.AddInParameter(dbCommand, BASEFLATFILENAME_PARAMETER, DbType.String, dto.BaseFlatFileName);
            database.AddInParameter(dbCommand, CONNECTIONVERSION_PARAMETER, DbType.String, dto.ConnectionVersion);
            database.AddInParameter(dbCommand, MOREF_PARAMETER, DbType.String, dto.MoRef);
            database.AddInParameter(dbCommand, SNAPSHOTNAME_PARAMETER, DbType.String, dto.SnapshotName);
            database.AddInParameter(dbCommand, TRANSPORTMETHOD_PARAMETER, DbType.Int32, dto.TransportMethod);
            database.AddInParameter(dbCommand, VIXTMPDIR_PARAMETER, DbType.String, dto.VixTmpDir);
            database.AddInParameter(dbCommand, VIXTIMEOUTINSECONDS_PARAMETER, DbType.Int32, dto.VixTimeoutInSeconds);
            database.AddInParameter(dbCommand, USERNAME_PARAMETER, DbType.String, dto.Username);
            database.AddInParameter(dbCommand, PASSWORD_PARAMETER, DbType.Binary, dto.Password);
            database.AddInParameter(dbCommand, DEVICECOMMANDPARAMETER_PARAMETER, DbType.String, dto.DeviceCommandParameter);
            database.AddInParameter(dbCommand, TARGETTYPEID_PARAMETER, DbType.Byte, dto.TargetTypeId);
            database.AddInParameter(dbCommand, VIRTUALAPPLIANCEUUID_PARAMETER, DbType.StringFixedLength, dto.VirtualApplianceUuid);

            // When a transaction is current, the command runs within it so it commits or rolls
            // back with the other work. Otherwise a connection is created and opened, and the
            // using block disposes it even if the call throws.
            DbTransaction current = database.GetCurrentTransaction();
            if (current != null)
            {
                database.ExecuteNonQuery(dbCommand, current);
            }
            else
            {
                using (DbConnection connection = database.CreateConnection())
                {
                    connection.Open();
                    database.ExecuteNonQuery(dbCommand);
                }
            }

            // Reached only if the execute call returned without throwing, so a failed insert
            // leaves the DTO's state flag as it was.
            dto.MarkOld();
        }


        /// <summary>
        /// This method performs a SELECTBYDISKMOUNTID for an object of type 'DiskMountDTO'.
        /// </summary>
        /// <param name="diskMountId"> Primary Key.</param>
        /// <returns> A type safe collection. </returns>
        public DiskMountDTO SelectByDiskMountId(Guid diskMountId)
        {
            Database database = this.GetDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("vz_DiskMountSelectByDiskMountId");

			database.AddInParameter(dbCommand, DISKMOUNTID_PARAMETER, DbType.Guid, diskMountId);

			// The using block disposes the reader wrapper on return, after the DTO has been built,
			// so the DTO holds values and not a live reader.
			using (INullableDataReader dataReader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				// Must come before PopulateGeneratedDTO, because the getters there read whatever
				// ordinals the column fields hold at that moment.
				this.FillGeneratedColumns(dataReader);
				// Returns null when the procedure yields no row. If it yields several, only the
				// first is turned into a DTO.
				return this.PopulateGeneratedDTO(dataReader);
			}
        }


        /// <summary>
        /// This method performs a SELECTALL for an object of type 'DiskMountDTO'.
        /// </summary>
        /// <returns> A type safe collection. </returns>
        public List<DiskMountDTO> SelectAll()
        {
            Database database = this.GetDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("vz_DiskMountSelectAll");

			using (INullableDataReader dataReader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				this.FillGeneratedColumns(dataReader);
				// With no rows this returns an empty list, not null.
				return this.PopulateGeneratedDTOList(dataReader);
			}
        }


        /// <summary>
        /// This method performs a SELECTBYTARGETTYPEID for an object of type 'DiskMountDTO'.
        /// </summary>
        /// <param name="targetTypeId"> targetTypeId.</param>
        /// <returns> A type safe collection. </returns>
        public List<DiskMountDTO> SelectByTargetTypeId(byte targetTypeId)
        {
            Database database = this.GetDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("vz_DiskMountSelectByTargetTypeId");

			// Sent as DbType.Byte, so the filter value ranges from 0 to 255, matching the
			// TargetTypeId column as Insert binds it.
			database.AddInParameter(dbCommand, TARGETTYPEID_PARAMETER, DbType.Byte, targetTypeId);

			using (INullableDataReader dataReader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				this.FillGeneratedColumns(dataReader);
				return this.PopulateGeneratedDTOList(dataReader);
			}
        }


        /// <summary>
        /// This method performs a SELECTBYDEVICECOMMANDPARAMETER for an object of type 'DiskMountDTO'.
        /// </summary>
        /// <param name="deviceCommandParameter"> deviceCommandParameter.</param>
        /// <returns> A type safe collection. </returns>
        public List<DiskMountDTO> SelectByDeviceCommandParameter(string deviceCommandParameter)
        {
            Database database = this.GetDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("vz_DiskMountSelectByDeviceCommandParameter");

			// Passed as DbType.String just as Insert binds DeviceCommandParameter, so a null here
			// goes to the procedure as given.
			database.AddInParameter(dbCommand, DEVICECOMMANDPARAMETER_PARAMETER, DbType.String, deviceCommandParameter);

			using (INullableDataReader dataReader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				this.FillGeneratedColumns(dataReader);
				return this.PopulateGeneratedDTOList(dataReader);
			}
        }


        /// <summary>
        /// This method performs a UPDATE for an object of type 'DiskMountDTO'.
        /// </summary>
        /// <param name="dto"> Data transfer object to be persisted.</param>
        public override void Update(DiskMountDTO dto)
        {
            Database database = this.GetDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("vz_DiskMountUpdate");


			// The same seventeen parameters, in the same order and with the same types as Insert,
			// so adding or retyping a column means changing both lists and the two populate
			// methods.
			database.AddInParameter(dbCommand, DISKMOUNTID_PARAMETER, DbType.Guid, dto.DiskMountId);
			database.AddInParameter(dbCommand, ALIVETIME_PARAMETER, DbType.DateTime, dto.AliveTime);
			database.AddInParameter(dbCommand, PORT_PARAMETER, DbType.String, dto.Port);
			database.AddInParameter(dbCommand, ADDRESS_PARAMETER, DbType.String, dto.Address);
			database.AddInParameter(dbCommand, STUBFILENAME_PARAMETER, DbType.String, dto.StubFileName);
			database.AddInParameter(dbCommand, BASEFLATFILENAME_PARAMETER, DbType.String, dto.BaseFlatFileName);
			database.AddInParameter(dbCommand, CONNECTIONVERSION_PARAMETER, DbType.String, dto.ConnectionVersion);
			database.AddInParameter(dbCommand, MOREF_PARAMETER, DbType.String, dto.MoRef);
			database.AddInParameter(dbCommand, SNAPSHOTNAME_PARAMETER, DbType.String, dto.SnapshotName);
			database.AddInParameter(dbCommand, TRANSPORTMETHOD_PARAMETER, DbType.Int32, dto.TransportMethod);
			database.AddInParameter(dbCommand, VIXTMPDIR_PARAMETER, DbType.String, dto.VixTmpDir);
			database.AddInParameter(dbCommand, VIXTIMEOUTINSECONDS_PARAMETER, DbType.Int32, dto.VixTimeoutInSeconds);
			database.AddInParameter(dbCommand, USERNAME_PARAMETER, DbType.String, dto.Username);
			database.AddInParameter(dbCommand, PASSWORD_PARAMETER, DbType.Binary, dto.Password);
			database.AddInParameter(dbCommand, DEVICECOMMANDPARAMETER_PARAMETER, DbType.String, dto.DeviceCommandParameter);
			database.AddInParameter(dbCommand, TARGETTYPEID_PARAMETER, DbType.Byte, dto.TargetTypeId);
			database.AddInParameter(dbCommand, VIRTUALAPPLIANCEUUID_PARAMETER, DbType.StringFixedLength, dto.VirtualApplianceUuid);


			// Same transaction choice as Insert: join the current transaction if there is one,
			// else open a connection for the duration of the call.
			DbTransaction current = database.GetCurrentTransaction();
			if (current != null)
			{
				database.ExecuteNonQuery(dbCommand, current);
			}
			else
			{
				using (DbConnection connection = database.CreateConnection())
				{
					connection.Open();
					database.ExecuteNonQuery(dbCommand);
				}
			}

			// Reached only after a non-throwing execute, as in Insert.
			dto.MarkOld();
        }


        /// <summary>
        /// This method performs a DELETE for an object of type 'DiskMountDTO'.
        /// </summary>
        /// <param name="dto"> Data transfer object to be deleted from persistence store.</param>
        public override void Delete(DiskMountDTO dto)
        {
            Database database = this.GetDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("vz_DiskMountDelete");

			// Only the key is bound; no other DTO property is sent to the delete procedure.
			database.AddInParameter(dbCommand, DISKMOUNTID_PARAMETER, DbType.Guid, dto.DiskMountId);

			DbTransaction current = database.GetCurrentTransaction();
			if (current != null)
			{
				database.ExecuteNonQuery(dbCommand, current);
			}
			else
			{
				using (DbConnection connection = database.CreateConnection())
				{
					connection.Open();
					database.ExecuteNonQuery(dbCommand);
				}
			}

			// Sets the flag the opposite way from Insert and Update, and only after the delete
			// call returned without throwing.
			dto.MarkNew();
        }


		/// <summary>
		/// This method populates a collection of type 'DiskMountDTO' from a an 'INullableDataReader'.
		/// </summary>
		/// <param name="rdr">Reader to use when populating the DTO.</param>
		/// <returns>A collection of type 'DiskMountDTO'.</returns>
		protected List<DiskMountDTO> PopulateGeneratedDTOList(INullableDataReader rdr)
		{
			// Starts empty, so an empty result set gives back an empty list.
			List<DiskMountDTO> dtoCollection = new List<DiskMountDTO>();
			while (rdr.Read())
			{

				// Arguments must follow the DiskMountDTO constructor's parameter order. Port,
				// StubFileName, BaseFlatFileName, VixTimeoutInSeconds and VirtualApplianceUuid are
				// read with nullable getters; every other column uses a plain getter.
				DiskMountDTO diskMountDTO = new DiskMountDTO(
					rdr.GetGuid(this.diskMountIdColumn),
					rdr.GetDateTime(this.aliveTimeColumn),
					rdr.GetNullableString(this.portColumn),
					rdr.GetString(this.addressColumn),
					rdr.GetNullableString(this.stubFileNameColumn),
					rdr.GetNullableString(this.baseFlatFileNameColumn),
					rdr.GetString(this.connectionVersionColumn),
					rdr.GetString(this.moRefColumn),
					rdr.GetString(this.snapshotNameColumn),
					rdr.GetInt32(this.transportMethodColumn),
					rdr.GetString(this.vixTmpDirColumn),
					rdr.GetNullableInt32(this.vixTimeoutInSecondsColumn),
					rdr.GetString(this.usernameColumn),
					rdr.GetBinary(this.passwordColumn),
					rdr.GetString(this.deviceCommandParameterColumn),
					rdr.GetByte(this.targetTypeIdColumn),
					rdr.GetNullableString(this.virtualApplianceUuidColumn)
				);

				// Rows read from the database are flagged old before they are added, the same
				// state Insert and Update leave behind.
				diskMountDTO.MarkOld();
				dtoCollection.Add(diskMountDTO);
			}
			return dtoCollection;
		}


		/// <summary>
		/// This method populates an object of type 'DiskMountDTO' from a an 'INullableDataReader'.
		/// </summary>
		/// <param name="rdr">Reader to use when populating the DTO.</param>
		/// <returns>An object of type 'DiskMountDTO'.</returns>
		protected DiskMountDTO PopulateGeneratedDTO(INullableDataReader rdr)
		{
			// Stays null when the reader has no row, which is what SelectByDiskMountId returns for
			// an unknown id.
			DiskMountDTO dto = null;
			// A single Read call, so only the first row is used and any later rows are left
			// unread.
			if (rdr.Read())
			{
				dto = new DiskMountDTO(
					rdr.GetGuid(this.diskMountIdColumn),
					rdr.GetDateTime(this.aliveTimeColumn),
					rdr.GetNullableString(this.portColumn),
					rdr.GetString(this.addressColumn),
					rdr.GetNullableString(this.stubFileNameColumn),
					rdr.GetNullableString(this.baseFlatFileNameColumn),
					rdr.GetString(this.connectionVersionColumn),
					rdr.GetString(this.moRefColumn),
					rdr.GetString(this.snapshotNameColumn),
					rdr.GetInt32(this.transportMethodColumn),
					rdr.GetString(this.vixTmpDirColumn),
					rdr.GetNullableInt32(this.vixTimeoutInSecondsColumn),
					rdr.GetString(this.usernameColumn),
					rdr.GetBinary(this.passwordColumn),
					rdr.GetString(this.deviceCommandParameterColumn),
					rdr.GetByte(this.targetTypeIdColumn),
					rdr.GetNullableString(this.virtualApplianceUuidColumn)
				);

				dto.MarkOld();
			}
            return dto;
        }


		/// <summary>
		/// This method uses an 'IDataReader' to fill in the column names.
		/// </summary>
		/// <param name="rdr">Reader to use when populating the column names.</param>
		protected void FillGeneratedColumns(IDataReader rdr)
		{
			// Walks every column of the result set once, whatever order the procedure returns them
			// in. For example, if DiskMountId is column 0 and Address is column 3, the loop stores
			// 0 in diskMountIdColumn and 3 in addressColumn.
			for (int i = 0; i < rdr.FieldCount; i++)
			{
				// The match is exact and case-sensitive, so a column returned as "diskmountid"
				// would not be recognised and its ordinal field would keep its old value.
				switch (rdr.GetName(i))
				{
					case "DiskMountId":
						this.diskMountIdColumn = i;
						break;
					case "AliveTime":
						this.aliveTimeColumn = i;
						break;
					case "Port":
						this.portColumn = i;
						break;
					case "Address":
						this.addressColumn = i;
						break;
					case "StubFileName":
						this.stubFileNameColumn = i;
						break;
					case "BaseFlatFileName":
						this.baseFlatFileNameColumn = i;
						break;
					case "ConnectionVersion":
						this.connectionVersionColumn = i;
						break;
					case "MoRef":
						this.moRefColumn = i;
						break;
					case "SnapshotName":
						this.snapshotNameColumn = i;
						break;
					case "TransportMethod":
						this.transportMethodColumn = i;
						break;
					case "VixTmpDir":
						this.vixTmpDirColumn = i;
						break;
					case "VixTimeoutInSeconds":
						this.vixTimeoutInSecondsColumn = i;
						break;
					case "Username":
						this.usernameColumn = i;
						break;
					case "Password":
						this.passwordColumn = i;
						break;
					case "DeviceCommandParameter":
						this.deviceCommandParameterColumn = i;
						break;
					case "TargetTypeId":
						this.targetTypeIdColumn = i;
						break;
					case "VirtualApplianceUuid":
						this.virtualApplianceUuidColumn = i;
						break;
					// Columns with any other name are skipped, so extra columns in a result set do
					// no harm.
					default:
						break;
				}
			}
		}
    } // End Class

} // End Namespace
