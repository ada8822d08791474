/*
 * Supplies the main database connection string and a flag saying whether it should be persisted.
 */
using Zalvitec.DataAccess;

namespace Zalvitec.ixleVan.Database.DataAccess.DatabaseSetup
{
    public interface IConnectionStringFactory
    {
        ConnectionString GetMainDbConnectionString();
        bool ConnectionStringShouldBePersisted { get; }
    }
}
