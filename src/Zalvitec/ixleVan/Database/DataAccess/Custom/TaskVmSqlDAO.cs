/*
 * Runs a parameterless stored procedure and builds one TaskVMDTO per result row, reading columns
 * by name.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade.Custom;

namespace Zalvitec.ixleVan.Database.DataAccess.Custom
{
    public class TaskVmSqlDAO : DAOBase<SavePointVMDTO> 
    {
        public List<TaskVMDTO> TaskVMSelect()
        {
            Zalvitec.DataAccess.Database db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand("dbo.vz__TaskVMSelect");
            using (INullableDataReader rdr = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                return PopulateList(rdr);
            }
        }

        protected static List<TaskVMDTO> PopulateList(INullableDataReader reader)
        {
            var result = new List<TaskVMDTO>();
            while(reader.Read())
            {
                // SourceAddress and TargetAddress go through GetNullableString, while the other
                // columns are read directly. The connection type id is read as a byte and widened
                // to int for the DTO.
                result.Add(new TaskVMDTO(reader.GetString("VmUuid"), reader.GetString("VmName"), reader.GetNullableString("SourceAddress"), reader.GetNullableString("TargetAddress"), reader.GetInt32("Total"), (int)reader.GetByte("InventorySourceConnectionTypeId")));
            }
            return result;
        }

    }
}
