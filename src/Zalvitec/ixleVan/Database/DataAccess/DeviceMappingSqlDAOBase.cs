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
	/// Data access layer for <see cref="DeviceMappingDTO"/> instances stored in the "dbo.DeviceMapping" table.
	/// </summary>
	/// <remarks>
	/// Note: This class has not been implemented beyond it's automatically generated data access methods.  To make use of this
	/// class, extend it and implement the extended functionality in the extended class.
	/// </remarks>
	public abstract class DeviceMappingSqlDAOBase : DAOBase<DeviceMappingDTO>
	{
		#region Constants

		protected const string DEVICEMAPPINGID_PARAMETER					= "@DeviceMappingId";
		protected const string DEVICEMAPPINGTYPEID_PARAMETER				= "@DeviceMappingTypeId";
		protected const string SOURCEDEVICE_PARAMETER						= "@SourceDevice";
		protected const string SOURCEDEVICENAME_PARAMETER					= "@SourceDeviceName";
		protected const string TARGETDEVICE_PARAMETER						= "@TargetDevice";
		protected const string TARGETDEVICENAME_PARAMETER					= "@TargetDeviceName";
		protected const string DEVICEIDENTIFIER_PARAMETER					= "@DeviceIdentifier";

		#endregion

		#region Members

		protected Int32 deviceMappingIdColumn;
		protected Int32 deviceMappingTypeIdColumn;
		protected Int32 sourceDeviceColumn;
		protected Int32 sourceDeviceNameColumn;
		protected Int32 targetDeviceColumn;
		protected Int32 targetDeviceNameColumn;
		protected Int32 deviceIdentifierColumn;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="DeviceMappingSqlDAOBase"/> class.  Internal constructor to prevent public instantiation.
		/// </summary>
		internal DeviceMappingSqlDAOBase()
		{
		}

		#endregion

		#region Operations

		/// <summary>
		/// This method will insert a new "DeviceMapping" record into the database.
		/// Access to database functionality encapsulated by this method, forcing other classes to call this method for data persistence purposes.
		/// </summary>
		/// <param name="dto">The <see cref="DeviceMappingDTO"/> to insert as a database record.</param>
		public override void Insert(DeviceMappingDTO dto)
		{
			Database database = GetDatabase();
			DbCommand cmd = database.GetStoredProcCommand("vz_DeviceMappingInsert");

			database.AddInParameter(cmd, DEVICEMAPPINGID_PARAMETER, DbType.Guid, dto.DeviceMappingId);
			database.AddInParameter(cmd, DEVICEMAPPINGTYPEID_PARAMETER, DbType.Byte, dto.DeviceMappingTypeId);
			database.AddInParameter(cmd, SOURCEDEVICE_PARAMETER, DbType.String, dto.SourceDevice);
			database.AddInParameter(cmd, SOURCEDEVICENAME_PARAMETER, DbType.String, dto.SourceDeviceName);
			database.AddInParameter(cmd, TARGETDEVICE_PARAMETER, DbType.String, dto.TargetDevice);
			database.AddInParameter(cmd, TARGETDEVICENAME_PARAMETER, DbType.String, dto.TargetDeviceName);
			database.AddInParameter(cmd, DEVICEIDENTIFIER_PARAMETER, DbType.String, dto.DeviceIdentifier);
			

			DbTransaction transaction = database.GetCurrentTransaction();

			if (transaction != null)
			{
				database.ExecuteNonQuery(cmd, transaction);
			}
			else
			{
				using (DbConnection cnn = database.CreateConnection())
				{
					cnn.Open();
					database.ExecuteNonQuery(cmd);
				}
			}
			
			dto.MarkOld();
		}

		/// <summary>
		/// This method will reads an existing "DeviceMapping" record from the database.
		/// Access to database functionality encapsulated by this method, forcing other classes to call this method for data persistence purposes.
		/// </summary>
		/// <param name="deviceMappingId">The value for the "DeviceMappingId" column used to find the corresponding record.</param>
		public DeviceMappingDTO SelectByDeviceMappingId(Guid deviceMappingId)
		{
			Database database = GetDatabase();
			DbCommand cmd = database.GetStoredProcCommand("vz_DeviceMappingSelectByDeviceMappingId");
			database.AddInParameter(cmd, DEVICEMAPPINGID_PARAMETER, DbType.Guid, deviceMappingId);

			using (INullableDataReader rdr = new NullableDataReader(database.ExecuteReader(cmd)))
			{
				FillGeneratedColumns(rdr);
				return PopulateGeneratedDTO(rdr);
			}
		}

		/// <summary>
		/// This method will retrieve all rows in the "DeviceMapping" table.
		/// </summary>
		public List<DeviceMappingDTO> SelectAll()
		{
			Database database = GetDatabase();
			DbCommand cmd = database.GetStoredProcCommand("vz_DeviceMappingSelectAll");

			List<DeviceMappingDTO> results;
			using (INullableDataReader rdr = new NullableDataReader(database.ExecuteReader(cmd)))
			{
				FillGeneratedColumns(rdr);
				results = PopulateGeneratedDTOList(rdr);
			}

			return results;
		}

		/// <summary>
		/// This method will reads the existing "DeviceMapping" records of a mapping type from the database.
		/// Access to database functionality encapsulated by this method, forcing other classes to call this method for data persistence purposes.
		/// </summary>
		/// <param name="deviceMappingTypeId">The value for the "DeviceMappingTypeId" column used to find the corresponding records.</param>
		public List<DeviceMappingDTO> SelectByDeviceMappingTypeId(Byte deviceMappingTypeId)
		{
			Database database = GetDatabase();
			DbCommand cmd = database.GetStoredProcCommand("vz_DeviceMappingSelectByDeviceMappingTypeId");
			database.AddInParameter(cmd, DEVICEMAPPINGTYPEID_PARAMETER, DbType.Byte, deviceMappingTypeId);

			using (INullableDataReader rdr = new NullableDataReader(database.ExecuteReader(cmd)))
			{
				FillGeneratedColumns(rdr);
				return PopulateGeneratedDTOList(rdr);
			}
		}

		/// <summary>
		/// This method will updated an existing "DeviceMapping" record from the database.
		/// Access to database functionality encapsulated by this method, forcing other classes to call this method for data persistence purposes.
		/// </summary>
		/// <param name="dto">The <see cref="DeviceMappingDTO"/> to update as a database record.</param>
		public override void Update(DeviceMappingDTO dto)
		{
			Database database = GetDatabase();

			DbCommand cmd = database.GetStoredProcCommand("vz_DeviceMappingUpdate");

			database.AddInParameter(cmd, DEVICEMAPPINGID_PARAMETER, DbType.Guid, dto.DeviceMappingId);
			database.AddInParameter(cmd, DEVICEMAPPINGTYPEID_PARAMETER, DbType.Byte, dto.DeviceMappingTypeId);
			database.AddInParameter(cmd, SOURCEDEVICE_PARAMETER, DbType.String, dto.SourceDevice);
			database.AddInParameter(cmd, SOURCEDEVICENAME_PARAMETER, DbType.String, dto.SourceDeviceName);
			database.AddInParameter(cmd, TARGETDEVICE_PARAMETER, DbType.String, dto.TargetDevice);
			database.AddInParameter(cmd, TARGETDEVICENAME_PARAMETER, DbType.String, dto.TargetDeviceName);
			database.AddInParameter(cmd, DEVICEIDENTIFIER_PARAMETER, DbType.String, dto.DeviceIdentifier);
			
			DbTransaction transaction = database.GetCurrentTransaction();

			if (transaction != null)
			{
				database.ExecuteNonQuery(cmd, transaction);
			}
			else
			{
				using (DbConnection cnn = database.CreateConnection())
				{
					cnn.Open();
					database.ExecuteNonQuery(cmd);
				}
			}
			dto.MarkOld();
		}

		/// <summary>
		/// This method will delete an existing "DeviceMapping" record from the database.
		/// Access to database functionality encapsulated by this method, forcing other classes to call this method for data persistence purposes.
		/// </summary>
		/// <param name="dto">The <see cref="DeviceMappingDTO"/> to delete.</param>
		public override void Delete(DeviceMappingDTO dto)
		{
			Database database = GetDatabase();

			DbCommand cmd = database.GetStoredProcCommand("vz_DeviceMappingDelete");

			database.AddInParameter(cmd, DEVICEMAPPINGID_PARAMETER, DbType.Guid, dto.DeviceMappingId);

			DbTransaction transaction = database.GetCurrentTransaction();

			if (transaction != null)
			{
				database.ExecuteNonQuery(cmd, transaction);
			}
			else
			{
				using (DbConnection cnn = database.CreateConnection())
				{
					cnn.Open();
					database.ExecuteNonQuery(cmd);
				}
			}
			dto.MarkNew();
		}
		#endregion

		#region Protected Utility methods

		/// <summary>
		/// Populates a new collection of <see cref="DeviceMappingDTO"/> instances
		/// with the records provided by the <see cref="INullableDataReader"/> instance.
		/// </summary>
		/// <param name="rdr">An <see cref="INullableDataReader"/> containing records so select statements.</param>
		/// <returns>A collection of <see cref="DeviceMappingDTO"/> instances.</returns>
		protected List<DeviceMappingDTO> PopulateGeneratedDTOList(INullableDataReader rdr)
		{
			List<DeviceMappingDTO> results = new List<DeviceMappingDTO>();

			while (rdr.Read())
			{
				DeviceMappingDTO dto = new DeviceMappingDTO(
					rdr.GetGuid(deviceMappingIdColumn),
					rdr.GetByte(deviceMappingTypeIdColumn),
					rdr.GetString(sourceDeviceColumn),
					rdr.GetNullableString(sourceDeviceNameColumn),
					rdr.GetString(targetDeviceColumn),
					rdr.GetNullableString(targetDeviceNameColumn),
					rdr.GetNullableString(deviceIdentifierColumn)
					);

				dto.MarkOld();
				results.Add(dto);
			}
			return results;
		}

		/// <summary>
		/// Populates a single <see cref="DeviceMappingDTO"/> instance
		/// with the records provided by the <see cref="INullableDataReader"/> instance.
		/// </summary>
		/// <param name="rdr">An <see cref="INullableDataReader"/> containing records from a select statement.</param>
		/// <returns>A single populated <see cref="DeviceMappingDTO"/> instance, or null if the IDataReader has no records.</returns>
		protected DeviceMappingDTO PopulateGeneratedDTO(INullableDataReader rdr)
		{
			DeviceMappingDTO dto = null;

			if (rdr.Read())
			{
				dto = new DeviceMappingDTO(
					rdr.GetGuid(deviceMappingIdColumn),
					rdr.GetByte(deviceMappingTypeIdColumn),
					rdr.GetString(sourceDeviceColumn),
					rdr.GetNullableString(sourceDeviceNameColumn),
					rdr.GetString(targetDeviceColumn),
					rdr.GetNullableString(targetDeviceNameColumn),
					rdr.GetNullableString(deviceIdentifierColumn)
					);

				dto.MarkOld();
			}
			return dto;
		}

		/// <summary>
		/// Sets the internal position variables to match the columns contained in the passed reader.
		/// </summary>
		/// <param name="rdr">The reader to investigate.</param>
		protected void FillGeneratedColumns(IDataReader rdr)
		{
			for (Int32 i = 0; i < rdr.FieldCount; i++)
			{
				switch (rdr.GetName(i))
				{
					case "DeviceMappingId" :
						deviceMappingIdColumn = i;
						break;
					case "DeviceMappingTypeId" :
						deviceMappingTypeIdColumn = i;
						break;
					case "SourceDevice" :
						sourceDeviceColumn = i;
						break;
					case "SourceDeviceName" :
						sourceDeviceNameColumn = i;
						break;
					case "TargetDevice" :
						targetDeviceColumn = i;
						break;
					case "TargetDeviceName" :
						targetDeviceNameColumn = i;
						break;
					case "DeviceIdentifier" :
						deviceIdentifierColumn = i;
						break;
				}
			}
		}
		#endregion
	}
}
