using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;

namespace Zalvitec.ixleVan.Database.DataAccess
{
	using Database = Zalvitec.DataAccess.Database;
	public abstract class VmDeviceMappingSqlDAOBase : DAOBase<VmDeviceMappingDTO>
	{
		protected const string VMDEVICEMAPPINGID_PARAMETER = "@VmDeviceMappingId";
		protected const string RESTORETEMPLATETASKID_PARAMETER = "@RestoreTemplateTaskId";
		protected const string DEVICEMAPPINGTYPEID_PARAMETER = "@DeviceMappingTypeId";
		protected const string FROMDEVICE_PARAMETER = "@FromDevice";
		protected const string TODEVICE_PARAMETER = "@ToDevice";
		protected const string TODEVICENAME_PARAMETER = "@ToDeviceName";

		protected int vmDeviceMappingIdColumn;
		protected int restoreTemplateTaskIdColumn;
		protected int deviceMappingTypeIdColumn;
		protected int fromDeviceColumn;
		protected int toDeviceColumn;
		protected int toDeviceNameColumn;

		#region Constructors
		internal VmDeviceMappingSqlDAOBase()
		{
		}
		#endregion

		#region Methods
		/// <summary>
		/// Inserts a new row in the VmDeviceMapping table.
		/// </summary>
		/// <param name="dto">VmDeviceMappingDTO object to insert.</param>
		public override void Insert(VmDeviceMappingDTO dto)
		{
			Database database = GetDatabase();

			DbCommand dbCommand = database.GetStoredProcCommand("vz_VmDeviceMappingInsert");

			database.AddInParameter(dbCommand, VMDEVICEMAPPINGID_PARAMETER, DbType.Guid, dto.VmDeviceMappingId);
			database.AddInParameter(dbCommand, RESTORETEMPLATETASKID_PARAMETER, DbType.Guid, dto.RestoreTemplateTaskId);
			database.AddInParameter(dbCommand, DEVICEMAPPINGTYPEID_PARAMETER, DbType.Byte, dto.DeviceMappingTypeId);
			database.AddInParameter(dbCommand, FROMDEVICE_PARAMETER, DbType.String, dto.FromDevice);
			database.AddInParameter(dbCommand, TODEVICE_PARAMETER, DbType.String, dto.ToDevice);
			database.AddInParameter(dbCommand, TODEVICENAME_PARAMETER, DbType.String, dto.ToDeviceName);

			DbTransaction transaction = database.GetCurrentTransaction();

			//if current transaction was not found then use a new local connection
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
		/// Selects a single row from the VmDeviceMapping table.
		/// </summary>
		/// <param name="vmDeviceMappingId">A <see cref="System.Guid"/> instance.</param>
		/// <returns>A single VmDeviceMappingDTO instance.</returns>
		public VmDeviceMappingDTO SelectByVmDeviceMappingId(Guid vmDeviceMappingId)
		{
			Database database = GetDatabase();

			DbCommand dbCommand = database.GetStoredProcCommand("vz_VmDeviceMappingSelectByVmDeviceMappingId");
			database.AddInParameter(dbCommand, VMDEVICEMAPPINGID_PARAMETER, DbType.Guid, vmDeviceMappingId);

			using (INullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				FillGeneratedColumns(reader);
				return PopulateGeneratedDTO(reader);
			}
		}

		/// <summary>
		/// Selects a all rows from the VmDeviceMapping table.
		/// </summary>
		/// <returns>A VmDeviceMappingDTO collection.</returns>
		public List<VmDeviceMappingDTO> SelectAll()
		{
			Database database = GetDatabase();

			DbCommand dbCommand = database.GetStoredProcCommand("vz_VmDeviceMappingSelectAll");

			List<VmDeviceMappingDTO> vmDeviceMappingCollection;
			using (INullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				FillGeneratedColumns(reader);
				vmDeviceMappingCollection = PopulateGeneratedDTOList(reader);
			}

			return vmDeviceMappingCollection;
		}

		/// <summary>
		/// Selects rows from the VmDeviceMapping table.
		/// </summary>
		/// <param name="restoreTemplateTaskId">A <see cref="System.Guid"/> instance.</param>
		/// <returns>A VmDeviceMappingDTO collection.</returns>
		public List<VmDeviceMappingDTO> SelectByRestoreTemplateTaskId(Guid restoreTemplateTaskId)
		{
			Database database = GetDatabase();

			DbCommand dbCommand = database.GetStoredProcCommand("vz_VmDeviceMappingSelectByRestoreTemplateTaskId");
			database.AddInParameter(dbCommand, RESTORETEMPLATETASKID_PARAMETER, DbType.Guid, restoreTemplateTaskId);

			using (INullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				FillGeneratedColumns(reader);
				return PopulateGeneratedDTOList(reader);
			}
		}

		/// <summary>
		/// Selects rows from the VmDeviceMapping table.
		/// </summary>
		/// <param name="deviceMappingTypeId">A <see cref="System.Byte"/> instance.</param>
		/// <returns>A VmDeviceMappingDTO collection.</returns>
		public List<VmDeviceMappingDTO> SelectByDeviceMappingTypeId(byte deviceMappingTypeId)
		{
			Database database = GetDatabase();

			DbCommand dbCommand = database.GetStoredProcCommand("vz_VmDeviceMappingSelectByDeviceMappingTypeId");
			database.AddInParameter(dbCommand, DEVICEMAPPINGTYPEID_PARAMETER, DbType.Byte, deviceMappingTypeId);

			using (INullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				FillGeneratedColumns(reader);
				return PopulateGeneratedDTOList(reader);
			}
		}

		/// <summary>
		/// Updates a row in the VmDeviceMapping table.
		/// </summary>
		/// <param name="dto">VmDeviceMappingDTO object to update.</param>
		public override void Update(VmDeviceMappingDTO dto)
		{
			Database database = GetDatabase();

			DbCommand dbCommand = database.GetStoredProcCommand("vz_VmDeviceMappingUpdate");

			database.AddInParameter(dbCommand, VMDEVICEMAPPINGID_PARAMETER, DbType.Guid, dto.VmDeviceMappingId);
			database.AddInParameter(dbCommand, RESTORETEMPLATETASKID_PARAMETER, DbType.Guid, dto.RestoreTemplateTaskId);
			database.AddInParameter(dbCommand, DEVICEMAPPINGTYPEID_PARAMETER, DbType.Byte, dto.DeviceMappingTypeId);
			database.AddInParameter(dbCommand, FROMDEVICE_PARAMETER, DbType.String, dto.FromDevice);
			database.AddInParameter(dbCommand, TODEVICE_PARAMETER, DbType.String, dto.ToDevice);
			database.AddInParameter(dbCommand, TODEVICENAME_PARAMETER, DbType.String, dto.ToDeviceName);

			DbTransaction transaction = database.GetCurrentTransaction();

			//if current transaction was not found then use a new local connection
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
		/// Deletes a row from the VmDeviceMapping table.
		/// </summary>
		/// <param name="dto">VmDeviceMappingDTO object to delete.</param>
		public override void Delete(VmDeviceMappingDTO dto)
		{
			Database database = GetDatabase();

			DbCommand dbCommand = database.GetStoredProcCommand("vz_VmDeviceMappingDelete");

			database.AddInParameter(dbCommand, VMDEVICEMAPPINGID_PARAMETER, DbType.Guid, dto.VmDeviceMappingId);

			DbTransaction transaction = database.GetCurrentTransaction();

			//if current transaction was not found then use a new local connection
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

			dto.MarkNew();
		}

		/// <summary>
		/// Creates a <see cref="VmDeviceMappingDTO"/> collection from a <see cref="System.Data.IDataReader"/> instance.
		/// </summary>
		/// <param name="rdr">A <see cref="NullableDataReader"/> instance.</param>
		/// <returns>A VmDeviceMappingDTO collection.</returns>
		protected List<VmDeviceMappingDTO> PopulateGeneratedDTOList(INullableDataReader rdr)
		{
			List<VmDeviceMappingDTO> vmDeviceMappingCollection = new List<VmDeviceMappingDTO>();

			while(rdr.Read())
			{
				VmDeviceMappingDTO vmDeviceMapping = new VmDeviceMappingDTO(
					rdr.GetGuid(vmDeviceMappingIdColumn), 
					rdr.GetGuid(restoreTemplateTaskIdColumn), 
					rdr.GetByte(deviceMappingTypeIdColumn), 
					rdr.GetString(fromDeviceColumn), 
					rdr.GetString(toDeviceColumn), 
					rdr.GetString(toDeviceNameColumn));

				//mark this DTO old since it is populated from the database
				vmDeviceMapping.MarkOld();

				vmDeviceMappingCollection.Add(vmDeviceMapping);
			}

			return vmDeviceMappingCollection;
		}

		/// <summary>
		/// Creates a new <see cref="VmDeviceMappingDTO"/> instance from a <see cref="System.Data.IDataReader"/> instance.
		/// </summary>
		/// <param name="rdr">A <see cref="NullableDataReader"/> instance.</param>
		/// <returns>A VmDeviceMappingDTO instance.</returns>
		protected VmDeviceMappingDTO PopulateGeneratedDTO(INullableDataReader rdr)
		{
			VmDeviceMappingDTO vmDeviceMapping = null;

			if (rdr.Read())
			{
				vmDeviceMapping = new VmDeviceMappingDTO(
					rdr.GetGuid(vmDeviceMappingIdColumn),
					rdr.GetGuid(restoreTemplateTaskIdColumn),
					rdr.GetByte(deviceMappingTypeIdColumn),
					rdr.GetString(fromDeviceColumn), 
					rdr.GetString(toDeviceColumn), 
					rdr.GetString(toDeviceNameColumn));
				
				//mark this DTO old since it is populated from the database
				vmDeviceMapping.MarkOld();
			}

			return vmDeviceMapping;
		}

		/// <summary>
		/// Fills the private ordinal column variables from the <see cref="IDataReader"/> instance
		/// when a SELECT * style procedure or InlineQuery is used.
		/// </summary>
		/// <param name="rdr">A <see cref="IDataReader"/> instance.</param>
		protected void FillGeneratedColumns(IDataReader rdr)
		{
            for (int i = 0; i < rdr.FieldCount; i++)
            {
                switch (rdr.GetName(i))
                {
					case "VmDeviceMappingId" :
						vmDeviceMappingIdColumn = i;
						continue;

					case "RestoreTemplateTaskId" :
						restoreTemplateTaskIdColumn = i;
						continue;

					case "DeviceMappingTypeId" :
						deviceMappingTypeIdColumn = i;
						continue;

					case "FromDevice" :
						fromDeviceColumn = i;
						continue;

					case "ToDevice" :
						toDeviceColumn = i;
						continue;

					case "ToDeviceName" :
						toDeviceNameColumn = i;
						continue;

                    default:
                        continue;
                }
            }
		}


		#endregion
	}
}
