/*
 * Fetches one ReplicateTaskDTO for a template through a stored procedure, letting the inherited
 * FillGeneratedColumns resolve column ordinals before PopulateGeneratedDTO reads the row.
 */
using System;
using System.Data;
using System.Data.Common;
using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;

namespace Zalvitec.ixleVan.Database.DataAccess
{
    /// <summary>
    /// DataAccessObject for ReplicateTasks.
    /// </summary>
    public class ReplicateTaskSqlDAO : ReplicateTaskSqlDAOBase
    {
        public ReplicateTaskDTO SelectLastGoodTaskDataByTemplateId(Guid templateID)
        {
            const string storedProcedureName = "dbo.vz__SelectLastGoodTaskDataByTemplateId";
            var db = GetDatabase();

            DbCommand selectProc = db.GetStoredProcCommand(storedProcedureName);
            // The parameter name is written here as a literal rather than taken from a constant,
            // so it must match the procedure's own parameter name exactly.
            db.AddInParameter(selectProc, "@TemplateID", DbType.Guid, templateID);
            using (var rdr = new NullableDataReader(db.ExecuteReader(selectProc)))
            {
                FillGeneratedColumns(rdr);
                return (PopulateGeneratedDTO(rdr));
            }
        }
    }
}
