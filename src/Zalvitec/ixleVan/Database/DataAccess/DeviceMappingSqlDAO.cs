/*
 * Maps rows of a device mapping table to DeviceMappingDTOs by column position, setting the
 * properties one by one and calling MarkOld on each DTO.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;

namespace Zalvitec.ixleVan.Database.DataAccess
{
	/// <summary>
	/// DataAccessObject for DeviceMappings.
	/// </summary>
	public class DeviceMappingSqlDAO : DeviceMappingSqlDAOBase
	{
		internal static List<DeviceMappingDTO> TranslateDataRowsToDbDTOs(DataRowCollection dataRowCollection)
		{
			var dbDiskMountDtos = new List<DeviceMappingDTO>();
			foreach (DataRow dataRow in dataRowCollection)
			{
				DeviceMappingDTO dbDiskMountDto = new DeviceMappingDTO();
				dbDiskMountDto.TemplateVersionId = (Guid)dataRow[0];
				dbDiskMountDto.DeviceMappingId = (Guid)dataRow[1];
				// Unboxing requires the stored value to be exactly a Byte; an Int32 value in this
				// column would throw InvalidCastException.
				dbDiskMountDto.DeviceMappingTypeId = (Byte)dataRow[2];
				dbDiskMountDto.SourceDevice = (String)dataRow[3];
				// Only columns 4, 6 and 7 may be DBNull, and they become null; the other columns
				// are cast directly and throw on DBNull.
				dbDiskMountDto.SourceDeviceName = dataRow[4] == DBNull.Value ? null : (String)dataRow[4];
				dbDiskMountDto.TargetDevice = (String)dataRow[5];
				dbDiskMountDto.TargetDeviceName = dataRow[6] == DBNull.Value ? null : (String)dataRow[6];
				dbDiskMountDto.DeviceIdentifier = dataRow[7] == DBNull.Value ? null : (String)dataRow[7];
				
				dbDiskMountDto.MarkOld();
				dbDiskMountDtos.Add(dbDiskMountDto);
			}

			return (dbDiskMountDtos);
		}
	}
}
