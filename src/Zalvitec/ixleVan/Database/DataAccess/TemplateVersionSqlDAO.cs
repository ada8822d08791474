/*
 * Reads template versions through stored procedures. The two list queries differ only in the
 * procedure they call; each passes the includeDeleted flag and fills a list through
 * FillGeneratedColumns and PopulateGeneratedDTOList. Two lookups return a single Guid, or
 * Guid.Empty when no row comes back. The static translator converts the TemplateVersion rows of
 * the template search DataSet.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;


namespace Zalvitec.ixleVan.Database.DataAccess
{
    using Database = Zalvitec.DataAccess.Database;
    public class TemplateVersionSqlDAO : TemplateVersionSqlDAOBase
    {
        protected const string TEMPLATE_VERSION_ID_PARAMETER = "@TemplateId";
        protected const string INCLUDEDELETED_PARAMETER = "@IncludeDeleted";
        public List<TemplateVersionDTO> SelectAllCurrentBackupTemplates(bool includeDeleted)
        {
            Database db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand("vz__TemplateSelectAllBackupTemplates_CurrentWithDeleteFlag");

            db.AddInParameter(cmd, INCLUDEDELETED_PARAMETER, DbType.Boolean, includeDeleted);

            using (INullableDataReader dataReader = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                FillGeneratedColumns(dataReader);

                return this.PopulateGeneratedDTOList(dataReader);
            }
        }

		public List<TemplateVersionDTO> SelectAllCurrentRestoreTemplates(bool includeDeleted)
		{
			Database db = GetDatabase();
			DbCommand cmd = db.GetStoredProcCommand("vz__TemplateSelectAllRestoreTemplates_CurrentWithDeleteFlag");

			db.AddInParameter(cmd, INCLUDEDELETED_PARAMETER, DbType.Boolean, includeDeleted);

			using (INullableDataReader dataReader = new NullableDataReader(db.ExecuteReader(cmd)))
			{
				FillGeneratedColumns(dataReader);

				return this.PopulateGeneratedDTOList(dataReader);
			}
		}

	    /// <summary>
	    /// Reads only the first column of the first row. With no rows the result is Guid.Empty, so
	    /// callers cannot tell "no row" apart from a stored empty Guid.
	    /// </summary>
	    public Guid SelectLastRunBackupTemplateVersion(Guid templateId )
	    {
		    Database db = GetDatabase();
		    DbCommand cmd = db.GetStoredProcCommand("vz__TemplateVersionIdFromLatestSavepointFromParentTemplateId");
		    db.AddInParameter(cmd, TEMPLATE_VERSION_ID_PARAMETER, DbType.Guid, templateId);
		    using ( INullableDataReader dataReader = new NullableDataReader( db.ExecuteReader(cmd) ) ){
			    return dataReader.Read() ? dataReader.GetGuid(0) : Guid.Empty;
		    }
	    }

        /// <summary>
        /// Positional conversion: columns 0 and 1 are Guids, 2 and 3 are strings, 4 is a boolean
        /// and 5 is a DateTime. All are cast directly, so none may be DBNull.
        /// </summary>
        internal static List<TemplateVersionDTO> TranslateDataRowsToDbDTOs(DataRowCollection dataRowCollection)
        {
            List<TemplateVersionDTO> s = new List<TemplateVersionDTO>();
            TemplateVersionDTO templateVersionDTO;
            
            foreach (DataRow dataRow in dataRowCollection)
            {
                templateVersionDTO = new TemplateVersionDTO((Guid)dataRow[0],
                    (Guid)dataRow[1], (String)dataRow[2], (String)dataRow[3], 
                    (Boolean)dataRow[4], (DateTime)dataRow[5]);


                templateVersionDTO.MarkOld();
                s.Add(templateVersionDTO);
            }
            return s;
        }


        /// <summary>
        /// Follows the same pattern: first column of the first row, or Guid.Empty when the
        /// procedure returns no row. The argument is sent under the base-class
        /// TEMPLATEVERSIONID_PARAMETER name.
        /// </summary>
        public Guid SelectCurrentTemplateVersionId(Guid templateVersionId)
        {
            Database db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand("vz__TemplateVersionSelectCurrentTemplateVersionId");

            db.AddInParameter(cmd, TEMPLATEVERSIONID_PARAMETER, DbType.Guid, templateVersionId);

            using (INullableDataReader rdr = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                if (rdr.Read())
                    return rdr.GetGuid(0);
                else
                    return Guid.Empty;
            }
        }
    }
}
