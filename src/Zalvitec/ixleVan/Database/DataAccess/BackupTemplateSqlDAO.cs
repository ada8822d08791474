/*
 * Maps rows of a backup template result table to BackupTemplateDTOs by column position, and
 * updates a template version's force-full-on-next-run flag through a stored procedure, running
 * inside the current transaction when there is one.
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
	/// DataAccessObject for BackupTemplates.
	/// </summary>
	public class BackupTemplateSqlDAO : BackupTemplateSqlDAOBase
	{

		/// <summary>
		/// Each row must hold twenty columns in constructor order: a Guid at 0, a byte at 1, ints
		/// at 2 to 4 and bools at 5 to 19. The casts unbox directly, so a DBNull or a value of
		/// another type in any column throws InvalidCastException, and an empty collection gives an
		/// empty list.
		/// </summary>
		internal static List<BackupTemplateDTO> TranslateDataRowsToDbDTOs(DataRowCollection dataRowCollection)
		{
			var dbVmBackupTemplateDtos = new List<BackupTemplateDTO>();
			foreach (DataRow dataRow in dataRowCollection)
			{
                var dbVmBackupTemplateDto = new BackupTemplateDTO((Guid)dataRow[0],
                                                (byte)dataRow[1],
                                                (int)dataRow[2],
                                                (int)dataRow[3],
                                                (int)dataRow[4],
                                                (bool)dataRow[5],
                                                (bool)dataRow[6],
                                                (bool)dataRow[7],
                                                (bool)dataRow[8],
                                                (bool)dataRow[9],
                                                (bool)dataRow[10],
                                                (bool)dataRow[11],
                                                (bool)dataRow[12],
                                                (bool)dataRow[13],
                                                (bool)dataRow[14],
                                                (bool)dataRow[15],
                                                (bool)dataRow[16],
                                                (bool)dataRow[17],
                                                (bool)dataRow[18],
                                                (bool)dataRow[19]);

				dbVmBackupTemplateDto.MarkOld();
				dbVmBackupTemplateDtos.Add(dbVmBackupTemplateDto);
			}

			return (dbVmBackupTemplateDtos);
		}
		public void UpdateForceFullOnNextRun(Guid templateVersionId, bool forceFullOnNextRun)
		{
			var db = GetDatabase();
			var sp = db.GetStoredProcCommand("vz__BackupTemplateUpdateForceFullOnNextRun");
			db.AddInParameter(sp, TEMPLATEVERSIONID_PARAMETER, DbType.Guid, templateVersionId);
			db.AddInParameter(sp, FORCEFULLONNEXTRUN_PARAMETER, DbType.Boolean, forceFullOnNextRun);

			// With a current transaction the update runs inside it and commits or rolls back with
			// the rest of that work; otherwise a connection is opened in a using block for the
			// call and disposed afterwards.
			var currentTransaction = db.GetCurrentTransaction();
			if (currentTransaction != null)
			{
				db.ExecuteNonQuery(sp, currentTransaction);
			}
			else
			{
				using (var conn = db.CreateConnection())
				{
					conn.Open();
					db.ExecuteNonQuery(sp);
				}
			}
		}
	}
}
