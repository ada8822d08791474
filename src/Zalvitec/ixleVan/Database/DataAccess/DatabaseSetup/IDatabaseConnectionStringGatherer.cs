/*
 * A single source of a connection string that reports whether one was specified, returns it, and
 * says whether it should be persisted.
 */
using Zalvitec.DataAccess;

namespace Zalvitec.ixleVan.Database.DataAccess.DatabaseSetup
{
    public interface IDatabaseConnectionStringGatherer
    {
        bool ConnStringSpecified();

        ConnectionString GetConnectionString();

        bool ConnectionStringShouldBePersisted { get; }
    }

    
}
