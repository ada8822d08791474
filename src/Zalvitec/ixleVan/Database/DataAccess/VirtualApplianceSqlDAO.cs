/*
 * Undeletes a virtual appliance in the database, then clears the deleted flag on the in-memory
 * DTOs that were passed in.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;

namespace Zalvitec.ixleVan.Database.DataAccess 
{
  using Database = Zalvitec.DataAccess.Database;
  public class VirtualApplianceSqlDAO : VirtualApplianceSqlDAOBase
  {
    /// <summary>
    /// Only the appliance id is sent to the database; the connection DTOs are updated in memory
    /// only. The DTOs change only after the command returns, so an exception from the command
    /// leaves them untouched.
    /// </summary>
    public void Undelete(VirtualApplianceDTO virtualApplianceDTO, List<VirtualApplianceConnectionDTO> virtualApplianceConnectionDTOs)
    {
      Database db = GetDatabase();
      DbCommand cmd = db.GetStoredProcCommand("vz__VirtualApplianceUndelete");

      db.AddInParameter(cmd, VIRTUALAPPLIANCEID_PARAMETER, DbType.Guid, virtualApplianceDTO.VirtualApplianceId);

      // Joins the current transaction when there is one; otherwise the command runs on its own
      // after a fresh connection is opened.
      DbTransaction transaction = db.GetCurrentTransaction();

      if (transaction != null)
      {
        db.ExecuteNonQuery(cmd, transaction);
      }
      else
      {
        using (DbConnection conn = db.CreateConnection())
        {
          conn.Open();
          db.ExecuteNonQuery(cmd);
        }
      }

      foreach (VirtualApplianceConnectionDTO virtualApplianceConnectionDTO in virtualApplianceConnectionDTOs)
      {
        virtualApplianceConnectionDTO.MarkOld();
        virtualApplianceConnectionDTO.IsDeleted = false;
      }

      virtualApplianceDTO.MarkOld();
      virtualApplianceDTO.IsDeleted = false;
    }
  }
}
