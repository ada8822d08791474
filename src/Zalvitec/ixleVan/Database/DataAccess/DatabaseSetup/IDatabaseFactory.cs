/*
 * Builds a SqlDatabase from a given connection string.
 */
using Zalvitec.DataAccess;

namespace Zalvitec.ixleVan.Database.DataAccess.DatabaseSetup
{
    public interface IDatabaseFactory
    {
        SqlDatabase CreateDatabase(ConnectionString connectionString);
    }
}
