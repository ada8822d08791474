/*
 * Overrides the inventory source connection update so that it sends fourteen DTO values to a
 * stored procedure, and adds a lookup of connections by address. The update joins the current
 * transaction when there is one; otherwise it opens a connection in a using block for the call.
 * The lookup hands its reader first to the inherited FillGeneratedColumns and then to
 * PopulateGeneratedDTOList, in that order.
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
    /// DataAccessObject for InventorySourceConnections.
    /// </summary>
    public class InventorySourceConnectionSqlDAO : InventorySourceConnectionSqlDAOBase
    {
        public override void Update(InventorySourceConnectionDTO dto)
        {
            var db = GetDatabase();
            var sp = db.GetStoredProcCommand("vz__InventorySourceConnectionUpdate");
            db.AddInParameter(sp, INVENTORYSOURCECONNECTIONID_PARAMETER, DbType.Guid, dto.InventorySourceConnectionId);
            db.AddInParameter(sp, INVENTORYSOURCECONNECTIONTYPEID_PARAMETER, DbType.Byte, dto.InventorySourceConnectionTypeId);
            db.AddInParameter(sp, ADDRESS_PARAMETER, DbType.String, dto.Address);
            db.AddInParameter(sp, APIUSERNAME_PARAMETER, DbType.String, dto.ApiUserName);
            // The API, SSH and root passwords are passed as DbType.Binary rather than as strings.
            db.AddInParameter(sp, APIPASSWORD_PARAMETER, DbType.Binary, dto.ApiPassword);
            db.AddInParameter(sp, APIPORT_PARAMETER, DbType.Int32, dto.ApiPort);
            db.AddInParameter(sp, SSHUSERNAME_PARAMETER, DbType.String, dto.SshUserName);
            db.AddInParameter(sp, SSHPASSWORD_PARAMETER, DbType.Binary, dto.SshPassword);
            db.AddInParameter(sp, SSHPORT_PARAMETER, DbType.Int32, dto.SshPort);
            db.AddInParameter(sp, ROOTPASSWORD_PARAMETER, DbType.Binary, dto.RootPassword);
            db.AddInParameter(sp, CREATEDDATE_PARAMETER, DbType.DateTime, dto.CreatedDate);
            db.AddInParameter(sp, UPDATEDDATE_PARAMETER, DbType.DateTime, dto.UpdatedDate);
            db.AddInParameter(sp, ISDELETED_PARAMETER, DbType.Boolean, dto.IsDeleted);
            db.AddInParameter(sp, AGENTINSTALLDIR_PARAMETER, DbType.String, dto.AgentInstallDir);
            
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
            // This line is reached only after the procedure runs without throwing, so a failed
            // update returns without MarkOld being called on the DTO.
            dto.MarkOld();
        }

        public List<InventorySourceConnectionDTO> SelectByInventorySourceConnectionAddress(string inventorySourceConnectionAddress)
        {
            var db = GetDatabase();
            var selectProc = db.GetStoredProcCommand("vz__InventorySourceConnectionSelectByAddress");
            db.AddInParameter(selectProc, ADDRESS_PARAMETER, DbType.String, inventorySourceConnectionAddress);

            // Column ordinals are filled from this reader before its rows are turned into DTOs,
            // and the reader is disposed once the list is returned.
            using (var rdr = new NullableDataReader(db.ExecuteReader(selectProc)))
            {
                FillGeneratedColumns(rdr);
                return PopulateGeneratedDTOList(rdr);
            }
        }
    }
}
