/*
 * Maps rows of a backup template task table to BackupTemplateTaskDTOs by column position, calling
 * MarkOld on each DTO before adding it to the list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;

namespace Zalvitec.ixleVan.Database.DataAccess
{
	/// <summary>
	/// DataAccessObject for VMBackupTemplateTasks.
	/// </summary>
	public class BackupTemplateTaskSqlDAO : BackupTemplateTaskSqlDAOBase
	{

		internal static List<BackupTemplateTaskDTO> TranslateDataRowsToDbDTOs(DataRowCollection dataRowCollection)
		{
			var dbVmBackupTemplateTaskDtos = new List<BackupTemplateTaskDTO>();
			foreach (DataRow dataRow in dataRowCollection)
			{
				// Columns 0 to 2 and 5 to 6 must be Guids and columns 3 to 4 strings; none is
				// checked for DBNull, so a null in any column throws InvalidCastException.
				var dbVmBackupTemplateTaskDto = new BackupTemplateTaskDTO((Guid)dataRow[0],
													(Guid)dataRow[1],
													(Guid)dataRow[2],
													(string)dataRow[3],
													(string)dataRow[4],
													(Guid)dataRow[5],
													(Guid)dataRow[6]);

				dbVmBackupTemplateTaskDto.MarkOld();
				dbVmBackupTemplateTaskDtos.Add(dbVmBackupTemplateTaskDto);
			}

			return (dbVmBackupTemplateTaskDtos);
		}

	}
}
