/*
 * Deletes every configuration option row through a parameterless stored procedure, joining the
 * current transaction when GetCurrentTransaction returns one and otherwise opening a connection in
 * a using block around the call.
 */
using System.Data.Common;
using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;

namespace Zalvitec.ixleVan.Database.DataAccess
{
    /// <summary>
    /// DataAccessObject for ConfigurationOptions.
    /// </summary>
    public class ConfigurationOptionSqlDAO : ConfigurationOptionSqlDAOBase
    {
        public void DeleteAll()
        {
            var db = GetDatabase();
            var spDelete = db.GetStoredProcCommand("vz__ConfigurationOptionDeleteAll");

            // Inside a transaction, the deletion is undone if that transaction rolls back.
            var currentTransaction = db.GetCurrentTransaction();
            if (currentTransaction != null)
            {
                db.ExecuteNonQuery(spDelete, currentTransaction);
            }
            else
            {
                using (var conn = db.CreateConnection())
                {
                    conn.Open();
                    db.ExecuteNonQuery(spDelete);
                }
            }
        }
    }
}
