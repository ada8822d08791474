/*
 * Reads per-VM save point totals for one repository through a stored procedure and turns each
 * result row into a SavePointVMDTO.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade.Custom;

namespace Zalvitec.ixleVan.Database.DataAccess.Custom
{
    public class SavePointVmSqlDAO : DAOBase<SavePointVMDTO>
    {
        protected const string REPOSITORYID_PARAMETER = "@RepositoryId";

        public List<SavePointVMDTO> VMSelectByRepositoryID(Guid repositoryID)
        {
            var db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand("dbo.vz__SavePointVMSelectByRepositoryID");
            db.AddInParameter(cmd, REPOSITORYID_PARAMETER, System.Data.DbType.Guid, repositoryID);

            // The reader is disposed when the block exits. A repository with no rows gives an
            // empty list.
            using (var rdr = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                return PopulateSavePointVMDTOList(rdr);
            }
        }

        protected static List<Zalvitec.ixleVan.Database.DataFacade.Custom.SavePointVMDTO> PopulateSavePointVMDTOList(INullableDataReader rdr)
        {
            var result = new List<Zalvitec.ixleVan.Database.DataFacade.Custom.SavePointVMDTO>();
            while (rdr.Read())
            {
                // Columns are fetched by name, so their position in the result does not matter,
                // but each named column must be present.
                result.Add(new Zalvitec.ixleVan.Database.DataFacade.Custom.SavePointVMDTO(rdr.GetGuid("RepositoryId"), rdr.GetString("VmUuid"), rdr.GetString("VmName"), rdr.GetInt32("Total")));
            }
            return result; 
        }
    }
}
