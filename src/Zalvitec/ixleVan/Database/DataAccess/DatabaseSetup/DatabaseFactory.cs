/*
 * Creates a new SqlDatabase for the given connection string on every call, with nothing cached.
 */
using Zalvitec.DataAccess;

namespace Zalvitec.ixleVan.Database.DataAccess.DatabaseSetup
{
    public class DatabaseFactory : IDatabaseFactory
    {
        public SqlDatabase CreateDatabase(ConnectionString connectionString)
        {
            return new SqlDatabase(connectionString);
        }
    }
}
