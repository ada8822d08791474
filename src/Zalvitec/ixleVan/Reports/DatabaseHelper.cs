/*
 * Gives report code one place to obtain an IDbConnection, delegating to CreateConnection on the
 * main ixleVan database.
 */
using Zalvitec.ixleVan.Database.DataAccess;

namespace Zalvitec.ixleVan.Reports
{
    static class DatabaseHelper
    {
        public static System.Data.IDbConnection GetConnection()
        {
            return IxlevanDatabase.MainDatabase.CreateConnection();
        }
    }
}
